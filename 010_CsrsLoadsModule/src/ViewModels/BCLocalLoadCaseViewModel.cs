/*
 * View model for a bulk-carrier load case control screen. On navigation it takes the current
 * LoadCaseControlModel from DataModelService and builds the analysis-type check boxes. The SortIDs
 * of the ticked boxes are summed into the model's LDCSAnalysisType, which then decides whether the
 * strength and fatigue parts are enabled. It fills string combo lists: EDW cases, SWBM sign,
 * adjustment codes, target locations, and cargo hold mass conditions chosen by class notation. It
 * sends command strings over a socket service. When the user leaves, it passes the model's load
 * case data through UpdatePatterns and UploadPatterns before flagging the hydrostatic update.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.Interfaces;
using Csrs.LDCSDataAccessWrapper;
using Csrs.LoadsModule.Views;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.UserinterfaceUtil;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using AnalysisType = Csrs.DataModelEntities.Model.ModelEnum.AnalysisType;
using CSRSProcess = Csrs.LoadsModule.ViewModels.DACWrapperInstance;
using GalaSoft.MvvmLight.Messaging;
using ModelType = Csrs.Common.CommonEntities.Enumeration.ModelType;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class BCLocalLoadCaseViewModel : BaseViewModel
    {
        #region Variable

        /// <summary>
        /// Sends the command strings built here: the destruct message in OnNavigatedFrom and the
        /// argument string in ConstructPatranCall.
        /// </summary>
        private ISocketServices m_SocketService;
        /// <summary>
        /// Backs LstUserDefinedLoadPatterns; its setter replaces the collection without raising a
        /// change.
        /// </summary>
        private ObservableCollection<LoadPattern> m_lstUserDefinedLoadPatterns = new ObservableCollection<LoadPattern>();

        List<KeyValuePair<LoadPattern, string>> m_lstUserDefinedPatternsCombo = new List<KeyValuePair<LoadPattern, string>>();

        private DataAttribute<bool> m_IsHeavyBallastLoading;
        private DataAttribute<bool> m_IsBlockLoadingAllowed;

        private DataAttribute<bool> m_IsMBLKAFT;
        private DataAttribute<bool> m_IsMBLKMID;

        private LoadPattern m_selLoadPattern;
        private LoadCase m_selLoadCase;
        private bool m_IsBusy;

        private Dictionary<NDataAttribute<double>, double> m_MBLK_Fields;

        /// <summary>
        /// Set by RefreshIsEnabled from the analysis type and the pattern lists, and set to true by
        /// GeneratePatterns.
        /// </summary>
        private bool m_IsStrengthEnabled;
        private bool m_IsFatigueEnabled;

        private bool m_BlkChangedBySystem;
        private IDialogService m_dialogService;

        /// <summary>
        /// These option lists are cleared and refilled by PopulateLoadCaseOptions; each entry uses
        /// the same string for key and value.
        /// </summary>
        private List<KeyValuePair<string, string>> m_lstStrengthEDWS = new List<KeyValuePair<string, string>>();
        private List<KeyValuePair<string, string>> m_lstSWBMSign = new List<KeyValuePair<string, string>>();
        private List<KeyValuePair<string, string>> m_lstSWSFADJ = new List<KeyValuePair<string, string>>();

        private List<KeyValuePair<string, string>> m_lstSWBMADJ = new List<KeyValuePair<string, string>>();
        private List<KeyValuePair<string, string>> m_lstSWSFTargetLocation = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// Once TaskItems holds items, PopulateAnalysisType points this field at
        /// LoadCaseControlModel.TaskItems, so both names then refer to one collection.
        /// </summary>
        private ObservableCollectionExtention<TaskItem> lstAnalysisType = new ObservableCollectionExtention<TaskItem>();
        /// <summary>
        /// This starts as an empty model and is replaced by
        /// DataModelService.CurrentLoadCaseControlModel in OnNavigatedTo and ProcessModelActivated.
        /// </summary>
        private LoadCaseControlModel m_LoadCaseControlModel = new LoadCaseControlModel();
        private ObservableCollectionExtention<TaskItem> lstBCManualLoadingCondtn = new ObservableCollectionExtention<TaskItem>();

        /// <summary>
        /// UpdateBCMassContentMap rebuilds this list, and the BCCargoHoldMassCondtnMap getter
        /// builds it on first read while it is empty.
        /// </summary>
        private List<KeyValuePair<string, string>> m_BCCargoHoldMassCondtnMap = new List<KeyValuePair<string, string>>();


        #endregion Variable

        #region Constructor

        /// <summary>
        /// Subscribes OnSaveHandler to the OnSave event and fills LoadingConditions with its two
        /// fixed entries; the load case model itself is only loaded on navigation.
        /// </summary>
        public BCLocalLoadCaseViewModel(IRegionManager regionManager, IEventAggregator eventAggregator,
                                      IDialogService dialogService, ISocketServices socketServices) : base(regionManager, eventAggregator)
        {
            Title = "Load Case Control";
            ValidationFlag = true;
            m_SocketService = socketServices;
            m_dialogService = dialogService;
            // OnSaveHandler has an empty body, so an OnSave event currently changes nothing in
            // this view model.
            eventAggregator.GetEvent<OnSave>().Subscribe(OnSaveHandler);

            LoadingConditions = new ObservableCollection<string>();
            LoadingConditions.Add("Seagoing");
            LoadingConditions.Add("Harbour");
        }

        #endregion Constructor

        #region Privae Method

        /// <summary>
        /// OnNavigatedTo resets this flag to false each time the view is entered.
        /// </summary>
        public bool IsLoadCaseResourcesInitialized
        {
            get;
            set;
        }

        #endregion Privae Method

        #region Properties

        public bool IsStrengthEnabled
        {
            get
            {
                return m_IsStrengthEnabled;
            }
            set
            {
                m_IsStrengthEnabled = value;
                RaisePropertyChanged("IsStrengthEnabled");
            }
        }

        public bool IsFatigueEnabled
        {
            get
            {
                return m_IsFatigueEnabled;
            }
            set
            {
                m_IsFatigueEnabled = value;
                RaisePropertyChanged("IsFatigueEnabled");
            }
        }

        /// <summary>
        /// Plain setter with no change notification, so a binding does not learn of changes made
        /// from code.
        /// </summary>
        public LoadPattern SelLoadPattern
        {
            get
            {
                return m_selLoadPattern;
            }
            set { m_selLoadPattern = value; }
        }

        public LoadCase SelLoadCase
        {
            get
            {
                return m_selLoadCase;
            }
            set { m_selLoadCase = value; }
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

        public ObservableCollectionExtention<TaskItem> LstBCManualLoadingCondtn
        {
            get { return lstBCManualLoadingCondtn; }
            set { lstBCManualLoadingCondtn = value; }
        }

        /// <summary>
        /// The setter always raises a change, even when the same instance or null is assigned.
        /// </summary>
        public LoadCaseControlModel LoadCaseControlModel
        {
            get { return m_LoadCaseControlModel; }
            set { m_LoadCaseControlModel = value; RaisePropertyChanged("LoadCaseControlModel"); }
        }


        /// <summary>
        /// Rebuilt on every read; each code is on its own line and the text ends with a newline.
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
        /// GetTargetLocationToolTip with an empty string reaches the default case of
        /// GetTargetLocations, so all four locations (AFT, FWD, BOTH, C1) are listed with their
        /// descriptions.
        /// </summary>
        public string TargetLocationToolTip
        {
            get
            {
                return GetTargetLocationToolTip("");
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


        /// <summary>
        /// The equality check keeps a repeated assignment of the same value from raising a change.
        /// </summary>
        public bool IsBusy
        {
            get
            {
                return m_IsBusy;
            }
            set
            {
                if (m_IsBusy == value)
                    return;
                m_IsBusy = value;
                RaisePropertyChanged("IsBusy");
            }
        }

        #endregion Public Properties

        #region Combo Data Sources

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
            set { m_IsMBLKMID = value; }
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
            get { return m_IsBlockLoadingAllowed; }
            set { m_IsBlockLoadingAllowed = value; }
        }

        public DataAttribute<bool> IsHeavyBallastLoading
        {
            get { return m_IsHeavyBallastLoading; }
            set { m_IsHeavyBallastLoading = value; }
        }

        /// <summary>
        /// Read straight from the shared DataModelService.LdcsInputs, not from the
        /// LoadCaseControlModel's own inputs; UpdateBCMassContentMap switches on this value.
        /// </summary>
        public DataAttribute<EnumClassNotation> BCNotation
        {
            get { return DataModelService.LdcsInputs.Notation; }
        }

        /// <summary>
        /// Read from the shared FE data model; BC_ManualOptionChanged and ProcessModelActivated
        /// test it, and OnModelActivated raises a change for it.
        /// </summary>
        public DataAttribute<ModelType> FEModelType
        {
            get { return DataModelService.FEDataModel.ModelType; }
        }

        public ObservableCollection<string> LoadingConditions
        {
            get;
            set;
        }

        /// <summary>
        /// The rebuilt list always starts with the None entry, so after the first build the getter
        /// returns the stored list until UpdateBCMassContentMap runs again.
        /// </summary>
        public List<KeyValuePair<string, string>> BCCargoHoldMassCondtnMap
        {
            get
            {
                if (!m_BCCargoHoldMassCondtnMap.Any())
                    UpdateBCMassContentMap();
                return m_BCCargoHoldMassCondtnMap;
            }
        }

        #endregion Combo Data Sources

        #region Methods

        private void ModelActivated()
        {
        }

        /// <summary>
        /// The enum values are read in ascending order, and GetValue(i) gives the i-th one. Each
        /// new item's SortID is that index, which ComputeAnalysisType later sums and casts back.
        /// </summary>
        private void PopulateAnalysisType()
        {
            var analaysisTypes = Enum.GetValues(typeof(Csrs.Common.CommonEntities.Enumeration.LDCSAnalysisType));

            if (LoadCaseControlModel.TaskItems.Count == 0)
            {
                this.LstAnalysisType.Clear();
                this.LoadCaseControlModel.TaskItems.Clear();
                // The loop starts at 1 and stops before Both, so Strength and Fatigue get a check box
                // (ticking both gives Both); the members after Both are no analysis to tick.
                for (int i = 1; i < (int)Csrs.Common.CommonEntities.Enumeration.LDCSAnalysisType.Both; i++)
                {
                    var objItem = new TaskItem();
                    objItem.Name = analaysisTypes.GetValue(i).ToString();
                    objItem.SortID = i;
                    objItem.FieldChanged += AnalysisType_Changed;
                    this.LstAnalysisType.Add(objItem);
                    this.LoadCaseControlModel.TaskItems.Add(objItem);
                }
            }
            else
            {
                // Both names now refer to the TaskItems collection. Removing the handler before
                // adding it keeps a repeated visit from stacking handlers on items that already
                // carry one.
                LstAnalysisType = LoadCaseControlModel.TaskItems;
                RaisePropertyChanged("LstAnalysisType");
                for (int i = 0; i < LstAnalysisType.Count; i++)
                {
                    this.LoadCaseControlModel.TaskItems[i].FieldChanged -= AnalysisType_Changed;
                    LoadCaseControlModel.TaskItems[i].FieldChanged += AnalysisType_Changed;
                    this.LstAnalysisType[i].FieldChanged -= AnalysisType_Changed;
                    LstAnalysisType[i].FieldChanged += AnalysisType_Changed;
                }
            }

            // Runs in both branches, so the stored analysis type matches the ticked boxes before
            // RefreshIsEnabled reads it.
            ComputeAnalysisType();
        }

        /// <summary>
        /// Fires on any field change of a task item and recomputes the whole sum, not only the
        /// changed item.
        /// </summary>
        private void AnalysisType_Changed(object sender, PropertyChangedEventArgs e)
        {
            ComputeAnalysisType();
        }

        /// <summary>
        /// Adds the SortIDs of the ticked items and casts the total to LDCSAnalysisType. With
        /// nothing ticked the total is 0, and the cast yields the enum value 0.
        /// </summary>
        private void ComputeAnalysisType()
        {
            int iRetValue = 0;
            foreach (TaskItem taskItem in LoadCaseControlModel.TaskItems)
            {
                if (taskItem.IsEnabled)
                    iRetValue += taskItem.SortID;
            }
            LoadCaseControlModel.LdcsInputs.LDCSAnalysisType = (Csrs.Common.CommonEntities.Enumeration.LDCSAnalysisType)iRetValue;
        }

        public void UpdateBCMassContentMap()
        {

            // Any non-zero IsBCConstructed value counts as constructed; only the BC_A list depends
            // on it.
            bool Constructed = (int)LoadCaseControlModel.LoadCaseData.IsBCConstructed != 0 ? true : false;
            // The old list is cleared before a new instance replaces it; the change is raised at
            // the end, so a binding takes the new list.
            m_BCCargoHoldMassCondtnMap.Clear();
            m_BCCargoHoldMassCondtnMap = new List<KeyValuePair<string, string>>();

            List<string> BcStandard = new List<string>() {
                CargoMassHoldDD.MFULL,
                CargoMassHoldDD.MH,
                CargoMassHoldDD.HALF_MH,
                CargoMassHoldDD.MHD,
                CargoMassHoldDD.BC_FORMULA2p,
                CargoMassHoldDD.BC_FORMULA2f,
                CargoMassHoldDD.BC_FORMULA1,
                CargoMassHoldDD.BALLAST
               };
            List<string> BCAll = new List<string>() {
                CargoMassHoldDD.MFULL,
                CargoMassHoldDD.MH,
                CargoMassHoldDD.HALF_MH,
                CargoMassHoldDD.BALLAST};
            List<string> BcNone = new List<string>() {
                CargoMassHoldDD.MFULL,                
                CargoMassHoldDD.HALF_MH,                
                CargoMassHoldDD.BALLAST
               
            }; 

            // When the ship is not constructed, BC_FORMULA1 is removed. For BC_A the map then
            // holds None plus seven options, eight entries in all.
            if (!Constructed)
            {
                BcStandard.Remove(CargoMassHoldDD.BC_FORMULA1);
            }

            // None is always the first entry. A notation other than BC_A, BC_B or BC_C leaves it
            // as the only entry.
            m_BCCargoHoldMassCondtnMap.Add(new KeyValuePair<string, string>(CargoMassHoldDD.None, CargoMassHoldDD.None));
            switch (BCNotation.Value)
            {
                case EnumClassNotation.BC_A:
                    m_BCCargoHoldMassCondtnMap.AddRange(BcStandard.Select(option => new KeyValuePair<string, string>(option, option)));
                    break;
                case EnumClassNotation.BC_B:
                    m_BCCargoHoldMassCondtnMap.AddRange(BCAll.Select(option => new KeyValuePair<string, string>(option, option)));
                    break;
                case EnumClassNotation.BC_C:
                    m_BCCargoHoldMassCondtnMap.AddRange(BcNone.Select(option => new KeyValuePair<string, string>(option, option)));
                    break;
            }
            RaisePropertyChanged("BCCargoHoldMassCondtnMap");
        }

        /// <summary>
        /// Adds the SortIDs of the ticked items in the model's LstBCManualLoadingCondtn. A sum of 2
        /// is mapped to the seagoing member for the FE model type: BCLoadingManual.Seagoing for
        /// most types, Seagoing1HST for BC_2HSTsAlldefined and Seagoing3HSTs for
        /// BC_3HSTsAlldefined. Any other sum is cast directly to BCLoadingManual.
        /// </summary>
        private void BC_ManualOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            var selCount = 0;
            foreach (TaskItem taskItem in LoadCaseControlModel.LstBCManualLoadingCondtn)
            {
                if (taskItem.IsEnabled)
                    selCount += taskItem.SortID;
            }
            if (this.FEModelType.Value != (ModelType)ModelTypeID.BC_2HSTsAlldefined
                && this.FEModelType.Value != (ModelType)ModelTypeID.BC_3HSTsAlldefined)
            {
                if (selCount == 2)
                {
                    LoadCaseControlModel.LoadCaseData.TempBCLoadingManual = BCLoadingManual.Seagoing;
                }
                else
                {
                    LoadCaseControlModel.LoadCaseData.TempBCLoadingManual = (BCLoadingManual)selCount;
                }
            }
            else if (this.FEModelType.Value == (ModelType)ModelTypeID.BC_2HSTsAlldefined)
            {
                if (selCount == 2)
                {
                    LoadCaseControlModel.LoadCaseData.TempBCLoadingManual = (BCLoadingManual)BCLoadingManual1HST.Seagoing1HST;
                }
                else
                {
                    LoadCaseControlModel.LoadCaseData.TempBCLoadingManual = (BCLoadingManual)selCount;
                }
            }
            else if (this.FEModelType.Value == (ModelType)ModelTypeID.BC_3HSTsAlldefined)
            {
                if (selCount == 2)
                {
                    LoadCaseControlModel.LoadCaseData.TempBCLoadingManual = (BCLoadingManual)BCLoadingManual3HSTs.Seagoing3HSTs;
                }
                else
                {
                    LoadCaseControlModel.LoadCaseData.TempBCLoadingManual = (BCLoadingManual)selCount;
                }
            }
        }

        #endregion Methods

        #region Update HS pattern option

        /// <summary>
        /// Cancels the row deletion when every row being deleted is hydrostatic. A selection with
        /// at least one non-hydrostatic row goes ahead. An empty selection is cancelled, because
        /// All is true for no rows.
        /// </summary>
        private void DeleteLoadPatternCmd_CanExecute(object obj)
        {
            CsrsRowDeletingEventArgs e = obj as CsrsRowDeletingEventArgs;
            var args = e.Rows.Cast<LoadPattern>();
            e.Cancel = args.All(x => x.IsHydrostatic);
        }

        #endregion Update HS pattern option

        #region NavigatedFrom Override Method

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // The destruct command is sent only when navigation goes to a view other than
            // BCLoadCaseLocalView.
            if (navigationContext.Uri.ToString() != "BCLoadCaseLocalView")
            {
                StringBuilder sb = new StringBuilder("csrs_lc_control.destruct|");
                m_SocketService.send(sb.ToString());
            }
            if (LoadCaseControlModel.LstLoadCaseData != null && LoadCaseControlModel.LstLoadCaseData.Count > 0)
            {
                // The list is passed by ref through a local, so the callees can replace the local
                // reference. LstLoadCaseData keeps its own reference, although changes made inside
                // the shared list are seen by both.
                List<Csrs.DataModelEntities.Model.LoadCaseData> tempInits = LoadCaseControlModel.LstLoadCaseData;
                // InitUpdate runs before InitUpload on the same list, and both are skipped when
                // there is no load case data.
                UpdatePatterns.InitUpdate(CSRSProcess.Instance.processMaster, ref tempInits);
                UploadPatterns.InitUpload(CSRSProcess.Instance.processMaster, ref tempInits);
            }
            // Called on every navigation away, whether or not load case data existed.
            UpdatePatterns.SetHSUpdate();
        }

        #endregion NavigatedFrom Override Method

        #region NavigatedTo Override Method

        /// <summary>
        /// The order matters. The model is replaced first, so every later step works on the current
        /// one. PopulateAnalysisType sets the analysis type that RefreshIsEnabled then reads.
        /// PopulateLoadCaseOptions clears and refills the combo lists on each visit.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            Title = "Load Case Control";
            IsLoadCaseResourcesInitialized = false;
            LoadCaseControlModel = DataModelService.CurrentLoadCaseControlModel;
            if (LoadCaseControlModel.LstLoadCaseData == null ||
                LoadCaseControlModel.LstLoadCaseData.Count == 0)
            {
                // With no load case data the previous input's analysis type is reset to ANULL.
                LoadCaseControlModel.PrevLdcsInput.AType = AnalysisType.ANULL;
            }

            NotifyWhenAnyPropertyIsModified();

            CSRSProcess.Instance.processMaster.GetALLInputs();
            CSRSProcess.Instance.processMaster.ldcsDataIntegration.GetLoadingCaseInputProps(LoadCaseControlModel);

            PopulateAnalysisType();
            RefreshIsEnabled();
            PopulateLoadCaseOptions();
        }

        /// <summary>
        /// CSRSProcess builds the whole argument string, and it is sent unchanged over the socket
        /// service.
        /// </summary>
        public void ConstructPatranCall()
        {
            string strArgs = CSRSProcess.Instance.ConstructBCPatranCall();
            m_SocketService.send(strArgs);
        }

        #endregion NavigatedTo Override Method

        #region Path

        /// <summary>
        /// Each part is enabled only when the analysis type includes it and the matching pattern
        /// list is not empty. For example, with Both, some hydrostatic patterns and no hydrodynamic
        /// ones, strength is enabled and fatigue is disabled.
        /// </summary>
        private void RefreshIsEnabled()
        {
            bool hasHSPatterns = LoadCaseControlModel.LstHydroStaticPattern.Any();
            bool hasHDPatterns = LoadCaseControlModel.LstHydroDynamicPattern.Any();
            bool isStrength = LoadCaseControlModel.LdcsInputs.LDCSAnalysisType.Equals(LDCSAnalysisType.Strength)
                || LoadCaseControlModel.LdcsInputs.LDCSAnalysisType.Equals(LDCSAnalysisType.Both);
            bool isFatigue = LoadCaseControlModel.LdcsInputs.LDCSAnalysisType.Equals(LDCSAnalysisType.Fatigue)
                || LoadCaseControlModel.LdcsInputs.LDCSAnalysisType.Equals(LDCSAnalysisType.Both);
            IsStrengthEnabled = isStrength & hasHSPatterns;
            IsFatigueEnabled = isFatigue & hasHDPatterns;
        }

        /// <summary>
        /// Only STRENGTH clears the existing patterns and load cases first. Any type other than
        /// STRENGTH or FATIGUE stores an empty string as the default and selected analysis type and
        /// changes no enable flag. The flags are only ever set to true here.
        /// </summary>
        public void GeneratePatterns(AnalysisType aType)
        {
            string analysisTyp = "";
            if (aType == AnalysisType.STRENGTH)
            {
                LoadCaseControlModel.ClearPatterns();
                LoadCaseControlModel.ClearLoadCases();

                analysisTyp = LDCSAnalysisType.Strength.ToString();
            }
            else if (aType == AnalysisType.FATIGUE)
            {
                analysisTyp = LDCSAnalysisType.Fatigue.ToString();
            }

            DefaultAnalysisType = analysisTyp;
            SelectedAnalysisType = analysisTyp;
            if (aType == AnalysisType.STRENGTH)
            {
                IsStrengthEnabled = true;
            }
            else if (aType == AnalysisType.FATIGUE)
            {
                IsFatigueEnabled = true;
            }

            // The mass map is rebuilt, and then a copy of the shared LDCS inputs is broadcast
            // through the MvvmLight default messenger.
            UpdateBCMassContentMap();

            Messenger.Default.Send(DataModelService.LdcsInputs.Copy());
        }

        /// <summary>
        /// Takes the first load case model whose ModelID equals the global FE model's Id. It uses
        /// that model's hydrostatic patterns for "Strength" and its hydrodynamic patterns for any
        /// other string. The result of FEDataModel.UpdateLoadPatterns goes to the current model's
        /// matching user-defined list.
        /// </summary>
        public void GenerateOT_LoadPatterns(string Analysis)
        {
            Csrs.DataModel.Entities.FEDataModel globalModel = DataModelService.FEDataModel.GlobalModel;

            LoadCaseControlModel loadCaseControlModel = DataModelService.LoadCaseControlModel.
                Where(x => x.ModelID == (int)globalModel.Id).FirstOrDefault();

            ObservableCollectionExtention<LoadPattern> tempLstLoadPattern = new ObservableCollectionExtention<LoadPattern>();

            if (Analysis == LDCSAnalysisType.Strength.ToString())
            {
                tempLstLoadPattern = loadCaseControlModel.LstHydroStaticPattern;
            }
            else
            {
                tempLstLoadPattern = loadCaseControlModel.LstHydroDynamicPattern;
            }

            // The current model's hide list is emptied and then replaced by the global model's
            // list reference.
            LoadCaseControlModel.LstHidePattern.Clear();
            LoadCaseControlModel.LstHidePattern = loadCaseControlModel.LstHidePattern;

            ObservableCollectionExtention<LoadPattern> tempGlobalPattern = new ObservableCollectionExtention<LoadPattern>();
            tempGlobalPattern = Csrs.DataModel.Entities.FEDataModel.UpdateLoadPatterns(Analysis, tempLstLoadPattern);

            if (Analysis == LDCSAnalysisType.Strength.ToString())
            {
                LoadCaseControlModel.UserDefinedLstHSPat = tempGlobalPattern;
            }
            else
            {
                LoadCaseControlModel.UserDefinedLstHDPat = tempGlobalPattern;
            }
        }

        /// <summary>
        /// Uses the same global-model lookup as GenerateOT_LoadPatterns, but for load cases.
        /// SelectedLstCase is filtered with the current model's analysis type string, not with the
        /// Analysis argument. Strength takes stage 2 data from the global model and any other value
        /// takes stage 1.
        /// </summary>
        public void GenerateOT_LoadCases(string Analysis)
        {
            Csrs.DataModel.Entities.FEDataModel globalModel = DataModelService.FEDataModel.GlobalModel;
            LoadCaseControlModel loadCaseControlModel = DataModelService.LoadCaseControlModel.
                Where(x => x.ModelID == (int)globalModel.Id).FirstOrDefault();

            ObservableCollectionExtention<LoadCase> tempLstLoadCase = new ObservableCollectionExtention<LoadCase>();

            if (Analysis == LDCSAnalysisType.Strength.ToString())
            {
                tempLstLoadCase = loadCaseControlModel.LstHydrostaticLoadCase;
            }
            else
            {
                tempLstLoadCase = loadCaseControlModel.LstHydroDynamicLoadCase;
            }

            ObservableCollectionExtention<LoadCase> tempGlobalLoadCase = new ObservableCollectionExtention<LoadCase>();
            tempGlobalLoadCase = Csrs.DataModel.Entities.FEDataModel.UpdateLoadCases(Analysis, tempLstLoadCase);

            if (Analysis == LDCSAnalysisType.Strength.ToString())
            {
                LoadCaseControlModel.UserDefinedLstHSCase = tempGlobalLoadCase;
                LoadCaseControlModel.SelectedLstCase = LoadCaseService.FilterLoadCaseData(LoadCaseControlModel.LdcsInputs.LDCSAnalysisType.ToString(),
                    loadCaseControlModel.LstLoadCaseData.Where(x => x.Stage == 2).ToList());
            }
            else
            {
                LoadCaseControlModel.UserDefinedLstHDCase = tempGlobalLoadCase;
                LoadCaseControlModel.SelectedLstCase = LoadCaseService.FilterLoadCaseData(LoadCaseControlModel.LdcsInputs.LDCSAnalysisType.ToString(),
                    loadCaseControlModel.LstLoadCaseData.Where(x => x.Stage == 1).ToList());
            }

            // When the analysis type is Both, this replaces the stage-filtered selection with one
            // drawn from all of the global model's load case data.
            if (LoadCaseControlModel.LdcsInputs.LDCSAnalysisType == LDCSAnalysisType.Both)
            {
                LoadCaseControlModel.SelectedLstCase = LoadCaseService.FilterLoadCaseData(LoadCaseControlModel.LdcsInputs.LDCSAnalysisType.ToString(),
                    loadCaseControlModel.LstLoadCaseData).ToList();
            }
        }

        /// <summary>
        /// Clearing before each refill keeps repeated navigation from duplicating entries. The EDW
        /// list receives 22 options. SWBM adjustment gets A, C and N, while SWSF adjustment gets
        /// only A and N. No change is raised for these lists.
        /// </summary>
        private void PopulateLoadCaseOptions()
        {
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

            LstSWBMADJ.Clear();
            LstSWBMADJ.Add(new KeyValuePair<string, string>("A", "A"));
            LstSWBMADJ.Add(new KeyValuePair<string, string>("C", "C"));
            LstSWBMADJ.Add(new KeyValuePair<string, string>("N", "N"));

            LstSWSFTargetLocation.Clear();
            // An empty string reaches the default case, so the target list holds AFT, FWD, BOTH
            // and C1.
            LstSWSFTargetLocation.AddRange(GetTargetLocations(string.Empty));

            LstSWSFADJ.Clear();
            LstSWSFADJ.Add(new KeyValuePair<string, string>("A", "A"));
            LstSWSFADJ.Add(new KeyValuePair<string, string>("N", "N"));
        }

        /// <summary>
        /// The code is upper-cased first, so "a" behaves like "A", and adjReqd must not be null. A
        /// gives AFT, FWD and BOTH. N gives NA. C gives C1. Any other value, including an empty
        /// one, gives all four of AFT, FWD, BOTH and C1.
        /// </summary>
        public static List<KeyValuePair<string, string>>
            GetTargetLocations(string adjReqd)
        {
            List<KeyValuePair<string, string>> targets = new List<KeyValuePair<string, string>>();
            switch (adjReqd.ToUpper())
            {
                case "A":
                    targets.Add(ConvertToKeyValue("AFT"));
                    targets.Add(ConvertToKeyValue("FWD"));
                    targets.Add(ConvertToKeyValue("BOTH"));
                    break;

                case "N":
                    targets.Add(new KeyValuePair<string, string>("NA", "NA"));
                    break;

                case "C":
                    targets.Add(ConvertToKeyValue("C1"));
                    break;

                default:
                    targets.Add(ConvertToKeyValue("AFT"));
                    targets.Add(ConvertToKeyValue("FWD"));
                    targets.Add(ConvertToKeyValue("BOTH"));
                    targets.Add(ConvertToKeyValue("C1"));
                    break;
            }

            return targets;
        }

        /// <summary>
        /// Builds one tooltip line for each location returned by GetTargetLocations. A location
        /// without a description in BuildToolTipItem is shown by its name alone.
        /// </summary>
        public static string GetTargetLocationToolTip(string adjReqd)
        {
            var targets = GetTargetLocations(adjReqd);
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> location in targets)
            {
                string tooltipItem = BuildToolTipItem(location.Value);
                // AppendLine also ends the last location with a newline.
                sb.AppendLine(tooltipItem);
            }
            return sb.ToString();
        }

        /// <summary>
        /// AFT, FWD, C1 and BOTH have a description; any other key, NA included, is shown without
        /// one. Example output: "AFT - Shear force adjustment at Aft Bulkhead of the mid-hold".
        /// </summary>
        private static string BuildToolTipItem(string key)
        {
            string description;
            // The lookup uses the default case-sensitive comparer, so "aft" gets no description
            // and is shown by itself.
            bool described = new Dictionary<string, string>()
            {
                { "AFT", "Shear force adjustment at Aft Bulkhead of the mid-hold" },
                { "FWD", "Shear force adjustment at Fwd Bulkhead of the mid-hold" },
                { "C1", "Check if adjustment to be done and system determines the target location" },
                { "BOTH", "Shear force adjustment is to be done on Aft and Fwd Bulkheads of the mid hold" }
            }.TryGetValue(key, out description);
            return described ? key + " - " + description : key;
        }

        /// <summary>
        /// Key and value are the same text, so the combo both shows and stores the location name.
        /// </summary>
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

        /// <summary>
        /// PopulateUI runs before ModelId takes the new id, and the FEModelType change makes
        /// bindings read the shared model type again.
        /// </summary>
        public override void OnModelActivated(int modelID)
        {
            PopulateUI();
            RaisePropertyChanged("FEModelType");
            ModelId = modelID;
        }

        /// <summary>
        /// Acts only for an Ocean ship type whose FE model type is BC_GlobalCargoHold. It reloads
        /// the current model, rehooks change notification and rebuilds the analysis-type items,
        /// like the first steps of OnNavigatedTo.
        /// </summary>
        private void ProcessModelActivated()
        {

            if (DataModelService.FEDataModel.ShipType == Csrs.Common.CommonEntities.Enumeration.ShipType.Ocean &&
              FEModelType.Value == ModelType.BC_GlobalCargoHold)
            {
                var processPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                // Assigning null and then the current model raises two property changes in a row.
                LoadCaseControlModel = null;
                LoadCaseControlModel = DataModelService.CurrentLoadCaseControlModel;

                NotifyWhenAnyPropertyIsModified();

                PopulateAnalysisType();
            }
        }

        /// <summary>
        /// Receives every OnSave event from the constructor's subscription and does nothing with
        /// it.
        /// </summary>
        private void OnSaveHandler(SaveEventArgs args)
        {
        }



        #endregion Path
    }
}
