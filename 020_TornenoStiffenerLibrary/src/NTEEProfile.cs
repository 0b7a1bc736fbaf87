/*
 * Models a plate stiffener section with a web along Z and a flange plate projecting to the +Y side
 * a distance Df below the web top. ApplyCorrosion adjusts the stored dimensions. ExtractDataPoint
 * turns them into ten outline points around RootPoint in the YZ plane. CheckPlate drops the web
 * base by half the plate thickness, and BuildShapeUsingPoints joins the points into tagged lines.
 * Calculate then reads the resulting Vertices for area, centroid, inertia and section moduli.
 */
using devDept.Geometry;
using System;
using System.Collections.Generic;
using devDept.Eyeshot.Entities;

namespace Csrs.StiffenerLibrary
{
    public partial class NTEEProfile : TProfile
    {
        public NTEEProfile(double tw, double dw, double bf, double tf, double df, double wc = 0, double fc = 0, double pt = 0, double pb = 0, double pc = 0, bool fd = false, bool wd = false, Point3D rootpoint = null, double angle = 90)
        {
            Dw = dw; Tw = tw; Tf = tf; Bf = bf; Df = df; Pb = pb; Pt = pt; Pc = pc; Wc = wc; Fc = fc; Wd = wd; Fd = fd; RootPoint = rootpoint; Angle = angle;
            ComputeOutline();

        }

        public override void ApplyCorrosion()
        {
            // Web corrosion thins the web by Wc, which moves each web face in by Wc/2, so the
            // flange outstand Bf grows by Wc/2 and the stub Df shrinks by Wc/2. For example, Tw=10
            // and Wc=1 give Tw=9 and Bf+0.5. Geometry reflects this only if it runs before
            // ExtractDataPoint, which reads these fields.
            if (Wc != 0)
            {
                Tw = Tw - Wc;
                Df = Df - Wc / 2;
                Bf = Bf + Wc / 2;
            }
            // Flange corrosion thins the flange by Fc, with Fc/2 on each face: the stub above
            // grows by Fc/2 and the flange tip and web top each lose Fc/2.
            if (Fc != 0)
            {
                Dw = Dw - Fc / 2;
                Tf = Tf - Fc;
                Df = Df + Fc / 2;
                Bf = Bf - Fc / 2;
            }
        }

        public override void ExtractDataPoint()
        {
            // CheckPlate and Calculate both read RootPoint, so it defaults to the origin here.
            if (RootPoint == null)
                RootPoint = new Point3D(0, 0, 0);

            // Points run anticlockwise from the web base. For Tw=10, Dw=300, Tf=15, Df=20 and
            // Bf=100, the (Y,Z) points are (0,0), (5,0), (5,265), (105,265), (105,280), (5,280),
            // (5,300), (0,300), (-5,300) and (-5,0). Index 7 is the web top on the centreline.
            DataPoints.Add(RootPoint);
            DataPoints.Add(new Point3D(0, Tw / 2, 0) + RootPoint);
            DataPoints.Add(new Point3D(0, Tw / 2, Dw - Tf - Df) + RootPoint);
            DataPoints.Add(new Point3D(0, Bf + Tw / 2, Dw - Tf - Df) + RootPoint);
            DataPoints.Add(new Point3D(0, Bf + Tw / 2, Dw - Df) + RootPoint);
            DataPoints.Add(new Point3D(0, Tw / 2, Dw - Df) + RootPoint);
            DataPoints.Add(new Point3D(0, Tw / 2, Dw) + RootPoint);
            DataPoints.Add(new Point3D(0, 0, Dw) + RootPoint);
            DataPoints.Add(new Point3D(0, -Tw / 2, Dw) + RootPoint);
            DataPoints.Add(new Point3D(0, -Tw / 2, 0) + RootPoint);
            OptimizeExtremePoints();
        }

