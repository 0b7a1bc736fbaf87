using Csrs.Common.Base;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>
    /// Written from its callers (the module registers it as "FatigueAssessmentModuleTaskNavigation",
    /// the navigation mediator selects the fatigue tasks through it and FatigueAssessmentTaskView
    /// shows it): the tasks of the fatigue assessment module (fatigue screening and fatigue
    /// assessment, from the dependency table); selecting one shows its screen.
    /// </summary>
    public class FatigueAssessmentTaskViewModel : TaskNavigationViewModel
    {
        public FatigueAssessmentTaskViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, INavigationMediator mediator)
            : base(regionManager, eventAggregator, mediator, ModuleName.FatigueAssessmentModule)
        {
        }
    }
}
