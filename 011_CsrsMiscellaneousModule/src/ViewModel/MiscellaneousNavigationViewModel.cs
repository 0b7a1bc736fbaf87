using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.MiscellaneousModule.ViewModel
{
    /// <summary>
    /// Written from its callers (the module registers it as "MiscellaneousModuleModuleNavigation",
    /// MiscellaneousNavigationView binds it): the miscellaneous item of the navigation pane.
    /// </summary>
    public class MiscellaneousNavigationViewModel : BaseViewModel, INavigation
    {
        private bool m_isSelected;

        public MiscellaneousNavigationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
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
