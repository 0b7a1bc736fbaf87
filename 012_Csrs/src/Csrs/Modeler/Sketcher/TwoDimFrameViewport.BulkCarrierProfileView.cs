/*
 * Draws the side profile of the hull for the bulkhead and cargo views, plus a helper that redraws
 * the frame-location labels. For each bulkhead with a frame number, the profile method finds the
 * matching line on the ruler layer. It drops a vertical bulkhead line there and shades and labels
 * the space between each bulkhead and the one aft of it. Labels are kept in _bcBulkHeadLabels and
 * the drawn state in _isBulkheadBCDrawn, so a later call for certain panes can reuse the existing
 * labels instead of rebuilding. Cargo holds for some panes are then drawn by
 * DrawCargoHoldsOnDemand.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Csrs.DataModel.Entities;
using DataModelEntities = Csrs.DataModel.Entities;
using Line = devDept.Eyeshot.Entities.Line;
using System.Windows.Media;
using System.Windows.Threading;
using Colour = System.Drawing.Color;
using RectangleF = System.Drawing.RectangleF;
using System.Windows.Controls.Primitives;
using devDept.Eyeshot.Entities;
using Newtonsoft.Json;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Drawing;
using Pen = System.Drawing.Pen;
using devDept.Eyeshot.Labels;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        private void RefreshFrameLocationEntities()
        {
            // Removes only the entities on the frame-location layer; other layers stay in the
            // viewport while the stored labels are rendered again.
            this.RemoveEntities(m_frame2dView.Layers.IndexOf(frameLocationLayer));
            this.RefreshRender(_frameLocationLabels);
        }

        /// <summary>
        /// Rebuilds the profile when highlighting is asked for, when nothing has been drawn yet, or
        /// when a cargo, tank, steel coil or draught pane is active. Otherwise it only re-adds the
        /// labels it already holds. bhIndex is the zero-based position of the selected bulkhead;
        /// the default of -1 selects none.
        /// </summary>
        public void DrawBulkHeadBCProfileView(ObservableCollectionExtention<Bulkhead> oColBH, ObservableCollectionExtention<CargoHold> oColCH, double mouldedDepth, double mouldedBreadth, ShipType shipType, int bhIndex = -1, string highlight = "Highlight")
        {
            // Stored in fields so that other profile methods read the same collections this call
            // drew.
            oColBulkheadOnModel = oColBH;
            oColCargoHoldsOnModel = oColCH;

            if (highlight == "Highlight" || !_isBulkheadBCDrawn || CargoPanesName.ToString().Trim() == "CargoHoldView" || CargoPanesName.ToString().Trim() == "CargoTankView" || CargoPanesName.ToString().Trim() == "SteelCoilView" || CargoPanesName.ToString().Trim() == "DraughtView")
            {
                ClearPageReferenceInDrawingMemory();
                ClearEntitiesInView();
                if (!m_frame2dView.Layers.Contains(bhdLayerProfile))
                {
                    m_frame2dView.Layers.Add(bhdLayerProfile);
                }
                if (!m_frame2dView.Layers.Contains(cargoLayerProfile))
                {
                    m_frame2dView.Layers.Add(cargoLayerProfile);
                }

                // _index is the 1-based count of bulkheads with a frame number. _maxIndex starts
                // from the full count, including bulkheads without one, and counts down as spaces
                // are labelled. Example: with five framed bulkheads and no selection, _maxIndex
                // starts at 4. The labels are Aft Peak, then BHD4 with Machinery Space, then BHD3
                // with CH-3, then BHD2 with CH-2, then BHD1 with CH-1.
                int _index = 0;
                int _maxIndex = (oColBulkheadOnModel.Count) - 1;
                foreach (var s in oColBulkheadOnModel.Where(p => p.FrameNumber != null))
                {
                    Bulkhead _bulkhead = s;
                    BulkheadFrameFilter _bulkheadFrameFilter = new BulkheadFrameFilter { _frameno = _bulkhead };
                    // A bulkhead at frame 0 or 1 wipes what has been drawn so far, so the profile
                    // restarts from that bulkhead.
                    if (_bulkhead.FrameNumber.Value == 0 || _bulkhead.FrameNumber.Value == 1)
                    {
                        ClearEntitiesInView();
                    }
                    _index++;
                    // Only lines on the ruler layer are searched, and the filter picks the first
                    // one whose frame matches this bulkhead; bulkheads with no ruler line are not
                    // drawn.
                    var _rulerLine = m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer)).FirstOrDefault(_bulkheadFrameFilter.MatchesBulkheadFrame) as Line;
                    if (_rulerLine != null)
                    {
                        // The bulkhead runs vertically at the ruler's X, from ReferenceY up by the
                        // moulded depth.
                        var _bhdLine = new Line(new Point3D(_rulerLine.StartPoint.X, ReferenceY), new Point3D(_rulerLine.StartPoint.X, ReferenceY + mouldedDepth));
                        AddCargoHoldToProfile(_index,
                                                        _bhdLine,
                                                        bhdLayerProfile,
                                                        _dictBHlinesProfile
                                                        , Convert.ToInt32(_bulkhead.FrameNumber));
                        // The selected bulkhead gets no BHD label here; its labelling is left to
                        // DrawRulerForCargoHold further down.
                        if (_index != bhIndex + 1)
                        {
                            // The aftmost bulkhead is labelled as the aft peak, with a
                            // left-aligned BHD caption placed further below it by _offset.
                            if (_index == 1)
                            {
                                TextOnly label = new TextOnly(_dictBHlinesProfile[_index].StartPoint.X, _dictBHlinesProfile[_index].StartPoint.Y - 20, 0, "Aft Peak", _textonlyFont, Colour.Black, ContentAlignment.MiddleLeft);
                                TextOnly labelBHD = new TextOnly(_dictBHlinesProfile[_index].StartPoint.X, _dictBHlinesProfile[_index].StartPoint.Y - 23 - _offset, 0, "BHD", _textonlyFont, Colour.Black, ContentAlignment.MiddleLeft);
                                label.Selectable = false;
                                labelBHD.Selectable = false;
                                _bcBulkHeadLabels.Add(label);
                                _bcBulkHeadLabels.Add(labelBHD);
                            }
                            else
                            {
                                TextOnly label = new TextOnly(_dictBHlinesProfile[_index].StartPoint.X, _dictBHlinesProfile[_index].StartPoint.Y - 20, 0, $"BHD{_maxIndex.ToString()}", _textonlyFont, Colour.Black, ContentAlignment.MiddleCenter);
                                label.Selectable = false;
                                _bcBulkHeadLabels.Add(label);
                            }
                        }
                        // A space exists only from the second bulkhead on, and only when both it
                        // and the bulkhead aft of it have lines stored under consecutive indices.
                        if (_index > 1 && _dictBHlinesProfile.ContainsKey(_index) && _dictBHlinesProfile.ContainsKey(_index - 1))
                        {
                            // B and E are the bottom and top of a bulkhead line, F the forward one
                            // and A the aft one. The bottoms are raised by a tenth of the moulded
                            // depth, so the space drawn starts above the base line.
                            var _lineBF = new Point3D(_dictBHlinesProfile[_index].StartPoint.X, _dictBHlinesProfile[_index].StartPoint.Y + (mouldedDepth / 10));
                            var _lineEF = new Point3D(_dictBHlinesProfile[_index].EndPoint.X, _dictBHlinesProfile[_index].EndPoint.Y);
                            var _lineBA = new Point3D(_dictBHlinesProfile[_index - 1].StartPoint.X, _dictBHlinesProfile[_index - 1].StartPoint.Y + (mouldedDepth / 10));
                            var _lineEA = new Point3D(_dictBHlinesProfile[_index - 1].EndPoint.X, _dictBHlinesProfile[_index - 1].EndPoint.Y);
                            AddBulkHeadsToProfile(_lineBF, _lineEF, _lineBA, _lineEA, _index, bhdLayerProfile);
                            // Cargo hold planars are only added for bulk carriers, into
                            // _dictPlanarsProfile, which the highlight step below checks.
                            if (shipType == ShipType.BulkCarrier)
                            {
                                AddCargoHoldsToProfile(_lineBF, _lineEF, _lineBA, _lineEA, _index, cargoLayerProfile, _dictPlanarsProfile, "none");
                            }
                            #region color Highlight
                            if (shipType == ShipType.BulkCarrier && highlight == "Highlight")
                            {
                                // When the first bulkhead is selected, the hold between bulkheads
                                // 0 and 1 is highlighted. This test does not depend on _index, so
                                // it runs again for every later space. The other branch highlights
                                // the hold aft of the selected bulkhead once the loop reaches it.
                                if (bhIndex == 0 && _dictPlanarsProfile.ContainsKey(1))
                                {
                                    int? _firstBulkHeadFrameNo = Convert.ToInt32(oColBulkheadOnModel[bhIndex].FrameNumber);
                                    int? _lastBulkHeadFrameNo = Convert.ToInt32(oColBulkheadOnModel[bhIndex + 1].FrameNumber);
                                    int _index2 = bhIndex + 1;
                                    HighLightCargoTank(_firstBulkHeadFrameNo, _lastBulkHeadFrameNo, _index2, null);
                                }
                                else if (_index == bhIndex + 1)
                                {
                                    int? _firstBulkHeadFrameNo = Convert.ToInt32(oColBulkheadOnModel[bhIndex - 1].FrameNumber);
                                    int? _lastBulkHeadFrameNo = Convert.ToInt32(oColBulkheadOnModel[bhIndex].FrameNumber);
                                    int _index2 = bhIndex;
                                    HighLightCargoTank(_firstBulkHeadFrameNo, _lastBulkHeadFrameNo, _index2, null);
                                }
                            }
                            #endregion
                            #region ProfileView labels CH
                            string name = "none";
                            double xValue = 0;
                            // The first space, between the aft peak bulkhead and the next one, is
                            // always labelled Machinery Space. The two words sit 1.5 units above
                            // and below the mid-height of the aft line.
                            if (_index == 2)
                            {
                                TextOnly label = new TextOnly(_lineBA.X + (_lineBF.X - _lineBA.X) / 2, _lineBA.Y + (_lineEA.Y - _lineBA.Y) / 2 + 1.5, 0, "Machinery", _textonlyFont, Colour.Black, ContentAlignment.MiddleCenter);
                                TextOnly label2 = new TextOnly(_lineBA.X + (_lineBF.X - _lineBA.X) / 2, _lineBA.Y + (_lineEA.Y - _lineBA.Y) / 2 - 1.5, 0, "Space".ToString(), _textonlyFont, Colour.Black, ContentAlignment.MiddleCenter);
                                _bcBulkHeadLabels.Add(label);
                                _bcBulkHeadLabels.Add(label2);
                                label.Selectable = false;
                                label2.Selectable = false;
                                // Decremented after every labelled space, so the next space
                                // forward gets the next lower number.
                                _maxIndex--;
                            }
                            else if (_index > 2)
                            {
                                // The prefix depends on the ship type; for any other type name
                                // stays "none" and the space gets no label.
                                if (shipType == ShipType.BulkCarrier)
                                {
                                    name = "CH-";
                                    xValue = _lineBA.X + (_lineBF.X - _lineBA.X) / 2;
                                }
                                else if (shipType == ShipType.CargoTank)
                                {
                                    name = "COT-";
                                    xValue = _lineBA.X + (_lineBF.X - _lineBA.X) / 2;
                                }
                                else if (shipType == ShipType.Tank)
                                {
                                    name = "Tank-";
                                    xValue = _lineBA.X + (_lineBF.X - _lineBA.X) / 2;
                                }
                                // A label is also skipped when the midpoint between the two
                                // bulkheads falls exactly at X = 0.
                                if (name != "none" && xValue != 0)
                                {
                                    TextOnly label = new TextOnly(xValue, _lineBA.Y + (_lineEA.Y - _lineBA.Y) / 2, 0, $"{name}{_maxIndex.ToString()}", _textonlyFont, Colour.Black, ContentAlignment.MiddleCenter);
                                    _bcBulkHeadLabels.Add(label);
                                    label.Selectable = false;
                                    _maxIndex--;
                                }
                            }
                            #endregion
                        }
                        else if (_index > 1)
                        {
                            // The counter still moves down when a space cannot be drawn, so later
                            // spaces keep the numbers they would have had.
                            _maxIndex--;

                        }
                        if (shipType == ShipType.BulkCarrier && highlight == "Highlight" && _index == bhIndex + 1)
                        {
                            // _maxIndex + 1 is the number just given to the space aft of the
                            // selected bulkhead, before the decrement above.
                            DrawRulerForCargoHold(_rulerLine, bhIndex, _maxIndex + 1, Convert.ToInt32(_bulkhead.FrameNumber), bhdLayerProfile, _bcBulkHeadLabels);
                        }
                    }
                    else if (_index > 1)
                    {
                        // Keeps the numbering in step when a bulkhead has no matching ruler line.
                        _maxIndex--;
                    }
                }
                ClearPageReferenceInDrawingMemory();
                if (CargoPanesName != null)
                {
                    // Only these table panes mark the profile as drawn. Later calls from them
                    // without "Highlight" then reuse the labels and skip the rebuild.
                    if (CargoPanesName.ToString().Trim() == "FrameTableView" || CargoPanesName.ToString().Trim() == "BulkHeadFrameTableView" || CargoPanesName.ToString().Trim() == "WebFrameTableView" || CargoPanesName.ToString().Trim() == "BulkheadInformation")
                    {
                        _isBulkheadBCDrawn = true;
                    }
                }
                // The labels go into the viewport in one batch after the loop, once every bulkhead
                // has been processed.
                m_frame2dView.Labels.AddRange(_bcBulkHeadLabels);
            }
            else
            {
                ClearPageReferenceInDrawingMemory();
                if (_bcBulkHeadLabels.Count > 0)
                {
                    // Existing labels are removed before they are added again, so each appears
                    // once in the viewport.
                    RemoveCustomLabels(_bcBulkHeadLabels);
                    m_frame2dView.Labels.AddRange(_bcBulkHeadLabels);
                }
            }
            // Cargo holds are drawn for the bulkhead frame table only on bulk carriers, and for
            // the cargo hold, steel coil and draught panes on any ship type. This runs whichever
            // branch above was taken.
            if (CargoPanesName == "BulkHeadFrameTableView" && CurrentShipType() == ShipType.BulkCarrier)
            {
                DrawCargoHoldsOnDemand();
            }
            if (CargoPanesName.ToString().Trim() == "CargoHoldView" || CargoPanesName.ToString().Trim() == "SteelCoilView" || CargoPanesName.ToString().Trim() == "DraughtView")
            {
                DrawCargoHoldsOnDemand();
            }
        }
    }
}
