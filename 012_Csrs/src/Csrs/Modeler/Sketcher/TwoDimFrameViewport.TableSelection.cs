/*
 * Links a table row picked in the UI to the sketch data behind it: frame locations, frame spacing
 * input rows, cargo holds for bulkheads, or web frame spacing regions. Each method takes a
 * nullable row index. With a value, it marks the matching item as selected, and the spacing and
 * web frame paths pass a one-item list to a raise method. With null, it publishes true on that
 * table's GUI event through the shared event aggregator.
 */
#nullable disable
using System;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Microsoft.Practices.Prism.Events;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Newtonsoft.Json;

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        /// <summary>
        /// The index only picks the branch. The frame location itself is found by entID, except for
        /// the spacing input table, which is looked up by the index instead.
        /// </summary>
        private void SelectFrameTable(int? indx, int? entID)
        {
            if (indx.HasValue)
            {
                // Trim lets the table name match even when it carries surrounding spaces.
                if (SelectedFrameTable.Trim() == "Frame Spacing (Input)")
                {
                    SelectFrameSpacingInput(indx);
                    return;
                }
                // SingleOrDefault throws if two frame locations share entID; a null result leaves
                // the selection as it was.
                var hold = FrameLocations.SingleOrDefault(p => p.FrameLocationID.Value == entID);
                if (hold != null)
                {
                    FrameLocations.SingleOrDefault(p => p.FrameLocationID.Value == entID).IsSelected = true;
                    return;
                }                
            }
            else
            {
                eventAggregator.GetEvent<BasicDataFrameTableGUIEvents>().Publish(true);
            }
        }

        private void SelectFrameSpacingInput(int? indx)
        {
            if (indx.HasValue)
            {
                // The index is one-based here, so row 1 reads element 0.
                var grd = FrameSpacingInput[Convert.ToInt32(indx - 1)];

                grd.IsSelected = true;
                ObservableCollection<object> objList = new ObservableCollection<object>();
                objList.Add(FrameSpacingInput[Convert.ToInt32(indx - 1)]);

                RaiseFrameSpacingTableSelection(objList);
            }
        }

        private void SelectBulkheadFrame(int? indx, string tankName)
        {
            if (indx.HasValue)
            {
                // Every selected viewport entity is cleared first, so only the newly chosen hold
                // stays highlighted.
                m_frame2dView.Entities.Where(p => p.Selected).ToList().ForEach(p => p.Selected = false);
                // Any tank name other than Center or Side takes this path, which uses the general
                // CargoHolds list and needs at least one entry in CHBulkhead.
                if (tankName != "Center" && tankName != "Side"
                    && CargoHolds != null && CHBulkhead.Count > 0)
                {
                    eventAggregator.GetEvent<BasicDataBHDFTGUIEvents>().Publish(false);
                    if (CargoHolds[Convert.ToInt32(indx - 1)] != null)
                    {
                        CargoHolds[Convert.ToInt32(indx - 1)].IsSelected = true;
                    }
                    ObservableCollection<object> objList = new ObservableCollection<object>();

                    objList.Add(CargoHolds[Convert.ToInt32(indx - 1)]);
                }

                if (tankName == "Center" && CenterCargoHolds != null)
                {
                    var bulkHeadTotalCount = CenterBulkheads.Count;
                    // The check passes for indexes up to one more than the center bulkhead count;
                    // with three bulkheads, an index of 4 passes and reads element 3.
                    if (bulkHeadTotalCount >= indx - 1)
                    {
                        if (CenterCargoHolds[Convert.ToInt32(indx - 1)] != null)
                        {
                            eventAggregator.GetEvent<BasicDataBHDFTGUIEvents>().Publish(false);
                            CenterCargoHolds[Convert.ToInt32(indx - 1)].IsSelected = true;
                        }
                        ObservableCollection<object> objList = new ObservableCollection<object>();

                        objList.Add(CenterCargoHolds[Convert.ToInt32(indx - 1)]);
                    }
                }

                // Only this Side branch returns early; the other branches run on to the end of the
                // method.
                if (tankName == "Side" && SideCargoHolds != null)
                {
                    if (SideCargoHolds[Convert.ToInt32(indx - 1)] != null)
                    {
                        eventAggregator.GetEvent<BasicDataBHDFTGUIEvents>().Publish(false);
                        SideCargoHolds[Convert.ToInt32(indx - 1)].IsSelected = true;
                    }
                    ObservableCollection<object> objList = new ObservableCollection<object>();
                    objList.Add(SideCargoHolds[Convert.ToInt32(indx - 1)]);
                    return;
                }
            }
            else
            {
                eventAggregator.GetEvent<BasicDataBHDFTGUIEvents>().Publish(true);
            }
        }

        private void SelectWebFrameSpacing(int? indx, FrameType wFrameType)
        {
            if (indx.HasValue)
            {
                if (_WFrameRegionDict.ContainsKey(wFrameType))
                {
                    // Unlike the other tables, the index is used as the list position without
                    // subtracting one, so index 0 is the first region of this frame type.
                    _WFrameRegionDict[wFrameType][Convert.ToInt32(indx)].IsSelected = true;
                    // Drawn entities are highlighted when their tag is a WebFrameSpacing with the
                    // same row index and frame type, so the table row and its geometry are
                    // selected together.
                    m_frame2dView.Entities.Where(p => p.Tag is WebFrameSpacing w && w.RowIndex == indx && w.FrameType == wFrameType).ToList()
                        .ForEach(p => p.Selected = true);

                    ObservableCollection<object> objList = new ObservableCollection<object>();
                    objList.Add(_WFrameRegionDict[wFrameType][Convert.ToInt32(indx)]);

                    // The frame type is passed both as its name and as the enum value.
                    RaiseWebFrameTableSelection(objList, wFrameType.ToString(), wFrameType);
                    return;
                }
            }
            else
            {
                // A null index publishes true to the web frame table GUI event, as the other
                // tables do for their own events.
                eventAggregator.GetEvent<BasicDataWebFrameTableGUIEvents>().Publish(true);
            }
        }
    }
}
