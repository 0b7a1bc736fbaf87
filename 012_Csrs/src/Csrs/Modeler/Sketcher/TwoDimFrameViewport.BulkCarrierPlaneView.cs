/*
 * Draws the plan (breadth) view of a ship's bulkheads in the 2D frame viewport. Each bulkhead that
 * has a frame number is matched to a ruler line already in the view, cut to the hull outline
 * splines, stored in the frame table and labelled. The space between each pair of consecutive
 * bulkheads is drawn as a compartment with machinery-space or tank labels. The method reads and
 * updates state shared with the rest of the partial class: _isBulkheadPlaneDrawn,
 * _dhotBulkHeadLabels, _dictBHlinesPlane and _dictPlanarsPlane. It ends by loading the ruler line
 * and the bow and box outlines.
 */
namespace Csrs.Modeler.Sketcher
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;

    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.StructuralObjects;
    using Csrs.DataModel.Entities;
    using Csrs.Modeler;
    using Csrs.Modeler.Event;

    using devDept.Eyeshot;
    using devDept.Eyeshot.Entities;
    using devDept.Eyeshot.Labels;
    using devDept.Geometry;

    using Microsoft.Practices.Prism.Events;

    using DrawingColor = System.Drawing.Color;
    using Point3D = devDept.Geometry.Point3D;
    using Line = devDept.Eyeshot.Entities.Line;

    /// <summary>
    /// Interaction logic for TwoDimFrameViewport.xaml
    /// </summary>
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        /// <summary>
        /// Either rebuilds the whole plan view or reuses the labels already built. bhIndex is the
        /// selected bulkhead, and -1 means none. It is compared with the 1-based frameCount as
        /// bhIndex + 1, and it is also used directly as an index into _oColBH.
        /// </summary>
        public void DrawBulkHeadBCPlaneView(ObservableCollectionExtention<Bulkhead> oColBH,
                                            ObservableCollectionExtention<CargoHold> oColCH,
                                            double mouldedDepth,
                                            double mouldedBreadth,
                                            ShipType shipType,
                                            int bhIndex = -1,
                                            string highlight = "Highlight")
        {
            // The collections are stored first so that Highlight and CreateBcHighlight, called
            // further down, can read the same bulkhead data.
            this._oColBH = oColBH;
            this._oColCH = oColCH;
            // A rebuild is forced when highlighting, when the plane has not been drawn yet, or in
            // the cargo, steel coil and draught views. Any other call that comes after a
            // frame-table view has set _isBulkheadPlaneDrawn takes the else branch and only
            // re-adds the stored labels.
            if (highlight == "Highlight" || !_isBulkheadPlaneDrawn || this.View.Trim() == "CargoHoldView" || this.View.Trim() == "CargoTankView"
                 || this.View.Trim() == "SteelCoilView" || View.Trim() == "DraughtView")
            {
                BreathView();
                // Both plane layers must exist before their indices are used for lines, planars
                // and the middle line below.
                if (!m_frame2dView.Layers.Contains(bhdLayerPlane))
                {
                    m_frame2dView.Layers.Add(bhdLayerPlane);
                }
                if (!m_frame2dView.Layers.Contains(cargoLayerPlane))
                {
                    m_frame2dView.Layers.Add(cargoLayerPlane);
                }

                // frameCount is the 1-based position of the bulkhead among those with a frame
                // number. It is the key into _dictBHlinesPlane, so consecutive bulkheads sit at
                // keys n and n-1.
                int frameCount = 0;
                // frameNo counts down and numbers the labels. It starts from the full collection
                // count, bulkheads without a frame number included. With four numbered bulkheads
                // it starts at 3, and the labels after "Aft Peak" read BHD3, BHD2 and BHD1.
                int frameNo = oColBH.Count - 1;
                foreach (Bulkhead bh in oColBH.Where(p => p.FrameNumber != null))
                {
                    frameCount++;
                    // Only ruler lines are matched. A bulkhead with no ruler line within
                    // BulkheadDistanceTol of its frame position is skipped, but it
                    // still advances frameNo.
                    var line = m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer))
                            .FirstOrDefault(p => p.DistanceTo(new Point3D((double)bh.FrameNumber, ReferenceY)) <= BulkheadDistanceTol) as Line;
                    // The lookup takes the first ruler-layer entity within tolerance and casts it
                    // to Line. If that entity is not a Line, the result is null and this bulkhead
                    // is handled like an unmatched one.
                    if (line != null)
                    {
                        Line centerLinePlane;
                        // The line runs across the full moulded breadth from ReferenceY, at the
                        // ruler line's X. It is used to find where the hull outline crosses this
                        // frame.
                        Line bulkHeadLine = new Line(new Point3D(line.StartPoint.X, ReferenceY), new Point3D(line.StartPoint.X, ReferenceY + mouldedBreadth));
                        // Only the first intersection point of each spline is used. The tolerance
                        // is 0.01.
                        Point3D[] sternBottom = Curve.Intersection(_sternSideBtmSpline, bulkHeadLine, 0.01);
                        Point3D[] sternTop = Curve.Intersection(_sternSideTopSpline, bulkHeadLine, 0.01);
                        Point3D[] bowBottom = Curve.Intersection(_bowSideBtmSpline, bulkHeadLine, 0.01);
                        Point3D[] bowTop = Curve.Intersection(_bowSideTopSpline, bulkHeadLine, 0.01);
                        // Stern splines are tried before bow splines, and both top and bottom
                        // points must be found. If neither pair is complete, the line keeps the
                        // full breadth.
                        if (sternTop != null && sternTop.Count() > 0 && sternBottom != null && sternBottom.Count() > 0)
                        {
                            centerLinePlane = new Line(sternBottom[0], sternTop[0]);
                        }
                        else if (bowTop != null && bowTop.Count() > 0 && bowBottom != null && bowBottom.Count() > 0)
                        {
                            centerLinePlane = new Line(bowBottom[0], bowTop[0]);
                        }
                        else
                        {
                            centerLinePlane = bulkHeadLine;
                        }

                        // The line is stored under frameCount, which lets the next bulkhead find
                        // it as its neighbour at frameCount - 1.
                        AddLineToFrameTable(frameCount, centerLinePlane, this.bhdLayerPlane, _dictBHlinesPlane, (int)bh.FrameNumber);
                        // The selected bulkhead gets no plain label here. CreateBcHighlight labels
                        // it further down.
                        if (frameCount != bhIndex + 1)
                        {
                            if (frameCount == 1)
                            {
                                devDept.Eyeshot.Labels.Label frameLabel, bhdLabel;
                                bhdLabel = new TextOnly(bulkHeadLine.StartPoint.X, bulkHeadLine.StartPoint.Y - 20,
                                                        0, "Aft Peak", _textonlyFont, System.Drawing.Color.Black,
                                                        System.Drawing.ContentAlignment.MiddleCenter);
                                // The "BHD" caption goes 3 units plus _offset further below the
                                // line start than "Aft Peak", so the two lines of text stack.
                                frameLabel = new TextOnly(bulkHeadLine.StartPoint.X, bulkHeadLine.StartPoint.Y - 23 - _offset,
                                                        0, "BHD", _textonlyFont, System.Drawing.Color.Black,
                                                        System.Drawing.ContentAlignment.MiddleCenter);

                                frameLabel.Selectable = false;
                                bhdLabel.Selectable = false;
                                _dhotBulkHeadLabels.Add(bhdLabel);
                                _dhotBulkHeadLabels.Add(frameLabel);
                            }
                            else
                            {
                                // The label uses frameNo before this iteration decrements it, so
                                // the compartment aft of this bulkhead carries the same number.
                                devDept.Eyeshot.Labels.Label frameLabel = new TextOnly(bulkHeadLine.StartPoint.X, bulkHeadLine.StartPoint.Y - 20,
                                                                                      0, "BHD" + frameNo.ToString(), _textonlyFont, System.Drawing.Color.Black,
                                                                         System.Drawing.ContentAlignment.MiddleCenter);

                                frameLabel.Selectable = false;
                                _dhotBulkHeadLabels.Add(frameLabel);
                            }
                        }
                        if (frameCount > 1)
                        {
                            // The previous key is missing when the bulkhead before this one had no
                            // matching ruler line, because frameCount still advanced for it. In
                            // that case no compartment is drawn and control goes to the decrement
                            // at the else-if below.
                            if (_dictBHlinesPlane.ContainsKey(frameCount) && _dictBHlinesPlane.ContainsKey(frameCount - 1))
                            {
                                Point3D cubStart, cubEnd, cubEqLastStart, cubEqLastEnd;
                                // The second bulkhead closes the first compartment, which is
                                // treated as the machinery space. Its outline uses the full end
                                // points of both bulkhead lines.
                                if (frameCount == 2)
                                {
                                    // The planar is drawn only when DrawMachinerySpace returns
                                    // false.
                                    bool test = DrawMachinerySpace(_dictBHlinesPlane[frameCount], _dictBHlinesPlane[frameCount - 1],
                                                                                         frameCount, "none", _dictPlanarsPlane);
                                    cubStart = new Point3D(_dictBHlinesPlane[frameCount].StartPoint.X, _dictBHlinesPlane[frameCount].StartPoint.Y);
                                    cubEnd = new Point3D(_dictBHlinesPlane[frameCount].EndPoint.X, _dictBHlinesPlane[frameCount].EndPoint.Y);
                                    cubEqLastStart = new Point3D(_dictBHlinesPlane[frameCount - 1].StartPoint.X, _dictBHlinesPlane[frameCount - 1].StartPoint.Y);
                                    cubEqLastEnd = new Point3D(_dictBHlinesPlane[frameCount - 1].EndPoint.X, _dictBHlinesPlane[frameCount - 1].EndPoint.Y);
                                    if (!test)
                                    {
                                        DrawPlanarInPlaneViewBetweenInsideLine(cubStart, cubEnd, cubEqLastStart, cubEqLastEnd, frameCount, this.cargoLayerPlane, _dictPlanarsPlane);
                                    }
                                }
                                else
                                {
                                    bool test = DrawMachinerySpace(_dictBHlinesPlane[frameCount], _dictBHlinesPlane[frameCount - 1],
                                                                                         frameCount, "none", _dictPlanarsPlane);
                                    // Every later compartment is inset by 7% of the moulded
                                    // breadth on each side. The inner limit uses the larger start
                                    // Y and the smaller end Y. For example, with B = 40 the inset
                                    // is 2.8. Starts at 0 and 1 give 3.8, and ends at 40 and 39
                                    // give 36.2, so the box fits inside both bulkhead lines.
                                    double cubStartY = _dictBHlinesPlane[frameCount].StartPoint.Y + ((7 * mouldedBreadth) / 100) > _dictBHlinesPlane[frameCount - 1].StartPoint.Y + ((7 * mouldedBreadth) / 100)
                                                       ? _dictBHlinesPlane[frameCount].StartPoint.Y + ((7 * mouldedBreadth) / 100) : _dictBHlinesPlane[frameCount - 1].StartPoint.Y + ((7 * mouldedBreadth) / 100);
                                    double cubEndY = _dictBHlinesPlane[frameCount].EndPoint.Y - ((7 * mouldedBreadth) / 100) < _dictBHlinesPlane[frameCount - 1].EndPoint.Y - ((7 * mouldedBreadth) / 100)
                                          ? _dictBHlinesPlane[frameCount].EndPoint.Y - ((7 * mouldedBreadth) / 100) : _dictBHlinesPlane[frameCount - 1].EndPoint.Y - ((7 * mouldedBreadth) / 100);
                                    cubStart = new Point3D(_dictBHlinesPlane[frameCount].StartPoint.X, cubStartY);
                                    cubEnd = new Point3D(_dictBHlinesPlane[frameCount].EndPoint.X, cubEndY);
                                    cubEqLastStart = new Point3D(_dictBHlinesPlane[frameCount - 1].StartPoint.X, cubStartY);
                                    cubEqLastEnd = new Point3D(_dictBHlinesPlane[frameCount - 1].EndPoint.X, cubEndY);
                                    // The inset outline is added to the frame table and then drawn
                                    // as a planar, both only when DrawMachinerySpace returns
                                    // false.
                                    if (!test)
                                    {
                                        AddBhdInPlaneForFrameTable(cubStart, cubEnd, cubEqLastStart, cubEqLastEnd, frameCount, this.bhdLayerPlane);
                                        DrawPlanarInPlaneViewBetweenInsideLine(cubStart, cubEnd, cubEqLastStart, cubEqLastEnd, frameCount, this.cargoLayerPlane, _dictPlanarsPlane);
                                    }
                                }
                                // From the third bulkhead on, a centreline at half breadth joins
                                // the two bulkheads' X positions on the bulkhead layer.
                                if (frameCount > 2)
                                {
                                    var midY = ReferenceY + mouldedBreadth / 2;
                                    Line middleLine = new Line(cubStart.X, midY, cubEqLastStart.X, midY);
                                    m_frame2dView.Entities.Add(middleLine,
                                                                        m_frame2dView.Layers.IndexOf(this.bhdLayerPlane));
                                }
                                // When the first bulkhead is selected, the highlight covers the
                                // span from bulkhead 0 to bulkhead 1. This branch needs the planar
                                // stored under key 1 and is checked on every iteration that
                                // reaches this point.
                                if (bhIndex == 0 && _dictPlanarsPlane.ContainsKey(1) && highlight == "Highlight")
                                {
                                    var minFrameNo = (int?)_oColBH[bhIndex].FrameNumber;
                                    var maxFrameNo = (int?)_oColBH[bhIndex + 1].FrameNumber;
                                    var frameNo2 = bhIndex + 1;
                                    Highlight(minFrameNo, maxFrameNo, frameNo2);
                                }
                                else if (frameCount == bhIndex + 1 && highlight == "Highlight")
                                {
                                    // Otherwise the highlight covers the span from the previous
                                    // bulkhead to the selected one, once the loop reaches the
                                    // selected bulkhead.
                                    var minFrameNo = (int?)_oColBH[bhIndex - 1].FrameNumber;
                                    var maxFrameNo = (int?)_oColBH[bhIndex].FrameNumber;
                                    var frameNo2 = bhIndex;
                                    Highlight(minFrameNo, maxFrameNo, frameNo2);
                                }
                                // "none" means no tank label. The only other value it can take is
                                // "Tank-".
                                string tank = "none";
                                if (frameCount == 2)
                                {
                                    devDept.Eyeshot.Labels.Label labelMachinery, labelSpace;
                                    // The two words are centred in the compartment, 1.5 units
                                    // above and below its middle Y.
                                    labelMachinery = new TextOnly(cubEqLastStart.X + ((cubStart.X - cubEqLastStart.X) / 2),
                                                                  cubEqLastStart.Y + ((cubEqLastEnd.Y - cubEqLastStart.Y) / 2) + 1.5,
                                                                  0, "Machinery", _textonlyFont, System.Drawing.Color.Black,
                                                                        System.Drawing.ContentAlignment.MiddleCenter);
                                    labelSpace = new TextOnly(cubEqLastStart.X + ((cubStart.X - cubEqLastStart.X) / 2),
                                                              cubEqLastStart.Y + ((cubEqLastEnd.Y - cubEqLastStart.Y) / 2) - 1.5,
                                                              0, "Space", _textonlyFont, System.Drawing.Color.Black,
                                                                    System.Drawing.ContentAlignment.MiddleCenter);

                                    labelMachinery.Selectable = false;
                                    labelSpace.Selectable = false;
                                    _dhotBulkHeadLabels.Add(labelMachinery);
                                    _dhotBulkHeadLabels.Add(labelSpace);
                                    // After the machinery space, frameNo is decremented so the
                                    // next bulkhead and compartment use the next lower number.
                                    frameNo--;
                                }
                                else
                                {
                                    // Only tankers and LNG carriers get tank labels. frameNo is
                                    // decremented in this branch for every ship type.
                                    if (shipType.ToShipType() == ShipType.Tanker || shipType == ShipType.LiquefiedGasCarrier)
                                    {
                                        tank = "Tank-";
                                    }
                                    if (tank != "none")
                                    {
                                        // Compartments at least 18 units long in X get horizontal
                                        // labels. Shorter ones get vertical text, set at the lines
                                        // below.
                                        if (cubStart.X - cubEqLastStart.X >= 18)
                                        {
                                            var xCentre = cubEqLastStart.X + ((cubStart.X - cubEqLastStart.X) / 2);
                                            devDept.Eyeshot.Labels.Label labelTankStarboard, labelTankPort;
                                            // The starboard label sits a quarter of the span in
                                            // from the start Y, and the port label a quarter in
                                            // from the end Y. For a span from 3.8 to 36.2 (32.4
                                            // units), they land at 11.9 and 28.1.
                                            labelTankStarboard = new TextOnly(xCentre,
                                                                          cubEqLastStart.Y + ((cubEqLastEnd.Y - cubEqLastStart.Y) / 4),
                                                                          0, tank + frameNo.ToString() + " (S)", _textonlyFont, System.Drawing.Color.Black,
                                                                                System.Drawing.ContentAlignment.MiddleCenter);
                                            labelTankStarboard.Selectable = false;
                                            _dhotBulkHeadLabels.Add(labelTankStarboard);

                                            labelTankPort = new TextOnly(xCentre,
                                                                         cubEqLastEnd.Y - ((cubEqLastEnd.Y - cubEqLastStart.Y) / 4),
                                                                         0, tank + frameNo.ToString() + " (P)", _textonlyFont, System.Drawing.Color.Black,
                                                                               System.Drawing.ContentAlignment.MiddleCenter);
                                            labelTankPort.Selectable = false;
                                            _dhotBulkHeadLabels.Add(labelTankPort);
                                        }
                                        else
                                        {
                                            var xCentre = cubEqLastStart.X + ((cubStart.X - cubEqLastStart.X) / 2);
                                            TextOnly labelTankStarboard, labelTankPort;
                                            labelTankStarboard = new TextOnly(xCentre,
                                                                          cubEqLastStart.Y + ((cubEqLastEnd.Y - cubEqLastStart.Y) / 4),
                                                                          0, tank + frameNo.ToString() + " (S)", _textonlyFont, System.Drawing.Color.Black,
                                                                                System.Drawing.ContentAlignment.MiddleCenter);
                                            labelTankStarboard.Selectable = false;
                                            // Vertical text is the only difference from the branch
                                            // above.
                                            labelTankStarboard.Vertical = true;
                                            _dhotBulkHeadLabels.Add(labelTankStarboard);

                                            labelTankPort = new TextOnly(xCentre,
                                                                         cubEqLastEnd.Y - ((cubEqLastEnd.Y - cubEqLastStart.Y) / 4),
                                                                         0, tank + frameNo.ToString() + " (P)", _textonlyFont, System.Drawing.Color.Black,
                                                                               System.Drawing.ContentAlignment.MiddleCenter);
                                            labelTankPort.Selectable = false;
                                            labelTankPort.Vertical = true;
                                            _dhotBulkHeadLabels.Add(labelTankPort);
                                        }
                                    }
                                    frameNo--;
                                }
                            }
                            else if (frameCount > 1)
                            {
                                // The decrement also runs when the neighbouring line is missing,
                                // which keeps the numbering in step with the bulkhead count.
                                frameNo--;
                            }
                        }
                        // The selected bulkhead is highlighted only on a rebuild with "Highlight".
                        if (frameCount == bhIndex + 1 && highlight == "Highlight")
                        {
                            // After the first bulkhead, frameNo has already been decremented in
                            // this iteration. frameNo + 1 therefore gives back the number used in
                            // this bulkhead's label.
                            CreateBcHighlight(line, bhIndex, frameNo + 1, (int)bh.FrameNumber, this.bhdLayerPlane, _dhotBulkHeadLabels);
                        }
                    }
                    else if (frameCount > 1)
                    {
                        frameNo--;
                    }
                }
                // The ruler line is loaded after all bulkheads are matched. That matching relied
                // on the ruler entities already present in the view.
                LoadRulerBCLine();

                if (View != null)
                {
                    // Only the frame-table views set the flag that lets later calls in other views
                    // skip the rebuild.
                    if (View.Trim() == "FrameTableView" || View.Trim() == "BulkHeadFrameTableView" || View.Trim() == "WebFrameTableView" || View.Trim() == "BulkheadInformation")
                    {
                        _isBulkheadPlaneDrawn = true;
                    }
                }
                // Add the labels
                m_frame2dView.Labels.AddRange(_dhotBulkHeadLabels);
            }
            else
            {
                // In this branch no geometry is rebuilt. The ruler line is reloaded and the labels
                // built on an earlier call are reused.
                LoadRulerBCLine();
                if (_dhotBulkHeadLabels.Count > 0)
                {
                    // The stored labels go through HideAllBulkheadLabels before being added back
                    // to the view.
                    HideAllBulkheadLabels(_dhotBulkHeadLabels);
                    m_frame2dView.Labels.AddRange(_dhotBulkHeadLabels);
                }
            }
            // View is compared here without Trim, unlike the checks above. The bow and aft bulge
            // outline is loaded only in the bulkhead frame-table view.
            if (View == "BulkHeadFrameTableView" || CurrentShipType() != default(ShipType))
            {
                LoadBowsandBoxOnPlaneViewFrameTable();
                if (View == "BulkHeadFrameTableView")
                    LoadBowAftBulgeOnPlaneViewInFrameTable();
            }
            // The bow and box outline also loads in the cargo tank view, or whenever a ship type
            // other than the default is set.
            if (View.Trim() == "CargoTankView" || CurrentShipType() != default(ShipType))
            {
                LoadBowsandBoxOnPlaneViewFrameTable();
            }
        }
    }
}
