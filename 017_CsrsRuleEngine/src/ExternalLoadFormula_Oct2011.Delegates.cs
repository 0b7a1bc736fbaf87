/*
 * Declares delegate signatures for formula steps, and, in the nested FormulaCache, helper methods
 * that compute piecewise coefficients and fatigue stresses from plain double inputs. The helpers
 * share no state, so they can be called in any order. Their parameter lists match delegates
 * declared here: for example, NormalizedOffset and ConstantOne fit FslDelegate, HalfPlus fits
 * C2Delegate, ThicknessRatioTerm fits CslDelegate, and both fatigue methods fit
 * PslFatigueDelegate.
 */
using System;
using System.Linq;
using Csrs.StiffenerLibrary;
using Csrs.Common;
using Csrs.NonRuleCalculationsModule;



namespace Csrs.RuleEngine
{
    /// <summary>
    /// Equations to Melvenix-Cn30.1 october 2011
    /// </summary>
    public partial class ExternalLoadFormula_Oct2011
    {
        #region Delegates
        #region Delegate Method Types
        private delegate double CslDelegate(double l, double t);
        private delegate double C2Delegate(double c2);        
        
        public delegate double FxlDelegate(double ft);
        public delegate double FnlDelegate();
        public delegate double FpDelegate(double ft, double l, double b);
        
        protected delegate double LinearXDelegate(double arg1);
        protected delegate double LinearYDelegate(double arg1, double arg2, double arg3);
        private delegate double FhDelegate(double arg);

        private delegate double FfbDelegate(double fxl);
        private delegate double FyzDelegate(double z, double tlc, double fyb, double fyb1, double dummy);        
        public delegate double KpDelegate(double ft, double fyb, double y);
        private delegate double KaDelegate(double y, double ft, double fyb, double fxl, double Cb);        
        private delegate double LamdaDelegate(double ft, double l, double tTheta);
        private delegate double PwComponentDelegate(double fps, double fnl, double fh, double ka, double kp, double fyz, double cw, double l0, double lamda, double l, double ft, double y, double theta, double fybl, double fp);
        public delegate double PwDelegate(double pwComponent1, double PwComponent2);
        private delegate double FslDelegate(double fxl, double c2);
        private delegate double PslFatigueDelegate(double l, double fsl, double csl_ft, double csl_et, double c1, double d, double ztop);        
        #endregion
        #endregion

        private sealed partial class FormulaCache
        {
            /// <summary>
            /// Returns 0 when c2 is zero, which avoids a division by zero; otherwise it gives the
            /// offset of fxl from 0.5 scaled by c2. For example, fxl 0.8 and c2 0.6 give 0.3 / 0.6
            /// = 0.5.
            /// </summary>
            internal double NormalizedOffset(double fxl, double c2)
            {
                if (c2 != 0)
                    return (fxl - 0.5) / c2;
                else
                    return 0;
            }

            internal double HalfPlus(double c2)
            {
                return 0.5 + c2;
            }

            internal double Plus065(double c2)
            {
                return 0.65 + c2;
            }

            internal double ConstantOne(double fxl, double c2)
            {
                return 1;
            }

            internal double Plus065Offset(double c2)
            {
                return 0.65 + c2;
            }

            internal double MaxCapacity(double c2)
            {
                return Double.MaxValue;
            }

            /// <summary>
            /// The exact comparison with 0.35 guards the denominator: at c2 = 0.35 the result is a
            /// flat 0.50. For example, fxl 0.5 and c2 0.15 give 0.5 * (1 + 0.5 / 0.2) = 1.75.
            /// </summary>
            internal double ExpandedRatio(double fxl, double c2)
            {
                if (c2 != (0.35))
                {
                    return 0.50 * (1 + (1 - fxl) / (0.35 - c2));
                }
                else
                {
                    return 0.50;
                }
            }
          
            /// <summary>
            /// With t / l = 1/32, the fifth root is 0.5, so the result is 5.95 - 5.25 = 0.7. Larger
            /// thickness ratios can make it negative; t / l = 1 gives -4.55.
            /// </summary>
            internal double ThicknessRatioTerm(double l, double t)
            {
                return 5.95 - 10.5 * Math.Pow(t / l, 0.2);
            }

            internal double ThicknessRatioTermB(double l, double t)
            {
                return ThicknessRatioTerm(l, t);
            }

            /// <summary>
            /// Spans below 170 scale with 10 * sqrt(l), and longer spans use a fixed 130 times
            /// exp(c1). At l = 169, 10 * sqrt(169) is also 130.
            /// </summary>
            internal double FatigueStressSimple(double l, double fsl, double csl_ft, double csl_et, double c1, double d, double ztop)
            {
                return l < 170 ? 10 * CGD.sm_g * Math.Sqrt(l) * fsl * csl_et
                               : 130 * CGD.sm_g * fsl * csl_et * Math.Exp(c1);
            }
            /// <summary>
            /// Each branch takes the larger of two terms: the csl_ft term reduced by 1.25 * d *
            /// sm_g * ztop, and the csl_et term from FatigueStressSimple. The result therefore
            /// never falls below FatigueStressSimple for the same inputs.
            /// </summary>
            internal double FatigueStressMax(double l, double fsl, double csl_ft, double csl_et, double c1, double d, double ztop)
            {
                return l < 170 ? Math.Max(10 * CGD.sm_g * Math.Sqrt(l) * fsl * csl_ft - 1.25 * d* CGD.sm_g * ztop, 10 * CGD.sm_g*Math.Sqrt(l) * fsl * csl_et)
                               : Math.Max(130 * CGD.sm_g* fsl * csl_ft * Math.Exp(c1) - 1.25 * d* CGD.sm_g* ztop, 130 * CGD.sm_g* fsl * csl_et * Math.Exp(c1)); 
            }
        }
    }
}
