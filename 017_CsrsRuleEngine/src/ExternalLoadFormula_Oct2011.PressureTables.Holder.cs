/*
 * Gives the hydrodynamic pressure at a load calculation point, passing points at or below the
 * draught tlc straight to pw. Above it, pw is evaluated at the waterline, and that value fixes a
 * height band above tlc in which the pressure carries up reduced by pwComponent; outside the band
 * the pressure is 0.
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
        #region Custom Methods

        #region Construction Load Manual July 2015
        public static double HydroDynamicPressure_Pw(AssessmentType assessment, EnumDesignLoadScenario loadScenario,
            EnumLoadCase loadCase, double pwComponent, double lcpZ, double tlc, double density, double fps, double cw,
            double l0, double l, double ft, double lcpy, double theta, double fybl, double fyb, double fxl, double cb,
            double tTheta, double b, double bx, out double fnl, out double fh, out double ka, out double kp, out double lamda, out double fyz, out double phs, out double pwwl)
        {
            double outputPw = 0;
            fnl = 0;
            fh = 0;
            ka = 0;
            kp = 0;
            lamda = 0;
            fyz = 0;
            phs = 0;
            pwwl = 0;

            if (lcpZ <= tlc)
            {
                outputPw = pw(assessment, loadScenario, loadCase, pwComponent, lcpZ, tlc, fps, cw, l0, l, ft, lcpy, theta, fybl, fyb, fxl, cb, tTheta, b, out fnl, out fh, out ka, out kp, out lamda, out fyz, out phs);
            }
            else
            {
                double newtlc = Singletons.HydroStaticPressureCalculator.Calculate(CGD.sm_seaDensity, tlc, tlc);
                fybl = Math.Abs(bx / b);
                fyb = 1;

                // The waterline pressure uses newtlc in place of pwComponent, tlc as the height,
                // bx / 2 as the y coordinate, and fybl = |bx / b| with fyb = 1; the reassignments
                // change only the local copies.
                outputPw = pw(assessment, loadScenario, loadCase, newtlc, tlc, tlc, fps, cw, l0, l, ft, bx / 2, theta, fybl, fyb, fxl, cb, tTheta, b, out fnl, out fh, out ka, out kp, out lamda, out fyz, out phs);
                pwwl = outputPw;
                double kLcp = 0;
                // Height of the band: with outputPw 20.11, density 1.025 and g 9.81, kLcp is 20.11
                // / 10.055 ≈ 2.0 for a Final assessment and 4.0 otherwise.
                if (assessment == AssessmentType.Final)
                {
                    kLcp = outputPw / (density * CGD.sm_g);
                }
                else
                {
                    kLcp = 2 * (outputPw / (density * CGD.sm_g));
                }


                if (tlc < lcpZ && lcpZ <= kLcp + tlc)
                {
                    outputPw = (assessment == AssessmentType.Final)
                        ? outputPw - pwComponent
                        : outputPw - 0.5 * pwComponent;
                }
                else
                {
                    // Beyond tlc + kLcp no pressure acts, while pwwl still holds the waterline
                    // value.
                    outputPw = 0;
                }
            }

            return outputPw;
        }

        #endregion

        #endregion
    }
}
