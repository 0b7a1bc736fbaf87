using Csrs.Common.Base;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.EnforceBoundaryConditionsModule.ViewModel
{
    /// <summary>
    /// View model of the enforced boundary conditions task list (the common task list); selecting one shows its screen.
    /// </summary>
    public class EnforceBoundaryConditionsTaskViewModel : TaskNavigationViewModel
    {
        public EnforceBoundaryConditionsTaskViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, INavigationMediator mediator)
            : base(regionManager, eventAggregator, mediator, ModuleName.EnforceBoundaryConditionsModule)
        {
        }
    }
}
