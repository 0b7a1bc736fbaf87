/*
 * Builds a static lookup from an assessment type and load case to a piecewise table of Ka
 * formulas, filling it once, the first time initkaDecTable runs. Each table splits the range 0 to
 * 1 into bands, and each band holds a lambda of y, ft, fyb, fxl and Cb. Several load-case keys
 * share one table instance. The bands are written so that, with fxl set to a band edge, the
 * formulas on either side give the same value. In the load cases that need it, the sign of y picks
 * between two formulas.
 */
using System;
using System.Collections.Concurrent;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The Ka values are based on figures that may be found at the
    /// web site: http://www.mardep.gov.hk/en/msin/pdf/ms3_3.pdf
    /// </summary>
    public partial class ExternalLoadFormula_Oct2011
    {
        /// <summary>
        /// Fills sm_kaDecTable with 22 keys (14 Ultimate, 8 Yielding) spread over 9 table
        /// instances, so it has to be called before the table is read.
        /// </summary>
        private static void initkaDecTable()
        {
            // Once the field is set, a repeat call does nothing and keeps the existing entries.
            if (sm_kaDecTable == null)
            {
                sm_kaDecTable = new ConcurrentDictionary<Tuple<AssessmentType, EnumLoadCase>, Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate>>();

                // Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate> one because it's used in all
                // cases that it is declared for.
                Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate> one;

                { // Hogging, Grounding         
                    // A new instance is needed for each block, because the previous table is still
                    // referenced by its dictionary keys.
                    one = new Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate>();

                    // The upper bound is pulled down by the epsilon so that 0.15 is not shared
                    // with the next band. At fxl = 0.15, (20/9)*0.15 is 1/3, the bracket reduces
                    // to 2/3, and the result is (0.5+ft)*2/3 + (2/3)*(1-ft) = 1, matching the
                    // middle band. A negative fyb gives NaN from Math.Sqrt.
                    one.addRangeRule(0, 0.15 - Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 
                        (y, ft, fyb, fxl, Cb) => (0.5 + ft) * (3.0 - 2.0 * Math.Sqrt(fyb) - (20.0 / 9.0) * fxl * (7.0 - 6.0 * Math.Sqrt(fyb))) + (2.0 / 3.0) * (1.0 - ft));
                    one.addRangeRule(0.15, 0.7 - Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 
                        (y, ft, fyb, fxl, Cb) => 1.0);
                    // At fxl = 0.7 the leading factor (fxl - 0.7) is zero, so the value is 1.0,
                    // matching the middle band. Cb is used only here, and with Cb = 0 the double
                    // division yields an infinite or NaN value rather than an exception.
                    one.addRangeRule(0.7, 1, (y, ft, fyb, fxl, Cb) => 1.0 + (fxl - 0.7) * (15.0 * ft - 5.83 + 2 * (1.0 - fyb) * (18.0 / Cb * ft * (fxl - 0.7) - 0.25 * (2.0 - ft))));

                    // Hog and Hog2 share the same object, so any later change to this table
                    // affects both keys.
                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Ultimate, EnumLoadCase.EnumHog), one);
                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Ultimate, EnumLoadCase.EnumHog2), one);

                    // Grounding cases reuse the Hog table unchanged, giving four keys on one
                    // instance.
                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Ultimate, EnumLoadCase.EnumGround), one);
                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Ultimate, EnumLoadCase.EnumGround2), one);
                }

                { // Hogging, Grounding AccDam
                    one = new Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate>();

                    // At fxl = 0.2 the factor (1 - 5*fxl) is zero, so the band ends at 1.0.
                    one.addRangeRule(0, .2 - Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 
                        (y, ft, fyb, fxl, Cb) => 1.0 + (3.75 - 2.0 * ft) * (1.0 - 5.0 * fxl) * (1.0 - fyb));
                    one.addRangeRule(.2, .9 - Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 
                        (y, ft, fyb, fxl, Cb) => 1.0);
                    // At fxl = 0.9 this gives 1.0, and it rises linearly to 1 + 2*(1 - fyb) at fxl
                    // = 1.
                    one.addRangeRule(.9, 1, (y, ft, fyb, fxl, Cb) => 1.0 + 20.0 * (1 - fyb) * (fxl - 0.9));

                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Ultimate, EnumLoadCase.EnumHogAccDam), one);
                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Ultimate, EnumLoadCase.EnumHogAccDam2), one);
                }

                { // Sagging AccDam
                    one = new Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate>();

                    // In this block the band edges are kept apart by raising the next band's lower
                    // bound, so 0.2 belongs to this rule. Both y branches carry the factor (1 -
                    // 5*fxl), so both give 1.0 at fxl = 0.2.
                    one.addRangeRule(0, .2, (y, ft, fyb, fxl, Cb) => y >= 0 ? 1.0 + 3.5 * (1 - fyb) * (1 - 5.0 * fxl) : 1.0 + (3.5 - (4.0 * ft - 0.5) * fyb) * (1.0 - 5.0 * fxl));
                    one.addRangeRule(.2 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, .8, (y, ft, fyb, fxl, Cb) => 1.0);
                    // For y >= 0 the value is a flat 1. For y < 0, (5*fxl - 4) is zero at 0.8 and
                    // is 1 at fxl = 1, giving 1 + 4*(1 - ft)*fyb.
                    one.addRangeRule(.8 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1, 
                        (y, ft, fyb, fxl, Cb) => (y >= 0) ? 1 : (1.0 + 4.0 * (1 - ft) * (5.0 * fxl - 4) * fyb));

                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Ultimate, EnumLoadCase.EnumSagAccDam), one);
                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Ultimate, EnumLoadCase.EnumSagAccDam2), one);
                }

                { // Sagging, Hogging AccDam
                    one = new Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate>();

                    // This block mirrors the Sagging AccDam block with the y branches swapped, so
                    // the formula used for y >= 0 there is used for y < 0 here.
                    one.addRangeRule(0, .2, (y, ft, fyb, fxl, Cb) => y >= 0 ? 1.0 + (3.5 - (4.0 * ft - 0.5) * fyb) * (1.0 - 5.0 * fxl) : 1.0 + 3.5 * (1 - fyb) * (1 - 5.0 * fxl));
                    one.addRangeRule(.2 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, .8, (y, ft, fyb, fxl, Cb) => 1.0);
                    // The end band is likewise swapped: y >= 0 now gets the rising formula and y <
                    // 0 stays at 1.0.
                    one.addRangeRule(.8 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1, 
                        (y, ft, fyb, fxl, Cb) => (y >= 0) ? (1.0 + 4.0 * (1 - ft) * (5.0 * fxl - 4) * fyb) : 1.0);

                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Ultimate, EnumLoadCase.EnumSagAccDam3), one);
                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Ultimate, EnumLoadCase.EnumSagAccDam4), one);
                }

                { // STextHogging, STextHogging2
                    one = new Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate>();

                    one.addRangeRule(0, .2 - Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 
                        (y, ft, fyb, fxl, Cb) =>
                        {
                            // For y >= 0 the fyb term only scales the excess, so at fyb = 1 the
                            // band is a flat 1.0.
                            if (y >= 0)
                                return 1.0 + 3.0 * (2 - ft) * (1.0 - 5.0 * fxl) * (1.0 - fyb);
                            else
                                return 1.0 + 3.0 * (2 - ft) * (1.0 - 5.0 * fxl) + (28 * fxl - 5 + 3 * ft * (1 - 5 * fxl)) * fyb;
                        });
                    one.addRangeRule(.2 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, .5, 
                        (y, ft, fyb, fxl, Cb) => (y >= 0) ? 1.0 : (1 + (1 - 2 * fxl) * fyb));
                    // At fxl = 0.5 both this band and the previous one give 1.0 for y < 0. At 0.8
                    // this band gives 1 + 0.9*fyb.
                    one.addRangeRule(.5 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, .8, 
                        (y, ft, fyb, fxl, Cb) => (y >= 0) ? 1.0 : (1 + 1.5 * (2 * fxl - 1) * fyb));
                    one.addRangeRule(.8 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1,
                        (y, ft, fyb, fxl, Cb) =>
                        {
                            // Every SharedHolder001 term is multiplied by (fxl - 0.8), so at fxl =
                            // 0.8 it drops out. The y >= 0 branch then gives 1.0, and the y < 0
                            // branch gives 1 + 1.5*0.6*fyb = 1 + 0.9*fyb, matching the band below.
                            if (y >= 0)
                                return 1.0 + (fxl - 0.8) * (1.0 - fyb) * Singletons.SharedHolder001.Invoke(ft, fxl);
                            else
                                return 1.0 + (1.5 * (2 * fxl - 1) - (fxl - 0.8) * Singletons.SharedHolder001.Invoke(ft, fxl)) * fyb + (fxl - 0.8) * Singletons.SharedHolder001.Invoke(ft, fxl);
                        });

                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Ultimate, EnumLoadCase.EnumSTextHogging), one);
                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Ultimate, EnumLoadCase.EnumSTextHogging2), one);
                }

                { // STextSagging, STextSagging2
                    one = new Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate>();

                    // The formulas are the STextHogging ones with the y branches exchanged, so a
                    // change to one block normally needs the mirrored change here.
                    one.addRangeRule(0, .2 - Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 
                        (y, ft, fyb, fxl, Cb) =>
                        {
                            if (y >= 0)
                                return 1.0 + 3.0 * (2 - ft) * (1.0 - 5.0 * fxl) + (28 * fxl - 5 + 3 * ft * (1 - 5 * fxl)) * fyb;
                            else
                                return 1.0 + 3.0 * (2 - ft) * (1.0 - 5.0 * fxl) * (1.0 - fyb);
                        });
                    // Here y >= 0 carries the fyb term and y < 0 stays at 1.0, the reverse of the
                    // STextHogging middle bands.
                    one.addRangeRule(.2 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, .5, (y, ft, fyb, fxl, Cb) => ((y >= 0) ? 1.0 + (1 - 2 * fxl) * fyb : 1.0));
                    one.addRangeRule(.5 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, .8, (y, ft, fyb, fxl, Cb) => ((y >= 0) ? 1.0 + 1.5 * (2 * fxl - 1) * fyb : 1.0));
                    one.addRangeRule(.8 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1,
                        (y, ft, fyb, fxl, Cb) =>
                        {
                            if (y >= 0)
                                return 1.0 + (1.5 * (2 * fxl - 1) - (fxl - 0.8) * Singletons.SharedHolder001.Invoke(ft, fxl)) * fyb + (fxl - 0.8) * Singletons.SharedHolder001.Invoke(ft, fxl);
                            else
                                return 1.0 + (fxl - 0.8) * (1.0 - fyb) * Singletons.SharedHolder001.Invoke(ft, fxl);
                        });

                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Ultimate, EnumLoadCase.EnumSTextSagging), one);
                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Ultimate, EnumLoadCase.EnumSTextSagging2), one);
                }

                { // Web Shear: HogFlexure; SagFlexure
                    one = new Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate>();

                    // At fxl = 0.2 the fxl term becomes (1+ft)*fyb - 3*ft, which cancels 3*ft -
                    // (1+ft)*fyb, leaving exactly 1.0.
                    one.addRangeRule(0, 0.2 - Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, (y, ft, fyb, fxl, Cb) => 1.0 + 3 * ft - (1 + ft) * fyb + (5 * (1 + ft) * fyb - 15 * ft) * fxl);
                    one.addRangeRule(0.2, 0.6 - Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, (y, ft, fyb, fxl, Cb) => 1.0);
                    // At fxl = 0.6 every term after the leading 1.0 is multiplied by zero.
                    one.addRangeRule(0.6, 1, (y, ft, fyb, fxl, Cb) => 1.0 + (fxl - 0.6) * ((13.5 - 3.5 * ft) * fyb + (14.5 * ft - 17) + 40 * (1 - fyb) * (fxl - 0.6)));

                    // These web-shear formulas are stored under Yielding, so the same load case
                    // can resolve to different tables depending on the assessment type.
                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Yielding, EnumLoadCase.EnumHog), one);
                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Yielding, EnumLoadCase.EnumHog2), one);
                }

                { // WebShear: HogFlexureAccDam; SagFlexureAccDam
                    one = new Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate>();

                    // This has the same shape as the Ultimate HogAccDam formula but uses 3.5 where
                    // that one uses 3.75.
                    one.addRangeRule(0, .2 - Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 
                        (y, ft, fyb, fxl, Cb) => 1.0 + (3.5 - 2.0 * ft) * (1.0 - 5.0 * fxl) * (1.0 - fyb));
                    one.addRangeRule(.2, .9 - Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 
                        (y, ft, fyb, fxl, Cb) => 1.0);
                    // This has a smaller slope than the Ultimate end band (15 against 20), and it
                    // still starts from 1.0 at fxl = 0.9.
                    one.addRangeRule(.9, 1, (y, ft, fyb, fxl, Cb) => 1.0 + 15.0 * (1 - fyb) * (fxl - 0.9));

                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Yielding, EnumLoadCase.EnumHogAccDam), one);
                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Yielding, EnumLoadCase.EnumHogAccDam2), one);
                }

                { // WebShear: SagFlexureAccDam, HogFlexureAccDam
                    one = new Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate>();

                    // At fxl = 0.2, for y >= 0, (10*ft - 17.5)*0.2 = 2*ft - 3.5 cancels the
                    // constant, giving 1. For y < 0 the fyb terms -1.5*fyb and 7.5*fyb*0.2 cancel
                    // in the same way, also giving 1.
                    one.addRangeRule(0, .2, (y, ft, fyb, fxl, Cb) => y >= 0 ? (1 + (3.5 - 2 * ft + (10 * ft - 17.5) * fxl) * (1 - fyb)) : 1 + (3.5 - 2 * ft - 1.5 * fyb) + (10 * ft - 17.5 + 7.5 * fyb) * fxl);
                    one.addRangeRule(.2 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, .8, (y, ft, fyb, fxl, Cb) => 1.0);
                    // For y < 0 this band rises to 1 + 2*(1 - ft)*fyb at fxl = 1, which is half
                    // the Ultimate Sagging AccDam slope.
                    one.addRangeRule(.8 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1, (y, ft, fyb, fxl, Cb) => y >= 0 ? 1.0 : (1 + 2 * (1 - ft) * (5 * fxl - 4) * fyb));

                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Yielding, EnumLoadCase.EnumSagAccDam), one);
                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Yielding, EnumLoadCase.EnumSagAccDam2), one);
                }

                { // WebShear: HogFlexureAccDam, SagFlexureAccDam
                    one = new Csrs.NonRuleCalculationsModule.RangeExpressionTable<double, KaDelegate>();

                    // This is the previous block with the y branches exchanged. It is stored under
                    // SagAccDam3 and SagAccDam4.
                    one.addRangeRule(0, .2, (y, ft, fyb, fxl, Cb) => y >= 0 ? 1 + (3.5 - 2 * ft - 1.5 * fyb) + (10 * ft - 17.5 + 7.5 * fyb) * fxl : (1 + (3.5 - 2 * ft + (10 * ft - 17.5) * fxl) * (1 - fyb)));
                    one.addRangeRule(.2 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, .8, (y, ft, fyb, fxl, Cb) => 1.0);
                    // Here the rising end formula applies to y >= 0, and y < 0 stays at 1.0.
                    one.addRangeRule(.8 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1, (y, ft, fyb, fxl, Cb) => y >= 0 ? 1.0 + 2 * (1 - ft) * (5 * fxl - 4) * fyb : 1.0);

                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Yielding, EnumLoadCase.EnumSagAccDam3), one);
                    sm_kaDecTable.TryAdd(Tuple.Create(AssessmentType.Yielding, EnumLoadCase.EnumSagAccDam4), one);
                }
            }

        }
    }
}
