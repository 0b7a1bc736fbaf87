/*
 * Draws a 2D plan outline into planeViewLayer from principal dimensions: two parallel side lines,
 * a straight end line aft, and spline ends that meet at a point forward, plus a dashed centre line
 * with a "CL" label and a ruler line. Nearly every coordinate is a fixed percentage of LPP or
 * mouldedBreadth, offset from ReferenceX/ReferenceY and from the _proVAPLine/_proVFPLine start
 * points. Besides adding entities, the draw pass stores splines, composite curves, tip points and
 * ruler extents in shared fields. These fields include _planVTop, _planVBtm, _topLineDblBtm,
 * _oneThird, _planeViewEndTip and rulerSP. _isPlaneViewDrawn and the host ControlName() decide
 * whether a call rebuilds everything or only re-inits the viewport, re-adds the labels and zooms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

#region Eyeshot assembly import
using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Graphics;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using Point = devDept.Geometry.Point3D;
using Entities = devDept.Eyeshot.Entities;
using Labels = devDept.Eyeshot.Labels;
using Color = System.Drawing.Color;
#endregion

namespace Csrs.Modeler.Sketcher
{
    using Entities = devDept.Eyeshot.Entities;
    /// <summary>
    /// Interaction logic for TwoDimFrameViewport.xaml
    /// </summary>
    /// 
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        #region IFrameSketcher

        /// <summary>
        /// Rebuilds the plan geometry when it has not been drawn yet, when
        /// principleParticularsDirty is set, or when the host is CargoHoldView, CargoTankView,
        /// SteelCoilView or DraughtView. Otherwise it only re-initialises the viewport, re-adds the
        /// stored labels and zooms. mouldedDepth is optional, and a value of 0 or less leaves
        /// _depth unchanged.
        /// </summary>
        public void DrawPlaneView(double LPP, double DLL, double mouldedBreadth, double RL, double APtoAE, bool principleParticularsDirty = false, double mouldedDepth = 0.0)
        {
            // The layer must be in the collection before any Layers.IndexOf(planeViewLayer) lookup
            // below, since every entity is placed by that index.
            if (!m_frame2dView.Layers.Contains(planeViewLayer))
            {
                m_frame2dView.Layers.Add(planeViewLayer);
            }
            _breadth = mouldedBreadth;
            // The guard keeps the previous _depth when callers leave mouldedDepth at its 0.0
            // default.
            if (mouldedDepth > 0)
            {
                _depth = mouldedDepth;
            }
            ProVDecKLineStPt = new Point(ReferenceX - (LPP * 0.02), ReferenceY + mouldedBreadth);

            // ControlName() is trimmed before comparing, so trailing spaces in the name still
            // match.
            if (!_isPlaneViewDrawn || principleParticularsDirty || ControlName().Trim() == "CargoHoldView" 
                || ControlName().Trim() == "CargoTankView" || ControlName().Trim() == "SteelCoilView" || ControlName().Trim() == "DraughtView")
            {
                // A full rebuild clears the three bulkhead-drawn flags, so those drawings are
                // redone against the new outline.
                _isBulkheadCTDrawn = false;
                _isBulkheadBCDrawn = false;
                _isBulkheadPlaneDrawn = false;
                // _offset is 1 for LPP of 250 or more, and 0 below that, with no other values.
                if (LPP >= 250)
                {
                    _offset = 1;
                }
                else
                {
                    _offset = 0;
                }
                SetLayerId(m_frame2dView.Layers.IndexOf(planeViewLayer));
                SetPlaneViewLabel(_planeViewLabel);
                // The _proVAPLine and _proVFPLine start points read below are used only after this
                // call with the "Plane" mode.
                InitializeViewPort(LPP, DLL, mouldedBreadth, RL, APtoAE, "Plane");

                // Side lines run from 9% of LPP forward of the aft reference X to 14% of LPP aft
                // of the forward reference X. The first is at ReferenceY and the second at
                // ReferenceY + mouldedBreadth. For LPP = 200, that is 18 units in from one end and
                // 28 from the other.
                Point _x1y1 = new Point(_proVAPLine.StartPoint.X + (LPP * 9d / 100d), ReferenceY);
                Point _x2y1 = new Point(_proVFPLine.StartPoint.X - (LPP * 14d / 100d), ReferenceY);
                DrawLine(_x1y1, _x2y1, planeViewLayer);

                Point _x1y2 = new Point(_proVAPLine.StartPoint.X + (LPP * 9d / 100d), ReferenceY + mouldedBreadth);
                Point _x2y2 = new Point(_proVFPLine.StartPoint.X - (LPP * 14d / 100d), ReferenceY + mouldedBreadth);
                DrawLine(_x1y2, _x2y2, planeViewLayer);


                Point _x3y1 = new Point(_proVAPLine.StartPoint.X - (LPP * 4.35) / 100d, ReferenceY + (3d * mouldedBreadth) / 4d);
                Point _x3y2 = new Point(_proVAPLine.StartPoint.X - (LPP * 4.35) / 100d, ReferenceY + (1d * mouldedBreadth) / 4d);
                DrawLine(_x3y2, _x3y1, planeViewLayer);

                // The forward tip sits 2% of LPP beyond the forward reference X, on the
                // mid-breadth line.
                Point _x4y1 = new Point(_proVFPLine.StartPoint.X + (LPP * 2d) / 100d, ReferenceY + (1d * mouldedBreadth) / 2d);

                Point bow_x1y1 = _x2y2;

                // bowDeltaY is always mouldedBreadth / 2, because the tip is at mid breadth and
                // bow_x1y1 is on the upper side line.
                double bowDeltaX = _x4y1.X - bow_x1y1.X;
                double bowDeltaY = bow_x1y1.Y - _x4y1.Y;

                // Each point moves 1/8 of bowDeltaX forward and drops a growing fraction (factor /
                // 4) of bowDeltaY. For mouldedBreadth = 32, bowDeltaY is 16, so M4 drops 0.43 * 16
                // / 4 = 1.72 and M10 drops 3.65 * 16 / 4 = 14.6, stopping 1.4 short of the centre.
                Point bow_x1y1_M1 = new Point(bow_x1y1.X + (1 * bowDeltaX / 8), bow_x1y1.Y - 0.06 * bowDeltaY / 4);
                Point bow_x1y1_M2 = new Point(bow_x1y1.X + (2 * bowDeltaX / 8), bow_x1y1.Y - 0.125 * bowDeltaY / 4);
                Point bow_x1y1_M3 = new Point(bow_x1y1.X + (3 * bowDeltaX / 8), bow_x1y1.Y - 0.23 * bowDeltaY / 4);
                Point bow_x1y1_M4 = new Point(bow_x1y1.X + (4 * bowDeltaX / 8), bow_x1y1.Y - 0.43 * bowDeltaY / 4);
                Point bow_x1y1_M5 = new Point(bow_x1y1.X + (5 * bowDeltaX / 8), bow_x1y1.Y - 0.8 * bowDeltaY / 4);
                Point bow_x1y1_M6 = new Point(bow_x1y1.X + (6 * bowDeltaX / 8), bow_x1y1.Y - 1.4 * bowDeltaY / 4);
                Point bow_x1y1_M7 = new Point(bow_x1y1.X + (7 * bowDeltaX / 8), bow_x1y1.Y - 2.25 * bowDeltaY / 4);
                Point bow_x1y1_M8 = new Point(bow_x1y1.X + (7.5 * bowDeltaX / 8), bow_x1y1.Y - 2.91 * bowDeltaY / 4);
                Point bow_x1y1_M9 = new Point(bow_x1y1.X + (7.7 * bowDeltaX / 8), bow_x1y1.Y - 3.23 * bowDeltaY / 4);
                Point bow_x1y1_M10 = new Point(bow_x1y1.X + (7.9 * bowDeltaX / 8), bow_x1y1.Y - 3.65 * bowDeltaY / 4);
                // The tip is pulled 0.1% of LPP aft only after bowDeltaX was taken. The fractional
                // X positions therefore still use the unshifted tip.
                _x4y1 = new Point(_x4y1.X - (0.1 * LPP / 100), _x4y1.Y);
                Curve _profileUpperBow = Curve.CubicSplineInterpolation(new List<Point>() { bow_x1y1,
                                                                                            bow_x1y1_M1,
                                                                                            bow_x1y1_M2,
                                                                                            bow_x1y1_M3,
                                                                                            bow_x1y1_M4,
                                                                                            bow_x1y1_M5,
                                                                                            bow_x1y1_M6,
                                                                                            bow_x1y1_M7,
                                                                                            bow_x1y1_M8,
                                                                                            bow_x1y1_M9,
                                                                                            bow_x1y1_M10,
                                                                                            _x4y1});

                // The lower half mirrors the upper points about mid breadth, listed from tip to
                // side line. The A_M6 and A_M5 factors (3.25, 2.95) differ slightly from their
                // upper counterparts (3.23, 2.91), so the halves are not exact mirrors.
                Point bow_x1y2 = _x2y1;
                Point bow_x1y1_A_M7 = new Point(bow_x1y1.X + (7.9 * bowDeltaX / 8), bow_x1y2.Y + 3.65 * bowDeltaY / 4);
                Point bow_x1y1_A_M6 = new Point(bow_x1y1.X + (7.7 * bowDeltaX / 8), bow_x1y2.Y + 3.25 * bowDeltaY / 4);
                Point bow_x1y1_A_M5 = new Point(bow_x1y1.X + (7.5 * bowDeltaX / 8), bow_x1y2.Y + 2.95 * bowDeltaY / 4);
                Point bow_x1y1_A_M4 = new Point(bow_x1y1.X + (7 * bowDeltaX / 8), bow_x1y2.Y + 2.25 * bowDeltaY / 4);
                Point bow_x1y1_A_M3 = new Point(bow_x1y1.X + (6 * bowDeltaX / 8), bow_x1y2.Y + 1.4 * bowDeltaY / 4);
                Point bow_x1y1_A_M2 = new Point(bow_x1y1.X + (5 * bowDeltaX / 8), bow_x1y2.Y + 0.8 * bowDeltaY / 4);
                Point bow_x1y1_A_M1 = new Point(bow_x1y1.X + (4 * bowDeltaX / 8), bow_x1y2.Y + 0.43 * bowDeltaY / 4);
                Point bow_x1y1_A_M0 = new Point(bow_x1y1.X + (3 * bowDeltaX / 8), bow_x1y2.Y + 0.23 * bowDeltaY / 4);
                Point bow_x1y1_A_P1 = new Point(bow_x1y1.X + (2 * bowDeltaX / 8), bow_x1y2.Y + 0.125 * bowDeltaY / 4);
                Point bow_x1y1_A_P2 = new Point(bow_x1y1.X + (1 * bowDeltaX / 8), bow_x1y2.Y + 0.06 * bowDeltaY / 4);


                Curve _profileLowerBow = Curve.CubicSplineInterpolation(new List<Point>() { _x4y1,
                                                                                            bow_x1y1_A_M7,
                                                                                            bow_x1y1_A_M6,
                                                                                            bow_x1y1_A_M5,
                                                                                            bow_x1y1_A_M4,
                                                                                            bow_x1y1_A_M3,
                                                                                            bow_x1y1_A_M2,
                                                                                            bow_x1y1_A_M1,
                                                                                            bow_x1y1_A_M0,
                                                                                            bow_x1y1_A_P1,
                                                                                            bow_x1y1_A_P2,
                                                                                            bow_x1y2});

                // Only this single 23-point spline through both halves is drawn. The separate
                // upper and lower bow splines are kept in fields for later use and are never added
                // to the viewport.
                Curve DloftedBow = Curve.CubicSplineInterpolation(new List<Point>() { bow_x1y1,
                                                                                            bow_x1y1_M1,
                                                                                            bow_x1y1_M2,
                                                                                            bow_x1y1_M3,
                                                                                            bow_x1y1_M4,
                                                                                            bow_x1y1_M5,
                                                                                            bow_x1y1_M6,
                                                                                            bow_x1y1_M7,
                                                                                            bow_x1y1_M8,
                                                                                            bow_x1y1_M9,
                                                                                            bow_x1y1_M10,
                                                                                            _x4y1,
                                                                                            bow_x1y1_A_M7,
                                                                                            bow_x1y1_A_M6,
                                                                                            bow_x1y1_A_M5,
                                                                                            bow_x1y1_A_M4,
                                                                                            bow_x1y1_A_M3,
                                                                                            bow_x1y1_A_M2,
                                                                                            bow_x1y1_A_M1,
                                                                                            bow_x1y1_A_M0,
                                                                                            bow_x1y1_A_P1,
                                                                                            bow_x1y1_A_P2,
                                                                                            bow_x1y2});
                AddEntity(DloftedBow, planeViewLayer);
                DloftedBow.Regen(0.01);
                _bowSideBtmSpline = _profileLowerBow;
                _bowSideTopSpline = _profileUpperBow;


                Point stern_x1y2 = _x1y2;


                Point stern_x1y1 = _x3y1;
                // sternDeltaX is 9% + 4.35% = 13.35% of LPP, and sternDeltaY is mouldedBreadth / 4
                // (top side to the 3/4 point). For LPP = 200 and breadth = 32, each step moves
                // 2.225 aft, and M11 drops 34 / 40 * 8 = 6.8.
                double sternDeltaX = stern_x1y2.X - stern_x1y1.X;
                double sternDeltaY = stern_x1y2.Y - stern_x1y1.Y;

                // X steps evenly by 1/12 while Y drops by increasing fortieths, so the curve stays
                // nearly flat near the side line and steepens toward the aft end line.
                Point stern_M1_x1y1 = new Point(stern_x1y2.X - 1 * sternDeltaX / 12, stern_x1y2.Y - 1 * sternDeltaY / 40);
                Point stern_M2 = new Point(stern_x1y2.X - 2 * sternDeltaX / 12, stern_x1y2.Y - 2 * sternDeltaY / 40);
                Point stern_M3 = new Point(stern_x1y2.X - 3 * sternDeltaX / 12, stern_x1y2.Y - 3 * sternDeltaY / 40);
                Point stern_M4 = new Point(stern_x1y2.X - 4 * sternDeltaX / 12, stern_x1y2.Y - 4.5 * sternDeltaY / 40);
                Point stern_M5 = new Point(stern_x1y2.X - 5 * sternDeltaX / 12, stern_x1y2.Y - 7 * sternDeltaY / 40);
                Point stern_M6 = new Point(stern_x1y2.X - 6 * sternDeltaX / 12, stern_x1y2.Y - 10 * sternDeltaY / 40);
                Point stern_M7 = new Point(stern_x1y2.X - 7 * sternDeltaX / 12, stern_x1y2.Y - 14 * sternDeltaY / 40);
                Point stern_M8 = new Point(stern_x1y2.X - 8 * sternDeltaX / 12, stern_x1y2.Y - 18 * sternDeltaY / 40);
                Point stern_M9 = new Point(stern_x1y2.X - 9 * sternDeltaX / 12, stern_x1y2.Y - 23 * sternDeltaY / 40);
                Point stern_M10 = new Point(stern_x1y2.X - 10 * sternDeltaX / 12, stern_x1y2.Y - 28.5 * sternDeltaY / 40);
                Point stern_M11 = new Point(stern_x1y2.X - 11 * sternDeltaX / 12, stern_x1y2.Y - 34 * sternDeltaY / 40);
                Curve _profileUpperStern = Curve.CubicSplineInterpolation(new List<Point>() { stern_x1y2,
                                                                                              stern_M1_x1y1,
                                                                                              stern_M2,
                                                                                              stern_M3,
                                                                                              stern_M4,
                                                                                              stern_M5,
                                                                                              stern_M6,
                                                                                              stern_M7,
                                                                                              stern_M8,
                                                                                              stern_M9,
                                                                                              stern_M10,
                                                                                              stern_M11,
                                                                                              stern_x1y1});
                AddEntity(_profileUpperStern, planeViewLayer);
                _profileUpperStern.Regen(0.01);

                Point stern_x1y1_upper = _x1y1;

                // The lower-side points reuse the same deltas, mirrored upward from _x1y1. They
                // end near _x3y2, which also sits mouldedBreadth / 4 from ReferenceY.
                Point stern_upper_M1 = new Point(stern_x1y1_upper.X - 1 * sternDeltaX / 12, stern_x1y1_upper.Y + 1 * sternDeltaY / 40);
                Point stern_upper_M2 = new Point(stern_x1y1_upper.X - 2 * sternDeltaX / 12, stern_x1y1_upper.Y + 2 * sternDeltaY / 40);
                Point stern_upper_M3 = new Point(stern_x1y1_upper.X - 3 * sternDeltaX / 12, stern_x1y1_upper.Y + 3 * sternDeltaY / 40);
                Point stern_upper_M4 = new Point(stern_x1y1_upper.X - 4 * sternDeltaX / 12, stern_x1y1_upper.Y + 4.5 * sternDeltaY / 40);
                Point stern_upper_M5 = new Point(stern_x1y1_upper.X - 5 * sternDeltaX / 12, stern_x1y1_upper.Y + 7 * sternDeltaY / 40);
                Point stern_upper_M6 = new Point(stern_x1y1_upper.X - 6 * sternDeltaX / 12, stern_x1y1_upper.Y + 10 * sternDeltaY / 40);
                Point stern_upper_M7 = new Point(stern_x1y1_upper.X - 7 * sternDeltaX / 12, stern_x1y1_upper.Y + 14 * sternDeltaY / 40);
                Point stern_upper_M8 = new Point(stern_x1y1_upper.X - 8 * sternDeltaX / 12, stern_x1y1_upper.Y + 18 * sternDeltaY / 40);
                Point stern_upper_M9 = new Point(stern_x1y1_upper.X - 9 * sternDeltaX / 12, stern_x1y1_upper.Y + 23 * sternDeltaY / 40);
                Point stern_upper_M10 = new Point(stern_x1y1_upper.X - 10 * sternDeltaX / 12, stern_x1y1_upper.Y + 28.5 * sternDeltaY / 40);
                Point stern_upper_M11 = new Point(stern_x1y1_upper.X - 11 * sternDeltaX / 12, stern_x1y1_upper.Y + 34 * sternDeltaY / 40);
                // Points are listed from _x3y2 back to the side line, reversing the order used for
                // the upper stern spline.
                Curve _profileLowerStern = Curve.CubicSplineInterpolation(new List<Point>() { _x3y2,
                                                                                              stern_upper_M11,
                                                                                              stern_upper_M10,
                                                                                              stern_upper_M9,
                                                                                              stern_upper_M8,
                                                                                              stern_upper_M7,
                                                                                              stern_upper_M6,
                                                                                              stern_upper_M5,
                                                                                              stern_upper_M4,
                                                                                              stern_upper_M3,
                                                                                              stern_upper_M2,
                                                                                              stern_upper_M1,
                                                                                              stern_x1y1_upper});
                AddEntity(_profileLowerStern, planeViewLayer);
                _profileLowerStern.Regen(0.01);
                _sternSideTopSpline = _profileUpperStern;
                _sternSideBtmSpline = _profileLowerStern;

                // The ruler is fixed at Y = 10. Its start X depends only on LPP, not on
                // ReferenceX. rulerSP and rulerEP keep its X extent for use outside this method.
                Point rulerStartPoint = new Point(60 - LPP * 0.05, 10);
                Point rulerEndPoint = new Point(ReferenceX + LPP + 15, 10);
                Entities.Line rulerLine_1 = new Entities.Line(rulerStartPoint, rulerEndPoint);
                m_frame2dView.Entities.Add(rulerLine_1, m_frame2dView.Layers.IndexOf(planeViewLayer));
                rulerLine_1.Selectable = false;
                rulerSP = rulerLine_1.StartPoint.X;
                rulerEP = rulerLine_1.EndPoint.X;

                // The end tip is the shifted bow tip and the start tip is the upper end of the aft
                // line. These are the extreme X points of the outline.
                _planeViewEndTip = _x4y1;
                _planeViewStartTip = _x3y1;

                _profileViewStartTip = new Point(ReferenceX + (LPP * 0.02), ReferenceY + mouldedBreadth * 0.41);
                _profileViewEndTip = new Point((ReferenceX + LPP) - (LPP * 0.005), ReferenceY + mouldedBreadth * 0.5);

                ProVDecKLineStPt = new Point(ReferenceX - (LPP * 0.02), ReferenceY + mouldedBreadth);

                // The centre line overshoots the outline by 5 units at each end. Its dash pattern
                // is copied from representationLayer, and byEntity makes the entity's own pattern
                // apply instead of the layer's.
                Point centerLineStartPoint = new Point((_x3y2.X) - 5, ReferenceY + (mouldedBreadth / 2d));
                Point centerLineEndPoint = new Point(_x4y1.X + 5, ReferenceY + (mouldedBreadth / 2d));
                Entities.Line plane_line = new Entities.Line(centerLineStartPoint, centerLineEndPoint);
                plane_line.LineTypePattern = representationLayer.LineTypePattern;
                plane_line.LineTypeMethod = colorMethodType.byEntity;
                m_frame2dView.Entities.Add(plane_line, m_frame2dView.Layers.IndexOf(planeViewLayer));
                //Selction is disabled for these entities to avoid view rework
                plane_line.Selectable = false;

                // The label is collected in _planeViewLabel and only added to the viewport with
                // the rest of the list at the end of the rebuild.
                Labels.TextOnly pt_label1 = new Labels.TextOnly(centerLineEndPoint.X + 5, centerLineEndPoint.Y, 0.0,
                "CL", _textonlyFont, Color.Black, ContentAlignment.MiddleCenter);
                _planeViewLabel.Add(pt_label1);


                // Each straight segment sits 7% of breadth inside its side line and ends 4% of LPP
                // aft of the side line's forward end.
                Entities.Line DopArcStrLine = new Entities.Line(_x1y2.X, _x1y2.Y - (7d * mouldedBreadth) / 100d, _x2y2.X - (LPP * 4d) / 100, _x2y2.Y - (7d * mouldedBreadth) / 100d);
                Entities.Line DopArcStrLinedp = new Entities.Line(_x1y1.X, _x1y1.Y + (7d * mouldedBreadth) / 100d, _x2y1.X - (LPP * 4d) / 100, _x2y1.Y + (7d * mouldedBreadth) / 100d);
                // Each bend runs from there to 8% of LPP beyond the side line end, reaching 14% of
                // breadth inside.
                Entities.Line DopArcLine = new Entities.Line(_x2y2.X - ((LPP * 4d) / 100d), _x2y2.Y - (7d * mouldedBreadth) / 100d, _x2y2.X + ((8d * LPP) / 100d), _x2y2.Y -
                    (14 * mouldedBreadth) / 100d);
                Entities.Line DopArcLine_dp = new Entities.Line(_x2y1.X - ((LPP * 4d) / 100d), _x2y1.Y + (7d * mouldedBreadth) / 100d, _x2y1.X + ((8d * LPP) / 100d), _x2y1.Y +
                    (14 * mouldedBreadth) / 100d);



                DopArcLine.Regen(0.01);
                DopArcLine_dp.Regen(0.01);

                // The upper end segment runs to 15% of LPP beyond the side line end, at 40% of
                // breadth below the upper side. The lower one reaches 40% above the lower side, so
                // both stay inside the outline.
                Entities.Line DopArcEndLine = new Entities.Line(_x2y2.X + ((8d * LPP) / 100d), _x2y2.Y - (14 * mouldedBreadth) / 100d, _x2y2.X + ((15d * LPP) /
                    100d), _x2y2.Y + (-40 * mouldedBreadth) / 100d);

                Entities.Line DopArcEndLine_dp = new Entities.Line(_x2y1.X + ((8d * LPP) / 100d), _x2y1.Y + (14 * mouldedBreadth) / 100d, _x2y1.X + ((15 * LPP) /
                    100d), _x2y1.Y + (40 * mouldedBreadth) / 100d);

                DopArcEndLine.Regen(0.01);
                DopArcEndLine_dp.Regen(0.01);

                // These composites are built for later use only, and none of their segments are
                // added to the viewport here.
                _topLineDblBtm = new CompositeCurve(new[] { DopArcStrLine, DopArcLine, DopArcEndLine });
                _btmLineDblBtm = new CompositeCurve(new[] { DopArcStrLinedp, DopArcLine_dp, DopArcEndLine_dp });


                // For breadth = 32 and ReferenceY = 0, the lower line is at 2.24 and the upper at
                // 29.76. This gives _oneThird = 2.24 + 27.52 / 3 ≈ 11.41 and _twoThird ≈ 20.59.
                _oneThird = DopArcStrLinedp.StartPoint.Y + ((DopArcStrLine.StartPoint.Y - DopArcStrLinedp.StartPoint.Y) / 3d);
                _twoThird = DopArcStrLinedp.StartPoint.Y + (2 * (DopArcStrLine.StartPoint.Y - DopArcStrLinedp.StartPoint.Y) / 3d);
                // Each side composite is made of its bow spline, the straight side line and its
                // stern spline, in that order.
                _planVTop = new CompositeCurve(new ICurve[] { _bowSideTopSpline, new Entities.Line(_x1y2, _x2y2), _sternSideTopSpline });
                _planVBtm = new CompositeCurve(new ICurve[] { _bowSideBtmSpline, new Entities.Line(_x1y1, _x2y1), _sternSideBtmSpline });
                _topLineDblBtm.Regen(0.01);_btmLineDblBtm.Regen(0.01);_planVTop.Regen(0.01);_planVBtm.Regen(0.01);
                
                // Zooming runs after all entities are added so the fit covers the full outline and
                // ruler.
                ZoomFitHelp(planeViewLayer, "PlaneView");

                if (ControlName() != null)
                {
                    // Only these four hosts mark the view as drawn. The other hosts that force a
                    // rebuild in the condition above never set the flag, so they rebuild on every
                    // call.
                    if (ControlName().Trim() == "FrameTableView" || ControlName().Trim() == "BulkHeadFrameTableView" || ControlName().Trim() == "WebFrameTableView"
                         || ControlName().Trim() == "BulkheadInformation")
                    {
                        _isPlaneViewDrawn = true;
                    }
                }
                m_frame2dView.Labels.AddRange(_planeViewLabel);
            }

            else
            {
                // The fast path keeps all entities and only re-runs viewport setup. It removes and
                // re-adds the stored labels, so they are shown once more without being rebuilt.
                InitializeViewPort(LPP, DLL, mouldedBreadth, RL, APtoAE, "Plane");
                if (_planeViewLabel.Count > 0)
                {
                    RemoveLabels(_planeViewLabel);
                    m_frame2dView.Labels.AddRange(_planeViewLabel);
                }
                ZoomFitHelp(planeViewLayer, "PlaneView");

            }
        }
        /// <summary>
        /// Straight-line helper that routes through AddEntity, so the line lands on the given layer
        /// and cannot be selected.
        /// </summary>
        private void DrawLine(Point pt1, Point pt2, Layer layer)
        {
            Entities.Line line = new Entities.Line(pt1, pt2);
            AddEntity(line, layer);
        }

        /// <summary>
        /// The layer is looked up by index on each call, so it must already be in
        /// m_frame2dView.Layers. Selection is turned off after adding, matching the other plan-view
        /// entities.
        /// </summary>
        private void AddEntity(devDept.Eyeshot.Entities.Entity entity, Layer layer)
        {
            m_frame2dView.Entities.Add(entity, m_frame2dView.Layers.IndexOf(layer));
            entity.Selectable = false;
        }
    }


    #endregion

}
