using System;

using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelEntities;

namespace Csrs.RuleEngine
{
  public partial class ExternalLoadFormula_Oct2011
  {

    /// <summary>
    /// Keys pair assessment type with load case. Plt has only a FlexureLevel entry, so looking up
    /// Plt with SagLevel finds nothing here. The same five-key set is repeated in the fyz, fh, pw,
    /// ka, kp and fp tables, so a new combination must be added to each of them.
    /// </summary>
    static ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, PwComponentDelegate> sm_pwComponentDecTable =
          new ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, PwComponentDelegate>
          {
            {Tuple.Create(AssessmentType.Stiff, EnumLoadCase.SagLevel), HullGirderLoadFormula_Oct2011.EvaluatePwComponentForSagLevelForIntactStiff},
            {Tuple.Create(AssessmentType.Stiff, EnumLoadCase.FlexureLevel), HullGirderLoadFormula_Oct2011.EvaluatePwComponentForFlexureLevelForIntactStiff},
            {Tuple.Create(AssessmentType.Fatigue, EnumLoadCase.SagLevel), HullGirderLoadFormula_Oct2011.EvaluatePwComponentForSagLevelForFatigue},
            {Tuple.Create(AssessmentType.Fatigue, EnumLoadCase.FlexureLevel), HullGirderLoadFormula_Oct2011.EvaluatePwComponentForFlexureLevelForFatigue},
            {Tuple.Create(AssessmentType.Plt, EnumLoadCase.FlexureLevel), HullGirderLoadFormula_Oct2011.EvaluatePwComponentForFlexureLevelForFatigue},
          };

    /// <summary>
    /// The flexure-level rows map both scenarios to the same EvaluateFnl. Only sag level
    /// distinguishes Normal from Severe.
    /// </summary>
    protected static ConcurrentDecisionTable<Tuple<EnumLoadCase, EnumDesignLoadScenario>, FnlDelegate> sm_fnlDecTable =
          new ConcurrentDecisionTable<Tuple<EnumLoadCase, EnumDesignLoadScenario>, FnlDelegate>
          {
            {Tuple.Create(EnumLoadCase.SagLevel, EnumDesignLoadScenario.Normal), EvaluateFnl_Normal_ForSaglevel},
            {Tuple.Create(EnumLoadCase.SagLevel, EnumDesignLoadScenario.Severe), EvaluateFnl_Severe_ForSaglevel},
            {Tuple.Create(EnumLoadCase.FlexureLevel, EnumDesignLoadScenario.Normal), EvaluateFnl},
            {Tuple.Create(EnumLoadCase.FlexureLevel, EnumDesignLoadScenario.Severe), EvaluateFnl},
          };

    static ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, FyzDelegate> sm_fyzDecTable =
          new ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, FyzDelegate>
          {
            {Tuple.Create(AssessmentType.Stiff, EnumLoadCase.SagLevel), EvaluateFyzForSagLevelForIntactStiff},
            {Tuple.Create(AssessmentType.Stiff, EnumLoadCase.FlexureLevel), EvaluateFyzForFlexureLevelForIntactStiff},
            {Tuple.Create(AssessmentType.Fatigue, EnumLoadCase.SagLevel), EvaluateFyzForFatigue},
            {Tuple.Create(AssessmentType.Fatigue, EnumLoadCase.FlexureLevel), EvaluateFyzForFatigue},
            {Tuple.Create(AssessmentType.Plt, EnumLoadCase.FlexureLevel), EvaluateFyzForFatigue},
          };

