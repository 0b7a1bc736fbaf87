using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Infragistics.Controls.Grids;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using System.Resources;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class BulkHeadFrameTableViewModel : BaseViewModel, INotifyPropertyChanged
    {
        # region Remove Bulkheads

        /// <summary>
        /// A method to load the Cargo hold data into the Bulkhead List to implement the Undo Feature for Frame number changes
        /// </summary>
        public void LoadCargoFrameNumbersDHOT()
        {
            try
            {
                NotifyPropertyChanged();
                List<Bulkhead> bulkheads = new List<Bulkhead>();
                // Add All Bulkheads to list, remove Entry condition as we need cargo frame numbers of everyhting
                bulkheads.AddRange(CargoHolds.Bulkhead.ToList());
                // DHOT specific bulkhead frame validation removal
                if (bulkheads.Count > 0)
                {
                    // The first entry of CargoHolds.Bulkhead is dropped before merging, so it
                    // never becomes a hold's start frame in this DHOT load.
                    bulkheads.RemoveAt(0);
                }

                // Add Entry & CargoHolds Start & Exit Bulkheads from Bulkhead List
                bulkheads.AddRange(CargoHold.Bulkhead);
                // Filter null frames

                bulkheads = bulkheads.Where(p => p.CastFrameNo2T1.HasValue).OrderBy(p => p.CastFrameNo2T1.Value).ToList();

                // The last framed bulkhead of CargoHold marks where hold assignment stops; if none
                // has a frame, range stays at CargoHolds.Bulkhead.Count - 1.
                var lastBulkHead = CargoHold.Bulkhead.Where(p => p.CastFrameNo2T1.HasValue).LastOrDefault();
                int range = CargoHolds.Bulkhead.Count - 1;
                if (lastBulkHead != null)
                {
                    // IndexOf returns -1 when that bulkhead was filtered out of the merged list,
                    // which makes the loop below run zero times.
                    range = bulkheads.IndexOf(lastBulkHead);
                }
                // While any CargoHold bulkhead lacks a frame, holds are filled only up to the last
                // framed one; otherwise every gap between consecutive sorted frames fills a hold.
                // Example: sorted frames 10, 40, 70 give lastFrame 2, so hold 0 spans 10-40 and
                // hold 1 spans 40-70.
                int lastFrame = CargoHold.Bulkhead.Any(p => p.CastFrameNo2T1.HasValue == false)?range:bulkheads.Count-1; // For other fields

                // Over write cargo hold frames
                if (CargoHold.CargoHold.Count > 0 && bulkheads !=null && bulkheads.Count > 0)
                {
                    // The loop assumes CargoHold.CargoHold has at least lastFrame entries; fewer
                    // throws inside ElementAt and the empty catch ends the update part way.
                    for (int i = 0; i < lastFrame; i++)
                    {
                        CargoHold.CargoHold.ElementAt(i).FrameNoFromText = bulkheads[i].CastFrameNo2T1.ToString();
                        // The guard leaves the last hold's end frame unchanged when no following
                        // bulkhead exists.
                        if (i + 1 < bulkheads.Count)
                        {
                            CargoHold.CargoHold.ElementAt(i).FrameNoToText = bulkheads[i + 1].CastFrameNo2T1.ToString();
                        }
                        // Both frame inputs are switched to numeric entry on every hold that gets
                        // frames.
                        CargoHold.CargoHold.ElementAt(i).IpZone_FrameNoFromText.InputType = EnumInputType.NUMBER;
                        CargoHold.CargoHold.ElementAt(i).IpZone_FrameNoToText.InputType = EnumInputType.NUMBER;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// A method to load the Cargo hold data into the Bulkhead List to implement the Undo Feature for Frame number changes
        /// for Handy Max and Capesize
        /// </summary>
        public void LoadCargoFrameNumbersDHOTCT()
        {
     
            NotifyPropertyChanged();
                // Frames are copied only when there is exactly one more bulkhead than holds, so
                // each hold sits between bulkhead i and i + 1.
                if (CargoHolds.Bulkhead.Count == CargoHolds.CargoHold.Count+1)
                {
                   Bulkhead firstbulkHead = CargoHolds.Bulkhead.LastOrDefault(x => x.CastFrameNo2T1.HasValue);
                    // Nothing is copied unless at least one bulkhead has a frame; bulkheads
                    // without a frame still give their empty text to a hold.
                    if(firstbulkHead !=null)
                    for (int i = 0; i <= CargoHolds.Bulkhead.Count - 2; i++)
                    {
                        var x=CargoHolds.Bulkhead[i];
                        var last= CargoHolds.Bulkhead[i+1];
                        CargoHolds.CargoHold.ElementAt(i).FrameNoFromText = x.CastFrameNo2T1.ToString();
                        CargoHolds.CargoHold.ElementAt(i).FrameNoToText = last.CastFrameNo2T1.ToString();
                        CargoHolds.CargoHold.ElementAt(i).IpZone_FrameNoFromText.InputType = EnumInputType.NUMBER;
                        CargoHolds.CargoHold.ElementAt(i).IpZone_FrameNoToText.InputType = EnumInputType.NUMBER;
                        }
                }
            }
        

        /// <summary>
        /// A method to Load the Ship Type Based on Bulkhead information Loaded into the Software either UI or XML
        /// </summary>
        public void LoadBulkHeadShipTypes()
        {
            if (ShipType == ShipType.DHOT)
            {
                // Defaults load whenever the count is at or below the type's limit, 11 for DHOT
                // and 15 for the other two types, even when bulkheads already exist.
                if (CargoHolds.Bulkhead.Count <= 11)
                {
                    LoadHandyMax();
                }

                if (CargoHolds.Bulkhead.Count <= 0)
                {
                    CargoHolds.Bulkhead.Clear();
                }
            }

            if (ShipType == ShipType.DHOTCT)
            {
                if (CargoHolds.Bulkhead.Count <= 15)
                {
                    LoadHandyMax();
                }

                if (CargoHolds.Bulkhead.Count <= 0)
                {
                    CargoHolds.Bulkhead.Clear();
                }
            }

            if (ShipType == ShipType.SbCapesizeBc)
            {
                if (CargoHolds.Bulkhead.Count <= 15)
                {
                    // Capesize loads the start set before the shared set.
                    LoadHandyMaxStart();
                    LoadHandyMax();
                }

                if (CargoHolds.Bulkhead.Count <= 0)
                {
                    CargoHolds.Bulkhead.Clear();
                }
            }
        }

        # endregion
        # region Undo/Redo

        private void ClearUndoRedoList()
        {
            // Both the recorded actions and the last transaction are cleared, so nothing can be
            // undone afterward.
            UndoStackFactory.UndoFACTORYCollection.Clear();
            UndoStackFactory.UndoLastTransaction.Clear();
        }

        #endregion
    }
}
