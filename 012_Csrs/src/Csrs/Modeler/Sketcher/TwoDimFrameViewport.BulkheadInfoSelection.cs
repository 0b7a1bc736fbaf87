/*
 * Draws and selects one bulkhead in the 2D frame view from a row index or an entity ID. If the
 * selected line is a double-hull oil tanker (DHOT) side-tank bulkhead line, its twin on the other
 * side is also selected. For bulk carriers and tankers, a record is picked from
 * BulkheadInfoCollection by position. For DHOT, a record is picked from BulkheadDHOTInfoCollection
 * by ID. The old bulkhead entities and labels are cleared, the record's line and label preview are
 * drawn, and the record is flagged IsSelected. A null index instead publishes
 * BasicDataBHDInfoGUIEvents.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.Common.EventAggregator;
using Csrs.DataModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using Point = System.Windows.Point;
using ss = Csrs.Common.StructuralObjects;
using Colors = System.Windows.Media.Colors;
using Line = devDept.Eyeshot.Entities.Line;
using Csrs.DataModel.Entities;
using Csrs.Common.StructuralObjects;
using Csrs.Modeler;
using MessageBox = System.Windows.MessageBox;
using System.Reflection;

using Csrs.Modeler.Sketcher;

namespace Csrs.Modeler.Sketcher
{
    using Csrs.Common.CommonEntities.Enumeration;
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        /// <summary>
        /// For bulk carriers and tankers indx is a collection position, offset by one unless
        /// propertyName names a frame-number or direction column; entID is read only in the DHOT
        /// branch.
        /// </summary>
        private void SelectBulkheadInfo(int? indx, int? entID, string propertyName)
        {
            if (indx != null)
            {
                // The first selected entity is the one mirrored to its paired tank side below; a
                // selection that is not a Line yields null.
                Line _bhdLine = m_frame2dView.Entities.FirstOrDefault(p => p.Selected) as Line;
                if (CurrentShipType() == ShipType.DHOT && _dictBHlinesDHOTSideSTank != null)
                {
                    if (_dictBHlinesDHOTSideSTank.ContainsValue(_bhdLine))
                    {
                        // Port and starboard lines are stored under the same key, so the starboard
                        // key picks the port twin; SingleOrDefault throws if the line sits under
                        // more than one key.
                        int pIndx = _dictBHlinesDHOTSideSTank.Where(c => c.Value == _bhdLine).Select(y => y.Key).SingleOrDefault();
                        _dictBHlinesDHOTSidePTank[pIndx].Selected = true;
                    }
                    // This is tested against the original selection, not the twin just selected,
                    // so a starboard line selects its port twin and a port line its starboard
                    // twin.
                    if (_dictBHlinesDHOTSidePTank.ContainsValue(_bhdLine))
                    {
                        int sIndx = _dictBHlinesDHOTSidePTank.Where(c => c.Value == _bhdLine).Select(y => y.Key).SingleOrDefault();
                        _dictBHlinesDHOTSideSTank[sIndx].Selected = true;
                    }
                }


                if (CurrentShipType() == ShipType.BulkCarrier || CurrentShipType() == ShipType.Tanker)
                {
                    if (BulkheadInfoCollection != null && BulkheadInfoCollection.Count != 0)
                    {
                        // Example: indx 3 with propertyName equal to m_strAfterFN reads item 3,
                        // while indx 3 with any other or a null propertyName reads item 2.
                        BulkheadInformation _bhInf = (propertyName != null &&
                            (propertyName == m_strForwardFN || propertyName == m_strAfterFN ||
                            propertyName == m_strCorrDirection)) ? BulkheadInfoCollection[Convert.ToInt32(indx)]
                            : BulkheadInfoCollection[Convert.ToInt32((indx - 1))];

                        // Existing bulkhead geometry and labels are removed first so only the
                        // chosen bulkhead is shown.
                        ClearBulkHeadEntities();
                        ClearBulkHeadText();

                        // Bulk carrier and tanker bulkheads are placed at ForwardFN on the profile
                        // layer, whereas DHOT ones use FrameNumber on the plane layer.
                        DrawBulkheadLine(_bhInf.ForwardFN.Nvalue, _bhInf.CorrDirection, _bhInf.BulkHeadID.Value, bhdLayerProfile);
                        DrawBulkheadLablePreview();
                    }

                    if (BulkheadInfoCollection != null && BulkheadInfoCollection.Count > 0)
                    {
                        // Uses the same index rule as the drawing step, so the record flagged here
                        // is the one just drawn.
                        if (propertyName != null &&
                           (propertyName == m_strForwardFN || propertyName == m_strAfterFN ||
                           propertyName == m_strCorrDirection))
                        {
                            if (BulkheadInfoCollection[Convert.ToInt32(indx)] != null)
                            {
                                BulkheadInfoCollection[Convert.ToInt32(indx)].IsSelected = true;
                            }
                        }
                        else
                        {
                            if (BulkheadInfoCollection[Convert.ToInt32((indx - 1))] != null)
                            {
                                BulkheadInfoCollection[Convert.ToInt32((indx - 1))].IsSelected = true;
                            }
                        }
                    }
                }
                else if (CurrentShipType() == ShipType.DHOT)
                {
                    if (BulkheadDHOTInfoCollection != null && BulkheadDHOTInfoCollection.Count != 0)
                    {
                        // DHOT records are found by entID matching BulkHeadID, not by position, and
                        // indx is then replaced by that BulkHeadID.
                        BHDInformationDHOT _bhInf = BulkheadDHOTInfoCollection.FirstOrDefault(x => x.BulkHeadID.Value == entID);
                        indx = _bhInf.BulkHeadID.Value;

                        ClearBulkHeadEntities();
                        ClearBulkHeadText();

                        DrawBulkheadLine(_bhInf.FrameNumber.Value, _bhInf.Direction, _bhInf.BulkHeadID.Value, bhdLayerPlane);
                        DrawBulkheadLablePreview();

                        // The record drawn above is the one marked selected.
                        _bhInf.IsSelected = true;
                    }
                }
            }
            else
            {
                // With no index nothing is drawn; the bulkhead info screen is notified through the
                // event aggregator with true.
                eventAggregator.GetEvent<BasicDataBHDInfoGUIEvents>().Publish(true);
            }
        }
    }
}
