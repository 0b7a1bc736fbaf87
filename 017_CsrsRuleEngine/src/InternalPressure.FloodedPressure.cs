/*
 * Builds the documented inputs behind two internal-pressure values, the vertical acceleration az
 * and the static pressure P_fs. Both methods attach each input to a DataAttribute through
 * Evaluate, each tagged with a rule clause reference. VertAccTree_az returns its attribute even if
 * building that record throws. ComputeFsPressure gets the pressure from CalculatePressureStatic
 * and fills the load set's Pfs record only when intermediate calculations are on.
 */
#region

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Modeler;
using Csrs.NonRuleCalculationsModule;
using Csrs.StiffenerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace Csrs.RuleEngine
{
    public partial class InternalPressure
    {
        /// <summary>
        /// Date: 2022/08/22
        /// Description: calculation of vertical acceleration - 1-4-3/2.2.3, 1-4-3/2.2.4, 1-1-4/Table 2
        /// </summary>
        /// <param name="acceleration">Acceleration instance</param>
        /// <param name="cogX">reference cog x</param>
        /// <param name="cogY">reference cog y</param>
        protected DataAttribute<double> VertAccTree_az(Acceleration acceleration, DataAttribute<double> cogX, DataAttribute<double> cogY)
        {
            // The returned value is the acceleration's evaluated Z component; the Evaluate calls
            // that follow attach the contributing parameters and formulas.
            DataAttribute<double> em_a = DataAttribute<double>.Create(acceleration.Evaluation.Z.Value, "Vertical acceleration, az", "m/s2");

            try
            {
                em_a.Evaluate(acceleration.Parameters.A0, "1-4-2/Symbols", "");
                em_a.Evaluate(acceleration.F4_3_2_2_3, "1-4-3/2.2.3", "");
                em_a.Evaluate(acceleration.Parameters.Az, "1-4-2/Symbols", "");
                em_a.Evaluate(acceleration.F4_3_2_2_4, "1-4-3/2.2.4", "");

                DataAttribute<double> em_a_Y = em_a;
                // The COG Y coordinate goes into a new attribute with its own symbol and metre
                // unit, so only the value of cogY is reused, not its description.
                DataAttribute<double> em_cogY = DataAttribute<double>.Create();
                em_cogY.Value = cogY.Value;
                em_cogY.Symbol = "Y coordinate of COG of tank, Y";
                em_cogY.Unit = Unit.m.ToString();
                em_a_Y.Evaluate(em_cogY, "1-4-3/Symbols", "");

                em_a.Evaluate(acceleration.Parameters.Fdyn, "1-4-2/Symbols", "");
                em_a.Evaluate(acceleration.F4_3_2_2_5, "1-4-3/2.2.5", "");

                DataAttribute<double> em_a_X = em_a;
                DataAttribute<double> em_cogX = DataAttribute<double>.Create();
                em_cogX.Value = cogX.Value;
                em_cogX.Symbol = "X coordinate of COG of tank, X";
                em_cogX.Unit = Unit.m.ToString();
                em_a_X.Evaluate(em_cogX, "1-4-3/Symbols", "");

                // Gravity here comes from the current calculation context, while ComputeFsPressure
                // records CGD.sm_g.
                em_a.Evaluate(CalculationContext.Current.g, "1-1-4/Table 2", "");
            }
            catch (Exception ex)
            {
                // The failure is logged, not rethrown, so callers get em_a with whatever was
                // recorded before the exception.
                Log.AddError($"Dynamic pressure - vertical accelearation az tree formation error", ex, EnumCategory.Error, EnumPriority.High);
            }

            return em_a;
        }

        /// <summary>
        /// Date: 2022/08/22
        /// Description: calculate P_fs - 1-4-6/1.4
        /// </summary>
        /// <param name="intPressure">'InternalPressure' parent instance</param>
        /// <param name="intermediatePressure">IntermediatePressure instance</param>
        /// <param name="loadSet">LoadSet instance</param>
        /// <param name="compartment">CompartmentInformation instance</param>
        /// <param name="acceleration">Acceleration instance</param>
        private double ComputeFsPressure(
            InternalPressure intPressure,
            IntermediatePressure intermediatePressure,
            LoadSet loadSet,
            CompartmentInformation compartment,
            Acceleration acceleration,
            EnumLoadCase loadCase,
            LoadCombinationFactor lcf,
            HullGirderLoads hullGirderLoads)
        {
            // Runs before CalculationUnitReference is read below, taking the compartment's top Z
            // as its argument.
            SetCalcUnitReference(compartment.ZTop);

            var fs = intPressure.CalculatePressureStatic(intermediatePressure.LCP.Z.Value, CalculationUnitReference.Value);

            loadSet.LoadReference.Value = InternalStaticPressureType.IP;
            loadSet.Pfs.Document("1-4-6/1.4.1");

            // This check stops the suffix from being added twice on repeated calls, so "Static
            // pressure" becomes "Static pressure, P_fs" once and then stays unchanged.
            if (!loadSet.Pfs.Symbol.Contains("P_fs"))
            {
                loadSet.Pfs.Symbol = loadSet.Pfs.Symbol + ", P_fs";
            }

            if (Composite.IntermediateCalc == true)
            {
                // Clearing Trail first stops the four inputs below from stacking onto entries left
                // by an earlier run on the same load set.
                loadSet.Pfs.Trail = null;
                loadSet.Pfs.Evaluate(compartment.Density, "1-1-4/Table 1", "");
                loadSet.Pfs.Evaluate(DataAttribute<double>.Create(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                loadSet.Pfs.Evaluate(CalculationUnitReference, "1-4-6/1.4.1", "");
                loadSet.Pfs.Evaluate(
                    DataAttribute<double>.Create(intermediatePressure.LCP.Z.Value, "Z coordinate of the considered lcp along vertical axis, Z", "m"), "1-4-6/1.4.1", "");
            }

            Log.AddDebug($"Pressure (Pfs) : {fs}", EnumCategory.General, EnumPriority.Low);
            // The method returns fs itself, and it never assigns loadSet.Pfs.Value.
            return fs;
        }
    }
}
