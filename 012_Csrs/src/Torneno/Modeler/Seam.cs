/*
 * Builds seam outlines from a segment: it samples points at fixed fractions along it, fits two
 * three-point arcs through their YZ projections, and tessellates the arcs into point lists chosen
 * by the sign of the endpoints' Y.
 */
namespace Csrs.Modeler
{
    using System;
    using System.Collections.Generic;
    using devDept.Eyeshot.Entities;
    using devDept.Geometry;
    public class Seam
    {
        public Seam()
        {
        }
        /// <summary>
        /// Results come back only through out parameters; a segment shorter than 1 returns with
        /// every output still null.
        /// </summary>
        public void StrakeSeam(out List<Point3D> seamPoints, out List<Point3D> starSeamPoints, out Point3D _lr, out Point3D _ll, out Point3D _ls, out Point3D _le, Point3D l1, Point3D l2, Vector3D v1, Point3D pt)
        {
            // Out parameters must be assigned before any return, so every output starts null.
            Point3D point3D = null;
            _lr = null;
            _ll = point3D;
            point3D = null;
            _ls = null;
            _le = point3D;
            seamPoints = null;
            starSeamPoints = null;
            try
            {
                Line line = new Line(l2, l1);
                Point3D midPoint = line.MidPoint;
                double num = line.Length();
                if (num < 1)
                    return;
                // Sample parameters are fixed fractions of the length; for a length of 10 they are
                // 6, 8, 7, 9 and 5.
                double num1 = num * 0.6;
                double num2 = num * 0.8;
                double num3 = num * 0.7;
                double num4 = num * 0.9;
                double num5 = num * 0.5;
                Curve nurbsForm = line.GetNurbsForm();
                Point3D point3D1 = nurbsForm.PointAt(num1);
                Point3D point3D2 = nurbsForm.PointAt(num2);
                midPoint = nurbsForm.PointAt(num3);
                _ls = nurbsForm.PointAt(num4);
                _le = nurbsForm.PointAt(num5);
                point3D1 = new Point3D(point3D1.X, point3D1.Y, point3D1.Z);
                point3D2 = new Point3D(point3D2.X, point3D2.Y, point3D2.Z);
                midPoint = new Point3D(((Point2D)midPoint).ToArray());
                _ls = new Point3D(((Point2D)_ls).ToArray());
                _le = new Point3D(((Point2D)_le).ToArray());
                // Only Y and Z are kept, so X is dropped and the arcs lie in the YZ plane.
                Point2D point2D = new Point2D(point3D1.Y, point3D1.Z);
                Point2D point2D1 = new Point2D(((Point2D)_le).Y, _le.Z);
                Point2D point2D2 = new Point2D(((Point2D)midPoint).Y, midPoint.Z);
                Point2D point2D3 = new Point2D(point3D2.Y, point3D2.Z);
                Point2D point2D4 = new Point2D(((Point2D)_ls).Y, _ls.Z);
                // Both arcs pass through the 0.7 point: one runs from 0.6 to 0.5, the other from
                // 0.8 to 0.9.
                Arc arc = new Arc(Plane.YZ, point2D, point2D2, point2D1);
                Arc arc1 = new Arc(Plane.YZ, point2D3, point2D2, point2D4);
                seamPoints = new List<Point3D>();
                ((Entity)arc).Regen(0.01);
                ((Entity)arc1).Regen(0.01);
                if (((Point2D)l1).Y >= 0 || ((Point2D)l2).Y >= 0)
                {
                    seamPoints.AddRange(((Entity)arc).Vertices);
                    seamPoints.AddRange(((Entity)arc1).Vertices);
                }
                starSeamPoints = new List<Point3D>();
                ((Entity)arc).Regen(0.01);
                ((Entity)arc1).Regen(0.01);
                // Filled only when both endpoints have Y of zero or less, so one endpoint at Y = 0
                // and the other negative fills both lists.
                if (((Point2D)l1).Y <= 0 && ((Point2D)l2).Y <= 0)
                {
                    starSeamPoints.AddRange(((Entity)arc).Vertices);
                    starSeamPoints.AddRange(((Entity)arc1).Vertices);
                }
            }
            catch (Exception ex)
            {
                // The exception message goes to these calls instead of being rethrown, so outputs
                // keep whatever was assigned before the failure.
                Holders.SingletonHolder59.Invoke(Holders.InstanceHolder0123.Invoke(ex.Message, null));
            }
        }
    }
}
