using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// Written from its callers (the module registers it as "ReportUIModuleModuleNavigation",
    /// ReportNavigationView takes it as its view model and the navigation mediator selects the
    /// report module through it): the report item of the navigation pane. It is the other module
    /// items' view model but for its validity.
    /// </summary>
    public class ReportNavigationViewModel : ModuleNavigationViewModel, INavigation
    {
        public ReportNavigationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }

        /// <summary>
        /// The mediator selects the module only when this is false.
        /// </summary>
        bool INavigation.IsValid(string ID)
        {
            return IsSelected;
        }
    }
}
