using Csrs.Common.StructuralObjects;
using Csrs.Common.Base;
using Newtonsoft.Json;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// What GmLoadModel, LoadControlKr, LDCSDraught and LoadCaseControlModel read of their pattern and LoadPattern.cs lacks, written from
    /// their calls: the pattern's state flags and values from the load case engine, and other names of the pattern's own values.
    /// </summary>
    public partial class LoadPattern
    {
        /// <summary>The pattern's tanks as the OT load case control names them (LstCargoTanks, LstBallastTanks).</summary>
        [JsonIgnore]
        public ObservableCollectionExtention<LDCSCargoTanks> LDCSCargoTanks
        {
            get { return LstCargoTanks; }
        }

        [JsonIgnore]
        public ObservableCollectionExtention<LDCSBallastTanks> LDCSBallastTanks
        {
            get { return LstBallastTanks; }
        }

        /// <summary>The pattern's tanks as the OT load case control view names them (LstCargoTanks, LstBallastTanks).</summary>
        [JsonIgnore]
        public ObservableCollectionExtention<LDCSCargoTanks> AllTanks_Loading
        {
            get { return LstCargoTanks; }
        }

        [JsonIgnore]
        public ObservableCollectionExtention<LDCSBallastTanks> AllTanks_Ballast
        {
            get { return LstBallastTanks; }
        }

        /// <summary>
        /// The analysis the pattern is taken for. The engine's patterns come for strength unless
        /// taken for fatigue, and a user defined pattern is a strength pattern only.
        /// </summary>
        [JsonIgnore]
        public Csrs.DataModelEntities.Utilities.DataModelEnums.LoadCaseStage LoadPatternType { get; set; }

        /// <summary>The LDCS rule patterns the pattern is calculated for: the rule pattern it is named for (A1, A2 ... of the LDCS pattern table).</summary>
        [JsonIgnore]
        public string LDCSModels
        {
            get { return LoadPatternID.Value; }
        }

        /// <summary>The pattern's name as the BC local load case screen reads it (its LoadPatternID).</summary>
        [JsonIgnore]
        public DataAttribute<string> Name
        {
            get { return LoadPatternID; }
        }

        /// <summary>Changed since it was last saved (IsDirty).</summary>
        [JsonIgnore]
        public bool IsModified
        {
            get { return IsDirty; }
            set { IsDirty = value; }
        }

        /// <summary>Marked for deletion from the LDCS store.</summary>
        [JsonIgnore]
        public bool Deleted { get; set; }

        /// <summary>Defined by the user: not a system defined pattern (as LoadCase.IsUserDefined).</summary>
        [JsonIgnore]
        public bool IsUserDefined
        {
            get { return !IsSysDefinedPattern.Value; }
            set { IsSysDefinedPattern.Value = !value; }
        }

        /// <summary>Handed to the LDCS engine by the last save.</summary>
        [JsonIgnore]
        public bool IsUpdated { get; set; }

        /// <summary>A pattern of the design context: one the system defines.</summary>
        public bool IsDac()
        {
            return IsSysDefinedPattern.Value;
        }

        /// <summary>A pattern of a loading operation: one of the loading manual (LMP).</summary>
        public bool IsOperation()
        {
            return IsLMP.Value;
        }

        /// <summary>
        /// The draught, GM and kr values under the load case control's other names: the loading
        /// manual draught (Draught.LM), the emergency ballast draught of the rules (Draught.Default),
        /// the kr and GM entered by hand (Kr.LM, GM.LM; -1 when none), in use (FEM) and calculated
        /// (Default).
        /// </summary>
        [JsonIgnore]
        public string ShortName { get { return LoadPatternID.Value; } }

        /// <summary>The pattern's short name, loading condition and default draught as the OT load case grid reads them.</summary>
        [JsonIgnore]
        public string LPShortName { get { return LoadPatternID.Value; } }

        [JsonIgnore]
        public DataAttribute<string> LoadCondition { get { return SelLoadCondition; } }

        [JsonIgnore]
        public double DefaultIntactLWD { get { return Draught.Default.Value; } }
        [JsonIgnore]
        public string LoadPatternId { get { return LoadPatternID.Value; } }
        [JsonIgnore]
        public float GMLoadingManual { get { return Draught.LM.Value; } set { Draught.LM.Value = value; } }
        [JsonIgnore]
        public float TBalNumeric { get { return Draught.Default.Value; } }
        [JsonIgnore]
        public float CorrectorGMLongitudinal { get { return Kr.LM.Value; } set { Kr.LM.Value = value; } }
        [JsonIgnore]
        public float CorrectorGMTransverse { get { return GM.LM.Value; } set { GM.LM.Value = value; } }
        [JsonIgnore]
        public float krLVALUE { get { return Kr.FEM.Value; } set { Kr.FEM.Value = value; } }
        [JsonIgnore]
        public float krLcalValue { get { return Kr.Default.Value; } set { Kr.Default.Value = value; } }
        [JsonIgnore]
        public float krMVALUE { get { return GM.FEM.Value; } set { GM.FEM.Value = value; } }
        [JsonIgnore]
        public float krMcalValue { get { return GM.Default.Value; } set { GM.Default.Value = value; } }
        [JsonIgnore]
        public string OTLoadingCondition { get { return SelLoadCondition.Value; } }

        /// <summary>Set for a hydrostatic (strength) pattern.</summary>
        [JsonIgnore]
        public bool IsHydrostatic { get; set; }

        private DataAttribute<bool> m_IsFEM = new DataAttribute<bool>(false);

        /// <summary>
        /// Whether the pattern is used in the FE analysis (an LM of -1 is then an error).
        /// </summary>
        public DataAttribute<bool> IsFEM
        {
            get { return m_IsFEM; }
            set { m_IsFEM = value; }
        }

        /// <summary>
        /// Flags the pattern checks of the load case control set: a draught below the minimum, a
        /// pressure below the still water one (AFSV), an unbalanced pattern.
        /// </summary>
        [JsonIgnore]
        public DataAttribute<bool> IsNotMinimumDraughtError { get; } = new DataAttribute<bool>(false);

        [JsonIgnore]
        public DataAttribute<bool> IsAFSVPressureError { get; } = new DataAttribute<bool>(false);

        [JsonIgnore]
        public DataAttribute<bool> IsForceBalanceError { get; } = new DataAttribute<bool>(false);

        /// <summary>
        /// True for a pattern of an abnormal loading (its draughts need no value).
        /// </summary>
        public DataAttribute<bool> IsAbnormalLoad { get; set; } = new DataAttribute<bool>(false);

        /// <summary>
        /// The pressures on the outer and inner shell in still water (AFSV) of the pattern.
        /// </summary>
        public DataAttribute<double> AFSVOuter { get; set; } = new DataAttribute<double>(0.0);

        public DataAttribute<double> AFSVInner { get; set; } = new DataAttribute<double>(0.0);

        /// <summary>
        /// The pattern this one overlays, or null.
        /// </summary>
        [JsonIgnore]
        public LoadPattern OverlayPattern { get; set; }

        /// <summary>
        /// True when the draught of the pattern is worked out and shown.
        /// </summary>
        [JsonIgnore]
        public bool IsDraftAutoCalculateDisplayed { get; set; }

        /// <summary>
        /// Other names of the pattern's values: its technical name (LoadPatternID), its draught
        /// (the Default of its Draught), the calculated draught (FEM), the draught level the pattern
        /// aims at (the draught's rule condition), and the key its errors are filed under.
        /// </summary>
        [JsonIgnore]
        public DataAttribute<string> PatternTechName
        {
            get { return LoadPatternID; }
        }

        [JsonIgnore]
        public DataAttribute<float> Draft
        {
            get { return Draught?.Default; }
        }

        [JsonIgnore]
        public DataAttribute<float> CalculatedDraft
        {
            get { return Draught?.FEM; }
        }

        [JsonIgnore]
        public DataAttribute<string> TargetDraughtLevel
        {
            get { return Draught?.DraughtRuleCondition; }
        }

        [JsonIgnore]
        public string ErrorKey
        {
            get { return UniqueID; }
        }

        // The pattern particulars and hydrodynamic loads ModelManager.GetLoadPatternsByAnalysisType copies.
        public DataAttribute<double> Trim { get; set; } = new DataAttribute<double>();
        public DataAttribute<string> Set { get; set; } = new DataAttribute<string>();
        public DataAttribute<string> Description { get; set; } = new DataAttribute<string>();
        public DataAttribute<double> Deadweight { get; set; } = new DataAttribute<double>();
        public HDBendingMomentData HDBendingMoment { get; set; } = new HDBendingMomentData();
        public HDShearForceData HDShearForce { get; set; } = new HDShearForceData();
        public OtherHydrodynamicForcesData OtherHydrodynamicForces { get; set; } = new OtherHydrodynamicForcesData();
        public System.Collections.Generic.List<string> AssignedShipStateList { get; set; } = new System.Collections.Generic.List<string>();

        /// <summary>The pattern's user defined flag, load type (its condition), tanks and settings as the OT view's new user pattern sets them.</summary>
        [JsonIgnore]
        public DataAttribute<string> LoadType { get { return SelLoadCondition; } }

        [JsonIgnore]
        public ObservableCollectionExtention<LDCSCargoTanks> CargoTanks { get { return LstCargoTanks; } set { LstCargoTanks = value; } }

        /// <summary>The pattern's name, rule flag, order, condition, LMP flag, GM and kr, and saved state, as the OT pattern generation names them.</summary>
        [JsonIgnore]
        public DataAttribute<string> patternName { get { return LoadPatternID; } }

        [JsonIgnore]
        public DataAttribute<bool> isStaticNoRule { get { return IsRuleDefined; } }

        [JsonIgnore]
        public DataAttribute<int> DisplayOrder { get { return ID; } }

        /// <summary>The rule flag, priority (ID), condition, draught/GM/kr, generated state and tanks, as the batch re-run's pattern regeneration names them.</summary>
        [JsonIgnore]
        public DataAttribute<bool> isNoRule { get { return IsRuleDefined; } }

        [JsonIgnore]
        public DataAttribute<int> priority { get { return ID; } }

        /// <summary>The batch re-run's BC pattern regeneration names: rule flag, id, LMP flag, draught/GM/kr (MeanDraft = GM, KyRatio = kr), holds, the container condition, tank information and trim angle.</summary>
        [JsonIgnore]
        public bool isRuleCheckRef { get { return IsRuleDefined.Value; } set { IsRuleDefined.Value = value; } }

        [JsonIgnore]
        public int patternId { get { return ID.Value; } set { ID.Value = value; } }

        [JsonIgnore]
        public bool isLMDSource { get { return IsLMP.Value; } set { IsLMP.Value = value; } }

        public bool isContainerCondition { get; set; }

        [JsonIgnore]
        public GmLoadModel MeanDraft { get { return GM ?? (GM = new GmLoadModel()); } set { GM = value; } }

        [JsonIgnore]
        public LoadControlKr KyRatio { get { return Kr ?? (Kr = new LoadControlKr()); } set { Kr = value; } }

        [JsonIgnore]
        public ObservableCollectionExtention<LDCSCargoHolds> lstLDCSCargoHolds { get { return LstCargoHolds; } set { LstCargoHolds = value; } }

        [JsonIgnore]
        public ObservableCollectionExtention<LDCSBallastTanks> LstLDCSBallastTanks { get { return LstBallastTanks; } set { LstBallastTanks = value; } }

        public System.Collections.Generic.List<TankInfo> TankInformation { get; set; }

        public double TrimAngle { get; set; }

        [JsonIgnore]
        public DataAttribute<string> operationCondition { get { return SelLoadCondition; } }

        [JsonIgnore]
        public LDCSDraught draught { get { return Draught ?? (Draught = new LDCSDraught()); } set { Draught = value; } }

        [JsonIgnore]
        public GmLoadModel gm { get { return GM; } set { GM = value; } }

        [JsonIgnore]
        public LoadControlKr kr { get { return Kr; } set { Kr = value; } }

        [JsonIgnore]
        public bool isGenerated { get { return IsPatternSaved; } set { IsPatternSaved = value; } }

        [JsonIgnore]
        public ObservableCollectionExtention<LDCSCargoTanks> lstLDCSCargoTanks { get { return LstCargoTanks; } set { LstCargoTanks = value; } }

        [JsonIgnore]
        public ObservableCollectionExtention<LDCSBallastTanks> lstLDCSBallastTanks { get { return LstBallastTanks; } set { LstBallastTanks = value; } }

        [JsonIgnore]
        public DataAttribute<string> condition { get { return SelLoadCondition; } }

        [JsonIgnore]
        public DataAttribute<bool> isLMP { get { return IsLMP; } }

        [JsonIgnore]
        public GmLoadModel GlobalMoment { get { return GM; } set { GM = value; } }

        [JsonIgnore]
        public LoadControlKr ShearingForce { get { return Kr; } set { Kr = value; } }

        /// <summary>Generated from the engine's patterns: they already stand in LDCS (saved).</summary>
        [JsonIgnore]
        public bool GeneratedFromAnalytics { get { return IsPatternSaved; } set { IsPatternSaved = value; } }

        [JsonIgnore]
        public System.Collections.ObjectModel.Collection<LDCSBallastTanks> BallastTanks
        {
            get { return LstBallastTanks; }
            set { LstBallastTanks = new ObservableCollectionExtention<LDCSBallastTanks>(value); }
        }

        /// <summary>
        /// The OT view's grid names: tanks editable on an LMP pattern (IsEditable), a user pattern's tanks go to
        /// the engine (IsBLCPattern), the draught is one (IsSingleDraught) and takes effect while editable,
        /// the pattern's label (its id), its symmetry, and its rated tanks.
        /// </summary>
        [JsonIgnore]
        public DataAttribute<bool> IsEditable { get { return IsLMP; } }

        [JsonIgnore]
        public bool IsBLCPattern { get { return IsUserDefined; } }

        [JsonIgnore]
        public DataAttribute<bool> IsSingleDraught { get; } = new DataAttribute<bool>(true);

        [JsonIgnore]
        public bool EnableDraughtEffect { get { return Draught != null && Draught.IsEditable.Value; } }

        [JsonIgnore]
        public DataAttribute<string> Label { get { return LoadPatternID; } }

        public DataAttribute<bool> IsSymmetrical { get; set; } = new DataAttribute<bool>(false);

        public RatedTankSetting RatedTank { get; set; } = new RatedTankSetting();

        public RatedBallastTankSetting RatedTankBallastTank1 { get; set; } = new RatedBallastTankSetting();

        /// <summary>A master (system defined) pattern, its number (ID), displacement and its still water input (the actual draught and GM).</summary>
        [JsonIgnore]
        public bool IsMaster { get { return IsSysDefinedPattern.Value; } }

        [JsonIgnore]
        public DataAttribute<int> PatternNumber { get { return ID; } }

        public DataAttribute<double> Displacement { get; set; } = new DataAttribute<double>();

        [JsonIgnore]
        public StillWaterInput SwContentInput { get { return new StillWaterInput(this); } }

        public sealed class StillWaterInput
        {
            private readonly LoadPattern m_pattern;

            public StillWaterInput(LoadPattern pattern)
            {
                m_pattern = pattern;
            }

            public DataAttribute<float> Draught { get { return m_pattern.Draught.FEM; } }

            public DataAttribute<double> Displacement { get { return m_pattern.Displacement; } }

            public DataAttribute<float> GM { get { return m_pattern.GM.FEM; } }
        }

        public DataAttribute<bool> UDLFillAndPump { get; set; } = new DataAttribute<bool>();
        public bool NSWCOption { get; set; }
        public bool TankLPPILLType { get; set; }
        public DataAttribute<bool> StillWater { get; set; } = new DataAttribute<bool>();
        public CargoSetting CargoSetting { get; set; }
        public SeagoingBendingSetting SeagoingBendingSetting { get; set; }
        public HarbourBendingSetting HarbourBendingSetting { get; set; }
        public ExportSetting ExportSetting { get; set; }
    }

    /// <summary>
    /// A pattern's rated tank entry: its FR, FQ and AQ and the PS and XLBP taken from them. All are unset (-1)
    /// until given; an entry whose FR, FQ or AQ is unset has no PS or XLBP.
    /// </summary>
    public class RatedTankSetting
    {
        public DataAttribute<bool> IsEnabled { get; } = new DataAttribute<bool>(true);
        public DataAttribute<float> FR { get; } = new DataAttribute<float>(-1f);
        public DataAttribute<float> FQ { get; } = new DataAttribute<float>(-1f);
        public DataAttribute<float> AQ { get; } = new DataAttribute<float>(-1f);
        public DataAttribute<float> PS { get; } = new DataAttribute<float>(-1f);
        public DataAttribute<float> XLBP { get; } = new DataAttribute<float>(-1f);

        public void UpdatePS_XLBP()
        {
            if (FR.Value < 0 || FQ.Value < 0 || AQ.Value < 0)
            {
                PS.Value = -1f;
                XLBP.Value = -1f;
            }
        }
    }

    /// <summary>The rated ballast tank entry, under the ballast names.</summary>
    public class RatedBallastTankSetting : RatedTankSetting
    {
        public DataAttribute<bool> IsBallastEnabled => IsEnabled;
        public DataAttribute<float> BallastFR => FR;
        public DataAttribute<float> BallastFQ => FQ;
        public DataAttribute<float> BallastAQ => AQ;
    }

    /// <summary>A pattern's cargo settings: custom load line, data source, cargo parcel control and cargo head.</summary>
    public class CargoSetting
    {
        public DataAttribute<bool> IsApplyCustomLGL { get; } = new DataAttribute<bool>();
        public DataAttribute<string> DataSource { get; } = new DataAttribute<string>();
        public DataAttribute<bool> IsCargoParcelControlActive { get; } = new DataAttribute<bool>();
        public DataAttribute<double> CargoHeadToHeight { get; } = new DataAttribute<double>();
    }

    /// <summary>A pattern's bending settings in one condition (seagoing or harbour).</summary>
    public class BendingSetting
    {
        public DataAttribute<bool> FullLengthHogging { get; } = new DataAttribute<bool>();
        public DataAttribute<bool> PreSetBendingMoment { get; } = new DataAttribute<bool>();
        public DataAttribute<bool> UseLocalSectionModulus { get; } = new DataAttribute<bool>();
        public DataAttribute<double> MultiplicationFactor { get; } = new DataAttribute<double>();
    }

    public class SeagoingBendingSetting : BendingSetting
    {
    }

    public class HarbourBendingSetting : BendingSetting
    {
    }

    /// <summary>A pattern's export settings (none are set).</summary>
    public class ExportSetting
    {
    }

    /// <summary>
    /// A loading condition class the OT load case control view tests a strength pattern's
    /// LoadingCondition against, to show its Add Load Case button. A pattern's LoadingCondition is
    /// the list of tanker conditions it offers (LoadPattern.cs), never such a condition, so the
    /// button stays hidden; nothing else tells what the condition holds.
    /// </summary>
    public class LL_SCN3_1_Condition
    {
    }
}
