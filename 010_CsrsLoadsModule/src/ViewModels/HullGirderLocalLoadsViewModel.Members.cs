namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Members of the hull girder local loads view model that its own steps set, written from
    /// those callers: what the screen shows for the best practice, and the load case choice.
    /// </summary>
    public partial class HullGirderLocalLoadsViewModel
    {
        private bool m_IsBallastExchangeVisible, m_IsLoadCaseVisible, m_IsHeaderSectionVisisble, m_IsLoadCaseEnable, m_IsHullGirderLoadsView;

        public bool IsBallastExchangeVisible
        {
            get { return m_IsBallastExchangeVisible; }
            set { m_IsBallastExchangeVisible = value; OnPropertyChanged("IsBallastExchangeVisible"); }
        }

        public bool IsLoadCaseVisible
        {
            get { return m_IsLoadCaseVisible; }
            set { m_IsLoadCaseVisible = value; OnPropertyChanged("IsLoadCaseVisible"); }
        }

        public bool IsHeaderSectionVisisble
        {
            get { return m_IsHeaderSectionVisisble; }
            set { m_IsHeaderSectionVisisble = value; OnPropertyChanged("IsHeaderSectionVisisble"); }
        }

        public bool IsLoadCaseEnable
        {
            get { return m_IsLoadCaseEnable; }
            set { m_IsLoadCaseEnable = value; OnPropertyChanged("IsLoadCaseEnable"); }
        }

        /// <summary>The local model's frames carry hull girder loads, so their results can be viewed.</summary>
        public bool IsHullGirderLoadsView
        {
            get { return m_IsHullGirderLoadsView; }
            set { m_IsHullGirderLoadsView = value; OnPropertyChanged("IsHullGirderLoadsView"); }
        }

        /// <summary>
        /// The load case choice follows the load case details window: usable once the window is
        /// closed (or before it is opened).
        /// </summary>
        private void LoadCaseDetails(bool isWindowClosed)
        {
            IsLoadCaseEnabled = isWindowClosed;
        }
    }
}
