/*
 * Draws the bulkhead layout in the 2D frame viewport. A first loop places a line at each framed
 * oColBHCT bulkhead, trimmed to the hull splines, and fills each gap with a machinery space, tank
 * planars and labels. When oColBHST holds framed bulkheads, a second loop removes the first loop's
 * side planars and draws dotted partial outlines at those frames. A third loop then walks both
 * lists, merged in frame order, to draw and label every interval but the first. Bulkheads are
 * placed by matching frame numbers against ruler-layer entities, and labels are collected in
 * _dhotBulkHeadLabels and added to the viewport at the end.
 */
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using devDept.Eyeshot.Labels;

namespace Csrs.Modeler.Sketcher
{
    using Enumeration = Csrs.Common.CommonEntities.Enumeration;
    public partial class TwoDimFrameViewport : System.Windows.Controls.UserControl, IFrameSketcher, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// A full rebuild runs when highlight is "Highlight", when _isBulkheadCTDrawn is false, or
        /// when the current view is one of the listed ones; otherwise existing labels are only
        /// refreshed. bhIndex is zero-based and is compared with the one-based counter count, so
        /// bhIndex = 2 picks the third framed bulkhead, and the default -1 matches none.
        /// _collection selects which list's match is highlighted: "CenterTank" for oColBHCT and
        /// "SideTank" for oColBHST.
        /// </summary>
        public void DrawBulkHeadCT(global::Csrs.Common.StructuralObjects.ObservableCollectionExtention<Bulkhead> oColBHCT, global::Csrs.Common.StructuralObjects.ObservableCollectionExtention<CargoHold> oColCHCT, global::Csrs.Common.StructuralObjects.ObservableCollectionExtention<Bulkhead> oColBHST, global::Csrs.Common.StructuralObjects.ObservableCollectionExtention<CargoHold> oColCHST, double mouldedDepth, double mouldedBreadth, global::Csrs.Common.CommonEntities.Enumeration.ShipType shipType, string _collection, int bhIndex = -1, string highlight = "Highlight")
        {
            // The collections are stored in fields before the redraw check, so they are replaced
            // even when no rebuild takes place.
            _oBulkheads = oColBHCT;
            _oBulkheadsTDB = oColBHST;
            _oCargoHoldsCT = oColCHCT;
            _oCargoHoldsST = oColCHST;
            // CurrentViewName is trimmed before each comparison, so surrounding spaces do not
            // prevent a match.
            if (highlight == "Highlight" || _isBulkheadCTDrawn == false || CurrentViewName.Trim() == "BulkheadInformation" || CurrentViewName
                                                                                                                                  .Trim() == "CargoHoldView" || CurrentViewName.Trim() == "CargoTankView" || CurrentViewName
                                                                                                                                                                                                             .Trim() == "SteelCoilView" || CurrentViewName.Trim() == "DraughtView")
            {
                ResetBulkheadDrawing();
                // Each layer is added only when missing, so repeated rebuilds never register a
                // layer twice.
                if (!m_frame2dView.Layers.Contains(bhdLayerPlane))
                {
                    m_frame2dView.Layers.Add(bhdLayerPlane);
                }

                if (!m_frame2dView.Layers.Contains(bhdLayerDotted))
                {
                    m_frame2dView.Layers.Add(bhdLayerDotted);
                }

                if (!m_frame2dView.Layers.Contains(cargoLayerPlane))
                {
                    m_frame2dView.Layers.Add(cargoLayerPlane);
                }

                // _oBulkheadTDB stays null when oColBHST is null or empty. The later checks test
                // _oBulkheadsTDB first and rely on short-circuit evaluation, so
                // _oBulkheadTDB.Count is read only after it has been assigned. The sorted copy
                // keeps only framed bulkheads, so it can be empty even when the collection is not;
                // that case is then handled like an empty oColBHST.
                List<Bulkhead> _oBulkheadTDB = null;
                if (_oBulkheadsTDB != null && _oBulkheadsTDB
                                                  .Count != 0)
                {
                    _oBulkheadTDB = _oBulkheadsTDB.Where(p => p.FrameNumber.Nvalue.HasValue).OrderBy(p => p.FrameNumber.Nvalue).ToList();
                }

                // count is the one-based position among framed bulkheads and the key into
                // _dictBHlinesDHOT. n is the number printed in the next label and counts down from
                // _oBulkheads.Count - 1, a total that also includes unframed bulkheads.
                int count = 0;
                // Worked case: with five framed, matched bulkheads on a Tanker, n starts at 4. The
                // first line reads "Aft Peak"/"BHD". The second reads BHD4 and closes the
                // machinery space, after which n becomes 3. Lines three to five read BHD3, BHD2
                // and BHD1, with Tank-3, Tank-2 and Tank-1 in the gaps before them.
                int n = _oBulkheads.Count - 1;
                // Bulkheads are taken in collection order, not sorted by frame, and each one is
                // paired with the framed bulkhead before it in that order.
                foreach (Bulkhead bulkhead in _oBulkheads.Where(p => p.FrameNumber.Nvalue.HasValue))
                {
                    BulkheadFrameFilter _frameno = new BulkheadFrameFilter();
                    _frameno._frameno = bulkhead;
                    count++;
                    // The ruler entity matching this bulkhead's frame supplies the X position.
                    // When none matches, nothing is drawn for this bulkhead, but past the first
                    // one n still drops, so later labels keep their numbers.
                    devDept.Eyeshot.Entities.Line _NearLine = m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer))
                                                                                             .FirstOrDefault(_frameno.MatchesBulkheadFrame) as
                                devDept.Eyeshot.Entities.Line;
                    if (_NearLine != null)
                    {
                        // _line1 spans the full moulded breadth from ReferenceY. It also anchors
                        // the labels below, so labels sit 20 below ReferenceY even when the drawn
                        // line is trimmed.
                        devDept.Eyeshot.Entities.Line _line1 = new devDept.Eyeshot.Entities.Line(new devDept.Geometry.Point3D(_NearLine.StartPoint.X, ReferenceY),
                            new devDept.Geometry.Point3D(_NearLine.StartPoint.X, ReferenceY + mouldedBreadth));
                        // Each intersection uses a 0.01 tolerance, and only the first point of
                        // each result is used below.
                        devDept.Geometry.Point3D[] _SternIntPtSideBottom = devDept.Eyeshot.Entities.Curve.Intersection(_sternSideBtmSpline, _line1, 0.01);
                        devDept.Geometry.Point3D[] _SternIntPtSideTop = devDept.Eyeshot.Entities.Curve.Intersection(_sternSideTopSpline, _line1, 0.01);
                        devDept.Geometry.Point3D[] _BowIntPtSideBottom = devDept.Eyeshot.Entities.Curve.Intersection(_bowSideBtmSpline, _line1, 0.01);
                        devDept.Geometry.Point3D[] _BowIntPtSideTop = devDept.Eyeshot.Entities.Curve.Intersection(_bowSideTopSpline, _line1, 0.01);
                        devDept.Eyeshot.Entities.Line _SideBulk;
                        // The bulkhead is trimmed to the hull outline. The stern side splines are
                        // tried first, then the bow splines. If neither pair of splines crosses,
                        // the line keeps the full moulded breadth.
                        if (_SternIntPtSideTop != null && _SternIntPtSideTop.Count() > 0 && _SternIntPtSideBottom != null && _SternIntPtSideBottom.Count() > 0)
                        {
                            _SideBulk = new devDept.Eyeshot.Entities.Line(_SternIntPtSideBottom[0], _SternIntPtSideTop[0]);
                        }
                        else if (_BowIntPtSideTop != null && _BowIntPtSideTop.Count() > 0 && _BowIntPtSideBottom != null && _BowIntPtSideBottom.Count() > 0)
                        {
                            _SideBulk = new devDept.Eyeshot.Entities.Line(_BowIntPtSideBottom[0], _BowIntPtSideTop[0]);
                        }
                        else
                        {
                            _SideBulk = _line1;
                        }

                        // The line is stored under key count; the interval code below reads it
                        // back as count and count - 1.
                        AddBulkheadLine(count, _SideBulk, bhdLayerPlane, _dictBHlinesDHOT, _frameno._frameno.FrameNumber.Nvalue);
                        // The first bulkhead gets two stacked labels: "Aft Peak" 20 below the line
                        // start, and "BHD" a further 3 plus _offset lower. Later bulkheads get
                        // "BHD" with the current n, read before this iteration's decrement.
                        if (count == 1)
                        {
                            TextOnly _aft = new TextOnly(_line1.StartPoint.X, _line1.StartPoint.Y - 20, 0, "Aft Peak", _textonlyFont, System.Drawing.Color.Black, System.Drawing.ContentAlignment.MiddleCenter);
                            _aft.Selectable = false;
                            _dhotBulkHeadLabels.Add(_aft);
                            TextOnly _BHD = new TextOnly(_line1.StartPoint.X, _line1.StartPoint.Y - 23 - _offset, 0, "BHD", _textonlyFont, System.Drawing.Color.Black,
                                System.Drawing.ContentAlignment.MiddleCenter);
                            _BHD.Selectable = false;
                            _dhotBulkHeadLabels.Add(_BHD);
                        }
                        else
                        {
                            TextOnly _BHD = new TextOnly(_line1.StartPoint.X, _line1.StartPoint.Y - 20, 0, "BHD"+ n.ToString(), _textonlyFont, System.Drawing.Color.Black,
                                System.Drawing.ContentAlignment.MiddleCenter);
                            _BHD.Selectable = false;
                            _dhotBulkHeadLabels.Add(_BHD);
                        }

                        // An interval is drawn only when both this line and the previous one were
                        // stored. If the previous bulkhead found no ruler line, this interval is
                        // skipped and the else branch below still lowers n by one.
                        if (count > 1 && _dictBHlinesDHOT.ContainsKey(count) && _dictBHlinesDHOT.ContainsKey(count - 1))
                        {
                            devDept.Geometry.Point3D pip, pk, pip1, pk1, pipd, pkd, pip1d, pk1d;
                            string _name = "none";
                            double _namePosX = 0.0;
                            // The gap between the first two bulkheads is the machinery space.
                            // DrawMachinerySpace reports whether it drew it, and a plain planar
                            // keyed count in _dictPlanarsDHOTCenterTank is drawn only when it
                            // returns false.
                            if (count == 2)
                            {
                                bool _dun = DrawMachinerySpace(_dictBHlinesDHOT[count], _dictBHlinesDHOT[count - 1], count, "Center", _dictPlanarsDHOTCenterTank);
                                pip = new devDept.Geometry.Point3D(_dictBHlinesDHOT[count].StartPoint.X, _dictBHlinesDHOT[count]
                                    .StartPoint.Y);
                                pk = new devDept.Geometry.Point3D(_dictBHlinesDHOT[count].EndPoint.X, _dictBHlinesDHOT[count].EndPoint.Y);
                                pip1 = new devDept.Geometry.Point3D(_dictBHlinesDHOT[count - 1].StartPoint.X, _dictBHlinesDHOT[count - 1]
                                    .StartPoint.Y);
                                pk1 = new devDept.Geometry.Point3D(_dictBHlinesDHOT[count - 1].EndPoint.X, _dictBHlinesDHOT[count - 1].EndPoint.Y);
                                if (!_dun)
                                {
                                    DrawTankPlanar(pip, pk, pip1, pk1, count, cargoLayerPlane, _dictPlanarsDHOTCenterTank, "Center");
                                }
                            }
                            else
                            {
                                // The interval is inset by 7% of the moulded breadth, measured
                                // from the lower start Y and the higher end Y of the two lines.
                                // Example: breadth 40, start Ys 0 and 2, and end Ys 40 and 38 give
                                // an inset of 2.8, so _pipY = 2.8 and _pkY = 37.2.
                                double _pipY, _pkY;
                                if (_dictBHlinesDHOT[count].StartPoint.Y + 7 * mouldedBreadth / 100 < _dictBHlinesDHOT[count - 1].StartPoint.Y + 7 * mouldedBreadth / 100)
                                {
                                    _pipY = _dictBHlinesDHOT[count].StartPoint.Y + 7 * mouldedBreadth / 100;
                                }
                                else
                                {
                                    _pipY = _dictBHlinesDHOT[count - 1].StartPoint.Y + 7 * mouldedBreadth / 100;
                                }

                                if (_dictBHlinesDHOT[count].EndPoint.Y - 7 * mouldedBreadth / 100 > _dictBHlinesDHOT[count - 1].EndPoint.Y - 7 * mouldedBreadth / 100)
                                {
                                    _pkY = _dictBHlinesDHOT[count].EndPoint.Y - 7 * mouldedBreadth / 100;
                                }
                                else
                                {
                                    _pkY = _dictBHlinesDHOT[count - 1].EndPoint.Y - 7 * mouldedBreadth / 100;
                                }

                                pip = new devDept.Geometry.Point3D(_dictBHlinesDHOT[count].StartPoint.X, _pipY);
                                pk = new devDept.Geometry.Point3D(_dictBHlinesDHOT[count].EndPoint.X, _pkY);
                                pip1 = new devDept.Geometry.Point3D(_dictBHlinesDHOT[count - 1].StartPoint.X, _pipY);
                                pk1 = new devDept.Geometry.Point3D(_dictBHlinesDHOT[count - 1].EndPoint.X, _pkY);
                                // The band is split into thirds, and the "d" points bound the
                                // middle third. With _pipY 2.8 and _pkY 37.2, a third is about
                                // 11.47, so the middle third runs from about 14.27 to 25.73; the
                                // outer thirds lie between those points and pip or pk.
                                pipd = new devDept.Geometry.Point3D(pip.X, pip.Y + (pk.Y - pip.Y) / 3);
                                pkd = new devDept.Geometry.Point3D(pip.X, pk.Y - (pk.Y - pip.Y) / 3);
                                pip1d = new devDept.Geometry.Point3D(pip1.X, pip1.Y + (pk1.Y - pip1.Y) / 3);
                                pk1d = new devDept.Geometry.Point3D(pip1.X, pk1.Y - (pk1.Y - pip1.Y) / 3);
                                // If DrawDblBtmCargoSpaceSide returns true, nothing more is drawn
                                // here. Otherwise both rectangles are outlined and the middle
                                // third gets a _dictPlanarsDHOTCenterTank planar. The outer thirds
                                // get planars keyed count - 1 only when oColBHST has no framed
                                // bulkhead, because the second loop otherwise removes such
                                // planars.
                                if (!DrawDblBtmCargoSpaceSide(_dictBHlinesDHOT[count], _dictBHlinesDHOT[count - 1], count, "Side"))
                                {
                                    DrawBulkheadOutline(pip, pk, pip1, pk1, count, bhdLayerPlane, null);
                                    DrawBulkheadOutline(pipd, pkd, pip1d, pk1d, count, bhdLayerPlane, null);
                                    DrawTankPlanar(pipd, pkd, pip1d, pk1d, count, cargoLayerPlane, _dictPlanarsDHOTCenterTank, "Center");
                                    if (_oBulkheadsTDB == null ||
                                        _oBulkheadsTDB.Count == 0 || _oBulkheadTDB.Count == 0)
                                    {
                                        // The planar from pk to pkd (the high-Y third) goes into
                                        // _dictPlanarsDHOTSidePTank; the one from pipd to pip (the
                                        // low-Y third) goes into _dictPlanarsDHOTSideSTank.
                                        DrawTankPlanar(pk, pkd, pk1, pk1d, count - 1, cargoLayerPlane, _dictPlanarsDHOTSidePTank, "Side");
                                        DrawTankPlanar(pipd, pip, pip1d, pip1, count - 1, cargoLayerPlane, _dictPlanarsDHOTSideSTank, "Side");
                                    }
                                }
                            }

                            _name = "none";
                            _namePosX = 0.0;
                            // "Machinery" and "Space" are centred between the two lines, 1.5 above
                            // and below the middle of the previous line. n drops here too, so the
                            // next tank label is one lower.
                            if (count == 2)
                            {
                                TextOnly _find1 = new TextOnly(pip1.X + (pip.X - pip1.X) / 2, pip1.Y +
                                                                                              (pk1.Y - pip1.Y) /
                                                                                              2 + 1.5, 0, "Machinery", _textonlyFont, System.Drawing.Color.Black,
                                    System.Drawing.ContentAlignment.MiddleCenter);
                                _find1.Selectable = false;
                                _dhotBulkHeadLabels.Add(_find1);
                                TextOnly _find2 = new TextOnly(pip1.X + (pip.X - pip1.X) / 2, pip1.Y +
                                                                                              (pk1.Y - pip1.Y) /
                                                                                              2 - 1.5, 0, "Space", _textonlyFont, System.Drawing.Color.Black,
                                    System.Drawing.ContentAlignment.MiddleCenter);
                                _find2.Selectable = false;
                                _dhotBulkHeadLabels.Add(_find2);
                                n--;
                            }
                            else
                            {
                                // Only the Tanker ship type sets a tank name. For other types
                                // _name stays "none", no tank labels are written, and n is not
                                // decremented in this branch.
                                if (shipType.ToShipType() == global::Csrs.Common.CommonEntities.Enumeration.ShipType.Tanker)
                                {
                                    _name = "Tank-";
                                    _namePosX = pip1.X + (pip.X - pip1.X) / 2;
                                }

                                if (_name != "none")
                                {
                                    // Intervals at least 18 units wide get horizontal labels;
                                    // narrower ones get the same labels marked Vertical. (S) and
                                    // (P) sit one sixth in from the previous line's low-Y and
                                    // high-Y ends, and appear only when oColBHST has no framed
                                    // bulkheads. (C) always sits at the middle.
                                    if (pip.X - pip1.X >= 18)
                                    {
                                        if (_oBulkheadsTDB == null ||
                                            _oBulkheadsTDB.Count == 0 || _oBulkheadTDB.Count == 0)
                                        {
                                            TextOnly _tanksp = new TextOnly(_namePosX, pip1.Y +
                                                                                       (pk1.Y - pip1.Y) /
                                                                                       6, 0, _name + n.ToString() + " (S)", _textonlyFont, System.Drawing.Color.Black,
                                                System.Drawing.ContentAlignment.MiddleCenter);
                                            _tanksp.Selectable = false;
                                            _dhotBulkHeadLabels.Add(_tanksp);
                                            TextOnly _tankpp = new TextOnly(_namePosX, pk1.Y -
                                                                                       (pk1.Y - pip1.Y) /
                                                                                       6, 0, _name + n.ToString() + " (P)", _textonlyFont, System.Drawing.Color.Black,
                                                System.Drawing.ContentAlignment.MiddleCenter);
                                            _tankpp.Selectable = false;
                                            _dhotBulkHeadLabels.Add(_tankpp);
                                        }

                                        TextOnly _tankcp = new TextOnly(_namePosX, pip1.Y +
                                                                                   (pk1.Y - pip1.Y) /
                                                                                   2, 0, _name + n.ToString() + " (C)", _textonlyFont, System.Drawing.Color.Black,
                                            System.Drawing.ContentAlignment.MiddleCenter);
                                        _tankcp.Selectable = false;
                                        _dhotBulkHeadLabels.Add(_tankcp);
                                    }
                                    else
                                    {
                                        if (_oBulkheadsTDB == null ||
                                            _oBulkheadsTDB.Count == 0 || _oBulkheadTDB.Count == 0)
                                        {
                                            TextOnly _tanksp = new TextOnly(_namePosX, pip1.Y +
                                                                                       (pk1.Y - pip1.Y) /
                                                                                       6, 0, _name + n.ToString() + " (S)", _textonlyFont, System.Drawing.Color.Black,
                                                System.Drawing.ContentAlignment.MiddleCenter);
                                            _tanksp.Selectable = false;
                                            _tanksp.Vertical = true;
                                            _dhotBulkHeadLabels.Add(_tanksp);
                                            TextOnly _tankpp = new TextOnly(_namePosX, pk1.Y -
                                                                                       (pk1.Y - pip1.Y) /
                                                                                       6, 0, _name + n.ToString() + " (P)", _textonlyFont, System.Drawing.Color.Black,
                                                System.Drawing.ContentAlignment.MiddleCenter);
                                            _tankpp.Selectable = false;
                                            _tankpp.Vertical = true;
                                            _dhotBulkHeadLabels.Add(_tankpp);
                                        }

                                        TextOnly _tankcp = new TextOnly(_namePosX, pip1.Y +
                                                                                   (pk1.Y - pip1.Y) /
                                                                                   2, 0, _name + n.ToString() + " (C)", _textonlyFont, System.Drawing.Color.Black,
                                            System.Drawing.ContentAlignment.MiddleCenter);
                                        _tankcp.Selectable = false;
                                        _tankcp.Vertical = true;
                                        _dhotBulkHeadLabels.Add(_tankcp);
                                    }

                                    // n drops once per labelled tank interval, so the next
                                    // bulkhead's "BHD" label and its tank names share the
                                    // following lower number.
                                    n--;
                                }
                            }
                        }
                        else if (count > 1)
                        {
                            n--;
                        }

                        // Centre highlighting also requires highlight == "Highlight". Passing n +
                        // 1 undoes this iteration's decrement, giving the number printed on this
                        // line's label whenever a decrement took place.
                        if (_collection == "CenterTank" && highlight == "Highlight" && count == bhIndex + 1)
                        {
                            HighlightCenterBulkhead(_NearLine, bhIndex, n + 1, _frameno._frameno.FrameNumber.Nvalue, bhdLayerPlane, _dhotBulkHeadLabels);
                        }
                    }
                    else if (count > 1)
                    {
                        n--;
                    }
                }

