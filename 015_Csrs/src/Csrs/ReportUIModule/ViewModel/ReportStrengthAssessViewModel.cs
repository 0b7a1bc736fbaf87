using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// Written from its callers (the module registers it as "ReportStrengthAssessViewModel",
    /// ReportStrengthAssessView takes it): the strength assessment part of the per-model report
    /// options, as ReportFatigueAssessViewModel is for fatigue.
    /// </summary>
    public class ReportStrengthAssessViewModel : ReportBaseViewModel
    {
        public ReportStrengthAssessViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            InitializeToCurrentModel();
        }

        protected override ReportBaseModel ReportModel
        {
            get { return this.m_ReportOptionsModel.StrengthAssessModel; }
        }
    }
}
