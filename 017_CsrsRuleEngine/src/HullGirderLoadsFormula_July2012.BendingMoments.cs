/*
 * Lazily builds shared static lookup tables and evaluates hull-girder bending-moment quantities
 * from them. The init methods fill the static tables only when the field is still null, and each
 * must run before its reader: Cw needs initCwExpTable, Fsw needs initFswInterpolationTable and Fm
 * needs initFmInterpolationTable, because these read the field directly and a null field throws.
 * Cw, Fsw, Fm, Fnl, PressureFactor and Fp_Horiz produce factors that callers feed into
 * MinStillWaterBM_MswMin, VerticalWaveBM_Mwv and HorizontalWaveBM_Mwh. Those results are then
 * scaled by Fbeta and a load-case coefficient in the two LC methods.
 */
#region

using System;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.NonRuleCalculationsModule;

#endregion

namespace Csrs.RuleEngine
{
    /*CSR-H-TB Vol.2–Ships CH4 S4 Hull Girder Loads Effective 1 July 2013*/
    public partial class HullGirderLoadsFormula_July2012
    {
        #region Functions

        //Page Num 4 / 16

        public static void InitQswMinDecTable()
        {
            //Refer CSR-H-TB Vol.2–Ships CH4 S4 Fg4
            if (sm_QswMinDecTable == null)
            {
                // Keys combine a design load scenario, an integer selector and a bool. The bool
                // flips the sign of the result: true entries return the positive value and false
                // entries return its negation. Homogenous entries use 0.275 and 0.6 where the
                // other scenarios use 0.225 and 0.7.
                sm_QswMinDecTable = new ConcurrentDecisionTable<Tuple<EnumDesignLoadScenario, int, bool>, QswMinDelegate>();
                // Entries keyed with 3 take the larger of a pure breadth-length-draught term and a
                // term that also uses vst and vct. With vct and vst both zero the second term is
                // negative, so the first one wins.
                sm_QswMinDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.Ballast, 3, true),
                    (tsc, b_local, ltk, vst, vct, rho, g) => Math.Max(
                        0.225 * rho * g * b_local * ltk * tsc,
                        0.5 * rho * g * (0.98 * (vct + 2 * vst) - 0.7 * b_local * ltk * tsc)));

