/*
 * Computes acceleration factors and the surge, sway, heave and pitch accelerations at the centre
 * of gravity for each load scenario. Each Fp_ method returns a factor: for the Research assessment
 * type it uses the inherited CalcFps for the load scenario, and otherwise it evaluates a linear
 * formula in ft and l or b, scaled by 0.9. Each CalcAcc method first computes its factor and
 * returns it through an out parameter. It then looks up the delegate for its motion in the
 * inherited sm_accAtCogDecTable and invokes it. All members are static, so the only state they
 * share is that inherited table.
 */
using Csrs.StiffenerLibrary;
using System;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Gets CalcFps and sm_accAtCogDecTable from the base formula class and adds no instance state.
    /// </summary>
    public class AccelerationFormula_Apr2013:AccelerationFormula_Oct2011
    {
        public AccelerationFormula_Apr2013()
            : base()
        {
        }

        public static double Fp_PitchMotion(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario, double l, double ft)
        {
            //[Rule] by DNV-RU Ship, Pt.3, Ch.5, Table A1 (Jan2010/Nov2014)
            double result = 0;
            // Example with ft = 1 and l = 200: 0.27 - 0.02 - (13 - 5) * 200e-5 = 0.234, and times
            // 0.9 this gives 0.2106. In Research mode l and ft are ignored.
            result = assessmentType == AssessmentType.Research ?
              CalcFps(loadScenario)
              : 0.9 * (0.27 - (0.02 * ft) - (13 - 5 * ft) * l * Math.Pow(10, -5));

            return result;
        }

        public static double Fp_RollAcceleration(AssessmentType assessmentType, double ft, EnumDesignLoadScenario loadScenario, double b)
        {
            //[Rule] by DNV-RU Ship, Pt.3, Ch.5, Table A1 (Jan2010/Nov2014)
            double result = 0;
            // Example with ft = 1 and b = 40: 0.23 - 4 * 40e-4 = 0.214, and times 0.9 this gives
            // 0.1926.
            result = assessmentType == AssessmentType.Research ?
              CalcFps(loadScenario)
              : 0.9 * (0.23 - (4 * ft) * b * Math.Pow(10, -4));

            return result;
        }

        public static double Fp_PitchAcceleration(AssessmentType assessmentType, double ft, EnumDesignLoadScenario loadScenario, double l)
        {
            //[Rule] by DNV-RU Ship, Pt.3, Ch.5, Table A1 (Jan2010/Nov2014)
            double result = 0;
            // Here ft raises the coefficient on l, so a larger ft lowers the factor. With ft = 1
            // and l = 200: 0.28 - 11 * 200e-5 = 0.258, and times 0.9 this gives 0.2322.
            result = assessmentType == AssessmentType.Research ?
              CalcFps(loadScenario)
              : 0.9 * (0.28 - (5 + 6 * ft) * l * Math.Pow(10, -5));

            return result;
        }

        public static double Fp_SurgeAcceleration(AssessmentType assessmentType, double ft, EnumDesignLoadScenario loadScenario, double l)
        {
            //[Rule] by DNV-RU Ship, Pt.3, Ch.5, Table A1 (Jan2010/Nov2014)
            double result = 0;
            result = assessmentType == AssessmentType.Research ?
              CalcFps(loadScenario)
              : 0.9 * (0.27 - (15 + 4 * ft) * l * Math.Pow(10, -5));

            return result;
        }

        public static double Fp_SwayAcceleration(AssessmentType assessmentType, double ft, EnumDesignLoadScenario loadScenario, double b)
        {
            //[Rule] by DNV-RU Ship, Pt.3, Ch.5, Table A1 (Jan2010/Nov2014)
            double result = 0;
            // Unlike the other non-Research formulas, ft here reduces the coefficient on b, so a
            // larger ft raises the factor.
            result = assessmentType == AssessmentType.Research ?
              CalcFps(loadScenario)
              : 0.9 * (0.24 - (6 - 2 * ft) * b * Math.Pow(10, -4));

            return result;
        }

        public static double Fp_HeaveAcceleration(AssessmentType assessmentType, double ft, EnumDesignLoadScenario loadScenario, double l)
        {
            //[Rule] by DNV-RU Ship, Pt.3, Ch.5, Table A1 (Jan2010/Nov2014)
            double result = 0;
            // Example with ft = 1 and l = 200: 0.27 + 0.02 - 17 * 200e-5 = 0.256, and times 0.9
            // this gives 0.2304.
            result = assessmentType == AssessmentType.Research ?
              CalcFps(loadScenario)
              : 0.9 * (0.27 + 0.02 * ft - 17 * l * Math.Pow(10, -5));

            return result;
        }

        public static double CalcAccSurge_Asurge(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario, 
            double l, double a0, double ft, out double fpSurgeAcceleration)
        {
            // The out factor is set before the table check, so callers receive it even when the
            // result stays 0.
            fpSurgeAcceleration = 0;
            double result = 0;

            // (Rule)[by DNV-RU Ship, Pt.3, Ch.5, Sec.4, 3.3, Table A1(Jan2010/Nov2014)]
            fpSurgeAcceleration = Fp_SurgeAcceleration(assessmentType, ft, loadScenario, l);
            // If no Surge delegate is registered, the method returns 0 rather than throwing.
            if (sm_accAtCogDecTable.ContainsKey(EnumAccAtCOG.Surge))
            {
                // The delegate takes four arguments. Surge, sway and heave pass only the factor
                // and a0, with zeros in the two unused slots.
                result = sm_accAtCogDecTable[EnumAccAtCOG.Surge](fpSurgeAcceleration, a0, 0, 0);
            }

            return result;
        }

       public static double CalcAccSway_Asway(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario,
            double b, double a0, double ft, out double fpSwayAcceleration)
        {
            double result = 0;

            // (Rule)[by DNV-RU Ship, Pt.3, Ch.5, Sec.4, 3.3, Table A1(Jan2010/Nov2014)]
            fpSwayAcceleration = Fp_SwayAcceleration(assessmentType, ft, loadScenario, b);
            // Sway computes its factor from b rather than l, and a missing entry again yields 0.
            if (sm_accAtCogDecTable.ContainsKey(EnumAccAtCOG.Sway))
            {
                result = sm_accAtCogDecTable[EnumAccAtCOG.Sway](fpSwayAcceleration, a0, 0, 0);
            }

            return result;
        }

        public static double CalcAccHeave_Aheave(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario,
            double l, double a0, double ft, out double fpHeaveAcceleration)
        {
            double result = 0;
            fpHeaveAcceleration = 0;
            // (Rule)[by DNV-RU Ship, Pt.3, Ch.5, Sec.4, 3.3, Table A1(Jan2010/Nov2014)]
            fpHeaveAcceleration = Fp_HeaveAcceleration(assessmentType, ft, loadScenario, l);
            // Same lookup pattern as surge: without a Heave entry the caller gets the factor but a
            // result of 0.
            if (sm_accAtCogDecTable.ContainsKey(EnumAccAtCOG.Heave))
            {
                result = sm_accAtCogDecTable[EnumAccAtCOG.Heave](fpHeaveAcceleration, a0, 0, 0);
            }

            return result;
        }

        public static double CalcAccPitch_Apitch(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario,
            double l, double tPhi, double ft, out double phi, out double fpPitchAcceleration)
        {
            double result = 0;
            // k is a fixed multiplier of 1.0 on the pitch motion factor, so phi equals that
            // factor.
            double k = 1.0;

            fpPitchAcceleration = 0;
            // phi stays 0 if the Pitch delegate is missing, because it is only computed inside the
            // branch.
            phi = 0;
            // (Rule)[by DNV-RU Ship, Pt.3, Ch.5, Sec.4, 3.3, Table A1(Jan2010/Nov2014)]
            fpPitchAcceleration = Fp_PitchAcceleration(assessmentType, ft, loadScenario, l);
            if (sm_accAtCogDecTable.ContainsKey(EnumAccAtCOG.Pitch))
            {
                // (Rule)[by DNV-RU Ship, Pt.3, Ch.5, Sec.4, 3.3, Table A1(Jan2010/Nov2014)]
                phi = Fp_PitchMotion(assessmentType, loadScenario, l, ft) * k;
                // Pitch passes l in the slot where the other motions pass a0, followed by phi and
                // tPhi, so the delegate for this key uses all four arguments.
                result = sm_accAtCogDecTable[EnumAccAtCOG.Pitch](fpPitchAcceleration, l, phi, tPhi);
            }
            return result;
        }
    }
}
