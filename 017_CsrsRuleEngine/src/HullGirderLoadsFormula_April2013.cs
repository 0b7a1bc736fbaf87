/*
 * Computes hull girder wave loads (horizontal and torsional bending moments, vertical wave shear
 * force) plus two standalone factor formulas, by declaring static methods that hide same-signature
 * members of the July2012 base class. A call through this class name reaches these versions, while
 * calls made inside base-class code still reach the base ones. Each load method picks its factor
 * the same way: for MELVENIX_PART3_CH2 it uses the caller's fps unchanged. Otherwise it builds the
 * factor from ft and l (or b) scaled by a fixed 0.90.
 */
using System;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    public class HullGirderLoadsFormula_April2013 : HullGirderLoadsFormula_July2012
    {        
		public static double PressureFactor(double ft, double l)
        {
            double fp = 0;
            // With ft = 1 and l = 300: 0.27 - 10 * 300e-5 = 0.24, times 0.90 gives 0.216.
            fp = 0.90 * (0.27 - ((6.0 + 4.0 * ft) * l * Math.Pow(10.0, -5.0)));
            return fp;
        }

        public static double Fp_Horiz(double ft, double l)
        {
            double fp = 0;
            // Gives the same value as the non-MELVENIX branch of HorizontalWaveBM_Mwh. With ft = 1
            // and l = 300: 0.24 + 3 * 300e-5 = 0.249, times 0.90 gives 0.2241.
            fp = 0.90 * (0.20 + (0.04 * ft) + ((11 - 8 * ft) * l * Math.Pow(10, -5)));
            return fp;
        }

        public static double HorizontalWaveBM_Mwh(AssessmentType assessmentType, double l, double cw,
                                                double tlc,
                                                double cb, double fm, double fps, double ft)
        {
            double fp = 0;
            double factor = 0;

            if (assessmentType == AssessmentType.MELVENIX_PART3_CH2)
            {
                fp = fps;
            }
            else
            {
                fp = 0.90 * (0.20 + (0.04 * ft) + ((11 - 8 * ft) * l * Math.Pow(10, -5)));
            }
            // The extra 0.90 applies only to the MELVENIX case, because the other path already has
            // 0.90 inside fp.
            factor = assessmentType == AssessmentType.MELVENIX_PART3_CH2 ? 0.90 : 1.0;
            double mwh = factor * fp * (0.31 + (l / 2800)) * fm * cw * l * l * tlc * cb;
            return mwh;
        }

        public static double VeriticalWaveSF_Qwv(AssessmentType assessmentType, double fps, double ft, double cb, double fxl, double l, double b, bool isPositive)
        {
            double fqp = ShearForceFactorPositive(assessmentType, cb, fxl);
            double fqn = ShearForceFactorNegative(assessmentType, cb, fxl);
            double cw = Cw(l);
            double fps2;
            if (assessmentType == AssessmentType.MELVENIX_PART3_CH2)
            {
                fps2 = fps;
            }
            else
            {
                // Uses a fixed 0.90 where the base version uses CalculateCoefficientCV(l). With ft
                // = 1 and l = 300 this gives 0.243 * 0.90 = 0.2187.
                fps2 = 0.90 * (0.27 - ((17.0 - 8.0 * ft) * l * Math.Pow(10.0, -5.0)));
            }

            // A negative shear force uses fqn instead of fqp and flips the sign.
            double qwv = isPositive ? 0.52 * fqp * fps2 * cw * l * b * cb : -0.52 * fqn * fps2 * cw * l * b * cb;
            return qwv;
        }

        public static double TorsionalWaveBM_Mwt(AssessmentType assessmentType, double fps, double ft, double cb, double l, double x, double b, double d, double tlc)
        {
            double sinTheta = 0, sinXTheta = 0, mwt = 0;

            double cw = Cw(l);
            // When x lies outside [0, l], both sine terms stay 0, so mwt is 0.
            if (x >= 0 && x <= l)
            {
                sinTheta = Math.Abs(Math.Sin(NormalizeAngle(2 * Math.PI * x / l)));
                sinXTheta = Math.Pow(Math.Sin(NormalizeAngle(Math.PI * x / l)), 2);
            }

            double fp;
            if (assessmentType == AssessmentType.MELVENIX_PART3_CH2)
            {
                fp = fps;
            }
            else
            {
                // This factor depends on breadth b, not length. With ft = 1 and b = 50: 0.24 +
                // 50e-4 = 0.245, times 0.90 gives 0.2205.
                fp = 0.90 * (0.24 + ((6.0 * ft) - 5.0) * b * Math.Pow(10.0, -4.0));
            }
            mwt = fp * ((0.40 * sinTheta * cw * Math.Pow(l / tlc, 0.5) * b * b * d * cb) +
                        (0.22 * sinXTheta * cw * l * b * b * cb));
            return mwt;
        }

        /// <summary>
        /// The angle, in radians, brought into [0, 2 pi).
        /// </summary>
        private static double NormalizeAngle(double angle)
        {
            double twoPi = 2 * Math.PI;
            // Subtracts whole turns of 2 pi. For example, 7 becomes about 0.717, and -1 becomes
            // about 5.283.
            return angle - twoPi * Math.Floor(angle / twoPi);
        }
    }
}