        public override void CheckPlate()
        {
            InvertOrder();
            // Lowers the root and both web base corners (indices 1 and 9) by Pt/2, so the web
            // extends down to the plate mid-thickness.
            RootPoint.Z = RootPoint.Z - Pt / 2;
            DataPoints[1].Z = DataPoints[1].Z - Pt / 2;
            DataPoints[9].Z = DataPoints[9].Z - Pt / 2;
        }

        public override void BuildShapeUsingPoints()
        {
            // With no hole points, the outline is closed by the base edges 0→1 and 9→0. Otherwise
            // the base is replaced by a path from point 9 through the four hole points back to
            // point 1.
            if(this.holePoints.Count == 0)
            {
                Line DataPoints = new Line(this.DataPoints[0], this.DataPoints[1]);
                base.CurveList.Add(DataPoints);
            }
            Line line0 = new Line(this.DataPoints[1], this.DataPoints[2]);
            line0.EntityData = "dw2";
            base.CurveList.Add(line0);

            Line line1 = new Line(this.DataPoints[2], this.DataPoints[3]);
            base.CurveList.Add(line1);

            Line line2 = new Line(this.DataPoints[3], this.DataPoints[4]);
            line2.EntityData = "ft1";
            base.CurveList.Add(line2);

            Line line3 = new Line(this.DataPoints[4], this.DataPoints[5]);
            line3.EntityData = "fb1";
            base.CurveList.Add(line3);

            Line line4 = new Line(this.DataPoints[5], this.DataPoints[6]);
            line4.EntityData = "fo1";
            base.CurveList.Add(line4);

            // FoPoint is DataPoints[6], the web top corner on the flange side.
            FoPoint = line4.EndPoint;

            Line line5 = new Line(this.DataPoints[6], this.DataPoints[7]);
            base.CurveList.Add(line5);

            Line line6 = new Line(this.DataPoints[7], this.DataPoints[8]);
            base.CurveList.Add(line6);

            Line line7 = new Line(this.DataPoints[8], this.DataPoints[9]);
            line7.EntityData = "dw1";
            base.CurveList.Add(line7);
            if(this.holePoints.Count == 0)
            {
                Line line8 = new Line(this.DataPoints[9], this.DataPoints[0]);
                base.CurveList.Add(line8);
                return;
            }

            Line line9 = new Line(this.DataPoints[9], this.holePoints[0]);
            line9.EntityData = "pt1";
            base.CurveList.Add(line9);

            Line line10 = new Line(this.holePoints[0], this.holePoints[1]);
            line10.EntityData = "pt2";
            base.CurveList.Add(line10);

            Line line11 = new Line(this.holePoints[1], this.holePoints[2]);
            line11.EntityData = "pt3";
            base.CurveList.Add(line11);

            Line line12 = new Line(this.holePoints[2], this.holePoints[3]);
            line12.EntityData = "pt4";
            base.CurveList.Add(line12);
            
            Line line13 = new Line(this.holePoints[3], this.DataPoints[1]);
            line13.EntityData = "pt5";
            base.CurveList.Add(line13);
        }

