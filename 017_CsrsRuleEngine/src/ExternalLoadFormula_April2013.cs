/*
 * Computes external sea loads for a hull load point: bottom slamming pressure Psl, the Fp and Kp
 * coefficients, the hydrodynamic pressure Pw and the dynamic deck pressure Pd. The static
 * constructor builds three static decision tables once, before the type is first used. The lookup
 * methods GetPsl, GetFp and PwKp read those tables and return 0.0 for any key that has no entry.
 * Pd passes through HydroDynamicPressure_Pw into the PwZLessEqualTLC that
 * ExternalLoadFormula_Oct2011 declares; that method combines the factor helpers into phs and
 * applies the base class's sm_pwDecTable. Most public methods also hand back their intermediate
 * factors through out parameters.
 */
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    using System;
    using System.Collections.Concurrent;
    using Common = Csrs.Common;

    /// <summary> ExternalLoadFormula_April2013 Class. </summary>
    public class ExternalLoadFormula_April2013 : ExternalLoadFormula_Oct2011
    {
        /// <summary>  Initializes static members of the <see cref="ExternalLoadFormula_April2013"/> class.
        ///  Type the static constructor is called before the first instance of the type is created
        ///  or any static members are referenced. </summary>
        static ExternalLoadFormula_April2013()
        {
            // Each lookup method reads its table without a null check, so all three tables must
            // exist before any call; the static constructor guarantees that. The three Init
            // methods can run in any order, since no table reads another while it is being built.
            InitPslDecTable();
            InitFpDecTable();
            InitKpDecTable();
        }

        /// <summary> Psl formula. </summary>
        private delegate double PslDelegate(double l, double fsl, double csl_ft, double csl_et, double c1, double d, double ztop, double z);

        #region Declare Variables

        /// <summary> The Psl decision table. </summary> 
        private static Common.StructuralObjects.ConcurrentDecisionTable<Common.CommonEntities.Enumeration.ContentType, PslDelegate> sm_pslDecisionTable;

        /// <summary> The Kp decision table. </summary> 
        private static Common.StructuralObjects.ConcurrentDecisionTable<Tuple<Common.CommonEntities.Enumeration.AssessmentType, Common.CommonEntities.Enumeration.EnumLoadCase>, NonRuleCalculationsModule.LinearInterpolation<double, ExternalLoadFormula_Oct2011.FxlDelegate, ExternalLoadFormula_Oct2011.KpDelegate>> sm_kpDecTable;

        /// <summary> The Fp decision table. </summary> 
        private static Common.StructuralObjects.ConcurrentDecisionTable<Tuple<Common.CommonEntities.Enumeration.AssessmentType, Common.CommonEntities.Enumeration.EnumLoadCase>, ExternalLoadFormula_Oct2011.FpDelegate> sm_fpDecTable;
        #endregion
        #region Init

        /// <summary>  Decide Psl value based on ContentType. </summary>
        private static void InitPslDecTable()
        {
            // Builds the table only while the field is null. The static constructor is the only
            // caller in this class, so the table is filled once per type load.
            if (sm_pslDecisionTable == null)
            {
                sm_pslDecisionTable = new Common.StructuralObjects.ConcurrentDecisionTable<
                    Common.CommonEntities.Enumeration.ContentType, PslDelegate>("sm_pslDecisionTable");

                // Only the empty and the full ballast tank are registered. Any other content type
                // finds no entry, and GetPsl returns 0 for it.
                sm_pslDecisionTable.TryAdd(
                    Common.CommonEntities.Enumeration.ContentType.EmptyBallastTank, (l, fsl, csl_ft, csl_et, c1, d, ztop, z) =>
                    {
                        // With l = 100 the first branch applies: 10*g*sqrt(100)*fsl*csl_et =
                        // 100*g*fsl*csl_et. Because 10*sqrt(169) = 130, the constant 130 used from
                        // l = 170 upward is about the size of the first branch's factor at the
                        // switch, and exp(c1) then scales it. This formula ignores csl_ft, d, ztop
                        // and z. When csl_et is 0, as BtmSlammingPressure_Psl leaves it if tfe is
                        // not below 0.045*l, the result is 0.
                        return l < 170.0 ? (10.0 * CGD.sm_g
                            * System.Math.Sqrt(l) * fsl * csl_et) : (130.0 * CGD.sm_g * fsl * csl_et * System.Math.Exp(c1));
                    });

                // Only this entry uses d, ztop and z, and only for the deduction applied to the
                // csl_ft term. With csl_et = 0 the max is effectively floored at 0, so the
                // deduction can never make Psl negative.
                sm_pslDecisionTable.TryAdd(Common.CommonEntities.Enumeration.ContentType.FullBallastTank, (l, fsl, csl_ft, csl_et, c1, d, ztop, z) =>
                {
                    // For a full ballast tank the result is the larger of two values. One is the draught
                    // tff term (csl_ft) less a column of 1.25·d·g·(ztop − z). The other is the tfe
                    // term (csl_et) with no deduction. So the deduction can lower the tff value,
                    // but never below the tfe value.
                    return l < 170.0
                        ? (System.Math.Max((10.0 * CGD.sm_g * System.Math.Sqrt(l) * fsl * csl_ft) - (1.25 * d * CGD.sm_g * (ztop - z)), (10.0 * CGD.sm_g * System.Math.Sqrt(l) * fsl * csl_et)))
                        : System.Math.Max((130.0 * CGD.sm_g * fsl * csl_ft * System.Math.Exp(c1) - (1.25 * d * CGD.sm_g * (ztop - z))), 130.0 * CGD.sm_g * fsl * csl_et * System.Math.Exp(c1));
                });
            }
        }
        #endregion

        #region FSL
        /// <summary>
        /// Returns Fsl by reading a four-point table at xl. The table gives 0 at xl = 0.5, rises to
        /// 1 at 0.5 + c2, stays at 1 until 0.65 + c2, and falls to 0.5 at xl = 1.0. The points stay
        /// in ascending order only while 0 &lt; c2 &lt; 0.35. Example with c2 = 0.1: the points are
        /// 0.5 -&gt; 0, 0.6 -&gt; 1, 0.75 -&gt; 1 and 1.0 -&gt; 0.5, so xl = 0.55 reads 0.5 and xl
        /// = 0.875 reads 0.75. The end points carry flags that LinearInterpolation interprets.
        /// </summary>
        public static double GetFsl(double xl, double c2)
        {
            double result = 0.0;

            // The table is built on each call from the c2 given on that call, since its
            // breakpoints move with c2; a local table is also never shared between threads.
            NonRuleCalculationsModule.LinearInterpolation xlLinearInterpolationTable = new NonRuleCalculationsModule.LinearInterpolation();
            xlLinearInterpolationTable.AddPointsFxY(0.5, 0.0, true);

            // The plateau at 1 is always 0.15 wide in xl, and c2 only moves where it starts. A
            // smaller c2 therefore gives a steeper rise from 0: with c2 = 0.1 the value climbs 1
            // over 0.1 of xl.
            xlLinearInterpolationTable.AddPointsFxY(0.5 + c2, 1.0);
            xlLinearInterpolationTable.AddPointsFxY(0.65 + c2, 1.0);

            xlLinearInterpolationTable.AddPointsFxY(1.0, 0.5, false);

            // The result comes straight from the table's LookUp. Any xl outside 0.5 to 1.0 is
            // handled entirely by LinearInterpolation, not by this method.
            result = xlLinearInterpolationTable.LookUp(xl);

            return result;
        }
        #endregion

        #region Psl
        /// <summary>
        /// Dispatches on content type through sm_pslDecisionTable. Only EmptyBallastTank and
        /// FullBallastTank have entries, so every other content type returns 0.0 rather than
        /// throwing. The csl_fe argument goes into the delegate's csl_et slot, and all eight values
        /// are passed even when the chosen formula ignores some of them.
        /// </summary>
        public static double GetPsl(Common.CommonEntities.Enumeration.ContentType contentType,
            double l, double fsl, double csl_ft, double csl_fe, double c1, double d, double ztop, double z)
        {
            double result = 0.0;

            if (sm_pslDecisionTable.ContainsKey(contentType))
            {
                result = sm_pslDecisionTable[contentType](l, fsl, csl_ft, csl_fe, c1, d, ztop, z);
            }

            return result;
        }

        /// <summary> Bottom slamming pressure Psl. </summary>
        public static double BtmSlammingPressure_Psl(double l, double xl, double fxl, 
            double cb, double tfe, double tff, Common.CommonEntities.Enumeration.ContentType contentType, 
            double d, double ztop, double z,
            out double fsl, out double c1, out double c2, out double csl_ft, out double csl_et)
        {
            // All five out values start at 0. csl_ft and csl_et may never be assigned below, and a
            // 0 csl makes its Psl term vanish.
            fsl = 0.0;
            c1 = 0.0;
            c2 = 0.0;
            csl_ft = 0.0;
            csl_et = 0.0;

            double result = 0.0;

            // c1 matters only to the exp(c1) factor that applies from l = 170 upward. c2 matters
            // only to the Fsl table built in GetFsl.
            c1 = GetC1(l);
            c2 = GetC2(l, cb);

            fsl = GetFsl(xl, c2);

            // Csl for a draught is computed only when that draught is below 0.045*l; otherwise it
            // stays 0. Example: l = 200 gives a limit of 9.0. tff = 8 gets a csl_ft from GetCsl,
            // while tfe = 9.5 leaves csl_et at 0. An empty ballast tank then gets Psl = 0, and a
            // full one keeps only its tff term less the deduction, floored at 0.
            if ( tff < 0.045 * l )
            {
                csl_ft = GetCsl(l, tff);
            }

            if (tfe < 0.045 * l)
            {
                csl_et = GetCsl(l, tfe);
            }

            // The content type alone chooses the formula. Any content type other than the two
            // ballast tank states yields 0 here, while c1, c2, fsl and the csl values are still
            // returned.
            result = GetPsl(contentType, l, fsl, csl_ft, csl_et, c1, d, ztop, z);

            // Records the intermediate values and ztop for tracing. This has no effect on the
            // returned Psl.
            Common.CsrsFrameworkHelper.Log(string.Format("\r\nC1 : {0}, C2 : {1}, Csl_Et : {2}, Csl_Ft : {3}, Psl : {4}, Ztop : {5}", c1, c2, csl_et, csl_ft, result, ztop),
                Common.CommonEntities.Enumeration.EnumCategory.General, Common.CommonEntities.Enumeration.EnumPriority.Normal);

            return result;
        }

        #endregion

        #region Fp
        /// <summary> Init Fp </summary>
        private static void InitFpDecTable()
        {
            // Builds the table only while the field is null, so a second call adds nothing.
            if (sm_fpDecTable == null)
            {
                sm_fpDecTable = new Common.StructuralObjects.ConcurrentDecisionTable<
                    Tuple<Common.CommonEntities.Enumeration.AssessmentType, Common.CommonEntities.Enumeration.EnumLoadCase>, ExternalLoadFormula_Oct2011.FpDelegate>("sm_fpDecTable");

                // Every entry in this table is keyed on AssessmentType.Oct2011. The sixteen load
                // cases share four formulas, each repeated for its four variants, and all of them
                // carry an outer factor 0.9. The HSM and FSM formula uses l and ignores b. Example
                // with ft = 1 and l = 300: 0.9*(0.21 + 0.02 + 2*300*1e-5) = 0.9*0.236 = 0.2124.
                sm_fpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                        Common.CommonEntities.Enumeration.EnumLoadCase.HSM_1),
                    (ft, l, b) =>
                    {
                        return 0.9 * (0.21 + 0.02 * ft + (6 - 4 * ft) * l * Math.Pow(10, -5));
                    });

                sm_fpDecTable.TryAdd(
                Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.HSM_2),
                (ft, l, b) =>
                {
                    return 0.9 * (0.21 + 0.02 * ft + (6 - 4 * ft) * l * Math.Pow(10, -5));
                });

                // FSM_1 and FSM_2 use exactly the same expression as HSM, so the length term (6 -
                // 4*ft)*l*1e-5 shrinks as ft rises. It reaches zero at ft = 1.5.
                sm_fpDecTable.TryAdd(
                Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.FSM_1),
                (ft, l, b) =>
                {
                    return 0.9 * (0.21 + 0.02 * ft + (6 - 4 * ft) * l * Math.Pow(10, -5));
                });

                sm_fpDecTable.TryAdd(
                Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.FSM_2),
                (ft, l, b) =>
                {
                    return 0.9 * (0.21 + 0.02 * ft + (6 - 4 * ft) * l * Math.Pow(10, -5));
                });

                // The BSR formula uses the breadth b and ignores l. Example with ft = 1 and b =
                // 50: 0.9*(0.21 + 0.04 - 10*50*1e-4) = 0.9*0.20 = 0.18. The b term changes sign at
                // ft = 1/6, so for ft below that a larger b raises Fp.
                sm_fpDecTable.TryAdd(
                Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.BSR_1P),
                (ft, l, b) =>
                {
                    return 0.9 * (0.21 + 0.04 * ft - (12 * ft - 2) * b * Math.Pow(10, -4));
                });

                sm_fpDecTable.TryAdd(
                Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.BSR_2P),
                (ft, l, b) =>
                {
                    return 0.9 * (0.21 + 0.04 * ft - (12 * ft - 2) * b * Math.Pow(10, -4));
                });

                sm_fpDecTable.TryAdd(
                Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.BSR_1S),
                (ft, l, b) =>
                {
                    return 0.9 * (0.21 + 0.04 * ft - (12 * ft - 2) * b * Math.Pow(10, -4));
                });

                sm_fpDecTable.TryAdd(
                Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.BSR_2S),
                (ft, l, b) =>
                {
                    return 0.9 * (0.21 + 0.04 * ft - (12 * ft - 2) * b * Math.Pow(10, -4));
                });

                // The BSP formula depends on ft alone; both l and b are ignored. Example: ft = 1
                // gives 0.9*(0.2 + 0.024) = 0.2016, and ft = 0 gives 0.9*0.208 = 0.1872.
                sm_fpDecTable.TryAdd(
                Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.BSP_1P),
                (ft, l, b) =>
                {
                    return 0.9 * (0.2 + (8 + 16 * ft) * Math.Pow(10, -3));
                });

                sm_fpDecTable.TryAdd(
                Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.BSP_2P),
                (ft, l, b) =>
                {
                    return 0.9 * (0.2 + (8 + 16 * ft) * Math.Pow(10, -3));
                });

                sm_fpDecTable.TryAdd(
                Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.BSP_1S),
                (ft, l, b) =>
                {
                    return 0.9 * (0.2 + (8 + 16 * ft) * Math.Pow(10, -3));
                });

                sm_fpDecTable.TryAdd(
                Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.BSP_2S),
                (ft, l, b) =>
                {
                    return 0.9 * (0.2 + (8 + 16 * ft) * Math.Pow(10, -3));
                });

                // The OST formula uses b. Example with ft = 1 and b = 50: 0.9*(0.25 - 0.02 +
                // 3*50*1e-4) = 0.9*0.245 = 0.2205. The b term is zero at ft = 0.75 and lowers Fp
                // for ft below that.
                sm_fpDecTable.TryAdd(
                Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.OST_1P),
                (ft, l, b) =>
                {
                    return 0.9 * (0.25 - 0.02 * ft + (12 * ft - 9) * b * Math.Pow(10, -4));
                });

                sm_fpDecTable.TryAdd(
                Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.OST_2P),
                (ft, l, b) =>
                {
                    return 0.9 * (0.25 - 0.02 * ft + (12 * ft - 9) * b * Math.Pow(10, -4));
                });

                sm_fpDecTable.TryAdd(
                Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.OST_1S),
                (ft, l, b) =>
                {
                    return 0.9 * (0.25 - 0.02 * ft + (12 * ft - 9) * b * Math.Pow(10, -4));
                });

                sm_fpDecTable.TryAdd(
                Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.OST_2S),
                (ft, l, b) =>
                {
                    return 0.9 * (0.25 - 0.02 * ft + (12 * ft - 9) * b * Math.Pow(10, -4));
                });
            }
        }

        /// <summary>
        /// Returns 0.0 for any pair with no entry, which includes every Oct2004 pair and the HSA
        /// and OSA load cases. A new Tuple is built for each lookup, and because Tuple compares by
        /// component values it matches the registered key.
        /// </summary>
        public static double GetFp(Common.CommonEntities.Enumeration.AssessmentType assessment,
            Common.CommonEntities.Enumeration.EnumLoadCase loadCase, double ft, double l, double b)
        {
            double result = 0.0;

            if (sm_fpDecTable.ContainsKey(Tuple.Create(assessment, loadCase)))
            {
                result = sm_fpDecTable[Tuple.Create(assessment, loadCase)](ft, l, b);
            }

            return result;
        }
        #endregion

        #region Kp
        /// <summary>
        /// Builds one LinearInterpolation per load-case group. Each point pairs an x position, a
        /// function of ft, with a value, a function of ft, fyb and y, so both the breakpoints and
        /// their values are worked out at lookup time. Each table is registered under its _1 and _2
        /// load cases. Oct2004 gets HSM, HSA, FSM, OST and OSA tables; Oct2011 gets HSM, FSM and
        /// OST.
        /// </summary>
        private static void InitKpDecTable()
        {
            // Builds the table only while the field is null.
            if (ExternalLoadFormula_April2013.sm_kpDecTable == null)
            {
                ExternalLoadFormula_April2013.sm_kpDecTable = new Common.StructuralObjects.ConcurrentDecisionTable<
                    Tuple<Common.CommonEntities.Enumeration.AssessmentType, Common.CommonEntities.Enumeration.EnumLoadCase>,
                    NonRuleCalculationsModule.LinearInterpolation<double, ExternalLoadFormula_Oct2011.FxlDelegate, ExternalLoadFormula_Oct2011.KpDelegate>>("ExternalLoadModule.KpDecTable");

                // HSM points for Oct2004. At ft = 1 the breakpoints are 0, 0.2, 0.25, 0.6, 0.7 and
                // 1.0, and at ft = 0 they are 0, 0.3, 0.35, 0.8, 0.9 and 1.0. In both cases they
                // are ascending, and their values are -0.25*ft*(1 + fyb), -1, 1, 1, -1 and -1.
                NonRuleCalculationsModule.LinearInterpolation<double, ExternalLoadFormula_Oct2011.FxlDelegate, ExternalLoadFormula_Oct2011.KpDelegate> kp = new NonRuleCalculationsModule.LinearInterpolation<double, ExternalLoadFormula_Oct2011.FxlDelegate, ExternalLoadFormula_Oct2011.KpDelegate>();

                #region HSM
                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.0;
                },
                (ft, fyb, y) =>
                {
                    // This is the only HSM value that varies with its inputs; the others are the
                    // constants 1 and -1. Example with ft = 1 and fyb = 0.5: -0.25*1.5 = -0.375 at
                    // fxl = 0. Between the second and third breakpoints kp swings from -1 to +1.
                    return -0.25 * ft * (1 + fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.3 - 0.1 * ft;
                },
                (ft, fyb, y) =>
                {
                    return -1;
                }
                    );


                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.35 - 0.1 * ft;
                },
                (ft, fyb, y) =>
                {
                    return 1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.8 - 0.2 * ft;
                },
                (ft, fyb, y) =>
                {
                    return 1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.9 - 0.2 * ft;
                },
                (ft, fyb, y) =>
                {
                    return -1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 1;
                },
                (ft, fyb, y) =>
                {
                    return -1;
                }
                    );
                #endregion

                // The same instance is stored under both HSM_1 and HSM_2. Any later change to its
                // points would therefore show up for both load cases.
                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2004, 
                        Common.CommonEntities.Enumeration.EnumLoadCase.HSM_1), kp);
                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2004,
                        Common.CommonEntities.Enumeration.EnumLoadCase.HSM_2), kp);

                #region HSA
                // A fresh object is required for each group. The table holds a reference to the
                // HSM object, so adding points to it again would alter the table already
                // registered.
                kp = new NonRuleCalculationsModule.LinearInterpolation<double, ExternalLoadFormula_Oct2011.FxlDelegate, ExternalLoadFormula_Oct2011.KpDelegate>();

                // HSA differs from HSM in the first value, 1.5 - ft - 0.5*fyb, and in the third
                // breakpoint, 0.5 - 0.2*ft. Example with ft = 1 and fyb = 0.5: the first value is
                // 1.5 - 1 - 0.25 = 0.25. At ft = 1 the breakpoints are 0, 0.2, 0.3, 0.6, 0.7 and
                // 1.0.
                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.0;
                },
                (ft, fyb, y) =>
                {
                    return 1.5 - ft - 0.5 * fyb;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.3 - 0.1 * ft;
                },
                (ft, fyb, y) =>
                {
                    return -1;
                }
                    );


                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.5 - 0.2 * ft;
                },
                (ft, fyb, y) =>
                {
                    return 1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.8 - 0.2 * ft;
                },
                (ft, fyb, y) =>
                {
                    return 1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.9 - 0.2 * ft;
                },
                (ft, fyb, y) =>
                {
                    return -1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 1;
                },
                (ft, fyb, y) =>
                {
                    return -1;
                }
                    );
                #endregion

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2004,
                    Common.CommonEntities.Enumeration.EnumLoadCase.HSA_1), kp);
                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2004,
                    Common.CommonEntities.Enumeration.EnumLoadCase.HSA_2), kp);

                #region FSM
                // FSM for Oct2004 has fixed breakpoints at 0.75 and 0.8, and both of its ends use
                // -0.75 - 0.25*fyb. Example: fyb = 1 gives -1 at fxl = 0 and at fxl = 1. At ft = 1
                // the breakpoints are 0, 0.25, 0.3, 0.75, 0.8 and 1.0.
                kp = new NonRuleCalculationsModule.LinearInterpolation<double, ExternalLoadFormula_Oct2011.FxlDelegate, ExternalLoadFormula_Oct2011.KpDelegate>();

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.0;
                },
                (ft, fyb, y) =>
                {
                    return -0.75 - 0.25 * fyb;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.35 - 0.1 * ft;
                },
                (ft, fyb, y) =>
                {
                    return -1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.5 - 0.2 * ft;
                },
                (ft, fyb, y) =>
                {
                    return 1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.75;
                },
                (ft, fyb, y) =>
                {
                    return 1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.8;
                },
                (ft, fyb, y) =>
                {
                    return -1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 1;
                },
                (ft, fyb, y) =>
                {
                    return -0.75 - 0.25 * fyb;
                }
                    );
                #endregion

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2004,
                    Common.CommonEntities.Enumeration.EnumLoadCase.FSM_1), kp);
                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2004,
                    Common.CommonEntities.Enumeration.EnumLoadCase.FSM_2), kp);

                #region OST Port
                // The OST port table has seven breakpoints at the fixed positions 0, 0.2, 0.4,
                // 0.5, 0.7, 0.9 and 1. Each value picks its formula by the sign of y: at the first
                // four points y >= 0 gives a constant and y < 0 adds a term scaled by fyb. From
                // 0.7 onward both sides vary with fyb.
                kp = new NonRuleCalculationsModule.LinearInterpolation<double, ExternalLoadFormula_Oct2011.FxlDelegate, ExternalLoadFormula_Oct2011.KpDelegate>();

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.0;
                },
                (ft, fyb, y) =>
                {
                    // Both branches give 1, so the sign of y has no effect at fxl = 0.
                    return (y >= 0 ? 1d : 1d);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.2;
                },
                (ft, fyb, y) =>
                {
                    // Example for y < 0 with ft = 1 and fyb = 1: 1 + (0.75 - 1.5) = 0.25, while
                    // any y >= 0 gets 1.
                    return (y >= 0 ? 1d : 1.0 + (0.75 - 1.5 * ft) * fyb);
                }
                    );


                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.4;
                },
                (ft, fyb, y) =>
                {
                    // The points at 0.4 and 0.5 share the same formula, so kp is flat between them
                    // for a given ft, fyb and y.
                    return (y >= 0 ? -1d : -1.0 + (1.75 - 0.5 * ft) * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.5;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? -1d : -1.0 + (1.75 - 0.5 * ft) * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.7;
                },
                (ft, fyb, y) =>
                {
                    // Example with ft = 1 and fyb = 1: y >= 0 gives -0.1 + 0.1 = 0, and y < 0
                    // gives -0.1 - 0.05 = -0.15.
                    return (y >= 0 ? -0.1 + (1.6 * ft - 1.5) * fyb : -0.1 + (0.25 - 0.3 * ft) * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.9;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 0.8 + 0.2 * fyb : 0.8 - (0.9 * ft + 0.85) * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 1;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? -1d + fyb : -1d + (0.5 - 0.5 * ft) * fyb);
                }
                    );
                #endregion

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2004,
                    Common.CommonEntities.Enumeration.EnumLoadCase.OST_1P), kp);

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2004,
                    Common.CommonEntities.Enumeration.EnumLoadCase.OST_2P), kp);

                #region OST Starboard
                // The starboard table has the same breakpoints as the port table, but each point's
                // y >= 0 and y < 0 formulas are swapped. A point at y = 0 falls in the y >= 0
                // branch on both tables, so port and starboard give different values there.
                kp = new NonRuleCalculationsModule.LinearInterpolation<double, ExternalLoadFormula_Oct2011.FxlDelegate, ExternalLoadFormula_Oct2011.KpDelegate>();

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.0;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 1d : 1d);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.2;
                },
                (ft, fyb, y) =>
                {
                    // This mirrors the port point at 0.2: the fyb term now applies for y >= 0, and
                    // y < 0 gets the constant 1.
                    return (y >= 0 ? 1.0 + (0.75 - 1.5 * ft) * fyb : 1d);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.4;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? -1.0 + (1.75 - 0.5 * ft) * fyb : -1d);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.5;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? -1.0 + (1.75 - 0.5 * ft) * fyb : -1d);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.7;
                },
                (ft, fyb, y) =>
                {
                    // Example with ft = 1 and fyb = 1: y >= 0 gives -0.1 - 0.05 = -0.15, and y < 0
                    // gives 0. This is the reverse of the port table.
                    return (y >= 0 ? -0.1 + (0.25 - 0.3 * ft) * fyb : -0.1 + (1.6 * ft - 1.5) * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.9;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 0.8 - (0.9 * ft + 0.85) * fyb : 0.8 + 0.2 * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 1;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? -1d + (0.5 - 0.5 * ft) * fyb : -1d + fyb);
                }
                    );
                #endregion

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2004,
                    Common.CommonEntities.Enumeration.EnumLoadCase.OST_1S), kp);

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2004,
                    Common.CommonEntities.Enumeration.EnumLoadCase.OST_2S), kp);

                #region OSA Port
                // The OSA port table has breakpoints at the fixed positions 0, 0.2, 0.4, 0.5, 0.6,
                // 0.85 and 1. The last two points carry identical formulas, so kp is flat from
                // 0.85 to 1 for a given ft, fyb and y.
                kp = new NonRuleCalculationsModule.LinearInterpolation<double, ExternalLoadFormula_Oct2011.FxlDelegate, ExternalLoadFormula_Oct2011.KpDelegate>();

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.0;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 0.75 - 0.5 * fyb : 0.75);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.2;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? ft - 0.25 + (1.25 - ft) * fyb : ft - 0.25 + (0.35 * ft - 0.47) * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.4;
                },
                (ft, fyb, y) =>
                {
                    // Example for y < 0 with ft = 1 and fyb = 1: 1 + (2.7 - 3.2) = 0.5. Any y >= 0
                    // gives 1.
                    return (y >= 0 ? 1 : 1 + (2.7 * ft - 3.2) * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.5;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 1.25 - 0.5 * ft + (0.5 * ft - 0.25) * fyb : 1.25 - 0.5 * ft + (2.7 * ft - 3.2) * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.6;
                },
                (ft, fyb, y) =>
                {
                    // Example with ft = 1 and fyb = 1: y >= 0 gives 0.5 - 0.07 = 0.43, and y < 0
                    // gives 0.5 - 0.51 = -0.01.
                    return (y >= 0 ? 1.5 - ft + (ft - 1.07) * fyb : 1.5 - ft + (2.68 * ft - 3.19) * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.85;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 0.5 * ft - 1.25 + (0.25 - 0.5 * ft) * fyb : 0.5 * ft - 1.25 + (0.2 - 0.1 * ft) * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 1;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 0.5 * ft - 1.25 + (0.25 - 0.5 * ft) * fyb : 0.5 * ft - 1.25 + (0.2 - 0.1 * ft) * fyb);
                }
                    );
                #endregion

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2004,
                    Common.CommonEntities.Enumeration.EnumLoadCase.OSA_1P), kp);

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2004,
                    Common.CommonEntities.Enumeration.EnumLoadCase.OSA_2P), kp);

                #region OSA Starboard
                // The OSA starboard table mirrors the port one: same breakpoints, with each
                // point's y >= 0 and y < 0 formulas swapped.
                kp = new NonRuleCalculationsModule.LinearInterpolation<double, ExternalLoadFormula_Oct2011.FxlDelegate, ExternalLoadFormula_Oct2011.KpDelegate>();

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.0;
                },
                (ft, fyb, y) =>
                {
                    // This reverses the port value at fxl = 0: starboard applies -0.5*fyb only
                    // when y < 0.
                    return (y >= 0 ? 0.75 : 0.75 - 0.5 * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.2;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? ft - 0.25 + (0.35 * ft - 0.47) * fyb : ft - 0.25 + (1.25 - ft) * fyb);
                }
                    );


                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.4;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 1 + (2.7 * ft - 3.2) * fyb : 1);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.5;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 1.25 - 0.5 * ft + (2.7 * ft - 3.2) * fyb : 1.25 - 0.5 * ft + (0.5 * ft - 0.25) * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.6;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 1.5 - ft + (2.68 * ft - 3.19) * fyb : 1.5 - ft + (ft - 1.07) * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.85;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 0.5 * ft - 1.25 + (0.2 - 0.1 * ft) * fyb : 0.5 * ft - 1.25 + (0.25 - 0.5 * ft) * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 1;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 0.5 * ft - 1.25 + (0.2 - 0.1 * ft) * fyb : 0.5 * ft - 1.25 + (0.25 - 0.5 * ft) * fyb);
                }
                    );
                #endregion

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2004,
                    Common.CommonEntities.Enumeration.EnumLoadCase.OSA_1S), kp);

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2004,
                    Common.CommonEntities.Enumeration.EnumLoadCase.OSA_2S), kp);

                #region HSM Oct2011
                // HSM for Oct2011 differs from the Oct2004 table in its first value, 1 - ft + (0.5
                // - ft)*fyb, and in two breakpoints, 0.5 - 0.2*ft and 0.9 - 0.4*ft. Example with
                // ft = 1 and fyb = 1: the first value is -0.5, and the breakpoints are 0, 0.2,
                // 0.3, 0.5, 0.7 and 1.0.
                kp = new NonRuleCalculationsModule.LinearInterpolation<double, ExternalLoadFormula_Oct2011.FxlDelegate, ExternalLoadFormula_Oct2011.KpDelegate>();

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.0;
                },
                (ft, fyb, y) =>
                {
                    // At ft = 0.5 the fyb term drops out and the first value becomes 0.5 for any
                    // fyb.
                    return 1.0 - ft + (0.5 - ft) * fyb;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.3 - 0.1 * ft;
                },
                (ft, fyb, y) =>
                {
                    return -1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.5 - 0.2 * ft;
                },
                (ft, fyb, y) =>
                {
                    return 1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.9 - 0.4 * ft;
                },
                (ft, fyb, y) =>
                {
                    return 1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.9 - 0.2 * ft;
                },
                (ft, fyb, y) =>
                {
                    return -1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 1.0;
                },
                (ft, fyb, y) =>
                {
                    return -1;
                }
                    );
                #endregion

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.HSM_1), kp);

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.HSM_2), kp);

                #region FSM Oct2011
                // FSM for Oct2011 differs from the Oct2004 table at the fifth breakpoint, 0.9 -
                // 0.1*ft, and at the last value, -0.5 - 0.5*fyb. Example: fyb = 0 gives -0.75 at
                // fxl = 0 and -0.5 at fxl = 1, while fyb = 1 gives -1 at both ends.
                kp = new NonRuleCalculationsModule.LinearInterpolation<double, ExternalLoadFormula_Oct2011.FxlDelegate, ExternalLoadFormula_Oct2011.KpDelegate>();

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.0;
                },
                (ft, fyb, y) =>
                {
                    return -0.75 - 0.25 * fyb;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.35 - 0.1 * ft;
                },
                (ft, fyb, y) =>
                {
                    return -1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.5 - 0.2 * ft;
                },
                (ft, fyb, y) =>
                {
                    return 1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.75;
                },
                (ft, fyb, y) =>
                {
                    return 1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.9 - 0.1 * ft;
                },
                (ft, fyb, y) =>
                {
                    return -1;
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 1.0;
                },
                (ft, fyb, y) =>
                {
                    return -0.5 - 0.5 * fyb;
                }
                    );
                #endregion

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.FSM_1), kp);

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.FSM_2), kp);

                #region OST Port Oct2011
                // OST port for Oct2011 uses the same seven fixed breakpoints as the Oct2004 OST
                // table. For y >= 0 the values up to 0.5 are constants, and for y < 0 they are
                // shaped by ft and fyb. Example: at ft = 0.5 the y < 0 values at 0 and 0.2 reduce
                // to 1, because 0.5 - ft = 0.
                kp = new NonRuleCalculationsModule.LinearInterpolation<double, ExternalLoadFormula_Oct2011.FxlDelegate, ExternalLoadFormula_Oct2011.KpDelegate>();

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.0;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 1 : 1 + (0.5 - ft) * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.2;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 1 : 1 + 3 * (0.5 - ft) * fyb);
                }
                    );


                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.4;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? -1 : (2.7 - 2.4 * ft) * fyb - 1);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.5;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? -1 : (2.8 - 2.6 * ft) * fyb - 1);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.7;
                },
                (ft, fyb, y) =>
                {
                    // Example with ft = 1 and fyb = 1: y >= 0 gives 0.38 - 0.38 = 0, and y < 0
                    // gives -0.62 - 0.38 = -1.
                    return (y >= 0 ? (ft - 0.62) * fyb - 0.38 : (2.38 - 3 * ft) * fyb - 0.38);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.9;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 0.24 + 0.76 * fyb : 0.24 - (0.24 + ft) * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 1;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? -1 + 0.5 * fyb : -1d);
                }
                    );
                #endregion

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.OST_1P), kp);

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.OST_2P), kp);

                #region OST Starboard Oct2011
                // Starboard for Oct2011 swaps each point's y >= 0 and y < 0 formulas relative to
                // the port table, as the Oct2004 starboard table does.
                kp = new NonRuleCalculationsModule.LinearInterpolation<double, ExternalLoadFormula_Oct2011.FxlDelegate, ExternalLoadFormula_Oct2011.KpDelegate>();

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.0;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 1 + (0.5 - ft) * fyb : 1);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.2;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 1 + 3 * (0.5 - ft) * fyb : 1);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.4;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? (2.7 - 2.4 * ft) * fyb - 1 : -1);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.5;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? (2.8 - 2.6 * ft) * fyb - 1 : -1);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.7;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? (2.38 - 3 * ft) * fyb - 0.38 : (ft - 0.62) * fyb - 0.38);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 0.9;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? 0.24 - (0.24 + ft) * fyb : 0.24 + 0.76 * fyb);
                }
                    );

                kp.AddPointsFxY(
                (ft) =>
                {
                    return 1;
                },
                (ft, fyb, y) =>
                {
                    return (y >= 0 ? -1d : -1 + 0.5 * fyb);
                }
                    );
                #endregion

                // After this group, no Oct2011 HSA or OSA tables are registered, so PwKp returns 0
                // for those pairs.
                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.OST_1S), kp);

                ExternalLoadFormula_April2013.sm_kpDecTable.TryAdd(
                    Tuple.Create(Common.CommonEntities.Enumeration.AssessmentType.Oct2011,
                    Common.CommonEntities.Enumeration.EnumLoadCase.OST_2S), kp);

            }
        }
        #endregion

        /// <summary>
        /// Reads the group's table at fxl. Pairs with no table, such as any BSR or BSP case or
        /// Oct2011 HSA and OSA, give 0.0. ft appears twice in the LookUp arguments: the breakpoint
        /// delegates take ft alone, and the value delegates take ft, fyb and y. Because the
        /// breakpoints move with ft, the same fxl can fall between different points for different
        /// ft.
        /// </summary>
        public static double PwKp(Common.CommonEntities.Enumeration.AssessmentType assessment, 
            Common.CommonEntities.Enumeration.EnumLoadCase loadCase, double ft, double fyb, double y, double fxl)
        {
            double result = 0.0;

            if (sm_kpDecTable.ContainsKey(Tuple.Create(assessment, loadCase)))
            {
                result = sm_kpDecTable[Tuple.Create(assessment, loadCase)].LookUp(fxl, ft, ft, fyb, y);
            }

            return result;
        }

        /// <summary>
        /// The deck pressure of the side the load point lies on: port at or outboard of ybPort,
        /// starboard at or outboard of ybStbd, 0 between them (as ExternalLoadFormula_Oct2011 takes it).
        /// </summary>
        private static double PwDecidePortWhenStbdHasVal(double ybPort, double ybStbd, double pwdPort, double pwdStarBoard, double lcpY)
        {
            return lcpY >= ybPort ? pwdPort : (lcpY <= ybStbd ? pwdStarBoard : 0);
        }

        #region 15 OFR 2013 Pw
        /// <summary>
        /// Gathers fnl, fh, ka, kp, lamda and fyz from their helpers and folds them into phs. The
        /// pressure itself comes from the base class's sm_pwDecTable entry for (assessment,
        /// loadCase), applied to phs and pwComponent. A pair with no entry returns 0.0, while every
        /// out factor still holds its computed value.
        /// </summary>
        public static double PwZLessEqualTLC(Common.CommonEntities.Enumeration.AssessmentType assessment, Common.CommonEntities.Enumeration.EnumDesignLoadScenario loadScenario,
            Common.CommonEntities.Enumeration.EnumLoadCase loadCase, double pwComponent, double z, double tlc,
            double fps, double cw, double l0, double l, double ft, double y, double theta, double fybl, double fyb, double fxl, double cb,
            double tTheta, double b,
            out double fnl, out double fh, out double ka, out double kp, out double lamda, out double fyz, out double phs)
        {
            double result = 0.0;
            fnl = PwFnl(loadCase, loadScenario);
            fh = PwFh(assessment, loadCase, ft);
            ka = PwKa(assessment, loadCase, y, ft, fyb, fxl, cb);
            kp = PwKp(assessment, loadCase, ft, fyb, y, fxl);
            lamda = PwLamda(loadCase, ft, l, tTheta);

            // c is Fp only for Oct2011; for Oct2004 it is 0.0. GetFp has no Oct2004 entries, so
            // the lookup would give 0.0 in that case too. c reaches PwComponent as its last
            // argument.
            double c = (assessment == Common.CommonEntities.Enumeration.AssessmentType.Oct2011) ? GetFp(assessment, loadCase, ft, l, b) : 0.0;
            fyz = PwFyz(assessment, loadCase, z, tlc, fyb, fybl, y);


            // This is the many-argument PwComponent, which produces phs. The pwComponent parameter
            // is a separate value and is used only in the table call below.
            phs = PwComponent(assessment, loadCase, fps, fnl, fh, ka, kp, fyz, cw, l0, lamda, l, ft, y, theta, fybl, c);

            if (ExternalLoadFormula_Oct2011.sm_pwDecTable.ContainsKey(Tuple.Create(assessment, loadCase)))
            {
                result = ExternalLoadFormula_Oct2011.sm_pwDecTable[Tuple.Create(assessment, loadCase)] (phs, pwComponent);
            }



            return result;
        }
        #endregion

        #region HydroDynamicPressure Pw
        /// <summary>
        /// Handles two regimes. At or below the waterline tlc it returns the pressure at the load
        /// point. Above tlc it computes the waterline pressure at y = bx/2. It keeps that pressure,
        /// less a share of pwComponent, within a band of height wwl above tlc, and returns 0 beyond
        /// that band.
        /// </summary>
        public static double HydroDynamicPressure_Pw(
            Common.CommonEntities.Enumeration.AssessmentType assessment,
            Common.CommonEntities.Enumeration.EnumDesignLoadScenario loadScenario,
            Common.CommonEntities.Enumeration.EnumLoadCase loadCase, double pwComponent,
            double lcpZ, double tlc, double density, double fps, double cw,
            double l0, double l, double ft, double lcpy, double theta, double fybl, double fyb, double fxl, double cb, double tTheta, double b, double bx,
            out double fnl, out double fh, out double ka, out double kp, out double lamda, out double fyz, out double phs, out double pwwl)
        {
            double result = 0;
            double wwl = 0;
            fnl = 0;
            fh = 0;
            ka = 0;
            kp = 0;
            lamda = 0;
            fyz = 0;
            phs = 0;
            // pwwl stays 0 when the load point is at or below tlc, since only the upper branch
            // sets it.
            pwwl = 0;


            if (lcpZ <= tlc)
            {
                // The qualified name calls PwZLessEqualTLC as declared for
                // ExternalLoadFormula_Oct2011, not the method of that name in this class. Edits to
                // this class's version do not reach this call.
                result = ExternalLoadFormula_Oct2011.PwZLessEqualTLC(assessment, loadScenario, loadCase, pwComponent, lcpZ, tlc, fps, cw, l0, l, ft, lcpy, theta, fybl, fyb, fxl, cb, tTheta, b, out fnl, out fh, out ka, out kp, out lamda, out fyz, out phs);
            }
            else
            {
                // The upper branch swaps pwComponent for one built from CGD.sm_seaDensity at z =
                // tlc. The band height below uses the density parameter instead.
                double pwComponentTlc = PwComponent(CGD.sm_seaDensity, tlc, tlc);

                // fybl and fyb are by-value parameters, so overwriting them affects only this
                // call. The pressure is then evaluated at z = tlc and y = bx/2 with fyb = 1.
                fybl = Math.Abs(bx / b);
                fyb = 1.0;

                result = ExternalLoadFormula_Oct2011.PwZLessEqualTLC(assessment, loadScenario, loadCase, pwComponentTlc, tlc, tlc, fps, cw, l0, l, ft, bx / 2.0, theta, fybl, fyb, fxl, cb, tTheta, b, out fnl, out fh, out ka, out kp, out lamda, out fyz, out phs);

                pwwl = result;

                // wwl is the height above tlc over which the point still gets pressure:
                // pwwl/(density*g) for Oct2004 and twice that otherwise. Example: pwwl = 20,
                // density = 1.025 and g = 9.81 give density*g of about 10.06, so wwl is about 1.99
                // for Oct2004 or about 3.98 otherwise.
                wwl = (assessment == Common.CommonEntities.Enumeration.AssessmentType.Oct2004)
                    ? result / (density * CGD.sm_g)
                    : 2 * (result / (density * CGD.sm_g));

                // Continuing the example with tlc = 10 and lcpZ = 12: an Oct2011 point lies within
                // the band up to 13.98 and gets 20 - 0.5*pwComponent. The Oct2004 band ends at
                // 11.99, so the same point gets 0. The lower test always holds in this branch.
                if (tlc < lcpZ && lcpZ <= wwl + tlc)
                {
                    result = (assessment == Common.CommonEntities.Enumeration.AssessmentType.Oct2004)
                        ? result - pwComponent : result - 0.5 * pwComponent;
                }
                else
                {
                    result = 0.0;
                }
            }

            return result;
        }
        #endregion

        #region DynamicDeckPressure Pd
        /// <summary>
        /// For HSM, HSA and FSM load cases, it returns Pw at the load point, raised to at least
        /// pdMin and scaled by deckPressureCoefficient. For every other load case it evaluates the
        /// port and starboard deck-edge pressures and picks one by the load point's y. pw is set
        /// only on the first path.
        /// </summary>
        public static double DynamicDeckPressure_Pd(
            double pdMin,
            double deckPressureCoefficient, double b, double bx, 
            Common.CommonEntities.Enumeration.AssessmentType assessment,
            Common.CommonEntities.Enumeration.EnumDesignLoadScenario loadScenario,
            Common.CommonEntities.Enumeration.EnumLoadCase loadCase, double pwComponent,
            double lcpZ, double tlc, double density, double fps, double cw,
            double l0, double l, double ft, double lcpY, double theta, double fybl, double fyb, double fxl, double cb, double tTheta, double yb,
            out double fnl, out double fh, out double ka, out double kp, out double lamda, out double fyz, out double phs, out double pwwl, out double pwdPort, out double pwdStarBoard, out double pw)
        {
            double result = 0;
            pw = 0.0;

            fnl = 0;
            fh = 0;
            ka = 0;
            kp = 0;
            lamda = 0;
            fyz = 0;
            phs = 0;
            pwwl = 0.0;
            pwdPort = 0.0;
            pwdStarBoard = 0.0;

            // HasFlag is true when all bits of the given flag are set in loadCase. Any load case
            // value carrying the HSM, HSA or FSM bits takes this path.
            if (loadCase.HasFlag(Common.CommonEntities.Enumeration.EnumLoadCase.HSM) ||
                loadCase.HasFlag(Common.CommonEntities.Enumeration.EnumLoadCase.HSA) ||
                loadCase.HasFlag(Common.CommonEntities.Enumeration.EnumLoadCase.FSM))
            {
                pw = 
                    ExternalLoadFormula_April2013.HydroDynamicPressure_Pw(
                                assessment, loadScenario, loadCase, pwComponent, lcpZ,
                                tlc, density, fps, cw, l0, l, ft, lcpY, theta, fybl, fyb, fxl, cb, tTheta, b, bx,
                                out fnl, out fh, out ka, out kp, out lamda, out fyz, out phs, out pwwl);

                // Example: pw = 15, pdMin = 20 and coefficient 0.8 give 0.8*20 = 16, while pw = 25
                // gives 20. When pw equals pdMin both choices are the same.
                pw = pw > pdMin ? pw : pdMin;


                result = deckPressureCoefficient * (pw);

                // pw is adjusted only after result has been formed, so this does not change the
                // returned deck pressure.
                pw = InitExcelFloatValue(pw, "Pw");
            }
            else
            {
                // newFyb and newFybl are computed for the deck edge y = b/2 rather than for the
                // load point, and the port call uses y = bx/2.
                double newFyb = CappedBreadthRatio(b / 2.0, bx);
                double newFybl = Fybl(b / 2.0, b);

                // Port Deck Pressure
                pwdPort = ExternalLoadFormula_April2013.HydroDynamicPressure_Pw(assessment, loadScenario, loadCase, pwComponent, lcpZ, tlc, density, fps, cw, l0, l, ft, bx / 2.0, theta, newFybl, newFyb, fxl, cb, tTheta, b, bx, out fnl, out fh, out ka, out kp, out lamda, out fyz, out phs, out pwwl);

                // The starboard call negates b, bx and y. fnl through pwwl are the same out
                // arguments as in the port call, so afterwards they hold the starboard values.
                newFyb = CappedBreadthRatio(-b / 2.0, bx);
                newFybl = Fybl(-b / 2.0, b);

                // Starboard Deck Pressure
                pwdStarBoard = ExternalLoadFormula_April2013.HydroDynamicPressure_Pw(assessment, loadScenario, loadCase, pwComponent, lcpZ, tlc, density, fps, cw, l0, l, ft, -bx / 2.0, theta, newFybl, newFyb, fxl, cb, tTheta, -b, -bx, out fnl, out fh, out ka, out kp, out lamda, out fyz, out phs, out pwwl);

                // The port limit is yb and the starboard limit is -yb. Example with yb = 8: lcpY =
                // 9 takes pwdPort, lcpY = -9 takes pwdStarBoard, and lcpY = 3 gives 0.
                result = PwDecidePortWhenStbdHasVal(yb, -yb, pwdPort, pwdStarBoard, lcpY);
            }

            // Both paths pass the deck pressure through InitExcelFloatValue under the label "Pd"
            // before it is returned.
            result = InitExcelFloatValue(result, "Pd");

            return result;
        }
        #endregion
    }
}
