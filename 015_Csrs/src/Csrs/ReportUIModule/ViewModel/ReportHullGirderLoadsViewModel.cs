using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// Class: ReportHullGirderLoadsViewModel
    /// </summary>
    /// <seelaso cref="Csrs.ReportUIModule.ViewModel.ReportBaseViewModel" />
    public class ReportHullGirderLoadsViewModel : ReportBaseViewModel
    {
        #region Variables
        /// <summary>
        /// The report model is taken from ReportOptionsModel on every initialization, so it always
        /// points at the current options rather than a cached copy.
        /// </summary>
        private ReportHGLModel m_ReportHGLModel;
        private Action<object> m_loadCaseDetailsCallBack;
        public ObservableCollection<LoadCase> m_SelectedLoadCases;
        public List<LoadCase> m_AllLoadCases = new List<LoadCase>();
        /// <summary>
        /// The load cases the report lists, rebuilt from the stored IDs on each save.
        /// </summary>
        public List<LoadCase> ReportHGLLoadCases { get; } = new List<LoadCase>();

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportHullGirderLoadsViewModel" /> class.
        /// </summary>
        /// <param name="regionManager">The region manager.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        public ReportHullGirderLoadsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            UnityContainer = unityContainer;
            // The root is resolved before InitializeToCurrentModel runs, because that method reads
            // m_root.Analysis and would fail on a null root.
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
           m_ReportHGLModel = m_ReportOptionsModel.HGLOptions;
           // The list is cleared first because initialization runs again on every navigation;
           // without it load cases would be added twice.
           m_AllLoadCases.Clear();
            //Populate all load cases
            if (LoadCaseControl != null)
            {
                // The model's strength and fatigue load cases; each list is checked before it is
                // added.
                ObservableCollectionExtention<LoadCase> thicknessMeasureLoadCases = LoadCaseControl.LoadCases;
                ObservableCollectionExtention<LoadCase> finalAssessmentLoadCases = LoadCaseControl.FatigueLoadCases;
                if (thicknessMeasureLoadCases != null)
                {
                    m_AllLoadCases.AddRange(thicknessMeasureLoadCases);
                }
                if (finalAssessmentLoadCases != null)
                {
                    m_AllLoadCases.AddRange(finalAssessmentLoadCases);
                }

                if (m_AllLoadCases.Any())
                {
                    List<LoadCase> selectedLoadCases = null;
                    // A non-empty ID list is kept as the user's earlier choice; only the matching
                    // load cases are shown as selected.
                    if (m_ReportHGLModel.LoadCaseIDs.Count > 0)
                    {
                        // A load case whose ID is unset matches the stored ID 0.
                        selectedLoadCases = m_AllLoadCases.Where(lc => m_ReportHGLModel.LoadCaseIDs.Contains(lc.LoadCaseID.Value)).ToList();
                        SelectedLoadCases = new ObservableCollection<LoadCase>(selectedLoadCases);
                    }
                    else
                    {
                        // With no earlier choice, every known load case is selected by default,
                        // but SelectedLoadCases is left as it was.
                        foreach (LoadCase item in m_AllLoadCases)
                        {
                            m_ReportHGLModel.LoadCaseIDs.Add(item.LoadCaseID.Value);
                        }
                    }
                }
            }

            // The selection form hands its result back through this callback, which only replaces
            // the ID list on this model.
            m_loadCaseDetailsCallBack = GetSelectedLoadCaseIDs;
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
                return m_ReportHGLModel;
            }
        }

        /// <summary>
        /// Save the model.
        /// </summary>
        public override void Save(object arg)
        {
            // The report list is rebuilt from the stored IDs on each save, so it never keeps load
            // cases from an earlier selection.
            ReportHGLLoadCases.Clear();
            List<LoadCase> loadCases = new List<LoadCase>();
           //Add all the load cases
            if (m_ReportHGLModel.LoadCaseIDs.Count > 0)
            {
                foreach (int loadCaseID in m_ReportHGLModel.LoadCaseIDs)
                {
                    // IDs with no matching load case are skipped silently; for example, IDs {3, 9}
                    // with only case 3 present save one load case.
                    LoadCase loadCase = m_AllLoadCases.FirstOrDefault(l => l.LoadCaseID.Value == loadCaseID);
                    if (loadCase != null)
                    {
                        loadCases.Add(loadCase);
                    }
                }
                ReportHGLLoadCases.AddRange(loadCases);
            }
            
        }

        /// <summary>
        /// Validate the model.
        /// </summary>
        public override void Validate()
        {
            string newLine = Environment.NewLine;
            ValidationMessage = string.Empty;
            var stringBuilder = new StringBuilder();

            // Each failed check adds a line break followed by its message, so the error text
            // starts with a newline whenever it is not empty.
            if (Rule1ATM != null && !Rule1ATM.UseTransverseModule)
            {
                stringBuilder.Append(newLine);
                stringBuilder.Append(LocalizationHelper.GetLocalizedString("GRP0015"));
            }

            if (!m_AllLoadCases.Any())
            {
                stringBuilder.Append(newLine);
                stringBuilder.Append(LocalizationHelper.GetLocalizedString("GRP0004"));
            }

            // Only the targets of the current model are checked; if no such entry exists, no
            // target error is reported.
            ActiveHullGirderTargets activeTargets = m_root.HullGirderTargetsModel.ProjectHullGirderTargets.Where(p => p.ModelId.Value == m_ModelId).FirstOrDefault();
            if (activeTargets != null && activeTargets.ActiveTargets != null)
            {
                if (!activeTargets.ActiveTargets.Any())
                {
                    stringBuilder.Append(newLine);
                    stringBuilder.Append(LocalizationHelper.GetLocalizedString("GRP0017"));
                }
            }
            ValidationMessage = stringBuilder.ToString();
        }

        #endregion Overrides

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
            // The live ID list is passed to the form rather than a copy.
            loadCaseView.ShowLoadCaseDetails(m_ReportHGLModel.LoadCaseIDs, true, true, m_loadCaseDetailsCallBack, false, true);
            // Setting SelectedLoadCases to null clears the shown selection until the next
            // initialization rebuilds it.
            SelectedLoadCases = null;
        }

        private void GetSelectedLoadCaseIDs(object param)
        {
            if (param != null)
            {
                // A non-list argument casts to null and replaces the ID list with null, and a null
                // argument leaves the list unchanged.
                m_ReportHGLModel.LoadCaseIDs = param as List<int>;
            }
        }

        #endregion
    }
}
