/*
 * Sorts a section's longitudinal strakes into corrosion regions (Above3M, Between1MAnd3M, Below1M)
 * by cutting a strake where it crosses a boundary curve and labelling the two pieces by height.
 * Each of the two split methods does the same steps for every index it gets. It takes that entity
 * from the viewport, intersects it with the boundary, and chooses the curve to cut: the strake
 * itself, or a piece from an earlier split stored in its previous-strakes list. It then builds two
 * new strakes from the pieces and adds them to that list, so a later split on the same strake
 * works on those pieces. The third method labels whole strakes without cutting them.
 */
namespace Csrs.Modeler
{
    using devDept.Eyeshot;
    using Csrs.Common;
    using Csrs.Common.CommonEntities.Enumeration;
    using devDept.Eyeshot.Entities;
    using devDept.Geometry;
    using devDept.Graphics;
    using devDept.Serialization;
    using Microsoft.Practices.ServiceLocation;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Windows;

    internal partial class SectionGeometry : ISerializable
    {
        #region 2M Logic         

        /// <summary>
        /// Assigns Corrosion Region of Above and Below 3M and Splits if necessary
        /// </summary>
        /// <param name="_tobesplited_1_3">strakes within 1M and 3M</param>
        /// <param name="_oneThird">Line form corossion setting where corrosion is 1/3 of Freboard</param>
        private void AssignCorrosionRegionFor1_3Split(IEnumerable<int> _tobesplited_1_3, Line _oneThird, int _cnt, double _zmin_3m, double _zmin_1_3)
        {
            ICurve splitter, beforeSpliter;
            // Counts every input index, even one with no intersection, so new strake numbers can
            // skip. Both pieces of one split get the same number, for example _cnt 40 on the third
            // index gives 43 to both.
            int x = 0;
            LongStrake _pStrake = null;
            var strakeRegions = StrakeRegions.None;
            foreach (int t in _tobesplited_1_3)
            {
                SplitInfo splitHelper = new SplitInfo();
                x++;
                LongStrake rStrake = null;
                LongStrake pStrake = m_viewPort.Entities[t] as LongStrake;
                // Holds the region to copy onto a piece that the height tests below do not settle;
                // it is replaced when an earlier piece is cut instead.
                strakeRegions = pStrake.GetStrakeRegion();
                // Uses a tolerance of 0.1; only the first intersection point is used as the cut.
                splitHelper._splitPt = Curve.Intersection(pStrake, _oneThird, 0.1);
                if (splitHelper._splitPt.Count() > 0)
                {
                    if (pStrake.GetPreviouseStrakes().Count() <= 1)
                    {
                        // With at most one earlier piece, the list is emptied so that afterwards
                        // it holds only the two pieces added below.
                        pStrake.GetPreviouseStrakes().Clear();
                        _pStrake = pStrake;
                    }
                    else
                    {
                        // Drops a self-reference so the strake cannot be chosen as its own earlier
                        // piece.
                        if (pStrake.GetPreviouseStrakes().Contains(pStrake))
                            pStrake.GetPreviouseStrakes().Remove(pStrake);
                        // Takes the first earlier piece accepted by the helper that holds the
                        // intersection points just found; null when none qualifies, and then
                        // nothing is split.
                        _pStrake = pStrake.GetPreviouseStrakes().Where(splitHelper.SpansSplitZ).FirstOrDefault();
                        if (_pStrake != null)
                        {
                            strakeRegions = _pStrake.GetStrakeRegion();
                            // A successful cut here removes the chosen piece from the list,
                            // because the two new pieces replace it.
                            if (_pStrake.SplitBy(splitHelper._splitPt[0], out splitter, out beforeSpliter))
                            {
                                pStrake.GetPreviouseStrakes().Remove(_pStrake);
                            }
                        }
                    }
                    // The out curves used below come from this call. When there is no piece or the
                    // cut fails, no new strakes are made for this index.
                    if (_pStrake != null && _pStrake.SplitBy(splitHelper._splitPt[0], out splitter, out beforeSpliter))
                    {

                        LongStrake pStrakeAbove3M = null;
                        LongStrake pStrakeBelow3M = null;
                        // rStrake is always null here; both pieces take pStrake as parent.
                        pStrakeAbove3M = CreateLongStrake(rStrake, _cnt + x, pStrake, StrakeTypes.Parent);
                        pStrakeBelow3M = CreateLongStrake(rStrake, _cnt + x, pStrake, StrakeTypes.Parent);
                        // A domain of Low 0 and High 0 on either piece is treated as an empty
                        // result, and both halves are rebuilt from pStrake as start-to-point and
                        // point-to-end.
                        if ((splitter.Domain.High == 0 && splitter.Domain.Low == 0) || (beforeSpliter.Domain.High == 0 && beforeSpliter.Domain.Low == 0))
                        {
                            if (pStrake.SubCurve(pStrake.StartPoint, splitHelper._splitPt[0], out splitter))
                                pStrake.SubCurve(splitHelper._splitPt[0], pStrake.EndPoint, out beforeSpliter);
                            else
                            {
                                // Reversing changes the direction of pStrake itself before both
                                // sub-curves are taken again.
                                pStrake.Reverse();
                                pStrake.SubCurve(pStrake.StartPoint, splitHelper._splitPt[0], out splitter);
                                pStrake.SubCurve(splitHelper._splitPt[0], pStrake.EndPoint, out beforeSpliter);

                            }
                        }
                        AddSubStrakeWithCurve(pStrakeAbove3M, splitter);
                        AddSubStrakeWithCurve(pStrakeBelow3M, beforeSpliter);
                        // Regenerates at tolerance 0.1 so that Vertices holds the points the Z
                        // tests below read.
                        pStrakeAbove3M.Regen(0.1);
                        pStrakeBelow3M.Regen(0.1);
                        #region Corrosion region setting
                        // Lowest vertex Z, rounded to 3 decimals; the split Z it is compared with
                        // is not rounded.
                        double pStrakeAbove3M_ZMin = Math.Round(pStrakeAbove3M.Vertices.Select(p => p.Z).Min(), 3);
                        double pStrakeBelow3M_ZMin = Math.Round(pStrakeBelow3M.Vertices.Select(p => p.Z).Min(), 3);
                        // The piece named Above3M counts as the upper one only if its lowest
                        // vertex lies strictly above the cut. Example: lowest Z 3.2, cut at 3.0,
                        // _zmin_3m 3.0, _zmin_1_3 2.5 gives Above3M and Between1MAnd3M.
                        if (pStrakeAbove3M_ZMin > splitHelper._splitPt[0].Z)
                        {
                            if (pStrakeAbove3M_ZMin >= _zmin_3m && _zmin_3m >= _zmin_1_3)
                            {
                                pStrakeAbove3M.SetStrakeRegion(StrakeRegions.Above3M);
                                pStrakeBelow3M.SetStrakeRegion(StrakeRegions.Between1MAnd3M);
                            }
                            else
                            {
                                pStrakeAbove3M.SetStrakeRegion(StrakeRegions.Above3M);
                                pStrakeBelow3M.SetStrakeRegion(strakeRegions);
                            }
                        }
                        else
                        {
                            // Here the pieces' roles are swapped: the piece named Below3M is
                            // labelled upper.
                            if (pStrakeBelow3M_ZMin >= _zmin_1_3 && _zmin_1_3 > _zmin_3m)
                            {
                                pStrakeBelow3M.SetStrakeRegion(StrakeRegions.Above3M);
                                pStrakeAbove3M.SetStrakeRegion(StrakeRegions.Below1M);
                            }
                            else
                            {
                                // The lower piece keeps the original region, and the upper piece
                                // gets Above3M or Between1MAnd3M depending on _zmin_3m.
                                if (pStrakeBelow3M_ZMin >= _zmin_3m)
                                {
                                    pStrakeBelow3M.SetStrakeRegion(StrakeRegions.Above3M);
                                }
                                else
                                {
                                    pStrakeBelow3M.SetStrakeRegion(StrakeRegions.Between1MAnd3M);
                                }
                                pStrakeAbove3M.SetStrakeRegion(strakeRegions);
                            }
                        }
                        #endregion
                        // Update previous strake collection.
                        pStrake.GetPreviouseStrakes().Add(pStrakeAbove3M);
                        // Both pieces are recorded so a later split of this strake can pick one of
                        // them.
                        pStrake.GetPreviouseStrakes().Add(pStrakeBelow3M);
                    }
                }
            }
        }

