/*
 * Builds a 2D bracket profile and its dimensions in the world YZ plane from numeric parameters.
 * Apart from Rootpoint, every point built here has X = 0. Callers set the offsets, flanges, radii,
 * BendRadius, Rootpoint and DimensionFont first. They then call DrawCommon for the leg lines and
 * stacked dimensions, plus one of the BracketType methods for the bend. Every drawing method
 * appends to the shared EntityList and Dimension lists; only the constructor creates those lists
 * and nothing here clears them, so repeated calls accumulate geometry. The bend methods intersect
 * lines with circles and use Comparepoints1 or Comparepoints2 to choose one of the two hits.
 */
using Csrs.Common;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Serialization;
using System;
using System.Collections.Generic;

namespace Csrs.Modeler.ResourcesModule
{
    public partial class Brackets
    {
        private double m_d1;
        /// <summary>
        /// Y position of the first step on the Y leg in DrawCommon; it is drawn only when Offset2
        /// is also nonzero. BracketTypeD also uses it as the Y end of its second sloped line.
        /// </summary>
        public double Offset1
        {
            get { return m_d1; }
            set { m_d1 = value; }
        }
        private double m_d2;
        /// <summary>
        /// Y step on the Y leg; zero drops both this step and Offset1 from DrawCommon's stacked
        /// dimensions.
        /// </summary>
        public double Offset2
        {
            get { return m_d2; }
            set { m_d2 = value; }
        }
        private double m_d3;
        public double Offset3
        {
            get { return m_d3; }
            set { m_d3 = value; }
        }
        private double m_d4;
        /// <summary>
        /// Z extent of the Z leg in DrawCommon. It also scales every dimension text shift, so those
        /// shifts grow with the bracket height.
        /// </summary>
        public double Offset4
        {
            get { return m_d4; }
            set { m_d4 = value; }
        }
        private double m_d5;
        /// <summary>
        /// Z step on the Z leg; zero drops both this step and Offset6 from DrawCommon's stacked
        /// dimensions.
        /// </summary>
        public double Offset5
        {
            get { return m_d5; }
            set { m_d5 = value; }
        }
        private double m_d6;
        public double Offset6
        {
            get { return m_d6; }
            set { m_d6 = value; }
        }
        private double m_f1;
        public double Flange1
        {
            get { return m_f1; }
            set { m_f1 = value; }
        }
        private double m_f2;
        public double Flange2
        {
            get { return m_f2; }
            set { m_f2 = value; }
        }
        private double m_r1;
        public double Radius1
        {
            get { return m_r1; }
            set { m_r1 = value; }
        }
        private double m_r2;
        public double Radius2
        {
            get { return m_r2; }
            set { m_r2 = value; }
        }
        private double m_r;
        public double BendRadius
        {
            get { return m_r; }
            set { m_r = value; }
        }
        private Point3D m_rootpoint;
        private double m_dimensionFont;
        /// <summary>
        /// Passed as the text height of every dimension. It is also the dash length of the dash
        /// patterns in the BracketType methods.
        /// </summary>
        public double DimensionFont
        {
            get { return m_dimensionFont; }
            set { m_dimensionFont = value; }
        }

        /// <summary>
        /// Start of the first leg lines and of all baseline dimensions in DrawCommon. The
        /// constructor leaves it unset, so it must be assigned before DrawCommon or BracketTypeD
        /// runs.
        /// </summary>
        public Point3D Rootpoint
        {
            get { return m_rootpoint; }
            set { m_rootpoint = value; }
        }
        private List<Dimension> m_dimension;
        /// <summary>
        /// Output list of dimensions; every drawing method appends to it.
        /// </summary>
        public List<Dimension> Dimension
        {
            get { return m_dimension; }
            set { m_dimension = value; }
        }


        private List<Entity> m_entityList;
        /// <summary>
        /// Output list of drawn lines and arcs; every drawing method appends to it.
        /// </summary>
        public List<Entity> EntityList
        {
            get { return m_entityList; }
            set { m_entityList = value; }
        }

