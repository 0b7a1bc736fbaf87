using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.Modeler
{
    /// <summary>
    /// A closed space (compartment) of the cross-section, as SpaceDetector finds it: the planar
    /// surface inside the strakes that bound it (written from its callers).
    /// </summary>
    class LongSpace : PlanarSurface
    {
        internal LongSpace(PlanarSurface surface, int spaceId, double area, List<Point3D> boundedPoints, CompositeCurve spaceCurve)
            : base(surface)
        {
            SpaceID = spaceId;
            EntityData = spaceId;
            Area = area;
            BoundedPoints = new List<Point3D>(boundedPoints);
            SpaceCurve = spaceCurve;
        }

        internal int SpaceID { get; set; }
        /// <summary>Area in m².</summary>
        internal double Area { get; set; }
        internal List<Point3D> BoundedPoints { get; }
        internal CompositeCurve SpaceCurve { get; }
        internal List<LongStrake> StrakeList { get; } = new List<LongStrake>();

        /// <summary>The outline of the space in the section plane (Y, Z).</summary>
        internal List<Point2D> SpacePtList => (SpaceCurve?.GetPointsByLengthTolerance(0.01) ?? BoundedPoints).Select(p => new Point2D(p.Y, p.Z)).ToList();

        /// <summary>The centroid of the space in the section plane (X = 0), set by ProjectionOfCentroid.</summary>
        internal Point3D Centroid { get; private set; }
        internal void ProjectionOfCentroid(Point3D centroid) => Centroid = new Point3D(0, centroid.Y, centroid.Z);

        /// <summary>The strakes that bound the space.</summary>
        internal List<LongStrake> GetAttachedGeometries() => StrakeList;

        /// <summary>The junction points the space's boundary runs through.</summary>
        internal List<Point3D> GetPoint3Ds() => BoundedPoints;

        /// <summary>The outline of the space mirrored to the starboard side (Y negated).</summary>
        internal Point3D[] GetMirroredEntity() => (SpaceCurve?.GetPointsByLengthTolerance(0.01) ?? BoundedPoints).Select(p => new Point3D(p.X, -p.Y, p.Z)).ToArray();
        // Members the modeler reads.
        /// <summary>The depth of the space (its box's Z span).</summary>
        internal double Height => BoxMax.Z - BoxMin.Z;
    }
}
