using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using devDept.Geometry;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
    /// <summary>
    /// Strake queries the stiffener-span outlines use (written from their callers in the region
    /// pieces of SectionGeometry).
    /// </summary>
    internal partial class SectionGeometry
    {
        /// <summary>
        /// Of several girder strakes, the one whose lower end lies nearest the keel (centre line at
        /// the section's lowest Z); the given strake when the list is empty.
        /// </summary>
        private StrakeModel getIsoBufKeelProxim(List<StrakeModel> strakes, StrakeModel strake)
        {
            if (strakes == null || strakes.Count == 0)
                return strake;
            return strakes.OrderBy(p => LowerEnd(p).DistanceTo(new Point3D(0, 0, m_minZOfSection))).First();
        }

        /// <summary>
        /// The point where an inner-bottom strake meets the outer shell (the outboard one when
        /// there are several); null when no inner-bottom end lies on an outer-shell strake end.
        /// </summary>
        private Point3D GetOuterCLBottomHullPoint(List<StrakeModel> outershellStrakes, List<StrakeModel> innerBottomStrakes)
        {
            if (outershellStrakes == null || innerBottomStrakes == null)
                return null;
            var shellEnds = outershellStrakes.SelectMany(Ends).ToList();
            return innerBottomStrakes.SelectMany(Ends)
                .Where(p => shellEnds.Any(q => q.DistanceTo(p) < 1e-3))
                .OrderByDescending(p => p.Y).FirstOrDefault();
        }

        /// <summary>An end the two strakes share (within 1e-3); null when they do not meet end to end.</summary>
        private static Point3D SharedEnd(StrakeModel a, StrakeModel b) =>
            a == null || b == null ? null : Ends(a).FirstOrDefault(p => Ends(b).Any(q => q.DistanceTo(p) < 1e-3));

        /// <summary>Where a strake of the first list meets one of the second end to end; null when none does.</summary>
        private Point3D GetStrakeInstersection(List<StrakeModel> strakes, List<StrakeModel> others)
        {
            if (strakes == null || others == null)
                return null;
            return strakes.SelectMany(a => others.Select(b => SharedEnd(a, b))).FirstOrDefault(p => p != null);
        }

        /// <summary>Where the strake meets one of the others end to end, and that other strake; null when none does.</summary>
        private Point3D GetStakeIntersectionPoint(StrakeModel strake, List<StrakeModel> others, out StrakeModel other)
        {
            other = others?.FirstOrDefault(b => SharedEnd(strake, b) != null);
            return other == null ? null : SharedEnd(strake, other);
        }

        /// <summary>
        /// The first point inside the drawn strake (not at its ends) where another drawn strake
        /// ends on it; null when nothing is attached along it.
        /// </summary>
        private Point3D GetStrakeInstersection(LongStrake strake)
        {
            foreach (LongStrake other in LongStrakeList.Values.SelectMany(p => p).Where(p => p != strake))
            {
                foreach (Point3D end in new[] { other.StartPoint, other.EndPoint })
                {
                    if (end.DistanceTo(strake.StartPoint) < 1e-3 || end.DistanceTo(strake.EndPoint) < 1e-3)
                        continue;
                    double t;
                    if (strake.ClosestPointTo(end, out t) && strake.PointAt(t).DistanceTo(end) < 1e-3)
                        return end;
                }
            }
            return null;
        }

        /// <summary>The lowest point where a long-deck strake meets the outer shell; null when none does.</summary>
        private Point3D GetLongDeckExtreamiParts(List<StrakeModel> longDeckStrakes, List<StrakeModel> outershellStrakes)
        {
            if (longDeckStrakes == null || outershellStrakes == null)
                return null;
            return longDeckStrakes.SelectMany(a => outershellStrakes.Select(b => SharedEnd(a, b))).Where(p => p != null).OrderBy(p => p.Z).FirstOrDefault();
        }

        /// <summary>Where the girder (or stringer) meets a long-deck strake, and that strake; null when it meets none.</summary>
        private Point3D GetFirstWEBGirderRegionInnerSidePoint(StrakeModel girder, List<StrakeModel> longDeckStrakes, out StrakeModel longDeckStrake)
        {
            return GetStakeIntersectionPoint(girder, longDeckStrakes, out longDeckStrake);
        }

        /// <summary>The points where the long deck meets the inner hull / hopper side (gathered for the hopper outline).</summary>
        private List<Point3D> m_upDeckSidePoints = new List<Point3D>();

        /// <summary>Gathers the points where long-deck strakes meet inner-hull / hopper-side strakes.</summary>
        private void GetAllOuterShellPointOnUpDeckSide(List<StrakeModel> longDeckStrakes, List<StrakeModel> innerHullHopperStrakes)
        {
            m_upDeckSidePoints = longDeckStrakes.SelectMany(a => innerHullHopperStrakes.Select(b => SharedEnd(a, b))).Where(p => p != null).ToList();
        }

        /// <summary>
        /// Adds the gathered deck-side points lying between the lower limit point and the girder
        /// point to the outline, from the outboard one inwards.
        /// </summary>
        private void GetDownIntersectionSplittedPoints(List<StrakeModel> longDeckStrakes, List<Point2D> points, Point3D lowerLimitPoint, Point3D girderPoint)
        {
            if (lowerLimitPoint == null || girderPoint == null)
                return;
            double minY = Math.Min(lowerLimitPoint.Y, girderPoint.Y), maxY = Math.Max(lowerLimitPoint.Y, girderPoint.Y);
            foreach (Point3D p in m_upDeckSidePoints.Where(p => p.Y > minY && p.Y < maxY).OrderByDescending(p => p.Y))
                points.Add(new Point2D { X = p.Y, Y = p.Z });
        }

        /// <summary>The two ends of a strake in the section plane (Y, Z).</summary>
        private static IEnumerable<Point3D> Ends(StrakeModel strake)
        {
            yield return new Point3D(0, strake.StartY.Value, strake.StartZ.Value);
            yield return new Point3D(0, strake.EndY.Value, strake.EndZ.Value);
        }

        /// <summary>The drawn strake of a strake model (looked up under its geometry); null when it is not drawn.</summary>
        internal LongStrake GetLongStrake(StrakeModel strake)
        {
            List<LongStrake> strakes;
            if (strake == null || !LongStrakeList.TryGetValue(strake.GeometryID.Value, out strakes))
                return LongStrakeList.Values.SelectMany(p => p).FirstOrDefault(p => strake != null && p.StrakeId == strake.StrakeID.Value);
            return strakes.FirstOrDefault(p => p.StrakeId == strake.StrakeID.Value);
        }

        /// <summary>The lower end of a strake.</summary>
        private static Point3D LowerEnd(StrakeModel strake) => Ends(strake).OrderBy(p => p.Z).First();
    }

    /// <summary>
    /// Splits drawn strakes at one height: those wholly below it and those wholly above it.
    /// </summary>
    internal class StrakeElevationFilter
    {
        /// <summary>The height the strakes are compared with.</summary>
        internal double _comparisionPt;

        internal bool IsBelowThreshold(LongStrake strake) => Math.Max(strake.StartPoint.Z, strake.EndPoint.Z) <= _comparisionPt;

        internal bool IsAboveThreshold(LongStrake strake) => Math.Min(strake.StartPoint.Z, strake.EndPoint.Z) >= _comparisionPt;
    }
}
