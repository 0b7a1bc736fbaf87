/*
 * Equality comparers that treat 3D or 2D points as equal when the distance between them, rounded
 * to two decimals, is at most a tolerance (0.01 by default). Hash codes come from each coordinate
 * rounded to a whole unit and joined with dashes, so (1.004, 2, 0) and (1.006, 2, 0) both hash
 * from "1-2-0".
 */
using devDept.Eyeshot.Entities;
using System.Collections.Generic;

namespace Csrs.Modeler.Transverse
{
    /// <summary>
    /// Compares 3D points within a distance tolerance.
    /// </summary>
    class PointComparer : EqualityComparer<devDept.Geometry.Point3D>
    {
        double m_accuracyFactor;
        public PointComparer(double accuracy = 0.01)
        {
            m_accuracyFactor = accuracy;
        }
        public override bool Equals(devDept.Geometry.Point3D pt1, devDept.Geometry.Point3D pt2)
        {
            // At the default tolerance, a distance of 0.014 rounds to 0.01 and counts as equal,
            // while 0.016 rounds to 0.02 and does not.
            if (System.Math.Round(pt1.DistanceTo(pt2), 2) <= m_accuracyFactor)
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode(devDept.Geometry.Point3D _pt)
        {
            return (System.Math.Round(_pt.X, 0).ToString() + "-" + System.Math.Round(_pt.Y, 0).ToString() + "-" + System.Math.Round(_pt.Z, 0).ToString()).GetHashCode();
        }
    }

    /// <summary>
    /// Same rule as PointComparer, applied to X and Y only.
    /// </summary>
    class Point2DComparer : EqualityComparer<devDept.Geometry.Point2D>
    {
        double m_accuracyFactor;
        public Point2DComparer(double accuracy = 0.01)
        {
            m_accuracyFactor = accuracy;
        }

        internal static Point2DComparer Create(double accuracy) => new Point2DComparer(accuracy);
        public override bool Equals(devDept.Geometry.Point2D pt1, devDept.Geometry.Point2D pt2)
        {
            if (System.Math.Round(pt1.DistanceTo(pt2), 2) <= m_accuracyFactor)
            {
                return true;
            }
            return false;
        }

        public override int GetHashCode(devDept.Geometry.Point2D _pt)
        {
            return (System.Math.Round(_pt.X, 0).ToString() + "-" + System.Math.Round(_pt.Y, 0).ToString()).GetHashCode();
        }
    }
}
