using System.ComponentModel;

namespace Csrs.Common
{
    /// <summary>
    /// Which ribbon tabs are shown; the ribbon binds to it.
    /// </summary>
    public sealed class RibbonVisibility : INotifyPropertyChanged
    {
        private static readonly RibbonVisibility m_current = new RibbonVisibility();
        private bool m_isBasicDataSelected;

        public static RibbonVisibility Current
        {
            get { return m_current; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// True while the basic data tab is shown.
        /// </summary>
        public bool IsBasicDataSelected
        {
            get { return m_isBasicDataSelected; }
        }

        public void SelectBasicData(bool selected)
        {
            if (m_isBasicDataSelected != selected)
            {
                m_isBasicDataSelected = selected;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsBasicDataSelected)));
            }
        }
    }
}
