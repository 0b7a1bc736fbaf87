/*
 * Holds lazily built band tables and static load formulas. The four Init methods each fill a
 * static table of ten contiguous bands over a double, valued 1 to 10, and InitN2DecTable files
 * those tables under integer keys 2 to 5, so it must run after them. The pressure helpers are
 * plain arithmetic on their arguments plus the CGD constants for gravity and sea density.
 * TankTestingPressure_Pst and CalcDryCargoMass_m pick a formula from static decision tables, keyed
 * by compartment type or by a four-part tuple, and fall back to zero when no entry matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Base;
using Csrs.NonRuleCalculationsModule;
using Microsoft.Practices.Unity;

using Csrs.DataModelEntities;

using Csrs.DataModelModule;

namespace Csrs.RuleEngine
{
    public partial class InternalLoadsFormula_July2012
    {
        #region Lbylst table initialisations
        /// <summary>
        /// Builds the key-2 table only while the field is null, so repeated calls keep the first
        /// instance; going by the bounds, a value of 0.9 falls in the 0.5-plus-epsilon to 1.2 band
        /// and yields 2.
        /// </summary>
        static void InitlbylstAtn3is2ExpTable()
        {
            if (sm_lbylstAtn3is2RangeExpTable == null)
            {
                sm_lbylstAtn3is2RangeExpTable = new NonRuleCalculationsModule.RangeExpressionTable<double, int>();
                sm_lbylstAtn3is2RangeExpTable.Add(0.0, 0.5, 1);
                // Each lower bound is the previous upper bound plus the shared epsilon, so a value
                // exactly on an edge such as 0.5 belongs only to the lower band.
                sm_lbylstAtn3is2RangeExpTable.Add(0.5 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1.2, 2);
                sm_lbylstAtn3is2RangeExpTable.Add(1.2 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1.7, 3);
                sm_lbylstAtn3is2RangeExpTable.Add(1.7 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 2.4, 4);
                sm_lbylstAtn3is2RangeExpTable.Add(2.4 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 2.9, 5);
                sm_lbylstAtn3is2RangeExpTable.Add(2.9 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 3.6, 6);
                sm_lbylstAtn3is2RangeExpTable.Add(3.6 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 4.1, 7);
                sm_lbylstAtn3is2RangeExpTable.Add(4.1 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 4.8, 8);
                sm_lbylstAtn3is2RangeExpTable.Add(4.8 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 5.3, 9);
                sm_lbylstAtn3is2RangeExpTable.Add(5.3 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 6.0, 10);
            }
        }

        /// <summary>
        /// Same null-guarded pattern as the key-2 table, with narrower bands ending at 3.93.
        /// </summary>
        static void InitlbylstAtn3is3ExpTable()
        {
            if (sm_lbylstAtn3is3RangeExpTable == null)
            {
                sm_lbylstAtn3is3RangeExpTable = new NonRuleCalculationsModule.RangeExpressionTable<double, int>();
                sm_lbylstAtn3is3RangeExpTable.Add(0.0, 0.33, 1);
                sm_lbylstAtn3is3RangeExpTable.Add(0.33 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 0.67, 2);
                sm_lbylstAtn3is3RangeExpTable.Add(0.67 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1.2, 3);
                sm_lbylstAtn3is3RangeExpTable.Add(1.2 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1.53, 4);
                sm_lbylstAtn3is3RangeExpTable.Add(1.53 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1.87, 5);
                sm_lbylstAtn3is3RangeExpTable.Add(1.87 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 2.4, 6);
                sm_lbylstAtn3is3RangeExpTable.Add(2.4 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 2.73, 7);
                sm_lbylstAtn3is3RangeExpTable.Add(2.73 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 3.07, 8);
                sm_lbylstAtn3is3RangeExpTable.Add(3.07 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 3.6, 9);
                sm_lbylstAtn3is3RangeExpTable.Add(3.6 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 3.93, 10);
            }
        }

        /// <summary>
        /// Same pattern for key 4; the ten bands end at 2.9.
        /// </summary>
        static void InitlbylstAtn3is4ExpTable()
        {
            if (sm_lbylstAtn3is4RangeExpTable == null)
            {
                sm_lbylstAtn3is4RangeExpTable = new NonRuleCalculationsModule.RangeExpressionTable<double, int>();
                sm_lbylstAtn3is4RangeExpTable.Add(0.0, 0.25, 1);
                sm_lbylstAtn3is4RangeExpTable.Add(0.25 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 0.5, 2);
                sm_lbylstAtn3is4RangeExpTable.Add(0.5 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 0.75, 3);
                sm_lbylstAtn3is4RangeExpTable.Add(0.75 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1.2, 4);
                sm_lbylstAtn3is4RangeExpTable.Add(1.2 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1.45, 5);
                sm_lbylstAtn3is4RangeExpTable.Add(1.45 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1.7, 6);
                sm_lbylstAtn3is4RangeExpTable.Add(1.7 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1.95, 7);
                sm_lbylstAtn3is4RangeExpTable.Add(1.95 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 2.4, 8);
                sm_lbylstAtn3is4RangeExpTable.Add(2.4 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 2.65, 9);
                sm_lbylstAtn3is4RangeExpTable.Add(2.65 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 2.9, 10);
            }
        }

        /// <summary>
        /// Same pattern for key 5; the ten bands end at 2.4.
        /// </summary>
        static void InitlbylstAtn3is5ExpTable()
        {
            if (sm_lbylstAtn3is5RangeExpTable == null)
            {
                sm_lbylstAtn3is5RangeExpTable = new NonRuleCalculationsModule.RangeExpressionTable<double, int>();
                sm_lbylstAtn3is5RangeExpTable.Add(0.0, 0.2, 1);
                sm_lbylstAtn3is5RangeExpTable.Add(0.2 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 0.4, 2);
                sm_lbylstAtn3is5RangeExpTable.Add(0.4 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 0.6, 3);
                sm_lbylstAtn3is5RangeExpTable.Add(0.6 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 0.8, 4);
                sm_lbylstAtn3is5RangeExpTable.Add(0.8 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1.2, 5);
                sm_lbylstAtn3is5RangeExpTable.Add(1.2 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1.4, 6);
                sm_lbylstAtn3is5RangeExpTable.Add(1.4 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1.6, 7);
                sm_lbylstAtn3is5RangeExpTable.Add(1.6 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 1.8, 8);
                sm_lbylstAtn3is5RangeExpTable.Add(1.8 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 2.0, 9);
                sm_lbylstAtn3is5RangeExpTable.Add(2.0 + Csrs.NonRuleCalculationsModule.CGD.sm_rangeExpTableEpsilon, 2.4, 10);
            }
        }


        /// <summary>
        /// Has no null guard and replaces the decision table on every call. The four table
        /// initialisers must run first, or null is stored for their keys.
        /// </summary>
        static void InitN2DecTable()
        {
            sm_n2DecTable = new Common.StructuralObjects.ConcurrentDecisionTable<int, NonRuleCalculationsModule.RangeExpressionTable<double, int>>();
            sm_n2DecTable.TryAdd(2, sm_lbylstAtn3is2RangeExpTable);
            sm_n2DecTable.TryAdd(3, sm_lbylstAtn3is3RangeExpTable);
            sm_n2DecTable.TryAdd(4, sm_lbylstAtn3is4RangeExpTable);
            sm_n2DecTable.TryAdd(5, sm_lbylstAtn3is5RangeExpTable);
        }
        #endregion

        /// <summary>
        /// Takes no inputs; the factor is the constant 1.0.
        /// </summary>
        public static double FcdInternalPressure()
        {
            return 1.0;
        }

        /// <summary>
        /// zst comes from the delegate filed for the compartment type. When the type has no entry,
        /// zst stays 0, so pst becomes -10 times z.
        /// </summary>
        public static double TankTestingPressure_Pst(CompartmentType compartmentType, ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, double z, int connectedCount, out double zst)
        {
            double pst = 0.0;
            zst = 0.0;
            if (sm_zstDecTable.ContainsKey(compartmentType))
            {
                zst = sm_zstDecTable[compartmentType](contentType, ztop, zbd, hair, ppv, zh, connectedCount);
            }
            // Not clamped. For example, zst 20 and z 5 give 150, while z above zst gives a
            // negative result.
            pst = 10.0 * (zst - z);
            return pst;
        }

        /// <summary>
        /// Dot product of the acceleration, with gravity added to the vertical part, and the offset
        /// of point j from point g.
        /// </summary>
        public static double ProjectAccelerationOnOffset(double aX, double aY, double aZ, double xj, double yj, double zj, double xg, double yg, double zg)
        {
            double vj = 0.0;
            // Example: aX 1, aY 0, aZ 0 and offsets (2, 0, 0) give 2; any vertical offset also
            // brings in sm_g.
            vj = aX * (xj - xg) + aY * (yj - yg) + (aZ + Csrs.NonRuleCalculationsModule.CGD.sm_g) * (zj - zg);
            return vj;
        }

        /// <summary>
        /// The fulll and fullt factors scale the longitudinal and transverse terms; the vertical
        /// term is never scaled.
        /// </summary>
        public static double LiquidDynamicPressure_Pld(double fbeta, double fcd, double density, double az, double z0, double z, double fulll, double ax, double x0, double x, double fullt, double ay, double y0, double y)
        {
            double pld = 0.0;
            // Example: fbeta, fcd and density all 1, az 2, z0 - z of 3 and other terms zero give
            // 6.
            pld = fbeta * fcd * density * (az * (z0 - z) + fulll * ax * (x0 - x) + fullt * ay * (y0 - y));
            return pld;
        }

        /// <summary>
        /// Sea-density static head from zfd down to z.
        /// </summary>
        public static double LiquidStaticPressure_Pfs(double z, double zfd)
        {
            double pfs = 0.0;
            // Clamped at zero, so a point at or above zfd gets no static pressure.
            pfs = Math.Max(Csrs.NonRuleCalculationsModule.CGD.sm_seaDensity * Csrs.NonRuleCalculationsModule.CGD.sm_g * (zfd - z), 0.0);
            return pfs;
        }

        /// <summary>
        /// Unlike Pld, this uses sea density rather than a density argument and applies no fcd
        /// factor or zero clamp.
        /// </summary>
        public static double LiquidDynamicPressure_Pfd(double fbeta, double az, double z0, double z, double fulll, double ax, double x0, double x, double fullt, double ay, double y0, double y, double zfd)
        {
            double pfd = 0.0;
            double zref = 0.0;
            // The reference level is the lower of zfd and z0. With zfd 10 and z0 12, zref is 10.
            zref = Math.Min(zfd, z0);
            if (zfd <= z0)
            {
                // Both factors are forced to 1 when zfd is at or below z0; with zfd 14 and z0 12,
                // the caller's values are kept. The parameters are value copies, so the caller's
                // variables are not changed.
                fulll = fullt = 1.0;
            }
            pfd = fbeta * Csrs.NonRuleCalculationsModule.CGD.sm_seaDensity * (az * (zref - z) + fulll * ax * (x0 - x) + fullt * ay * (y0 - y));
            return pfd;
        }

        /// <summary>
        /// Raises density to a floor; it never lowers it.
        /// </summary>
        public static double ValidateDensity(AssessmentType assessement, ContentType content, double density)
        {
            // For a strength assessment, the sea-density floor applies whatever the content. A
            // density of 0.85 becomes sea density.
            if (assessement == AssessmentType.Strength)
            {
                return Math.Max(density, CGD.sm_seaDensity);
            }
            // Outside strength assessment, liquid cargo and fuel oil get a floor of 0.9. For
            // example, 0.85 becomes 0.9, and 1.1 stays 1.1.
            if (content == ContentType.Liquid_Cargo || ContentType.FuelOil == content)
            {
                return Math.Max(density, 0.9);
            }
            return Math.Max(density, CGD.sm_seaDensity);
        }

        /// <summary>
        /// Plain sum of the two volumes, with no checks on sign.
        /// </summary>
        public static double CalcVolumeUptoHatchCoaming_vfull(double vh, double vhc)
        {
            double vfull = 0.0;
            vfull = vh + vhc;
            return vfull;
        }

        /// <summary>
        /// Returns 0 when no formula is filed for the four-part key.
        /// </summary>
        public static double CalcDryCargoMass_m(double mhd, double mh, AssessmentType assessmentType, EnumDesignLoadScenario loadScenario, EnumLoadingCondition loadCondition, EnumClassNotation classNotation)
        {
            double m = 0.0;
            // Tuple compares by value, so a newly created tuple matches an existing key with equal
            // parts.
            if (sm_mDecTable.ContainsKey(Tuple.Create(assessmentType, loadScenario, loadCondition, classNotation)))
            {
                // The delegate receives mh first and mhd second, the reverse of this method's
                // parameter order.
                m = sm_mDecTable[Tuple.Create(assessmentType, loadScenario, loadCondition, classNotation)](mh, mhd);
            }
            return m;
        }
    }
}
