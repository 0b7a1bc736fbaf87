using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Data.SQLite;
using System.Linq;
using Newtonsoft.Json;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities;
using EntityState = System.Data.Entity.EntityState;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Adds a ballast-water tank with default settings to comp, ordered after the existing
        /// compartments.
        /// </summary>
        private static void AddNewCompartment(CompartmentInformationModel comp, CargoHold bulkhead, CompartmentInformationModel compInfo)
        {
            var compinfo = new CompartmentInformation(comp);
            compinfo.Summary = new CompartmentSummary();
            compinfo.Summary.Compartment = compinfo;
            if ((comp.CompartmentInformation).Count() == 0)
            {
                // An empty collection starts at position 2, so the first compartment is 2, the
                // next 12, and so on.
                compinfo.Position.Value = 2;
            }
            else
            {
                // Positions advance in steps of 10 from the current maximum, so with positions 2
                // and 12 the new compartment gets 22. The gaps leave room for later insertions.
                compinfo.Position.Value = comp.CompartmentInformation.Max(p => p.Position.Value) + 10;
            }
            compinfo.Contents = new ObservableCollection<KeyValuePair<ContentType, string>>();
            compinfo.Detection.InputType = EnumInputType.Software;
            compinfo.Structure.StructualAssemblyType = CompartmentType.BALLAST_WATER_TANK;
            compinfo.Content.ContentsSelectedItem = ContentType.NOT_DEFINED;
            compinfo.BallastExchange.BWEItem = BWEMethodType.WATER_BALLAST;
            compinfo.Tank.FramesInputMode = EnumInputType.Manual;
            compinfo.Classification.CompartmentTankType = CompartmentTankType.WATER_TANK_SIDE_8C;
            compinfo.Tank.CompartmentType = Compartmenttype.OTHER;
            compinfo.Cargo.ContentType = Contenttype.WATER_BALLAST;
            // A zero frame count means the hold gives no frame data, so the aft frame stays
            // manual.
            if (bulkhead.Frames.Value != 0)
            {
                compinfo.AftFrame.Value = bulkhead.Frames.Value;
                compinfo.AftFrame.InputType = EnumInputType.Automatic;
                compinfo.Mode = bulkhead.FrameModes.Aft;
            }
            compinfo.UpdateAssignedToCompCollection();
            comp.CompartmentInformation.Add(compinfo);
            // Frame locations are added only after the compartment is in the collection and only
            // when the hold has a non-zero frame, matching the aft-frame check above.
            if (bulkhead.Frames.Value != 0)
            {
                compinfo.AddToFrameLocations(bulkhead);
            }
            // The preceding compartment is found by the 10-step spacing: a new compartment at
            // position 42 pairs with the one at 32. The lookup runs on compInfo, not on comp, so
            // it only finds a neighbour when both hold the same entries.
            CompartmentInformation prec = compInfo.CompartmentInformation.FirstOrDefault(p => p.Position.Value == compinfo.Position.Value - 10);
            if (prec != null)
            {
                compinfo.Bulkheads.Fwd = prec.Bulkheads.Aft;
                // The ballast defaults set above are overwritten only when the preceding
                // compartment holds water ballast; otherwise the new one keeps OTHER, the default
                // BWE item and unset gravities.
                if (prec.Content.ContentsSelectedItem == ContentType.WATER_BALLAST)
                {
                    compinfo.Tank.CompartmentType = Compartmenttype.WATER_TANKS;
                    compinfo.TankIntLiquidSG.Value = prec.TankIntLiquidSG.Value;
                    compinfo.TankIntLiquidSGMaximum.Value = prec.TankIntLiquidSGMaximum.Value;
                    compinfo.BallastExchange.BWEItem = prec.BallastExchange.BWEItem;
                }
            }
            // Copied last so the summary reflects any ballast settings taken from the preceding
            // tank.
            compinfo.Summary.BallastTotal = compinfo.BallastTotal;
        }

        private static void ProcessFrames(CompartmentInformation comp, CargoHold hold)
        {
            comp.AftBulkhead.Frame = hold.AftBulkhead.Frame.Value;
            comp.AftBulkhead.InputType = EnumInputType.Automatic;
            comp.FwdBulkhead.Frame = hold.FwdBulkhead.Frame.Value;
            comp.FwdBulkhead.InputType = EnumInputType.Automatic;
            // Deck and base frames are set only when a matching fingerprint exists; otherwise the
            // current values stay as they are.
            if ((FramesViewModel.Instance.FramesCollection.Any(p => p.FingerPrint == FingerPrintPosition.DECK)))
            {
                var deck = FramesViewModel.Instance.FramesCollection.First(p => p.FingerPrint == FingerPrintPosition.DECK);
                comp.DeckFrame.Value = deck.Frame.Value;
            }
            if ((FramesViewModel.Instance.FramesCollection.Any(p => p.FingerPrint == FingerPrintPosition.BASE)))
            {
                var bottom = FramesViewModel.Instance.FramesCollection.First(p => p.FingerPrint == FingerPrintPosition.BASE);
                comp.BaseFrame.Value = bottom.Frame.Value;
            }
            // Bulkhead records are linked only for US ships; for other countries they stay
            // unchanged.
            if (ShipViewModel.Instance.Country == ShipType.US)
            {
                if ((BulkheadsViewModel.Instance.BulkheadsCollection.Any(p => p.FingerPrint == FingerPrintPosition.BHD_AFT)))
                {
                    comp.AftBulkheadInformation = BulkheadsViewModel.Instance.BulkheadsCollection.First(p => p.FingerPrint == FingerPrintPosition.BHD_AFT);
                }
                if ((BulkheadsViewModel.Instance.BulkheadsCollection.Any(p => p.FingerPrint == FingerPrintPosition.BHD_FWD)))
                {
                    comp.FwdBulkheadInformation = BulkheadsViewModel.Instance.BulkheadsCollection.First(p => p.FingerPrint == FingerPrintPosition.BHD_FWD);
                }
            }
        }

        /// <summary>
        /// Same deck and base frame fill as ProcessFrames, without bulkhead handling.
        /// </summary>
        private static void ProcessFramesForBallastAndSpaces(CompartmentInformation comp)
        {
            if ((FramesViewModel.Instance.FramesCollection.Any(p => p.FingerPrint == FingerPrintPosition.DECK)))
            {
                var deck = FramesViewModel.Instance.FramesCollection.First(p => p.FingerPrint == FingerPrintPosition.DECK);
                comp.DeckFrame.Value = deck.Frame.Value;
            }
            if ((FramesViewModel.Instance.FramesCollection.Any(p => p.FingerPrint == FingerPrintPosition.BASE)))
            {
                var bottom = FramesViewModel.Instance.FramesCollection.First(p => p.FingerPrint == FingerPrintPosition.BASE);
                comp.BaseFrame.Value = bottom.Frame.Value;
            }
        }

        private static void AssignTankPostion(CompartmentInformation compInfo)
        {
            string Tank_Name = compInfo.TankName.ToString();
            // Markers are checked in order port, starboard, centre, so a name holding several
            // takes the first match. A name with none keeps its old position, yet is still marked
            // Automatic below.
            if (Tank_Name.Contains("(P)"))
            {
                compInfo.Boundary.Position = CompartmentPosition.PORT;
            }
            else if (Tank_Name.Contains("(S)"))
            {
                compInfo.Boundary.Position = CompartmentPosition.STARBOARD;
            }
            else if (Tank_Name.Contains("(C)"))
            {
                compInfo.Boundary.Position = CompartmentPosition.CENTRE;
            }
            compInfo.Boundary.BoundryInputType = EnumInputType.Automatic;
        }
    }
}
