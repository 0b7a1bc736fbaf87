/*
 * Computes several required plate thicknesses for a local scantling element: sloshing, impact,
 * slenderness and grab. The sloshing path finds the cargo hold that matches the compartment
 * through the bulkhead's tank structure. It takes a representative density from the cargo tank
 * model and derives effective sloshing length and breadths from frame spacing. It then passes the
 * resulting effective pressure to GetPlateThickness and stores the outcome in
 * EffectiveSloshingThickness. Impact thickness is dispatched through a delegate table keyed by
 * strake type, while the slenderness and grab checks hand off to OnDeckStrakeCalc.
 */
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;

namespace Csrs.RuleEngine
{
    public partial class PlateLocalScantling : LocalScantling
    {
        #region "Methods"

        /// <summary>
        /// Every out value starts at zero or false, so when the compartment or section is missing
        /// they come back that way and the thickness is still computed, from an effective pressure
        /// of zero.
        /// </summary>
        public override double SloshingThickness(FrameType frame, BulkheadType bulkheadtype, CompartmentInformation compartment, StrakeTypes straketype, EnumLoadingCondition loadCondition, int sectionID, double s, double reh, Point3D lcp, out double pslhLgnMax, out double pslhTMax, out double hmax, out double minimumSloshingPressure, out bool isRHoL, out bool isRhoT, out double hpart, out double rhoPart, out double pslhEffective)
        {
            // The matcher holds the compartment so that its match methods can serve as predicates
            // for the FirstOrDefault lookups below.
            var compartmentMatcher = new CompartmentHoldMatcher();
            compartmentMatcher.compartment = compartment;
            pslhEffective = 0.0;
            hpart = 0.0;
            rhoPart = 0.0;
            hmax = 0;
            pslhLgnMax = 0;
            pslhTMax = 0;
            minimumSloshingPressure = 0;
            isRHoL = false;
            isRhoT = false;
            double effectiveSloshingLength = 0;
            double effectiveSloshingBreadth1 = 0;
            double effectiveSloshingBreadth2 = 0;
            double trimAngleRadians = 0;
            double listAngleRadians = 0;
            double bhdHeightFromTank = 0;
            // Runs on CurrentEPP before the heel height calls and before CalculateSloshingHeight
            // further down.
            SetSloshingHeightFromTankDelegate(CurrentEPP);
            // Heel-corrected bulkhead height is returned in millimetres and divided by 1000 to
            // give metres, the unit used with strakeHeight below; without a compartment it stays 0.
            if (compartment != null)
                hmax = (HHeeltoBhdHeight(CurrentLoadingCondition, sectionID, OnDeckStrakeCalc.GetSloshingYStart(compartment.ParentTank)) / 1000);

            var sectionData = SectionManager.GetSectionBySectionID(sectionID);

            FrameSpaceCalculation frameSpace = new FrameSpaceCalculation();
            var bulkhead = TanksBhdResult;

            // This log reads lcp before the null check below, so a null lcp throws here rather
            // than skipping the calculation.
            result.LogResult(string.Format(@" 
BulkheadType:{0}, CompartmentInformation-ContentType:{1}, StrakeTypes:{2}, SectionName:{3}, S:{4}, Reh:{5}, LCPX:{6}, LCPY:{7}, LCPZ:{8}",
                                                        bulkheadtype,
                                                        compartment?.TankContentType.Value,
                                                        straketype,
                                                        sectionData?.Name.Value,
                                                        s,
                                                        reh,
                                                        lcp.X.Value,
                                                        lcp.Y.Value,
                                                        lcp.Z.Value), EnumCategory.Calculation, EnumPriority.Low);
            // Both a compartment and a known section are needed; without them pslhEffective stays
            // 0.
            if (compartment != null && sectionData != null)
            {
                var tankMatcher = new CargoHoldTankMatcher();
                CargoTank tankData = new CargoTank();
                TankInformation tankInformation = new TankInformation();
                tankMatcher._ch = null;
                // Converted from millimetres to metres so it can be compared with the
                // compartment's top Y in the test below.
                double strakeHeight = HHeelToStrakeHeight(CurrentLoadingCondition, sectionID) / 1000;
                bool lowestHigherTankAvai = false;
                bool isTransverseFrame = bulkhead.FrameType.Value == BHDFrameType.Transverse;
                CargoTankModel cargoTankModels = CargoTankResult;
                double higherTankRho = 0;
                // If the compartment top lies above the strake height, the hold is sought in the
                // current tank or the higher tank; otherwise in the lowest higher tank, and
                // lowestHigherTankAvai records that choice for the density lookup.
                if (compartment.TopPoint.Y.Value > strakeHeight && bulkhead != null)
                {
                    lowestHigherTankAvai = false;
                    // A transverse frame or a liquefied gas carrier takes this branch only when
                    // CurrentTank and its CargoHolds are present.
                    if ((isTransverseFrame || CurrentShip.ShipType == ShipType.LiquefiedGasCarrier) && bulkhead.CurrentTank != null && bulkhead.CurrentTank.CargoHolds != null)
                    {
                        // The three lookups use different predicates (MatchesCompartment,
                        // MatchesCompartmentId, MatchesCompartmentKey), so which hold is found
                        // depends on the branch taken.
                        tankMatcher._ch = bulkhead.CurrentTank.CargoHolds.FirstOrDefault(compartmentMatcher.MatchesCompartment);
                    }
                    else if (bulkhead.Tanks != null && bulkhead.Tanks.HigherTank != null && bulkhead.Tanks.HigherTank.CargoHolds != null)
                    {
                        tankMatcher._ch = bulkhead.Tanks.HigherTank.CargoHolds.FirstOrDefault(compartmentMatcher.MatchesCompartmentId);
                    }
                }
                else if (bulkhead.Tanks != null && bulkhead.Tanks.LowestHigherTank != null && bulkhead.Tanks.LowestHigherTank.CargoHolds != null)
                {
                    lowestHigherTankAvai = true;
                    tankMatcher._ch = bulkhead.Tanks.LowestHigherTank.CargoHolds.FirstOrDefault(compartmentMatcher.MatchesCompartmentKey);
                }
                // Density is looked up only when a hold was found and the tank model exists;
                // otherwise higherTankRho stays 0.
                if (cargoTankModels != null && cargoTankModels.TankCollection != null && tankMatcher._ch != null)
                {
                    if (CurrentShip.ShipType == ShipType.LiquefiedGasCarrier || CurrentShip.ShipType == ShipType.OilTanker)
                    {
                        if (bulkhead.FrameType.Value == BHDFrameType.Longitudinal && lowestHigherTankAvai == true && cargoTankModels.TankCollection.TankInformations != null)
                        {
                            // Longitudinal frames using the lowest higher tank read the density
                            // from TankInformations rather than from CargoTankColl.
                            tankInformation = cargoTankModels.TankCollection.TankInformations.FirstOrDefault(tankMatcher.MatchesTankCargoHold);
                            if (tankInformation != null)
                            {
                                higherTankRho = tankInformation.RepresentativeRho.Value;
                            }
                        }
                        else if (bulkhead.FrameType.Value == BHDFrameType.Longitudinal && lowestHigherTankAvai == false && cargoTankModels.TankCollection.TankInformations != null || CurrentShip.ShipType == ShipType.LiquefiedGasCarrier)
                        {
                            // Because && binds tighter than ||, this branch is also taken for any
                            // liquefied gas carrier not caught above, whatever its frame type.
                            tankData = cargoTankModels.TankCollection.CargoTankColl.FirstOrDefault(tankMatcher.MatchesCargoTank);
                            if (tankData != null)
                            {
                                higherTankRho = tankData.RepresentativeRho.Value;
                            }
                        }
                        else if (isTransverseFrame)
                        {
                            // Reached only for a transverse frame that fell through both branches
                            // above, for example on an oil tanker; the match here is by cargo tank
                            // id.
                            tankData = cargoTankModels.TankCollection.CargoTankColl.FirstOrDefault(tankMatcher.MatchesCargoTankId);
                            if (tankData != null)
                            {
                                higherTankRho = tankData.RepresentativeRho.Value;
                            }
                        }
                    }
                }
                // Computed before the impact calculation because it is passed into
                // WallsLiquidImpactCalc as a lower bound argument.
                minimumSloshingPressure = GetMinimumSloshingPressureDelegate(CurrentEPP, compartment);
                // Only top-type side tanks report hpart and rhoPart; for other compartments both
                // stay 0.
                if (compartment.IsTopTypedSideTank.Value)
                {
                    CalculateSloshingHeight(CurrentEPP, bulkheadtype, compartment, loadCondition, hmax, higherTankRho);
                    // CalculateSloshingHeight must run first, since GetSloshingHeight reads the
                    // value it leaves on CurrentEPP.
                    hpart = GetSloshingHeight(CurrentEPP).Value;
                    rhoPart = higherTankRho;
                }
                // The length is rounded to three decimals before it is used to derive the breadths
                // on each side (true and false flags).
                effectiveSloshingLength = Math.Round(frameSpace.SpaceLength(sectionData, true), 3);
                effectiveSloshingBreadth1 = frameSpace.Distance(effectiveSloshingLength, true, frame);
                effectiveSloshingBreadth2 = frameSpace.Distance(effectiveSloshingLength, false, frame);
                // Only collision bulkhead strakes get a list angle, heel-removed height and trim;
                // every other strake passes 0 for all three.
                if (straketype == StrakeTypes.Collisionbulkhead)
                {
                    listAngleRadians = OddOps.Get_ListAngle_Radians(CurrentLoadingCondition, sectionID, lcp.Y.Value);
                    bhdHeightFromTank = HeightFromBaseRemoveHeelFromPoint(CurrentLoadingCondition, sectionID, listAngleRadians);
                    trimAngleRadians = GetTrimAngle(CurrentLoadingCondition, sectionID, listAngleRadians);
                }

                // Note the argument order: breadth2 is passed before breadth1, so swapping them
                // changes which side's breadth the calculation receives.
                pslhEffective = WallsLiquidImpactCalc(CurrentEPP, compartment.TankContentType.Value, straketype, effectiveSloshingLength, effectiveSloshingBreadth2, effectiveSloshingBreadth1, listAngleRadians, trimAngleRadians, bhdHeightFromTank, Get_PlateSpacementLength3D_BeamDirection(CurrentEPP).Value, Get_PlateSpacementLength3D_GirderDirection(CurrentEPP).Value, Get_grillageDirectionAlpha1(CurrentEPP).Value, minimumSloshingPressure, Get_grillageDirectionAlpha2(CurrentEPP).Value, lcp.X.Value, lcp.Y.Value);
                // These report what the grillage alpha getters return after the impact
                // calculation, the same getters whose values were passed into it.
                pslhLgnMax = Get_grillageDirectionAlpha1(CurrentEPP).Value;
                pslhTMax = Get_grillageDirectionAlpha2(CurrentEPP).Value;
                isRHoL = IsRuleLiquidGasCarrier(CurrentEPP);
                isRhoT = IsRuleTransverseBHD(CurrentEPP);
            }
            // Runs outside the guarded block, so a skipped calculation still yields a thickness
            // from a zero pressure, with AlphaP and Cs taken from current state.
            EffectiveSloshingThickness.Value = GetPlateThickness(AlphaP.Value,
                            s, pslhEffective,
                            Cs.Value,
                            reh);
            result.LogResult(string.Format(@"
HMax:{0}, EffectiveSloshingLength:{1}, EffectiveSloshingBreadth:{2}, PslhLngMax:{3}, PslhTMax:{4}, MiniumSloshingPrss:{5},AlphaP:{6},Cs:{7},EEffectivePressure:{8}, EffectiveSloshingThickness:{9}",
                           hmax,
                           Get_PlateSpacementLength3D_BeamDirection(CurrentEPP).Value, Get_PlateSpacementLength3D_GirderDirection(CurrentEPP).Value, Get_grillageDirectionAlpha1(CurrentEPP).Value,
                           Get_grillageDirectionAlpha2(CurrentEPP).Value,
                           minimumSloshingPressure,
                           AlphaP.Value,
                           Cs.Value,
                           pslhEffective,
                           EffectiveSloshingThickness.Value), EnumCategory.Calculation, EnumPriority.Low);

            return EffectiveSloshingThickness.Value;
        }
        /// <summary>
        /// Calculate Impact Thickness
        /// </summary>
        /// <param name="currentepp">Local Scantling EPP Model Attrbiutes which need to calculated or set</param>
        /// <param name="reh">YiedPoint of the material used for the Plate</param>
        public override double ImpactThicknessCalc(EPPModel currentepp, double reh, int sectionId)
        {
            // pp and rho stay 0 and are passed as such to every delegate in the table.
            double pp = 0;
            double rho = 0;
            // For a strake type with no table entry no delegate runs, and the method returns
            // whatever PlateThicknessNoTests already holds.
            if (sm_ImpactThicknessDecisionTable.ContainsKey(currentepp.StrakeType.Value))
            {
                var delg = sm_ImpactThicknessDecisionTable[currentepp.StrakeType.Value];
                // The delegate's result is stored in PlateThicknessNoTests, and that stored value
                // is what the method returns; FreeEdges is converted to double for the call.
                PlateThicknessNoTests = delg(currentepp.Lcp.X.Value, currentepp.Lcp.Z.Value, sectionId, currentepp.ContentTypes.ToList(), currentepp.S, reh, pp, rho, currentepp.StrakeType.Value, Convert.ToDouble(currentepp.FreeEdges.Value));
            }
            return PlateThicknessNoTests.Value;
        }
        public override double SlendernessThicknessCalc(StrakeTypes straketype, List<ContentType> contenttypes, double b, double reh, out double K1)
        {
            K1 = 0;
            double t_Req = 0;
            // K1 depends on both the strake type and the content types; it is reported through the
            // out parameter and also feeds the thickness formula along with b and reh.
            K1 = StrakeTypeSlendernessEffect.GetKValue(straketype, contenttypes);
            t_Req = OnDeckStrakeCalc.GetThickness(b, K1, reh);
            return t_Req;
        }

