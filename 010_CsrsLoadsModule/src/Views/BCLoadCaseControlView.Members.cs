using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation.Peers;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel;
using Csrs.DataModelEntities.Model;
using Csrs.LDCSDataAccessWrapper;
using Csrs.LoadsModule.ViewModels;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using ModelEnum = Csrs.DataModelEntities.Model.ModelEnum;

namespace Csrs.LoadsModule.Views
{
    /// <summary>What the BC load case control view's pieces read and no piece defines.</summary>
    public partial class BCLoadCaseControlView
    {
        /// <summary>The process master of the loads screens (DACWrapperInstance holds it).</summary>
        private DACProcessMasterData _processMaster => DACWrapperInstance.Instance.processMaster;

        /// <summary>Entering a pattern tab: the add-case button is enabled (Y/N) while a pattern is not deleted.</summary>
        private void UpdateHighlightCellsAndEnableYN()
        {
            btn_AddLoadCase.IsEnabled = viewModel.LoadCaseControlModel.LoadPatterns.Any(p => !p.Deleted);
        }

        /// <summary>The comments panel starts empty.</summary>
        private void InitializeCommentsPanel()
        {
            txtComments.Text = string.Empty;
        }

        /// <summary>The comments panel shows the pattern's description.</summary>
        private void PopulateCommentTextByLoadPattern(BCLoadCaseViewModel vm, LoadPattern loadPattern)
        {
            txtComments.Text = loadPattern.Description.Value;
        }

        /// <summary>The block loading tab may be left when its values are valid.</summary>
        private bool InitializeTabControls()
        {
            return IsBlockLoadingValuesValid();
        }

        /// <summary>The strength case selection (the GridSelection piece's handler).</summary>
        private void LoadCase_SelectedItemChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            xdg_BulkCStrengthLoadCase_SelectedItemsChanged(sender, e);
        }

        /// <summary>Patran shows the pattern's load points (the show2 message of its holds).</summary>
        private void HighlightLoadPointInPatran(LoadPattern loadPattern)
        {
            if (m_SocketService != null)
                CreatePatronInterface(loadPattern);
        }

        /// <summary>A new user case for the pattern (the LoadCasesAndFatigue piece).</summary>
        internal void AddLoadCaseForPattern(string loadPatternID)
        {
            AddLoadCase(loadPatternID);
        }

        /// <summary>The strength pattern grid's hold and tank columns (the StrengthFields piece).</summary>
        internal void InitializeLoadPatternFields()
        {
            if (viewModel != null && viewModel.LoadCaseControlModel.LoadPatterns.Any())
                InitializeField();
        }

