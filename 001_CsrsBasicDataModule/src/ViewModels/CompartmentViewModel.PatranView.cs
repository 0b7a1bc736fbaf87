/*
 * Links the compartment editor with a Patran session over a socket service. On setup, cargo and
 * ballast compartments are classed by the bulkhead at their start frame. The ship outline and the
 * cargo compartments are then sent as '|'-separated command strings, ending with a tile command.
 * Incoming socket messages flow the other way: a picked position sets the start or end frame of
 * the selected compartment, and a picked range marks matching rows in the grid as selected.
 */
using System;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using System.Text;
using System.Windows;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Events;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class CompartmentViewModel : BaseViewModel
    {
        #region Private Methods
        private void IntializeCargoTab()
        {
            // The list is built once up front, so a compartment whose type changes below is still
            // visited in this pass. Compartments of other tank types are never touched.
            var objects = m_compartmentInformationModel.CompInfoColl.Where(p => (p.CompartmentTankType.Value == CompartmentTankType.Cargo) || (p.CompartmentTankType.Value == CompartmentTankType.Ballast)).ToList();

            if (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
            {
                int previd;
                ObservableCollectionExtention<BHDInformationDHOT> bulkHeads = BulkheadInformationModel.Instance.BhdDHOTInfoColl;
                BHDInformationDHOT currentBulkHead = null;
                // previd holds the Id of the cargo last handed out, so unnamed ballast
                // compartments take cargo names in turn. Starting at 0 means the sequence begins
                // with the first cargo whose Id is above 0.
                previd = 0;
                foreach (CompartmentInformation comp in objects)
                {

                    // A compartment is matched to the bulkhead whose frame number equals its start
                    // frame. With no such bulkhead, the compartment keeps its current type and
                    // name.
                    currentBulkHead = bulkHeads.FirstOrDefault(p => p.FrameNumber.Value == comp.StartFrame.Nvalue);
                    if (currentBulkHead != null)
                    {
                        // A plane or corrugated bulkhead marks a cargo compartment, and any other
                        // bulkhead type makes it ballast.
                        if (currentBulkHead.TypeOfBulkHead.Value != BulkHeadType.PlaneBHD && currentBulkHead.TypeOfBulkHead.Value != BulkHeadType.CorrugatedBHD)
                        {
                            comp.CompartmentTankType.Value = CompartmentTankType.Ballast;
                            // Names that are already set are kept, so only compartments with empty
                            // names advance the cargo sequence.
                            if (string.IsNullOrEmpty(comp.CompartmentName.Value))
                            {
                                // This takes the first cargo after the one used last, and the
                                // first cargo again after the last. With cargos 1, 2 and 3 it
                                // gives 1, 2, 3, 1. If Cargos is empty, the Pid is left empty.
                                Cargos previousCargo = Cargos.FirstOrDefault(p => p.Id > previd) ?? Cargos.FirstOrDefault();
                                previd = previousCargo?.Id ?? 0;

                                comp.CompartmentName.Value = previousCargo?.PatranID;
                            }
                        }
                        else
                        {
                            comp.CompartmentTankType.Value = CompartmentTankType.Cargo;
                        }
                    }
                }
            }
            // This check is separate from the one above and reads ShipType rather than
            // RuleEngineShipType. The steps are the same but use the ordinary bulkhead collection,
            // and previd restarts at 0.
            if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
            {
                int previd;
                ObservableCollectionExtention<BulkheadInformation> bulkHeads = BulkheadInformationModel.Instance.BHDInfoColl;
                BulkheadInformation currentBulkHead = null;
                previd = 0;
                foreach (CompartmentInformation comp in objects)
                {
                    currentBulkHead = bulkHeads.FirstOrDefault(p => p.FrameNumber.Value == comp.StartFrame.Nvalue);
                    if (currentBulkHead != null)
                    {
                        if (currentBulkHead.TypeOfBulkHead.Value != BulkHeadType.PlaneBHD && currentBulkHead.TypeOfBulkHead.Value != BulkHeadType.CorrugatedBHD)
                        {
                            comp.CompartmentTankType.Value = CompartmentTankType.Ballast;
                            if (string.IsNullOrEmpty(comp.CompartmentName.Value))
                            {
                                Cargos previousCargo = Cargos.FirstOrDefault(p => p.Id > previd) ?? Cargos.FirstOrDefault();
                                previd = previousCargo?.Id ?? 0;
                                comp.CompartmentName.Value = previousCargo?.PatranID;
                            }
                        }
                        else
                        {
                            comp.CompartmentTankType.Value = CompartmentTankType.Cargo;
                        }
                    }
                }
            }

        }
        private void IntializePatranCompartmentView()
        {
            // Types are classed before plotting, because PlotCargoCompartment sends only
            // compartments typed Cargo.
            IntializeCargoTab();

            PlotShip();
            PlotComparments();
        }
        /// <summary>
        /// The two checks are independent, so a message containing both markers runs both handlers,
        /// and a message with neither is ignored.
        /// </summary>
        private void m_socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            if (e.Message.Contains("SelectDefinedCompartment"))
            {
                SetFrameNumber(e.Message);
            }
            if (e.Message.Contains("SelectCompartmentRange"))
            {
                SelectRowsInGrid(e.Message);
            }
        }

        /// <summary>
        /// Only messages with exactly four '|'-separated parts are used, and the second part is the
        /// position. If that part fails to parse, result stays 0 and matches any frame whose
        /// DistanceFromAE rounds to 0.
        /// </summary>
        private void SetFrameNumber(string message)
        {
            string[] tempMessage = message.Split('|');
            if (tempMessage != null && tempMessage.Count() == 4)
            {
                double result;
                Double.TryParse(tempMessage[1], out result);
                // Both sides are rounded to three decimals before comparing, so 12.3456 and
                // 12.3461 both become 12.346 and match.
                FrameLocation frame = FrameTableModel.Instance.FLCollection.FirstOrDefault(p => Math.Round(p.DistanceFromAE.Value, 3) == Math.Round(result, 3));
                if (frame != null && m_SelectedComp != null){
                    // The two flags are checked independently, so when both are set the start and
                    // end frame get the same frame number.
                    if (m_bStartFrame)
                    {
                        m_SelectedComp.StartFrame.Value = frame.FrameNumber.Value;
                        
                    }
                    if (m_bEndFrame)
                    {
                        m_SelectedComp.EndFrame.Value = frame.FrameNumber.Value;
                        
                    }
                }
            }
        }
        private void SelectRowsInGrid(string message)
        {
            // The first two parts are skipped, and parts from the third onward are compartment
            // ids.
            var commands = message.Split('|');
            // Dispatcher.Invoke runs these property changes on the UI thread, whatever thread
            // raises the socket message.
            Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    IsDefinedCompartment = false;
                                }));
            for (var i = 2; i < commands.Length; i++)
            
                {

                // Convert.ToInt32 throws on a part that is not an integer, and SingleOrDefault
                // throws if two compartments share the id. Ids with no match are skipped.
                var comp = CompartmentCollection.SingleOrDefault(item => item.CompartmentID.Value == Convert.ToInt32(commands[i]));
                if (comp != null)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    comp.IsSelected = true;
                                }));

                }

            }
        }
        private void PlotShip()
        {
            // The resulting command reads 'csrs_comp_utils.construct|type|depth|draught|length|',
            // with a trailing pipe after the last value.
            var sb = new StringBuilder("csrs_comp_utils.construct|");
            sb.Append(GetShipTypeForPatran() + "|");
            sb.Append(root.PrincipleParticularsModel.MouldedDepth.Value + "|");
            sb.Append(root.PrincipleParticularsModel.ScantlingDraught.Value + "|");
            sb.Append(root.PrincipleParticularsModel.LengthBetweenPerpendiculars.Value + "|");
            m_socketServices.SendCommand(sb.ToString());
        }
        private string GetShipTypeForPatran()
        {
            // The program's ship type for Patran, sent as its number.
            return ((int)ModelManager.DetermineShipTypeForPatran()).ToString();

        }
        private void PlotFrames()
        {
            // Each frame is added as 'number,distance|', with the distance rounded to three
            // decimals. For example, frame 12 at 8.40012 gives '12,8.4|'.
            var sb = new StringBuilder("csrs_comp_utils.load_frames|");
            foreach (var frame in root.FrameTableModel.FLCollection)
            {
                sb.AppendFormat("{0}|", Convert.ToString(frame.FrameNumber.Value) + "," + Math.Round(frame.DistanceFromAE.Value, 3));
            }
            m_socketServices.SendCommand(sb.ToString());
        }
        private void PlotBulkheads()
        {
            var sb = new StringBuilder("csrs_comp_utils.load_bulkheads|");
            // The DHOT bulkhead collection is used only when the rule engine ship type is DHOT.
            // Each bulkhead is sent as the FramePosition of its frame number followed by ',0,0'.
            if (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
            {
                foreach (var bulkheads in root.BulkheadInformationModel.BhdDHOTInfoColl)
                {
                    sb.AppendFormat("{0}|", Convert.ToString(FramePosition(bulkheads.FrameNumber.Value)) + ",0,0");
                }
            }
            else
            {
                foreach (var bulkheads in root.BulkheadInformationModel.BHDInfoColl)
                {
                    sb.AppendFormat("{0}|", Convert.ToString(FramePosition(bulkheads.FrameNumber.Value)) + ",0,0");
                }
            }
            m_socketServices.SendCommand(sb.ToString());
        }
        private void PlotComparments()
        {
            // Only DHOTWithCorr, DHOTWithoutCorr and BulkCarrier get cargo compartments drawn,
            // while the tile command is sent for every ship type.
            switch (Csrs.Common.AppContext.Current.ShipType)
            {
                case ShipType.DHOTWithCorr:
                case ShipType.DHOTWithoutCorr:
                case ShipType.BulkCarrier:
                    PlotCargoCompartment();
                    break;
                default:
                    break;
            }
            ResizePatran();
        }
        private void ResizePatran()
        {
            // The command carries only its name and a trailing pipe, with no arguments.
            var sb = new StringBuilder("csrs_graphics_utils.tile|");
            m_socketServices.SendCommand(sb.ToString());
        }
        private void PlotCargoCompartment()
        {
            var isValidCompartment = false;
            var sb = new StringBuilder("csrs_comp_cargo.construct|");
            // Only compartments that pass IsValid and are typed Cargo are sent, each as
            // 'name,start,end,cargoId|'.
            foreach (var comp in m_compartmentInformationModel.CompInfoColl)
            {
                if (comp.IsValid() && comp.CompartmentTankType.Value == CompartmentTankType.Cargo)
                {
                    isValidCompartment = true;
                    sb.AppendFormat("{0},{1},{2},", comp.CompartmentName.Value, FramePosition(comp.StartFrame.Value).ToString(), FramePosition(comp.EndFrame.Value).ToString());
                    // The cargo id is looked up from the compartment's hold.
                    sb.Append(GetCargoId(comp.CompartmentName.Value) + "|");
                }
            }
            // With no qualifying compartment a second pipe is added, so the command sent is
            // 'csrs_comp_cargo.construct||'.
            if (!isValidCompartment)
                sb.Append("|");
            m_socketServices.SendCommand(sb.ToString());
        }

        #endregion Private Methods
    }
}
