using System;
using devDept.Geometry;

namespace Csrs.Modeler.Utilities
{
    /// <summary>
    /// Ship sizes and arc checks the cross-section sketcher keeps (written from its calls).
    /// </summary>
    internal static class ModelerUtilities
    {
        /// <summary>The ship's moulded breadth and depth the sketcher was started with.</summary>
        internal static double MouldedBreadth { get; set; }
        internal static double MouldedDepth { get; set; }

        /// <summary>The arc through the three points is a half circle: the middle point is as far from the chord's middle as half the chord.</summary>
        internal static bool ArePointsOfSemiCircleArc(Point3D start, Point3D middle, Point3D end)
        {
            var centre = (start + end) / 2;
            double halfChord = start.DistanceTo(end) / 2;
            return halfChord > 0 && Math.Abs(middle.DistanceTo(centre) - halfChord) <= 1e-6 * Math.Max(1, halfChord);
        }
    }
}
