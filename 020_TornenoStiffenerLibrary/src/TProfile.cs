/*
 * Models a T-shaped stiffener cross-section in the YZ plane. Its dimensions can be reduced by
 * corrosion additions and are then turned into twelve outline points plus fillet centres in
 * CurveVertices. Those points become a chain of lines and arcs in CurveList, and area and inertia
 * results are computed from them. ExtractDataPoint, or CheckPlate, which calls it, has to run
 * before BuildShapeUsingPoints, FlangeRotation, WebRotation or Calculate, because all of them
 * index into CurveVertices. Fillet arcs for the -Y side are built while the +Y side is drawn and
 * are held in m_arc3 and m_arc4 until BuildShapeUsingPoints adds them.
 */
using Csrs.StiffenerLibrary.Enumerations;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.StiffenerLibrary
{
    public partial class TProfile : Stiffener
    {
        #region Member Variables

        double m_tw;
        double m_dw;
        double m_tf;
        double m_bfl;
        double m_bfr;
        /// <summary>
        /// Fillet radii: m_r1 rounds the flange tip underside corners and m_r2 the web-to-flange
        /// corners. Zero means a sharp corner.
        /// </summary>
        double m_r1;
        double m_r2;
        Point3D m_webEndpoint;
        /// <summary>
        /// Mirrored -Y fillet arcs, m_arc3 for R2 and m_arc4 for R1. Each is assigned only when its
        /// radius is nonzero.
        /// </summary>
        Arc m_arc3;
        Arc m_arc4; 

        #endregion

        #region Constructor
        /// <summary>
        /// Starting with empty point lists means the fixed indices 0 to 11 used elsewhere match the
        /// points ExtractDataPoint adds.
        /// </summary>
        public TProfile()
        {
            BoxMin = new Point3D(0, 0, 0);
            Vertices = new List<Point3D>();
            CurveVertices = new List<Point3D>();
        }

        #endregion

        #region Public Properties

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
        /// Measured from the web face, so the +Y flange tip sits at Flange_Breadth_Left +
        /// Web_Thickness / 2 from the web centreline.
        /// </summary>
        public double Flange_Breadth_Left
        {
            get
            {
                return m_bfl;
            }

            set
            {
                m_bfl = value;
            }
        }

        /// <summary>
        /// Measured from the web face, so the -Y flange tip sits at Flange_Breadth_Right +
        /// Web_Thickness / 2 from the web centreline.
        /// </summary>
        public double Flange_Breadth_Right
        {
            get
            {
                return m_bfr;
            }

            set
            {
                m_bfr = value;
            }
        }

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
        #endregion

        #region Public Methods

        /// <summary>
        /// Thins the plates while keeping the outer flange tips in place. For example, web 10 with
        /// addition 2 becomes 8 and each breadth grows by 1, so the tip at breadth + thickness / 2
        /// does not move. Each call subtracts the additions again from the current values.
        /// </summary>
        public override void ApplyCorrosion()
        {
            if (ProfileType == StiffenerProfileType.BTEE)
            {
                if (CorrosionAdditionWeb != 0)
                {
                    Web_Thickness = Web_Thickness - CorrosionAdditionWeb;
                    Flange_Breadth_Right = Flange_Breadth_Right + CorrosionAdditionWeb / 2;
                    Flange_Breadth_Left = Flange_Breadth_Left + CorrosionAdditionWeb / 2;
                }
                if (CorrosionAdditionFlange != 0)
                { 
                    // The flange loses half the addition on each face. For example, depth 200,
                    // thickness 12 and addition 2 give an underside at 201 and a top at 211
                    // instead of 212.
                    Web_Depth = Web_Depth + CorrosionAdditionFlange / 2;
                    Flange_Thickness = Flange_Thickness - CorrosionAdditionFlange;
                    Flange_Breadth_Right = Flange_Breadth_Right - CorrosionAdditionFlange / 2;
                    Flange_Breadth_Left = Flange_Breadth_Left - CorrosionAdditionFlange / 2;
                }
            }
            else if (ProfileType == StiffenerProfileType.UTEE)
            {
                if (CorrosionAdditionWeb != 0)
                {
                    Web_Thickness = Web_Thickness - CorrosionAdditionWeb;
                    Flange_Breadth_Right = Flange_Breadth_Right + CorrosionAdditionWeb / 2;
                    Flange_Breadth_Left = Flange_Breadth_Left + CorrosionAdditionWeb / 2;
                    // Unlike BTEE, UTEE lengthens the web using the web addition, and its flange
                    // addition leaves Web_Depth unchanged.
                    Web_Depth = Web_Depth + CorrosionAdditionWeb / 2;
                }
                if (CorrosionAdditionFlange != 0)
                {
                    Flange_Thickness = Flange_Thickness - CorrosionAdditionFlange;
                    Flange_Breadth_Right = Flange_Breadth_Right - CorrosionAdditionFlange / 2;
                    Flange_Breadth_Left = Flange_Breadth_Left - CorrosionAdditionFlange / 2;
                } 
            }
            else
            {
                if (CorrosionAdditionWeb != 0)
                {
                    Web_Thickness = Web_Thickness - CorrosionAdditionWeb;
                    Flange_Breadth_Right = Flange_Breadth_Right + CorrosionAdditionWeb / 2;
                    Flange_Breadth_Left = Flange_Breadth_Left + CorrosionAdditionWeb / 2;
                }
                if (CorrosionAdditionFlange != 0)
                {
                    Web_Depth = Web_Depth + CorrosionAdditionFlange / 2;
                    Flange_Thickness = Flange_Thickness - CorrosionAdditionFlange;
                    Flange_Breadth_Right = Flange_Breadth_Right - CorrosionAdditionFlange / 2;
                    Flange_Breadth_Left = Flange_Breadth_Left - CorrosionAdditionFlange / 2;
                }
                // Only this fallback branch adds half the plate thickness to the web here.
                // Calculate also adds it for FLAT, BTEE and UTEE.
                if (PlateThickness != 0)
                {
                    Web_Depth = Web_Depth + PlateThickness / 2;
                }
            }

            if (R1 > 0)
            {
                // R1 shrinks by half the flange addition but never goes below zero. A zero result
                // turns the tip fillet off in the point and outline steps.
                R1 = Math.Max(0, R1 - CorrosionAdditionFlange / 2);
            }
            if (R2 > 0)
            {
                // R2 grows by the larger of the two half additions. For example, a flange addition
                // of 2 and a web addition of 3 give R2 + 1.5.
                R2 = R2 + Math.Max(CorrosionAdditionFlange / 2, CorrosionAdditionWeb / 2);
            }

        }

        /// <summary>
        /// Appends, without clearing, the outline points offset by BoxMin. Index 0 is the web
        /// bottom centre, 1 and 11 are the web foot corners (+Y and -Y), 2 and 10 the web-to-flange
        /// corners, 3 and 9 the flange tip undersides, 4 and 8 the tip tops, 5 and 7 the top above
        /// the web faces, and 6 the top centre. Fillet centres follow from index 12.
        /// </summary>
        public override void ExtractDataPoint()
        {
            if (BoxMin == null)
            {
                BoxMin = new Point3D(0, 0, 0);
            }

            CurveVertices.Add(BoxMin);

            CurveVertices.Add(new Point3D(0, Web_Thickness / 2, 0 ) + BoxMin);
            CurveVertices.Add(new Point3D(0, Web_Thickness / 2, Web_Depth) + BoxMin);
            CurveVertices.Add(new Point3D(0, Flange_Breadth_Left + Web_Thickness / 2, Web_Depth) + BoxMin);
            CurveVertices.Add(new Point3D(0, Flange_Breadth_Left + Web_Thickness / 2, Web_Depth + Flange_Thickness) + BoxMin);

            CurveVertices.Add(new Point3D(0, Web_Thickness / 2, Web_Depth + Flange_Thickness) + BoxMin);
            CurveVertices.Add(new Point3D(0, 0, Web_Depth + Flange_Thickness) + BoxMin);
            CurveVertices.Add(new Point3D(0, -Web_Thickness / 2, Web_Depth + Flange_Thickness) + BoxMin);
            CurveVertices.Add(new Point3D(0, -(Flange_Breadth_Right + Web_Thickness / 2), Web_Depth + Flange_Thickness) + BoxMin);
            CurveVertices.Add(new Point3D(0, -(Flange_Breadth_Right + Web_Thickness / 2), Web_Depth) + BoxMin);
            CurveVertices.Add(new Point3D(0, -(Web_Thickness / 2), Web_Depth) + BoxMin);
            CurveVertices.Add(new Point3D(0, -(Web_Thickness / 2), 0) + BoxMin);

            // CheckR2 must run before CheckR1, because GetArc2Point expects the R2 centre to be
            // second-to-last when both radii are set.
            CheckR2();
             
            CheckR1(); 

            GetR1ReflectionPoint();
        }

        /// <summary>
        /// Moves in by r1 along -Y and up by r1 from tip underside point 3. For example, point 3 at
        /// Y 60, Z 200 with r1 5 gives a centre at Y 55, Z 205. This centre becomes the last point,
        /// which AddFilletArcAtFlangeOverHangEnd reads.
        /// </summary>
        protected virtual void CheckR1()
        {
            if (m_r1 != 0)
            { 
                CurveVertices.Add(new Point3D(CurveVertices[3].X, CurveVertices[3].Y - m_r1, CurveVertices[3].Z + m_r1));
            }
        }

        /// <summary>
        /// Moves out by r2 along +Y and down by r2 from corner point 2, so an arc of radius r2
        /// touches both the web face and the flange underside.
        /// </summary>
        protected virtual void CheckR2()
        {
             
            if (m_r2 != 0)
            {
                CurveVertices.Add(new Point3D(CurveVertices[2].X,CurveVertices[2].Y+ m_r2, CurveVertices[2].Z - m_r2));
            }
        }

        /// <summary>
        /// Lowers BoxMin and web foot corners 1 and 11 by half PlateThickness, for example by 6 for
        /// a plate of 12. Points already computed from BoxMin are not recomputed.
        /// </summary>
        public override void CheckPlate()
        {
            ExtractDataPoint();
            BoxMin.Z = BoxMin.Z - PlateThickness / 2;
            CurveVertices[1].Z = CurveVertices[1].Z - PlateThickness / 2;
            CurveVertices[11].Z = CurveVertices[11].Z - PlateThickness / 2;
        }

        /// <summary>
        /// Traces up the +Y web face, out along the +Y flange, across the top, back along the -Y
        /// flange and down the -Y web face, tagging segments through EntityData. With no Vertices
        /// the chain closes through point 0. Otherwise it passes through Vertices[0] to
        /// Vertices[3], so four entries are needed.
        /// </summary>
        public override void BuildShapeUsingPoints()
        {
            if(Vertices.Count==0)
            {
                Line line1 = new Line(CurveVertices[0], CurveVertices[1]);
                line1.EntityData = "dwbottom";
                CurveList.Add(line1);
            }
             
            // Order matters: the next helper and line11 both start from the end point of the last
            // CurveList entry.
            AddFilletArcAtWebandFlangeIntersection();

            AddFilletArcAtFlangeOverHangEnd();
             
            Line line11 = new Line(CurveList[CurveList.Count - 1].EndPoint, CurveVertices[4]);
            line11.EntityData = "ft1";
            CurveList.Add(line11);

            Line line12 = new Line(CurveVertices[4], CurveVertices[5]);
            line12.EntityData = "fb1";
            CurveList.Add(line12);

            Line line5 = new Line(CurveVertices[5], CurveVertices[6]);
            line5.EntityData = "dwtop";
            CurveList.Add(line5);

            Line line6 = new Line(CurveVertices[6], CurveVertices[7]);
            CurveList.Add(line6);

            Line line16 = new Line(CurveVertices[7], CurveVertices[8]);
            line16.EntityData = "fb2";
            CurveList.Add(line16);

            // With the mirrored tip fillet, the -Y tip face runs from point 8 only down to where
            // m_arc4 starts.
            if (m_arc4 != null)
            {

                Line line16_2 = new Line(CurveVertices[8], m_arc4.StartPoint);
                line16_2.EntityData = "dw3";
                CurveList.Add(line16_2);

                CurveList.Add(m_arc4);
            }
            else
            {
                Line line17 = new Line(CurveVertices[8], CurveVertices[9]);
                CurveList.Add(line17);
            }

            // Either path then continues from the last end point toward the -Y web face before
            // dropping to foot corner 11.
            if (m_arc3 != null)
            {
                Line line19 = new Line(CurveList[CurveList.Count - 1].EndPoint, m_arc3.StartPoint);
                CurveList.Add(line19);
                CurveList.Add(m_arc3);
            }
            else
            {
                Line line9 = new Line(CurveList[CurveList.Count - 1].EndPoint, CurveVertices[10]);
                line9.EntityData = "fbl1";
                CurveList.Add(line9);
            }

            Line line10 = new Line(CurveList[CurveList.Count - 1].EndPoint, CurveVertices[11]);
            line10.EntityData = "dw1";
            CurveList.Add(line10);

            if (Vertices.Count == 0)
            {
                Line line18 = new Line(CurveVertices[11], CurveVertices[0]);
                CurveList.Add(line18);
            }
            else
            {
                Line line19 = new Line(CurveVertices[11], Vertices[0]);
                line19.EntityData = "pt1";
                CurveList.Add(line19);

                Line line20 = new Line(Vertices[0], Vertices[1]);
                line20.EntityData = "pt2";
                CurveList.Add(line20);

                Line line21 = new Line(Vertices[1], Vertices[2]);
                line21.EntityData = "pt3";
                CurveList.Add(line21);

                Line line22 = new Line(Vertices[2], Vertices[3]);
                line22.EntityData = "pt4";
                CurveList.Add(line22);

                Line line23 = new Line(Vertices[3], CurveVertices[1]);
                line23.EntityData = "pt5";
                CurveList.Add(line23);
            }
        }

        /// <summary>
        /// Without R1 the flange underside runs straight to tip point 3. With R1 a quarter arc from
        /// 1.5π to 2π is drawn around the last CurveVertices entry, which is the R1 centre, and a
        /// copy for the -Y tip is kept in m_arc4.
        /// </summary>
        private void AddFilletArcAtFlangeOverHangEnd()
        {
            if (m_r1 == 0)
            {
                Line line3 = new Line(CurveList[CurveList.Count - 1].EndPoint, CurveVertices[3]);
                line3.EntityData = "fbr1";
                CurveList.Add(line3);
            }
            else
            {
                Arc arc1 = new Arc(Plane.YZ, CurveVertices[CurveVertices.Count - 1], m_r1, 1.5 * Math.PI, 2 * Math.PI);
                arc1.RegenMode = regenType.CompileOnly;
                arc1.Regen(0.001);

                Line line3 = new Line(CurveList[CurveList.Count - 1].EndPoint, arc1.StartPoint);

                Point3D pr1 = new Point3D(arc1.Center[0], arc1.Center[1], arc1.Center.Z);
                // The half turn is about the world Z axis through the origin and negates X and Y.
                // The copied centre therefore lands on the -Y side when BoxMin.Y is zero, and its
                // arc spans π to 1.5π.
                pr1.TransformBy(new Rotation(Math.PI, Vector3D.AxisZ));
                m_arc4 = new Arc(Plane.YZ, pr1, m_r1, Math.PI, 1.5 * Math.PI);
                m_arc4.RegenMode = regenType.CompileOnly;
                m_arc4.Regen(0.001);

                line3.EntityData = "fbr1";
                CurveList.Add(line3);
                arc1.EntityData = "r1";
                CurveList.Add(arc1);
            }
        }

        /// <summary>
        /// Returns the last appended point, the R1 centre, when R1 is set, and otherwise the
        /// origin.
        /// </summary>
        private Point3D GetR1ReflectionPoint()
        {
            if (m_r1 != 0)
            {
                return CurveVertices[CurveVertices.Count - 1];
                
            }
            return new Point3D(0, 0, 0);
        }

        /// <summary>
        /// Starts the chain with the +Y web face from foot corner 1. With R2, the line stops where
        /// the fillet around the R2 centre begins, and the mirrored arc goes to m_arc3. WebEndPoint
        /// receives the end of whichever piece reaches the flange.
        /// </summary>
        private void AddFilletArcAtWebandFlangeIntersection()
        {
            if (m_r2 == 0)
            {
                Line line2 = new Line(CurveVertices[1], CurveVertices[2]);
                line2.EntityData = "dw2";
                CurveList.Add(line2);
                WebEndPoint = line2.EndPoint;
            }
            else
            {
                Arc arc1 = new Arc(Plane.YZ, GetArc2Point(), m_r2, Math.PI, 0.5 * Math.PI);
                arc1.RegenMode = regenType.CompileOnly;
                arc1.Regen(0.001);
 
                Point3D p = new Point3D(arc1.Center[0], arc1.Center[1], arc1.Center.Z); 
                p.TransformBy(new Rotation(Math.PI, Vector3D.AxisZ));
 
                m_arc3 = new Arc(Plane.YZ, p, m_r2, 0.5 * Math.PI, 0);
                m_arc3.RegenMode = regenType.CompileOnly;
                m_arc3.Regen(0.001);
 
                Line line2 = new Line(CurveVertices[1], arc1.StartPoint);
                line2.EntityData = "dw2";
                CurveList.Add(line2);
                arc1.EntityData = "r2";
                CurveList.Add(arc1);
                WebEndPoint = arc1.EndPoint;
            }
        }

        /// <summary>
        /// The R2 centre is second-to-last when R1 appended its centre after it, and last
        /// otherwise. AddFilletArcAtWebandFlangeIntersection calls this only when R2 is nonzero.
        /// </summary>
        protected virtual Point3D GetArc2Point()
        { 
            if (m_r1 != 0)
            {
                return CurveVertices[CurveVertices.Count - 2];
            }
            else if (m_r2 != 0)
            {
                return CurveVertices[CurveVertices.Count - 1];
            }
            return new Point3D(0, 0, 0);
        }

        /// <summary>
        /// Area and inertia come from the Vertices polygon, not from the outline points, but
        /// CurveVertices[6] is still read as the top centre.
        /// </summary>
        public override void Calculate()
        {
            if (Vertices != null)
            {
                AreaProperties areaProperties = new AreaProperties(Plane.YZ, Vertices);

                Area = areaProperties.Area;

                // GetPlateArea returns zero here, so UnSupportedLengthWeb equals Area unless a
                // derived class overrides it.
                UnSupportedLengthWeb = Area - GetPlateArea();

                if (ProfileType == StiffenerProfileType.FLAT || ProfileType == StiffenerProfileType.BTEE || ProfileType == StiffenerProfileType.UTEE)
                {
                    if (PlateThickness != 0)
                    {
                        // Each call lengthens the web again, and OffsetFlange and
                        // CorrosionOffsetFlange below use the lengthened value.
                        Web_Depth = Web_Depth + PlateThickness / 2;
                    }
                }

                OffsetFlange = Web_Depth * Web_Thickness;
                DistanceBetweenSupport = Point3D.Distance(BoxMin, CurveVertices[6]);
                areaProperties.GetResults(areaProperties.Area, areaProperties.Centroid, out _, out _, out _, out _, out _, out _, out _, out _, out double ia, out _, out MomentOfInertia moi);
                CentroidY = areaProperties.Centroid.Y;
                CentroidZ = areaProperties.Centroid.Z;
                Ixy = moi.Iy;
                Ixz = moi.Iz;
                Ixx = ia - areaProperties.Area * areaProperties.Centroid.Y * areaProperties.Centroid.Z;
                // Each inertia is divided by a distance from the centroid: to BoxMin.Z, to
                // BoxMax.Z, and for Iz to the farther Y edge. For example, Y bounds of -50 and 50
                // with centroid Y 2 use 52.
                Ix = Math.Abs(moi.Iy) / (areaProperties.Centroid.Z - BoxMin.Z);
                Iy = Math.Abs(moi.Iy) / (BoxMax.Z - areaProperties.Centroid.Z);
                Iz = Math.Abs(moi.Iz) / (Math.Max(BoxMax.Y - areaProperties.Centroid.Y, areaProperties.Centroid.Y - BoxMin.Y));
                CorrosionOffsetFlangeLeft = 0;

                // Non-flat profiles take the flange mid-thickness height, so depth 200 and
                // thickness 10 give 205. A zero flange thickness falls back to half the web depth.
                if (ProfileType == StiffenerProfileType.FLAT)
                {
                    CorrosionOffsetFlange = 0.5 * Web_Depth;
                }
                else
                {
                    if (Flange_Thickness != 0)
                    {
                        CorrosionOffsetFlange = Web_Depth + Flange_Thickness / 2;
                    }
                    else
                    {
                        CorrosionOffsetFlange = 0.5 * Web_Depth;
                    }
                }

                double[] values = new double[] { CurveVertices[6].X, CurveVertices[6].Y, CurveVertices[6].Z };
                CenterOfFlangeOverHang = values;
            }
        }

        protected virtual double GetPlateArea()
        {
            return 0; 
        }
        /// <summary>
        /// The polygon through points 1, 5, 6, 7 and 11 is a rectangle of Web_Thickness by
        /// Web_Depth + Flange_Thickness as ExtractDataPoint builds it. For example, 10 × (200 + 10)
        /// = 2100.
        /// </summary>
        protected virtual double GetWebArea()
        {
            List<Point3D> webVertices = new List<Point3D>(); 
             
            webVertices.Add(CurveVertices[1]);
            webVertices.Add(CurveVertices[5]); 
            webVertices.Add(CurveVertices[6]);
            webVertices.Add(CurveVertices[7]);
            webVertices.Add(CurveVertices[11]);
            webVertices.Add(CurveVertices[1]);

            AreaProperties areaProperties = new AreaProperties(Plane.YZ, webVertices); 
            
            return areaProperties.Area;
        }

        /// <summary>
        /// Both BoxMin and top-centre point 6 lie on the web centreline and are passed with a half
        /// turn of π.
        /// </summary>
        public override void FlangeRotation()
        {
            if(FlipFlangeRotation)
            {
                Rotate(Math.PI, BoxMin, CurveVertices[6]);
            }
        }

        /// <summary>
        /// The half turn uses Vertices[1] and Vertices[2] when Vertices has entries, and the web
        /// foot corners 1 and 11 otherwise.
        /// </summary>
        public override void WebRotation()
        {

            if (FlipWebRotation && Vertices.Count != 0)
            {
                Rotate(Math.PI, Vertices[1], Vertices[2]);
            }
            else if (FlipWebRotation && Vertices.Count == 0)
            {
                Rotate(Math.PI, CurveVertices[1], CurveVertices[11]);
            }
        } 
        #endregion

    }
}