        /// <summary>
        /// Returns a net thickness only for grab stopper plates and for inner side strakes near the
        /// inner bottom; any other strake gives 0.
        /// </summary>
        public override double GrabNetThickness(StrakeTypes strakeType, double zMin_EPP, double zEPP_INB, double s, double k)
        {
            double t_Net = 0;
            double ReH_GL = 0;
            // The yield value used here comes from EppModel.TNet, not from a parameter.
            ReH_GL = EppModel.TNet.Value;
            if (strakeType == StrakeTypes.GrabStopperPlate)
            {
                return OnDeckStrakeCalc.GetGrabStopperPlateThickness(ReH_GL, s, k);
            }
            else if (strakeType == StrakeTypes.InnerSideTransverse || strakeType == StrakeTypes.InnerSideLongitudinal)
            {
                // Inner side strakes count only if their lowest z is within 3000 of the inner
                // bottom z: with zEPP_INB 1500, zMin 4000 passes (4000 ≤ 4500) but 5000 returns 0;
                // the negated form also returns 0 when either value is NaN.
                if (!(zMin_EPP <= zEPP_INB + 3000d)) { return 0; }
                return OnDeckStrakeCalc.GetInnerBottomPlateThickness(ReH_GL, s, k);
            }
            // Strake types not handled above fall through to the initial 0.
            return t_Net;
        }
            #endregion
    }
}
