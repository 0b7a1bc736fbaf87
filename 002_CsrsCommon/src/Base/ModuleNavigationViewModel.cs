using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.Common.Base
{
    /// <summary>
    /// View model of a module's item in the navigation pane (each module registers its own as
    /// "&lt;module&gt;ModuleNavigation" and its navigation view binds it): it keeps whether the
    /// item is selected; the item has no task of its own.
    /// </summary>
    public class ModuleNavigationViewModel : BaseViewModel, INavigation
    {
        private bool m_isSelected;

        public ModuleNavigationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }

        public bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                m_isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        string INavigation.TaskID
        {
            get { return null; }
        }

        bool INavigation.Navigate(string ID)
        {
            IsSelected = true;
            return true;
        }

        bool INavigation.IsSelected(string ID)
        {
            return IsSelected;
        }

        void INavigation.UnSelect()
        {
            IsSelected = false;
        }

        bool INavigation.IsValid(string ID)
        {
            return true;
        }
    }
}