    static ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, FhDelegate> sm_fhDecTable =
          new ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, FhDelegate>
          {
              {Tuple.Create(AssessmentType.Stiff, EnumLoadCase.SagLevel), EvaluateFhForSagLevelForIntactStiff},
              {Tuple.Create(AssessmentType.Stiff, EnumLoadCase.FlexureLevel), EvaluateFhForFlexureLevelForIntactStiff},
              {Tuple.Create(AssessmentType.Fatigue, EnumLoadCase.SagLevel), EvaluateFhForSagLevelForFatigue},
              {Tuple.Create(AssessmentType.Fatigue, EnumLoadCase.FlexureLevel), EvaluateFhForFlexureLevelForFatigue},
              {Tuple.Create(AssessmentType.Plt, EnumLoadCase.FlexureLevel), EvaluateFhForFlexureLevelForFatigue},
          };

    /// <summary>
    /// Keyed only by load case, so lambda does not vary with assessment type.
    /// </summary>
    static ConcurrentDecisionTable<EnumLoadCase, LamdaDelegate> sm_lamdaDecTable =
      new ConcurrentDecisionTable<EnumLoadCase, LamdaDelegate>
      {
            { EnumLoadCase.SagLevel, EvaluateLamdaForSagLevel },
            { EnumLoadCase.FlexureLevel, EvaluateLamdaForFlexureLevel },
      };

    protected static ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, PwDelegate> sm_pwDecTable =
      new ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, PwDelegate>
      {
            { Tuple.Create(AssessmentType.Stiff, EnumLoadCase.SagLevel), EvaluatePwForSagLevelForIntactStiff },
            { Tuple.Create(AssessmentType.Stiff, EnumLoadCase.FlexureLevel), EvaluatePwForFlexureLevelForIntactStiff },
            { Tuple.Create(AssessmentType.Fatigue, EnumLoadCase.SagLevel), EvaluatePwForSagLevelForFatigue },
            { Tuple.Create(AssessmentType.Fatigue, EnumLoadCase.FlexureLevel), EvaluatePwForFlexureLevelForFatigue },
            { Tuple.Create(AssessmentType.Plt, EnumLoadCase.FlexureLevel), EvaluatePwForFlexureLevelForFatigue },
      };
    /// <summary>
    /// Each value is a range table over a double. The ka delegate is chosen by that value within
    /// the table picked by assessment type and load case.
    /// </summary>
    static ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate>> sm_kaDecTable =
      new ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate>>
        {
          {Tuple.Create(AssessmentType.Stiff, EnumLoadCase.SagLevel), Csrs.RuleEngine.KaDelegates_30May2011.KaForSagLevelStiff},
          {Tuple.Create(AssessmentType.Stiff, EnumLoadCase.FlexureLevel), Csrs.RuleEngine.KaDelegates_30May2011.KaForFlexureLevelStiff},
          {Tuple.Create(AssessmentType.Fatigue, EnumLoadCase.SagLevel), Csrs.RuleEngine.KaDelegates_30May2011.KaFatigueForSagLevel},
          {Tuple.Create(AssessmentType.Fatigue, EnumLoadCase.FlexureLevel), Csrs.RuleEngine.KaDelegates_30May2011.KaFatigueForFlexureLevel},
          {Tuple.Create(AssessmentType.Plt, EnumLoadCase.FlexureLevel), Csrs.RuleEngine.KaDelegates_30May2011.KaPltForFlexureLevel},
      };

    /// <summary>
    /// Each value interpolates linearly between fxl and kp delegates over a double. Fatigue sag,
    /// fatigue flexure and Plt flexure all share one interpolation.
    /// </summary>
    static ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, Csrs.NonRuleCalculationsModule.LinearInterpolation<double, FxlDelegate, KpDelegate>> sm_kpDecTable =
      new ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, Csrs.NonRuleCalculationsModule.LinearInterpolation<double, FxlDelegate, KpDelegate>>
      {
          {Tuple.Create(AssessmentType.Stiff, EnumLoadCase.SagLevel), Csrs.RuleEngine.KpDelegates_30May2011.KpForSagLevelStiff},
          {Tuple.Create(AssessmentType.Stiff, EnumLoadCase.FlexureLevel), Csrs.RuleEngine.KpDelegates_30May2011.KpForFlexureLevelStiff},
          {Tuple.Create(AssessmentType.Fatigue, EnumLoadCase.SagLevel), Csrs.RuleEngine.KpDelegates_30May2011.KpForSagAndFlexureLevelFatigue},
          {Tuple.Create(AssessmentType.Fatigue, EnumLoadCase.FlexureLevel), Csrs.RuleEngine.KpDelegates_30May2011.KpForSagAndFlexureLevelFatigue},
          {Tuple.Create(AssessmentType.Plt, EnumLoadCase.FlexureLevel), Csrs.RuleEngine.KpDelegates_30May2011.KpForSagAndFlexureLevelFatigue},
      };