        /// <summary>The fatigue pattern grid's hold and tank columns (the LoadCasesAndFatigue piece).</summary>
        internal void InitializeFatigueFields()
        {
            InitializeFatigueField();
        }
    }

    /// <summary>The view's UI automation peer (its class name is the view's).</summary>
    public class BCLoadCaseControlViewAutomationPeer : FrameworkElementAutomationPeer
    {
        public BCLoadCaseControlViewAutomationPeer(BCLoadCaseControlView owner)
            : base(owner)
        {
        }

        protected override string GetClassNameCore()
        {
            return "BCLoadCaseControlView";
        }
    }

    /// <summary>The validation results of the screen's block loading values, keyed by value name and load case index.</summary>
    public static class AggregateValidationModel
    {
        public static Dictionary<string, string> ValidatedResults { get; } = new Dictionary<string, string>();
    }

    /// <summary>The block loading values of a bulk carrier load case (lightship, deadweight, shear force, bending moment).</summary>
    public sealed class CargoHoldsLoad
    {
        public static readonly CargoHoldsLoad LSW = new CargoHoldsLoad("LSW");
        public static readonly CargoHoldsLoad DWT = new CargoHoldsLoad("DWT");
        public static readonly CargoHoldsLoad SF = new CargoHoldsLoad("SF");
        public static readonly CargoHoldsLoad BM = new CargoHoldsLoad("BM");

        private readonly string name;

        private CargoHoldsLoad(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>The value's key for one load case.</summary>
        public string ToString(int loadCaseIndex)
        {
            return name + loadCaseIndex;
        }
    }

    /// <summary>Steps the screen's buttons share.</summary>
    public static class CommonUtil
    {
        /// <summary>Adds a user load case of the pattern to the strength case grid.</summary>
        public static void AddProLoadCase(BCLoadCaseControlView view, string loadPatternID)
        {
            view.AddLoadCaseForPattern(loadPatternID);
        }
    }

    /// <summary>The grids' column set-up.</summary>
    public static class GridHelper
    {
        public static void AddFieldToGrid(BCLoadCaseControlView view)
        {
            view.InitializeFatigueFields();
        }

        public static void InitializeLoadPatternGrid(BCLoadCaseControlView view)
        {
            view.InitializeLoadPatternFields();
        }
    }

    /// <summary>The holder of the loads' process master under the names the view calls it by.</summary>
    public static class LDCSDataAccessWrapper
    {
        public static DACWrapperInstance GetInstance()
        {
            return DACWrapperInstance.Instance;
        }
    }

    /// <summary>The tanks the view names.</summary>
    public enum TankName
    {
        /// <summary>The No. 1 starboard tank.</summary>
        NO1_S
    }

    /// <summary>Matches the hold of an edited cargo hold cell (the cell's column is the hold's).</summary>
    public class CargoHoldCellMatcher
    {
        public CellValuePresenter cvp;

        public bool MatchesCargoHoldCell(LDCSCargoHolds hold)
        {
            return cvp.Field != null && hold.HoldName.Value == cvp.Field.Name;
        }
    }

    /// <summary>Matches the pattern chosen in a case's pattern combo.</summary>
    public class LoadPatternSelectionState
    {
        public string selectedLP;

        public bool MatchesSelectedPattern(LoadPattern loadPattern)
        {
            return loadPattern.LoadPatternID.Value == selectedLP;
        }
    }

    /// <summary>Matches the fatigue grid's column of the first hold.</summary>
    public class FatigueGridState
    {
        public string holdName;

        public bool MatchesHoldFieldName(Field field)
        {
            return field.Name == holdName;
        }
    }

    /// <summary>The screen's strength / fatigue patterns and strength cases under the names of the GridSelection piece.</summary>
    public sealed class BCLoadCaseLists
    {
        private readonly LoadCaseControlModel model;

        public BCLoadCaseLists(LoadCaseControlModel model)
        {
            this.model = model;
        }

        public ObservableCollectionExtention<LoadPattern> LoadPatternList => model.LoadPatterns;
        public ObservableCollectionExtention<LoadPattern> FatigueLoadPatternList => model.FatigueLoadPatterns;
        public ObservableCollectionExtention<LoadCase> LoadCaseList => model.LoadCases;
    }

    /// <summary>The bulk carrier's general particulars: its class notation is the LDCS input's.</summary>
    public sealed class BulkCarrierViewModel
    {
        public static BulkCarrierViewModel Instance { get; } = new BulkCarrierViewModel();

        public BulkCarrierViewModel GeneralParticulars => this;

        public EnumClassNotation ClassNotationEnum => DataModelService.CurrentLoadCaseControlModel.LdcsInputs.Notation.Value;
    }

    /// <summary>The names under which the BC control view reads its view model, model, entities and engine.</summary>
    public static class BCLoadCaseControlForms
    {
        extension(BCLoadCaseViewModel vm)
        {
            /// <summary>The screen's load case control model under the names of the view's pieces.</summary>
            public LoadCaseControlModel LoadCaseControl => vm.LoadCaseControlModel;
            public LoadCaseControlModel LoadCase => vm.LoadCaseControlModel;
            public LoadCaseControlModel BCLoadCases => vm.LoadCaseControlModel;
            public LoadCaseControlModel StrengthLoadCaseModule => vm.LoadCaseControlModel;
            public LoadCaseControlModel FatigueLoadCaseModule => vm.LoadCaseControlModel;
            public LoadCaseControlModel SetOfUnits => vm.LoadCaseControlModel;
            public LoadCaseControlModel ValidationControl => vm.LoadCaseControlModel;
            public ObservableCollectionExtention<LoadPattern> LoadPatterns => vm.LoadCaseControlModel.LoadPatterns;
            public int LoadCaseIndex => vm.LoadCaseControlModel.SelectedLoadCase;
            public LoadPattern SelectedLP { get { return vm.SelLoadPattern; } set { vm.SelLoadPattern = value; } }
            public LoadCase SelectedLC { get { return vm.SelLoadCase; } set { vm.SelLoadCase = value; } }
            public LoadPattern SelectedLoadPatternForBC { get { return vm.SelLoadPattern; } set { vm.SelLoadPattern = value; } }
            public LoadCase SelectedLoadcaseForBC { get { return vm.SelLoadCase; } set { vm.SelLoadCase = value; } }
            public BCLoadingManual LoadingOptionDetails { get { return vm.LoadCaseControlModel.BCManualLoading.Value; } set { vm.LoadCaseControlModel.BCManualLoading.Value = value; } }

            /// <summary>Saves the strength patterns.</summary>
            public void StrengthSave(object parameter) => vm.SaveLoadPatterns();

            /// <summary>Saves the load cases.</summary>
            public void LoadCaseAppend() => vm.SaveLoadCases();

            /// <summary>Patterns and cases of the analysis are generated again.</summary>
            public void AddBlockLoadingLoadCases(ModelEnum.AnalysisType analysisType) => vm.GeneratePatterns(analysisType);
        }

        extension(BCLoadCaseViewModel)
        {
            /// <summary>The pattern's number (its ID).</summary>
            public static int GetLoadPatternNumber(LoadPattern loadPattern) => loadPattern.ID.Value;
        }

        extension(IViewModel viewModel)
        {
            /// <summary>The BC screen's model and its drop-down lists under the names the grids' providers read.</summary>
            public LoadCaseControlModel LoadCaseControlModel => ((BCLoadCaseViewModel)viewModel).LoadCaseControlModel;
            public List<KeyValuePair<string, string>> DropDownValues => ((BCLoadCaseViewModel)viewModel).LstStrengthEDWS;
            public List<KeyValuePair<string, string>> nsSWBmAdj => ((BCLoadCaseViewModel)viewModel).LstSWBMADJ;
            public List<KeyValuePair<string, string>> nsNetSign => ((BCLoadCaseViewModel)viewModel).LstSWBMSign;
            public List<KeyValuePair<string, string>> nsSWSfAdj => ((BCLoadCaseViewModel)viewModel).LstSWSFADJ;
            public void AddFilterSetting(bool isStrength) => ((BCLoadCaseViewModel)viewModel).AddFilterSetting(isStrength);
        }

        extension(LoadCaseControlModel model)
        {
            public ObservableCollectionExtention<LoadPattern> LstStrLoadingPattern => model.LoadPatterns;
            public ObservableCollectionExtention<LoadCase> LstStrLoadCase => model.LoadCases;
            public ObservableCollectionExtention<LoadPattern> LstFatLoadingPattern => model.FatigueLoadPatterns;
            public ObservableCollectionExtention<LoadCase> LstFatLoadCase => model.FatigueLoadCases;
            public ObservableCollectionExtention<LoadPattern> LoadPatternList => model.LoadPatterns;
            public ObservableCollectionExtention<LoadPattern> FatigueLoadPatternList => model.FatigueLoadPatterns;
            public ObservableCollectionExtention<LoadPattern> LstLoadPatterns => model.LoadPatterns;
            public ObservableCollectionExtention<LoadCase> FatigueLoadCase => model.FatigueLoadCases;
            public ObservableCollectionExtention<LoadCase> LstBtstackLoadingPatterns => model.FatigueLoadCases;
            /// <summary>The bulk carrier's manual loading options ([1] = block loading).</summary>
            public ObservableCollectionExtention<TaskItem> AllTasks => model.LstBCManualLoadingCondtn;
            public LoadCaseControlModel TaskList => model;
            public ObservableCollectionExtention<TaskItem> BulkCarrierLoadCaseTasks => model.LstBCManualLoadingCondtn;
            public int LoadCaseNumbers { get { return model.NextLoadCaseID; } set { model.NextLoadCaseID = value; } }
            public List<LoadCaseData> LoadCaseDataList { get { return model.LstLoadCaseData; } set { model.LstLoadCaseData = value; } }

            /// <summary>True when a pattern holds an error (ValidateLoadPatterns).</summary>
            public bool HasValidationErrors(bool allowNavigate) => model.ValidateLoadPatterns(allowNavigate);

            /// <summary>True when a case holds an error (ValidateLoadCases).</summary>
            public bool IsStrengthLoadCaseInvalid(bool allowNavigate) => model.ValidateLoadCases(allowNavigate);

            /// <summary>Patterns and cases are checked again.</summary>
            public void RefreshValidation()
            {
                model.ValidateLoadPatterns(false);
                model.ValidateLoadCases(false);
            }

            /// <summary>
            /// The block loading values become editable: each named value of the selected case is
            /// reported until the block loading masses are all given.
            /// </summary>
            public void AttributesHyperlinkEidtable(string[] names)
            {
                bool given = new[] { model.MblkA_AFT, model.MblkA_MID, model.MblkF_FWD, model.MblkF_MID }.All(m => m.HasValue);
                foreach (string name in names)
                {
                    if (given)
                        AggregateValidationModel.ValidatedResults.Remove(name + model.SelectedLoadCase);
                    else
                        AggregateValidationModel.ValidatedResults[name + model.SelectedLoadCase] = "Enter the block loading value.";
                }
            }
        }

        extension(BCLoadCaseViewModel vm)
        {
            /// <summary>The screen's pattern and case lists (the model's LoadCaseList is its load case data).</summary>
            public BCLoadCaseLists BCLoadCase => new BCLoadCaseLists(vm.LoadCaseControlModel);
        }

        extension(LoadPattern pattern)
        {
            public DataAttribute<string> LoadPatternName => pattern.LoadPatternID;
            public DataAttribute<string> PatternName => pattern.LoadPatternID;
            public DataAttribute<int> OriginalLoadPatternName => pattern.ID;
            public DataAttribute<int> No => pattern.ID;
            public DataAttribute<string> STLoadingCondtn => pattern.SelLoadCondition;
            public DataAttribute<string> PrimMembersStress => pattern.SelLoadCondition;
            public ObservableCollectionExtention<LDCSCargoHolds> STCargoHolds => pattern.LstCargoHolds;
            public ObservableCollectionExtention<LDCSCargoHolds> LDCSCargoHolds => pattern.LstCargoHolds;
            public ObservableCollectionExtention<LDCSBallastTanks> STBallastTanks => pattern.LstBallastTanks;
            public ObservableCollectionExtention<LDCSBallastTanks> ldcsBallastTanksList => pattern.LstBallastTanks;
            public LDCSDraught DraughtCondition => pattern.Draught;
            public LDCSDraught Draught_LM => pattern.Draught;
            public LoadPattern TrimCondition => pattern;
            public LoadPattern StabilityCondition => pattern;
            public LoadPattern LDCSIntegratedJobCase => pattern;
            public GmLoadModel Gm_LM => pattern.GM;
            public LoadControlKr Kr_LM => pattern.Kr;
            public string LpId => pattern.LoadPatternID.Value;
            public bool LpSystemDefine => pattern.IsSysDefinedPattern.Value;
            public bool IsDelete => pattern.Deleted;
            /// <summary>A strength pattern is one the activated model's strength patterns hold.</summary>
            public DataAttribute<bool> IsStrength => new DataAttribute<bool>(DataModelService.CurrentLoadCaseControlModel.LoadPatterns.Contains(pattern));

            /// <summary>A pattern is LDCS integrated when it came from the LDCS (DAC) data.</summary>
            public bool CheckLDCSIntegrated() => pattern.IsDac();
        }

        extension(LoadCase loadCase)
        {
            public DataAttribute<int> No => loadCase.LoadCaseID;
            public DataAttribute<bool> IsActive => loadCase.Activated;
            public DataAttribute<int> LoadPatternNo => loadCase.LPID;
            public DataAttribute<string> Name => loadCase.LoadCaseName;
            public DataAttribute<float> Dlt => loadCase.Draught;
            public DataAttribute<float> Draught_LM => loadCase.Draught;
            public DataAttribute<string> LoadingCondition => loadCase.LoadCondition;
            public DataAttribute<string> PrimStressLoad => loadCase.LoadCondition;
            public DataAttribute<string> RefLoadPattern => loadCase.LoadPatternID;
            public DataAttribute<string> StrengthSnBucklStrLoad => loadCase.EDW;
            public bool LcSystemDefine => loadCase.IsSysDefinedPattern.Value;
            public int LcId => loadCase.LoadCaseID.Value;
            public bool NfPrototype => loadCase.IsDefinedPattern.Value;
            public bool NfActive => loadCase.Activated.Value;
            public bool IsStrength => loadCase.AnalysisType.Value == LDCSAnalysisType.Strength || loadCase.AnalysisType.Value == LDCSAnalysisType.Both;
        }

        extension(LDCSCargoHolds hold)
        {
            public DataAttribute<string> HoldIdentifier => hold.Name;
            public DataAttribute<string> CargoHoldName => hold.HoldName;
            public DataAttribute<string> NameNo => hold.HoldName;
            public DataAttribute<string> CargoHoldType => hold.HoldName;
            public DataAttribute<string> CargoMassHoldsDD => hold.MassContent;
            public DataAttribute<string> HoldMassCondition => hold.MassContent;
            public string TankDensity => hold.MassContent.Value;
            public int TankID => hold.TankId;
            public string TankName => hold.HoldName.Value;
            /// <summary>The hold's load status (1 empty, 2 full, 3 partial).</summary>
            public int DensityCode { get { return hold.FilledStatus; } set { hold.FilledStatus = value; } }
            public int LoadingMasterDD => hold.FilledStatus;
            public int HoldMassContent { get { return hold.FilledStatus; } set { hold.FilledStatus = value; } }
        }

        extension(LDCSBallastTanks tank)
        {
            public DataAttribute<string> CognosName => tank.Name;
            public DataAttribute<string> NameNo => tank.TankName;
            public string TankID => tank.TankName.Value;
            public string BallastVolumeDD { get { return tank.TankContent; } set { tank.TankContent = value; } }
            public int DensityCode { get { return tank.FilledStatus; } set { tank.FilledStatus = value; } }
            public int SelectedStatus => tank.FilledStatus;
            public bool IsHydrostatic => tank.Hydrostatic.Value;
            /// <summary>The tank as the engine's tank update takes it.</summary>
            public TankInfo tankInfo => new TankInfo { tankId = tank.TankId, tankName = tank.TankName.Value, tankContent = tank.TankContent };
        }

        extension(GmLoadModel gm)
        {
            /// <summary>The pattern's GM (the actual value).</summary>
            public DataAttribute<float> Value => gm.FEM;
            public float InputValue => gm.LM.Value;
            public DataAttribute<float> CalculatedValue => gm.FEM;
            /// <summary>No predefined loading condition is chosen for the GM (-1): the input value is sent.</summary>
            public int LDCSLoadConditionID => -1;
        }

        extension(LoadControlKr kr)
        {
            public float InputValue => kr.LM.Value;
            public DataAttribute<float> CalculatedValue => kr.FEM;
            /// <summary>No predefined loading condition is chosen for the Kr (-1): the input value is sent.</summary>
            public int LDCSLoadConditionID => -1;
        }

        extension(System.Windows.Controls.Panel panel)
        {
            /// <summary>The editors in the panel are measured and drawn again, so they show their values anew.</summary>
            public void RefreshEditors()
            {
                panel.InvalidateVisual();
                panel.UpdateLayout();
            }
        }

        extension(DataAttribute<LDCSAnalysisType> analysisType)
        {
            public LDCSAnalysisType LDCSAnalysisType => analysisType.Value;
        }

        extension(TaskItem task)
        {
            public bool IsCompleted => task.IsSet;
            public bool IsEnabled { get { return task.IsCheckEnabled; } set { task.IsCheckEnabled = value; } }
        }

        extension(DataAttribute<string> attribute)
        {
            public string DisplayValue() => attribute.Value;

            /// <summary>The value's error is cleared.</summary>
            public void SetDefaults() => attribute.RemoveError();
        }

        extension(string text)
        {
            public string DisplayValue() => text;
        }

        extension(LDCSDraught draught)
        {
            public DataAttribute<float> Dlt => draught.Default;
            public float InputValue => draught.LM.Value;
        }

        extension(DACProcessMasterData processMaster)
        {
            /// <summary>The analysis's patterns are deleted from the engine.</summary>
            public void RemoveAnalysis(ModelEnum.AnalysisType analysisType, LoadCaseControlModel model) => processMaster.DeleteAnalysisTypePatterns(analysisType, model);

            /// <summary>The pattern's loading condition goes to the engine.</summary>
            public void createOrUpdateOilTankerCustomHydroLoadCase(ModelEnum.AnalysisType analysisType, string patternName, string condition)
                => processMaster.CallRuleEngineUpdateBCCondition(analysisType, patternName, condition);

            /// <summary>A tank of the pattern is set hydrostatic (1) or not (0) in the engine.</summary>
            public void createOrUpdateOilTankerCustomHydroLoadCase(ModelEnum.AnalysisType analysisType, string patternName, string tankName, bool isHydrostatic)
            {
                LDCSBallastTanks tank = DataModelService.CurrentLoadCaseControlModel.LoadPatterns
                    .Where(p => p.LoadPatternID.Value == patternName).SelectMany(p => p.LstBallastTanks).FirstOrDefault(t => t.TankName.Value == tankName);
                if (tank != null)
                    processMaster.CallRuleEngineUpdateBCBallastValue(analysisType, patternName, tank.TankId, isHydrostatic ? 1 : 0);
            }
        }

        extension(LDCSDataIntegration integration)
        {
            /// <summary>The model's patterns stand on the project's current LDCS inputs.</summary>
            public bool IsLDCSIntegrated(LoadCaseControlModel model) => !integration.IsModified(model);
        }

        extension(ModelEnum.AnalysisType)
        {
            public static ModelEnum.AnalysisType Strength => ModelEnum.AnalysisType.STRENGTH;
            public static ModelEnum.AnalysisType AnalysisTypeStrength => ModelEnum.AnalysisType.STRENGTH;
            public static ModelEnum.AnalysisType AnalysisTypeFatigue => ModelEnum.AnalysisType.FATIGUE;
        }

        extension(DACProcessMasterData.CommandType)
        {
            public static DACProcessMasterData.CommandType UpdateGMParameter => DACProcessMasterData.CommandType.UPDATE_GM;
            public static DACProcessMasterData.CommandType UpdateKrParameter => DACProcessMasterData.CommandType.UPDATE_KR;
        }

        extension(ModelEnum.LOADSTATUS)
        {
            public static ModelEnum.LOADSTATUS LIGHT => ModelEnum.LOADSTATUS.CARGOEMPTY;
            public static ModelEnum.LOADSTATUS EMPTY => ModelEnum.LOADSTATUS.CARGOEMPTY;
            public static ModelEnum.LOADSTATUS FULL => ModelEnum.LOADSTATUS.CARGOFULL;
        }

        extension(EnumClassNotation)
        {
            /// <summary>BC-A carries the block loading (holds loaded with specified empty holds); BC-B and BC-C do not.</summary>
            public static EnumClassNotation ClassNotationInService => EnumClassNotation.BC_A;
            public static EnumClassNotation ClassNotationYT => EnumClassNotation.BC_B;
            public static EnumClassNotation ClassNotationYachtType => EnumClassNotation.BC_C;
        }
    }
}
