using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System.Collections.ObjectModel;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// Class: ReportHullGirderTargetsViewModel
    /// </summary>
    /// <seelaso cref="Csrs.ReportUIModule.ViewModel.ReportBaseViewModel" />
    public class ReportHullGirderTargetsViewModel : ReportBaseViewModel
    {
        #region Variables
        /// <summary>
        /// The targets report keeps its own model and load case list, separate from the loads
        /// report.
        /// </summary>
        private ReportHGTModel m_ReportHGTModel;
        private Action<object> m_loadCaseDetailsCallBack;
        public ObservableCollection<LoadCase> m_SelectedLoadCases;
        public List<LoadCase> m_AllLoadcases = new List<LoadCase>();

        /// <summary>
        /// The load cases the report lists, rebuilt from the stored IDs on each save.
        /// </summary>
        public List<LoadCase> ReportHGTLoadCases { get; } = new List<LoadCase>();

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportHullGirderTargetsViewModel" /> class.
        /// </summary>
        /// <param name="regionManager">The region manager.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        public ReportHullGirderTargetsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            UnityContainer = unityContainer;
            // The root must be resolved before InitializeToCurrentModel, which reads
            // m_root.Analysis.
            m_root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            SelectedLoadCases = new ObservableCollection<LoadCase>();
            OpenLDCSelectionCmd = new DelegateCommand(OpenLDCSelectionExecute);
            InitializeToCurrentModel();
        }
        #endregion Constructor

        #region overrides


        /// <summary>
        /// OnNavigatedTo Event
        /// </summary>
        /// <param name="navigationContext">Navigation Context</param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            InitializeToCurrentModel();
            base.OnNavigatedTo(navigationContext);
        }

        /// <summary>
        /// Initializes the properties to current model.
        /// </summary>
        protected override void InitializeToCurrentModel()
        {
           InitializeReportOptions();
            m_ReportHGTModel = m_ReportOptionsModel.HGTOptions;
            // Initialization runs on construction and on each navigation, so the list is cleared
            // to avoid duplicate load cases.
            m_AllLoadcases.Clear();
            //Populate all load cases
            if (LoadCaseControl != null)
            {

                // The model's strength and fatigue load cases; a missing list is left out.
                ObservableCollectionExtention<LoadCase> thicknessMeasureLoadCases = LoadCaseControl.LoadCases;
                ObservableCollectionExtention<LoadCase> finalAssessmentLoadCases = LoadCaseControl.FatigueLoadCases;
                if (thicknessMeasureLoadCases != null)
                {
                    m_AllLoadcases.AddRange(thicknessMeasureLoadCases);
                }
                if (finalAssessmentLoadCases != null)
                {
                    m_AllLoadcases.AddRange(finalAssessmentLoadCases);
                }

                if (m_AllLoadcases.Any())
                {
                    List<LoadCase> selectedLoadCases = null;
                    // A stored selection is restored; otherwise every available load case ID is
                    // added, so an empty selection becomes "all".
                    if (m_ReportHGTModel.LoadCaseIDs.Count > 0)
                    {
                        // Load cases without an ID are treated as ID 0 when matched.
                        selectedLoadCases = m_AllLoadcases.Where(lc => m_ReportHGTModel.LoadCaseIDs.Contains(lc.LoadCaseID.Value)).ToList();
                        SelectedLoadCases = new ObservableCollection<LoadCase>(selectedLoadCases);
                    }
                    else
                    {
                        foreach (var lc in m_AllLoadcases)
                        {
                            m_ReportHGTModel.LoadCaseIDs.Add(lc.LoadCaseID.Value);
                        }
                    }
                }
            }

            // Here the form's callback is Save itself, so closing the form both stores the new IDs
            // and rebuilds the report load cases.
            m_loadCaseDetailsCallBack = Save;
        }

        /// <summary>
        /// Gets or sets the selected load cases.
        /// </summary>
        /// <value>
        /// The selected load cases.
        /// </value>
        public ObservableCollection<LoadCase> SelectedLoadCases
        {
            get
            {
                return m_SelectedLoadCases;
            }
            set
            {
                m_SelectedLoadCases = value;
                NotifyPropertyChanged("SelectedLoadCases");
            }
        }

        /// <summary>
        /// Gets the report model.
        /// </summary>
        protected override ReportBaseModel ReportModel
        {
            get
            {
                return m_ReportHGTModel;
            }
        }

        /// <summary>
        /// Save the model.
        /// </summary>
        public override void Save(object arg)
        {
            // A null argument means a plain save; the stored IDs are then used as they are.
            if (arg != null)
            {
                //Update the Load Cases IDs. The above launched Load Cases Form, would have processed the changes
                //Only then the control comes here.
                m_ReportHGTModel.LoadCaseIDs.Clear();
                // AddRange with a null collection throws, so the argument must be a List of int
                // whenever it is not null.
                m_ReportHGTModel.LoadCaseIDs.AddRange(arg as List<int>);
            }
            // The report list is rebuilt from scratch so that removed IDs do not stay in it.
            ReportHGTLoadCases.Clear();
            //Add all the load cases
            List<LoadCase> loadCases = new List<LoadCase>();
            if (m_ReportHGTModel.LoadCaseIDs.Count > 0)
            {
                foreach (int loadCaseID in m_ReportHGTModel.LoadCaseIDs)
                {
                    // Stored IDs that match no current load case are dropped from the report
                    // without any warning.
                    LoadCase loadCase = m_AllLoadcases.FirstOrDefault(l => l.LoadCaseID.Value == loadCaseID);
                    if (loadCase != null)
                    {
                        loadCases.Add(loadCase);
                    }
                }
                ReportHGTLoadCases.AddRange(loadCases);
            }
        }

        /// <summary>
        /// Validate the model.
        /// </summary>
        public override void Validate()
        {
            string newLine = Environment.NewLine;
            ValidationMessage = string.Empty;
            StringBuilder stringBuilder = new StringBuilder();

            // Messages are appended with a leading newline each time, so their order here is the
            // order the user sees.
            if (Rule1ATM != null && !Rule1ATM.UseTransverseModule)
            {
                stringBuilder.Append(newLine);
                stringBuilder.Append(LocalizationHelper.GetLocalizedString("GRP0015"));
            }

            // Only the targets of the current model count; a missing entry or a null target list
            // adds no message.
            ActiveHullGirderTargets activeTargets = m_root.HullGirderTargetsModel.ProjectHullGirderTargets.Where(p => p.ModelId.Value == m_ModelId).FirstOrDefault();
            if (activeTargets != null && activeTargets.ActiveTargets != null)
            {
                if (!activeTargets.ActiveTargets.Any())
                {
                    stringBuilder.Append(newLine);
                    stringBuilder.Append(LocalizationHelper.GetLocalizedString("GRP0017"));
                }
            }

            if (m_AllLoadcases.Any() == false)
            {
                stringBuilder.Append(newLine);
                stringBuilder.Append(LocalizationHelper.GetLocalizedString("GRP0004"));
            }
            ValidationMessage = stringBuilder.ToString() ;
        }

        #endregion Overrides

        #region methods

        /// <summary>
        /// UI Item names
        /// </summary>
        protected override List<string> Available_Groups
        {
            get
            {
                return new List<string> { "ExternalShell", "WaterTightElements", "Longitudinals", "Compartments", "2D Frame Sections" };
            }
        }

        #endregion methods

        #region OpenLDCSelection

        /// <summary>
        /// Gets the function for the Open LDC selection command.
        /// </summary>
        public DelegateCommand OpenLDCSelectionCmd { get; private set; }

        /// <summary>
        /// Executes the functionality for the OpenLDCSelection command on Load cases panel.
        /// </summary>
        private void OpenLDCSelectionExecute()
        {
            //Get the LoadCaseDetails View form and display
            ILoadCaseView loadCaseView = CsrsFrameworkHelper.ResolveContainerObject<ILoadCaseView>("LoadCaseDetailsView");
            // A copy of the IDs is passed, so the form cannot change the model until Save receives
            // its result.
            loadCaseView.ShowLoadCaseDetails(m_ReportHGTModel.LoadCaseIDs.ToList(), true, true, m_loadCaseDetailsCallBack, false, true);
        }

        #endregion
    }
}
