using Csrs.Common.Base;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// Written from its callers (the module registers it as "StrengthAssessmentModuleTaskNavigation",
    /// StrengthAssessmentTaskView shows it): the strength assessment task list (the common task list); selecting one shows its screen.
    /// </summary>
    public class StrengthAssessmentTaskViewModel : TaskNavigationViewModel
    {
        public StrengthAssessmentTaskViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, INavigationMediator mediator)
            : base(regionManager, eventAggregator, mediator, ModuleName.StrengthAssessmentModule)
        {
        }
    }
}
