/*
 * Backs the FE model report screen: building it loads the current model's group tree and report
 * options, and IsSelectedForReport writes through ReportModel into the FE part of those options.
 */
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.ViewModel
{
    public class ReportFEModelViewModel : ReportBaseViewModel
    {
        public ReportFEModelViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            // Sets m_ReportOptionsModel before anything reads ReportModel, which dereferences it.
            this.RefreshData();
        }

        protected override ReportBaseModel ReportModel
        {
            get
            {
                return this.m_ReportOptionsModel.FeModel;
            }
        }
    }
}
