/*
 * Part of a WPF user control that hosts an Eyeshot viewport (m_frame2dView) and sketches a ship
 * outline in it. The three Populate methods fill _WFrameRangeDict, giving each FrameType a
 * WebFrameRange with a TIP fraction, a BIP fraction and a drawing layer, one method per hull
 * layout. The Loaded handler sets up the viewport and attaches it as the control's content.
 * DrawShip then adds the outline, construction lines, labels and symbols to that viewport, and
 * ClearViewPort empties and disposes it. All geometry is placed at X = 0, so Y runs along the
 * length and Z is vertical.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Csrs.CustomControls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using Csrs.Common.CommonEntities.Enumeration;
using System.Xml.XPath;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Interaction logic for TwoDimFrameViewport.xaml
    /// </summary>
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        /// <summary>
        /// Populate internal frame type dictionary for bulk carrier
        /// </summary>
        private void PopulateBCDict()
        {
            // Hopper, SideShell and TopSide use consecutive bands 0–0.3, 0.3–0.7 and 0.7–1, each
            // starting where the previous one ends.
            _WFrameRangeDict.Add(FrameType.Hopper, new WebFrameRange()
                .SetTIP(0)
                .SetBIP(0.3)
                .AddLayer(hopperLayer));
            _WFrameRangeDict.Add(FrameType.SideShell, new WebFrameRange()
                .SetTIP(0.3)
                .SetBIP(0.7)
                .AddLayer(sideShellLayer));
            _WFrameRangeDict.Add(FrameType.TopSide, new WebFrameRange()
                .SetTIP(0.7)
                .SetBIP(1)
                .AddLayer(topsideLayer));
            // AftForeDeck uses 0.8–1, which lies inside the TopSide band rather than after it.
            _WFrameRangeDict.Add(FrameType.AftForeDeck, new WebFrameRange()
                .SetTIP(0.8)
                .SetBIP(1)
                .AddLayer(aftForeDeckLayer));
        }

        /// <summary>
        /// Populate internal frame type dictionary for double hopper tank
        /// </summary>
        private void PopulateDhotWithDict()
        {
            // SideShell covers the whole 0–1 range here, so the other entries all fall inside it.
            _WFrameRangeDict.Add(FrameType.SideShell, new WebFrameRange()
                .SetTIP(0)
                .SetBIP(1)
                .AddLayer(sideShellLayer));

            // TopSide's BIP of 1.1 goes past 1, so this band extends beyond the SideShell range.
            _WFrameRangeDict.Add(FrameType.TopSide, new WebFrameRange()
                .SetTIP(0.8)
                .SetBIP(1.1)
                .AddLayer(topsideLayer));

            _WFrameRangeDict.Add(FrameType.LowerStool, new WebFrameRange()
                .SetTIP(0.1)
                .SetBIP(0.3)
                .AddLayer(lowerStoolLayer));

            _WFrameRangeDict.Add(FrameType.UpperStool, new WebFrameRange()
                .SetTIP(0.8)
                .SetBIP(1)
                .AddLayer(upperStoolLayer));

            _WFrameRangeDict.Add(FrameType.AftForeDeck, new WebFrameRange()
                .SetTIP(0.8)
                .SetBIP(1)
                .AddLayer(aftForeDeckLayer));
        }

        /// <summary>
        /// Populate internal frame type dictionary for double hopper tank (alternative layout)
        /// </summary>
        private void PopulateDhotWithoutDict()
        {
            // The values match PopulateDhotWithDict exactly: 0.0 and 1.0 are the same doubles as 0
            // and 1.
            _WFrameRangeDict.Add(FrameType.SideShell, new WebFrameRange()
                .SetTIP(0.0)
                .SetBIP(1.0)
                .AddLayer(sideShellLayer));

            _WFrameRangeDict.Add(FrameType.TopSide, new WebFrameRange()
                .SetTIP(0.8)
                .SetBIP(1.1)
                .AddLayer(topsideLayer));

            _WFrameRangeDict.Add(FrameType.LowerStool, new WebFrameRange()
                .SetTIP(0.1)
                .SetBIP(0.3)
                .AddLayer(lowerStoolLayer));

            _WFrameRangeDict.Add(FrameType.UpperStool, new WebFrameRange()
                .SetTIP(0.8)
                .SetBIP(1.0)
                .AddLayer(upperStoolLayer));

            _WFrameRangeDict.Add(FrameType.AftForeDeck, new WebFrameRange()
                .SetTIP(0.8)
                .SetBIP(1.0)
                .AddLayer(aftForeDeckLayer));
        }

        /// <summary>
        /// Loaded event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TwoDimFrameViewport_Loaded(object sender, RoutedEventArgs e)
        {
            // The coordinate icon is hidden and pick selection is set again on every Loaded event.
            m_frame2dView.CoordinateSystemIcon.Visible = false;
            m_frame2dView.ActionMode = actionType.SelectByPick;
            // WPF can raise Loaded more than once, for example when the control is re-attached.
            // This check keeps the viewport from being added as content a second time.
            if (this.Content != m_frame2dView)
                this.AddChild(m_frame2dView);
        }

        /// <summary>
        /// Initialize frame view ports
        /// </summary>
        public void Init2DFrameViews(AbsractModelerFactory factory, EViews type)
        {
        }

        /// <summary>
        /// Clear frame 2d view model viewport
        /// </summary>
        public void ClearViewPort()
        {
            // The IsDisposed guard makes a second call do nothing. Clear runs before Dispose, so
            // the entities are removed while the viewport is still live.
            if (!m_frame2dView.IsDisposed)
            {
                m_frame2dView.Clear();
                m_frame2dView.Dispose();
            }
        }

        /// <summary>
        /// Draw ship
        /// </summary>
        /// <param name="LBP"></param>
        /// <param name="LWL"></param>
        /// <param name="positiveFwd"></param>
        /// <param name="ruleLength"></param>
        /// <param name="positiveApt"></param>
        /// <param name="LLL"></param>
        /// <param name="dLLL"></param>
        /// <param name="modularDepth"></param>
        private void DrawShip(double LBP,
            double LWL,
            double positiveFwd,
            double ruleLength,
            double positiveApt,
            double LLL,
            double dLLL,
            double modularDepth,
            double Tsc)
        {
            // The grid is hidden and units are set to centimetres, so every offset below is
            // measured in that unit.
            m_frame2dView.Grid.Visible = false;
            m_frame2dView.Units = devDept.Geometry.unitSystemType.UnitSystemCentimeters;
            // The baseline runs from Y = -10 to LBP + 10, extending 10 beyond each end of LBP. For
            // example, LBP = 200 gives a line from -10 to 210 at height modularDepth.
            double height = LBP + 10;

            Point3D tangencyLocationD = Point3D.Origin;
            Point3D fullCircleCenterD = new Point3D(tangencyLocationD.X, tangencyLocationD.Y - 10, tangencyLocationD.Z + modularDepth);
            Point3D topPointD = new Point3D(0, height, modularDepth);
            Line bwl = new Line(fullCircleCenterD, topPointD);

            // The lower line starts at Y = 8. fullCircleCenterD was built before this shift, so
            // the upper line keeps its -10 start.
            tangencyLocationD.Y += 8;
            Point3D tangencyLocationP = tangencyLocationD;
            Point3D endPointPP = new Point3D(0, LBP, 0);
            Line aft = new Line(tangencyLocationP, endPointPP);

            // Rounds the end at Y = LBP upward from Z = 0 to half the modular depth. The centre
            // comes from GetArcCenter, given both end points, 9.760 and false.
            Arc aftarc = new Arc(GetArcCenter(aft.EndPoint, new Point3D(0, aft.EndPoint.Y, modularDepth / 2), 9.760, false), aft.EndPoint, new Point3D(0, aft.EndPoint.Y, modularDepth / 2));

            // Closes that end by joining the top of the arc to the far end of the upper line at
            // (LBP + 10, modularDepth).
            Line skeg = new Line(aftarc.EndPoint, bwl.EndPoint);
            // Drops from the upper line's start by Tsc / 2. For example, modularDepth = 30 and Tsc
            // = 12 give an end at Z = 24.
            Line fwl = new Line(bwl.StartPoint, new Point3D(0, bwl.StartPoint.Y, bwl.StartPoint.Z - (Tsc / 2)));

            Arc arc = new Arc(GetArcCenter(aft.StartPoint, new Point3D(0, aft.StartPoint.Y, 8), 7, true), aft.StartPoint, new Point3D(0, aft.StartPoint.Y, 8));
            // Closes the outline at the Y = 8 end. The spline starts at the small arc's top (Y 8,
            // Z 8) and passes through (11, 13), (4, 20.25) and (0, 23.5). It ends where the drop
            // line ends.
            Curve c4 = Curve.CubicSplineInterpolation(new List<Point3D> { arc.EndPoint, new Point3D(arc.EndPoint.X, arc.EndPoint.Y + 3, arc.EndPoint.Z + 5), new Point3D(arc.EndPoint.X, arc.EndPoint.Y - 4, arc.EndPoint.Z + 12.25), new Point3D(arc.EndPoint.X, arc.EndPoint.Y - 8, arc.EndPoint.Z + 15.5), fwl.EndPoint });

            // This point is not added to the drawing. It only takes part in the next ZoomFit, so
            // it widens the region being fitted.
            devDept.Eyeshot.Entities.Point point = new devDept.Eyeshot.Entities.Point(-500, 50);

            m_frame2dView.Entities.AddRange(new Entity[] { bwl, aft, aftarc, skeg, fwl, arc, c4 });
            m_frame2dView.ZoomFit(new List<Entity>() { point, bwl, aft, aftarc, skeg, fwl, arc, c4 }, false);
            // add construction lines
            Line construction = new Line(new Point3D(0, 0, (Tsc / 3) - Tsc), new Point3D(0, 0, Tsc + 80));
            // Line type comes from the layer, and the pattern is copied from representationLayer.
            // The line is then placed on that layer by its index.
            construction.LineTypeMethod = colorMethodType.byLayer;
            construction.LineTypePattern = representationLayer.LineTypePattern;
            m_frame2dView.Entities.Add(construction, m_frame2dView.Layers.IndexOf(representationLayer));

            Line construction1 = new Line(new Point3D(0, LBP, (Tsc / 3) - Tsc), new Point3D(0, LBP, Tsc + 80));
            construction1.LineTypeMethod = colorMethodType.byLayer;
            construction1.LineTypePattern = representationLayer.LineTypePattern;
            m_frame2dView.Entities.Add(construction1, m_frame2dView.Layers.IndexOf(representationLayer));

            Line construction2 = new Line(new Point3D(0, LBP / 2, (Tsc / 3) - Tsc), new Point3D(0, LBP / 2, Tsc + 80));
            construction2.LineTypeMethod = colorMethodType.byLayer;
            construction2.LineTypePattern = representationLayer.LineTypePattern;
            m_frame2dView.Entities.Add(construction2, m_frame2dView.Layers.IndexOf(representationLayer));

            // Each label is anchored at the top end of its construction line, with a leader offset
            // of 10 along the second screen axis.
            devDept.Eyeshot.Labels.LeaderAndText aploc = new devDept.Eyeshot.Labels.LeaderAndText(construction.EndPoint,
                "AP",
                new System.Drawing.Font("Tahoma", 8.25F),
                System.Drawing.Color.Black,
                new Vector2D(0, 10));

            devDept.Eyeshot.Labels.LeaderAndText fwdloc = new devDept.Eyeshot.Labels.LeaderAndText(construction1.EndPoint,
                "FP",
                new System.Drawing.Font("Tahoma", 8.25F),
                System.Drawing.Color.Black,
                new Vector2D(0, 10));
            m_frame2dView.Labels.AddRange(new devDept.Eyeshot.Labels.Label[] { aploc, fwdloc });

            // Builds a symbol above the midship line's top: a circle of radius 5 centred 5 up,
            // crossed by two splines. One bows +5 and the other −6 along Y over the circle's
            // 10-unit height.
            Curve curve1 = Curve.CubicSplineInterpolation(new List<Point3D> { new Point3D(construction2.EndPoint.X, construction2.EndPoint.Y + 5, construction2.EndPoint.Z), new Point3D(construction2.EndPoint.X, construction2.EndPoint.Y, construction2.EndPoint.Z + 5), new Point3D(construction2.EndPoint.X, construction2.EndPoint.Y + 5, construction2.EndPoint.Z + 10) });
            Curve curve2 = Curve.CubicSplineInterpolation(new List<Point3D> { new Point3D(construction2.EndPoint.X, construction2.EndPoint.Y - 6, construction2.EndPoint.Z), new Point3D(construction2.EndPoint.X, construction2.EndPoint.Y, construction2.EndPoint.Z + 5), new Point3D(construction2.EndPoint.X, construction2.EndPoint.Y - 6, construction2.EndPoint.Z + 10) });
            Circle minArc = new Circle(Plane.YZ, new Point3D(construction2.EndPoint.X, construction2.EndPoint.Y, construction2.EndPoint.Z + 5), 5);
            // These symbol entities go on layer 0 in black instead of the construction layer.
            m_frame2dView.Entities.AddRange(new Entity[] { minArc, curve1, curve2 }, 0, System.Drawing.Color.Black);

            List<Point3D> lpath = new List<Point3D>();
            // Draws three open rectangles with no bottom side, each rising from its base. This
            // first one starts 50 past the upper line's start, is 20 high and 20 long. With
            // modularDepth = 30, it runs (40, 30) → (40, 50) → (60, 50) → (60, 30).
            Point3D P0 = new Point3D(fullCircleCenterD.X, fullCircleCenterD.Y + 50, fullCircleCenterD.Z);
            Point3D P1 = new Point3D(P0.X, P0.Y, P0.Z + 20);
            Point3D P2 = new Point3D(P1.X, P1.Y + 20, P1.Z);
            Point3D P3 = new Point3D(P2.X, P2.Y, P0.Z);
            lpath.Add(P0);
            lpath.Add(P1);
            lpath.Add(P2);
            lpath.Add(P3);
            LinearPath ppath = new LinearPath(lpath);

            List<Point3D> lpath1 = new List<Point3D>();
            // This second rectangle starts 20 past the upper line's start and is 10 high and 22
            // long.
            Point3D P0c2 = new Point3D(fullCircleCenterD.X, fullCircleCenterD.Y + 20, fullCircleCenterD.Z);
            Point3D P1c2 = new Point3D(P0c2.X, P0c2.Y, P0c2.Z + 10);
            Point3D P2c2 = new Point3D(P1c2.X, P1c2.Y + 22, P1c2.Z);
            Point3D P3c2 = new Point3D(P2c2.X, P2c2.Y, P0c2.Z);
            lpath1.Add(P0c2);
            lpath1.Add(P1c2);
            lpath1.Add(P2c2);
            lpath1.Add(P3c2);
            LinearPath path = new LinearPath(lpath1);


            List<Point3D> lpath2 = new List<Point3D>();
            // The third shape starts at the second one's upper-left corner. Its first side is
            // slanted (+5 along Y, +20 up), it runs 15 across, and it drops back to the second
            // shape's top height.
            Point3D P0c3 = new Point3D(P1c2.X, P1c2.Y, P1c2.Z);
            Point3D P1c3 = new Point3D(P0c3.X, P0c3.Y + 5, P0c3.Z + 20);
            Point3D P2c3 = new Point3D(P1c3.X, P1c3.Y + 15, P1c3.Z);
            Point3D P3c3 = new Point3D(P2c3.X, P2c3.Y, P0c3.Z);
            lpath2.Add(P0c3);
            lpath2.Add(P1c3);
            lpath2.Add(P2c3);
            lpath2.Add(P3c3);
            LinearPath path3 = new LinearPath(lpath2);

            m_frame2dView.Entities.AddRange(new Entity[] { ppath, path, path3 }, 0, System.Drawing.Color.Black);
            // With no arguments, ZoomFit refits the view to the entities now in the viewport.
            m_frame2dView.ZoomFit();
        }
    }
}
