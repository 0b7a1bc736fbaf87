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
                NotifyPropertyChanged("BulkheadCollection");
                List<Bulkhead> bulkheads = new List<Bulkhead>();
                // Add All Bulkheads to list, remove Entry condition as we need cargo frame numbers of everyhting
                bulkheads.AddRange(BulkheadCollection.ToList());
                // DHOT specific bulkhead frame validation removal
                if (bulkheads.Count > 0)
                {
                    // The first entry of BulkheadCollection is dropped before merging, so it
                    // never becomes a hold's start frame in this DHOT load.
                    bulkheads.RemoveAt(0);
                }

                // Add Entry & CargoHolds Start & Exit Bulkheads from Bulkhead List
                bulkheads.AddRange(CentreTankBulkheadCollection);
                // Filter null frames

                bulkheads = bulkheads.Where(p => p.FrameNumber.Nvalue.HasValue).OrderBy(p => p.FrameNumber.Nvalue.Value).ToList();

                // The last framed bulkhead of CargoHold marks where hold assignment stops; if none
                // has a frame, range stays at BulkheadCollection.Count - 1.
                var lastBulkHead = CentreTankBulkheadCollection.Where(p => p.FrameNumber.Nvalue.HasValue).LastOrDefault();
                int range = BulkheadCollection.Count - 1;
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
                int lastFrame = CentreTankBulkheadCollection.Any(p => p.FrameNumber.Nvalue.HasValue == false)?range:bulkheads.Count-1; // For other fields

                // Over write cargo hold frames
                if (CentreTankCargoHoldCollection.Count > 0 && bulkheads !=null && bulkheads.Count > 0)
                {
                    // The loop assumes CentreTankCargoHoldCollection has at least lastFrame entries; fewer
                    // throws inside ElementAt and the empty catch ends the update part way.
                    for (int i = 0; i < lastFrame; i++)
                    {
                        CentreTankCargoHoldCollection.ElementAt(i).StartFrame.Value = bulkheads[i].FrameNumber.Nvalue;
                        // The guard leaves the last hold's end frame unchanged when no following
                        // bulkhead exists.
                        if (i + 1 < bulkheads.Count)
                        {
                            CentreTankCargoHoldCollection.ElementAt(i).EndFrame.Value = bulkheads[i + 1].FrameNumber.Nvalue;
                        }
                        // Both frame inputs are switched to numeric entry on every hold that gets
                        // frames.
                        CentreTankCargoHoldCollection.ElementAt(i).StartFrame.InputType = EnumInputType.Numeric;
                        CentreTankCargoHoldCollection.ElementAt(i).EndFrame.InputType = EnumInputType.Numeric;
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
     
            NotifyPropertyChanged("BulkheadCollection");
                // The holds sit between the last holds + 1 bulkheads, hold i between bulkhead
                // first + i and first + i + 1; the bulkheads before them (the aft peak bulkhead
                // the table generates) bound no hold. (Mended: frames were copied only when there
                // was exactly one more bulkhead than holds, never the case for the generated table,
                // which has the aft peak bulkhead besides.)
                int first = BulkheadCollection.Count - (CargoHoldCollection.Count + 1);
                if (first >= 0)
                {
                   Bulkhead firstbulkHead = BulkheadCollection.LastOrDefault(x => x.FrameNumber.Nvalue.HasValue);
                    // Nothing is copied unless at least one bulkhead has a frame; bulkheads
                    // without a frame still give their empty text to a hold.
                    if(firstbulkHead !=null)
                    for (int i = 0; i < CargoHoldCollection.Count; i++)
                    {
                        var x=BulkheadCollection[first + i];
                        var last= BulkheadCollection[first + i + 1];
                        CargoHoldCollection.ElementAt(i).StartFrame.Value = x.FrameNumber.Nvalue;
                        CargoHoldCollection.ElementAt(i).EndFrame.Value = last.FrameNumber.Nvalue;
                        CargoHoldCollection.ElementAt(i).StartFrame.InputType = EnumInputType.Numeric;
                        CargoHoldCollection.ElementAt(i).EndFrame.InputType = EnumInputType.Numeric;
                        }
                }
            }
        

        /// <summary>
        /// A method to Load the Ship Type Based on Bulkhead information Loaded into the Software either UI or XML
        /// </summary>
        public void LoadBulkHeadShipTypes()
        {
            if (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
            {
                // Defaults load whenever the count is at or below the type's limit, 11 for DHOT
                // and 15 for the other two types, even when bulkheads already exist.
                if (BulkheadCollection.Count <= 11)
                {
                    LoadBulkHeadDHOTCTCollection();
                }

                if (BulkheadCollection.Count <= 0)
                {
                    BulkheadCollection.Clear();
                }
            }

            if (Csrs.Common.AppContext.Current.ShipType == ShipType.DHOTWithCorr)
            {
                if (BulkheadCollection.Count <= 15)
                {
                    LoadBulkHeadDHOTCTCollection();
                }

                if (BulkheadCollection.Count <= 0)
                {
                    BulkheadCollection.Clear();
                }
            }

            if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
            {
                if (BulkheadCollection.Count <= 15)
                {
                    // Bulk carriers load their hold rows before the bulkheads.
                    LoadCargoCollShiptypes();
                    LoadBulkHeadDHOTCTCollection();
                }

                if (BulkheadCollection.Count <= 0)
                {
                    BulkheadCollection.Clear();
                }
            }
        }

        # endregion
        # region Undo/Redo

        private void ClearUndoRedoList()
        {
            // Both the recorded actions and the last transaction are cleared, so nothing can be
            // undone afterward.
            Csrs.Common.Undo.UndoManager.ClearUndoList();
            Csrs.Common.Undo.UndoManager.ClearRedoList();
        }

        #endregion
    }
}
