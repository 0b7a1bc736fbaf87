/*
 * Computes, for one EPP and one compartment next to it, the design load sets to evaluate and the
 * thickness that sloshing requires. The constructor copies EPP, hold and skin data into the
 * Pressure and HullGirderLoads inputs and resolves services for the current load case. Calculate
 * then runs two independent stages. The first stage gets load set ids from LoadSetApplicability,
 * clones each template and runs it through a LoadSetSelection calculator, with separate paths for
 * bilge strakes, hold load conditions, dry bulk ERC sets and additional hold conditions. The
 * second stage picks a sloshing loading condition from ship type and content, gets a thickness
 * from LocalScantling, stores intermediate sloshing values on the StrakeIntermediate and keeps the
 * largest thickness on the EPP. A static table shared by all instances maps each loading condition
 * to the cargo type read from the hold rule definition.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using static System.Math;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Calculates the design load sets and the sloshing thickness of an EPP in its compartment
    /// </summary>
    public class CompartmentEppCalculator : ADataModelRuleCalculator
    {
        /// <summary>
        /// Pressure service resolved for the current load case. The constructor fills its inputs
        /// from the EPP and the hold, and its hold number later keys every hold lookup in this
        /// class.
        /// </summary>
        private Pressure m_currentPressure;
        /// <summary>
        /// Resolved for the current load case and used only by AddtionalDryBulkCargo, which reads
        /// the hold's load conditions from it and maps each one to a loading condition.
        /// </summary>
        private InternalPressure m_currentInternalPressure;
        /// <summary>
        /// Number of additional load conditions of the cargo hold
        /// </summary>
        private int m_additionalLoadCondCount;
        /// <summary>
        /// Passed to GetLoadSetList and also written into the pressure input, so load-set selection
        /// and pressure both see the same skin layout.
        /// </summary>
        private bool m_isDoubleSkin;

        /// <summary>
        /// When false, Calculate skips all load-set work and only the sloshing stage can run.
        /// </summary>
        bool m_isLateralPressureApplicable = true;
        /// <summary>
        /// Class to select the applicable Load set
        /// </summary>
        private LoadSetApplicability m_currentLoadSetApplicability;
        /// <summary>
        /// These calculators are stored as given and passed together into every LoadSetSelection
        /// this class creates.
        /// </summary>
        private LoadCombinationFactor m_lcf;
        private HullGirderLoads m_hGLoads;
        private Acceleration m_currentAcceleration;
        /// <summary>
        /// Besides feeding load-set selection, this object receives SigmaHgSloshing and the
        /// permissible bending stress in the sloshing stage before it computes the thickness.
        /// </summary>
        private LocalScantling m_currentLocalScantling;
        /// <summary>
        /// The EPP under check. Its SloshingThickness is only ever raised by Calculate, because
        /// each new value is combined with the stored one through Max.
        /// </summary>
        private EPPModel m_currentEpp;
        /// <summary>
        /// Rebuilt in Calculate on each path that computes load sets. AddtionalDryBulkCargo reuses
        /// the instance built on the general path, so it has to run after that assignment.
        /// </summary>
        private ADataModelRuleCalculator m_loadsetCalulator;
        private SectionModel m_currentsectionModel;
        /// <summary>
        /// Bending moment information used for the hull girder stress
        /// </summary>
        private BendingMomentInfo m_bendingMoment;
        /// <summary>
        /// When false, the FD1 and FD2 ids are removed from the compartment's load set list before
        /// any set is calculated.
        /// </summary>
        private bool m_applyLSFD1FD2;
        /// <summary>
        /// Principal particulars, used for the class notation and the main dimensions of the ship
        /// </summary>
        private PrincipleParticularsModel m_ppModel;
        int m_attachedStrakeId;

        /// <summary>
        /// Reads one cargo type from a hold rule definition. The static table below holds one such
        /// reader per loading condition.
        /// </summary>
        private delegate CargoType cargoTypedelegate(CHRuleDefine chRuleDefine);
        //Cargo type selection per loading condition, the concurrent dictonary is initialised once during construction
        static ConcurrentDecisionTable<EnumLoadingCondition, cargoTypedelegate> sm_cargoTypedelegate;
        /// <summary>
        /// Strake-level store: sloshing values are added here once per compartment and are later
        /// read back to build the report tree.
        /// </summary>
        StrakeIntermediate m_strakeIntermediate;

        /// <summary>
        /// Copies the EPP's tank location, position, strake type, side and tank boundary flag, plus
        /// the hold number and skin type, into the resolved pressure input. The hull girder loads
        /// object received from the caller gets its TankLocation and Position set to this EPP's
        /// values, so the caller's object reflects them afterwards.
        /// </summary>
        public CompartmentEppCalculator(SectionModel section, int strakeId, LoadCombinationFactor lcf, HullGirderLoads hgLoads, Acceleration acceleration, LocalScantling localScantling, EPPModel epp,bool isLSApplicable, bool isDoubleSkin, StrakeIntermediate strakeIntermediate, PrincipleParticularsModel ppmodel,bool isLateralPressureApplicable)
        {
            #region Construction
            m_currentsectionModel = section;
            // Resolved with the current load case id. Calculate prepares it per compartment and
            // hands it to every LoadSetSelection.
            m_currentLoadSetApplicability = ServicesLocator.Container.Resolve<LoadSetApplicability>(ServicesLocator.Current.LoadCaseIdById);
            m_currentPressure = ServicesLocator.Container.Resolve<Pressure>(ServicesLocator.Current.LoadCaseIdById);
            // The hold number is read back from this input when Calculate and
            // AddtionalDryBulkCargo look up the hold rule define, the Hold and the internal hold.
            m_currentPressure.Input.HoldNumber.Value = hgLoads.Input.HoldNumber.Value;
            m_currentPressure.Input.TankLocation.Value = epp.TankLocation.Value;
            m_currentPressure.Input.Position = epp.Position;
            m_currentPressure.Input.StrakeType.Value = epp.StrakeType.Value;
            m_currentPressure.Input.IsTankBoundary.Value = epp.IsTankBoundary.Value;
            m_currentPressure.Input.Side = epp.Side;
            m_currentPressure.Input.IsDoubleSkin.Value = isDoubleSkin;

            m_lcf = lcf;
            m_hGLoads = hgLoads;
            m_hGLoads.Input.TankLocation = epp.TankLocation;
            m_hGLoads.Input.Position = epp.Position;
            m_currentAcceleration = acceleration;
            m_currentLocalScantling = localScantling;
            m_currentEpp = epp;
            m_applyLSFD1FD2 = isLSApplicable;
            // Clears results left on the resolved Pressure object once its inputs have been set
            // for this EPP.
            m_currentPressure.Result.Reset();
            m_bendingMoment = ServicesLocator.Container.Resolve<BendingMomentInfo>(ServicesLocator.Current.LoadCaseIdById);
            m_isDoubleSkin = isDoubleSkin;
            m_strakeIntermediate = strakeIntermediate;
            CargoTankModel cargoTank = CargoTankModel.Current;
            // Any missing link in this chain leaves the count at its default of 0, which turns off
            // the additional dry bulk pass in Calculate.
            if (cargoTank != null && cargoTank.RuleDefine != null && cargoTank.RuleDefine.AdditionalLoadConditions != null)
            {
                m_additionalLoadCondCount = cargoTank.RuleDefine.AdditionalLoadConditions.NumberOfConditions.Value;
            }
            m_currentInternalPressure = ServicesLocator.Container.Resolve<InternalPressure>(ServicesLocator.Current.LoadCaseIdById);
            m_ppModel = ppmodel;
            // Builds the shared cargo type table on first construction; later constructions leave
            // it as it is.
            InitCargoTypeDecTable();
            m_isLateralPressureApplicable = isLateralPressureApplicable;
            m_attachedStrakeId = strakeId;
            #endregion Construction
        }


        /// <summary>
        /// Concurrent dictionary data for the different Cargo Types, it is initialized  only once when the class gets executed
        /// </summary>
        public static void InitCargoTypeDecTable()
        {
            // The null check builds the table once; every later instance reuses the same static
            // table.
            if (sm_cargoTypedelegate == null)
            {
                sm_cargoTypedelegate = new ConcurrentDecisionTable<EnumLoadingCondition, cargoTypedelegate>();
                // Each entry reads a different nullable cargo type field of the rule define and
                // falls back to DryBulk when that field has no value, so an unset field also makes
                // DryBulkCargoApplicability reject the set. Only these four loading conditions are
                // keys; any other condition is absent from the table.
                sm_cargoTypedelegate.TryAdd(EnumLoadingCondition.AdditionalLoadCondition, (CHRuleDefine chRuleDefine) =>
                    chRuleDefine.CargoTankType.HasValue ? chRuleDefine.CargoTankType.Value : CargoType.DryBulk);
                sm_cargoTypedelegate.TryAdd(EnumLoadingCondition.LoadLineCondition, (CHRuleDefine chRuleDefine) =>
                    chRuleDefine.BallastCargoType.HasValue ? chRuleDefine.BallastCargoType.Value : CargoType.DryBulk);
                sm_cargoTypedelegate.TryAdd(EnumLoadingCondition.ERCCondition1, (CHRuleDefine chRuleDefine) =>
                    chRuleDefine.ERCCargoType.HasValue ? chRuleDefine.ERCCargoType.Value : CargoType.DryBulk);
                sm_cargoTypedelegate.TryAdd(EnumLoadingCondition.ERCCondition3, (CHRuleDefine chRuleDefine) =>
                    chRuleDefine.FatigueCargoType.HasValue ? chRuleDefine.FatigueCargoType.Value : CargoType.DryBulk);
            }
        }


        /// <summary>
        /// Calculates the applicable design load sets and the sloshing thickness of the EPP for the compartment
        /// </summary>
        /// <param name="compartment">compartment</param>
        public override void Calculate(CompartmentInformation compartment)
        {
            // Stage one, load-set selection, runs only when lateral pressure applies. The sloshing
            // stage further down runs regardless of this flag.
            if (m_isLateralPressureApplicable)
            {
                bool isLoadSetCalculated = false;
                // Bilge handling applies only to longitudinally framed EPPs on bilge, straight
                // center or flat strakes. All other EPPs go straight to the general path.
                if (m_currentEpp.EPPFrameSystem.Value == StiffenerPlatingTypes.Longitudinal)
                {
                    if (m_currentEpp.StrakeType.Value == StrakeTypes.Bilge || m_currentEpp.StrakeType.Value == StrakeTypes.STRAIGHTCENTER || m_currentEpp.StrakeType.Value == StrakeTypes.Flat)
                    {
                        if (m_currentEpp.StrakeType.Value == StrakeTypes.Bilge)
                        {
                            // A bilge EPP computes only the LL_Full_Homo load set. If that set is
                            // not found, isLoadSetCalculated stays false and the EPP falls through
                            // to the general list below.
                            m_loadsetCalulator = new LoadSetSelection(m_lcf, m_hGLoads, m_currentAcceleration, m_currentLocalScantling, m_currentEpp, m_currentPressure, compartment, m_currentLoadSetApplicability, m_strakeIntermediate);
                            EnumClassNotation classNotation = m_ppModel.PrincipleProperties.ClassNotation;
                            LoadSet newLoadSet = null;
                            LoadSet loadSet = m_currentLoadSetApplicability.GetLoadSet(ServicesLocator.Current.LoadSetCategory, EnumLoadSetId.LL_Full_Homo, classNotation);
                            if (loadSet != null)
                            {
                                // Calculate runs on the clone, not on the object that GetLoadSet
                                // returned.
                                newLoadSet = loadSet.Clone();
                                newLoadSet.Calculate(m_loadsetCalulator);
                                isLoadSetCalculated = true;
                            }
                        }
                        else
                        {
                            // Straight center and flat EPPs test bilge proximity only if the
                            // section has a bilge strake of positive width. With no bilge strake
                            // the width is taken as 0 and the flag stays false.
                            StrakeModel bilgeStrake = m_currentsectionModel.Strakes.FirstOrDefault(p => p.StrakeType.Value == StrakeTypes.Bilge);
                            double bilgeWidth = bilgeStrake != null ? bilgeStrake.Width.Value : 0;
                            // A true result marks the EPP as handled, so the general load-set path
                            // below is skipped for it.
                            isLoadSetCalculated = bilgeWidth > 0 ? EPPNearBilge() : false;
                        }
                    }
                }
                // The general path is skipped for hatch coaming and hatch cover EPPs and for any
                // EPP already handled above.
                if (!isLoadSetCalculated && m_currentEpp.StrakeType.Value != StrakeTypes.HatchCoaming && m_currentEpp.StrakeType.Value != StrakeTypes.HATCHCOVER)
                {
                    CHRuleDefine cargoHoldRuleDefine = null;
                    // Rule define of the EPP's hold, used only to decide whether the dry bulk ERC
                    // sets apply. If it is null, DryBulkCargoApplicability returns true and those
                    // sets are calculated.
                    cargoHoldRuleDefine = (CHRuleDefine)RuleLookupService.Create(RuleRepository.Current).Lookup(m_currentPressure.Input.HoldNumber.Value, true);
                    // Prepare receives this compartment, EPP, acceleration and pressure before the
                    // id list is requested and before the new selection calculator is handed the
                    // same applicability object.
                    m_currentLoadSetApplicability.Prepare(compartment, m_currentEpp, m_currentAcceleration, m_currentPressure);
                    m_loadsetCalulator = new LoadSetSelection(m_lcf, m_hGLoads, m_currentAcceleration, m_currentLocalScantling, m_currentEpp, m_currentPressure, compartment, m_currentLoadSetApplicability, m_strakeIntermediate);
                    EnumClassNotation classNotation = m_ppModel.PrincipleProperties.ClassNotation;
                    // A new list replaces any ids stored on the compartment by an earlier call.
                    compartment.LoadSetIds = new List<EnumLoadSetId>();
                    compartment.LoadSetIds.AddRange(m_currentLoadSetApplicability.GetLoadSetList(ServicesLocator.Current.LoadSetCategory, compartment, classNotation, m_currentEpp.StrakeType.Value, m_currentEpp.AP.Value, m_currentEpp.Height.Value, m_currentsectionModel.SectionId.Value, m_isDoubleSkin));
                    // With FD1/FD2 switched off, those ids are taken out of the stored list, so
                    // they are neither logged nor calculated. List.Remove deletes only the first
                    // match of each id.
                    if (!m_applyLSFD1FD2)
                    {
                        if (compartment.LoadSetIds.Contains(EnumLoadSetId.FD1))
                        {
                            compartment.LoadSetIds.Remove(EnumLoadSetId.FD1);
                        }
                        if (compartment.LoadSetIds.Contains(EnumLoadSetId.FD2))
                        {
                            compartment.LoadSetIds.Remove(EnumLoadSetId.FD2);
                        }
                    }
                    // The full id list is logged before any set is calculated.
                    Logger.Write("**** LoadSet calculation  started ****", EnumCategory.General, EnumPriority.Medium);
                    Logger.Write(string.Format("EPPLabel:{0},MemberType:{1},ContentType:{2}", m_currentEpp.EppLabel.Value, m_currentEpp.StrakeType.Value, compartment.ContentType.Value), EnumCategory.General, EnumPriority.Medium);
                    foreach (EnumLoadSetId loadSetId in compartment.LoadSetIds)
                    {
                        Logger.Write(loadSetId.ToString(), EnumCategory.General, EnumPriority.Medium);
                    }

                    // Each id is resolved to its template and cloned, then calculated on one of
                    // three paths: once per qualifying hold load condition, once if dry bulk
                    // applicability allows it, or once unconditionally.
                    foreach (EnumLoadSetId loadSetId in compartment.LoadSetIds)
                    {
                        LoadSet newLoadSet = null;
                        LoadSet loadSet = m_currentLoadSetApplicability.GetLoadSet(ServicesLocator.Current.LoadSetCategory, loadSetId, classNotation);
                        if (loadSet != null)
                        {
                            newLoadSet = loadSet.Clone();
                            // Hold condition sets are calculated per load condition of the hold
                            // rather than once.
                            if (newLoadSet.LoadCondition.Value == EnumLoadingCondition.CargoHoldCondition)
                            {
                                Hold hold = (Hold)RuleLookupService.Create(RuleRepository.Current).Lookup(m_currentPressure.Input.HoldNumber.Value, false);
                                // loadCondIndex is 1-based because it is stored as LoadCondId; the
                                // list itself is read at loadCondIndex - 1.
                                for (int loadCondIndex = 1; loadCondIndex <= hold.LoadConditions.Count; loadCondIndex++)
                                {
                                    CHLCForSC holdLoadCondition = hold.LoadConditions[loadCondIndex - 1];
                                    // A condition qualifies only if the EPP is no higher than the
                                    // double bottom height plus twice that condition's cargo
                                    // height. Example: a double bottom of 2.0 m and a cargo height
                                    // of 3.5 m give a limit of 9.0 m, so an EPP at Z 8.0 m is
                                    // calculated and one at Z 10.0 m is skipped for that
                                    // condition.
                                    if (holdLoadCondition != null && m_currentPressure.Input.Position.Z.Value <= m_currentsectionModel.DoubleBottomHeight.Value + 2 * holdLoadCondition.CargoHeight.Value)
                                    {
                                        // The same clone is reused for every qualifying condition;
                                        // only LoadCondId changes between runs, so each Calculate
                                        // call sees one condition.
                                        newLoadSet.LoadCondId = loadCondIndex;
                                        Logger.Write(string.Format("\r\n*** Intermediate calculations logging started for LoadSetId:{0}, LoadType:{1}, LoadCondition{2}, Load scenario:{3} ***\r\n", newLoadSet.Id.Value, newLoadSet.LoadType, newLoadSet.LoadCondition.Value, newLoadSet.LoadScenario.Value), EnumCategory.General, EnumPriority.Medium);
                                        newLoadSet.Calculate(m_loadsetCalulator);
                                        Logger.Write(string.Format("\r\n*** Intermediate calculations logging Ended for LoadSetId:{0}, LoadType:{1}, LoadCondition{2}, Load scenario:{3} ***\r\n", newLoadSet.Id.Value, newLoadSet.LoadType, newLoadSet.LoadCondition.Value, newLoadSet.LoadScenario.Value), EnumCategory.General, EnumPriority.Medium);
                                    }
                                }
                            }
                            else if (newLoadSet.Id.Value == EnumLoadSetId.ERC3_Full_Dense
                                || newLoadSet.Id.Value == EnumLoadSetId.ERC4_Full_Dense
                                || newLoadSet.Id.Value == EnumLoadSetId.ERC5_Full_Dense
                                || newLoadSet.Id.Value == EnumLoadSetId.ERC6_Full_Dense
                                || newLoadSet.Id.Value == EnumLoadSetId.ERC7_Full_Dense
                                || newLoadSet.Id.Value == EnumLoadSetId.ERC8_Full_Dense
                                || newLoadSet.Id.Value == EnumLoadSetId.ERC1_Full_Homo
                                || newLoadSet.Id.Value == EnumLoadSetId.ERC2_Full_Homo)
                            {
                                // These ERC ids are skipped when the hold's cargo type for the
                                // set's loading condition resolves to DryBulk.
                                // AddtionalDryBulkCargo revisits the same ids for the hold's non
                                // dry bulk conditions.
                                if (DryBulkCargoApplicability(newLoadSet, cargoHoldRuleDefine))
                                {
                                    Logger.Write(string.Format("\r\n*** Intermediate calculations logging started for LoadSetId:{0}, LoadType:{1}, LoadCondition{2}, Load scenario:{3} ***\r\n", newLoadSet.Id.Value, newLoadSet.LoadType, newLoadSet.LoadCondition.Value, newLoadSet.LoadScenario.Value), EnumCategory.General, EnumPriority.Medium);
                                    newLoadSet.Calculate(m_loadsetCalulator);
                                    Logger.Write(string.Format("\r\n*** Intermediate calculations logging Ended for LoadSetId:{0}, LoadType:{1}, LoadCondition{2}, Load scenario:{3} ***\r\n", newLoadSet.Id.Value, newLoadSet.LoadType, newLoadSet.LoadCondition.Value, newLoadSet.LoadScenario.Value), EnumCategory.General, EnumPriority.Medium);
                                }
                            }
                            else
                            {
                                Logger.Write(string.Format("\r\n*** Intermediate calculations logging started for LoadSetId:{0}, LoadType:{1}, LoadCondition{2}, Load scenario:{3} ***\r\n", newLoadSet.Id.Value, newLoadSet.LoadType, newLoadSet.LoadCondition.Value, newLoadSet.LoadScenario.Value), EnumCategory.General, EnumPriority.Medium);
                                newLoadSet.Calculate(m_loadsetCalulator);
                                Logger.Write(string.Format("\r\n*** Intermediate calculations logging Ended for LoadSetId:{0}, LoadType:{1}, LoadCondition{2}, Load scenario:{3} ***\r\n", newLoadSet.Id.Value, newLoadSet.LoadType, newLoadSet.LoadCondition.Value, newLoadSet.LoadScenario.Value), EnumCategory.General, EnumPriority.Medium);
                            }
                        }
                    }
                    // The extra ERC pass runs only when the hold has additional load conditions
                    // and this compartment holds dry bulk or ore cargo.
                    if (m_additionalLoadCondCount > 0)
                    {
                        if (compartment.ContentType.Value == ContentType.DryBulkCargo || compartment.ContentType.Value == ContentType.OreCargo)
                        {
                            AddtionalDryBulkCargo();
                        }
                    }
                    Logger.Write("**** Design LoadSet calculation  ended. ****", EnumCategory.General, EnumPriority.Medium);
                }
            }

            // Stage two, sloshing, runs for any compartment that is not void, even when stage one
            // was skipped.
            if (compartment.ContentType.Value != ContentType.Void)
            {
                // Design marks that no sloshing applies: if no rule below matches, no thickness is
                // computed. Example: a bulk carrier ballast tank gives BulkCarrierLiquidSloshing,
                // while a bulk carrier dry bulk hold stays at Design and is skipped.
                EnumLoadingCondition sloshingCondition = EnumLoadingCondition.Design;
                if ((ServicesLocator.Current.ShipType == ShipType.OilTanker || ServicesLocator.Current.ShipType == ShipType.CombinationCarrier)
                    && (compartment.ContentType.Value == ContentType.Ballast || compartment.ContentType.Value == ContentType.FuelOil || compartment.ContentType.Value == ContentType.Liquid_Cargo || compartment.ContentType.Value == ContentType.FreshWater))
                {
                    sloshingCondition = EnumLoadingCondition.TankerLiquidSloshing;
                }
                else if (ServicesLocator.Current.ShipType == ShipType.BulkCarrier
                    && (compartment.ContentType.Value == ContentType.Ballast || compartment.ContentType.Value == ContentType.FuelOil || compartment.ContentType.Value == ContentType.Liquid_Cargo || compartment.ContentType.Value == ContentType.FreshWater))
                {
                    sloshingCondition = EnumLoadingCondition.BulkCarrierLiquidSloshing;
                }
                else if ((ServicesLocator.Current.ShipType == ShipType.OilTanker || ServicesLocator.Current.ShipType == ShipType.CombinationCarrier)
                    && (compartment.ContentType.Value == ContentType.DryBulkCargo || compartment.ContentType.Value == ContentType.OilCargo))
                {
                    sloshingCondition = EnumLoadingCondition.TankerCargoSloshing;
                }

                if (sloshingCondition != EnumLoadingCondition.Design)
                {
                    CompartmentInformation sloshingCompartment;
                    double sloshingThickness = 0;
                    double pslhLng = 0;
                    double pslhT = 0;
                    double hMax = 0;
                    double pslhMin = 0;
                    Logger.Write("\r\n**** Sloshing thickness calculation started ****", EnumCategory.General, EnumPriority.Medium);
                    Logger.Write(string.Format("\r\nLoadingCondition:{0}", sloshingCondition), EnumCategory.General, EnumPriority.Medium);
                    // The material is looked up by the EPP's material id. Its yield stress feeds
                    // both the permissible bending stress and the thickness call.
                    MaterialModel material = MaterialLibrary.GetMaterial(m_currentEpp.MaterialId.Value);
                    // The hull girder stress at the EPP's Y and Z position is stored first,
                    // because the permissible bending stress on the next line is derived from it
                    // and from the yield stress.
                    m_currentLocalScantling.SigmaHgSloshing = m_bendingMoment.GetHullGirderStress(m_currentEpp.Position.Z.Value, m_currentsectionModel.SectionProperties.m_NAz, m_currentsectionModel.SectionProperties.m_Iyy, m_currentEpp.Position.Y.Value);
                    m_currentLocalScantling.SetPermissibleBendingStress(m_currentLocalScantling.SigmaHgSloshing.Value, material.YieldStress.Value);
                    if (Composite.IntermediateCalc)
                    {
                        // Old references are cleared before new ones are added, so repeated calls
                        // do not pile up duplicate entries in the report tree.
                        if (m_currentLocalScantling.PermissibleBendingStress.Children != null)
                        {
                            m_currentLocalScantling.PermissibleBendingStress.Children.Clear();
                        }
                        m_currentLocalScantling.PermissibleBendingStress.AddReference(m_currentLocalScantling.CoefficientA, "1-10-4/Table 1", "");
                        m_currentLocalScantling.PermissibleBendingStress.AddReference(m_currentLocalScantling.CoefficientB, "1-10-4/Table 1", "");
                        m_currentLocalScantling.PermissibleBendingStress.AddReference(m_currentLocalScantling.CoefficientC, "1-10-4/Table 1", "");
                        m_currentLocalScantling.PermissibleBendingStress.AddReference(m_currentLocalScantling.SigmaHgSloshing, "1-10-4/Symbols", "");
                        m_currentLocalScantling.PermissibleBendingStress.AddReference(material.YieldStress, "1-1-4/Table 3", "");
                    }
                    bool isLongitudinalSloshing = false;
                    bool isTransverseSloshing = false;
                    double hPart = 0;
                    double rhoPart = 0;
                    double pslhEffective = 0;
                    sloshingCompartment = compartment;
                    // The frame type comes from the section's per-EPP map, keyed by EPPId. A
                    // section without that map falls back to longitudinal.
                    FrameType frameType = m_currentsectionModel.EPPFrameType != null ? m_currentsectionModel.EPPFrameType[m_currentEpp.EPPId.Value] : FrameType.Longitudinal;
                    // Besides returning the thickness, the call fills out parameters with the
                    // directional and minimum sloshing pressures, the heights, the partial
                    // density, the effective pressure and the sloshing direction flags stored
                    // below.
                    sloshingThickness = m_currentLocalScantling.CalculateSloshingThickness(frameType, BulkheadType.Plane, sloshingCompartment, m_currentEpp.StrakeType.Value, sloshingCondition, m_currentsectionModel.SectionId.Value, m_currentEpp.PlateProperties, material.YieldStress.Value, m_currentEpp.Position, out pslhLng, out pslhT, out hMax, out pslhMin, out isLongitudinalSloshing, out isTransverseSloshing, out hPart, out rhoPart, out pslhEffective);
                    if (sloshingCompartment != null)
                    {
                        // Holds the compartment's sloshing data together with this call's out
                        // values, kept on the strake for reporting.
                        IntermediateCompartmentInformation intermediate = new IntermediateCompartmentInformation();
                        intermediate.CompartmentId = sloshingCompartment.CompartmentID;
                        intermediate.OpenRatios = sloshingCompartment.OpenRatios;
                        intermediate.SloshingPressure = sloshingCompartment.SloshingPressure;
                        intermediate.Name = sloshingCompartment.Name;
                        intermediate.ContentType = sloshingCompartment.ContentType;
                        intermediate.LongitudinalBulkheadSpacing = sloshingCompartment.LongitudinalBulkheadSpacing;
                        intermediate.TankBreadth = sloshingCompartment.TankBreadth;
                        intermediate.TankLength = sloshingCompartment.TankLength;
                        intermediate.SwashBulkheadSpacing = sloshingCompartment.SwashBulkheadSpacing;
                        intermediate.PslhLng.Value = pslhLng;
                        intermediate.PslhT.Value = pslhT;
                        intermediate.PslhMin.Value = pslhMin;
                        intermediate.HMax.Value = hMax;
                        intermediate.IsLongitudinalSloshing.Value = isLongitudinalSloshing;
                        intermediate.IsTransverseSloshing.Value = isTransverseSloshing;
                        intermediate.HPart.Value = hPart;
                        intermediate.RhoPart.Value = rhoPart;
                        // Only the first entry per compartment id is kept, so a later call for the
                        // same compartment does not replace the stored values.
                        // CompartmentTreeCreation reads that stored entry back.
                        if (!m_strakeIntermediate.IntermediateCompartments.Exists(p => sloshingCompartment.CompartmentID.Value == p.CompartmentId.Value))
                        {
                            m_strakeIntermediate.IntermediateCompartments.Add(intermediate);
                        }
                        if (Composite.IntermediateCalc)
                        {
                            // Errors while building the tree are caught and logged inside that
                            // method, so they cannot stop the thickness update below.
                            CompartmentTreeCreation(compartment, pslhEffective);
                        }
                    }
                    // The EPP keeps the largest thickness over all compartments it is checked
                    // against. Example: 12.5 from one tank followed by 10.8 from another leaves
                    // 12.5.
                    m_currentEpp.SloshingThickness.Value = Max(sloshingThickness, m_currentEpp.SloshingThickness.Value);
                    Logger.Write(string.Format(" \r\nSigmaHgSloshing:{0}", m_currentLocalScantling.SigmaHgSloshing.Value), EnumCategory.General, EnumPriority.Medium);
                    Logger.Write("\r\n**** Sloshing thickness calculation ended ****", EnumCategory.General, EnumPriority.Medium);
                }
            }
        }

        /// <summary>
        /// Calculates the ERC load sets for the additional non dry bulk load conditions of the hold
        /// </summary>
        private void AddtionalDryBulkCargo()
        {
            EnumClassNotation classNotation = m_ppModel.PrincipleProperties.ClassNotation;

            // These are the same eight ERC ids that Calculate filters for dry bulk. Here they are
            // calculated only for the hold's non dry bulk load conditions.
            var loadSetIdList = new List<EnumLoadSetId>() { EnumLoadSetId.ERC3_Full_Dense,
                    EnumLoadSetId.ERC4_Full_Dense,
                    EnumLoadSetId.ERC5_Full_Dense,
                    EnumLoadSetId.ERC6_Full_Dense,
                    EnumLoadSetId.ERC7_Full_Dense,
                    EnumLoadSetId.ERC8_Full_Dense,
                    EnumLoadSetId.ERC1_Full_Homo,
                    EnumLoadSetId.ERC2_Full_Homo};
            foreach (var loadSetId in loadSetIdList)
            {
                // Reset for each load set; it holds the loading condition of the latest non dry
                // bulk hold condition checked.
                EnumLoadingCondition loadingCondition = EnumLoadingCondition.Design;
                var loadSet = m_currentLoadSetApplicability.GetLoadSet(ServicesLocator.Current.LoadSetCategory, loadSetId, classNotation);
                LoadSet newloadSet = null;
                if (loadSet != null)
                {
                    // One clone per load set id is reused for every matching hold condition, with
                    // LoadCondId switched before each run.
                    newloadSet = loadSet.Clone();
                    // Without an internal hold for this hold number, the load set is skipped.
                    var cargoHold = m_currentInternalPressure.GetInternalHold(m_currentPressure.Input.HoldNumber.Value);
                    if (cargoHold != null)
                    {
                        // A 1-based counter over the hold's load conditions. It is incremented
                        // before the cargo test, so it also counts skipped conditions and matches
                        // the position passed to GetLoadingCondition and stored as LoadCondId.
                        var loadCondInc = 0;

                        foreach (var loadCondition in cargoHold.CHLoadConditions)
                        {
                            loadCondInc++;
                            // Conditions with no cargo type, or with DryBulk, are skipped.
                            if (loadCondition.CargoType != null && loadCondition.CargoType != CargoType.DryBulk)
                            {
                                loadingCondition = m_currentInternalPressure.GetLoadingCondition(m_currentPressure.Input.HoldNumber.Value, loadCondInc);

                                // A set runs only when the hold condition maps to the set's own
                                // loading condition. Example: if condition 2 carries non dry bulk
                                // cargo and maps to that loading condition, the set is calculated
                                // with LoadCondId 2.
                                if (newloadSet.LoadCondition.Value == loadingCondition)
                                {
                                    newloadSet.LoadCondId = loadCondInc;
                                    Logger.Write(string.Format("\r\n*** Intermediate calculations logging started for LoadSetId:{0}, LoadType:{1}, LoadCondition{2}, Load scenario:{3} ***\r\n", newloadSet.Id.Value, newloadSet.LoadType, newloadSet.LoadCondition.Value, newloadSet.LoadScenario.Value), EnumCategory.General, EnumPriority.Medium);
                                    // Uses the LoadSetSelection built on Calculate's general path,
                                    // the only place that calls this method.
                                    newloadSet.Calculate(m_loadsetCalulator);
                                    Logger.Write(string.Format("\r\n*** Intermediate calculations logging Ended for LoadSetId:{0}, LoadType:{1}, LoadCondition{2}, Load scenario:{3} ***\r\n", newloadSet.Id.Value, newloadSet.LoadType, newloadSet.LoadCondition.Value, newloadSet.LoadScenario.Value), EnumCategory.General, EnumPriority.Medium);
                                }
                            }
                        }
                    }
                }
            }
        }

       
        /// <summary>
        /// Returns estimation for dry bulk cargo loadset 
        /// </summary>
        /// <param name="loadSet">laodset</param>
        /// <param name="_cargoHoldRuleDefine">cargo hold Ruledefine</param>
        /// <returns>boolean result</returns>
        private Boolean DryBulkCargoApplicability(LoadSet loadSet, CHRuleDefine _cargoHoldRuleDefine)
        {
            // Defaults to true: a null rule define, or a loading condition that is not a key in
            // the table, leaves the set applicable.
            bool applicability = true;
            //for Dry bulk cargo load types
            if (_cargoHoldRuleDefine != null && sm_cargoTypedelegate.ContainsKey(loadSet.LoadCondition.Value))
            {
                // The table's reader for the set's loading condition picks the matching cargo type
                // field. DryBulk, whether set or defaulted, makes the set not applicable. Example:
                // an ERCCondition1 set whose rule define has no ERCCargoType value resolves to
                // DryBulk and returns false. The table must already exist, which the constructor
                // ensures.
                if (sm_cargoTypedelegate[loadSet.LoadCondition.Value](_cargoHoldRuleDefine) == CargoType.DryBulk)
                {
                    applicability = false;
                    return applicability;
                }
            }
            return applicability;
        }

        /// <summary>
        /// Returns whether the EPP lies closer to the bilge than a quarter of the stiffener spacing
        /// </summary>
        /// <returns>boolean result</returns>
        private Boolean EPPNearBilge()
        {
            // Stays false for any strake type other than straight center or flat, because no
            // strake is chosen then.
            bool result = false;
            StrakeModel model = null;

            // The candidate is the strake of the same type at the extreme end: the lowest FP for
            // straight center, the highest AP for flat. It can be a different strake from the one
            // that holds this EPP.
            if (m_currentEpp.StrakeType.Value == StrakeTypes.STRAIGHTCENTER)
            {
                model = m_currentsectionModel.Strakes.FindAll(p => p.StrakeType.Value == m_currentEpp.StrakeType.Value).OrderBy(k => k.FP.Value).FirstOrDefault();
            }
            else if (m_currentEpp.StrakeType.Value == StrakeTypes.Flat)
            {
                model = m_currentsectionModel.Strakes.FindAll(p => p.StrakeType.Value == m_currentEpp.StrakeType.Value).OrderByDescending(k => k.AP.Value).FirstOrDefault();
            }
            if (model != null)
            {
                EPPModel newModel = null;
                // Within the chosen strake, the same ordering picks the extreme EPP.
                if (m_currentEpp.StrakeType.Value == StrakeTypes.STRAIGHTCENTER)
                {
                    newModel = model.EPPs.OrderBy(p => p.FP.Value).FirstOrDefault();
                }
                else if (m_currentEpp.StrakeType.Value == StrakeTypes.Flat)
                {
                    newModel = model.EPPs.OrderByDescending(p => p.AP.Value).FirstOrDefault();
                }
                if (newModel != null)
                {
                    // Only an EPP whose AP exactly equals that extreme flat EPP's AP is tested;
                    // any other flat EPP returns false.
                    if (newModel.StrakeType.Value == StrakeTypes.Flat && newModel.AP.Value == m_currentEpp.AP.Value)
                    {
                        double stiffenerSpacing = 0.0;
                        List<StiffenerProperty> stiffenerPropertiesModelData = new List<StiffenerProperty>();
                        // Stiffener data is read for the EPP's plate material id and the chosen
                        // strake's plate material id. It is then sorted by Y in descending order,
                        // so the first two entries give the spacing.
                        stiffenerPropertiesModelData = CDBStifferAccess<StiffenerProperty>.GetBeanData(m_currentEpp.EppPlateMaterialId.Value, model.PlateMaterialId.Value);
                        stiffenerPropertiesModelData = stiffenerPropertiesModelData.OrderByDescending(p => p.PositionY.Value).ToList();
                        // With fewer than two stiffeners the spacing stays 0, so no distance from
                        // the bilge gives true.
                        if (stiffenerPropertiesModelData.Count >= 2)
                        {
                            // Example: stiffeners at Y 4.2 and 3.4 give a spacing of 0.8, so the
                            // EPP counts as near the bilge when its distance is below 0.2.
                            stiffenerSpacing = Abs(stiffenerPropertiesModelData[0].PositionY.Value - stiffenerPropertiesModelData[1].PositionY.Value);
                        }
                        // DistanceFromBilge is nullable. A null value makes the lifted comparison
                        // false, so the result is not set.
                        double? distanceFromBilge = m_currentEpp.DistanceFromBilge.Value;
                        if (distanceFromBilge < stiffenerSpacing / 4)
                        {
                            result = true;
                        }
                    }

                    // The straight center case mirrors the flat one, matching on FP and measuring
                    // the spacing along Z in ascending order.
                    if (newModel.StrakeType.Value == StrakeTypes.STRAIGHTCENTER && newModel.FP.Value == m_currentEpp.FP.Value)
                    {
                        double stiffenerSpacing = 0.0;
                        List<StiffenerProperty> stiffenerPropertiesModelData = new List<StiffenerProperty>();
                        stiffenerPropertiesModelData = CDBStifferAccess<StiffenerProperty>.GetBeanData(m_currentEpp.EppPlateMaterialId.Value, model.PlateMaterialId.Value);
                        stiffenerPropertiesModelData = stiffenerPropertiesModelData.OrderBy(p => p.PositionZ.Value).ToList();
                        if (stiffenerPropertiesModelData.Count >= 2)
                        {
                            stiffenerSpacing = Abs(stiffenerPropertiesModelData[0].PositionZ.Value - stiffenerPropertiesModelData[1].PositionZ.Value);
                        }
                        double? distanceFromBilge = m_currentEpp.DistanceFromBilge.Value;
                        if (distanceFromBilge < stiffenerSpacing / 4)
                        {
                            result = true;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Builds the sloshing pressure reference tree of the compartment for reporting
        /// </summary>
        /// <param name="compInfo">compartment</param>
        /// <param name="pslhEffective">pslhEffective</param>
        private void CompartmentTreeCreation(CompartmentInformation compInfo, double pslhEffective)
        {
            try
            {
                // SingleOrDefault finds the entry that Calculate stored for this compartment id;
                // without one, nothing is built. More than one match throws and is caught below.
                IntermediateCompartmentInformation intermediate = m_strakeIntermediate.IntermediateCompartments.SingleOrDefault(p => p.CompartmentId.Value == compInfo.CompartmentID.Value);
                if (intermediate != null)
                {
                    // Earlier children of the compartment's sloshing pressure are cleared before a
                    // new pslh node is attached.
                    if (compInfo.SloshingPressure.Children != null && compInfo.SloshingPressure.Children.Count > 0)
                    {
                        compInfo.SloshingPressure.Children.Clear();
                    }
                    // pslh is the root node for this call. It is labelled with the compartment
                    // name and carries the effective pressure from CalculateSloshingThickness.
                    DataAttribute<double> pslh = new DataAttribute<double>(pslhEffective, "Sloshing pressure, Pslh (" + intermediate.Name.Value + ")", "kN/m2");
                    intermediate.SloshingPressure.AddReference(pslh, "1-4-7/Symbols", "");
                    pslh.AddReference(intermediate.PslhMin, "1-4-6/6.2.1", "");
                    // PslhMin gets its minimum sloshing head reference only once, on the first
                    // tree built for this entry.
                    if (intermediate.PslhMin.Children == null)
                    {
                        intermediate.PslhMin.AddReference(compInfo.MinimumSloshingHead, "1-4-6/6.2.1", "");
                    }
                    // For a compartment that is not partially filled, only the minimum pressure
                    // branch is reported and pslh takes PslhMin's value.
                    if (!compInfo.IsPartiallyFilled.Value)
                    {
                        pslh.Value = intermediate.PslhMin.Value;
                        return;
                    }
                    pslh.AddReference(intermediate.PslhLng, "1-4-6/6.3.1", "");
                    pslh.AddReference(intermediate.PslhT, "1-4-6/6.4.1", "");
                    // Filling levels are numbered from 1 in the order of the compartment's open
                    // ratios, with one longitudinal and one transverse branch per level.
                    int fillingLevel = 1;
                    intermediate.HPart.Description = "Maximum permissible filling level, hpart";
                    intermediate.HMax.Description = "Maximum permissible filling level, hmax";
                    foreach (OpenRatio openRatio in compInfo.OpenRatios)
                    {
                        // The pressure shown for each level is the larger of the unrestricted and
                        // the partial-filling value. Example: PslhLng 35.2 and PslhLngPart 41.0
                        // give 41.0 kN/m2.
                        DataAttribute<double> pslhLngAtLevel = new DataAttribute<double>
                        {
                            Value = Max(openRatio.PslhLng.Value, openRatio.PslhLngPart.Value),
                            Description = " Sloshing pressure, Pslh-lng at filling level " + fillingLevel.ToString(),
                            Unit = "kN/m2"
                        };
                        openRatio.PslhLng.Description = " Sloshing pressure, Pslh-lng at filling level " + fillingLevel.ToString();
                        intermediate.PslhLng.AddReference(pslhLngAtLevel, "1-4-6/6.3.1", "");
                        DataAttribute<double> pslhLngUnrestricted = new DataAttribute<double>
                        {
                            Value = openRatio.PslhLng.Value,
                            Description = "Sloshing Pressure due to longitudinal motion with unrestricted filling height of cargo tank",
                            Unit = "kN/m2"
                        };
                        // Density and coefficient nodes are created for each level; the
                        // coefficient node takes openRatio.Fslh as its value.
                        DataAttribute<double> liquidDensity = null;
                        DataAttribute<double> fslhCoefficient = null;
                        DataAttribute<double> partDensity = null;
                        pslhLngAtLevel.AddReference(pslhLngUnrestricted, "1-4-6/6.1.3", "");
                        liquidDensity = new DataAttribute<double>(CGD.sm_seaDensity, "Liquid density, Rho_slh", "t/m3");
                        fslhCoefficient = new DataAttribute<double>(openRatio.Fslh, "Coefficient, fslh", "-");
                        // The Children checks in this loop keep references from being added a
                        // second time to objects that outlive one call, such as the open ratio
                        // members and the stored intermediate values.
                        if (fslhCoefficient.Children == null)
                        {
                            fslhCoefficient.AddReference(openRatio.FillingHeight, "1-4-6/6.3.4", "");
                            fslhCoefficient.AddReference(intermediate.HMax, "1-4-6/6.3.3", "");
                        }
                        // The partial-filling branch applies only when the stored maximum
                        // permissible density exceeds the sm_seaDensity value and this level's
                        // filling height is below hpart.
                        if (CGD.sm_seaDensity < intermediate.RhoPart.Value && openRatio.FillingHeight.Value < intermediate.HPart.Value)
                        {
                            // partCoefficient takes FslhPart and is referenced from both the
                            // longitudinal and the transverse partial pressures.
                            DataAttribute<double> partCoefficient = new DataAttribute<double>
                            {
                                Value = openRatio.FslhPart,
                                Description = "Coefficient, fslh"
                            };
                            partDensity = new DataAttribute<double>(CGD.sm_seaDensity, "Liquid density, Rho_slh", "t/m3");
                            if (partDensity.Children == null)
                            {
                                partDensity.AddReference(new DataAttribute<double>(intermediate.RhoPart.Value, "Maximum permissible high liquid cargo density,ρpart", "t/m3"), "1-4-6/Symbols", "");
                            }
                            openRatio.PslhLngPart.Description = "Sloshing Pressure due to longitudinal motion  with a partial filling of  cargo tank with a high liquid density";
                            openRatio.PslhTPart.Description = "Sloshing Pressure due to transverse motion  with a partial filling of  cargo tank with a high liquid density";
                            pslhLngAtLevel.AddReference(openRatio.PslhLngPart, "1-4-6/6.1.3", "");
                            if (partCoefficient.Children == null)
                            {
                                partCoefficient.AddReference(openRatio.FillingHeight, "1-4-6/6.3.4", "");
                                partCoefficient.AddReference(intermediate.HPart, "1-4-6/6.3.3", "");
                            }
                            if (openRatio.PslhLngPart.Children == null)
                            {
                                openRatio.PslhLngPart.AddReference(partDensity, "1-4-6/Symbols", "");
                                openRatio.PslhLngPart.AddReference(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                                openRatio.PslhLngPart.AddReference(openRatio.EffectiveSloshingLength, "1-4-6/6.3.2", "");
                                openRatio.PslhLngPart.AddReference(partCoefficient, "1-4-6/6.3.3", "");
                                openRatio.PslhLngPart.AddReference(new DataAttribute<double>(m_ppModel.Length.Value, "Length of the ship, L", "m"), "1-1-4/Table 2", "");
                            }
                            if (openRatio.PslhTPart.Children == null)
                            {
                                openRatio.PslhTPart.AddReference(partDensity, "1-4-6/Symbols", "");
                                openRatio.PslhTPart.AddReference(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                                openRatio.PslhTPart.AddReference(openRatio.EffectiveSloshingBreadth, "1-4-6/6.3.2", "");
                                openRatio.PslhTPart.AddReference(partCoefficient, "1-4-6/6.3.3", "");
                                openRatio.PslhTPart.AddReference(new DataAttribute<double>(m_ppModel.MouldedBreadth.Value, "breadth of the ship, B", "m"), "1-1-4/Table 2", "");
                                openRatio.PslhTPart.AddReference(new DataAttribute<double>(openRatio.MetacentricHeight.Value, "Metacentric height, GM", "m"), "1-4-3/2.1.1", "");
                            }
                        }
                        if (liquidDensity.Children == null)
                        {
                            liquidDensity.AddReference(new DataAttribute<double>(CGD.sm_seaDensity, "Density of the lquid,Rho_L", "t/m3"), "1-4-6/Symbols", "");
                        }
                        // The unrestricted longitudinal pressure is linked to density, gravity,
                        // effective sloshing length, fslh and ship length.
                        if (pslhLngUnrestricted.Children == null)
                        {
                            pslhLngUnrestricted.AddReference(liquidDensity, "1-4-6/Symbols", "");
                            pslhLngUnrestricted.AddReference(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                            pslhLngUnrestricted.AddReference(openRatio.EffectiveSloshingLength, "1-4-6/6.3.2", "");
                            pslhLngUnrestricted.AddReference(fslhCoefficient, "1-4-6/6.3.3", "");
                            pslhLngUnrestricted.AddReference(new DataAttribute<double>(m_ppModel.Length.Value, "Length of the ship, L", "m"), "1-1-4/Table 2", "");
                        }
                        // The effective length and the tank length at filling level receive their
                        // inputs only once per open ratio.
                        if (openRatio.EffectiveSloshingLength.Children == null)
                        {
                            openRatio.EffectiveSloshingLength.AddReference(compInfo.TankLength, "1-4-6/6.3.2", "");
                            openRatio.EffectiveSloshingLength.AddReference(openRatio.OpenRatioLongitudinal, "1-4-6/6.3.2", "");
                            openRatio.EffectiveSloshingLength.AddReference(openRatio.NumberOfTransverseWebs, "1-4-6/6.3.2", "");
                            openRatio.EffectiveSloshingLength.AddReference(openRatio.TankLengthAtFillingLevel, "1-4-6/6.3.2", "");
                            openRatio.EffectiveSloshingLength.AddReference(openRatio.NumberOfSwashBulkheads, "1-4-6/6.3.2", "");
                        }
                        if (openRatio.TankLengthAtFillingLevel.Children == null)
                        {
                            openRatio.TankLengthAtFillingLevel.AddReference(compInfo.TankLength, "1-4-6/6.3.2", "");
                            openRatio.TankLengthAtFillingLevel.AddReference(compInfo.SwashBulkheadSpacing, "1-4-6/6.3.2", "");
                        }
                        // The transverse branch repeats the longitudinal pattern with
                        // breadth-based inputs. Unlike the longitudinal node, this level node
                        // always references both PslhT and PslhTPart, whether or not the partial
                        // branch applied.
                        DataAttribute<double> pslhTAtLevel = new DataAttribute<double>
                        {
                            Value = Max(openRatio.PslhT.Value, openRatio.PslhTPart.Value),
                            Description = " Sloshing pressure, Pslh-t at filling level " + fillingLevel.ToString(),
                            Unit = "kN/m2"
                        };
                        DataAttribute<double> transverseDensity = null;
                        DataAttribute<double> transverseCoefficient = null;
                        intermediate.PslhT.AddReference(pslhTAtLevel, "1-4-6/6.3.1", "");
                        pslhTAtLevel.AddReference(openRatio.PslhT, "", "");
                        pslhTAtLevel.AddReference(openRatio.PslhTPart, "", "");
                        openRatio.PslhT.Description = "Sloshing Pressure due to transverse motion with unrestricted filling height of cargo tank";
                        transverseDensity = new DataAttribute<double>(CGD.sm_seaDensity, "Liquid density, Rho_slh", "t/m3");
                        transverseCoefficient = new DataAttribute<double>(openRatio.Fslh, "Coefficient, fslh", "-");
                        if (transverseCoefficient.Children == null)
                        {
                            transverseCoefficient.AddReference(openRatio.FillingHeight, "1-4-6/6.3.4", "");
                            transverseCoefficient.AddReference(intermediate.HMax, "1-4-6/6.3.3", "");
                        }
                        if (transverseDensity.Children == null)
                        {
                            transverseDensity.AddReference(new DataAttribute<double>(CGD.sm_seaDensity, "Density of the lquid,Rho_L", "t/m3"), "1-4-6/Symbols", "");
                        }
                        // PslhT is linked to density, gravity, fslh, effective sloshing breadth,
                        // ship breadth and metacentric height, once per open ratio.
                        if (openRatio.PslhT.Children == null)
                        {
                            openRatio.PslhT.AddReference(transverseDensity, "1-4-6/Symbols", "");
                            openRatio.PslhT.AddReference(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                            openRatio.PslhT.AddReference(transverseCoefficient, "1-4-6/6.3.3", "");
                            openRatio.PslhT.AddReference(openRatio.EffectiveSloshingBreadth, "1-4-6/6.4.2", "");
                            openRatio.PslhT.AddReference(new DataAttribute<double>(m_ppModel.MouldedBreadth.Value, "breadth of the ship, B", "m"), "1-1-4/Table 2", "");
                            openRatio.PslhT.AddReference(new DataAttribute<double>(openRatio.MetacentricHeight.Value, "Metacentric height, GM", "m"), "1-4-3/2.1.1", "");
                        }
                        // The effective breadth and the tank breadth at filling level get their
                        // inputs only once, using tank breadth, girder count, open ratio and
                        // bulkhead spacing.
                        if (openRatio.EffectiveSloshingBreadth.Children == null)
                        {
                            openRatio.EffectiveSloshingBreadth.AddReference(compInfo.TankBreadth, "1-4-6/6.4.2", "");
                            openRatio.EffectiveSloshingBreadth.AddReference(openRatio.NumberOfLongitudinalGirders, "1-4-6/6.4.2", "");
                            openRatio.EffectiveSloshingBreadth.AddReference(openRatio.OpenRatioTransverse, "1-4-6/6.4.2", "");
                            openRatio.EffectiveSloshingBreadth.AddReference(new DataAttribute<double>(openRatio.BreadthAtFillingLevel.Value, "breadth of the filling level, b_tkh", "m"), "1-4-6/6.4.2", "");
                            openRatio.EffectiveSloshingBreadth.AddReference(openRatio.TankBreadthAtFillingLevel, "1-4-6/6.4.2", "");
                        }
                        if (openRatio.TankBreadthAtFillingLevel.Children == null)
                        {
                            openRatio.TankBreadthAtFillingLevel.AddReference(compInfo.TankBreadth, "1-4-6/6.4.2", "");
                            openRatio.TankBreadthAtFillingLevel.AddReference(compInfo.LongitudinalBulkheadSpacing, "1-4-6/6.4.2", "");
                        }
                        // The level counter advances once per open ratio, which keeps the
                        // descriptions in step with the order of OpenRatios.
                        fillingLevel++;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while building the tree is logged as a high-priority error and not
                // rethrown, so Calculate goes on to update the thickness.
                Logger.Write("EPP compartment tree formation error", ex, EnumCategory.Error, EnumPriority.High);
            }
        }

    }
}
