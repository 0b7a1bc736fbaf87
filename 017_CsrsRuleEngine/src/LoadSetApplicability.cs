/*
 * Selects which design load sets apply to a structural member and refreshes the values that depend
 * on a chosen load set or load case. The selection methods first force bulk and ore carriers onto
 * the Oil class notation, query the design load set formula class, and then adjust the returned id
 * list using the hold section's strakes and the project's deck loads. The update methods compute a
 * draught from the principal particulars through the Acceleration object and pass the load set on
 * to the acceleration, hull girder, local scantling or pressure objects, which are changed in
 * place. The dynamic pressure overload reads loadSet.Draught, so a draught-setting overload must
 * run on the same load set first.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public class LoadSetApplicability
    {
        /// <summary>
        /// Resolved from the framework container in the constructor and used by the pressure
        /// overload to look up breadth at a draught and the freeboard deck height for a section.
        /// </summary>
        private IDataQueryAPI m_dataQueryAPI;
        private INonRuleManager m_nonRuleManager;

        private delegate void LoadSetDependentDelegate(ref Acceleration acceleration, AssessmentType assessment, EnumDesignLoadScenario loadScenario, EnumLoadingCondition loadCondition, Point3D cog, double tlc, double l);

        public LoadSetApplicability()
        {
            m_dataQueryAPI = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            m_nonRuleManager = new NonRuleManager();
        }

        /// <summary>
        /// Method to get the load set for an given input
        /// </summary>
        /// <param name="shipType"></param>
        /// <param name="loadSetId"></param>
        public LoadSet GetLoadSet(ShipType shipType, EnumLoadSetId loadSetId, EnumClassNotation classNotation)
        {
            LoadSet loadSet = null;

            // Bulk and ore carriers always use the Oil class notation, whatever the caller passes;
            // the reassignment only changes the local parameter.
            if (shipType == ShipType.BulkCarrier || shipType == ShipType.OreCarrier)
            {
                classNotation = EnumClassNotation.Oil;
            }
            loadSet = DesignLoadSetFormula_Oct2011.GetLoadSet(shipType, loadSetId, classNotation);

            return loadSet;
        }

        /// <summary>
        /// Method to get the load set for girders for an given input
        /// </summary>
        /// <param name="shipType"></param>
        /// <param name="strakeType"></param>
        /// <param name="loadSetId"></param>
        /// <returns></returns>
        public LoadSet GetLoadSetGirders(ShipType shipType, StrakeTypes strakeType, EnumLoadSetId loadSetId, EnumClassNotation classNotation)
        {
            // Stays null for any strake type other than floor-and-girder or double bottom
            // stringer.
            LoadSet loadSet = null;

            if (shipType == ShipType.BulkCarrier || shipType == ShipType.OreCarrier)
            {
                classNotation = EnumClassNotation.Oil;
            }

            if (strakeType == StrakeTypes.FloorAndGirder || strakeType == StrakeTypes.DoubleBottomStringer)
            {
                loadSet = DesignLoadSetFormula_Oct2011.GetLoadSetGirder(shipType, loadSetId, classNotation);
            }

            return loadSet;
        }

        /// <summary>
        /// Return a list of applicable loadsets
        /// </summary>
        /// <param name="shipType"></param>
        /// <param name="compartment"></param>
        /// <returns></returns>
        public List<EnumLoadSetId> GetApplicableLoadSetIds(ShipType shipType,
                                                           CompartmentInformation compartment,
                                                           EnumClassNotation classNotation,
                                                           StrakeTypes strakeType,
                                                           double startY,
                                                           double endY,
                                                           int sectionId,
                                                           bool isDoubleSkin = false)
        {
            // The formula class supplies the base list, and the steps below add or remove ids in
            // place on that same list.
            List<EnumLoadSetId> loadSets = null;

            if (shipType == ShipType.BulkCarrier || shipType == ShipType.OreCarrier)
            {
                classNotation = EnumClassNotation.Oil;
            }

            // A single-skin tanker's topside tank holding ballast is looked up as oil cargo
            // content instead of its own ballast content.
            if (shipType.ToShipType() == ShipType.Tanker && !isDoubleSkin &&
                    compartment.CompartmentType.Value == CompartmentType.TopsideTank && compartment.ContentType.Value == ContentType.Ballast)
            {
                loadSets = DesignLoadSetFormula_Oct2011.GetApplicableLoadSetIds(shipType, ContentType.OilCargo, classNotation); // SWBallast(cell E52) and Tank Top(cell E24) Stringers (Alternate Design, i.e. IACS)
            }
            else
            {
                loadSets = DesignLoadSetFormula_Oct2011.GetApplicableLoadSetIds(shipType, compartment.ContentType.Value, classNotation);
            }

            // For tankers whose compartment holds OIL or Ballast, the two filled-tank floor load
            // sets are added for floor-type strakes, but only when the hold section has an inner
            // bottom strake.
            if (shipType.ToShipType() == ShipType.Tanker)
            {
                if (compartment.ContentType.Value == ContentType.OIL || compartment.ContentType.Value == ContentType.Ballast)
                {
                    // If no section exists for sectionId, the null check skips the additions and
                    // the base list is returned unchanged.
                    SectionModel holdSection = LongModelinglModel.Instance.GetSection(sectionId);
                    if (holdSection != null && holdSection.StrakeList.Any(p => p.MemberType.Value == StrakeTypes.InnerBottom))
                    {
                        // check for Floors (FAG & DBS)
                        if (strakeType == StrakeTypes.FloorsFAG || strakeType == StrakeTypes.FloorsDBS
                            || strakeType == StrakeTypes.DBS)
                        {
                            loadSets.Add(EnumLoadSetId.TankFloorPlatingFilled);
                            loadSets.Add(EnumLoadSetId.TankSideAtFloorPlatingFilled);
                        }
                    }
                }
            }

            // Deck longitudinal FAG members in fuel-type compartments lose the vacuum deck fuel
            // set, then may gain the fuel heel sets, depending on where the section's deck loads
            // sit.
            if (strakeType == StrakeTypes.DeckLongitudinalFAG)
            {
                if (compartment.ContentType.Value == ContentType.IOil || compartment.ContentType.Value == ContentType.CargoHFO || compartment.ContentType.Value == ContentType.CargoAndProcessHFO)
                {
                    DeckLoadingModel decLoadingModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").DeckLoadingModel;
                    // The removal happens before any deck load check and does nothing if the id is
                    // absent.
                    loadSets.Remove(EnumLoadSetId.VacuumDeckFuel);

                    // Without a deck loading model, collection or entry for this section, the list
                    // keeps only the removal above.
                    if (decLoadingModel != null && decLoadingModel.DeckLoadColl != null && decLoadingModel.DeckLoadColl.ContainsKey(sectionId))
                    {
                        ObservableCollectionExtention<DeckLoad> deckLoads = decLoadingModel.DeckLoadColl[sectionId];
                        if (deckLoads != null)
                        {
                            DeckLoad deckContentLoad = deckLoads.FirstOrDefault(p => p.LoadType.Value == DeckLoadType.Content);
                            DeckLoad heelLoad = deckLoads.FirstOrDefault(p => p.LoadType.Value == DeckLoadType.Heel);

                            // A heel load whose Y1 is zero or negative is ignored, so only
                            // positive positions are treated as set.
                            if (heelLoad != null && heelLoad.YLoc1.Value > 0)
                            {
                                // The heel point must lie within the member span in either
                                // direction; for example startY 12 and endY 8 give the range 8 to
                                // 12, so Y1 = 10 adds the heel sets.
                                if (heelLoad.YLoc1.Value >= Math.Min(startY, endY) && heelLoad.YLoc1.Value <= Math.Max(startY, endY)) //Y1,(y2)-between start yand Y2 we check the heel load position
                                {
                                    loadSets.Add(EnumLoadSetId.TankFuelHeelFuel);
                                    loadSets.Add(EnumLoadSetId.TankSideAtFuelHeel);
                                }
                            }

                            // The content load also needs a positive Y1, but it is then tested as
                            // a span from Y1 to Y2 rather than as a single point.
                            if (deckContentLoad != null && deckContentLoad.YLoc1.Value > 0)
                            {
                                double deckContentLoadMinHeight = Math.Min(deckContentLoad.YLoc1.Value, deckContentLoad.YLoc2.Value);
                                double deckContentLoadMaxHeight = Math.Max(deckContentLoad.YLoc1.Value, deckContentLoad.YLoc2.Value);
                                double startYmin = Math.Min(startY, endY);
                                double startYmax = Math.Max(startY, endY);
                                //If the deck content load height falls between start yand end Y (in z direction)
                                if (startYmin <= deckContentLoadMaxHeight && startYmax >= deckContentLoadMinHeight)
                                {
                                    // List.Add does not check for existing entries, so when both
                                    // the heel test and the content test match, each id appears
                                    // twice.
                                    loadSets.Add(EnumLoadSetId.TankFuelHeelFuel);
                                    loadSets.Add(EnumLoadSetId.TankSideAtFuelHeel);
                                }
                            }
                        }
                    }
                }
            }
            return loadSets;
        }

        /// <summary>
        /// Return a list of applicable loadsets for girders
        /// </summary>
        /// <param name="shipType"></param>
        /// <param name="compartment"></param>
        /// <param name="strakeType"></param>
        /// <param name="ruleLength"></param>
        /// <returns></returns>
        public List<EnumLoadSetId> GetApplicableLoadSetIdsGirders(ShipType shipType, CompartmentInformation compartment, EnumClassNotation classNotation,
                                                                  StrakeTypes strakeType, double ruleLength)
        {
            // Remains null unless the strake type and ship type both match one of the branches
            // below.
            List<EnumLoadSetId> loadSets = null;
            if (strakeType == StrakeTypes.FloorAndGirder || strakeType == StrakeTypes.DoubleBottomStringer)
            {
                // Bulk and ore carriers ignore the compartment content and class notation and
                // always query with CargoAndProcessHFO content and the Oil notation.
                if (shipType == ShipType.BulkCarrier || shipType == ShipType.OreCarrier)
                {
                    loadSets = DesignLoadSetFormula_Oct2011.GetApplicableLoadSetIdsGirder(shipType, ContentType.CargoAndProcessHFO, EnumClassNotation.Oil);
                }

                // Tanker girder sets come from the compartment content only when the rule length
                // is below 150; at 150 or more this branch leaves the result unchanged.
                if (shipType.ToShipType() == ShipType.Tanker && ruleLength < 150)
                {
                    loadSets = DesignLoadSetFormula_Oct2011.GetApplicableLoadSetIdsGirder(shipType, compartment.ContentType.Value, classNotation);
                }
            }

            return loadSets;
        }

        /// <summary>
        ///  Updates the Dependents upon compartment changed, ONLY INTERNAL LOADS NEED THIS method
        /// </summary>
        /// <param name="compartment"></param>
        public void UpdateCompartmentDependent(CompartmentInformation compartment, IStructureType structureType, Acceleration acceleration, Pressure pressure)
        {
            // Only internal pressure is set up here, at the structure's Lcp for the given
            // compartment.
            pressure.IntPressure.SetupInternalPressure(structureType.Lcp, compartment);
        }

        /// <summary>
        /// Updates the various loading set dependent values
        /// </summary>
        /// <param name="loadSet"></param>
        /// <param name="acceleration"></param>
        public void UpdateLodSetDependent(IStructureType structureType, CompartmentInformation compartment, Acceleration acceleration, LoadSet loadSet, HullGirderLoads hullGirderLoads, LocalScantling localScantling)
        {
            PrincipleParticularsModel principleParticulars = PrincipleParticularsModel.Instance;

            // DraughtCalc picks the draught from the load condition, load set id and member type,
            // choosing among the scantling, ballast, HB and NB draughts, and the result is stored
            // on the load set for the steps that follow.
            loadSet.Draught.SetValue(acceleration.DraughtCalc(loadSet.LoadCondition.Value, loadSet.Id.Value, structureType.MemberType.Value,
                        principleParticulars.ScantlingDraught.Value, principleParticulars.BallastDraught.Value,
                        principleParticulars.HBDraught.Value, principleParticulars.NBDraught.Value));

            // Accelerations are recomputed only for dynamic load sets; static sets skip this step.
            if (loadSet.LoadType == LoadType.Dynamic)
            {
                acceleration.CalculateLoadSetDependents(structureType, loadSet, compartment);
            }

            // setup the hull girder loads
            hullGirderLoads.CalculateLoadSetDependents(structureType, loadSet);

            // setup the local scantling loadings for the structure
            localScantling.CalculateLoadSetDependents(structureType, loadSet);
        }

        /// <summary>
        /// Computes the dynamic external pressure components, plus the deck component where it
        /// applies, for a load set whose Draught has already been set by one of the other
        /// overloads.
        /// </summary>
        public void UpdateLodSetDependent(IStructureType structureType, LoadCombinationFactor lcf, Acceleration acceleration, LoadSet loadSet, Pressure pressure)
        {
            double drgdtlc = 0;
            double B = 0;
            PrincipleParticularsModel principleParticulars = PrincipleParticularsModel.Instance;

            // This draught is kept only in a local variable and is used to look up the breadth; it
            // is not written back to the load set.
            drgdtlc = acceleration.DraughtCalc(loadSet.LoadCondition.Value, loadSet.Id.Value, structureType.MemberType.Value,
                        principleParticulars.ScantlingDraught.Value, principleParticulars.BallastDraught.Value,
                        principleParticulars.HBDraught.Value, principleParticulars.NBDraught.Value);

            double bx;
            // bx is the section breadth at that draught; B = bx / 2, and B * 2 is passed on below,
            // so a bx of 32 gives B = 16 and 32 passed.
            m_dataQueryAPI.GetBxValueBasedonTlc(structureType.SectionID.Value, drgdtlc, out bx);
            B = bx / 2;
            CsrsFrameworkHelper.Log(string.Format("Draught,tlc:{0}, BreadthAtDraught,Bx:{1} ", drgdtlc, (B * 2)), EnumCategory.DataBuilder, EnumPriority.Low);
            // The freeboard deck height is divided by 1000 to give metres, so a Z of 20500 becomes
            // 20.5; the draught argument is the stored loadSet.Draught, not drgdtlc.
            pressure.ExtPressure.DynamicPressureComponents(structureType.Lcp.Y.Value, structureType.Lcp.Z.Value, principleParticulars.MouldedBreadth.Value, B * 2,
                    acceleration.Ft.Value, lcf.Fxl.Value, loadSet.Draught.Value, principleParticulars.RuleLength.Value,
                    m_dataQueryAPI.GetZFreeboardDeckAtSideBySectionId(structureType.SectionID.Value, false).Z.Value / 1000); // in m // in m

            // HasFlag tests only the DeckFilling bit, so other external pressure flags may be set
            // as well; the deck component is added only for deck longitudinal FAG members.
            if (loadSet.ExtPressureFlag.HasFlag(ExternalPressureType.DeckFilling) && StrakeTypes.DeckLongitudinalFAG == structureType.MemberType.Value)
            {
                pressure.ExtPressure.DynamicDeckPressureComponent(principleParticulars.FBType.Value, structureType.DeckLocation.Value, principleParticulars.FBLength.Value,
                    principleParticulars.DllFreeboardLength.Value, principleParticulars.RuleLength.Value, structureType.Lcp.X.Value,
                    m_dataQueryAPI.GetZFreeboardDeckAtSideBySectionId(structureType.SectionID.Value, false).Z.Value / 1000, loadSet.Draught.Value);
            }
        }

        /// <summary>
        /// Updates the various loading set and case dependent values
        /// </summary>
        /// <param name="loadSet"></param>
        /// <param name="loadCase"></param>
        public void UpdateLodCaseDependent(IStructureType structureType, LoadSet loadSet, EnumLoadCase loadCase, HullGirderLoads hullGirderLoads)
        {
            // setup the hull girder loads for the specific case
            hullGirderLoads.CalculateLoadCaseDependents(structureType, loadSet, loadCase);
        }

        /// <summary>
        ///  Updates the various loading set dependent values(IF ES ACC need to calculated when LS change)
        /// </summary>
        /// <param name="structureType"></param>
        /// <param name="loadSet"></param>
        /// <param name="acceleration"></param>
        public void UpdateLodSetDependent(IStructureType structureType, LoadSet loadSet, Acceleration acceleration, CompartmentInformation compartment)
        {
            // Same draught and acceleration steps as the first overload, without hull girder or
            // local scantling loads, for callers that need only the accelerations refreshed after
            // a load set change.
            PrincipleParticularsModel principleParticulars = PrincipleParticularsModel.Instance;

            loadSet.Draught.SetValue(acceleration.DraughtCalc(loadSet.LoadCondition.Value, loadSet.Id.Value, structureType.MemberType.Value,
                        principleParticulars.ScantlingDraught.Value, principleParticulars.BallastDraught.Value,
                        principleParticulars.HBDraught.Value, principleParticulars.NBDraught.Value));

            if (loadSet.LoadType == LoadType.Dynamic)
            {
                acceleration.CalculateLoadSetDependents(structureType, loadSet, compartment);
            }
        }

        public bool IsFD1FD2Applicable(ContentType contentType1, ContentType contentType2)
        {
            // The ship type is read from the project, not passed in by the caller.
            return DesignLoadSetFormula_Oct2011.IsFD1FD2Applicable(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ShipType.Value.GetValueOrDefault(), contentType1, contentType2);
        }
    }
}
