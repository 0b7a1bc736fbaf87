/*
 * Models an angled-flange T stiffener cross section in the YZ plane. The constructor stores web,
 * flange and plate sizes, ExtractDataPoint lays out eleven outline points from them, and
 * BuildShapeUsingPoints joins those points into tagged edges, turning the flange rectangle about
 * its web joint. Calculate derives area, centroid, inertia and section moduli from the profile's
 * vertices. The methods share the DataPoint list, read by fixed index 0 to 10, and the optional
 * secondpoint plate outline, which changes how the shape closes and which axis WebRotation uses.
 * ApplyCorrosion rewrites the stored sizes in place, so it changes the point layout only if run
 * before ExtractDataPoint.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.StiffenerLibrary
{
    public partial class AOFBProfile : TProfile
    {
        /// <summary>
        /// m_angle holds radians and m_fangle holds degrees, so the two are not interchangeable.
        /// </summary>
        private double m_angle, m_fangle;

        /// <summary>
        /// In radians, already turned to 360 minus the input angle; used by Rotate and by the
        /// trigonometry in ApplyCorrosion.
        /// </summary>
        public double Inclination_Angle
        {
            get { return m_angle; }
            set { m_angle = value; }
        }
        /// <summary>
        /// In degrees, as passed in; Calculate converts it to radians itself.
        /// </summary>
        public double Actual_Inclination_Angle
        {
            get { return m_fangle; }
            set { m_fangle = value; }
        }

        /// <summary>
        /// Every size is stored before personalSetup runs, so that call sees the full set; wc and
        /// fc feed the web and flange corrosion, fd sets JointFace and wd sets J_OnWeb.
        /// </summary>
        public AOFBProfile(double tw, double dw, double bf, double tf, double df, double a, double wc = 0, double fc = 0,
                                    double pt = 0, double pb = 0, double pc = 0, bool fd = false, bool wd = false, Point3D rootpoint = null, double angle = 90)
        {
            this.Web_Depth = dw;
            this.Web_Thickness = tw;
            this.Flange_Thickness = tf;
            this.Flange_Width = bf;
            this.Flange_Depth = df;
            // For a of 90 this stores (360 - 90) * π / 180 = 3π/2, about 4.712.
            this.Inclination_Angle = (360 - a) * (Math.PI / 180);
            this.Plate_Breadth = pb;
            this.Plate_Thickness = pt;
            this.Plate_Corrosion = pc;
            this.Corrosion_DF = wc;
            this.Corrosion_TF = fc;
            this.J_OnWeb = wd;
            this.JointFace = fd;
            this.CenterPoint = rootpoint;
            this.Actual_Inclination_Angle = angle;
            this.personalSetup();

        }
        
        /// <summary>
        /// Uses the base class point layout rather than this class's override, then lowers the
        /// centre point and points 1 and 10 by half the plate thickness, e.g. by 5 for a 10 thick
        /// plate.
        /// </summary>
        public override void CheckPlate()
        {
            base.ExtractDataPoint();
            base.CenterPoint.Z -= Plate_Thickness / 2;
            base.DataPoint[1].Z -= Plate_Thickness / 2;
            base.DataPoint[10].Z -= Plate_Thickness / 2;
        }

        /// <summary>
        /// Zero in either corrosion field skips that branch; each call subtracts again, so running
        /// it twice corrodes twice.
        /// </summary>
        public override void ApplyCorrosion()
        {

            if (this.Corrosion_DF != 0)
            {
                // With a of 90, sin(3π/2) is -1, so for Corrosion_DF of 2 the web loses 2 in
                // thickness, web and flange depth each lose 1, and the flange width loses 1.
                this.Web_Depth = this.Web_Depth - this.Corrosion_DF / 2;
                this.Web_Thickness = this.Web_Thickness - this.Corrosion_DF;
                this.Flange_Depth = this.Flange_Depth - this.Corrosion_DF / 2;
                this.Flange_Width = this.Flange_Width + this.Corrosion_DF / (2 * Math.Sin(this.Inclination_Angle));
            }

            if (this.Corrosion_TF != 0)
            {
                this.Flange_Thickness = this.Flange_Thickness - this.Corrosion_TF;
                this.Flange_Depth = this.Flange_Depth + this.Corrosion_TF / (2 * Math.Cos(this.Inclination_Angle));
                this.Flange_Width = this.Flange_Width - this.Corrosion_TF / 2;

            }


        }

        public override void ExtractDataPoint()
        {
            // A missing root point falls back to the origin, so later offsets are absolute.
            if (this.CenterPoint == null)
            {
                this.CenterPoint = new Point3D(0, 0, 0);
            }

            // Points are appended, so indices 0 to 10 used elsewhere match this layout only if the
            // list starts empty.
            this.DataPoint.Add(this.CenterPoint);
            // For tw 10, dw 200, df 50, tf 12, bf 80 at the origin: point 2 is (0,5,150), point 3
            // (0,17,150), point 4 (0,17,230), point 6 (0,5,200), point 7 (0,0,200).
            this.DataPoint.Add(new Point3D(0, this.Web_Thickness / 2, 0) + this.CenterPoint);
            this.DataPoint.Add(new Point3D(0, this.Web_Thickness / 2, this.Web_Depth - this.Flange_Depth) + this.CenterPoint);
            this.DataPoint.Add(new Point3D(0, this.Flange_Thickness + this.Web_Thickness / 2, this.Web_Depth - this.Flange_Depth) + this.CenterPoint);
            this.DataPoint.Add(new Point3D(0, this.Flange_Thickness + this.Web_Thickness / 2, this.Web_Depth - this.Flange_Depth + this.Flange_Width) + this.CenterPoint);
            this.DataPoint.Add(new Point3D(0, this.Web_Thickness / 2, this.Web_Depth - this.Flange_Depth + this.Flange_Width) + this.CenterPoint);
            this.DataPoint.Add(new Point3D(0, this.Web_Thickness / 2, this.Web_Depth) + this.CenterPoint);            
            this.DataPoint.Add(new Point3D(0, 0, this.Web_Depth) + this.CenterPoint);
            this.DataPoint.Add(new Point3D(0, -this.Web_Thickness / 2, this.Web_Depth) + this.CenterPoint);
            this.DataPoint.Add(new Point3D(0, -this.Web_Thickness / 2, this.Web_Depth - this.Flange_Depth) + this.CenterPoint);
            this.DataPoint.Add(new Point3D(0, -this.Web_Thickness / 2, 0) + this.CenterPoint);

            // Runs after all eleven points exist, since the centre line is derived from them.
            this.ExtractCenterLine();
        } //create a profile of cross section


        public override void BuildShapeUsingPoints()
        {
            // Without plate points the outline starts at the centre point; with them, point 1 is
            // reached from the plate edge instead.
            if (this.secondpoint.Count == 0)
            {
                var l8 = new Line(this.DataPoint[0], this.DataPoint[1]);
                this.CurveList.Add(l8);
            }
            var l1 = new Line(this.DataPoint[1], this.DataPoint[2]) { EntityData = "dw2" };
            this.CurveList.Add(l1);
            var l2 = new Line(this.DataPoint[2], this.DataPoint[3]);
            var l3 = new Line(this.DataPoint[3], this.DataPoint[4]);
            var l4 = new Line(this.DataPoint[4], this.DataPoint[5]);
            var l5 = new Line(this.DataPoint[5], this.DataPoint[6]);
            // Taken from the end of l5, which is point 6, before the flange curve is rotated.
            this.origin = l5.EndPoint;
            var l6 = new Line(this.DataPoint[6], this.DataPoint[2]);
            // Points 2 to 6 and back to 2 close the flange rectangle, whose inner edge lies on the
            // web face.
            var t1 = new CompositeCurve(l2, l3, l4, l5, l6);
            t1.EntityData = "curve";
            t1.Regen(0.001);
            // Turns the flange by the stored radian angle about the X axis through point 2, the
            // flange-to-web joint.
            t1.Rotate(Inclination_Angle, Plane.YZ.AxisZ, this.DataPoint[2]);
            this.CurveList.Add(t1);

            // The web face from 2 to 6 is added again as its own line, because the copy inside the
            // composite curve has been rotated away.
            var l9 = new Line(this.DataPoint[2], this.DataPoint[6]);
            this.CurveList.Add(l9);
            var l10 = new Line(this.DataPoint[6], this.DataPoint[7]) { EntityData = "tw1" };
            this.CurveList.Add(l10);
            var l11 = new Line(this.DataPoint[7], this.DataPoint[8]);
            this.CurveList.Add(l11);
            var l12 = new Line(this.DataPoint[8], this.DataPoint[9]) { EntityData = "fo1" };
            this.CurveList.Add(l12);
            var l13 = new Line(this.DataPoint[9], this.DataPoint[10]) { EntityData = "dw1" };
            this.CurveList.Add(l13);

            // Closes the loop from point 10 either straight back to the centre point or around the
            // four plate points to point 1.
            if (this.secondpoint.Count == 0)
            {
                var l14 = new Line(this.DataPoint[10], this.DataPoint[0]);
                this.CurveList.Add(l14);
            }
            else
            {
                var l14 = new Line(this.DataPoint[10], this.secondpoint[0]) { EntityData = "pt1" };
                this.CurveList.Add(l14);
                var l15 = new Line(this.secondpoint[0], this.secondpoint[1]) { EntityData = "pt2" };
                this.CurveList.Add(l15);
                var l16 = new Line(this.secondpoint[1], this.secondpoint[2]) { EntityData = "pt3" };
                this.CurveList.Add(l16);
                var l17 = new Line(this.secondpoint[2], this.secondpoint[3]) { EntityData = "pt4" };
                this.CurveList.Add(l17);
                var l18 = new Line(this.secondpoint[3], this.DataPoint[1]) { EntityData = "pt5" };
                this.CurveList.Add(l18);
            }
        }

        public override void Calculate()
        {
            // With no vertices nothing is computed and all section results keep their previous
            // values.
            if (this.Vertices != null)
            {
                var areaProperties = new AreaProperties(Plane.YZ, this.Vertices);
                double LocalArea, Ixx, Iyy, Lo, Io, Ro, Ixy, Iw, torsionalConstant;
                MomentOfInertia Ixy_ref, Ix_unit_ref;

                this.Area = areaProperties.Area;
                // For dw 200, bf 80 and tf 12 the depth is 200 - (80 - 12) = 132.
                this.Depth = this.Web_Depth - (this.Flange_Width - this.Flange_Thickness);
                this.Width = this.Flange_Depth;


                // Before any rotation this is the web height, since point 7 sits dw above the
                // centre.
                this.Shear_Area = Point3D.Distance(this.CenterPoint, this.DataPoint[7]);


                areaProperties.GetResults(areaProperties.Area, areaProperties.Centroid, out LocalArea, out Ixx, out Iyy, out Lo, out Io, out Ro, out Ixy, out Iw, out torsionalConstant, out Ixy_ref, out Ix_unit_ref);


                this.Ep_Cy = areaProperties.Centroid.Y;
                this.Ep_Cz = areaProperties.Centroid.Z;

                this.Iz = Ix_unit_ref.Iz;
                this.Iy = Ix_unit_ref.Iy;
                // Subtracts A·cy·cz from the value GetResults returns as the torsional constant.
                this.web = torsionalConstant - areaProperties.Area * areaProperties.Centroid.Y * areaProperties.Centroid.Z;
                // Section moduli divide |Iy| by the distance from the centroid to the lowest and
                // highest fibre of the bounding box.
                this.Wx_flange = Math.Abs(Ix_unit_ref.Iy) / (areaProperties.Centroid.Z - this.BoxMin.Z);
                this.Wx_web = Math.Abs(Ix_unit_ref.Iy) / (this.BoxMax.Z - areaProperties.Centroid.Z);
                // Uses the larger Y distance from the centroid to either box side, giving the
                // smaller modulus.
                this.Wy = Math.Abs(Ix_unit_ref.Iz) / Math.Max(this.BoxMax.Y - areaProperties.Centroid.Y, areaProperties.Centroid.Y - this.BoxMin.Y);
                // WxyAtFlange is fixed at zero; for Ystar below, an actual angle of 90 gives tan 0
                // = 0 and cos 0 = 1, so dw 200, df 50, tf 12 give 200 - 50 - 6 - 0.577 ≈ 143.42.
                this.WxyAtFlange = 0;
                // Math.Tan and Math.Cos take radians, so the expression 90 - angle is converted
                // from degrees to radians here.
                this.Ystar = this.Web_Depth - (this.Flange_Depth + this.Web_Thickness / 2 * Math.Tan((90 - this.Actual_Inclination_Angle) * (Math.PI / 180)) * Math.Tan(Math.PI / 6) + (this.Flange_Thickness / 2 + Math.Cos((90 - this.Actual_Inclination_Angle) * (Math.PI / 180)) * Math.Tan(Math.PI / 6)));

                // Copies the coordinates of point 7, the top of the web centre line.
                this.Web_Top_Point = new double[] { this.DataPoint[7].X, this.DataPoint[7].Y, this.DataPoint[7].Z };

            }
        }


        /// <summary>
        /// Outlines the web strip through points 1, 6, 7, 8 and 10, so unrotated it is tw times dw,
        /// e.g. 10 × 200 = 2000.
        /// </summary>
        protected override double GetWebArea() //override out-plane area of the web
        {
            var web = new List<Point3D>();
            web.Add(this.DataPoint[1]); web.Add(this.DataPoint[6]); web.Add(this.DataPoint[7]);
            web.Add(this.DataPoint[8]); web.Add(this.DataPoint[10]); web.Add(this.DataPoint[1]);

            var areap = new AreaProperties(Plane.YZ, web);

            return areap.Area;
        }

        /// <summary>
        /// Only when JointFace is set, calls Rotate with π and the two ends of the web centre line,
        /// the centre point and point 7.
        /// </summary>
        public override void FlangeRotation()
        {
            if (this.JointFace)
            {
                this.Rotate(Math.PI, this.CenterPoint, this.DataPoint[7]);
            }
        }

        /// <summary>
        /// With plate points the half turn is about plate points 1 and 2, otherwise about the web
        /// foot points 1 and 10; with J_OnWeb false nothing happens.
        /// </summary>
        public override void WebRotation()
        {
            if (this.J_OnWeb && this.secondpoint.Count > 0)
            {
                this.Rotate(Math.PI , this.secondpoint[1], this.secondpoint[2]);

            }

            else if (this.J_OnWeb && this.secondpoint.Count == 0)
            {
                this.Rotate(Math.PI , this.DataPoint[1], this.DataPoint[10]);
            }
        }

        /// <summary>
        /// The first entry is the edge bearing area less the web-flange area and the second is the
        /// web-flange area, e.g. 5000 and 1200 give {3800, 1200}.
        /// </summary>
        public override double[] GetwebFlangeArea(double m_tw) //override web-flange area constraints
        {
            var sArea = new double[2] { 0, this.web_flange_area }; //initial value for return...
            sArea[0] = this.edgebearingarea - this.web_flange_area;
            return sArea;

        }




    }
}
