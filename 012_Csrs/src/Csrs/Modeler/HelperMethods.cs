using System.Collections.Generic;
using System.Linq;
using Csrs.Modeler.Enum;
using devDept.Geometry;

namespace Csrs.Modeler
{
    /// <summary>
    /// Point-in-polygon tests of the modeler for polygons given as closed curve chains (written
    /// from the callers in SectionGeometry; the plane test itself is the Eyeshot one).
    /// </summary>
    internal static class HelperMethods
    {
        /// <summary>True when the point lies inside the polygon the curves bound, seen in the plane.</summary>
        internal static bool IsPointInsidePolygon(Point3D point, IList<ICurve> polygon, EPlaneType plane)
        {
            Point2D To2D(Point3D p) => plane == EPlaneType.XY ? new Point2D(p.X, p.Y) : plane == EPlaneType.ZX ? new Point2D(p.Z, p.X) : new Point2D(p.Y, p.Z);
            var outline = polygon.SelectMany(c => c.GetPointsByLengthTolerance(0.01)).Select(To2D).ToList();
            return Utility.PointInPolygon(To2D(point), outline);
        }

        /// <summary>True when the point lies on one of the polygon's curves (within 1 mm).</summary>
        internal static bool IsStrakePointInPolygon(Point3D point, IList<ICurve> polygon) =>
            polygon.Any(c => c.ClosestPointTo(point, out double t) && c.PointAt(t).DistanceTo(point) <= 1);
    }
}
