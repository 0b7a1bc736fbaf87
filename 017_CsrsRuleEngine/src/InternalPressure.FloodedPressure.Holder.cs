/*
 * Calculates the dynamic internal pressure P_ld of a compartment for one load set. It picks the
 * content type (a void compartment on a bulk ship, where the load is not loose bulk, is treated as
 * part filled) and finds the cargo hold in the bulkhead frame table and its tank in the DHOT
 * table. The tank's packing area ratio and aft bulkhead area feed the longitudinal and transverse
 * fill factors. Those factors, the pressure points and the density go into
 * CalculatePressureDynamic. Intermediate values are stored on loadSet along the way.
 */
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

namespace Csrs.RuleEngine
{
    public partial class InternalPressure
    {
        /// <summary>
        /// Date: 2022/08/22
        /// Description: calculate P_ld - 1-4-6/1.3.1
        /// </summary>
        /// <param name="intPressure">'InternalPressure' parent instance</param>
        /// <param name="intermediatePressure">IntermediatePressure instance</param>
        /// <param name="loadSet">LoadSet instance</param>
        /// <param name="acceleration">Acceleration instance</param>
        private double ComputeLdPressure(
            InternalPressure intPressure,
            IntermediatePressure intermediatePressure,
            LoadSet loadSet,
            CompartmentInformation compartment,
            Acceleration acceleration,
            EnumLoadCase loadCase,
            LoadCombinationFactor lcf,
            HullGirderLoads hullGirderLoads)
        {
            // The matcher's predicates read compartment, and IsTankInHold also reads _cargoHold.
            // So the compartment is set here, and the hold is set before the tank search.
            var pressureCalc = new HoldCompartmentMatcher();
            pressureCalc.compartment = compartment;

            // These stay 0 when no hold or tank is found, and those zeros are then passed to the
            // fill factors.
            double P_fv = 0;
            double packingAreaRatio = 0;
            double Afa = 0;
            double Aa = 0;
            List<VjPoint> vjPoints = new List<VjPoint>();

            CargoTankDHOT cargoTankDHOT = ReferenceTable.Instance.CargoTankDHOT;
            CargoTank cargoTank = null;

            BulkheadFrameTableModel BHDFrame = ReferenceTable.BulkheadFrameTable;

            var pressureType = pressureCalc.compartment.Cargo.ContentType;
            if (Modeler.Modeler.sm_Model.ShipType == ShipType.Bulk && !intermediatePressure.Load.isBulkLose && pressureCalc.compartment.Definition.CompartmentType == CompartmentType.Void && pressureCalc.compartment.Cargo.ContentType == ContentType.Void)
            {
                pressureType = ContentType.PartFilled;
            }

            if (BHDFrame.Settings.FrameType == BHDFrameType.TTB)
            {
                // For TTB frames the aft section is searched only when the forward section returns
                // null.
                pressureCalc._cargoHold = BHDFrame.Sections.Forward.CargoHolds.FirstOrDefault(pressureCalc.IsHoldInCompartment) ??
                                          BHDFrame.Sections.Aft.CargoHolds.FirstOrDefault(pressureCalc.IsHoldInSameCompartment);
            }
            else
            {
                pressureCalc._cargoHold = BHDFrame.Holds.CargoHolds.FirstOrDefault(pressureCalc.IsHoldInCompartmentGroup);
            }

            if (pressureCalc._cargoHold != null && cargoTankDHOT != null)
            {
                // SingleOrDefault returns null when no tank matches and throws if more than one
                // does.
                cargoTank = cargoTankDHOT.CargoTanks.SingleOrDefault(pressureCalc.IsTankInHold);
            }

            if (cargoTank != null)
            {
                packingAreaRatio = cargoTank.PackingArea.Value;
                Afa = cargoTank.AftBHDArea.Value;
            }

            // Overwrites compartment.Area. Aa and vjPoints come back as out values and are stored
            // on loadSet below.
            pressureCalc.compartment.Area = CalculatePressurePoints(pressureCalc.compartment.Geometry, acceleration.Evaluation, pressureCalc.compartment.SoundingPipeArea,
                out Aa, out vjPoints);

            // Both fill factors must be stored before P_fv, which reads them back from loadSet.
            loadSet.Fulll.Value = CalculateFullLongitudinal(
                intermediatePressure.LCB.Position,
                pressureType,
                pressureCalc.compartment.ReferencePoint.Z.Value,
                intermediatePressure.LCP.Z.Value,
                packingAreaRatio,
                acceleration.Ax.Value);
            loadSet.Fullt.Value = CalculateFullTransverse(
                intermediatePressure.LCB.Position,
                pressureType,
                pressureCalc.compartment.ReferencePoint.Z.Value,
                intermediatePressure.LCP.Z.Value,
                Afa,
                acceleration.Ay.Value);
            // loadSet records this instance's overflow height, while the pressure call reads
            // intPressure's.
            loadSet.OverflowHeight.Value = OverflowHeight.Value;
            loadSet.Aa.Value = Aa;
            loadSet.VjPoints = vjPoints;

            double rho = pressureCalc.compartment.Density.Value;
            // Ballast in LS5 or LS7 uses 1.025. Every other case keeps the compartment density.
            if (pressureType == ContentType.Ballast)
            {
                if (loadSet.Definition.LoadSetId == EnumLoadSetId.LS5 || loadSet.Definition.LoadSetId == EnumLoadSetId.LS7)
                {
                    rho = 1.025;
                }
            }

            P_fv = intPressure.CalculatePressureDynamic(
                intermediatePressure.LCP,
                pressureCalc.compartment.ReferencePoint,
                acceleration.Evaluation,
                hullGirderLoads.Draught.Value,
                intPressure.OverflowHeight.Value,
                rho,
                loadSet.Fulll.Value,
                loadSet.Fullt.Value);

            Log.AddDebug($"\r\nReference Point coordinates: x:{pressureCalc.compartment.ReferencePoint.X.Value},"
                + $" y:{pressureCalc.compartment.ReferencePoint.Y.Value}, z:{pressureCalc.compartment.ReferencePoint.Z.Value}",
                EnumCategory.General, EnumPriority.Low);
            Log.AddDebug($"Full_L:{loadSet.Fulll.Value}, Full_T:{loadSet.Fullt.Value}",
                EnumCategory.General, EnumPriority.Low);

            loadSet.IntPressure2.AddTraceUsage(InternalDynamicPressureType.PldX);

            loadSet.Pld.Document("1-4-6/1.3.1");
            // The check stops ", P_ld" being appended again on repeat calls. Example: "P" becomes
            // "P, P_ld" and then stays so.
            if (!loadSet.Pld.Symbol.Contains("P_ld"))
            {
                loadSet.Pld.Symbol = loadSet.Pld.Symbol + ", P_ld";
            }

            // The impact special cases run only in intermediate-calculation mode while
            // IntPressure2 has no trail.
            if (Composite.IntermediateCalc == true && loadSet.IntPressure2.Trail == null)
            {
                DynamicPressureForImpactSpecialLoadCases_1_2_9(loadSet, hullGirderLoads, acceleration, pressureCalc.compartment, intermediatePressure);
            }
            Log.AddDebug($"Pressure (Pld) : {P_fv}", EnumCategory.General, EnumPriority.Low);
            // The method sets Pld's reference and symbol but not its value; the pressure is handed
            // back to the caller.
            return P_fv;
        }
    }
}
