/*
 * Builds planar surfaces for the compartments between two consecutive bulkhead lines in the 2D
 * frame view, and draws a simplified superstructure outline in the profile view. Each of the three
 * space methods does the same steps. It intersects the current and previous bulkhead lines with a
 * pair of boundary curves held in fields and cuts out the stretch of each boundary between the two
 * bulkheads. It then closes the region with connecting lines and passes the resulting
 * PlanarSurface to SetCargoSpaceData with a dictionary keyed by bulkhead id. DrawSuperStructure
 * takes its longitudinal extent from two frame lines found by frame number, or falls back to
 * fractions of _LPP. It clears earlier outline lines through DeleteEntities and redraws them
 * through DrawLine, which tags each line so the next call can find it.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Newtonsoft.Json;
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler.Sketcher
{
    using Enumeration = Csrs.Common.CommonEntities.Enumeration;
    /// <summary>
    /// Interaction logic for TwoDimFrameViewport.xaml
    /// </summary>
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        #region Draw Methods
        /// <summary>
        /// Returns true only when both bulkhead lines cross the top boundary and textInfo is
        /// "none". For any other textInfo the two boundary segments are still added to the view,
        /// but no surface is created and false is returned.
        /// </summary>
        bool DrawDblBtmCargoSpace(Line curline, Line prevline, int bhdID, string textInfo, Dictionary<int, PlanarSurface> dictionary)
        {
            // Intersections use a 0.01 tolerance, and element 0 of each array is taken as the
            // crossing point.
            Point3D[] curlineIntsec1 = Curve.Intersection(_topLineDblBtm, curline, 0.01);
            Point3D[] curlineIntsec2 = Curve.Intersection(_btmLineDblBtm, curline, 0.01);

            Point3D[] prevlineIntsec1 = Curve.Intersection(_topLineDblBtm, prevline, 0.01);
            Point3D[] prevlineIntsec2 = Curve.Intersection(_btmLineDblBtm, prevline, 0.01);

            // If either bulkhead misses the top boundary, nothing is drawn and false is returned.
            if (curlineIntsec1 != null && curlineIntsec1.Count() > 0 && prevlineIntsec1 != null && prevlineIntsec1.Count() > 0)
            {
                CompositeCurve planeCurves = new CompositeCurve();

                // Splitting at the previous bulkhead keeps the part after it, and splitting that
                // part at the current bulkhead keeps the part before it. This leaves the stretch
                // of boundary between the two bulkheads, provided the previous crossing lies
                // before the current one along the curve.
                _topLineDblBtm.SplitBy(prevlineIntsec1[0], out _, out ICurve tempCurve);
                tempCurve.SplitBy(curlineIntsec1[0], out ICurve LeftCurveTop, out ICurve CurveTemp1);

                // The segment is shown on the bulkhead layer but made non-selectable, so picking
                // in the view does not catch it.
                m_frame2dView.Entities.Add(LeftCurveTop as Entity, m_frame2dView.Layers.IndexOf(bhdLayerPlane));
                ((Entity)(LeftCurveTop as Entity)).Selectable = false;
                planeCurves.CurveList.Add(LeftCurveTop);

                _btmLineDblBtm.SplitBy(prevlineIntsec2[0], out _, out ICurve tempCurve2);
                tempCurve2.SplitBy(curlineIntsec2[0], out ICurve LeftCurveBtm, out ICurve CurveTemp2);

                m_frame2dView.Entities.Add(LeftCurveBtm as Entity, m_frame2dView.Layers.IndexOf(bhdLayerPlane));
                ((Entity)(LeftCurveBtm as Entity)).Selectable = false;
                planeCurves.CurveList.Add(LeftCurveBtm);

                // One connecting line at each bulkhead, from the bottom crossing to the top
                // crossing, closes the four-curve loop that Surface.CreatePlanar builds the
                // surface from.
                if (textInfo == "none")
                {
                    planeCurves.CurveList.Add(new Line(prevlineIntsec2[0], prevlineIntsec1[0]));
                    planeCurves.CurveList.Add(new Line(curlineIntsec2[0], curlineIntsec1[0]));

                    planeCurves.Regen(0.1);
                    PlanarSurface l_psCargoTank = Surface.CreatePlanar(planeCurves);
                    l_psCargoTank.Regen(0.01);
                    SetCargoSpaceData(bhdID, dictionary, l_psCargoTank, textInfo, cargoLayerPlane);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same cut-and-close approach against _planVTop and _planVBtm. It creates the
        /// surface whatever textInfo holds, passes textInfo on unchanged, and adds no boundary
        /// segments to the view.
        /// </summary>
        bool DrawMachinerySpace(Line curline, Line prevline, int bhdID, string textInfo, Dictionary<int, PlanarSurface> dictionary)
        {
            Point3D[] curlineIntsec1 = Curve.Intersection(_planVTop, curline, 0.01);
            Point3D[] curlineIntsec2 = Curve.Intersection(_planVBtm, curline, 0.01);

            Point3D[] prevlineIntsec1 = Curve.Intersection(_planVTop, prevline, 0.01);
            Point3D[] prevlineIntsec2 = Curve.Intersection(_planVBtm, prevline, 0.01);

            if (curlineIntsec1 != null && curlineIntsec1.Count() > 0 && prevlineIntsec1 != null && prevlineIntsec1.Count() > 0)
            {
                CompositeCurve planeCurves = new CompositeCurve();

                _planVTop.SplitBy(prevlineIntsec1[0], out _, out ICurve tempCurve);
                tempCurve.SplitBy(curlineIntsec1[0], out ICurve leftCurveTop, out _);

                planeCurves.CurveList.Add(leftCurveTop);

                // On the bottom curve the kept pieces are swapped: the part before the previous
                // crossing, then the part after the current crossing. This selects the stretch
                // between the bulkheads when this curve runs opposite to the top one.
                _planVBtm.SplitBy(prevlineIntsec2[0], out ICurve tempCurve2, out _);
                tempCurve2.SplitBy(curlineIntsec2[0], out _, out ICurve leftCurveBtm);

                planeCurves.CurveList.Add(leftCurveBtm);

                planeCurves.CurveList.Add(new Line(prevlineIntsec2[0], prevlineIntsec1[0]));
                planeCurves.CurveList.Add(new Line(curlineIntsec2[0], curlineIntsec1[0]));

                planeCurves.Regen(0.1);
                PlanarSurface l_psCargoTank = Surface.CreatePlanar(planeCurves);
                l_psCargoTank.Regen(0.01);
                SetCargoSpaceData(bhdID, dictionary, l_psCargoTank, textInfo, cargoLayerPlane);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Divides the double bottom between two bulkheads into bands at heights _oneThird and
        /// _twoThird: an upper region bounded by the top segment, a lower region bounded by the
        /// bottom segment, and a center band between the two heights.
        /// </summary>
        bool DrawDblBtmCargoSpaceSide(Line curline, Line prevline, int bhdID, string textInfo)
        {
            Point3D[] curlineIntsec1 = Curve.Intersection(_topLineDblBtm, curline, 0.01);
            Point3D[] curlineIntsec2 = Curve.Intersection(_btmLineDblBtm, curline, 0.01);

            Point3D[] prevlineIntsec1 = Curve.Intersection(_topLineDblBtm, prevline, 0.01);
            Point3D[] prevlineIntsec2 = Curve.Intersection(_btmLineDblBtm, prevline, 0.01);

            // A bulkhead that misses the bottom boundary makes the method return false before
            // anything is drawn.
            if (curlineIntsec2.Length == 0 || prevlineIntsec2.Length == 0)
            {
                return false;
            }

            // Equal X at the bottom boundary means zero width between the bulkheads, so the band
            // lines would collapse to points; nothing is drawn.
            if (curlineIntsec2[0].X == prevlineIntsec2[0].X)
            {
                return false;
            }

            if (curlineIntsec1 != null && curlineIntsec1.Count() > 0 && prevlineIntsec1 != null && prevlineIntsec1.Count() > 0)
            {
                ICurve tempCurve;

                CompositeCurve sidePTankCurves = new CompositeCurve();
                CompositeCurve sideSTankCurves = new CompositeCurve();
                CompositeCurve centTankCurves = new CompositeCurve();

                _topLineDblBtm.SplitBy(prevlineIntsec1[0], out _, out tempCurve);
                tempCurve.SplitBy(curlineIntsec1[0], out ICurve LeftCurveTop, out ICurve CurveTemp1);

                m_frame2dView.Entities.Add(LeftCurveTop as Entity, m_frame2dView.Layers.IndexOf(bhdLayerPlane));
                ((Entity)(LeftCurveTop as Entity)).Selectable = false;
                sideSTankCurves.CurveList.Add(LeftCurveTop);

                _btmLineDblBtm.SplitBy(prevlineIntsec2[0], out _, out tempCurve);
                tempCurve.SplitBy(curlineIntsec2[0], out ICurve LeftCurveBtm, out ICurve CurveTemp2);

                m_frame2dView.Entities.Add(LeftCurveBtm as Entity, m_frame2dView.Layers.IndexOf(bhdLayerPlane));
                ((Entity)(LeftCurveBtm as Entity)).Selectable = false;
                sidePTankCurves.CurveList.Add(LeftCurveBtm);

                // Both band lines span the X positions where the bulkheads cross the bottom
                // boundary. Each line is shared by two regions: the one-third line by the lower
                // and center regions, the two-thirds line by the upper and center regions.
                Line oneThirdLine = new Line(new Point3D(curlineIntsec2[0].X, _oneThird), new Point3D(prevlineIntsec2[0].X, _oneThird));
                m_frame2dView.Entities.Add(oneThirdLine, m_frame2dView.Layers.IndexOf(bhdLayerPlane));
                ((Entity)oneThirdLine).Selectable = false;

                sidePTankCurves.CurveList.Add(oneThirdLine);
                centTankCurves.CurveList.Add(oneThirdLine);

                Line twoThirdLine = new Line(new Point3D(curlineIntsec2[0].X, _twoThird), new Point3D(prevlineIntsec2[0].X, _twoThird));
                m_frame2dView.Entities.Add(twoThirdLine, m_frame2dView.Layers.IndexOf(bhdLayerPlane));
                ((Entity)twoThirdLine).Selectable = false;

                sideSTankCurves.CurveList.Add(twoThirdLine);
                centTankCurves.CurveList.Add(twoThirdLine);

                // Only "Additional" and "Side" produce surfaces and return true. Any other value
                // leaves the segments and band lines in the view and returns false.
                if (textInfo == "Additional" || textInfo == "Side")
                {

                    // The upper region is closed by verticals from the two-thirds height up to the
                    // top crossings, placed at the top-crossing X. That X differs from the band
                    // lines' X when a bulkhead is not vertical.
                    sideSTankCurves.CurveList.Add(new Line(new Point3D(curlineIntsec1[0].X, _twoThird), curlineIntsec1[0]));
                    sideSTankCurves.CurveList.Add(new Line(new Point3D(prevlineIntsec1[0].X, _twoThird), prevlineIntsec1[0]));
                    sideSTankCurves.Regen(0.01);
                    PlanarSurface l_psCargoSideSTank = Surface.CreatePlanar(sideSTankCurves);
                    l_psCargoSideSTank.Regen(0.01);
                    // Side regions are stored under bhdID - 1, while the center region below uses
                    // bhdID. The region built from sideSTankCurves is stored in
                    // _dictPlanarsDHOTSidePTank, and the one from sidePTankCurves in
                    // _dictPlanarsDHOTSideSTank.
                    SetCargoSpaceData(bhdID - 1, _dictPlanarsDHOTSidePTank, l_psCargoSideSTank, "Side", cargoLayerPlane);

                    sidePTankCurves.CurveList.Add(new Line(new Point3D(curlineIntsec2[0].X, _oneThird), curlineIntsec2[0]));
                    sidePTankCurves.CurveList.Add(new Line(new Point3D(prevlineIntsec2[0].X, _oneThird), prevlineIntsec2[0]));

                    sidePTankCurves.Regen(0.01);
                    PlanarSurface l_psCargoSidePTank = Surface.CreatePlanar(sidePTankCurves);
                    l_psCargoSidePTank.Regen(0.01);
                    SetCargoSpaceData(bhdID - 1, _dictPlanarsDHOTSideSTank, l_psCargoSidePTank, "Side", cargoLayerPlane);


                    // The center band is created only for "Side"; for "Additional" only the two
                    // side regions are stored.
                    if (textInfo == "Side")
                    {
                        centTankCurves.CurveList.Add(new Line(new Point3D(prevlineIntsec2[0].X, _oneThird), new Point3D(prevlineIntsec2[0].X, _twoThird)));
                        centTankCurves.CurveList.Add(new Line(new Point3D(curlineIntsec2[0].X, _oneThird), new Point3D(curlineIntsec2[0].X, _twoThird)));
                        centTankCurves.Regen(0.01);
                        PlanarSurface l_psCargoCenterTank = Surface.CreatePlanar(centTankCurves);
                        l_psCargoCenterTank.Regen(0.01);
                        SetCargoSpaceData(bhdID, _dictPlanarsDHOTCenterTank, l_psCargoCenterTank, "Center", cargoLayerPlane);
                    }


                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// xControl and yControl are both X positions, the two longitudinal ends of the outline,
        /// and -1 marks them as unset.
        /// </summary>
        public void DrawSuperStructure()
        {
            double xControl = -1;
            double yControl = -1;

            Entity entStart = null;
            Entity entEnd = null;

            // At least three configured frame lines are required, though only the first two are
            // read. Their start frame numbers select frame lines already drawn in the view.
            if (this.CfgFrameLinesInCargoArea != null && this.CfgFrameLinesInCargoArea.Count > 2)
            {
                if (this.CfgFrameLinesInCargoArea[0].StartPoint.Value.HasValue)
                {
                    if (this.CfgFrameLinesInCargoArea[1].StartPoint.Value.HasValue)
                    {
                        var startFrameNo = this.CfgFrameLinesInCargoArea[0].StartPoint.Value;
                        var endFrameNo = this.CfgFrameLinesInCargoArea[1].StartPoint.Value;

                        //using Line
                        entStart = m_frame2dView.Entities.FirstOrDefault(entity => entity.EntityData is EntityData data && data.StartFrameNo == startFrameNo && string.Equals(data.FrameLineType, FrameLineType.ByFrameNumber.ToString()));

                        if (entStart != null)
                        {
                            xControl = ((Line)(entStart as Line)).StartPoint.X;
                        }

                        //using Line
                        entEnd = m_frame2dView.Entities.FirstOrDefault(entity => entity.EntityData is EntityData data && data.StartFrameNo == endFrameNo && string.Equals(data.FrameLineType, FrameLineType.ByFrameNumber.ToString()));

                        if (entEnd != null)
                        {
                            yControl = ((Line)(entEnd as Line)).StartPoint.X;
                        }
                    }
                }
            }

            // If either frame line is not found, the ends fall back to 3% and 13% of _LPP past
            // ReferenceX. For example, ReferenceX 0 and _LPP 200 give 6 and 26.
            if (entStart == null || entEnd == null)
            {
                xControl = ReferenceX + _LPP * 0.03;
                yControl = ReferenceX + _LPP * 0.13;
            }
            else
            {
                // For these ship types the fallback also applies when a found line lies at or
                // beyond the profile view's start or end tip.
                if (CurrentShipType() == Csrs.Common.CommonEntities.Enumeration.ShipType.Bbk || CurrentShipType() == Csrs.Common.CommonEntities.Enumeration.ShipType.LNG)
                {
                    if (((Line)(entStart as Line)).StartPoint.X <= _profileViewStartTip.X || ((Line)(entEnd as Line)).StartPoint.X >= _profileViewEndTip.X)
                    {
                        xControl = ReferenceX + _LPP * 0.03;
                        yControl = ReferenceX + _LPP * 0.13;
                    }
                }
                else if (CurrentShipType() == Csrs.Common.CommonEntities.Enumeration.ShipType.OrePlusOilCarrier)
                {
                    if (((Line)(entStart as Line)).StartPoint.X <= _profileViewStartTip.X || ((Line)(entEnd as Line)).StartPoint.X >= _profileViewEndTip.X)
                    {
                        xControl = ReferenceX + _LPP * 0.03;
                        yControl = ReferenceX + _LPP * 0.13;
                    }
                }
            }

            if (xControl != -1 && yControl != -1)
            {
                // Earlier outline lines are removed first, so repeated calls redraw the outline
                // instead of stacking copies.
                DeleteEntities(profileviewLayer, "SuperStructure");

                // Every point is derived from the span yControl - xControl and from fractions of
                // _depth above the deck level ReferenceY + _depth. With xControl 6, yControl 26,
                // ReferenceY 0 and _depth 20, this gives P1 (6, 20), P2 (12.67, 20), x1 (14.70,
                // 20) and x2 (26, 20).
                Point3D P1 = new Point3D(xControl, ReferenceY + _depth);
                Point3D P2 = new Point3D(xControl + ((yControl - xControl) / 3), ReferenceY + _depth);

                Point3D x1 = new Point3D(xControl + ((yControl - xControl) / 2.3), ReferenceY + _depth);
                Point3D x2 = new Point3D(yControl, x1.Y);

                // In that example P1_1 and P2_1 rise 0.125 depth to Y 22.5, and x1_1 and x2_1 rise
                // 0.33 depth to Y 26.6.
                Point3D P1_1 = new Point3D(P1.X, P1.Y + _depth * 0.125);
                Point3D P2_1 = new Point3D(P2.X, P2.Y + _depth * 0.125);

                Point3D x1_1 = new Point3D(x1.X, x1.Y + _depth * 0.33);
                Point3D x2_1 = new Point3D(x2.X, x2.Y + _depth * 0.33);

                // P3 lies two thirds of the way from P1 to P2 at half depth above the deck,
                // (10.44, 30) in the example, and P4 is (12.67, 30).
                Point3D P3 = new Point3D(P1.X + ((P2.X - P1.X) / 3 * 2), P1.Y + _depth * 0.5);
                Point3D P4 = new Point3D(P2.X, P1.Y + _depth * 0.5);

                // x3 lies 2.75/4 of the way from x1 to x2 at 0.42 depth, (22.47, 28.4) in the
                // example, and x4 is (26, 28.4).
                Point3D x3 = new Point3D(x1.X + ((x2.X - x1.X) / 4 * 2.75), P1.Y + _depth * 0.42);
                Point3D x4 = new Point3D(x2.X, x2.Y + _depth * 0.42);

                // P3_2 drops x3 to the x1_1 level. P2_2 lies midway between P1 and P3 at the P1_1
                // level, (8.22, 22.5) in the example.
                Point3D P3_2 = new Point3D(x3.X, x1_1.Y);
                Point3D P2_2 = new Point3D(((P3.X + P1.X) / 2), P1_1.Y);

                // The first five lines form the aft outline: verticals at P1 and P2, a ledge at
                // 0.125 depth, a slanted edge from P3 down to P2_2, and a top at half depth. The
                // last five form the forward outline, with a step at x3 between the 0.33 and 0.42
                // depth levels.
                DrawLine(P1, P1_1);
                DrawLine(P2, P4);
                DrawLine(P2_1, P1_1);
                DrawLine(P3, P2_2);
                DrawLine(P3, P4);
                DrawLine(x1, x1_1);
                DrawLine(x2, x4);
                DrawLine(x1_1, x2_1);
                DrawLine(P3_2, x3);
                DrawLine(x3, x4);

            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Removes each entity on the given layer whose FrameLineType equals textInfo. The cast
        /// expects every entity on that layer to carry an EntityData.
        /// </summary>
        private void DeleteEntities(Layer layerName, string textInfo)
        {
            var item = m_frame2dView.Entities.Where(entity => (entity.LayerIndex == m_frame2dView.Layers.IndexOf(layerName) && ((EntityData)entity.EntityData).FrameLineType == textInfo));
            if (item != null)
            {
                // The query is materialized with ToList before removal because Where is lazy.
                // Removing from Entities while enumerating it would change the collection
                // mid-enumeration.
                item.ToList().ForEach(entity => m_frame2dView.Entities.Remove(entity));
            }
        }

        /// <summary>
        /// Adds a non-selectable line on the profile view layer and tags it with strBHD as its
        /// FrameLineType. DeleteEntities relies on this tag to find the line on the next redraw.
        /// </summary>
        private void DrawLine(Point3D FunnelPt1, Point3D FunnelPt2, string strBHD = "SuperStructure")
        {
            Entity lineToAdd = new Line(FunnelPt1, FunnelPt2);
            m_frame2dView.Entities.Add(lineToAdd, m_frame2dView.Layers.IndexOf(profileviewLayer));
            lineToAdd.Selectable = false;
            (lineToAdd).EntityData = new EntityData { FrameLineType = strBHD };
        }
        #endregion
    }
}
