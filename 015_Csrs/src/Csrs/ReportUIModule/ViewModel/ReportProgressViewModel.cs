using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// Written from its callers (the module registers it as "ReportProgressViewModel" beside the
    /// shared "ReportProgressModel", ReportProgressView takes it): the progress of the report run
    /// the view shows.
    /// </summary>
    public class ReportProgressViewModel : BaseViewModel
    {
        public ReportProgressViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            Progress = unityContainer.Resolve<ReportProgressModel>("ReportProgressModel");
        }

        /// <summary>
        /// The one progress state every part of the report run shares.
        /// </summary>
        public ReportProgressModel Progress { get; private set; }
    }
}
