/*
 * Splits a section's longitudinal strakes into corrosion sub-strakes and tags each piece with a
 * corrosion region. SetStrakeListToSplit flattens the grouped LongStrakeList, resets every
 * strake's sub-strakes and cuts strakes shared by more than two compartments at compartment
 * boundaries. It then builds horizontal reference lines at fixed Z levels and uses viewport
 * picking against the 3 m polygon, the one-third polygon and the Tsc–Tbal screen rectangle to sort
 * strakes into regions. The three Assign...Split helpers refine the split, and the resulting
 * LongStrake pieces are copied back as StrakeModel children of the matching entries in
 * m_sectionDataModel.StrakeList. The "Strake" layer is forced visible during picking and, on the
 * normal path, restored at the end.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using System.Linq;
using devDept.Graphics;
using System.Drawing;
using System.Data;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler
{
    internal partial class SectionGeometry : System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Coordinates use Y across the section and Z vertically, as the Line constructors below
        /// show. A failure for one strake is logged and skipped. A failure in the Tsc–Tbal picking
        /// or in the enclosed-entity loop ends the method early. Any other exception goes to the
        /// outer catch and is logged there.
        /// </summary>
        private void SetStrakeListToSplit(SectionModel section, double maxYSS, double minZDk, double maxZDK,
            double tsc, double tbal, bool isdblbotm, double hightofinnerbtm)
        {
            // The first list collects IDs of strakes crossing the 3 m polygon; the second collects
            // IDs of strakes wholly enclosed by it.
            var lstCompStrake = new List<int>();
            var lstCompStrakeWitholdThk = new List<int>();
            try
            {
                section.SubStrakeList.Clear();

                List<LongStrake> allStrakesListInCurrentSection =
    LongStrakeList.SelectMany(x => x.Value).ToList(); //Please use the already grouped dictionary

                if (allStrakesListInCurrentSection == null)
                {
                    Logger.Instance.LogInfo("SetStrakeListToSplit - Strake List empty", EnumCategory.Application, EnumPriority.Critical);
                    return;
                }

                // Reference lines reach 500 past the extremes. topZ is used as the Y start of
                // every horizontal line (maxYSS plus 500), bottomZ as a Y end of -500, and
                // topZMaxZDK as a Z level 500 above maxZDK.
                double topZ = maxYSS + 500;
                double bottomZ = -500;
                double topZMaxZDK = maxZDK + 500;
                List<StrakeModel> doubleBottomBhdStrakes = null;

                doubleBottomBhdStrakes = section.StrakeList
.Where(p => p.MemberType.Value == Common.CommonEntities.Enumeration.StrakeTypes.BottomHorizontalBHD)
.ToList();

                // With BottomHorizontalBHD models present, bottomLimitZ is the lowest vertex Z
                // among the LongStrakes whose IDs match them; the Join drops LongStrakes without a
                // match.
                double bottomLimitZ;
                if (doubleBottomBhdStrakes != null && doubleBottomBhdStrakes.Count() > 0)
                {
                    bottomLimitZ = allStrakesListInCurrentSection
                        .Join(doubleBottomBhdStrakes, a => a.StrakeId, b => b.StrakeID.Value, (a, b) => a)
                        .ToList()
                        .SelectMany(p => p.Vertices)
                        .Select(a => a.Z)
                        .Min();
                }
                else
                {
                    // Without such strakes the limit sits one third of the way down from maxZDK to
                    // the inner bottom height. For example, maxZDK 18000 and hightofinnerbtm 1500
                    // give 18000 - 16500/3 = 12500.
                    bottomLimitZ = maxZDK - (maxZDK - hightofinnerbtm) / 3.0;
                }

                CreateOuterLongitudinalPolygonToIdentifyNfrlBtmVoids(section);

                // This horizontal line runs at bottomLimitZ from Y = topZ to Y = 0 and is passed
                // to the one-third split at the end.
                Line canvasYSS = new Line(new Point3D(0, topZ, bottomLimitZ), new Point3D(0, 0, bottomLimitZ));

                // Each strake starts with itself as its only sub-strake, so a count below 2 later
                // means it was not split. The self entry is removed again before sub-strakes are
                // copied to models.
                foreach (var st in allStrakesListInCurrentSection)
                {
                    st.SubStrakes.Clear();
                    st.SubStrakes.Add(st);
                }

                // Clears sub-strakes left from an earlier split. Each model with more than one
                // sub-strake has them deactivated, their IDs removed from every
                // ChildListUnderStrake list, and the list emptied. An exception is logged and the
                // next model is processed.
                foreach (var pt in section.StrakeList)
                {
                    try
                    {
                        if (pt.SubStrake != null && pt.SubStrake.Count > 1)
                        {
                            pt.SubStrake.ForEach(a => a.IsActive = false);
                            foreach (var id in section.ChildListUnderStrake.Keys)
                            {
                                foreach (var itemp in pt.SubStrake)
                                {
                                    if (section.ChildListUnderStrake[id].Contains(itemp.StrakeID.Value))
                                    {
                                        section.ChildListUnderStrake[id].Remove(itemp.StrakeID.Value);
                                    }
                                }
                            }
                            pt.SubStrake.Clear();
                        }

                        var item = (allStrakesListInCurrentSection.Where(p => p.StrakeId == pt.StrakeID.Value)?.FirstOrDefault());


                    }
                    catch (Exception ex)
                    {
                        Logger.Instance.LogException("Corrosion Substrake split failed for strakemodel in section's StrakeList in SetStrakeListToSplit", ex, EnumCategory.Application, Common.CommonEntities.Enumeration.EnumPriority.Critical);
                    }

                }
                // Strakes shared by more than two combined compartments are cut into one piece per
                // consecutive compartment pair, replacing the self entry set above. For example,
                // three compartments give two sub-strakes.
                var longStrakesSharedByCompartments = allStrakesListInCurrentSection.Where(p => p.CombinedCompartments.Count > 2);
                int substrakeId = 0;
                foreach (var sharedStrake in longStrakesSharedByCompartments)
                {
                    try
                    {
                        sharedStrake.SubStrakes.Clear();
                        for (int i = 0; i < sharedStrake.CombinedCompartments.Count - 1; i++)
                        {
                            substrakeId++;
                            ICurve SubCrv;
                            sharedStrake.SubCurve(sharedStrake.CombinedCompartments[i], sharedStrake.CombinedCompartments[i + 1], out SubCrv);
                            // SubCurve may need the compartments in the other order, so a null
                            // curve triggers one retry with them swapped.
                            if (SubCrv == null)
                            {
                                sharedStrake.SubCurve(sharedStrake.CombinedCompartments[i + 1], sharedStrake.CombinedCompartments[i], out SubCrv);
                            }

                            // Each piece gets a SharedLongStrake corrosion sub-strake carrying the
                            // parent's compartment and strake IDs, with the cut curve attached.
                            LongStrake SubStrake = GetCorrosionSubStrake(sharedStrake.CompartmentID, sharedStrake.StrakeId, sharedStrake.CombinedCompartmentsIDs, StrakeTypes.SharedLongStrake);
                            AddSubStrakeWithCurve(SubStrake, SubCrv);
                            sharedStrake.SubStrakes.Add(SubStrake);

                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Instance.LogException("Corrosion Substrake split failed for strake shared by compartment in SetStrakeListToSplit", ex, EnumCategory.Application, Common.CommonEntities.Enumeration.EnumPriority.Critical);
                    }
                }

                // topZDk (500 above maxZDK) and btmZDK (at bottomLimitZ) both run from Y = topZ to
                // Y = -500 and bound the one-third polygon. middleZTSc and middleZTbal lie at Z =
                // tsc and Z = tbal, run to Y = 0, and give the corners of the Tsc–Tbal rectangle.
                Line topZDk = new Line(0, topZ, topZMaxZDK, 0, bottomZ, topZMaxZDK);

                Line btmZDK = new Line(0, topZ, bottomLimitZ, 0, bottomZ, bottomLimitZ);
                Line middleZTSc = new Line(0, topZ, tsc, 0, 0, tsc);
                Line middleZTbal = new Line(0, topZ, tbal, 0, 0, tbal);

                // Only LongStrake entities are left selectable and visible, and the "Strake" layer
                // is forced visible, so the crossing and enclosed queries below return strakes.
                // The layer's previous visibility is kept in visibility.
                foreach (Entity en in m_viewPort.Entities)
                {
                    en.Selectable = false;
                }
                //Update Strake Visibility
                var selectedStrakeLayerPositionDB = m_viewPort.Layers.IndexOf("Strake");

                List<Entity> strakes =
m_viewPort.Entities.Where(entity => entity is LongStrake)
.ToList();
                foreach (Entity st in strakes)
                {
                    st.Selectable = true;
                    st.Visible = true;
                }
                var visibility = m_viewPort.Layers[selectedStrakeLayerPositionDB].Visible;
                m_viewPort.Layers[selectedStrakeLayerPositionDB].Visible = true;
                var tempHeigt = 0;
                var tempWidth = 0;
                System.Drawing.Point tempPoint = new System.Drawing.Point();

                var compStrkCountOnTop = new List<int>();
                var compStrkCountOnTopwithOutThk = new List<int>();

                CompositeCurve selectionTopCurveTemp = new CompositeCurve(new ICurve[] { });

                // PolygonFor3Metre returns through its out parameter the curve later handed to
                // AssignCorrosionRegionFor3MSplit; that value replaces the empty curve created
                // above.
                PolygonFor3Metre(section, out selectionTopCurveTemp);

                //Region selection
                PolygonFor1_3(topZDk, btmZDK);
                // A non-negative result from CrossedEntities or EnclosedEntities counts as a hit.
                // A strake that crosses a polygon is not also tested for being enclosed by it, so
                // each strake lands in at most one list per polygon.
                foreach (LongStrake item in allStrakesListInCurrentSection)
                {
                    if (CrossedEntities(item, this.m_3mPolgon) >= 0)
                    {
                        lstCompStrake.Add(item.StrakeId);
                    }
                    else if (EnclosedEntities(item, this.m_3mPolgon) >= 0)
                    {
                        lstCompStrakeWitholdThk.Add(item.StrakeId);
                    }
                    if (CrossedEntities(item, this.m_1_3Polgon) >= 0)
                    {
                        compStrkCountOnTop.Add(item.StrakeId);
                    }
                    else if (EnclosedEntities(item, this.m_1_3Polgon) >= 0)
                    {
                        compStrkCountOnTopwithOutThk.Add(item.StrakeId);
                    }
                }

                // The Tsc–Tbal band is picked in screen space. Get2DSize maps the corner at Y =
                // topZ, Z = tsc and the corner at Y = 0, Z = tbal to a rectangle, and the viewport
                // returns indices of entities crossing or enclosed by it. The "HighlightedStrake"
                // layer is visible only during this query.
                int[] allCrossingEnt = null, allEnclosed = null;
                try
                {
                    var strakesLayerIndexDB = m_viewPort.Layers.IndexOf("HighlightedStrake");
                    var visibilityStraket = m_viewPort.Layers[strakesLayerIndexDB].Visible;
                    m_viewPort.Layers[strakesLayerIndexDB].Visible = true;
                    Get2DSize(middleZTSc.StartPoint, middleZTbal.EndPoint, out tempPoint, out tempHeigt, out tempWidth);
                    var sec2DArea = new System.Drawing.Rectangle(tempPoint.X, tempPoint.Y, tempWidth, tempHeigt);
                    allCrossingEnt = m_viewPort.GetAllCrossingEntities(sec2DArea);
                    allEnclosed = m_viewPort.GetAllEnclosedEntities(sec2DArea);
                    m_viewPort.Layers[strakesLayerIndexDB].Visible = visibilityStraket;
                }
                catch (Exception ex)
                {
                    // If this fails, the method returns here, before any region is assigned.
                    Logger.Instance.LogException("Get2DSize failed as Tsc and Tbal are same", ex, EnumCategory.Application, Common.CommonEntities.Enumeration.EnumPriority.Critical);
                    return;
                }

                // Both branches give the strakes enclosed by both the 3 m and the one-third
                // polygon; when the 3 m list is empty the result is empty either way. Those
                // strakes go to CorrosionRegion, the rest of the 3 m enclosed list to AboveVoid,
                // and the rest of the one-third enclosed list to BelowVoid. For example, 3 m
                // {1,2,3} and one-third {2,3,4} give CorrosionRegion {2,3}, AboveVoid {1} and
                // BelowVoid {4}.
                List<int> bottomSelection = new List<int>();

                //Loads of strakes with corrosion data is set to Enclosed region
                if (lstCompStrakeWitholdThk.Count > 0)
                {
                    bottomSelection = lstCompStrakeWitholdThk.Intersect(compStrkCountOnTopwithOutThk).ToList();
                }
                else
                {
                    bottomSelection = compStrkCountOnTopwithOutThk.Intersect(lstCompStrakeWitholdThk).ToList();
                }
                AssignRegionForCorrosion(StrakeRegions.CorrosionRegion, bottomSelection.ToArray());
                var topSelection = lstCompStrakeWitholdThk.Except(bottomSelection);
                AssignRegionForCorrosion(StrakeRegions.AboveVoid, topSelection.ToArray());
                var boottomSelection = compStrkCountOnTopwithOutThk.Except(bottomSelection);

                AssignRegionForCorrosion(StrakeRegions.BelowVoid, boottomSelection.ToArray());



                // Enclosed strakes in the band whose IDs match a longitudinal bulkhead between Tsc
                // and Tbal are set to LongitudinalBhd. An exception for any index ends the whole
                // method, skipping the split and copy steps below.
                var allLongitudinalBhd = GetLongitudinalBhdBetweenTscAndTbal(section);

                foreach (int id in allEnclosed)
                {
                    try
                    {
                        var strake = m_viewPort.Entities[id] as LongStrake;
                        var longSubstake = allLongitudinalBhd.Where(a => a.StrakeID.Value == strake.StrakeId);
                        if (longSubstake.Count() > 0)
                        {
                            strake.StrakeRegion = StrakeRegions.LongitudinalBhd;
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Instance.LogException("Corrosion Substrake split failed for Strake Id Enclosed in tscBal in SetStrakeListToSplit", ex, EnumCategory.Application, Common.CommonEntities.Enumeration.EnumPriority.Critical);
                        return;
                    }
                }

                // The three splits run after the region assignment above, in this order, using the
                // lists built above. The total strake count is passed to the 3 m and one-third
                // splits.
                AssignCorrosionRegionForTscTBalSplit(allLongitudinalBhd, middleZTSc, middleZTbal, allStrakesListInCurrentSection);
                AssignCorrosionRegionFor3MSplit(lstCompStrake, selectionTopCurveTemp, allStrakesListInCurrentSection.Count, compStrkCountOnTopwithOutThk);
                AssignCorrosionRegionFor1_3Split(compStrkCountOnTop, canvasYSS, allStrakesListInCurrentSection.Count,
                    lstCompStrakeWitholdThk);

                Logger.Instance.LogInfo("Corrosion Sub strake Started ", EnumCategory.Model, EnumPriority.Medium);
                LongStrake eyeshotStrk;
                // Copies results back to models by matching each LongStrake by ID in
                // m_sectionDataModel.StrakeList. If no model matches, the null dereference falls
                // to the outer catch and stops the loop.
                foreach (var item in strakes)
                {
                    eyeshotStrk = (item as LongStrake);
                    var strakemodel = m_sectionDataModel.StrakeList.Where(p => p.StrakeID.Value == eyeshotStrk.StrakeId)
                             .FirstOrDefault();
                    if (strakemodel.SubStrake == null)
                    {
                        strakemodel.SubStrake = new List<StrakeModel>();
                    }
                    // An unsplit strake, holding only its self entry, just passes its region to
                    // its model.
                    if (eyeshotStrk.SubStrakes.Count < 2)
                    {
                        strakemodel.StrakeRegion.Value = eyeshotStrk.StrakeRegion;
                        Logger.Instance.LogInfo(string.Format("Parent strakeID = {0} \t parent strake name = {1} \t strake Region = {2}\n",
                            strakemodel.StrakeID.Value, strakemodel.StrakeName.Value, strakemodel.StrakeRegion.Value), EnumCategory.Model, Common.CommonEntities.Enumeration.EnumPriority.Medium);
                    }
                    else
                    {
                        // Removes the self entry added at the start, so only real pieces become
                        // child models.
                        if (eyeshotStrk.SubStrakes.Contains(eyeshotStrk))
                        {
                            eyeshotStrk.SubStrakes.Remove(eyeshotStrk);
                        }
                        foreach (var longStk in eyeshotStrk.SubStrakes)
                        {
                            try
                            {
                                // Null or zero-length pieces are skipped. Each other piece becomes
                                // a new StrakeModel with a fresh ID from GetNextStrakeId and the
                                // parent's member type, thickness, material and corrosion
                                // addition.
                                if (longStk != null && longStk.Length() > 0.0)
                                {
                                    StrakeModel substrakeEnti = new StrakeModel();
                                    substrakeEnti.Section = section;
                                    substrakeEnti.StrakeID.Value = GetNextStrakeId(m_sectionDataModel);
                                    substrakeEnti.MemberType.Value = strakemodel.MemberType.Value;
                                    substrakeEnti.Thickness.Value = strakemodel.Thickness.Value;
                                    substrakeEnti.Material.Value = strakemodel.Material.Value;
                                    substrakeEnti.CorrosionAddition.Value = strakemodel.CorrosionAddition.Value;
                                    // The piece is regenerated with a 0.1 tolerance before its
                                    // start and end points are read into the model.
                                    longStk.Regen(0.1);
                                    substrakeEnti.StartY.Value = longStk.StartPoint.Y;
                                    substrakeEnti.StartZ.Value = longStk.StartPoint.Z;
                                    substrakeEnti.EndY.Value = longStk.EndPoint.Y;
                                    substrakeEnti.EndZ.Value = longStk.EndPoint.Z;
                                    // A piece with no region of its own takes its parent's region.
                                    if (longStk.StrakeRegion == StrakeRegions.NotAssigned)
                                    {
                                        longStk.StrakeRegion = eyeshotStrk.StrakeRegion; // if strake has longitudinal BHD means it will always be in region 3
                                    }
                                    substrakeEnti.StrakeRegion.Value = longStk.StrakeRegion;

                                    if (!strakemodel.SubStrake.Contains(substrakeEnti))
                                    {
                                        strakemodel.SubStrake.Add(substrakeEnti);
                                    }


                                    Logger.Instance.LogInfo(string.Format("Parent strakeID = {0} \t parent strake name = {1} \t Substrake ID = {2}\t, substrake Region = {3}\n",
                                       new object[] { strakemodel.StrakeID.Value, strakemodel.StrakeName.Value, substrakeEnti.StrakeID.Value, substrakeEnti.StrakeRegion.Value }), EnumCategory.Model, Common.CommonEntities.Enumeration.EnumPriority.Medium);
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.Instance.LogException("Corrosion substrake split failed for longstrake in eyeshot strake's substrakes in SetStrakeListToSplit", ex, EnumCategory.Application, Common.CommonEntities.Enumeration.EnumPriority.Critical);
                            }
                        }
                    }
                    // Each strake is left unselectable once processed.
                    item.Selectable = false;


                }


                Logger.Instance.LogInfo("Corrosion Sub strake ended", EnumCategory.Model, EnumPriority.Medium);

                // Restores the "Strake" layer visibility saved before picking, then makes Line
                // entities selectable again.
                m_viewPort.Layers[selectedStrakeLayerPositionDB].Visible = visibility;

                foreach (Entity en in m_viewPort.Entities.Where(entity => entity is Line))
                {
                    en.Selectable = true;
                }
            }
            catch (Exception ex)
            {
                // This catch logs at Medium priority, unlike the Critical priority of the inner
                // failures.
                Logger.Instance.LogException("Corrosion sub strake split failed in SetStrakeListToSplit", ex, EnumCategory.Application, Common.CommonEntities.Enumeration.EnumPriority.Medium);
            }


        }
    }
}
