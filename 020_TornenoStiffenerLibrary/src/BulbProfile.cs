/*
 * Builds a stiffener cross-section as a closed outline of lines and arcs in the YZ plane and
 * derives its area, centroid, inertia and section moduli. ExtractDataPoint lays down eight key
 * points at fixed indices 0 to 7 of m_loadPoints, offset from m_P0. The CheckR methods append
 * fillet centres after those eight, and GetArc1Point and GetArc2Point pick among them by position
 * counted from the end of the list. BuildShapeUsingPoints then walks the points into CurveList,
 * tagging segments through EntityData. Calculate reads the resulting Vertices, so the points and
 * curves must be built before it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.StiffenerLibrary
{
    public partial class BulbProfile : Stiffener
    {      

        #region Init

        private double  m_tw, // Web Thickness
                        m_dw, // Web Depth
                        m_bf, // Flange Breadth
                        m_r1, 
                        m_r2, 
                        m_r3;

        /// <summary>
        /// Starts with m_P0 at the origin and empty point lists. ExtractDataPoint appends to
        /// m_loadPoints and expects the list to start empty, so indices 0 to 7 land on the intended
        /// points.
        /// </summary>
        public BulbProfile()
        {
            m_P0 = new Point3D(0, 0, 0);
            m_loadPoints = new List<Point3D>();
            m_extraLoadPoints = new List<Point3D>();
        }

        #endregion

        #region Public Properties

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

        public double R3
        {
            get
            {
                return m_r3;
            }

            set
            {
                m_r3 = value;
            }
        }
        #endregion

        #region Public Methods


        /// <summary>
        /// Each call subtracts again from m_h0 and m_z0, so the reduction builds up over repeated
        /// calls. The lengths m_l4, m_l7 and m_l10 are always recomputed from m_l3, m_l6 and m_l9.
        /// </summary>
        public override void ApplyCorrosion()
        {
            if (m_webCorrosion != 0)
            {
                m_h0 = m_h0 - m_webCorrosion;
                m_y0 = m_tf - m_webCorrosion / 2;
            }
            // When both corrosions are non-zero, this block overwrites the m_y0 set by the web
            // block. With m_tf = 10, web 1 and flange 2, m_y0 goes from 9.5 to 9.
            if (m_flangeCorrosion != 0)
            {
                m_z0 = m_z0 - m_flangeCorrosion / 2;
                m_y0 = m_tf - m_flangeCorrosion / 2;
            }
            if (m_l3 > 0)
            {
                m_l4 = Math.Max(0, m_l3 - m_flangeCorrosion / 2);
            }
            if (m_l6 > 0)
            {
                m_l7 = m_l6 + Math.Max(m_flangeCorrosion / 2, m_webCorrosion / 2);
            }
            // Takes the larger half-corrosion and clamps the result at zero. With m_l9 = 3, web 1
            // and flange 2, m_l10 = 3 − 1 = 2.
            if(m_l9 >0)
            {
                m_l10 = Math.Max(0, (m_l9 - Math.Max(m_flangeCorrosion / 2, m_webCorrosion / 2)));
            }
        }

        /// <summary>
        /// The indices matter to every other method. 0 is m_P0, 1 and 7 are the web ends at Z 0, 4
        /// and 6 are the same Y values at m_z0, 5 sits above m_P0 at m_z0, 3 is at Y h0/2 + tf, and
        /// 2 lies on the sloped face.
        /// </summary>
        public override void ExtractDataPoint()
        {
            if (m_P0 == null)
                m_P0 = new Point3D(0, 0, 0);

            m_loadPoints.Add(m_P0);
            m_loadPoints.Add(new Point3D(0, m_h0 / 2, 0) + m_P0);
            // The Z value uses tan(30°) ≈ 0.577. With m_tf = 10, m_l3 = 0 and m_z0 = 100, Z = 100
            // − 5.77 = 94.23. With m_l3 = 5, (10 + 5 + 8.66) × 0.577 = 13.66, giving 86.34.
            m_loadPoints.Add(new Point3D(0, m_h0/2, m_z0- (m_tf + m_l3 + m_l3/Math.Tan(Math.PI / 6)) * Math.Tan(Math.PI / 6)) + m_P0);
            m_loadPoints.Add(new Point3D(0, m_h0/2+m_tf, m_z0) + m_P0);
            m_loadPoints.Add(new Point3D(0, m_h0 / 2, m_z0) + m_P0);
            m_loadPoints.Add(new Point3D(0, 0, m_z0) + m_P0);
            m_loadPoints.Add(new Point3D(0, -m_h0 / 2, m_z0) + m_P0);
            m_loadPoints.Add(new Point3D(0, -m_h0 / 2, 0) + m_P0);

            InsertArcAt1stPoint();
            InsertArcAt2ndPoint();
            InsertArcAt3rdPoint();
            InsertArcAt4thPoint();

        }

        /// <summary>
        /// Appends the R3 fillet centre, offset from point 6 by +m_l9 in Y and −m_l9 in Z. Nothing
        /// is added when m_l9 is zero, which changes the list length that later lookups count from.
        /// </summary>
        protected virtual void CheckR3()
        {
            if (m_l9 != 0)
            {
                m_loadPoints.Add(new Point3D(m_loadPoints[6].X, m_loadPoints[6].Y + m_l9, m_loadPoints[6].Z - m_l9));
            }
        }

        /// <summary>
        /// Appends the R1 fillet centre, offset from point 3 by −m_l3 in both Y and Z.
        /// </summary>
        protected virtual void CheckR1()
        {
            if (m_l3 != 0)
            {
                m_loadPoints.Add(new Point3D(m_loadPoints[3].X, m_loadPoints[3].Y - m_l3, m_loadPoints[3].Z - m_l3));
            }

        }

        /// <summary>
        /// Appends the R2 fillet centre beside point 2. The Z drop is m_l6 × tan(30°), so it
        /// follows the same slope used for point 2.
        /// </summary>
        protected virtual void CheckR2()
        {
            if (m_l6 != 0)
            {
                m_loadPoints.Add(new Point3D(m_loadPoints[2].X, m_loadPoints[2].Y + m_l6, m_loadPoints[2].Z - m_l6 * Math.Tan(Math.PI / 6)));
            }
        }

        /// <summary>
        /// Lowers m_P0 and the web end points 1 and 7 by half of m_pt. Point3D is a class here, so
        /// these edits change the stored objects in place.
        /// </summary>
        public override void CheckPlate()
        {
            InsertCenterLine();

            // Index 0 was added as the m_P0 object itself, so this line also moves that list entry
            // as long as it still holds the same object.
            m_P0.Z -= (m_pt / 2);
            m_loadPoints[1].Z -= (m_pt / 2);
            m_loadPoints[7].Z -= (m_pt / 2);

        }

        /// <summary>
        /// Each new segment starts at the end point of the last curve in CurveList, which keeps the
        /// outline continuous. The order runs: web side 1 to 2 (or fillet r2), flange overhang to 3
        /// (or fillet r1), to point 4, then 5, the web overhang end (or fillet r3), and point 7.
        /// </summary>
        public override void BuildShapeUsingPoints()
        {
            if (m_extraLoadPoints.Count == 0) 
            {
                var pt01 = new Line(m_loadPoints[0], m_loadPoints[1]);
                CurveList.Add(pt01);
            }
            AddFilletArcAtWebandFlangeIntersection();
            AddFilletArcAtFlangeOverHangEnd();
            // The EntityData tags such as "fb1" and "dw1" label individual edges of the outline.
            Line pt41 = new Line(CurveList[CurveList.Count - 1].EndPoint, m_loadPoints[4]);
            pt41.EntityData = "fb1";
            CurveList.Add(pt41);
            
            Line pt45 = new Line(m_loadPoints[4], m_loadPoints[5]);
            CurveList.Add(pt45);
            AddFilletArcAtWebOverHangEnd();
            Line pt57 = new Line(CurveList[CurveList.Count - 1].EndPoint, m_loadPoints[7]);
            pt57.EntityData = "dw1";
            CurveList.Add(pt57);
            
            // With no extra points, the outline closes 7 → 0 and the 0 → 1 line starts it.
            // Otherwise 0 is skipped and the path runs through the extra points back to point 1.
            if (m_extraLoadPoints.Count == 0) 
            {
                var pt67 = new Line(m_loadPoints[7], m_loadPoints[0]);
                CurveList.Add(pt67);
                return;

            }
            else
            {
                // This branch reads indices 0 to 3, so m_extraLoadPoints must hold at least four
                // points whenever it is non-empty.
                var pt67 = new Line(m_loadPoints[7], m_extraLoadPoints[0]);
                pt67.EntityData = "pt1";
                CurveList.Add(pt67);
                var pt6Increase = new Line(m_extraLoadPoints[0], m_extraLoadPoints[1]);
                pt6Increase.EntityData = "pt2";
                CurveList.Add(pt6Increase);
                var pt6_61 = new Line(m_extraLoadPoints[1], m_extraLoadPoints[2]);
                pt6_61.EntityData = "pt3";
                CurveList.Add(pt6_61);
                var pt6_623 = new Line(m_extraLoadPoints[2], m_extraLoadPoints[3]);
                pt6_623.EntityData = "pt4";
                CurveList.Add(pt6_623);
                var pt623 = new Line(m_extraLoadPoints[3], m_loadPoints[1]);
                pt623.EntityData = "pt5";
                CurveList.Add(pt623);
            }
            
            
        }
        
        /// <summary>
        /// With m_l9 zero, a straight edge runs 5 → 6. Otherwise an arc of radius m_l9 spanning π/2
        /// to π is centred on the last entry of m_loadPoints, so that entry must be the one CheckR3
        /// appended.
        /// </summary>
        private void AddFilletArcAtWebOverHangEnd()
        {
            
            if (m_l9 == 0)
            {
                Line pt56;
                pt56 = new Line(m_loadPoints[5], m_loadPoints[6]);
                pt56.EntityData = "fb2";
                CurveList.Add(pt56);
            }
            else
            {
                Arc arc31 = new Arc(Plane.YZ, m_loadPoints[m_loadPoints.Count - 1], m_l9, Math.PI / 2, Math.PI);
                arc31.RegenMode = regenType.RegenAndCompile;
                arc31.Regen(0.001);
                Line pt53 = new Line(m_loadPoints[5], arc31.StartPoint);
                pt53.EntityData = "fb2";
                CurveList.Add(pt53);
                arc31.EntityData = "r3";
                CurveList.Add(arc31);
            }

        }

        /// <summary>
        /// Continues from whatever curve was added last. With m_l3 non-zero, it draws a line to the
        /// start of an arc of radius m_l3 around m_Arc2Point, from 300° to 450°, a 150° sweep.
        /// </summary>
        private void AddFilletArcAtFlangeOverHangEnd()
        {
            if (m_l3 == 0)
            {
                var pt34 = new Line(CurveList[CurveList.Count - 1].EndPoint, m_loadPoints[3]);
                CurveList.Add(pt34);
            }

            else
            {
                Arc arc1 = new Arc(Plane.YZ, m_Arc2Point, m_l3, 10 * Math.PI / 6, 5 * Math.PI / 2);
                arc1.RegenMode = regenType.RegenAndCompile;
                arc1.Regen(0.001);
                var pt34 = new Line(CurveList[CurveList.Count - 1].EndPoint, arc1.StartPoint);
                CurveList.Add(pt34);
                arc1.EntityData = "r1";
                CurveList.Add(arc1);
            }
        }

        /// <summary>
        /// Records in m_P2 where this stretch ends: point 2 when there is no fillet, otherwise the
        /// end point of the r2 arc.
        /// </summary>
        private void AddFilletArcAtWebandFlangeIntersection()
        {
            if (m_l6 == 0)
            {
                var pt12 = new Line(m_loadPoints[1], m_loadPoints[2]);
                pt12.EntityData = "dw2";
                CurveList.Add(pt12);
                m_P2 = pt12.EndPoint;
            }
            else
            {

                // The arc is regenerated at tolerance 0.001 before its StartPoint and EndPoint are
                // read.
                Arc arc2 = new Arc(Plane.YZ, m_Arc1Point, m_l6, Math.PI, 2 * Math.PI / 3);
                arc2.RegenMode = regenType.RegenAndCompile;
                arc2.Regen(0.001);
                var pt12 = new Line(m_loadPoints[1], arc2.StartPoint);
                pt12.EntityData = "dw2";
                CurveList.Add(pt12);
                arc2.EntityData = "r2";
                CurveList.Add(arc2);
                m_P2 = arc2.EndPoint;
            }
        }

        /// <summary>
        /// Counts back from the end of the list according to how many optional centres are present.
        /// With both m_l9 and m_l3 non-zero it returns the third-from-last entry. With only one of
        /// them it returns the second-from-last, with only m_l6 the last, and otherwise the origin.
        /// </summary>
        private Point3D GetArc2Point()
        {

            if (m_l9 != 0 && m_l3 != 0)
            {
                return m_loadPoints[m_loadPoints.Count - 3];
            }
            else if (m_l9 != 0 || m_l3 != 0)
            {
                return m_loadPoints[m_loadPoints.Count - 2];
            }
            else if (m_l6 != 0)
            {
                return m_loadPoints[m_loadPoints.Count - 1];
            }
            else
            {
                return new Point3D(0, 0, 0);
            }
        }

        /// <summary>
        /// Returns the second-from-last entry when m_l9 is non-zero, the last entry when only m_l3
        /// is non-zero, and the origin otherwise. m_l6 does not affect the choice.
        /// </summary>
        private Point3D GetArc1Point()
        {

            if (m_l9 != 0)
            {
                return m_loadPoints[m_loadPoints.Count - 2];
            }
            else if (m_l3 != 0)
            {
                return m_loadPoints[m_loadPoints.Count - 1];
            }
            else
            {
                return new Point3D(0, 0, 0);
            }

        }
        /// <summary>
        /// Does nothing while Vertices is null. All results come from the outline polygon through
        /// AreaProperties in the YZ plane.
        /// </summary>
        public override void Calculate()
        {
            if (Vertices != null)
            {
                var areaProperties = new AreaProperties(Plane.YZ, this.Vertices);

                Area = areaProperties.Area;
                m_S0 = m_z3 - m_tf;
                m_S1 = m_h0 - m_tf;
                m_S2 = Point3D.Distance(m_P0, m_loadPoints[5]);

                areaProperties.GetResults(areaProperties.Area, areaProperties.Centroid, out double x, out double y,
                            out double z, out double xx, out double yy,
                            out double zz, out double xy, out double zx, out double yz,
                            out MomentOfInertia worldInertia, out MomentOfInertia centroidInertia);

                m_centroid = areaProperties.Centroid.Y;
                m_centroidZ = areaProperties.Centroid.Z;

                m_inertiaY = centroidInertia.Iy;
                m_inertiaZ = centroidInertia.Iz;
                // Moves the product of inertia from the world origin to the centroid by
                // subtracting A·cy·cz.
                m_productOfInertia = yz - areaProperties.Area * areaProperties.Centroid.Y * areaProperties.Centroid.Z;

                // These are the moduli to the lower and upper Z extremes of the bounding box,
                // divided by each distance from the centroid.
                m_sectionModulus = (Math.Abs(centroidInertia.Iy) / (areaProperties.Centroid.Z - BoxMin.Z));
                m_sectionModulus2 = (Math.Abs(centroidInertia.Iy) / (BoxMax.Z - areaProperties.Centroid.Z));
                // Uses whichever Y extreme lies farther from the centroid, so the smaller modulus
                // results.
                m_sectionModulusY = (Math.Abs(centroidInertia.Iz) / Math.Max(BoxMax.Y - areaProperties.Centroid.Y,
                                                      areaProperties.Centroid.Y - BoxMin.Y));
                m_torsionConstant = 0;
                // With m_tf = 10, 10 × 0.577 / 3 = 1.92, so m_z0 = 100 gives 98.08.
                m_distCentroid = m_z0 - m_tf * Math.Tan(Math.PI / 6) / 3;
                
                double[] endPoint = new double[3] { m_loadPoints[5].X, m_loadPoints[5].Y, m_loadPoints[5].Z };
                m_endPointCoordinates = endPoint;

                
            }
        }


        protected virtual double GetPlateArea()
        {
            return 0;
        }

        /// <summary>
        /// Takes the area of the quadrilateral 1-4-6-7, with point 1 repeated to close the ring.
        /// </summary>
        protected virtual double GetWebArea()
        {
            List<Point3D> WebAreaPoints = new List<Point3D>();
            WebAreaPoints.Add(m_loadPoints[1]);
            WebAreaPoints.Add(m_loadPoints[4]);
            WebAreaPoints.Add(m_loadPoints[6]);
            WebAreaPoints.Add(m_loadPoints[7]);
            WebAreaPoints.Add(m_loadPoints[1]);
            AreaProperties propertiesWeb = new AreaProperties(Plane.YZ, WebAreaPoints);
            double WebArea = propertiesWeb.Area;
            if (m_l9 != 0)
            {
                // Removes the corner left outside a quarter circle of radius m_l9, which is l9² −
                // πl9²/4. For m_l9 = 4 that is 16 − 12.57 = 3.43.
                WebArea -= Math.Pow(m_l9, 2) - Math.PI / 4 * Math.Pow(m_l9, 2);
            }
            
            return WebArea;
            
        }

        /// <summary>
        /// Only acts when m_bMirror is set. It calls Rotate with angle π, m_P0 and point 5, and
        /// point 5 sits at m_z0 directly in line with m_P0.
        /// </summary>
        public override void FlangeRotation()
        {
            if (m_bMirror)
            {
                Rotate(Math.PI, m_P0, m_loadPoints[5]);
            }
        }
        /// <summary>
        /// Only acts when m_bSlot is set. The axis is extra point 1 minus extra point 2 when extra
        /// points exist, otherwise point 1 minus point 7.
        /// </summary>
        public override void WebRotation()
        {
            Vector3D usingAxis;
            if (m_bSlot && m_extraLoadPoints.Count > 0)
            {
                usingAxis = Vector3D.Subtract(m_extraLoadPoints[1], m_extraLoadPoints[2]);
                Rotate(Math.PI, usingAxis);
            }
            else if (m_bSlot && m_extraLoadPoints.Count == 0)
            {
                usingAxis = Vector3D.Subtract(m_loadPoints[1], m_loadPoints[7]);
                Rotate(Math.PI, usingAxis);
            }
        }
    }
        #endregion
}
