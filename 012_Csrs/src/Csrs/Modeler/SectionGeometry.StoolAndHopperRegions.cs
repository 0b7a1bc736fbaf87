/*
 * Builds closed boundary outlines for the stool and hopper areas of a cross-section and records
 * them in m_stiffenerSpanRegion under a FrameType key. Each outline is a list of Point2D whose X
 * holds a horizontal section coordinate and whose Y holds the Z elevation. StoolRegion splits
 * strakes at an elevation threshold, closes each group with two straight lines into a
 * CompositeCurve and reads back its distinct vertices. HopperRegion lists corner points directly,
 * taking some from helper methods and the rest from the section extremes m_maxYOfSection and
 * m_minZOfSection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Csrs.DataModel.Entities;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using Csrs.Common.CommonEntities.Enumeration;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler
{
    internal partial class SectionGeometry : ISerializable
    {
        /// <summary>
        /// Produces two outlines, STOOL from strakes below the threshold and TOPTRANSVERSTOOL from
        /// those above it. It needs at least one Stool strake with an endpoint at X equal to 0 and
        /// at least one strake on each side of the threshold, because the lists are indexed at 0
        /// and indexing an empty list throws.
        /// </summary>
        private void StoolRegion(List<StrakeModel> allStrakesInSection, StrakeModel firstClGirderStrake)
        {
            // Stool region calculation...
            var strakeElevationFilter = new StrakeElevationFilter();
            var allStoolStrakesPt = new List<StrakeModel>();
            var stoolStrakes = new List<LongStrake>();
            var stoolStrakes1 = new List<LongStrake>();
            var splitedLine = new List<Point2D>();
            var splitedLine1 = new List<Point2D>();

            // Flattens every long strake in LongStrakeList, not only those in allStrakesInSection,
            // so the threshold filters alone decide which strakes enter each outline.
            var stoolStrakesList = LongStrakeList.SelectMany(x => x.Value).ToList();
            var stoolRegion = new CompositeCurve();
            var stoolRegion1 = new CompositeCurve();

            // Keeps Stool strakes with an endpoint at X equal to 0, sorted by lower Z so element 0
            // is the lowest.
            allStoolStrakesPt = allStrakesInSection.FindAll(p => GetLongStrake(p).StrakeType == StrakeTypes.Stool && (GetLongStrake(p).StartPoint.X == 0f || GetLongStrake(p).EndPoint.X == 0f)).OrderBy(strake => Math.Min(GetLongStrake(strake).StartPoint.Z, GetLongStrake(strake).EndPoint.Z)).ToList();

            // The threshold is the top of that lowest strake: endpoints at Z 2 and Z 5 give 5.
            strakeElevationFilter._comparisionPt = Math.Max(GetLongStrake(allStoolStrakesPt[0]).StartPoint.Z, GetLongStrake(allStoolStrakesPt[0]).EndPoint.Z);

            // Sorted by lower Z, so element 0 is the lowest strake of the group and the last entry
            // the highest.
            stoolStrakes = stoolStrakesList.OrderBy(strake => Math.Min(strake.StartPoint.Z, strake.EndPoint.Z)).Where(strakeElevationFilter.IsBelowThreshold).ToList();

             // Start corner is the lower endpoint of the lowest strake as (Y, Z): a strake from (Y
             // 2, Z 5) to (Y 4, Z 3) gives (4, 3).
             var firstPt = new Point2D { X = stoolStrakes[0].StartPoint.Z < stoolStrakes[0].EndPoint.Z ? stoolStrakes[0].StartPoint.Y : stoolStrakes[0].EndPoint.Y, Y = Math.Min(stoolStrakes[0].StartPoint.Z, stoolStrakes[0].EndPoint.Z)};
            
            // Last stool strake end point
            var end = new Point2D { X = Math.Min(stoolStrakes[stoolStrakes.Count - 1].StartPoint.Y, stoolStrakes[stoolStrakes.Count - 1].EndPoint.Y), Y = stoolStrakes[stoolStrakes.Count - 1].StartPoint.Y < stoolStrakes[stoolStrakes.Count - 1].EndPoint.Y ? stoolStrakes[stoolStrakes.Count - 1].StartPoint.Z : stoolStrakes[stoolStrakes.Count - 1].EndPoint.Z };

            // Apex shared by both closing lines: the higher endpoint of firstClGirderStrake, using
            // that endpoint's X coordinate horizontally and the larger Z as height.
            var ptUpper3 = new Point2D { X = GetLongStrake(firstClGirderStrake).EndPoint.Z > GetLongStrake(firstClGirderStrake).StartPoint.Z ? GetLongStrake(firstClGirderStrake).EndPoint.X : GetLongStrake(firstClGirderStrake).StartPoint.X, Y = Math.Max(GetLongStrake(firstClGirderStrake).EndPoint.Z, GetLongStrake(firstClGirderStrake).StartPoint.Z) };

            // These two lines join the open ends of the strake chain to the apex so the composite
            // curve forms a loop.
            var lowerCurve = new Line(Plane.YZ, firstPt, ptUpper3);
            var upperCurve = new Line(Plane.YZ, end, ptUpper3);
            foreach(var strake in stoolStrakes)
            {
                stoolRegion.CurveList.AddRange(strake.GetIndividualCurves().ToArray());
            }

            stoolRegion.CurveList.Add(upperCurve);
            stoolRegion.CurveList.Add(lowerCurve);

            // The curve is regenerated at tolerance 0.1 and then sorted and oriented before its
            // vertices are read.
            stoolRegion.RegenMode = regenType.CompileOnly;
            stoolRegion.Regen(0.1);
            stoolRegion.SortAndOrient();

            // Distinct removes vertices repeated where segments meet; each vertex is projected to
            // (Y, Z).
            foreach (var pt in stoolRegion.Vertices.Distinct())
            {
                splitedLine.Add(new Point2D() { X = pt.Y, Y = pt.Z });
            }
            // The outline is recorded only when the region collection exists.
            if (splitedLine != null && m_stiffenerSpanRegion != null)
            {
                m_stiffenerSpanRegion.Add(FrameType.STOOL, splitedLine);
            }
            // Same list and threshold, now the strakes above it, ordered from the highest upper Z
            // down.
            stoolStrakes1 = stoolStrakesList.OrderByDescending(strake => Math.Max(strake.StartPoint.Z, strake.EndPoint.Z)).Where(strakeElevationFilter.IsAboveThreshold).ToList();

            // Start corner is the upper endpoint of the highest strake, mirroring firstPt.
            var firstPt1 = new Point2D { X = stoolStrakes1[0].StartPoint.Z > stoolStrakes1[0].EndPoint.Z ? stoolStrakes1[0].StartPoint.Y : stoolStrakes1[0].EndPoint.Y, Y = Math.Max(stoolStrakes1[0].StartPoint.Z, stoolStrakes1[0].EndPoint.Z)};

            // Last stool strake end point
            var end1 = new Point2D{ X = Math.Min(stoolStrakes1[stoolStrakes1.Count - 1].StartPoint.Y, stoolStrakes1[stoolStrakes1.Count - 1].EndPoint.Y), Y = stoolStrakes1[stoolStrakes1.Count - 1].StartPoint.Y < stoolStrakes1[stoolStrakes1.Count - 1].EndPoint.Y ? stoolStrakes1[stoolStrakes1.Count - 1].StartPoint.Z : stoolStrakes1[stoolStrakes1.Count - 1].EndPoint.Z };

            // Closing corner: the smallest Y of the last strake at the top Z of the first, e.g. a
            // Y range of 3 to 6 and a top at Z 12 give (3, 12). It shares its X with end1 and its
            // height with firstPt1, so one closing line is vertical and the other horizontal.
            var ptUpper31 = new Point2D { X = Math.Min(stoolStrakes1[stoolStrakes1.Count - 1].StartPoint.Y, stoolStrakes1[stoolStrakes1.Count - 1].EndPoint.Y), Y = Math.Max(stoolStrakes1[0].StartPoint.Z, stoolStrakes1[0].EndPoint.Z) };

            var lowerCurve1 = new Line(Plane.YZ, firstPt1, ptUpper31);
            var upperCurve1 = new Line(Plane.YZ, end1, ptUpper31);

            foreach (var strake in stoolStrakes1)
            {
                stoolRegion1.CurveList.AddRange(strake.GetIndividualCurves().ToArray());
            }

            stoolRegion1.CurveList.Add(upperCurve1);
            stoolRegion1.CurveList.Add(lowerCurve1);

            stoolRegion1.RegenMode = regenType.CompileOnly;
            stoolRegion1.Regen(0.1);
            stoolRegion1.SortAndOrient();

            foreach (var pt in stoolRegion1.Vertices.Distinct())
            {
                splitedLine1.Add(new Point2D() { X = pt.Y, Y = pt.Z });
            }
            if (splitedLine1 != null && m_stiffenerSpanRegion != null)
            {
                // Kept apart from the STOOL outline under its own key.
                m_stiffenerSpanRegion.Add(FrameType.TOPTRANSVERSTOOL, splitedLine1);
            }
        }

        /// <summary>
        /// Builds the LONGDECK outline as ordered corner points, using one shape anchored on the
        /// long-deck limit point or, when that is null, one anchored on the lowest stringer. When
        /// both anchors are null the list stays empty but is still stored.
        /// </summary>
        private void HopperRegion(List<StrakeModel> outershellStrakes, List<StrakeModel> allStrakesInSection, List<StrakeModel> girderStrakes, List<StrakeModel> stringerStrakes, StrakeModel lastGirderStrake)
        {
            var allLongDeckRegionStrakesPt = new List<StrakeModel>();
            var allInnerHullHopperSideRegionStrakesPt = new List<StrakeModel>();
            var hopperRegionPointList = new List<Point2D>();

            StrakeModel secondWEBStringer = null;
            if (stringerStrakes.Count > 0)
            {
                // Descending by lower Z, so Last is the lowest stringer; stays null when there are
                // no stringers.
                secondWEBStringer = stringerStrakes.OrderByDescending(stringer => Math.Min(GetLongStrake(stringer).EndPoint.Z, GetLongStrake(stringer).StartPoint.Z)).ToList().Last();
            }
            StrakeModel strake1 = null;
            StrakeModel strake2 = null;
            allLongDeckRegionStrakesPt = allStrakesInSection.FindAll(p => GetLongStrake(p).StrakeType == StrakeTypes.LONGDECK);
            allInnerHullHopperSideRegionStrakesPt = allStrakesInSection.FindAll(p => GetLongStrake(p).StrakeType == StrakeTypes.INNERHULLHOPPERSIDE);

            // May return null, which selects the branch taken below.
            var lowerLimitPoint = GetLongDeckExtreamiParts(allLongDeckRegionStrakesPt, outershellStrakes);
            var firstWEBGirderRegionInnerSidePoint = GetFirstWEBGirderRegionInnerSidePoint(lastGirderStrake, allLongDeckRegionStrakesPt, out strake1);
            var secondWEBStringerWEBSidePoint = GetFirstWEBGirderRegionInnerSidePoint(secondWEBStringer, allLongDeckRegionStrakesPt, out strake2);

            GetAllOuterShellPointOnUpDeckSide(allLongDeckRegionStrakesPt, allInnerHullHopperSideRegionStrakesPt);

            if (lowerLimitPoint != null)
            {
                // The outline starts at the section's maximum Y at the limit point's height, then
                // moves to the limit point itself.
                hopperRegionPointList.Add(new Point2D() { X = m_maxYOfSection, Y = lowerLimitPoint.Z });
                hopperRegionPointList.Add(new Point2D() { X = lowerLimitPoint.Y, Y = lowerLimitPoint.Z });

                // The list is passed in so the helper can add points at this position, between the
                // limit point and the girder point appended next.
                GetDownIntersectionSplittedPoints(allLongDeckRegionStrakesPt, hopperRegionPointList, lowerLimitPoint, firstWEBGirderRegionInnerSidePoint);

                hopperRegionPointList.Add(new Point2D() { X = firstWEBGirderRegionInnerSidePoint.Y, Y = firstWEBGirderRegionInnerSidePoint.Z });

                // Lower endpoint of the last girder strake, using its X coordinate horizontally:
                // for ends at Z 1 and Z 4 the Z 1 end is taken.
                hopperRegionPointList.Add(new Point2D() { X = GetLongStrake(lastGirderStrake).EndPoint.Z < GetLongStrake(lastGirderStrake).StartPoint.Z ? GetLongStrake(lastGirderStrake).EndPoint.X : GetLongStrake(lastGirderStrake).StartPoint.X, Y = GetLongStrake(lastGirderStrake).EndPoint.Z < GetLongStrake(lastGirderStrake).StartPoint.Z ? GetLongStrake(lastGirderStrake).EndPoint.Z : GetLongStrake(lastGirderStrake).StartPoint.Z });

                // Drops to the section bottom at the same horizontal value, then runs across to
                // the corner at maximum Y and minimum Z.
                hopperRegionPointList.Add(new Point2D() { X = GetLongStrake(lastGirderStrake).EndPoint.Z < GetLongStrake(lastGirderStrake).StartPoint.Z ? GetLongStrake(lastGirderStrake).EndPoint.X : GetLongStrake(lastGirderStrake).StartPoint.X, Y = m_minZOfSection  });
                hopperRegionPointList.Add(new Point2D() { X = m_maxYOfSection, Y = m_minZOfSection});
            }
            else if (secondWEBStringerWEBSidePoint != null)
            {
                // The stringer-based shape starts at the stringer's side point, followed by the
                // girder point.
                hopperRegionPointList.Add(new Point2D() { X = secondWEBStringerWEBSidePoint.Y, Y = secondWEBStringerWEBSidePoint.Z });

                hopperRegionPointList.Add(new Point2D() { X = firstWEBGirderRegionInnerSidePoint.Y, Y = firstWEBGirderRegionInnerSidePoint.Z });

                hopperRegionPointList.Add(new Point2D() { X = GetLongStrake(lastGirderStrake).EndPoint.Z < GetLongStrake(lastGirderStrake).StartPoint.Z ? GetLongStrake(lastGirderStrake).EndPoint.X : GetLongStrake(lastGirderStrake).StartPoint.X, Y = m_minZOfSection });
                hopperRegionPointList.Add(new Point2D() { X = m_maxYOfSection, Y = m_minZOfSection });
                // Climbs from the bottom corner to the height of the stringer's endpoint with the
                // larger X, then ends at that endpoint.
                hopperRegionPointList.Add(new Point2D() { X = m_maxYOfSection, Y = GetLongStrake(secondWEBStringer).EndPoint.X > GetLongStrake(secondWEBStringer).StartPoint.X ? GetLongStrake(secondWEBStringer).EndPoint.Z : GetLongStrake(secondWEBStringer).StartPoint.Z });
                hopperRegionPointList.Add(new Point2D() { X = GetLongStrake(secondWEBStringer).EndPoint.X > GetLongStrake(secondWEBStringer).StartPoint.X ? GetLongStrake(secondWEBStringer).EndPoint.X : GetLongStrake(secondWEBStringer).StartPoint.X, Y = GetLongStrake(secondWEBStringer).EndPoint.X > GetLongStrake(secondWEBStringer).StartPoint.X ? GetLongStrake(secondWEBStringer).EndPoint.Z : GetLongStrake(secondWEBStringer).StartPoint.Z });
            }

            // Stored under LONGDECK whichever branch ran, including the empty case.
            if (hopperRegionPointList != null && m_stiffenerSpanRegion != null)
            {
                m_stiffenerSpanRegion.Add(FrameType.LONGDECK, hopperRegionPointList);
            }
        }
    }
}
