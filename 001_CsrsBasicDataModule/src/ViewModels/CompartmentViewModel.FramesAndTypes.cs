/*
 * Fills in frame and bulkhead data for single compartments and rebuilds the list of compartment
 * types offered for the selected header tab. ProcessFrames copies frame-from and frame-to numbers
 * from the iDList entry that matches the cargo id and tags them as calculated. It then looks up
 * each frame in ModelManager.FrameLocation to set the real anchorage positions, and on tankers it
 * also attaches the start and end bulkheads. ProcessFramesForBallastAndSpaces does only the
 * frame-location lookup. When SelectedHeader changes, the handler rebuilds Compartmenttypes,
 * refreshes the compartments and calls TankSpaceCommand(0, 0) if the tab has no compartments of
 * its kind.
 */
namespace Csrs.BasicDataModule.ViewModels
{
    #region using

    using Microsoft.Practices.Unity;

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;
    using Csrs.Common;
    using Csrs.Common.StructuralObjects;

    #endregion

    public partial class CompartmentViewModel : BaseViewModel
    {
        /// <summary>
        /// Method to process the frames
        /// </summary>
        /// <param name="p_Index">The sequence number index</param>
        private void ProcessFrames(int p_Index)
        {
            // p_Index is used both as the Cargo_id matched in iDList and as the position in
            // CompartmentInformation, so the two numberings must line up for the right compartment
            // to be updated.
            var idxId = iDList.FirstOrDefault(p=>p.Cargo_id == p_Index);
            m_compartmentInformationModel.CompartmentInformation[p_Index].Frame_From.Value =
                idxId.Frame_From;
            // Each copied frame number is tagged with EnumInputType.Calculation right after its
            // value is set.
            m_compartmentInformationModel.CompartmentInformation[p_Index].Frame_From.InputType =
                EnumInputType.Calculation;
            m_compartmentInformationModel.CompartmentInformation[p_Index].Frame_To.Value =
                idxId.Frame_To;
            m_compartmentInformationModel.CompartmentInformation[p_Index].Frame_To.InputType =
                EnumInputType.Calculation;
            // The Any guard keeps First from throwing when no frame location matches. With no
            // match, FrameFrom keeps whatever value it already held.
            if (ModelManager.FrameLocation.Any(x => x.Frame_ID.Equals(m_compartmentInformationModel.CompartmentInformation[p_Index].Frame_From)))
            {
                FrameLocation frameLocation = ModelManager.FrameLocation.First(x => x.Frame_ID.Equals(m_compartmentInformationModel.CompartmentInformation[p_Index].Frame_From));
                m_compartmentInformationModel.CompartmentInformation[p_Index].FrameFrom.Value =
                        frameLocation.GetFrameAchorageRealValue().Value;
            }

            // This is the same guarded lookup for the end frame: FrameTo changes only when a
            // FrameLocation with a matching Frame_ID exists.
            if (ModelManager.FrameLocation.Any(x => x.Frame_ID.Equals(m_compartmentInformationModel.CompartmentInformation[p_Index].Frame_To)))
            {
                FrameLocation frameLocation = ModelManager.FrameLocation.First(x => x.Frame_ID.Equals(m_compartmentInformationModel.CompartmentInformation[p_Index].Frame_To));
                m_compartmentInformationModel.CompartmentInformation[p_Index].FrameTo.Value =
                        frameLocation.GetFrameAchorageRealValue().Value;
            }

            // Bulkheads are resolved only for tankers. For every other ship type, StartBulkHead
            // and EndBulkHead are left as they were.
            if (ModelManager.Ship.Shiptype == ShipType.Tanker)
            {
                // If several bulkheads share this Header value, First picks the earliest one in
                // ModelManager.BulkheadInformation.
                if (ModelManager.BulkheadInformation.Any(p => p.Header == idxId.Header_id))
                {
                    m_compartmentInformationModel.CompartmentInformation[p_Index].StartBulkHead =
                        ModelManager.BulkheadInformation.First(p => p.Header == idxId.Header_id);
                }

                // Footer_id is matched against the bulkhead's Header field, the same field used
                // for the start bulkhead.
                if (ModelManager.BulkheadInformation.Any(p => p.Header == idxId.Footer_id))
                {
                    m_compartmentInformationModel.CompartmentInformation[p_Index].EndBulkHead =
                        ModelManager.BulkheadInformation.First(p => p.Header == idxId.Footer_id);
                }
            }
        }

