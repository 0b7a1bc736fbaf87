/*
 * Drives the load case control view for the active model. On each visit it takes that model's
 * LoadCaseControlModel and builds the analysis-type and oil-tanker loading-manual checkbox items.
 * It also refills the dropdown option lists and sets which rule-year panels and actions are
 * visible or enabled. Checkbox changes come back through PropertyChanged handlers: analysis items
 * recompute the model's AnalysisType, and loading-manual items adjust each other under a
 * re-entrancy flag. Pattern and load case generation copies entries, field by field, from the
 * LoadCaseControlModel whose ModelId matches the global model. On leaving, it may send a destruct
 * command to the modeler over the socket, and it writes any load cases through LDCSInputWrapper.
 */
using System;
using static Csrs.DataModelEntities.Model.ModelEnum;
using System.Linq;
using System.Text;
using System.Windows;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Threading;
using System.Windows.Input;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities;
using Csrs.DataModelEntities.Model;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Common.Base;
using Csrs.Common.EventAggregator;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Events;
using Csrs.Modeler;
using Csrs.Common;
using Csrs.LDCSDataAccessWrapper;
using Csrs.Interfaces;
using static Csrs.Stage2.Common.ViewInterfaces.SocketServices;
using ModelType = Csrs.Common.CommonEntities.ModelType;
using ShipType = Csrs.Common.CommonEntities.Enumeration.ShipType;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class LocalLoadCaseViewModel : BaseViewModel
    {        
        /// <summary>
        /// Socket channel to the modeler, used both for the destruct command in OnNavigatedFrom and
        /// for the input string sent by ConstructPatranCall.
        /// </summary>
        private ISocketServices m_SocketService;
        /// <summary>
        /// The initial empty object is replaced on every OnNavigatedTo by the active model's
        /// LoadCaseControlModel, and every later step in this class reads and writes through that
        /// shared instance.
        /// </summary>
        LoadCaseControlModel m_LoadCaseControlModel = new LoadCaseControlModel();
        IDialogService m_dialogService;
        private LoadPattern m_selLoadPattern = null;      
        ObservableCollection<LoadPattern> m_lstUserDefinedLoadPatterns = new ObservableCollection<LoadPattern>();         
        private bool isOilTankerA = false;
        private bool isCrossTie = false;        
        private bool m_IsStrengthEnabled = true;
        private bool m_IsFatigueEnabled = false;
        /// <summary>
        /// Re-entrancy guard for OTManualOptionChanged, whose own changes to other items' Selected
        /// and IsEnable would call it again. OnNavigatedTo resets it so a value left true cannot
        /// block later option changes.
        /// </summary>
        private bool m_IsOptionChangeInProcess = false;
        /// <summary>
        /// Holds the Selected state of loading-manual item 2 taken just before
        /// OTManualOptionChanged clears it.
        /// </summary>
        public bool m_isPrevUnevenLoading = false;
        private bool m_IsSymbolDirty = false;
        /// <summary>
        /// This pair is kept opposite. The first is shown only for a double-hull DHOT ship at rule
        /// year July_2020 or later.
        /// </summary>
        private Visibility m_IsRuleYearVer2020 ;
        private Visibility m_IsRuleYearVerNon2020 ;

        /// <summary>
        /// Dropdown option lists in which each entry's key and value are the same code.
        /// PopulateLoadCaseOptions clears and refills them in place on every visit.
        /// </summary>
        List<KeyValuePair<string, string>> m_lstStrengthEDWS = new List<KeyValuePair<string, string>>();
        List<KeyValuePair<string, string>> m_lstSWBMSign = new List<KeyValuePair<string, string>>();
        List<KeyValuePair<string, string>> m_lstSWSFADJ = new List<KeyValuePair<string, string>>();
        List<KeyValuePair<string, string>> m_lstSWSFTargetLocation = new List<KeyValuePair<string, string>>();
        List<KeyValuePair<string, string>> m_lstSWBMADJ = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Holds the same TaskItem objects as LoadCaseControlModel.AnalysisTypes, and becomes that
        /// very collection once the model's items are reused.
        /// </summary>
        ObservableCollectionExtention<TaskItem> m_lstAnalysisType = new ObservableCollectionExtention<TaskItem>();
        ObservableCollectionExtention<TaskItem> m_lstOTManualLoadingCondtn = new ObservableCollectionExtention<TaskItem>();
        /// <summary>
        /// Loading condition read from the model in OnNavigatedTo. OTManualOptionChanged writes it
        /// back to LoadingCondition after every option change.
        /// </summary>
        OTLoadingManual parentOTManualLoading = OTLoadingManual.NAOTLMD;
        private delegate void PropChngDelagte(NotifyCollectionChangeEventArgs e);
        Dictionary<string, PropChngDelagte> m_PropertyChangedDecisions = new Dictionary<string, PropChngDelagte>();

        /// <summary>
        /// Only wires services, the save event and the two fixed loading-condition entries.
        /// Everything that depends on the model is set up in OnNavigatedTo, which reads the active
        /// model each time.
        /// </summary>
        public LocalLoadCaseViewModel(IRegionManager regionManager, IEventAggregator eventAggregator,
            IDialogService _dialogservice, ISocketServices socketServices)
        : base(regionManager, eventAggregator)
        {

            Name = "Load Case Control";
            IsExpanded = true;
            m_SocketService = socketServices;
            m_dialogService = _dialogservice;

            eventAggregator.GetEvent<OnSave>().Subscribe(OnSaveHandler);
                                     

            LoadingConditions = new ObservableCollection<string>();
            LoadingConditions.Add("Seagoing");
            LoadingConditions.Add("Harbour");            
        }

        public bool IsSymbolDirty
        {
            get { return m_IsSymbolDirty; }
            set
            {
                m_IsSymbolDirty = value;
                NotifyPropertyChanged("IsSymbolDirty");
            }
        }

        public Visibility IsRuleYearVer2020
        {
            get { return m_IsRuleYearVer2020; }
            set
            {
                m_IsRuleYearVer2020 = value;
                NotifyPropertyChanged("IsRuleYearVer2020");
            }
        }


        public Visibility IsRuleYearVerNon2020
        {
            get { return m_IsRuleYearVerNon2020; }
            set
            {
                m_IsRuleYearVerNon2020 = value;
                NotifyPropertyChanged("IsRuleYearVerNon2020");
            }
        }

        public bool IsStrengthEnabled
        {
            get { return m_IsStrengthEnabled; }
            set
            {
                m_IsStrengthEnabled = value;
                NotifyPropertyChanged("IsStrengthEnabled");
            }
        }

        public bool IsFatigueEnabled
        {
            get { return m_IsFatigueEnabled; }
            set
            {
                m_IsFatigueEnabled = value;
                NotifyPropertyChanged("IsFatigueEnabled");
            }

        }

        public LoadPattern SelLoadPattern
        {
            get { return m_selLoadPattern; }
            set { m_selLoadPattern = value; }
        }

        public ObservableCollection<LoadPattern> LstUserDefinedLoadPatterns
        {
            get { return m_lstUserDefinedLoadPatterns; }
            set { m_lstUserDefinedLoadPatterns = value; }
        }


        /// <summary>
        /// Feeds loading-manual item 0, which is never shown; its Selected is set from this value
        /// at the end of PopulateOTManualLoadingOptions.
        /// </summary>
        public bool IsOilTankerA
        {
            get { return isOilTankerA; }
            set
            {
                isOilTankerA = value;
                NotifyPropertyChanged("IsOilTankerA");
            }
        }


        public List<KeyValuePair<string, string>> LstSWBMADJ
        {
            get { return m_lstSWBMADJ; }
            set { m_lstSWBMADJ = value; }
        }

        public List<KeyValuePair<string, string>> LstSWSFTargetLocation
        {
            get { return m_lstSWSFTargetLocation; }
            set { m_lstSWSFTargetLocation = value; }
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

        /// <summary>
        /// Notifies on replacement, so bindings into the model refresh when OnNavigatedTo swaps in
        /// the active model's instance.
        /// </summary>
        public LoadCaseControlModel LoadCaseControlModel
        {
            get { return m_LoadCaseControlModel; }
            set { m_LoadCaseControlModel = value; NotifyPropertyChanged("LoadCaseControlModel");}
        }

        /// <summary>
        /// The setter raises no notification. PopulateAnalysisType replaces the value with the
        /// model's own collection when reusing stored items.
        /// </summary>
        public ObservableCollectionExtention<TaskItem> lstAnalysisType
        {
            get { return m_lstAnalysisType; }
            set { m_lstAnalysisType = value; }                        
        }

        #region ToolTip        

        /// <summary>
        /// Rebuilt on each read. The three codes are the entries of LstSWSFADJ.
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
        /// The two codes are the entries of LstSWBMADJ.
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
        /// Explains the SAG and HOG entries of LstSWBMSign together with the sign each one carries.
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

        public ObservableCollection<string> LoadingConditions { get; set; }
        /// <summary>
        /// Passes an empty adjustment code, which falls to the default branch of
        /// GetTargetLocations, so every location is listed with its description.
        /// </summary>
        public string TargetLocationToolTip
        {
            get
            {
                return GetTargetLocationToolTip("");
            }
        }

        
        /// <summary>
        /// Covers only C1 and C2, whereas the general target location tooltip also lists the
        /// locations C3 and C4.
        /// </summary>
        public string FatigueTargetLocationToolTip
        {
            get { StringBuilder sb = new StringBuilder();
                sb.AppendLine("C1- Check if adjustment to be done and system determines the target location");
                sb.AppendLine("C2- When midship does not lie in midhold of the 3-hold model, target location to be determined based on sign of hull girder loads as per Ch-7, Sec-2, Table");
                return sb.ToString();
            }
        }

        #endregion

        /// <summary>
        /// Computed on each read with no change notification. It is true only for an LDSF model in
        /// a session where IsFatigue is set.
        /// </summary>
        public bool IsEmBallastEnabled
        {
            get
            {
                return ModelingController.GetModelInstance().ModelType.Value == ModelType.LDSF &&
                   SessionInfo.Instance.IsFatigue.Value;
            }
        }



        public ObservableCollectionExtention<TaskItem> lstOTManualLoadingCondtn
        {
            get { return m_lstOTManualLoadingCondtn; }
            set { m_lstOTManualLoadingCondtn = value; }
        }


        #region Common and Strenght
        /// <summary>
        /// Builds the analysis-type checkboxes only when the model has none yet. Otherwise it
        /// reuses the stored items, so the model's ticks survive leaving and returning to the view.
        /// </summary>
        void PopulateAnalysisType()
        {
            if (LoadCaseControlModel.AnalysisTypes.Count == 0)
            {
                this.m_lstAnalysisType.Clear();
                LoadCaseControlModel.AnalysisTypes.Clear();
                Array arr = Enum.GetValues(typeof(LDCSAnalysisType));
                // Starts after None and stops before Both, so Strength and Fatigue are offered
                // (ticking both gives Both). LDCSEnumValue takes the loop index, so each option's
                // enum value is taken to be its position in the enum.
                for (int i = 1; i < (int)LDCSAnalysisType.Both; i++)
                {
                    // Each new item is added to both collections and subscribed once, since both
                    // lists hold the same object.
                    var loadTyp = new TaskItem()
                    {
                        DisplayName = arr.GetValue(i).ToString(),
                        Selected = false,
                        LDCSEnumValue = i,
                    };
                    loadTyp.PropertyChanged += new PropertyChangedEventHandler(Taskitem_PropertyChanged);
                    this.m_lstAnalysisType.Add(loadTyp);
                    LoadCaseControlModel.AnalysisTypes.Add(loadTyp);
                }
            }
            else { this.lstAnalysisType = LoadCaseControlModel.AnalysisTypes;
                // Reused items are unsubscribed before being subscribed, so repeated visits leave
                // one handler per item. Removal matches because delegates compare by target and
                // method. After the assignment above both collections are the same object, so the
                // two pairs of calls still net one subscription.
                for (int i = 0; i < m_lstAnalysisType.Count; i++)
                {
                    LoadCaseControlModel.AnalysisTypes[i].PropertyChanged -= new PropertyChangedEventHandler(Taskitem_PropertyChanged);
                    LoadCaseControlModel.AnalysisTypes[i].PropertyChanged += new PropertyChangedEventHandler(Taskitem_PropertyChanged);
                    m_lstAnalysisType[i].PropertyChanged -= new PropertyChangedEventHandler(Taskitem_PropertyChanged);
                    m_lstAnalysisType[i].PropertyChanged += new PropertyChangedEventHandler(Taskitem_PropertyChanged);
                }
            }
            // Sets AnalysisType.Value from the current ticks so it is correct even if no item
            // changes on this visit.
            ComputeAnalysisType();
        }

        /// <summary>
        /// Any property change on an analysis item triggers a full recount, not only a change to
        /// Selected.
        /// </summary>
        private void Taskitem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ComputeAnalysisType();
        }

        /// <summary>
        /// Sums the enum values of the ticked items and casts the sum back; with nothing ticked the
        /// result is the enum's zero value. Since the offered options run from 1 up to just below
        /// Both, Strength is 1 and Fatigue is 2, so ticking both gives 3, which is Both.
        /// </summary>
        private void ComputeAnalysisType()
        {
            int loadTypes = 0;
            foreach (TaskItem item in LoadCaseControlModel.AnalysisTypes)
            {
                if (item.Selected)
                {
                    loadTypes = loadTypes + item.LDCSEnumValue;
                }
            }
            LoadCaseControlModel.AnalysisType.Value = (LDCSAnalysisType)loadTypes;
        }
        #endregion        

        #region OTLoadCase

        /// <summary>
        /// Only a double-hull DHOT ship shows the fatigue button and gets the rule-year-dependent
        /// items. The code addresses items by fixed index, so the list must hold at least four
        /// items in that case and at least one otherwise.
        /// </summary>
        private void PopulateOTManualLoadingOptions()
        {
            if (ModelingController.GetModelInstance().GlobalSessionInfoData.ShipType == ShipType.DHOT &&
                ModelingController.GetModelInstance().GlobalSessionInfoData.HullForm == HullType.DoubleHull)
            {
                IsFatigueButtonVisible = true;

                // Adds the AOTLMD2020 item only once. Later visits find it by its enum value and
                // skip the add.
                if (!LoadCaseControlModel.OTManualLoadingConditions.Any(x => x.LDCSEnumValue.Equals((int)OTLoadingManual.AOTLMD2020)))
                {
                    // The label is read from the LocalizeAttribute on the enum member at position
                    // 4 of the Enum.GetValues order, while the stored value is AOTLMD2020.
                    TaskItem loadTyp = new TaskItem()
                    {
                        DisplayName = ((LocalizeAttribute)(Enum.GetValues(typeof(OTLoadingManual)).GetValue(4).GetType().GetField(Enum.GetValues(typeof(OTLoadingManual)).GetValue(4).ToString()).GetCustomAttributes(typeof(LocalizeAttribute), false))[0]).text,
                        LDCSEnumValue = (int)OTLoadingManual.AOTLMD2020,
                    };
                    loadTyp.PropertyChanged += new PropertyChangedEventHandler(OTManualOptionChanged);
                    m_lstOTManualLoadingCondtn.Add(loadTyp);
                    LoadCaseControlModel.OTManualLoadingConditions.Add(loadTyp);
                }

                // From July_2020 on, item 3 is shown in place of items 1 and 2. Earlier rule years
                // show items 1 and 2 and hide item 3.
                if ((int)ModelingController.GetModelInstance().GlobalSessionInfoData.RuleYear >= (int)EnumRuleVersions.July_2020)
                {
                    LoadCaseControlModel.OTManualLoadingConditions[1].IsVisible = false;
                    LoadCaseControlModel.OTManualLoadingConditions[2].IsVisible = false;
                    LoadCaseControlModel.OTManualLoadingConditions[3].IsVisible = true;
                    if (LoadCaseControlModel.AnalysisType.Value == LDCSAnalysisType.Fatigue && !LoadCaseControlModel.OTManualLoadingConditions[3].IsVisible)
                    {
                        LoadCaseControlModel.OTManualLoadingConditions[3].Selected = false;
                    }
                }
                else
                {
                    LoadCaseControlModel.OTManualLoadingConditions[1].IsVisible = true;
                    LoadCaseControlModel.OTManualLoadingConditions[2].IsVisible = true;
                    LoadCaseControlModel.OTManualLoadingConditions[3].IsVisible = false;
                }
            }
            else
            {
                IsFatigueButtonVisible = false;
            }

            // Points the view's list at the model's own collection. Each item is then
            // resubscribed, removing first so repeated visits do not stack handlers.
            this.lstOTManualLoadingCondtn = LoadCaseControlModel.OTManualLoadingConditions;
            for (int i = 0; i < m_lstOTManualLoadingCondtn.Count; i++)
            {
                LoadCaseControlModel.OTManualLoadingConditions[i].PropertyChanged -= new PropertyChangedEventHandler(OTManualOptionChanged);
                LoadCaseControlModel.OTManualLoadingConditions[i].PropertyChanged += new PropertyChangedEventHandler(OTManualOptionChanged);
                m_lstOTManualLoadingCondtn[i].PropertyChanged -= new PropertyChangedEventHandler(OTManualOptionChanged);
                m_lstOTManualLoadingCondtn[i].PropertyChanged += new PropertyChangedEventHandler(OTManualOptionChanged);
            }
            // Item 0 is always hidden and its tick mirrors IsOilTankerA. These assignments run
            // after the handlers are attached, so their change notifications reach
            // OTManualOptionChanged.
            LoadCaseControlModel.OTManualLoadingConditions[0].IsVisible = false;
            LoadCaseControlModel.OTManualLoadingConditions[0].Selected = IsOilTankerA;
        }

        /// <summary>
        /// Outside Fatigue analysis, ticking item 1 saves item 2's tick, clears it and disables
        /// item 2. Unticking a visible item 1 re-enables item 2 but does not restore the saved
        /// tick. In Fatigue analysis, ticking item 1 leaves item 2 alone. The count check
        /// guarantees that indexes 1 and 2 exist.
        /// </summary>
        private void OTManualOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            if (m_IsOptionChangeInProcess) { return; }
            m_IsOptionChangeInProcess = true;
            //is Addballast selected
            if (LoadCaseControlModel.OTManualLoadingConditions.Count >= 3)
            {
                if (LoadCaseControlModel.OTManualLoadingConditions[1].Selected)
                {
                    if (LoadCaseControlModel.AnalysisType.Value.ToString() != "Fatigue")
                    {
                        //disable unevenloading
                        m_isPrevUnevenLoading = LoadCaseControlModel.OTManualLoadingConditions[2].Selected;
                        LoadCaseControlModel.OTManualLoadingConditions[2].Selected = false;
                        LoadCaseControlModel.OTManualLoadingConditions[2].IsEnable = false;
                    }
                }
                else if (!LoadCaseControlModel.OTManualLoadingConditions[1].Selected  &&
                    LoadCaseControlModel.OTManualLoadingConditions[1].IsVisible)
                {
                    LoadCaseControlModel.OTManualLoadingConditions[2].IsEnable = true;                    
                }
            }

            // Puts LoadingCondition back to the value captured on navigation, whatever the ticks
            // are now.
            LoadCaseControlModel.LoadingCondition.Value = parentOTManualLoading;
            m_IsOptionChangeInProcess = false;
        }

        #endregion

        

        /// <summary>
        /// Leaving for any URI whose string is not exactly OTLoadCaseLocalView sends the destruct
        /// command to the modeler.
        /// </summary>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {      
           
            if (navigationContext.Uri.ToString() != "OTLoadCaseLocalView")
            {
                var sb = new StringBuilder("csrs_lc_control.destruct|");
                m_SocketService.EmitToModeler(sb.ToString());
            }

            // Persists only a non-empty list. UpdateLoadCases runs first and
            // InsertOrReplaceLoadCaseData second, both against processMaster with the list passed
            // by ref, so the second call sees any list the first one assigns.
            if (LoadCaseControlModel.LoadCaseList != null && LoadCaseControlModel.LoadCaseList.Count > 0)
            {
                List<LoadCaseData> lstbndcLoadCaseData = LoadCaseControlModel.LoadCaseList;
                LDCSInputWrapper.Instance.UpdateLoadCases(ModelingController.GetModelInstance().processMaster,
                    ref lstbndcLoadCaseData);

                LDCSInputWrapper.Instance.InsertOrReplaceLoadCaseData(ModelingController.GetModelInstance().
                    processMaster, ref lstbndcLoadCaseData);
            }

            // Raised on every exit, whether or not any load cases were written.
            SocketService.OnLoadsAddRemoveEvent();           
        }

        /// <summary>
        /// Raises the FEModelType notification before recording the new model id.
        /// </summary>
        public override void OnModelActivated(int modelID)
        {
            NotifyPropertyChanged("FEModelType");
            SetModelId(modelID);
        }

        /// <summary>
        /// Strength actions are enabled when the type is Strength or Both and at least one strength
        /// pattern exists; fatigue actions need Fatigue or Both and at least one fatigue pattern.
        /// For example, Fatigue with an empty LoadPatternForFatigue disables both.
        /// </summary>
        private void RefreshIsEnabled()
        {
            bool isPattern = LoadCaseControlModel.LoadPattern.Any();
            bool isBallastPattern = LoadCaseControlModel.LoadPatternForFatigue.Any();
            bool isAnaAll = LoadCaseControlModel.AnalysisType.Value.Equals(LDCSAnalysisType.Strength) ||
                LoadCaseControlModel.AnalysisType.Value.Equals(LDCSAnalysisType.Both);
            bool isBothAnaAndBallast = LoadCaseControlModel.AnalysisType.Value.Equals(LDCSAnalysisType.Fatigue)
                || LoadCaseControlModel.AnalysisType.Value.Equals(LDCSAnalysisType.Both);
            IsStrengthEnabled = isAnaAll & isPattern;
            IsFatigueEnabled = isBothAnaAndBallast & isBallastPattern;


            if ((ModelingController.GetModelInstance().GlobalSessionInfoData.ShipType == ShipType.DHOT &&
                ModelingController.GetModelInstance().GlobalSessionInfoData.HullForm == 
                            HullType.DoubleHull) &&
                                (int)ModelingController.GetModelInstance().GlobalSessionInfoData.RuleYear >= (int)EnumRuleVersions.July_2020)
            {
                IsRuleYearVer2020 = Visibility.Visible;
                IsRuleYearVerNon2020 = Visibility.Hidden;
            }
            else
            {
                IsRuleYearVer2020 = Visibility.Hidden;
                IsRuleYearVerNon2020 = Visibility.Visible;
            }
        }

        /// <summary>
        /// Only STRENGTH regenerates patterns and load cases in the model, while FATIGUE only sets
        /// the labels and the enabled flag. Any other type leaves SFBM and ActionType as empty
        /// strings and changes no flag.
        /// </summary>
        public void GeneratePatterns(AnalysisType aType)
        {
            var _analysistype = "";
            if (aType == AnalysisType.STRENGTH)
            {
                LoadCaseControlModel.GenerateOT_LoadPatterns();
                LoadCaseControlModel.GenerateOT_LoadCases();
                _analysistype = LDCSAnalysisType.Strength.ToString();

            }
            else if (aType == AnalysisType.FATIGUE)
            {

                _analysistype = LDCSAnalysisType.Fatigue.ToString();
                IsFatigueEnabled = true;
            }

           
            SFBM = _analysistype;
            ActionType = _analysistype;
          
            
            if (aType == AnalysisType.STRENGTH)
            {
                IsStrengthEnabled = true;
            }
            else if (aType == AnalysisType.FATIGUE)
            {
                IsFatigueEnabled = true;
            }
            // Makes WPF re-query CanExecute now, so command-bound controls reflect the new enabled
            // flags straight away.
            CommandManager.InvalidateRequerySuggested();

        }

        /// <summary>
        /// Order matters. LoadCaseControlModel is set first because every later step reads it, and
        /// parentOTManualLoading is captured before any option handler can write it back. Patterns
        /// load before RefreshIsEnabled checks them, and the loading-manual options come last.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {         

            Name = "Load Case Control";
            IsCurrentModelDataLoaded = false;
            m_IsOptionChangeInProcess = false;

            // Starts with the pre-2020 panels until the ship and rule-year check below runs.
            IsRuleYearVer2020     = Visibility.Hidden;
            IsRuleYearVerNon2020 = Visibility.Visible;
            LoadCaseControlModel = ModelingController.GetModelInstance().LoadCaseControlModel;

            bool isContSimulation = false;
            parentOTManualLoading = LoadCaseControlModel.LoadingCondition.Value;
            PopulateAnalysisType();
            // Runs after PopulateAnalysisType, when the model's analysis items already exist, and
            // passes isContSimulation by ref.
            SystemConfigurationManager.Instance.systemConfigurationOperationWrapper.LDCSSystemConfigurationIsOilTankerALDCS(ModelingController.GetModelInstance().processMaster, LoadCaseControlModel, ref isContSimulation);

            // With no load cases stored, the previous input kind is reset to ANULL.
            if (this.LoadCaseControlModel.LoadCaseList == null ||  this.LoadCaseControlModel.LoadCaseList.Count == 0)
            {               
                LoadCaseControlModel.PrevLdcsInput.Value = AnalysisType.ANULL;
            }
          
            PopulateLoadCaseOptions();

            LoadPatternOptions();            
            RefreshIsEnabled();

            if ((ModelingController.GetModelInstance().GlobalSessionInfoData.ShipType == ShipType.DHOT &&
                ModelingController.GetModelInstance().GlobalSessionInfoData.HullForm ==
                            HullType.DoubleHull) &&
                                (int)ModelingController.GetModelInstance().GlobalSessionInfoData.RuleYear >= (int)EnumRuleVersions.July_2020)
            {
                IsRuleYearVer2020 = Visibility.Visible;
                IsRuleYearVerNon2020 = Visibility.Hidden;
            }
            else
            {
                IsRuleYearVer2020 = Visibility.Hidden;
                IsRuleYearVerNon2020 = Visibility.Visible;
            }
            
            PopulateOTManualLoadingOptions();

            
        }

        /// <summary>
        /// Sends the model's full modeler input string over the socket without changes.
        /// </summary>
        public void ConstructPatranCall()
        {
            var sb = ModelingController.GetModelInstance().GetModelerInputString();
            m_SocketService.EmitToModeler(sb);
        }

        /// <summary>
        /// Copies each pattern, field by field, into a new LoadPattern and replaces the current
        /// model's matching collection. The source is the strength list only for the exact Strength
        /// name and the fatigue list for any other string. The target is the fatigue list only for
        /// the exact Fatigue name and LoadPattern for any other string.
        /// </summary>
        public void GenerateOT_LoadPatterns(string Analysis)
        {
            var globalModel = ModelingController.GetModelInstance().GlobalModel;
            var loadPatternList = ModelingController.LoadCaseControlModels.FirstOrDefault(x => x.ModelId.Value == globalModel.ModelId.Value);
            ObservableCollectionExtention<LoadPattern> DacLoadPatterns = new ObservableCollectionExtention<LoadPattern>();

            if (Analysis == LDCSAnalysisType.Strength.ToString())
            {
                DacLoadPatterns = loadPatternList.LoadPattern;
            }
            else
            {
                DacLoadPatterns = loadPatternList.LoadPatternForFatigue;
            }


            ObservableCollectionExtention<LoadPattern> UserLoadPatterns = new ObservableCollectionExtention<LoadPattern>();

            foreach (LoadPattern dacLoadPattern in DacLoadPatterns)
            {
                LoadPattern lpttern = new LoadPattern();                

                lpttern.DisplayName.Value = dacLoadPattern.DisplayName.Value;
                lpttern.Selected.Value = dacLoadPattern.Selected.Value;
                lpttern.UserDefinedPattern.Value = dacLoadPattern.UserDefinedPattern.Value;
                lpttern.Sequence.Value = dacLoadPattern.Sequence.Value;
                lpttern.SelLoadCondition.Value = dacLoadPattern.SelLoadCondition.Value;
                lpttern.EnableTag.Value = dacLoadPattern.EnableTag.Value;

                // New condition and target objects receive the source values one property at a
                // time.
                lpttern.SeagoingCondition = new SeagoingCondition();
                lpttern.SeagoingCondition.Kg.Value = dacLoadPattern.SeagoingCondition.Kg.Value;
                lpttern.SeagoingCondition.Gm.Value = dacLoadPattern.SeagoingCondition.Gm.Value;
                lpttern.SeagoingCondition.Kr.Value = dacLoadPattern.SeagoingCondition.Kr.Value;
                lpttern.SeagoingCondition.IsEnabled.Value = dacLoadPattern.SeagoingCondition.IsEnabled.Value;
                lpttern.SeagoingCondition.Description.Value = dacLoadPattern.SeagoingCondition.Description.Value;
                lpttern.SeagoingCondition.CargoTanksJson.Value = dacLoadPattern.SeagoingCondition.CargoTanksJson.Value;
                lpttern.SeagoingCondition.BallastTanksJson.Value = dacLoadPattern.SeagoingCondition.BallastTanksJson.Value;
                lpttern.SeagoingCondition.Remarks.Value = dacLoadPattern.SeagoingCondition.Remarks.Value;

                lpttern.HarbourCondition = new HarbourCondition();
                lpttern.HarbourCondition.Kg.Value = dacLoadPattern.HarbourCondition.Kg.Value;
                lpttern.HarbourCondition.Gm.Value = dacLoadPattern.HarbourCondition.Gm.Value;
                lpttern.HarbourCondition.IsEnabled.Value = dacLoadPattern.HarbourCondition.IsEnabled.Value;
                lpttern.HarbourCondition.Kr.Value = dacLoadPattern.HarbourCondition.Kr.Value;
                lpttern.HarbourCondition.Description.Value = dacLoadPattern.HarbourCondition.Description.Value;
                lpttern.HarbourCondition.CargoTanksJson.Value = dacLoadPattern.HarbourCondition.CargoTanksJson.Value;
                lpttern.HarbourCondition.BallastTanksJson.Value = dacLoadPattern.HarbourCondition.BallastTanksJson.Value;

                lpttern.HullGirderTargets = new HullGirderTargets();
                lpttern.HullGirderTargets.Swbm.Value = dacLoadPattern.HullGirderTargets.Swbm.Value;
                lpttern.HullGirderTargets.Swsf.Value = dacLoadPattern.HullGirderTargets.Swsf.Value;
                lpttern.HullGirderTargets.IsAdjusted.Value = dacLoadPattern.HullGirderTargets.IsAdjusted.Value;
                lpttern.HullGirderTargets.TargetValue.Value = dacLoadPattern.HullGirderTargets.TargetValue.Value;
                lpttern.HullGirderTargets.AdjReqd.Value = dacLoadPattern.HullGirderTargets.AdjReqd.Value;
                lpttern.HullGirderTargets.TargetLocation.Value = dacLoadPattern.HullGirderTargets.TargetLocation.Value;

                lpttern.IsHidden = dacLoadPattern.IsHidden;

                // Tank lists are rebuilt item by item. Density, fill and capacity members are
                // assigned directly rather than through Value.
                ObservableCollectionExtention<LDCSCargoTanks> lCargotanks = new ObservableCollectionExtention<LDCSCargoTanks>();
                ObservableCollectionExtention<LDCSBallastTanks> lBallastTanks = new ObservableCollectionExtention<LDCSBallastTanks>();

                foreach (LDCSCargoTanks cts in dacLoadPattern.CargoTanks)
                {
                    LDCSCargoTanks ct = new LDCSCargoTanks();
                    ct.TankName.Value = cts.TankName.Value;
                    ct.isContentsDefined.Value = cts.isContentsDefined.Value;
                    ct.IsPayloadLeftRightSymmetric.Value = cts.IsPayloadLeftRightSymmetric.Value;
                    ct.SeagoingDensity = cts.SeagoingDensity;
                    ct.HarborDensity = cts.HarborDensity;
                    ct.MaximumAllowablePayloadDensity = cts.MaximumAllowablePayloadDensity;
                    ct.IsPayloadLeftRightSymmetric.IsEnabled = cts.IsPayloadLeftRightSymmetric.IsEnabled;
                    lCargotanks.Add(ct);
                }

                foreach (LDCSBallastTanks btk in dacLoadPattern.BallastTanks)
                {
                    LDCSBallastTanks b = new LDCSBallastTanks();
                    b.TankName.Value = btk.TankName.Value;
                    b.IsContentsDefined.Value = btk.IsContentsDefined.Value;
                    b.SeagoingFill = btk.SeagoingFill;
                    b.IsPayloadLeftRightSymmetric.Value = btk.IsPayloadLeftRightSymmetric.Value;
                    b.HarborFill = btk.HarborFill;
                    b.VolCapacity = btk.VolCapacity;
                    b.IsPayloadLeftRightSymmetric.IsEnabled = btk.IsPayloadLeftRightSymmetric.IsEnabled;
                    lBallastTanks.Add(b);                        
                }

                lpttern.CargoTanks = lCargotanks;
                lpttern.BallastTanks = lBallastTanks;

                UserLoadPatterns.Add(lpttern);

            }

            if (Analysis == LDCSAnalysisType.Fatigue.ToString())
            {
                LoadCaseControlModel.LoadPatternForFatigue = UserLoadPatterns;
            }
            else
            {
                LoadCaseControlModel.LoadPattern = UserLoadPatterns;
            }

        }

        /// <summary>
        /// Uses the same model lookup and the same source and target rule as
        /// GenerateOT_LoadPatterns, applied to load cases through CopyDacLoadCase.
        /// </summary>
        public void GenerateOT_LoadCases(string Analysis)
        {

            var globalModel = ModelingController.GetModelInstance().GlobalModel;
            var loadCaseList = ModelingController.LoadCaseControlModels.FirstOrDefault(x => x.ModelId.Value == globalModel.ModelId.Value);

            ObservableCollectionExtention<LoadCase> DacLoadCases = new ObservableCollectionExtention<LoadCase>();

            if (Analysis == LDCSAnalysisType.Strength.ToString())
            {
                DacLoadCases = loadCaseList.LdcsLoadCases;
            }
            else
            {
                DacLoadCases = loadCaseList.LdcsFatigueLoadCases;
            }

            ObservableCollectionExtention<LoadCase> UserLoadCases = new ObservableCollectionExtention<LoadCase>();
            foreach (LoadCase dacLoadCase in DacLoadCases)
            {

                LoadCase loadCase = CopyDacLoadCase(dacLoadCase);

                UserLoadCases.Add(loadCase);
            }


            if (Analysis == LDCSAnalysisType.Fatigue.ToString())
            {
                LoadCaseControlModel.LdcsFatigueLoadCases = UserLoadCases;
            }
            else
            {
                LoadCaseControlModel.LdcsLoadCases = UserLoadCases;
            }


        }

        /// <summary>
        /// Builds a new LoadCase with new Swbm and Swsf parts filled value by value. SwLoading is
        /// assigned directly rather than rebuilt.
        /// </summary>
        private LoadCase CopyDacLoadCase(LoadCase dacLoadCase)
        {
            LoadCase loadCase = new LoadCase();

            loadCase.AppliedHold.Value = dacLoadCase.AppliedHold.Value;
            loadCase.LoadPatternName.Value = dacLoadCase.LoadPatternName.Value;
            loadCase.DisplayName.Value = dacLoadCase.DisplayName.Value;
            loadCase.Selected.Value = dacLoadCase.Selected.Value;
            loadCase.HoldNo.Value = dacLoadCase.HoldNo.Value;
            loadCase.ActionType.Value = dacLoadCase.ActionType.Value;

            loadCase.BendMoment.Value = dacLoadCase.BendMoment.Value;
            loadCase.Sf.Value = dacLoadCase.Sf.Value;
            loadCase.BallastDensity.Value = dacLoadCase.BallastDensity.Value;

            loadCase.Swbm = new LoadCaseSwbm();
            loadCase.Swbm.Sign.Value = dacLoadCase.Swbm.Sign.Value;
            loadCase.Swbm.AdjReqd.Value = dacLoadCase.Swbm.AdjReqd.Value;
            loadCase.Swbm.Target.Value = dacLoadCase.Swbm.Target.Value;

            loadCase.Swsf = new LoadCaseSwsf();
            loadCase.Swsf.Edws.Value = dacLoadCase.Swsf.Edws.Value;
            loadCase.Swsf.Target.Value = dacLoadCase.Swsf.Target.Value;
            loadCase.Swsf.AdjReqd.Value = dacLoadCase.Swsf.AdjReqd.Value;
            loadCase.Swsf.TargetLocation.Value = dacLoadCase.Swsf.TargetLocation.Value;

            loadCase.SwLoading = dacLoadCase.SwLoading;

            return loadCase;

        }

        /// <summary>
        /// Refills every option list in place. Clearing first stops repeated visits from appending
        /// duplicates, and the exposed list objects stay the same.
        /// </summary>
        private void PopulateLoadCaseOptions()
        {
            this.m_lstStrengthEDWS.Clear();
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

            this.m_lstSWBMSign.Clear();
            AddSWBMOption("SAG");
            AddSWBMOption("HOG");

            this.m_lstSWSFADJ.Clear();
            this.m_lstSWSFADJ.Add(new KeyValuePair<string, string>("A", "A"));
            this.m_lstSWSFADJ.Add(new KeyValuePair<string, string>("C", "C"));
            this.m_lstSWSFADJ.Add(new KeyValuePair<string, string>("N", "N"));

            //Target Location
            this.m_lstSWSFTargetLocation.Clear();
            // An empty code takes the default branch, so all locations are added. That gives nine
            // entries for an LDCC model (AFT, FWD, MRFWD, SLP, BOTH, C1 to C4) and seven for any
            // other model.
            this.m_lstSWSFTargetLocation.AddRange(GetTargetLocations(string.Empty));

            this.m_lstSWBMADJ.Clear();
            this.m_lstSWBMADJ.Add(new KeyValuePair<string, string>("A", "A"));
            this.m_lstSWBMADJ.Add(new KeyValuePair<string, string>("N", "N"));
        }

        /// <summary>
        /// Maps an adjustment code, ignoring case, to its allowed target locations. A gives the
        /// bulkhead locations, C gives only C1, N gives one entry keyed NA with an empty value, and
        /// any other string, including an empty one, gives the full list. MRFWD and SLP appear only
        /// for an LDCC model, and a null code throws in ToUpper.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetTargetLocations(string adjReqd)
        {
            var list = new List<KeyValuePair<string, string>>();
            var isCcpCargoTank = ModelingController.GetModelInstance().ModelType.Value.Equals(ModelType.LDCC);
            switch (adjReqd.ToUpper())
            {
                case "A":
                    list.Add(ConvertToKeyValue("AFT"));
                    list.Add(ConvertToKeyValue("FWD"));
                    if (isCcpCargoTank)
                    {
                        list.Add(ConvertToKeyValue("MRFWD"));
                        list.Add(ConvertToKeyValue("SLP"));
                    }
                    list.Add(ConvertToKeyValue("BOTH"));
                    break;
                case "N":
                    list.Add(new KeyValuePair<string, string>("NA", ""));
                    break;
                case "C":
                    list.Add(ConvertToKeyValue("C1"));
                    break;
                default:
                    list.Add(ConvertToKeyValue("AFT"));
                    list.Add(ConvertToKeyValue("FWD"));
                    if (isCcpCargoTank)
                    {
                        list.Add(ConvertToKeyValue("MRFWD"));
                        list.Add(ConvertToKeyValue("SLP"));
                    }
                    list.Add(ConvertToKeyValue("BOTH"));
                    list.Add(ConvertToKeyValue("C1"));
                    list.Add(ConvertToKeyValue("C2"));
                    list.Add(ConvertToKeyValue("C3"));
                    list.Add(ConvertToKeyValue("C4"));
                    break;

            }

            return list;
        }

        /// <summary>
        /// Builds one tooltip line per location from each entry's value. For code C the result is
        /// the single C1 line with its description.
        /// </summary>
        public static string GetTargetLocationToolTip(string adjReqd)
        {
            var list = GetTargetLocations(adjReqd);
            var toolTip = new StringBuilder();
            foreach (var item in list)
            {
                var toolTipItem = BuildToolTipItem(item.Value);
                toolTip.AppendLine(toolTipItem);
            }

            return toolTip.ToString();
        }

        private static KeyValuePair<string, string> ConvertToKeyValue(string location)
        {
            return new KeyValuePair<string, string>(location, location);
        }

        private void AddEDWOption(string option)
        {
            this.m_lstStrengthEDWS.Add(new KeyValuePair<string, string>(option, option));
        }

        private void AddSWBMOption(string option)
        {
            this.m_lstSWBMSign.Add(new KeyValuePair<string, string>(option, option));
        }

        /// <summary>
        /// Rebuilds the lookup table on every call and puts the code in front of its description.
        /// For example, AFT gives "AFT - Shear force adjustment at aft bulkhead of the mid-hold".
        /// </summary>
        private static string BuildToolTipItem(string key)
        {
            var dictionary = new Dictionary<string, string>
            {
                { "AFT", "Shear force adjustment at aft bulkhead of the mid-hold" },
                { "FWD", "Shear force adjustment at fwd bulkhead of the mid-hold" },
                { "MRFWD", "Shear force adjustment at forward bulkhead of the machinery space bulkhead" },
                { "SLP", "Shear force adjustment at forward bulkhead of the slop tank" },
                { "BOTH", "Shear force adjustment is to be done on Aft and Fwd Bulkheads of the mid hold" },
                { "C1", "Check if adjustment to be done and system determines the target location" },
                { "C2", "When midship does not lie in midhold of the 3-hold model, target location to be determined based on sign of hull girder loads as per Ch-7, Sec-2, Table-4" },
                { "C3", "Slop tank forward BHD to be used if adjustment to be done at Aft BHD of the mid hold (Only used for Aftmost model)" },
                { "C4", "Machinery room forward BHD to be used if adjustment to be done at Aft BHD of the mid hold (Only used for Aftmost model)" }
            };
            // A key missing from the table, such as the empty value returned for code "N", is
            // shown without a description.
            string description;
            return dictionary.TryGetValue(key, out description) ? key + " - " + description : key;
        }

        private void OnSaveHandler(SaveEventArgs args)
        {
        }      
    }
}
