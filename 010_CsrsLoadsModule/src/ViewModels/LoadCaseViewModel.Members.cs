using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Linq;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelEntities.Model;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Members of the load case control view model that its pieces call, written from those
    /// callers.
    /// </summary>
    public partial class LoadCaseViewModel : ILoadViewModel
    {
        private List<LoadPattern> m_savedLoadPatterns = new List<LoadPattern>();

        /// <summary>Shown in the workspace.</summary>
        public bool IsVisible { get; set; }

        /// <summary>The errors and warnings of the last validation (null when there are none).</summary>
        public IList<string> ValidityErrors { get; set; }
        public IList<string> ValidityWarnings { get; set; }

        /// <summary>The load case control the screen edits, whose LDCS data the engine reads and writes.</summary>
        public LoadCaseControlModel LdcsHelper
        {
            get { return LoadCaseControlModel; }
            set { LoadCaseControlModel = value; }
        }

        /// <summary>The patterns handed to the engine by the saves.</summary>
        public List<LoadPattern> SavedLoadPatterns
        {
            get { return m_savedLoadPatterns; }
        }

        /// <summary>The analysis type check boxes.</summary>
        public ObservableCollectionExtention<TaskItem> TargetTaskCollection
        {
            get { return lstAnalysisType; }
        }

        /// <summary>The option lists of the load case grid.</summary>
        public List<KeyValuePair<string, string>> EDWOptions
        {
            get { return LstStrengthEDWS; }
        }

        public List<KeyValuePair<string, string>> SWBMOptions
        {
            get { return LstSWBMSign; }
        }

        public List<KeyValuePair<string, string>> ShearForceAdjustmentFinalOptions
        {
            get { return LstSWBMADJ; }
        }

        public List<KeyValuePair<string, string>> SWBMLoadCaseOptions
        {
            get { return LstSWSFTargetLocation; }
        }

        public List<KeyValuePair<string, string>> SWSFLoadCaseOptions
        {
            get { return LstSWSFADJ; }
        }

        /// <summary>The load case control whose load cases and tanks the screen lists.</summary>
        LoadCaseControlModel ILoadViewModel.TankLevelViewModel
        {
            get { return LoadCaseControlModel; }
        }

        /// <summary>The engine part of the screen's load case control.</summary>
        private LoadCaseControlModule _currentModule
        {
            get { return new LoadCaseControlModule(LoadCaseControlModel); }
        }

        /// <summary>The strength load cases.</summary>
        public ObservableCollectionExtention<LoadCase> LoadCases
        {
            get { return LoadCaseControlModel.LoadCases; }
        }

        /// <summary>
        /// Recalculates the pattern's kr (longitudinal) or GM after its value entered by hand was
        /// reset: the same recalculation as for both.
        /// </summary>
        public void UpdateDraughtNoRule(LoadPattern lp, bool isLongitudinal)
        {
            UpdateDraughtNoRule(lp);
        }

        /// <summary>The shared access point to the process master data.</summary>
        private static DACWrapperInstance Instance()
        {
            return DACWrapperInstance.Instance;
        }

        /// <summary>Saves the patterns and load cases changed and clears the validity messages.</summary>
        private void OnSave()
        {
            SaveLoadPatterns();
            SaveLoadCases();
            SaveData();
        }

        // The OT manual loading options under the names the ManualLoadingOptions and ManualOptionChange pieces use.
        internal LoadCaseControlModel LoadCase
        {
            get { return LoadCaseControlModel; }
        }

        private LoadCaseControlModel ProcessParameter
        {
            get { return LoadCaseControlModel; }
        }

        public ObservableCollectionExtention<TaskItem> OtLoadingManualOptions
        {
            get { return lstOTManualLoadingCondtn; }
        }

        public ObservableCollectionExtention<TaskItem> TaskItemsCollectionViewSource
        {
            get { return lstOTManualLoadingCondtn; }
            set { lstOTManualLoadingCondtn = value; }
        }

        /// <summary>The option of ballast water in cargo tanks is enabled for an OT 'A' project.</summary>
        public bool OTVisible
        {
            get { return IsOilTankerA; }
        }

        private bool m_IsOTManualLoading;

        /// <summary>Set for a double hull oil tanker, whose loading manual options are listed.</summary>
        public bool IsOTManualLoading
        {
            get { return m_IsOTManualLoading; }
            set
            {
                m_IsOTManualLoading = value;
                RaisePropertyChanged("IsOTManualLoading");
            }
        }

        /// <summary>The 2020 (July 2020 rules) manual selection panel, or the earlier one.</summary>
        public Visibility IsVisibleOTManualSelection
        {
            get { return IsRuleYearVer2020; }
            set { IsRuleYearVer2020 = value; }
        }

        public Visibility IsVisibleDefaultManualSelection
        {
            get { return IsRuleYearVerNon2020; }
            set { IsRuleYearVerNon2020 = value; }
        }

        /// <summary>The id of the model whose load case control the screen shows.</summary>
        public int ModelID
        {
            get { return LoadCaseControlModel.ModelID; }
        }

        /// <summary>The analysis the patterns are taken for after a reset.</summary>
        private ModelEnum.AnalysisType selectedAnalysisType;

        // The screen's own copies of the lists that the reset empties; this screen binds the load
        // case control's lists, so nothing fills these and the reset finds them null.
        public ObservableCollection<Csrs.DataModel.Entities.FEDataModel> FE_Models { get; set; }
        public ObservableCollection<LoadPattern> LoadPatternForStrength { get; set; }
        public ObservableCollection<LoadPattern> LoadPatternForFatigue { get; set; }
        public ObservableCollection<string> ImageList { get; set; }
        public ObservableCollection<LoadCase> ArrLoadCase { get; set; }

        /// <summary>Shows the lists of the activated model's load case control.</summary>
        private void ShowGUIList(int modelID)
        {
            LoadCaseControlModel = Csrs.DataModel.DataModelService.CurrentLoadCaseControlModel;
            PopulateAnalysisType();
            PopulateLoadCaseOptions();
            PopulateOTManualLoadingOptions();
            RefreshIsEnabled();
        }

        /// <summary>The strength patterns and load cases as the OT view's grids name them.</summary>
        public ObservableCollectionExtention<LoadPattern> LstLoadPattern
        {
            get { return LoadCaseControlModel.LoadPatterns; }
        }

        public ObservableCollectionExtention<LoadCase> LstLoadCases
        {
            get { return LoadCases; }
        }

        // The lists and values of the load case control under the names the OT view reads.
        public ObservableCollectionExtention<TaskItem> DrySegLoads
        {
            get { return lstAnalysisType; }
        }

        public ObservableCollectionExtention<TaskItem> OTManualLoadingOptions
        {
            get { return lstOTManualLoadingCondtn; }
        }

        public ObservableCollectionExtention<LoadPattern> LoadPatterns
        {
            get { return LoadCaseControlModel.LoadPatterns; }
        }

        /// <summary>The analysis check boxes' state under the names the OT view's analysis handler uses.</summary>
        public bool IsStrength
        {
            get { return IsStrengthEnabled; }
            set { IsStrengthEnabled = value; }
        }

        public bool IsFatigue
        {
            get { return IsFatigueEnabled; }
            set { IsFatigueEnabled = value; }
        }

        /// <summary>The analysis type follows the ticks again once a box changed (the argument names the other box, whose tick is read with it).</summary>
        public void UpdateAnalysisType(LDCSAnalysisType otherAnalysis)
        {
            ComputeAnalysisType();
        }

        /// <summary>The process master's holder, the tank input type and the case copy under the names the OT pattern generation (the OTGeneration piece) uses.</summary>
        private DACWrapperInstance AppProcessModel
        {
            get { return DACWrapperInstance.Instance; }
        }

        public EnumInputType GetLMESFForTanks(LoadPattern loadPattern, string tankName)
        {
            return GetTankUserInputType(loadPattern, tankName);
        }

        public LoadCase getOTLoadCases(GUILoadCase dacLoadCase)
        {
            return CopyDacLoadCase(dacLoadCase);
        }

        /// <summary>The patterns and cases the engine computed (the screen's strength ones) and those of an extended analysis.</summary>
        private LoadsModelSets LoadsModel
        {
            get { return new LoadsModelSets(LoadCaseControlModel); }
        }

        /// <summary>
        /// Once the computed patterns stand on the screen, LDCS runs again over them (as the BC
        /// screen does after its strength patterns are generated).
        /// </summary>
        private void ExecuteMIDCommand()
        {
            SaveLDCS();
        }

        private sealed class LoadsModelSets
        {
            private readonly LoadCaseControlModel m_model;

            public LoadsModelSets(LoadCaseControlModel model)
            {
                m_model = model;
            }

            public ObservableCollectionExtention<LoadPattern> ComputedLoadPatterns
            {
                get { return m_model.LoadPatterns; }
                set { m_model.LoadPatterns = value; }
            }

            public ObservableCollectionExtention<LoadCase> ComputedLoadCases
            {
                get { return m_model.LoadCases; }
                set { m_model.LoadCases = value; }
            }

            public ObservableCollectionExtention<LoadPattern> LDCSAdditionalLoadPatterns
            {
                get { return m_model.AdditionalLoadPatterns; }
                set { m_model.AdditionalLoadPatterns = value; }
            }

            public ObservableCollectionExtention<LoadCase> LDCSAdditionalLoadCases
            {
                get { return m_model.AdditionalLoadCases; }
                set { m_model.AdditionalLoadCases = value; }
            }
        }

        /// <summary>The load case control model as the OT view's handlers name it.</summary>
        public new LoadCaseControlModel Model
        {
            get { return LoadCaseControlModel; }
        }

        /// <summary>The pattern the grids select.</summary>
        public void UpdateSelectedLoadPatternAndLastSavedLoadCase(LoadPattern loadPattern)
        {
            SelectedLoadPattern = loadPattern;
        }

        /// <summary>An edited draught of the pattern goes to the engine: with the rule, or without it for a pattern of no rule (the engine gives kr and GM back).</summary>
        public void KappaRModification(LoadPattern loadPattern)
        {
            if (loadPattern.IsRuleDefined.Value)
                UpdateDraughtRule(loadPattern);
            else
                UpdateDraughtNoRule(loadPattern);
        }

        /// <summary>The pattern's draught is one (IsSingleDraught): its aft draught is the draught.</summary>
        public void AftDraughtValueModification(LoadPattern loadPattern)
        {
            KappaRModification(loadPattern);
        }

        /// <summary>An edited kr or GM goes to the engine (UpdateKrGm).</summary>
        public void RunningAftDraughtCalculation(LoadPattern loadPattern, bool isKr)
        {
            UpdateKrGm(loadPattern, isKr);
        }

        /// <summary>A ballast pattern takes a cargo tank filled only while one of its cargo tanks carries ballast (a deep ballast tank).</summary>
        public bool CaluculateDeepBallastTankPresent(LoadPattern loadPattern)
        {
            return loadPattern.LstCargoTanks != null && loadPattern.LstCargoTanks.Any(t => t.LoadStatus == ModelEnum.LOADSTATUS.CARGOBALLAST);
        }

        /// <summary>Once the engine recalculated the pattern's tanks, its load cases are taken from the engine again.</summary>
        public void createLoadPattnernJac(LoadPattern loadPattern)
        {
            GenerateOT_ExtraLoadCases(loadPattern);
        }

        /// <summary>The user's patterns and cases kept aside while the rule ones are reset.</summary>
        public List<LoadPattern> UserLoadPatterns { get; set; }

        public List<LoadCase> UserLoadCases { get; set; }

        /// <summary>The checks' messages of the strength patterns or cases, raised again.</summary>
        public void ReloadLoadPatternMessages(string analysis)
        {
            LoadCaseControlModel.ValidateLoadPatterns(false);
        }

        public void ReloadLoadCaseMessages(string analysis)
        {
            LoadCaseControlModel.ValidateLoadCases(false);
        }

        /// <summary>The strength pattern grid shows the pattern (its selection).</summary>
        public void RefreshLoadPatternStrengthGrid(LoadPattern loadPattern)
        {
            SelectedLoadPattern = loadPattern;
        }

        /// <summary>The case grid's option lists under the OT view's names.</summary>
        public List<KeyValuePair<string, string>> EDWSCalculation
        {
            get { return LstStrengthEDWS; }
        }

        public List<KeyValuePair<string, string>> SWBMSignOptions
        {
            get { return LstSWBMSign; }
        }

        public List<KeyValuePair<string, string>> SWSFADJCalculation
        {
            get { return LstSWSFADJ; }
        }

        public List<KeyValuePair<string, string>> SWBMADJCalculation
        {
            get { return LstSWBMADJ; }
        }

        public ObservableCollection<LoadPattern> UserDefinedLoadPatterns
        {
            get { return LstUserDefinedLoadPatterns; }
        }

        /// <summary>The load case parameters changed: the control model is to be saved.</summary>
        public void SetIsLoadCaseParametersChangedFlag()
        {
            LoadCaseControlModel.IsDirty = true;
        }

        /// <summary>The validity errors shown (cleared before a save).</summary>
        public IList<string> ErrorModel
        {
            get { return ValidityErrors; }
            set { ValidityErrors = value; }
        }

        /// <summary>The project's rule results, stale once the analyses change.</summary>
        public LoadCaseViewModel MarineProjectViewModel
        {
            get { return this; }
        }

        public bool IsRulePerformed { get; set; }

        /// <summary>The patterns a strength load case may take (the OT case grid's pattern column).</summary>
        public ObservableCollectionExtention<LoadPattern> LstAvailableLoadPatterns
        {
            get { return LoadPatterns; }
        }

        public ObservableCollectionExtention<LoadPattern> FatigueLoadPatterns
        {
            get { return LoadCaseControlModel.FatigueLoadPatterns; }
        }

        public ObservableCollectionExtention<LoadCase> FatigueLoadCases
        {
            get { return LoadCaseControlModel.FatigueLoadCases; }
        }

        public LoadPattern SelectedLoadPattern
        {
            get { return SelLoadPattern; }
            set { SelLoadPattern = value; }
        }

        public OTLoadingManual SelectedOTLoadingManual
        {
            get { return LoadCaseControlModel.OTManualLoading.Value; }
            set { LoadCaseControlModel.OTManualLoading.Value = value; }
        }

        /// <summary>The load case control's engine helper (cleared by the view when the patterns are left unchanged).</summary>
        public LDCSHelper LDCSHelper
        {
            get { return LoadCaseControlModel.LdcsHelper; }
            set { LoadCaseControlModel.LdcsHelper = value; }
        }

        /// <summary>False once the view found no strength (IsValid) or fatigue (IsFatigueValid) patterns and load cases to show.</summary>
        public bool IsValid { get; set; } = true;

        public bool IsFatigueValid { get; set; } = true;

        /// <summary>The load case screen last chosen; cleared when the strength load cases are left invalid.</summary>
        public LoadCaseViewModel SelectLoadCaseView { get; set; }

        /// <summary>
        /// Set while the load case control maps the fatigue loads alone (fatigue is its only
        /// analysis): the OT loading manual options then stay free to change once patterns exist.
        /// </summary>
        public bool IsIMCFatigueMap
        {
            get { return LoadCaseControlModel.AnalysisType.Value == LDCSAnalysisType.Fatigue; }
        }

        /// <summary>
        /// Makes the given analysis the one task ticked among the analysis types the screen lists
        /// (the load case control's analysis type follows the ticks).
        /// </summary>
        public void CmdSetAvailableTasks(ModelEnum.AnalysisType analysisType)
        {
            foreach (TaskItem task in LdcsHelper.TaskItems)
                task.IsSet = string.Equals(task.Name, analysisType.ToString(), System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The load case control's patterns, OT loading manual options and ship, as the loading manual check box reads them.</summary>
        public LoadingManualMap NearestMap
        {
            get { return new LoadingManualMap(this); }
        }

        public sealed class LoadingManualMap
        {
            private readonly LoadCaseViewModel m_vm;

            public LoadingManualMap(LoadCaseViewModel vm)
            {
                m_vm = vm;
            }

            public ObservableCollectionExtention<LoadPattern> LoadPatterns
            {
                get { return m_vm.LoadPatterns; }
            }

            public ObservableCollectionExtention<TaskItem> TaskItems
            {
                get { return m_vm.OtLoadingManualOptions; }
            }

            public ShipParticulars Ship
            {
                get { return new ShipParticulars(m_vm.LoadPatterns); }
            }
        }

        /// <summary>The project's ship type and hull type, and the number of cargo tanks of its strength patterns (those of the first).</summary>
        public sealed class ShipParticulars
        {
            public ShipParticulars(ObservableCollectionExtention<LoadPattern> patterns)
            {
                var processMaster = DACWrapperInstance.Instance.processMaster;
                VesselType = ApplicationUtilities.SelectedShipType(processMaster);
                HullType = ApplicationUtilities.SelectedHullType(processMaster);
                STRNumberOfTanks = patterns.Count == 0 || patterns[0].LstCargoTanks == null ? 0 : patterns[0].LstCargoTanks.Count;
            }

            public ShipType VesselType { get; private set; }

            public HullType HullType { get; private set; }

            public int STRNumberOfTanks { get; private set; }
        }
    }
}
