/*
 * Builds and fills compartment records for a vessel model. AddNewCompartment appends a compartment
 * with ballast-tank defaults, gives it the next position number and links it to the compartment
 * before it. ProcessFrames copies a cargo hold's frame range and the deck and base frame numbers
 * from the shared "Root" frame table, and for US ships also takes the stern and bow bulkheads.
 * ProcessFramesForBallastAndSpaces does only the deck and base step. AssignTankPostion sets the
 * side from a marker in the tank name.
 */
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
        private static void AddNewCompartment(CompartmentInformationModel comp, CargoHold bulkhead, CompartmentInformationModel compInfo)
        {
            var compinfo = new CompartmentInformation(comp);
            // Numbers run in steps of 10 from 2, so an empty collection gives 2 and existing
            // numbers 2 and 12 give 22.
            if (comp.CompInfoColl.Count() == 0)
            {
                compinfo.CompartmentID.Value = 2;
            }
            else
            {
                compinfo.CompartmentID.Value = comp.CompInfoColl.Max(p => p.CompartmentID.Value) + 10;
            }
            // Each new compartment gets its own empty content-type list, so no list is shared
            // between compartments.
            compinfo.ContentTypebyComp = new ObservableCollection<KeyValuePair<ContentType, string>>();
            compinfo.CompartmentInputType.Value = EnumInputType.Software;
            compinfo.CompartmentType.Value = CompartmentType.BALLAST_WATER_TANK;
            compinfo.ContentType.Value = ContentType.NOT_DEFINED;
            compinfo.BWEMethod.Value = BWEMethodType.WATER_BALLAST;
            // The start frame counts as manual unless the bulkhead below supplies one.
            compinfo.StartFrame.InputType = EnumInputType.Manual;
            compinfo.CompartmentTankType.Value = CompartmentTankType.WATER_TANK_SIDE_8C;
            compinfo.Compartmenttype.Value = Compartmenttype.OTHER;
            compinfo.Contenttype.Value = Contenttype.WATER_BALLAST;
            // A null start frame also passes this test, so StartFrame becomes 0 and is still
            // marked Automatic.
            if (bulkhead.StartFrame.Value != 0)
            {
                compinfo.StartFrame.Value = bulkhead.StartFrame.Value ?? 0;
                compinfo.StartFrame.InputType = EnumInputType.Automatic;
            }
            // The compartment is added before the lookup below, and its own number is never 10
            // below itself, so it cannot match itself.
            comp.CompInfoColl.Add(compinfo);
            // The preceding compartment is found by the 10-step spacing: a new compartment at
            // position 42 pairs with the one at 32.
            CompartmentInformation prec = comp.CompInfoColl.FirstOrDefault(p => p.CompartmentID.Value == compinfo.CompartmentID.Value - 10);
            if (prec != null)
            {
                // Neighbouring compartments share a boundary, so the new compartment ends where
                // its predecessor starts.
                compinfo.EndBulkHead = prec.StartBulkHead;
                // When the predecessor holds ballast, the new tank takes its densities and
                // exchange method so both tanks match. Otherwise the defaults set above stay.
                if (prec.ContentType.Value == ContentType.Ballast)
                {
                    compinfo.Compartmenttype.Value = Compartmenttype.WATER_TANKS;
                    compinfo.Density.Value = prec.Density.Value;
                    compinfo.MPHCDensity.Value = prec.MPHCDensity.Value;
                    compinfo.BWEMethod.Value = prec.BWEMethod.Value;
                }
            }
        }

        private static void ProcessFrames(CompartmentInformation comp, CargoHold hold)
        {
            // A missing hold frame becomes 0, and both frames are flagged Automatic because they
            // were derived, not typed in.
            comp.StartFrame.Value = hold.StartFrame.Value ?? 0;
            comp.StartFrame.InputType = EnumInputType.Automatic;
            comp.EndFrame.Value = hold.EndFrame.Value ?? 0;
            comp.EndFrame.InputType = EnumInputType.Automatic;
            // Root is resolved by the key "Root" on each use. Any is checked before First so that
            // First does not throw. When several entries match, the first one wins, and with no
            // DECK entry DeckFrame is left unchanged.
            if ((CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FrameTableModel.FLCollection.Any(p => p.FingerPrint == FingerPrintPosition.DECK)))
            {
                var deck = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FrameTableModel.FLCollection.First(p => p.FingerPrint == FingerPrintPosition.DECK);
                comp.DeckFrame.Value = deck.FrameNumber.Value;
            }
            if ((CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FrameTableModel.FLCollection.Any(p => p.FingerPrint == FingerPrintPosition.BASE)))
            {
                var bottom = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FrameTableModel.FLCollection.First(p => p.FingerPrint == FingerPrintPosition.BASE);
                comp.BaseFrame.Value = bottom.FrameNumber.Value;
            }
            // For other ship types the compartment's start and end bulkheads are left as they
            // were.
            if (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType() == ShipType.US)
            {
                if ((CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadInformationModel.BHDInfoColl.Any(p => p.TypeOfBulkHead.Value == BulkHeadType.Stern)))
                {
                    comp.StartBulkHead = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadInformationModel.BHDInfoColl.First(p => p.TypeOfBulkHead.Value == BulkHeadType.Stern);
                }
                if ((CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadInformationModel.BHDInfoColl.Any(p => p.TypeOfBulkHead.Value == BulkHeadType.Bow)))
                {
                    comp.EndBulkHead = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadInformationModel.BHDInfoColl.First(p => p.TypeOfBulkHead.Value == BulkHeadType.Bow);
                }
            }
        }

        /// <summary>
        /// This is the deck and base frame step of ProcessFrames alone, for compartments that take
        /// no frame range from a hold.
        /// </summary>
        private static void ProcessFramesForBallastAndSpaces(CompartmentInformation comp)
        {
            if ((CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FrameTableModel.FLCollection.Any(p => p.FingerPrint == FingerPrintPosition.DECK)))
            {
                var deck = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FrameTableModel.FLCollection.First(p => p.FingerPrint == FingerPrintPosition.DECK);
                comp.DeckFrame.Value = deck.FrameNumber.Value;
            }
            if ((CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FrameTableModel.FLCollection.Any(p => p.FingerPrint == FingerPrintPosition.BASE)))
            {
                var bottom = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FrameTableModel.FLCollection.First(p => p.FingerPrint == FingerPrintPosition.BASE);
                comp.BaseFrame.Value = bottom.FrameNumber.Value;
            }
        }

        /// <summary>
        /// The markers are case-sensitive and are checked in the order P, S, C, so "WBT (P)" gives
        /// PORT.
        /// </summary>
        private static void AssignTankPostion(CompartmentInformation compInfo)
        {
            string Tank_Name = compInfo.CompartmentName.ToString();
            if (Tank_Name.Contains("(P)"))
            {
                compInfo.CompartmentPosition.Value = CompartmentPosition.PORT;
            }
            else if (Tank_Name.Contains("(S)"))
            {
                compInfo.CompartmentPosition.Value = CompartmentPosition.STARBOARD;
            }
            else if (Tank_Name.Contains("(C)"))
            {
                compInfo.CompartmentPosition.Value = CompartmentPosition.CENTRE;
            }
            // This runs even when no marker matched, so an unchanged position is still flagged
            // Automatic.
            compInfo.CompartmentPosition.InputType = EnumInputType.Automatic;
        }
    }
}
