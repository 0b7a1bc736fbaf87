/*
 * Computes internal tank and hold pressures by looking up the pressure kind in a static decision
 * table and running the matching lambda: static Pls, Pst, Psea, Pbs and Pfs, and dynamic Pld, Pfd
 * and Pbd. InitDecTable must run before either CalculatePressure overload, because both read the
 * shared table. The table is built only while the static field is null, so every instance shares
 * one set of entries. Each entry passes the calling instance in as intPressure and calls its
 * base-class formulas. It then records on the given LoadSet the pressure type, description text,
 * rule references and, when Composite.IntermediateCalc is set, the intermediate values. The
 * dynamic entries also write the reference point onto the compartment, and the fullness factors,
 * top height and vertex points onto the load set. Those objects therefore carry results out as
 * well as the returned double.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Unity;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.RuleEngine;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.NonRuleCalculationsModule;
using Csrs.Modeler;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Class used to calculate single internal pressure
    /// </summary>
    public class InternalPressure_April2013 : InternalPressure
    {
        #region Fields

        /// <summary>
        /// Signature shared by every table entry; the first argument receives the instance that
        /// called CalculatePressure, so calls made through intPressure go to that object's
        /// formulas.
        /// </summary>
        private delegate double IntPressureDelegate(InternalPressure intPressure, IntermediatePressure intermediatePressure, LoadSet loadSet, CompartmentInformation compartment, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads);
        /// <summary>
        /// Static, so it is filled once and shared by all instances; while it is still null,
        /// InitDecTable has not run and either CalculatePressure overload would fail on its first
        /// read of the table.
        /// </summary>
        private static ConcurrentDecisionTable<InternalPressureType, IntPressureDelegate> sm_InternalPressureDecTable;

        #endregion

        /// <summary>
        /// Method to initialize decision table
        /// </summary>
        public override void InitDecTable()
        {
            InitInternalPressueDecTable();
        }

        private void InitInternalPressueDecTable()
        {
            // The null check makes later calls do nothing, so entries are added only on the first
            // initialization.
            if (sm_InternalPressureDecTable == null)
            {
                sm_InternalPressureDecTable = ConcurrentDecisionTableFactory<InternalPressureType, IntPressureDelegate>.CreateDecisionTable();

                //Static Pressure: Pls
                sm_InternalPressureDecTable.TryAdd(InternalPressureType.Ls, (intPressure, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads) =>
                {
                    double zAirPipe = compartment.AirPipeTopZ.Value;
                    // Relief valve setting and pressure drop are floored at 25, so a compartment
                    // with Ppv 10 uses 25 while one with Ppv 40 keeps 40.
                    double ppv = Math.Max(compartment.Ppv.Value, 25);
                    double pdrop = Math.Max(compartment.Pdrop.Value, 25);

                    // For a fresh-water tank the stored air pipe top is replaced: the deck point Z
                    // is divided by 1000 and raised by 0.76, so a point at Z 20000 gives zAirPipe
                    // 20.76.
                    if (compartment.CompartmentType.Value == CompartmentType.Tank && compartment.ContentType.Value == ContentType.FW)
                    {
                        zAirPipe = DataModelQuery.GetFreshWaterTankDeckPoint(m_dataQueryAPI, intermediatePressure.ModelId.Value, false).Z.Value / 1000 + 0.76;
                    }

                    ContentType cType = compartment.ContentType.Value;

                    // On an oil tanker whose section is not double hull, a fresh-water tank is
                    // evaluated as HFO; only the local cType changes, and the compartment itself
                    // keeps FW.
                    if (ShipInformation.Current.ShipType == ShipType.OilTanker && !intermediatePressure.Section.CheckIsDoubleHullShip() &&
                        compartment.CompartmentType.Value == CompartmentType.Tank &&
                        compartment.ContentType.Value == ContentType.FW)
                        cType = ContentType.HFO;

                    // The air pipe height is passed as the absolute distance between zAirPipe and
                    // Lbd, so zAirPipe 20.76 with Lbd 18 gives 2.76 whichever of the two lies
                    // higher.
                    DataAttribute<double> result = intPressure.CalculateInternalPressure_Pls(intermediatePressure.AssessmentType.Value, loadSet.LoadScenario.Value, compartment.HopperSideCoamingUpperL.Value, cType,
                        intermediatePressure.LoadPoint.Z.Value, intPressure.ZTop.Value, compartment.Density.Value, compartment.Lbd.Value, ppv, Math.Abs(zAirPipe - compartment.Lbd.Value), pdrop);

                    loadSet.StaticLoad.AddPressureType(InternalStaticPressureType.Pls);
                    // The Contains guard keeps repeated evaluations on the same load set from
                    // appending the suffix more than once.
                    if (!loadSet.IntPressure1.Description.Contains("P_ls"))
                        loadSet.IntPressure1.Description = loadSet.IntPressure1.Description + ", P_ls";

                    loadSet.IntPressure1.AddReference("1-4-6/1.2");
                    result.AddReference("1-4-6/1.2.1");
                    if (Composite.IntermediateCalc)
                    {
                        // The trace is reset before copying, so IntPressure1 shows only this Pls
                        // breakdown instead of accumulating entries from earlier calls.
                        loadSet.IntPressure1.IntermediateCalculations = null;
                        if (result.IntermediateCalculations != null)
                        {
                            foreach (Composite composite in result.IntermediateCalculations)
                            {
                                loadSet.IntPressure1.AddIntermediateCalc(composite, "", "");
                            }
                        }
                    }

                    Logger.Write(string.Format("Pressure (Pls) : {0}", result), EnumCategory.General, EnumPriority.Normal);
                    // Only the number is returned; the result attribute's breakdown survives only
                    // through the composites copied into IntPressure1 above.
                    return result.Value;
                });

                //Static Pressure: Pst
                sm_InternalPressureDecTable.TryAdd(InternalPressureType.St, (intPressure, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads) =>
                {
                    SectionModel sectionMdl = SectionModelQuery.GetSectionModel(intermediatePressure.ModelId.Value);
                    // connectedCount is the number of items the query returns for this
                    // compartment, and it feeds the Pst formula.
                    int connectedCount = DataModelQuery.GetNumFreshWaterTankConnectedCount(m_dataQueryAPI, intermediatePressure.ModelId.Value, compartment.CompartmentId.Value).Count;
                    double zAirPipe = compartment.AirPipeTopZ.Value;
                    double ppv = Math.Max(compartment.Ppv.Value, 25);

                    if (compartment.CompartmentType.Value == CompartmentType.Tank && compartment.ContentType.Value == ContentType.FW)
                    {
                        // Same fresh-water air pipe substitution as the Pls entry; here only ppv
                        // is floored at 25, since no pressure drop is used.
                        zAirPipe = DataModelQuery.GetFreshWaterTankDeckPoint(m_dataQueryAPI, intermediatePressure.ModelId.Value, false).Z.Value / 1000 + 0.76;
                    }
                    double zstValue = 0;
                    DataAttribute<double> pst = new DataAttribute<double>();
                    pst.Description = "Testing load height, Zst";
                    pst.AddUnit("m");
                    // zst and pst name the same object; it receives the out value after the
                    // formula runs, and the branches below attach supporting symbols to it.
                    DataAttribute<double> zst = pst;
                    // Lbd goes in the ztop position, and zstValue returns the testing load height
                    // alongside the pressure.
                    double result = intPressure.TankTestingPressure_Pst(compartment.CompartmentType.Value, compartment.ContentType.Value, intermediatePressure.LoadPoint.Z.Value, compartment.Lbd.Value,
                        sectionMdl.Zbd.Value, Math.Abs(zAirPipe - compartment.Lbd.Value), ppv, sectionMdl.ZHatchCoamingTop.Value, connectedCount, out zstValue);

                    loadSet.StaticLoad.AddPressureType(InternalStaticPressureType.Pst);
                    zst.Value = zstValue;
                    // Unlike the other entries, this replaces the description instead of appending
                    // to it, and does so only when Pst is absent.
                    if (!loadSet.IntPressure2.Description.Contains("Pst"))
                        loadSet.IntPressure2.Description = "Tank testing Pressure, Pst";

                    loadSet.IntPressure2.AddReference("1-4-6/7.1.1");
                    if (Composite.IntermediateCalc)
                    {
                        // Earlier trace entries are cleared, so IntPressure2 holds only the
                        // testing height added next and the symbols attached to it.
                        if (loadSet.IntPressure2.IntermediateCalculations != null && loadSet.IntPressure2.IntermediateCalculations.Count > 0)
                            loadSet.IntPressure2.IntermediateCalculations.Clear();

                        loadSet.IntPressure2.AddIntermediateCalc(zst, "1-4-6/7.1.1", "");
                        // The symbols shown under zst depend on compartment and content type.
                        // Water-ballast cargo holds show the hatch coaming top. Tanktop with crude
                        // oil or bilge slop adds air pipe height and Ppv. Cpt2 and Cpt6 add the
                        // bulkhead deck Z. The listed tank kinds add air pipe height. Any other
                        // case, including Cpt11 without HFO, shows only Lbd.
                        if (compartment.CompartmentType.Value == CompartmentType.CargoHold && compartment.ContentType.Value == ContentType.WB)
                            zst.AddIntermediateCalc(Formatter.FormatLatex(sectionMdl.ZHatchCoamingTop.Value, "Z coordinate of the top of hatch coaming", "m"), "1-4-6/Symbols", "");
                        else if (compartment.CompartmentType.Value == CompartmentType.Tanktop &&
                            (compartment.ContentType.Value == ContentType.Crudeoil || compartment.ContentType.Value == ContentType.BilgeSlopTank))
                        {
                            zst.AddIntermediateCalc(compartment.Lbd, "1-4-6/Symbols", "");
                            zst.AddIntermediateCalc(Formatter.FormatLatex(Math.Abs(zAirPipe - compartment.Lbd.Value), "Height of air pipe, hair", "m"), "1-4-6/Symbols", "");
                            zst.AddIntermediateCalc(Formatter.FormatLatex(ppv, "Pressure relief valve, Ppv", "kN/m2"), "1-4-6/Symbols", "");
                        }
                        else if (compartment.CompartmentType.Value == CompartmentType.Cpt2 || compartment.CompartmentType.Value == CompartmentType.Cpt6)
                        {
                            zst.AddIntermediateCalc(compartment.Lbd, "1-4-6/Symbols", "");
                            zst.AddIntermediateCalc(Formatter.FormatLatex(Math.Abs(zAirPipe - compartment.Lbd.Value), "Height of air pipe, hair", "m"), "1-4-6/Symbols", "");
                            zst.AddIntermediateCalc(Formatter.FormatLatex(sectionMdl.Zbd.Value, "Z coordinate of the bulkhead deck, Z_bd", "m"), "1-4-6/Symbols", "");
                        }
                        else if (compartment.CompartmentType.Value == CompartmentType.Cpt3 || compartment.CompartmentType.Value == CompartmentType.Cpt4 ||
                        compartment.CompartmentType.Value == CompartmentType.Tank || compartment.CompartmentType.Value == CompartmentType.Cpt8
                        || compartment.CompartmentType.Value == CompartmentType.Cpt7 || compartment.CompartmentType.Value == CompartmentType.Cpt9
                        || (compartment.CompartmentType.Value == CompartmentType.Cpt11 && compartment.ContentType.Value == ContentType.HFO))
                        {
                            zst.AddIntermediateCalc(compartment.Lbd, "1-4-6/Symbols", "");
                            zst.AddIntermediateCalc(Formatter.FormatLatex(Math.Abs(zAirPipe - compartment.Lbd.Value), "Height of air pipe, hair", "m"), "1-4-6/Symbols", "");
                        }
                        else
                        {
                            zst.AddIntermediateCalc(compartment.Lbd, "1-4-6/Symbols", "");
                        }
                    }

                    Logger.Write(string.Format("Pressure (Pst) : {0}", result), EnumCategory.General, EnumPriority.Normal);
                    return result;
                });

                //Static Pressure: Psea
                sm_InternalPressureDecTable.TryAdd(InternalPressureType.Sea, (intPressure, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads) =>
                {
                    // Psea is always 0 in this table, and no load set state is touched.
                    return 0;
                });

                //Static Pressure: Pbs
                sm_InternalPressureDecTable.TryAdd(InternalPressureType.BulkHead, (intPressure, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads) =>
                {
                    double result = 0;

                    // IntPressure1's trace is cleared even when Composite.IntermediateCalc is off,
                    // before the condition, description and reference are set and the base Pbs
                    // calculation runs.
                    loadSet.IntPressure1.IntermediateCalculations = null;
                    loadSet.AddCondition(LoadingConditions.DryBulkCargoLoadedApparentWeightLoad);
                    loadSet.StaticLoad.AddPressureType(InternalStaticPressureType.Pbs);

                    if (!loadSet.IntPressure1.Description.Contains("P_bs"))
                        loadSet.IntPressure1.Description = loadSet.IntPressure1.Description + " due to dry bulk cargo, P_bs";

                    loadSet.IntPressure1.AddReference("1-4-6/2.4.2");

                    result = intPressure.StaticDryBulkCargoPressure_pbs(intermediatePressure, loadSet, compartment);

                    Logger.Write(string.Format("Pressure (Phb) : {0}", result), EnumCategory.General, EnumPriority.Normal);
                    return result;
                });

                //Static Pressure: Pfs
                sm_InternalPressureDecTable.TryAdd(InternalPressureType.Fs, (intPressure, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads) =>
                {
                    // SetModel runs before FreeSurfaceHeight is read, both as the formula input
                    // here and in the trace below.
                    SetModel(intermediatePressure.ModelId.Value);
                    double result = intPressure.CalculateInternalPressure_Pfs(intermediatePressure.LoadPoint.Z.Value, FreeSurfaceHeight.Value);

                    loadSet.StaticLoad.AddPressureType(InternalStaticPressureType.Pfs);
                    if (!loadSet.IntPressure1.Description.Contains("P_fs"))
                    {
                        loadSet.IntPressure1.Description = loadSet.IntPressure1.Description + ", P_fs";
                    }
                    loadSet.IntPressure1.AddReference("1-4-6/1.4.1");
                    if (Composite.IntermediateCalc)
                    {
                        // The trace is rebuilt from scratch, listing density, gravity, free
                        // surface height and the load point Z.
                        loadSet.IntPressure1.IntermediateCalculations = null;
                        loadSet.IntPressure1.AddIntermediateCalc(compartment.Density, "1-1-4/Table 1", "");
                        loadSet.IntPressure1.AddIntermediateCalc(Formatter.FormatLatex(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                        loadSet.IntPressure1.AddIntermediateCalc(FreeSurfaceHeight, "1-4-6/1.4.1", "");
                        loadSet.IntPressure1.AddIntermediateCalc(Formatter.FormatLatex(intermediatePressure.LoadPoint.Z.Value, "Z coordinate of the considered lcp along vertical axis, Z", "m"), "1-4-6/1.4.1", "");
                    }
                    Logger.Write(string.Format("Pressure (Pfs) : {0}", result), EnumCategory.General, EnumPriority.Normal);
                    return result;
                });

                //Dynamic Pressure: Pld
                sm_InternalPressureDecTable.TryAdd(InternalPressureType.Ld, (intPressure, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads) =>
                {
                    double result = 0;
                    double fullL = 0;
                    double fullT = 0;
                    double movedDistance = 0;
                    List<VjPoint> vertexPoints = new List<VjPoint>();

                    // Tank data is read for DataModelQuery.CurrentModelId rather than
                    // intermediatePressure.ModelId; when no matching tank is found, fullL and
                    // fullT stay 0.
                    CargoTankDHOT cargoTankDHOT = DataModelQuery.GetCargoTankDHOT(DataModelQuery.CurrentModelId);
                    CargoTank cargoTank = null;

                    BulkheadFrameTableModel bulkheadFrameTableModel = BulkheadFrameTableModelQuery.GetBulkheadFrameTableModel();

                    ContentType contentType = compartment.ContentType.Value;
                    // Same single-hull oil tanker substitution as the Pls entry; contentType feeds
                    // the fullness factors and the ballast density check below.
                    if (ShipInformation.Current.ShipType == ShipType.OilTanker && !intermediatePressure.Section.CheckIsDoubleHullShip() &&
                        compartment.CompartmentType.Value == CompartmentType.Tank && compartment.ContentType.Value == ContentType.FW)
                    {
                        contentType = ContentType.HFO;
                    }

                    CargoHold _cargoHold;

                    // With asymmetric floors, the port model's holds are searched first and the
                    // starboard list only when port has no hold whose CompartmentID equals
                    // compartment.ModelId; otherwise the bulkhead frame table's own model is
                    // searched.
                    if (bulkheadFrameTableModel.BHDFrameType.Value == BHDFrameType.AsymmetricFloors)
                        _cargoHold = CargoHoldQueryAPI.GetCargoHoldList(bulkheadFrameTableModel.AsymmetricFloors.PortModelId).FirstOrDefault(o => o.CompartmentID.Value == compartment.ModelId.Value) ??
                                    CargoHoldQueryAPI.GetCargoHoldList(bulkheadFrameTableModel.AsymmetricFloors.StarboardModelId).FirstOrDefault(o => o.CompartmentID.Value == compartment.ModelId.Value);
                    else
                        _cargoHold = CargoHoldQueryAPI.GetCargoHoldList(bulkheadFrameTableModel.ModelId).FirstOrDefault(o => o.CompartmentID.Value == compartment.ModelId.Value);

                    if (_cargoHold != null && cargoTankDHOT != null)
                    {
                        // SingleOrDefault gives null when no tank matches the hold type and throws
                        // when more than one does; nothing in this entry catches that.
                        cargoTank = cargoTankDHOT.CargoTanks.SingleOrDefault(p => p.CargoTankType.Value == _cargoHold.CargoHoldType.Value);
                    }
                    if (cargoTank != null)
                    {
                        fullL = cargoTank.FullL.Value;
                        fullT = cargoTank.FullT.Value;
                    }

                    // The reference point is stored on the compartment itself, so later readers of
                    // compartment.ReferencePoint see the value for these accelerations;
                    // movedDistance and vertexPoints come back through out parameters and are
                    // copied onto the load set.
                    compartment.ReferencePoint = CalculateReferencePoint(compartment.Vertices, acceleration.Accelerations, compartment.CenterOfGravity, out movedDistance, out vertexPoints);
                    // Each factor uses the cargo tank value, or 0 when none was found, with the
                    // reference point and load point heights and the matching acceleration factor;
                    // the results are kept on the load set and then passed to the Pld formula.
                    loadSet.Fulll.Value = CalculateFullL(intermediatePressure.AssessmentType.Value, contentType, compartment.ReferencePoint.Z.Value, intermediatePressure.LoadPoint.Z.Value, fullL, acceleration.FullLFactor.Value);
                    loadSet.Fullt.Value = CalculateFullT(intermediatePressure.AssessmentType.Value, contentType, compartment.ReferencePoint.Z.Value, intermediatePressure.LoadPoint.Z.Value, fullT, acceleration.FullTFactor.Value);
                    loadSet.ZTop.Value = ZTop.Value;
                    loadSet.MovedDistance.Value = movedDistance;
                    loadSet.VertexPoints = vertexPoints;

                    double ro = compartment.Density.Value;
                    // Water ballast under the Dry or Tropical force flag uses density 1.025
                    // regardless of the stored density; a WB tank stored at 1.0 gives ro 1.025 in
                    // those load sets and 1.0 in others.
                    if (contentType == ContentType.WB)
                    {
                        if (loadSet.ForceFlag.Value == EnumLoadSetId.Dry || loadSet.ForceFlag.Value == EnumLoadSetId.Tropical)
                        {
                            ro = 1.025;
                        }
                    }

                    result = intPressure.CalculateInternalPressure_Pld(intermediatePressure.LoadPoint, compartment.ReferencePoint, acceleration.Accelerations, hullGirderLoads.HeadingCorrectionFactor.Value,
                        intPressure.ZTop.Value, ro, loadSet.Fulll.Value, loadSet.Fullt.Value);

                    Logger.Write(string.Format("\r\nReference Point coordinates: x:{0}, y:{1}, z:{2}", compartment.ReferencePoint.X.Value, compartment.ReferencePoint.Y.Value, compartment.ReferencePoint.Z.Value), EnumCategory.General, EnumPriority.Normal);
                    Logger.Write(string.Format("Full_L:{0}, Full_T:{1}", loadSet.Fulll.Value, loadSet.Fullt.Value), EnumCategory.General, EnumPriority.Normal);

                    loadSet.DynamicLoad.AddPressureType(InternalDynamicPressureType.Pld);
                    if (!loadSet.IntPressure2.Description.Contains("P_ld"))
                        loadSet.IntPressure2.Description = loadSet.IntPressure2.Description + ", P_ld";

                    loadSet.IntPressure2.AddReference("1-4-6/1.3.1");
                    // The trace is added only while DynamicLoad has none, so the first Pld or Pfd
                    // evaluation on a load set fills it and later ones on the same load set skip
                    // it.
                    if (Composite.IntermediateCalc && loadSet.DynamicLoad.IntermediateCalculations == null)
                    {
                        AddLoadSetIntermediateCalc(loadSet, hullGirderLoads, acceleration, compartment, intermediatePressure);
                    }

                    Logger.Write(string.Format("Pressure (Pld) : {0}", result), EnumCategory.General, EnumPriority.Normal);
                    return result;
                });

                //Dynamic Pressure: Pfd
                sm_InternalPressureDecTable.TryAdd(InternalPressureType.Fe, (intPressure, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads) =>
                {
                    double result = 0;
                    double fullL = 0;
                    double fullT = 0;
                    List<VjPoint> vertexPoints = new List<VjPoint>();
                    double movedDistance = 0;

                    // Same hold and tank lookup as the Pld entry, with fullL and fullT left at 0
                    // when no tank matches.
                    CargoTankDHOT cargoTankDHOT = DataModelQuery.GetCargoTankDHOT(DataModelQuery.CurrentModelId);
                    CargoTank cargoTank = null;

                    BulkheadFrameTableModel bulkheadFrameTableModel = BulkheadFrameTableModelQuery.GetBulkheadFrameTableModel();

                    CargoHold _cargoHold;

                    if (bulkheadFrameTableModel.BHDFrameType.Value == BHDFrameType.AsymmetricFloors)
                        _cargoHold = CargoHoldQueryAPI.GetCargoHoldList(bulkheadFrameTableModel.AsymmetricFloors.PortModelId).FirstOrDefault(o => o.CompartmentID.Value == compartment.ModelId.Value) ??
                                    CargoHoldQueryAPI.GetCargoHoldList(bulkheadFrameTableModel.AsymmetricFloors.StarboardModelId).FirstOrDefault(o => o.CompartmentID.Value == compartment.ModelId.Value);
                    else
                        _cargoHold = CargoHoldQueryAPI.GetCargoHoldList(bulkheadFrameTableModel.ModelId).FirstOrDefault(o => o.CompartmentID.Value == compartment.ModelId.Value);

                    if (_cargoHold != null && cargoTankDHOT != null)
                    {
                        cargoTank = cargoTankDHOT.CargoTanks.SingleOrDefault(p => p.CargoTankType.Value == _cargoHold.CargoHoldType.Value);
                    }
                    if (cargoTank != null)
                    {
                        fullL = cargoTank.FullL.Value;
                        fullT = cargoTank.FullT.Value;
                    }

                    compartment.ReferencePoint = CalculateReferencePoint(compartment.Vertices, acceleration.Accelerations, compartment.CenterOfGravity, out movedDistance, out vertexPoints);
                    // Content type is taken straight from the compartment here, so a fresh-water
                    // tank on a single-hull oil tanker keeps FW for the fullness factors.
                    loadSet.Fulll.Value = CalculateFullL(intermediatePressure.AssessmentType.Value, compartment.ContentType.Value, compartment.ReferencePoint.Z.Value, intermediatePressure.LoadPoint.Z.Value, fullL, acceleration.FullLFactor.Value);
                    loadSet.Fullt.Value = CalculateFullT(intermediatePressure.AssessmentType.Value, compartment.ContentType.Value, compartment.ReferencePoint.Z.Value, intermediatePressure.LoadPoint.Z.Value, fullT, acceleration.FullTFactor.Value);
                    loadSet.ZTop.Value = ZTop.Value;
                    loadSet.MovedDistance.Value = movedDistance;
                    loadSet.VertexPoints = vertexPoints;

                    // Free surface parameters need the reference point Z computed above, so this
                    // step must follow the reference point calculation and precede the Pfd
                    // formula.
                    SetModel(intermediatePressure.ModelId.Value);
                    SetFreeSurfaceParameters(loadSet, compartment.ReferencePoint.Z.Value, FreeSurfaceHeight.Value);

                    result = intPressure.CalculateInternalPressure_Pfd(intermediatePressure.LoadPoint, compartment.ReferencePoint, acceleration.Accelerations, hullGirderLoads.HeadingCorrectionFactor.Value,
                        loadSet.Fulll.Value, loadSet.Fullt.Value, FreeSurfaceHeight.Value);

                    loadSet.DynamicLoad.AddPressureType(InternalDynamicPressureType.Pfd);
                    if (!loadSet.IntPressure2.Description.Contains("P_fd"))
                        loadSet.IntPressure2.Description = loadSet.IntPressure2.Description + ", P_fd";

                    loadSet.IntPressure2.AddReference("1-4-6/1.5.1");
                    if (Composite.IntermediateCalc && loadSet.DynamicLoad.IntermediateCalculations == null)
                    {
                        AddLoadSetIntermediateCalc(loadSet, hullGirderLoads, acceleration, compartment, intermediatePressure);
                    }

                    Logger.Write(string.Format("\r\nReference Point coordinates: x:{0}, y:{1}, z:{2}", compartment.ReferencePoint.X.Value, compartment.ReferencePoint.Y.Value, compartment.ReferencePoint.Z.Value), EnumCategory.General, EnumPriority.Normal);
                    Logger.Write(string.Format("Full_L:{0}, Full_T:{1}", loadSet.Fulll.Value, loadSet.Fullt.Value), EnumCategory.General, EnumPriority.Normal);
                    Logger.Write(string.Format("Pressure (Pfd) : {0}", result), EnumCategory.General, EnumPriority.Normal);
                    return result;
                });

                //Dynamic Pressure: Pbd
                sm_InternalPressureDecTable.TryAdd(InternalPressureType.BulkHead_withDynamicPressure, (intPressure, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads) =>
                {
                    double result = 0;

                    // IntPressure2's trace is cleared before the calculation runs, so the only
                    // entries left are those the pbd calculation adds when IntermediateCalc is on.
                    loadSet.IntPressure2.IntermediateCalculations = null;

                    loadSet.AddCondition(LoadingConditions.DryBulkCargoLoadedApparentWeightLoad);

                    result = intPressure.DynamicDryBulkCargoPressure_pbd(intermediatePressure, loadSet, compartment, acceleration, hullGirderLoads, loadCase, lcf);

                    loadSet.DynamicLoad.AddPressureType(InternalDynamicPressureType.Pbd);
                    // References go to both pressures: 2.4.2 for the static part on IntPressure1
                    // and 2.4.3 for the dynamic part on IntPressure2.
                    loadSet.IntPressure1.AddReference("1-4-6/2.4.2");
                    loadSet.IntPressure2.AddReference("1-4-6/2.4.3");

                    if (!loadSet.IntPressure2.Description.Contains("P_bd"))
                        loadSet.IntPressure2.Description = loadSet.IntPressure2.Description + " due to dry bulk cargo, P_bd";

                    Logger.Write(string.Format("Pressure (Pbd) : {0}", result), EnumCategory.General, EnumPriority.Normal);
                    return result;
                });

            }
        }
        /// <summary>
        /// Method to calculate dynamic dry bulk cargo pressure Pbd (kN/m2)
        /// </summary>
        /// <param name="intermediatePressure"></param>
        /// <param name="loadSet"></param>
        /// <param name="compartment"></param>
        /// <param name="acceleration"></param>
        /// <param name="hullGirderLoads"></param>
        /// <param name="loadCase"></param>
        /// <param name="lcf"></param>
        /// <returns>Double value.</returns>
        public override double DynamicDryBulkCargoPressure_pbd(IntermediatePressure intermediatePressure, LoadSet loadSet, CompartmentInformation compartment, Acceleration acceleration, HullGirderLoads hullGirderLoads, EnumLoadCase loadCase, LoadCombinationFactor lcf)
        {
            // Every local starts at 0, so a failure before the final formula makes the catch below
            // return 0.
            double pbd = 0.0D;
            double ax = 0.0D;
            double ay = 0.0D;
            double az = 0.0D;
            double xG = 0.0D;
            double yG = 0.0D;
            double fBeta = 0.0D;
            double fdc = 0.0D;
            double breadth = MainDimensions.Current.Breadth.Value;
            xG = compartment.CenterOfGravity.X.Value;
            yG = compartment.CenterOfGravity.Y.Value;
            fBeta = hullGirderLoads.HeadingCorrectionFactor.Value;
            az = acceleration.Accelerations.Z.Value;

            try
            {
                // The first loading condition fetches the used rule for the model and, when
                // present, assigns heading correction values; later conditions rebind the stored
                // values instead. The cast throws when the rule is another type, and the catch
                // below turns that into a logged error and a 0 result.
                if (loadSet.LoadingConditionIndex == 0)
                {
                    CHRuleDefine chRule = (CHRuleDefine)m_nonRuleMgr.RuleTable.GetUsedRule(intermediatePressure.ModelId.Value, true);
                    if (chRule != null)
                        AssignHeadingCorrectionFactor(chRule, intermediatePressure, loadSet, compartment);
                }
                else
                    BindCHUsedValues(intermediatePressure, compartment, loadSet);

                // For the two harbour full-load conditions, accelerations are recomputed at a
                // point with the centre of gravity's x and y and height z0, and az is read again.
                // z0 is the head height divided by 1000 plus half the cargo thickness, so 22000
                // with thickness 4 gives 24.
                if (loadSet.LoadCondition.Value == EnumLoadingCondition.FullLoad_Harbour ||
                    loadSet.LoadCondition.Value == EnumLoadingCondition.DryBulkCargo_Harbour_FullLoad)
                {
                    double z0 = PressureHeadQuery.GetNormalHeadUnderDeckHeight(m_dataQueryAPI, intermediatePressure.ModelId.Value) / 1000 + loadSet.DryBulkCargo.Thickness.Value / 2.0;

                    Point3D reference_point = new Point3D();
                    reference_point.X.Value = xG;
                    reference_point.Y.Value = yG;
                    reference_point.Z.Value = z0;

                    DHOTFull(acceleration, intermediatePressure, loadCase, lcf, reference_point);

                    az = acceleration.Accelerations.Z.Value;
                }

                // ax and ay are read only here, after any harbour recomputation; fBeta keeps the
                // value read at the top.
                ax = acceleration.Accelerations.X.Value;
                ay = acceleration.Accelerations.Y.Value;

                Logger.Write(string.Format("\r\nHeight of bulk cargo from the inner bottom to the upper surface of bulk cargo,hc: x:{0}", loadSet.DryBulkCargo.Hc.Value), EnumCategory.General, EnumPriority.Normal);

                // DryBulk assessment uses f_dc 1.0; every other assessment uses 0.5.
                fdc = intermediatePressure.AssessmentType.Value == AssessmentType.DryBulk ? 1.0 : 0.5;

                pbd = CalculateInternalPressure_Pbd(fBeta, loadSet.DryBulkCargo.UpperSurfaceZ.Value, breadth, ax, xG, intermediatePressure.LoadPoint.X.Value, ay, yG, intermediatePressure.LoadPoint.Y.Value,
                    fdc, loadSet.DryBulkCargo.Factor.Value, az, loadSet.DryBulkCargo.Density.Value, intermediatePressure.LoadPoint.Z.Value);

                // The trace is built after pbd is set, so a failure while building it is logged
                // but the computed pressure is still returned.
                if (Composite.IntermediateCalc)
                {
                    // These acceleration attributes only feed the trace; the formula above used
                    // the values read directly from acceleration.
                    DataAttribute<double> axCalc = GetLongitudinalAcceleration(acceleration, compartment.CenterOfGravity.Z);
                    DataAttribute<double> ayCalc = GetTransverseAcceleration(acceleration, compartment.CenterOfGravity.Z);
                    DataAttribute<double> azCalc = GetVerticalAcceleration(acceleration, compartment.CenterOfGravity.X, compartment.CenterOfGravity.Y);

                    loadSet.IntPressure2.AddIntermediateCalc(Formatter.FormatLatex(hullGirderLoads.HeadingCorrectionFactor.Value, "Heading correction factor, f_beta", "-"), "1-4-4/Symbols", "");
                    loadSet.IntPressure2.AddIntermediateCalc(loadSet.DryBulkCargo.UpperSurfaceZ, "1-4-6/Symbols", "");
                    loadSet.IntPressure2.AddIntermediateCalc(axCalc, "1-4-3/ 3.2.2", "");
                    loadSet.IntPressure2.AddIntermediateCalc(Formatter.FormatLatex(compartment.CenterOfGravity.X.Value, "X co-ordinate of the centre of gravity of the tank , x_G", "m"), "1-4-6/Symbols", "");
                    loadSet.IntPressure2.AddIntermediateCalc(Formatter.FormatLatex(intermediatePressure.LoadPoint.X.Value, "x- coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                    loadSet.IntPressure2.AddIntermediateCalc(ayCalc, "1-4-3/ 3.2.3", "");
                    loadSet.IntPressure2.AddIntermediateCalc(Formatter.FormatLatex(compartment.CenterOfGravity.Y.Value, "Y co-ordinate of the centre of gravity of the tank , y_G", "m"), "1-4-6/Symbols", "");
                    loadSet.IntPressure2.AddIntermediateCalc(Formatter.FormatLatex(intermediatePressure.LoadPoint.Y.Value, "y- coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                    loadSet.IntPressure2.AddIntermediateCalc(Formatter.FormatLatex(fdc, "Dry cargo factor, f_dc", "-"), "1-4-6/Symbols", "");
                    loadSet.IntPressure2.AddIntermediateCalc(loadSet.DryBulkCargo.Factor, "1-4-6/Symbols", "");
                    loadSet.IntPressure2.AddIntermediateCalc(azCalc, "1-4-3/ 3.2.4", "");
                    loadSet.IntPressure2.AddIntermediateCalc(loadSet.DryBulkCargo.Density, "1-4-6/Symbols", "");
                    loadSet.IntPressure2.AddIntermediateCalc(Formatter.FormatLatex(intermediatePressure.LoadPoint.Z.Value, "z- coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                }
            }
            catch (Exception e)
            {
                Logger.Error("Pbd calculation error", e, EnumCategory.Calc, EnumPriority.High);
            }
            return pbd;
        }

        /// <summary>
        /// Method to calculate internal pressure
        /// </summary>
        /// <param name="intPressure">Internal pressure type [Eg:Pst, Ps,Pl]</param>
        /// <param name="intermediatePressure">Contains values of intermediate pressure</param>
        /// <param name="loadSet">Contains values of LoadSet</param>
        /// <param name="compartment"></param>
        /// <returns>double value (Pressure)</returns>
        public override double CalculatePressure(InternalPressureType intPressure, IntermediatePressure intermediatePressure, LoadSet loadSet, CompartmentInformation compartment)
        {
            double result = 0;
            // Acceleration, load combination factor and hull girder loads come from the Unity
            // container, and the load case is Default; unlike the longer overload, no
            // accelerations are set for the load point here.
            var acceleration = Unity.Resolve<Acceleration>();
            EnumLoadCase loadCase = EnumLoadCase.Default;
            LoadCombinationFactor lcf = Unity.Resolve<LoadCombinationFactor>();
            HullGirderLoads hullGirderLoads = Unity.Resolve<HullGirderLoads>();

            // A pressure type without an entry gives 0 instead of reaching the table lookup.
            if (sm_InternalPressureDecTable.ContainsKey(intPressure))
            {
                result = sm_InternalPressureDecTable[intPressure](this, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads);
            }

            return result;
        }

        /// <summary>
        /// Method to calculate internal pressure
        /// </summary>
        /// <param name="intPressure">Internal pressure type [Eg:Pst, Ps,Pl]</param>
        /// <param name="intermediatePressure">Contains values of intermediate pressure</param>
        /// <param name="loadSet">Contains values of LoadSet</param>
        /// <param name="compartment"></param>
        /// <returns>double value (Pressure)</returns>
        public override double CalculatePressure(InternalPressureType intPressure, IntermediatePressure intermediatePressure, LoadSet loadSet, CompartmentInformation compartment, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads)
        {
            double result = 0;

            // Accelerations are set for the assessment type, load case, factor and load point x
            // against the ship length before dispatch, so every entry, static ones included,
            // receives them.
            acceleration.SetAccelerationsFor_Ld_Fd_Assessment(intermediatePressure.AssessmentType.Value, loadCase, lcf, intermediatePressure.LoadPoint.X.Value, MainDimensions.Current.Length.Value);

            // There is no key check here, so the requested type must have an entry in the table.
            result = sm_InternalPressureDecTable[intPressure](this, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads);

            return result;
        }


        /// <summary>
        /// Method to calculate tank testing pressure Pst
        /// </summary>
        /// <param name="compartmentType">Compartment type</param>
        /// <param name="contentType">content type</param>
        /// <param name="z"></param>
        /// <param name="ztop"></param>
        /// <param name="zbd"></param>
        /// <param name="hair"></param>
        /// <param name="ppv"></param>
        /// <param name="zh"></param>
        /// <param name="connectedCount"></param>
        /// <param name="zst"></param>
        /// <returns></returns>
        public override double TankTestingPressure_Pst(CompartmentType compartmentType, ContentType contentType, double z, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount, out double zst)
        {
            double pTisl = 0;
            zst = 0;

            // Arguments are reordered for the base formula, with ztop, zbd, hair, ppv and zh
            // before z, and zst is filled by the base call.
            pTisl = CalculateInternalPressure_Pst(compartmentType, contentType, ztop, zbd, hair, ppv, zh, z, connectedCount, out zst);

            return pTisl;
        }

        /// <summary>
        /// Function checks for acceleration correction factor and resets when necessary
        /// </summary>
        /// <param name="loadset">load-set</param>
        /// <param name="z0">n/2</param>
        /// <param name="zfd">z</param>
        private void AccelerationCorrectionFactorCheck(LoadSet loadset, double z0, double zfd)
        {
            // Both fullness factors become 1 only when the scenario is neither WBEmpty nor FDFC
            // and zfd lies above z0; zfd 12 with z0 10 in another scenario resets them, while zfd
            // 8 leaves them unchanged.
            if (loadset.LoadScenario.Value != EnumDesignLoadScenario.WBEmpty
                && loadset.LoadScenario.Value != EnumDesignLoadScenario.FDFC && zfd > z0)
            {
                loadset.Fulll.Value = 1;
                loadset.Fullt.Value = 1;
            }
        }
    }
}
