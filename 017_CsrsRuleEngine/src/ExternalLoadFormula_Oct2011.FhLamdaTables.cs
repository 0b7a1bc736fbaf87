/*
 * Builds two static lookup tables for the October 2011 external load formula. The first maps an
 * assessment type and load case pair to a delegate that computes fh from ft. The second maps a
 * load case alone to a delegate that computes lamda from ft, a length l and tTheta. Each
 * initializer fills its table only while the static field is still null, so later calls keep the
 * existing entries. Every entry is a closure over fixed coefficients, and parameters a formula
 * does not use are ignored.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Formula for external loads when the edition is october 2011.
    /// </summary>
    public partial class ExternalLoadFormula_Oct2011
    {
        #region Static Methods

        /// <summary>
        /// Initialize the fh decision table.
        /// </summary>
        private static void InitFhDecTable()
        {
            // Lazy guard: the table is built on the first call only, and a second call returns
            // without rebuilding or re-adding entries.
            if (sm_fhDecTable == null)
            {
                // The key is the pair of assessment type and load case, so the same load case can
                // map to different fh formulas under At and Avt.
                sm_fhDecTable = new ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, FhDelegate>();

                #region Load Case Normal
                // Uniform-uniform under At scales the linear term 1.21 - 0.66·ft by 3; for ft =
                // 0.5 this gives 3 × 0.88 = 2.64.
                sm_fhDecTable.TryAdd(

                    Tuple.Create<AssessmentType, EnumLoadCase>(
                        AssessmentType.At, EnumLoadCase.uniform_uniform_normal),
                    (ft) =>
                    {
                        return 3 * (1.21 - 0.66 * ft);
                    });

                // Uniform-zigzag under At uses the same factor of 3 as uniform-uniform, so both
                // cases give equal fh for equal ft.
                sm_fhDecTable.TryAdd(

                    Tuple.Create<AssessmentType, EnumLoadCase>(
                        AssessmentType.At, EnumLoadCase.uniform_zigzag_normal),
                    (ft) =>
                    {
                        return 3 * (1.21 - 0.66 * ft);
                    });

                // Zigzag-uniform under At lowers the multiplier to 2.4; for ft = 0.5 this gives
                // 2.4 × 0.88 = 2.112.
                sm_fhDecTable.TryAdd(

                    Tuple.Create<AssessmentType, EnumLoadCase>(
                        AssessmentType.At, EnumLoadCase.zigzag_uniform_normal),
                    (ft) =>
                    {
                        return 2.4 * (1.21 - 0.66 * ft);
                    });

                // Zigzag-zigzag under At shares the 2.4 multiplier with zigzag-uniform.
                sm_fhDecTable.TryAdd(

                    Tuple.Create<AssessmentType, EnumLoadCase>(
                        AssessmentType.At, EnumLoadCase.zigzag_zigzag_normal),
                    (ft) =>
                    {
                        return 2.4 * (1.21 - 0.66 * ft);
                    });

                // Golden cases return a constant, so the argument is named dummy and has no effect
                // on the result.
                sm_fhDecTable.TryAdd(

                    Tuple.Create<AssessmentType, EnumLoadCase>(
                        AssessmentType.At, EnumLoadCase.golden_golden_normal),
                    (dummy) =>
                    {
                        return 2.6;
                    });

                // Golden-silver under At uses the same constant 2.6 as golden-golden.
                sm_fhDecTable.TryAdd(

                    Tuple.Create<AssessmentType, EnumLoadCase>(
                        AssessmentType.At, EnumLoadCase.golden_silver_normal),
                    (dummy) =>
                    {
                        return 2.6;
                    });

                // Avt entries use a multiplier of 2.75 on the same linear term; for ft = 0.5 this
                // gives 2.75 × 0.88 = 2.42.
                sm_fhDecTable.TryAdd(

                    Tuple.Create<AssessmentType, EnumLoadCase>(
                        AssessmentType.Avt, EnumLoadCase.uniform_uniform_normal),
                    (ft) =>
                    {
                        return 2.75 * (1.21 - 0.66 * ft);
                    });

                // Avt has no zigzag-uniform or zigzag-zigzag entry in this table, so a lookup for
                // those pairs finds no delegate here.
                sm_fhDecTable.TryAdd(

                    Tuple.Create<AssessmentType, EnumLoadCase>(
                        AssessmentType.Avt, EnumLoadCase.uniform_zigzag_normal),
                    (ft) =>
                    {
                        return 2.75 * (1.21 - 0.66 * ft);
                    });

                // Golden cases under Avt return 2.6, the same as under At, so for golden cases fh
                // does not depend on the assessment type.
                sm_fhDecTable.TryAdd(

                    Tuple.Create<AssessmentType, EnumLoadCase>(
                        AssessmentType.Avt, EnumLoadCase.golden_golden_normal),
                    (dummy) =>
                    {
                        return 2.6;
                    });

                sm_fhDecTable.TryAdd(

                    Tuple.Create<AssessmentType, EnumLoadCase>(
                        AssessmentType.Avt, EnumLoadCase.golden_silver_normal),
                    (dummy) =>
                    {
                        return 2.6;
                    });
                #endregion Load Case Normal

            }
        }

        /// <summary>
        /// Initialize Lamda decision table.
        /// </summary>
        private static void InitLamdaDecTable()
        {
            // Same lazy guard as the fh table: entries are added only when the field is still
            // null.
            if (sm_lamdaDecTable == null)
            {
                // Keyed by load case only, so lamda does not vary with the assessment type. Every
                // delegate takes (ft, l, tTheta) in that order, and each formula reads only the
                // arguments it needs.
                sm_lamdaDecTable = new ConcurrentDecisionTable<EnumLoadCase, LamdaDelegate>();

                #region Load Case Normal
                // Uniform and zigzag combinations all use 0.6·(1 + ft)·l; for ft = 0.5 and l = 10
                // this gives 0.6 × 1.5 × 10 = 9.
                sm_lamdaDecTable.TryAdd(
                    
                    EnumLoadCase.uniform_uniform_normal,
                    (ft, l, dummy) =>
                    {
                        return 0.6 * (1 + ft) * l;
                    });

                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.uniform_zigzag_normal,
                    (ft, l, dummy) =>
                    {
                        return 0.6 * (1 + ft) * l;
                    });

                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.zigzag_uniform_normal,
                    (ft, l, dummy) =>
                    {
                        return 0.6 * (1 + ft) * l;
                    });

                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.zigzag_zigzag_normal,
                    (ft, l, dummy) =>
                    {
                        return 0.6 * (1 + ft) * l;
                    });

                // Golden cases weight ft by two thirds. The 2.0 literal forces floating-point
                // division, whereas 2 / 3 in integers would be 0 and drop the ft term. For ft =
                // 0.5 and l = 10 this gives 0.6 × (1 + 1/3) × 10 = 8.
                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.golden_golden_normal,
                    (ft, l, dummy) =>
                    {
                        return 0.6 * (1 + 2.0 / 3 * ft) * l;
                    });

                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.golden_silver_normal,
                    (ft, l, dummy) =>
                    {
                        return 0.6 * (1 + 2.0 / 3 * ft) * l;
                    });

                // The thermal-x cases ignore ft and l and depend only on tTheta squared, scaled by
                // CGD.sm_g divided by twice CGD.sm_pi.
                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.thermalx_1case_thermalx_1case_normal,
                    (dummy1, dummy2, tTheta) =>
                    {
                        return CGD.sm_g / (2 * CGD.sm_pi) * Math.Pow(tTheta, 2);
                    });

                // The four two-case thermal-x variants (increase and decrease in either order)
                // share the single-case formula, so the order of increase and decrease does not
                // change lamda.
                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.thermalx_2case_1increase_thermalx_2case_1increase_normal,
                    (dummy1, dummy2, tTheta) =>
                    {
                        return CGD.sm_g / (2 * CGD.sm_pi) * Math.Pow(tTheta, 2);
                    });

                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.thermalx_2case_1decrease_thermalx_2case_1decrease_normal,
                    (dummy1, dummy2, tTheta) =>
                    {
                        return CGD.sm_g / (2 * CGD.sm_pi) * Math.Pow(tTheta, 2);
                    });

                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.thermalx_2case_1increase_thermalx_2case_1decrease_normal,
                    (dummy1, dummy2, tTheta) =>
                    {
                        return CGD.sm_g / (2 * CGD.sm_pi) * Math.Pow(tTheta, 2);
                    });

                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.thermalx_2case_1decrease_thermalx_2case_1increase_normal,
                    (dummy1, dummy2, tTheta) =>
                    {
                        return CGD.sm_g / (2 * CGD.sm_pi) * Math.Pow(tTheta, 2);
                    });

                // The thermal-y golden cases use 0.2·(1 + 2·ft)·l; for ft = 0.5 and l = 10 this
                // gives 0.2 × 2 × 10 = 4.
                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.golden_golden_thermaly_1case_normal,
                    (ft, l, dummy) =>
                    {
                        return 0.2 * (1 + 2 * ft) * l;
                    });

                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.golden_silver_thermaly_1case_normal,
                    (ft, l, dummy) =>
                    {
                        return 0.2 * (1 + 2 * ft) * l;
                    });

                // The two-case increase variants of thermal-y use the same formula as the
                // single-case entries above.
                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.golden_golden_thermaly_2case_1increase_normal,
                    (ft, l, dummy) =>
                    {
                        return 0.2 * (1 + 2 * ft) * l;
                    });

                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.golden_silver_thermaly_2case_1increase_normal,
                    (ft, l, dummy) =>
                    {
                        return 0.2 * (1 + 2 * ft) * l;
                    });

                // Sagging cases depend only on l: lamda = 0.45·l, for example 4.5 when l = 10,
                // whatever the ft or tTheta values.
                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.sagging_normal,
                    (dummy1, l, dummy2) =>
                    {
                        return 0.45 * l;
                    });

                // The uniform, zigzag and golden sagging variants all repeat 0.45·l, so the
                // pattern suffix does not change the result.
                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.sagging_uniform_normal,
                    (dummy1, l, dummy2) =>
                    {
                        return 0.45 * l;
                    });

                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.sagging_zigzag_normal,
                    (dummy1, l, dummy2) =>
                    {
                        return 0.45 * l;
                    });

                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.sagging_golden_normal,
                    (dummy1, l, dummy2) =>
                    {
                        return 0.45 * l;
                    });

                // Hogging cases also depend only on l but use 0.7; for l = 10 this gives 7.
                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.hogging_normal,
                    (dummy1, l, dummy2) =>
                    {
                        return 0.7 * l;
                    });

                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.hogging_uniform_normal,
                    (dummy1, l, dummy2) =>
                    {
                        return 0.7 * l;
                    });

                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.hogging_zigzag_normal,
                    (dummy1, l, dummy2) =>
                    {
                        return 0.7 * l;
                    });

                // This is the last hogging variant; all four hogging keys map to the same 0.7·l
                // closure.
                sm_lamdaDecTable.TryAdd(

                    EnumLoadCase.hogging_golden_normal,
                    (dummy1, l, dummy2) =>
                    {
                        return 0.7 * l;
                    });

                #endregion Load Case Normal

            }

        }
        #endregion Static Methods


    }
}