    /// <summary>
    /// Only the 30 and 70 location variants are listed. 30 variants on either side, fore or aft,
    /// give 2.25 and 70 variants give 0.5. Any other location has no coefficient here.
    /// </summary>
    private static ConcurrentDecisionTable<EnumExposedDeckLocation, double> sm_deckPressureCoefficientDecTable =
          new ConcurrentDecisionTable<EnumExposedDeckLocation, double>
          {
            {EnumExposedDeckLocation.F30P,2.25 },
            {EnumExposedDeckLocation.F70P,0.5 },
            {EnumExposedDeckLocation.A30S,2.25 },
            {EnumExposedDeckLocation.F30S,2.25 },
            {EnumExposedDeckLocation.A70S,0.5 },
            {EnumExposedDeckLocation.A30P,2.25 },
            {EnumExposedDeckLocation.F70S,0.5 },
            {EnumExposedDeckLocation.A70P,0.5 },
          };

    /// <summary>
    /// One minimum-pressure coefficient per freeboard type. For example, SummerFreeboard gives 13
    /// and WinterNorthAtlanticFreeboard gives 38. Freeboard types not listed have no entry.
    /// </summary>
    private static ConcurrentDecisionTable<FreeboardType, double> sm_pdMinCoefficientDecTable =
      new ConcurrentDecisionTable<FreeboardType, double>
      {
        { FreeboardType.WinterNorthAtlanticFreeboard, 38 },
        {FreeboardType.SummerFreeboard, 13 },
        {FreeboardType.WinterFreeboard, 24},
        {FreeboardType.TropicalFreeboard, 18},
        {FreeboardType.SouthDryCargoFreeboard, 23},
      };

    private static ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, FpDelegate> sm_fpDecTable =
      new ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, FpDelegate>
      {
            { Tuple.Create(AssessmentType.Stiff, EnumLoadCase.SagLevel), EvaluateFpForSagLevelForIntactStiff },
            { Tuple.Create(AssessmentType.Stiff, EnumLoadCase.FlexureLevel), EvaluateFpForFlexureLevelForIntactStiff },
            { Tuple.Create(AssessmentType.Fatigue, EnumLoadCase.SagLevel), EvaluateFpForSagLevelForFatigue},
            { Tuple.Create(AssessmentType.Fatigue, EnumLoadCase.FlexureLevel), EvaluateFpForFlexureLevelForFatigue},
            { Tuple.Create(AssessmentType.Plt, EnumLoadCase.FlexureLevel), EvaluateFpForFlexureLevelForFatigue },
      };

    /// <summary>
    /// Each length is caught by exactly one row: up to length02 inclusive, strictly between
    /// length02 and length07, and from length07 up. The boundaries are consistent only while
    /// length02 is less than length07. If the order flips, some lengths match no row or match two.
    /// </summary>
    static Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, FfbDelegate> sm_ffbRangeExpTable =
      new Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, FfbDelegate>
      {
          { x => x <= length02, FfbForLength02 },
          { x => x > length02 && x < length07, FfbForLength02To07 },
          { x => x >= length07, FfbForLength07 },
      };