        /// <summary>
        /// Unlike ProcessFrames, this reads the Frame_From and Frame_To already stored on the
        /// compartment. It does not touch iDList, InputType or bulkheads, and FrameFrom or FrameTo
        /// stays unchanged when no frame location matches.
        /// </summary>
        private void ProcessFramesForBallastAndSpaces(int p_Index)
        {
            if (ModelManager.FrameLocation.Any(x => x.Frame_ID.Equals(m_compartmentInformationModel.CompartmentInformation[p_Index].Frame_From)))
            {
                FrameLocation frameLocation = ModelManager.FrameLocation.First(x => x.Frame_ID.Equals(m_compartmentInformationModel.CompartmentInformation[p_Index].Frame_From));
                m_compartmentInformationModel.CompartmentInformation[p_Index].FrameFrom.Value =
                        frameLocation.GetFrameAchorageRealValue().Value;
            }

            if (ModelManager.FrameLocation.Any(x => x.Frame_ID.Equals(m_compartmentInformationModel.CompartmentInformation[p_Index].Frame_To)))
            {
                FrameLocation frameLocation = ModelManager.FrameLocation.First(x => x.Frame_ID.Equals(m_compartmentInformationModel.CompartmentInformation[p_Index].Frame_To));
                m_compartmentInformationModel.CompartmentInformation[p_Index].FrameTo.Value =
                        frameLocation.GetFrameAchorageRealValue().Value;
            }
        }

        /// <summary>
        /// Method to listen the change of property in view model.
        /// </summary>
        /// <param name="sender">Reference to the sender</param>
        /// <param name="e">Reference to the event argument</param>
        private void CompartmentViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // The property is matched by its string name, so the literal must stay in step with
            // the SelectedHeader property's name.
            if (e.PropertyName.Equals("SelectedHeader"))
            {
                // The type list is rebuilt before the compartments are updated, so both reflect
                // the newly selected header.
                PrepareCompartmentType();
                UpdateCompartmentsForSelectedHeader();

                // Headers 0, 1 and 2 are paired with CargoTank, SlopTank and Ballast counts. For
                // example, with SelectedHeader 1 and no slop tank entries, TankSpaceCommand(0, 0)
                // runs and the handler returns. Other header values, or a tab that has entries,
                // fall through with nothing more done.
                if (m_compartmentInformationModel.CompartmentInformation.Where(x => x.HID.GetNoType() == CompartmentTankType.CargoTank).Count() == 0 && SelectedHeader == 0)
                {
                    TankSpaceCommand(0, 0);
                    return;
                }
                else if (m_compartmentInformationModel.CompartmentInformation.Where(x => x.HID.GetNoType() == CompartmentTankType.SlopTank).Count() == 0 && SelectedHeader == 1)
                {
                    TankSpaceCommand(0, 0);
                    return;
                }
                else if (m_compartmentInformationModel.CompartmentInformation.Where(x => x.HID.GetNoType() == CompartmentTankType.Ballast).Count() == 0 && SelectedHeader == 2)
                {
                    TankSpaceCommand(0, 0);
                    return;
                }
            }
        }
        
