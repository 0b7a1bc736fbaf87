using Csrs.Common.Base;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Written from its callers (the module registers it as "LoadsModuleTaskNavigation",
    /// LoadsTaskView shows it): the loads task list (the common task list); selecting one shows its screen.
    /// </summary>
    public class LoadsTaskViewModel : TaskNavigationViewModel
    {
        public LoadsTaskViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, INavigationMediator mediator)
            : base(regionManager, eventAggregator, mediator, ModuleName.Loads)
        {
        }
    }
}