        /// <summary>
        /// Assigns Corrosion Region of Above and Below 3M and Splits if necessary
        /// </summary>        
        private void AssignCorrosionRegionFor3MSplit(IEnumerable<int> _toBeSplited_3m, ICurve _within3M, int _cnt, double _zmin_3m, double _zmin_1_3)
        {
            ICurve splitter, beforeSpliter;
            int x = 0;
            LongStrake _pStrake = null;
            foreach (int t in _toBeSplited_3m)
            {
                SplitInfo splitHelper = new SplitInfo();
                x++;
                LongStrake rStrake = null;
                LongStrake pStrake = m_viewPort.Entities[t] as LongStrake;
                splitHelper._splitPt = Curve.Intersection(pStrake, _within3M, 0.1);
                if (splitHelper._splitPt.Count() > 0)
                {
                    // Unlike the 1/3 split, a list with zero or one entry is kept as it is before
                    // the new pieces are added.
                    if (pStrake.GetPreviouseStrakes().Count() == 1 || pStrake.GetPreviouseStrakes().Count() == 0)
                    {
                        _pStrake = pStrake;
                    }
                    else if (pStrake.GetPreviouseStrakes().Count() > 1)
                    {
                        // Drops a self-reference, then takes the first earlier piece the helper
                        // accepts; null skips this index.
                        if (pStrake.GetPreviouseStrakes().Contains(pStrake)) pStrake.GetPreviouseStrakes().Remove(pStrake);
                        _pStrake = pStrake.GetPreviouseStrakes().Where(splitHelper.SpansSplitZ).FirstOrDefault();
                        _pStrake?.GetStrakeRegion();
                    }
                    double param = 0.0;
                    // The cut needs a closest point on the chosen curve; the parameter found is
                    // not used further.
                    bool paramStatus = _pStrake != null && _pStrake.ClosestPointTo(splitHelper._splitPt[0], out param);
                    if (_pStrake != null && paramStatus && _pStrake.SplitBy(splitHelper._splitPt[0], out splitter, out beforeSpliter))
                    {
                        // Removes the piece being replaced, but only when it is an earlier piece
                        // and not the strake itself.
                        if (_pStrake != pStrake)
                            pStrake.GetPreviouseStrakes().Remove(_pStrake);
                        LongStrake pStrakeAbove3M = CreateLongStrake(rStrake, _cnt + x, pStrake, StrakeTypes.Parent);
                        LongStrake pStrakeBelow3M = CreateLongStrake(rStrake, _cnt + x, pStrake, StrakeTypes.Parent);
                        AddSubStrakeWithCurve(pStrakeAbove3M, splitter);
                        AddSubStrakeWithCurve(pStrakeBelow3M, beforeSpliter);
                        pStrakeAbove3M.Regen(0.1);
                        pStrakeBelow3M.Regen(0.1);
                        #region Corrosion region setting
                        double pStrakeAbove3M_ZMin = Math.Round(pStrakeAbove3M.Vertices.Select(p => p.Z).Min(), 3);
                        double pStrakeBelow3M_ZMin = Math.Round(pStrakeBelow3M.Vertices.Select(p => p.Z).Min(), 3);
                        // The caller's _zmin_3m is replaced by the rounded cut height, so both
                        // tests below measure against the actual cut.
                        _zmin_3m = Math.Round(splitHelper._splitPt[0].Z, 3);
                        _zmin_1_3 = Math.Round(_zmin_1_3, 3);
                        // Every outcome sets one of three fixed regions; no region is copied from
                        // the original strake. Example: cut at 3.0, _zmin_1_3 2.0, upper piece
                        // lowest Z 3.05 gives Above3M above and Between1MAnd3M below.
                        if (pStrakeAbove3M_ZMin > splitHelper._splitPt[0].Z)
                        {
                            if (pStrakeAbove3M_ZMin >= _zmin_3m && _zmin_3m >= _zmin_1_3)
                            {
                                pStrakeAbove3M.SetStrakeRegion(StrakeRegions.Above3M);
                                pStrakeBelow3M.SetStrakeRegion(StrakeRegions.Between1MAnd3M);
                            }
                            else
                            {
                                pStrakeAbove3M.SetStrakeRegion(StrakeRegions.Above3M);
                                pStrakeBelow3M.SetStrakeRegion(StrakeRegions.Below1M);
                            }
                        }
                        else
                        {
                            // Example: cut at 3.0, _zmin_1_3 2.0, piece named Below3M with lowest
                            // Z 3.0 gives Above3M, and the other piece Between1MAnd3M.
                            if (pStrakeBelow3M_ZMin >= _zmin_3m && _zmin_3m >= _zmin_1_3)
                            {
                                pStrakeBelow3M.SetStrakeRegion(StrakeRegions.Above3M);
                                pStrakeAbove3M.SetStrakeRegion(StrakeRegions.Between1MAnd3M);
                            }
                            else
                            {
                                pStrakeBelow3M.SetStrakeRegion(StrakeRegions.Above3M);
                                pStrakeAbove3M.SetStrakeRegion(StrakeRegions.Below1M);
                            }
                        }
                        #endregion
                        // Update previous strake collection.
                        pStrake.GetPreviouseStrakes().Add(pStrakeAbove3M);
                        // The pieces are appended after any earlier ones that remain, and a later
                        // call takes the first one the helper accepts.
                        pStrake.GetPreviouseStrakes().Add(pStrakeBelow3M);
                    }
                }
            }
        }

        /// <summary>
        /// Assigns Corrosion Region Setting
        /// </summary>
        /// <param name="_strakeRegion">Corrossion Setting</param>
        /// <param name="_strakesWithinRegion">Collection of Strakes</param>
        private void AssignCorrosionRegion(StrakeRegions _strakeRegion, int[] _strakesWithinRegion)
        {
            // Each index must refer to a LongStrake; otherwise the as cast yields null and the
            // call throws.
            foreach (var strake in _strakesWithinRegion)
                (m_viewPort.Entities[strake] as LongStrake).SetStrakeRegion(_strakeRegion);
        }
        #endregion 
    }    
}