        /// <summary>
        /// Creates the two output lists; everything else keeps its default until the caller sets
        /// it.
        /// </summary>
        public Brackets()
        {
            m_dimension = new List<Dimension>();
            m_entityList = new List<Entity>();
        }
        /// <summary>
        /// Draws the Y leg and the Z leg from Rootpoint, the Flange1 line at height Offset4 and the
        /// Flange2 line at Y = Offset3. Each leg gets baseline dimensions measured from Rootpoint
        /// to each nonzero step. A zero step is simply left out. The variables dim and Adim keep
        /// the line from Rootpoint to the first step; they are added to EntityList only after both
        /// branch blocks finish.
        /// </summary>
        public void DrawCommon()
        {
            Plane plane = Plane.YZ;
            Line dim;
            Line Adim;
            // With Offset1 = 20, Offset2 = 60 and Offset3 = 100, three dimensions all start at
            // Rootpoint: to 20, to 60 and to 100. Their text rows move down by 5%, 10% and 15% of
            // Offset4 so the labels do not overlap.
            if (Offset1 != 0 && Offset2 != 0)
            {
                dim = new Line(Rootpoint, new Point3D(0, Offset1, 0));
                dim.LineWeightMethod = colorMethodType.byLayer;
                dim.LineWeight = 4;
                Point3D ab = (dim.StartPoint + dim.EndPoint) / 2;
                // Pushes the label below the line by 5% of Offset4. The next two dimensions use
                // 10% and 15%.
                ab.Z = ab.Z - (Offset4 * 0.05);
                LinearDim d1Dim = new LinearDim(plane, dim.StartPoint, dim.EndPoint, ab, m_dimensionFont);
                m_dimension.Add(d1Dim);
                Line dim1 = new Line(new Point3D(0, Offset1, 0), new Point3D(0, Offset2, 0));
                dim1.LineWeightMethod = colorMethodType.byLayer;
                dim1.LineWeight = 4;
                Point3D bc = (dim.StartPoint + dim1.EndPoint) / 2;
                bc.Z = bc.Z - (Offset4 * 0.1);
                LinearDim d2Dim = new LinearDim(plane, dim.StartPoint, dim1.EndPoint, bc, m_dimensionFont);
                m_dimension.Add(d2Dim);
                Line dim2 = new Line(new Point3D(0, Offset2, 0), new Point3D(0, Offset3, 0));
                // dim2 only supplies the endpoint for the third dimension. The drawn line dim3
                // runs 5% past Offset3, e.g. to 105 when Offset3 is 100.
                Line dim3 = new Line(new Point3D(0, Offset2, 0), new Point3D(0, Offset3 + 0.05 * Offset3, 0));      
                dim3.LineWeightMethod = colorMethodType.byLayer;
                dim3.LineWeight = 4;
                Point3D cd = (dim.StartPoint + dim2.EndPoint) / 2;
                cd.Z = cd.Z - (Offset4 * 0.15);
                LinearDim d3Dim = new LinearDim(plane, dim.StartPoint, dim2.EndPoint, cd, m_dimensionFont);
                m_dimension.Add(d3Dim);
                // The first segment is added at the end of the method through dim, so only the
                // later segments are added here.
                EntityList.Add(dim1);
                EntityList.Add(dim3);
            }
            else if (Offset2 != 0)
            {
                // Offset2 is nonzero but Offset1 is zero; two stacked dimensions, to Offset2 and
                // to Offset3.
                dim = new Line(Rootpoint, new Point3D(0, Offset2, 0));
                dim.LineWeightMethod = colorMethodType.byLayer;
                dim.LineWeight = 4;
                Point3D ab = (dim.StartPoint + dim.EndPoint) / 2;
                ab.Z = ab.Z - (Offset4 * 0.05);
                LinearDim d1Dim = new LinearDim(plane, dim.StartPoint, dim.EndPoint, ab, m_dimensionFont);
                m_dimension.Add(d1Dim);
                Line dim1 = new Line(new Point3D(0, Offset2, 0), new Point3D(0, Offset3, 0));
                Line dim2 = new Line(new Point3D(0, Offset2, 0), new Point3D(0, Offset3 + 0.05 * Offset3, 0));
                dim2.LineWeightMethod = colorMethodType.byLayer;
                dim2.LineWeight = 4;
                Point3D bc = (dim.StartPoint + dim1.EndPoint) / 2;
                bc.Z = bc.Z - (Offset4 * 0.1);
                LinearDim d2Dim = new LinearDim(plane, dim.StartPoint, dim1.EndPoint, bc, m_dimensionFont);
                m_dimension.Add(d2Dim);
                EntityList.Add(dim2);
            }
            else
            {
                // Reached when Offset2 is zero, even if Offset1 is set. Only one dimension, from
                // Rootpoint to Offset3, is made.
                dim = new Line(Rootpoint, new Point3D(0, Offset3, 0));
                Line dim2 = new Line(Rootpoint, new Point3D(0, Offset3 + 0.05 * Offset3, 0));
                dim2.LineWeightMethod = colorMethodType.byLayer;
                dim2.LineWeight = 4;
                EntityList.Add(dim2);
                Point3D ad = (dim.StartPoint + dim.EndPoint) / 2;
                ad.Z = ad.Z - (Offset4 * 0.05);
                LinearDim d5Dim = new LinearDim(plane, dim.StartPoint, dim.EndPoint, ad, m_dimensionFont);
                m_dimension.Add(d5Dim);
            }
            // Flange1 line at height Offset4. Its dimension text sits above it by 5% of Offset4.
            Line dim4 = new Line(new Point3D(0, 0, Offset4), new Point3D(0, Flange1, Offset4));
            EntityList.Add(dim4);
            Point3D de = (dim4.StartPoint + dim4.EndPoint) / 2;
            de.Z = de.Z + (Offset4 * 0.05);
            LinearDim d4Dim = new LinearDim(plane, dim4.StartPoint, dim4.EndPoint, de, m_dimensionFont);
            m_dimension.Add(d4Dim);
            Plane plane1 = Plane.YZ;
            // Turns the dimension plane about world X by the direction of dim minus a quarter
            // turn. With Rootpoint at the origin and a positive step, atan2(0, -step) = π gives a
            // π/2 turn, which carries the plane's X direction from world Y onto world Z. The
            // dimensions below therefore measure heights.
            plane1.Rotate(Math.Atan2(dim.StartPoint.Z - dim.EndPoint.Z, dim.StartPoint.Y - dim.EndPoint.Y) - (Math.PI / 2), Vector3D.AxisX, Point3D.Origin);
            // Same stacking as the Y leg, but along Z through Offset6, Offset5 and Offset4. The
            // labels shift in -Y by 5%, 10% and 15% of Offset4.
            if (Offset5 != 0 && Offset6 != 0)
            {
                Adim = new Line(Rootpoint, new Point3D(0, 0, Offset6));
                Adim.LineWeightMethod = colorMethodType.byLayer;
                Adim.LineWeight = 4;
 
                Point3D af = (Adim.StartPoint + Adim.EndPoint) / 2;
                af.Y = af.Y - (Offset4 * 0.05);
                LinearDim d6Dim = new LinearDim(plane1, Adim.StartPoint, Adim.EndPoint, af, m_dimensionFont);
                m_dimension.Add(d6Dim);
                Line A1dim = new Line(new Point3D(0, 0, Offset6), new Point3D(0, 0, Offset5));
                A1dim.LineWeightMethod = colorMethodType.byLayer;
                A1dim.LineWeight = 4;
                Point3D ag = (Adim.StartPoint + A1dim.EndPoint) / 2;
                ag.Y = ag.Y - (Offset4 * 0.1);
                LinearDim d7Dim = new LinearDim(plane1, Adim.StartPoint, A1dim.EndPoint, ag, m_dimensionFont);
                m_dimension.Add(d7Dim);
                Line A2dim = new Line(new Point3D(0, 0, Offset5), new Point3D(0, 0, Offset4));
                // A2dim only supplies the endpoint for the last dimension. The drawn line A3dim
                // runs 5% past Offset4.
                Line A3dim = new Line(new Point3D(0, 0, Offset5), new Point3D(0, 0, Offset4 + 0.05 * Offset4));
                A3dim.LineWeightMethod = colorMethodType.byLayer;
                A3dim.LineWeight = 4;
                Point3D ah = (Adim.StartPoint + A2dim.EndPoint) / 2;
                ah.Y = ah.Y - (Offset4 * 0.15);
                LinearDim d8Dim = new LinearDim(plane1, Adim.StartPoint, A2dim.EndPoint, ah, m_dimensionFont);
                m_dimension.Add(d8Dim);
                EntityList.Add(A1dim);
                EntityList.Add(A3dim);
            }
            else if (Offset5 != 0)
            {
                // Offset5 is nonzero but Offset6 is zero; dimensions go to Offset5 and Offset4.
                Adim = new Line(Rootpoint, new Point3D(0, 0, Offset5));
                Adim.LineWeightMethod = colorMethodType.byLayer;
                Adim.LineWeight = 4;
                Point3D ah = (Adim.StartPoint + Adim.EndPoint) / 2;
                ah.Y = ah.Y - (Offset4 * 0.05);

                LinearDim d8Dim = new LinearDim(plane1, Adim.StartPoint, Adim.EndPoint, ah, m_dimensionFont);
                m_dimension.Add(d8Dim);
                Line A2dim = new Line(new Point3D(0, 0, Offset5), new Point3D(0, 0, Offset4));
                Line A3dim = new Line(new Point3D(0, 0, Offset5), new Point3D(0, 0, Offset4 + 0.05 * Offset4));
                A3dim.LineWeightMethod = colorMethodType.byLayer;
                A3dim.LineWeight = 4;
                Point3D ai = (Adim.StartPoint + A2dim.EndPoint) / 2;
                ai.Y = ai.Y - (Offset4 * 0.1);
                LinearDim d9Dim = new LinearDim(plane1, Adim.StartPoint, A2dim.EndPoint, ai, m_dimensionFont);
                m_dimension.Add(d9Dim);
                EntityList.Add(A3dim);

            }
            else
            {
                // Offset5 is zero, so Offset6 is ignored and a single dimension to Offset4 is
                // made.
                Adim = new Line(Rootpoint, new Point3D(0, 0, Offset4));
                Line A1dim = new Line(Rootpoint, new Point3D(0, 0, Offset4 + 0.05 * Offset4));
                A1dim.LineWeightMethod = colorMethodType.byLayer;
                A1dim.LineWeight = 4;
                EntityList.Add(A1dim);
                Point3D aj = (Adim.StartPoint + Adim.EndPoint) / 2;
                aj.Y = aj.Y - (Offset4 * 0.05);

                LinearDim d10Dim = new LinearDim(plane1, Adim.StartPoint, Adim.EndPoint, aj, m_dimensionFont);
                m_dimension.Add(d10Dim);
            }
            // dim and Adim hold the first segment of each leg from whichever branch ran.
            EntityList.Add(dim);
            EntityList.Add(Adim);
            // Flange2 line at Y = Offset3. Its label shifts +Y by 5% of Offset4 in the rotated
            // plane.
            Line line1 = new Line(new Point3D(0, Offset3, 0), new Point3D(0, Offset3, Flange2));
            EntityList.Add(line1);
            Point3D ak = (line1.StartPoint + line1.EndPoint) / 2;
            ak.Y = ak.Y + (Offset4 * 0.05);
            LinearDim d11Dim = new LinearDim(plane1, line1.StartPoint, line1.EndPoint, ak, m_dimensionFont);
            m_dimension.Add(d11Dim);
        }
        /// <summary>
        /// Joins P1 = (Offset3, Flange2) to P2 = (Flange1, Offset4) with an arc of BendRadius. It
        /// finds the arc centre from the isosceles triangle made by P1, P2 and the centre.
        /// </summary>
        public void BracketTypeA()
        {
            // Chord length between P1 and P2. angel1 is the chord's angle to the Y axis.
            double length = Math.Sqrt((Math.Pow(Offset3 - Flange1, 2)) + (Math.Pow(Offset4 - Flange2, 2)));
            double DL = Offset4 - Flange2;
            double angel1 = Math.Asin((DL) / (length));
            // Semi-perimeter of the triangle with sides length, R and R. The next line uses
            // Heron's formula: area times 2 / length is the triangle height, and dividing by R
            // gives the sine of its base angle. Math.Abs keeps the square-root argument
            // non-negative.
            double om = 0.5 * (length + 2 * BendRadius);
            double angel2 = Math.Asin(2 / (length) * Math.Sqrt(Math.Abs((om * (om - length) * Math.Pow((om - BendRadius), 2)))) / BendRadius);
            double angel3 = Math.PI - angel1 - angel2;
            // Centre = P1 + R·(cos angel3, sin angel3). Example: P1 = (10, 0), P2 = (0, 10) and R
            // = 10 give length 14.142 and angel1 = angel2 = π/4. That makes angel3 = π/2, so the
            // centre is (10, 10), which lies 10 from both points.
            double O_Y = Offset3 + BendRadius * Math.Cos((angel3));
            double O_Z = Flange2 + BendRadius * Math.Sin((angel3));
            // With no bend radius, the values above are not used and a straight line joins P1 and
            // P2.
            if (BendRadius == 0)
            {
                Line dima = new Line(new Point3D(0, Offset3, Flange2), new Point3D(0, Flange1, Offset4));
                EntityList.Add(dima);
                return;
            }

            Arc ArC = new Arc(Plane.YZ, new Point3D(0, O_Y, O_Z), BendRadius, new Point3D(0, Offset3, Flange2), new Point3D(0, Flange1, Offset4), true);
            EntityList.Add(ArC);
            // The dimension gets its own copy of the arc rather than the instance placed in
            // EntityList.
            Arc ArC1 = ArC.Clone() as Arc;
            RadialDim radialDim = new RadialDim(ArC1, ArC1.MidPoint, m_dimensionFont);
            radialDim.CenterMarkSize = 0;
            radialDim.TextPrefix = "        ";
            m_dimension.Add(radialDim);
        }
        /// <summary>
        /// Rounds the two corners where the sloped line top meets the vertical line right and the
        /// horizontal line back. It uses library fillets of Radius1 and Radius2. The sloped line's
        /// ends beyond the fillets are drawn dashed, and only when both fillets succeed.
        /// </summary>
        public void BracketTypeB()
        {
            // DimensionFont doubles as the dash unit. With a value of 5 the pattern below is a
            // dash of 5, a gap of 1, a dash of 1 and a gap of 1.
            float linetp = (float)m_dimensionFont;
            // Sloped line from (0, Offset5) down to (Offset2, 0).
            Line top = new Line(new Point3D(0, 0, Offset5), new Point3D(0, Offset2, 0));
            Line right = new Line(new Point3D(0, Flange1, Offset4), new Point3D(0, Flange1, 0));
            Line back =null;
            Arc arc;
            // If no fillet is found, arc is not used further: neither the right-side connector nor
            // the middle segment is drawn.
            bool intersectionFound = Curve.Fillet(top, right, Radius1, true, true, false, false, out arc);
            if (intersectionFound)
            {
                // Straight part of the vertical side, from its top at (Flange1, Offset4) to the
                // fillet start.
                Line line = new Line(right.StartPoint, arc.StartPoint);
                EntityList.Add(line);
                arc.Regen(0.01);
                // Create the dimension 
                EntityList.Add(arc);
                Arc arc1 = arc.Clone() as Arc;
                RadialDim radialDim = new RadialDim(arc1, arc1.MidPoint, m_dimensionFont);
                radialDim.CenterMarkSize = 0;
                radialDim.TextPrefix = "        ";
                m_dimension.Add(radialDim);

            }
            
                // Horizontal line at height Flange2 from Y = Offset3 back to Y = 0. It is built
                // whether or not the first fillet succeeded.
                back = new Line(new Point3D(0, Offset3, Flange2), new Point3D(0, 0, Flange2));
            Arc arc1_;
            bool intersectionFound1 = Curve.Fillet(top, back, Radius2, true,  false, false, false, out arc1_);
            if (intersectionFound1)
            {
                // Straight part of the horizontal side, from (Offset3, Flange2) to the second
                // fillet's end.
                Line line1 = new Line(back.StartPoint, arc1_.EndPoint);
                EntityList.Add(line1);
                arc1_.Regen(0.01);
                // Create the dimension 
                EntityList.Add(arc1_);
                Arc arc1 = arc1_.Clone() as Arc;
                RadialDim radialDim = new RadialDim(arc1, arc1.MidPoint, m_dimensionFont);
                radialDim.CenterMarkSize = 0;
                radialDim.TextPrefix = "        ";
                m_dimension.Add(radialDim);

            }
            // The solid middle segment joins the two fillets. The two dashed lines continue the
            // sloped line from each fillet to its original ends.
            if (intersectionFound && intersectionFound1)
            {
                Line line2 = new Line(arc.EndPoint, arc1_.StartPoint);
                EntityList.Add(line2);
                Line line3 = new Line(top.StartPoint, arc.EndPoint);
                line3.LineWeight = 0.5f;
                line3.LineTypeMethod = colorMethodType.byLayer;
                line3.LineTypePattern = new float[] { linetp, -linetp * 0.2f, linetp * 0.2f, -linetp * 0.2f };
                EntityList.Add(line3);
                Line lin4 = new Line(arc1_.StartPoint, top.EndPoint);
                lin4.LineWeight = 0.5f;
                lin4.LineTypeMethod = colorMethodType.byLayer;
                lin4.LineTypePattern = new float[] { linetp, -linetp * 0.2f, linetp * 0.2f, -linetp * 0.2f };
                EntityList.Add(lin4);            
            }
        }
        /// <summary>
        /// Rounds the corner where the sloped line top, from (0, Offset5) to (Offset3, Flange2),
        /// meets the line down, from (Flange1, Offset4) to (Offset2, 0). It places a BendRadius
        /// circle off their intersection and then draws the arc between the circle's hits on each
        /// line.
        /// </summary>
        public void BracketTypeC()
        {
            float linetp = (float)m_dimensionFont;
            // Slope angle of top. angle1 below is the slope of down; when down is vertical, the
            // later branch uses π/2 instead.
            double angle2 = Math.Atan((Offset5 - Flange2) / Offset3);
            double angle1;
            if (Offset2 - Flange1 == 0)
            {
                angle1 = 1.5;
            }
            else
            {
                angle1 = Math.Atan(Offset4 / (Offset2 - Flange1));
            }
            // Y of the point where top and down meet, from solving their two line equations
            // together.
            double W = (Offset4 * Offset3 * Offset2 - Offset3 * Offset5 * (Offset2 - Flange1)) / ((Offset5 - Flange2) * (Flange1 - Offset2) + Offset4 * Offset3);
            double O_Y, O_Z, X;
            // Example for a vertical down with a horizontal top: Offset5 = Flange2 = 20, Offset3 =
            // 100, Offset2 = Flange1 = 40, Offset4 = 80 and R = 10 give W = 40 and Z = 20. Then X
            // = 10/cos(π/4) = 14.142, which puts the centre at (50, 30), 10 from both lines.
            if (Offset2 - Flange1 == 0)
            {
                double angleV = Math.PI / 2;
                // Corner Z taken from the top line, since down has no Z-from-Y form when vertical.
                double W_Zv = Offset5 - (Offset5 - Flange2) * W / Offset3;
                // Distance from the corner to the centre. The centre lies along the direction at
                // the mean of the two slope angles.
                X = BendRadius / Math.Cos((angleV - angle2) / 2);
                O_Y = W + X * Math.Sin((angleV + angle2) / 2);
                O_Z = W_Zv + X * Math.Cos((angleV + angle2) / 2);
            }
            else
            {
           
                // Corner Z taken from the down line's equation.
                double W_Z = Offset4 * (Offset2 - W) / (Offset2 - Flange1);
                X = BendRadius / Math.Cos((angle1 - angle2) / 2);
                O_Y = W + X * Math.Sin((angle1 + angle2) / 2);
                O_Z = W_Z + X * Math.Cos((angle1 + angle2) / 2);
            }

            Circle circle = new Circle(new Point3D(0, O_Y, O_Z), BendRadius);
                Line top = new Line(new Point3D(0, 0, Offset5), new Point3D(0, Offset3, Flange2));
                Line down = new Line(new Point3D(0, Flange1, Offset4), new Point3D(0, Offset2, 0));
                Point3D Point,Point1;
            // Each line may cut the circle twice. Comparepoints1 keeps the lower-Y hit, or the
            // only one.
            bool intersectionFound = CompositeCurve.IntersectionLineCircle(top, circle, Plane.YZ, out Point, out Point1);
            Point3D Point2, Point3;
            bool intersectionFound1 = CompositeCurve.IntersectionLineCircle(down, circle, Plane.YZ, out Point2, out Point3);
            if (intersectionFound && intersectionFound1)
            {

                Point3D    point8 = Comparepoints1(Point, Point1);
                // Dashed continuation of top from its start to where the arc begins.
                Line line1 = new Line(new Point3D(0, 0, Offset5), new Point3D(0,point8.Y, point8.Z));
                line1.LineWeight = 0.5f;
                line1.LineTypeMethod = colorMethodType.byLayer;
                line1.LineTypePattern = new float[] { linetp, -linetp * 0.2f, linetp * 0.2f, -linetp * 0.2f };
                EntityList.Add(line1);
                Line line2 = new Line(new Point3D(0, point8.Y, point8.Z), new Point3D(0, Offset3, Flange2));
                EntityList.Add(line2);
                // Arc end on down. The solid part of down runs from its top to this point, and the
                // remainder down to (Offset2, 0) is dashed.
                Point3D point6 = Comparepoints1(Point2, Point3);
                Line line3 = new Line(new Point3D(0, Flange1, Offset4), new Point3D(0, point6.Y, point6.Z));
                EntityList.Add(line3);
                Line line4 = new Line(new Point3D(0, point6.Y, point6.Z), new Point3D(0, Offset2, 0));
                line4.LineWeight = 0.5f;
                line4.LineTypeMethod = colorMethodType.byLayer;
                line4.LineTypePattern = new float[] { linetp, -linetp * 0.2f, linetp * 0.2f, -linetp * 0.2f };
                EntityList.Add(line4);
                Arc arc = new Arc(Plane.YZ, new Point3D(0, O_Y, O_Z), BendRadius, new Point3D(0, point8.Y, point8.Z), new Point3D(0, point6.Y, point6.Z), true);
                EntityList.Add(arc);
                Arc arc1 = arc.Clone() as Arc;
                RadialDim radialDim = new RadialDim(arc1, arc1.MidPoint, m_dimensionFont);
                radialDim.CenterMarkSize = 0;
                radialDim.TextPrefix = "        ";
                m_dimension.Add(radialDim);

            }



        }
        /// <summary>
        /// Draws two bends. The first uses a Radius1 circle placed off the intersection of top2
        /// with the line from (0, Offset5) to (Offset2, 0), and is trimmed to its hits on top and
        /// top2. The second uses a Radius2 circle placed off the intersection of that same line
        /// with line0, and is trimmed to its hits on line0 and line. A solid segment joins them
        /// when all four hits are found.
        /// </summary>
        public void BracketTypeD()
        {
            float linetp = (float)m_dimensionFont;
            // Slope angles of line0, of the line from (0, Offset5) to (Offset2, 0), and of top2.
            double angle1 = Math.Atan((Offset6 - Flange2) / Offset3);
            double angle2 = Math.Atan(Offset5 / Offset2);
            double angle3_ = Math.Atan(Offset4 / (Offset1 - Flange1));
            // Y where top2 meets the line from (0, Offset5) to (Offset2, 0). Z1 is that point's
            // height on the second line.
            double W = Offset2 * (Offset4 * Offset1 - Offset5 * (Offset1 - Flange1)) / (Offset4 * Offset2 - Offset5 * (Offset1 - Flange1));
            double Z1 = Offset5 * (1 - W / Offset2);
            // Centre offset from that corner by Radius1 / cos(half the angle difference), in the
            // direction of the mean angle.
            double O_Y = W + Radius1 * Math.Sin((angle3_ + angle2) / 2) / Math.Cos((angle3_ - angle2) / 2);
            double O_Z = Z1 + Radius1 * Math.Cos((angle3_ + angle2) / 2) / Math.Cos((angle3_ - angle2) / 2);
            Line top2 = new Line(new Point3D(0, Flange1, Offset4), new Point3D(0, Offset1, 0));
            Line top = new Line(new Point3D(0, Offset3, Flange2), new Point3D(0, 0, Offset5));
            Circle circle = new Circle(Plane.YZ, new Point3D(0, O_Y, O_Z), Radius1);
            Point3D Point, Point1;
            bool intersectionFound = CompositeCurve.IntersectionLineCircle(top, circle, Plane.YZ, out Point, out Point1);
            // point8 and point7 are picked before the check; Comparepoints1 gives null only when
            // both hits are null.
            Point3D point8 = Comparepoints1(Point, Point1);
            Point3D Point2, Point3;
            bool intersectionFound1 = CompositeCurve.IntersectionLineCircle(top2, circle, Plane.YZ, out Point2, out Point3);
            Point3D point7 = Comparepoints1(Point2, Point3);
            if (intersectionFound && intersectionFound1)
            {

                Line line1 = new Line(new Point3D(0, 0, Offset5), new Point3D(0, point8.Y, point8.Z));
                line1.LineWeight = 0.5f;
                line1.LineTypeMethod = colorMethodType.byLayer;
                line1.LineTypePattern = new float[] { linetp, -linetp * 0.2f, linetp * 0.2f, -linetp * 0.2f };
                EntityList.Add(line1);
                Line line2 = new Line(new Point3D(0, Flange1, Offset4), new Point3D(0, point7.Y, point7.Z));
                EntityList.Add(line2);
                // Dashed tail of top2 from the arc end down to Y = Offset1 at Rootpoint's height.
                Line line3 = new Line(new Point3D(0, point7.Y, point7.Z), new Point3D(0, Offset1, Rootpoint.Z));
                line3.LineWeight = 0.5f;
                line3.LineTypeMethod = colorMethodType.byLayer;
                line3.LineTypePattern = new float[] { linetp, -linetp * 0.2f, linetp * 0.2f, -linetp * 0.2f };
                EntityList.Add(line3);
                Arc arc = new Arc(Plane.YZ, new Point3D(0, O_Y, O_Z), Radius1, new Point3D(0, point8.Y, point8.Z), new Point3D(0, point7.Y, point7.Z), true);
                EntityList.Add(arc);
                Arc arc1 = arc.Clone() as Arc;
                RadialDim radialDim = new RadialDim(arc1, arc1.MidPoint, m_dimensionFont);
                radialDim.CenterMarkSize = 0;
                radialDim.TextPrefix = "        ";
                m_dimension.Add(radialDim);

            }

            // Y where line0 meets the line from (0, Offset5) to (Offset2, 0). Z1_ is that point's
            // height on the second line.
            double Y2_ = Offset3 * Offset2 * (Offset5 - Offset6) / ((Offset3 * Offset5) - Offset2 * (Offset6 - Flange2));
            double Z1_ = Offset5 * (1 - Y2_ / Offset2);
            double O2_Y = Y2_ + Radius2 * Math.Sin((angle2 + angle1) / 2) / Math.Cos((angle2 - angle1) / 2);
            double O2_Z = Z1_ + Radius2 * Math.Cos((angle2 + angle1) / 2) / Math.Cos((angle2 - angle1) / 2);
            Line line = new Line(new Point3D(0, Flange1, Offset4), new Point3D(0, Offset2, 0));
            Line line0 = new Line(new Point3D(0, Offset3, Flange2), new Point3D(0, 0, Offset6));
            Circle circle1 = new Circle(Plane.YZ, new Point3D(0, O2_Y, O2_Z), Radius2);
            // Point2 and Point3 are reassigned here. point7 already holds the earlier result, so
            // it keeps its value.
            bool intersectionFound2 = CompositeCurve.IntersectionLineCircle(line0, circle1, Plane.YZ, out Point2, out Point3);
          Point3D point9=   Comparepoints1(Point2, Point3);
            Point3D Point4, Point5;
            bool intersectionFound3 = CompositeCurve.IntersectionLineCircle(line, circle1, Plane.YZ, out Point4, out Point5);
            // On this line the hit with the larger Y is kept, unlike the other hits.
            Point3D point10 =Comparepoints2(Point4, Point5);

            if (intersectionFound2 && intersectionFound3)
            {

                Line line2 = new Line(new Point3D(0, 0, Offset6), new Point3D(0, point9.Y, point9.Z));
                line2.LineWeight = 0.5f;
                line2.LineTypeMethod = colorMethodType.byLayer;
                line2.LineTypePattern = new float[] { linetp, -linetp * 0.2f, linetp * 0.2f, -linetp * 0.2f };
                EntityList.Add(line2);
                Line line3 = new Line(new Point3D(0, point9.Y, point9.Z), new Point3D(0, Offset3, Flange2));
                EntityList.Add(line3);
                Line line4 = new Line(new Point3D(0, point10.Y, point10.Z), new Point3D(0, Offset2, 0));
                line4.LineWeight = 0.5f;
                line4.LineTypeMethod = colorMethodType.byLayer;
                line4.LineTypePattern = new float[] { linetp, -linetp * 0.2f, linetp * 0.2f, -linetp * 0.2f };
                EntityList.Add(line4);
                // The arc runs from the hit on line to the hit on line0, with the direction flag
                // opposite to the first bend.
                Arc arc = new Arc(Plane.YZ, new Point3D(0, O2_Y, O2_Z), Radius2, new Point3D(0, point10.Y, point10.Z), new Point3D(0, point9.Y, point9.Z), false);
                EntityList.Add(arc);
                Arc arc1 = arc.Clone() as Arc;
                RadialDim radialDim = new RadialDim(arc1, arc1.MidPoint, m_dimensionFont);
                radialDim.CenterMarkSize = 0;
                radialDim.TextPrefix = "        ";
                m_dimension.Add(radialDim);
                // The connector between the bends needs point8 from the first bend, so it is drawn
                // only if that bend was found too.
                if (intersectionFound && intersectionFound1)
                {
                    Line line5 = new Line(new Point3D(0, point8.Y, point8.Z), new Point3D(0, point10.Y, point10.Z));
                    EntityList.Add(line5);
                }

            }
        }
        /// <summary>
        /// Returns the non-null point when only one is given, and null when both are null. Two
        /// points closer than about 0.01 count as one and p1 is returned; otherwise the point with
        /// the smaller Y is returned.
        /// </summary>
        private Point3D Comparepoints1(Point3D p1,Point3D p2)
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
                // The distance is rounded to two decimals before the test. For example, 0.014
                // becomes 0.01 and counts as the same point, while 0.016 becomes 0.02 and does
                // not.
                if (Math.Round(p1.DistanceTo(p2), 2) <= 0.01)
             {
                   p1.Equals(p2);
                    return p1;
                }
                else if (p1.Y > p2.Y)
                {
                    return p2;
                }
                else
                {
                    return p1;
                }
            }
            return null;
        }
        /// <summary>
        /// Same as Comparepoints1 for null and near-equal points, but for two distinct points it
        /// returns the one with the larger Y.
        /// </summary>
        private Point3D Comparepoints2(Point3D p1, Point3D p2)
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
                else if (p1.Y < p2.Y)
                {
                    return p2;
                }
                else
                {
                    return p1;
                }
            }
            return null;
        }
    }

}
