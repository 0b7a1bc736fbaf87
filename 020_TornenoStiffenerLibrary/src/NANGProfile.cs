/*
 * Builds a cross-section outline in the YZ plane for a profile with a web, a wider upper web and a
 * one-sided flange, then derives its area properties. ExtractDataPoint lays out ten corner points
 * from the Core_ dimensions and appends fillet centres for R1, R2 and R3 in that order.
 * BuildShapeUsingPoints walks those points into a chain of lines and arcs in CurveList, and each
 * fillet helper starts from the end of the previous curve. ApplyCorrosion reduces the working
 * dimensions from the Core_ values, Calculate reads area, centroid, inertia and section moduli
 * from Vertices, and the rotation overrides turn the shape by π about points taken from the
 * outline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.StiffenerLibrary
{
    public partial class NANGProfile : LProfile
    {
        /// <summary>
        /// Backing fields for Upper_Web_Thickness, Upper_Web_Height and R3; CheckR3 reads m_r3
        /// directly.
        /// </summary>
        private double m_tuw;
        private double m_h;
        private double m_r3;
        /// <summary>
        /// Every argument is stored before CalculatePoints runs, so that call sees the full set; pt
        /// is stored as Pu. Radii default to zero, which skips the matching fillet.
        /// </summary>
        public NANGProfile(double tw, double dw, double bf, double tf, double tuw, double h, double r1 = 0, double r2 = 0, double r3 = 0, double wc = 0, double fc = 0, double pt = 0, double pb = 0, double pc = 0, bool fd = false, bool wd = false, Point3D rootpoint = null, double angle = 90) : base()
        {
            this.Web_Height = dw;
            this.Web_Thickness = tw;
            this.R1 = r1;
            this.R2 = r2;
            this.Flange_Thickness = tf;
            this.Flange_Width = bf;
            this.R3 = r3;
            this.Upper_Web_Thickness = tuw;
            this.Upper_Web_Height = h;
            this.Pb = pb;
            this.Pu = pt;
            this.Pc = pc;
            this.Wc = wc;
            this.Fc = fc;
            this.Fd = fd;
            this.Wd = wd;
            this.RootPoint = rootpoint;
            this.Angle = angle;
            CalculatePoints();
        }

        /// <summary>
        /// Upper Web Thickness
        /// </summary>
        public double Upper_Web_Thickness { get => m_tuw; set => m_tuw = value; }
        /// <summary>
        /// Upper Web Height
        /// </summary>
        public double Upper_Web_Height { get => m_h; set => m_h = value; }
        /// <summary>
        /// R3
        /// </summary>
        public double R3 { get => m_r3; set => m_r3 = value; }

        public override void ApplyCorrosion()
        {
            // Corrosion thins both webs by its full amount and trims flange width and upper-web
            // height by half, always starting from the Core_ values.
            if (Corrosion != 0)
            {
                Web_Thickness = Core_Web_Thickness - Corrosion;
                Upper_Web_Thickness = Core_UpperWeb_Thickness - Corrosion;
                Flange_Width = Core_Flange_Width - Corrosion / 2;
                Upper_Web_Height = Core_UpperWeb_Height - Corrosion / 2;
            }
            // When Fc is also set, this block runs second and overwrites Upper_Web_Height and
            // Flange_Width, so for those two the Fc reduction replaces the corrosion one. Example:
            // Corrosion 2, Fc 4 and a core flange width of 100 give 98.
            if (Fc != 0)
            {
                Web_Height = Core_Web_Height - Fc / 2;
                Upper_Web_Height = Core_UpperWeb_Height - Fc / 2;
                Flange_Thickness = Core_Flange_Thickness - Fc;
                Flange_Width = Core_Flange_Width - Fc / 2;
            }
            // Radii are adjusted from their current values, not Core_ ones. R1 shrinks by Fc/2
            // only, while R2 grows and R3 shrinks by the larger half-allowance, so Fc 4 with
            // Corrosion 2 changes each by 2.
            if (R1 > 0)
            {
                R1 = R1 - Fc / 2;
            }
            if (R2 > 0)
            {
                R2 = R2 + Math.Max(Fc / 2, Corrosion / 2);
            }
            if (R3 > 0)
            {
                R3 = R3 - Math.Max(Fc / 2, Corrosion / 2);
            }
        }

        public override void ExtractDataPoint()
        {

            // Points lie at X=0 with Y across the width and Z up the height. The web is centred on
            // Y=0, so the upper web and flange are measured from its left face at -tw/2; with tw
            // 10 and bf 100, P5 sits at Y=95.
            PointList.Add(RootPoint); // P0
            PointList.Add(new Point3D(0, Core_Web_Thickness / 2, 0)); // P1
            PointList.Add(new Point3D(0, Core_Web_Thickness / 2, Core_Web_Height - Core_UpperWeb_Height)); // P2
            PointList.Add(new Point3D(0, Core_UpperWeb_Thickness - Core_Web_Thickness / 2, Core_Web_Height - Core_UpperWeb_Height)); // P3
            PointList.Add(new Point3D(0, Core_UpperWeb_Thickness - Core_Web_Thickness / 2, Core_Web_Height - Core_Flange_Thickness)); // P4
            PointList.Add(new Point3D(0, Core_Flange_Width - Core_Web_Thickness / 2, Core_Web_Height - Core_Flange_Thickness)); // P5
            PointList.Add(new Point3D(0, Core_Flange_Width - Core_Web_Thickness / 2, Core_Web_Height)); // P6
            // P7 lies on the top edge between P6 and P8, marking where the upper web meets the
            // top.
            PointList.Add(new Point3D(0, Core_UpperWeb_Thickness - Core_Web_Thickness / 2, Core_Web_Height)); // P7
            PointList.Add(new Point3D(0, -(Core_Web_Thickness / 2), Core_Web_Height)); // P8
            PointList.Add(new Point3D(0, -(Core_Web_Thickness / 2), 0)); // P9

            // Fillet centres are appended after P9 in the order R1, R2, R3, skipping any zero
            // radius; GetArc2Point and the R3 arc find them by counting back from the end, so this
            // order matters.
            CheckR1();
            CheckR2();
            CheckR3();
            BackToFirstPoint();

        }

        protected override void CheckR1()
        {
            if (R1 != 0)
            {
                // The centre sits R1 inward and upward from P5, the lower outer corner of the
                // flange, so the arc rounds that corner.
                PointList.Add(new Point3D(PointList[5].X, PointList[5].Y - R1, PointList[5].Z + R1));
            }
        }
        protected override void CheckR2()
        {
            if (R2 != 0)
            {
                // The centre sits R2 outward of the upper-web face and below the flange underside
                // at P4, giving a fillet tangent to both.
                PointList.Add(new Point3D(PointList[4].X, PointList[4].Y + R2, PointList[4].Z - R2));
            }
        }
        private void CheckR3()
        {
            if (m_r3 != 0)
            {
                // The centre sits R3 inside the top-left corner P8.
                PointList.Add(new Point3D(PointList[8].X, PointList[8].Y + m_r3, PointList[8].Z - m_r3));
            }
        }

        public override void CheckPlate()
        {
            GetArc1Point();
            // Lowers the root point and the web's bottom corners P1 and P9 by half the current web
            // thickness.
            RootPoint.Z = RootPoint.Z - Web_Thickness / 2;
            PointList[1].Z = PointList[1].Z - Web_Thickness / 2;
            PointList[9].Z = PointList[9].Z - Web_Thickness / 2;
        }

        public override void BuildShapeUsingPoints()
        {
            // Curves are added in outline order; the fillet helpers and the lines after them start
            // from CurveList's last end point, so the calls must stay in this sequence.
            Line line;
            // With extra points the bottom edge P0-P1 is left out and the outline closes through
            // ExtraPointList instead, which then needs at least four entries.
            if (ExtraPointList.Count == 0)
            {
                line = new Line(PointList[0], PointList[1]);
                CurveList.Add(line);
            }
            line = new Line(PointList[1], PointList[2]);
            CurveList.Add(line);
            line = new Line(PointList[2], PointList[3]);
            CurveList.Add(line);
            AddFilletArcAtWebandFlangeIntersection();
            AddFilletArcAtFlangeOverHangEnd();
            // Picks up at the end of the R1 arc, or at P5 when R1 is zero.
            line = new Line(CurveList[CurveList.Count - 1].EndPoint, PointList[6]);
            CurveList.Add(line);
            line = new Line(PointList[6], PointList[7]);
            CurveList.Add(line);
            AddFilletArcAtWebOverHangEnd();
            line = new Line(CurveList[CurveList.Count - 1].EndPoint, PointList[9]);
            CurveList.Add(line);
            if (ExtraPointList.Count == 0)
            {
                line = new Line(PointList[9], PointList[0]);
                CurveList.Add(line);
            }
            else
            {
                line = new Line(PointList[9], ExtraPointList[0]);
                CurveList.Add(line);
                line = new Line(ExtraPointList[0], ExtraPointList[1]);
                CurveList.Add(line);
                line = new Line(ExtraPointList[1], ExtraPointList[2]);
                CurveList.Add(line);
                line = new Line(ExtraPointList[2], ExtraPointList[3]);
                CurveList.Add(line);
                line = new Line(ExtraPointList[3], PointList[1]);
                CurveList.Add(line);
            }
        }
        private void AddFilletArcAtWebandFlangeIntersection()
        {
            if (R2 == 0)
            {
                Line line = new Line(PointList[3], PointList[4]);
                CurveList.Add(line);
            }
            else
            {
                // With centre (Y4+R2, Z4-R2), angle π gives (Y4, Z4-R2) on the upper-web face and
                // π/2 gives (Y4+R2, Z4) on the flange underside.
                Arc arc2 = new Arc(Plane.YZ, GetArc2Point(), R2, Math.PI, Math.PI / 2);
                arc2.RegenMode = regenType.RegenOnly;
                arc2.Regen(0.001);
                Line line = new Line(PointList[3], arc2.StartPoint);
                CurveList.Add(line);
                CurveList.Add(arc2);
            }
        }

        private void AddFilletArcAtFlangeOverHangEnd()
        {
            if (R1 == 0)
            {
                var line = new Line(CurveList[CurveList.Count - 1].EndPoint, PointList[5]);
                CurveList.Add(line);
            }
            else
            {
                // From 3π/2 to 2π the arc runs from the flange underside up to its outer edge.
                Arc arc2 = new Arc(Plane.YZ, GetArc1PointFacingDown(), R1, 3 * Math.PI / 2, 2 * Math.PI);
                arc2.RegenMode = regenType.RegenOnly;
                arc2.Regen(0.001);
                var line = new Line(CurveList[CurveList.Count - 1].EndPoint, arc2.StartPoint);
                CurveList.Add(line);
                CurveList.Add(arc2);
            }
        }

        private void AddFilletArcAtWebOverHangEnd()
        {
            if (R3 == 0)
            {
                Line line = new Line(PointList[7], PointList[8]);
                CurveList.Add(line);
            }
            else
            {
                // The R3 centre is taken as the last entry of PointList; from π/2 to π the arc
                // runs from the top edge down to the web's left face.
                Arc arc2 = new Arc(Plane.YZ, PointList[PointList.Count - 1], R3, Math.PI / 2, Math.PI);
                arc2.RegenMode = regenType.RegenOnly; // for Generate Curve Points
                arc2.Regen(0.001);
                Line line = new Line(CurveList[CurveList.Count - 1].EndPoint, arc2.StartPoint);
                CurveList.Add(line);
                CurveList.Add(arc2);
            }
        }

        protected override Point3D GetArc2Point()
        {
            // Counts back from the end of the list: with R1, R2 and R3 all set, R2 is second from
            // last. Returns the origin when no radius is set.
            if (R3 != 0)
            {
                return PointList[PointList.Count - 2];
            }
            else if (R2 != 0)
            {
                return PointList[PointList.Count - 1];
            }
            else
            {
                return new Point3D(0, 0, 0);
            }
        }
        private Point3D GetArc1Point()
        {
            if (R3 != 0)
            {
                return PointList[PointList.Count - 2];
            }
            else if (R1 != 0)
            {
                return PointList[PointList.Count - 1];
            }
            else
            {
                return new Point3D(0, 0, 0);
            }
        }

        public override void Calculate()
        {
            if (Vertices != null)
            {
                // Nothing is computed while Vertices is null, leaving earlier results in place.
                AreaProperties ap = new AreaProperties(Plane.YZ, Vertices);
                Area = ap.Area;
                // The Z extent of the bounding box serves both as the length in Volume and as
                // Height.
                Volume = Area * (BoxMax.Z - BoxMin.Z);
                VolumeCentroid = Area;
                Height = BoxMax.Z - BoxMin.Z;
                ap.GetResults(ap.Area, ap.Centroid, out _, out _, out _, out _, out _, out _, out _, out _, out double w, out MomentOfInertia _, out MomentOfInertia i);
                Centroid_Width = ap.Centroid.Y;
                Centroid_Height = ap.Centroid.Z;
                Ixx = i.Iy;
                Iyy = i.Iz;
                // Subtracting A·y·z from w is the parallel-axis shift that moves the product of
                // inertia to the centroid.
                Iyz = w - ap.Area * ap.Centroid.Y * ap.Centroid.Z;
                // Section moduli divide the centroidal Iy by the distance to each Z extreme: Iy
                // 1000 with the centroid at Z 40 in a 0 to 100 box gives 25 for side 1 and about
                // 16.7 for side 2. The web side uses the larger Y distance.
                SM_Side1 = Math.Abs(i.Iy) / (ap.Centroid.Z - BoxMin.Z);
                SM_Side2 = Math.Abs(i.Iy) / (BoxMax.Z - ap.Centroid.Z);
                SM_WebSide = Math.Abs(i.Iz) / Math.Max(BoxMax.Y - ap.Centroid.Y, ap.Centroid.Y - BoxMin.Y);
            }
        }

        protected override double GetWebArea()
        {
            // The polygon P1-P2-P3-P7-P8-P9, closed by repeating P1, covers the web and the upper
            // web up to the top edge, leaving out the flange overhang and the fillets.
            List<Point3D> points = new List<Point3D>
            {
                PointList[1],
                PointList[2],
                PointList[3],
                PointList[7],
                PointList[8],
                PointList[9],
                PointList[1],
            };
            AreaProperties ap = new AreaProperties(Plane.YZ, points);
            return ap.Area;
        }
        public override void FlangeRotation()
        {
            if (IsRotated)
            {
                // As laid out, P8 is (0, -tw/2, dw), so adding tw/2 gives (0, 0, dw), the top of
                // the web centreline; with tw 10, Y moves from -5 to 0.
                Point3D translate = PointList[8] + new Point3D(0, Core_Web_Thickness / 2, 0);
                Rotate(Math.PI, RootPoint, translate);
            }
        }

        public override void WebRotation()
        {
            // With extra points the half-turn uses ExtraPointList[1] and [2]; otherwise it uses
            // the web's bottom corners P1 and P9.
            if (IsWebRotated && ExtraPointList.Count > 0)
            {
                Rotate(Math.PI, ExtraPointList[1], ExtraPointList[2]);
            }
            else if (IsWebRotated && ExtraPointList.Count == 0)
            {
                Rotate(Math.PI, PointList[1], PointList[9]);
            }
        }
    }
}
