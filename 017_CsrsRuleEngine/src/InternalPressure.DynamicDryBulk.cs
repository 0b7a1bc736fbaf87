/*
 * Works out the dynamic dry bulk cargo pressure at one load point for a given load set and load
 * case. It first prepares the non-rule parameters, then reads the load-case accelerations, which
 * are recomputed at a derived point for hold-flood and max-draught-3 conditions. It passes them
 * with the hold's centre of gravity, the load point and the cargo factors to
 * DynamicBulkCargoPressure. When intermediate output is enabled, it also records the inputs on the
 * load set's load category. Any exception is logged and the method returns the value reached so
 * far.
 */
using System;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using Csrs.Common;
using Csrs.Common.Base;

namespace Csrs.RuleEngine
{
    public partial class InternalPressure
    {
        /// <summary>
        /// 1-5-6 Dynamic Dry Bulk Cargo Pressure - pbd
        /// </summary>
        /// <param name="loadSet">The selected loadSet</param>
        /// <param name="loadCase">The selected load case for this load set</param>
        public virtual double DynamicDryBulkCargoPressure_pbd(IntermediatePressure intermediatePressure,
            LoadSet loadSet, CompartmentInformation compartment,
            Acceleration acceleration,HullGirderLoads hullGirderLoads,  EnumLoadCase loadCase,LoadCombinationFactor lcf)
        {
            double dynamicBulkCargoPressure = 0;
            double ax = 0, ay = 0, az = 0;
            double G = ModelSingleton.getInstance().GravityAcceleration.Value;
            double xg = compartment.COGPosition.X.Value;
            double yg = compartment.COGPosition.Y.Value;
            double length;
            double phi = hullGirderLoads.RollAngle.Value;
            // This vertical acceleration is read outside the try block and is kept unless the
            // flood/draught branch below reads it again.
            az = acceleration.LoadCasePositive.Z.Value;
            try
            {
                // A zero collision flag sets the parameters through the rule definition of the
                // data source. If no definition is found, this step sets no parameters at all.
                if (loadSet.LoadingConditionForCollision == 0)
                {
                    CHRuleDefine ruleDefine = (CHRuleDefine)m_nonRuleMgr.DataSourceRule.GetCHRuleDefine(intermediatePressure.DataSource.ID, true);

                    if (ruleDefine != null)
                    {
                        Set1546NonRuleParameters(ruleDefine, intermediatePressure, loadSet, compartment);
                    }

                }
                else
                {
                    SetNonRuleParameters(intermediatePressure, compartment, loadSet);
                }
                // Only these two loading conditions recompute the accelerations before they are
                // used; every other condition uses the acceleration object as it was passed in.
                if (loadSet.LoadCondition.ConditionType == EnumLoadingCondition.HoldFlood
                    || loadSet.LoadCondition.ConditionType == EnumLoadingCondition.MaxDraught3)
                {
                    // The point's Z value is the perpendicular length divided by 1000 plus half
                    // the cargo length. For example, 200000 and 30 give 200 + 15 = 215.
                    length = (m_dataQueryAPI.GetLengthBetweenPerpendiculars(intermediatePressure.DataSource.ID) / 1000d) + loadSet.DryBulkCargo.Length.Value / 2d;
                    Point3D PointXYZ = new Point3D();
                    PointXYZ.X.Value = xg;
                    PointXYZ.Y.Value = yg;
                    PointXYZ.Z.Value = length;
                    // The results are read back from acceleration after this call, so the call is
                    // expected to update that object in place.
                    calc3DAccelerationatLoadPoint(acceleration, intermediatePressure, loadCase, lcf, PointXYZ);
                    az = acceleration.LoadCasePositive.Z.Value;
                }

                // X and Y are read only after the possible recompute, so all three components come
                // from the same state of the acceleration object.
                ax = acceleration.LoadCasePositive.X.Value;
                ay = acceleration.LoadCasePositive.Y.Value;

                AddCalculationResult($"\r\nHeight of bulk cargo from the inner bottom to the upper surface of bulk cargo,hc: x:{loadSet.DryBulkCargo.UpperSurfaceofBulkCargo.Value}", EnumCategory.General, EnumPriority.Normal);
                // Argument order matters: roll angle, load factor symbol, g, then the X group (ax,
                // x_G, x), the Y group (ay, y_G, y), and the Z group (az, gravity factor, z).
                dynamicBulkCargoPressure = DynamicBulkCargoPressure(phi, loadSet.DryBulkCargo.SymbolLoadFactor.Value, G, ax, xg, intermediatePressure.LoadPointPosition.X.Value, ay, yg, intermediatePressure.LoadPointPosition.Y.Value, loadSet.DryBulkCargo.LoadFactor.Value, az, loadSet.DryBulkCargo.GravityAccelerationFactor.Value, intermediatePressure.LoadPointPosition.Z.Value);

                // The slamming and motion factors are computed here only to be reported, and they
                // do not feed into the returned pressure.
                if (Composite.IntermediateCalc)
                {
                    DataAttribute<double> fbeta = CalcFbeta(acceleration, compartment.COGPosition.Z);
                    DataAttribute<double> cvcg = CalcCVCGSlamming(acceleration, compartment.COGPosition.Z);
                    DataAttribute<double> cx = CalcCX(acceleration, compartment.COGPosition.X, compartment.COGPosition.Y);
                    loadSet.LoadCategory.AddAdditionalData(new AdditionalDataItem
                        (hullGirderLoads.RollAngle.Value, "Heading correction factor, f_beta", "-"), "1-4-4/Symbols", "");

                    loadSet.LoadCategory.AddAdditionalData(loadSet.DryBulkCargo.SymbolLoadFactor, "1-4-6/Symbols", "");
                    loadSet.LoadCategory.AddAdditionalData(fbeta, "1-4-3/ 3.2.2", "");
                    loadSet.LoadCategory.AddAdditionalData(new AdditionalDataItem
                        (compartment.COGPosition.X.Value, " X co-ordinate of the volumetric centre of gravity of the cargo hold , x_G", "m"), "1-4-6/Symbols", "");
                    loadSet.LoadCategory.AddAdditionalData(new AdditionalDataItem
                       (intermediatePressure.LoadPointPosition.X.Value, "x- coordinate of load calculation point, x", "m"), "1-4-6/Symbols", "");
                    loadSet.LoadCategory.AddAdditionalData(cvcg, "1-4-3/ 3.2.3", "");
                    loadSet.LoadCategory.AddAdditionalData(new AdditionalDataItem
                     (compartment.COGPosition.Y.Value, " Y co-ordinate of the volumetric centre of gravity of the cargo hold , y_G", "m"), "1-4-6/Symbols", "");
                    loadSet.LoadCategory.AddAdditionalData(new AdditionalDataItem
                         (intermediatePressure.LoadPointPosition.Y.Value, "y- coordinate of load calculation point, y", "m"), "1-4-6/Symbols", "");
                    loadSet.LoadCategory.AddAdditionalData(loadSet.DryBulkCargo.LoadFactor, "1-4-6/Symbols", "");
                    loadSet.LoadCategory.AddAdditionalData(cx, "1-4-3/ 3.2.4", "");
                    loadSet.LoadCategory.AddAdditionalData(loadSet.DryBulkCargo.GravityAccelerationFactor, "1-4-6/Symbols", "");
                    loadSet.LoadCategory.AddAdditionalData(new AdditionalDataItem
                        (intermediatePressure.LoadPointPosition.Z.Value, "z- coordinate of load calculation point, z", "m"), "1-4-6/Symbols", "");

                }

            }
            catch (Exception ex)
            {
                // If the failure happens before the pressure call, the method returns 0. If it
                // happens while recording the report data, the computed pressure is still
                // returned.
                WriteException("Pbd calculation error", ex, EnumCategory.Exception, EnumPriority.High);
            }


            return dynamicBulkCargoPressure;
        }
    }
}
