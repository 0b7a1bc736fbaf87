/*
 * Builds 2D drawing geometry in the world YZ plane: points are made with X = 0, Y as the
 * horizontal axis and Z as the vertical one, and each is offset by Rootpoint. Faces sit at Y =
 * ±DW/2, or ±L1/2 in the L1 variant, with the base line at Z = 0 and the base block below it down
 * to -BaseHeightBottom. Each Draw method reads the numeric fields, returns the lines, arcs and
 * splines it made as a new list, and appends any LinearDim or RadialDim it creates to the shared
 * Dimension list. Callers set the fields first; the draw methods never assign them, so dimensions
 * accumulate across calls. Two private helpers fit cubic splines and pick one of two intersection
 * points.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using devDept.Eyeshot.Entities;

namespace EndConnections
{
    public partial class EndConnection
    {
        /// <summary>
        /// Lengths of the base to the right (+Y) and left (-Y) of Rootpoint; DrawBase draws its
        /// base line from Y = -BaseLengthLeft to Y = +BaseLengthRight.
        /// </summary>
        private double m_baseLengthRight;
        private double m_baseLengthLeft;
        /// <summary>
        /// Depth of the base block below Z = 0; several methods also scale text offsets from it,
        /// such as dimensions placed BaseHeightBottom * 0.5 below the base line.
        /// </summary>
        private double m_baseHeightbottom;
        /// <summary>
        /// Read only by DrawECRight1 as the radius of the arc joining the points at heights H3 and
        /// H2; zero or less draws a straight line there instead.
        /// </summary>
        private double m_baseHeighttop;
        /// <summary>
        /// Added to every constructed point, so all geometry is placed relative to it; the draw
        /// methods add it without checking, so it has to be set before any of them runs.
        /// </summary>
        private Point3D m_rootpoint;
        /// <summary>
        /// Width between the two faces; the faces are drawn at Y = ±DW/2 relative to Rootpoint, and
        /// DW also scales several text offsets.
        /// </summary>
        private double m_dw;
        private double m_rh;
        private double m_lh;
        /// <summary>
        /// Height of the first corner on the right face; DrawDoubleline also extends its lines up
        /// to 1.1 times this value.
        /// </summary>
        private double m_hs;
        private double m_la;
        private double m_ha;
        private double m_h1;
        private double m_h2;
        private double m_ra;
        /// <summary>
        /// DrawECleftWithL1 draws its corner only when this is positive and writes this value as
        /// the text of that corner's dimension.
        /// </summary>
        private double m_lf;
        private double m_hf;
        private double m_rf;
        private double m_h3;
        private double m_h4;
        /// <summary>
        /// Zero selects the spline top in DrawTopline; otherwise it is the inset of the thick top
        /// line and of the top point in DrawECleftWithL1.
        /// </summary>
        private double m_hb;
        private double m_r1;
        private double m_l1;
        private double m_l2;
        private double m_l3;
        /// <summary>
        /// Non-zero switches DrawECRight to its offset-arc layout and makes DrawECRight1 draw only
        /// the HS dimension.
        /// </summary>
        private double m_d1;
        
        /// <summary>
        /// Passed as the text height to every dimension created here, and doubled in DrawBase to
        /// size the dash pattern of its center line.
        /// </summary>
        private double m_dimensionFont;


        private bool m_flip;

        /// <summary>
        /// Collects every dimension the draw methods create; nothing here clears it, so calling a
        /// draw method twice adds its dimensions twice.
        /// </summary>
        private List<Dimension> m_dimension;

        /// <summary>
        /// Only the dimension list is created, so the draw methods can append to it at once;
        /// numeric fields start at 0 and Rootpoint at null until set.
        /// </summary>
        public EndConnection()
        {
            this.m_dimension = new List<Dimension>();
        }
        
        #region Getter and Setter
        public double BaseLengthRight
        {
            get { return this.m_baseLengthRight; }
            set { this.m_baseLengthRight = value; }
        }
        public double BaseLengthLeft
        {
            get { return this.m_baseLengthLeft; }
            set { this.m_baseLengthLeft = value; }
        }
        public double BaseHeightBottom
        {
            get { return this.m_baseHeightbottom; }
            set { this.m_baseHeightbottom = value; }
        }
        public double BaseHeightTop
        {
            get { return this.m_baseHeighttop; }
            set { this.m_baseHeighttop = value; }
        }
        public Point3D Rootpoint
        {
            get { return this.m_rootpoint; }
            set { this.m_rootpoint = value; }
        }
        public double DW
        {
            get { return this.m_dw; }
            set { this.m_dw = value; }
        }
        public double RightHeight
        {
            get { return this.m_rh; }
            set { this.m_rh = value; }
        }
        public double LeftHeight
        {
            get { return this.m_lh; }
            set { this.m_lh = value; }
        }
        public double HS
        {
            get { return this.m_hs; }
            set { this.m_hs = value; }
        }
        public double LA
        {
            get { return this.m_la; }
            set { this.m_la = value; }
        }
        public double HA
        {
            get { return this.m_ha; }
            set { this.m_ha = value; }
        }
        public double H1
        {
            get { return this.m_h1; }
            set { this.m_h1 = value; }
        }
        public double H2
        {
            get { return this.m_h2; }
            set { this.m_h2 = value; }
        }
        public double RA
        {
            get { return this.m_ra; }
            set { this.m_ra = value; }
        }
        public double LF
        {
            get { return this.m_lf; }
            set { this.m_lf = value; }
        }
        public double HF
        {
            get { return this.m_hf; }
            set { this.m_hf = value; }
        }
        public double RF
        {
            get { return this.m_rf; }
            set { this.m_rf = value; }
        }
        public double H3
        {
            get { return this.m_h3; }
            set { this.m_h3 = value; }
        }
        public double H4
        {
            get { return this.m_h4; }
            set { this.m_h4 = value; }
        }
        public double HB
        {
            get { return this.m_hb; }
            set { this.m_hb = value; }
        }
        public double R1
        {
            get { return this.m_r1; }
            set { this.m_r1 = value; }
        }
        public double L1
        {
            get { return this.m_l1; }
            set { this.m_l1 = value; }
        }
        public double L2
        {
            get { return this.m_l2; }
            set { this.m_l2 = value; }
        }
        public double L3
        {
            get { return this.m_l3; }
            set { this.m_l3 = value; }
        }
        public double D1
        {
            get { return this.m_d1; }
            set { this.m_d1 = value; }
        }
        public double DimensionFont
        {
            get { return this.m_dimensionFont; }
            set { this.m_dimensionFont = value; }
        }
        public bool Flip
        {
            get { return this.m_flip; }
            set { this.m_flip = value; }
        }
        /// <summary>
        /// The getter hands out the live list, and assigning a new list changes where later draw
        /// calls append.
        /// </summary>
        public List<Dimension> Dimension
        {
            get { return this.m_dimension; }
            set { this.m_dimension = value; }
        }
        #endregion

        #region Function
        /// <summary>
        /// Draws the base strip between Y = -BaseLengthLeft and Y = +BaseLengthRight: the base line
        /// at Z = 0, a bottom line at Z = -BaseHeightBottom, thin lines at 10% and 90% of that
        /// depth, and an S-shaped break curve at each end. The two thin lines are clipped so they
        /// end on the break curves. Returns six entities and adds no dimensions.
        /// </summary>
        public List<Entity> DrawBase()
        {
            List<Entity> entityList = new List<Entity>();

            Line baseline = new Line(new Point3D(0, -this.m_baseLengthLeft, 0) + this.m_rootpoint, new Point3D(0, this.m_baseLengthRight, 0) + this.m_rootpoint);

            // add center Line
            float dChainDistance = ((float)this.m_dimensionFont) * 2;
            // Copy of the base line moved down by 10% of the base depth; BaseHeightBottom = 50
            // puts it at Z = -5 relative to Rootpoint.
            Line centerLine = (Line)baseline.Clone();
            centerLine.LineWeight = 1;
            centerLine.Translate(0.0, 0.0, -this.m_baseHeightbottom * 0.1);
            centerLine.LineTypeMethod = colorMethodType.byEntity;
            // Dash pattern scaled from the font: DimensionFont = 2.5 gives a chain distance of 5
            // and a pattern of 5, -1, 1, -1 (long dash, gap, short dash, gap).
            centerLine.LineTypePattern = new float[] { dChainDistance, -dChainDistance * 0.2f, dChainDistance * 0.2f, -dChainDistance * 0.2f };

            Line bottomCenterLine = new Line(new Point3D(0, -this.m_baseLengthLeft, -this.m_baseHeightbottom) + this.m_rootpoint, new Point3D(0, this.m_baseLengthRight, -this.m_baseHeightbottom) + this.m_rootpoint);

            // Copy of the bottom line raised by 10% of the depth, so it sits at Z = -0.9 *
            // BaseHeightBottom; unlike centerLine it gets no dash pattern of its own.
            Line topCenterline = (Line)bottomCenterLine.Clone();
            topCenterline.LineWeight = 1;
            topCenterline.Translate(0.0, 0.0, this.m_baseHeightbottom * 0.1);
            topCenterline.LineTypeMethod = colorMethodType.byEntity;

            // End points of the two thin lines, at Y = +BaseLengthRight, are taken before clipping
            // so the break curve passes exactly through them.
            Point3D splinePoint1 = (Point3D)centerLine.EndPoint.Clone();
            Point3D splinePoint2 = (Point3D)topCenterline.EndPoint.Clone();

            List<Point3D> list = new List<Point3D>();

            // Break curve points run from the bottom edge up to the base line, bowing out to 103%
            // and in to 97% of BaseLengthRight; with BaseLengthRight = 100 and BaseHeightBottom =
            // 60 the bulges sit at (Y 103, Z -40) and (Y 97, Z -15).
            list.Add(new Point3D(0, this.m_baseLengthRight, -this.m_baseHeightbottom) + m_rootpoint);
            list.Add(splinePoint2);

            list.Add(new Point3D(0, this.m_baseLengthRight * 1.03, -this.m_baseHeightbottom * 2 / 3) + m_rootpoint);

            list.Add(new Point3D(0, this.m_baseLengthRight, -this.m_baseHeightbottom / 2) + m_rootpoint);

            list.Add(new Point3D(0, this.m_baseLengthRight * 0.97, -this.m_baseHeightbottom / 4) + m_rootpoint);
            list.Add(splinePoint1);

            list.Add(new Point3D(0, this.m_baseLengthRight, 0) + m_rootpoint);

            // A cubic spline through the seven points in this order gives the S-shaped break line
            // at the right end.
            Curve curve = this.CreateSpline(list);

            Curve translatedCurve = curve.Clone() as Curve;
            // Shifting by the whole base length moves the right break curve to the left end: a
            // point at Y = +100 with BaseLengthLeft = 80 lands at Y = -80.
            translatedCurve.Translate(0, -(m_baseLengthLeft + this.m_baseLengthRight), 0);

            Line extend = centerLine.Clone() as Line;
            // Doubling the length about the midpoint extends the line by half its length past each
            // end, so it reaches across the bulging parts of both break curves before the
            // intersections are taken.
            extend.Scale(extend.MidPoint, 2);

            Point3D[] darray;
            // The crossing with the left curve becomes the end point and the one with the right
            // curve the start point, so the clipped line runs from right to left; taking index 0
            // requires each crossing to exist.
            darray = Curve.Intersection(extend, translatedCurve);
            centerLine.EndPoint = darray[0];
            darray = Curve.Intersection(extend, curve);
            centerLine.StartPoint = darray[0];

            // Same clipping for the thin line at 90% depth.
            Line extend1 = topCenterline.Clone() as Line;
            extend1.Scale(extend1.MidPoint, 2);
            Point3D[] darray1;
            darray1 = Curve.Intersection(extend1, translatedCurve);
            topCenterline.EndPoint = darray1[0];
            darray1 = Curve.Intersection(extend1, curve);
            topCenterline.StartPoint = darray1[0];


            entityList.Add(bottomCenterLine);
            entityList.Add(topCenterline);
            entityList.Add(baseline);
            entityList.Add(centerLine);

            entityList.Add(translatedCurve);
            entityList.Add(curve);

            return entityList;
        }
        /// <summary>
        /// Draws the left side at Y = -DW/2: the face line from Z = RightHeight down to 0 and, when
        /// LeftHeight is non-zero, a second face HF further left with height LeftHeight,
        /// dimensioned for that height and for the HF gap. Further blocks add an HA by LA ledge
        /// when HA, LA and HF are all non-zero, and an RF arc when RF and HF are non-zero. Only
        /// entities are returned; dimensions go to the shared list.
        /// </summary>
        public List<Entity> DrawECleftWithDW()
        {
            List<Entity> entityList = new List<Entity>();

            // By the code, bottompoint is the upper end at Z = RightHeight and toppoint the foot
            // on the base line.
            Point3D bottompoint = new Point3D(0, -m_dw / 2, m_rh) + m_rootpoint;
            Point3D toppoint = new Point3D(0, -m_dw / 2, 0) + m_rootpoint;
            Line line = new Line(bottompoint, toppoint);
            entityList.Add(line);

            // With LeftHeight zero only the single face line is returned and no dimension is
            // added.
            if (this.m_lh != 0)
            {
                Point3D bottompoint2 = new Point3D(0, -m_dw / 2 - m_hf, m_lh) + m_rootpoint;
                Point3D toppoint2 = new Point3D(0, -m_dw / 2 - m_hf, 0) + m_rootpoint;
                Line line2 = new Line(bottompoint2, toppoint2);
                entityList.Add(line2);

                Plane linearDimPlane = Plane.YZ;
                // The dimension plane is turned about X by the direction of the measured segment;
                // for LeftHeight > 0 the segment points up, atan2 gives pi/2, and the dimension
                // measures along Z.
                linearDimPlane.Rotate(Math.Atan2(bottompoint2.Z - toppoint2.Z, bottompoint2.Y - toppoint2.Y), Vector3D.AxisX, Point3D.Origin);
                Point3D linearDimInsertionP1 = (bottompoint2 + toppoint2) / 2;
                // Text is pushed 20% of DW to the left of the line; DW = 200 moves it 40 units.
                linearDimInsertionP1.Y -= m_dw * 0.2;
                Point3D ldImpP = bottompoint2.Clone() as Point3D;
                Point3D ldImpP1 = toppoint2.Clone() as Point3D;
                LinearDim dim = new LinearDim(linearDimPlane, ldImpP, ldImpP1, linearDimInsertionP1, DimensionFont);
                m_dimension.Add(dim);

                Plane linearDimPlane1 = Plane.YZ;
                // toppoint and toppoint2 both lie at Z = 0, so the angle is 0 when HF > 0 and this
                // plane measures the horizontal gap HF; it is reused below for the HA dimension.
                linearDimPlane1.Rotate(Math.Atan2(toppoint.Z - toppoint2.Z, toppoint.Y - toppoint2.Y), Vector3D.AxisX, Point3D.Origin);
                Point3D linearDimInsertionP11 = (toppoint + toppoint2) / 2;
                linearDimInsertionP11.Z -= m_baseHeightbottom * 0.5;
                Point3D bp = toppoint.Clone() as Point3D;
                LinearDim dim1 = new LinearDim(linearDimPlane1, bp, ldImpP1, linearDimInsertionP11, DimensionFont);
                m_dimension.Add(dim1);

                if (this.m_ha != 0 && this.m_la != 0 && this.m_hf != 0)
                {
                    // Horizontal ledge at height LA running HA to the left of the face, then a
                    // line from its outer end to the top of the second face at LeftHeight.
                    Point3D bottompoint3 = new Point3D(0, -m_dw / 2, this.m_la) + m_rootpoint;
                    Point3D toppoint3 = new Point3D(0, -m_dw / 2 - m_ha, this.m_la) + m_rootpoint;
                    Line line3 = new Line(bottompoint3, toppoint3);
                    Line line4 = new Line(toppoint3, bottompoint2);
                    Line centerline2 = line.Clone() as Line;
                    // Dashed copy of the face line shifted right by 10% of the half-width, so DW =
                    // 200 gives 10 units.
                    centerline2.Translate(0.0, m_dw / 2 * 0.1, 0.0);
                    centerline2.LineTypeMethod = colorMethodType.byEntity;
                    centerline2.LineTypePattern = new float[] { 5, -1.5f, 1.5f, -1.5f };

                    entityList.Add(line3);
                    entityList.Add(line4);
                    entityList.Add(centerline2);

                    Point3D insertPoint1 = (bottompoint3 + toppoint3) / 2;
                    insertPoint1.Z += this.m_rh * 0.1;
                    Point3D ldImpP2 = bottompoint3.Clone() as Point3D;
                    Point3D ldImpP3 = toppoint3.Clone() as Point3D;
                    // dim2 measures the ledge length HA in the horizontal plane; dim3 uses the
                    // vertical plane between the foot of the second face and the ledge end, so it
                    // shows the height LA.
                    LinearDim dim2 = new LinearDim(linearDimPlane1, ldImpP2, ldImpP3, insertPoint1, DimensionFont);
                    m_dimension.Add(dim2);

                    Point3D insertPoint2 = (toppoint2 + toppoint3) / 2;
                    insertPoint2.Y -= this.m_dw * 0.8;
                    LinearDim dim3 = new LinearDim(linearDimPlane, ldImpP1, ldImpP3, insertPoint2, DimensionFont);
                    m_dimension.Add(dim3);
                }

                if (this.m_rf != 0 && this.m_hf != 0)
                {

                    // Circle of radius RF whose centre lies RF left of the first face and RF above
                    // LeftHeight.
                    Circle circle = new Circle(Plane.YZ, new Point3D(0, -m_dw / 2 - m_rf, m_lh + m_rf) + m_rootpoint, this.m_rf);
                    Point3D[] faces = { new Point3D(), new Point3D() };
                    // The circle is cut with a vertical segment rising RF from the foot of the
                    // second face, and Comparepoints keeps the lower crossing or the only one. The
                    // circle is then lowered by that point's distance from the foot, which brings
                    // the point onto the foot when it lies above it.
                    CompositeCurve.IntersectionLineCircle(new Line(toppoint2, new Point3D(toppoint2.X, toppoint2.Y, (toppoint2.Z + m_rf))), circle, Plane.YZ, out faces[0], out faces[1]);
                    double ptcLength = Comparepoints(faces[0], faces[1]).DistanceTo(toppoint2);
                    circle.Translate(0, 0, -ptcLength);
                    Point3D[] faces2 = { new Point3D(), new Point3D() };
                    // The moved circle is cut with the first face line; the lower crossing becomes
                    // the arc's start, and the arc ends at the foot of the second face.
                    CompositeCurve.IntersectionLineCircle(line, circle, Plane.YZ, out faces2[0], out faces2[1]);

                    // gia tri cung phan dung
                    Point3D tmpPt1 = Comparepoints(faces2[0], faces2[1]);

                    Arc arc = new Arc(Plane.YZ, circle.Center, this.m_rf, tmpPt1, toppoint2, true);
                    entityList.Add(arc);

                    Arc dimensionArc = arc.Clone() as Arc;
                    // Radius dimension on a clone of the arc, labelled at the arc's midpoint and
                    // drawn without a center mark.
                    RadialDim radial = new RadialDim(dimensionArc, dimensionArc.MidPoint, DimensionFont);
                    radial.CenterMarkSize = 0;
                    radial.TextPrefix = " ";
                    m_dimension.Add(radial);

                    if (arc != null)
                    {
                        // The full face line is replaced by a solid part from Z = RightHeight to
                        // the arc's end point and a dashed part from there down to the base line.
                        Line lineCompare = new Line(bottompoint, arc.EndPoint);
                        entityList.Add(lineCompare);
                        Line lineCompare1 = new Line(arc.EndPoint, toppoint);
                        lineCompare1.LineTypeMethod = colorMethodType.byEntity;
                        lineCompare1.LineTypePattern = new float[] { 5, -1.5f, 1.5f, -1.5f };
                        entityList.Remove(line);
                        entityList.Add(lineCompare1);
                    }
                }
            }

            return entityList;
        }
        /// <summary>
        /// Draws an open narrow rectangle just right of the face at Y = DW/2: up from Z = -0.9 *
        /// BaseHeightBottom to Z = 1.1 * HS, across by 5% of DW, and back down. With DW = 200, HS =
        /// 40 and BaseHeightBottom = 50 the lines run from (100, -45) up to (100, 44), across to
        /// (110, 44) and down to (110, -45).
        /// </summary>
        public List<Entity> DrawDoubleline()
        {
            List<Entity> entityList = new List<Entity>();
            Point3D point0 = new Point3D(0, this.m_dw / 2, -this.m_baseHeightbottom * 0.9) + this.m_rootpoint;
            Point3D point1 = new Point3D(0, this.m_dw / 2, this.m_hs * 1.1) + this.m_rootpoint;
            Point3D point2 = new Point3D(0, this.m_dw / 2 + this.m_dw / 2 * 0.1, this.m_hs * 1.1) + this.m_rootpoint;
            Point3D point3 = new Point3D(0, this.m_dw / 2 + this.m_dw / 2 * 0.1, -this.m_baseHeightbottom * 0.9) + this.m_rootpoint;
            Line line1 = new Line(point0, point1);
            Line line2 = new Line(point1, point2);
            Line line3 = new Line(point2, point3);
            entityList.Add(line1);
            entityList.Add(line2);
            entityList.Add(line3);
            return entityList;
        }
        /// <summary>
        /// Single line of weight 4 on the face Y = DW/2 inside the base block, from 80% to 11.5% of
        /// BaseHeightBottom below the base line; BaseHeightBottom = 50 gives Z = -40 to Z = -5.75.
        /// </summary>
        public List<Entity> DrawThickline()
        {
            List<Entity> entityList = new List<Entity>();
            Point3D point0 = new Point3D(0, this.m_dw / 2, -this.m_baseHeightbottom * 0.8) + this.m_rootpoint;
            Point3D point1 = new Point3D(0, this.m_dw / 2, -this.m_baseHeightbottom * 0.115) + this.m_rootpoint;
            Line line1 = new Line(point0, point1);
            line1.LineWeightMethod = colorMethodType.byEntity;
            line1.LineWeight = 4f;

            entityList.Add(line1);

            return entityList;
        }
        /// <summary>
        /// Draws the top edge at Z = RightHeight and adds one dimension on every path: with HB
        /// zero, a sagging spline across the full width with a DW dimension; otherwise a thick line
        /// from the right face inward with an HB dimension.
        /// </summary>
        public List<Entity> DrawTopline()
        {
            List<Entity> entityList = new List<Entity>();

            Plane linearDimPlane = Plane.YZ;
            LinearDim dim = null;
            if (this.m_hb == 0)
            {
                List<Point3D> list = new List<Point3D>();

                Point3D topPoint1 = new Point3D(0, this.m_dw / 2, this.m_rh) + m_rootpoint;
                Point3D bottomPoint1 = new Point3D(0, -this.m_dw / 2, this.m_rh) + m_rootpoint;
                list.Add(topPoint1);

                // Inner points at 99% and -90% of the half-width and at Y = 0, where the curve
                // dips to 95% of RightHeight; RightHeight = 80 gives a low point at Z = 76.
                list.Add(new Point3D(0, this.m_dw / 2 - (this.m_dw / 2) * 0.01, this.m_rh) + m_rootpoint);

                list.Add(new Point3D(0, 0, this.m_rh * 0.95) + m_rootpoint);

                list.Add(new Point3D(0, -this.m_dw / 2 + (this.m_dw / 2) * 0.1, this.m_rh) + m_rootpoint);

                list.Add(bottomPoint1);

                Curve spline1 = this.CreateSpline(list);
                entityList.Add(spline1);

                // Both ends share Z, so the angle is 0 for DW > 0 and the dimension measures DW
                // horizontally, placed RightHeight / 6 below the top.
                linearDimPlane.Rotate(Math.Atan2(topPoint1.Z - bottomPoint1.Z, topPoint1.Y - bottomPoint1.Y), Vector3D.AxisX, Point3D.Origin);
                Point3D linearDimInsertionP3 = (bottomPoint1 + topPoint1) / 2;
                linearDimInsertionP3.Z -= this.m_rh / 6;

                dim = new LinearDim(linearDimPlane, topPoint1, bottomPoint1, linearDimInsertionP3, DimensionFont);
            }
            else
            {
                Point3D topPoint2 = new Point3D(0, this.m_dw / 2, this.m_rh) + m_rootpoint;
                Point3D bottomPoint2 = null;
                // The thick line ends 80% of |DW/2 - HB| further left than Y = DW/2 - HB; DW = 200
                // and HB = 30 give 100 - 30 - 0.8 * 70 = 14. When HB equals DW/2 that distance is
                // zero, so the end is set 10% of HB left of centre instead, and HB = 100 gives Y =
                // -10.
                if (Math.Abs(this.m_dw / 2 - this.m_hb) > 0)
                {
                    bottomPoint2 = new Point3D(0, this.m_dw / 2 - this.m_hb - Math.Abs(this.m_dw / 2 - this.m_hb) * 0.8, this.m_rh) + m_rootpoint;
                }
                else
                {
                    bottomPoint2 = new Point3D(0, -(this.m_hb * 0.1), this.m_rh) + m_rootpoint;
                }

                Line line1 = new Line(topPoint2, bottomPoint2);
                line1.LineWeightMethod = colorMethodType.byEntity;
                line1.LineWeight = 4f;
                entityList.Add(line1);


                // HB dimension from the face to Y = DW/2 - HB, placed RightHeight / 9 above the
                // top.
                Point3D topPoint1 = new Point3D(0, this.m_dw / 2 - this.m_hb, this.m_rh) + m_rootpoint;
                linearDimPlane.Rotate(Math.Atan2(topPoint2.Z - topPoint1.Z, topPoint2.Y - topPoint1.Y), Vector3D.AxisX, Point3D.Origin);
                Point3D linearDimInsertionP3 = (topPoint2 + topPoint1) / 2;
                linearDimInsertionP3.Z += this.m_rh / 9;

                dim = new LinearDim(linearDimPlane, topPoint2, topPoint1, linearDimInsertionP3, DimensionFont);
            }

            m_dimension.Add(dim);

            return entityList;
        }
        /// <summary>
        /// Draws the left side using L1 for the width, with its left face at Y = -L1/2. It adds a
        /// width dimension, an optional face of height LeftHeight, an optional L2 base segment with
        /// an RF fillet, and an optional LF corner made of a line and an arc. The branches are
        /// independent, so several can add entities in one call; dimensions go to the shared list.
        /// </summary>
        public List<Entity> DrawECleftWithL1()
        {
            List<Entity> entityList = new List<Entity>();

            // bottompoint is at the top, Z = RightHeight, HB inward from L1/2; the dimension below
            // runs from Y = DW/2 to -L1/2, i.e. DW/2 + L1/2, which equals L1 when DW = L1.
            Point3D bottompoint = new Point3D(0, this.m_l1 / 2 - this.m_hb, this.m_rh) + this.m_rootpoint;
            Point3D toppoint = new Point3D(0, this.m_dw / 2, 0) + m_rootpoint;
            Point3D midpoint = new Point3D(0, -(this.m_l1 / 2), 0) + m_rootpoint;
            Plane linearDimPlane = Plane.YZ;
            linearDimPlane.Rotate(Math.Atan2(toppoint.Z - midpoint.Z, toppoint.Y - midpoint.Y), Vector3D.AxisX, Point3D.Origin);
            Point3D linearDimInsertionP1 = (toppoint + midpoint) / 2;
            linearDimInsertionP1.Z -= this.m_baseHeightbottom * 0.5;
            LinearDim dim = new LinearDim(linearDimPlane, toppoint, midpoint, linearDimInsertionP1, DimensionFont);
            m_dimension.Add(dim);

            Point3D midPtLine1 = null;
            // Set before the branches so the LF block can use the point at (-L1/2, LeftHeight)
            // even when LeftHeight is not positive and no face line is drawn.
            Point3D midPtLine2 = new Point3D(0, -this.m_l1 / 2, this.m_lh) + m_rootpoint;

            // Without L2 and LF the side is a single slanted line from the top point down to the
            // base at Y = -L1/2.
            if (this.m_l2 == 0 && this.m_lf == 0)
            {
                Point3D point3 = new Point3D(0, -this.m_l1 / 2, 0) + this.m_rootpoint;
                Line line2 = new Line(bottompoint, point3);
                entityList.Add(line2);
            }
            if (this.m_lh > 0)
            {
                midPtLine1 = new Point3D(0, -this.m_l1 / 2, 0) + m_rootpoint;
                midPtLine2 = new Point3D(0, -this.m_l1 / 2, this.m_lh) + m_rootpoint;
                Line midLine = new Line(midPtLine1, midPtLine2);
                entityList.Add(midLine);
                Plane linearDimPlane1 = Plane.YZ;
                linearDimPlane1.Rotate(Math.Atan2(midPtLine1.Z - midPtLine2.Z, midPtLine1.Y - midPtLine2.Y), Vector3D.AxisX, Point3D.Origin);
                Point3D linearDimInsertionP2 = (midPtLine1 + midPtLine2) / 2;
                // Text offset to the left by 10% of L1.
                linearDimInsertionP2.Y -= this.m_l1 * 0.1;
                LinearDim dim1 = new LinearDim(linearDimPlane1, midPtLine1, midPtLine2, linearDimInsertionP2, DimensionFont);
                m_dimension.Add(dim1);
            }

            if (this.m_l2 > 0 && this.m_rf > 0)
            {
                Point3D midPtLine3;
                Point3D point3;
                // With L3 positive the base segment starts RA short of L1/2, otherwise at L1/2;
                // either way it ends at Y = L1/2 - L2, so L1 = 200 and L2 = 60 give Y = 40.
                if (this.m_l3 > 0)
                {
                    midPtLine3 = new Point3D(0, this.m_l1 / 2 - this.m_ra, 0) + m_rootpoint;
                    point3 = new Point3D(0, this.m_l1 / 2 - this.m_l2, 0) + m_rootpoint;
                    Line line2 = new Line(midPtLine3, point3);
                    entityList.Add(line2);
                }
                else
                {
                    midPtLine3 = new Point3D(0, this.m_l1 / 2, 0) + m_rootpoint;
                    point3 = new Point3D(0, this.m_l1 / 2 - this.m_l2, 0) + m_rootpoint;
                    Line line2 = new Line(midPtLine3, point3);
                    entityList.Add(line2);
                }

                Plane linearDimPlane2 = Plane.YZ;
                linearDimPlane2.Rotate(Math.Atan2(midPtLine3.Z - point3.Z, midPtLine3.Y - point3.Y), Vector3D.AxisX, Point3D.Origin);
                Point3D linearDimInsertionP3 = (midPtLine3 + point3) / 2;
                linearDimInsertionP3.Z -= this.m_baseHeightbottom * 0.25;
                LinearDim dim2 = new LinearDim(linearDimPlane2, midPtLine3, point3, linearDimInsertionP3, DimensionFont);
                m_dimension.Add(dim2);
                // line3 slants from the top point to the end of the base segment, and line4 runs
                // horizontally at LeftHeight from the left face to Y = 0; the fillet of radius RF
                // is fitted between them.
                Line line3 = new Line(bottompoint, point3);
                // midPtLine2 is the point on the left face at height LH.
                Line line4 = new Line(midPtLine2, new Point3D(0, 0, this.m_lh) + m_rootpoint);
                entityList.Add(line3);
                entityList.Add(line4);

                Curve.Intersection(line3, line4);

                // The fillet arc and its radius dimension are added only when Curve.Fillet reports
                // success.
                if (Curve.Fillet(line3, line4, this.m_rf, true, false, true, true, out Arc arc))
                {
                    entityList.Add(arc);

                    Arc dimensionArc = arc.Clone() as Arc;
                    RadialDim radial = new RadialDim(dimensionArc, dimensionArc.MidPoint, DimensionFont);
                    radial.InsertionPoint.TransformBy(new Rotation(Math.PI, dimensionArc.EndPoint, dimensionArc.StartPoint));

                    // The dimension is turned half a turn about the line from the arc's midpoint
                    // to the midpoint of its chord; a half turn about an axis lying in the drawing
                    // plane mirrors in-plane points across that axis, here the arc's line of
                    // symmetry, so the label lands at the mirrored spot on the same arc.
                    Point3D midPointArc = new Point3D((dimensionArc.StartPoint.X + dimensionArc.EndPoint.X) / 2, (dimensionArc.StartPoint.Y + dimensionArc.EndPoint.Y) / 2, (dimensionArc.StartPoint.Z + dimensionArc.EndPoint.Z) / 2);
                    Vector3D axisRotation = new Vector3D(dimensionArc.MidPoint, midPointArc);
                    radial.TransformBy(new Rotation(Math.PI, axisRotation, midPointArc));
                    radial.CenterMarkSize = 0;
                    radial.TextPrefix = "";

                    m_dimension.Add(radial);
                }
                // The dashed line from the arc start to the base-segment end is drawn only when
                // the fillet produced an arc.
                if (arc != null)
                {
                    Line arcOffset = new Line(arc.StartPoint, point3);
                    arcOffset.LineTypeMethod = colorMethodType.byEntity;
                    arcOffset.LineWeight = 1;
                    arcOffset.LineTypePattern = new float[] { 5, -1.5f, 1.5f, -1.5f };
                    entityList.Add(arcOffset);
                }
            }

            // midPtLine2 is the point on the left face at height LH.
            if (this.m_lf > 0)
            {
                // LF corner: a short horizontal line at LeftHeight from the left face to 10% of
                // the half-width inward (L1 = 200 gives Y = -100 to -90), then line6 from there to
                // the top point.
                Line line5 = new Line(midPtLine2, new Point3D(0, -(this.m_l1 / 2) + (this.m_l1 / 2) * 0.1, this.m_lh) + m_rootpoint);
                entityList.Add(line5);

                Line line6 = new Line(new Point3D(0, -(this.m_l1 / 2) + (this.m_l1 / 2) * 0.1, this.m_lh) + m_rootpoint, bottompoint);
                // The arc is centred at parameter HS/4 along line6 with radius HS/4 and runs from
                // line6's start to the point at parameter HS/2; line6 is trimmed at that second
                // point.
                Point3D pointline61 = line6.PointAt(this.m_hs / 4);
                Point3D pointline62 = line6.PointAt(this.m_hs / 2);

                Arc arc = new Arc(Plane.YZ, pointline61, this.m_hs / 4, line6.StartPoint, pointline62, false);
                line6.TrimBy(pointline62, true);
                entityList.Add(line6);
                entityList.Add(arc);

                double lengthArc = arc.Length();
                Plane linearDimPlane1 = Plane.YZ;
                arc.PointAt(lengthArc / 2);
                Point3D linearDimInsertionP1x = (toppoint + arc.MidPoint) / 2;
                linearDimInsertionP1x.Z += this.m_rh / 2;
                // Measured from the face foot at Y = DW/2 to the arc midpoint in the unrotated YZ
                // plane and placed RightHeight / 2 higher, but its text shows the LF value instead
                // of the measured distance.
                LinearDim dim1 = new LinearDim(linearDimPlane1, toppoint, arc.MidPoint, linearDimInsertionP1x, DimensionFont);
                dim1.TextOverride = this.m_lf.ToString();
                m_dimension.Add(dim1);
            }

            return entityList;
        }
        /// <summary>
        /// Draws the right face at Y = DW/2 and always adds the HS height dimension; all other
        /// parts are drawn only when D1 is zero. Three independent blocks then add a radius-RA
        /// corner at height HS, a radius-R1 corner at height H1 and, when H2, L3, H3 and H4 are all
        /// positive, a projecting profile with its H2, H3, L3 and H4 dimensions and a joining arc
        /// or line.
        /// </summary>
        public List<Entity> DrawECRight1()
        {
            List<Entity> entityList = new List<Entity>();

            Point3D point1 = null;
            Point3D point2 = null;
            Line line3;

            Point3D topPoint = new Point3D(0, this.m_dw / 2, 0) + this.m_rootpoint;
            Point3D toppointRef = new Point3D(0, this.m_dw / 2, this.m_rh) + m_rootpoint;
            // point1 lies RA below point2 (height HS) and is the centre of the RA arc.
            point1 = new Point3D(0, this.m_dw / 2, this.m_hs - this.m_ra) + m_rootpoint;
            point2 = new Point3D(0, this.m_dw / 2, this.m_hs) + m_rootpoint;

            Plane linearDimPlane1 = Plane.YZ;
            linearDimPlane1.Rotate(Math.Atan2(topPoint.Z - point2.Z, topPoint.Y - point2.Y), Vector3D.AxisX, Point3D.Origin);
            Point3D linearDimInsertionP1 = (point2 + topPoint) / 2;
            // The plane follows the vertical segment (angle pi/2 for HS > 0) and is reused for the
            // H1, H2 and H3 dimensions; the text moves left by 110% of HS, 44 units for HS = 40.
            linearDimInsertionP1.Y -= this.m_hs + (this.m_hs) * 0.1;
            Point3D ldImpP1 = topPoint.Clone() as Point3D;
            Point3D pPoint2 = point2.Clone() as Point3D;
            LinearDim dim1 = new LinearDim(linearDimPlane1, ldImpP1, pPoint2, linearDimInsertionP1, DimensionFont);
            m_dimension.Add(dim1);

            if (this.m_d1 == 0)
            {
                if (this.m_ra > 0 && this.m_hs > 0)
                {
                    Line line1 = new Line(point1, point2);
                    line1.LineWeightMethod = colorMethodType.byEntity;
                    line1.LineWeight = 4f;
                    entityList.Add(line1);

                    // Angles pi/2 to pi in the YZ plane run from the top of the circle, which is
                    // point2, to its side at Y = DW/2 - RA; the line after it drops from that end
                    // to the base line.
                    Arc arc1 = new Arc(Plane.YZ, point1, this.m_ra, Math.PI * 0.5, Math.PI);
                    entityList.Add(arc1);

                    RadialDim radial1 = new RadialDim(arc1, arc1.MidPoint, DimensionFont);
                    radial1.CenterMarkSize = 0;
                    radial1.TextPrefix = "";
                    m_dimension.Add(radial1);
                    if (arc1 != null)
                    {
                        Line centerline = new Line(arc1.EndPoint, new Point3D(0, this.m_dw / 2 - this.m_ra, 0) + m_rootpoint);
                        entityList.Add(centerline);
                    }
                }

                if (this.m_h1 > 0 && this.m_r1 > 0)
                {
                    // R1 corner: a short face segment from H1 - R1 to H1 and an arc from angle 0,
                    // at Y = DW/2 + R1, to pi/2 at the H1 point, with a vertical line from the arc
                    // start down to the base line; the H1 dimension text moves right by 1.1 * H1.
                    Point3D bottomPoint3 = new Point3D(0, this.m_dw / 2, this.m_h1 - this.m_r1) + m_rootpoint;
                    Point3D BottompointRef = new Point3D(0, this.m_dw / 2, this.m_h1) + m_rootpoint;
                    Line line1 = new Line(bottomPoint3, BottompointRef);
                    entityList.Add(line1);

                    Point3D linearDimInsertionP2 = (BottompointRef + topPoint) / 2;
                    linearDimInsertionP2.Y += this.m_h1 + (0.1 * this.m_h1);

                    Point3D poin31 = BottompointRef.Clone() as Point3D;
                    LinearDim dim2 = new LinearDim(linearDimPlane1, ldImpP1, poin31, linearDimInsertionP2, DimensionFont);
                    m_dimension.Add(dim2);

                    Arc arc = new Arc(Plane.YZ, bottomPoint3, this.m_r1, 0, Math.PI * 0.5);
                    entityList.Add(arc);

                    RadialDim radial1 = new RadialDim(arc, arc.MidPoint, DimensionFont);
                    radial1.CenterMarkSize = 0;
                    radial1.TextPrefix = "";
                    m_dimension.Add(radial1);
                    if (arc != null)
                    {
                        Line centerline = new Line(arc.StartPoint, new Point3D(0, this.m_dw / 2 + this.m_r1, 0) + m_rootpoint);
                        entityList.Add(centerline);
                    }
                }

                if (this.m_h2 > 0 && this.m_l3 > 0 && this.m_h3 > 0 && this.m_h4 > 0)
                {
                    // pointRefer is the face point at height H2; thick lines run from HS up to H2
                    // and from H2 up to RightHeight, and a horizontal line runs L3 to the right at
                    // H2.
                    Point3D pointRefer = new Point3D(0, this.m_dw / 2, this.m_h2) + m_rootpoint;


                    Line line5 = new Line(point2, pointRefer);
                    line5.LineWeightMethod = colorMethodType.byEntity;
                    line5.LineWeight = 4f;
                    entityList.Add(line5);

                    line3 = new Line(pointRefer, toppointRef);
                    line3.LineWeightMethod = colorMethodType.byEntity;
                    line3.LineWeight = 4f;
                    entityList.Add(line3);

                    Point3D pointC = new Point3D(0, this.m_dw / 2 + this.m_l3, this.m_h2) + m_rootpoint;
                    Line line6 = new Line(pointRefer, pointC);
                    entityList.Add(line6);

                    // A vertical line of height H3 stands H4 to the right of the face.
                    Point3D point5 = new Point3D(0, this.m_dw / 2 + this.m_h4, 0) + m_rootpoint;
                    Point3D point6 = new Point3D(0, this.m_dw / 2 + this.m_h4, this.m_h3) + m_rootpoint;

                    Line line7 = new Line(point5, point6);

                    entityList.Add(line7);

                    // dim3 and dim4 use the vertical plane, so they show H2 (base to pointRefer)
                    // and H3; dim5 and dim6 use the horizontal plane built from the L3 line and
                    // show L3 and H4.
                    Point3D linearDimInsertionP2 = (new Point3D(pointRefer.X, point5.Y, pointRefer.Z) + point5) / 2;
                    linearDimInsertionP2.Y += this.m_h4 * 0.4;
                    Point3D pointline5 = point5.Clone() as Point3D;
                    Point3D linePoint2 = pointRefer.Clone() as Point3D;
                    LinearDim dim3 = new LinearDim(linearDimPlane1, pointline5, linePoint2, linearDimInsertionP2, DimensionFont);
                    m_dimension.Add(dim3);

                    Point3D linearDimInsertionP3 = (point5 + point6) / 2;
                    linearDimInsertionP3.Y += this.m_h4 * 0.1;
                    Point3D pointline6 = point6.Clone() as Point3D;
                    LinearDim dim4 = new LinearDim(linearDimPlane1, pointline5, pointline6, linearDimInsertionP3, DimensionFont);
                    m_dimension.Add(dim4);
                    Plane linearDimPlane3 = Plane.YZ;
                    linearDimPlane3.Rotate(Math.Atan2(pointC.Z - pointRefer.Z, pointC.Y - pointRefer.Y), Vector3D.AxisX, Point3D.Origin);
                    Point3D linearDimInsertionP5 = (pointRefer + pointC) / 2;
                    linearDimInsertionP5.Z += this.m_rh * 0.1;
                    Point3D point7 = pointC.Clone() as Point3D;
                    LinearDim dim5 = new LinearDim(linearDimPlane3, point7, linePoint2, linearDimInsertionP5, DimensionFont);
                    m_dimension.Add(dim5);
                    Point3D linearDimInsertionP4 = (topPoint + point5) / 2;
                    linearDimInsertionP4.Z -= this.m_baseHeightbottom * 0.5;
                    LinearDim dim6 = new LinearDim(linearDimPlane3, ldImpP1, pointline5, linearDimInsertionP4, DimensionFont);
                    m_dimension.Add(dim6);
                    if (this.m_baseHeighttop > 0)
                    {
                        Circle circle1 = new Circle(Plane.YZ, point6, this.m_baseHeighttop);
                        Circle circle2 = new Circle(Plane.YZ, pointC, this.m_baseHeighttop);

                        Point3D[] arrayPoint = Curve.Intersection(circle1, circle2);

                        // distance is the length between point6 (DW/2 + H4, H3) and pointC (DW/2 +
                        // L3, H2); circles of radius BaseHeightTop around them cross only when the
                        // radius exceeds half of it. With H4 = 80, L3 = 50, H2 = 60 and H3 = 20
                        // the distance is sqrt(900 + 1600) = 50, so BaseHeightTop must exceed 25,
                        // or nothing joins the two points.
                        double distance = Math.Sqrt((this.m_h4 - this.m_l3) * (this.m_h4 - this.m_l3) + (this.m_h2 - this.m_h3) * (this.m_h2 - this.m_h3));

                        if (this.m_baseHeighttop > 0.5 * distance)
                        {
                            // Of the two crossing points, the one with the larger Y becomes the
                            // arc centre.
                            Point3D midPoint1 = ((Point3D)arrayPoint[0]).Y < ((Point3D)arrayPoint[1]).Y ? (Point3D)arrayPoint[1] : (Point3D)arrayPoint[0];
                            Arc arc = new Arc(Plane.YZ, midPoint1, this.m_baseHeighttop, point6, pointC, true);
                            entityList.Add(arc);
                            Arc dimensionArc = arc.Clone() as Arc;
                            RadialDim radial = new RadialDim(dimensionArc, dimensionArc.MidPoint, DimensionFont);
                            radial.CenterMarkSize = 0;
                            radial.TextPrefix = "        ";
                            m_dimension.Add(radial);
                        }
                    }
                    else
                    {
                        // With BaseHeightTop zero or negative the two points are joined by a
                        // straight line.
                        Line line8 = new Line(pointC, point6);
                        entityList.Add(line8);
                    }
                }
            }
            return entityList;
        }
        /// <summary>
        /// Draws the right face at Y = DW/2 with the HS dimension. With D1 zero it draws a thick
        /// face from HS - RA up to RightHeight and, when RA and HS are positive, the RA corner arc.
        /// Otherwise it draws a 15-unit stub on the base and, when RA, HS and D1 are positive, an
        /// RA arc set D1 left of the face, joined to an arc of the radius D1 + RA circle that ends
        /// at the stub top.
        /// </summary>
        public List<Entity> DrawECRight()
        {
            List<Entity> entityList = new List<Entity>();

            Point3D pRoot = new Point3D(0, this.m_dw / 2, 0) + this.m_rootpoint;
            Point3D p1 = new Point3D(0, this.m_dw / 2, (this.m_hs - m_ra)) + m_rootpoint;

            Point3D p2 = new Point3D(0, this.m_dw / 2, this.m_hs) + m_rootpoint;

            Point3D p3 = new Point3D(0, this.m_dw / 2, this.m_rh) + m_rootpoint;

            Plane linearDimPlane1 = Plane.YZ;
            linearDimPlane1.Rotate(Math.Atan2(pRoot.Z - p2.Z, pRoot.Y - p2.Y), Vector3D.AxisX, Point3D.Origin);
            Point3D linearDimInsertionP1 = (p2 + pRoot) / 2;
            // Text shifted right by 10% of RightHeight.
            linearDimInsertionP1.Y += this.m_rh * 0.1;
            Point3D ldImpP1 = pRoot.Clone() as Point3D;
            Point3D pp2 = p2.Clone() as Point3D;
            LinearDim dim1 = new LinearDim(linearDimPlane1, ldImpP1, pp2, linearDimInsertionP1, DimensionFont);
            m_dimension.Add(dim1);

            if (this.m_d1 == 0)
            {
                if (this.m_ra > 0 && this.m_hs > 0)
                {
                    Line line1 = new Line(p1, p2);
                    line1.LineWeightMethod = colorMethodType.byEntity;
                    line1.LineWeight = 4f;
                    entityList.Add(line1);

                    Arc arc1 = new Arc(Plane.YZ, p1, m_ra, Math.PI * 0.5, Math.PI);
                    entityList.Add(arc1);

                    RadialDim radial = new RadialDim(arc1, arc1.MidPoint, DimensionFont);
                    radial.CenterMarkSize = 0;
                    radial.TextPrefix = "";
                    m_dimension.Add(radial);

                    if (arc1 != null)
                    {
                        Line line7 = new Line(arc1.EndPoint, new Point3D(0, this.m_dw / 2 - this.m_ra, 0) + m_rootpoint);
                        entityList.Add(line7);
                    }
                }

                // Thick face line from the arc-centre height HS - RA up to RightHeight; it
                // overlaps the HS - RA to HS segment drawn above.
                Line line2 = new Line(p1, p3);
                line2.LineWeightMethod = colorMethodType.byEntity;
                line2.LineWeight = 4f;
                entityList.Add(line2);
            }
            else
            {
                Point3D pc = new Point3D(0, this.m_dw / 2, 0) + m_rootpoint;
                // The stub height is the constant 15; p5 is D1 + RA above the stub top, so the
                // circle of radius D1 + RA around it has its lowest point exactly at the stub top,
                // Z = 15.
                Point3D pc1 = new Point3D(0, this.m_dw / 2, 15) + m_rootpoint;
                Line line10 = new Line(pc, pc1);
                entityList.Add(line10);
                Point3D p5 = new Point3D(0, this.m_dw / 2, 15 + this.m_d1 + this.m_ra) + m_rootpoint;

                Circle circle = new Circle(Plane.YZ, p5, m_d1 + m_ra);
                if (this.m_ra > 0 && this.m_hs > 0 && this.m_d1 > 0)
                {
                    // Centre of the RA arc, D1 left of the face at height HS - RA; DW = 200, D1 =
                    // 10, HS = 40 and RA = 5 give (90, 35).
                    Point3D p4 = new Point3D(0, this.m_dw / 2 - m_d1, this.m_hs - m_ra) + m_rootpoint;
                    Line line3 = new Line(p1, p2);
                    line3.LineWeightMethod = colorMethodType.byEntity;
                    line3.LineWeight = 4f;
                    entityList.Add(line3);
                    Point3D p6 = new Point3D(0, this.m_dw / 2, this.m_rh) + m_rootpoint;
                    Line line4 = new Line(p1, p6);
                    line4.LineWeightMethod = colorMethodType.byEntity;
                    line4.LineWeight = 4f;
                    entityList.Add(line4);

                    // Arc from angle pi at Y = DW/2 - D1 - RA to angle 0 at Y = DW/2 - D1 + RA,
                    // both at the centre height; in the example above that is Y = 85 to 95, and
                    // line6 then joins 95 to the face at 100.
                    Arc arc = new Arc(Plane.YZ, p4, m_ra, Math.PI, 0);

                    // p1 already includes Rootpoint.
                    Line line6 = new Line(arc.EndPoint, p1);
                    entityList.Add(line6);
                    // A vertical line from the arc start down to Rootpoint's Z is cut with the big
                    // circle; if they do not meet, the arc itself is cut with the circle and
                    // trimmed at the first crossing, and slectP then holds that point.
                    Point3D[] slectP = Curve.Intersection(new Line(arc.StartPoint, new Point3D(arc.StartPoint.X, arc.StartPoint.Y, m_rootpoint.Z)), circle);
                    if (slectP.Count() == 0)
                    {
                        slectP = Curve.Intersection(arc, circle);
                        arc.TrimBy(slectP[0], true);
                    }

                    // When RA exceeds D1 the arc's end lies beyond the face, e.g. D1 = 10 and RA =
                    // 15 put it at Y = DW/2 + 5; the arc is trimmed where it crosses the face line
                    // and the joining line6 is dropped.
                    if (this.m_ra > this.m_d1)
                    {
                        Point3D[] arrayP = Curve.Intersection(arc, line4);
                        arc.TrimBy(arrayP[0], false);
                        entityList.Remove(line6);
                    }
                    entityList.Add(arc);
                    // The arc start is joined to the crossing point, and the big circle is drawn
                    // as an arc from that point to the stub top.
                    Line line = new Line(arc.StartPoint, slectP[0]);
                    entityList.Add(line);
                    Arc arc3 = new Arc(Plane.YZ, p5, m_ra + m_d1, slectP[0], pc1, false);
                    arc3.TrimBy(slectP[0], true);
                    entityList.Add(arc3);
                    Arc dimensionArc = arc.Clone() as Arc;
                    RadialDim radial = new RadialDim(dimensionArc, dimensionArc.MidPoint, DimensionFont);
                    radial.InsertionPoint.TransformBy(new Rotation(Math.PI, dimensionArc.EndPoint, dimensionArc.StartPoint));

                    Point3D midPointArc = new Point3D((dimensionArc.StartPoint.X + dimensionArc.EndPoint.X) / 2, (dimensionArc.StartPoint.Y + dimensionArc.EndPoint.Y) / 2, (dimensionArc.StartPoint.Z + dimensionArc.EndPoint.Z) / 2);
                    Vector3D axisRotation = new Vector3D(dimensionArc.MidPoint, midPointArc);
                    radial.TransformBy(new Rotation(Math.PI, axisRotation, midPointArc));
                    radial.CenterMarkSize = 0;
                    radial.TextPrefix = "";
                    m_dimension.Add(radial);

                    Plane linearDimPlane = Plane.YZ;
                    // A full-turn rotation leaves the plane as Plane.YZ, so this dimension is
                    // measured in the unrotated plane.
                    linearDimPlane.Rotate(2 * Math.PI, Vector3D.AxisX, Point3D.Origin);
                    Point3D linearDimInsertionP3 = (p2 + dimensionArc.MidPoint) / 2;
                    linearDimInsertionP3.Z += this.m_rh / 6;
                    // Measures from Y = DW/2 - D1 to the face at height HS, a distance of D1, but
                    // its text shows the LeftHeight value.
                    LinearDim dim2 = new LinearDim(linearDimPlane, new Point3D(0, p4.Y, p2.Z), pp2, linearDimInsertionP3, DimensionFont);
                    dim2.TextOverride = m_lh.ToString();
                    m_dimension.Add(dim2);
                }
            }

            return entityList;
        }
        #endregion

        #region Define Function
        /// <summary>
        /// Cubic spline that passes through the points in list order, which DrawBase and
        /// DrawTopline use to hit their end points exactly.
        /// </summary>
        private Curve CreateSpline(List<Point3D> _splinePts)
        {
            return Curve.CubicSplineInterpolation(_splinePts);
        }
        /// <summary>
        /// Picks one of two intersection results: the non-null one if only one exists, p1 if the
        /// two lie within 0.01 after the distance is rounded to two decimals, otherwise the one
        /// with the lower Z, with p1 on a tie; both null gives null. A distance of 0.014 rounds to
        /// 0.01 and returns p1, while 0.016 rounds to 0.02 and falls through to the Z comparison.
        /// </summary>
        private Point3D Comparepoints(Point3D p1, Point3D p2)
        {
            if (p1 == null && p2 != null)
            {
                return p2;
            }
            if (p2 == null && p1 != null)
            {
                return p1;
            }
            if (p1 != null && p2 != null)
            {
                if (Math.Round(p1.DistanceTo(p2), 2) <= 0.01)
                {
                    p1.Equals(p2);
                    return p1;
                }
                else
                {
                    return p1.Z > p2.Z ? p2 : p1;
                }
            }
            return null;
        }
        #endregion
    }
}
