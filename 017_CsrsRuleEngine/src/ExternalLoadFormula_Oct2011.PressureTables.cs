/*
 * Builds shared static lookup tables and gives small formula helpers for pressure calculations.
 * Coefficient tables are keyed by exposed deck location, freeboard type or content type. Another
 * table maps an (assessment type, load case) pair to a formula delegate. Two range tables pick a
 * piecewise formula by the band that holds an input value. Each Init method fills its static field
 * only while that field is null, so it must run before the field is read, and later calls leave
 * the table as it is. The public helpers are stateless and work on their arguments alone.
 */
using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.NonRuleCalculationsModule;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    public partial class ExternalLoadFormula_Oct2011
    {
        #region InitDecTable Methods

        #region Construction Load Manual July 2015
        /// <summary>
        /// Maps each superdeck band to a coefficient that falls as the band rises, from 1.0 for the
        /// lowest band to 0.1 for the highest. A location key with no entry has no coefficient
        /// here.
        /// </summary>
        private static void InitDeckPressureCoefficientDecTable()
        {
            if (sm_deckPressureCoefficientDecTable == null)
            {
                sm_deckPressureCoefficientDecTable = new ConcurrentDecisionTable<EnumExposedDeckLocation, double>();

                sm_deckPressureCoefficientDecTable.TryAdd(EnumExposedDeckLocation.Superdeck_Less_Than_0,     1.0);
                sm_deckPressureCoefficientDecTable.TryAdd(EnumExposedDeckLocation.Superdeck_0_To_5,          0.75);
                sm_deckPressureCoefficientDecTable.TryAdd(EnumExposedDeckLocation.Superdeck_5_To_10,         0.56);
                sm_deckPressureCoefficientDecTable.TryAdd(EnumExposedDeckLocation.Superdeck_10_To_15,        0.42);
                sm_deckPressureCoefficientDecTable.TryAdd(EnumExposedDeckLocation.Superdeck_15_To_20,        0.32);
                sm_deckPressureCoefficientDecTable.TryAdd(EnumExposedDeckLocation.Superdeck_20_To_25,        0.25);
                sm_deckPressureCoefficientDecTable.TryAdd(EnumExposedDeckLocation.Superdeck_25_To_30,        0.2);
                sm_deckPressureCoefficientDecTable.TryAdd(EnumExposedDeckLocation.Superdeck_30_To_35,        0.15);
                sm_deckPressureCoefficientDecTable.TryAdd(EnumExposedDeckLocation.Superdeck_35_Or_Greater,   0.1);
            }
        }

        /// <summary>
        /// Deep, Intermediate and Tropical share one coefficient, and Shelter has a smaller one.
        /// </summary>
        private static void InitPdminCoefficientDecTable()
        {
            if (sm_pdMinCoefficientDecTable == null)
            {
                sm_pdMinCoefficientDecTable = new ConcurrentDecisionTable<FreeboardType, double>();
                sm_pdMinCoefficientDecTable.TryAdd(FreeboardType.Deep, 0.356);
                sm_pdMinCoefficientDecTable.TryAdd(FreeboardType.Intermediate, 0.356);
                sm_pdMinCoefficientDecTable.TryAdd(FreeboardType.Tropical, 0.356);
                sm_pdMinCoefficientDecTable.TryAdd(FreeboardType.Shelter, 0.0726);
            }
        }

        /// <summary>
        /// Every key uses AssessmentType.Construction, and load cases with the same formula share
        /// that formula. Each delegate takes (ft, l, b), but no formula reads all three.
        /// </summary>
        private static void InitFpDecTable()
        {
            if (sm_fpDecTable == null)
            {
                sm_fpDecTable = new ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, FpDelegate>();

                // Internal tank and framing cases read ft and l only. Example: ft = 1 and l = 200
                // give 0.21 + 0.02 + 2 * 200 * 1e-5 = 0.234.
                sm_fpDecTable.TryAdd(Tuple.Create(AssessmentType.Construction, EnumLoadCase.Construction_Internal_TankBWLCondition), (ft, l, b) =>
                {
                    return 0.21 + 0.02 * ft + (6 - 4 * ft) * l * Math.Pow(10, -5);
                });

                sm_fpDecTable.TryAdd(Tuple.Create(AssessmentType.Construction, EnumLoadCase.Construction_Internal_TankALCondition), (ft, l, b) =>
                {
                    return 0.21 + 0.02 * ft + (6 - 4 * ft) * l * Math.Pow(10, -5);
                });

                sm_fpDecTable.TryAdd(Tuple.Create(AssessmentType.Construction, EnumLoadCase.Construction_Internal_SIERASLongitudinalStiffeners), (ft, l, b) =>
                {
                    return 0.21 + 0.02 * ft + (6 - 4 * ft) * l * Math.Pow(10, -5);
                });

                sm_fpDecTable.TryAdd(Tuple.Create(AssessmentType.Construction, EnumLoadCase.Construction_Internal_GeneralFraming), (ft, l, b) =>
                {
                    return 0.21 + 0.02 * ft + (6 - 4 * ft) * l * Math.Pow(10, -5);
                });

                // Transverse bulkhead cases read ft and b only. Example: ft = 1 and b = 40 give
                // 0.21 + 0.04 - 10 * 40 * 1e-4 = 0.21.
                sm_fpDecTable.TryAdd(Tuple.Create(AssessmentType.Construction, EnumLoadCase.Construction_Internal_TransverseBulkheadLowerSpaceLevel1), (ft, l, b) =>
                {
                    return 0.21 + 0.04 * ft - (12 * ft - 2) * b * Math.Pow(10, -4);
                });

                sm_fpDecTable.TryAdd(Tuple.Create(AssessmentType.Construction, EnumLoadCase.Construction_Internal_TransverseBulkheadLowerSpaceLevel2), (ft, l, b) =>
                {
                    return 0.21 + 0.04 * ft - (12 * ft - 2) * b * Math.Pow(10, -4);
                });

                sm_fpDecTable.TryAdd(Tuple.Create(AssessmentType.Construction, EnumLoadCase.Construction_Internal_TransverseBulkheadWLCondition), (ft, l, b) =>
                {
                    return 0.21 + 0.04 * ft - (12 * ft - 2) * b * Math.Pow(10, -4);
                });

                // External cases read ft alone, so l and b have no effect. Example: ft = 1 gives
                // 0.2 + 24e-3 = 0.224.
                sm_fpDecTable.TryAdd(Tuple.Create(AssessmentType.Construction, EnumLoadCase.Construction_External_BWLCondition), (ft, l, b) =>
                {
                    return 0.2 + (8 + 16 * ft) * Math.Pow(10, -3);
                });

                sm_fpDecTable.TryAdd(Tuple.Create(AssessmentType.Construction, EnumLoadCase.Construction_External_ALCondition), (ft, l, b) =>
                {
                    return 0.2 + (8 + 16 * ft) * Math.Pow(10, -3);
                });

                sm_fpDecTable.TryAdd(Tuple.Create(AssessmentType.Construction, EnumLoadCase.Construction_External_SIERASLongitudinalStiffeners), (ft, l, b) =>
                {
                    return 0.2 + (8 + 16 * ft) * Math.Pow(10, -3);
                });

                sm_fpDecTable.TryAdd(Tuple.Create(AssessmentType.Construction, EnumLoadCase.Construction_External_GeneralFraming), (ft, l, b) =>
                {
                    return 0.2 + (8 + 16 * ft) * Math.Pow(10, -3);
                });

                // Slamming cases read ft and b. Example: ft = 1 and b = 40 give 0.25 - 0.02 + 3 *
                // 40 * 1e-4 = 0.242.
                sm_fpDecTable.TryAdd(Tuple.Create(AssessmentType.Construction, EnumLoadCase.Construction_External_ExternalPlatingWLConditionSlammingLoadA), (ft, l, b) =>
                {
                    return 0.25 - 0.02 * ft + (12 * ft - 9) * b * Math.Pow(10, -4);
                });

                sm_fpDecTable.TryAdd(Tuple.Create(AssessmentType.Construction, EnumLoadCase.Construction_External_ExternalPlatingWLConditionSlammingLoadB), (ft, l, b) =>
                {
                    return 0.25 - 0.02 * ft + (12 * ft - 9) * b * Math.Pow(10, -4);
                });

                sm_fpDecTable.TryAdd(Tuple.Create(AssessmentType.Construction, EnumLoadCase.Construction_External_ExternalPlatingWLConditionSlammingLoadC), (ft, l, b) =>
                {
                    return 0.25 - 0.02 * ft + (12 * ft - 9) * b * Math.Pow(10, -4);
                });

                sm_fpDecTable.TryAdd(Tuple.Create(AssessmentType.Construction, EnumLoadCase.Construction_External_ExternalPlatingWLConditionSlammingLoadD), (ft, l, b) =>
                {
                    return 0.25 - 0.02 * ft + (12 * ft - 9) * b * Math.Pow(10, -4);
                });
            }
        }

        /// <summary>
        /// Makes a piecewise-linear function of xl: 0.55 up to 0.9, then rising to 1.0 at xl = 1.0
        /// and held there. The pieces meet: the second band gives 0.9 at 0.9875, and the third
        /// gives 1.0 at 1.0.
        /// </summary>
        private static void InitFfbExpTable()
        {
            if (sm_ffbRangeExpTable == null)
            {
                sm_ffbRangeExpTable = new RangeExpressionTable<double, FfbDelegate>();

                sm_ffbRangeExpTable.AddExpression(double.MinValue, 0.9e0, xl =>
                {
                    return 0.55e0;
                });

                // Each lower bound is raised by CGD.sm_rangeExpTableEpsilon so that a boundary
                // value falls in only one band. Example: xl = 0.95 gives 4 * 0.05 + 0.55 = 0.75.
                sm_ffbRangeExpTable.AddExpression(0.9e0 + CGD.sm_rangeExpTableEpsilon, 0.9875e0, xl =>
                {
                    return 4.00e0 * (xl - 0.9e0) + 0.55e0;
                });

                sm_ffbRangeExpTable.AddExpression(0.9875e0 + CGD.sm_rangeExpTableEpsilon, 1.0e0, xl =>
                {
                    // Example: xl = 0.99 gives 8 * 0.0025 + 0.9 = 0.92.
                    return 8.00e0 * (xl - 0.9875e0) + 0.9;
                });

                sm_ffbRangeExpTable.AddExpression(1.0e0 + CGD.sm_rangeExpTableEpsilon, double.MaxValue, xl =>
                {
                    return 1.0e0;
                });
            }
        }

        /// <summary>
        /// Band bounds are formulas of c2, so the band edges move with c2. Example with c2 = 0.2:
        /// fxl below 0.5 gives 0, fxl between 0.5 and 0.7 ramps up to 1, fxl up to 0.85 gives 1,
        /// and fxl above that falls back, reaching 0.5 at fxl = 1.
        /// </summary>
        private static void InitFslExpTable()
        {
            if (sm_fslRangeExpTable == null)
            {
                sm_fslRangeExpTable = new RangeExpressionTable<C2Delegate, C2Delegate, FslDelegate>();

                sm_fslRangeExpTable.AddExpression(new RangeExpressionTable<C2Delegate, C2Delegate, FslDelegate>.MinimumFormula(c2 =>
                    {
                        return double.MinValue;
                    }),
                    new RangeExpressionTable<C2Delegate, C2Delegate, FslDelegate>.MaximumFormula(c2 =>
                    {
                        return 0.5;
                    }),
                    (fxl, c2) =>
                    {
                        return 0.0;
                    });

                sm_fslRangeExpTable.AddExpression(new RangeExpressionTable<C2Delegate, C2Delegate, FslDelegate>.MinimumFormula(c2 =>
                {
                    return 0.5;
                }), new RangeExpressionTable<C2Delegate, C2Delegate, FslDelegate>.MaximumFormula(c2 =>
                {
                    return 0.5 + c2;
                }),
                (fxl, c2) =>
                {
                    // The check on zero avoids dividing by zero. When c2 is 0 this band has no
                    // width anyway. Example: c2 = 0.2 and fxl = 0.6 give 0.1 / 0.2 = 0.5.
                    return c2 != 0.0 ? (fxl - 0.5) / c2 : 0.0;
                });

                sm_fslRangeExpTable.AddExpression(new RangeExpressionTable<C2Delegate, C2Delegate, FslDelegate>.MinimumFormula(c2 =>
                {
                    return 0.5 + c2;
                }),
                new RangeExpressionTable<C2Delegate, C2Delegate, FslDelegate>.MaximumFormula(c2 =>
                {
                    return 0.65 + c2;
                }),
                (fxl, c2) =>
                {
                    return 1.0;
                });

                sm_fslRangeExpTable.AddExpression(new RangeExpressionTable<C2Delegate, C2Delegate, FslDelegate>.MinimumFormula(c2 =>
                {
                    return 0.65 + c2;
                }),
                new RangeExpressionTable<C2Delegate, C2Delegate, FslDelegate>.MaximumFormula(c2 =>
                {
                    return double.MaxValue;
                }),
                (fxl, c2) =>
                {
                    // At the lower edge fxl = 0.65 + c2, so 1 - fxl = 0.35 - c2 and the result is
                    // 1, which matches the band below. The check stops a division by zero when c2
                    // is 0.35.
                    return c2 != 0.35 ? 0.5*(1.0 + (1.0 - fxl)/(0.35 - c2)) : 0.5;
                });
            }
        }

        /// <summary>
        /// Liquid and LiquidLngMembrane use the same formula. Example: t / l = 0.03125 gives a
        /// fifth root of 0.5, so 5.95 - 5.25 = 0.7. An l of zero makes t / l infinite or NaN.
        /// </summary>
        private static void InitCslDecTable()
        {
            if (sm_cslDecTable == null)
            {
                sm_cslDecTable = new ConcurrentDecisionTable<ContentType, CslDelegate>();

                sm_cslDecTable.TryAdd(ContentType.Liquid, (l, t) =>
                    {
                        return 5.95 - 10.5 * Math.Pow(t / l, 0.2);
                    });
                
                sm_cslDecTable.TryAdd(ContentType.LiquidLngMembrane, (l, t) =>
                    {
                        return 5.95 - 10.5 * Math.Pow(t / l, 0.2);
                    });
            }
        }

        private static void InitPslDecTable()
        {
            if (sm_pslDecTable == null)
            {
                sm_pslDecTable = new ConcurrentDecisionTable<ContentType, PslFatigueDelegate>();

                // Liquid ignores csl_ft, d and ztop. Below l = 170 the formula grows with the
                // square root of l. From 170 up it uses a fixed factor of 130 scaled by exp(c1).
                sm_pslDecTable.TryAdd(ContentType.Liquid, delegate (double l, double fsl, double csl_ft, double csl_et, double c1, double d, double ztop)
                    {
                        double pressure   = 0;

                        if (l < 170)
                        {
                            pressure = 10e0 * CGD.sm_g * Math.Sqrt(l) * fsl * csl_et;
                        }
                        else
                        {
                            pressure = 130e0 * CGD.sm_g * fsl * csl_et * Math.Exp(c1);
                        }

                        return pressure;
                    });

                sm_pslDecTable.TryAdd(ContentType.LiquidLngMembrane, delegate (double l, double fsl, double csl_ft, double csl_et, double c1, double d, double ztop)
                    {
                        double result   = 0;

                        if (l < 170)
                        {
                            // The membrane case takes the larger of two terms. The first is the
                            // csl_ft term less 1.25 * d * CGD.sm_g * ztop. The second is the plain
                            // csl_et term. So ztop and d can lower the first term but never push
                            // the result below the csl_et term.
                            result = Math.Max(10e0 * CGD.sm_g * Math.Sqrt(l) * fsl * (csl_ft) - 1.25 * d * CGD.sm_g * ztop, 10e0 * CGD.sm_g * Math.Sqrt(l) * fsl * (csl_et));
                        }
                        else
                        {
                            result = Math.Max(130e0 * CGD.sm_g * fsl * (csl_ft) * Math.Exp(c1) - 1.25 * d * CGD.sm_g * ztop, 130e0 * CGD.sm_g * fsl * (csl_et) * Math.Exp(c1));
                        }

                        return result;
                    });
            }
        }

        #endregion

        #endregion

        #region Custom Methods

        #region Construction Load Manual July 2015
        /// <summary>
        /// Raises any length under 110 to 110. For example, 90 becomes 110 and 150 stays 150.
        /// </summary>
        public static double ClampToMinimumLength(double l)
        {
            double outputL0 = (l < 110) ? 110 : l;

            return outputL0;
        }

        /// <summary>
        /// Gives twice the absolute offset divided by the breadth, capped at 1. For example, y = -5
        /// and bx = 40 give 0.25, while y = 30 gives 1.5, which is capped to 1.0. A bx of zero
        /// gives infinity, capped to 1, or NaN when y is also zero.
        /// </summary>
        public static double CappedBreadthRatio(Double y, Double bx)
        {
            double outputFyb = 0;

            outputFyb = Math.Min(Math.Abs(2 * y) / bx, 1.0);

            return outputFyb;
        }

        /// <summary>
        /// Uses the same math as CappedBreadthRatio with b as the divisor.
        /// </summary>
        public static double Fybl(Double y, Double b)
        {
            double outputFybl = 0;

            outputFybl = Math.Min(Math.Abs(2 * y) / b, 1.0);

            return outputFybl;
        }

        /// <summary>
        /// Gives pressure linear in depth below tlc, and zero for any z above tlc. Example: z = 2,
        /// tlc = 10 and density 1.025 give 1.025 * CGD.sm_g * 8.
        /// </summary>
        public static double HydroStaticPressure_Ps(double z, double tlc, double density)
        {
            double outputPs = 0;

            outputPs = (z <= tlc) ? (density * CGD.sm_g * (tlc - z)) : 0;

            return outputPs;
        }

        #endregion

        #endregion
    }
}
