/*
 * Splits outer-shell strakes into corrosion sub-strakes where they cross the TSC and TBal lines,
 * and gives each piece a region. It also builds closed polygons in the YZ plane and tests strakes
 * against them. For each strake the splitter edits the LongStrake's SubStrakes list in place. The
 * TSC pass runs before the TBal pass, so the second pass can re-split a piece the first one made.
 * PolygonFor3Metre and PolygonFor1_3 store their loops in m_3mPolgon and m_1_3Polgon, and both the
 * 3-metre band and CreatePolgon close two open chains into one loop. CrossedEntities and
 * EnclosedEntities return a strake's id on a match, or -1.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Newtonsoft.Json;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using static Csrs.Common.Logger;
using Csrs.Modeler.Enum;
using Line = devDept.Eyeshot.Entities.Line;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
    internal partial class SectionGeometry : ISerializable
    {
        /// <summary>
        /// Assigns corrosion region to the corrosion sub strakes. 2 subtrakes each will be formed for tbal and tsc strakes
        /// </summary>
        /// <param name="_outershell"></param>
        /// <param name="_tscLine"></param>
        /// <param name="_tBalLine"></param>
        /// <param name="_strakeList"></param>
        void AssignCorrosionRegionForTscTBalSplit(List<StrakeModel> _outershell, Line _tscLine, Line _tBalLine, List<LongStrake> _strakeList)
        {
            // Both split passes reuse these and receive the two halves from SplitBy.
            ICurve iCurve1, iCurve2;
            int splitCount = 0;
            StrakeRegions strakeRegion = StrakeRegions.Tsc;
            foreach (var _strkModel in _outershell)
            {
                // Any exception for one model is logged in the catch below and the loop moves to
                // the next model, so one bad strake does not stop the others being split.
                try
                {
                    LongStrake oLongStrakeToBeSplitted = null;
                    Point3D[] splitPoint = null;

                    // The count rises for every outer-shell model, including ones skipped below,
                    // because it is incremented before the lookup.
                    splitCount++;
                    // StrakeID.Value throws if the model has no id, and the catch below turns that
                    // into a logged skip.
                    LongStrake strakeToBeSplitted = _strakeList.Where(x => x.StrakeId == _strkModel.StrakeID.Value).FirstOrDefault();

                    if (strakeToBeSplitted is null)
                    {
                        CsrsFrameworkHelper.Log($"CorrosionRegionForTscTBalSplit Strake to be splitted is null for strake {_strkModel.StrakeID.ToString()}", EnumCategory.Info, EnumPriority.Critical);
                        continue;
                    }

                    // The intersection uses a 0.1 tolerance, and only the first point found is
                    // used for the split.
                    splitPoint = Curve.Intersection(strakeToBeSplitted, _tscLine, 0.1);

                    // The region starts as the parent's own; if the split lands on an existing
                    // piece, that piece's region replaces it below.
                    strakeRegion = strakeToBeSplitted.xStrakeRegion;


                    //if any split points exists, Splits by TSC or TBal with the help of intersection points
                    if (splitPoint.Count() > 0)
                    {
                        // With at most one sub-strake the strake counts as unsplit, so the list is
                        // emptied and the whole strake becomes the piece to split.
                        if (strakeToBeSplitted.SubStrakes.Count() <= 1)
                        {
                            strakeToBeSplitted.SubStrakes.Clear();
                            oLongStrakeToBeSplitted = strakeToBeSplitted;
                        }
                        else
                        {
                            // The parent is removed so it cannot be chosen as the piece that holds
                            // the split point.
                            if (strakeToBeSplitted.SubStrakes.Contains(strakeToBeSplitted))
                            {
                                strakeToBeSplitted.SubStrakes.Remove(strakeToBeSplitted);
                            }
                            // to handle big strakes like CoekWell etc. same strake is repeated twice, while 1st split getting it to 2 strakes, But 2nd split it should use correct strake, not just 2nd from the list of same strake.
                            if (strakeToBeSplitted.SubStrakes.Count() > 0)
                            {
                                // Picks the first piece whose ClosestPointTo reports success for
                                // the split point; if none does, the result is null and no split
                                // happens.
                                oLongStrakeToBeSplitted = strakeToBeSplitted.SubStrakes
                                                .FirstOrDefault(z => z.ClosestPointTo(splitPoint[0], out double iParam));
                                if (oLongStrakeToBeSplitted != null)
                                {
                                    strakeRegion = oLongStrakeToBeSplitted.xStrakeRegion;
                                }
                            }
                        }

                        double strakeOrgParam = 0;
                        bool split = false;
                        if (oLongStrakeToBeSplitted != null)
                        {
                            // In this pass the chosen piece must also pass ClosestPointTo before
                            // SplitBy runs; the TBal pass leaves this check out.
                            split = oLongStrakeToBeSplitted.ClosestPointTo(splitPoint[0], out strakeOrgParam);
                        }

                        if (oLongStrakeToBeSplitted != null && split == true && oLongStrakeToBeSplitted.SplitBy(splitPoint[0], out iCurve1, out iCurve2))
                        {
                            // The piece leaves the list only once it is split, so a failed split
                            // keeps it.
                            strakeToBeSplitted.SubStrakes.Remove(oLongStrakeToBeSplitted);
                            // Both halves get the same id, _strakeList.Count + splitCount. For
                            // example, with 40 strakes the third model's halves both get id 43.
                            LongStrake strake1 = new LongStrake(strakeToBeSplitted.GeometryId, _strakeList.Count + splitCount, strakeToBeSplitted.InputMethod, StrakeTypes.CorrosionSubStrake);
                            LongStrake strake2 = new LongStrake(strakeToBeSplitted.GeometryId, _strakeList.Count + splitCount, strakeToBeSplitted.InputMethod, StrakeTypes.CorrosionSubStrake);

                            AddSubStrakeWithCurve(strake1, iCurve1);
                            AddSubStrakeWithCurve(strake2, iCurve2);

                            // Regenerates each new strake with a 0.1 tolerance once its curve is
                            // added.
                            strake1.Regen(0.1);
                            strake2.Regen(0.1);
                            //To set correct COT no for cot strakes with insuffient length , assigning strkRegion 
                            if (Math.Round(strakeToBeSplitted.StartPoint.Z, 3) >= Math.Round(splitPoint[0].Z, 3) && Math.Round(strakeToBeSplitted.EndPoint.Z, 3) <= Math.Round(splitPoint[0].Z, 3))
                            {
                                strake1.SetStrakeRegion(strakeRegion);
                                strake2.SetStrakeRegion(StrakeRegions.Bal);
                            }
                            else if (Math.Round(strakeToBeSplitted.StartPoint.Z, 3) <= Math.Round(splitPoint[0].Z, 3) && Math.Round(strakeToBeSplitted.EndPoint.Z, 3) >= Math.Round(splitPoint[0].Z, 3))
                            {
                                strake1.SetStrakeRegion(StrakeRegions.Bal);
                                strake2.SetStrakeRegion(strakeRegion);
                            }
                            // Every remaining piece, including halves kept from an earlier split,
                            // is set to Bal before the new pair is appended at the end of the
                            // list.
                            strakeToBeSplitted.SubStrakes.ForEach(x => x.SetStrakeRegion(StrakeRegions.Bal));
                            strakeToBeSplitted.SubStrakes.Add(strake1);
                            strakeToBeSplitted.SubStrakes.Add(strake2);
                        }
                    }

                    //if any split points exists, Splits by TSC or TBal with the help of intersection points

                    splitPoint = Curve.Intersection(strakeToBeSplitted, _tBalLine, 0.1);
                    // The intersection is taken against the parent strake again, but the piece to
                    // split is looked up among sub-strakes the TSC pass may already have produced.
                    if (splitPoint.Count() > 0)
                    {
                        // Sets to handle longitudinal stiffeners for big strakes - 1328
                        if (strakeToBeSplitted.SubStrakes.Count() <= 1)
                        {
                            // This is the same unsplit case as the TSC pass: the whole strake is
                            // split directly.
                            strakeToBeSplitted.SubStrakes.Clear();
                            oLongStrakeToBeSplitted = strakeToBeSplitted;
                        }
                        else if (strakeToBeSplitted.SubStrakes.Count() > 1)
                        {
                            if (strakeToBeSplitted.SubStrakes.Contains(strakeToBeSplitted))
                            {
                                // Removing the parent keeps FirstOrDefault from returning it
                                // instead of the piece that holds the TBal point.
                                strakeToBeSplitted.SubStrakes.Remove(strakeToBeSplitted);
                            }
                            // to handle big strakes like CoekWell etc. same strake is repeated twice, while 1st split getting it to 2 strakes, But 2nd split it should use correct strake, not just 2nd from the list of same strake.
                            oLongStrakeToBeSplitted = strakeToBeSplitted.SubStrakes
                                                .FirstOrDefault(z => z.ClosestPointTo(splitPoint[0], out double iParam));
                            // FirstOrDefault can return null here, which leaves the strake unsplit
                            // by TBal.
                            if (oLongStrakeToBeSplitted != null)
                            {
                                strakeRegion = oLongStrakeToBeSplitted.xStrakeRegion;
                            }
                        }

                        // Here SplitBy alone decides whether the split happens, with no separate
                        // ClosestPointTo check.
                        if (oLongStrakeToBeSplitted != null && oLongStrakeToBeSplitted.SplitBy(splitPoint[0], out iCurve1, out iCurve2))
                        {
                            strakeToBeSplitted.SubStrakes.Remove(oLongStrakeToBeSplitted);
                            LongStrake strake1 = new LongStrake(strakeToBeSplitted.GeometryId, _strakeList.Count + splitCount, strakeToBeSplitted.InputMethod, StrakeTypes.CorrosionSubStrake);
                            LongStrake strake2 = new LongStrake(strakeToBeSplitted.GeometryId, _strakeList.Count + splitCount, strakeToBeSplitted.InputMethod, StrakeTypes.CorrosionSubStrake);

                            AddSubStrakeWithCurve(strake1, iCurve1);
                            AddSubStrakeWithCurve(strake2, iCurve2);

                            strake1.Regen(0.1);
                            strake2.Regen(0.1);

                            // This mirrors the TSC pass. On a strake running down, the first half
                            // lies above the split point and becomes Bal while the second becomes
                            // Tsc; running up, the first is Tsc and the second Bal.
                            if (Math.Round(strakeToBeSplitted.StartPoint.Z, 3) >= Math.Round(splitPoint[0].Z, 3) && Math.Round(strakeToBeSplitted.EndPoint.Z, 3) <= Math.Round(splitPoint[0].Z, 3))
                            {
                                strake1.SetStrakeRegion(StrakeRegions.Bal);
                                strake2.SetStrakeRegion(StrakeRegions.Tsc);
                            }
                            else if (Math.Round(strakeToBeSplitted.StartPoint.Z, 3) <= Math.Round(splitPoint[0].Z, 3) && Math.Round(strakeToBeSplitted.EndPoint.Z, 3) >= Math.Round(splitPoint[0].Z, 3))
                            {
                                strake1.SetStrakeRegion(StrakeRegions.Tsc);
                                strake2.SetStrakeRegion(StrakeRegions.Bal);
                            }

                            // The TSC halves from the first pass are among the pieces reset to Bal
                            // here before the TBal pair is appended.
                            strakeToBeSplitted.SubStrakes.ForEach(x => x.SetStrakeRegion(StrakeRegions.Bal));
                            strakeToBeSplitted.SubStrakes.Add(strake1);
                            strakeToBeSplitted.SubStrakes.Add(strake2);
                        }
                    }

                   
                }
                catch (Exception e)
                {
                    // The error is logged at Info and Medium; the strake's sub-strake list keeps
                    // whatever state it had reached.
                    CsrsFrameworkHelper.Log($"Corrosion Substrake split failed for strake model in outershell strakes in AssignCorrosionRegionForTscTBalSplit", e, EnumCategory.Info, EnumPriority.Medium);
                }
            }
        }

        /// <summary>
        /// Creates the polgon for the geometry to calculate the strake corrosion region for a section for 3mEI ,that have strake type 30.
        /// </summary>
        /// <param name="section"></param>
        /// <param name="clonedCurve"> cloned result value.</param>
        private void PolygonFor3Metre(SectionModel section, out CompositeCurve clonedCurve)
        {
            // CreateCompositeCurve returns the curve that replaces this one, so the empty instance
            // only seeds the chain.
            CompositeCurve result = new CompositeCurve();
            clonedCurve = new CompositeCurve();
            // MemberType.Value throws for a strake with no member type, and nothing in this method
            // catches it.
            List<StrakeModel> _EIStrakes = section.StrakeList.Where(a => a.MemberType.Value == StrakeTypes.Bottom3MetreEI).ToList();
            List<StrakeModel> _3mTypeStrakes = section.StrakeList.Where(a => a.MemberType.Value == StrakeTypes.Bottom3MetreTypeStrake).ToList();
            StrakeTypes _tempStrakeType = StrakeTypes.CorrosionSubStrake;
            // Bottom3MetreEI strakes take priority, and plain Bottom strakes are used only when
            // there are none.
            if (_EIStrakes != null && _EIStrakes.Count > 0)
            {
                _tempStrakeType = StrakeTypes.Bottom3MetreEI;
            }
            else
            {
                _tempStrakeType = StrakeTypes.Bottom;
            }
            result = CreateCompositeCurve(section, _tempStrakeType, result, false);

            // With an empty chain, m_3mPolgon is left unchanged and the caller gets the empty
            // clonedCurve made above.
            if (result.CurveList.Count > 0)
            {           
                // CSRS ver 1.2.1 - Sections with no longitudinal bulkheads such as J3, "bottomshell" strakes should be taken instead of "keelplate" strakes   
                if (result.StartPoint.Y != 0 || result.EndPoint.Y != 0)
                {
                    result = CreateCompositeCurve(section, StrakeTypes.Keel, result, true);
                }

                if (_3mTypeStrakes != null && _3mTypeStrakes.Count > 0)
                {
                    // The closing line to the bulkhead point starts from whichever end has the
                    // greater Y.
                    Point3D point = result.StartPoint.Y > result.EndPoint.Y ? result.StartPoint : result.EndPoint;

                    if (section.ProfileDims != null)
                    {
                        // float.Parse uses the current culture and throws on text that is not a
                        // number, which aborts the method.
                        Point3D point2 = new Point3D(float.Parse(section.ProfileDims.nOuterBhdPortZ), float.Parse(section.ProfileDims.nOuterBhdPortY), float.Parse(section.ProfileDims.nOuterBhdPortX));
                        Line line = new Line(point, point2);
                        // Joining at the start means inserting at the front so the list stays in
                        // chain order; SortAndOrient then settles order and direction.
                        if (result.StartPoint.Y > result.EndPoint.Y)
                            result.CurveList.Insert(0, line);
                        else
                            result.CurveList.Add(line);
                    }
                }

                result.SortAndOrient();

                // The copy is moved 3000 along negative Z, and CreatePolgon joins the two chains
                // into a closed band. The copy is also returned to the caller through clonedCurve.
                clonedCurve = (CompositeCurve)result.Clone();
                clonedCurve.Translate(new Vector3D(0, 0, -3000));     
                m_3mPolgon = CreatePolgon(result, clonedCurve);
            }
        }

        private void PolygonFor1_3(Line line1, Line line2)
        {
            // Each call replaces the field with a four-edge loop: line1, then start-to-start, then
            // line2, then end-to-end. For example, (0,0)-(0,10) and (5,0)-(5,10) give a rectangle,
            // but lines given in opposite directions give crossing connectors.
            m_1_3Polgon = new CompositeCurve();
            m_1_3Polgon.CurveList.Add(line1);
            var line3 = new Line(line1.StartPoint, line2.StartPoint);
            m_1_3Polgon.CurveList.Add(line3);
            m_1_3Polgon.CurveList.Add(line2);
            var line4 = new Line(line1.EndPoint, line2.EndPoint);
            m_1_3Polgon.CurveList.Add(line4);
            m_1_3Polgon.SortAndOrient();
        }

        /// <summary>
        /// Crossed Entities between the polygon and the strake .
        /// </summary>
        /// <param name="strake">strake entity</param>
        /// <param name="polgyon">polgyon</param>
        /// <returns></returns>
        int CrossedEntities(LongStrake strake, CompositeCurve polgyon)
        {
            // The edge intersection catches strakes that pass through with both ends outside; the
            // endpoint test below catches strakes lying fully inside that touch no edge.
            Point3D[] poins1 = Curve.Intersection(polgyon, strake);
            if (poins1 != null && poins1.Count() > 0)
            {
                return strake.StrakeId;
            }
            else
            {
                // Containment is tested in the YZ plane, and one endpoint inside is enough.
                if (HelperMethods.IsPointInsidePolygon(strake.StartPoint, polgyon.CurveList, EPlaneType.YZ) || HelperMethods.IsPointInsidePolygon(strake.EndPoint, polgyon.CurveList, EPlaneType.YZ))
                {
                    return strake.StrakeId;
                }
            }

            // -1 means the strake neither meets an edge nor has an endpoint inside.
            return -1;
        }

        /// <summary>
        /// Enclosed Entities between the polygon and the strake .
        /// </summary>
        /// <param name="strake">strake entity</param>
        /// <param name="polgyon">polgyon</param>
        /// <returns></returns>
        int EnclosedEntities(LongStrake strake, CompositeCurve polgyon)
        {
            // Only the two endpoints are tested, so any strake whose ends both lie inside counts
            // as enclosed, whatever its path between them.
            bool p1 = HelperMethods.IsPointInsidePolygon(strake.StartPoint, polgyon.CurveList, EPlaneType.YZ);
            bool p2 = HelperMethods.IsPointInsidePolygon(strake.EndPoint, polgyon.CurveList, EPlaneType.YZ);
            if (p1 && p2)
            {
                return strake.StrakeId;
            }

            return -1;
        }

        /// <summary>
        /// creates the polygon.
        /// </summary>
        /// <param name="curve1"></param>
        /// <param name="curve2"></param>
        /// <returns></returns>
        CompositeCurve CreatePolgon(CompositeCurve curve1, CompositeCurve curve2)
        {
            // curve2 should run in the same direction as curve1, as a translated clone does, so
            // that the start-to-start and end-to-end connectors close the loop without crossing.
            CompositeCurve polygon = new CompositeCurve();
            var line1 = new Line(curve1.StartPoint, curve2.StartPoint);
            var line2 = new Line(curve1.EndPoint, curve2.EndPoint);
            polygon.CurveList.AddRange(curve1.CurveList);
            polygon.CurveList.Add(line1);
            polygon.CurveList.AddRange(curve2.CurveList);
            polygon.CurveList.Add(line2);
            // SortAndOrient reorders and orients the collected edges into one continuous loop,
            // because curve2 was appended in its own direction rather than reversed.
            polygon.SortAndOrient();

            return polygon;
        }

    }
}
