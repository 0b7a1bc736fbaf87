/*
 * Drives the project setup screen. It binds a shared ProjectModel, taken from a Root resolved in
 * the Unity container, and reacts to that model's PropertyChanged events through a table that maps
 * property names to handlers for contract date, ship type, project name and rule version. Choosing
 * a rule version, or changing the contract date, pushes the version into the models and the rule
 * engine. It then checks the contract year and month against that version's effective window,
 * raising or clearing a single Contract Date validation error. The constructor relies on a fixed
 * order: the decision table, the resource provider and the particulars model must all exist before
 * SetDefaultValues runs. Saving runs on a BackgroundWorker started while navigation is confirmed;
 * CheckFileExistence decides whether that save overwrites an existing file, and a successful save
 * publishes ProjectSavedEvent.
 */
using Infragistics.Windows.Ribbon;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.DataLayer.Model;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Diagnostics;
using System.Configuration;
using Csrs.Interfaces;
using System.Windows.Forms;
using ModelType = Csrs.Common.CommonEntities.ModelType;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class ProjectViewModel : BaseViewModel
    {
        #region fields

        /// <summary>
        /// Maps a ProjectModel property name to the handler _Notify_PropertyChanged runs for it.
        /// The constructor fills it with ContractDate, ShipType, ProjectName and SetRuleVersion,
        /// and SetDefaultValues invokes entries by key, so it must be filled before that call.
        /// </summary>
        private Dictionary<string, Action> m_DecisionTable;
        /// <summary>
        /// Backing field for RuleAppVisibleStatus; the constructor sets it to Hidden, and it turns
        /// Visible only when the rule list is loaded.
        /// </summary>
        private Visibility m_RuleAppVisible;
        private EnumRuleVersions m_selectedruleVersion;
        private ShipType m_SelectedShipType;
        private HullType m_SelectedHullType;
        private IResourceProvider m_ResourceProvider;
        private bool m_ShipStatus;
        /// <summary>
        /// Backing field for IsCreateMode; the getter overwrites it on every read.
        /// </summary>
        private bool m_IsCreateMode;
        private IUnityContainer m_unityContainer;
        /// <summary>
        /// Runs the project save off the UI thread; DoWork stores its outcome in m_isFileSaved and
        /// RunWorkerCompleted reads it.
        /// </summary>
        private BackgroundWorker m_oWorker;
        private ILoggerFacade m_logger;
        private IDialogService m_dialogService;
        /// <summary>
        /// Set by CheckFileExistence when the user agrees to overwrite an existing file. DoWork
        /// then calls SaveOverrideProject once and clears the flag, so the next run goes back to
        /// SaveProject.
        /// </summary>
        private bool m_overrideFileStatus;
        private IEventAggregator m_eventAggregator;
        /// <summary>
        /// Static so that a newly built instance can detach the handler that the previous instance
        /// attached to its model before attaching its own; through these two fields only the latest
        /// subscription is kept.
        /// </summary>
        private static INotifyPropertyChanged s_notifySource;
        private static PropertyChangedEventHandler s_notifyHandler;
        /// <summary>
        /// Holds the outcome of the last save run until the next run overwrites it.
        /// </summary>
        private bool m_isFileSaved;
        private string m_ContractDateText;
        private bool m_HullTypeStatus;
        private string m_RuleComplianceDateText;
        private bool m_RuleVersionState;
        /// <summary>
        /// Rule entries for the rule panel, loaded in the constructor from
        /// ModuleUtil.GetRuleListFromFile only when the contract date is not later than the current
        /// time.
        /// </summary>
        protected ObservableCollection<RuleInfo> m_lstRule = new ObservableCollection<RuleInfo>();
        /// <summary>
        /// After the constructor, holds the rule version the project ended up with once
        /// SetDefaultValues has applied its defaults.
        /// </summary>
        public EnumRuleVersions m_FirstRuleVersion = EnumRuleVersions.July_2015;
        /// <summary>
        /// Hull type options filtered by the current ship type; they are cleared and refilled
        /// whenever the ship type changes.
        /// </summary>
        private ObservableCollection<KeyValuePair<HullType, string>> m_hullTypeList = new ObservableCollection<KeyValuePair<HullType, string>>();
        /// <summary>
        /// Rule version options with their display labels, appended by SetDefaultValues.
        /// </summary>
        private ObservableCollection<KeyValuePair<EnumRuleVersions, string>> m_ruleYearList = new ObservableCollection<KeyValuePair<EnumRuleVersions, string>>();
        /// <summary>
        /// The single Contract Date discrepancy error with message G00303.
        /// ValidationMesgRuleVersion replaces it with a fresh instance before setting it, and every
        /// RemoveValidationError call passes this field, so removal targets the instance most
        /// recently set.
        /// </summary>
        private CsrsValidationError ErrorInfo = new CsrsValidationError("Contract Date", null, CsrsFrameworkHelper.GetErrorMessage("G00303"),
                                       "ProjectModel", false, EnumErrorType.Rule_Version, EnumErrorCategory.Discrepancy, null, null, 0, 0);

        #endregion

        #region constructors

        public ProjectViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer _unityContainer, ILoggerFacade _logger, IDialogService _dialogSevice)
            : base(regionManager, eventAggregator)
        {
          
            // Enables the assessment run button on the shared ModelManager each time this view
            // model is built.
            ModelManager.IsAssessmentRunBtnEnabled = true;
            // Resolved by the name "Root"; its ProjectModel becomes this view model's model a few
            // lines below.
            Root r = CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root");
            this.m_unityContainer = _unityContainer;
            this.m_eventAggregator = eventAggregator;
            this.m_logger = _logger;
            this.m_dialogService = _dialogSevice;
            // The command's CanExecute is CanOpenBrowseFolder, which returns true, so the browse
            // command is always enabled.
            this.BrowseFolderCommand = new DelegateCommand<object>(this.OpenBrowseFolder, this.CanOpenBrowseFolder);
            this.ProjectModel = r.ProjectModel;
            m_DecisionTable = new Dictionary<string, Action>();
            // Loads master library stub data before anything reads the project library further
            // down.
            this.InitializeStubData();
            // Detach the handler attached by the previously built instance, so the older view
            // model stops reacting to changes on the shared model.
            if (s_notifySource != null)
            {
                s_notifySource.PropertyChanged -= s_notifyHandler;
            }
            s_notifyHandler = new System.ComponentModel.PropertyChangedEventHandler(_Notify_PropertyChanged);
            s_notifySource = (INotifyPropertyChanged)this.ProjectModel;
            // From here on, any PropertyChanged raised by the model runs _Notify_PropertyChanged
            // on this instance.
            s_notifySource.PropertyChanged += s_notifyHandler;

            this.m_DecisionTable.Add("ContractDate", () => ContractDate_PropertyChanged());
            this.m_DecisionTable.Add("ShipType", () => _shipTypeChanged_PropertyChanged());
            this.m_DecisionTable.Add("ProjectName", () => ProjectName_PropertyChanged());
            this.m_DecisionTable.Add("SetRuleVersion", () => SetRuleVersion_PropertyChanged());
            this.m_RuleAppVisible = Visibility.Hidden;
            // Must run before SetDefaultValues, which reads the localized default project name
            // through m_ResourceProvider; without it GetLocalizeDescription returns an empty
            // string.
            this.SetLocalizeResource("Csrs.Resources.Confirmations");
            HeaderMessage.Instance.HeaderString = "Project Setup";
            if (this.ProjectModel.ContractDate != null)
            {
                DateTime? dtRuleDate = this.ProjectModel.ContractDate.Value;
                if (dtRuleDate != null)
                {
                    // The comparison with DateTime.Now is made on a nullable date and is false
                    // when the date is empty. The rule list is loaded and shown only for a
                    // contract date at or before the current time; a future contract date leaves
                    // the panel hidden.
                    if (DateTime.Now >= this.ProjectModel.ContractDate.Value)
                    {
                        // Cleared first so the list holds only the entries read from the file.
                        this.m_lstRule.Clear();
                        this.m_lstRule.AddRange(ModuleUtil.GetRuleListFromFile());
                        this.RuleAppVisibleStatus = Visibility.Visible;
                    }
                }
            }

            // Must be non-null before SetDefaultValues runs, because the SelectedRuleVersion
            // setter writes CurrentRuleVersion on this model; a fresh model is used when
            // ModelManager has none.
            this.PrincipleParticularModel = ModelManager.GetPrincipleParticularsModel();
            if(this.PrincipleParticularModel == null)
            {
                this.PrincipleParticularModel = new PrincipleParticularsModel();
            }

            // Depends on the decision table, the resource provider and the particulars model set
            // above.
            SetDefaultValues();

            // When a model is loaded, its ChallEnderFactor, the applied rule version and whether
            // it is an SDCD model are copied into GlobalVariables; SdcdVisibility follows the same
            // SDCD test.
            if (ModelManager.Model != null)
            {
                GlobalVariables.ChallEnderFactor = ModelManager.Model.Particulars.ChallEnderFactor;
                GlobalVariables.RuleVersion = this.ProjectModel.RuleVersionApplied.Value;
                if (ModelManager.Model.ModelInfo.ModelType == ModelType.SDCD)
                {
                    GlobalVariables.IsSdcdModel = true;
                    this.SdcdVisibility = Visibility.Visible;
                }
                else
                {
                    GlobalVariables.IsSdcdModel = false;
                    this.SdcdVisibility = Visibility.Collapsed;
                }
            }
            GlobalVariables.LoadDefaultValues = false;

            #region Generate Small Panel
            // Hull plate calculation runs only when both the hull plating and the stiffener
            // collections are null or empty; if either already holds entries, nothing is
            // generated.
            if((ModelManager.HullPlatingModel == null || ModelManager.HullPlatingModel.Count == 0) && (ModelManager.StiffenerModel == null || ModelManager.StiffenerModel.Count == 0))
            {

                #region Generate Panel
                GenerateHullPlateCalculation();

                #endregion

            }
            #endregion


            // Makes sure the project library's material and stiffener lists exist, so later code
            // can add to them directly.
            if (ModelManager.GetProjectLibrary().MaterialList == null)
            {
                ModelManager.GetProjectLibrary().MaterialList = new ObservableCollectionExtention<MaterialModel>();
            }

            if (ModelManager.GetProjectLibrary().StiffenersList == null)
            {
                ModelManager.GetProjectLibrary().StiffenersList = new ObservableCollectionExtention<StiffenersModel>();
            }

            // Read after SetDefaultValues, so it includes any default that method assigned, such
            // as July_2015 for an opened project with no name.
            this.m_FirstRuleVersion = this.ProjectModel.RuleVersionApplied.Value;

            // Progress reporting and cancellation are enabled, but only DoWork and
            // RunWorkerCompleted are hooked here.
            m_oWorker = new BackgroundWorker();
            m_oWorker.WorkerReportsProgress = true;
            m_oWorker.WorkerSupportsCancellation = true;

            m_oWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(m_oWorker_RunWorkerCompleted);
            m_oWorker.DoWork += new DoWorkEventHandler(m_oWorker_DoWork);

        }

        #endregion

        #region Properties

        public DelegateCommand<object> BrowseFolderCommand { get; private set; }

        public ProjectModel ProjectModel { get; set; }

        /// <summary>
        /// The assigned value is ignored, and the text is always rebuilt from
        /// ContractDate.Value. That date must have a value, or .Value throws
        /// InvalidOperationException.
        /// </summary>
        public string ContractDateText
        {
            get { return m_ContractDateText; }
            set
            {
                m_ContractDateText = this.ProjectModel.ContractDate.Value.Value.ToShortDateString();
                NotifyPropertyChanged("ContractDateText");
            }
        }

        /// <summary>
        /// Whether hull type can be chosen: false in Create mode and for bulk carriers, and true
        /// for other ship types and for opened projects whose pre-load call returns a value.
        /// </summary>
        public bool HullTypeStatus
        {
            get { return m_HullTypeStatus; }
            set
            {
                m_HullTypeStatus = value;
                OnPropertyChanged("HullTypeStatus");
            }
        }

        /// <summary>
        /// SetDefaultValues fills this from the contract date converted to local time with the
        /// default ToString format, so the text includes a time part and follows the current
        /// culture.
        /// </summary>
        public string RuleComplianceDateText
        {
            get { return m_RuleComplianceDateText; }
            set
            {
                m_RuleComplianceDateText = value;
                NotifyPropertyChanged("RuleComplianceDateText");
            }
        }

        public ObservableCollection<RuleInfo> RuleInfoDataCollection
        {
            get { return m_lstRule; }
            set { m_lstRule = value; }
        }

        public Visibility RuleAppVisibleStatus
        {
            get { return m_RuleAppVisible; }
            set
            {
                m_RuleAppVisible = value;
                OnPropertyChanged("RuleAppVisibleStatus");
            }
        }

        public bool RuleVersionState
        {
            get { return m_RuleVersionState; }
            set
            {
                m_RuleVersionState = value;
                OnPropertyChanged("RuleVersionState");
            }
        }

        /// <summary>
        /// The getter ignores both the stored value and whatever the setter assigned. It recomputes
        /// from GlobalVariables.Stage1ShipMode, returning false in Create mode and true in every
        /// other mode.
        /// </summary>
        public bool IsCreateMode
        {
            get
            {
                if (GlobalVariables.Stage1ShipMode == ShipModeTypes.Create)
                {
                    m_IsCreateMode = false;
                }
                else
                {
                    m_IsCreateMode = true;
                }
                return m_IsCreateMode;
            }
            set
            {
                m_IsCreateMode = value;
                OnPropertyChanged("IsCreateMode");
            }
        }

        /// <summary>
        /// Rebuilt on every read from the ShipType enum through GetValuesForComboBox, with
        /// m_SelectedShipType passed in.
        /// </summary>
        public List<KeyValuePair<ShipType, string>> ShipTypeList
        {
            get { return ExtensionMethods.GetValuesForComboBox<ShipType>(m_SelectedShipType); }
        }

        public ObservableCollection<KeyValuePair<HullType, string>> HullTypeList
        {
            get { return m_hullTypeList; }
            set { m_hullTypeList = value; }
        }

        public ObservableCollection<KeyValuePair<EnumRuleVersions, string>> RuleYearList
        {
            get { return m_ruleYearList; }
            set { m_ruleYearList = value; }
        }

        public PrincipleParticularsModel PrincipleParticularModel { get; set; }

        public EnumRuleVersions SelectedRuleVersion
        {
            get { return m_selectedruleVersion; }
            set
            {
                // Keeps the backing field, ProjectModel and the particulars model on the same
                // version, then sets the rule engine singleton's rule year from the model.
                m_selectedruleVersion = value;
                this.ProjectModel.RuleVersionApplied.Value = value;
                this.PrincipleParticularModel.CurrentRuleVersion = value;
                ManagedRuleEngineCommandFactory.GetInstance().SetRuleYear(this.ProjectModel.RuleVersionApplied.Value);
                NotifyPropertyChanged("SelectedRuleVersion");
                // Validation runs only when a contract date is set. It first removes the previous
                // Contract Date error, so a version that matches the date leaves no error behind.
                if (this.ProjectModel.ContractDate.Value.HasValue)
                {
                    int year = this.ProjectModel.ContractDate.Value.Value.Year;
                    RemoveValidationError(this.ErrorInfo);
                    // Resolved and initialized on every set; the cast requires the registered
                    // ILoggerFacade to be a CsrsLogger, otherwise an InvalidCastException is
                    // thrown.
                    CsrsLogger logger = (CsrsLogger)CsrsFrameworkHelper.UnityContainer.Resolve<ILoggerFacade>();
                    logger.Initialize();
                    logger.Log(Convert.ToString(this.ProjectModel.RuleVersionApplied.Value), Category.Info, Priority.High);
                    // Same version-to-check dispatch as ContractDate_PropertyChanged. A version
                    // outside these nine cases gets no check, so the error removed above stays
                    // removed.
                    switch (this.ProjectModel.RuleVersionApplied.Value)
                    {
                        case EnumRuleVersions.July_2015:
                            CheckRuleVersion2015(year);
                            break;
                        case EnumRuleVersions.July_2017:
                            CheckRuleVersion2017(year);
                            break;
                        case EnumRuleVersions.July_2018:
                            CheckRuleVersion2018(year);
                            break;
                        case EnumRuleVersions.July_2019:
                            CheckRuleVersion2019(year);
                            break;
                        case EnumRuleVersions.July_2020:
                            CheckRuleVersion2020(year);
                            break;
                        case EnumRuleVersions.July_2021:
                            CheckRuleVersion2021(year);
                            break;
                        case EnumRuleVersions.July_2022:
                            CheckRuleVersion2022(year);
                            break;
                        case EnumRuleVersions.July_2023:
                            CheckRuleVersion2023(year);
                            break;
                        case EnumRuleVersions.July_2024:
                            CheckRuleVersion2024(year);
                            break;
                    }
                }
            }
        }

        public bool ShipStatus
        {
            get { return m_ShipStatus; }
            set
            {
                m_ShipStatus = value;
                OnPropertyChanged("ShipStatus");
            }
        }

        #endregion

        #region Events and Methods 

        /// <summary>
        /// Runs after DoWork finishes and publishes ProjectSavedEvent with payload 1 only when the
        /// save reported success.
        /// </summary>
        void m_oWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (m_isFileSaved)
            {
                this.m_eventAggregator.GetEvent<ProjectSavedEvent>().Publish(1);
            }
        }

        /// <summary>
        /// Runs on a worker thread. An override request is used up here: one SaveOverrideProject
        /// call, the flag is cleared, and the plain SaveProject is skipped for that run.
        /// </summary>
        void m_oWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            if(m_overrideFileStatus)
            {
                m_isFileSaved = ModelManager.SaveOverrideProject();
                m_overrideFileStatus = false;
                return;
            }

            m_isFileSaved = ModelManager.SaveProject();
        }

        /// <summary>
        /// Times ModelManager.InitStubData with a Stopwatch and logs the elapsed time under the
        /// "Loading Master Library" label. Exceptions are logged through m_logger, which the
        /// constructor assigns before calling this, so construction carries on.
        /// </summary>
        void InitializeStubData()
        {
            try
            {
                System.Diagnostics.Stopwatch st = new System.Diagnostics.Stopwatch();
                st.Start();
                ModelManager.InitStubData();
                st.Stop();
                CsrsFrameworkHelper.Log(string.Format("{0} time - {1}", "Loading Master Library", st.Elapsed), EnumCategory.Trace, EnumPriority.High);
            }
            catch (Exception ex)
            {
                m_logger.Log(ex.Message, Category.Exception, Priority.High);
            }
        }

        /// <summary>
        /// Copies the ship type and project name into GlobalVariables, skipping any value that is
        /// null or empty so the existing global value is kept.
        /// </summary>
        void SetContext()
        {
            if (this.ProjectModel != null)
            {
                if (this.ProjectModel.ShipType != null)
                {
                    if (this.ProjectModel.ShipType.Value.HasValue)
                    {
                        GlobalVariables.Stage1ShipType = this.ProjectModel.ShipType.Value.Value;
                    }
                }
                if (this.ProjectModel.ProjectName != null && !string.IsNullOrEmpty(this.ProjectModel.ProjectName.Value))
                {
                    GlobalVariables.ProjectName = this.ProjectModel.ProjectName.Value;
                }
            }
        }


        /// <summary>
        /// Runs the decision table entry that matches the changed property name, if there is one.
        /// Separately, FileNameStatusChanged is called when the folder changes, or when the name
        /// changes while a folder is already set; a name change with no folder does not call it.
        /// </summary>
        void _Notify_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (m_DecisionTable.ContainsKey(e.PropertyName))
            {
                m_DecisionTable[e.PropertyName]();
            }

            if((e.PropertyName == "ProjectName" && this.ProjectModel.ProjectFolder.Value != null) || e.PropertyName == "ProjectFolder")
            {
                FileNameStatusChanged();
            }
        }

        private void SetDefaultValues()
        {
            // Create mode: no pop-up, hull type locked, and the contract date is checked at once
            // against the applied rule version through the decision table.
            if (GlobalVariables.Stage1ShipMode == ShipModeTypes.Create)
            {
                this.IsPopUpMode = false;
                this.HullTypeStatus = false;
                m_DecisionTable["ContractDate"].Invoke();
            }

            // SetPreLoadExcelProducts(true) is evaluated before the mode test, so it runs in every
            // mode. Only an opened project for which it returns non-null switches to pop-up mode
            // with hull type enabled.
            if (this.ProjectModel.SetPreLoadExcelProducts(true) != null && GlobalVariables.Stage1ShipMode == ShipModeTypes.Open)
            {
                this.IsPopUpMode = true;
                this.HullTypeStatus = true;
            }

            // An opened project without a name gets the localized default name and the July_2015
            // version; assigning SelectedRuleVersion also runs the contract date check for that
            // version.
            if (this.ProjectModel.ProjectName.Value == null && GlobalVariables.Stage1ShipMode == ShipModeTypes.Open)
            {
                this.ProjectModel.ProjectName.Value = this.GetLocalizeDescription("ProjectName");
                if (this.ProjectModel.ContractDate != null)
                {
                    if (this.ProjectModel.ContractDate.Value != null)
                    {
                        this.RuleComplianceDateText = this.ProjectModel.ContractDate.Value.Value.ToLocalTime().ToString();
                    }
                }
                this.SelectedRuleVersion = EnumRuleVersions.July_2015;
            }
            else
            {
                // Otherwise the ProjectName handler copies the current name, as it stands, into
                // GlobalVariables.ProjectName.
                m_DecisionTable["ProjectName"].Invoke();

                if (this.ProjectModel.ContractDate.Value != null)
                {
                    this.RuleComplianceDateText = this.ProjectModel.ContractDate.Value.Value.ToLocalTime().ToString();
                }
            }

            // Hull types are offered only when a ship type is set, filtered by that ship type.
            if (this.ProjectModel.ShipType.Value.HasValue)
            {
                this.HullTypeList.AddRange(ExtensionMethods.GetValuesForComboBoxBasedonConditionObs<HullType>(m_SelectedHullType, this.ProjectModel.ShipType.Value.Value));
            }

            // Each pair links an enum value to its display label, and the order of the Add calls
            // below is the order the options appear in.
            KeyValuePair<EnumRuleVersions, string> _ruleVersion1 = new KeyValuePair<EnumRuleVersions, string>(EnumRuleVersions.July_2015, "2015 Version - effective 01 Jul. 2015 to 30 Jun. 2017");
            KeyValuePair<EnumRuleVersions, string> _ruleVersion2 = new KeyValuePair<EnumRuleVersions, string>(EnumRuleVersions.July_2017, "2017 Version - effective 01 Jul. 2017 to 30 Jun. 2018");
            KeyValuePair<EnumRuleVersions, string> _ruleVersion3 = new KeyValuePair<EnumRuleVersions, string>(EnumRuleVersions.July_2018, "2018 Version - effective 01 Jul. 2018 to 30 Jun. 2019");
            KeyValuePair<EnumRuleVersions, string> _ruleVersion4 = new KeyValuePair<EnumRuleVersions, string>(EnumRuleVersions.July_2019, "2019 Version - effective 01 Jul. 2019 to 30 Jun. 2020");
            KeyValuePair<EnumRuleVersions, string> _ruleVersion5 = new KeyValuePair<EnumRuleVersions, string>(EnumRuleVersions.July_2020, "2020 Version - effective 01 Jul. 2020 to 30 Jun. 2021");
            KeyValuePair<EnumRuleVersions, string> _ruleVersion6 = new KeyValuePair<EnumRuleVersions, string>(EnumRuleVersions.July_2021, "2021 Version - effective 01 Jul. 2021 to 30 Jun. 2022");
            KeyValuePair<EnumRuleVersions, string> _ruleVersion7 = new KeyValuePair<EnumRuleVersions, string>(EnumRuleVersions.July_2022, "2022 Version - effective 01 Jul. 2022 to 30 Jun. 2023");
            KeyValuePair<EnumRuleVersions, string> _ruleVersion8 = new KeyValuePair<EnumRuleVersions, string>(EnumRuleVersions.July_2023, "2023 Version - effective 01 Jul. 2023 to 30 Jun. 2024");
            KeyValuePair<EnumRuleVersions, string> _ruleVersion9 = new KeyValuePair<EnumRuleVersions, string>(EnumRuleVersions.July_2024, "2024 Version - effective 01 Jul. 2024");


            // Appended to the collection as it stands; the collection is not cleared first.
            this.RuleYearList.Add(_ruleVersion1);
            this.RuleYearList.Add(_ruleVersion2);
            this.RuleYearList.Add(_ruleVersion3);
            this.RuleYearList.Add(_ruleVersion4);
            this.RuleYearList.Add(_ruleVersion5);
            this.RuleYearList.Add(_ruleVersion6);
            this.RuleYearList.Add(_ruleVersion7);
            this.RuleYearList.Add(_ruleVersion8);
            this.RuleYearList.Add(_ruleVersion9);

            // Reassigning the model's own version sends it through the setter, which syncs the
            // particulars model and the rule engine and validates the contract date; the version
            // is then marked as user input.
            this.SelectedRuleVersion = this.ProjectModel.RuleVersionApplied.Value;
            this.ProjectModel.RuleVersionApplied.InputType = EnumInputType.UserInput;
        }

        /// <summary>
        /// Event to check the contract date value changed to 
        /// perform certain actions.
        /// </summary>
        private void ContractDate_PropertyChanged()
        {
            // An empty date does nothing, so any earlier error stays in place. Otherwise the old
            // error is cleared and the date is checked against the applied version's window; for
            // example, version July_2018 with year 2019 and month 8 sets the error.
            if (this.ProjectModel.ContractDate.Value != null)
            {
                int year = this.ProjectModel.ContractDate.Value.Value.Year;
                RemoveValidationError(this.ErrorInfo);
                switch (this.ProjectModel.RuleVersionApplied.Value)
                {
                    case EnumRuleVersions.July_2015:
                        {
                            CheckRuleVersion2015(year);
                            
                        } break;
                    case EnumRuleVersions.July_2017:
                        {
                            CheckRuleVersion2017(year);
                        } break;
                    case EnumRuleVersions.July_2018:
                        {
                            CheckRuleVersion2018(year);
                        } break;

                    case EnumRuleVersions.July_2019:
                        {
                            CheckRuleVersion2019(year);
                        } break;

                    case EnumRuleVersions.July_2020:
                        {
                            CheckRuleVersion2020(year);
                        } break;
                    case EnumRuleVersions.July_2021:
                        {
                            CheckRuleVersion2021(year);
                        } break;
                    case EnumRuleVersions.July_2022:
                        {
                            CheckRuleVersion2022(year);
                        } break;
                    case EnumRuleVersions.July_2023:
                        {
                            CheckRuleVersion2023(year);
                        } break;
                    case EnumRuleVersions.July_2024:
                        {
                            CheckRuleVersion2024(year);
                        } break;
                }
            }
        }

        /// <summary>
        /// Flags any contract before month 7 of 2024, meaning any earlier year or months 1 to 6 of
        /// 2024. There is no upper limit, so for example year 2025 passes, while 2024 with month 3
        /// sets the error.
        /// </summary>
        private void CheckRuleVersion2024(int iYear)
        {
            if (iYear == 2024)
            {
                int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                if (iMonth <= 6)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
            else if (iYear < 2024)
            {
                this.ValidationMesgRuleVersion();
            }
        }


        /// <summary>
        /// Accepts months 7 to 12 of 2023 and months 1 to 6 of 2024; every other year sets the
        /// error. For example, 2024 with month 5 passes, 2024 with month 9 fails in the second
        /// branch, and 2025 fails in the final branch.
        /// </summary>
        private void CheckRuleVersion2023(int iYear)
        {
            if (iYear >= 2023 && iYear < 2024)
            {
                if (iYear == 2023)
                {
                    int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                    if (iMonth <= 6)
                    {
                        this.ValidationMesgRuleVersion();
                    }
                }
            }
            else if (iYear == 2024)
            {
                int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                if (iMonth > 6)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
            else
            {
                if (iYear < 2023)
                {
                    this.ValidationMesgRuleVersion();
                }
                else if (iYear > 2023)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
        }

        /// <summary>
        /// Same pattern as CheckRuleVersion2023 shifted one year back: month 7 of 2022 through
        /// month 6 of 2023 pass. For example, 2022 with month 4 or any year from 2024 on sets the
        /// error.
        /// </summary>
        private void CheckRuleVersion2022(int iYear)
        {
            if (iYear >= 2022 && iYear < 2023)
            {
                if (iYear == 2022)
                {
                    int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                    if (iMonth <= 6)
                    {
                        this.ValidationMesgRuleVersion();
                    }
                }
            }
            else if (iYear == 2023)
            {
                int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                if (iMonth > 6)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
            else
            {
                if (iYear < 2022)
                {
                    this.ValidationMesgRuleVersion();
                }
                else if (iYear > 2022)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
        }


        /// <summary>
        /// Accepts month 7 of 2021 through month 6 of 2022. For example, 2022 with month 6 passes,
        /// while 2022 with month 7 and any year before 2021 set the error.
        /// </summary>
        private void CheckRuleVersion2021(int iYear)
        {
            if (iYear >= 2021 && iYear < 2022)
            {
                if (iYear == 2021)
                {
                    int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                    if (iMonth <= 6)
                    {
                        this.ValidationMesgRuleVersion();
                    }
                }
            }
            else if (iYear == 2022)
            {
                int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                if (iMonth > 6)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
            else
            {
                if (iYear < 2021)
                {
                    this.ValidationMesgRuleVersion();
                }
                else if (iYear > 2021)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
        }

        /// <summary>
        /// Accepts month 7 of 2020 through month 6 of 2021. For example, 2020 with month 12 passes,
        /// while 2020 with month 6 and any year after 2021 set the error.
        /// </summary>
        private void CheckRuleVersion2020(int iYear)
        {
            if (iYear >= 2020 && iYear < 2021)
            {
                if (iYear == 2020)
                {
                    int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                    if (iMonth <= 6)
                    {
                        this.ValidationMesgRuleVersion();
                    }
                }
            }
            else if (iYear == 2021)
            {
                int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                if (iMonth > 6)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
            else
            {
                if (iYear < 2020)
                {
                    this.ValidationMesgRuleVersion();
                }
                else if (iYear > 2020)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
        }
        
        /// <summary>
        /// Accepts month 7 of 2019 through month 6 of 2020. For example, 2020 with month 1 passes,
        /// while 2018 or 2020 with month 8 sets the error.
        /// </summary>
        private void CheckRuleVersion2019(int iYear)
        {
            if (iYear >= 2019 && iYear < 2020)
            {
                if (iYear == 2019)
                {
                    int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                    if (iMonth <= 6)
                    {
                        this.ValidationMesgRuleVersion();
                    }
                }
            }
            else if (iYear == 2020)
            {
                int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                if (iMonth > 6)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
            else
            {
                if (iYear < 2019)
                {
                    this.ValidationMesgRuleVersion();
                }
                else if (iYear > 2019)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
        }

        /// <summary>
        /// Accepts month 7 of 2018 through month 6 of 2019. For example, 2019 with month 6 passes,
        /// while 2018 with month 2 or 2020 sets the error.
        /// </summary>
        private void CheckRuleVersion2018(int iYear)
        {
            if (iYear >= 2018 && iYear < 2019)
            {
                if (iYear == 2018)
                {
                    int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                    if (iMonth <= 6)
                    {
                        this.ValidationMesgRuleVersion();
                    }
                }
            }
            else if (iYear == 2019)
            {
                int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                if (iMonth > 6)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
            else
            {
                if (iYear < 2018)
                {
                    this.ValidationMesgRuleVersion();
                }
                else if (iYear > 2018)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
        }

        /// <summary>
        /// Accepts month 7 of 2017 through month 6 of 2018. Year 2018 is handled by the second
        /// branch, so the final branch sees only years before 2017 or after 2018; for example, 2016
        /// and 2019 both set the error.
        /// </summary>
        private void CheckRuleVersion2017(int iYear)
        {
            if (iYear >= 2017 && iYear < 2018)
            {
                if (iYear == 2017)
                {
                    int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                    if (iMonth <= 6)
                    {
                        this.ValidationMesgRuleVersion();
                    }
                }
            }    
            else if (iYear == 2018)
            {
                int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                if (iMonth > 6)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
            else
            {
                if (iYear < 2017)
                {
                    this.ValidationMesgRuleVersion();
                }
                else if (iYear > 2018)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
        }

        /// <summary>
        /// Unlike the one-year windows, the first range covers both 2015 and 2016, so the accepted
        /// span runs from month 7 of 2015 through month 6 of 2017. For example, 2016 with month 1
        /// passes, 2017 with month 9 fails, and 2014 fails.
        /// </summary>
        private void CheckRuleVersion2015(int iYear)
        {
            if (iYear >= 2015 && iYear < 2017)
            {
                if (iYear == 2015)
                {
                    int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                    if (iMonth <= 6)
                    {
                        this.ValidationMesgRuleVersion();
                    }
                }
            }
            else if (iYear == 2017)
            {
                int iMonth = this.ProjectModel.ContractDate.Value.Value.Month;
                if (iMonth > 6)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
            else
            {
                if (iYear < 2015)
                {
                    this.ValidationMesgRuleVersion();
                }
                else if (iYear > 2017)
                {
                    this.ValidationMesgRuleVersion();
                }
            }
        }

        /// <summary>
        /// Builds a new error object on each call and registers it. Callers remove the current
        /// ErrorInfo before running a check, and this call then replaces it, keeping the field in
        /// step with the registered error.
        /// </summary>
        private void ValidationMesgRuleVersion()
        {
            this.ErrorInfo = new CsrsValidationError("Contract Date", null, CsrsFrameworkHelper.GetErrorMessage("G00303"),
                                       "ProjectModel", false, EnumErrorType.Rule_Version, EnumErrorCategory.Discrepancy, null, null, 0, 0);
            SetValidationError(this.ErrorInfo);
        }

       

        /// <summary>
        /// Event to check the project name value changed to 
        /// perform certain actions.
        /// </summary>
        private void ProjectName_PropertyChanged()
        {
            // Copies the name even when it is null or empty, unlike SetContext, which skips empty
            // names.
            GlobalVariables.ProjectName = this.ProjectModel.ProjectName.Value;
        }

        /// <summary>
        /// Event to check the ship type value changed to 
        /// perform certain actions.
        /// </summary>
        private void _shipTypeChanged_PropertyChanged()
        {
            if (this.ProjectModel.ShipType != null)
            {
                // Converts through the value's string form, so ShipType.Value must hold a value:
                // an empty nullable yields an empty string, which Enum.Parse rejects with an
                // ArgumentException.
                GlobalVariables.Stage1ShipType = (ShipType)Enum.Parse(typeof(ShipType), this.ProjectModel.ShipType.Value.ToString());

                // Bulk carriers lock hull type selection; every other ship type unlocks it.
                if(GlobalVariables.Stage1ShipType == ShipType.BulkCarrier)
                {
                    this.HullTypeStatus = false;
                }
                else
                {
                    this.HullTypeStatus = true;
                }

                // Cleared first so the list holds only the hull types valid for the new ship type.
                this.HullTypeList.Clear();
                this.HullTypeList.AddRange(ExtensionMethods.GetValuesForComboBoxBasedonConditionObs<HullType>(m_SelectedHullType, GlobalVariables.Stage1ShipType));
            }
        }

        /// <summary>
        /// Event to check the Rule Version
        /// </summary>
        private void SetRuleVersion_PropertyChanged()
        {
            // Sends a model-side version change through the SelectedRuleVersion setter, so syncing
            // and validation run the same way as for a selection made in the view.
            this.SelectedRuleVersion = this.ProjectModel.RuleVersionApplied.Value;
        }

        public void SetRuleVersion(string _selectedContractDate)
        {
        }       

        /// <summary>
        /// This event specifies the confirmation based on the event received from a button click.
        /// </summary>
        /// <param name="sTitle">Title string vlaue</param>
        /// <param name="sContent">Content string vlaue</param>
        /// <returns>bool status of the result</returns>
        private bool OnRaiseConfirmation(string _sTitle, string _sContent)
        {
            #region Invocation List
            // Returns true only if the Raise callback has already run with Confirmed true by the
            // time Raise returns, and false otherwise. ConfirmationRequest must be an
            // InteractionRequest<Confirmation>, because the as-cast gives null for any other type.
            bool _bResult = false;
            InteractionRequest<Confirmation> oConfiramtion = this.ConfirmationRequest as InteractionRequest<Confirmation>;
            Confirmation _objConfirmation = new Confirmation();
            _objConfirmation.Content = _sContent;
            _objConfirmation.Title = _sTitle;
            oConfiramtion.Raise(_objConfirmation, cb => _bResult = (cb.Confirmed == true) ? true : false);
            return _bResult;
            #endregion
        }

        private bool SaveStatus()
        {
            bool _bResult = false;
            bool status = true;

            _bResult = !ModelManager.HasChanges();

            return status;
        }

        /// <summary>
        /// Event to set the localize resource
        /// </summary>
        /// <param name="_EnumFile"></param>
        private void SetLocalizeResource(string _EnumFile)
        {
            // Resolves a provider on each call and initializes it with the given resource name;
            // the constructor passes the confirmations resource set, which GetLocalizeDescription
            // then reads.
            this.m_ResourceProvider = CsrsFrameworkHelper.UnityContainer.Resolve<IResourceProvider>();
            this.m_ResourceProvider.Initialize(_EnumFile);
        }

        /// <summary>
        /// Method to get the key value from the resource
        /// </summary>
        /// <param name="_Key">Resource Key</param>
        /// <returns></returns>
        private string GetLocalizeDescription(string _Key)
        {
            // Returns an empty string when no provider has been set; otherwise it returns the
            // resolved value's string form.
            if (this.m_ResourceProvider != null)
            {
                return m_ResourceProvider.Resolve(_Key).ToString();
            }
            else
            {
                return string.Empty;
            }
        }        

        /// <summary>
        /// Method to check whether the project file already exists
        /// and ask the user whether it may be overwritten
        /// </summary>
        public void CheckFileExistence()
        {
            // status starts true and becomes false only when the composed path exists on disk.
            bool status = true;
            this.m_overrideFileStatus = false;
            try
            {
                ISqliteDbManager sqliteOps = CsrsFrameworkHelper.UnityContainer.Resolve<ISqliteDbManager>("SqliteDBManager");
                Root r = CsrsFrameworkHelper.UnityContainer.Resolve<Root>("Root");

                string _sFileName = r.ProjectModel.ProjectName.Value;
                string _sDirectoryName = r.ProjectModel.ProjectFolder.Value;

                // Because of the ||, a path is built when either the folder or the name is
                // non-empty: folder F, name N and configured extension E give F\NE. The setting
                // key is read as spelled, FileExtenstion; a missing setting makes ToString throw,
                // and the catch below logs that.
                if (!string.IsNullOrEmpty(_sDirectoryName) || !string.IsNullOrEmpty(_sFileName))
                {
                    string _sFullPath = _sDirectoryName + @"\" +
                                        _sFileName + ConfigurationManager.AppSettings["FileExtenstion"].ToString();

                    if (File.Exists(_sFullPath))
                    {
                        status = false;
                    }
                }

                // The user is asked only when the file exists and a global project name is set.
                // The message begins with a single quote and that name, and literal backslash-n
                // sequences in the resource text become line breaks.
                if (status == false && !string.IsNullOrEmpty(GlobalVariables.ProjectName))
                {
                    string _sMessage = this.GetLocalizeDescription("SaveError");
                    _sMessage = _sMessage.Replace("\\n", "\n");

                    string _sContent = "'" + GlobalVariables.ProjectName + _sMessage;
                    string _sTitle = this.GetLocalizeDescription("SaveTitle");
                    // The comparison always yields a definite bool, so exactly one of the two
                    // branches below runs.
                    bool? _eResult = m_dialogService.ShowMessage(_sTitle, _sContent, MessageBoxButton.YesNo) == MessageBoxResult.Yes;
                    if (_eResult == true)
                    {
                        // Yes marks the next background save as an overwrite; No clears the
                        // project name so the user has to choose another.
                        this.m_overrideFileStatus = true;
                    }
                    else if (_eResult == false)
                    {
                        this.ProjectModel.ProjectName.Value = null;
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown; the override flag then remains false from
                // the reset at the start.
                CsrsFrameworkHelper.Log(ex, EnumCategory.Exception, EnumPriority.High);
            }
        }

        /// <summary>
        /// Event to open browse folder and give the option
        /// to select the project folder
        /// </summary>
        /// <param name="obj">Action object</param>
        public void OpenBrowseFolder(object obj)
        {
            FolderBrowserDialog _oFolder = new FolderBrowserDialog();

            DialogResult result = _oFolder.ShowDialog();
            if (result == DialogResult.OK)
            {
                string _sPath = _oFolder.SelectedPath;
                // A selected folder containing ~, ; or = is rejected with error G00091, and
                // ProjectFolder keeps its previous value.
                if (_sPath.Contains("~") || _sPath.Contains(";") || _sPath.Contains("="))
                {
                    System.Windows.MessageBox.Show(CsrsFrameworkHelper.GetErrorMessage("G00091"), "Invalid Folder");
                    return;
                }
                // Goes through the model; if the model raises PropertyChanged for ProjectFolder,
                // _Notify_PropertyChanged then calls FileNameStatusChanged.
                this.ProjectModel.ProjectFolder.Value = _oFolder.SelectedPath;
            }
        }

        /// <summary>
        /// Validation method for browse folder
        /// </summary>
        /// <param name="obj">Action object</param>
        public bool CanOpenBrowseFolder(object obj)
        {
            // Always true, so the browse command is never disabled.
            return true;
        }        

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            // Raises a change for ProjectModel after navigating in, so bindings re-read the model.
            OnPropertyChanged("ProjectModel");
        }

        /// <summary>
        /// Call to confirm if the navigation request is continue.
        /// </summary>
        /// <param name="navigationContext"></param>
        /// <param name="continuationCallback"></param>
        public override void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            // Order numbers come from the target URI and from the model type name; either can be
            // null.
            int? iRequestedView = Helpers.NavigationViewHelper.GetViewOrderNumber(navigationContext.Uri.OriginalString);

            int? iCurrentView = Helpers.NavigationViewHelper.GetViewOrderNumber((this.ProjectModel.GetType().Name));

            // When there are pending changes and the worker is idle, a background save starts
            // before, and independently of, the navigation decision below.
            if (this.SaveFileChanged && this.m_oWorker.IsBusy == false)
            {
                this.m_oWorker.RunWorkerAsync();
            }

            // A target without an order number is allowed at once, and the rule version error is
            // cleared on the way out.
            if (iRequestedView == null)
            {
                continuationCallback(true);
               
                RemoveValidationError(ErrorInfo);
                return;
            }

            // Navigating to ProjectView at the same order re-applies the rule version, which
            // reruns the contract date check, and returns without calling continuationCallback.
            if (iRequestedView == iCurrentView && this.ProjectModel != null && navigationContext.Uri.OriginalString.Equals("ProjectView"))
            {
                this.SelectedRuleVersion = this.ProjectModel.RuleVersionApplied.Value;
                return;
            }

            // Lifted comparison: if either order number is null, < is false and the test passes.
            // For example, requested 3 with current 1 passes; requested 1 with current 3 does not,
            // and then no branch here calls continuationCallback.
            if (!(iRequestedView < iCurrentView) && this.ProjectModel != null && !navigationContext.Uri.OriginalString.Equals("ProjectView"))
            {
                this.ProjectModel.SetPreLoadExcelProducts(false);

                // With SaveMode 0, InvokeStagingSave takes the callback and decides; any other
                // value cancels the navigation.
                if (this.SaveMode == 0)
                {
                    this.InvokeStagingSave(navigationContext, continuationCallback);
                }
                else
                {
                    continuationCallback(false);
                }
                RemoveValidationError(ErrorInfo);
            }
        }


        /// <summary>
        /// This method gets or sets the owner model of the view
        /// </summary>
        protected override string Model
        {
            // Returns the same type name that ConfirmNavigationRequest passes to
            // GetViewOrderNumber for the current view.
            get { return typeof(ProjectModel).Name; }
        }

        /// <summary>
        /// This property defines the keep alive value of the control
        /// </summary>
        public override bool KeepAlive
        {
            get { return false; }
        }

        /// <summary>
        /// Declared in this class. ContractDateText, RuleComplianceDateText and SelectedRuleVersion
        /// notify through NotifyPropertyChanged and this event, while the other properties use
        /// OnPropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void NotifyPropertyChanged(string propName)
        {
            // Does nothing when there are no subscribers.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }

        #endregion
      
    }
}
