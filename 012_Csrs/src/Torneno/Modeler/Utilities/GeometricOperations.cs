using System;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.Modeler.Utilities
{
    /// <summary>
    /// Plane geometry steps the cross-section viewport calls (written from its calls): the
    /// comparisons hand on to UtilityModeling; the arc centre is worked out in the section (YZ)
    /// plane.
    /// </summary>
    internal static class GeometricOperations
    {
        /// <summary>Both ends of the second line lie on the line through the first two points.</summary>
        internal static bool AreCollinear(Point3D start1, Point3D end1, Point3D start2, Point3D end2) =>
            UtilityModeling.AreLineCollinear(new Line(start1, end1), new Line(start2, end2));

        internal static bool IsArcsOverlapping(Arc arc1, Point3D center1, Arc arc2, Point3D center2) =>
            UtilityModeling.AreArcsOverlapping(arc1, center1, arc2, center2);

        /// <summary>
        /// The centre of the arc of the radius through the two points, to the left of the chord
        /// from start to end in the section plane (to the right when flipped); a radius shorter
        /// than half the chord gives the chord's middle.
        /// </summary>
        internal static Point3D CalculateArcCenter(Point3D start, Point3D end, double radius, bool flip)
        {
            double dy = end.Y - start.Y, dz = end.Z - start.Z;
            double chord = Math.Sqrt(dy * dy + dz * dz);
            var middle = new Point3D((start.X + end.X) / 2, (start.Y + end.Y) / 2, (start.Z + end.Z) / 2);
            if (chord == 0)
                return middle;
            double offset = Math.Sqrt(Math.Max(0, radius * radius - chord * chord / 4)) * (flip ? -1 : 1);
            return new Point3D(middle.X, middle.Y - dz / chord * offset, middle.Z + dy / chord * offset);
        }
    }
}
