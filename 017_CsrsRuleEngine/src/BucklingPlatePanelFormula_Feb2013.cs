using System;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    ///<summary>
    ///Contains the Buckling Plate Panel Formula
    ///</summary>
    public class BucklingPlatePanelFormula_Feb2013
    {
        /// <summary>
        /// Static variable that holds the coefficient c decission table.
        /// </summary>
        private static ConcurrentDecisionTable<StiffenerProfileType, double> sm_CoefficientCDecTable;

        /// <summary>
        /// Static variable that holds the K(ai) range expression table.
        /// </summary>
        private static RangeExpressionTable<double, KaXDelegate> sm_kaXRangeTable = null;

        /// <summary>
        /// Static variable that holds the c(x) range expression table.
        /// </summary>
        private static RangeExpressionTable<double, CxDelegate> sm_CxRangeTable = null;

        /// <summary>
        /// Static variable that holds the C(ai)(Tau) range expression table.
        /// </summary>
        private static RangeExpressionTable<double, CaTauDelegate> sm_CaTauRangeTable = null;

        /// <summary>
        /// Static variable that holds the yw decission table.
        /// </summary>
        private static ConcurrentDecisionTable<StiffenerProfileType, YwDelegate> sm_YwDecTable = null;

        /// <summary>
        /// Static variable that holds the Iw decission tabl.e
        /// </summary>
        private static ConcurrentDecisionTable<StiffenerProfileType, IwDelegate> sm_IwDecTable = null;

        /// <summary>
        /// Static variable that holds the Ip decission table.
        /// </summary>
        private static ConcurrentDecisionTable<StiffenerProfileType, IpDelegate> sm_IpDecTable = null;

        /// <summary>
        /// Static variable that holds the It decission table.
        /// </summary>
        private static ConcurrentDecisionTable<StiffenerProfileType, ItDelegate> sm_ItDecTable = null;

        /// <summary>
        /// Static variable that holds the ef decission table.
        /// </summary>
        private static ConcurrentDecisionTable<StiffenerProfileType, EfDelegate> sm_EfDecTable = null;

        /// <summary>
        /// Initial Coeffiecient C values
        /// </summary>
        /// <summary>
        /// The tables are built before any formula reads them (nothing else runs the Init
        /// methods; without them the buckling factors and reduction factors come out 0).
        /// </summary>
        static BucklingPlatePanelFormula_Feb2013()
        {
            InitCoefficientCDecTable();
            InitKaXRangeTable();
            InitCxRangeTable();
            InitCaTauRangeTable();
            initYwDecTable();
            initIwDecTable();
            initIpDecTable();
            initItDecTable();
            initEfDecTable();
        }

        public static void InitCoefficientCDecTable()
        {
            // Each table is built only once, on the first call while the field is still null.
            // Lookups made before the matching Init call throw, or return 0 in the range-table
            // wrappers, which check for null.
            if (sm_CoefficientCDecTable == null)
            {
                sm_CoefficientCDecTable = new ConcurrentDecisionTable<StiffenerProfileType, double>();

                sm_CoefficientCDecTable.TryAdd(StiffenerProfileType.NONE, 0.1);
                sm_CoefficientCDecTable.TryAdd(StiffenerProfileType.BflBulb, 0.3);
                sm_CoefficientCDecTable.TryAdd(StiffenerProfileType.BflFlatBar, 0.3);
                sm_CoefficientCDecTable.TryAdd(StiffenerProfileType.BulbAngle, 0.4);
                sm_CoefficientCDecTable.TryAdd(StiffenerProfileType.BulbAngleSingleSide, 0.4);
                sm_CoefficientCDecTable.TryAdd(StiffenerProfileType.BulbFlatParbulb, 0.4);
                sm_CoefficientCDecTable.TryAdd(StiffenerProfileType.BulbFlatParflg, 0.4);
                sm_CoefficientCDecTable.TryAdd(StiffenerProfileType.FlatBar, 0.3);
                sm_CoefficientCDecTable.TryAdd(StiffenerProfileType.FlatBar_SpecSoft, 0.3);
                sm_CoefficientCDecTable.TryAdd(StiffenerProfileType.Girder, 0.3);
                sm_CoefficientCDecTable.TryAdd(StiffenerProfileType.GirderTSect, 0.3);
            }
        }

        /// <summary>
        /// Computes the values of K(ai)
        /// </summary>
        public static void InitKaXRangeTable()
        {
            if (sm_kaXRangeTable == null)
            {
                sm_kaXRangeTable = new RangeExpressionTable<double, KaXDelegate>();
                // The three ranges must stay contiguous. The middle range is pulled in by the
                // epsilon at both ends so that -1 and 0 each resolve to exactly one expression: -1
                // goes to the first range and 0 to the last.
                sm_kaXRangeTable.addRangeExpression(-2, -1, (si, flong) => { return flong * (5.975 * Math.Pow((1 - si), 2)); });
                sm_kaXRangeTable.addRangeExpression(-1 + CGD.sm_rangeExpTableEpsilon, 0 - CGD.sm_rangeExpTableEpsilon, (si, flong) => { return flong * (7.63 - si * (6.26 - 10 * si)); });
                // Example: si = 0 and flong = 1 give 8.4 / 1.1 = 7.636. The middle expression
                // gives 7.63 at si = 0, so the table is close to continuous at that boundary.
                sm_kaXRangeTable.addRangeExpression(0, 1, (si, flong) => { return flong * (8.4 / (si + 1.1)); });
            }
        }

        public static void InitCxRangeTable()
        {
            if (sm_CxRangeTable == null)
            {
                sm_CxRangeTable = new RangeExpressionTable<double, CxDelegate>();
                // Lambda values at or below the epsilon, or above 2, fall outside every range.
                // Each lower bound after the first is raised by the epsilon so that a boundary
                // value such as 0.25 belongs only to the lower range.
                sm_CxRangeTable.addRangeExpression(CGD.sm_rangeExpTableEpsilon, 0.25, (lambda) => { return 1.00; });
                // At lambda 0.25 this gives 1.233 - 0.233 = 1.0, which matches the flat range. At
                // lambda 1 it gives 0.30, which equals 0.30 / 1^3 in the next range.
                sm_CxRangeTable.addRangeExpression(0.25 + CGD.sm_rangeExpTableEpsilon, 1, (lambda) => { return 1.233 - 0.933 * lambda; });
                sm_CxRangeTable.addRangeExpression(1 + CGD.sm_rangeExpTableEpsilon, 1.5, (lambda) => { return (0.30) / Math.Pow(lambda, 3); });
                // At lambda 1.5 this gives 0.20 / 2.25 = 0.0889, while the range below gives 0.30
                // / 3.375 = 0.0889, so the two expressions agree at the shared boundary.
                sm_CxRangeTable.addRangeExpression(1.5 + CGD.sm_rangeExpTableEpsilon, 2, (lambda) => { return (0.20) / Math.Pow(lambda, 2); });
            }
        }

        /// <summary>
        /// Computes the CaTauRangeTable
        /// </summary>
        public static void InitCaTauRangeTable()
        {
            if (sm_CaTauRangeTable == null)
            {
                sm_CaTauRangeTable = new RangeExpressionTable<double, CaTauDelegate>();
                sm_CaTauRangeTable.addRangeExpression(CGD.sm_rangeExpTableEpsilon, 0.4, (lambda) => { return 1; });
                // At lambda 0.4 this gives 1.274 - 0.274 = 1.0. At lambda 1.2 it gives 0.451,
                // which matches 0.65 / 1.44 = 0.451 in the next range.
                sm_CaTauRangeTable.addRangeExpression(0.4 + CGD.sm_rangeExpTableEpsilon, 1.2, (lambda) => { return (1.274 - (0.686 * lambda)); });
                sm_CaTauRangeTable.addRangeExpression(1.2 + CGD.sm_rangeExpTableEpsilon, 2, (lambda) => { return (0.65) / Math.Pow(lambda, 2.0); });
            }
        }

        /// <summary>
        /// Initializes Distance_Yw decission table.
        /// </summary>
        public static void initYwDecTable()
        {
            if (sm_YwDecTable == null)
            {
                sm_YwDecTable = new ConcurrentDecisionTable<StiffenerProfileType, YwDelegate>();

                sm_YwDecTable.TryAdd(StiffenerProfileType.NONE, (bf, tw, tf, aS) => { return 0.5 * tw; });
                sm_YwDecTable.TryAdd(StiffenerProfileType.FlatBar, (bf, tw, tf, aS) => { return 0.5 * bf; });
                sm_YwDecTable.TryAdd(StiffenerProfileType.BflFlatBar, (bf, tw, tf, aS) => { return 0.5 * bf; });
                sm_YwDecTable.TryAdd(StiffenerProfileType.FlatBar_SpecSoft, (bf, tw, tf, aS) => { return 0.5 * bf; });
                sm_YwDecTable.TryAdd(StiffenerProfileType.Girder, (bf, tw, tf, aS) => { return 0.5 * bf; });
                sm_YwDecTable.TryAdd(StiffenerProfileType.GirderLSect, (bf, tw, tf, aS) => { return 0.5 * bf; });
                sm_YwDecTable.TryAdd(StiffenerProfileType.BoxGirder, (bf, tw, tf, aS) => { return 0.5 * bf; });
                // For bulb and angle profiles the web centre is offset toward the flange. aS must
                // be non-zero; otherwise the division produces infinity or NaN.
                sm_YwDecTable.TryAdd(StiffenerProfileType.BulbAngle, (bf, tw, tf, aS) => { return bf - ((bf - tw) / (2 * aS) * tf * (bf - tw + tf)); });
                sm_YwDecTable.TryAdd(StiffenerProfileType.BulbAngleSingleSide, (bf, tw, tf, aS) => { return bf - ((bf - tw) / (2 * aS) * tf * (bf - tw + tf)); });
                sm_YwDecTable.TryAdd(StiffenerProfileType.BulbFlatParbulb, (bf, tw, tf, aS) => { return bf - ((bf - tw) / (2 * aS) * tf * (bf - tw + tf)); });
                sm_YwDecTable.TryAdd(StiffenerProfileType.BulbFlatParflg, (bf, tw, tf, aS) => { return bf - ((bf - tw) / (2 * aS) * tf * (bf - tw + tf)); });
                sm_YwDecTable.TryAdd(StiffenerProfileType.BflBulb, (bf, tw, tf, aS) => { return bf - ((bf - tw) / (2 * aS) * tf * (bf - tw + tf)); });
            }
        }

        /// <summary>
        /// Initializes Iw decission table.
        /// </summary>
        public static void initIwDecTable()
        {
            if (sm_IwDecTable == null)
            {
                sm_IwDecTable = new ConcurrentDecisionTable<StiffenerProfileType, IwDelegate>();

                sm_IwDecTable.TryAdd(StiffenerProfileType.NONE, (hw, tw, af, ef, bf, aw, tf) => { return Math.Pow(hw, 3) * Math.Pow(tw, 3) / Math.Pow(36.1, 6); });
                sm_IwDecTable.TryAdd(StiffenerProfileType.BflBulb, (hw, tw, af, ef, bf, aw, tf) => { return af * Math.Pow(ef, 2) * Math.Pow(bf, 2) / Math.Pow(12.1, 6) * ((af + 2.6 * aw) / (af + aw)); });
                sm_IwDecTable.TryAdd(StiffenerProfileType.BulbAngle, (hw, tw, af, ef, bf, aw, tf) => { return af * Math.Pow(ef, 2) * Math.Pow(bf, 2) / Math.Pow(12.1, 6) * ((af + 2.6 * aw) / (af + aw)); });
                sm_IwDecTable.TryAdd(StiffenerProfileType.BulbAngleSingleSide, (hw, tw, af, ef, bf, aw, tf) => { return af * Math.Pow(ef, 2) * Math.Pow(bf, 2) / Math.Pow(12.1, 6) * ((af + 2.6 * aw) / (af + aw)); });
                sm_IwDecTable.TryAdd(StiffenerProfileType.BulbFlatParbulb, (hw, tw, af, ef, bf, aw, tf) => { return af * Math.Pow(ef, 2) * Math.Pow(bf, 2) / Math.Pow(12.1, 6) * ((af + 2.6 * aw) / (af + aw)); });
                sm_IwDecTable.TryAdd(StiffenerProfileType.BulbFlatParflg, (hw, tw, af, ef, bf, aw, tf) => { return af * Math.Pow(ef, 2) * Math.Pow(bf, 2) / Math.Pow(12.1, 6) * ((af + 2.6 * aw) / (af + aw)); });
                sm_IwDecTable.TryAdd(StiffenerProfileType.FlatBar, (hw, tw, af, ef, bf, aw, tf) => { return Math.Pow(bf, 3) * tf * Math.Pow(ef, 2) / Math.Pow(12.1, 6); });
                sm_IwDecTable.TryAdd(StiffenerProfileType.FlatBar_SpecSoft, (hw, tw, af, ef, bf, aw, tf) => { return Math.Pow(bf, 3) * tf * Math.Pow(ef, 2) / Math.Pow(12.1, 6); });
                sm_IwDecTable.TryAdd(StiffenerProfileType.Girder, (hw, tw, af, ef, bf, aw, tf) => { return Math.Pow(bf, 3) * tf * Math.Pow(ef, 2) / Math.Pow(12.1, 6); });
                sm_IwDecTable.TryAdd(StiffenerProfileType.GirderLSect, (hw, tw, af, ef, bf, aw, tf) => { return Math.Pow(bf, 3) * tf * Math.Pow(ef, 2) / Math.Pow(12.1, 6); });
                sm_IwDecTable.TryAdd(StiffenerProfileType.BoxGirder, (hw, tw, af, ef, bf, aw, tf) => { return Math.Pow(bf, 3) * tf * Math.Pow(ef, 2) / Math.Pow(12.1, 6); });
            }
        }

        /// <summary>
        /// Initializes Ip decission table.
        /// </summary>
        public static void initIpDecTable()
        {
            if (sm_IpDecTable == null)
            {
                sm_IpDecTable = new ConcurrentDecisionTable<StiffenerProfileType, IpDelegate>();

                // When profile type is determined to be NONE
                sm_IpDecTable.TryAdd(StiffenerProfileType.NONE, (hw, tw, aw, af, ef, tf) => { return Math.Pow(hw, 3) * tw / (Math.Pow(3.1, 4)); });
                sm_IpDecTable.TryAdd(StiffenerProfileType.BflBulb, (hw, tw, aw, af, ef, tf) => { return (aw * Math.Pow((ef - 0.5 * tf), 2) / 3 + af * Math.Pow(ef, 2)) * Math.Pow(10, -4); });
                sm_IpDecTable.TryAdd(StiffenerProfileType.BflFlatBar, (hw, tw, aw, af, ef, tf) => { return (aw * Math.Pow((ef - 0.5 * tf), 2) / 3 + af * Math.Pow(ef, 2)) * Math.Pow(10, -4); });
                sm_IpDecTable.TryAdd(StiffenerProfileType.BulbAngle, (hw, tw, aw, af, ef, tf) => { return (aw * Math.Pow((ef - 0.5 * tf), 2) / 3 + af * Math.Pow(ef, 2)) * Math.Pow(10, -4); });
                sm_IpDecTable.TryAdd(StiffenerProfileType.BulbAngleSingleSide, (hw, tw, aw, af, ef, tf) => { return (aw * Math.Pow((ef - 0.5 * tf), 2) / 3 + af * Math.Pow(ef, 2)) * Math.Pow(10, -4); });
                sm_IpDecTable.TryAdd(StiffenerProfileType.BulbFlatParbulb, (hw, tw, aw, af, ef, tf) => { return (aw * Math.Pow((ef - 0.5 * tf), 2) / 3 + af * Math.Pow(ef, 2)) * Math.Pow(10, -4); });
                sm_IpDecTable.TryAdd(StiffenerProfileType.BulbFlatParflg, (hw, tw, aw, af, ef, tf) => { return (aw * Math.Pow((ef - 0.5 * tf), 2) / 3 + af * Math.Pow(ef, 2)) * Math.Pow(10, -4); });
                sm_IpDecTable.TryAdd(StiffenerProfileType.FlatBar, (hw, tw, aw, af, ef, tf) => { return (aw * Math.Pow((ef - 0.5 * tf), 2) / 3 + af * Math.Pow(ef, 2)) * Math.Pow(10, -4); });
                sm_IpDecTable.TryAdd(StiffenerProfileType.FlatBar_SpecSoft, (hw, tw, aw, af, ef, tf) => { return (aw * Math.Pow((ef - 0.5 * tf), 2) / 3 + af * Math.Pow(ef, 2)) * Math.Pow(10, -4); });
                sm_IpDecTable.TryAdd(StiffenerProfileType.Girder, (hw, tw, aw, af, ef, tf) => { return (aw * Math.Pow((ef - 0.5 * tf), 2) / 3 + af * Math.Pow(ef, 2)) * Math.Pow(10, -4); });
            }
        }

        /// <summary>
        /// Initializes It decission table.
        /// </summary>
        public static void initItDecTable()
        {
            if (sm_ItDecTable == null)
            {
                sm_ItDecTable = new ConcurrentDecisionTable<StiffenerProfileType, ItDelegate>();

                // When profile type is NONE
                sm_ItDecTable.TryAdd(StiffenerProfileType.NONE, (hw, tw, ef, tf, bf) => { return hw * Math.Pow(tw, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tw / hw)); });
                sm_ItDecTable.TryAdd(StiffenerProfileType.BflBulb, (hw, tw, ef, tf, bf) => { return (ef - 0.5 * tf) * Math.Pow(tw, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tw / (ef - 0.5 * tf))) + bf * Math.Pow(tf, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tf / bf)); });
                sm_ItDecTable.TryAdd(StiffenerProfileType.BulbAngle, (hw, tw, ef, tf, bf) => { return (ef - 0.5 * tf) * Math.Pow(tw, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tw / (ef - 0.5 * tf))) + bf * Math.Pow(tf, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tf / bf)); });
                sm_ItDecTable.TryAdd(StiffenerProfileType.BulbAngleSingleSide, (hw, tw, ef, tf, bf) => { return (ef - 0.5 * tf) * Math.Pow(tw, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tw / (ef - 0.5 * tf))) + bf * Math.Pow(tf, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tf / bf)); });
                sm_ItDecTable.TryAdd(StiffenerProfileType.BulbFlatParbulb, (hw, tw, ef, tf, bf) => { return (ef - 0.5 * tf) * Math.Pow(tw, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tw / (ef - 0.5 * tf))) + bf * Math.Pow(tf, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tf / bf)); });
                sm_ItDecTable.TryAdd(StiffenerProfileType.BulbFlatParflg, (hw, tw, ef, tf, bf) => { return (ef - 0.5 * tf) * Math.Pow(tw, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tw / (ef - 0.5 * tf))) + bf * Math.Pow(tf, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tf / bf)); });
                sm_ItDecTable.TryAdd(StiffenerProfileType.FlatBar, (hw, tw, ef, tf, bf) => { return (ef - 0.5 * tf) * Math.Pow(tw, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tw / (ef - 0.5 * tf))) + bf * Math.Pow(tf, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tf / bf)); });
                sm_ItDecTable.TryAdd(StiffenerProfileType.FlatBar_SpecSoft, (hw, tw, ef, tf, bf) => { return (ef - 0.5 * tf) * Math.Pow(tw, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tw / (ef - 0.5 * tf))) + bf * Math.Pow(tf, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tf / bf)); });
                sm_ItDecTable.TryAdd(StiffenerProfileType.Girder, (hw, tw, ef, tf, bf) => { return (ef - 0.5 * tf) * Math.Pow(tw, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tw / (ef - 0.5 * tf))) + bf * Math.Pow(tf, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tf / bf)); });
                sm_ItDecTable.TryAdd(StiffenerProfileType.GirderLSect, (hw, tw, ef, tf, bf) => { return (ef - 0.5 * tf) * Math.Pow(tw, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tw / (ef - 0.5 * tf))) + bf * Math.Pow(tf, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tf / bf)); });
                sm_ItDecTable.TryAdd(StiffenerProfileType.BoxGirder, (hw, tw, ef, tf, bf) => { return (ef - 0.5 * tf) * Math.Pow(tw, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tw / (ef - 0.5 * tf))) + bf * Math.Pow(tf, 3) / Math.Pow(3.1, 4) * (1 - 0.63 * (tf / bf)); });
            }
        }

        /// <summary>
        /// Initializes ef decission table.
        /// </summary>
        public static void initEfDecTable()
        {
            if (sm_EfDecTable == null)
            {
                sm_EfDecTable = new ConcurrentDecisionTable<StiffenerProfileType, EfDelegate>();
                // When profile type is NONE
                sm_EfDecTable.TryAdd(StiffenerProfileType.NONE, (hw, tf) => { return hw; });
                // BflBulb subtracts half the flange thickness, while every other profile except
                // NONE adds it.
                sm_EfDecTable.TryAdd(StiffenerProfileType.BflBulb, (hw, tf) => { return hw - 0.5 * tf; });
                sm_EfDecTable.TryAdd(StiffenerProfileType.BulbAngle, (hw, tf) => { return hw + 0.5 * tf; });
                sm_EfDecTable.TryAdd(StiffenerProfileType.BulbAngleSingleSide, (hw, tf) => { return hw + 0.5 * tf; });
                sm_EfDecTable.TryAdd(StiffenerProfileType.BulbFlatParbulb, (hw, tf) => { return hw + 0.5 * tf; });
                sm_EfDecTable.TryAdd(StiffenerProfileType.BulbFlatParflg, (hw, tf) => { return hw + 0.5 * tf; });
                sm_EfDecTable.TryAdd(StiffenerProfileType.FlatBar, (hw, tf) => { return hw + 0.5 * tf; });
                sm_EfDecTable.TryAdd(StiffenerProfileType.FlatBar_SpecSoft, (hw, tf) => { return hw + 0.5 * tf; });
                sm_EfDecTable.TryAdd(StiffenerProfileType.Girder, (hw, tf) => { return hw + 0.5 * tf; });
                sm_EfDecTable.TryAdd(StiffenerProfileType.GirderLSect, (hw, tf) => { return hw + 0.5 * tf; });
                sm_EfDecTable.TryAdd(StiffenerProfileType.BoxGirder, (hw, tf) => { return hw + 0.5 * tf; });
            }
        }

        /// <summary>
        ///	Tauhg - Total hull girder stress
        /// </summary>
        /// <param name="qtotX">- total q tending res</param>
        /// <param name="qvi">- from Table (601)</param>
        /// <param name="ti_n50">- ti_n50</param>
        /// <returns>Tauhg</returns>
        public static double TauHg(double qtotX, double qvi, double ti_n50)
        {
            double tauHg = 0;

            // ti_n50 must be non-zero. The factor of 1000 scales the quotient.
            tauHg = qtotX * qvi / ti_n50 * 1000;

            return tauHg;
        }

        /// <summary>
        /// Coefficient c. From formula (604)
        /// The coefficient c varies between 100 and 125 for different panel types (see Para.323)
        /// </summary>
        /// <param name="stiffType">stiffType</param>
        /// <returns>Coefficient c</returns>
        public static double CalcCoefficientC(StiffenerProfileType stiffType)
        {
            double c = 0;

            // Profile types that are not in the table give c = 0 rather than an error. For
            // example, GirderLSect and BoxGirder have no entry here.
            if (sm_CoefficientCDecTable.ContainsKey(stiffType))
            {
                c = sm_CoefficientCDecTable[stiffType];
            }

            return c;
        }

        /// <summary>
        /// SigmaCx - Critical buckling stress in longitudinal direction (allc). From formula (606)
        /// </summary>
        /// <param name="cx">cx</param>
        /// <param name="reH_p">reH_p</param>
        /// <returns>Sigmacx. Critical buckling stress</returns>
        public static double Sigmacx(double cx, double reH_p)
        {
            double sigmacx = 0;

            sigmacx = cx * reH_p;

            return sigmacx;
        }

        /// <summary>
        ///  SigmaCy - Critical buckling stress in transverse direction (allc2). From formula (607)
        /// </summary>
        /// <param name="cy">cy</param>
        /// <param name="reH_p">reH_p</param>
        /// <returns>Sigmacy. Critical buckling stress</returns>
        public static double Sigmacy(double cy, double reH_p)
        {
            double sigmacy = 0;

            sigmacy = cy * reH_p;

            return sigmacy;
        }

        /// <summary>
        ///  TauC - Critical shear stress. From formula (608)
        ///  Effective area must be applied on dim__tauc in all cases except when dim__tauc is 0, and must be applied to all Equation variables.
        /// </summary>
        /// <param name="cTau">cTau</param>
        /// <param name="reH_p">dim__reH_p</param>
        /// <returns>TauC. Critical shear stress</returns>
        public static double Tauc(double cTau, double reH_p)
        {
            double tauc = 0;

            // Shear capacity is the yield stress scaled by cTau and divided by sqrt(3). Example:
            // cTau = 1 and reH_p = 235 give 135.7.
            tauc = cTau * reH_p / Math.Sqrt(3);

            return tauc;
        }

        /// <summary>
        ///Calculation of k constant
        ///Formula (609)
        /// </summary>
        /// <param name="alpha">dim__alpha</param>
        /// <returns>k constant</returns>
        public static double CalcK(double alpha)
        {
            double k = 0;

            // The two branches nearly meet at 1.64: 1/2.69 + 0.56 + 0.13 * 2.69 = 0.372 + 0.56 +
            // 0.350 = 1.282, against the fixed 1.28. Alpha 0 divides by zero, and NaN falls
            // through both tests, leaving k = 0.
            if (alpha < 1.64)
            {
                k = (1 / Math.Pow(alpha, 2)) + 0.56 + (0.13 * Math.Pow(alpha, 2));
            }
            else if (alpha >= 1.64)
            {
                k = 1.28;
            }

            return k;
        }

        /// <summary>
        /// Calculation of shear constant k for an infinitely long plate, restrained on all four edges.
        /// </summary>
        /// <param name="alpha">alpha</param>
        /// <param name="bcCheck">bcCheck</param>
        /// <returns>ktau. Calculation of shear constant k</returns>
        public static double CalcKtau(double alpha, bool bcCheck)
        {
            double ktau = 0;

            // bcCheck selects between the 7.15 / alpha^2.5 term and the 4 / alpha^2 term. Both
            // results are scaled by sqrt(3).
            if (bcCheck)
            {
                ktau = Math.Sqrt(3) * (5.34 + (7.15 / Math.Pow(alpha, 2.5)));
            }
            else
            {
                ktau = Math.Sqrt(3) * (5.34 + (4 / Math.Pow(alpha, 2)));
            }

            return ktau;
        }

        /// <summary>
        /// Calculation of k constant for an infinitely long plate simply supported on all four edges
        /// </summary>
        /// <param name="d">dim__d</param>
        /// <param name="r">dim__r</param>
        /// <param name="tp">dim__tp</param>
        /// <returns>kax</returns>
        public static double CalcKaX(double d, double r, double tp)
        {
            double kax = 0;

            // The boundary between the two branches is d/r = 0.5 * sqrt(r/tp). Example: r = 400
            // and tp = 16 give a limit of 2.5. BuckFact_k applies the same rule with b in place of
            // d.
            if ((d / r) <= 0.5 * Math.Sqrt(r / tp))
            {
                kax = 1 + (2 * Math.Pow(d, 2)) / (3 * r * tp);
            }
            else
            {
                double vPart1 = Math.Pow(d, 2) / (r * tp);
                double vPart2 = 3 - (d / r) * (Math.Sqrt(tp / r));

                // The lower bound 0.4 * d^2 / (r * tp) takes over when the first term falls below
                // it, which happens once (3 - (d/r) * sqrt(tp/r)) drops under 1.5.
                kax = Math.Max(0.267 * vPart1 * vPart2, 0.4 * vPart1);
            }

            return kax;
        }

        /// <summary>
        /// Calculation of k constant for an infinitely long plate simply supported on all four edges
        /// Shear during free buckling
        /// </summary>
        /// <param name="d">dim__d</param>
        /// <param name="r">dim__r</param>
        /// <param name="tp">dim__tp</param>
        /// <returns>kautau</returns>
        public static double CalcKaTau(double d, double r, double tp)
        {
            double kaTau = 0;

            // CalcKaTau and KTau split at the same boundary of 8.7 * sqrt(r/tp). CalcKaTau carries
            // an extra factor of sqrt(3) inside its expressions: 84.9 against 28.3, and 3 * 0.67
            // against 0.67.
            if (d / r <= 8.7 * Math.Sqrt(r / tp))
            {
                kaTau = Math.Sqrt(84.9 + 3 * 0.67 * Math.Pow(d, 3) / (Math.Pow(r, 1.5) * Math.Pow(tp, 1.5)));
            }
            else
            {
                kaTau = Math.Sqrt(3) * 0.28 * Math.Pow(d, 2) / (r * Math.Sqrt(r * tp));
            }

            return kaTau;
        }

        /// <summary>
        /// Function CT - reduction factor for shear buckling. From formula (610)
        /// </summary>
        /// <param name="lambda">lambda</param>
        /// <returns>result</returns>
        public static double CalcCtau(double lambda)
        {
            double ctau = 0;

            // Example: lambda = 1.2 gives 0.84 / 1.2 = 0.7. At and below 0.84 the result is 1, so
            // the function is continuous at the limit.
            if (lambda <= 0.84)
            {
                ctau = 1;
            }
            else
            {
                ctau = 0.84 / lambda;
            }

            return ctau;
        }

        public static double CalcTslend(double b, double c, double reH_p)
        {
            double tslend = 0;

            // Example: b = 800, c = 100 and reH_p = 235 give 8.0. A reH_p of 355 raises this by
            // sqrt(1.511) = 1.229, to 9.83.
            tslend = b / c * Math.Sqrt(reH_p / 235);

            return tslend;
        }

        public static double CalcCoeffC(StrakeTypes strakeTypes, ContentType contentType)
        {
            double c = 0;

            // Strake type is checked before content type. Listed strakes give 100 whatever the
            // content. Otherwise listed content types give 100, and everything else gives 125.
            if (StrakeTypes.StrakeSide == strakeTypes || StrakeTypes.StrakeBottomCenter == strakeTypes ||
                StrakeTypes.StrakeBottomSide == strakeTypes ||  StrakeTypes.StrakeLowerDeck == strakeTypes ||
                StrakeTypes.StrakeMainDeck == strakeTypes )
            {
                c = 100;
            }
            else if (ContentType.OilHCUHorizontal == contentType || ContentType.OilHCUVertical == contentType ||
                ContentType.DryVariableLoad == contentType || ContentType.DryUniformLoad == contentType ||
                ContentType.LiquidUniformHeadPoint == contentType || ContentType.LiquidUniformHeadMargin == contentType ||
                ContentType.LiquidVariableHeadPoint == contentType || ContentType.LiquidVariableHeadMargin == contentType)
            {
                c = 100;
            }
            else
            {
                c = 125;
            }

            return c;
        }

        /// <summary>
        /// Calculation of the reduction factor for inelastic hardening, significant for low slenderness
        /// </summary>
        /// <param name="alpha">alpha</param>
        /// <param name="sigmaY">sigmaY</param>
        /// <param name="c">c</param>
        /// <param name="lambda">lambda</param>
        /// <param name="r">r</param>
        /// <param name="f">f</param>
        /// <param name="h">h</param>
        /// <param name="bcCheck">bcCheck</param>
        /// <returns>cy</returns>
        public static double CalcCy(double alpha, double sigmaY, double c, double lambda, double r, double f, double h, bool bcCheck)
        {
            double cy = 0;

            // A non-positive sigmaY forces cy = 1. That value is still multiplied by the bcCheck
            // factor below, so bcCheck with alpha = 1 gives 1.16.
            if (sigmaY <= 0)
            {
                cy = 1;
            }
            else
            {
                cy = c * ((1 / lambda) - (r + Math.Pow(f, 2) * (h - r)) / Math.Pow(lambda, 2));
            }
            // The factor is applied after either branch. Example: alpha = 1 gives 1.06 + 0.1 =
            // 1.16. At alpha = 2 and above it is skipped.
            if (bcCheck && (alpha < 2))
            {
                cy = (1.06 + 1 / (10 * alpha)) * cy;
            }

            return cy;
        }

        /// <summary>
        /// R - Yielding limit coefficient.
        /// </summary>
        /// <param name="lambda">lambda</param>
        /// <param name="c">c</param>
        /// <param name="lambdac">lambdac</param>
        /// <returns>R</returns>
        public static double CalcR(double lambda, double c, double lambdac)
        {
            double r = 0;

            // At and above lambdac the value is fixed at 0.22. Below it the value follows lambda *
            // (1 - lambda/c).
            r = lambda < lambdac ? lambda * (1 - (lambda / c)) : 0.22;

            return r;
        }

        /// <summary>
        /// F(RADIUS OF CURVATURE) - Post-buckling coefficient
        /// Curved plate seems to be in however will never be possible for non-Rule Plate Panel
        /// </summary>
        /// <param name="k">k</param>
        /// <param name="lambdap2">lambdap2</param>
        /// <param name="c1">c1</param>
        /// <returns>F</returns>
        public static double CalcF(double k, double lambdap2, double c1)
        {
            double f = 0;

            f = (1 - ((k / 0.91) - 1) / lambdap2) * c1;

            return f;
        }

        /// <summary>
        /// Function C1
        /// </summary>
        /// <param name="alpha">alpha</param>
        /// <returns>C1</returns>
        public static double CalcC1(double alpha)
        {
            // The result is kept at or above 0, so alpha of 1 or less gives C1 = 0 and turns F
            // off.
            return Math.Max((1 - (1 / alpha)), 0);
        }

        /// <summary>
        ///  h - Function T
        /// </summary>
        /// <param name="lambda">lambda</param>
        /// <param name="t">t</param>
        /// <param name="c">c</param>
        /// <returns>h - Function T</returns>
        public static double CalcH(double lambda, double t, double c)
        {
            double h = 0;

            // The square root needs t >= 2, and CalcT keeps t >= 2 for positive lambda. Example:
            // lambda = 1 gives t = 1 + 0.933 + 0.333 = 2.267.
            h = lambda - (2 * lambda) / (c * (t + Math.Sqrt(Math.Pow(t, 2) - 4)));

            return h;
        }

        /// <summary>
        /// Function T
        /// </summary>
        /// <param name="lambda">lambda</param>
        /// <returns>T</returns>
        public static double CalcT(double lambda)
        {
            double t = 0;

            t = lambda + (14 / (15 * lambda)) + (1.0 / 3.0);

            return t;
        }

        /// <summary>
        /// lambda c - Coefficient limit.
        /// </summary>
        /// <param name="c">c</param>
        /// <returns>lambda c</returns>
        public static double CalcLambdaC(double c)
        {
            double lambdaC = 0;

            // c must be at least 0.88 for the root to be real. Example: c = 1.25 gives 0.625 * (1
            // + sqrt(0.296)) = 0.625 * 1.544 = 0.965. LambdaC computes the same value.
            lambdaC = 0.5 * c * (1 + Math.Sqrt(1 - 0.88 / c));

            return lambdaC;
        }

        /// <summary>
        /// Lambda'2 - Reference slenderness.
        /// </summary>
        /// <param name="lambda">lambda</param>
        /// <returns>lambdap2</returns>
        public static double CalcLambdap2(double lambda)
        {
            // The result is clamped to the range 1 to 3. Example: lambda = 1.5 gives 2.25 - 0.5 =
            // 1.75, and lambda = 2.5 gives 5.75, which is clamped to 3.
            double result1 = Math.Max(1.0, (Math.Pow(lambda, 2)) - 0.5);
            double result2 = Math.Min(result1, 3);

            return result2;
        }

        /// <summary>
        /// Calculation of β-factor
        /// Definition of β-factor
        /// </summary>
        /// <param name="Si">dim__Si</param>
        /// <param name="alpha">alpha</param>
        /// <returns>Beta factor</returns>
        public static double CalcBeta(double Si, double alpha)
        {
            // alpha must be non-zero. Example: si = -1 and alpha = 2 give 1.0.
            double Beta = (1 - Si) / alpha;
            return Beta;
        }

        /// <summary>
        /// Calculation of ω − factor
        /// Definition of ω − factor
        /// </summary>
        /// <param name="alpha">alpha</param>
        /// <returns>Omega factor</returns>
        public static double CalcOmega(double alpha)
        {
            // Alpha above 3 is capped at 3.
            double Omega = Math.Min(3, alpha);
            return Omega;
        }

        /// <summary>
        /// Function f1 according to para 419
        /// </summary>
        /// <param name="alpha">alpha</param>
        /// <param name="beta">beta</param>
        /// <param name="omega">omega</param>
        /// <param name="si">si</param>
        /// <returns>f1</returns>
        public static double CalcF1(double alpha, double beta, double omega, double si)
        {
            double f1 = 0;

            // The branches are tested from the largest alpha band down, with limits given as
            // multiples of (1 - si). Alpha below 0.75 * (1 - si) matches no branch and returns 0.
            // CalcF2, CalcF3 and CalcF4 use the same bands, so all of them must change together.
            if (alpha > (6 * (1 - si)))
            {
                f1 = Math.Min(0.6 * (1 / beta + 14 * (beta)), 14.5 - 0.35 * Math.Pow(beta, 2));
            }
            else if (alpha >= (3 * (1 - si)) && alpha <= (6 * (1 - si)))
            {
                f1 = (1 / beta - 1);
            }
            else if (alpha >= 1.5 * (1 - si) && alpha < (3 * (1 - si)))
            {
                f1 = ((1 / beta) - (Math.Pow((2 - (omega * beta)), 4))) - 9 * ((omega * beta - 1) * ((2.0 / 3.0) - beta));
            }
            else if (alpha >= (1 - si) && alpha < 1.5 * (1 - si))
            {
                // Inside this band, alpha > 1.5 changes the formula, and CalcF2 follows the same
                // split. CalcF4 returns a non-zero value only for alpha < 1.5.
                if (alpha > 1.5)
                {
                    f1 = 2 * (1 / beta - 16 * (Math.Pow((1 - (omega / 3)), 4))) * (1 / beta - 1);
                }
                else
                {
                    f1 = 2 * ((1.5 / (1 - si)) - 1) * (1 / beta - 1);
                }
            }
            else if (alpha >= (0.75 * (1 - si)) && alpha < (1 - si))
            {
                f1 = 0;
            }
            return f1;
        }

        /// <summary>
        /// Function f2 according to para 420
        /// </summary>
        /// <param name="alpha">alpha</param>
        /// <param name="beta">beta</param>
        /// <param name="omega">omega</param>
        /// <param name="si">si</param>
        /// <returns>f2</returns>
        public static double CalcF2(double alpha, double beta, double omega, double si, double f4)
        {
            double f2 = 0;

            if (alpha > (6 * (1 - si)))
            {
                f2 = 0;
            }
            else if (alpha >= (3 * (1 - si)) && alpha <= (6 * (1 - si)))
            {
                f2 = 0;
            }
            else if (alpha >= 1.5 * (1 - si) && alpha < (3 * (1 - si)))
            {
                f2 = 0;
            }
            else if (alpha >= (1 - si) && alpha < 1.5 * (1 - si))
            {
                if (alpha > 1.5)
                {
                    f2 = 3 * beta - 2;
                }
                else
                {
                    f2 = ((si * (1 - 16 * Math.Pow(f4, 2))) / (1 - alpha));
                }
            }
            else if (alpha >= (0.75 * (1 - si)) && alpha < (1 - si))
            {
                f2 = (1 + 2.31 * (beta - 1) - 48 * (4.0 / 3.0 - beta) * Math.Pow(f4, 2));
            }
            return f2;
        }

        /// <summary>
        /// Function f3 according to para 419
        /// </summary>
        /// <param name="alpha">alpha</param>
        /// <param name="beta">beta</param>
        /// <param name="omega">omega</param>
        /// <param name="si">si</param>
        /// <returns>f3</returns>
        public static double CalcF3(double alpha, double beta, double omega, double si, double f4)
        {
            double f3 = 0;

            if (alpha > (6 * (1 - si)))
            {
                f3 = 0;
            }
            else if (alpha >= (3 * (1 - si)) && alpha <= (6 * (1 - si)))
            {
                f3 = 0;
            }
            else if (alpha >= 1.5 * (1 - si) && alpha < (3 * (1 - si)))
            {
                f3 = 0;
            }
            else if (alpha >= (1 - si) && alpha < 1.5 * (1 - si))
            {
                if (alpha > 1.5)
                {
                    f3 = 0;
                }
                else
                {
                    f3 = 0;
                }
            }
            else if (alpha >= (0.75 * (1 - si)) && alpha < (1 - si))
            {
                f3 = (3 * f4 * (beta - 1) * (f4 / 1.81 - (alpha - 1) / 1.31));
            }
            return f3;
        }

        /// <summary>
        /// Para 417
        /// </summary>
        /// <param name="alpha">alpha</param>
        /// <param name="beta">beta</param>
        /// <param name="omega">omega</param>
        /// <param name="si">si</param>
        /// <returns>f4</returns>
        public static double CalcF4(double alpha, double beta, double omega, double si)
        {
            double f4 = 0;

            if (alpha >= (1 - si) && alpha < 1.5 * (1 - si))
            {
                // At alpha = 1.5 and above within this band, f4 stays 0. Alpha^2 is capped at 1.5,
                // so f4 lies between 0 and 1.5. Example: alpha = 1 gives 0.5.
                if (alpha < 1.5)
                {
                    f4 = 1.5 - (Math.Min(1.5, Math.Pow(alpha, 2)));
                }
            }
            else if (alpha >= (0.75 * (1 - si)) && alpha < (1 - si))
            {
                f4 = 1.5 - (Math.Min(1.5, Math.Pow(alpha, 2)));
            }

            return f4;
        }

        /// <summary>
        /// Para 416
        /// </summary>
        /// <param name="si">si</param>
        /// <param name="alpha">alpha</param>
        /// <param name="beta">beta</param>
        /// <param name="omega">omega</param>
        /// <param name="ftran">ftrans</param>
        /// <returns>Ky</returns>
        public static double CalcKy(double si, double alpha, double beta, double omega, double ftran)
        {
            double ky = 0, ai, f1, f2, f3, f4, si_k, f5 = 0;

            // The first branch covers si from 0 to 1. The second branch is reached only for si
            // outside that range that still satisfies si >= 1 - 4 * alpha / 3. Anything else falls
            // to the last branch. NaN matches no branch and leaves ky = 0.
            if (si >= 0 && si <= 1)
            {
                if (alpha <= 6)
                {
                    ai = (1 - si) * (alpha - 1);
                }
                else
                {
                    ai = Math.Min(0.6 * (1 - 6 * si / alpha) * (alpha + 14 / alpha), 14.5 - 0.35 / Math.Pow(alpha, 2));
                }

                f4 = 2 * Math.Pow((1 + 1 / Math.Pow(alpha, 2)), 2);
                si_k = (1 - si) / 100;
                f5 = 2.4 / Math.Pow(alpha, 2) + 6.9 * ai;

                // Example: si = 1 and alpha = 1 give ai = 0, f4 = 2 * 2^2 = 8, and si_k = 0, so ky
                // = ftran * 8 / 2 = 4 * ftran.
                ky = ftran * (f4 / (1 + si + (si_k * f5)));
            }
            else if (si >= 1 - 4 * alpha / 3)
            {
                // CalcF4 has to run before CalcF2 and CalcF3, because both take its result, held
                // in f1 here, as their f4 argument.
                ai = CalcF1(alpha, beta, omega, si);
                f1 = CalcF4(alpha, beta, omega, si);
                f2 = CalcF2(alpha, beta, omega, si, f1);
                f3 = CalcF3(alpha, beta, omega, si, f1);

                f4 = 200 * ftran * Math.Pow((1 + Math.Pow(beta, 2)), 2);
                si_k = 1 - f3;
                f5 = 100 + (2.4 * Math.Pow(beta, 2) + 6.9 * ai + 23 * f2);

                ky = f4 / (si_k * f5);
            }
            else if (si < 1 - 4 * alpha / 3)
            {
                // The factor of 0 makes f1 and f2 both 0 here, so this branch reduces to 5.972 *
                // ftran * beta^2.
                f1 = 0 * (1 + Math.Max(-1, si));
                f2 = f1 * (f1 / 1.81 + (1 + 3 * si) / 5.24);

                ky = 5.972 * ftran * (Math.Pow(beta, 2) / (1 - f2));
            }

            return ky;
        }

        /// <summary>
        /// Para 419
        /// </summary>
        /// <param name="flong">flong</param>
        /// <param name="stressRatio">stressRatio</param>
        /// <returns>Kx</returns>
        public static double CalcKx(double flong, double stressRatio)
        {
            double kx = 0;

            if (sm_kaXRangeTable != null)
            {
                // retreive is looked up with the stress ratio, and the returned expression is
                // given the same ratio plus flong. Ratios outside the registered ranges, or inside
                // the epsilon gaps between them, depend on what retreive does with them. If the
                // table has not been initialised, kx stays 0.
                kx = sm_kaXRangeTable.retreive(stressRatio).Invoke(stressRatio, flong);
            }

            return kx;
        }

        /// <summary>
        /// Function kax
        /// </summary>
        /// <param name="b">b</param>
        /// <param name="r">r</param>
        /// <param name="tp">tp</param>
        /// <returns>kax</returns>
        public static double CalcBuckFact_k(double b, double r, double tp)
        {
            double kax = 0;

            // The boundary here is b/r <= 1.63 * sqrt(r/tp), which is not the 0.5 boundary that
            // BuckFact_k uses.
            kax = b / r <= 1.63 * System.Math.Sqrt(r / tp) ? b / System.Math.Sqrt(r * tp) + 3 * System.Math.Pow(r * tp, 0.175) / System.Math.Pow(b, 0.35) : 0.3 * b * b / (r * r) + 2.25 * System.Math.Pow(r * r / (b * tp), 2);

            return kax;
        }

        /// <summary>
        /// Function kax
        /// </summary>
        /// <param name="b">b</param>
        /// <param name="r">r</param>
        /// <param name="tp">tp</param>
        /// <returns>kax</returns>
        public static double BuckFact_k(double b, double r, double tp)
        {
            double kax = 0;

            // The rule is the same as in CalcKaX, written with b in place of d.
            kax = b / r <= 0.5 * System.Math.Sqrt(r / tp) ? 1 + (2.0 / 3.0) * (Math.Pow(b, 2) / (r * tp)) : Math.Max(0.267 * Math.Pow(b, 2) / (r * tp) * (3 - (b / r) * Math.Sqrt(tp / r)), 0.4 * (Math.Pow(b, 2) / (r * tp)));

            return kax;
        }

        /// <summary>
        /// Geometrirc Reduction factor for single panel. From Formula (620). 
        /// </summary>
        /// <remarks>
        /// Curved plate seems to be in however will never be possible for non-Rule Plate Panel. 
        /// In CSrs0009b Section 4 para 419. Curved plate panel is flat.That means all curved plate panels are flat. 
        /// and all the plate panels are flat so slenderness will not be modified also.
        /// </remarks>
        /// <param name="strakeTypes">strakeTypes</param>
        /// <param name="lambda">lambda</param>
        /// <param name="curvedSingleFieldCheck">curvedSingleFieldCheck</param>
        /// <returns>Cx1 - Geometrass Reduction factor for single panel.</returns>
        public static double RedFact_Cx(StrakeTypes strakeTypes, double lambda, bool curvedSingleFieldCheck)
        {
            double cx1 = 0;

            // The curved single-field path ignores the range table and caps the result at 1.
            // Example: lambda = 1 gives 0.65. strakeTypes is not used in this method.
            if (curvedSingleFieldCheck == true)
            {
                cx1 = Math.Min(0.65 / Math.Pow(lambda, 2), 1);
            }
            else
            {
                if (sm_CxRangeTable != null)
                {
                    cx1 = sm_CxRangeTable.retreive(lambda).Invoke(lambda);
                }
            }

            return cx1;
        }

        public static double KTau(double b, double r, double tp)
        {
            double ktau = 0;

            ktau = b / r <= 8.7 * System.Math.Sqrt(r / tp) ? System.Math.Sqrt(28.3 + 0.67 * System.Math.Pow(b, 3) / (System.Math.Pow(r, 1.5) * System.Math.Pow(tp, 1.5))) : 0.28 * System.Math.Pow(b, 2) / (r * System.Math.Sqrt(r * tp));

            return ktau;
        }

        /// <summary>
        /// Para 417
        /// </summary>
        /// <param name="lambda">lambda</param>
        /// <returns>CAtau</returns>
        public static double CalcCaTau(double lambda)
        {
            double caTau = 0;
            if (sm_CaTauRangeTable != null)
            {
                caTau = sm_CaTauRangeTable.retreive(lambda).Invoke(lambda);
            }

            return caTau;
        }

        /// <summary>
        /// Function b - Definition of b factor
        /// </summary>
        /// <param name="b">b</param>
        /// <param name="tp">tp</param>
        /// <returns>b</returns>
        public static double CalcB(double b, double tp)
        {
            double bDef = 0;
            // Example: b/tp = 60 gives 1 - 0.5 = 0.5. At a ratio of exactly 120 the result is 0,
            // and above 120 it is also 0, so the two branches agree at the limit.
            bDef = (b / tp) <= 120 ? 1 - b / (120 * tp) : 0;
            return bDef;
        }

        /// <summary>
        /// GammaM - Reduction factor according to 3.2.3.1
        /// </summary>
        /// <param name="s">s</param>
        /// <param name="sigmax">sigmax</param>
        /// <param name="sigmacx">sigmacx</param>
        /// <param name="sigmay">sigmay</param>
        /// <param name="sigmacy">sigmacy</param>
        /// <param name="b">b</param>
        /// <param name="tau">tau</param>
        /// <param name="tauc">tauc</param>
        /// <returns>GammaM</returns>
        public static double CalcGammmac(double s, double sigmax, double sigmacx, double sigmay, double sigmacy, double b, double tau, double tauc)
        {
            double v21, v22, v23, gammam = 0;

            // A stress component that is absent adds nothing, also where its critical stress was
            // never set (0 / 0 would make the factor NaN).
            v21 = sigmax == 0 ? 0 : (sigmax * s) / sigmacx;
            v22 = sigmay == 0 ? 0 : (sigmay * s) / sigmacy;
            // Shear enters only through its magnitude, so its sign has no effect. The critical
            // stress of a component that is present must be non-zero.
            v23 = tau == 0 ? 0 : Math.Pow((Math.Abs(tau) * s / tauc), 2);

            // If b * v21 * v22 exceeds the remaining terms, the radicand goes negative and Sqrt
            // returns NaN.
            gammam = Math.Sqrt(Math.Pow(v21, 2) + Math.Pow(v22, 2) - b * v21 * v22 + v23);
            return gammam;
        }

        /// <summary>
        /// Etashear - Utilization factor according to 3.2.3.1, -
        /// </summary>
        /// <param name="tau_bhd">tau_bhd</param>
        /// <param name="tauc">tauc</param>
        /// <returns>Etashear</returns>
        public static double CalcEtaShear(double tau_bhd, double tauc)
        {
            double etaShear = 0;

            etaShear = tau_bhd / tauc;

            return etaShear;
        }

        /// <summary>
        /// Leff
        /// </summary>
        /// <param name="PSM">PSM</param>
        /// <param name="PSM2">PSM2</param>
        /// <param name="l">l</param>
        /// <returns>Leff</returns>
        public static double Leff(int? PSM, int? PSM2, double l)
        {
            double lOut = 0;

            // With both PSM and PSM2 set, the length is divided by sqrt(3), so l = 3.0 gives about
            // 1.732. With one set it is scaled by 0.75, so l = 3.0 gives 2.25. With neither set, l
            // is returned unchanged. Only whether each value is present matters, never the value
            // itself.
            if (PSM is int && PSM2 is int)
            {
                lOut = l / Math.Sqrt(3);
            }
            else if (PSM is int || PSM2 is int)
            {
                lOut = 0.75 * l;
            }
            else
            {
                lOut = l;
            }

            return lOut;
        }

        /// <summary>
        /// ChiS
        /// Equation 701
        /// </summary>
        /// <param name="leff">leff</param>
        /// <param name="s">s</param>
        /// <returns>ChiS</returns>
        public static double ChiS(double leff, double s)
        {
            double cout = 0;

            // At a ratio leff/s of 1 and above, the cubic is capped at 1. Below 1 the linear
            // branch 0.407 * ratio is used. The two branches do not meet exactly at 1: the cubic
            // gives 0.3728 and the linear branch gives 0.407.
            cout = (leff / s) >= 1 ? Math.Min(0.0035 * Math.Pow((leff / s), 3) - 0.0673 * Math.Pow((leff / s), 2) + 0.4422 * (leff / s) - 0.0056, 1) : 0.407 * leff / s;

            return cout;
        }

        /// <summary>
        /// Coefficient_m1
        /// </summary>
        /// <param name="alphaplt">alphaplt</param>
        /// <returns>coefficientm1</returns>
        public static double Coefficient_m1(double alphaplt)
        {
            double coefficientm1 = 0;

            // Alpha of 2 and above selects the first pair of coefficients. Coefficient_m2 uses the
            // same split.
            coefficientm1 = alphaplt >= 2 ? 1.470 : 1.960;

            return coefficientm1;
        }

        /// <summary>
        /// Coefficient_m2
        /// </summary>
        /// <param name="alphaplt">alphaplt</param>
        /// <returns>coefficientm2</returns>
        public static double Coefficient_m2(double alphaplt)
        {
            double coefficientm2 = 0;

            coefficientm2 = alphaplt >= 2 ? 0.490 : 0.370;

            return coefficientm2;
        }

        /// <summary>
        /// FactorC
        /// </summary>
        /// <param name="psi">psi</param>
        /// <returns>FactorC</returns>
        public static double FactorC(double psi)
        {
            double factorC = 0;

            // psi above 1 matches no branch and returns 0. At psi = 0 the two branches agree: 0.5
            // * 1 = 1 / (2 * 1) = 0.5.
            if (psi >= 0 && psi <= 1)
            {
                factorC = 0.5 * (1 + psi);
            }
            else if (psi < 0)
            {
                factorC = 1 / (2 * (1 - psi));
            }

            return factorC;
        }

        /// <summary>
        /// BucklingFactorKx
        /// </summary>
        /// <param name="psi">psi</param>
        /// <param name="flong">flong</param>
        /// <returns>BucklingFactorKx</returns>
        public static double BucklingFactorKx(double psi, double flong)
        {
            double bUCKLINGFACTORKx = 0;

            // This is the same piecewise rule as the K(ai) range table, written with explicit
            // bounds. Here psi = -1 goes to the last branch, which also matches the table. psi
            // above 1 returns 0.
            if (psi >= 0 && psi <= 1)
            {
                bUCKLINGFACTORKx = flong * (8.4 / (psi + 1.1));
            }
            else if (psi < 0 && psi > -1)
            {
                bUCKLINGFACTORKx = flong * (7.63 - psi * (6.26 - 10 * psi));
            }
            else if (psi <= -1)
            {
                bUCKLINGFACTORKx = flong * (5.975 * Math.Pow((1 - psi), 2));
            }

            return bUCKLINGFACTORKx;
        }

        /// <summary>
        /// Beff1
        /// </summary>
        /// <param name="sigmaX">sigmaX</param>
        /// <param name="cx1">cx1</param>
        /// <param name="cx2">cx2</param>
        /// <param name="bplt1">bplt1</param>
        /// <param name="bplt2">bplt2</param>
        /// <returns>Beff1</returns>
        public static double Beff1(double sigmaX, double cx1, double cx2, double bplt1, double bplt2)
        {
            double bEFF1 = 0;

            // Plate reduction factors apply only when sigmaX is positive. Otherwise the full
            // average of the two plate widths is used.
            if (sigmaX > 0)
            {
                bEFF1 = (cx1 * bplt1 + cx2 * bplt2) / 2;
            }
            else
            {
                bEFF1 = (bplt1 + bplt2) / 2;
            }

            return bEFF1;
        }

        /// <summary>
        /// Beff
        /// </summary>
        /// <param name="sigmaX">sigmaX</param>
        /// <param name="cx1">cx1</param>
        /// <param name="cx2">cx2</param>
        /// <param name="bplt1">bplt1</param>
        /// <param name="bplt2">bplt2</param>
        /// <param name="chis">chis</param>
        /// <param name="s">s</param>
        /// <returns>Beff</returns>
        public static double Beff(double sigmaX, double cx1, double cx2, double bplt1, double bplt2, double chis, double s)
        {
            double bEFF = 0;

            if (sigmaX > 0)
            {
                // Example: cx1 = cx2 = 0.8, bplt1 = bplt2 = 600, chis = 0.9 and s = 600 give
                // min(480, 540) = 480.
                bEFF = Math.Min((cx1 * bplt1 + cx2 * bplt2) / 2, chis * s);
            }
            else
            {
                bEFF = chis * s;
            }

            return bEFF;
        }

        /// <summary>
        /// Tw_red
        /// </summary>
        /// <param name="tw">tw</param>
        /// <param name="hw">hw</param>
        /// <param name="beff1">beff1</param>
        /// <param name="s">s</param>
        /// <returns>Tw_red</returns>
        public static double Tw_red(double tw, double hw, double beff1, double s)
        {
            double tw_red = 0;

            // When beff1 equals s, the reduction term vanishes and tw_red equals tw.
            tw_red = tw * (1 - (2 * Math.Pow(Math.PI, 2) / 3) * Math.Pow((hw / s), 2) * (1 - (beff1 / s)));

            return tw_red;
        }

        /// <summary>
        /// Sigma_a
        /// </summary>
        /// <param name="sigmaX">sigmaX</param>
        /// <param name="s">s</param>
        /// <param name="tp">tp</param>
        /// <param name="aS">aS</param>
        /// <param name="beff1">beff1</param>
        /// <returns>Sigma_a</returns>
        public static double Sigma_a(double sigmaX, double s, double tp, double aS, double beff1)
        {
            double sigma_a = 0;

            // beff1 * tp + aS must be non-zero. A smaller beff1 raises the stress.
            sigma_a = sigmaX * ((s * tp + aS) / (beff1 * tp + aS));

            return sigma_a;
        }

        /// <summary>
        /// Cxa
        /// </summary>
        /// <param name="l">l</param>
        /// <param name="s">s</param>
        /// <returns>Cxa</returns>
        public static double ColumnAspectFactor(double l, double s)
        {
            double cXa = 0;

            // The two branches meet at l = 2s: (1 + 1)^2 = 4 on both sides.
            if (l >= 2 * s)
            {
                cXa = Math.Pow((l / (2 * s) + 2 * s / l), 2);
            }
            else
            {
                cXa = Math.Pow((1 + Math.Pow((l / (2 * s)), 2)), 2);
            }

            return cXa;
        }

        /// <summary>
        /// Cp
        /// </summary>
        /// <param name="l">l</param>
        /// <param name="s">s</param>
        /// <param name="i">i</param>
        /// <param name="cxa">cxa</param>
        /// <param name="tp">tp</param>
        /// <returns>Cp</returns>
        public static double PlateCouplingCoefficient(double l, double s, double i, double cxa, double tp)
        {
            double cp = 0;

            // tp must be non-zero, and the bracket must not make the denominator zero.
            cp = 1 / (1 + (0.91 / cxa) * (12 * i * Math.Pow(10, 4) / (s * Math.Pow(tp, 3)) - 1));

            return cp;
        }

        /// <summary>
        /// Fe
        /// </summary>
        /// <param name="l">l</param>
        /// <param name="e">e</param>
        /// <param name="i">i</param>
        /// <returns>Fe</returns>
        public static double EulerBucklingStress(double l, double e, double i)
        {
            double fe = 0;

            // l must be non-zero. The factor of 10^4 scales i.
            fe = Math.Pow(Math.PI / l, 2) * e * i * Math.Pow(10, 4);

            return fe;
        }

        /// <summary>
        /// Cf 
        /// </summary>
        /// <param name="l">l</param>
        /// <param name="cp">cp</param>
        /// <param name="fe">fe</param>
        /// <returns>Cf</returns>
        public static double CouplingFactor(double l, double cp, double fe)
        {
            double cf = 0;

            cf = fe * Math.Pow(Math.PI / l, 2) * (1 + cp);

            return cf;
        }

        /// <summary>
        /// BendingMoment_M1
        /// </summary>
        /// <param name="bendingEfficiency">bendingEfficiency</param>
        /// <param name="ci">ci</param>
        /// <param name="p">p</param>
        /// <param name="s">s</param>
        /// <param name="l">l</param>
        /// <returns>BendingMoment_M1</returns>
        public static double BendingMoment_M1(double bendingEfficiency, double ci, double p, double s, double l)
        {
            double bendingMoment_M1 = 0;

            // An exact comparison against 0.0 decides the moment divisor. W1Calc and W0Calc use
            // the same flag.
            if (bendingEfficiency == 0.0)
            {
                bendingMoment_M1 = ci * (Math.Abs(p) * s * Math.Pow(l, 2) / Math.Pow(8.1, 3));
            }
            else
            {
                bendingMoment_M1 = ci * (Math.Abs(p) * s * Math.Pow(l, 2) / Math.Pow(24.1, 3));
            }

            return bendingMoment_M1;
        }

        /// <summary>
        /// Equation 606 or 607, next to last part
        /// </summary>
        /// <returns>W0Calc</returns>
        public static double W0Calc(double bendingEff, double l, double wna)
        {
            double w0 = 0;

            if (bendingEff == 0.00)
            {
                // At bendingEff = 0, an exact l of 0 returns wna. Any other l returns -wna.
                if (l == 0.00)
                {
                    w0 = wna;
                }
                else
                {
                    w0 = -wna;
                }
            }
            else
            {
                // For a non-zero bendingEff, w0 is l/1000. For example, l = 3000 gives 3.
                w0 = l / 1000;
            }

            return w0;
        }

        /// <summary>
        /// Equation 606 or 607 next to last part
        /// </summary>
        /// <param name="bendingEfficiency">bendingEfficiency</param>
        /// <param name="ci">ci</param>
        /// <param name="p">p</param>
        /// <param name="s">s</param>
        /// <param name="l">l</param>
        /// <param name="e">e</param>
        /// <param name="i">i</param>
        /// <returns>W1Calc</returns>
        public static double W1Calc(double bendingEfficiency, double ci, double p, double s, double l, double e, double i)
        {
            double w1 = 0;

            if (bendingEfficiency == 0.0)
            {
                // The bendingEfficiency = 0 branch is five times the other branch. e and i must be
                // non-zero.
                w1 = ci * 5 * (Math.Abs(p) * s * Math.Pow(l, 4) / (Math.Pow(384.1, 7) * e * i));
            }
            else
            {
                w1 = ci * ((Math.Abs(p) * s * Math.Pow(l, 4) / (Math.Pow(384.1, 7) * e * i)));
            }

            return w1;
        }

        /// <summary>
        /// Calculate Ip using the supplied inputs.
        /// </summary>
        /// <param name="profileType">profileType</param>
        /// <param name="hw">hw</param>
        /// <param name="tw">tw</param>
        /// <param name="aw">aw</param>
        /// <param name="af">af</param>
        /// <param name="ef">ef</param>
        /// <param name="tf">tf</param>
        /// <returns>Ip</returns>
        public static double IpCalc(StiffenerProfileType profileType, double hw, double tw, double aw, double af, double ef, double tf)
        {
            double ip = 0;

            // As with the other section tables, a profile type without an entry returns 0. The Ip
            // table has no entry for GirderLSect or BoxGirder.
            if (sm_IpDecTable.ContainsKey(profileType))
            {
                ip = sm_IpDecTable[profileType].Invoke(hw, tw, aw, af, ef, tf);
            }

            return ip;
        }

        /// <summary>
        /// Inertia
        /// </summary>
        /// <param name="profileType">profileType</param>
        /// <param name="hw">hw</param>
        /// <param name="tw">tw</param>
        /// <param name="af">af</param>
        /// <param name="ef">ef</param>
        /// <param name="bf">bf</param>
        /// <param name="aw">aw</param>
        /// <param name="tf">tf</param>
        /// <returns>Iw</returns>
        public static double IwCalc(StiffenerProfileType profileType, double hw, double tw, double af, double ef, double bf, double aw, double tf)
        {
            double iw = 0;

            if (sm_IwDecTable.ContainsKey(profileType))
            {
                iw = sm_IwDecTable[profileType].Invoke(hw, tw, af, ef, bf, aw, tf);
            }

            return iw;
        }

        /// <summary>
        /// ItCalc
        /// </summary>
        /// <param name="profileType">profileType</param>
        /// <param name="hw">hw</param>
        /// <param name="tw">tw</param>
        /// <param name="ef">ef</param>
        /// <param name="tf">tf</param>
        /// <param name="bf">bf</param>
        /// <returns>It</returns>
        public static double ItCalc(StiffenerProfileType profileType, double hw, double tw, double ef, double tf, double bf)
        {
            double it = 0;

            if (sm_ItDecTable.ContainsKey(profileType))
            {
                it = sm_ItDecTable[profileType].Invoke(hw, tw, ef, tf, bf);
            }

            return it;
        }

        /// <summary>
        /// YwCalc
        /// </summary>
        /// <param name="profileType">profileType</param>
        /// <param name="bf">bf</param>
        /// <param name="tw">tw</param>
        /// <param name="tf">tf</param>
        /// <param name="aS">aS</param>
        /// <returns>Yw</returns>
        public static double DistanceYw(StiffenerProfileType profileType, double bf, double tw, double tf, double aS)
        {
            double yw = 0;

            // A profile type that is not in the table gives yw = 0. BflFlatBar has no Iw or ef
            // entry, so those lookups return 0 for it even though yw is defined.
            if (sm_YwDecTable.ContainsKey(profileType))
            {
                yw = sm_YwDecTable[profileType].Invoke(bf, tw, tf, aS);
            }

            return yw;
        }

        /// <summary>
        /// ef
        /// </summary>
        /// <param name="profileType">profileType</param>
        /// <param name="hw">hw</param>
        /// <param name="tf">tf</param>
        /// <returns>ef</returns>
        public static double Distance_ef(StiffenerProfileType profileType, double hw, double tf)
        {
            double ef = 0;

            if (sm_EfDecTable.ContainsKey(profileType))
            {
                ef = sm_EfDecTable[profileType].Invoke(hw, tf);
            }

            return ef;
        }

        /// <summary>
        /// DegreeOfFixation
        /// </summary>
        /// <param name="l">l</param>
        /// <param name="iw">iw</param>
        /// <param name="s">s</param>
        /// <param name="tp">tp</param>
        /// <param name="tw">tw</param>
        /// <param name="tf">tf</param>
        /// <param name="ef">ef</param>
        public static double DegreeOfFixation(double l, double iw, double s, double tp, double tw, double tf, double ef)
        {
            double content = 0;

            // iw, tp and tw must be positive for the root and the divisions to give a finite
            // result.
            content = 1 + Math.Pow((l / Math.PI), 2) * Math.Pow(10, -3) / Math.Sqrt(iw * (0.75 * s / Math.Pow(tp, 3) + (ef - 0.5 * tf) / Math.Pow(tw, 3)));

            return content;
        }

        /// <summary>
        /// SigmaET
        /// </summary>
        /// <param name="l">I</param>
        /// <param name="epsilon">epsilon</param>
        /// <param name="iw">iw</param>
        /// <param name="it">it</param>
        /// <param name="ip">ip</param>
        /// <param name="e">e</param>
        /// <returns>sigmaEt</returns>
        public static double SigmaET(double l, double epsilon, double iw, double it, double ip, double e)
        {
            double sigmaEt = 0;

            // ip and l must be non-zero.
            sigmaEt = e / ip * (epsilon * Math.Pow(Math.PI, 2) * iw * Math.Pow(10, 2) / Math.Pow(l, 2) + 0.385 * it);

            return sigmaEt;
        }

        /// <summary>
        /// Phi0
        /// </summary>
        /// <param name="l">l</param>
        /// <param name="hw">hw</param>
        /// <returns>phi0</returns>
        public static double Phi0(double l, double hw)
        {
            double phi0 = 0;

            // hw must be non-zero. Example: l = 3000 and hw = 300 give 0.01.
            phi0 = (l / hw) * Math.Pow(10, -3);

            return phi0;
        }

        /// <summary>
        /// SigmaW
        /// </summary>
        /// <param name="E">E</param>
        /// <param name="yw">yw</param>
        /// <param name="tf">tf</param>
        /// <param name="hw">hw</param>
        /// <param name="phi0">phi0</param>
        /// <param name="l">l</param>
        /// <param name="reh_s">reh_s</param>
        /// <param name="sigmaET">sigmaET</param>
        /// <returns>sigmaW</returns>
        public static double SigmaW(double E, double yw, double tf, double hw, double phi0, double l, double reh_s, double sigmaET)
        {
            double sigmaW = 0;

            // sigmaET has to exceed 0.4 * reh_s. At equality the result is infinity, and below it
            // the term turns negative.
            sigmaW = E * yw * (tf / 2 + hw) * phi0 * Math.Pow(Math.PI / l, 2) * ((1 / (1 - 0.4 * reh_s / sigmaET)) - 1);

            return sigmaW;
        }

        /// <summary>
        /// Sigmaxl
        /// </summary>
        /// <param name="gamma">gamma</param>
        /// <param name="sigmaX">sigmaX</param>
        /// <param name="aS">aS</param>
        /// <param name="s">s</param>
        /// <param name="tp">tp</param>
        /// <returns>sigmaxl</returns>
        public static double Sigmaxl(double gamma, double sigmaX, double aS, double s, double tp)
        {
            double sigmaxl = 0;

            // Example: gamma = 1, sigmaX = 100, aS = 2000, s = 800 and tp = 10 give 100 * 1.25 =
            // 125.
            sigmaxl = gamma * sigmaX * (1 + aS / (s * tp));

            return sigmaxl;
        }

        /// <summary>
        /// Tau1
        /// </summary>
        /// <param name="tau">tau</param>
        /// <param name="gamma">gamma</param>
        /// <param name="tp">tp</param>
        /// <param name="reh_p">reh_p</param>
        /// <param name="e">e</param>
        /// <param name="m1">m1</param>
        /// <param name="m2">m2</param>
        /// <param name="a">a</param>
        /// <param name="b">b</param>
        /// <returns>tau1</returns>
        public static double Tau1(double tau, double gamma, double tp, double reh_p, double e, double m1, double m2, double a, double b)
        {
            double tau1 = 0;

            // a and b must be non-zero. The result can be negative when the
            // plate term is larger than gamma * |tau|.
            tau1 = gamma * Math.Abs(tau) - tp * Math.Sqrt(reh_p * e * (m1 / Math.Pow(a, 2) + m2 / Math.Pow(b, 2)));

            return tau1;
        }

        /// <summary>
        /// Pz
        /// </summary>
        /// <param name="tp">tp</param>
        /// <param name="s">s</param>
        /// <param name="sigmaX1">sigmaX1</param>
        /// <param name="l">l</param>
        /// <param name="c">c</param>
        /// <param name="gamma">gamma</param>
        /// <param name="sigmaY">sigmaY</param>
        /// <param name="tau1">tau1</param>
        /// <returns>Pz</returns>
        public static double Pz(double tp, double s, double sigmaX1, double l, double c, double gamma, double sigmaY, double tau1)
        {
            double pz = 0;

            // l and s must be non-zero. The shear term enters through tau1, which can be negative.
            pz = tp / s * (sigmaX1 * Math.Pow(Math.PI * s / l, 2) + 2 * c * gamma * sigmaY + Math.Sqrt(2) * tau1);

            return pz;
        }

        /// <summary>
        /// Sigmab
        /// </summary>
        /// <param name="m0">m0</param>
        /// <param name="m1">m1</param>
        /// <param name="z">z</param>
        /// <returns>sigmab</returns>
        public static double Sigmab(double m0, double m1, double z)
        {
            double sigmab = 0;

            // z must be non-zero.
            sigmab = ((m0 + m1) / (1000 * z));

            return sigmab;
        }

        /// <summary>
        /// Formula 613 in 9.11 for additional buckling stress.
        /// </summary>
        public static double BendingMoment_M0(double fe, double pz, double w, double cf)
        {
            double m0 = 0;

            // The result is infinite when pz equals cf, and changes sign once pz is larger than
            // cf.
            m0 = fe * (pz * w / (cf - pz));

            return m0;
        }

        /// <summary>
        /// UtilizationFactor
        /// </summary>
        /// <param name="gammaC">gammaC</param>
        /// <returns>gammac</returns>
        public static double UtilizationFactor(double gammaC)
        {
            double gammac = 0;

            // gammaC = 0 gives infinity.
            gammac = 1 / gammaC;
            return gammac;
        }


        /// <summary>
        /// Calculates the aspect ratio (alpha) based on
        /// dim__a divided by dim__b
        ///  
        ///  From formula (607)
        /// </summary>
        /// <param name="a">a</param>
        /// <param name="b">b</param>
        public static double CalcAlpha(double a, double b)
        {
            return a / b;
        }

        /// <summary>
        /// Calculates Si value based on stranktype
        /// </summary>
        /// <param name="strakeTypes">strakeTypes</param>
        public static double CalcS(StrakeTypes strakeTypes)
        {
            double s = 0.0;

            // Only the six listed strake types give 1.15. All others, including unrecognised
            // values, give 1.00.
            if (StrakeTypes.StrakeBilge == strakeTypes || StrakeTypes.StrakeLowerDeck == strakeTypes
                || StrakeTypes.StrakeSuctionBellmouth == strakeTypes || StrakeTypes.StrakeUpperBilge == strakeTypes
                || StrakeTypes.StrakeWaterlineIntakeFunnel == strakeTypes || StrakeTypes.StrakeKeelPlate == strakeTypes)
            {
                s = 1.15;
            }
            else
            {
                s = 1.00;
            }

            return s;
        }

        /// <summary>
        /// Calculate Plate Panel SigmaE- Reference strength. From Formula (603).
        /// </summary>
        /// <param name="e">E</param>
        /// <param name="v">v</param>
        /// <param name="tp">dim__tp</param>
        /// <param name="b">dim__b</param>
        public static double SigmaE(double e, double v, double tp, double b)
        {
            double sigmaE = 0;

            // Example: e = 206000, v = 0.3, tp = 15 and b = 800 give 9.8696 * 206000 * 0.000352 /
            // 10.92 = 65.5.
            sigmaE = Math.Pow(Math.PI, 2) * e * Math.Pow(tp / b, 2) / (12 * (1 - Math.Pow(v, 2)));

            return sigmaE;
        }

        /// <summary>
        /// Calculates Ψ - stress ratio. From Formula (605)
        /// </summary>
        /// <param name="sigma1">sigma1</param>
        /// <param name="sigma2">sigma2</param>
        public static double CalcStressRatio(double sigma1, double sigma2)
        {
            double stressRatio = 0;

            // sigma1 = 0 gives infinity or NaN. The stress ratio feeds CalcKx, CalcC, FactorC and
            // BucklingFactorKx.
            stressRatio = sigma2 / sigma1;

            return stressRatio;
        }

        /// <summary>
        /// Lambda.Reference degree of slenderness. From Formula (602)
        /// </summary>
        /// <param name="reH_p">reH_p</param>
        /// <param name="k">k</param>
        /// <param name="sigmaE">dim__sigmaE</param>
        public static double Lambda(double reH_p, double k, double sigmaE)
        {
            double lambda = 0;

            // k * sigmaE must be positive. Example: reH_p = 235, k = 4 and sigmaE = 100 give
            // sqrt(0.5875) = 0.766.
            lambda = Math.Sqrt(reH_p / (k * sigmaE));

            return lambda;
        }

        /// <summary>
        /// LambdaC - Limit for limited eleastic stress range.
        /// </summary>
        /// <param name="c">c</param>
        public static double LambdaC(double c)
        {
            double lambdaC = 0;

            lambdaC = 0.5 * c * (1 + Math.Sqrt(1 - 0.88 / c));

            return lambdaC;
        }

        /// <summary>
        /// FLONG - for longitudinally stiffened panel.
        /// </summary>
        /// <param name="c">c</param>
        /// <param name="tp">tp</param>
        /// <param name="tw">tw</param>
        public static double Flong(double c, double tp, double tw)
        {
            double f = 0;

            // Once tw exceeds tp, flong is capped at c + 1. Below that it grows with (tw/tp)^3.
            // Example: c = 0.3 with tw/tp = 0.5 gives 1.0375.
            if (tw / tp > 1)
            {
                f = c + 1;
            }
            else
            {
                f = c * Math.Pow(tw / tp, 3) + 1;
            }

            return f;
        }

        /// <summary>
        /// Calculation of c-parameter
        /// </summary>
        /// <param name="stressRatio">stressRatio</param>
        public static double CalcC(double stressRatio)
        {
            double c = 0;

            // Example: a stress ratio of 1 gives 1.13, and -1 gives the upper limit 1.25.
            c = Math.Min(1.25 - 0.12 * stressRatio, 1.25);

            return c;
        }

        /// <summary>
        /// For Non-Uniform Plate.
        /// </summary>
        public static double CalcTp(double l1, double l2, double t1, double t2)
        {
            double tpCalc = 0;

            tpCalc = t1;

            return tpCalc;
        }

        /// <summary>
        /// For Non-Uniform Plate.
        /// </summary>
        public static double CalcReH_p(double reH_p1, double reH_p2, double l1, double l2, double t1, double t2)
        {
            double reH_pCalc = 0;

            // The lower of the two yield stresses is used, so the weaker plate governs.
            reH_pCalc = Math.Min(reH_p1, reH_p2);

            return reH_pCalc;
        }

        /// <summary>
        /// For Non-Uniform Plate.
        /// </summary>
        public static double CalcBeq(double l1, double l2, double t1, double t2)
        {
            double beqCalc = 0;

            // Example: l1 = l2 = 400 with t1/t2 = 0.8 gives 400 + 400 * 0.7155 = 686.2. t2 must be
            // non-zero.
            beqCalc = l1 + l2 * Math.Pow(t1 / t2, 1.5);

            return beqCalc;
        }


        /// <summary>
        /// Cx - reduction factor for buckling.From Fromula (604).
        /// </summary>
        /// <param name="c">c</param>
        /// <param name="sigmaX">sigmaX</param>
        /// <param name="refDegSlenderness">refDegSlenderness</param>
        /// <param name="lambdaC">lambdaC</param>
        public static double CalcCx(double c, double sigmaX, double refDegSlenderness, double lambdaC)
        {
            double cx = 0;

            // A non-positive sigmaX (tension or zero load) always gives cx = 1, so there is no
            // reduction; otherwise cx = 1 only while the slenderness stays at or below lambdaC.
            // Example: c = 1.25 and slenderness 1.5 give 1.25 * (0.667 - 0.22 / 2.25) = 1.25 *
            // 0.569 = 0.711.
            if (sigmaX <= 0 || refDegSlenderness <= lambdaC)
            {
                cx = 1;
            }
            else
            {
                cx = c * ((1 / refDegSlenderness) - 0.22 / (Math.Pow(refDegSlenderness, 2)));
            }

            return cx;
        }

        private delegate double CaTauDelegate(double lambda);

        private delegate double CxDelegate(double lambda);

        private delegate double EfDelegate(double hw, double tf);

        private delegate double FlongDelegate(double c, double tw, double tp);

        private delegate double IpDelegate(double hw, double tw, double aw, double af, double ef, double tf);

        private delegate double ItDelegate(double hw, double tw, double ef, double tf, double bf);

        private delegate double IwDelegate(double hw, double tw, double af, double ef, double bf, double aw, double tf);

        private delegate double KaXDelegate(double si, double flong);

        private delegate double YwDelegate(double bf, double tw, double tf, double aS);
    }
}
