/*
 * Models a J-type bulb stiffener cross-section in the YZ plane: it turns stored dimensions into
 * corner points, joins them into a closed outline of lines and fillet arcs, and derives section
 * properties from the result. Points 0–7 of DataPointsList sit at fixed indices set by
 * ExtractDataPoint, and later steps address them by number. The fillet centres for the non-zero
 * radii are appended after index 7 when the shape is built, so their positions depend on which
 * radii are set. When PlatePointsList holds points, the outline closes through four plate points
 * instead of back to the root.
 */
namespace Csrs.StiffenerLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using devDept.Geometry;
    using devDept.Eyeshot.Entities;
    using devDept.Graphics;

    //J BULB Profile is in consideration
    public partial class JBLBProfile : BulbProfile
    {
        /// <summary>
        /// Backing field for Flange_Thickness, which sets the heights of points 2 and 3 and the
        /// plate_Bottom value computed in Calculate.
        /// </summary>
        private double m_tf;
        
        /// <summary>
        /// fd maps to Flange_Dump and wd to Web_Dump. AssignDefaultValues is called only after
        /// every argument has been stored.
        /// </summary>
        public JBLBProfile(double tw, double dw, double bf, double tf,
                    double r1 = 0.0, double r2 = 0.0, double r3 = 0, double wc = 0.0, double fc = 0.0,
                            double pt = 0.0, double pb = 0.0, double pc = 0.0, bool fd = false, bool wd = false,
                            Point3D rootpoint = null, double angle = 90)
        {
            Web_Depth = dw;
            Web_Thickness = tw;
            Flange_Width = bf;
            Flange_Thickness = tf;
            Web_Radius1 = r1;
            Web_Radius2 = r2;
            Web_Radius3 = r3;
            Plate_Bottom = pb;
            Plate_Top = pt;
            Plate_Centre = pc;
            Web_Centre_Offset = wc;
            Flange_Centre_Offset = fc;
            Web_Dump = wd;
            Flange_Dump = fd;
            RootPoint = rootpoint;
            Angle = angle;
            AssignDefaultValues();
        }
        public double Flange_Thickness
        {
            get { return m_tf; }
            set { m_tf = value; }
        }
        /// <summary>
        /// Flange corrosion reduces Web_Thickness by its full amount and Flange_Width by half of
        /// it. Web corrosion reduces Web_Depth and Flange_Width by half each. For example, web
        /// corrosion 2 and flange corrosion 1 reduce thickness by 1, width by 1.5 and depth by 1,
        /// and shift each set radius by 1: R1 and R3 shrink while R2 grows.
        /// </summary>
        public override void ApplyCorrosion()
        {
            if (FlangeProfileCorrosion != 0)
            {
                Web_Thickness = Web_Thickness - FlangeProfileCorrosion;
                this.Flange_Width = Flange_Width - (FlangeProfileCorrosion) / 2;
            }
            if (m_webProfileCorrosion != 0)
            {
                this.Web_Depth = Web_Depth - m_webProfileCorrosion / 2;
                this.Flange_Width = Flange_Width - (m_webProfileCorrosion) / 2;
            }
            if (Web_Radius1 > 0)
            {
                Web_Radius1 = Web_Radius1 - (m_webProfileCorrosion) / 2;
            }
            if (Web_Radius2 > 0)
            {
                Web_Radius2 = Web_Radius2 + Math.Max((m_webProfileCorrosion) / 2, FlangeProfileCorrosion / 2);
            }
            if (Web_Radius3 > 0)
            {
                Web_Radius3 = Web_Radius3 - Math.Max((m_webProfileCorrosion) / 2, FlangeProfileCorrosion / 2);
            }
        }
        public override void ExtractDataPoint()
        {
            // A missing root point defaults to the origin, so every point below is measured from
            // it.
            if (RootPoint == null)
            {
                this.RootPoint = new Point3D(0, 0, 0);
            }
            DataPointsList.Add(RootPoint);
            DataPointsList.Add(new Point3D(0, Web_Thickness / 2, 0) + RootPoint);
            // Point 2 is where the web meets the sloped bulb underside. Expanding the formula
            // gives Z = dw − tf − (bf + r1)·tan30°. For dw 200, bf 30, tf 15 and r1 0, that is 200
            // − 15 − 17.32 = 167.68. The rise to point 3 (Z 185) over the 30 of flange width is
            // then a 30° slope.
            DataPointsList.Add(new Point3D(0, Web_Thickness / 2, Web_Depth - (Flange_Width + Web_Radius1 + Flange_Thickness / Math.Tan(Math.PI / 6)) * Math.Tan(Math.PI / 6)) + RootPoint); //3
            DataPointsList.Add(new Point3D(0, Web_Thickness / 2 + Flange_Width, Web_Depth - Flange_Thickness) + RootPoint); //4
            DataPointsList.Add(new Point3D(0, Web_Thickness / 2 + Flange_Width, Web_Depth) + RootPoint); //5
            DataPointsList.Add(new Point3D(0, Web_Thickness / 2, Web_Depth) + RootPoint); //6
            DataPointsList.Add(new Point3D(0, -Web_Thickness / 2, Web_Depth) + RootPoint); //7
            DataPointsList.Add(new Point3D(0, -Web_Thickness / 2, 0) + RootPoint); //8
            // All eight base points exist before these adjustments run, because they work on the
            // list by index.
            ReplacePointDependingOntheOptions();
            RotateWebDump();
            RotateFlangeDump();
            CheckPlate();
            RotateByAngle();
        }

        /// <summary>
        /// Appends the centre of the R3 fillet, offset one radius inward in +Y and down from point
        /// 6, the top corner on the −Y side.
        /// </summary>
        protected override void CheckR3()
        {
            if (Web_Radius3 != 0)
            {
                DataPointsList.Add(new Point3D(((Point2D)DataPointsList[6]).X, ((Point2D)DataPointsList[6]).Y + Web_Radius3, DataPointsList[6].Z - Web_Radius3));
            }
        }
        /// <summary>
        /// Appends the R1 fillet centre, one radius back from point 4, the top outer corner of the
        /// flange, in both Y and Z.
        /// </summary>
        protected override void CheckR1()
        {
            if (Web_Radius1 != 0)
            {
                DataPointsList.Add(new Point3D(((Point2D)DataPointsList[4]).X, ((Point2D)DataPointsList[4]).Y - Web_Radius1, DataPointsList[4].Z - Web_Radius1));
            }

        }

        /// <summary>
        /// Offsets point 3 by R1 in Y only, keeping its height.
        /// </summary>
        private void CheckR4()
        {
            if (Web_Radius1 != 0)
            {
                DataPointsList.Add(new Point3D(((Point2D)DataPointsList[3]).X, ((Point2D)DataPointsList[3]).Y - Web_Radius1, DataPointsList[3].Z));
            }
        }

        /// <summary>
        /// Appends the R2 centre, R2 out in Y from point 2 and R2·tan30° lower, which follows the
        /// 30° bulb underside.
        /// </summary>
        protected override void CheckR2()
        {
            if (Web_Radius2 != 0)
            {
                DataPointsList.Add(new Point3D(((Point2D)DataPointsList[2]).X,
                    (((Point2D)DataPointsList[2]).Y + Web_Radius2), DataPointsList[2].Z - (Web_Radius2 * Math.Tan(Math.PI / 6))));
            }
        }

        public override void CheckPlate()
        {
            GetEndPointofWeb();
            // The root point and both web foot points (1 and 7) drop by half of plate_Bottom, so
            // the web base stays level.
            this.RootPoint.Z = this.RootPoint.Z - plate_Bottom / 2;
            DataPointsList[1].Z = DataPointsList[1].Z - plate_Bottom / 2;
            DataPointsList[7].Z = DataPointsList[7].Z - plate_Bottom / 2;
        }

        /// <summary>
        /// Curves are chained, so each new line starts at the end point of the previous curve. The
        /// order of the calls below fixes the shape.
        /// </summary>
        public override void BuildShapeUsingPoints()
        {
            if (PlatePointsList.Count == 0)
            {
                Line line1 = new Line(DataPointsList[0], DataPointsList[1]);
                CurveList.Add(line1);
            }
            // The centres are appended in the order R3, R1, R2, skipping zero radii. The
            // GetArc…Point helpers rely on this order when they count back from the end of the
            // list.
            CheckR3();
            CheckR1();
            CheckR2();
            Line line2;

            line2 = new Line(CurveList[CurveList.Count - 1].EndPoint, DataPointsList[5]);

            CurveList.Add(line2);
            AddFilletArcAtTopFlangeOverHangEnd();
            Line line4 = new Line(CurveList[CurveList.Count - 1].EndPoint, DataPointsList[7]);
            CurveList.Add(line4);
            Line line3;
            // With no plate points the outline closes from point 7 back to the root. Otherwise it
            // runs through the four plate points and back to point 1, and each segment is tagged
            // "pt1" to "pt5" in EntityData.
            if ((PlatePointsList.Count) == 0)
            {
                line3 = new Line(DataPointsList[7], DataPointsList[0]);
                CurveList.Add(line3);
            }
            else
            {
                Line line = new Line(DataPointsList[6], PlatePointsList[0]);
                line.EntityData = "pt1";
                CurveList.Add(line);
                Line line5 = new Line(PlatePointsList[0], PlatePointsList[1]);
                line5.EntityData = "pt2";
                CurveList.Add(line5);
                Line line6 = new Line(PlatePointsList[1], PlatePointsList[2]);
                line6.EntityData = "pt3";
                CurveList.Add(line6);
                Line line7 = new Line(PlatePointsList[2], PlatePointsList[3]);
                line7.EntityData = "pt4";
                CurveList.Add(line7);
                Line line8 = new Line(PlatePointsList[3], DataPointsList[1]);
                line8.EntityData = "pt5";
                CurveList.Add(line8);

            }
        }

        private void AddFilletArcAtWebOverHangEnd()
        {
            if (Web_Radius3 == 0)
            {
                Line line;
                line = new Line(DataPointsList[5], DataPointsList[6]);
                CurveList.Add(line);
                return;
            }
            // The R3 arc uses the last appended point as its centre and sweeps a quarter turn from
            // π/2 to π.
            Arc arc = new Arc(Plane.YZ, DataPointsList[DataPointsList.Count - 1], Web_Radius3, Math.PI / 2, Math.PI);
            arc.RegenMode = regenType.CompileOnly;

            // The arc is regenerated at 0.001 tolerance before its StartPoint is used to join the
            // preceding line.
            arc.Regen(0.001);

            Line line1 = new Line(DataPointsList[4], arc.StartPoint);
            CurveList.Add(line1);
            CurveList.Add(arc);
        }

        private void AddFilletArcAtTopFlangeOverHangEnd()
        {
            if (Web_Radius1 == 0)
            {
                Line line;
                line = new Line(CurveList[CurveList.Count - 1].EndPoint, DataPointsList[4]);
                CurveList.Add(line);
                return;
            }
            // The quarter arc from 0 to π/2 rounds the top outer flange corner. It is centred on
            // the point that GetArc1Point picks.
            Arc arc = new Arc(Plane.YZ, GetArc1Point(), Web_Radius1, 0, Math.PI / 2);

            arc.RegenMode = regenType.CompileOnly;

            arc.Regen(0.001);

            Line line2 = new Line(CurveList[CurveList.Count - 1].EndPoint, arc.StartPoint);
            CurveList.Add(line2);

            CurveList.Add(arc);
        }

        private void AddFilletArcAtBottomFlangeOverHangEnd()
        {
            if (Web_Radius1 == 0)
            {
                Line line;
                line = new Line(CurveList[CurveList.Count - 1].EndPoint, DataPointsList[3]);
                CurveList.Add(line);
                return;
            }
            // Sweeps 60°, from 5π/3 to 2π, around the R1 centre from GetArc4Point.
            Arc arc = new Arc(Plane.YZ, GetArc4Point(), Web_Radius1, 2 * Math.PI - Math.PI / 3, 2 * Math.PI);

            arc.RegenMode = regenType.CompileOnly;

            arc.Regen(0.001);

            Line line2 = new Line(CurveList[CurveList.Count - 1].EndPoint, arc.StartPoint);
            CurveList.Add(line2);

            CurveList.Add(arc);
        }

        //Add fillet radii at bulb intersection from web to flange
        private void AddFilletArcAtWebandFlangeIntersection()
        {
            if (Web_Radius2 == 0)
            {
                Line line;
                line = new Line(DataPointsList[1], DataPointsList[2]);
                CurveList.Add(line);
                return;
            }
            // The start angle π is greater than the end angle 2π/3.
            Arc arc = new Arc(Plane.YZ, GetArc2Point(), Web_Radius2, Math.PI, 2 * Math.PI / 3);

            arc.RegenMode = regenType.CompileOnly;

            arc.Regen(0.001);

            Line line2 = new Line(DataPointsList[1], arc.StartPoint);
            CurveList.Add(line2);

            CurveList.Add(arc);
        }
        /// <summary>
        /// The centre is picked by counting back from the end of DataPointsList, with an offset
        /// that depends on which radii are non-zero. The origin is returned when all three radii
        /// are zero.
        /// </summary>
        private Point3D GetArc2Point()
        {
            if (Web_Radius3 != 0 && Web_Radius1 != 0)
                return DataPointsList[DataPointsList.Count - 4];
            else if (Web_Radius3 != 0)
                return DataPointsList[DataPointsList.Count - 2];
            else if (Web_Radius1 != 0)
                return DataPointsList[DataPointsList.Count - 3];
            else if (Web_Radius2 != 0)
                return DataPointsList[DataPointsList.Count - 1];
            return new Point3D(0, 0, 0);
        }
        /// <summary>
        /// With all three radii set, the list ends R3, R1, R2, so Count−2 is the R1 centre. With R1
        /// alone, it is the last point.
        /// </summary>
        private Point3D GetArc1Point()
        {
            if (Web_Radius3 != 0)
                return DataPointsList[DataPointsList.Count - 2];
            else if (Web_Radius1 != 0)
                return DataPointsList[DataPointsList.Count - 1];
            return new Point3D(0, 0, 0);
        }
        private Point3D GetArc4Point()
        {
            if (Web_Radius3 != 0)
                return DataPointsList[DataPointsList.Count - 3];
            else if (Web_Radius1 != 0)
                return DataPointsList[DataPointsList.Count - 2];
            return new Point3D(0, 0, 0);
        }
        /// <summary>
        /// Nothing is computed until Vertices is populated.
        /// </summary>
        public override void Calculate()
        {
            if (Vertices != null)
            {
                AreaProperties areaprop = new AreaProperties(Plane.YZ, (System.Collections.Generic.IList<Point3D>)Vertices);

                Area = areaprop.Area;
                Flange_Eccentricity = Web_Depth - Web_Centre_Offset_nominal;
                Web_Eccentricity = Flange_Centre_Offset_nominal;
                // Height is the Z extent of the bounding box.
                Height = BoxMax.Z - BoxMin.Z;
                areaprop.GetResults(areaprop.Area, areaprop.Centroid, out _, out _, out _
                    , out _, out _, out _, out _, out _, out double productOfInertia,
                    out _, out MomentOfInertia inertia);
                CentroidY = ((Point2D)(areaprop.Centroid)).Y;
                CentroidZ = (areaprop).Centroid.Z;
                Iy = inertia.Iy;
                Iz = inertia.Iz;
                // The product of inertia from GetResults is shifted to the centroid by subtracting
                // A·y·z.
                Ixy = productOfInertia - (areaprop.Area) * ((Point2D)(areaprop.Centroid)).Y * (areaprop.Centroid).Z;
                // The section moduli divide |Iy| by the centroid's distance to the bottom (min)
                // and to the top (max). SZ_min uses the larger of the two Y distances, which gives
                // the smaller modulus.
                Sy_min = Math.Abs(inertia.Iy) / (((areaprop.Centroid).Z) - BoxMin.Z);
                Sy_max = Math.Abs(inertia.Iy) / (BoxMax.Z - (areaprop.Centroid).Z);
                SZ_min = Math.Abs(inertia.Iz) / Math.Max(((Point2D)BoxMax).Y - ((Point2D)areaprop.Centroid).Y, ((Point2D)areaprop.Centroid).Y - ((Point2D)BoxMin).Y);
                PartOfheight = 0;
                // For dw 200, bf 30 and tf 15, this gives 200 − (17.32 + 15)/3 ≈ 189.23.
                // GetPlateArea returns this value, and CheckPlate offsets points by half of it.
                plate_Bottom = Web_Depth - (Flange_Width * Math.Tan(Math.PI / 6) + Flange_Thickness) / 3.0;
            }
        }

        protected override double GetPlateArea()
        {
            return plate_Bottom;
        }
        /// <summary>
        /// Takes the web as the closed polygon through points 1, 5, 6 and 7.
        /// </summary>
        protected override double GetWebArea()
        {
            List<Point3D> list = new List<Point3D>();
            list.Add(DataPointsList[1]);
            list.Add(DataPointsList[5]);
            list.Add(DataPointsList[6]);
            list.Add(DataPointsList[7]);
            list.Add(DataPointsList[1]);
            var areaprop1 = new AreaProperties(Plane.YZ, (IList<Point3D>)list);
            var area = (areaprop1.Area);
            if (Web_Radius3 != 0)
            {
                // 0.7853981633974483 is π/4, so this subtracts the R3²(1 − π/4) corner area that a
                // quarter-circle fillet leaves. For R3 = 4 that is 16 − 12.57 ≈ 3.43.
                area -= Math.Pow(Web_Radius3, 2) - 0.7853981633974483 * Math.Pow(Web_Radius3, 2);
            }
            return area;
        }
        public override void FlangeRotation()
        {
            if (Flange_Dump)
            {
                // The rotation is set by the root point and a point half a web thickness toward +Y
                // from point 6.
                Point3D pt = DataPointsList[6] + new Point3D(0, Web_Thickness / 2, 0);
                this.Rotate(Math.PI, (RootPoint), pt);
            }
        }
        public override void WebRotation()
        {
            if (Web_Dump && PlatePointsList.Count > 0)
            {
                // Turns the profile 180° about the vector from plate point 2 to plate point 1.
                // Without plate points, the vector from web foot 7 to web foot 1 is used instead.
                Vector3D axis = Vector3D.Subtract(PlatePointsList[1], PlatePointsList[2]);
                Rotate(Math.PI, axis);
            }
            else if (Web_Dump && PlatePointsList.Count == 0)
            {
                Vector3D axis = Vector3D.Subtract(DataPointsList[1], DataPointsList[7]);
                Rotate(Math.PI, axis);
            }
        }
    }
}