        public override void Calculate()
        {
            double Area_Centroid_X;
            double Area_Centroid_Y;
            double Area_Centroid_Z;
            double Area_MI_X;
            double Area_MI_Y;
            double Area_MI_Z;
            double Area_MI_XY;
            double Area_MI_XZ;
            double Area_MI_YZ;
            MomentOfInertia MomentOfInertiaAboutOrigin;
            MomentOfInertia MomentOfInertiaAboutCentroid;

            if (Vertices != null)
            {

                AreaProperties up = new AreaProperties(Plane.YZ, Vertices);
                Area = up.Area;
                // The area minus the plate area is stored here and later split by
                // GetwebFlangeArea.
                Webtotalheight = Area - GetPlateArea();
                if (Pt != 0)
                    Dw = Dw + Pt / 2;
                massperUnit = Dw * Tw;
                // Set to the web centreline length, from RootPoint to the web top point.
                MassperUnitLength = Point3D.Distance(RootPoint, DataPoints[7]);
             
                up.GetResults(up.Area, up.Centroid, out Area_Centroid_X, out Area_Centroid_Y, out Area_Centroid_Z, out Area_MI_X, out Area_MI_Y, out Area_MI_Z, out Area_MI_XY, out Area_MI_XZ, out Area_MI_YZ, out MomentOfInertiaAboutOrigin, out MomentOfInertiaAboutCentroid);
                CG_Y = up.Centroid.Y;
                CG_Z = up.Centroid.Z;
                Iy = MomentOfInertiaAboutCentroid.Iy;
                Iz = MomentOfInertiaAboutCentroid.Iz;
                // Parallel-axis shift of the origin product of inertia to the centroid: Iyz =
                // Iyz_origin − A·y·z.
                Iyz = Area_MI_YZ - (up.Area * (up.Centroid.Y) * (up.Centroid.Z));
                // Ss_Y divides by the distance from the centroid down to the lowest Z, and Sb_Y by
                // the distance up to the highest Z.
                Ss_Y = Math.Abs(MomentOfInertiaAboutCentroid.Iy) / (up.Centroid.Z - BoxMin.Z);
                Sb_Y = Math.Abs(MomentOfInertiaAboutCentroid.Iy) / (BoxMax.Z - up.Centroid.Z);
                // Using the larger Y extent gives the smaller of the two Z moduli.
                Sz = Math.Abs(MomentOfInertiaAboutCentroid.Iz) / Math.Max((BoxMax.Y - up.Centroid.Y), (up.Centroid.Y - BoxMin.Y));
                J = 0;
                // Height of the flange mid-thickness above the base. For example, Dw=300, Df=20
                // and Tf=15 give 300 − 27.5 = 272.5.
                Dp_Iy = Dw - (Df + Tf / 2);
                double[] webTop = new double[] { DataPoints[7].X, DataPoints[7].Y, DataPoints[7].Z };
                WebTopPoint = webTop;
            }
        }

        protected override double GetPlateArea()
        {
            return base.GetPlateArea();
        }

        protected override double GetWebArea()
        {

            // Traces the web rectangle through indices 1, 6, 7, 8 and 9, repeating point 1 to
            // close the polygon, so the flange is excluded.
            List<Point3D> areaPoints = new List<Point3D>();
            areaPoints.Add(DataPoints[1]);
            areaPoints.Add(DataPoints[6]);
            areaPoints.Add(DataPoints[7]);
            areaPoints.Add(DataPoints[8]);
            areaPoints.Add(DataPoints[9]);
            areaPoints.Add(DataPoints[1]); 
            AreaProperties up = new AreaProperties(Plane.YZ, areaPoints);
            return up.Area;
        }

        public override void FlangeRotation()
        {
            if (isCorrectFlangeRotation)
            {
                // Half-turn about the web centreline (root to web top), which moves the flange to
                // the other side of the web.
                Rotate(Math.PI, RootPoint, DataPoints[7]);
            }
        }

        public override void WebRotation()
        {
            // With hole points, the axis is the line through hole points 1 and 2; otherwise it is
            // the web base edge through points 1 and 9.
            if (isCorrectWebRotation && holePoints.Count > 0)
            {
                Rotate(Math.PI, holePoints[1], holePoints[2]);
            }
            else if (isCorrectWebRotation && holePoints.Count == 0)
            {
                Rotate(Math.PI, DataPoints[1], DataPoints[9]);
            }
        }

        public override double[] GetwebFlangeArea(double m_tw)
        {
            // Element 1 is AreaWebTopFlange and element 0 is the area-minus-plate value from
            // Calculate less that amount, so Calculate must run first.
            double[] intersPoints = new double[2] { 0, AreaWebTopFlange };
            intersPoints[0] = Webtotalheight - AreaWebTopFlange;
            return intersPoints;
        }
    }
}
