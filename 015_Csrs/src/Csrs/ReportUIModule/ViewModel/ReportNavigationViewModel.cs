using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// Written from its callers (the module registers it as "ReportUIModuleModuleNavigation",
    /// ReportNavigationView takes it as its view model and the navigation mediator selects the
    /// report module through it): the report item of the navigation pane.
    /// </summary>
    public class ReportNavigationViewModel : BaseViewModel, INavigation
    {
        private bool m_isSelected;

        public ReportNavigationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }

        /// <summary>
        /// Whether the report module is the selected one.
        /// </summary>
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
            // The module item has no task of its own.
            get { return null; }
        }

        bool INavigation.Navigate(string ID)
        {
            IsSelected = true;
            return true;
        }

        bool INavigation.IsSelected(string ID)
        {
            return m_isSelected;
        }

        /// <summary>
        /// The mediator selects the module only when this is false.
        /// </summary>
        bool INavigation.IsValid(string ID)
        {
            return m_isSelected;
        }

        void INavigation.UnSelect()
        {
            IsSelected = false;
        }
    }
}
