/*
 * Evaluates the external-load, ratio, length and moment-factor expressions of the nested
 * FormulaCache as plain functions of their double arguments. They keep no state, and the only
 * values read from outside the arguments are CGD.sm_g and CGD.sm_pi, so they can be called in any
 * order. Every load method takes fifteen doubles in one fixed slot order and multiplies its
 * factors by the root term Math.Sqrt((l0 + lamda - 125) / l). The ratio and moment methods share
 * five-argument shapes, and many of them choose a branch on y >= 0. Each branching method has a
 * partner whose branches are swapped.
 */
using System;
using Csrs.Interfaces;
using Csrs.DataModelEntities;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// External load formulas.
    /// </summary>
    public partial class ExternalLoadFormula_Oct2011
    {
        private sealed partial class FormulaCache
        {
            /// <summary>
            /// Multiplies the seven factors fps, fnl, fh, ka, kp, fyz and cw by the root term. With
            /// l0 = 200, lamda = 25 and l = 100, the root is Math.Sqrt(100 / 100) = 1, so all seven
            /// factors at 1 give 1. The last five slots do not enter the result.
            /// </summary>
            internal double PlainLoadVariantOne(double fps, double fnl, double fh, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy1, double dummy2, double dummy3, double dummy4, double dummy5)
            {
                // If l0 + lamda is below 125, the root of a negative number is NaN. If l is zero,
                // the quotient is infinite, or NaN when the numerator is also zero. Neither case
                // throws, and the NaN or infinity flows to the caller.
                return fps * fnl * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            /// <summary>
            /// Variants Two to Six take the same slot order and return the same expression as
            /// Variant One.
            /// </summary>
            internal double PlainLoadVariantTwo(double fps, double fnl, double fh, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy1, double dummy2, double dummy3, double dummy4, double dummy5)
            {
                return fps * fnl * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double PlainLoadVariantThree(double fps, double fnl, double fh, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy1, double dummy2, double dummy3, double dummy4, double dummy5)
            {
                return fps * fnl * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double PlainLoadVariantFour(double fps, double fnl, double fh, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy1, double dummy2, double dummy3, double dummy4, double dummy5)
            {
                return fps * fnl * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double PlainLoadVariantFive(double fps, double fnl, double fh, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy1, double dummy2, double dummy3, double dummy4, double dummy5)
            {
                return fps * fnl * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double PlainLoadVariantSix(double fps, double fnl, double fh, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy1, double dummy2, double dummy3, double dummy4, double dummy5)
            {
                return fps * fnl * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            /// <summary>
            /// The constant 4.5 stands in for fh, ka and kp, so the third to fifth slots do not
            /// enter the result. With every factor at 1 and a root of 1, the result is 4.5.
            /// Variants Two to Four are identical.
            /// </summary>
            internal double WideLoadVariantOne(double fps, double fnl, double dummy1, double dummy2, double dummy3, double fyz, double cw, double l0, double lamda, double l, double dummy4, double dummy5, double dummy6, double dummy7, double dummy8)
            {
                return 4.5 * fps * fnl * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double WideLoadVariantTwo(double fps, double fnl, double dummy1, double dummy2, double dummy3, double fyz, double cw, double l0, double lamda, double l, double dummy4, double dummy5, double dummy6, double dummy7, double dummy8)
            {
                return 4.5 * fps * fnl * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double WideLoadVariantThree(double fps, double fnl, double dummy1, double dummy2, double dummy3, double fyz, double cw, double l0, double lamda, double l, double dummy4, double dummy5, double dummy6, double dummy7, double dummy8)
            {
                return 4.5 * fps * fnl * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double WideLoadVariantFour(double fps, double fnl, double dummy1, double dummy2, double dummy3, double fyz, double cw, double l0, double lamda, double l, double dummy4, double dummy5, double dummy6, double dummy7, double dummy8)
            {
                return 4.5 * fps * fnl * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            /// <summary>
            /// Keeps ka and kp, leaves out fh, and scales by 1.38. With every factor and the root
            /// at 1, the result is 1.38. Variants Two to Four are identical.
            /// </summary>
            internal double ShortLoadVariantOne(double fps, double fnl, double dummy1, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy2, double dummy3, double dummy4, double dummy5, double dummy6)
            {
                return 1.38 * fps * fnl * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double ShortLoadVariantTwo(double fps, double fnl, double dummy1, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy2, double dummy3, double dummy4, double dummy5, double dummy6)
            {
                return 1.38 * fps * fnl * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double ShortLoadVariantThree(double fps, double fnl, double dummy1, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy2, double dummy3, double dummy4, double dummy5, double dummy6)
            {
                return 1.38 * fps * fnl * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double ShortLoadVariantFour(double fps, double fnl, double dummy1, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy2, double dummy3, double dummy4, double dummy5, double dummy6)
            {
                return 1.38 * fps * fnl * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            /// <summary>
            /// Uses the eleventh slot, ft, as an extra factor of (1 + 0.5 * ft). With ft = 0.4 and
            /// every other factor and the root at 1: 0.81 * 1.2 = 0.972. At ft = -2 the result is
            /// zero. Variants Two to Four are identical.
            /// </summary>
            internal double TaperedLoadVariantOne(double fps, double fnl, double dummy1, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double ft, double dummy2, double dummy3, double dummy4, double dummy5)
            {
                return 0.81 * fps * fnl * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l) * (1d + 0.5 * ft);
            }

            internal double TaperedLoadVariantTwo(double fps, double fnl, double dummy1, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double ft, double dummy2, double dummy3, double dummy4, double dummy5)
            {
                return 0.81 * fps * fnl * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l) * (1d + 0.5 * ft);
            }

            internal double TaperedLoadVariantThree(double fps, double fnl, double dummy1, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double ft, double dummy2, double dummy3, double dummy4, double dummy5)
            {
                return 0.81 * fps * fnl * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l) * (1d + 0.5 * ft);
            }

            internal double TaperedLoadVariantFour(double fps, double fnl, double dummy1, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double ft, double dummy2, double dummy3, double dummy4, double dummy5)
            {
                return 0.81 * fps * fnl * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l) * (1d + 0.5 * ft);
            }

            /// <summary>
            /// Takes fp from the fifteenth slot in place of fps and fnl, so the first two slots are
            /// not read. Otherwise it is the plain-load product: fp * fh * ka * kp * fyz * cw *
            /// root. Variants Two to Four are identical.
            /// </summary>
            internal double EndLoadVariantOne(double dummy1, double dummy2, double fh, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy3, double dummy4, double dummy5, double dummy6, double fp)
            {
                return fp * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double EndLoadVariantTwo(double dummy1, double dummy2, double fh, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy3, double dummy4, double dummy5, double dummy6, double fp)
            {
                return fp * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double EndLoadVariantThree(double dummy1, double dummy2, double fh, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy3, double dummy4, double dummy5, double dummy6, double fp)
            {
                return fp * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double EndLoadVariantFour(double dummy1, double dummy2, double fh, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy3, double dummy4, double dummy5, double dummy6, double fp)
            {
                return fp * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            /// <summary>
            /// Math.Sin takes theta in radians. With y = 1, theta = π/2, fp = 1, cw = 1, fybl = 0
            /// and a root of 1: 10 * 1 * 1 + 0.88 * 1 * 1 * 1 * 1 = 10.88. Slots seven to ten feed
            /// the root term, and slots twelve to fifteen supply y, theta, fybl and fp.
            /// </summary>
            internal double SineEndLoadPositiveOne(double dummy1, double dummy2, double dummy3, double dummy4, double dummy5, double dummy6, double cw, double l0, double lamda, double l, double dummy7, double y, double theta, double fybl, double fp)
            {
                return 10d * y * Math.Sin(theta) + 0.88 * fp * cw * Math.Sqrt((l0 + lamda - 125d) / l) * (fybl + 1d);
            }

            internal double SineEndLoadPositiveTwo(double dummy1, double dummy2, double dummy3, double dummy4, double dummy5, double dummy6, double cw, double l0, double lamda, double l, double dummy7, double y, double theta, double fybl, double fp)
            {
                return 10d * y * Math.Sin(theta) + 0.88 * fp * cw * Math.Sqrt((l0 + lamda - 125d) / l) * (fybl + 1d);
            }

            /// <summary>
            /// This differs from the positive form only in the sign of the 10 * y * sin(theta)
            /// term. The same inputs give -10 + 0.88 = -9.12, so the positive and negative results
            /// always sum to twice the shared second term.
            /// </summary>
            internal double SineEndLoadNegativeOne(double dummy1, double dummy2, double dummy3, double dummy4, double dummy5, double dummy6, double cw, double l0, double lamda, double l, double dummy7, double y, double theta, double fybl, double fp)
            {
                return -10d * y * Math.Sin(theta) + 0.88 * fp * cw * Math.Sqrt((l0 + lamda - 125d) / l) * (fybl + 1d);
            }

            internal double SineEndLoadNegativeTwo(double dummy1, double dummy2, double dummy3, double dummy4, double dummy5, double dummy6, double cw, double l0, double lamda, double l, double dummy7, double y, double theta, double fybl, double fp)
            {
                return -10d * y * Math.Sin(theta) + 0.88 * fp * cw * Math.Sqrt((l0 + lamda - 125d) / l) * (fybl + 1d);
            }

            /// <summary>
            /// Uses fp, fyz, cw and the root term with the constant 4.5, and reads no other
            /// factors. With each at 1 the result is 4.5. Variants Two to Four are identical.
            /// </summary>
            internal double WideEndLoadVariantOne(double dummy1, double dummy2, double dummy3, double dummy4, double dummy5, double fyz, double cw, double l0, double lamda, double l, double dummy6, double dummy7, double dummy8, double dummy9, double fp)
            {
                return 4.5 * fp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double WideEndLoadVariantTwo(double dummy1, double dummy2, double dummy3, double dummy4, double dummy5, double fyz, double cw, double l0, double lamda, double l, double dummy6, double dummy7, double dummy8, double dummy9, double fp)
            {
                return 4.5 * fp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double WideEndLoadVariantThree(double dummy1, double dummy2, double dummy3, double dummy4, double dummy5, double fyz, double cw, double l0, double lamda, double l, double dummy6, double dummy7, double dummy8, double dummy9, double fp)
            {
                return 4.5 * fp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double WideEndLoadVariantFour(double dummy1, double dummy2, double dummy3, double dummy4, double dummy5, double fyz, double cw, double l0, double lamda, double l, double dummy6, double dummy7, double dummy8, double dummy9, double fp)
            {
                return 4.5 * fp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            /// <summary>
            /// Like the plain end load, but fh is left out and the constant 1.38 multiplies fp, ka,
            /// kp, fyz, cw and the root. Variants Two to Four are identical.
            /// </summary>
            internal double ShortEndLoadVariantOne(double dummy1, double dummy2, double dummy3, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy4, double dummy5, double dummy6, double dummy7, double fp)
            {
                return 1.38 * fp * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double ShortEndLoadVariantTwo(double dummy1, double dummy2, double dummy3, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy4, double dummy5, double dummy6, double dummy7, double fp)
            {
                return 1.38 * fp * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double ShortEndLoadVariantThree(double dummy1, double dummy2, double dummy3, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy4, double dummy5, double dummy6, double dummy7, double fp)
            {
                return 1.38 * fp * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            internal double ShortEndLoadVariantFour(double dummy1, double dummy2, double dummy3, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double dummy4, double dummy5, double dummy6, double dummy7, double fp)
            {
                return 1.38 * fp * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125d) / l);
            }

            /// <summary>
            /// Returns z / tlc + fyb + 1, with fyb1 and the fifth argument not entering the result.
            /// With z = 50, tlc = 100 and fyb = 0.2: 0.5 + 0.2 + 1 = 1.7. A tlc of zero gives
            /// infinity, or NaN when z is also zero.
            /// </summary>
            internal double LinearRatioOne(double z, double tlc, double fyb, double fyb1, double dummy)
            {
                return z / tlc + fyb + 1d;
            }

            /// <summary>
            /// Ratio variants Two to Six match Variant One.
            /// </summary>
            internal double LinearRatioTwo(double z, double tlc, double fyb, double fyb1, double dummy)
            {
                return z / tlc + fyb + 1d;
            }

            internal double LinearRatioThree(double z, double tlc, double fyb, double fyb1, double dummy)
            {
                return z / tlc + fyb + 1d;
            }

            internal double LinearRatioFour(double z, double tlc, double fyb, double fyb1, double dummy)
            {
                return z / tlc + fyb + 1d;
            }

            internal double LinearRatioFive(double z, double tlc, double fyb, double fyb1, double dummy)
            {
                return z / tlc + fyb + 1d;
            }

            internal double LinearRatioSix(double z, double tlc, double fyb, double fyb1, double dummy)
            {
                return z / tlc + fyb + 1d;
            }

            /// <summary>
            /// y equal to zero takes the first branch. This form reads fyb1, not fyb. With z / tlc
            /// = 0.5 and fyb1 = 0.2: for y &gt;= 0, 2 * 0.5 + 0.5 + 0.5 = 2.0; for y &lt; 0, 0.3333
            /// + 0.1 + 0.5 ≈ 0.9333. Variant Two is identical.
            /// </summary>
            internal double ConditionalRatioOne(double z, double tlc, double fyb, double fyb1, double y)
            {
                return y >= 0d ? 2d * (z / tlc) + 2.5 * fyb1 + 0.5 : 0.6666666666666666 * (z / tlc) + 0.5 * fyb1 + 0.5;
            }

            internal double ConditionalRatioTwo(double z, double tlc, double fyb, double fyb1, double y)
            {
                return y >= 0d ? 2d * (z / tlc) + 2.5 * fyb1 + 0.5 : 0.6666666666666666 * (z / tlc) + 0.5 * fyb1 + 0.5;
            }

            /// <summary>
            /// Swaps the branches of ConditionalRatioOne, so y &gt;= 0 gets the 2/3 form and y &lt;
            /// 0 gets the 2x form. For the same y, the two methods always return the two different
            /// branch values.
            /// </summary>
            internal double ConditionalRatioInverseOne(double z, double tlc, double fyb, double fyb1, double y)
            {
                return y >= 0d ? 0.6666666666666666 * (z / tlc) + 0.5 * fyb1 + 0.5 : 2d * (z / tlc) + 2.5 * fyb1 + 0.5;
            }

            internal double ConditionalRatioInverseTwo(double z, double tlc, double fyb, double fyb1, double y)
            {
                return y >= 0d ? 0.6666666666666666 * (z / tlc) + 0.5 * fyb1 + 0.5 : 2d * (z / tlc) + 2.5 * fyb1 + 0.5;
            }

            /// <summary>
            /// With z / tlc = 0.5 and fyb = 0.2: for y &gt;= 0, 2.5 + 0.7 + 1.5 = 4.7. For y &lt;
            /// 0, fyb drops out and the result is 0.75 + 1.5 = 2.25. The fourth argument is not
            /// read.
            /// </summary>
            internal double ConditionalFiveOne(double z, double tlc, double fyb, double dummy, double y)
            {
                return y >= 0d ? 5d * (z / tlc) + 3.5 * fyb + 1.5 : 1.5 * (z / tlc) + 1.5;
            }

            internal double ConditionalFiveTwo(double z, double tlc, double fyb, double dummy, double y)
            {
                return y >= 0d ? 5d * (z / tlc) + 3.5 * fyb + 1.5 : 1.5 * (z / tlc) + 1.5;
            }

            /// <summary>
            /// Swaps the branches of ConditionalFiveOne, so the fyb-free form applies when y &gt;=
            /// 0.
            /// </summary>
            internal double ConditionalFiveInverseOne(double z, double tlc, double fyb, double dummy, double y)
            {
                return y >= 0d ? 1.5 * (z / tlc) + 1.5 : 5d * (z / tlc) + 3.5 * fyb + 1.5;
            }

            internal double ConditionalFiveInverseTwo(double z, double tlc, double fyb, double dummy, double y)
            {
                return y >= 0d ? 1.5 * (z / tlc) + 1.5 : 5d * (z / tlc) + 3.5 * fyb + 1.5;
            }

            /// <summary>
            /// With z / tlc = 0.5 and fyb = 0.2: for y &gt;= 0, 2.75 + 1.06 + 2.2 = 6.01; for y
            /// &lt; 0, 0.45 + 0.08 + 2.2 = 2.73. Both branches share the 2.2 offset.
            /// </summary>
            internal double ConditionalFiveFiveOne(double z, double tlc, double fyb, double dummy, double y)
            {
                return y >= 0d ? 5.5 * (z / tlc) + 5.3 * fyb + 2.2 : 0.9 * (z / tlc) + 0.4 * fyb + 2.2;
            }

            internal double ConditionalFiveFiveTwo(double z, double tlc, double fyb, double dummy, double y)
            {
                return y >= 0d ? 5.5 * (z / tlc) + 5.3 * fyb + 2.2 : 0.9 * (z / tlc) + 0.4 * fyb + 2.2;
            }

            /// <summary>
            /// Swaps the branches of ConditionalFiveFiveOne.
            /// </summary>
            internal double ConditionalFiveFiveInverseOne(double z, double tlc, double fyb, double dummy, double y)
            {
                return y >= 0d ? 0.9 * (z / tlc) + 0.4 * fyb + 2.2 : 5.5 * (z / tlc) + 5.3 * fyb + 2.2;
            }

            internal double ConditionalFiveFiveInverseTwo(double z, double tlc, double fyb, double dummy, double y)
            {
                return y >= 0d ? 0.9 * (z / tlc) + 0.4 * fyb + 2.2 : 5.5 * (z / tlc) + 5.3 * fyb + 2.2;
            }

            /// <summary>
            /// Same result as LinearRatioOne. The y argument in the fifth slot is accepted but does
            /// not change the value. Variants Eight to Ten are identical.
            /// </summary>
            internal double LinearRatioSeven(double z, double tlc, double fyb, double dummy, double y)
            {
                return z / tlc + fyb + 1d;
            }

            internal double LinearRatioEight(double z, double tlc, double fyb, double dummy, double y)
            {
                return z / tlc + fyb + 1d;
            }

            internal double LinearRatioNine(double z, double tlc, double fyb, double dummy, double y)
            {
                return z / tlc + fyb + 1d;
            }

            internal double LinearRatioTen(double z, double tlc, double fyb, double dummy, double y)
            {
                return z / tlc + fyb + 1d;
            }

            /// <summary>
            /// Same expression as ConditionalRatioOne, reading fyb1 and branching on y.
            /// ConditionalRatioFour is identical, and the Inverse Three and Four forms swap the
            /// branches.
            /// </summary>
            internal double ConditionalRatioThree(double z, double tlc, double fyb, double fyb1, double y)
            {
                return y >= 0d ? 2d * (z / tlc) + 2.5 * fyb1 + 0.5 : 0.6666666666666666 * (z / tlc) + 0.5 * fyb1 + 0.5;
            }

            internal double ConditionalRatioFour(double z, double tlc, double fyb, double fyb1, double y)
            {
                return y >= 0d ? 2d * (z / tlc) + 2.5 * fyb1 + 0.5 : 0.6666666666666666 * (z / tlc) + 0.5 * fyb1 + 0.5;
            }

            internal double ConditionalRatioInverseThree(double z, double tlc, double fyb, double fyb1, double y)
            {
                return y >= 0d ? 0.6666666666666666 * (z / tlc) + 0.5 * fyb1 + 0.5 : 2d * (z / tlc) + 2.5 * fyb1 + 0.5;
            }

            internal double ConditionalRatioInverseFour(double z, double tlc, double fyb, double fyb1, double y)
            {
                return y >= 0d ? 0.6666666666666666 * (z / tlc) + 0.5 * fyb1 + 0.5 : 2d * (z / tlc) + 2.5 * fyb1 + 0.5;
            }

            /// <summary>
            /// With z / tlc = 0.5 and fyb = 0.2: for y &gt;= 0, 2.5 + 0.66 + 1.7 = 4.86; for y &lt;
            /// 0, 0.5 + 0.06 + 1.7 = 2.26.
            /// </summary>
            internal double ConditionalThreeThreeOne(double z, double tlc, double fyb, double dummy, double y)
            {
                return y >= 0d ? 5d * (z / tlc) + 3.3 * fyb + 1.7 : z / tlc + 0.3 * fyb + 1.7;
            }

            internal double ConditionalThreeThreeTwo(double z, double tlc, double fyb, double dummy, double y)
            {
                return y >= 0d ? 5d * (z / tlc) + 3.3 * fyb + 1.7 : z / tlc + 0.3 * fyb + 1.7;
            }

            /// <summary>
            /// Swaps the branches of ConditionalThreeThreeOne.
            /// </summary>
            internal double ConditionalThreeThreeInverseOne(double z, double tlc, double fyb, double dummy, double y)
            {
                return y >= 0d ? z / tlc + 0.3 * fyb + 1.7 : 5d * (z / tlc) + 3.3 * fyb + 1.7;
            }

            internal double ConditionalThreeThreeInverseTwo(double z, double tlc, double fyb, double dummy, double y)
            {
                return y >= 0d ? z / tlc + 0.3 * fyb + 1.7 : 5d * (z / tlc) + 3.3 * fyb + 1.7;
            }

            /// <summary>
            /// Scales (1.21 - 0.66 * ft) by 3. With ft = 0.5: 3 * 0.88 = 2.64. The result is zero
            /// at ft = 1.21 / 0.66 (about 1.83) and negative above that.
            /// </summary>
            internal double ScaledFtThreeOne(double ft)
            {
                return 3d * (1.21 - 0.66 * ft);
            }

            internal double ScaledFtThreeTwo(double ft)
            {
                return 3d * (1.21 - 0.66 * ft);
            }

            /// <summary>
            /// Same bracket scaled by 2.4. With ft = 0.5: 2.4 * 0.88 = 2.112.
            /// </summary>
            internal double ScaledFtTwoFourOne(double ft)
            {
                return 2.4 * (1.21 - 0.66 * ft);
            }

            internal double ScaledFtTwoFourTwo(double ft)
            {
                return 2.4 * (1.21 - 0.66 * ft);
            }

            /// <summary>
            /// Returns 2.6 whatever the argument. ConditionalTwoSixTwo, Three and Four do the same.
            /// </summary>
            internal double ConstantTwoSixOne(double dummy)
            {
                return 2.6;
            }

            internal double ConstantTwoSixTwo(double dummy)
            {
                return 2.6;
            }

            /// <summary>
            /// Same bracket scaled by 2.75. With ft = 0.5: 2.75 * 0.88 = 2.42.
            /// </summary>
            internal double ScaledFtTwoSevenFiveOne(double ft)
            {
                return 2.75 * (1.21 - 0.66 * ft);
            }

            internal double ScaledFtTwoSevenFiveTwo(double ft)
            {
                return 2.75 * (1.21 - 0.66 * ft);
            }

            internal double ConstantTwoSixThree(double dummy)
            {
                return 2.6;
            }

            internal double ConstantTwoSixFour(double dummy)
            {
                return 2.6;
            }

            /// <summary>
            /// Returns 0.6 * (1 + ft) * l, and the third argument does not enter. With ft = 0.5 and
            /// l = 10: 0.6 * 1.5 * 10 = 9. At ft = 0 it reduces to 0.6 * l. Variants Two to Four
            /// are identical.
            /// </summary>
            internal double FtLengthOne(double ft, double l, double dummy)
            {
                return 0.6 * (1d + ft) * l;
            }

            internal double FtLengthTwo(double ft, double l, double dummy)
            {
                return 0.6 * (1d + ft) * l;
            }

            internal double FtLengthThree(double ft, double l, double dummy)
            {
                return 0.6 * (1d + ft) * l;
            }

            internal double FtLengthFour(double ft, double l, double dummy)
            {
                return 0.6 * (1d + ft) * l;
            }

            /// <summary>
            /// Weights ft by 2/3 before the same 0.6 * l scaling. With ft = 0.5 and l = 10: 0.6 *
            /// (1 + 0.3333) * 10 ≈ 8.
            /// </summary>
            internal double FtLengthScaledOne(double ft, double l, double dummy)
            {
                return 0.6 * (1d + 0.6666666666666666 * ft) * l;
            }

            internal double FtLengthScaledTwo(double ft, double l, double dummy)
            {
                return 0.6 * (1d + 0.6666666666666666 * ft) * l;
            }

            /// <summary>
            /// Multiplies tTheta squared by CGD.sm_g / (2 * CGD.sm_pi). The sign of tTheta is lost,
            /// and doubling tTheta quadruples the result. The first two arguments do not enter.
            /// Variants Two to Four are identical.
            /// </summary>
            internal double TorsionalPowerOne(double dummy1, double dummy2, double tTheta)
            {
                return CGD.sm_g / (2d * CGD.sm_pi) * Math.Pow(tTheta, 2d);
            }

            internal double TorsionalPowerTwo(double dummy1, double dummy2, double tTheta)
            {
                return CGD.sm_g / (2d * CGD.sm_pi) * Math.Pow(tTheta, 2d);
            }

            internal double TorsionalPowerThree(double dummy1, double dummy2, double tTheta)
            {
                return CGD.sm_g / (2d * CGD.sm_pi) * Math.Pow(tTheta, 2d);
            }

            internal double TorsionalPowerFour(double dummy1, double dummy2, double tTheta)
            {
                return CGD.sm_g / (2d * CGD.sm_pi) * Math.Pow(tTheta, 2d);
            }

            /// <summary>
            /// Returns 0.2 * (1 + 2 * ft) * l. With ft = 0.5 and l = 10: 0.2 * 2 * 10 = 4. At ft =
            /// 1 it gives 0.6 * l, the value FtLengthOne gives at ft = 0.
            /// </summary>
            internal double FtTwoLengthOne(double ft, double l, double dummy)
            {
                return 0.2 * (1d + 2d * ft) * l;
            }

            internal double FtTwoLengthTwo(double ft, double l, double dummy)
            {
                return 0.2 * (1d + 2d * ft) * l;
            }

            internal double FtTwoLengthThree(double ft, double l, double dummy)
            {
                return 0.2 * (1d + 2d * ft) * l;
            }

            internal double FtTwoLengthFour(double ft, double l, double dummy)
            {
                return 0.2 * (1d + 2d * ft) * l;
            }

            /// <summary>
            /// Depends only on the middle argument. With l = 10 it returns 4.5. Variants Two to
            /// Four are identical.
            /// </summary>
            internal double LengthPointFourFiveOne(double dummy1, double l, double dummy2)
            {
                return 0.45 * l;
            }

            internal double LengthPointFourFiveTwo(double dummy1, double l, double dummy2)
            {
                return 0.45 * l;
            }

            internal double LengthPointFourFiveThree(double dummy1, double l, double dummy2)
            {
                return 0.45 * l;
            }

            internal double LengthPointFourFiveFour(double dummy1, double l, double dummy2)
            {
                return 0.45 * l;
            }

            /// <summary>
            /// Depends only on the middle argument. With l = 10 it returns 7. Variants Two to Four
            /// are identical.
            /// </summary>
            internal double LengthPointSevenOne(double dummy1, double l, double dummy2)
            {
                return 0.7 * l;
            }

            internal double LengthPointSevenTwo(double dummy1, double l, double dummy2)
            {
                return 0.7 * l;
            }

            internal double LengthPointSevenThree(double dummy1, double l, double dummy2)
            {
                return 0.7 * l;
            }

            internal double LengthPointSevenFour(double dummy1, double l, double dummy2)
            {
                return 0.7 * l;
            }

            /// <summary>
            /// Math.Sqrt(fyb) is NaN for negative fyb. With ft = 0.5, fyb = 0.25 and fxl = 0.3: the
            /// first bracket is 3 - 1 - 2.2222 * 0.3 * (7 - 3) ≈ -0.6667, times 1, plus 0.6667 *
            /// 0.5, giving about -0.3333. Neither y nor Cb is read.
            /// </summary>
            internal double MomentFactorOne(double y, double ft, double fyb, double fxl, double Cb)
            {
                return (0.5 + ft) * (3d - 2d * Math.Sqrt(fyb) - 2.2222222222222223 * fxl * (7d - 6d * Math.Sqrt(fyb))) + 0.6666666666666666 * (1d - ft);
            }

            /// <summary>
            /// Returns 1 for any input. MomentFactorFive, Eight, Eleven, TwentyTwo, TwentyFive,
            /// TwentyEight and ThirtyOne do the same.
            /// </summary>
            internal double MomentFactorTwo(double y, double ft, double fyb, double fxl, double Cb)
            {
                return 1d;
            }

            /// <summary>
            /// This is the only moment factor that reads Cb. At fxl = 0.7 the result is exactly 1.
            /// With fxl = 0.8, ft = 0.5, fyb = 1 and Cb = 1: 1 + 0.1 * (7.5 - 5.83) ≈ 1.167. A Cb
            /// of zero makes 18 / Cb infinite, and NaN follows if it meets a zero factor.
            /// </summary>
            internal double MomentFactorThree(double y, double ft, double fyb, double fxl, double Cb)
            {
                return 1d + (fxl - 0.7) * (15d * ft - 5.83 + 2d * (1d - fyb) * (18d / Cb * ft * (fxl - 0.7) - 0.25 * (2d - ft)));
            }

            /// <summary>
            /// Equals 1 when fxl = 0.2 or fyb = 1. With ft = 0.5, fxl = 0 and fyb = 0: 1 + 2.75 * 1
            /// * 1 = 3.75.
            /// </summary>
            internal double MomentFactorFour(double y, double ft, double fyb, double fxl, double Cb)
            {
                return 1d + (3.75 - 2d * ft) * (1d - 5d * fxl) * (1d - fyb);
            }

            internal double MomentFactorFive(double y, double ft, double fyb, double fxl, double Cb)
            {
                return 1d;
            }

            /// <summary>
            /// Equals 1 when fxl = 0.9 or fyb = 1. With fxl = 1 and fyb = 0: 1 + 20 * 0.1 = 3.
            /// </summary>
            internal double MomentFactorSix(double y, double ft, double fyb, double fxl, double Cb)
            {
                return 1d + 20d * (1d - fyb) * (fxl - 0.9);
            }

            /// <summary>
            /// For y &gt;= 0 with fyb = 0 and fxl = 0: 1 + 3.5 = 4.5. For y &lt; 0 with ft = 0.5
            /// and fyb = 0.5: 1 + (3.5 - 1.5 * 0.5) * 1 = 3.75. Both branches give 1 at fxl = 0.2.
            /// </summary>
            internal double MomentFactorSeven(double y, double ft, double fyb, double fxl, double Cb)
            {
                return y >= 0d ? 1d + 3.5 * (1d - fyb) * (1d - 5d * fxl) : 1d + (3.5 - (4d * ft - 0.5) * fyb) * (1d - 5d * fxl);
            }

            internal double MomentFactorEight(double y, double ft, double fyb, double fxl, double Cb)
            {
                return 1d;
            }

            /// <summary>
            /// For y &gt;= 0 the result is 1. For y &lt; 0 with ft = 0.5, fxl = 1 and fyb = 0.5: 1
            /// + 4 * 0.5 * 1 * 0.5 = 2. At fxl = 0.8 or ft = 1 the negative branch also gives 1.
            /// </summary>
            internal double MomentFactorNine(double y, double ft, double fyb, double fxl, double Cb)
            {
                return y >= 0d ? 1d : 1d + 4d * (1d - ft) * (5d * fxl - 4d) * fyb;
            }

            /// <summary>
            /// Swaps the branches of MomentFactorSeven.
            /// </summary>
            internal double MomentFactorTen(double y, double ft, double fyb, double fxl, double Cb)
            {
                return y >= 0d ? 1d + (3.5 - (4d * ft - 0.5) * fyb) * (1d - 5d * fxl) : 1d + 3.5 * (1d - fyb) * (1d - 5d * fxl);
            }

            internal double MomentFactorEleven(double y, double ft, double fyb, double fxl, double Cb)
            {
                return 1d;
            }

            /// <summary>
            /// Swaps the branches of MomentFactorNine, so the fitted form applies when y &gt;= 0.
            /// </summary>
            internal double MomentFactorTwelve(double y, double ft, double fyb, double fxl, double Cb)
            {
                return y >= 0d ? 1d + 4d * (1d - ft) * (5d * fxl - 4d) * fyb : 1d;
            }

            /// <summary>
            /// With ft = 1, fxl = 0 and fyb = 0.5: for y &gt;= 0, 1 + 3 * 1 * 1 * 0.5 = 2.5; for y
            /// &lt; 0, 1 + 3 + (-5 + 3) * 0.5 = 3. At fyb = 0 both branches equal 1 + 3 * (2 - ft)
            /// * (1 - 5 * fxl).
            /// </summary>
            internal double MomentFactorThirteen(double y, double ft, double fyb, double fxl, double Cb)
            {
                return y >= 0d ? 1d + 3d * (2d - ft) * (1d - 5d * fxl) * (1d - fyb) : 1d + 3d * (2d - ft) * (1d - 5d * fxl) + (28d * fxl - 5d + 3d * ft * (1d - 5d * fxl)) * fyb;
            }

            /// <summary>
            /// For y &lt; 0 with fxl = 0 and fyb = 1, the result is 2. At fxl = 0.5 both branches
            /// give 1 for any fyb.
            /// </summary>
            internal double MomentFactorFourteen(double y, double ft, double fyb, double fxl, double Cb)
            {
                return y >= 0d ? 1d : 1d + (1d - 2d * fxl) * fyb;
            }

            /// <summary>
            /// For y &lt; 0 with fxl = 1 and fyb = 1, the result is 2.5. At fxl = 0.5 the
            /// correction vanishes. The negative branch is 1 + 1.5 * (2 * fxl - 1) * fyb.
            /// </summary>
            internal double MomentFactorFifteen(double y, double ft, double fyb, double fxl, double Cb)
            {
                return y >= 0d ? 1d : 1d + 1.5 * (2d * fxl - 1d) * fyb;
            }

            /// <summary>
            /// Swaps the branches of MomentFactorThirteen.
            /// </summary>
            internal double MomentFactorSeventeen(double y, double ft, double fyb, double fxl, double Cb)
            {
                return y >= 0d ? 1d + 3d * (2d - ft) * (1d - 5d * fxl) + (28d * fxl - 5d + 3d * ft * (1d - 5d * fxl)) * fyb : 1d + 3d * (2d - ft) * (1d - 5d * fxl) * (1d - fyb);
            }

            /// <summary>
            /// Swaps the branches of MomentFactorFourteen.
            /// </summary>
            internal double MomentFactorEighteen(double y, double ft, double fyb, double fxl, double Cb)
            {
                return y >= 0d ? 1d + (1d - 2d * fxl) * fyb : 1d;
            }

            /// <summary>
            /// Swaps the branches of MomentFactorFifteen.
            /// </summary>
            internal double MomentFactorNineteen(double y, double ft, double fyb, double fxl, double Cb)
            {
                return y >= 0d ? 1d + 1.5 * (2d * fxl - 1d) * fyb : 1d;
            }

            /// <summary>
            /// With ft = 0 and fyb = 0 the result is 1 for any fxl. With ft = 1 and fyb = 0: 4 at
            /// fxl = 0 and 4 - 15 * 0.2 = 1 at fxl = 0.2.
            /// </summary>
            internal double MomentFactorTwentyOne(double y, double ft, double fyb, double fxl, double Cb)
            {
                return 1d + 3d * ft - (1d + ft) * fyb + (5d * (1d + ft) * fyb - 15d * ft) * fxl;
            }

            internal double MomentFactorTwentyTwo(double y, double ft, double fyb, double fxl, double Cb)
            {
                return 1d;
            }

            /// <summary>
            /// The result is exactly 1 at fxl = 0.6. With fxl = 0.7, ft = 1 and fyb = 1: 1 + 0.1 *
            /// (10 - 2.5 + 0) = 1.75.
            /// </summary>
            internal double MomentFactorTwentyThree(double y, double ft, double fyb, double fxl, double Cb)
            {
                return 1d + (fxl - 0.6) * ((13.5 - 3.5 * ft) * fyb + (14.5 * ft - 17d) + 40d * (1d - fyb) * (fxl - 0.6));
            }

            /// <summary>
            /// Same shape as MomentFactorFour, with 3.5 in place of 3.75. With ft = 0.5 and fxl =
            /// fyb = 0: 1 + 2.5 = 3.5.
            /// </summary>
            internal double MomentFactorTwentyFour(double y, double ft, double fyb, double fxl, double Cb)
            {
                return 1d + (3.5 - 2d * ft) * (1d - 5d * fxl) * (1d - fyb);
            }

            internal double MomentFactorTwentyFive(double y, double ft, double fyb, double fxl, double Cb)
            {
                return 1d;
            }

            /// <summary>
            /// Same shape as MomentFactorSix, with slope 15. With fxl = 1 and fyb = 0: 1 + 1.5 =
            /// 2.5.
            /// </summary>
            internal double MomentFactorTwentySix(double y, double ft, double fyb, double fxl, double Cb)
            {
                return 1d + 15d * (1d - fyb) * (fxl - 0.9);
            }

            /// <summary>
            /// The y &lt; 0 branch adds its two bracketed terms without multiplying by (1 - fyb).
            /// With ft = 0.5 and fyb = fxl = 0, both branches give 3.5.
            /// </summary>
            internal double MomentFactorTwentySeven(double y, double ft, double fyb, double fxl, double Cb)
            {
                return y >= 0d ? 1d + (3.5 - 2d * ft + (10d * ft - 17.5) * fxl) * (1d - fyb) : 1d + (3.5 - 2d * ft - 1.5 * fyb) + (10d * ft - 17.5 + 7.5 * fyb) * fxl;
            }

            internal double MomentFactorTwentyEight(double y, double ft, double fyb, double fxl, double Cb)
            {
                return 1d;
            }

            /// <summary>
            /// Same form as MomentFactorNine with a coefficient of 2 in place of 4. For y &lt; 0
            /// with ft = 0.5, fxl = 1 and fyb = 0.5: 1 + 2 * 0.5 * 1 * 0.5 = 1.5.
            /// </summary>
            internal double MomentFactorTwentyNine(double y, double ft, double fyb, double fxl, double Cb)
            {
                return y >= 0d ? 1d : 1d + 2d * (1d - ft) * (5d * fxl - 4d) * fyb;
            }

            /// <summary>
            /// Swaps the branches of MomentFactorTwentySeven.
            /// </summary>
            internal double MomentFactorThirty(double y, double ft, double fyb, double fxl, double Cb)
            {
                return y >= 0d ? 1d + (3.5 - 2d * ft - 1.5 * fyb) + (10d * ft - 17.5 + 7.5 * fyb) * fxl : 1d + (3.5 - 2d * ft + (10d * ft - 17.5) * fxl) * (1d - fyb);
            }

            internal double MomentFactorThirtyOne(double y, double ft, double fyb, double fxl, double Cb)
            {
                return 1d;
            }

            /// <summary>
            /// Swaps the branches of MomentFactorTwentyNine.
            /// </summary>
            internal double MomentFactorThirtyTwo(double y, double ft, double fyb, double fxl, double Cb)
            {
                return y >= 0d ? 1d + 2d * (1d - ft) * (5d * fxl - 4d) * fyb : 1d;
            }

            /// <summary>
            /// Returns 0.55 for any xl, the value that SlenderFactorTwo reaches at xl = 0.9.
            /// </summary>
            internal double SlenderFactorOne(double xl)
            {
                return 0.55;
            }

            /// <summary>
            /// Rises by 4 per unit of xl from 0.55 at xl = 0.9. At xl = 0.9875: 4 * 0.0875 + 0.55 =
            /// 0.9.
            /// </summary>
            internal double SlenderFactorTwo(double xl)
            {
                return 4d * (xl - 0.9) + 0.55;
            }

            /// <summary>
            /// Also gives 0.9 at xl = 0.9875, and at xl = 1 gives 8 * 0.0125 + 0.9 = 1, the value
            /// of SlenderFactorFour.
            /// </summary>
            internal double SlenderFactorThree(double xl)
            {
                return 8d * (xl - 0.9875) + 0.9;
            }

            /// <summary>
            /// Returns 1 for any xl.
            /// </summary>
            internal double SlenderFactorFour(double xl)
            {
                return 1d;
            }

            /// <summary>
            /// Ignores c2 and returns the most negative finite double, not negative infinity.
            /// Arithmetic on it can overflow to negative infinity.
            /// </summary>
            internal double MinimumFactor(double c2)
            {
                return double.MinValue;
            }

            /// <summary>
            /// Ignores c2 and returns 0.5, as HalfFactorTwo also does.
            /// </summary>
            internal double HalfFactorOne(double c2)
            {
                return 0.5;
            }

            /// <summary>
            /// Returns 0 and ignores both arguments.
            /// </summary>
            internal double ZeroFactor(double fxl, double c2)
            {
                return 0d;
            }

            internal double HalfFactorTwo(double c2)
            {
                return 0.5;
            }

            /// <summary>
            /// Offsets c2 by 0.5. With c2 = 0.2 the result is 0.7.
            /// </summary>
            internal double HalfPlusFactor(double c2)
            {
                return 0.5 + c2;
            }
        }
    }
}
