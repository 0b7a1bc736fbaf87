/*
 * Models an angle-style stiffener cross-section in the YZ plane, offset by Spans. ApplyCorrosion
 * first thins the dimensions held in the private fields. ExtractDataPoint then lays down nine
 * outline points plus optional fillet centres, and BuildShapeUsingPoints joins them into tagged
 * lines and arcs in CurveList. Calculate derives area, centroid, inertia and modulus values from
 * the Vertices list using AreaProperties. Later steps read DataPoints by fixed index, so the point
 * order set by ExtractDataPoint is shared by every method, and FlangeRotation and WebRotation
 * mirror the finished shape by half turns.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;

using Csrs.StiffenerLibrary.Enumerations;

namespace Csrs.StiffenerLibrary
{
    /// <summary>
    /// L / I  shaped profile class , It can be used as standard for H , T and I shaped profile
    /// </summary>
    public partial class LProfile : Stiffener
    {
        /// <summary>
        /// Backing fields for the section dimensions. ApplyCorrosion and Calculate overwrite them
        /// in place, so each call changes them again rather than working from the nominal sizes.
        /// </summary>
        private double m_tw;
        private double m_dw;
        private double m_tf;
        private double m_bf;
        private double m_r1;
        private double m_r2;
        /// <summary>
        /// Starts with Spans at the origin and empty point lists, so ExtractDataPoint can append
        /// from index 0.
        /// </summary>
        public LProfile() : base()
        {
            this.Spans = new Point3D(0, 0, 0);
            this.Vertices = new List<Point3D>();
            this.DataPoints = new List<Point3D>();
        }


        /// <summary>
        /// Flange Thickness
        /// </summary>
        public double Flange_Thickness
        {
            get
            {
                return m_tf;
            }

            set
            {
                m_tf = value;
            }
        }

        /// <summary>
        /// Flange Width
        /// </summary>
        public double Flange_Breadth
        {
            get
            {
                return m_bf;
            }

            set
            {
                m_bf = value;
            }
        }
        /// <summary>
        /// Web Thickness
        /// </summary>
        public double Web_Thickness
        {
            get
            {
                return m_tw;
            }

            set
            {
                m_tw = value;
            }
        }

        /// <summary>
        /// Web Depth
        /// </summary>
        public double Web_Depth
        {
            get
            {
                return m_dw;
            }

            set
            {
                m_dw = value;
            }
        }

        /// <summary>
        /// Fillet Radius at flange
        /// </summary>
        public double R1
        {
            get
            {
                return m_r1;
            }

            set
            {
                m_r1 = value;
            }
        }
        /// <summary>
        /// Fillet Radius at web
        /// </summary>
        public double R2
        {
            get
            {
                return m_r2;
            }

            set
            {
                m_r2 = value;
            }
        }

        /// <summary>
        /// Thins the section in place. The corrosion allowance comes fully off web thickness and
        /// half off flange breadth, and OutFillet_Radius comes fully off flange thickness and half
        /// off breadth (and half off web depth for UANG). For example, an allowance of 2 turns tw
        /// 10 and bf 100 into 8 and 99. A zero allowance or zero radius skips its block.
        /// </summary>
        public override void ApplyCorrosion()
        {
            if (this.Corrosion_Allowance != 0)
            {
                m_tw = m_tw - this.Corrosion_Allowance;
                m_bf = m_bf - this.Corrosion_Allowance / 2;
            }

            if (this.OutFillet_Radius != 0)
            {
                if (this.Profile == StiffenerProfileType.UANG)
                {
                    m_dw = m_dw - (this.OutFillet_Radius / 2);
                }
                m_tf = m_tf - this.OutFillet_Radius;
                m_bf = (m_bf - this.OutFillet_Radius / 2);
            }

            if (this.Cutout_Large_Height > 0)
            {
                // Clamped at zero so a large fillet radius cannot make the cutout height negative.
                this.Cutout_Large_Height = Math.Max(0, this.Cutout_Large_Height - (this.OutFillet_Radius / 2));
            }

            if (this.Radius > 0)
            {
                // Radius grows by the larger of the two half-values, e.g. OutFillet_Radius 4 and
                // allowance 2 add 2.
                this.Radius = this.Radius + Math.Max((this.OutFillet_Radius / 2), (this.Corrosion_Allowance / 2));
            }
        }
        /// <summary>
        /// Index layout relative to Spans as (Y, Z): 0 origin, 1 (tw/2, 0), 2 (tw/2, dw−tf), 3
        /// (bf−tw/2, dw−tf), 4 (bf−tw/2, dw), 5 (tw/2, dw), 6 (0, dw), 7 (−tw/2, dw), 8 (−tw/2, 0).
        /// With tw 10, dw 200, tf 12 and bf 100, point 3 is (95, 188).
        /// </summary>
        public override void ExtractDataPoint()
        {
            if (this.Spans == null)
            {
                this.Spans = new Point3D(0, 0, 0);
            }
            this.DataPoints.Add(this.Spans);
            this.DataPoints.Add(new Point3D(0, (this.Web_Thickness / 2), 0) + this.Spans);
            this.DataPoints.Add(new Point3D(0, (this.Web_Thickness / 2), this.Web_Depth - this.Flange_Thickness) + this.Spans);
            this.DataPoints.Add(new Point3D(0, this.Flange_Breadth - (this.Web_Thickness / 2), this.Web_Depth - this.Flange_Thickness) + this.Spans);
            this.DataPoints.Add(new Point3D(0, this.Flange_Breadth - (this.Web_Thickness / 2), this.Web_Depth) + this.Spans);
            this.DataPoints.Add(new Point3D(0, (this.Web_Thickness / 2), this.Web_Depth) + this.Spans);
            this.DataPoints.Add(new Point3D(0, 0, this.Web_Depth) + this.Spans);
            this.DataPoints.Add(new Point3D(0, -(this.Web_Thickness / 2), this.Web_Depth) + this.Spans);
            this.DataPoints.Add(new Point3D(0, -(this.Web_Thickness / 2), 0) + this.Spans);
            // R2 is checked before R1, so when both radii are set the R2 centre sits second to
            // last and the R1 centre last. GetArc2Point and AddFilletArcAtFlangeOverHangEnd depend
            // on this order.
            CheckR2();
            CheckR1();
            CheckPlate();
        }
        protected virtual void CheckR1()
        {
            if (this.m_r1 != 0)
            {
                // Centre of the flange-tip fillet, offset r1 inward along Y and up along Z from
                // point 3. With point 3 at (95, 188) and r1 5, it is (90, 193).
                this.DataPoints.Add(new Point3D(DataPoints[3].X, DataPoints[3].Y - this.m_r1, DataPoints[3].Z + this.m_r1));
            }
        }
        protected virtual void CheckR2()
        {
            if (this.m_r2 != 0)
            {
                // Centre of the web-to-flange fillet, offset r2 outward along Y and down along Z
                // from the inner corner, point 2.
                this.DataPoints.Add(new Point3D(DataPoints[2].X, DataPoints[2].Y + this.m_r2, DataPoints[2].Z - this.m_r2));
            }
        }
        public override void CheckPlate()
        {
            base.CheckPlate();
            // Lowers the origin and both web foot points by half the plate thickness, so a plate
            // 12 thick moves the web foot from Z 0 to −6. It must run after all indexed points
            // exist.
            this.Spans.Z = this.Spans.Z - this.Plate_Thickness / 2;
            this.DataPoints[1].Z = this.DataPoints[1].Z - this.Plate_Thickness / 2;
            this.DataPoints[8].Z = this.DataPoints[8].Z - this.Plate_Thickness / 2;

        }

        /// <summary>
        /// Traces the outline in order (web right face, fillets, flange underside, tip, top, web
        /// left face) and then closes it. Each added piece starts where the last curve in CurveList
        /// ends, so the call order here cannot change.
        /// </summary>
        public override void BuildShapeUsingPoints()
        {
            if (this.Plate_Points.Count == 0)
            {
                Line line1 = new Line(this.DataPoints[0], this.DataPoints[1]);
                base.CurveList.Add(line1);
            }
            // Both helpers append to CurveList, and the second starts from the end point the first
            // leaves behind.
            AddFilletArcAtWebandFlangeIntersection();
            AddFilletArcAtFlangeOverHangEnd();

            Line line2 = new Line(base.CurveList[base.CurveList.Count - 1].EndPoint, this.DataPoints[4]);
            base.CurveList.Add(line2);

            Line line3 = new Line(this.DataPoints[4], this.DataPoints[5]);
            line3.EntityData = "fb1";
            base.CurveList.Add(line3);

            Line line4 = new Line(this.DataPoints[5], this.DataPoints[6]);
            base.CurveList.Add(line4);

            Line line5 = new Line(this.DataPoints[6], this.DataPoints[7]);
            line5.EntityData = "fb2";
            base.CurveList.Add(line5);

            Line line6 = new Line(this.DataPoints[7], this.DataPoints[8]);
            line6.EntityData = "dw1";
            base.CurveList.Add(line6);

            // With no plate, the outline closes back to the origin. Otherwise it runs through the
            // four plate points and returns to the web foot, so a non-empty Plate_Points needs at
            // least four entries.
            if (this.Plate_Points.Count == 0)
            {
                Line line7 = new Line(this.DataPoints[8], this.DataPoints[0]);
                base.CurveList.Add(line7);

            }
            else
            {
                Line line8 = new Line(this.DataPoints[8], this.Plate_Points[0]);
                line8.EntityData = "pt1";
                base.CurveList.Add(line8);

                Line line9 = new Line(this.Plate_Points[0], this.Plate_Points[1]);
                line9.EntityData = "pt2";
                base.CurveList.Add(line9);

                Line line10 = new Line(this.Plate_Points[1], this.Plate_Points[2]);
                line10.EntityData = "pt3";
                base.CurveList.Add(line10);

                Line line11 = new Line(this.Plate_Points[2], this.Plate_Points[3]);
                line11.EntityData = "pt4";
                base.CurveList.Add(line11);

                Line line12 = new Line(this.Plate_Points[3], this.DataPoints[1]);
                line12.EntityData = "pt5";
                base.CurveList.Add(line12);
            }
        }

        /// <summary>
        /// Ends the flange underside at the tip. It draws either a straight line to point 3 or a
        /// line plus a quarter arc from 3π/2 to 2π around the R1 centre, which is read as the last
        /// data point.
        /// </summary>
        private void AddFilletArcAtFlangeOverHangEnd()
        {
            if (this.m_r1 == 0)
            {
                Line line = new Line(base.CurveList[base.CurveList.Count - 1].EndPoint, this.DataPoints[3]);
                line.EntityData = "ft1";
                base.CurveList.Add(line);
            }
            else
            {
                Arc arc = new Arc(Plane.YZ, base.DataPoints[base.DataPoints.Count - 1], this.m_r1, 3 * Math.PI / 2, 2 * Math.PI)
                {
                    RegenMode = devDept.Eyeshot.Entities.regenType.RegenOnly
                };
                // Regen computes the arc geometry, so StartPoint and EndPoint can be read before
                // the arc is added.
                arc.Regen(1E-3);

                Line line = new Line(base.CurveList[base.CurveList.Count - 1].EndPoint, arc.StartPoint);
                line.EntityData = "ft1";
                base.CurveList.Add(line);

                arc.EntityData = "r1";
                base.CurveList.Add(arc);
            }
        }
        /// <summary>
        /// Draws the web's right face up to the flange. It stores in m_StartPoint_ArcR2 where that
        /// segment ends: point 2 when there is no fillet, otherwise the end of the r2 arc.
        /// </summary>
        private void AddFilletArcAtWebandFlangeIntersection()
        {
            if (this.m_r2 == 0)
            {
                Line line = new Line(this.DataPoints[1], this.DataPoints[2]);
                line.EntityData = "dw2";
                base.CurveList.Add(line);

                this.m_StartPoint_ArcR2 = line.EndPoint;
            }
            else
            {
                // The centre comes from GetArc2Point, and the angles π and π/2 place the arc ends
                // on the web face and the flange underside around that centre.
                Arc arc = new Arc(Plane.YZ, this.GetArc2Point(), this.m_r2, Math.PI, Math.PI / 2)
                {
                    RegenMode = devDept.Eyeshot.Entities.regenType.RegenOnly
                };
                arc.Regen(1E-3);

                Line line = new Line(this.DataPoints[1], arc.StartPoint);
                line.EntityData = "dw2";
                base.CurveList.Add(line);

                arc.EntityData = "r2";
                base.CurveList.Add(arc);

                this.m_StartPoint_ArcR2 = arc.EndPoint;
            }
        }

        /// <summary>
        /// Finds the R2 centre by its position from the end of DataPoints. When R1 is also set, its
        /// centre is last, so R2 is one before it. The origin is returned only when neither radius
        /// is set.
        /// </summary>
        protected virtual Point3D GetArc2Point()
        {
            if (this.m_r1 != 0)
            {
                return this.DataPoints[DataPoints.Count - 2];
            }
            else if (this.m_r2 != 0)
            {
                return this.DataPoints[DataPoints.Count - 1];
            }
            return new Point3D(0, 0, 0);
        }

        /// <summary>
        /// Does nothing when Vertices is null. It resets Radius to 0 after use, and for UANG it
        /// raises Web_Depth by half the plate, so repeated calls do not give the same result.
        /// </summary>
        public override void Calculate()
        {
            double Ix;
            double Iy;
            double Izx;
            double I1;
            double I2;
            double Iwx;
            double Iwy;
            double Iwz;
            double Ipoy;

            MomentOfInertia mi;
            MomentOfInertia localMI;

            if (this.Vertices != null)
            {
                AreaProperties ap = new AreaProperties(Plane.YZ, this.Vertices);
                this.Area_Of_LongiMember = ap.Area;
                this.Overall_Depth = this.Area_Of_LongiMember - this.GetPlateArea();
                if (this.Profile == StiffenerProfileType.LANG)
                {
                    // With dw 200 and tw 10 this gives (200 − 21.74 + 2) × 10 ≈ 1802.6.
                    this.Initial_CF_ToWeb = (this.Web_Depth - this.Web_Depth / 9.2f + 2) * this.Web_Thickness;
                }
                else if (this.Profile == StiffenerProfileType.UANG)
                {
                    //U- section
                    if (this.Plate_Thickness != 0)
                    {
                        this.Web_Depth = this.Web_Depth + this.Plate_Thickness / 2;
                    }
                    double pi = 3.14159265358979;
                    double L8 = (this.Web_Depth - this.Flange_Thickness);
                    // R² − πR²/4 is the area between a square corner of side R and a quarter
                    // circle of radius R. This adds that fillet area to the web strip (dw − tf) ×
                    // tw.
                    this.Initial_CF_ToWeb = L8 * this.Web_Thickness + (this.Radius * this.Radius - pi * (this.Radius * this.Radius / 4));
                    // Subtracts the same square-minus-quarter-circle area, using
                    // Cutout_Large_Height, from the flange rectangle bf × tf.
                    double flangeArea = this.Flange_Breadth * this.Flange_Thickness - (this.Cutout_Large_Height * this.Cutout_Large_Height - pi * (this.Cutout_Large_Height * this.Cutout_Large_Height / 4));
                    this.Overall_Depth = flangeArea / 100 + this.Overall_Depth;
                }
                else
                {
                    //T-section
                    this.Initial_CF_ToWeb = this.tProfileCalculateArea();
                }
                // The distance from the origin to the top centre, point 6.
                this.Design_Area = Point3D.Distance(this.Spans, this.DataPoints[6]);
                ap.GetResults(ap.Area, ap.Centroid, out Ix, out Iy, out Izx, out I1, out I2, out Iwx, out Iwy, out Iwz, out Ipoy, out mi, out localMI);
                // Centroid Y is stored as Z_to_centroid and centroid Z as Y_to_centroid.
                this.Z_to_centroid = ap.Centroid.Y;
                this.Y_to_centroid = ap.Centroid.Z;
                this.Inertia1_x = localMI.Iy;
                this.Inertia1_y = localMI.Iz;
                // Subtracts A·cy·cz, the parallel-axis term, to move the product value Ipoy to the
                // centroid.
                this.Inertia_I = Ipoy - ap.Area * ap.Centroid.Y * ap.Centroid.Z;
                // Each modulus divides the local inertia by the centroid's distance to one edge of
                // the base bounding box. Req_Iwx_Value uses the farther Y edge. A zero distance
                // gives an infinite double.
                this.Req_FlangeModulus_Top = System.Math.Abs(localMI.Iy) / (ap.Centroid.Z - base.BoxMin.Z);
                this.Req_FlangeModulus_Bot = System.Math.Abs(localMI.Iy) / (base.BoxMax.Z - ap.Centroid.Z);
                this.Req_Iwx_Value = System.Math.Abs(localMI.Iz) / (System.Math.Max((base.BoxMax.Y - ap.Centroid.Y), (ap.Centroid.Y - base.BoxMin.Y)));
                this.Radius = 0;

                if (this.Profile == StiffenerProfileType.UANG)
                {
                    // Uses Web_Depth after the UANG plate adjustment made earlier in this method.
                    this.DistanceFromPlatetoCFWeb = this.Web_Depth - this.Flange_Thickness + this.Flange_Thickness / 2;
                }
                else
                {
                    this.DistanceFromPlatetoCFWeb = this.Web_Depth - this.Flange_Thickness / 2;
                }
                double[] arrdp = { this.DataPoints[6].X, this.DataPoints[6].Y, this.DataPoints[6].Z };
                this.DataForBracket_OG = arrdp;
            }
        }

        /// <summary>
        /// Zero here, so Overall_Depth starts as the full polygon area unless a subclass overrides
        /// this.
        /// </summary>
        protected virtual double GetPlateArea()
        {
            return 0;
        }

        /// <summary>
        /// A closed polygon of the web strip between its two faces, from the foot up to the top.
        /// With tw 10 and the foot at Z −6 under dw 200, the area is 2060.
        /// </summary>
        protected virtual double GetWebArea()
        {
            List<Point3D> pts = new List<Point3D>
            {
                this.DataPoints[1],
                this.DataPoints[5],
                this.DataPoints[6],
                this.DataPoints[7],
                this.DataPoints[8],
                this.DataPoints[1],
            };
            AreaProperties areaProperty = new AreaProperties(Plane.YZ, pts);
            return areaProperty.Area;
        }

        /// <summary>
        /// A half turn about the web centreline, from Spans to point 6, swings the flange to the
        /// other side of the web.
        /// </summary>
        public override void FlangeRotation()
        {
            if (this.WillFlip)
            {
                base.Rotate(Math.PI, this.Spans, this.DataPoints[6]);
            }
        }

        /// <summary>
        /// A half turn about an axis lying on the plate (plate points 1 to 2) or along the web foot
        /// (points 1 and 8) turns the section over. No rotation happens unless WillRotateWeb is
        /// set.
        /// </summary>
        public override void WebRotation()
        {
            if (this.WillRotateWeb && this.Plate_Points.Count > 0)
            {
                base.Rotate(Math.PI, this.Plate_Points[1], this.Plate_Points[2]);
            }
            else if (this.WillRotateWeb && this.Plate_Points.Count == 0)
            {
                base.Rotate(Math.PI, this.DataPoints[1], this.DataPoints[8]);
            }

        }
    }
}
