/*
 * Holds the options for the boundary-conditions report and ties three check states to the flags of
 * a ReportBCModel taken from the inherited m_ReportOptionsModel. InitializeToCurrentModel must run
 * first, because it loads that model; every check property, command and ReportModel reads through
 * it. The properties have no backing fields of their own, so a value set from the view is written
 * straight into the model. Validate requires at least one of the three flags to be set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.ViewModel
{
    public class ReportBoundaryConditionsOptionsViewModel : ReportBaseViewModel
    {
        #region Fields
        /// <summary>
        /// The BCOptions object of the current report options, assigned only in
        /// InitializeToCurrentModel; the check properties read it directly and give no null
        /// handling of their own.
        /// </summary>
        private ReportBCModel m_ReportBCModel;
        #endregion Fields

        #region Constructor

        public ReportBoundaryConditionsOptionsViewModel(IRegionManager regionManager, 
            IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            Logger.LogHandler(GetType().Name, "Boundary Conditions Report Options");
            UnityContainer = unityContainer;
            // Resolves the shared Root object from the container under the key "Root" into the
            // base-class field m_root.
            m_root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // Each command copies its check property into the matching model flag, which is the
            // same flag that property's setter already writes.
            ShowEndBeamCmd = new DelegateCommand(ShowEndBeamCmdExecuted);
            ShowRigidLinkCmd = new DelegateCommand(ShowRigidLinkCmdExecuted);
            ShowBCCmd = new DelegateCommand(ShowBCCmdExecuted);
            Logger.LogHandler(CommonMethods.GetMethodName(), "Boundary Conditions Report Options");
        }  
        #endregion

        #region Public Methods
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            Logger.LogHandler(CommonMethods.GetMethodName(), "Boundary Conditions Report Options");
            base.OnNavigatedTo(navigationContext);
        }

        protected override void InitializeToCurrentModel()
        {
            Logger.LogHandler(CommonMethods.GetMethodName(), "Boundary Conditions Report Options");
            base.InitializeToCurrentModel();
            // The base call runs first, so m_ReportOptionsModel is in place before BCOptions is
            // read from it.
            m_ReportBCModel = m_ReportOptionsModel.BCOptions;
            // Assigning each model flag back through its own property leaves the value unchanged
            // but raises OnPropertyChanged, so bound controls refresh for the newly loaded model.
            ShowEndBeamChecked = m_ReportBCModel.End_Beam_Force_Check;
            ShowRigidLinkChecked = m_ReportBCModel.Rigid_Link_Force_Check;
            ShowBCCmdChecked = m_ReportBCModel.Boundary_Condition_Check;
        }

        public override void Validate()
        {
            ValidationMessage = string.Empty;
            StringBuilder stringBuilder = new StringBuilder();
            // With all three flags false, the message looked up for "GRP0008" becomes
            // ValidationMessage; if any one flag is true, ValidationMessage stays empty.
            if(!ShowEndBeamChecked && !ShowRigidLinkChecked && !ShowBCCmdChecked)
            {
                stringBuilder.Append(CsrsFrameworkHelper.GetErrorMessage("GRP0008"));
            }
            ValidationMessage = stringBuilder.ToString();
        }
        #endregion Public Methods

        #region Properties

        /// <summary>
        /// Gives the base class the boundary-conditions model as the report model to work with.
        /// </summary>
        protected override ReportBaseModel ReportModel
        {
            get
            {
                return m_ReportBCModel;
            }
        }

       
        public DelegateCommand ShowEndBeamCmd { get; private set; }
        public DelegateCommand ShowRigidLinkCmd { get; private set; }
        public DelegateCommand ShowBCCmd { get; private set; }

        #endregion Properties

        private void ShowEndBeamCmdExecuted()
        {
            m_ReportBCModel.End_Beam_Force_Check = ShowEndBeamChecked;
        }
        private void ShowRigidLinkCmdExecuted()
        {
            m_ReportBCModel.Rigid_Link_Force_Check = ShowRigidLinkChecked;
        }
        private void ShowBCCmdExecuted()
        {
            m_ReportBCModel.Boundary_Condition_Check = ShowBCCmdChecked;
        }

        /// <summary>
        /// The get and set pass straight through to End_Beam_Force_Check, so the view and the model
        /// cannot hold different values.
        /// </summary>
        public bool ShowEndBeamChecked
        {
            get { return m_ReportBCModel.End_Beam_Force_Check; }
            set
            {
                m_ReportBCModel.End_Beam_Force_Check = value;
                OnPropertyChanged("ShowEndBeamChecked");
            }
        }

      

        public bool ShowRigidLinkChecked
        {
            get { return m_ReportBCModel.Rigid_Link_Force_Check; }
            set 
            { 
                m_ReportBCModel.Rigid_Link_Force_Check = value;
                OnPropertyChanged("ShowRigidLinkChecked");
            }
        }

        public bool ShowBCCmdChecked
        {
            get { return m_ReportBCModel.Boundary_Condition_Check; }
            set 
            { 
                m_ReportBCModel.Boundary_Condition_Check = value;
                OnPropertyChanged("ShowBCCmdChecked");
            }
        }

        protected override List<string> Available_Groups
        {
            get
            {
                // Returns a new list of five group names on every read, so callers can change it
                // without affecting later reads.
                return new List<string> { "ExternalShell", "WaterTightElements", "Longitudinals", "Compartments", "2D Frame Sections" };
            }
        }
    }
}
