using Csrs.Common.Base;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Written from its callers (the module registers it as "LoadsModuleModuleNavigation",
    /// LoadsNavigationView binds it): the loads item of the navigation pane.
    /// </summary>
    public class LoadsNavigationViewModel : ModuleNavigationViewModel
    {
        public LoadsNavigationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }
    }
}