                // This second stage runs only when oColBHST has a framed bulkhead. The side
                // planars from the first loop are taken out of the viewport and both dictionaries
                // are emptied before the interval drawing restarts.
                if (_oBulkheads != null && _oBulkheadsTDB != null && _oBulkheadsTDB.Count != 0 && _oBulkheadTDB.Count != 0)
                {
                    foreach (devDept.Eyeshot.Entities.PlanarSurface paraPS in _dictPlanarsDHOTSidePTank.Values)
                    {
                        if (m_frame2dView.Entities.Contains(paraPS))
                        {
                            m_frame2dView.Entities.Remove(paraPS);
                        }
                    }

                    foreach (devDept.Eyeshot.Entities.PlanarSurface paraSS in _dictPlanarsDHOTSideSTank.Values)
                    {
                        if (m_frame2dView.Entities.Contains(paraSS))
                        {
                            m_frame2dView.Entities.Remove(paraSS);
                        }
                    }

                    _dictPlanarsDHOTSidePTank.Clear();
                    _dictPlanarsDHOTSideSTank.Clear();
                    count = 0;
                    // n restarts at _oBulkheadsTDB.Count + 1 and drops before each label, so three
                    // matched oColBHST bulkheads are labelled "BHD A3", "BHD A2" and "BHD A1" in
                    // turn.
                    n = _oBulkheadsTDB.Count + 1;
                    // _noAdd is the highest interval number: one per oColBHST bulkhead plus one
                    // per oColBHCT bulkhead beyond the first two. With five oColBHCT and two
                    // oColBHST bulkheads it starts at 5, and the third loop labels Tank-5 down to
                    // Tank-1.
                    int _noAdd = _oBulkheadsTDB.Count + (_oBulkheads.Count - 2);
                    // These are the default band edges, inset by 7% of the breadth. addTankLine1Y
                    // and addTankLine4Y, one third in from each edge, are computed once from these
                    // defaults and are not moved by the intersections below.
                    double topLineP = ReferenceY + 7 * mouldedBreadth / 100;
                    double btmLineP = ReferenceY + mouldedBreadth - 7 * mouldedBreadth / 100;
                    double addTankLine1Y = topLineP + (btmLineP - topLineP) / 3;
                    double addTankLine4Y = btmLineP - (btmLineP - topLineP) / 3;
                    List<Bulkhead> _oBulkheadAdd = new List<Bulkhead>();
                    _oBulkheadAdd.AddRange(_oBulkheads);
                    _oBulkheadAdd.AddRange(_oBulkheadsTDB);
                    // Sorting the merged list by frame number makes each adjacent pair bound one
                    // interval, whichever collection each bulkhead came from.
                    _oBulkheadAdd = _oBulkheadAdd.Where(p => p.FrameNumber.Nvalue.HasValue).OrderBy(p => p.FrameNumber.Nvalue).ToList();
                    foreach (Bulkhead bulkhead in _oBulkheadsTDB.Where(p => p.FrameNumber.Nvalue.HasValue))
                    {
                        BulkheadFrameFilter _frameno = new BulkheadFrameFilter();
                        _frameno._frameno = bulkhead;
                        count++;
                        devDept.Eyeshot.Entities.Line _NearLine = m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer))
                                                                                                 .FirstOrDefault(_frameno.MatchesBulkheadFrame) as
                                    devDept.Eyeshot.Entities.Line;
                        if (_NearLine != null)
                        {
                            // The crossing line starts at the ruler line's start and extends 20
                            // past the moulded breadth before it is intersected with
                            // _btmLineDblBtm and _topLineDblBtm.
                            devDept.Eyeshot.Entities.Line _crossLine = new devDept.Eyeshot.Entities.Line(new devDept.Geometry.Point3D(_NearLine.StartPoint.X, _NearLine.StartPoint.Y),
                                new devDept.Geometry.Point3D(_NearLine.StartPoint.X, _NearLine.StartPoint.Y + mouldedBreadth + 20));
                            devDept.Geometry.Point3D[] _btmIntPt = devDept.Eyeshot.Entities.Curve.Intersection(_btmLineDblBtm, _crossLine, 0.01);
                            devDept.Geometry.Point3D[] _topIntPt = devDept.Eyeshot.Entities.Curve.Intersection(_topLineDblBtm, _crossLine, 0.01);
                            if (_btmIntPt != null && _btmIntPt.Length != 0 && _btmIntPt[0] != null && _topIntPt != null && _topIntPt.Length != 0 && _topIntPt[0] != null)
                            {
                                // When both intersections exist, btmLineP takes the Y on
                                // _topLineDblBtm and topLineP the Y on _btmLineDblBtm. These
                                // values carry over to later iterations and to the third loop, so
                                // a bulkhead with no intersection reuses the last values found.
                                btmLineP = _topIntPt[0].Y;
                                topLineP = _btmIntPt[0].Y;
                            }

                            devDept.Geometry.Point3D _psidet = new devDept.Geometry.Point3D(_NearLine.StartPoint.X, btmLineP);
                            devDept.Geometry.Point3D _pkside1t = new devDept.Geometry.Point3D(_NearLine.StartPoint.X, addTankLine4Y);
                            devDept.Geometry.Point3D _psidet2 = new devDept.Geometry.Point3D(_NearLine.StartPoint.X, addTankLine1Y);
                            devDept.Geometry.Point3D _pkside2t = new devDept.Geometry.Point3D(_NearLine.StartPoint.X, topLineP);
                            // The dotted outline receives four points at this frame's X (topLineP,
                            // addTankLine4Y, addTankLine1Y and btmLineP) together with the frame
                            // number.
                            DrawBulkheadOutline(_pkside2t, _pkside1t, _psidet2, _psidet, count, bhdLayerDotted, _frameno._frameno.FrameNumber.Nvalue);
                            n--;
                            // The plain label is omitted for the bulkhead at position bhIndex + 1,
                            // whatever _collection is. Only a "SideTank" call highlights that
                            // bulkhead, and unlike the centre case it does not require highlight
                            // to be "Highlight".
                            if (count != bhIndex + 1)
                            {
                                TextOnly _BHD = new TextOnly(_NearLine.StartPoint.X, _NearLine.StartPoint.Y - 14, 0, "BHD A" + n.ToString(), _textonlyFont, System.Drawing.Color.Black,
                                    System.Drawing.ContentAlignment.MiddleCenter);
                                _BHD.Selectable = false;
                                _dhotBulkHeadLabels.Add(_BHD);
                            }

                            if (_collection == "SideTank" && count == bhIndex + 1)
                            {
                                HighlightSideBulkhead(_NearLine, bhIndex, n, _frameno._frameno.FrameNumber.Nvalue, bhdLayerPlane);
                            }
                        }
                        else if (count > 1)
                        {
                            n--;
                        }
                    }

                    string _name = "none";
                    count = 0;
                    // _ccount is the last merged-list index the third loop reaches. When every
                    // oColBHST bulkhead is framed, it is the last index of the merged list. When
                    // some are not, it is the merged index of the last framed oColBHST bulkhead.
                    Bulkhead last = _oBulkheadsTDB.Where(p => p.FrameNumber.Nvalue.HasValue).LastOrDefault();
                    int _noforCalc = _oBulkheadsTDB.Count() - 1;
                    if (last != null)
                    {
                        _noforCalc = _oBulkheadAdd.IndexOf(last);
                    }

                    int _ccount = _oBulkheadsTDB.Any(p => !p.FrameNumber.Nvalue.HasValue) ? _noforCalc : _oBulkheadAdd.Count - 1;
                    // The loop starts at i = 2, so merged entries 0 and 1 are never paired here.
                    // Each later pair (i - 1, i) is one interval; with seven merged entries and
                    // _ccount 6, five intervals are visited. An interval is drawn only when both
                    // frames have ruler lines and the later one lies strictly between the profile
                    // view tips.
                    if (_oBulkheadAdd != null && _oBulkheadAdd.Count + 1 >= 2)
                    {
                        for (int i = 2; i < _ccount + 1; i++)
                        {
                            // FramePairContext holds both frame numbers, so its two match methods
                            // locate the ruler lines for the previous and the current entry.
                            FramePairContext framePair = new FramePairContext();
                            framePair._prevValue = _oBulkheadAdd[i - 1].FrameNumber.Nvalue;
                            framePair._curValue = _oBulkheadAdd[i].FrameNumber.Nvalue;
                            count++;
                            devDept.Eyeshot.Entities.Entity _line1 = m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer))
                                                                                              .FirstOrDefault(framePair.MatchesPrevValue);
                            devDept.Eyeshot.Entities.Entity _line2 = m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer))
                                                                                              .FirstOrDefault(framePair.MatchesCurValue);
                            devDept.Eyeshot.Entities.Line _Frame1 = _line1 as devDept.Eyeshot.Entities.Line;
                            devDept.Eyeshot.Entities.Line _Frame2 = _line2 as devDept.Eyeshot.Entities.Line;
                            if (_Frame2 != null && _Frame1 != null && _Frame2.StartPoint.X > _profileViewStartTip.X && _Frame2.StartPoint.X < _profileViewEndTip.X)
                            {
                                // _sidePt3 and _sidePt4 only supply the band edges for label
                                // placement, using the last topLineP and btmLineP from the second
                                // loop.
                                devDept.Geometry.Point3D _sidePt3 = new devDept.Geometry.Point3D(_Frame1.StartPoint.X, topLineP);
                                devDept.Geometry.Point3D _sidePt4 = new devDept.Geometry.Point3D(_Frame1.StartPoint.X, btmLineP);
                                if (shipType.ToShipType() == global::Csrs.Common.CommonEntities.Enumeration.ShipType.Tanker)
                                {
                                    _name = "Tank-";
                                }

                                // _noAdd >= 1 stops labelling and drawing once the counter reaches
                                // zero, so no "Tank-0" is produced. The width test at 18 again
                                // chooses between horizontal and vertical labels.
                                if (_name != "none" && _noAdd >= 1)
                                {
                                    double addTankNamePosX;
                                    if (_Frame2.StartPoint.X - _Frame1.StartPoint.X >= 18)
                                    {
                                        addTankNamePosX = _Frame1.StartPoint.X + (_Frame2.StartPoint.X - _Frame1.StartPoint.X) / 2;
                                        TextOnly _tankssp = new TextOnly(addTankNamePosX, _sidePt3.Y +
                                                                                          (_sidePt4.Y - _sidePt3.Y) /
                                                                                          6, 0, _name + _noAdd.ToString() + " (S)", _textonlyFont, System.Drawing.Color.Black,
                                            System.Drawing.ContentAlignment.MiddleCenter);
                                        _tankssp.Selectable = false;
                                        _dhotBulkHeadLabels.Add(_tankssp);
                                        TextOnly _tankspp = new TextOnly(addTankNamePosX, _sidePt4.Y -
                                                                                          (_sidePt4.Y - _sidePt3.Y) /
                                                                                          6, 0, _name + _noAdd.ToString() + " (P)", _textonlyFont, System.Drawing.Color.Black,
                                            System.Drawing.ContentAlignment.MiddleCenter);
                                        _tankspp.Selectable = false;
                                        _dhotBulkHeadLabels.Add(_tankspp);
                                    }
                                    else
                                    {
                                        addTankNamePosX = _Frame1.StartPoint.X + (_Frame2.StartPoint.X - _Frame1.StartPoint.X) / 2;
                                        TextOnly _tankssp = new TextOnly(addTankNamePosX, _sidePt3.Y +
                                                                                          (_sidePt4.Y - _sidePt3.Y) /
                                                                                          6, 0, _name + _noAdd.ToString() + " (S)", _textonlyFont, System.Drawing.Color.Black,
                                            System.Drawing.ContentAlignment.MiddleCenter);
                                        _tankssp.Selectable = false;
                                        _tankssp.Vertical = true;
                                        _dhotBulkHeadLabels.Add(_tankssp);
                                        TextOnly _tankspp = new TextOnly(addTankNamePosX, _sidePt4.Y -
                                                                                          (_sidePt4.Y - _sidePt3.Y) /
                                                                                          6, 0, _name + _noAdd.ToString() + " (P)", _textonlyFont, System.Drawing.Color.Black,
                                            System.Drawing.ContentAlignment.MiddleCenter);
                                        _tankspp.Selectable = false;
                                        _tankspp.Vertical = true;
                                        _dhotBulkHeadLabels.Add(_tankspp);
                                    }

                                    // Both boundary lines span the breadth plus 20 at the two
                                    // frame X positions, with the later frame passed first.
                                    // DrawDblBtmCargoSpaceSide draws the interval in "Additional"
                                    // mode under key count + 2, and _noAdd then drops for the next
                                    // label.
                                    devDept.Eyeshot.Entities.Line aTankLine = new devDept.Eyeshot.Entities.Line(new devDept.Geometry.Point3D(_Frame2.StartPoint.X, _Frame2.StartPoint.Y),
                                        new devDept.Geometry.Point3D(_Frame2.StartPoint.X, _Frame2.StartPoint.Y + mouldedBreadth + 20));
                                    devDept.Eyeshot.Entities.Line rTankLine = new devDept.Eyeshot.Entities.Line(new devDept.Geometry.Point3D(_Frame1.StartPoint.X, _Frame1.StartPoint.Y),
                                        new devDept.Geometry.Point3D(_Frame1.StartPoint.X, _Frame1.StartPoint.Y + mouldedBreadth + 20));
                                    DrawDblBtmCargoSpaceSide(aTankLine, rTankLine, count + 2, "Additional");
                                    _noAdd--;
                                }
                            }
                            else if (count > 1)
                            {
                                n--;
                            }
                        }
                    }
                }

                // _isBulkheadCTDrawn is set only for the table views and BulkheadInformation.
                // While it stays false, every call rebuilds regardless of highlight.
                if (CurrentViewName != null)
                {
                    if (CurrentViewName.Trim() == "FrameTableView" || CurrentViewName.Trim() == "BulkHeadFrameTableView" || CurrentViewName
                                                                                                                                 .Trim() == "WebFrameTableView" || CurrentViewName
                                                                                                                                           .Trim() == "BulkheadInformation")
                    {
                        _isBulkheadCTDrawn = true;
                    }
                }

                // All labels from every loop are added to the viewport in one call after drawing.
                m_frame2dView.Labels.AddRange(_dhotBulkHeadLabels);
            }
            else if (_dhotBulkHeadLabels.Count > 0)
            {
                // Without a rebuild, the existing labels are repositioned and added again; if the
                // list is empty, the drawing is left as it is.
                UpdateLabelPositions(_dhotBulkHeadLabels);
                m_frame2dView.Labels.AddRange(_dhotBulkHeadLabels);
            }

            // When _command is not None, both this check and the next one pass, so
            // ApplyShipTypeSettings runs twice. In CargoTankView with _command None it runs once.
            if (_command != ShipType.None)
            {
                ApplyShipTypeSettings();
            }

            if (CurrentViewName.Trim() == "CargoTankView" || _command != ShipType.None)
            {
                ApplyShipTypeSettings();
            }
        }
    }
}
