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
            // Only rows already marked as cargo compartments or ballast tanks are reclassified.
            // Tanks of any other type keep their type, even when a bulkhead stands at their aft
            // end.
            var objects = m_compartmentInformationModel.CompartmentData.Where(p => (p.TypeOfTank.Value == CompartmentTankType.Compartment) || (p.TypeOfTank.Value == CompartmentTankType.BallastTank)).ToList();

            // The tanker and bulk branches differ only in the bulkhead list they search. Tankers
            // use BhdsDHOT, whose type field is BHDType, while bulk carriers use Bhds, whose type
            // field is BulkHeadType.
            if ((ShipInformation.Current.ShipType) == ShipType.Tanker)
            {
                int previd;
                ObservableCollectionExtention<BHDInformationDHOT> bulkHeads = BulkheadModel.Fixed.BhdsDHOT;
                BHDInformationDHOT currentBulkHead = null;
                previd = 0;
                foreach (CompartmentInformation comp in objects)
                {

                    // A bulkhead is matched by exact equality of its position with the
                    // compartment's aft end. If none matches, the compartment's type and Pid are
                    // left as they are.
                    currentBulkHead = bulkHeads.FirstOrDefault(p => p.RelativeLongPostion == comp.AftEnd);
                    if (currentBulkHead != null)
                    {
                        // Any bulkhead type other than plane or corrugated makes the compartment a
                        // ballast tank.
                        if (currentBulkHead.BHDType.Value != BulkHeadType.PlaneBHD && currentBulkHead.BHDType.Value != BulkHeadType.CorrugatedBHD)
                        {
                            comp.TypeOfTank.Value = CompartmentTankType.BallastTank;
                            if (string.IsNullOrEmpty(comp.Pid.Value))
                            {
                                // This takes the first cargo whose Id differs from the one used
                                // last. With cargos 1, 2 and 3 it alternates 1, 2, 1, 2 and never
                                // reaches 3. If Cargos is empty, previousCargo is null and the
                                // next line throws.
                                Cargos previousCargo = Cargos.FirstOrDefault(p => p.Id != previd);
                                previd = previousCargo.Id;

                                // The Pid is filled only when it is empty, so a value already set
                                // by the user is kept.
                                comp.Pid.Value = previousCargo.PatranID;
                            }
                        }
                        else
                        {
                            comp.TypeOfTank.Value = CompartmentTankType.Compartment;
                        }
                    }
                }
            }
            if (ShipInformation.Current.ShipType == ShipType.Bulk)
            {
                int previd;
                ObservableCollectionExtention<BulkheadInformation> bulkHeads = BulkheadModel.Fixed.Bhds;
                BulkheadInformation currentBulkHead = null;
                previd = 0;
                foreach (CompartmentInformation comp in objects)
                {
                    currentBulkHead = bulkHeads.FirstOrDefault(p => p.RelativeLongPostion == comp.AftEnd);
                    if (currentBulkHead != null)
                    {
                        if (currentBulkHead.BulkHeadType.Value != BulkHeadType.PlaneBHD && currentBulkHead.BulkHeadType.Value != BulkHeadType.CorrugatedBHD)
                        {
                            comp.TypeOfTank.Value = CompartmentTankType.BallastTank;
                            if (string.IsNullOrEmpty(comp.Pid.Value))
                            {
                                Cargos previousCargo = Cargos.FirstOrDefault(p => p.Id != previd);
                                previd = previousCargo.Id;
                                comp.Pid.Value = previousCargo.PatranID;
                            }
                        }
                        else
                        {
                            comp.TypeOfTank.Value = CompartmentTankType.Compartment;
                        }
                    }
                }
            }

        }
        private void IntializePatranCompartmentView()
        {
            // The tank types must be settled before plotting, because PlotComparments sends only
            // Compartment-typed rows.
            IntializeCargoTab();

            PlotShip();
            PlotComparments();
        }
        private void m_socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            // Both checks are substring tests and are not exclusive. A message containing both
            // keywords runs both handlers.
            if (e.Message.Contains("SelectDefinedCompartment"))
            {
                SetFrameNumber(e.Message);
            }
            if (e.Message.Contains("SelectCompartmentRange"))
            {
                SelectRowsInGrid(e.Message);
            }
        }

        private void SetFrameNumber(string message)
        {
            string[] tempMessage = message.Split('|');
            // Messages that do not split into exactly four fields are ignored. Only the second
            // field, the frame position, is read.
            if (tempMessage != null && tempMessage.Count() == 4)
            {
                double result;
                // If parsing fails, result stays 0, so a frame located at 0 would be matched.
                Double.TryParse(tempMessage[1], out result);
                // Positions are compared after rounding to 3 decimals. PlotFrames sends locations
                // rounded the same way, so echoed values match.
                FrameLocation frame = FrameModel.Fixed.FrameLocations.FirstOrDefault(p => Math.Round(p.Location.Value, 3) == Math.Round(result, 3));
                if (frame != null && m_SelectedComp != null){
                    // The start and end flags are checked independently. When both are set, the
                    // same frame is written to both ends.
                    if (m_bStartFrame)
                    {
                        m_SelectedComp.StartFrame.Value = frame.Name.Value;
                        
                    }
                    if (m_bEndFrame)
                    {
                        m_SelectedComp.EndFrame.Value = frame.Name.Value;
                        
                    }
                }
            }
        }
        private void SelectRowsInGrid(string message)
        {
            var commands = message.Split('|');
            // IsDefinedCompartment is bound to the UI, so it must change on the dispatcher thread.
            // The socket event arrives on another thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    IsDefinedCompartment = false;
                                }));
            // Fields 0 and 1 are the header. Every field after them is a compartment Id.
            for (var i = 2; i < commands.Length; i++)
            
                {

                // A non-numeric Id makes Convert.ToInt32 throw. Duplicate Ids in Compartments make
                // SingleOrDefault throw.
                var comp = Compartments.SingleOrDefault(item => item.Id == Convert.ToInt32(commands[i]));
                if (comp != null)
                {
                    Application.Current.Dispatcher.Invoke(new Action(() =>
                                {
                                    comp.ToSelect = true;
                                }));

                }

            }
        }
        private void PlotShip()
        {
            // The message format is a command name, then "|"-separated fields, each ending with
            // "|".
            var sb = new StringBuilder("csrs_comp_utils.construct|");
            sb.Append(GetShipTypeForPatran() + "|");
            sb.Append(root.DesignParameters.FitDepth.Value + "|");
            sb.Append(root.DesignParameters.DryDockDraft.Value + "|");
            sb.Append(root.DesignParameters.FxDesign.Value + "|");
            m_socketServices.SendData(sb.ToString());
        }
        private string GetShipTypeForPatran()
        {
            // Combinations not listed here send an empty ship type field.
            string shipType = string.Empty;
            if (root.GeneralParticulars.ShipType.Value == ShipType.DryCargo && root.GeneralParticulars.HullType.Value == HullType.Double)
            {
                shipType = "1";
            }
            else if (root.GeneralParticulars.ShipType.Value == ShipType.DryCargo && root.GeneralParticulars.HullType.Value == HullType.Mixed)
            {
                shipType = "2";
            }
            else if (root.GeneralParticulars.ShipType.Value == ShipType.Tanker && root.GeneralParticulars.HullType.Value == HullType.Single)
            {
                shipType = "3";
            }
            else if (root.GeneralParticulars.ShipType.Value == ShipType.Tanker && root.GeneralParticulars.HullType.Value == HullType.DoubleBottomTransverse)
            {
                shipType = "4";
            }
            else if (root.GeneralParticulars.ShipType.Value == ShipType.Bulk)
            {
                shipType = "5";
            }
            return shipType;

        }
        private void PlotFrames()
        {
            var sb = new StringBuilder("csrs_comp_utils.load_frames|");
            foreach (var frame in root.FrameModel.FrameLocations)
            {
                sb.AppendFormat("{0}|", Convert.ToString(frame.Name.Value) + "," + Math.Round(frame.Location.Value, 3));
            }
            m_socketServices.SendData(sb.ToString());
        }
        private void PlotBulkheads()
        {
            var sb = new StringBuilder("csrs_comp_utils.load_bulkheads|");
            if (ShipInformation.Current.ShipType == ShipType.Tanker)
            {
                // The Value.Value access means HullType is nullable. A null value throws at this
                // point.
                if (root.GeneralParticulars.HullType.Value.Value != HullType.Single)
                {
                    foreach (var bulkheads in root.BulkheadModel.BhdsDHOT)
                    {
                        sb.AppendFormat("{0}|", Convert.ToString(bulkheads.RelativeLongPostion.Value) + ",0,0");
                    }
                }
                else
                {
                    // On single-hull tankers, cargo transverse bulkheads are flagged with a
                    // trailing 2 instead of 0. Other bulkheads get "pos,0,0".
                    var cargoBHD = root.CargoTankRegion.CargoTransvBhd.Fixed.Bulkheads;
                    foreach (var bulkheads in root.BulkheadModel.BhdsDHOT)
                    {
                        if (cargoBHD.Any(p => p.RelativeLongPostion == bulkheads.RelativeLongPostion))
                        {
                            sb.AppendFormat("{0}|", Convert.ToString(bulkheads.RelativeLongPostion.Value) + ",0,2");
                        }
                        else
                        {
                            sb.AppendFormat("{0}|", Convert.ToString(bulkheads.RelativeLongPostion.Value) + ",0,0");
                        }
                    }
                }
            }
            else
            {
                foreach (var bulkheads in root.BulkheadModel.Bhds)
                {
                    sb.AppendFormat("{0}|", Convert.ToString(bulkheads.RelativeLongPostion.Value) + ",0,0");
                }
            }
            m_socketServices.SendData(sb.ToString());
        }
        private void PlotComparments()
        {
            switch (GetShipType())
            {
                case ShipType.Tanker:
                    PlotTankerCompartment();
                    break;
                case ShipType.Bulk:
                    PlotBulkCompartment();
                    break;
                case ShipType.DryCargo:
                    PlotCargoCompartment();
                    break;
                default:
                    break;
            }
            // The tile command is sent after every plot, including the default case where nothing
            // is plotted.
            ResizePatran();
        }
        private void ResizePatran()
        {
            var sb = new StringBuilder("csrs_graphics_utils.tile|");
            m_socketServices.SendData(sb.ToString());
        }
        private void PlotCargoCompartment()
        {
            var isValidCompartment = false;
            var sb = new StringBuilder("csrs_comp_cargo.construct|");
            foreach (var comp in m_compartmentInformationModel.CompartmentData)
            {
                if (IsValid(comp) && comp.TypeOfTank.Value == CompartmentTankType.Compartment)
                {
                    isValidCompartment = true;
                    sb.AppendFormat("{0},{1},{2},", comp.Pid.Value, comp.AftEnd.Value.ToString(), comp.ForeEnd.Value.ToString());
                    // Dry cargo ships always send cargo id 1. Other ship types look up the id from
                    // the cargo name.
                    if (ShipInformation.Current.ShipType == ShipType.DryCargo)
                        sb.Append("1" + "|");
                    else
                        sb.Append(GetCargoId(comp.CargoName.Value) + "|");
                }
            }
            // When no compartment qualifies, a lone "|" is appended so the command still carries
            // an empty field.
            if (!isValidCompartment)
                sb.Append("|");
            m_socketServices.SendData(sb.ToString());
        }

        #endregion Private Methods
    }
}
