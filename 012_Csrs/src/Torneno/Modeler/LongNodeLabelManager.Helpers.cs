using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Modeler.Enum;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.Modeler
{
    /// <summary>Geometry helpers the node label placement calls (written from those callers).</summary>
    partial class LongNodeLabelManager
    {
        /// <summary>The curves the line crosses, and the crossing points.</summary>
        private static List<ICurve> GetIntersectedCurves(Line line, List<ICurve> curves, out List<Point3D> points)
        {
            points = new List<Point3D>();
            var crossed = new List<ICurve>();
            foreach (var curve in curves)
            {
                var hits = Curve.Intersection(line, curve);
                if (hits.Length > 0)
                {
                    crossed.Add(curve);
                    points.AddRange(hits);
                }
            }
            return crossed;
        }

        /// <summary>True when the point lies on the curve (within 0.01).</summary>
        private static bool IsPointAlongCurve(ICurve curve, Point3D point) =>
            curve.ClosestPointTo(point, out double t) && curve.PointAt(t).DistanceTo(point) <= 0.01;

        /// <summary>Angle (degrees, 0 to 360) to turn the first vector counter-clockwise onto the second, seen in the plane.</summary>
        private static double GetAngleBetVectors(Vector3D from, Vector3D to, EPlaneType plane)
        {
            double Angle(Vector3D v) => plane == EPlaneType.XY ? Math.Atan2(v.Y, v.X) : plane == EPlaneType.ZX ? Math.Atan2(v.X, v.Z) : Math.Atan2(v.Z, v.Y);
            double degrees = (Angle(to) - Angle(from)) * 180 / Math.PI;
            return degrees < 0 ? degrees + 360 : degrees;
        }
    }

    /// <summary>Curve helpers of the label placement (written from their callers).</summary>
    internal static class CommonMethods
    {
        /// <summary>The points of the curves, end to end.</summary>
        internal static List<Point3D> GetPointList(IEnumerable<ICurve> curves) =>
            curves.SelectMany(c => c.GetPointsByLengthTolerance(0.01)).ToList();

        /// <summary>A line from the point along the direction: long enough to cross the section, or one of 100.</summary>
        internal static Line GetLineAlongVector(Point3D start, Vector3D direction, bool acrossSection)
        {
            var d = (Vector3D)direction.Clone();
            d.Normalize();
            return new Line(start, start + d * (acrossSection ? 1e6 : 100));
        }
    }

    internal static class NumberCheckingHelper
    {
        /// <summary>Equal within 1e-6.</summary>
        internal static bool IsEqual(double a, double b) => Math.Abs(a - b) < 1e-6;
    }
}
