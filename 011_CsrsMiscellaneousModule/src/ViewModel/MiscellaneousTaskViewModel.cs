using Csrs.Common.Base;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.MiscellaneousModule.ViewModel
{
    /// <summary>
    /// Written from its callers (the module registers it as "MiscellaneousModuleTaskNavigation",
    /// MiscellaneousTaskView shows it): the tasks of the miscellaneous module (relative
    /// displacement and batch re-run, from the dependency table); selecting one shows its screen.
    /// </summary>
    public class MiscellaneousTaskViewModel : TaskNavigationViewModel
    {
        public MiscellaneousTaskViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, INavigationMediator mediator)
            : base(regionManager, eventAggregator, mediator, ModuleName.MiscellaneousModule)
        {
        }
    }
}
