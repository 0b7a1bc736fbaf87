using System;

using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelEntities;

namespace Csrs.RuleEngine
{
  public partial class ExternalLoadFormula_Oct2011
  {

    /// <summary>
    /// Keys pair assessment type with load case; InitPwComponentDECTable fills it.
    /// </summary>
    static ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, PwComponentDelegate> sm_pwComponentDecTable;

    /// <summary>
    /// Keys pair load case with design load scenario; InitFnlDecTable fills it.
    /// </summary>
    protected static ConcurrentDecisionTable<Tuple<EnumLoadCase, EnumDesignLoadScenario>, FnlDelegate> sm_fnlDecTable;

    static ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, FyzDelegate> sm_fyzDecTable;

    static ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, FhDelegate> sm_fhDecTable;

    /// <summary>
    /// Keyed only by load case, so lambda does not vary with assessment type.
    /// </summary>
    static ConcurrentDecisionTable<EnumLoadCase, LamdaDelegate> sm_lamdaDecTable;

    /// <summary>
    /// Each value is a range table over a double. The ka delegate is chosen by that value within
    /// the table picked by assessment type and load case. No built piece fills it.
    /// </summary>
    static ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate>> sm_kaDecTable =
          new ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate>>();

    /// <summary>
    /// Each value interpolates linearly between fxl and kp delegates over a double; InitKpDecTable
    /// fills it.
    /// </summary>
    static ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, Csrs.NonRuleCalculationsModule.LinearInterpolation<double, FxlDelegate, KpDelegate>> sm_kpDecTable;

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
          new ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, FpDelegate>();

    static Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, FfbDelegate> sm_ffbRangeExpTable =
          new Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, FfbDelegate>();

    static Csrs.NonRuleCalculationsModule.RangeExpressionTable<C2Delegate, C2Delegate, FslDelegate> sm_fslRangeExpTable =
          new Csrs.NonRuleCalculationsModule.RangeExpressionTable<C2Delegate, C2Delegate, FslDelegate>();



    private static ConcurrentDecisionTable<ContentType, CslDelegate> sm_cslDecTable =
          new ConcurrentDecisionTable<ContentType, CslDelegate>();

    private static ConcurrentDecisionTable<ContentType, PslFatigueDelegate> sm_pslDecTable =
          new ConcurrentDecisionTable<ContentType, PslFatigueDelegate>();

    /// <summary>
    /// Fills the decision tables of the pieces once, before any formula reads them.
    /// </summary>
    static ExternalLoadFormula_Oct2011()
    {
      InitPwComponentDECTable();
      InitFnlDecTable();
      InitFyzDecTable();
      InitFhDecTable();
      InitLamdaDecTable();
      InitKpDecTable();
      InitPwDecTable();
      // The pressure tables of ExternalLoadFormula_Oct2011.PressureTables.cs, which the deck, slamming and bow impact formulas read.
      InitDeckPressureCoefficientDecTable();
      InitPdminCoefficientDecTable();
      InitFpDecTable();
      InitFfbExpTable();
      InitFslExpTable();
      InitCslDecTable();
      InitPslDecTable();
    }

    /// <summary>
    /// All lookup tables are static and shared by every instance, so the constructor holds no
    /// state.
    /// </summary>
    public ExternalLoadFormula_Oct2011()
    {
    }
  }
}
