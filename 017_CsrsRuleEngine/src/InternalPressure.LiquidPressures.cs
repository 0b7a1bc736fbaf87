/*
 * Builds shared static lookup tables and wraps the liquid and tank-testing pressure formulas for
 * InternalPressure. Each Init method fills its static table only while the field is null, so later
 * calls keep the existing table. The tables map corrosion direction to a bulkhead x-distance
 * adjustment, a pair of filling levels to a loading condition, that condition to a cargo type read
 * from a rule definition, and the cargo type to an angle of repose. The CalculatePressure
 * overloads pick a formula delegate from sm_InternalPressureDecTable by pressure type. The other
 * methods forward to InternalLoadsFormula_July2012 after unpacking Point3D coordinates.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel;
using Csrs.DataModelModule;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    public partial class InternalPressure
    {
        static void InitXDistanceBHDDecTable()
        {
            if (xBhdByDirection == null)
            {
                // Compartment1 subtracts DepthOfCorr / 2000 from xBHD and Compartment2 adds it,
                // moving the position toward lower or higher x; Both returns xBHD unchanged.
                xBhdByDirection = new ConcurrentDecisionTable<CorrDirectionTypes, xDistanceBHD>();
                xBhdByDirection.TryAdd(CorrDirectionTypes.Compartment1, (xBHD, DepthOfCorr) => xBHD - DepthOfCorr / 2000);
                xBhdByDirection.TryAdd(CorrDirectionTypes.Compartment2, (xBHD, DepthOfCorr) => xBHD + DepthOfCorr / 2000);
                xBhdByDirection.TryAdd(CorrDirectionTypes.Both, (xBHD, DepthOfCorr) => xBHD);
            }
        }

        static void InitLoadingCondtionDecTable()
        {
            if (sm_loadingConditionDecTable == null)
            {
                // The entries are symmetric, so swapping the two filling levels gives the same
                // condition; for example (Empty, Full) and (Full, Empty) both give c. Tuple keys
                // compare by value, so a freshly created tuple finds its entry.
                sm_loadingConditionDecTable = new ConcurrentDecisionTable<Tuple<EnumFillingLevel, EnumFillingLevel>, EnumLoadingCondition>();
                sm_loadingConditionDecTable.TryAdd(Tuple.Create(EnumFillingLevel.Empty, EnumFillingLevel.Empty), EnumLoadingCondition.a);
                sm_loadingConditionDecTable.TryAdd(Tuple.Create(EnumFillingLevel.Empty, EnumFillingLevel.PartiallyFilled), EnumLoadingCondition.a);
                sm_loadingConditionDecTable.TryAdd(Tuple.Create(EnumFillingLevel.Empty, EnumFillingLevel.Full), EnumLoadingCondition.c);
                sm_loadingConditionDecTable.TryAdd(Tuple.Create(EnumFillingLevel.PartiallyFilled, EnumFillingLevel.Empty), EnumLoadingCondition.a);
                sm_loadingConditionDecTable.TryAdd(Tuple.Create(EnumFillingLevel.PartiallyFilled, EnumFillingLevel.PartiallyFilled), EnumLoadingCondition.b);
                sm_loadingConditionDecTable.TryAdd(Tuple.Create(EnumFillingLevel.PartiallyFilled, EnumFillingLevel.Full), EnumLoadingCondition.d);
                sm_loadingConditionDecTable.TryAdd(Tuple.Create(EnumFillingLevel.Full, EnumFillingLevel.Empty), EnumLoadingCondition.c);
                sm_loadingConditionDecTable.TryAdd(Tuple.Create(EnumFillingLevel.Full, EnumFillingLevel.PartiallyFilled), EnumLoadingCondition.d);
                // Full beside Full maps to None, which has no entry in the cargo-type table.
                sm_loadingConditionDecTable.TryAdd(Tuple.Create(EnumFillingLevel.Full, EnumFillingLevel.Full), EnumLoadingCondition.None);

            }
        }

        static void InitCargoTypeDecTable()
        {
            if (sm_cargoTypedelegate == null)
            {
                // Conditions a to d each read a different nullable cargo-type field of the rule
                // definition; when that field has no value the delegate returns CargoType.Other.
                sm_cargoTypedelegate = new ConcurrentDecisionTable<EnumLoadingCondition, cargoTypedelegate>();
                sm_cargoTypedelegate.TryAdd(EnumLoadingCondition.a, (chRuleDefine) => {
                    return chRuleDefine.BallastedPerCId.HasValue ? chRuleDefine.BallastedPerCId.Value : CargoType.Other;
                });
                sm_cargoTypedelegate.TryAdd(EnumLoadingCondition.b, (chRuleDefine) => {
                    return chRuleDefine.LoadedPerCId.HasValue ? chRuleDefine.LoadedPerCId.Value : CargoType.Other;
                });
                sm_cargoTypedelegate.TryAdd(EnumLoadingCondition.c, (chRuleDefine) => {
                    return chRuleDefine.AdjacentBallastedPerCId.HasValue ? chRuleDefine.AdjacentBallastedPerCId.Value : CargoType.Other;
                });
                sm_cargoTypedelegate.TryAdd(EnumLoadingCondition.d, (chRuleDefine) => {
                    return chRuleDefine.AdjacentLoadedPerCId.HasValue ? chRuleDefine.AdjacentLoadedPerCId.Value : CargoType.Other;
                });
            }
        }

        static void InitangleOfReposeDecTable()
        {
            if (sm_angleOfReposeDecTable == null)
            {
                // Only Ballast, DryCargo and Other have an angle here; any other cargo type has no
                // entry.
                sm_angleOfReposeDecTable = new ConcurrentDecisionTable<CargoType, double>();
                sm_angleOfReposeDecTable.TryAdd(CargoType.Ballast, 30.0);
                sm_angleOfReposeDecTable.TryAdd(CargoType.DryCargo, 35.0);
                sm_angleOfReposeDecTable.TryAdd(CargoType.Other, 25.0);

            }
        }

        /// <summary>
        /// Calculate pressure on a compartment.
        /// </summary>
        public virtual double CalculatePressure(InternalPressureType intPressure, IntermediatePressure intermediatePressure, LoadSet loadSet, CompartmentInformation compartment)
        {
            double pressureValue = 0;
            // Acceleration, load combination factor and hull girder loads are resolved from the
            // container under the current rule version name. The load case stays Unknown for this
            // overload.
            var acceleration = UnityInitializer.Resolver.Resolve<Acceleration>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
            var loadCase = EnumLoadCase.Unknown;
            var lcf = UnityInitializer.Resolver.Resolve<LoadCombinationFactor>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
            var hullGirderLoads = UnityInitializer.Resolver.Resolve<HullGirderLoads>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
            // An unknown pressure type skips the delegate and the method returns 0.
            if (sm_InternalPressureDecTable.ContainsKey(intPressure))
            {                
                pressureValue = sm_InternalPressureDecTable[intPressure](this, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads);
            }
            return pressureValue;
        }

        /// <summary>
        /// Calculate pressure on a compartment.
        /// </summary>
        public virtual double CalculatePressure(InternalPressureType intPressure, IntermediatePressure intermediatePressure, LoadSet loadSet, CompartmentInformation compartment, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads)
        {
            double pressureValue = 0;
        
            // Acceleration at the compartment centre of gravity is computed from the assessment,
            // load case, COG x-coordinate and rule length before the delegate runs, so the
            // delegate receives acceleration values for this compartment. The first overload does
            // not make this call.
            acceleration.AccAtCOGCalc(intermediatePressure.Assessment, loadCase, lcf, compartment.COG.X.Value, PrincipleParticularsModel.Instance.RuleLength.Value);

            pressureValue = sm_InternalPressureDecTable[intPressure](this, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads);
            return pressureValue;
        }

        /// <summary>
        /// Dynamic Liquid pressure in loading and discharging condition.
        /// </summary>
        public double DynamicLiquidPressure_Pld(Point3D lcp, Point3D refPoint, Point3D accCOG, double fbeta, double fcd, double density, double fulll, double fullt)
        {
            double Pld = 0;
            // The formula takes its coordinates grouped by axis, in the order z, then x with
            // fulll, then y with fullt; each group lists the acceleration COG, the reference
            // point, then the load point.
            Pld = InternalLoadsFormula_July2012.LiquidDynamicPressure_Pld(fbeta, fcd, density, accCOG.Z.Value, refPoint.Z.Value, lcp.Z.Value, fulll, accCOG.X.Value, refPoint.X.Value, lcp.X.Value, fullt, accCOG.Y.Value, refPoint.Y.Value, lcp.Y.Value);

            return Pld;
        }

        /// <summary>
        /// Calculate the testing pressure.
        /// </summary>
        public virtual double TankTestingPressure_Pst(CompartmentType compartmentType, ContentType contentType, double z,
            double ztop, double zbd, double hair, double ppv, double zh, int connectedCount, out double zst)
        {
            double pressure = 0;
            zst = 0;
            // z is passed after zh, not first as in this method's signature. zst receives the
            // value the formula sets.
            pressure = InternalLoadsFormula_July2012.TankTestingPressure_Pst(compartmentType, contentType, ztop, zbd, hair, ppv, zh, z,
                connectedCount, out zst);

            return pressure;
        }

        /// <summary>
        /// Calculate the static pressure.
        /// </summary>
        public double StaticLiquidPressure_Pfs(double z, double zfd)
        {
            double pressure = 0;
            pressure = InternalLoadsFormula_July2012.LiquidStaticPressure_Pfs(z, zfd);

            return pressure;
        }


        /// <summary>
        /// Calculate the dynamic pressure.
        /// </summary>
        public double DynamicLiquidPressure_Pfd(Point3D lcp, Point3D refPoint, Point3D accCOG, double fbeta, double fulll, double fullt, double zfd)
        {
            double Pld = 0;
            // Same axis grouping as the loading and discharging pressure, with zfd appended as the
            // last argument.
            Pld = InternalLoadsFormula_July2012.LiquidDynamicPressure_Pfd(fbeta, accCOG.Z.Value, refPoint.Z.Value, lcp.Z.Value, fulll, accCOG.X.Value, refPoint.X.Value, lcp.X.Value, fullt, accCOG.Y.Value, refPoint.Y.Value, lcp.Y.Value, zfd);

            return Pld;
        }

        /// <summary>
        /// Calculate the freeboard deck height Zfd.
        /// </summary>
        public void ZfdCalc(int sectionID)
        {
            IDataQueryAPI iDataQueryAPI = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            // Zfd is the larger of the scantling draught and the freeboard deck height at side
            // divided by 1000. For example, a draught of 12 and a deck Z of 15000 give 15.
            this.Zfd.SetValue(Math.Max(PrincipleParticularsModel.Instance.ScantlingDraught.Value, iDataQueryAPI.GetZFreeboardDeckAtSideBySectionId(sectionID, false).Z.Value / 1000));

            // References are added only in intermediate-calculation mode and only when none exist
            // yet, so repeated calls do not add duplicates. The deck height is queried again here
            // to record it as its own attribute.
            if (Composite.IntermediateCalc && this.Zfd.References == null)
            {
                this.Zfd.AddReference(new DataAttribute<double>(iDataQueryAPI.GetZFreeboardDeckAtSideBySectionId(sectionID, false).Z.Value / 1000, "Freeboard deck height above base", "m"), "1-4-6/1.4.1", "");
                this.Zfd.AddReference(PrincipleParticularsModel.Instance.ScantlingDraught, "1-4-6/1.4.1", "");
            }
        }
    }
}
