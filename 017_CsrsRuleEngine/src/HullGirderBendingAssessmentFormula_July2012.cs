/*
 * Computes hull girder bending quantities: a required moment of inertia and section modulus from
 * hull dimensions, a permissible stress that varies along the length, longitudinal bending
 * stresses for a design load scenario, and a vertical extent. Formulas that depend on the scenario
 * or structure type are kept in static decision tables that map a key to a delegate. Each init
 * method builds its table, and the matching Calculate method looks up the key and invokes the
 * delegate. The init methods must run before the Calculate methods, because the tables start out
 * null. A scenario with no table entry yields 0.0 rather than an error.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    public partial class HullGirderBendingAssessmentFormula_July2012
    {
        private delegate double PermisibleDelegate(double K, double xlratio);
        /// <summary>
        /// Keyed by a one-element tuple of the scenario; each value is a range table that picks a
        /// formula by the length ratio xlratio.
        /// </summary>
        private static ConcurrentDecisionTable<Tuple<EnumDesignLoadScenario>,RangeExpressionTable<double,PermisibleDelegate> > sm_SigmapermDecTable = null;

        private delegate double SectionModulusDelegate(double Iy, double Z);
        private static ConcurrentDecisionTable<StructureType, SectionModulusDelegate> sm_SectionModulusDecisionTable = null;

        private delegate double SigmaLDelegate(double Msw, double Mwv, double ZR);
        private static ConcurrentDecisionTable<EnumDesignLoadScenario, SigmaLDelegate> sm_SigmaLDecisionTable = null;

        private delegate double SigmaBLDelegate(double Msw, double Mwv, double Iyn50, double Z);
        private static ConcurrentDecisionTable<EnumDesignLoadScenario, SigmaBLDelegate> sm_SigmaBLDecisionTable = null;



        /// <summary>
        /// initialize Sigma Perm Decesion Table
        /// </summary>
        public static void initSigmaPermDecTable()
        {
            // Only the first call builds the table; later calls leave it unchanged.
            if (sm_SigmapermDecTable == null)
            {
                sm_SigmapermDecTable = new ConcurrentDecisionTable<Tuple<EnumDesignLoadScenario>, RangeExpressionTable<double, PermisibleDelegate>>();
                // Hogging profile: 140/k within 0.1 of either end, 190/k over the middle from 0.3
                // to 0.7, and straight ramps in between. Example with k = 1 and xlratio = 0.2:
                // interpolation(0.1, 0.3, 140, 190, 0.2) gives 165.
                RangeExpressionTable<double, PermisibleDelegate> leExp_sw = new RangeExpressionTable<double, PermisibleDelegate>();
                //ALS
                leExp_sw.AddExpression(
                            -10.0, 0.1,
                            (k, xlratio) => { return 140 / k; }
                            );
                // The epsilon offsets leave the endpoints 0.1 and 0.3 to the neighbouring constant
                // ranges, so no two ranges share a boundary value.
                leExp_sw.AddExpression(
                            0.1 + CGD.sm_rangeExpTableEpsilon, 0.3 - CGD.sm_rangeExpTableEpsilon,
                            (k, xlratio) => { return interpolation(0.1, 0.3, 140 / k, 190 / k, xlratio); }
                            );
                leExp_sw.AddExpression(
                            0.3, 0.7,
                            (k, xlratio) => { return 190 / k; }
                            );
                // Mirror of the rising ramp: it falls from 190/k at 0.7 to 140/k at 0.9. For
                // example, xlratio = 0.8 with k = 1 gives 165.
                leExp_sw.AddExpression(
                            0.7 + CGD.sm_rangeExpTableEpsilon, 0.9 - CGD.sm_rangeExpTableEpsilon,
                            (k, xlratio) => { return interpolation(0.7, 0.9, 190 / k, 140 / k, xlratio); }
                            );
                leExp_sw.AddExpression(
                            0.9, 1.0,
                            (k, xlratio) => { return 140 / k; }
                            );
                // The same range table object is registered for AlsHogging, FlsHogging and
                // AccidentalSt4, so editing leExp_sw changes all three scenarios.
                sm_SigmapermDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AlsHogging),leExp_sw);
                //FLS
                sm_SigmapermDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FlsHogging), leExp_sw);
                //Safey 
                sm_SigmapermDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalSt4), leExp_sw);

                // The sagging profile has the same shape, with 105/k at the ends and 143/k
                // amidships, and is registered only for AlsSagging.
                RangeExpressionTable<double, PermisibleDelegate> leExp_sg = new RangeExpressionTable<double, PermisibleDelegate>();
                //ALS
                leExp_sg.AddExpression(
                            -10.0 - CGD.sm_rangeExpTableEpsilon, 0.1,
                            (k, xlratio) => { return 105 / k; }
                            );
                leExp_sg.AddExpression(
                            0.1 + CGD.sm_rangeExpTableEpsilon, 0.3 - CGD.sm_rangeExpTableEpsilon,
                            (k, xlratio) => { return interpolation(0.1, 0.3, 105 / k, 143 / k, xlratio); }
                            );
                leExp_sg.AddExpression(
                            0.3, 0.7,
                            (k, xlratio) => { return 143 / k; }
                            );
                leExp_sg.AddExpression(
                            0.7 + CGD.sm_rangeExpTableEpsilon, 0.9 - CGD.sm_rangeExpTableEpsilon,
                            (k, xlratio) => { return interpolation(0.7, 0.9, 143 / k, 105 / k, xlratio); }
                            );
                leExp_sg.AddExpression(
                            0.9, 1.0,
                            (k, xlratio) => { return 105 / k; }
                            );
                sm_SigmapermDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AlsSagging), leExp_sg);
            }
        }

        /// <summary>
        /// Initialize Section Modulus DecisionTable
        /// </summary>
        public static void initSectionModulusTable()
        {
            if (sm_SectionModulusDecisionTable == null)
            {
                // Both entries divide the moment of inertia by the second argument; only that
                // argument's meaning differs between the structure types.
                sm_SectionModulusDecisionTable = new ConcurrentDecisionTable<StructureType, SectionModulusDelegate>();
                //Hull Girder Module
                sm_SectionModulusDecisionTable.TryAdd(StructureType.HullGirder, (Iyn50, Zna) => { return Iyn50 / Zna; });
                sm_SectionModulusDecisionTable.TryAdd(StructureType.BottomLongitudinal, (Iyn50, Vd) => { return Iyn50 / Vd; });
            }
        }
        public static void initSigmaLTable()
        {
            if (sm_SigmaLDecisionTable == null)
            {
                // Every registered scenario computes (Msw + Mwv) / Z scaled by 10^-3, keeping the
                // sign of the moment. For example, Msw = 2e6, Mwv = 3e6 and Z = 25 give 200.
                // FlsHogging has no entry here, so CalculateSigmaL returns 0.0 for it.
                sm_SigmaLDecisionTable = new ConcurrentDecisionTable<EnumDesignLoadScenario, SigmaLDelegate>();
                //Hull Girder Sigma L
                sm_SigmaLDecisionTable.TryAdd(EnumDesignLoadScenario.AlsHogging, (Msw, Mwv, ZOffNet) => { return (Msw + Mwv) / ZOffNet * Math.Pow(10.0, -3.0); });
                // For sagging the still-water and wave moments are both used.
                sm_SigmaLDecisionTable.TryAdd(EnumDesignLoadScenario.AlsSagging, (Msw, Mwv, ZOffNet) => { return (Msw + Mwv) / ZOffNet * Math.Pow(10.0, -3.0); });
                sm_SigmaLDecisionTable.TryAdd(EnumDesignLoadScenario.AccidentalSt4, (Msw, Mwv, ZOffNet) => { return (Msw + Mwv) / ZOffNet * Math.Pow(10.0, -3.0); });
            }
        }
        public static void initSigmaBLTable()
        {
            if (sm_SigmaBLDecisionTable == null)
            {
                //Hull Girder SigmaBL
                sm_SigmaBLDecisionTable = new ConcurrentDecisionTable<EnumDesignLoadScenario, SigmaBLDelegate>();
                // Math.Abs makes the result non-negative whatever the sign of the combined moment.
                // For example, Msw + Mwv = -2e6, Iyn50 = 400 and Zndks = 15000 give 5000 * 15 =
                // 75000.
                sm_SigmaBLDecisionTable.TryAdd(EnumDesignLoadScenario.AlsHogging, (Msw, Mwv, Iyn50, Zndks) => { return Math.Abs(Msw + Mwv) / Iyn50 * (Zndks * Math.Pow(10, -3)); });
                // For sagging the still-water and wave moments are both used, as for hogging.
                sm_SigmaBLDecisionTable.TryAdd(EnumDesignLoadScenario.AlsSagging, (Msw, Mwv, Iyn50, Zndks) => { return Math.Abs(Msw + Mwv) / Iyn50 * (Zndks * Math.Pow(10, -3)); });
                sm_SigmaBLDecisionTable.TryAdd(EnumDesignLoadScenario.AccidentalSt4, (Msw, Mwv, Iyn50, Zndks) => { return Math.Abs(Msw + Mwv) / Iyn50 * (Zndks * Math.Pow(10.0, -3.0)); });            }
        }

        /// <summary>
        /// Calculate Iy
        /// </summary>
        public static double CalculateIyR(double Cb, double B, double L, double Cw)
        {
            // Example: Cw = 10, L = 200, B = 32 and Cb = 0.8 give 103.68. The parameter order (Cb,
            // B, L, Cw) differs from CalculateSectionModulusZR, so check positional arguments.
            return 2.7 * Cw * Math.Pow(L, 3) * B * (Cb + 0.7) * Math.Pow(10, -8);
        }

        /// <summary>
        /// Calculate Section Modulus ZR
        /// </summary>
        public static double CalculateSectionModulusZR(double Cb, double B, double Cw, double L, double k)
        {
            // With k = 1 and the same Cb, B, Cw and L as the CalculateIyR example, this gives
            // 17.28; the result scales linearly with k.
            double Zr = 0.9 * k * Cw * Math.Pow(L, 2) * B * (Cb + 0.7) * Math.Pow(10, -6);
            return Zr;
        }

        /// <summary>
        /// Calculate Limit stress of steel
        /// </summary>
        public static double CalculateSigmaPerm(EnumDesignLoadScenario loadscenario, double xlratio, double K)
        {
            double sigmaPerm = 0.0;
            // Tuple equality compares by value, so a fresh Tuple.Create matches the key added at
            // init. The inner indexer selects the expression whose range holds xlratio, and that
            // expression is then called with K.
            if (sm_SigmapermDecTable.ContainsKey(Tuple.Create(loadscenario)))
            {
                sigmaPerm = sm_SigmapermDecTable[Tuple.Create(loadscenario)][xlratio](K, xlratio);
            }
            return sigmaPerm;
        }

        /// <summary>
        /// Calculate Hull Girder SigmaL
        /// </summary>
        public static double CalculateSigmaL(EnumDesignLoadScenario loadScenario, double Msw, double Mwv, double ZOffNet)
        {
            double sigmaL = 0.0;
            // Scenarios without an entry skip the call and return the initial 0.0.
            if (sm_SigmaLDecisionTable.ContainsKey(loadScenario))
            {
                sigmaL = sm_SigmaLDecisionTable[loadScenario](Msw, Mwv, ZOffNet);
            }
            return sigmaL;
        }
        /// <summary>
        /// Calculate Hull Girder SigmaBL
        /// </summary>
        public static double CalculateSigmabl(EnumDesignLoadScenario loadScenario, double Msw, double Mwv, double Iyn50Off, double Zndks)
        {
            double SigmaBL = 0.0;
            if (sm_SigmaBLDecisionTable.ContainsKey(loadScenario))
            {
                SigmaBL = sm_SigmaBLDecisionTable[loadScenario](Msw, Mwv, Iyn50Off, Zndks);
            }
            return SigmaBL;
        }

        /// <summary>
        /// from CSR-B&amp;T I/3.3.3.2-2
        /// </summary>
        public static double CalculateVerticalExtent_Zhts(double Z, double sigmaPerm, double maxBendingStress)
        {
            // Example: Z = 20, sigmaPerm = 175 and maxBendingStress = 250 give 20 * 0.3 = 6. The
            // result is zero when the maximum stress equals sigmaPerm and negative when it is
            // lower. A zero maximum stress makes the double division produce an infinity or NaN.
            double Zhts = Z * (1.0 - sigmaPerm / maxBendingStress);
            return Zhts;
        }

        /// <summary>
        /// These delegate types serve only as type arguments to LinearInterpolation in
        /// interpolation below.
        /// </summary>
        private delegate double LinearXDelegate(double arg1);
        private delegate double LinearYDelegate(double arg1, double arg2, double arg3);

        /// <summary>
        /// The value at x on the line through (x1, y1) and (x2, y2).
        /// </summary>
        private static double interpolation(double x1, double x2, double y1, double y2, double x)
        {
            // The ramp callers above pass an x inside [x1, x2], so the result stays between y1 and
            // y2.
            return LinearInterpolation<double, LinearXDelegate, LinearYDelegate>.LinearInterPolation(x1, x2, y1, y2, x);
        }
    }
}