                sm_QswMinDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FullLoad3, 3, true),
                    (tsc, b_local, ltk, vst, vct, rho, g) => Math.Max(
                        0.225 * rho * g * b_local * ltk * tsc,
                        0.5 * rho * g * (0.98 * (vct + 2 * vst) - 0.7 * b_local * ltk * tsc)));

                sm_QswMinDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.NormalBallast, 3, true),
                    (tsc, b_local, ltk, vst, vct, rho, g) => Math.Max(
                        0.225 * rho * g * b_local * ltk * tsc,
                        0.5 * rho * g * (0.98 * (vct + 2 * vst) - 0.7 * b_local * ltk * tsc)));

                sm_QswMinDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.Homogenous, 3, true),
                    (tsc, b_local, ltk, vst, vct, rho, g) => Math.Max(
                        0.275 * rho * g * b_local * ltk * tsc,
                        0.5 * rho * g * (0.98 * (vct + 2 * vst) - 0.6 * b_local * ltk * tsc)));

                // Same magnitude as the matching true entry, negated, so a false key always yields
                // a value of zero or below.
                sm_QswMinDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.Ballast, 3, false),
                    (tsc, b_local, ltk, vst, vct, rho, g) => -Math.Max(
                        0.225 * rho * g * b_local * ltk * tsc,
                        0.5 * rho * g * (0.98 * (vct + 2 * vst) - 0.7 * b_local * ltk * tsc)));

                sm_QswMinDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FullLoad3, 3, false),
                    (tsc, b_local, ltk, vst, vct, rho, g) => -Math.Max(
                        0.225 * rho * g * b_local * ltk * tsc,
                        0.5 * rho * g * (0.98 * (vct + 2 * vst) - 0.7 * b_local * ltk * tsc)));

                sm_QswMinDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.NormalBallast, 3, false),
                    (tsc, b_local, ltk, vst, vct, rho, g) => -Math.Max(
                        0.225 * rho * g * b_local * ltk * tsc,
                        0.5 * rho * g * (0.98 * (vct + 2 * vst) - 0.7 * b_local * ltk * tsc)));

                sm_QswMinDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.Homogenous, 3, false),
                    (tsc, b_local, ltk, vst, vct, rho, g) => -Math.Max(
                        0.275 * rho * g * b_local * ltk * tsc,
                        0.5 * rho * g * (0.98 * (vct + 2 * vst) - 0.6 * b_local * ltk * tsc)));

                // Entries keyed with 2 ignore the vst and vct arguments, so callers may pass any
                // value there. Each is one linear term, with 0.4 for three scenarios and 0.45 for
                // Homogenous.
                sm_QswMinDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.Ballast, 2, true),
                    (tsc, b_local, ltk, dummy1, dummy2, rho, g) => 0.4 * rho * g * b_local * ltk * tsc);

                sm_QswMinDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FullLoad3, 2, true),
                    (tsc, b_local, ltk, dummy1, dummy2, rho, g) => 0.4 * rho * g * b_local * ltk * tsc);

                sm_QswMinDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.NormalBallast, 2, true),
                    (tsc, b_local, ltk, dummy1, dummy2, rho, g) => 0.4 * rho * g * b_local * ltk * tsc);

                sm_QswMinDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.Homogenous, 2, true),
                    (tsc, b_local, ltk, dummy1, dummy2, rho, g) => 0.45 * rho * g * b_local * ltk * tsc);


                sm_QswMinDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.Ballast, 2, false),
                    (tsc, b_local, ltk, dummy1, dummy2, rho, g) => -(0.4 * rho * g * b_local * ltk * tsc));

                sm_QswMinDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FullLoad3, 2, false),
                    (tsc, b_local, ltk, dummy1, dummy2, rho, g) => -(0.4 * rho * g * b_local * ltk * tsc));

                sm_QswMinDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.NormalBallast, 2, false),
                    (tsc, b_local, ltk, dummy1, dummy2, rho, g) => -(0.4 * rho * g * b_local * ltk * tsc));

                sm_QswMinDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.Homogenous, 2, false),
                    (tsc, b_local, ltk, dummy1, dummy2, rho, g) => -(0.45 * rho * g * b_local * ltk * tsc));
            }
        }

        public static void InitFqRangeExpTable()
        {
            if (sm_fqRangeExpTable == null)
            {
                // Piecewise function of fxl, scaled by fnl in some segments. It rises from 0 to
                // 0.92·fnl by 0.2, stays flat to 0.3, blends to 0.7 by 0.4 and holds to 0.6. It
                // then climbs to fnl by 0.7, holds to 0.85 and falls to 0 at 1. Neighbouring
                // segments give equal values at each shared bound, so the curve has no jump
                // whichever segment a bound resolves to.
                sm_fqRangeExpTable = new RangeExpressionTable<double, FqDelegate>();
                // A zero-width range that pins fxl = 0 to 0. The next range starts just past 0 by
                // the shared epsilon.
                sm_fqRangeExpTable.AddRange(0, 0, (fxl, fnl) => 0.0);
                sm_fqRangeExpTable.AddRange(0 + CGD.sm_rangeExpTableEpsilon, 0.2,
                    (fxl, fnl) => (0.92 * fnl - 0.0) * (fxl - 0.0) / 0.2);
                sm_fqRangeExpTable.AddRange(0.2, 0.3, (fxl, fnl) => 0.92 * fnl);
                // Linear blend between 0.92·fnl and 0.7. For example, fxl = 0.35 and fnl = 1 give
                // 0.92 + (0.7 − 0.92)·0.5 = 0.81.
                sm_fqRangeExpTable.AddRange(0.3, 0.4,
                    (fxl, fnl) => 0.92 * fnl + (0.7 - 0.92 * fnl) * (fxl - 0.3) / (0.4 - 0.3));
                sm_fqRangeExpTable.AddRange(0.4, 0.6, (fxl, fnl) => 0.7);
                sm_fqRangeExpTable.AddRange(0.6, 0.7,
                    (fxl, fnl) => 0.7 + (fnl - 0.7) * (fxl - 0.6) / (0.7 - 0.6));
                sm_fqRangeExpTable.AddRange(0.7, 0.85, (fxl, fnl) => 1.0 * fnl);
                // Linear fall from fnl at 0.85 to 0 at 1. For example, fxl = 0.925 and fnl = 1
                // give 0.5.
                sm_fqRangeExpTable.AddRange(0.85, 1, (fxl, fnl) => fnl + (0.0 - fnl) * (fxl - 0.85) / (1 - 0.85));
                sm_fqRangeExpTable.AddRange(1 + CGD.sm_rangeExpTableEpsilon, 0, (fxl, fnl) => 0.0);
            }
        }

        //Page Num 1 / 16

        public static void initCwExpTable()
        {
            if (sm_cwRangeExpTable == null)
            {
                sm_cwRangeExpTable = new RangeExpressionTable<double, CwDelegate>();
                // Covers l from 90 to 300. For example, l = 200 gives 10.75 − 1^1.5 = 9.75, and
                // the curve reaches 10.75 at 300.
                sm_cwRangeExpTable.AddRange(90d, 300d, l => 10.75 - Math.Pow((300d - l) / 100d, 1.5));
                // Starts a hair above 300 so that l = 300 stays in the first range. The value is
                // flat at 10.75 up to 350.
                sm_cwRangeExpTable.AddRange(300d + CGD.sm_rangeExpTableEpsilon, 350d, l => 10.75);
                // Falls symmetrically after 350, so l = 500 gives 10.75 − 1 = 9.75. No range is
                // added below 90 or above 500.
                sm_cwRangeExpTable.AddRange(350d + CGD.sm_rangeExpTableEpsilon, 500d,
                    l => 10.75 - Math.Pow((l - 350d) / 150d, 1.5));
            }
        }

        //Page Num 2 / 16

        public static void initFswInterpolationTable()
        {
            if (sm_FswInterpolationTable == null)
            {
                // Breakpoint x positions are fractions of the length argument, so the same table
                // serves any ship length. The factors are 0 at both ends, 0.15 at 0.1·l and 0.9·l,
                // and 1.0 from 0.3·l to 0.7·l.
                sm_FswInterpolationTable =
                    new LinearInterpolation<double, XDelegate, YDelegate>();
                sm_FswInterpolationTable.Add(
                    new LinearInterpolation<double, XDelegate, YDelegate>.XAxisFormula(l => 0.0),
                    new LinearInterpolation<double, XDelegate, YDelegate>.YAxisFormula((dummy1, dummy2, dummy3) => 0.0));
                sm_FswInterpolationTable.Add(
                    new LinearInterpolation<double, XDelegate, YDelegate>.XAxisFormula(l => 0.1 * l),
                    new LinearInterpolation<double, XDelegate, YDelegate>.YAxisFormula((dummy1, dummy2, dummy3) => 0.15));
                sm_FswInterpolationTable.Add(
                    new LinearInterpolation<double, XDelegate, YDelegate>.XAxisFormula(l => 0.3 * l),
                    new LinearInterpolation<double, XDelegate, YDelegate>.YAxisFormula((dummy1, dummy2, dummy3) => 1.0));
                sm_FswInterpolationTable.Add(
                    new LinearInterpolation<double, XDelegate, YDelegate>.XAxisFormula(l => 0.7 * l),
                    new LinearInterpolation<double, XDelegate, YDelegate>.YAxisFormula((dummy1, dummy2, dummy3) => 1.0));
                sm_FswInterpolationTable.Add(
                    new LinearInterpolation<double, XDelegate, YDelegate>.XAxisFormula(l => 0.9 * l),
                    new LinearInterpolation<double, XDelegate, YDelegate>.YAxisFormula((dummy1, dummy2, dummy3) => 0.15));
                sm_FswInterpolationTable.Add(
                    new LinearInterpolation<double, XDelegate, YDelegate>.XAxisFormula(l => l),
                    new LinearInterpolation<double, XDelegate, YDelegate>.YAxisFormula((dummy1, dummy2, dummy3) => 0));
            }
        }

        //Page Num 10 / 16

        public static void initFmInterpolationTable()
        {
            if (sm_FmInterpolationTable == null)
            {
                // Breakpoints are 0 at x = 0, 1.0 from 0.4·l to 0.65·l, and 0 again at x = l.
                sm_FmInterpolationTable =
                    new LinearInterpolation<double, XDelegate, YDelegate>();
                sm_FmInterpolationTable.Add(
                    new LinearInterpolation<double, XDelegate, YDelegate>.XAxisFormula(l => 0.0),
                    new LinearInterpolation<double, XDelegate, YDelegate>.YAxisFormula((dummy1, dummy2, dummy3) => 0.0));
                sm_FmInterpolationTable.Add(
                    new LinearInterpolation<double, XDelegate, YDelegate>.XAxisFormula(l => 0.4 * l),
                    new LinearInterpolation<double, XDelegate, YDelegate>.YAxisFormula((dummy1, dummy2, dummy3) => 1.0));
                sm_FmInterpolationTable.Add(
                    new LinearInterpolation<double, XDelegate, YDelegate>.XAxisFormula(l => 0.65 * l),
                    new LinearInterpolation<double, XDelegate, YDelegate>.YAxisFormula((dummy1, dummy2, dummy3) => 1.0));
                sm_FmInterpolationTable.Add(
                    new LinearInterpolation<double, XDelegate, YDelegate>.XAxisFormula(l => l),
                    new LinearInterpolation<double, XDelegate, YDelegate>.YAxisFormula((dummy1, dummy2, dummy3) => 0.0));
            }
        }

        //Page Num 1 / 16

        public static double Cw(double l)
        {
            double cw = 0;
            // The indexer picks the delegate whose range holds l, and that delegate is then called
            // with the same l.
            cw = sm_cwRangeExpTable[l](l);
            return cw;
        }

        public static double Fbeta(AssessmentType assessment, EnumDesignLoadScenario loadScenario,
            EnumLoadCase loadCase)
        {
            // Defaults to 1 for every assessment, scenario and load case that neither condition
            // below matches.
            double fbeta = 1;
            // Still assessment, Ballast scenario and one of the eight BSR or BSP cases give 0.8.
            if (assessment == AssessmentType.Still &&
                loadScenario == EnumDesignLoadScenario.Ballast &&
                (loadCase == EnumLoadCase.BSR_1P ||
                 loadCase == EnumLoadCase.BSR_2P ||
                 loadCase == EnumLoadCase.BSR_1S ||
                 loadCase == EnumLoadCase.BSR_2S ||
                 loadCase == EnumLoadCase.BSP_1P ||
                 loadCase == EnumLoadCase.BSP_2P ||
                 loadCase == EnumLoadCase.BSP_1S ||
                 loadCase == EnumLoadCase.BSP_2S))
            {
                fbeta = 0.8;
            }

            // Uses a load-case set that does not overlap the first one, so at most one branch
            // assigns and their order does not matter.
            if (assessment == AssessmentType.Still &&
                loadScenario == EnumDesignLoadScenario.Ballast &&
                (loadCase == EnumLoadCase.FSM_1 ||
                 loadCase == EnumLoadCase.FSM_2 ||
                 loadCase == EnumLoadCase.HSM_1 ||
                 loadCase == EnumLoadCase.HSM_2))
            {
                fbeta = 1.05;
            }

            return fbeta;
        }

        //Page Num 2 / 16

        public static double Fsw(double x, double l)
        {
            double fsw = 0;
            // Reads the factor at position x from the table built by initFswInterpolationTable,
            // passing l as the length for the breakpoint formulas.
            fsw = sm_FswInterpolationTable.CalculateYValue(x, l, l, 0, 0);
            return fsw;
        }
        //Page Num 4 / 16

        public static double MinStillWaterBM_MswMin(bool isHog, double mwvMid, double l, double b, double cb, double cw,
            double fsw)
        {
            double mswMin = 0;
            // Hog subtracts mwvMid and sag adds it, with the sag side scaled by −0.85. For
            // example, cw = 10, l = 200, b = 30, cb = 0.8 and fsw = 1 give a base of 3,078,000.
            // Hog with mwvMid = 1,000,000 then gives 2,078,000. Sag with mwvMid = −1,000,000 gives
            // −0.85·2,078,000 = −1,766,300.
            mswMin = isHog
                ? fsw * (171 * cw * Math.Pow(l, 2) * b * (cb + 0.7) * Math.Pow(10, -3) - mwvMid)
                : -0.85 * fsw * (171 * cw * Math.Pow(l, 2) * b * (cb + 0.7) * Math.Pow(10, -3) + mwvMid);
            return mswMin;
        }

        //Page Num 10 / 16

        public static double Fnl(AssessmentType assessment, bool isHog, double cb)
        {
            double fnl = 0;
            if (isHog)
            {
                // Hog always uses 1, whatever the assessment and cb.
                fnl = 1;
            }
            else
            {
                // Only a sagging Still assessment differs from 1. For example, cb = 0.8 gives
                // 0.58·1.5/0.8 = 1.0875. A cb of zero divides by zero and, as a double, yields
                // infinity rather than throwing.
                fnl = assessment == AssessmentType.Still ? 0.58 * (cb + 0.7) / cb : 1;
            }

            return fnl;
        }
        //Page Num 11 / 16

        public static double PressureFactor(double ft, double l)
        {
            //CSR-H-TB Vol.2–Ships CH4 S4 Csb Item4
            double fp = 0;
            // The coefficient comes from CalculateCoefficientCV and scales the whole bracket.
            double fq = CalculateCoefficientCV(l);
            // For example, ft = 0 and l = 200 make the bracket 0.27 − 6·200·1e-5 = 0.258. A larger
            // ft lowers it further.
            fp = fq * (0.27 - (6 + 4 * ft) * l * Math.Pow(10, -5));
            return fp;
        }
        //Page Num 12 / 16

        public static double Fp_Horiz(double ft, double l)
        {
            //CSR-H-TB Vol.2–Ships CH4 S4 Csb Item 6
            double fp = 0;
            double fq = CalculateCoefficientCH(l);
            // For example, ft = 0 and l = 200 make the bracket 0.2 + 11·200·1e-5 = 0.222, scaled
            // by the CalculateCoefficientCH coefficient.
            fp = fq * (0.2 + 0.04 * ft + (11 - 8 * ft) * l * Math.Pow(10, -5));
            return fp;
        }

        //Page Num 10 / 16

        public static double Fm(double x, double l)
        {
            double fm = 0;
            // Reads the factor at position x from the table built by initFmInterpolationTable,
            // with l setting the breakpoints.
            fm = sm_FmInterpolationTable.CalculateYValue(x, l, l, 0, 0);
            return fm;
        }

        //Page Num 13 / 16

        public static double VerticalWaveBM_Mwv(AssessmentType assessment, bool isHog, double l, double b, double cb,
            double cw, double fp, double fm, double fnl)
        {
            double mwv = 0;
            // Both branches share one magnitude, and isHog alone chooses a positive hogging or
            // negative sagging result.
            mwv = isHog
                ? 0.19 * fnl * fm * fp * cw * Math.Pow(l, 2) * b * cb
                : -0.19 * fnl * fm * fp * cw * Math.Pow(l, 2) * b * cb;
            return mwv;
        }

        //Page Num 13 / 16

        public static double HorizontalWaveBM_Mwh(double l, double cw, double tlc, double cb, double fm, double fp)
        {
            double mwh = 0;
            // l is a double, so l / 2800 is floating division. For example, l = 280 adds 0.1,
            // giving 0.41 in the bracket.
            mwh = fp * (0.31 + l / 2800) * fm * cw * Math.Pow(l, 2) * tlc * cb;
            return mwh;
        }

        //Page Num 14 / 16

        public static double VerticalWaveBM_MwvLC(double cwv, AssessmentType assessment,
            EnumDesignLoadScenario loadScenario, double l, double b, double cb, double cw, double x,
            double fBeta, double fm, double fp, double mwvHog, double mwvSag)
        {
            double mwvLC = 0;
            double cgd = 0;
            double mwv = 0;

            // The sign of cwv selects the moment. Zero counts as hogging and gives a result of 0.
            if (cwv >= 0)
            {
                cgd = Fnl(assessment, true, cb);
                mwv = mwvHog;
                // Hogging scales mwvHog directly, so a positive cwv keeps the sign of mwvHog.
                mwvLC = fBeta * cwv * mwv;
            }
            else
            {
                cgd = Fnl(assessment, false, cb);
                mwv = mwvSag;
                // Uses the magnitude of mwvSag so that the negative cwv alone sets the sign. For
                // example, fBeta = 1, cwv = −0.5 and mwvSag = −2000 give −1000.
                mwvLC = fBeta * cwv * Math.Abs(mwv);
            }

            return mwvLC;
        }

        public static double HorizontalWaveBM_MwhLC(double fbeta, double cwh, double mwh)
        {
            double mwhLC = 0;
            // A plain product, so the sign follows the signs of cwh and mwh together.
            mwhLC = fbeta * cwh * mwh;
            return mwhLC;
        }

        #endregion
    }
}
