/*
 * Drives the bulk-carrier load case control screen. It turns the GUI load patterns and load cases
 * held by Model.processMaster into editable LoadPattern and LoadCase rows on a shared
 * LoadCaseControlModel. It writes user-defined rows back through the LDCS add, update and delete
 * calls. Entering the view swaps in the active model, rebuilds the analysis-type and
 * manual-loading checklists, fills the grid combo lists and starts watching four block-loading
 * mass fields; leaving it saves, stops watching those fields and refreshes the LDCS input. Ticked
 * checklist items combine by summing their SortIDs into an enum value, and grid commands limit
 * pasting and deleting to user-defined rows or editable cells.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.LDCSDataAccessWrapper;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Events;
using Csrs.DataModel;
using Microsoft.Practices.Prism.Regions;
using ModelType = Csrs.Common.CommonEntities.Enumeration.ModelType;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class BCLoadCaseViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// Channel for the text commands sent when leaving the view and by ConstructPatranCall.
        /// </summary>
        private ISocketServices m_SocketService;
        private DataAttribute<bool> m_IsHeavyBallastLoading;
        private DataAttribute<bool> m_IsBlockLoadingAllowed;
        private DataAttribute<bool> m_IsMBLKAFT;
        private DataAttribute<bool> m_IsMBLKMID;
        /// <summary>
        /// Grid list of user-defined, saved and not hidden patterns; rebuilt by
        /// RefreshUserDefinedPatterns and appended to by SaveLoadPatterns.
        /// </summary>
        private ObservableCollection<LoadPattern> m_lstUserDefinedLoadPatterns = new ObservableCollection<LoadPattern>();
        private List<KeyValuePair<LoadPattern, string>> m_lstUserDefinedPatternsCombo = new List<KeyValuePair<LoadPattern, string>>();
        private LoadPattern m_selLoadPattern;
        private LoadCase m_selLoadCase;
        private List<KeyValuePair<string, string>> m_lstStrengthEDWS = new List<KeyValuePair<string, string>>();
        private List<KeyValuePair<string, string>> m_lstSWBMSign = new List<KeyValuePair<string, string>>();
        private List<KeyValuePair<string, string>> m_lstSWSFADJ = new List<KeyValuePair<string, string>>();
        private List<KeyValuePair<string, string>> m_lstSWBMADJ = new List<KeyValuePair<string, string>>();
        private List<KeyValuePair<string, string>> m_lstSWSFTargetLocation = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Analysis-type checklist; after the first PopulateAnalysisType call it is the same
        /// collection as LoadCaseControlModel.LstAnalysisType.
        /// </summary>
        private ObservableCollectionExtention<TaskItem> lstAnalysisType = new ObservableCollectionExtention<TaskItem>();
        private LoadCaseControlModel m_LoadCaseControlModel = new LoadCaseControlModel();
        private string m_BusyContent;
        private bool m_IsBusy;
        /// <summary>
        /// Manual-loading checklist; after the first PopulateBCManualLoadingOptions call it is the
        /// same collection as the model's LstBCManualLoadingCondtn.
        /// </summary>
        private ObservableCollectionExtention<TaskItem> lstBCManualLoadingCondtn = new ObservableCollectionExtention<TaskItem>();
        /// <summary>
        /// Cargo-hold mass content options for the current class notation; built lazily by the
        /// BCCargoHoldMassCondtnMap getter and rebuilt by UpdateBCMassContentMap.
        /// </summary>
        private List<KeyValuePair<string, string>> m_BCCargoHoldMassCondtnMap = new List<KeyValuePair<string, string>>();
        private bool m_IsSymbolDirty = false;
        /// <summary>
        /// Snapshot of the four block-loading mass attributes and their last accepted values, keyed
        /// by the attribute object itself. MblkA_PropertyChanged compares each new value with it
        /// and writes it back when the user refuses a change. Null until RefreshMBLKMap runs.
        /// </summary>
        private Dictionary<NDataAttribute<double>, double> m_MBLK_Fields;
        private bool m_IsStrengthEnabled;
        private bool m_IsFatigueEnabled;
        /// <summary>
        /// Set just before the handler writes a refused value back, so the change event raised by
        /// that write is swallowed once instead of prompting again.
        /// </summary>
        private bool m_BlkChangedBySystem = false;
        public PropChngDelagte m_HeavyLoadChng;
        public PropChngDelagte m_BallastLoadChng;
        public PropChngDelagte m_BlkMIDChng;
        public PropChngDelagte m_BlkAftChng;
        private IDialogService m_dialogService;

        #endregion Fields
        public bool IsLoadCaseResourcesInitialized
        {
            get;
            set;
        }

        private CompartmentInformationModel m_compartmentInformationModel;

        #region Constructor

        /// <summary>
        /// Constructor with parameter is for Unity.
        /// </summary>
        /// <param name="regionManager"></param>
        /// <param name="eventAggregator"></param>
        public BCLoadCaseViewModel(IRegionManager regionManager
            , IEventAggregator eventAggregator, IDialogService dialogService, ISocketServices socketServices)
            : base(regionManager, eventAggregator)
        {
            DisplayName = "Load Case Control";
            IsTraceable = true;
            m_SocketService = socketServices;
            m_dialogService = dialogService;
            // The delete commands receive CsrsRowDeletingEventArgs and the paste commands
            // CsrsCellValuePastingArgs from the grids; each handler casts its argument to that
            // type.
            CellValueCopyCmd = new BaseCommand(OnCellValuePaste);
            CellPasteCmdOnLoadCaseGrid = new BaseCommand(PasteLoadCaseCell);
            DeletingCmd = new BaseCommand(DeletePattern);
            CanDeleteLoadPatternCommand = new BaseCommand(DeleteLoadPatternCmd_CanExecute);
            DeletingLoadCaseCmd = new BaseCommand(DeleteLoadCaseCmd_Execute);
            CanDeleteLoadCaseCommand = new BaseCommand(DeleteLoadCaseCmd_CanExecute);
            // A save raised elsewhere in the application runs SaveData; UnSubscribeEvents removes
            // this subscription again.
            eventAggregator.GetEvent<OnSave>().Subscribe(OnSaveHandler);
            // Condition choices for a pattern; a condition containing harbour also clears the EDW
            // of load cases and blocks GM and Kr editing in the builders below.
            LoadingConditions = new ObservableCollection<string>();
            LoadingConditions.Add("Seagoing");
            LoadingConditions.Add("Harbour");
        }
        #endregion

        #region Properties

        public CompartmentInformationModel CompartmentInformationModel
        {
            get { return m_compartmentInformationModel; }
            set { m_compartmentInformationModel = value; }
        }

        /// <summary>
        /// Set by RefreshIsEnabled and GeneratePatterns, and after each handled block-loading
        /// change, where it follows whether the LDCS data integration reports the model as
        /// modified.
        /// </summary>
        public bool IsStrengthEnabled
        {
            get
            { return m_IsStrengthEnabled; }
            set
            {
                m_IsStrengthEnabled = value;
                this.InvokePropertyChanged("IsStrengthEnabled");
            }
        }

        public bool IsFatigueEnabled
        {
            get
            { return m_IsFatigueEnabled; }
            set
            {
                m_IsFatigueEnabled = value;
                this.InvokePropertyChanged("IsFatigueEnabled");
            }
        }

        public LoadPattern SelLoadPattern
        {
            get { return m_selLoadPattern; }
            set
            {
                m_selLoadPattern = value;
            }
        }

        public LoadCase SelLoadCase
        {
            get { return m_selLoadCase; }
            set
            {
                m_selLoadCase = value;
            }
        }

        public bool IsSymbolDirty
        {
            get { return m_IsSymbolDirty; }
            set
            {
                m_IsSymbolDirty = value;
                this.InvokePropertyChanged("IsSymbolDirty");
            }
        }

        public ObservableCollection<LoadPattern> LstUserDefinedLoadPatterns
        {
            get { return m_lstUserDefinedLoadPatterns; }
            set { m_lstUserDefinedLoadPatterns = value; }
        }

        public ObservableCollectionExtention<TaskItem> LstAnalysisType
        {
            get { return lstAnalysisType; }
            set { lstAnalysisType = value; }
        }

        public LoadCaseControlModel LoadCaseControlModel
        {
            get { return m_LoadCaseControlModel; }
            set
            {
                m_LoadCaseControlModel = value;
                InvokePropertyChanged("LoadCaseControlModel");
            }
        }

        /// <summary>
        /// Legend for the codes A, C and N that PopulateLoadCaseOptions puts in LstSWSFADJ.
        /// </summary>
        public string SWSFAdjReqdToolTip
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("A - Adjustment Required");
                sb.AppendLine("C - Conditional Adjustment");
                sb.AppendLine("N - No Adjustment");
                return sb.ToString();

            }
        }

        /// <summary>
        /// Legend for the codes A and N that PopulateLoadCaseOptions puts in LstSWBMADJ.
        /// </summary>
        public string SWBMAdjReqdToolTip
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("A - Adjustment Required");
                sb.AppendLine("N - No Adjustment");
                return sb.ToString();
            }
        }

        /// <summary>
        /// An empty code sends GetTargetLocations to its default branch, so this tooltip lists all
        /// four locations AFT, FWD, BOTH and C1 with their descriptions.
        /// </summary>
        public string TargetLocationToolTip
        {
            get
            {
                return GetTargetLocationToolTip(string.Empty);
            }
        }

        public string FatigueTargetLocationToolTip
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("C1- Check if adjustment to be done and system determines the target location");
                sb.AppendLine("C2- When midship does not lie in midhold of the 3-hold model, target location to be determined based on sign of hull girder loads as per Ch-7, Sec-2, Table");
                return sb.ToString();
            }
        }

        /// <summary>
        /// Legend for the SAG and HOG options offered by LstSWBMSign.
        /// </summary>
        public string Sign
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Sag - Sagging (-Ve)");
                sb.AppendLine("Hog - Hogging (+Ve)");
                return sb.ToString();
            }
        }

        public string BusyContent
        {
            get { return m_BusyContent; }
            set
            {
                m_BusyContent = value;
                InvokePropertyChanged("BusyContent");
            }
        }

        public bool IsBusy
        {
            get { return m_IsBusy; }
            set
            {
                // Change notification is raised only when the value actually changes, so repeated
                // sets to the same state do not refresh the view.
                if (m_IsBusy == value)
                    return;

                m_IsBusy = value;
                InvokePropertyChanged("IsBusy");
            }
        }

        public List<KeyValuePair<string, string>> LstSWSFTargetLocation
        {
            get { return m_lstSWSFTargetLocation; }
            set { m_lstSWSFTargetLocation = value; }
        }

        public List<KeyValuePair<string, string>> LstSWBMADJ
        {
            get { return m_lstSWBMADJ; }
            set { m_lstSWBMADJ = value; }
        }

        public List<KeyValuePair<string, string>> LstSWSFADJ
        {
            get { return m_lstSWSFADJ; }
            set { m_lstSWSFADJ = value; }
        }

        public List<KeyValuePair<string, string>> LstSWBMSign
        {
            get { return m_lstSWBMSign; }
            set { m_lstSWBMSign = value; }
        }

        public List<KeyValuePair<string, string>> LstStrengthEDWS
        {
            get { return m_lstStrengthEDWS; }
            set { m_lstStrengthEDWS = value; }
        }

        public DataAttribute<bool> IsMBLKMID
        {
            get
            {
                return m_IsMBLKMID;
            }
            set
            {
                m_IsMBLKMID = value;
            }
        }

        public DataAttribute<bool> IsMBLKAFT
        {
            get
            {
                return m_IsMBLKAFT;
            }
            set
            {
                m_IsMBLKAFT = value;
            }
        }

        public DataAttribute<bool> IsBlockLoadingAllowed
        {
            get
            {
                return m_IsBlockLoadingAllowed;
            }
            set
            {
                m_IsBlockLoadingAllowed = value;
            }
        }

        public DataAttribute<bool> IsHeavyBallastLoading
        {
            get
            {
                return m_IsHeavyBallastLoading;
            }
            set
            {
                m_IsHeavyBallastLoading = value;
            }
        }

        public DataAttribute<EnumClassNotation> BCNotation
        {
            get
            {
                // Read live from the shared LDCS inputs, so UpdateBCMassContentMap and
                // PopulateBCManualLoadingOptions always branch on the current class notation.
                return DataModelService.LdcsInputs.Notation;
            }
        }

        public DataAttribute<ModelType> FEModelType
        {
            get
            {
                // OnModelActivated raises the change notification for this property after a model
                // switch.
                return DesignCriteria.ModelType;
            }
        }

        public ObservableCollectionExtention<TaskItem> LstBCManualLoadingCondtn
        {
            get { return lstBCManualLoadingCondtn; }
            set { lstBCManualLoadingCondtn = value; }
        }

        public ObservableCollection<String> LoadingConditions
        {
            get;
            set;
        }

        /// <summary>
        /// combo match for  cargo hold and mass
        /// </summary>
        public List<KeyValuePair<string, string>> BCCargoHoldMassCondtnMap
        {
            get
            {
                // Built on first read. UpdateBCMassContentMap adds the None entry unconditionally,
                // so the list is non-empty afterwards and later reads return it unchanged until
                // UpdateBCMassContentMap runs again.
                if (!m_BCCargoHoldMassCondtnMap.Any())
                    UpdateBCMassContentMap();
                return m_BCCargoHoldMassCondtnMap;
            }
        }

        #endregion Properties

        #region Delegates

        public delegate void PropChngDelagte(NotifyCollectionChangeEventArgs e);

        #endregion Delegates

        #region Command Handlers

        public BaseCommand CellValueCopyCmd
        {
            get;
            set;
        }
        public BaseCommand DeletingCmd
        {
            get;
            set;
        }

        public BaseCommand CanDeleteLoadPatternCommand
        {
            get;
            set;
        }

        public BaseCommand CellPasteCmdOnLoadCaseGrid
        {
            get;
            set;
        }

        public BaseCommand DeletingLoadCaseCmd
        {
            get;
            set;
        }

        public BaseCommand CanDeleteLoadCaseCommand
        {
            get;
            set;
        }
        #endregion Command Handlers

        #region Methods

        public void RefreshUserDefinedPatterns()
        {
            // Rebuilds the list from the model: patterns whose ID is in LstHidePattern are
            // dropped, and of the rest only patterns that are both user-defined and already saved
            // are kept.
            LstUserDefinedLoadPatterns.Clear();
            List<LoadPattern> hiddenPatterns = new List<LoadPattern>(
                LoadCaseControlModel.LoadPatterns.Where(lp => LoadCaseControlModel.LstHidePattern.Contains(lp.LoadPatternID.Value)));
            LstUserDefinedLoadPatterns.AddRange(LoadCaseControlModel.LoadPatterns.Except(hiddenPatterns).Where(x => x.IsUserDefined && x.IsPatternSaved));
        }

        private void ModelActivated()
        {
        }

        private void PopulateAnalysisType()
        {
            var analaysisTypes = Enum.GetValues(typeof(LDCSAnalysisType));
            // The first call builds one TaskItem per enum position from 1 up to but not including
            // (int)Both, named after the value at that position and given that position as SortID.
            // If (int)Both is 3, the items get SortID 1 and 2, and ticking both sums to 3 in
            // ComputeAnalysisType. Each item goes into both the view list and the model list.
            if (LoadCaseControlModel.LstAnalysisType.Count == 0)
            {
                LstAnalysisType.Clear();
                LoadCaseControlModel.LstAnalysisType.Clear();
                for (int i = 1; i < (int)LDCSAnalysisType.Both; i++)
                {
                    TaskItem task = new TaskItem();
                    task.Name = analaysisTypes.GetValue(i).ToString();
                    task.SortID = i;
                    task.PropertyChanged += AnalysisType_Changed;
                    LstAnalysisType.Add(task);
                    LoadCaseControlModel.LstAnalysisType.Add(task);
                }
            }
            else
            {
                // Later calls reuse the model's items. After this assignment both lists are the
                // same collection, and the remove-then-add pairs leave one handler per item
                // however often the screen is entered.
                LstAnalysisType = LoadCaseControlModel.LstAnalysisType;
                for (int i = 0; i < LstAnalysisType.Count; i++)
                {
                    LoadCaseControlModel.LstAnalysisType[i].PropertyChanged -= AnalysisType_Changed;
                    LoadCaseControlModel.LstAnalysisType[i].PropertyChanged += AnalysisType_Changed;
                    LstAnalysisType[i].PropertyChanged -= AnalysisType_Changed;
                    LstAnalysisType[i].PropertyChanged += AnalysisType_Changed;
                }
            }
            // Recomputed here so the model's AnalysisType matches the ticks even if no item
            // changes afterwards.
            ComputeAnalysisType();
        }

        private void AnalysisType_Changed(object sender, PropertyChangedEventArgs e)
        {
            ComputeAnalysisType();
        }

        private void ComputeAnalysisType()
        {
            // Adds the SortID of every ticked item and casts the sum to LDCSAnalysisType; with no
            // ticks the sum is 0.
            int numanalysis = 0;
            foreach (TaskItem type in LoadCaseControlModel.LstAnalysisType)
            {
                if (type.IsSet)
                {
                    numanalysis += type.SortID;
                }
            }
            LoadCaseControlModel.AnalysisType.Value = (LDCSAnalysisType)numanalysis;
        }

        private void PopulateBCManualLoadingOptions()
        {
            // always update the ldcs data incase something changed.
            Model.processMaster.CheckLDCSInput();
            // Loads the current LDCS loading-case input properties into the model before the
            // checklist is read or changed.
            Model.processMaster.ldcsDataIntegration.GetLoadingCaseInputProps(LoadCaseControlModel);
            // Only the first call builds the checklist: enum values from position 1 onward that
            // carry a LocalizeAttribute become unticked items named by its Description, with
            // SortID set to the value's integer, so BC_ManualOptionChanged can sum ticked items
            // into a BCLoadingManual value. Values without the attribute get no item.
            if (LoadCaseControlModel.LstBCManualLoadingCondtn.Count == 0)
            {
                LstBCManualLoadingCondtn.Clear();
                LoadCaseControlModel.LstBCManualLoadingCondtn.Clear();
                var loadingType = Enum.GetValues(typeof(BCLoadingManual));

                for (int i = 1; i < loadingType.Length; i++)
                {
                    TaskItem task = new TaskItem();
                    var local = loadingType.GetValue(i).GetType().GetField(loadingType.GetValue(i).ToString()).GetCustomAttributes(typeof(LocalizeAttribute), false);

                    if (local.Length > 0)
                    {
                        task.Name = ((LocalizeAttribute[])local)[0].Description;
                        task.SortID = Convert.ToInt32(loadingType.GetValue(i));
                        task.IsSet = false;
                        task.PropertyChanged += BC_ManualOptionChanged;
                        LstBCManualLoadingCondtn.Add(task);
                        LoadCaseControlModel.LstBCManualLoadingCondtn.Add(task);
                    }
                }
            }
            else
            {
                // On later calls, the item at index 1 is ticked only for notation BC_A with a
                // Strength or Both analysis type and cleared otherwise; this needs at least two
                // items. Handlers are re-hooked per item as in PopulateAnalysisType.
                LstBCManualLoadingCondtn = LoadCaseControlModel.LstBCManualLoadingCondtn;
                for (int i = 0; i < LoadCaseControlModel.LstBCManualLoadingCondtn.Count; i++)
                {
                    if (BCNotation.Value == EnumClassNotation.BC_A)
                    {
                        if (LoadCaseControlModel.AnalysisType.Value == LDCSAnalysisType.Strength || LoadCaseControlModel.AnalysisType.Value == LDCSAnalysisType.Both)
                        {
                            LoadCaseControlModel.LstBCManualLoadingCondtn[1].IsSet = true;
                        }
                        else
                        {
                            LoadCaseControlModel.LstBCManualLoadingCondtn[1].IsSet = false;
                        }
                    }
                    else
                    {
                        LoadCaseControlModel.LstBCManualLoadingCondtn[1].IsSet = false;
                    }
                    LoadCaseControlModel.LstBCManualLoadingCondtn[i].PropertyChanged -= BC_ManualOptionChanged;
                    LoadCaseControlModel.LstBCManualLoadingCondtn[i].PropertyChanged += BC_ManualOptionChanged;
                    LstBCManualLoadingCondtn[i].PropertyChanged -= BC_ManualOptionChanged;
                    LstBCManualLoadingCondtn[i].PropertyChanged += BC_ManualOptionChanged;
                }
            }
        }

        public void UpdateBCMassContentMap()
        {
            // Block loading counts as on whenever any manual loading option other than None is
            // selected.
            bool isBLK = LoadCaseControlModel.BCManualLoading.Value != BCLoadingManual.None;

            m_BCCargoHoldMassCondtnMap.Clear();
            m_BCCargoHoldMassCondtnMap = new List<KeyValuePair<string, string>>();
            // BC_A uses the longest option list, BC_B a shorter one and BC_C the shortest; any
            // other notation ends up with only the None entry. Without block loading, BC_A loses
            // BC_FORMULA1, the same content that makes GenerateOT_LoadPatterns hide a pattern.
            List<string> clzOptions =
                    new List<string>() { CargoMassHoldDD.MFULL,
                                        CargoMassHoldDD.MH,
                                        CargoMassHoldDD.HALF_MH,
                                        CargoMassHoldDD.MHD,CargoMassHoldDD.BC_FORMULA2p, 
                                        CargoMassHoldDD.BC_FORMULA2f, 
                                        CargoMassHoldDD.BC_FORMULA1, 
                                        CargoMassHoldDD.BALLAST};
            List<string> clzHOptions =
                    new List<string>() { CargoMassHoldDD.MFULL,
                                        CargoMassHoldDD.MH,
                                        CargoMassHoldDD.HALF_MH, 
                                        CargoMassHoldDD.BALLAST};
           
            List<string> otherOptions =
                    new List<string>() { CargoMassHoldDD.MFULL,
                                        CargoMassHoldDD.HALF_MH,
                                       CargoMassHoldDD.BALLAST};
            if (!isBLK)
            {
                clzOptions.Remove(CargoMassHoldDD.BC_FORMULA1);
              
            }
            // The None entry always comes first, whatever the notation.
            m_BCCargoHoldMassCondtnMap.Add(new KeyValuePair<string, string>(CargoMassHoldDD.None, CargoMassHoldDD.None));
            switch (BCNotation.Value)
            {
                case EnumClassNotation.BC_A:
                    m_BCCargoHoldMassCondtnMap.AddRange(clzOptions.Select(option => new KeyValuePair<string, string>(option, option)));
                    break;

                case EnumClassNotation.BC_B:
                    m_BCCargoHoldMassCondtnMap.AddRange(clzHOptions.Select(option => new KeyValuePair<string, string>(option, option)));
                    break;

                case EnumClassNotation.BC_C:
                    m_BCCargoHoldMassCondtnMap.AddRange(otherOptions.Select(option => new KeyValuePair<string, string>(option, option)));
                    break;
            }
        }

        private void BC_ManualOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            // Sums the SortID of every ticked item. A sum of 2 maps to the default for the model
            // type: the standard default, JBC_BCLCM_Default for JumboBulkCarrier or
            // OBO_BCLCM_Default for Jumboti. Any other sum, including 0, is cast straight to
            // BCLoadingManual. For example, ticking only the item with SortID 2 on a
            // JumboBulkCarrier model gives JBC_BCLCM_Default, not (BCLoadingManual)2.
            int refID = 0;
            foreach (TaskItem type in LoadCaseControlModel.LstBCManualLoadingCondtn)
            {
                if (type.IsSet)
                {
                    refID += type.SortID;
                }
            }
            if (DesignCriteria.ModelType.Value != ModelType.JumboBulkCarrier && DesignCriteria.ModelType.Value != ModelType.Jumboti)
            {
                if (refID == 2)
                    LoadCaseControlModel.BCManualLoading.Value = BCLoadingManual.BCLCM_Default;//Heavy Cargo Light Ballast
                else
                    LoadCaseControlModel.BCManualLoading.Value = (BCLoadingManual)refID;
            }
            else
            {
                if (DesignCriteria.ModelType.Value == ModelType.JumboBulkCarrier)
                {
                    if (refID == 2)
                        LoadCaseControlModel.BCManualLoading.Value = BCLoadingManual.JBC_BCLCM_Default;//Heavy Cargo Light Ballast
                    else
                        LoadCaseControlModel.BCManualLoading.Value = (BCLoadingManual)refID;
                }
                else if (DesignCriteria.ModelType.Value == ModelType.Jumboti)
                {
                    if (refID == 2)
                        LoadCaseControlModel.BCManualLoading.Value = BCLoadingManual.OBO_BCLCM_Default;//Heavy Cargo Light Ballast
                    else
                        LoadCaseControlModel.BCManualLoading.Value = (BCLoadingManual)refID;
                }
            }
        }

        private void DeleteLoadPatternCmd_CanExecute(object obj)
        {
            // Expects the grid's deleting arguments. Cancel ends up true exactly when every
            // selected record is a user-defined pattern.
            var deletingEvent = obj as CsrsRowDeletingEventArgs;
            IEnumerable<LoadPattern> patternsQueriedForDeletion = ((IEnumerable)deletingEvent.SelectedRecords).Cast<LoadPattern>();
            deletingEvent.Cancel = patternsQueriedForDeletion.All(x => x.IsUserDefined);
        }

        private void DeletePattern(object obj)
        {
            // The grid raises this once per selected row; SelectedRecords must be a List<object>
            // of LoadPattern rows.
            CsrsRowDeletingEventArgs deletingEventArgs = (CsrsRowDeletingEventArgs)obj;
            List<LoadPattern> loadPatterns = ((deletingEventArgs.SelectedRecords as List<object>)).Cast<LoadPattern>().ToList();
            deletingEventArgs.Cancel = false;
            // Only the first row of the selection goes on, so the checks, the prompt and the
            // deletion run once for the whole selection.
            if (deletingEventArgs.SelectedRecords
                .IndexOf(deletingEventArgs.Row) > 0)//only delete from the first item...
            {
                deletingEventArgs.Cancel = false;
                return;
            }
            // A selection with any rule pattern is refused as a whole.
            if (loadPatterns.Any(lp => !lp.IsUserDefined))
            {
                MessageBox.Show("Please select only user defined patterns to continue with delete operation.");
                deletingEventArgs.Cancel = false;
                return;
            }
            // True when any existing load case uses one of the selected pattern IDs; it only adds
            // a warning line to the prompt.
            bool resultStatus = LoadCaseControlModel.LoadCases.Any(lc => loadPatterns.Select(x => x.LoadPatternID.Value).Contains(lc.LoadPatternID.Value));
            StringBuilder delMessage = new StringBuilder("Are you sure you want to delete selected load patterns?");
            if (resultStatus)
            {
                delMessage.AppendLine();
                delMessage.Append("Please note that all the load cases associated with this Load Pattern ID will also be deleted.");
            }
            var result = m_dialogService.ShowMessage("CSR FEA", delMessage.ToString(), MessageBoxButton.YesNo, MessageBoxImage.Exclamation, null);
            if (result == MessageBoxResult.No)
            {
                return;
            }
            // Each pattern is marked deleted and removed from both lists. The LDCS store is called
            // only for patterns saved earlier. Every load case on the pattern then goes through
            // DeleteLoadCase; ToList copies the matches first because DeleteLoadCase removes from
            // LoadCases while the loop would still be walking it.
            foreach (LoadPattern loadPattern in loadPatterns)
            {
                loadPattern.Deleted = true;
                LoadCaseControlModel.LoadPatterns.Remove(loadPattern);
                LstUserDefinedLoadPatterns.Remove(loadPattern);

                if (loadPattern.IsPatternSaved)
                {
                    string patternId = loadPattern.LoadPatternID.Value;
                    Model.processMaster.LDCS_DeleteUserPattern(ModelEnum.AnalysisType.STRENGTH, ref patternId);
                }

                foreach (LoadCase lc in LoadCaseControlModel.LoadCases.Where(x => x.LoadPatternID.Value == loadPattern.LoadPatternID.Value).ToList())
                {
                    DeleteLoadCase(lc);
                }
            }
        }

        public void DeleteLoadCaseCmd_CanExecute(object obj)
        {
            // Expects the grid's deleting arguments. Cancel ends up true exactly when every
            // selected record is a user-defined load case.
            var deletingEvent = obj as CsrsRowDeletingEventArgs;
            IEnumerable<LoadCase> casesQueriedForDeletion = ((IEnumerable)deletingEvent.SelectedRecords).Cast<LoadCase>();
            deletingEvent.Cancel = casesQueriedForDeletion.All(x => x.IsUserDefined);
        }

        public void DeleteLoadCaseCmd_Execute(object obj)
        {
            CsrsRowDeletingEventArgs deletingLoadCaseEvent = (CsrsRowDeletingEventArgs)obj;
            deletingLoadCaseEvent.Cancel = false;
            List<LoadCase> loadCases = ((deletingLoadCaseEvent.SelectedRecords as List<object>)).Cast<LoadCase>().ToList();
            // As for patterns, only the first row of the selection runs the checks, the prompt and
            // the deletion, so the whole selection is handled once.
            if (deletingLoadCaseEvent.SelectedRecords
                .IndexOf(deletingLoadCaseEvent.Row) > 0)//only delete from the first item...
            {
                deletingLoadCaseEvent.Cancel = false;
                return;
            }
            // A selection with any rule-generated case is refused as a whole.
            if (loadCases.Any(x => !x.IsUserDefined))
            {
                MessageBox.Show("Please select only user defined load cases to continue with delete operation.");
                deletingLoadCaseEvent.Cancel = false;
                return;
            }
            var resultofDelete = m_dialogService.ShowMessage("CSR FEA", "Are you sure you want to delete the selected load cases?", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, null);
            if (resultofDelete == MessageBoxResult.No)
            {
                deletingLoadCaseEvent.Cancel = false;
                return;
            }
            foreach (LoadCase loadCase in loadCases)
            {
                DeleteLoadCase(loadCase);
            }
        }

        public void DeleteLoadCase(LoadCase loadCase)
        {
            // The case is marked deleted and dropped from the model; only a case already stored
            // (ExistInDB) is also removed from the LDCS strength data by its LoadCaseId.
            loadCase.Deleted = true;
            LoadCaseControlModel.LoadCases.Remove(loadCase);

            if (loadCase.ExistInDB)
            {
                Model.processMaster.LDCS_DeleteUserLoadCase(ModelEnum.AnalysisType.STRENGTH, loadCase.LoadCaseId);
            }
        }

        private void PasteLoadCaseCell(object obj)
        {
            CsrsCellValuePastingArgs cellPasteEvent = obj as CsrsCellValuePastingArgs;
            var pasting = cellPasteEvent.DataItem as LoadCase;

            if (pasting.IsUserDefined)
            {
                var loadCaseCell = cellPasteEvent.CellName.Split(new char[] { '.' })[0];
                switch (loadCaseCell)
                {
                    case "SWBM.Calculated":
                        break;
                    default:
                        cellPasteEvent.PastingAction = CellValuePastingEnum.IgnoreValue;
                        break;
                }
            }
            else
            {
                // Cases from the rules take no pasted value in any column.
                cellPasteEvent.PastingAction = CellValuePastingEnum.IgnoreValue;
            }
        }

        private void OnCellValuePaste(object param)
        {
            CsrsCellValuePastingArgs cellPasteEvent = param as CsrsCellValuePastingArgs;
            LoadPattern pasting = cellPasteEvent.DataItem as LoadPattern;
            // The column is the cell name up to its first dot, so "Draught.LM" selects the Draught
            // case. Draught, GM and Kr take a paste only while that quantity's IsEditable is true:
            // break leaves the paste as it is, while the else path marks it ignored and returns.
            // All other columns ignore pasted values.
            switch (cellPasteEvent.CellName.Split(new char[] { '.' })[0])
            {
                case "Draught":
                    if (pasting.Draught.IsEditable.Value)
                        break;
                    else
                        cellPasteEvent.PastingAction = CellValuePastingEnum.IgnoreValue;
                    return;
                case "GM":
                    if (pasting.GM.IsEditable.Value)
                        break;
                    else
                        cellPasteEvent.PastingAction = CellValuePastingEnum.IgnoreValue;
                    return;
                case "Kr":
                    if (pasting.Kr.IsEditable.Value)
                        break;
                    else
                        cellPasteEvent.PastingAction = CellValuePastingEnum.IgnoreValue;
                    return;
                default:
                    cellPasteEvent.PastingAction = CellValuePastingEnum.IgnoreValue;
                    break;
            }
        }

        /// <summary>
        /// called when the view is unloaded. - cleanup code can go here if necessary.
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // The destruct command goes out through the socket unless the navigation target is
            // this same view.
            if (navigationContext.Uri.ToString() != "BCLoadCaseControlView")
            {
                StringBuilder loadCaseDestructionCmd = new StringBuilder("csrs_lc_control.destruct|");
                m_SocketService.SendCommand(loadCaseDestructionCmd.ToString());
            }
            // Data is saved while the block-loading handlers are still attached.
            // UnSubScribeBlockLoadingChange then walks the map built when the view was entered,
            // and the cache is cleared before the LDCS input is checked.
            SaveData();
            UnSubScribeBlockLoadingChange();
            ClearLoadCaseCache();
            // When the input check throws, its message is shown and the input properties and log
            // are left as they are.
            try
            {
                Model.processMaster.CheckLDCSInput();
            }
            catch (LDCSInputException lde)
            {
                m_dialogService.ShowMessage("Load Case", lde.Message, MessageBoxButton.OK, MessageBoxImage.Hand, null);
                return;
            }
            Model.processMaster.ldcsDataIntegration.GetLoadingCaseInputProps(LoadCaseControlModel);
            Model.processMaster.WriteLog();
        }

        private void ResetGUIPatterns()
        {
            // Empties the GUI pattern and case lists on processMaster and every pattern and case
            // collection on the model, null ones skipped.
            Model.processMaster.LstGuiLoadPatterns.Clear();
            Model.processMaster.LstGuiLoadCases.Clear();
            if (LoadCaseControlModel.LoadCases != null)
            {
                LoadCaseControlModel.ClearLoadCases();
            }
            if (LoadCaseControlModel.LoadPatterns != null)
            {
                LoadCaseControlModel.ClearPatterns();
            }
            if (LoadCaseControlModel.LstLoadCaseData != null)
            {
                LoadCaseControlModel.LstLoadCaseData.Clear();
            }
            if (LoadCaseControlModel.FatigueLoadCases != null)
            {
                LoadCaseControlModel.FatigueLoadCases.Clear();
            }
            if (LoadCaseControlModel.FatigueLoadPatterns != null)
            {
                LoadCaseControlModel.FatigueLoadPatterns.Clear();
            }
            // Regenerates only the analysis types that are ticked; with None selected nothing is
            // regenerated and the lists stay empty.
            if (LoadCaseControlModel.AnalysisType.Value == LDCSAnalysisType.Both)
            {
                GeneratePatterns(ModelEnum.AnalysisType.STRENGTH);
                GeneratePatterns(ModelEnum.AnalysisType.FATIGUE);
            }
            else if (LoadCaseControlModel.AnalysisType.Value == LDCSAnalysisType.Strength)
            {
                GeneratePatterns(ModelEnum.AnalysisType.STRENGTH);
            }
            else if (LoadCaseControlModel.AnalysisType.Value == LDCSAnalysisType.Fatigue)
            {
                GeneratePatterns(ModelEnum.AnalysisType.FATIGUE);
            }
        }

        /// <summary>
        /// called when the view is loaded.
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            DisplayName = "Load Case Control";
            IsBusy = false;
            IsSymbolDirty = false;
            // A different active model means the process state belongs to another model.
            // processMaster is reset and then replaced by one read from the resource file in the
            // executing assembly's folder, and the LDCS data is saved for the newly active model.
            if (LoadCaseControlModel != ActiveLoadCaseControlModel)
            {
                Model.processMaster.reset();
                LoadCaseControlModel = ActiveLoadCaseControlModel;

                string execPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                Model.processMaster = XMLReaderWriter.ReadFromResourceFile(ref execPath);

                SaveLDCS();
            }

            bool hasLoadingManualChanged = false;
            // The shared calculation helper is reused when present, otherwise a new one is
            // created.
            CalcHelper = SharedCalcHelper ?? new BaseCalcHelper();
            // The project's compartments, as the OT screen takes them on entry.
            m_compartmentInformationModel = CompartmentInformationModel.Instance;
            // Pre-loading-manual data is taken from the active compartments only once the
            // compartment model reports itself initialized.
            if (m_compartmentInformationModel.IsInitialized)
            {
                LoadCaseControlModel.InitiatePreLoadingManual(ActiveCompartmentData);
            }
            // When NavigatedToCheck returns true, every pattern and case is regenerated from
            // scratch by ResetGUIPatterns.
            if (Model.processMaster.NavigatedToCheck(LoadCaseControlModel, ref hasLoadingManualChanged))
            {
                ResetGUIPatterns();
            }

            // With no load case data yet, the previous analysis type is set to ANULL.
            if (LoadCaseControlModel.LstLoadCaseData == null || LoadCaseControlModel.LstLoadCaseData.Count == 0)
            {
                LoadCaseControlModel.PrevLdcsInput.Analysistype = ModelEnum.AnalysisType.ANULL;
            }

            // The checklists are filled before RefreshIsEnabled reads the analysis type and before
            // the item at index 1 of the manual-loading list is touched below.
            PopulateAnalysisType();
            PopulateBCManualLoadingOptions();
            PopulateLoadCaseOptions();
            RefreshIsEnabled();

            // With no analysis type chosen, the manual-loading item at index 1 is disabled.
            if (LoadCaseControlModel.AnalysisType.Value == LDCSAnalysisType.None)
            {
                LoadCaseControlModel.LstBCManualLoadingCondtn[1].IsEnabled = false;
            }

            // Subscribing last snapshots the block-loading values as they stand after all the
            // loading above, so later edits are compared with those values.
            SubScribeBlockLoadingChange();
            RefreshUserDefinedPatterns();
        }

        public void SaveData()
        {
            // Nothing is written when there are no patterns or when any pattern or load case
            // reports an error; otherwise patterns are saved first, then cases.
            if (LoadCaseControlModel.LoadPatterns == null
                || !LoadCaseControlModel.LoadPatterns.Any()
                || LoadCaseControlModel.GetErrorPatterns().Any()
                || LoadCaseControlModel.GetErrorLoadCases().Any())
            {
                return;
            }
            SaveLoadPatterns();
            SaveLoadCases();
        }

        public void SaveLDCS()
        {
            // Helper and load data go in by ref. They are copied back to the model only when the
            // call leaves LDCSErrorCode at 0. Code 100 is reset without a message, any other
            // non-zero code shows a warning first, and in both cases the code is cleared for the
            // next call.
            LDCSHelper lh = LoadCaseControlModel.LdcsHelper;
            List<LoadCaseData> loadData = LoadCaseControlModel.LstLoadCaseData;
            Model.processMaster.SaveLDCS(ref lh, ref loadData);
            if ((Model.processMaster.LDCSErrorCode == 0))
            {
                LoadCaseControlModel.LdcsHelper = lh;
                LoadCaseControlModel.LstLoadCaseData = loadData;
            }
            else
            {
                if (Model.processMaster.LDCSErrorCode != 100)
                    MessageBox.Show("SaveLDCS error.", "LoadCase Control Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                Model.processMaster.LDCSErrorCode = 0;
            }
        }

        public void SaveLoadPatterns(List<LoadPattern> unSaved = null)
        {
            // Defaults to user-defined patterns not yet saved. Each is added to the grid list
            // before the LDCS call. On the first non-zero error code the code is cleared and the
            // loop stops, leaving that pattern and the rest with IsPatternSaved false so a later
            // call picks them up again.
            List<LoadPattern> patternsUnsaved = unSaved ?? LoadCaseControlModel.LoadPatterns.Where(x => x.IsUserDefined && !x.IsPatternSaved).ToList();
            foreach (LoadPattern lp in patternsUnsaved)
            {
                LstUserDefinedLoadPatterns.Add(lp);
                Model.processMaster.LDCS_AddUserPattern(ModelEnum.AnalysisType.STRENGTH, lp);
                if (Model.processMaster.LDCSErrorCode != 0)
                {
                    Model.processMaster.LDCSErrorCode = 0;
                    return;
                }
                lp.IsPatternSaved = true;
            }
        }

        public void SaveLoadCases(List<LoadCase> unSaved = null)
        {
            // Defaults to user-defined cases that are new or modified; casesTemp is the same list
            // as toSave.
            List<LoadCase> toSave = unSaved ?? LoadCaseControlModel.LoadCases.Where(x => x.IsUserDefined && (!x.ExistInDB || x.IsModified)).ToList();
            List<LoadCase> casesTemp= toSave;
            LoadCase lc = null;
           // New cases are added first and flagged ExistInDB. The update filter below is evaluated
           // after this loop, so a new case that also reports IsModified is sent again as an
           // update.
           foreach (LoadCase add in casesTemp.Where(x => !x.ExistInDB))
           {
               lc = add;
               Model.processMaster.LDCS_AddUserLoadCase(ModelEnum.AnalysisType.STRENGTH, ref lc);
               add.ExistInDB = true;
           }
           foreach (LoadCase update in casesTemp.Where(x => x.ExistInDB && x.IsModified))
           {
               lc = update;
               Model.processMaster.LDCS_UpdateUserLoadCase(ModelEnum.AnalysisType.STRENGTH, ref lc);
               update.IsDirty = false;
           }
            // The dirty state is reset at the end whether or not anything was saved.
            ResetDirtyState();
        }

        protected override void UnSubscribeEvents()
        {
            // Undoes the constructor's save subscription and the analysis and block-loading hooks.
            EventAggregator.GetEvent<OnSave>().Unsubscribe(OnSaveHandler);
            RemoveAnalysisChange();
            UnSubScribeBlockLoadingChange();
        }

        public void RefreshMBLKMap()
        {
            // Replaces the snapshot with the current values of the four mass fields. The attribute
            // objects are the keys, so an attribute the model replaces afterwards is not found in
            // the map.
            m_MBLK_Fields = new Dictionary<NDataAttribute<double>, double>{
                 {LoadCaseControlModel.MblkA_AFT, LoadCaseControlModel.MblkA_AFT.Value}
                ,{LoadCaseControlModel.MblkF_FWD, LoadCaseControlModel.MblkF_FWD.Value}
                ,{LoadCaseControlModel.MblkA_MID, LoadCaseControlModel.MblkA_MID.Value}
                ,{LoadCaseControlModel.MblkF_MID , LoadCaseControlModel.MblkF_MID.Value}
            };
        }

        /// <summary>
        /// hook up handlers which listen for changes on mass distribution changes.
        /// </summary>
        private void SubScribeBlockLoadingChange()
        {
            // Handlers are attached to the same objects used as keys, so
            // UnSubScribeBlockLoadingChange can detach them by walking those keys.
            RefreshMBLKMap();
            foreach (var v in m_MBLK_Fields.Keys)
            {
                v.PropertyChanged += MblkA_PropertyChanged;
            }
        }

        private void UnSubScribeBlockLoadingChange()
        {
            // Needs m_MBLK_Fields built by RefreshMBLKMap, which SubScribeBlockLoadingChange does.
            foreach (var v in m_MBLK_Fields.Keys)
            {
                v.PropertyChanged -= MblkA_PropertyChanged;
            }
        }

        private void MblkA_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Ignored while block loading is off; only changes to the Value property count,
            // compared case-insensitively.
            if (LoadCaseControlModel.BCManualLoading.Value == BCLoadingManual.None)
                return;
            if (e.PropertyName.ToLower() == "value")
            {
                // This event was raised by the handler's own write-back below, so it is consumed
                // once and the flag cleared.
                if (m_BlkChangedBySystem)
                {
                    m_BlkChangedBySystem = false;
                    return;
                }

                var valueChanged = sender as NDataAttribute<double>;
                var orgValue = m_MBLK_Fields[valueChanged];
                var newValue = valueChanged.Value;
                // A change to 0 or back to the snapshot value is not processed, and the snapshot
                // keeps its value. Example: snapshot 12000 and new value 15000 with patterns
                // present brings up the prompt; answering No sets the flag and writes 12000 back.
                if (!orgValue.Equals(newValue) && newValue != 0)
                {
                    // With patterns present the change would rebuild them, so the user confirms
                    // first; with no patterns the change is applied directly.
                    if (LoadCaseControlModel.LoadPatterns.Any())
                    {
                        if (ConfirmBLKchange())
                        {
                            // Syncing first updates the twin field's snapshot, so the event raised
                            // by its assignment finds no difference and goes no further than
                            // recomputing IsStrengthEnabled.
                            SyncMidBlkFields(valueChanged);
                            Process_MBLK_ValueChanged();
                            m_MBLK_Fields[valueChanged] = valueChanged.Value;
                        }
                        else
                        {
                            m_BlkChangedBySystem = true;
                            valueChanged.Value = m_MBLK_Fields[valueChanged];
                        }
                    }
                    else
                    {
                        SyncMidBlkFields(valueChanged);
                        Process_MBLK_ValueChanged();
                        m_MBLK_Fields[valueChanged] = valueChanged.Value;
                    }
                }
                // Recomputed after every handled value change, accepted or refused.
                IsStrengthEnabled = Model.processMaster.ldcsDataIntegration.IsModified(LoadCaseControlModel);
            }
        }

        private void SyncMidBlkFields(NDataAttribute<double> mblkField)
        {
            // Except on JumboBulkCarrier and Jumboti models, MblkF_FWD and MblkF_MID are kept
            // equal: editing either copies its value to the other, snapshot first, so the
            // follow-on change event sees no difference.
            bool isApplicableForSync = DesignCriteria.ModelType.Value != ModelType.JumboBulkCarrier
                    && DesignCriteria.ModelType.Value != ModelType.Jumboti;

            List<NDataAttribute<double>> fieldsToSync = new List<NDataAttribute<double>>() { LoadCaseControlModel.MblkF_FWD, LoadCaseControlModel.MblkF_MID };

            if (isApplicableForSync && fieldsToSync.Contains(mblkField))
            {
                if (mblkField == LoadCaseControlModel.MblkF_FWD)
                {
                    m_MBLK_Fields[LoadCaseControlModel.MblkF_MID] = mblkField.Value;
                    LoadCaseControlModel.MblkF_MID.Value = mblkField.Value;
                }
                else
                {
                    m_MBLK_Fields[LoadCaseControlModel.MblkF_FWD] = mblkField.Value;
                    LoadCaseControlModel.MblkF_FWD.Value = mblkField.Value;
                }
            }
        }

        private void Process_MBLK_ValueChanged()
        {
            // Strength patterns are regenerated only when the data integration reports the model
            // as modified.
            if (!Model.processMaster.ldcsDataIntegration.IsModified(LoadCaseControlModel))
                return;
            GeneratePatterns(ModelEnum.AnalysisType.STRENGTH);
        }

        public bool ConfirmBLKchange()
        {
            // Returns true only when the user answers Yes.
            return m_dialogService.ShowMessage("CSR FEA", "Changing block loading option would affect related load patterns using Block Loading. Do you wish to continue?", MessageBoxButton.YesNo, MessageBoxImage.Exclamation, null) == MessageBoxResult.Yes;
        }

        public void ConstructPatranCall()
        {
            // The command is built from the data model and sent over the socket as it is.
            string loadCaseInvokationCmd = Model.ConstructBCPatranCall();
            m_SocketService.SendCommand(loadCaseInvokationCmd);
        }

        private void RefreshIsEnabled()
        {
            // A section is enabled only when the analysis type includes it, directly or through
            // Both, and its pattern list is non-empty.
            bool containsStrengthPatterns = LoadCaseControlModel.LoadPatterns.Any();
            bool containsFatiguePatterns = LoadCaseControlModel.FatigueLoadPatterns.Any();
            bool analysisTypeOption = LoadCaseControlModel.AnalysisType.Value.Equals(LDCSAnalysisType.Strength)
                || LoadCaseControlModel.AnalysisType.Value.Equals(LDCSAnalysisType.Both);
            bool analysisTypeFatigue = LoadCaseControlModel.AnalysisType.Value.Equals(LDCSAnalysisType.Fatigue)
                || LoadCaseControlModel.AnalysisType.Value.Equals(LDCSAnalysisType.Both);
            this.IsStrengthEnabled = analysisTypeOption & containsStrengthPatterns;
            this.IsFatigueEnabled = analysisTypeFatigue & containsFatiguePatterns;
        }

        public void GeneratePatterns(ModelEnum.AnalysisType aType)
        {
            string analysisType = string.Empty;
            // Strength regeneration clears the strength patterns and cases first; for fatigue, the
            // two builders replace the fatigue collections wholesale instead.
            if (aType == ModelEnum.AnalysisType.STRENGTH)
            {
                LoadCaseControlModel.ClearPatterns();
                LoadCaseControlModel.ClearLoadCases();
                analysisType = LDCSAnalysisType.Strength.ToString();
            }
            else if (aType == ModelEnum.AnalysisType.FATIGUE)
            {
                analysisType = LDCSAnalysisType.Fatigue.ToString();
            }

            // The rule engine runs before the builders, which then read processMaster's GUI
            // pattern and case lists.
            Model.processMaster.CallRuleEngine(aType, LoadCaseControlModel);
            GenerateOT_LoadPatterns(analysisType);
            GenerateOT_LoadCases(analysisType);

            // Enabling here does not depend on the number of patterns, unlike RefreshIsEnabled,
            // which also requires patterns to exist.
            if (aType == ModelEnum.AnalysisType.STRENGTH)
            {
                IsStrengthEnabled = true;
            }
            else if (aType == ModelEnum.AnalysisType.FATIGUE)
            {
                IsFatigueEnabled = true;
            }
            // The mass-content options are rebuilt because the block-loading state may have
            // changed.
            UpdateBCMassContentMap();
            RefreshView();
         }

        public void GenerateOT_LoadPatterns(string Analysis)
        {
            ObservableCollectionExtention<LoadPattern> loadPatterns = new ObservableCollectionExtention<LoadPattern>();
            int patternID = 1;

            // With block loading on, both hide lists are cleared, and patterns with BC_FORMULA1
            // content are recorded only on processMaster while still being shown. With it off,
            // such patterns go into the model's hide list and are left out.
            bool isBLK = LoadCaseControlModel.BCManualLoading.Value != BCLoadingManual.None;
            
            if (isBLK)
            {
                LoadCaseControlModel.LstHidePattern.Clear();
                Model.processMaster.LstHidePattern.Clear();
            }

            foreach (GUILoadPattern glp in Model.processMaster.LstGuiLoadPatterns)
            {
                // User-defined patterns are skipped when building fatigue patterns, so they appear
                // only among strength patterns.
                if (glp.isUserDefined == 1)
                {
                    if (Analysis == LDCSAnalysisType.Fatigue.ToString())
                        continue;
                }
                bool hiddenPattern = false;

                if (!isBLK)
                {

                    if (glp.lstTankInfo.Any(tank => tank.tankContent.Equals(CargoMassHoldDD.BC_FORMULA1)))
                    {
                        if (!LoadCaseControlModel.LstHidePattern.Contains(glp.patternName))
                            LoadCaseControlModel.LstHidePattern.Add(glp.patternName);
                        hiddenPattern = true;
                    }
                }
                else
                {
                    if (glp.lstTankInfo.Any(tank => tank.tankContent.Equals(CargoMassHoldDD.BC_FORMULA1)))
                    {
                        if (!Model.processMaster.LstHidePattern.Contains(glp.patternName))
                            Model.processMaster.LstHidePattern.Add(glp.patternName);
                    }
                }

                // This reduces to: add the pattern unless it was hidden just above.
                if ((!isBLK && !hiddenPattern) || (isBLK))
                {
                    LoadPattern lp = new LoadPattern();
                    lp.LoadPatternID.Value = glp.patternName;
                    lp.IsUserDefined = glp.isUserDefined == 1;
                    lp.IsRuleDefined.Value = !(glp.isNoRule == 1);
                    // User-defined and no-rule patterns get -1 as their Draught, GM and Kr
                    // Default. LM is -1 when Default equals FEM and the FEM value otherwise:
                    // Default 10.5 with FEM 10.5 gives LM -1, while FEM 11.2 gives LM 11.2.
                    bool isEmptyAllow = lp.IsUserDefined || !lp.IsRuleDefined.Value;
                    // patternID counts only the patterns actually added, so IDs run 1, 2, 3 with
                    // no gaps left by hidden patterns.
                    lp.ID.Value = patternID;
                    lp.SelLoadCondition.Value = glp.condition;
                    lp.IsLMP.Value = glp.isLMP == 1;
                    lp.Draught = new LDCSDraught();
                    lp.Draught.Default.Value = isEmptyAllow ? -1f : glp.draughtDefault;
                    lp.Draught.FEM.Value = glp.draughtActual;
                    lp.Draught.LM.Value = lp.Draught.Default.Value.Equals(lp.Draught.FEM.Value) ? -1f : lp.Draught.FEM.Value;
                    lp.Draught.IsEditable.Value = glp.draughtEditable > 0;
                    lp.Draught.Formula.Value = glp.draughtFormula;
                    // LDMState is "2" when draughtEditable is 2 and "3" for any other value,
                    // including 0 and 1.
                    lp.Draught.LDMState.Value = glp.draughtEditable == 2 ? "2" : "3";
                    lp.Draught.LDMFormula.Value = glp.draughtFormula;
                    string patternType = "LMD otherwise ";
                    lp.GM = new GmLoadModel();
                    lp.GM.Default.Value = isEmptyAllow ? -1f : glp.gmDefault;
                    lp.GM.FEM.Value = glp.gmActual;
                    lp.GM.LM.Value = lp.GM.Default.Value.Equals(lp.GM.FEM.Value) ? -1f : lp.GM.FEM.Value;
                    // GM is editable only when the rules flag it with 1 and the lower-cased
                    // condition is not exactly harbour; Kr below instead checks whether the
                    // condition contains harbour.
                    lp.GM.IsEditable.Value = glp.gmEditable.Equals(1) &&
                        !glp.condition.ToLower().Equals("harbour");

                    lp.GM.Formula.Value = glp.gmFormula;
                    lp.GM.LDMFormula.Value = glp.gmFormula;

                    // For editable GM the shown formula drops the text "LMD otherwise ", while
                    // OriginalFormula and LDMFormula keep the full rule text.
                    if (lp.GM.IsEditable.Value)
                    {
                        lp.GM.Formula.Value = lp.GM.Formula.Value.Replace(patternType, "");

                        lp.GM.OriginalFormula.Value = glp.gmFormula;
                    }

                    lp.Kr = new LoadControlKr();
                    lp.Kr.Default.Value = isEmptyAllow ? -1f : glp.krDefault;
                    lp.Kr.FEM.Value = glp.krActual;
                    lp.Kr.LM.Value = lp.Kr.Default.Value.Equals(lp.Kr.FEM.Value) ? -1f : lp.Kr.FEM.Value;
                    lp.Kr.IsEditable.Value = glp.krEditable.Equals(1) &&
                        !glp.condition.ToLower().Contains("harbour");
                    lp.Kr.Formula.Value = glp.krFormula;

                    lp.Kr.LDMFormula.Value = glp.krFormula;
                    if (lp.Kr.IsEditable.Value)
                    {
                        lp.Kr.Formula.Value = lp.Kr.Formula.Value.Replace(patternType, "");
                        lp.Kr.OriginalFormula.Value = glp.krFormula;
                    }
                    // Patterns built from the rule output are already stored, so they are marked
                    // saved and SaveLoadPatterns skips them.
                    lp.IsPatternSaved = true;
                    ObservableCollectionExtention<LDCSCargoHolds> loadCargoTanks = new ObservableCollectionExtention<LDCSCargoHolds>();
                    ObservableCollectionExtention<LDCSBallastTanks> loadBallastTanks = new ObservableCollectionExtention<LDCSBallastTanks>();

                    for (int iTank = 0; iTank < glp.lstTankInfo.Count; iTank++)
                    {
                        TankInfo tankInfo = glp.lstTankInfo[iTank];
                        if (tankInfo.tankDesign == "Cargo")
                        {
                            LDCSCargoHolds cargoTank = new LDCSCargoHolds();
                            cargoTank.TankId = tankInfo.tankId;
                            cargoTank.HoldName.Value = tankInfo.tankName;
                            // The combined MHD content is split by load status into a partial "p"
                            // or full "f" variant; other contents are copied as they are.
                            if (tankInfo.tankContent == "MHD+0.1*MH" && tankInfo.loadStatus == ModelEnum.LOADSTATUS.CARGOPARTIAL)
                            {
                                cargoTank.MassContent.Value = "(MHD+0.1*MH)p";
                            }
                            else if (tankInfo.tankContent == "MHD+0.1*MH" && tankInfo.loadStatus == ModelEnum.LOADSTATUS.CARGOFULL)
                            {
                                cargoTank.MassContent.Value = "(MHD+0.1*MH)f";
                            }
                            else
                            {
                                cargoTank.MassContent.Value = tankInfo.tankContent;
                            }
                            cargoTank.FilledStatus = Convert.ToInt32(tankInfo.loadStatus);
                            loadCargoTanks.Add(cargoTank);
                        }
                        else if (tankInfo.tankDesign == "Ballast")
                        {
                            LDCSBallastTanks ballTank = new LDCSBallastTanks();
                            ballTank.TankName.Value = tankInfo.tankName;
                            ballTank.FilledStatus = Convert.ToInt32(tankInfo.loadStatus);
                            // Ballast content "1" means filled and is shown as Full; any other
                            // content is shown as Empty.
                            ballTank.IsFilled.Value = (tankInfo.tankContent == "1" ? true : false);
                            ballTank.TankId = tankInfo.tankId;
                            ballTank.TankContent = (tankInfo.tankContent == "1" ? "Full" : "Empty");
                            loadBallastTanks.Add(ballTank);
                        }

                    }
                    lp.LstCargoHolds = loadCargoTanks;
                    lp.LstBallastTanks = loadBallastTanks;

                    loadPatterns.Add(lp);

                    // Strength adds each pattern to the model as it goes. Fatigue points
                    // FatigueLoadPatterns at the local collection being filled, which ends up
                    // holding every fatigue pattern.
                    if (Analysis == LDCSAnalysisType.Strength.ToString())
                    {
                        LoadCaseControlModel.LoadPatterns.Add(lp);
                    }
                    else
                    {
                        LoadCaseControlModel.FatigueLoadPatterns = loadPatterns;
                    }
                    patternID++;
                }
            }
            // Strength patterns are written through SaveLDCS once the list is complete.
            if (Analysis == LDCSAnalysisType.Strength.ToString())
            {
                SaveLDCS();
            }
        }

        public void GenerateOT_LoadCases(string Analysis)
        {
            ObservableCollectionExtention<LoadCase> loadCases = new ObservableCollectionExtention<LoadCase>();
            foreach (GUILoadCase glc in Model.processMaster.LstGuiLoadCases)
            {
                // User-defined cases are left out of fatigue, matching the pattern builder.
                if (glc.is_user_defined == 1)
                {
                    if (Analysis == LDCSAnalysisType.Fatigue.ToString())
                        continue;
                }

                LoadCase lc = new LoadCase();

                // Cases on a pattern in the model's hide list are left out.
                // GenerateOT_LoadPatterns fills that list only when block loading is off and
                // clears it otherwise.
                if (!LoadCaseControlModel.LstHidePattern.Contains(glc.pattern_name))
                {
                    lc.LoadCaseID.Value = glc.load_case_id;
                    lc.LoadPatternID.Value = glc.pattern_name;
                    lc.LoadCondition.Value = glc.condition;
                    lc.IsUserDefined = glc.is_user_defined == 1;
                    lc.LPID.Value = glc.pattern_id;
                    // Harbour cases get no EDW.
                    lc.EDW.Value = glc.condition.ToLower().Contains("harbour") ? string.Empty : glc.edw_name;

                    lc.Draught.Value = glc.draught;
                    lc.GM.Value = glc.gm;
                    lc.KR.Value = glc.kr;
                    lc.SWBMAdjustment = new SWBMAdjustment();
                    lc.SWBMAdjustment.TargetLocationForSWBM = glc.swbm_adj;
                    lc.SWBMAdjustment.ShearForceOrBendingMoment = glc.swbm_sign == "NULL" ? "" : glc.swbm_sign;
                    // swbm_cbmlc is scaled by 100 and made positive, so -0.85 gives 85. When the
                    // adjustment code is N, a user-defined case or a zero target gets -1 instead.
                    lc.SWBMAdjustment.TargetValueForSWBM = glc.swbm_cbmlc * 100;
                    if (lc.SWBMAdjustment.TargetValueForSWBM < 0)
                    {
                        lc.SWBMAdjustment.TargetValueForSWBM = -lc.SWBMAdjustment.TargetValueForSWBM;
                    }
                    if (lc.SWBMAdjustment.TargetLocationForSWBM.Equals("N"))
                    {
                        if (lc.IsUserDefined || lc.SWBMAdjustment.TargetValueForSWBM.Equals(0))
                        {
                            lc.SWBMAdjustment.TargetValueForSWBM = -1;
                        }
                    }

                    lc.SWSFAdjustment = new SWSFAdjustment();
                    lc.SWSFAdjustment.ShearForceAdjustmentFinal = glc.swsf_adj;
                    // Same rule for shear force: scaled by 100 and made positive, then -1 for code
                    // N on user-defined cases or zero values.
                    lc.SWSFAdjustment.ShearForce = glc.swsf_csflc * 100;
                    if (lc.SWSFAdjustment.ShearForce < 0)
                    {
                        lc.SWSFAdjustment.ShearForce = -lc.SWSFAdjustment.ShearForce;
                    }
                    if (lc.SWSFAdjustment.ShearForceAdjustmentFinal.Equals("N"))
                    {
                        if (lc.IsUserDefined || lc.SWSFAdjustment.ShearForce.Equals(0))
                        {
                            lc.SWSFAdjustment.ShearForce = -1;
                        }
                    }


                    lc.SWSFAdjustment.MaxLocationForSWSF = glc.max_cflc;
                    // "NA" from the rules shows as blank, just as a "NULL" sign was blanked above.
                    lc.SWSFAdjustment.SWSFAdjLocation = glc.swsf_location == "NA" ? "" : glc.swsf_location;
                    lc.ExistInDB = true;

                    loadCases.Add(lc);
                }
            }

            // Strength and fatigue results each replace the model's collection wholesale.
            if (Analysis == LDCSAnalysisType.Strength.ToString())
            {
                LoadCaseControlModel.LoadCases = loadCases;
            }
            else
            {
                LoadCaseControlModel.FatigueLoadCases = loadCases;
            }
        }

        private void PopulateLoadCaseOptions()
        {
            // Fills the grid's combo sources; each option uses the same string as key and display
            // text. Each list is cleared first, so repeated navigation does not duplicate entries.
            LstStrengthEDWS.Clear();
            AddEDWOption("HSM-1");
            AddEDWOption("HSM-2");
            AddEDWOption("HSA-1");
            AddEDWOption("HSA-2");
            AddEDWOption("FSM-1");
            AddEDWOption("FSM-2");
            AddEDWOption("BSR-1P");
            AddEDWOption("BSR-2P");
            AddEDWOption("BSR-1S");
            AddEDWOption("BSR-2S");
            AddEDWOption("BSP-1P");
            AddEDWOption("BSP-2P");
            AddEDWOption("BSP-1S");
            AddEDWOption("BSP-2S");
            AddEDWOption("OST-1P");
            AddEDWOption("OST-2P");
            AddEDWOption("OST-1S");
            AddEDWOption("OST-2S");
            AddEDWOption("OSA-1P");
            AddEDWOption("OSA-2P");
            AddEDWOption("OSA-1S");
            AddEDWOption("OSA-2S");
            LstSWBMSign.Clear();
            AddSWBMOption("SAG");
            AddSWBMOption("HOG");
            LstSWSFADJ.Clear();
            LstSWSFADJ.Add(new KeyValuePair<string, string>("A", "A"));
            LstSWSFADJ.Add(new KeyValuePair<string, string>("C", "C"));
            LstSWSFADJ.Add(new KeyValuePair<string, string>("N", "N"));
            LstSWSFTargetLocation.Clear();
            // The empty code yields all four target locations.
            LstSWSFTargetLocation.AddRange(GetTargetLocations(string.Empty));
            LstSWBMADJ.Clear();
            LstSWBMADJ.Add(new KeyValuePair<string, string>("A", "A"));
            LstSWBMADJ.Add(new KeyValuePair<string, string>("N", "N"));
        }

        public static List<KeyValuePair<string, string>> GetTargetLocations(string adjReqd)
        {
            List<KeyValuePair<string, string>> lstTargetLocations = new List<KeyValuePair<string, string>>();
            // Maps an adjustment code, case-insensitively, to the allowed target locations: A
            // gives AFT, FWD and BOTH; N gives one NA entry with empty display text; C gives C1;
            // any other code gives all four.
            switch (adjReqd.ToUpper())
            {
                case "A":
                    lstTargetLocations.Add(ConvertToKeyValue("AFT"));
                    lstTargetLocations.Add(ConvertToKeyValue("FWD"));
                    lstTargetLocations.Add(ConvertToKeyValue("BOTH"));
                    break;
                case "N":
                    lstTargetLocations.Add(new KeyValuePair<string, string>("NA", string.Empty));
                    break;
                case "C":
                    lstTargetLocations.Add(ConvertToKeyValue("C1"));
                    break;
                default:
                    lstTargetLocations.Add(ConvertToKeyValue("AFT"));
                    lstTargetLocations.Add(ConvertToKeyValue("FWD"));
                    lstTargetLocations.Add(ConvertToKeyValue("BOTH"));
                    lstTargetLocations.Add(ConvertToKeyValue("C1"));
                    break;
            }
            return lstTargetLocations;
        }

        public static string GetTargetLocationToolTip(string adjReqd)
        {
            // Writes one line per location, built from each entry's display text.
            List<KeyValuePair<string, string>> lstTargetLocations = GetTargetLocations(adjReqd);

            StringBuilder tooltip = new StringBuilder();
            foreach (KeyValuePair<string, string> location in lstTargetLocations)
            {
                string item = BuildToolTipItem(location.Value);
                tooltip.AppendLine(item);
            }
            return tooltip.ToString();
        }

        private static string BuildToolTipItem(string key)
        {
            Dictionary<string, string> toolTips = new Dictionary<string, string>() {
                    {"AFT","Shear force adjustment at Aft Bulkhead of the mid-hold"},
                    {"FWD","Shear force adjustment at Fwd Bulkhead of the mid-hold"},
                    {"C1","Check if adjustment to be done and system determines the target location"},
                    {"BOTH","Shear force adjustment is to be done on Aft and Fwd Bulkheads of the mid hold"}
                };
            // Keys outside AFT, FWD, C1 and BOTH, such as the empty value given for code "N", are
            // shown without a description.
            string value;
            if (!toolTips.TryGetValue(key, out value))
            {
                return key;
            }
            return key + " - " + value;
        }

        private static KeyValuePair<string, string> ConvertToKeyValue(string location)
        {
            return new KeyValuePair<string, string>(location, location);
        }

        private void AddEDWOption(string option)
        {
            LstStrengthEDWS.Add(new KeyValuePair<string, string>(option, option));
        }

        private void AddSWBMOption(string option)
        {
            LstSWBMSign.Add(new KeyValuePair<string, string>(option, option));
        }

        public override void OnModelActivated(int modelID)
        {
            // Reloads the load case state where needed, tells the view FEModelType may have
            // changed, then passes the model ID on.
            ProcessModelActivated();
            InvokePropertyChanged("FEModelType");
           
            OnProcessSetSelectedModel(modelID);
        }

        private void ProcessModelActivated()
        {
            ShipType? shipType = DataModelService.FEDataModel.ShipType;
            // Runs only for an Aframax ship type on a model other than FullShipModel; other ship
            // and model types keep their current state. It clears the cache, replaces
            // processMaster with one read from the resource file beside the executing assembly,
            // resets it and reattaches the active model.
            if (shipType == ShipType.Aframax
                && FEModelType.Value != ModelType.FullShipModel)
            {
                ClearLoadCaseCache();
                string currrentPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                Model.processMaster = XMLReaderWriter.ReadFromResourceFile(ref currrentPath);

                Model.processMaster.reset();
                LoadCaseControlModel = null;
                LoadCaseControlModel = ActiveLoadCaseControlModel;

                // The LDCS access is re-initialized from the stored helper only when an earlier
                // analysis was recorded and load case data exists.
                if (LoadCaseControlModel.LdcsHelper.LastAnalysisType != ModelEnum.AnalysisType.ANULL
                    && LoadCaseControlModel.LstLoadCaseData != null
                    && LoadCaseControlModel.LstLoadCaseData.Count > 0)
                {
                    Model.processMaster.DACInitialize(ref LoadCaseControlModel.LdcsHelper, false);
                }
                PopulateAnalysisType();
                PopulateBCManualLoadingOptions();
                PopulateLoadCaseOptions();
            }
        }

        private void OnSaveHandler(SaveEventArgs args)
        {
            // The application-wide save goes through the same error and empty-list checks as
            // leaving the view.
            SaveData();
        }
        #endregion Methods
    }
}
