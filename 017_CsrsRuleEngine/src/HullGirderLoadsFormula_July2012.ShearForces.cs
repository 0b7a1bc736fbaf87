using System;
using System.Collections.Concurrent;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.NonRuleCalculationsModule;
using Csrs.Common.StructuralObjects;

namespace Csrs.RuleEngine
{
    public partial class HullGirderLoadsFormula_July2012
    {
        public delegate double CwDelegate(double l);
        public delegate double FqDelegate(double fxl, double fnl);
        public delegate double QswMinDelegate(double tsc, double b_local, double ltk, double vst, double vct, double rho, double g);
        public delegate double QswPerDelegate(double qswPosMin, double qswNegMin, double qswPosPermissible, double qswNegPersmissible, double qswPosPermissibleSeagoing, double qswNegPersmissibleSeagoing);
        public delegate double QTotalDelagate(double qswPos, double qswNeg, double qwvlc);
        public delegate double XDelegate(double l);
        public delegate double YDelegate(double dummy1, double dummy2, double dummy3);    
        
            /// <summary>
            /// Calculates vertical wave shear force q_wv.
            /// </summary>
            /// <param name="ft">Form coefficient for vertical BM equations.</param>
            /// <param name="fps">Combined distribution and probability factor</param>
            /// <param name="l">Length of ship</param>
            /// <param name="fxl">Longitudinal distribution factor.</param>
            /// <param name="isPositive">Is the Qwv Positive</param>
            /// <param name="cb">Block coefficient (Cb).</param>
            /// <param name="b">Breadth in metres.</param>
            /// <returns>Vertical wave shear force (Qwv)</returns>
		public static double VeriticalWaveSF_Qwv(AssessmentType assessmentType, double fps, double ft, double cb, double fxl, double l, double b, bool isPositive)
        {
            double fqp = ShearForceFactorPositive(assessmentType, cb, fxl);
            double fqn = ShearForceFactorNegative(assessmentType, cb, fxl);
            double cw = CalculateCoefficientCV(l);
            double waveCoefficient = Cw(l);
            double fps2;
            if (assessmentType == AssessmentType.MELVENIX_PART3_CH2)
            {
                fps2 = fps;
            }
            else
            {
                // Uses the shear-force wave coefficient cw, while Qwv below uses Cw. For
                // example, with ft = 1 and l = 300 the bracket is 0.27 - 9 * 300e-5 = 0.243 before
                // cw is applied.
                fps2 = cw * (0.27 - ((17.0 - 8.0 * ft) * l * Math.Pow(10.0, -5.0)));
            }

            // The negative branch uses fqn and carries a minus sign, so negative Qwv is returned
            // with a negative value. Only one of fqp and fqn is used, yet both are computed.
            double qwv = isPositive ? 0.52 * fqp * fps2 * waveCoefficient * l * b * cb : -0.52 * fqn * fps2 * waveCoefficient * l * b * cb;

            return qwv;
        }

        /// <summary>
        /// Calculates vertical wave shear force at limiting conditions.
        /// </summary>
        /// <param name="cqw">Safety margin coefficient against yielding of material.</param>
        /// <param name="qwvPos">Positive Qwv.</param>
        /// <param name="qwvNeg">Negative Qwv.</param>
        /// <param name="fbeta">Long term probability factor.</param>
        /// <returns>Vertical wave shear force at limiting conditions (Qwv_Lc).</returns>
        public static double VeriticalWaveSF_QwvLC(double fbeta, double cqw, double qwvPos, double qwvNeg)
        {
            // The sign of cqw picks the case. A non-negative cqw scales positive Qwv, a negative
            // one scales |qwvNeg|, so the result keeps the sign of cqw.
            double qwvlc = cqw >= 0 ? fbeta * cqw * qwvPos : fbeta * cqw * Math.Abs(qwvNeg);

            return qwvlc;
        }

		/// <summary>
		/// Calculate minimum still water shear force
		/// </summary>
		public static double StillWaterSF_QswMin(EnumDesignLoadScenario loadScenario, int noOfCargoTanks,
                                            double tsc, double b_local, double ltk, double vst, double vct, double rho, double g, bool isPositive)
        {
            // A combination of scenario, tank count and sign that has no table entry gives 0
            // rather than an error.
            if(sm_QswMinDecTable.ContainsKey(Tuple.Create(loadScenario, noOfCargoTanks, isPositive)))            
                return sm_QswMinDecTable[Tuple.Create(loadScenario, noOfCargoTanks, isPositive)](tsc, b_local, ltk, vst, vct, rho, g);
            return 0;
        }

