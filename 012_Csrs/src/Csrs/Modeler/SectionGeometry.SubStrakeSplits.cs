/*
 * Sorts the long strakes of a section into corrosion regions, using a one-third split curve, a 3m
 * split curve and the matching polygons m_1_3Polgon and m_3mPolgon. For each listed strake id, the
 * two Assign…Split methods find the strake in LongStrakeList and intersect it with the split
 * curve. A strake the curve crosses is cut into two SubStrake halves, which go into the parent's
 * GetSubStrakes list. A strake it misses gets a region set directly. When a cut fails,
 * SplitPointOnThePolygon classifies the piece by where its far endpoint lies against the polygon.
 * The helpers below then assign regions from polygon tests and push the split strakes into the
 * section model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Modeler.Enum;
using HelperMethods = Csrs.Modeler.HelperMethods;
using DataModel = Csrs.DataModel.Entities;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler
{
    partial class SectionGeometry : ISerializable
    {
        /// <summary>
        /// identifies the strake region for 1/3 split up
        /// </summary>
        /// <param name="tobesplited_1_3">strake ids which are intersecting the 1/3 split</param>
        /// <param name="oneThird">1/3 split curve</param>
        /// <param name="_cnt">_cnt</param>
        /// <param name="strakeIdsEnc3m">strake ids which are within 3m region</param>
        private void AssignCorrosionRegionFor1_3Split(IEnumerable<int> tobesplited_1_3, Line oneThird, int _cnt,IEnumerable<int> strakeIdsEnc3m)
        {
            // Flattens every strake list held in LongStrakeList into one list, so ids can be
            // looked up regardless of which group a strake belongs to.
            var items = (from x in LongStrakeList
                         from y in x.Value
                         select y).ToList();

            ICurve r1, r2;
            // Counts the ids processed so far and is passed on as cnt. New sub-strake ids are _cnt
            // + i, so with _cnt = 100 the third id in the list produces halves numbered 103.
            int i = 0;
            LongStrake subStrakeToBeSplit = null;
            foreach (var strakeId2 in tobesplited_1_3)
            {
                // Each id in tobesplited_1_3 is expected to exist in items, because the result is
                // dereferenced straight away; with duplicate StrakeIds the first match wins.
                var tobesplit1_3 = (from x in items where x.StrakeId == strakeId2 select x).FirstOrDefault();
                tobesplit1_3.GetStrakeRegion();
                Point3D[] _splitPt;
                i++;
                // Intersection uses a 0.1 tolerance; only the first returned point, _splitPt[0],
                // is used for splitting further down.
                _splitPt = Curve.Intersection(tobesplit1_3, oneThird, 0.1);
                if (_splitPt.Count() > 0)
                {
                    // A strake not yet split, or holding a single entry, has its list cleared so
                    // that afterwards it holds only the two new halves.
                    if (tobesplit1_3.GetSubStrakes().Count() <= 1)
                    {
                        tobesplit1_3.GetSubStrakes().Clear();
                        subStrakeToBeSplit = tobesplit1_3;
                        SplitSubStrakeFor1_3(subStrakeToBeSplit, _splitPt, tobesplit1_3, _cnt, i,strakeIdsEnc3m);

                    }
                    else
                    {
                        // Once a strake has several sub-strakes, any entry pointing back at the
                        // parent itself is dropped so that only real pieces are considered for
                        // splitting.
                        if (tobesplit1_3.GetSubStrakes().Contains(tobesplit1_3))
                            tobesplit1_3.GetSubStrakes().Remove(tobesplit1_3);
                       
                        // Keeps only the sub-strakes that the split point can actually cut; ToList
                        // makes a copy, so removing entries from the parent list inside the loop
                        // does not disturb the enumeration.
                        var stree = tobesplit1_3.GetSubStrakes().Where(x => x.SplitBy(_splitPt[0], out r1, out r2)).ToList();
                        foreach (var strake in stree)
                        {
                            subStrakeToBeSplit = strake;
                            subStrakeToBeSplit.GetStrakeRegion();
                            // The piece being cut is removed from the parent list before
                            // SplitSubStrakeFor1_3 appends its two halves, so it is replaced
                            // rather than duplicated.
                            if (subStrakeToBeSplit.SplitBy(_splitPt[0], out r1, out r2))
                            {
                                tobesplit1_3.GetSubStrakes().Remove(subStrakeToBeSplit);
                            }
                            SplitSubStrakeFor1_3(subStrakeToBeSplit, _splitPt, tobesplit1_3, _cnt, i, strakeIdsEnc3m);
                        }
                       
                    }
                }
                else
                {
                    // With no crossing, the whole strake lies on one side of the one-third curve;
                    // membership in strakeIdsEnc3m marks it as lying in both regions.
                    if (strakeIdsEnc3m != null && strakeIdsEnc3m.Count() > 0 && strakeIdsEnc3m.Contains(strakeId2))
                    {
                        tobesplit1_3.SetStrakeRegion(StrakeRegions.Within3pt5MRegion);
                    }
                    else
                    {
                        tobesplit1_3.SetStrakeRegion(StrakeRegions.Within1_3DepthRegion);
                    }
                   
                }
            }
        }

        /// <summary>
        /// identifies strake region for 3m split up
        /// </summary>
        /// <param name="toBeSplited_3m">strake ids which are intersecting the 3m split</param>
        /// <param name="_3Mcurve">3m split curve</param>
        /// <param name="_cnt">_cnt</param>
        /// <param name="strakeIdsEnc1_3">strake ids within 1/3 region</param>
        private void AssignCorrosionRegionFor3MSplit(IEnumerable<int> toBeSplited_3m, CompositeCurve _3Mcurve, int _cnt,  IEnumerable<int> strakeIdsEnc1_3)
        {
            var items = (from x in LongStrakeList
                         from y in x.Value
                         select y).ToList();

            ICurve r1, r2;
            int i = 0;
            LongStrake subStrakeToBeSplit = null;
            foreach (var strakeId2 in toBeSplited_3m)
            {
                // As in the one-third case, each id must be present in LongStrakeList for the next
                // steps to work.
                var tobesplit3m = items.FirstOrDefault(x => x.StrakeId == strakeId2);
                Point3D[] _splitPt;
                i++;
                _splitPt = Curve.Intersection(tobesplit3m, _3Mcurve, 0.1);
                if (_splitPt.Count() > 0)
                {
                    // Unlike the one-third path, the existing entry is not cleared here before
                    // splitting.
                    if (tobesplit3m.GetSubStrakes().Count() == 1 || tobesplit3m.GetSubStrakes().Count() == 0)
                    {
                        subStrakeToBeSplit = tobesplit3m;
                        SplitSubStrakeFor3m(subStrakeToBeSplit, _splitPt, tobesplit3m, _cnt, i, strakeIdsEnc1_3);
                    }
                    else if (tobesplit3m.GetSubStrakes().Count() > 1)
                    {
                        if (tobesplit3m.GetSubStrakes().Contains(tobesplit3m))
                            tobesplit3m.GetSubStrakes().Remove(tobesplit3m);
                        // Picks the sub-strakes whose start or end coincides exactly with the
                        // split point; Point3D equality applies no tolerance here.
                        var subStrakes1 = tobesplit3m.GetSubStrakes().Where(x => (x.StartPoint == _splitPt[0] || (x.EndPoint == _splitPt[0])))
                           .ToList();
                        foreach (var strake in subStrakes1)
                        {
                            subStrakeToBeSplit = strake;
                            subStrakeToBeSplit.GetStrakeRegion();
                            if (subStrakeToBeSplit.SplitBy(_splitPt[0], out r1, out r2))
                                tobesplit3m.GetSubStrakes().Remove(subStrakeToBeSplit);

                            SplitSubStrakeFor3m(subStrakeToBeSplit, _splitPt, tobesplit3m, _cnt, i, strakeIdsEnc1_3);
                        }
                    }
                }
                else
                {
                    // No crossing: a strake also listed in strakeIdsEnc1_3 falls in both regions
                    // and gets Within3pt5MRegion, otherwise Within3MRegion.
                    if (strakeIdsEnc1_3 != null && strakeIdsEnc1_3.Count() > 0 && strakeIdsEnc1_3.Contains(strakeId2))
                    {
                        tobesplit3m.SetStrakeRegion(StrakeRegions.Within3pt5MRegion);
                    }
                    else
                    {
                        tobesplit3m.SetStrakeRegion(StrakeRegions.Within3MRegion);
                    }
                }
            }
        }

        /// <summary>
        /// split stake based on 1/3 split
        /// </summary>
        /// <param name="subStrakeToBeSplit">substrake to be split</param>
        /// <param name="splitPt">split point</param>
        /// <param name="strkToBeSplitted">strake to be splitted</param>
        /// <param name="_cnt">_cnt</param>
        /// <param name="cnt">cnt</param>
        /// <param name="strakeIdsEnc1_3">strake ids which are within 3m region</param>
        private void SplitSubStrakeFor1_3(LongStrake subStrakeToBeSplit, Point3D[] splitPt, LongStrake strkToBeSplitted, int _cnt, int cnt, IEnumerable<int> strakeIdsEnc1_3)
        {
            ICurve r1, r2;
            // The region held before the cut is saved so that halves left unclassified by
            // UpdateListByZ can inherit it.
            StrakeRegions prevStrakeRegion = subStrakeToBeSplit.GetStrakeRegion();
            double closestParam = 0.0D;
            // The boolean result of ClosestPointTo acts as an "on this strake" check that gates
            // the split.
            bool isOnStrake = subStrakeToBeSplit.ClosestPointTo(splitPt[0], out closestParam);
            // & binds tighter than &&, so SplitBy runs only when the first two tests both hold; r1
            // and r2 receive the two pieces.
            if (subStrakeToBeSplit is object & isOnStrake && subStrakeToBeSplit.SplitBy(splitPt[0], out r1, out r2))
            {
                LongStrake subStr1 = null;
                LongStrake subStr2 = null;
                
                // Both halves take the parent's GeometryId and InputMethod and the same id _cnt +
                // cnt; with _cnt = 200 and cnt = 2, both are numbered 202.
                subStr1 = new LongStrake(strkToBeSplitted.GeometryId, _cnt + cnt, strkToBeSplitted.InputMethod,
                   StrakeTypes.SubStrake);
                subStr2 = new LongStrake(strkToBeSplitted.GeometryId, _cnt + cnt, strkToBeSplitted.InputMethod,
                        StrakeTypes.SubStrake);
                AddSubStrakeWithCurve(subStr1, r1);
                AddSubStrakeWithCurve(subStr2, r2);
                subStr1.Regen(0.1);
                subStr2.Regen(0.1);
                Math.Round(subStr1.Vertices.Select(p => (Double)p.Z).Min(), 3);
                Math.Round(subStr2.Vertices.Select(p => (Double)p.Z).Min(), 3);
                // UpdateListByZ runs on each half before the region check, so any region it sets
                // takes priority over the inherited one.
                UpdateListByZ(subStr1);
                UpdateListByZ(subStr2);
                if (subStr1.GetStrakeRegion() == StrakeRegions.NotIdentified)
                    subStr1.SetStrakeRegion(prevStrakeRegion);
                if (subStr2.GetStrakeRegion() == StrakeRegions.NotIdentified)
                    subStr2.SetStrakeRegion(prevStrakeRegion);
                // Halves are always appended to the top-level strake, even when a sub-strake was
                // the piece that was cut, so the sub-strake list stays one level deep.
                strkToBeSplitted.GetSubStrakes().Add(subStr1);
                strkToBeSplitted.GetSubStrakes().Add(subStr2);
            }
            else
            {
                // If the piece cannot be cut at the point, it is classified as a whole against the
                // one-third polygon instead.
                SplitPointOnThePolygon(subStrakeToBeSplit, splitPt, strakeIdsEnc1_3, is3m: false);
            }
        }

        /// <summary>
        /// split stake based on 3m split
        /// </summary>
        /// <param name="subStrakeToBeSplit">substrake to be split</param>
        /// <param name="splitPt">split point</param>
        /// <param name="strkToBeSplitted">strake to be splitted</param>
        /// <param name="_cnt">_cnt</param>
        /// <param name="cnt">cnt</param>
        /// <param name="strakeIdsEnc3m">strake ids which are within 1/3 region</param>
        private void SplitSubStrakeFor3m(LongStrake subStrakeToBeSplit, Point3D[] splitPt, LongStrake strkToBeSplitted, int _cnt, int cnt, IEnumerable<int> strakeIdsEnc3m)
        {
            ICurve r1, r2;
            StrakeRegions prevStrakeRegion = subStrakeToBeSplit.GetStrakeRegion();
            // Unlike the one-third variant, no closest-point check is made before SplitBy is
            // attempted.
            if (subStrakeToBeSplit is object && subStrakeToBeSplit.SplitBy(splitPt[0], out r1, out r2))
            {
                LongStrake subStr1 = null;
                LongStrake subStr2 = null;
                subStr1 = new LongStrake(strkToBeSplitted.GeometryId, _cnt + cnt, strkToBeSplitted.InputMethod,
                   StrakeTypes.SubStrake);
                subStr2 = new LongStrake(strkToBeSplitted.GeometryId, _cnt + cnt, strkToBeSplitted.InputMethod,
                        StrakeTypes.SubStrake);
                // A piece whose domain is exactly [0,0] counts as empty; both pieces are then
                // rebuilt from the parent strake's own endpoints and the split point.
                if ((r1.Domain.High == 0.0D && r1.Domain.Low == 0.0D) || (r2.Domain.High == 0.0D && r2.Domain.Low == 0.0D))
                {
                    if (strkToBeSplitted.SubCurve(strkToBeSplitted.StartPoint, splitPt[0], out r1))
                    {
                        strkToBeSplitted.SubCurve(splitPt[0], strkToBeSplitted.EndPoint, out r2);
                    }
                    else
                    {
                        // If the start-to-split sub-curve cannot be taken, the parent is reversed
                        // in place and both pieces are retried; the parent keeps the reversed
                        // direction afterwards.
                        strkToBeSplitted.Reverse();
                        strkToBeSplitted.SubCurve(strkToBeSplitted.StartPoint, splitPt[0], out r1);
                        strkToBeSplitted.SubCurve(splitPt[0], strkToBeSplitted.EndPoint, out r2);
                    }
                }
                AddSubStrakeWithCurve(subStr1, r1);
                AddSubStrakeWithCurve(subStr2, r2);

                subStr1.Regen(0.1);
                subStr2.Regen(0.1);
                Math.Round(subStr1.Vertices.Select(p => (Double)p.Z).Min(), 3);
                Math.Round(subStr2.Vertices.Select(p => (Double)p.Z).Min(), 3);
                UpdateListByZ(subStr1);
                UpdateListByZ(subStr2);
              
                if (subStr1.GetStrakeRegion() == StrakeRegions.NotIdentified)
                    subStr1.SetStrakeRegion(prevStrakeRegion);
                if (subStr2.GetStrakeRegion() == StrakeRegions.NotIdentified)
                    subStr2.SetStrakeRegion(prevStrakeRegion);
                strkToBeSplitted.GetSubStrakes().Add(subStr1);
                strkToBeSplitted.GetSubStrakes().Add(subStr2);
            }
            else
            {
                SplitPointOnThePolygon(subStrakeToBeSplit, splitPt, strakeIdsEnc3m, is3m:true);
            }

        }

        /// <summary>
        /// excluding point on the strake when the strake will not be split
        /// </summary>
        /// <param name="strake">strake to be verified</param>
        /// <param name="splitPt">split point</param>
        /// <param name="is3m">is3m say whether split 3m or 1/3 or not</param>
        private void SplitPointOnThePolygon(LongStrake strake, Point3D[] splitPt, IEnumerable<int> strakeIdsEnc , bool is3m)
        {
            Point3D ptToVeriy = new Point3D(0, 0, 0);
            CompositeCurve polygonToTest = new CompositeCurve();
            // is3m chooses which region polygon the piece is tested against: the 3m polygon when
            // true, the one-third polygon otherwise.
            if (is3m)
            {
                polygonToTest.CurveList.AddRange(m_3mPolgon.CurveList);
            }
            else
            {
                polygonToTest.CurveList.AddRange(m_1_3Polgon.CurveList);
            }
            var _splitPt = splitPt;

            // Tests the endpoint away from the split point; if the split point matches neither end
            // exactly, the start point is tested.
            if (_splitPt[0] == strake.StartPoint)
                ptToVeriy = strake.EndPoint;
            else
                ptToVeriy = strake.StartPoint;
            // The point-in-polygon test is done in the YZ plane, the plane of the section.
            if (HelperMethods.IsPointInsidePolygon(ptToVeriy, polygonToTest.CurveList, EPlaneType.YZ))
            {
                strake.SetStrakeRegion(is3m ? StrakeRegions.Within3MRegion : StrakeRegions.Within1_3DepthRegion);
              
            }
            else
            {
                // More than one crossing with the polygon boundary means the strake passes through
                // the region, even though the tested endpoint lies outside.
                if (Curve.Intersection(polygonToTest, strake).Count() > 1)
                {
                    strake.SetStrakeRegion(is3m ? StrakeRegions.Within3MRegion : StrakeRegions.Within1_3DepthRegion);
                }
                // A second, independent endpoint test; each branch that succeeds sets the same
                // region, so their order does not matter.
                if (HelperMethods.IsStrakePointInPolygon(ptToVeriy, polygonToTest.CurveList))
                {
                    strake.SetStrakeRegion(is3m ? StrakeRegions.Within3MRegion : StrakeRegions.Within1_3DepthRegion);
                   
                }
            }
            // Applied last so that Within3pt5MRegion overrides any region set above; if no test
            // matched, the strake keeps its previous region.
            if (strakeIdsEnc != null && strakeIdsEnc.Count() > 0 && strakeIdsEnc.Contains(strake.StrakeId))
            {
                strake.SetStrakeRegion(StrakeRegions.Within3pt5MRegion);
            }
        }

        /// <summary>
        /// assign the substrake to a strake region
        /// </summary>
        /// <param name="strake">substrake to be assigned</param>
        private void SubStrakeCurveRegion(LongStrake strake)
        {
            bool is3Mregion = false;
            bool is1_3Region = false;
            // Both polygons are always tested, so a strake inside both can be recognised.
            is3Mregion = IsStrakeInPolygon(m_3mPolgon, strake);
            is1_3Region = IsStrakeInPolygon(m_1_3Polgon, strake);
            // A strake inside neither polygon is left with whatever region it already had.
            if (is3Mregion & is1_3Region)
                strake.SetStrakeRegion(StrakeRegions.Within3pt5MRegion);
            else if (is3Mregion)
                strake.SetStrakeRegion(StrakeRegions.Within3MRegion);
            else if (is1_3Region)
                strake.SetStrakeRegion(StrakeRegions.Within1_3DepthRegion);
        }

        /// <summary>
        /// is strake in polygon or not
        /// </summary>
        /// <param name="polygon">polygon</param>
        /// <param name="strake">strake</param>
        /// <returns></returns>
        private bool IsStrakeInPolygon(CompositeCurve polygon, LongStrake strake)
        {
            // Boundary crossings are computed up front, even though they are only needed when
            // neither endpoint is inside.
            var inters = Curve.Intersection(polygon, strake);
            var startPt = HelperMethods.IsPointInsidePolygon(strake.StartPoint, polygon.CurveList, EPlaneType.YZ);
            var endPt = HelperMethods.IsPointInsidePolygon(strake.EndPoint, polygon.CurveList, EPlaneType.YZ);

            // Any single endpoint inside the polygon is enough, because the second branch already
            // covers the both-ends case.
            if (startPt & endPt)
            {
                return true;
            }
            else if (startPt | endPt)
            {
                return true;
            }
            else if (inters != null && inters.Count() > 1)
            {
                // Reached when both endpoints are outside but the strake crosses the boundary at
                // least twice, meaning it passes through the polygon.
                return true;
            }
            else if (HelperMethods.IsStrakePointInPolygon(strake.StartPoint, polygon.CurveList) &&
                HelperMethods.IsStrakePointInPolygon(strake.EndPoint, polygon.CurveList))
            {
                // Last chance: both endpoints pass the separate IsStrakePointInPolygon check.
                return true;
            }
            // Returns false only after all four tests have failed.
            return false;
        }

        /// <summary>
        /// Assigns the given corrosion region to the strakes with the given ids.
        /// </summary>
        /// <param name="strakeRegion">corrosion region to assign</param>
        /// <param name="strakesWithinRegion">ids of the strakes which lie in the region</param>
        private void AssignRegionForCorrosion(StrakeRegions strakeRegion, int[] strakesWithinRegion)
        {
            // Same flattening of LongStrakeList as in the split methods, so any strake can be
            // found by id.
            var items = (from x in LongStrakeList
                         from y in x.Value
                         select y).ToList();
            for (int i = 0; i < strakesWithinRegion.Length; i++)
            {
                var item = (from x in items where x.StrakeId == strakesWithinRegion[i] select x).FirstOrDefault();
                // Ids with no matching strake are skipped; a repeated id just sets the same region
                // again.
                if (item is object)
                {
                    item.SetStrakeRegion(strakeRegion);
                }
            }
           
               
        }

        /// <summary>
        /// based on corrosion metal area, adds corrosion regions to section geometry & strake model & section model
        /// </summary>
        /// <param name="_section">section section model</param>
        private void UpdateDictionariesForSubStrakes(Csrs.DataModel.Entities.SectionModel _section)
        {

            // MouldedBreadth is scaled by 1000; for example, 32.2 gives 32200, which is passed on
            // to AddSplittedStrakesToSection.
            var testUnit = m_ppModel.MouldedBreadth.Value * 1000;
            // Only strakes split into more than one sub-strake are selected; a null SubStrake list
            // is excluded by the is object test.
            var splittedStrk = _section.StrakeList.FindAll(p => p.SubStrake is object && p.SubStrake.Count > 1);
            AddSplittedStrakesToSection(splittedStrk, _section, testUnit);

            // Runs after AddSplittedStrakesToSection and is given the same selection of split
            // strakes.
            AssignMetalLossCrossToSection(splittedStrk, _section);
            
        }

    }
}
