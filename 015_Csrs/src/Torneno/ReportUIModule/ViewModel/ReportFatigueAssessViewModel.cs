using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System.Windows;
using System.Xml.Serialization;

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// Options view model that adds only the report model to the base class: the fatigue
    /// assessment part of the per-model report options.
    /// </summary>
    public class ReportFatigueAssessViewModel : ReportBaseViewModel
    {
        public ReportFatigueAssessViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            // The current root model is loaded at construction, so the view shows stored options
            // before the first navigation.
            InitializeToCurrentModel();
        }
        protected override ReportBaseModel ReportModel
        {
            get
            {
                return this.m_ReportOptionsModel.FatigueAssessModel;
            }
        }
    }
}