    /// <summary>
    /// The rows overlap. Length 300 with breadth 40 satisfies the fifth row, and length 500 with
    /// breadth 58 satisfies both the eighth and ninth rows. Which formula wins depends on how this
    /// table resolves several matches, so changing the row order may change results. Breadth above
    /// 15 with length 30 to 150 only matches up to 35, and lengths under 30 match no row at all.
    /// </summary>
    static Csrs.NonRuleCalculationsModule.RangeExpressionTable<C2Delegate, C2Delegate, FslDelegate> sm_fslRangeExpTable =
      new Csrs.NonRuleCalculationsModule.RangeExpressionTable<C2Delegate, C2Delegate, FslDelegate>
      {
          {(length, breadth) => length >= 30 && length <= 150, (length, breadth) => breadth <= 15, FslInPartLE30To150WithShipBreadthLE15},
          {(length, breadth) => length >= 30 && length <= 150, (length, breadth) => breadth > 15 && breadth <= 35, FslInPartLE30To150WithShipBreadthGT15},
          {(length, breadth) => length > 150 && length <= 250, (length, breadth) => breadth <= 35, FslInPartGT150LE250WithShipBreadthLE35},
          {(length, breadth) => length > 250, (length, breadth) => breadth <= 45, FslWithLengthGT250},
          {(length, breadth) => length > 150 && length <= 300, (length, breadth) => breadth > 35 && breadth <= 45, FslInPartGT150LE300WithShipBreadthGT35LE45},
          {(length, breadth) => length > 300, (length, breadth) => breadth <= 55, FslWithLengthGT300},
          {(length, breadth) => length >= 300 && length <= 500, (length, breadth) => breadth > 45 && breadth <= 55, FslInPartGE300LE500WithShipBreadthGT45LE55},
          {(length, breadth) => length > 500, (length, breadth) => breadth <= 60, FslWithLength500WithShipBreadthGT55LE60},
          {(length, breadth) => length >= 500, (length, breadth) => breadth > 55 && breadth <= 60, FslWithLength500WithShipBreadthGT55LE60},
          {(length, breadth) => length > 500, (length, breadth) => breadth > 60, FslWithLengthGT500WithShipBreadthGT60},
          {(length, breadth) => length >= 500, (length, breadth) => breadth > 60, FslWithLengthGT500WithShipBreadthGT60},
          {(length, breadth) => length > 300 && length <= 500, (length, breadth) => breadth > 45 && breadth <= 55, FslInPartGT300LE500WithShipBreadthGT45LE55},
          {(length, breadth) => length >= 500, (length, breadth) => breadth > 45 && breadth <= 55, FslInPartGT300LE500WithShipBreadthGT45LE55}
      };



    /// <summary>
    /// Only DryCargo and OreSolidCargo have a csl formula. Ballast, empty hold and liquid contents
    /// that appear in the psl table have no counterpart here.
    /// </summary>
    private static ConcurrentDecisionTable<ContentType, CslDelegate> sm_cslDecTable =
          new ConcurrentDecisionTable<ContentType, CslDelegate>
          {
            {ContentType.DryCargo, CslForDryCargo},
            {ContentType.OreSolidCargo, CslForOreSolidCargo},
          };

    /// <summary>
    /// Covers the six content types used for psl, each with its own delegate.
    /// </summary>
    private static ConcurrentDecisionTable<ContentType, PslFatigueDelegate> sm_pslDecTable =
          new ConcurrentDecisionTable<ContentType, PslFatigueDelegate>
          {
            {ContentType.Ballast, PslForBallast},
            {ContentType.DryCargo, PslForDryCargo},
            {ContentType.EmptyHold, PslForEmptyHold},
            {ContentType.LiquidMudOther, PslForLiquidMudOther},
            {ContentType.OreSolidCargo, PslForOreSolidCargo},
            {ContentType.UpToFourCompartments, PslForUpToFourCompartments},
          };

    /// <summary>
    /// All lookup tables are static and shared by every instance, so the constructor holds no
    /// state.
    /// </summary>
    public ExternalLoadFormula_Oct2011()
    {
    }
  }
}
