using Csrs.Common.Base;
using Newtonsoft.Json;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// Members of the load case as the load case control screen names them: its save state and its
    /// still water bending moment and shear force adjustments.
    /// </summary>
    public partial class LoadCase
    {
        /// <summary>The case's loading pattern as the BC local load case screen reads it (its LoadPatternID).</summary>
        [JsonIgnore]
        public DataAttribute<string> LoadingPattern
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

        /// <summary>The case's pattern, tide flag (its wave, EDW), draught and trim as the OT load case grid's pattern column names them.</summary>
        [JsonIgnore]
        public string LoadPattern
        {
            get { return LoadPatternID.Value; }
            set { LoadPatternID.Value = value; }
        }

        [JsonIgnore]
        public string TideFlag
        {
            get { return EDW.Value; }
            set { EDW.Value = value; }
        }

        [JsonIgnore]
        public double DraftMidships
        {
            get { return Draught.Value; }
            set { Draught.Value = (float)value; }
        }

        public double Trim { get; set; }

        /// <summary>The case's id, pattern number (LPID), displacement, shear force adjustment (its target, unset -1) and its option, and the loading case data of a new user case, as the OT view's case add names them.</summary>
        [JsonIgnore]
        public int LoadCase_ID { get { return LoadCaseID.Value; } }

        [JsonIgnore]
        public DataAttribute<int> PatternNumber { get { return LPID; } }

        public DataAttribute<double> Displacement { get; set; } = new DataAttribute<double>();

        [JsonIgnore]
        public double WBSFadj { get { return SWSF.Calculated.Value; } set { SWSF.Calculated.Value = value; } }

        public bool WBSFadjOption { get; set; }

        [JsonIgnore]
        public object DataObject { get; set; }

        /// <summary>The case's wave (EDW), its condition, ballast load configurations and strip plate flag, as the OT view's case handlers name them.</summary>
        [JsonIgnore]
        public DataAttribute<string> EdwLoadCaseId { get { return EDW; } }

        [JsonIgnore]
        public DataAttribute<string> LoadingPatternIdProperty { get { return LoadCondition; } }

        public DataAttribute<float> LoadSpecConfigBallast { get; set; } = new DataAttribute<float>(-1f);

        public DataAttribute<float> LoadSpecConfigBallast1 { get; set; } = new DataAttribute<float>(-1f);

        public DataAttribute<bool> IsCertifyingStripPlate { get; set; } = new DataAttribute<bool>(false);

        /// <summary>A case built in by the rules (system defined).</summary>
        [JsonIgnore]
        public bool IsBuiltInCase { get { return IsSysDefinedPattern.Value; } }

        /// <summary>A case of the rule's default conditions (system defined).</summary>
        [JsonIgnore]
        public bool IsDefaultLoadCondition
        {
            get { return IsSysDefinedPattern.Value; }
        }

        /// <summary>Marked for deletion from the LDCS store.</summary>
        [JsonIgnore]
        public bool Deleted { get; set; }

        /// <summary>Written to the LDCS store.</summary>
        public bool ExistInDB { get; set; }

        /// <summary>Taken from the LDCS engine's load cases.</summary>
        public bool IsLoadCaseFromDAC { get; set; }

        /// <summary>Defined by the user: not a system defined case.</summary>
        [JsonIgnore]
        public bool IsUserDefined
        {
            get { return !IsSysDefinedPattern.Value; }
            set { IsSysDefinedPattern.Value = !value; }
        }

        /// <summary>The draught, GM and kr of the case under the load case control's other names.</summary>
        [JsonIgnore]
        public float GMLoadingManual { get { return Draught.Value; } set { Draught.Value = value; } }
        [JsonIgnore]
        public float CorrectorGMTransverse { get { return GM.Value; } set { GM.Value = value; } }
        [JsonIgnore]
        public float CorrectorGMLongitudinal { get { return KR.Value; } set { KR.Value = value; } }
        [JsonIgnore]
        public float krMLoadingManual { get { return KR.Value; } set { KR.Value = value; } }
        [JsonIgnore]
        public float krLLoadingManual { get { return GM.Value; } set { GM.Value = value; } }

        /// <summary>The still water bending moment adjustment: a view of SWBM.</summary>
        [JsonIgnore]
        public SWBMAdjustment SWBMAdjustment
        {
            get { return new SWBMAdjustment(SWBM); }
            set { SWBM = value.BendingMoment; }
        }

        /// <summary>The batch re-run's names: the condition, the pattern's id, the design wave, draught, GM, kr, and the
        /// still water bending moment and shear force adjustments (views of SWBM and SWSF).</summary>
        [JsonIgnore]
        public DataAttribute<string> LoadingConditionType => LoadCondition;
        [JsonIgnore]
        public DataAttribute<int> PatternID => LPID;
        [JsonIgnore]
        public DataAttribute<string> EndState => EDW;
        [JsonIgnore]
        public DataAttribute<float> Draft => Draught;
        [JsonIgnore]
        public DataAttribute<float> Gm => GM;
        [JsonIgnore]
        public DataAttribute<float> Kr => KR;
        [JsonIgnore]
        public HvSLCBendingMoment HvSLC
        {
            get { return new HvSLCBendingMoment(SWBM); }
            set { SWBM = value.BendingMoment; }
        }
        [JsonIgnore]
        public HvSLCShearForce HvSLCShearForce
        {
            get { return new HvSLCShearForce(SWSF); }
            set { SWSF = value.ShearForceData; }
        }

        /// <summary>The still water shear force adjustment: a view of SWSF.</summary>
        [JsonIgnore]
        public SWSFAdjustment SWSFAdjustment
        {
            get { return new SWSFAdjustment(SWSF); }
            set { SWSF = value.ShearForceData; }
        }
    }

    /// <summary>A still water bending moment (ClsSWBM) under the load case control's names.</summary>
    public class SWBMAdjustment
    {
        public SWBMAdjustment() : this(new ClsSWBM()) { }

        public SWBMAdjustment(ClsSWBM bendingMoment)
        {
            BendingMoment = bendingMoment;
        }

        public ClsSWBM BendingMoment { get; private set; }

        /// <summary>Adjustment required: A, C or N.</summary>
        public string TargetLocationForSWBM
        {
            get { return BendingMoment.ADJ.Value; }
            set { BendingMoment.ADJ.Value = value; }
        }

        /// <summary>SAG or HOG.</summary>
        public string ShearForceOrBendingMoment
        {
            get { return BendingMoment.Sign.Value; }
            set { BendingMoment.Sign.Value = value; }
        }

        public double TargetValueForSWBM
        {
            get { return BendingMoment.Calculated.Value; }
            set { BendingMoment.Calculated.Value = value; }
        }
    }

    /// <summary>A still water shear force (ClsSWSF) under the load case control's names.</summary>
    public class SWSFAdjustment
    {
        public SWSFAdjustment() : this(new ClsSWSF()) { }

        public SWSFAdjustment(ClsSWSF shearForce)
        {
            ShearForceData = shearForce;
        }

        public ClsSWSF ShearForceData { get; private set; }

        /// <summary>Adjustment required: A, C or N.</summary>
        public string ShearForceAdjustmentFinal
        {
            get { return ShearForceData.ADJ.Value; }
            set { ShearForceData.ADJ.Value = value; }
        }

        public double ShearForce
        {
            get { return ShearForceData.Calculated.Value; }
            set { ShearForceData.Calculated.Value = value; }
        }

        public string MaxLocationForSWSF
        {
            get { return ShearForceData.MaxSFLC.Value; }
            set { ShearForceData.MaxSFLC.Value = value; }
        }

        public string SWSFAdjLocation
        {
            get { return ShearForceData.TargetLoaction.Value; }
            set { ShearForceData.TargetLoaction.Value = value; }
        }
    }

    /// <summary>A still water bending moment (ClsSWBM) under the batch re-run's names: adjustment, sign, percentage.</summary>
    public class HvSLCBendingMoment : SWBMAdjustment
    {
        public HvSLCBendingMoment() { }

        public HvSLCBendingMoment(ClsSWBM bendingMoment) : base(bendingMoment) { }

        public DataAttribute<string> GlobalHullGirderBMAdj => BendingMoment.ADJ;
        public DataAttribute<string> GlobalHullGirderBMSign => BendingMoment.Sign;
        public DataAttribute<double> GlobalHullGirderBMPercentage => BendingMoment.Calculated;
    }

    /// <summary>A still water shear force (ClsSWSF) under the batch re-run's names: adjustment, percentage, location of the maximum, target location.</summary>
    public class HvSLCShearForce : SWSFAdjustment
    {
        public HvSLCShearForce() { }

        public HvSLCShearForce(ClsSWSF shearForce) : base(shearForce) { }

        public DataAttribute<string> GlobalHullGirderSFAdj => ShearForceData.ADJ;
        public DataAttribute<double> GlobalHullGirderSFPercentage => ShearForceData.Calculated;
        public DataAttribute<string> CFLC => ShearForceData.MaxSFLC;
        public DataAttribute<string> GlobalHullGirderSFLocation => ShearForceData.TargetLoaction;
    }
}
