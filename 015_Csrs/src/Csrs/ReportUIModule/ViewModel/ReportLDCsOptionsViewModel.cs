using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;

using TORNENO.RuleEngineWrapper.DAC;

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// This is the ViewModel class for ReportLDCsOptionsView
    /// It is derived from ReportBaseViewModel which is used to identify all Reports configuration view models.
    /// </summary>
    public class ReportLDCsOptionsViewModel : ReportBaseViewModel
    {
        #region Public Constructors

        /// <summary>
        /// Creates an instance of ReportLDCsOptionsViewModel class
        /// </summary>
        public ReportLDCsOptionsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator,
            IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            // construct the header string using the name of the view as defined in the ViewNames class
            this.Header = "Load Cases Report Options";

            UnityContainer = unityContainer;

            // Gets a reference to the Root object
            m_root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

            this.StrengthAnalysisCmd = new DelegateCommand<object>(StrengthAnalysisCmdExecuted, CanStrengthAnalysisCmdExecute);
            this.FatigueAnalysisCmd = new DelegateCommand<object>(FatigueAnalysisCmdExecuted, CanFatigueAnalysisCmdExecute);

            this.IncludeShipMotionsCmd = new DelegateCommand<object>(IncludeShipMotionsCmdExecuted, CanIncludeShipMotionsCmdExecute);

            // This runs before m_ReportLoadCaseModel is assigned. The field stays null until
            // InitializeToCurrentModel runs, so the Checked properties and the command handlers
            // must not be used before then.
            SetSelections();
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// This is to detect when the view is navigated to
        /// We need to detect when this particular view is navigated to by that way we can send the selected CS Forces information independently
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Refreshes the selections on each visit before the base class handles navigation.
            SetSelections();
            base.OnNavigatedTo(navigationContext);
        }

        /// <summary>
        /// method to initialize the properties of this ViewModel class
        /// to the current model
        /// this needs to be called whenever the current model gets changed
        /// </summary>
        protected override void InitializeToCurrentModel()
        {
            // SetSelections runs before the model is cast and read, matching the order in the
            // constructor and in OnNavigatedTo.
            SetSelections();
            // The cast yields null if the options model is not a ReportLoadCaseModel. The reads
            // below and every Checked property would then throw.
            m_ReportLoadCaseModel = m_ReportOptionsModel.LoadCaseOptions;
            this.StrengthAnalysisChecked = m_ReportLoadCaseModel.SelectedStrengthAnalysis;
            this.FatigueAnalysisChecked = m_ReportLoadCaseModel.SelectedFatigueAnalysis;
            this.IncludeShipMotionsChecked = m_ReportLoadCaseModel.IncludeShipMotions;
        }

        /// <summary>
        /// Performs the validation on the data associated with this ViewModel
        /// and updates the ValidationErrorString property with the concatenated
        /// string of error messages for all the input data errors
        /// </summary>
        public override void Validate()
        {
            string newLine = Environment.NewLine;

            this.ValidationMessage = string.Empty;

            // build the error string
            StringBuilder builder = new StringBuilder();

            // ship motions are only kept while the options can be accepted
            m_ReportLoadCaseModel.IncludeShipMotions = this.OkCommand.CanExecute(null) && this.IncludeShipMotionsChecked;

            if (!StrengthAnalysisChecked && !FatigueAnalysisChecked)
            {
                builder.Append(CsrsFrameworkHelper.GetErrorMessage("GRP0009"));
            }
            // This dereferences SelectedDesignLevel before the null check further down, so these
            // checks assume a design level is selected.
            if (StrengthAnalysisChecked && !LoadCaseControl.LoadCases.Any())
            {
                builder.Append(CsrsFrameworkHelper.GetErrorMessage("GRP0010"));
            }
            // Only this error and the ship-motions one start with a newline. The first two
            // messages are appended with no separator, so when both occur they run together.
            if (FatigueAnalysisChecked && !LoadCaseControl.FatigueLoadCases.Any())
            {
                builder.Append(newLine);
                builder.Append(CsrsFrameworkHelper.GetErrorMessage("GRP0011"));
            }

            // Ship motions are reported as an error only while forces are excluded at the root
            // level, so enable forces there first.
            if (m_ReportLoadCaseModel.IncludeShipMotions && (m_root.IncludeForcesChecked == false))
            {
                builder.Append(newLine);
                builder.Append(CsrsFrameworkHelper.GetErrorMessage("GRP0012"));
            }

            this.ValidationMessage = builder.ToString();

            // Collect the report results for the load cases
            if (LoadCaseControl != null)
            {
                // Strength load-case ids come first and fatigue ids follow. If either collection
                // is null it is skipped, and if both are null an empty id list is passed. An id in
                // both collections is added twice.
                DataAccess dac = new DataAccess();
                ObservableCollectionExtention<LoadCase> stlLCs =
                    LoadCaseControl.LoadCases;
                ObservableCollectionExtention<LoadCase> fatLCs =
                    LoadCaseControl.FatigueLoadCases;
                List<int> lcIds = new List<int>();
                List<ReportLoadCaseResults> reportLCResults = 
                    new List<ReportLoadCaseResults>();

                if(stlLCs!= null)
                    lcIds.AddRange(stlLCs.Select(lc =>lc.LoadCaseID.Value));
                if(fatLCs!=null)
                    lcIds.AddRange(fatLCs.Select(lc => lc.LoadCaseID.Value));

                // The results are filled into reportLCResults, which then replaces the model's
                // previous list on every validation.
                dac.GetReportLoadCaseResults(lcIds,reportLCResults);
                // This replaces the model's result list each time Validate runs, even when errors
                // were found.
                m_ReportLoadCaseModel.ReportLoadCases = reportLCResults;
            }
        }

        #endregion Override Methods

        #region Protected Properties

        /// <summary>
        /// property for the Load Case Report Model in this vew model.
        /// </summary>
        protected override ReportBaseModel ReportModel
        {
            get { return m_ReportLoadCaseModel; }
        } // End of property ReportModel

        #endregion

        #region Public Commands

        public DelegateCommand<object> StrengthAnalysisCmd { get; private set; }
        public DelegateCommand<object> FatigueAnalysisCmd { get; private set; }

        public DelegateCommand<object> IncludeShipMotionsCmd { get; private set; }

        #endregion

        #region Private Members                     

        /// <summary>
        /// Executes the command to update the StrengthAnalysis flag value
        /// </summary>
        /// <param name="param"></param>
        private void StrengthAnalysisCmdExecuted(object param)
        {
            // The property setter already stores this value, so this write only repeats it. Its
            // purpose is to trigger the OK re-evaluation below.
            this.m_ReportLoadCaseModel.SelectedStrengthAnalysis = StrengthAnalysisChecked;
            //Evaluating can execute
            this.OkCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Checks if the command to update the StrengthAnalysis flag value can execute
        /// </summary>
        /// <param name="param"></param>
        private bool CanStrengthAnalysisCmdExecute(object param)
        {
            return true;
        }

        /// <summary>
        /// Executes the command to update the FatigueAnalysis flag value
        /// </summary>
        /// <param name="param"></param>
        private void FatigueAnalysisCmdExecuted(object param)
        {
            this.m_ReportLoadCaseModel.SelectedFatigueAnalysis = FatigueAnalysisChecked;
            //Evaluating can execute
            this.OkCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Checks if the command to update the FatigueAnalysis flag value can execute
        /// </summary>
        /// <param name="param"></param>
        private bool CanFatigueAnalysisCmdExecute(object param)
        {
            return true;
        }

        private void IncludeShipMotionsCmdExecuted(object param)
        {
            // Unlike the analysis commands, this does not re-raise OkCommand's CanExecute.
            m_ReportLoadCaseModel.IncludeShipMotions = IncludeShipMotionsChecked;
        }
        private bool CanIncludeShipMotionsCmdExecute(object param)
        {
            // Ship motions can only be toggled while at least one analysis type is checked.
            // Nothing here raises CanExecuteChanged for this command when the analysis checkboxes
            // change.
            return this.StrengthAnalysisChecked || this.FatigueAnalysisChecked; 
        }
        /// <summary>
        /// The three Checked properties keep no state of their own. They read and write the
        /// load-case model directly.
        /// </summary>
        public bool StrengthAnalysisChecked
        {
            get { return m_ReportLoadCaseModel.SelectedStrengthAnalysis; }
            set
            {
                m_ReportLoadCaseModel.SelectedStrengthAnalysis = value;
                this.OnPropertyChanged("StrengthAnalysisChecked");
            }
        }

        public bool FatigueAnalysisChecked
        {
            get { return m_ReportLoadCaseModel.SelectedFatigueAnalysis; }
            set
            {
                m_ReportLoadCaseModel.SelectedFatigueAnalysis = value;
                this.OnPropertyChanged("FatigueAnalysisChecked");
            }
        }

        public bool IncludeShipMotionsChecked
        {
            get { return m_ReportLoadCaseModel.IncludeShipMotions; }
            set
            {
                m_ReportLoadCaseModel.IncludeShipMotions = value;
                this.OnPropertyChanged("IncludeShipMotionsChecked");
            }
        }

        /// <summary>
        /// These are the group names this report offers. A new list is built on every read, so
        /// changes made to a returned list are not kept.
        /// </summary>
        protected override List<string> Available_Groups
        {
            get
            {
                return new List<string>() { "ExternalShell", "WaterTightElements", "Longitudinals","Compartments",
                    "2D Frame Sections"};
            }
        }

        #endregion // End of Private Members

        private ReportLoadCaseModel m_ReportLoadCaseModel;

        /// <summary>
        /// The screen's accept command (the base screen's SaveCommand).
        /// </summary>
        private DelegateCommand<object> OkCommand => SaveCommand;
    }
}