        /// <summary>
        /// Clearing first makes each header switch start from an empty list, and the early returns
        /// stop later branches from adding more. Tanker with header 0 gets load types, bulk or ore
        /// carrier with header 0 gets cargo and slop, header 1 gets a ballast list by ship type,
        /// and header 2 gets spaces. Any other combination leaves the list empty.
        /// </summary>
        private void PrepareCompartmentType()
        {
            Compartmenttypes.Clear();
            if (ModelManager.Ship.Shiptype == ShipType.Tanker && SelectedHeader == 0)
            {
                Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.Light, "Light"));
                Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.LightandBallast, "Light and Ballast"));
                // The heavy variants are added only when the class notation is not OT, so an OT
                // tanker on header 0 ends up with two entries instead of four.
                if (ModelManager.Ship.MELVENIXClassNotation != EnumClassNotation.OT)
                {
                    Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.Heavy, "Heavy"));
                    Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.HeavyandBallast, "Heavy and Ballast"));
                }
                return;
            }

            // This branch returns only for header 0. Bulk and ore carriers on other headers
            // continue to the checks below.
            if (ModelManager.Ship.Shiptype == ShipType.BulkCarrier || ModelManager.Ship.Shiptype == ShipType.OreCarrier)
            {
                if (SelectedHeader == 0)
                {
                    Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.CargoTanks, "Cargo Tank"));
                    Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.Slop, "Slop Tank"));
                    return;
                }
            }

            // Tankers on header 1 receive the eight-entry list built by PrepareBallastTankTypeBC.
            if (ModelManager.Ship.Shiptype == ShipType.Tanker && SelectedHeader == 1)
            {
                PrepareBallastTankTypeBC();
                return;
            }

            // Bulk and ore carriers on header 1 receive the nine-entry list built by
            // PrepareBallastTankTypeOT.
            if (ModelManager.Ship.Shiptype == ShipType.BulkCarrier || ModelManager.Ship.Shiptype == ShipType.OreCarrier)
            {
                if (SelectedHeader == 1)
                {
                    PrepareBallastTankTypeOT();
                    return;
                }
            }

            // Header 2 is reached for any ship type that did not return earlier, so every ship
            // type gets the same spaces list.
            if (SelectedHeader == 2)
            {
                PrepareSpacesTypes();
                return;
            }
        }

        /// <summary>
        /// Appends eight ballast tank types without clearing, relying on PrepareCompartmentType to
        /// have emptied the list first.
        /// </summary>
        private void PrepareBallastTankTypeBC()
        {
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.DoubleBottomTanks, "Double Bottom Tank"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.HopperSideTanks, "Hopper Side Tank"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.TopSideTanks, "Top Side Tank"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.JShapeTanks, "J-Shape Tank"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.DoubleSideTanks, "Double Side Tank"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.ForeAftPeakTank, "Fore and Aft Peak Tank"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.Others, "Other"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.ConnectedTanks, "Connected Tank"));
        }

        /// <summary>
        /// Appends the same eight entries as PrepareBallastTankTypeBC, in the same order, plus
        /// U-Shape Tank at the end.
        /// </summary>
        private void PrepareBallastTankTypeOT()
        {
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.DoubleBottomTanks, "Double Bottom Tank"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.HopperSideTanks, "Hopper Side Tank"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.TopSideTanks, "Top Side Tank"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.JShapeTanks, "J-Shape Tank"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.DoubleSideTanks, "Double Side Tank"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.ForeAftPeakTank, "Fore and Aft Peak Tank"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.Others, "Other"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.ConnectedTanks, "Connected Tank"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.UShapeTanks, "U-Shape Tank"));
        }

        /// <summary>
        /// Appends five space types. The Others entry uses the same enum value as the ballast
        /// lists' Other entry but shows the label "Others".
        /// </summary>
        private void PrepareSpacesTypes()
        {
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.PipeTunnel, "Pipe Tunnel"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.DuctKeel, "Duct Keel"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.ChainLocker, "Chain Locker"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.Cofferdams, "Cofferdams"));
            Compartmenttypes.Add(new KeyValuePair<Compartmenttype, string>(Compartmenttype.Others, "Others"));
        }
    }
}
