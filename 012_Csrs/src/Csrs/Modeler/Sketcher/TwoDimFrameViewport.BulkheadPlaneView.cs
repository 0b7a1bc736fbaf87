/*
 * Draws the top-down plane view of the hull outline on a viewport layer, and clears bulkhead
 * highlighting. DrawBhdPlaneView first copies the principal dimensions into fields. It then either
 * rebuilds the whole outline or, when the view was drawn before and nothing forces a redraw, only
 * re-initialises the viewport and re-attaches the existing labels. A full rebuild draws the
 * straight sides, the bow and stern splines, a ruler line and the centre line. It also keeps the
 * outline curves, the inner offset curves, their third-heights and the view tip points in fields.
 * ClearBHDSelection is independent of the drawing: it recolours stored profiles and deselects
 * ruler-layer entities.
 */
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Graphics;
using devDept.Geometry;
using Color = System.Drawing.Color;
using ContentAlignment = System.Drawing.ContentAlignment;
using Entity = devDept.Eyeshot.Entities.Entity;
using System.Windows.Controls;
using Font = System.Drawing.Font;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// This class represents a 2 dimension Frame View
    /// </summary>
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        #region Sketcher Control

        /// <summary>
        /// Resets every entry of _dictPlanarsProfile to _bhdBackColor, clears the Selected flag on
        /// each entity in the ruler layer, and then repaints. An empty dictionary or an empty layer
        /// simply leaves nothing to change.
        /// </summary>
        public void ClearBHDSelection()
        {
            foreach (int i in _dictPlanarsProfile.Keys)
                _dictPlanarsProfile[i].Color = _bhdBackColor;

            // The filter compares each entity's layer index with the ruler layer's index in the
            // viewport's layer list.
            var rulerLines = m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer));
            foreach (var rlines in rulerLines)
                m_frame2dView.Entities[m_frame2dView.Entities.IndexOf(rlines)].Selected = false;

            Refresh();
        }

        /// <summary>
        /// Draws or refreshes the plane view from the principal dimensions. The
        /// principleParticularsDirty flag forces a full rebuild even when the view was drawn
        /// before. The mouldedDepth value only replaces _depth when it is positive.
        /// </summary>
        public void DrawBhdPlaneView(double LPP, double DLL, double mouldedBreadth, double RL, double APtoAE, double FPtoFE,
            bool principleParticularsDirty = false, double mouldedDepth = 0)
        {
            // The layer must exist before its index is used, because every entity and label below
            // is added through Layers.IndexOf(planeViewLayer).
            if (!m_frame2dView.Layers.Contains(planeViewLayer))
                m_frame2dView.Layers.Add(planeViewLayer);

            #region Local Mouded Breadth, RL, APtoAE, FPtoFE

            _breadth = mouldedBreadth;
            _bhdRefLevel = RL;
            _bhdApToAe = APtoAE;
            _bhdFpToFe = FPtoFE;
            // A zero or negative depth keeps the previous _depth. In contrast, _bhdmouldedD on the
            // next line takes the argument even when it is zero.
            if (mouldedDepth > 0)
                _depth = mouldedDepth;

            #endregion

            _bhdmouldedD = mouldedDepth;
            // This is recomputed with the same expression during a full rebuild. Example: LPP 200
            // and breadth 40 give (ReferenceX - 4, ReferenceY + 40).
            ProVDecKLineStPt = new Point3D(ReferenceX - LPP * (0.02), ReferenceY + mouldedBreadth);

            #region Code to Initialize all variables solely for bhd view

            // A full rebuild happens when the view is not yet marked drawn, when the caller passes
            // the dirty flag, or when the current form is one of these four names. Otherwise the
            // else branch reuses what is already on the layer.
            if (!_isPlaneViewDrawn || principleParticularsDirty ||
                GetCurrentForm().Trim() == "CargoHoldView" || GetCurrentForm().Trim() == "CargoTankView" ||
                GetCurrentForm().Trim() == "SteelCoilView" ||
                GetCurrentForm().Trim() == "DraughtView")
            {
                #region Setting all variables

                // These flags are cleared so that the other bulkhead drawings count as not drawn
                // after the outline is rebuilt.
                _isBulkheadCTDrawn = false;
                _isBulkheadBCDrawn = false;
                _isBulkheadPlaneDrawn = false;

                // The threshold is inclusive: LPP 250 gives 1, and LPP 249.9 gives 0.
                if (LPP >= 250)
                    _offset = 1;
                else
                    _offset = 0;

                //To set Label into the background entities so that it will remain as panning and other zooming activity
                SetBackGoundLabel(m_frame2dView.Layers.IndexOf(planeViewLayer));

                ClearLabelList(_planeViewLabel);

                // The points below read _proVAPLine and _proVFPLine, so this call comes before any
                // geometry is built. It also runs first in the else branch.
                InitializeViewPort(LPP, DLL, mouldedBreadth, RL, APtoAE, "Plane");

                #region Plane View Points

                // The bottom straight side runs from 9% of LPP forward of the AP line to 14% of
                // LPP aft of the FP line. Example: LPP 200 gives AP + 18 to FP - 28.
                Point3D oflineStart = new Point3D(_proVAPLine.StartPoint.X + LPP * 9 / 100, ReferenceY);
                Point3D oflineStartEnd = new Point3D(_proVFPLine.StartPoint.X - LPP * 14 / 100, ReferenceY);
                //Underneath Line BTM LINE for plane view ====Here
                DrawOutLines(oflineStart, oflineStartEnd, planeViewLayer);

                // The top straight side covers the same X range, one moulded breadth above the
                // bottom side.
                Point3D twflineStart = new Point3D(_proVAPLine.StartPoint.X + LPP * 9 / 100, ReferenceY + mouldedBreadth);
                Point3D twflineStartEnd = new Point3D(_proVFPLine.StartPoint.X - LPP * 14 / 100, ReferenceY + mouldedBreadth);

                //Underneath Line TOP LINE for plane view ====Here
                DrawOutLines(twflineStart, twflineStartEnd, planeViewLayer);

                // A short transverse line lies 4.35% of LPP aft of the AP line and covers the
                // middle half of the breadth. Example: breadth 40 spans from ReferenceY + 10 to
                // ReferenceY + 30.
                Point3D frontShortLineStart = new Point3D(_proVAPLine.StartPoint.X - LPP * 4.35 / 100, ReferenceY + 3 * (mouldedBreadth) / 4);
                Point3D frontShortLineStartEnd = new Point3D(_proVAPLine.StartPoint.X - LPP * 4.35 / 100, ReferenceY + 1 * (mouldedBreadth) / 4);

                // OUTER SHORT LINE VERTICAL AT AFT  ====Here
                DrawOutLines(frontShortLineStartEnd, frontShortLineStart, planeViewLayer);

                // The bow tip sits 2% of LPP forward of the FP line on the centre line. dx1 is the
                // run from the top side's end to the tip, and dy1 is the half-breadth drop.
                // Example: LPP 200 and breadth 40 give dx1 = 32 and dy1 = 20.
                Point3D BBReferenceStartPt = new Point3D(_proVFPLine.StartPoint.X + LPP * 2 / 100, ReferenceY + 1 * mouldedBreadth / 2);
                Point3D BBReferenceStartPt1 = twflineStartEnd;
                double dx1 = BBReferenceStartPt.X - BBReferenceStartPt1.X;
                double dy1 = BBReferenceStartPt1.Y - BBReferenceStartPt.Y;

                // The upper bow points step forward in eighths of dx1 and drop by growing
                // fractions of dy1/4. Example with dx1 32 and dy1 20: Left1 is 4 forward and 0.3
                // down, while Left10 is 31.6 forward and 18.25 down.
                Point3D Left1 = new Point3D(BBReferenceStartPt1.X + (1.0 * (dx1 / 8)), BBReferenceStartPt1.Y - 0.06 * (dy1 / 4));
                Point3D Left2 = new Point3D(BBReferenceStartPt1.X + (2.0 * (dx1 / 8)), BBReferenceStartPt1.Y - 0.125 * (dy1 / 4));
                Point3D Left3 = new Point3D(BBReferenceStartPt1.X + (3.0 * (dx1 / 8)), BBReferenceStartPt1.Y - 0.23 * (dy1 / 4));
                Point3D Left4 = new Point3D(BBReferenceStartPt1.X + (4.0 * (dx1 / 8)), BBReferenceStartPt1.Y - 0.43 * (dy1 / 4));
                Point3D Left5 = new Point3D(BBReferenceStartPt1.X + (5.0 * (dx1 / 8)), BBReferenceStartPt1.Y - 0.8 * (dy1 / 4));
                Point3D Left6 = new Point3D(BBReferenceStartPt1.X + (6.0 * (dx1 / 8)), BBReferenceStartPt1.Y - 1.4 * (dy1 / 4));
                Point3D Left7 = new Point3D(BBReferenceStartPt1.X + (7.0 * (dx1 / 8)), BBReferenceStartPt1.Y - 2.25 * (dy1 / 4));
                Point3D Left8 = new Point3D(BBReferenceStartPt1.X + (7.5 * (dx1 / 8)), BBReferenceStartPt1.Y - 2.91 * (dy1 / 4));
                Point3D Left9 = new Point3D(BBReferenceStartPt1.X + (7.7 * (dx1 / 8)), BBReferenceStartPt1.Y - 3.23 * (dy1 / 4));
                Point3D Left10 = new Point3D(BBReferenceStartPt1.X + (7.9 * (dx1 / 8)), BBReferenceStartPt1.Y - 3.65 * (dy1 / 4));
                // The tip is pulled aft by 0.1% of LPP only after dx1 has been used. Example: LPP
                // 200 moves the spline end 0.2 aft of the point that set dx1.
                BBReferenceStartPt = new Point3D(BBReferenceStartPt.X - (.10 * LPP) / 100, BBReferenceStartPt.Y);


                List<Point3D> pointList = new ()
                {
                    BBReferenceStartPt1,
                    Left1,
                    Left2,
                    Left3,
                    Left4,
                    Left5,
                    Left6,
                    Left7,
                    Left8,
                    Left9,
                    Left10,
                    BBReferenceStartPt
                };

                // The upper half of the bow, from the top side's end to the tip, is kept as
                // _bowSideTopSpline and is not drawn by itself.
                Curve Arc1 = Curve.CubicSplineInterpolation(pointList);


                Point3D bflineStartEnd = oflineStartEnd;
                // These points match the Left points in X but run backwards, and they rise from
                // the bottom side by nearly the same fractions. The lower curve therefore starts
                // at the tip and ends on the bottom side.
                Point3D Right1 = new Point3D(BBReferenceStartPt1.X + (7.9 * (dx1 / 8)), bflineStartEnd.Y + 3.65 * (dy1 / 4));
                Point3D Right2 = new Point3D(BBReferenceStartPt1.X + (7.7 * (dx1 / 8)), bflineStartEnd.Y + 3.25 * (dy1 / 4));
                Point3D Right3 = new Point3D(BBReferenceStartPt1.X + (7.5 * (dx1 / 8)), bflineStartEnd.Y + 2.95 * (dy1 / 4));
                Point3D Right4 = new Point3D(BBReferenceStartPt1.X + (7.0 * (dx1 / 8)), bflineStartEnd.Y + 2.25 * (dy1 / 4));
                Point3D Right5 = new Point3D(BBReferenceStartPt1.X + (6.0 * (dx1 / 8)), bflineStartEnd.Y + 1.4 * (dy1 / 4));
                Point3D Right6 = new Point3D(BBReferenceStartPt1.X + (5.0 * (dx1 / 8)), bflineStartEnd.Y + 0.8 * (dy1 / 4));
                Point3D Right7 = new Point3D(BBReferenceStartPt1.X + (4.0 * (dx1 / 8)), bflineStartEnd.Y + 0.43 * (dy1 / 4));
                Point3D Right8 = new Point3D(BBReferenceStartPt1.X + (3.0 * (dx1 / 8)), bflineStartEnd.Y + 0.23 * (dy1 / 4));
                Point3D Right9 = new Point3D(BBReferenceStartPt1.X + (2.0 * (dx1 / 8)), bflineStartEnd.Y + 0.125 * (dy1 / 4));
                Point3D Right10 = new Point3D(BBReferenceStartPt1.X + (1.0 * (dx1 / 8)), bflineStartEnd.Y + 0.06 * (dy1 / 4));

                List<Point3D> nextPointList = new()
                {
                    BBReferenceStartPt,
                    Right1,
                    Right2,
                    Right3,
                    Right4,
                    Right5,
                    Right6,
                    Right7,
                    Right8,
                    Right9,
                    Right10,
                    bflineStartEnd
                };

                // The lower half of the bow is kept as _bowSideBtmSpline and is not drawn by
                // itself.
                Curve Arc2 = Curve.CubicSplineInterpolation(nextPointList);

                // Joining both point sets through the tip gives one smooth bow curve from the top
                // side to the bottom side. Only this combined curve is drawn.
                List<Point3D> dblBtn = new List<Point3D>
                {
                    BBReferenceStartPt1,
                    Left1,
                    Left2,
                    Left3,
                    Left4,
                    Left5,
                    Left6,
                    Left7,
                    Left8,
                    Left9,
                    Left10,
                    BBReferenceStartPt,
                    Right1,
                    Right2,
                    Right3,
                    Right4,
                    Right5,
                    Right6,
                    Right7,
                    Right8,
                    Right9,
                    Right10,
                    bflineStartEnd
                };
                Curve splinedblbtn = Curve.CubicSplineInterpolation(dblBtn);
                DrawOutLines(splinedblbtn, planeViewLayer);
                // The curve is regenerated at a tolerance of 0.01 after it is handed to
                // DrawOutLines, as are the other curves below.
                splinedblbtn.Regen(0.01);

                _bowSideBtmSpline = Arc2;
                _bowSideTopSpline = Arc1;

                // The stern's upper curve runs from the top side's start to the upper end of the
                // short aft line. Example: LPP 200 and breadth 40 give dx = 13.35% of LPP = 26.7
                // and dy = breadth/4 = 10.
                Point3D tflineStart = twflineStart;
                Point3D tflineStartEnd = frontShortLineStart;
                double dx = tflineStart.X - tflineStartEnd.X;
                double dy = tflineStart.Y - tflineStartEnd.Y;

                // X steps evenly in twelfths of dx, while Y drops by growing fractions of dy/40.
                // Example: LeftX11 is 24.475 aft and 8.5 down, and the final point closes the
                // remaining drop to the full dy.
                Point3D LeftX1 = new Point3D(tflineStart.X - 1.0 * (dx / 12), tflineStart.Y - (1.0 * (dy / 40)));
                Point3D LeftX2 = new Point3D(tflineStart.X - 2 * (dx / 12), tflineStart.Y - (2 * (dy / 40)));
                Point3D LeftX3 = new Point3D(tflineStart.X - 3 * (dx / 12), tflineStart.Y - (3 * (dy / 40)));
                Point3D LeftX4 = new Point3D(tflineStart.X - 4 * (dx / 12), tflineStart.Y - (4.5 * (dy / 40)));
                Point3D LeftX5 = new Point3D(tflineStart.X - 5 * (dx / 12), tflineStart.Y - (7 * (dy / 40)));
                Point3D LeftX6 = new Point3D(tflineStart.X - 6 * (dx / 12), tflineStart.Y - (10 * (dy / 40)));
                Point3D LeftX7 = new Point3D(tflineStart.X - 7 * (dx / 12), tflineStart.Y - (14 * (dy / 40)));
                Point3D LeftX8 = new Point3D(tflineStart.X - 8 * (dx / 12), tflineStart.Y - (18.0 * (dy / 40)));
                Point3D LeftX9 = new Point3D(tflineStart.X - 9 * (dx / 12), tflineStart.Y - (23 * (dy / 40)));
                Point3D LeftX10 = new Point3D(tflineStart.X - 10 * (dx / 12), tflineStart.Y - (28.5 * (dy / 40)));
                Point3D LeftX11 = new Point3D(tflineStart.X - 11 * (dx / 12), tflineStart.Y - (34 * (dy / 40)));

                List<Point3D> hpoun = new ()
                {
                    tflineStart,
                    LeftX1,
                    LeftX2,
                    LeftX3,
                    LeftX4,
                    LeftX5,
                    LeftX6,
                    LeftX7,
                    LeftX8,
                    LeftX9,
                    LeftX10,
                    LeftX11,
                    tflineStartEnd
                };


                Curve myCurve = Curve.CubicSplineInterpolation(hpoun);
                DrawOutLines(myCurve, planeViewLayer);
                myCurve.Regen(0.01);

                #region Lower SPLINE

                // The lower stern curve reuses dx and dy and mirrors the upper one about the
                // centre line by adding the offsets to Y instead of subtracting them.
                Point3D bflineStart = oflineStart;
                Point3D bflineStartEnd1 = frontShortLineStartEnd;
                double X = dx;
                double Y = dy;

                Point3D LeftY1 = new Point3D(bflineStart.X - 1.0 * (X / 12), bflineStart.Y + (1.0 * (Y / 40)));
                Point3D LeftY2 = new Point3D(bflineStart.X - 2 * (X / 12), bflineStart.Y + (2 * (Y / 40)));
                Point3D LeftY3 = new Point3D(bflineStart.X - 3 * (X / 12), bflineStart.Y + (3 * (Y / 40)));
                Point3D LeftY4 = new Point3D(bflineStart.X - 4 * (X / 12), bflineStart.Y + (4.5 * (Y / 40)));
                Point3D LeftY5 = new Point3D(bflineStart.X - 5 * (X / 12), bflineStart.Y + (7 * (Y / 40)));
                Point3D LeftY6 = new Point3D(bflineStart.X - 6 * (X / 12), bflineStart.Y + (10 * (Y / 40)));
                Point3D LeftY7 = new Point3D(bflineStart.X - 7 * (X / 12), bflineStart.Y + (14 * (Y / 40)));
                Point3D LeftY8 = new Point3D(bflineStart.X - 8 * (X / 12), bflineStart.Y + (18 * (Y / 40)));
                Point3D LeftY9 = new Point3D(bflineStart.X - 9 * (X / 12), bflineStart.Y + (23 * (Y / 40)));
                Point3D LeftY10 = new Point3D(bflineStart.X - 10 * (X / 12), bflineStart.Y + (28.5 * (Y / 40)));
                Point3D LeftY11 = new Point3D(bflineStart.X - 11 * (X / 12), bflineStart.Y + (34 * (Y / 40)));

                // The points are listed in reverse, from the short aft line forward to the bottom
                // side's start. The curve therefore runs in the opposite direction to the upper
                // stern curve.
                List<Point3D> hpoun1 = new ()
                {
                    bflineStartEnd1,
                    LeftY11,
                    LeftY10,
                    LeftY9,
                    LeftY8,
                    LeftY7,
                    LeftY6,
                    LeftY5,
                    LeftY4,
                    LeftY3,
                    LeftY2,
                    LeftY1,
                    bflineStart
                };


                Curve myCurve1 = Curve.CubicSplineInterpolation(hpoun1);
                DrawOutLines(myCurve1, planeViewLayer);
                myCurve1.Regen(0.01);
                _sternSideTopSpline = myCurve;
                _sternSideBtmSpline = myCurve1;
                #endregion

                #region Horizontal line for ruler

                // The ruler line lies at Y = 10 and runs from 60 minus 5% of LPP to 15 past
                // ReferenceX + LPP. Example: LPP 200 spans from X = 50 to ReferenceX + 215. Its
                // end X values are kept in rulerSP and rulerEP.
                Point3D lefthLine = new(60d - ((LPP) * 0.05), 10);
                Point3D righthLine = new(ReferenceX + LPP + 15, 10);
                Line roHline = new Line(lefthLine, righthLine);
                this.m_frame2dView.Entities.Add(roHline, this.m_frame2dView.Layers.IndexOf(planeViewLayer));
                roHline.Selectable = false;
                rulerSP = roHline.StartPoint.X;
                rulerEP = roHline.EndPoint.X;
                #endregion

                // The plane view spans from the upper end of the short aft line to the pulled-back
                // bow tip.
                _planeViewEndTip = BBReferenceStartPt;
                _planeViewStartTip = frontShortLineStart;

                // Example: LPP 200 and breadth 40 give a start of (ReferenceX + 4, ReferenceY +
                // 16.4) and an end of (ReferenceX + 199, ReferenceY + 20).
                _profileViewStartTip = new Point3D(ReferenceX + (LPP * 0.020), ReferenceY + (mouldedBreadth * 0.41));
                _profileViewEndTip = new Point3D(ReferenceX + (LPP - LPP * (0.005)), ReferenceY + (mouldedBreadth * 0.5));
                ProVDecKLineStPt = new Point3D(ReferenceX - LPP * (0.02), ReferenceY + mouldedBreadth);

                Point3D linestsrtPt = frontShortLineStart;
                Point3D lineendPt = (BBReferenceStartPt);

                // The centre line extends 5 units beyond each plane-view tip at mid-breadth. It
                // takes its dash pattern from representationLayer and its line type method is set
                // to by-layer.
                Point3D lineStsrtPt = new Point3D(linestsrtPt.X - 5, ReferenceY + (mouldedBreadth / 2));
                Point3D lineEndPt = new Point3D(lineendPt.X + 5, ReferenceY + (mouldedBreadth / 2));
                Line breakLine = new Line(lineStsrtPt, lineEndPt);
                breakLine.LineTypePattern = representationLayer.LineTypePattern;
                breakLine.LineTypeMethod = colorMethodType.byLayer;
                this.m_frame2dView.Entities.Add(breakLine, this.m_frame2dView.Layers.IndexOf(planeViewLayer));
                breakLine.Selectable = false;

                // The CL text goes 5 units past the centre line's forward end. It is collected in
                // _planeViewLabel and attached to the viewport only at the end of this branch.
                TextOnly textCL = new(lineEndPt.X + 5, lineEndPt.Y, 0, "CL", _textonlyFont, Color.Black, ContentAlignment.MiddleCenter);
                _planeViewLabel.Add(textCL);

                // The inner lines sit 7% of the breadth inside each side and stop 4% of LPP short
                // of the side's end. Example: breadth 40 and LPP 200 give a 2.8 inset and a stop 8
                // units early.
                Line lineOutside1 = new Line(twflineStart.X, twflineStart.Y - 7 * mouldedBreadth / 100,
                    twflineStartEnd.X - LPP * 4 / 100, twflineStartEnd.Y - 7 * mouldedBreadth / 100);
                Line lineOutside2 = new Line(oflineStart.X, oflineStart.Y + 7 * mouldedBreadth / 100,
                    oflineStartEnd.X - LPP * 4 / 100, oflineStartEnd.Y + 7 * mouldedBreadth / 100);

                // Two angled segments continue each inner line. The first reaches 8% of LPP past
                // the side's end at a 14% inset, and the second reaches 15% of LPP past it at a
                // 40% inset. Example: breadth 40 gives insets of 5.6 and 16.
                Line lineOutside3 = new Line(twflineStartEnd.X - LPP * 4 / 100, twflineStartEnd.Y - 7 * mouldedBreadth / 100,
                    twflineStartEnd.X + 8 * LPP / 100, twflineStartEnd.Y - 14 * mouldedBreadth / 100);
                Line lineOutside4 = new Line(oflineStartEnd.X - LPP * 4 / 100,
                    oflineStartEnd.Y + 7 * mouldedBreadth / 100, oflineStartEnd.X + 8 * LPP / 100,
                    oflineStartEnd.Y + 14 * mouldedBreadth / 100);

                lineOutside3.Regen(0.01);
                lineOutside4.Regen(0.01);


                Line lineOutside3_second = new Line(twflineStartEnd.X + 8 * LPP / 100, twflineStartEnd.Y - 14 * mouldedBreadth / 100,
                    twflineStartEnd.X + 15 * LPP / 100, twflineStartEnd.Y - 40 * mouldedBreadth / 100);
                Line lineOutside4_second = new Line(oflineStartEnd.X + 8 * LPP / 100,
                    oflineStartEnd.Y + 14 * mouldedBreadth / 100, oflineStartEnd.X + 15 * LPP / 100,
                    oflineStartEnd.Y + 40 * mouldedBreadth / 100);

                lineOutside3_second.Regen(0.01);
                lineOutside4_second.Regen(0.01);

                // Each chain of three segments becomes a single composite curve, one near the top
                // side and one near the bottom side.
                _topLineDblBtm = new CompositeCurve(lineOutside1, lineOutside3, lineOutside3_second);
                _btmLineDblBtm = new CompositeCurve(lineOutside2, lineOutside4, lineOutside4_second);

                // These are the heights one third and two thirds of the way up from the lower
                // inner line to the upper one. Example: ReferenceY 0 and breadth 40 put the lines
                // at 2.8 and 37.2, so the thirds are 14.2667 and 25.7333.
                _oneThird = lineOutside2.StartPoint.Y + ((((lineOutside1.StartPoint.Y) - lineOutside2.StartPoint.Y) / 3));
                _twoThird = lineOutside2.StartPoint.Y + 2 * (((lineOutside1.StartPoint.Y) - lineOutside2.StartPoint.Y)) / 3;
                // Each side's closed-off outline is its bow curve, its straight side and its stern
                // curve, combined into one composite curve.
                _planVTop = new CompositeCurve(_bowSideTopSpline, new Line(twflineStart, twflineStartEnd), _sternSideTopSpline);
                _planVBtm = new CompositeCurve(_bowSideBtmSpline, new Line(oflineStart, oflineStartEnd), _sternSideBtmSpline);
                _topLineDblBtm.Regen(0.01);
                _btmLineDblBtm.Regen(0.01);
                _planVTop.Regen(0.01);
                _planVBtm.Regen(0.01);

                ZoomFitHelp(planeViewLayer, "PlaneView");

                // Only these four forms mark the view as drawn. After any other form, the next
                // call rebuilds the outline again.
                if (GetCurrentForm() != null)
                    if (GetCurrentForm().Trim() == "FrameTableView" ||
                        GetCurrentForm().Trim() == "BulkHeadFrameTableView" ||
                        GetCurrentForm().Trim() == "WebFrameTableView" ||
                        GetCurrentForm().Trim() == "BulkheadInformation")
                    {
                        _isPlaneViewDrawn = true;
                    }

                // The labels are attached to the viewport only after they are all collected,
                // including the CL text added above.
                m_frame2dView.Labels.AddRange(_planeViewLabel);
                #endregion
            #endregion
            }

            else
            {
                // The redraw-free path leaves the existing entities on the layer and only
                // re-initialises the viewport. When _planeViewLabel is empty, no labels are
                // re-attached.
                InitializeViewPort(LPP, DLL, mouldedBreadth, RL, APtoAE, "Plane");

                if (_planeViewLabel.Count > 0)
                {
                    UpdateTextOnlyLabelText(_planeViewLabel);
                    m_frame2dView.Labels.AddRange(_planeViewLabel);
                }

                ZoomFitHelp(planeViewLayer, "PlaneView");
            }

            // This check runs after either branch. It compares the form name exactly, without
            // trimming it.
            if (GetCurrentForm() == "BulkHeadFrameTableView")
            {
                DisableActionsOnTankAndHold();
            }

            #endregion
        }
        #endregion
    }
}
