using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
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

        /// <summary>The lowest point of the section, the origin its stiffener-span outlines are measured from.</summary>
        private Point3D m_sectionOrigin;

        private void SectionMidPointAndAxisData(Point3D origin) => m_sectionOrigin = origin;

        /// <summary>The deck transverses: girders of the section (centre-line and other girders, watertight or not).</summary>
        private static List<StrakeModel> GetDeckTransverseStrakes(List<StrakeModel> strakes) =>
            strakes.FindAll(p => p.MemberType.Value == StrakeTypes.ShellCLGirder || p.MemberType.Value == StrakeTypes.WatertightBottomGirder
                || p.MemberType.Value == StrakeTypes.NontightBottomGirder
                || p.MemberType.Value == StrakeTypes.CommonGirder || p.MemberType.Value == StrakeTypes.GirderStiffener);

        /// <summary>The deck longitudinals: deck strakes of the section.</summary>
        private static List<StrakeModel> GetDeckLongitudinalStrakes(List<StrakeModel> strakes) =>
            strakes.FindAll(p => p.MemberType.Value == StrakeTypes.Deck || p.MemberType.Value == StrakeTypes.LONGDECK || p.MemberType.Value == StrakeTypes.StrengthDeck);

        /// <summary>Of the girders, the one whose upper end is lowest (the given one when there is only it).</summary>
        private static StrakeModel GetMinGirderStrake(List<StrakeModel> girders, StrakeModel girder) =>
            girders.OrderBy(p => Math.Max(p.StartZ.Value, p.EndZ.Value)).FirstOrDefault() ?? girder;

        /// <summary>The strakes of the outer shell (keel, bottom, bilge, side shell and the outer-shell kinds).</summary>
        private static List<StrakeModel> OuterShellStrakes(List<StrakeModel> strakes) =>
            strakes.FindAll(p => p.MemberType.Value == StrakeTypes.Keel || p.MemberType.Value == StrakeTypes.Bottom || p.MemberType.Value == StrakeTypes.Bilge
                || p.MemberType.Value == StrakeTypes.SideShell || p.MemberType.Value == StrakeTypes.OuterShell || p.MemberType.Value == StrakeTypes.BulkCarrierOuterShellBottomStrake);

        /// <summary>
        /// The deck, hopper and (for machinery and ends) deck-side outlines of the section: the
        /// region builders get the section's shell, stringer and girder strakes.
        /// </summary>
        private void DrawBulkhead(ShipType shipType, List<StrakeModel> strakes, double maxYOfSection, double maxZOfSection,
            List<StrakeModel> diaphragms, List<StrakeModel> deckLongitudinals, EnumCompartmentRegion region = EnumCompartmentRegion.Undefined)
        {
            List<StrakeModel> outerShell = OuterShellStrakes(strakes);
            List<StrakeModel> stringers = GetAllstringerStrake(strakes);
            List<StrakeModel> girders = GetAllGirderStrakes(strakes);
            StrakeModel lastGirder = girders.OrderByDescending(p => Math.Max(p.StartY.Value, p.EndY.Value)).FirstOrDefault();
            if (region == EnumCompartmentRegion.Undefined)
                DeckRegion(shipType, strakes, maxYOfSection, maxZOfSection, outerShell, stringers);
            else
                DeckRegionForMachineryOrAftFore(shipType, strakes, maxYOfSection, maxZOfSection, outerShell, stringers, region);
            if (lastGirder != null)
                HopperRegion(outerShell, strakes, girders, stringers, lastGirder);
        }

        /// <summary>The duct-keel / floor outlines between the centre-line girder and the outboard girders.</summary>
        private void DrawTransverseBulkHead(StrakeModel firstClGirder, List<StrakeModel> clGirders, List<StrakeModel> superTransverses,
            List<StrakeModel> deckTransverses, List<StrakeModel> diaphragms, List<StrakeModel> outerStrips, StrakeModel lastGirder)
        {
            List<StrakeModel> innerBottom = m_sectionDataModel.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.InnerBottom || p.MemberType.Value == StrakeTypes.InnerBottom);
            List<StrakeModel> watertightGirders = deckTransverses.FindAll(p => p.MemberType.Value == StrakeTypes.WatertightBottomGirder);
            DuctKeelFloorRegion(firstClGirder, clGirders, watertightGirders, deckTransverses, outerStrips.Concat(OuterShellStrakes(m_sectionDataModel.StrakeList)).ToList(), innerBottom, lastGirder);
        }

        /// <summary>The stool outlines of the transverse bulkhead (tankers).</summary>
        private void TransverseBulkHead(List<StrakeModel> diaphragms, List<StrakeModel> strakes, List<StrakeModel> deckTransverses,
            List<StrakeModel> deckLongitudinals, StrakeModel lowestGirder)
        {
            if (lowestGirder != null && strakes.Any(p => p.MemberType.Value == StrakeTypes.Stool))
                StoolRegion(strakes, lowestGirder);
        }

        /// <summary>The stool outlines against the half-breadth bulkhead (bulk carriers).</summary>
        private void SideLongitudinalBulkHead(List<StrakeModel> strakes, StrakeModel firstClGirder)
        {
            if (firstClGirder != null && strakes.Any(p => p.MemberType.Value == StrakeTypes.Stool))
                StoolRegion(strakes, firstClGirder);
        }

        /// <summary>Whether the point lies inside the space or on its boundary.</summary>
        private static bool FindSpaceIntersection(LongSpace space, Point3D point) =>
            space != null && point != null && Utility.PointInPolygon(new Point2D(point.Y, point.Z), space.SpacePtList, 1) != pointStatusType.Outside;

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

    /// <summary>What DrawRegions carries between its steps: the first centre-line girder and the region log.</summary>
    internal class SectionBuildState
    {
        internal StrakeModel _firstClGirderStrake;
        internal string str = "";

        /// <summary>The strake is of the first centre-line girder's member type.</summary>
        internal bool HasSameTypeAsFirstGirder(StrakeModel strake) =>
            _firstClGirderStrake != null && strake.MemberType.Value == _firstClGirderStrake.MemberType.Value;

        internal void Append(string text) => str += text;
    }

    /// <summary>Gathers the vertices of the section's drawn strakes (their extent gives the section's size).</summary>
    internal class StrakeVertexBuffer
    {
        internal List<Point3D> _StrakeVertices = new List<Point3D>();

        internal void CollectVertices(devDept.Eyeshot.Entities.Entity entity)
        {
            if (entity is ICurve curve)
            {
                _StrakeVertices.Add(curve.StartPoint);
                _StrakeVertices.Add(curve.EndPoint);
            }
        }
    }

    /// <summary>Queries of strake lists the region pieces use.</summary>
    internal static class StrakeModelListExtensions
    {
        /// <summary>The strake of the list nearest to the given one (by their nearest ends); the given strake itself when it is in the list, null for none.</summary>
        internal static StrakeModel GetClosestStakeforCoordinates(this List<StrakeModel> strakes, StrakeModel strake)
        {
            if (strake == null || strakes == null || strakes.Count == 0)
                return strake;
            if (strakes.Contains(strake))
                return strake;
            Point3D[] ends = { new Point3D(0, strake.StartY.Value, strake.StartZ.Value), new Point3D(0, strake.EndY.Value, strake.EndZ.Value) };
            return strakes.OrderBy(p => ends.Min(e => Math.Min(e.DistanceTo(new Point3D(0, p.StartY.Value, p.StartZ.Value)), e.DistanceTo(new Point3D(0, p.EndY.Value, p.EndZ.Value))))).First();
        }
    }
}
