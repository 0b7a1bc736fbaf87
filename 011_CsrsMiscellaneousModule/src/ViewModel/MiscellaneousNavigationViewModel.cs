using Csrs.Common.Base;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.MiscellaneousModule.ViewModel
{
    /// <summary>
    /// Written from its callers (the module registers it as "MiscellaneousModuleModuleNavigation",
    /// MiscellaneousNavigationView binds it): the miscellaneous item of the navigation pane.
    /// </summary>
    public class MiscellaneousNavigationViewModel : ModuleNavigationViewModel
    {
        public MiscellaneousNavigationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }
    }
}
