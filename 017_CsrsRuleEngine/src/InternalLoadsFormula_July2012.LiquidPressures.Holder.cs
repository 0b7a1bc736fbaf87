/*
 * Selects and runs internal-load formulas. LiquidStaticPressure_Pls and CalcBulkCargoDensity look
 * up delegates in sm_plsDecTable and sm_rhocDecTable by tuple keys built from the assessment
 * settings, and pass their numeric inputs through unchanged. A key with no entry leaves a zero
 * attribute. Full_l and Full_t return filling factors: fixed per content type for strength
 * assessment, otherwise derived from the height difference and clamped to [0, 1].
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
    public static partial class InternalLoadsFormula_July2012
    {

        /// <summary>
        /// Strength assessment dispatches through sm_plsDecTable; any other assessment computes
        /// density·g·(Ztop − z) directly and ignores contentType, fcd, ppv, hair and pdrop.
        /// </summary>
        public static DataAttribute<double> LiquidStaticPressure_Pls(AssessmentType assessment, EnumDesignLoadScenario loadScenario, BWEMethodType bweMethod, ContentType contentType, double fcd, double density, double ztop, double z, double ppv, double hair, double pdrop)
        {
            // Zero fallback, returned when a strength lookup finds no entry.
            DataAttribute<double> pls = new DataAttribute<double>(0.0);
            if (assessment == AssessmentType.Strength)
            {
                // Only StaticPlusDynamic keeps the caller's BWE method; every other scenario is
                // keyed with None.
                if (loadScenario != EnumDesignLoadScenario.StaticPlusDynamic)
                {
                    bweMethod = BWEMethodType.None;
                }
                // StaticPlusDynamic without a BWE method takes the larger of the FlowThrough and
                // Dilution results. Both lookups index directly, without ContainsKey, so both
                // entries must be present in the table.
                if (loadScenario == EnumDesignLoadScenario.StaticPlusDynamic && bweMethod == BWEMethodType.None)
                {
                    DataAttribute<double> flowThroughPls = sm_plsDecTable[Tuple.Create(EnumDesignLoadScenario.StaticPlusDynamic, BWEMethodType.FlowThrough)](contentType, fcd, density, ztop, z, ppv, hair, pdrop);
                    DataAttribute<double> dilutionPls = sm_plsDecTable[Tuple.Create(EnumDesignLoadScenario.StaticPlusDynamic, BWEMethodType.Dilution)](contentType, fcd, density, ztop, z, ppv, hair, pdrop);
                    // The comparison is strict, so equal values return the Dilution result.
                    // Example: 120 against 115 picks FlowThrough; 115 against 115 picks Dilution.
                    if (flowThroughPls.Value > dilutionPls.Value)
                    {
                        pls = flowThroughPls;
                    }
                    else
                    {
                        pls = dilutionPls;
                    }
                }
                else if (sm_plsDecTable.ContainsKey(Tuple.Create(loadScenario, bweMethod)))
                {
                    pls = sm_plsDecTable[Tuple.Create(loadScenario, bweMethod)](contentType, fcd, density, ztop, z, ppv, hair, pdrop);
                }
            }
            else
            {
                // Plain hydrostatic head without fcd, relief-valve or air-pipe terms. For example,
                // density 1.025 and Ztop − z = 10 m give 10.25·g.
                pls.Value = density * Csrs.NonRuleCalculationsModule.CGD.sm_g * (ztop - z);
                // Same recording guard as ComputeLiquidPressure, recording the four inputs this
                // formula uses.
                if (Common.Composite.IntermediateCalc && Singletons.SingletonHolder083.Get(pls) == null)
                {
                    Singletons.SingletonHolder1075.Record(pls, Singletons.SharedHolder031.Format(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                    Singletons.SingletonHolder1075.Record(pls, Singletons.SharedHolder031.Format(Csrs.NonRuleCalculationsModule.CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                    Singletons.SingletonHolder1075.Record(pls, Singletons.SharedHolder031.Format(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                    Singletons.SingletonHolder1075.Record(pls, Singletons.SharedHolder031.Format(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                }
            }
            return pls;
        }

        /// <summary>
        /// Filling factor that varies only for LiquidCargo and FuelOil; all other content types get
        /// 1.0.
        /// </summary>
        public static double Full_l(AssessmentType assessment, ContentType contentType, double z0, double z, double lfs, double phi)
        {
            double fulll = 0.0;
            if (assessment == AssessmentType.Strength)
            {
                // Strength assessment uses the fixed 0.62 and does not read z0, z, lfs or phi.
                fulll = contentType == ContentType.LiquidCargo || ContentType.FuelOil == contentType ? 0.62 : 1.0;
            }
            else
            {
                // The division happens before the 180/π scaling: 0.5 + (|z0 − z| /
                // (lfs·Evaluate(phi)))·180/π. Example: |z0 − z| = 2 with lfs·Evaluate(phi) = 400
                // gives 0.5 + 0.005·57.30 ≈ 0.786.
                fulll = contentType == ContentType.LiquidCargo || ContentType.FuelOil == contentType ? 0.5 + Math.Abs(z0 - z) / (lfs * Singletons.StaticHolder0512.Evaluate(phi)) * 180.0 / Math.PI : 1.0;
                // Clamps to [0, 1]: a denominator of 100 in the example above gives about 1.646,
                // which becomes 1.0. A NaN result passes through unclamped, because both
                // comparisons are false.
                fulll = fulll < 0.0 ? 0.0 : fulll > 1.0 ? 1.0 : fulll;
            }
            return fulll;
        }

        /// <summary>
        /// Works like Full_l but uses btop and theta, returns 0.67 under strength assessment, and
        /// takes π from CGD.sm_pi for the 180/π factor.
        /// </summary>
        public static double Full_t(AssessmentType assessment, ContentType contentType, double z0, double z, double btop, double theta)
        {
            double fullt = 0.0;
            if (assessment == AssessmentType.Strength)
            {
                fullt = contentType == ContentType.LiquidCargo || ContentType.FuelOil == contentType ? 0.67 : 1.0;
            }
            else
            {
                fullt = contentType == ContentType.LiquidCargo || ContentType.FuelOil == contentType ? 0.5 + Math.Abs(z0 - z) / (btop * Singletons.StaticHolder0512.Evaluate(theta)) * 180.0 / Csrs.NonRuleCalculationsModule.CGD.sm_pi : 1.0;
                fullt = fullt < 0.0 ? 0.0 : fullt > 1.0 ? 1.0 : fullt;
            }
            return fullt;
        }

        /// <summary>
        /// Looks up the density formula by assessment type, scenario, loading condition and class
        /// notation; a combination with no entry yields 0.0 t/m3.
        /// </summary>
        public static DataAttribute<double> CalcBulkCargoDensity(double rhocu, double mh, double vfull, double mfull, double mhd, AssessmentType assessmentType, EnumDesignLoadScenario loadScenario, EnumLoadingCondition loadCondition, EnumClassNotation classNotation)
        {
            DataAttribute<double> rhoc = new DataAttribute<double>(0.0);
            if (sm_rhocDecTable.ContainsKey(Tuple.Create(assessmentType, loadScenario, loadCondition, classNotation)))
            {
                rhoc = sm_rhocDecTable[Tuple.Create(assessmentType, loadScenario, loadCondition, classNotation)](rhocu, mh, vfull, mfull, mhd);
            }
            // Description and unit are set after the lookup, so both a table result and the zero
            // fallback carry them.
            Singletons.InstanceHolder1186.SetDescription(rhoc, "Density of dry bulk cargo, rho_c");
            Singletons.InstanceHolder0145.SetUnit(rhoc, "t/m3");
            return rhoc;
        }
    }
}
