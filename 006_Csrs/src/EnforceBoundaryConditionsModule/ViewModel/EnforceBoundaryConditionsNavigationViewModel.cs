using Csrs.Common.Base;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.EnforceBoundaryConditionsModule.ViewModel
{
    /// <summary>
    /// View model of the enforced boundary conditions item in the navigation pane (the module
    /// registers it as "EnforceBoundaryConditionsModuleModuleNavigation").
    /// </summary>
    public class EnforceBoundaryConditionsNavigationViewModel : ModuleNavigationViewModel
    {
        public EnforceBoundaryConditionsNavigationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }
    }
}