		/// <summary>
		/// Function to calculate still water shear force with respect to loadscenario, ship type and isPositive bool value
		/// </summary>
		/// <param name="loadScenario">EnumDesignLoadScenario Enumeration</param>
		/// <param name="shiptype">ShipType Enumeration</param>
		/// <param name="qswPosPermissible">Permissible positive still water shear force from screen</param>
		/// <param name="qswNegPersmissible">Permissible negative still water shear form screen</param>
		/// <param name="qswPosPermissibleSeagoing">Permissible positive still water shear force for seagoing conditions</param>
		/// <param name="qswNegPersmissibleSeagoing">Permissible negative still water shear force for seagoing conditions</param>
		/// <param name="qswPosMin">Minimum Qsw for empty holds conditions</param> 
		/// <param name="qswNegMin">Minimum Qsw for empty holds conditions</param>
		/// <param name="isPositive">Find poitive sf if true , otherwise find negative Qsw</param>
		public static double StillWaterSF_Qsw(EnumDesignLoadScenario loadScenario, ShipType shiptype,
                                            double qswPosPermissible, double qswNegPersmissible,
                                            double qswPosPermissibleSeagoing, double qswNegPersmissibleSeagoing,
                                            double qswPosMin, double qswNegMin, bool isPositive)
        {
            // Combinations of ship type, scenario and sign with no table entry return 0. Every
            // entry receives all six values and picks what it needs.
            if(sm_QswPerDecTable.ContainsKey(Tuple.Create(shiptype, loadScenario, isPositive)))

                return sm_QswPerDecTable[Tuple.Create(shiptype,
                                                        loadScenario,
                                                        isPositive)](qswPosPermissible, qswNegPersmissible,
                                                                    qswPosPermissibleSeagoing, qswNegPersmissibleSeagoing,
                                                                    qswPosMin, qswNegMin);
            return 0;
        }

        /// <summary>
        /// Combines still water and limiting wave shear per scenario and load case. Pairs missing
        /// from the table return 0.
        /// </summary>
        public static double ShearForce_QTotal(EnumDesignLoadScenario loadScenario, EnumLoadCase loadCase, double qswPos, double qswNeg, double qwvlc)
        {
            if (sm_QTotalDecTable.ContainsKey(Tuple.Create(loadScenario, loadCase)))
                return sm_QTotalDecTable[Tuple.Create(loadScenario, loadCase)](qswPos, qswNeg, qwvlc);
            return 0;
        }

        /// <summary>
        /// Calculates fqp form coefficient for calculating Qwv test from Table C.9
        /// </summary>
        /// <param name="cb">Block Coefficient.</param>
        /// <param name="fxl">Longitudinal distribution factor.</param>
        /// <returns>Form coefficient for calculating Qwv.</returns>
		public static double ShearForceFactorPositive(AssessmentType assessmentType, double cb, double fxl)
        {
            double cb50;
            // The hull half is chosen by fxl: at or beyond 0.6 the positive factor uses the
            // "false" Cb50 variant and forward of it the "true" one. The negative factor swaps the
            // two, so fqp and fqn at one point never use the same variant.
            cb50 = fxl >=  0.6 ? Fnl(assessmentType, false, cb) : Fnl(assessmentType, true, cb);
            // The lookup is keyed by fxl itself, so the table must resolve every fxl passed in,
            // and fqn uses the same table.
            double fqp = sm_fqRangeExpTable[fxl](fxl, cb50);
            return fqp;
        }

        /// <summary>
        /// Calculates fqn form coefficient for calculating Qwv test from Table C.9.
        /// </summary>
        /// <param name="Cb">Block Coefficient.</param>
        /// <param name="fxl">Longitudinal distribution factor.</param>
        /// <returns>Form coefficient for calculating Qwv.</returns>
		public static double ShearForceFactorNegative(AssessmentType assessmentType,double Cb, double fxl)
        {
            double cb50;
            cb50 = fxl >= 0.6 ? Fnl(assessmentType, true, Cb) : Fnl(assessmentType, false, Cb);
            double fqn = sm_fqRangeExpTable[fxl](fxl, cb50);
            return fqn;
        }
        
        /// <summary>
        /// Calculates flp vertical wave bending moment distribution factor.
        /// </summary>
        /// <param name="fxl">Longitudinal distribution factor.</param>
        /// <returns>Vertical hogging wave bending moment distribution factor value.</returns>
		public static double LoadPointSign(double fxl)
        {
            // Returns +1 for fxl up to and including 0.5 and -1 aft of that, so midship counts as
            // positive.
            double flp = fxl <= 0.5 ? 1.00 : -1.00;
            return flp;
        }

        /// <summary>
        /// Calculates torsional wave bending moment (Mwt).
        /// </summary>
        /// <param name="tlc">Draft at 70% length from the AP.</param>
		public static double TorsionalWaveBM_Mwt(AssessmentType assessmentType, double fps, double ft, double cb, double l, double x, double b, double d, double tlc)
        {
            double sinTheta = 0, sinXTheta = 0, mwt = 0;

            double cw = Cw(l);
            double phi = CalculateCoefficientCH(l);
            
            // For x outside 0..l both sine terms stay 0 and Mwt is 0.
            if (x >= 0 && x <= l)
            {
                // The absolute value keeps the first term non-negative along the whole length. At
                // x = l/4 it is 1, and at x = l/2 it is 0.
                sinTheta = Math.Abs(Math.Sin(((2 * Math.PI) * x) / l));
                sinXTheta = Math.Pow(Math.Sin((Math.PI * x) / l), 2);
            }

            double fp;
            if (assessmentType == AssessmentType.MELVENIX_PART3_CH2)
            {
                fp = fps;
            }
            else
            {
                fp = phi * (0.24 + ((6.0 * ft) - 5.0) * b * Math.Pow(10.0, -4.0));
            }
            // tlc is a divisor inside the square root, so a zero draft gives infinity and a
            // negative one gives NaN.
            mwt = fp * ((0.40 * sinTheta * cw * Math.Pow(l / tlc, 0.5) * b * b * d * cb) + (0.22 * sinXTheta * cw * l * b * b * cb));
            return mwt;
        }

