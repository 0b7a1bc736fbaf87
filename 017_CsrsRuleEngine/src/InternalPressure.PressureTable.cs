/*
 * Builds the shared decision table that maps each normal-loading internal pressure type to the
 * delegate computing that pressure for one load point and compartment. InitInternalPressueDecTable
 * fills the table once, and later callers look up a delegate by InternalPressureType and invoke it
 * with the pressure inputs, load set, compartment, accelerations, load case and hull girder loads.
 * Each delegate follows the same pattern: compute the pressure, write a method label into
 * loadSet.PlsCalcMethod, optionally record intermediate values when Composite.IntermediateCalc is
 * on, log the result and return it as a double. The load set is shared, mutable state that every
 * delegate writes to, so its label and intermediate lists reflect whichever delegate ran last.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Linq;
using Csrs.Common.StructuralObjects;

namespace Csrs.RuleEngine
{
    public partial class InternalPressure
    {
        #region Internal Pressure (Pls - SS5 - 2022) 1-4-6/1.2 - Normal Loading Conditions

        #region Void-03 & 07 & 09 & 11) 1-4-6/Table 5 Load collection

        /// <summary>
        /// Fills sm_InternalPressureDecTable with one delegate per normal-loading pressure type,
        /// namely P1, P4, P8, P16, P256, P2, P512 and P32; the delegates only capture logic and run
        /// later when looked up.
        /// </summary>
        private void InitInternalPressueDecTable()
        {
            // Builds the table only while the field is null, so repeated calls keep the existing
            // table and its entries instead of rebuilding it.
            if (sm_InternalPressureDecTable == null)
            {
                sm_InternalPressureDecTable = new ConcurrentDecisionTable<InternalPressureType, IntPressureDelegate>();

                #region Normal =============================
                /// Normal : P1 = 1

                sm_InternalPressureDecTable.TryAdd(InternalPressureType.P1_UniformLoad, (intPressure, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads) =>
                {
                    //Pls = 10 (hls + 2.5) + 25 (through1-4-6/7.9)
                    double hls = LoadUtil.CalculateHight(intermediatePressure, compartment.GetZMax(), compartment.GetZMin());

                    // Raises the compartment bottom Z to at least 25 before it is used as a height
                    // term; for example, ZMin 3.2 gives 25, while ZMin 30 stays 30.
                    double increasedHeightMinimum = Math.Max(compartment.ZMin, 25);

                    // The compartment height input is floored at 25 in the same way, so a CHei of
                    // 12 is passed on as 25.
                    double hac = Math.Max(compartment.CHei, 25);
                    //Tanks intended for carriage of dry cargo excluding bulk cargoes

                    if (compartment.CType == CompartmentType.Cargo && compartment.ContentType.Value == ContentType.DryCargo)
                    {
                        // For dry-cargo cargo compartments, hls is replaced by the highest Z among
                        // the air pipe vertexes of the reference, divided by 1000 and raised by
                        // 0.76; for example, a maximum Z of 20000 gives 20.76.
                        hls = m_dataQueryAPI.GetMaxZ(LoadUtil.GetAirPipeVertexes(m_dataQueryAPI, intermediatePressure.LongitudinalReferenceId.Value, false)) / 1000 + 0.76;
                    }

                    // Works on a copy of the content type so that the compartment's own
                    // ContentType is never changed by the override below.
                    ContentType contentTmp = compartment.ContentType.Value;
                    // On bulk carriers, a dry-cargo cargo compartment whose pressure input is not
                    // flagged IsDryBulk is still treated as dry bulk for this calculation.
                    if (intModel.GetShipType() == ShipType.BulkCarrier && !intermediatePressure.IsDryBulk && compartment.CType== CompartmentType.Cargo && compartment.ContentType.Value== ContentType.DryCargo)
                    {
                        contentTmp = ContentType.DRY_BULK;
                    }
                    //1-4-6/1.2.

                    DataAttribute<double> PlsCalced = IntermediatePressureCalculator.CalculateDensityHorizontalDistancePressure(intPressure, LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, intermediatePressure.LongRefPntVertex.Z), loadSet.FullnessLongitudinalBulkhead, compartment.CType, contentTmp, LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, intermediatePressure.LongitudinalReferenceId.Value.Z), LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, intPressure.PressHand), LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, compartment.ZMax), LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, compartment.ZMin), increasedHeightMinimum, Math.Abs(hls - LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, compartment.ZMin)), hac);
                    // Clears any kA factor left on the load set by an earlier pressure type before
                    // this result is recorded.
                    loadSet.KAPLS = null;
                    loadSet.PlsCalcMethod = "1-4-6/1.2";
                    // The label just assigned, "1-4-6/1.2", does not contain "P_ls", so it becomes
                    // "1-4-6/1.2, P_ls".
                    if (!loadSet.PlsCalcMethod.Contains("P_ls"))
                    {
                        loadSet.PlsCalcMethod = loadSet.PlsCalcMethod + ", P_ls";
                    }
                    //With intermediate calculation
                    if (Composite.IntermediateCalc)
                    {
                        //Set kAPls
                        loadSet.KAPLS = null;

                        // Records the inputs of the Pls formula under the P1 key, each with its
                        // unit: pressure head, air pipe height, load point Z and bulkhead
                        // fullness.
                        loadSet.DataQueried_ConstantList.Set(loadSet, InternalPressureType.P1_UniformLoad, IntermediateUtil.symbolHa, intPressure.PressHand.Value, IntermediateCalc.unitKaMetre);

                        loadSet.DataQueried_ConstantList.Set(loadSet, InternalPressureType.P1_UniformLoad, IntermediateUtil.symbolHas, hls, IntermediateCalc.unitKaMetre);

                        loadSet.DataQueried_ConstantList.Set(loadSet, InternalPressureType.P1_UniformLoad, IntermediateUtil.symbolHp, LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, intermediatePressure.LongRefPntVertex.Z), IntermediateCalc.unitKaMetre);

                        loadSet.DataQueried_ConstantList.Set(loadSet, InternalPressureType.P1_UniformLoad, IntermediateUtil.symbolNf, loadSet.FullnessLongitudinalBulkhead, IntermediateCalc.unitNone);

                        // Stores the computed Pls beside its inputs, and the next line attaches
                        // the pressure input itself under "refCC", so the intermediate report can
                        // show the result with its reference.
                        loadSet.DataQueried_ConstantList.Set(loadSet, InternalPressureType.P1_UniformLoad, IntermediateUtil.symbolPls, PlsCalced, IntermediateCalc.unitKNperM2);
                        loadSet.DataQueried_ConstantList.Set(loadSet, InternalPressureType.P1_UniformLoad, intermediatePressure, "refCC");


                    }


                    // Logs the result at information level; the same DataAttribute is returned as
                    // the delegate's value.
                    Logger.Information($"Pressure (Pls) : {PlsCalced}");
                    return PlsCalced;
                });
                #endregion

                #region Void - 10.1.3.4 Cofferdams & Membranes.
                /// Normal : P4 = 4 #region Void - 10.1.3.4 Cofferdams & Membranes.  
                sm_InternalPressureDecTable.TryAdd(InternalPressureType.P4_TankTestingLoad, (intPressure, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads) =>
                {
                    // Fetches the section model only to supply its DeckHeight, which is adjusted
                    // for coating and corrosion before it enters the tank testing formula.
                    SectionModel sm = loadSet.GetSectionModel(intermediatePressure.SectionId);
                    // Counts the GetLSRCT entries for this section and compartment; the count is
                    // passed to the testing pressure calculation.
                    int HullGirderCnt = m_dataQueryAPI.GetLSRCT(intermediatePressure.SectionId, compartment.CompartmentId).Count;

                    // Here hls starts from the compartment's top Z rather than a computed head
                    // height, and air pipe data overrides it only for dry-cargo compartments.
                    double hls = compartment.GetZMax();

                    // Floors the compartment bottom Z at 25, as in the P1 delegate, but takes it
                    // from GetZMin instead of the ZMin property.
                    double increasedHeightMinimum = Math.Max(compartment.GetZMin(), 25);

                    if (compartment.CType == CompartmentType.Cargo && compartment.ContentType.Value == ContentType.DryCargo)
                    {
                        hls = m_dataQueryAPI.GetMaxZ(LoadUtil.GetAirPipeVertexes(m_dataQueryAPI, intermediatePressure.LongitudinalReferenceId.Value, false)) / 1000 + 0.76;
                    }

                    ContentType contentTmp = compartment.ContentType.Value;
                    // Unlike P1, the dry-bulk override here applies only when the input is already
                    // flagged IsDryBulk on a bulk carrier, whatever the compartment type.
                    if (intModel.GetShipType() == ShipType.BulkCarrier && intermediatePressure.IsDryBulk)
                    {
                        contentTmp = ContentType.DRY_BULK;
                    }
                    //1-4-6/7.1.1
                    double Pht;
                    // Returns the tank testing pressure Pst and, through the out parameter, the
                    // testing load height Pht.
                    double Pst = IntermediatePressureCalculator.CalculateDensityVerticalDistanceSlope(intPressure, compartment.CType, contentTmp, LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, intermediatePressure.LongRefPntVertex.Z), LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, compartment.ZMax), LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, compartment.ZMin), increasedHeightMinimum, Math.Abs(hls - LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, compartment.ZMin)), LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, sm.DeckHeight), HullGirderCnt, out Pht);

                    loadSet.KAPLS = null;
                    // "1-4-6/7.1.1" does not contain "Pst", so the label ends up as "Tank testing
                    // Pressure, Pst" and the clause reference is replaced rather than extended.
                    loadSet.PlsCalcMethod = "1-4-6/7.1.1";
                    if (!loadSet.PlsCalcMethod.Contains("Pst"))
                    {
                        loadSet.PlsCalcMethod = "Tank testing Pressure, Pst";
                    }
                    //With intermediate calculation
                    if (Composite.IntermediateCalc && loadSet.PlsCalcMethod == null)
                    {
                        //Set kAPls
                        loadSet.KAPLS = null;

                        loadSet.DataQueried_ConstantList.Set(loadSet.PlsCalcMethod, compartment.CType, "1-4-6/Symbols", "");
                        loadSet.DataQueried_ConstantList.Set(loadSet.PlsCalcMethod, IntermediateUtil.Write(hls, "Z top of air pipe", "m"), "1-4-6/Symbols", "");
                        loadSet.DataQueried_ConstantList.Set(loadSet.PlsCalcMethod, IntermediateUtil.Write(intPressure.PressZrt.Value, "Z coordinate, of the bulkhead deck", "m"), "1-4-6/Symbols", "");
                        loadSet.DataQueried_ConstantList.Set(loadSet.PlsCalcMethod, IntermediateUtil.Write(intermediatePressure.LongRefPntVertex.Z, "Z-co-ordinate of load point", "m"), "1-4-6/Symbols", "");
                        loadSet.DataQueried_ConstantList.Set(loadSet.PlsCalcMethod, IntermediateUtil.Write(Pht, "Testing load height", "m"), "1-4-6/Table 13", "");
                        loadSet.DataQueried_ConstantList.Set(loadSet.PlsCalcMethod, IntermediateUtil.Write(Math.Abs(hls - LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, compartment.ZMin)), "Height of air pipe, hair", "m"), "1-4-6/Symbols", "");
                        loadSet.DataQueried_ConstantList.Set(loadSet.PlsCalcMethod, IntermediateUtil.Write(increasedHeightMinimum, "Pressure relief valve, Ppv", "kN/m2"), "1-4-6/Symbols", "");
                    }

                    // Logs and returns the testing pressure Pst; Pht is used only in the
                    // intermediate records.
                    Logger.Information($"Pressure (Pst) : {Pst}");
                    return Pst;
                });

                #endregion 

                #endregion

                #region Normal UnGrouped

                #region Void - 10.1.3.1 Fwd & Aft.
                /// Normal : P8 = 8 #region Void - 10.1.3.1 Fwd & Aft.
                sm_InternalPressureDecTable.TryAdd(InternalPressureType.P8_10131FwdAft, (intPressure, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads) =>
                {
                    // The forward and aft void case always yields zero pressure and leaves the
                    // load set untouched.
                    return 0.0;
                });
                #endregion

                #region Void-06 & 10 & 12) 1-4-6/Table 7 Load collection
                /// Normal : P16 = 16 #region Void-06 & 10 & 12) 1-4-6/Table 7 Load collection 
                sm_InternalPressureDecTable.TryAdd(InternalPressureType.P16_DryBulkCargoLoad, (intPressure, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads) =>
                {
                    double Phb = 0;

                    loadSet.KAPLS = null;
                    // Switches the load set to the empty-filling load case before the dry bulk
                    // pressure is computed, so PbMaxCalculator works on that case.
                    loadSet.SetLoadCaseToEmptyFilling(EnumLoadCaseName.EmptyFill.ToString());

                    // The label becomes "1-4-6/2.4.2 due to dry bulk cargo, P_bs", because the
                    // clause text lacks "P_bs".
                    loadSet.PlsCalcMethod = "1-4-6/2.4.2";
                    if (!loadSet.PlsCalcMethod.Contains("P_bs"))
                    {
                        loadSet.PlsCalcMethod = loadSet.PlsCalcMethod + " due to dry bulk cargo, P_bs";
                    }

                    // The shallow dry bulk pressure comes entirely from PbMaxCalculator using the
                    // pressure inputs, load set and compartment; the other delegate arguments are
                    // not used.
                    Phb = PbMaxCalculator(intPressure, intermediatePressure, loadSet, compartment);
                    Logger.Information($"Pressure (Phb) : {Phb}");
                    return Phb;
                });
                #endregion

                #region Void-04 & 08 & 13) 1-4-6/Table 6 Load collection
                /// Normal : P256 = 256 #region Void-04 & 08 & 13) 1-4-6/Table 6 Load collection 
                sm_InternalPressureDecTable.TryAdd(InternalPressureType.P256_SlammingLoad, (intPressure, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads) =>
                {
                    // Runs InternalPressureCalculator on the pressure input first, before the
                    // slamming pressure is read from intPressure.
                    InternalPressureCalculator(intermediatePressure);

                    // The slamming pressure takes the corrosion-adjusted load point Z and
                    // compartment top Z, and its result is then passed through the same adjustment
                    // helper before use.
                    double pfs = LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, intPressure.SlammingPressureLongitudinal(LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, intermediatePressure.LongRefPntVertex.Z), LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, compartment.ZMax)));

                    loadSet.PlsCalcMethod = "1-4-6/1.4.1";
                    if (!loadSet.PlsCalcMethod.Contains("P_fs"))
                    {
                        loadSet.PlsCalcMethod = loadSet.PlsCalcMethod + ", P_fs";
                    }

                    // When intermediate output is on, the kA factor is cleared and the gravity
                    // constant, the Table 6 slamming values and the adjusted reference Z are
                    // recorded under the P_fs label.
                    if (Composite.IntermediateCalc)
                    {
                        loadSet.KAPLS = null;

                        loadSet.DataQueried_ConstantList.Set(loadSet.PlsCalcMethod, IntermediateUtil.Write(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                        loadSet.SetTable6SlammingLoad();

                        loadSet.DataQueried_ConstantList.Set(loadSet.PlsCalcMethod, IntermediateUtil.Write(LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, intermediatePressure.LongitudinalReferenceId.Value.Z), "Z coordinate of the considered lcp along vertical axis, Z", "m"), "1-4-6/1.4.1", "");
                    }
                    Logger.Information($"Pressure (Pfs) : {pfs}");
                    return pfs;
                });
                #endregion

                #region Void - 10.1.3.2 Dynamic.
                /// Normal : P2 = 2 #region Void - 10.1.3.2 Dynamic
                //Int_Pld_#2
                sm_InternalPressureDecTable.TryAdd(InternalPressureType.P2_DynamicPressure, (intPressure, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads) =>
                {
                    // Sets Zbhp on the hull girder loads from the load set before any dynamic
                    // pressure is computed, since CalculateLocalPressure later receives these hull
                    // girder loads.
                    hullGirderLoads.SetZbhp(loadSet);
                    double Pld = 0;
                    double Pst = 0;
                    double Zmax = 0;
                    double Zmin = 0;

                    List<VjPoint> listPoints = new List<VjPoint>();

                    // Takes only the first cargo tank DHOT record; if there is none, no cargo tank
                    // is used and Zmax and Zmin remain 0.
                    CargoTankDHOT cargotankDHOT = m_dataQueryAPI.GetCargoTankDHOTs().FirstOrDefault();
                    CargoTank cargoTank = null;

                    BulkheadFrameTableModel bhdInfo = intModel.GetBulkheadFrameTableModel();

                    CargoHold cargoHold = null;

                    // For a longitudinal bulkhead frame designation, the forward cargo holds are
                    // searched first and the aft holds only if no forward hold has a key protected
                    // cargo tank; any other designation searches forward holds only.
                    if (bhdInfo.GetBHDFrameDesignation() == BHDFrameType.LBHD)
                    {
                        cargoHold = bhdInfo.GetForwardCargoHoldComp().FirstOrDefault(hold=>hold.KeyProtectedCargoTank!=null);

                        if (cargoHold == null)
                        {
                            cargoHold = bhdInfo.GetAftCargoHoldComp().FirstOrDefault(hold=>hold.KeyProtectedCargoTank!=null);

                        }

                    }
                    else
                    {
                        cargoHold = bhdInfo.GetForwardCargoHoldComp().FirstOrDefault(hold=>hold.KeyProtectedCargoTank!=null);
                    }

                    // The tank is taken from the hold's KeyProtectedCargoTank, but only when a
                    // DHOT record also exists.
                    if (cargoHold != null && cargotankDHOT != null)
                    {
                        cargoTank = cargoHold.KeyProtectedCargoTank;
                    }

                    
                    // Without a tank, Zmax and Zmin stay 0 and are passed as zeros to both the
                    // levelling and local pressure calculations.
                    if (cargoTank != null)
                    {
                        Zmax = cargoTank.GetZBhpMax();
                        Zmin = cargoTank.GetZBhpMin();
                    }

                    // This call must come before the levelling and local pressure steps, because
                    // it fills Pst and listPoints through its out parameters and both later calls
                    // use them; its return value is stored on the compartment for this load set.
                    compartment.SetCalculatedCompartmentInformation(loadSet, CalculatePressureBehindTheFrame(intPressure, compartment, acceleration, compartment.CType, out Pst, out listPoints));
                  
                    // The levelling load combines the adjusted load point Z, compartment top, the
                    // Pst from the previous step, the tank Z range and the adjusted full draft,
                    // and is stored on the load set.
                    loadSet.SetLocalPressureLevelling(CalculateLevellingLoad(intPressure, compartment.CType, LoadUtil.determineContentType(loadSet, intermediatePressure), LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, intermediatePressure.LongRefPntVertex.Z), LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, compartment.ZMax), Pst, Zmax, Zmin, LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, acceleration.GetFullDraft())));



                    // Computes the local dynamic pressure from the accelerations, the load case
                    // factor, the tank Z range, the frame points and both bulkhead fullness
                    // values, using the load set's PressCalculationSentence.
                    Pld = CalculateLocalPressure(intPressure, compartment, acceleration, lcf, Zmax, Zmin, loadSet.PressCalculationSentence, listPoints, loadSet.FullnessLongitudinalBulkhead, loadSet.FullnessTransverseBulkhead, hullGirderLoads);

                    Logger.Trace("Calculated Values Start (1-4-6/1.3)------------------------------------------");
                    Logger.Trace(loadSet.PressCalculationSentence);
                    Logger.Trace("---------------------------------   Calculated Values END----------------");
                    Logger.Information($"Full_L:{loadSet.FullnessLongitudinalBulkhead}, Full_T:{loadSet.FullnessTransverseBulkhead}");
                    // Marks kA as adjusted on the load set with the user text and the standard
                    // reference string appended.
                    loadSet.SetKAPLSAdjusted(IntermedCalcUtil.appendUserText + LoadUtil.docStandardString);
                    loadSet.PlsCalcMethod = "1-4-6/1.3.1";
                    if (!loadSet.PlsCalcMethod.Contains("P_ld"))
                    {
                        loadSet.PlsCalcMethod = loadSet.PlsCalcMethod + ", P_ld";
                    }
                    // Intermediate dynamic pressure records are written only when the load set has
                    // no Z list for the dynamic pressure type yet, so an existing list is not
                    // rebuilt.
                    if (Composite.IntermediateCalc && loadSet.Data_Z_List_For_InternalDynamicPressureType == null)
                    {
                        Cal_Pld_withIC(loadSet, hullGirderLoads, acceleration, compartment, intermediatePressure);
                    }
                    Logger.Information($"Pressure (Pld) : {Pld}");
                    return Pld;
                });
                #endregion

                #region Void - 10.1.3.5 Fore & Aft Deep Tanks
                /// Normal : P512 = 512 #region Void - 10.1.3.5 Fore & Aft Deep Tanks

                //Int_Pfd_#512
                sm_InternalPressureDecTable.TryAdd(InternalPressureType.P512_DeepTank, (intPressure, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads) =>
                {
                    double Pfd = 0;
                    double Pst = 0;
                    double Zmax = 0;
                    double Zmin = 0;

                    // Starts as null but is assigned through the out parameter of
                    // CalculatePressureBehindTheFrame before it is read.
                    List<VjPoint> listPoints = null;
                    hullGirderLoads.SetZbhp(loadSet);

                    CargoTankDHOT cargotankDHOT = m_dataQueryAPI.GetCargoTankDHOTs().FirstOrDefault();
                    CargoTank cargoTank = null;

                    BulkheadFrameTableModel bhdInfo = intModel.GetBulkheadFrameTableModel();

                    // Uses the same hold search as the P2 delegate, written as one expression
                    // where ?? falls back to the aft holds for a longitudinal bulkhead
                    // designation.
                    CargoHold cargoHold = bhdInfo.GetBHDFrameDesignation() == BHDFrameType.LBHD ? bhdInfo.GetForwardCargoHoldComp().FirstOrDefault(hold=>hold.KeyProtectedCargoTank!=null) ?? bhdInfo.GetAftCargoHoldComp().FirstOrDefault(hold=>hold.KeyProtectedCargoTank!=null) : bhdInfo.GetForwardCargoHoldComp().FirstOrDefault(hold=>hold.KeyProtectedCargoTank!=null);

                    if (cargoHold != null && cargotankDHOT != null)
                    {
                        // Here the tank comes from the DHOT record's tank list, matched by the
                        // hold's _Id; SingleOrDefault throws if more than one tank matches that
                        // hold.
                        cargoTank = cargotankDHOT.CargoTanks().SingleOrDefault(tank=>tank.KeyCargoHold == cargoHold._Id);
                    }
                    if (cargoTank != null)
                    {
                        Zmax = cargoTank.GetZBhpMax();
                        Zmin = cargoTank.GetZBhpMin();
                    }

                    // As in P2, this call fills Pst and listPoints for the steps that follow, so
                    // it has to stay ahead of them.
                    compartment.SetCalculatedCompartmentInformation(loadSet, CalculatePressureBehindTheFrame(intPressure, compartment, acceleration, compartment.CType, out Pst, out listPoints));

                    // Stores the levelling load through SetDataLocalPressureLevelling, whereas the
                    // P2 delegate uses SetLocalPressureLevelling.
                    loadSet.SetDataLocalPressureLevelling(CalculateLevellingLoad(intPressure, compartment.CType, LoadUtil.determineContentType(loadSet, intermediatePressure), LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, intermediatePressure.LongRefPntVertex.Z), LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, compartment.ZMax), Pst, Zmax, Zmin, LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, acceleration.GetFullDraft())));

                    //Call PdMaxCalculator
                    Pfd = PdMaxCalculator(intPressure, intermediatePressure, compartment, acceleration, hullGirderLoads, LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, loadSet.FullnessLongitudinalBulkhead), LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, loadSet.FullnessTransverseBulkhead), LoadUtil.AdjustReferencePointZToConsiderCoatingAndCorrosion(loadSet, acceleration.GetFullDraft()));
                    // The label becomes "1-4-6/1.5.1, P_fd".
                    loadSet.PlsCalcMethod = "1-4-6/1.5.1";
                    if (!loadSet.PlsCalcMethod.Contains("P_fd"))
                    {
                        loadSet.PlsCalcMethod = loadSet.PlsCalcMethod + ", P_fd";
                    }
                    // Reuses the P2 intermediate routine under the same condition, so deep tank
                    // and dynamic pressure share the Z list guard.
                    if (Composite.IntermediateCalc && loadSet.Data_Z_List_For_InternalDynamicPressureType == null)
                    {
                        Cal_Pld_withIC(loadSet, hullGirderLoads, acceleration, compartment, intermediatePressure);
                    }

                    // Logs both bulkhead fullness values alongside the deep tank pressure for
                    // tracing.
                    Logger.Information($"Full_L:{loadSet.FullnessLongitudinalBulkhead}, Full_T:{loadSet.FullnessTransverseBulkhead}");
                    Logger.Information($"Pressure (Pfd) : {Pfd}");
                    return Pfd;
                });
                #endregion

                #region Void - Tanks intended for carriage of dry bulk cargoes.
                /// Normal : P32 = 32 #region Tanks intended for carriage of dry bulk cargoes. 

                sm_InternalPressureDecTable.TryAdd(InternalPressureType.P32_DryBulkDeepTank, (intPressure, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads) =>
                {
                    double Pbd = 0;

                    loadSet.KAPLS = null;

                    // As with P16, the load case is switched to empty filling first, and this
                    // delegate then passes loadCase and lcf on to PhbCalculator.
                    loadSet.SetLoadCaseToEmptyFilling(EnumLoadCaseName.EmptyFill.ToString());

                    // Unlike P16, the deep dry bulk pressure comes from PhbCalculator, which also
                    // receives the accelerations and hull girder loads.
                    Pbd = PhbCalculator(intPressure, intermediatePressure, loadSet, compartment, acceleration, hullGirderLoads, loadCase, lcf);

                    // The label becomes "1-4-6/2.4.3 due to dry bulk cargo, P_bd".
                    loadSet.PlsCalcMethod = "1-4-6/2.4.3";
                    if (!loadSet.PlsCalcMethod.Contains("P_bd"))
                    {
                        loadSet.PlsCalcMethod = loadSet.PlsCalcMethod + " due to dry bulk cargo, P_bd";
                    }
                    Logger.Information($"Pressure (Pbd) : {Pbd}");
                    return Pbd;
                });
                #endregion

                #endregion
            }
        }

        #endregion

    }
}
