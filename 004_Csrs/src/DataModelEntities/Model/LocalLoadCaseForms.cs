using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Newtonsoft.Json;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// The load case control model as the OT local load case screen names it: its analysis and
    /// manual loading option lists, the OT loading chosen, the load case data and the strength /
    /// fatigue patterns and cases.
    /// </summary>
    public partial class LoadCaseControlModel
    {
        [JsonIgnore] public ObservableCollectionExtention<TaskItem> AnalysisTypes { get { return LstAnalysisType; } }
        [JsonIgnore] public ObservableCollectionExtention<TaskItem> OTManualLoadingConditions { get { return lstOTManualLoadingCondtn; } }
        [JsonIgnore] public DataAttribute<OTLoadingManual> LoadingCondition { get { return OTManualLoading; } }
        [JsonIgnore] public List<LoadCaseData> LoadCaseList { get { return LstLoadCaseData; } }
        [JsonIgnore] public ObservableCollectionExtention<LoadPattern> LoadPatternForFatigue { get { return FatigueLoadPatterns; } set { FatigueLoadPatterns = value; } }
        [JsonIgnore] public ObservableCollectionExtention<LoadCase> LdcsLoadCases { get { return LoadCases; } set { LoadCases = value; } }
        [JsonIgnore] public ObservableCollectionExtention<LoadCase> LdcsFatigueLoadCases { get { return FatigueLoadCases; } set { FatigueLoadCases = value; } }

        // The OT local load case view's names: the manual loading options (its tasks), the patterns
        // and cases, the model's id, its analysis (that of its FE model), the next user case's id,
        // the loading manual chosen, and the checks and clears of its patterns and cases.
        [JsonIgnore] public ObservableCollectionExtention<TaskItem> LstTasks { get { return lstOTManualLoadingCondtn; } }
        [JsonIgnore] public ObservableCollectionExtention<LoadPattern> LstLoadPattern { get { return LoadPatterns; } }
        [JsonIgnore] public ObservableCollectionExtention<LoadCase> LstLoadCase { get { return LoadCases; } }
        [JsonIgnore] public ObservableCollectionExtention<LoadPattern> LstFatigueLoadPattern { get { return FatigueLoadPatterns; } }
        [JsonIgnore] public ObservableCollectionExtention<LoadCase> LstFatigueLoadCase { get { return FatigueLoadCases; } }
        [JsonIgnore] public DataAttribute<int> ID { get { return ModelId; } }
        [JsonIgnore] public LoadCaseControlModel ParentFE { get { return this; } }
        [JsonIgnore] public LDCSAnalysisType AnalaysisType { get { return AnalysisType.Value; } }
        [JsonIgnore] public int NextLoadCaseID { get { return MaxUserLoadCaseID + 1; } set { MaxUserLoadCaseID = value - 1; } }
        [JsonIgnore] public LoadCaseControlModel LoadingManualOption { get { return this; } }
        [JsonIgnore] public OTLoadingManual LoadingManual { get { return OTManualLoading.Value; } set { OTManualLoading.Value = value; } }

        /// <summary>True when a load case is in error (ValidateLoadCases' sense).</summary>
        public bool IsLoadCaseDirty(bool allowNavigate) { return ValidateLoadCases(allowNavigate); }

        public void ClearLoadPatterns() { ClearPatterns(); }
    }

    /// <summary>
    /// The pattern as the OT local load case screen copies it: its name, order and flags, its
    /// seagoing and harbour conditions and its hull girder targets.
    /// </summary>
    public partial class LoadPattern
    {
        [JsonIgnore] public DataAttribute<string> DisplayName { get { return LoadPatternID; } }
        [JsonIgnore] public DataAttribute<int> Sequence { get { return ID; } }
        [JsonIgnore] public DataAttribute<string> LoadingPattern { get { return LoadPatternID; } }
        [JsonIgnore] public DataAttribute<bool> Selected { get { return IsRuleDefined; } }
        [JsonIgnore] public DataAttribute<bool> IsSelected { get { return IsRuleDefined; } }
        [JsonIgnore] public bool IsVisible { get { return !IsHidden; } }
        [JsonIgnore] public DataAttribute<float> LoadingPatternDraft { get { return Draught.FEM; } }
        public DataAttribute<string> ContentType { get; } = new DataAttribute<string>();
        public PatternHeading Heading { get; } = new PatternHeading();
        public HullGirderLoadFactor BendingMoment { get; } = new HullGirderLoadFactor();
        public HullGirderLoadFactor ShearForce { get; } = new HullGirderLoadFactor();
        public DataAttribute<bool> UserDefinedPattern { get; } = new DataAttribute<bool>(false);
        public DataAttribute<bool> EnableTag { get; } = new DataAttribute<bool>(true);
        public bool IsHidden { get; set; }
        public SeagoingCondition SeagoingCondition { get; set; } = new SeagoingCondition();
        public HarbourCondition HarbourCondition { get; set; } = new HarbourCondition();
        public HullGirderTargets HullGirderTargets { get; set; } = new HullGirderTargets();
    }

    /// <summary>The wave heading of a pattern's loads.</summary>
    public class PatternHeading
    {
        public DataAttribute<double> Angle { get; } = new DataAttribute<double>();
    }

    /// <summary>The factor a pattern applies to a hull girder load (bending moment or shear force).</summary>
    public class HullGirderLoadFactor
    {
        public DataAttribute<double> Factor { get; } = new DataAttribute<double>(1.0);
    }

    /// <summary>A pattern's loading condition: its stability values, tank contents and remarks.</summary>
    public class LoadingConditionSetting
    {
        public DataAttribute<double> Kg { get; } = new DataAttribute<double>();
        public DataAttribute<double> Gm { get; } = new DataAttribute<double>();
        public DataAttribute<double> Kr { get; } = new DataAttribute<double>();
        public DataAttribute<bool> IsEnabled { get; } = new DataAttribute<bool>(true);
        public DataAttribute<string> Description { get; } = new DataAttribute<string>();
        public DataAttribute<string> CargoTanksJson { get; } = new DataAttribute<string>();
        public DataAttribute<string> BallastTanksJson { get; } = new DataAttribute<string>();
    }

    public class SeagoingCondition : LoadingConditionSetting
    {
        public DataAttribute<string> Remarks { get; } = new DataAttribute<string>();
    }

    public class HarbourCondition : LoadingConditionSetting
    {
    }

    /// <summary>A pattern's still water bending moment / shear force targets and their adjustment.</summary>
    public class HullGirderTargets
    {
        public DataAttribute<double> Swbm { get; } = new DataAttribute<double>();
        public DataAttribute<double> Swsf { get; } = new DataAttribute<double>();
        public DataAttribute<bool> IsAdjusted { get; } = new DataAttribute<bool>();
        public DataAttribute<double> TargetValue { get; } = new DataAttribute<double>();
        public DataAttribute<string> AdjReqd { get; } = new DataAttribute<string>();
        public DataAttribute<string> TargetLocation { get; } = new DataAttribute<string>();
    }

    /// <summary>
    /// The load case as the OT local load case screen copies it: other names of its pattern, name,
    /// hold and analysis, its loads, and its still water bending moment / shear force settings
    /// (those of SWBM / SWSF).
    /// </summary>
    public partial class LoadCase
    {
        [JsonIgnore] public DataAttribute<string> LoadPatternName { get { return LoadPatternID; } }
        [JsonIgnore] public DataAttribute<string> DisplayName { get { return LoadCaseName; } }
        [JsonIgnore] public DataAttribute<int> HoldNo { get { return HoldID; } }
        [JsonIgnore] public DataAttribute<LDCSAnalysisType> ActionType { get { return AnalysisType; } }
        [JsonIgnore] public DataAttribute<int> LoadingCombinationID { get { return LoadCaseID; } }
        [JsonIgnore] public DataAttribute<float> LoadingPatternDraft { get { return Draught; } }
        public DataAttribute<string> TankContent { get; } = new DataAttribute<string>();
        public DataAttribute<double> LoadHeading { get; } = new DataAttribute<double>();
        public DataAttribute<double> HullGirderBM { get; } = new DataAttribute<double>();
        public DataAttribute<double> HullGirderSF { get; } = new DataAttribute<double>();
        public MultiplicationFactors MultiplicationFactors { get; set; } = new MultiplicationFactors();
        public bool IsMirrorPlaneSymmetricLC { get; set; }
        public LoadingConditionItem SelLoadingCondition { get; set; } = new LoadingConditionItem();
        public DataAttribute<bool> Selected { get; } = new DataAttribute<bool>(false);
        public DataAttribute<string> AppliedHold { get; } = new DataAttribute<string>();
        public DataAttribute<double> BendMoment { get; } = new DataAttribute<double>();
        public DataAttribute<double> Sf { get; } = new DataAttribute<double>();
        public DataAttribute<double> BallastDensity { get; } = new DataAttribute<double>();
        public DataAttribute<string> SwLoading { get; set; } = new DataAttribute<string>();
        [JsonIgnore] public LoadCaseSwbm Swbm { get { return new LoadCaseSwbm(SWBM); } set { SWBM = value.BendingMoment; } }
        [JsonIgnore] public LoadCaseSwsf Swsf { get { return new LoadCaseSwsf(SWSF); } set { SWSF = value.ShearForce; } }
    }

    /// <summary>The still water bending moment of a case under the local screen's names (sign, adjustment, target).</summary>
    public class LoadCaseSwbm
    {
        public LoadCaseSwbm() : this(new ClsSWBM()) { }
        public LoadCaseSwbm(ClsSWBM bendingMoment) { BendingMoment = bendingMoment; }
        public ClsSWBM BendingMoment { get; private set; }
        public DataAttribute<string> Sign { get { return BendingMoment.Sign; } }
        public DataAttribute<string> AdjReqd { get { return BendingMoment.ADJ; } }
        public DataAttribute<double> Target { get { return BendingMoment.Calculated; } }
    }

    /// <summary>The still water shear force of a case under the local screen's names (its load case, target, adjustment, location).</summary>
    public class LoadCaseSwsf
    {
        public LoadCaseSwsf() : this(new ClsSWSF()) { }
        public LoadCaseSwsf(ClsSWSF shearForce) { ShearForce = shearForce; }
        public ClsSWSF ShearForce { get; private set; }
        public DataAttribute<string> Edws { get { return ShearForce.MaxSFLC; } }
        public DataAttribute<double> Target { get { return ShearForce.Calculated; } }
        public DataAttribute<string> AdjReqd { get { return ShearForce.ADJ; } }
        public DataAttribute<string> TargetLocation { get { return ShearForce.TargetLoaction; } }
    }

    /// <summary>A user case's load multiplication factors (a new case is given an empty set; nothing reads them).</summary>
    public class MultiplicationFactors
    {
    }

    /// <summary>The loading condition a user case is given (a new case gets an empty one; nothing reads it).</summary>
    public class LoadingConditionItem
    {
    }
}