        /// <summary>
        /// Calculates torsional wave bending moment at limiting condition.
        /// </summary>
		public static double TorsionalWaveBM_MwtLC(double fbeta, double cwt, double mwt)
        {
            // This keeps the sign of cwt, unlike the vertical cases, which switch between hog and
            // sag on sign.
            return fbeta * cwt * mwt;
        }

		/// <summary>
		/// Calculates horizontal wave bending moment (Mwh).
		/// </summary>
		public static double HorizontalWaveBM_Mwh(AssessmentType assessmentType, double l, double cw,
                                                    double tlc, double cb, double fm, double fps, double ft)
        {
            double fp = 0;
            double phi = CalculateCoefficientCH(l);

            if (assessmentType == AssessmentType.MELVENIX_PART3_CH2)
            {
                fp = fps;
            }
            else
            {
                fp = phi * (0.20 + (0.04 * ft) + ((11 - 8 * ft) * l * Math.Pow(10, -5)));
            }
            // For example, with l = 280 the length term is 0.31 + 0.1 = 0.41. l/2800 is
            // floating-point division because 2800 is promoted to double.
            double mwh = fp * (0.31 + (l / 2800)) * fm * cw * l * l * tlc * cb;
            return mwh;
        }

        /// <summary>
        /// Calculates vertical wave bending moment at limiting condition.
        /// </summary>
		public static double VeriticalWaveBM_MwvLC(double fbeta, double cwv, double mwvHog, double mwvSag)
        {
            // Works like the shear case: non-negative cwv uses hogging, negative cwv uses
            // |mwvSag|, and the sign comes from cwv.
            double mwv = cwv >= 0 ? fbeta * cwv * mwvHog : fbeta * cwv * Math.Abs(mwvSag);
            return mwv;
        }

		/// <summary>
		/// Function to calculate permissible still water bending moment with respect to loadscenario and loadCase
		/// </summary>
		/// <param name="loadScenario">EnumDesignLoadScenario Enumeration</param>
		/// <param name="loadCase">EnumLoadCase Enumeration</param>
		/// <param name="mswHog">Still water hogging as per screen</param>
		/// <param name="mswSag">Still water sagging as per screen</param>
		/// <param name="mwvlc">Vertical wave bending moment at limiting</param>
		public static double VerticalBM_MTotal(EnumDesignLoadScenario loadScenario, EnumLoadCase loadCase, double mswHog, double mswSag, double mwvlc)
        {
            // There is no key check here, unlike the shear-force lookups, so a missing pair throws
            // KeyNotFoundException.
            return sm_MTotalDecTable[Tuple.Create(loadScenario, loadCase)](mswHog, mswSag, mwvlc);
        }
        
		public static double CalculateCoefficientCH(double l)
        {
            double cw = 1.43 - 2 * (l / 1000);
            // Capped at 1.0 from above only. For l up to 215 the cap applies, and for l = 300 it
            // gives 0.83. There is no lower bound.
            cw = cw > 1.0 ? 1.0 : cw;
            return cw;
        }

        /// <summary>
        /// Calculates coefficient Cv.
        /// </summary>
        /// <param name="l">Length of ship in metres.</param>
        /// <returns>Coefficient Cv.</returns>
        public static double CalculateCoefficientCV(double l)
        {
            double cv = 1.26 - 1.4 * (l / 1000);
            // Capped at 1.0, which applies for l up to about 186. For l = 300 it gives 0.84.
            cv = cv > 1.0 ? 1.0 : cv;
            return cv;
        }

        /// <summary>
        /// Calculates longitudinal hull girder stress (σhg)
        /// </summary>
        public static double SigmaHg(double msw, double mwvLC, double mwhLC, double z, double y, double zNA,
                                double iyn50, double izn50)
        {
            double sigmahg = 0;
            // Vertical and horizontal terms have opposite signs. The 1e-3 factor rescales the
            // moment-over-inertia units, and zero inertias divide by zero.
            sigmahg = ((((msw + mwvLC) * (z - zNA)) / iyn50) - ((mwhLC * y) / izn50)) * Math.Pow(10, -3);
            return sigmahg;
        }

		/// <summary>
		/// Calculates longitudinal hull girder stress With Sloshing (σhg)
		/// </summary>		
		public static double SigmaHgSloshing(double z, double zNA,double iyn50,double msw)
        {
            double sigmahg = 0;
            // Uses only the still water moment about the neutral axis. Wave and horizontal terms
            // are left out.
            sigmahg = ((z - zNA) * msw) / iyn50 * Math.Pow(10, -3);
            return sigmahg;
        }
    }
}
