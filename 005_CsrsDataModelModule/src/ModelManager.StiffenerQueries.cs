/*
 * Answers the IDataQueryAPI queries about stiffeners, strakes, spaces and compartments within one
 * section. Each query fetches the section with GetSectionById and reads the lists, maps or strake
 * points stored on it, often through GetValue with a flag that differs by query. A missing section
 * or entry gives a default result: 0, -1, an empty list, false or a new Point3D. The
 * breadth-at-draft query keeps a static cache keyed by draft that belongs to the last section
 * queried, and it calls the geometry kernel held in m_eyeshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using curPrincipal = System.Security.Principal.WindowsPrincipal;
using System.Windows;
using Csrs.Common.CommonEntities.Enumeration;
using System.Windows.Media.Media3D;
using System.Xml.Serialization;
using System.Security.Principal;
using Csrs.Common.Base;
using Microsoft.Practices.Prism.Events;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;
using Csrs.StiffenerLibrary;
using System.Data;
using Point3D = Csrs.DataModel.Entities.Point3D;

using Csrs.Common.Base;



namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Finds the frame entry whose frame number equals the section's FrameNo and returns its
        /// DistanceFromAP scaled by 1000 plus the section offset. It returns 0 when no frame
        /// matches.
        /// </summary>
        public static double GetFrameLocationFromAftBySectionId(int sectionId)
        {
            double frameLoactionFromAft = 0d;
            SectionModel sectionModel = GetSectionById(sectionId);
            FrameTableModel frtblList = GetFrameTableModel();
            PrincipleParticularsModel princiPal = GetPrincipleParticularsModel();


            FrameLocation lcptMatch = frtblList.FLCollection.FirstOrDefault(t => t.FrameNumber.Value == sectionModel.FrameNo);

            if(lcptMatch!=null)
            {
                frameLoactionFromAft = Convert.ToDouble(lcptMatch.DistanceFromAP.Value);
                // A null offset counts as 0; for example, a distance of 12.5 with an offset of 200
                // gives 12500 + 200 = 12700.
                frameLoactionFromAft = (frameLoactionFromAft * 1000) + Convert.ToDouble(sectionModel.Offset.Value ?? 0);
            }

            return frameLoactionFromAft;
        }

            /// <summary>
            /// Returns 0 when the section is missing, when no strake is listed for the stiffener,
            /// or when none of several listed ids is present in StrakeList.
            /// </summary>
            int IDataQueryAPI.GetAttachedStrakeIdByStiffenerId(int sectionId, int stiffenerId)
        {
            int result = 0;
            List<int> strakeIdList = new List<int>();


            SectionModel sectionModel = GetSectionById(sectionId);


            if (sectionModel != null)
            {

                // The false flag selects the stiffener-to-strake lookup on
                // StiffenerIDListForStrakeID, which GetAttachedStiffnerIdsByStrakeId also reads
                // with the flag set to true.
                strakeIdList = GetValue(false, stiffenerId, sectionModel.StiffenerIDListForStrakeID);
            }
            // When a stiffener attaches to several strakes, the last of them found in the
            // section wins.
            if (strakeIdList.Count > 1)
            {
                // Only ids that match a strake in StrakeList can set the result, so listed ids
                // with no matching strake are skipped.
                foreach (int item in strakeIdList)
                {
                    var strk = sectionModel.StrakeList.Where(p => p.StrakeID.Value == item).FirstOrDefault();
                    if (strk != null)
                    {
                        result = strk.StrakeID.Value;
                    }
                }
            }
            else if (strakeIdList.Count == 1)
            {
                result = strakeIdList[0];
            }

            return result;
        }
        /// <summary>
        /// Returns the Lcp of the first stiffener with the given id, or a new Point3D when the
        /// section, its stiffener list or the stiffener is not found.
        /// </summary>
        Point3D IDataQueryAPI.CalculateLocalScantlingLcpByStiffenerId(int sectionId, int stiffenerId)
        {
            var point = new Point3D();

            SectionModel sectionModel = GetSectionById(sectionId);
            if (sectionModel != null && sectionModel.StiffenersList != null && sectionModel.StiffenersList.Count > 0)
            {
                var MatchListLCP = sectionModel.StiffenersList.FirstOrDefault(t => t.StiffenerID.Value == stiffenerId);
                if (MatchListLCP != null)
                {
                    point = MatchListLCP.Lcp;
                }
            }
            return point;
        }
        /// <summary>
        /// Works like the local scantling query but returns the stiffener's HullGirderLcp instead
        /// of Lcp.
        /// </summary>
        Point3D IDataQueryAPI.CalculateHullGriderLcpByStiffenerId(int sectionId, int stiffenerId)
        {
            var point = new Point3D();

            SectionModel sectionModel = GetSectionById(sectionId);
            if (sectionModel != null && sectionModel.StiffenersList != null && sectionModel.StiffenersList.Count > 0)
            {
                var MatchListLCP = sectionModel.StiffenersList.FirstOrDefault(t => t.StiffenerID.Value == stiffenerId);
                if (MatchListLCP != null)
                {
                    point = MatchListLCP.HullGirderLcp;
                }
            }
            return point;
        }
        /// <summary>
        /// Only the first space id from the lookup is returned, and 0 when the lookup is empty.
        /// </summary>
        int IDataQueryAPI.GetEnclosed2DSpaceIdByStiffenerId(int sectionId, int stiffenerId)
        {
            SectionModel sectionModel = GetSectionById(sectionId);
            List<int> idLst = new List<int>();
            if (sectionModel != null)
            {
                idLst = GetValue(false, stiffenerId, sectionModel.StiffenerListForSpaceID);
            }
            return idLst.Count > 0 ? idLst[0] : 0;
        }
        /// <summary>
        /// Resolves the stiffener to its parent strake and then maps that strake id to a
        /// compartment; -1 means the section is missing or the map has no entry.
        /// </summary>
        int IDataQueryAPI.GetAttached3DCompartmentIdByStiffenerId(int sectionId, int stiffenerId)
        {
            SectionModel sectionModel = GetSectionById(sectionId);

            int stiffID = 0;
            int result = -1;

            stiffID = GetParentStrakeOfStiffeners(sectionId, stiffenerId);
            if (sectionModel != null)
            {
                if (sectionModel.ParentStrakeOfStiffenerToCompartmentMap.ContainsKey(stiffID))
                {
                    result = sectionModel.ParentStrakeOfStiffenerToCompartmentMap[stiffID];
                }
            }

            return result;
        }
        /// <summary>
        /// The true flag reads StiffenerIDListForStrakeID in the strake-to-stiffeners direction,
        /// and the whole list is returned.
        /// </summary>
        List<int> IDataQueryAPI.GetAttachedStiffnerIdsByStrakeId(int sectionId, int strakeId)
        {
            List<int> stiffnerIds = new List<int>();

            SectionModel sectionModel = GetSectionById(sectionId);
            if (sectionModel != null)
            {
                stiffnerIds = GetValue(true, strakeId, sectionModel.StiffenerIDListForStrakeID);
            }

            return stiffnerIds;
        }

        /// <summary>
        /// Uses the same true-flag lookup on EppIDlistForStrakeID and returns an empty list for a
        /// missing section.
        /// </summary>
        List<int> IDataQueryAPI.GetAttachedEppIdsByStrakeId(int sectionId, int strakeId)
        {
            List<int> eppIds = new List<int>();

            SectionModel sectionModel = GetSectionById(sectionId);
            if (sectionModel != null)
            {
                eppIds = GetValue(true, strakeId, sectionModel.EppIDlistForStrakeID);
            }

            return eppIds;
        }
        /// <summary>
        /// True only for an UpperDeckOrSheerStrake whose point array contains the highest StartY or
        /// EndY found among all strakes of that type. For example, ranges (10, 12) and (12, 15)
        /// give 15, and the strake qualifies if 15 appears among its points. Values are compared
        /// for exact equality against every stored coordinate.
        /// </summary>
        bool IDataQueryAPI.StrakeOfStringerPlateInStrengthDeck(int sectionId, int strakeId)
        {
            bool result = false;
            SectionModel sectionModel = GetSectionById(sectionId);
            if (sectionModel != null && sectionModel.StrakeList.Count > 0)
            {
                var matchStrk = sectionModel.StrakeList.FirstOrDefault(p => p.StrakeID.Value == strakeId);
                if (matchStrk != null)
                {
                    if (matchStrk.MemberType.Value == StrakeTypes.UpperDeckOrSheerStrake)
                    {
                        var xMax = sectionModel.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.UpperDeckOrSheerStrake).Select(strkList => strkList.EndY.Value);
                        var xMin = sectionModel.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.UpperDeckOrSheerStrake).Select(strkList => strkList.StartY.Value);
                        if (xMax != null && xMin != null && xMax.Count() > 0 && xMin.Count() > 0)
                        {
                            if (matchStrk.StrakePts.Value != null)
                            {
                                // Union drops duplicate values, and the descending sort does not
                                // change what Max returns.
                                var maxY = xMax.Union(xMin).OrderByDescending(strakYval => strakYval).Max();
                                var deckStrkPoints = matchStrk.StrakePts.Value.ToList().FindAll(p => p == maxY);
                                if (deckStrkPoints.Count() > 0)
                                    result = true;
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// True when the second value of any point triple of an UpperDeckOrSheerStrake equals the
        /// reference distance exactly. For example, points [0,5,1, 2,7,1] give [5, 7], so a
        /// reference of 5 or 7 matches.
        /// </summary>
        bool IDataQueryAPI.DeckStrakeInWayOfLBH(int sectionId, int strakeId)
        {
            bool result = false;
            SectionModel sectionModel = GetSectionById(sectionId);

            // The reference distance comes from RefCurvaturePoints for the section and is computed
            // before the section is checked.
            var deckRefDistance =
              RefCurvaturePoints(sectionId);

            if (sectionModel != null && sectionModel.StrakeList.Count > 0)
            {
                var matchStrk = sectionModel.StrakeList.FirstOrDefault(p => p.StrakeID.Value == strakeId);
                if (matchStrk != null)
                {
                    if (matchStrk.MemberType.Value == StrakeTypes.UpperDeckOrSheerStrake)
                    {
                        //Take the second coordinate of every point triple of the strake
                        List<double> StrakeXValueList = new List<double>();
                        int counter = matchStrk.StrakePts.Value.Count();
                        // Integer division means values left over after the last full triple are
                        // ignored.
                        for (int iCounter = 0; iCounter < counter / 3; iCounter++)
                        {
                            StrakeXValueList.Add(matchStrk.StrakePts.Value[(iCounter * 3) + 1]);
                        }
                        if (StrakeXValueList.Contains(deckRefDistance))
                            result = true;
                    }

                }
            }
            return result;
        }

        /// <summary>
        /// Section id that the breadth cache belongs to; the starting value of -1 makes the first
        /// call clear the cache and record its section.
        /// </summary>
        private static int m_BreadthAtTlcdraftSectionId = -1;

        /// <summary>
        /// Gives the breadth at draft tlc through _bx, serving a repeated draft for the same
        /// section from the cache.
        /// </summary>
        void IDataQueryAPI.GetBxValueBasedonTlc(int _secid, double tlc, out double _bx)
        {
            _bx = 0;
            // Results are cached by draft for the last queried section; the cache is emptied
            // when a different section is queried.
            if (m_BreadthAtTlcdraftSectionId != _secid)
            {
                m_BreadthAtTlcdraft.Clear();
                m_BreadthAtTlcdraftSectionId = _secid;
            }
            if (!m_BreadthAtTlcdraft.ContainsKey(tlc))
            {
                SectionModel sectionModel = GetSectionById(_secid);
                if (sectionModel != null && sectionModel.StrakeList.Count > 0)
                {
                    // _bx starts from the stored WLBHmax and keeps that value if the principal
                    // particulars are unavailable.
                    _bx = Convert.ToDouble(sectionModel.WLBHmax);
                    // Point arrays of every Deck, DeckorCLBHDeck and LBD strake are flattened into
                    // one input array for the kernel.
                    var strakeModelList = sectionModel.StrakeList.Where(p => p.MemberType.Value == StrakeTypes.Deck || p.MemberType.Value == StrakeTypes.DeckorCLBHDeck || p.MemberType.Value == StrakeTypes.LBD).Select(strkList => strkList.StrakePts.Value).SelectMany(p => p).ToArray();

                    PrincipleParticularsModel principlePatameter = GetPrincipleParticularsModel();
                    if (principlePatameter != null)
                    {
                        // Kernel inputs are cleared before each computation.
                        m_eyeshot.ClearKernelInputs();
                        // Length and draft are passed scaled by 1000 and the result is divided by
                        // 1000. For example, a draft of 8.2 is passed as 8200, and a kernel result
                        // of 16000 becomes 16.
                        m_eyeshot.GetBreadthAtTlcdraft(strakeModelList, out _bx, principlePatameter.LengthBetweenPerpendiculars.Value * 1000, tlc * 1000);
                        _bx = _bx / 1000;
                        // The new breadth is written back to WLBHmax, so later calls start from
                        // the latest value.
                        sectionModel.WLBHmax = Convert.ToDecimal(_bx);
                        // A result is cached only after the kernel runs, so a call that found no
                        // section or particulars is computed again next time.
                        m_BreadthAtTlcdraft.Add(tlc, _bx);
                    }
                }
            }
            else
            {
                _bx = m_BreadthAtTlcdraft[tlc];
            }

        }

        /// <summary>
        /// Returns every space id the false-flag lookup on StrakeIDListForSpaceID finds for the
        /// strake.
        /// </summary>
        List<int> IDataQueryAPI.GetAttached2DSpaceIdByStrakeId(int sectionId, int strakeId)
        {
            SectionModel sectionModel = GetSectionById(sectionId);
            List<int> idLst = new List<int>();
            if (sectionModel != null)
            {
                idLst = GetValue(false, strakeId, sectionModel.StrakeIDListForSpaceID);
            }
            return idLst;
        }
        List<int> IDataQueryAPI.GetAttached3DCompartmentIdStarkeId(int sectionId, int strakeId)
        {
            return GetAttachedCompartment(sectionId, strakeId);
        }
        /// <summary>
        /// Maps each space id attached to the strake through
        /// ParentStrakeOfStiffenerToCompartmentMap, skipping ids without an entry and keeping
        /// compartments in first-seen order without repeats. For example, spaces [3, 4, 5] with
        /// 3→10 and 4→10 give [10].
        /// </summary>
        private static List<int> GetAttachedCompartment(int sectionId, int strakeId)
        {
            List<int> attachedSpaceIds = new List<int>();
            List<int> compartmentIds = new List<int>();

            SectionModel sectionModel = GetSectionById(sectionId);
            if (sectionModel != null)
            {
                attachedSpaceIds = GetValue(false, strakeId, sectionModel.StrakeIDListForSpaceID);
                foreach (int item in attachedSpaceIds)
                {
                    if (sectionModel.ParentStrakeOfStiffenerToCompartmentMap.ContainsKey(item))
                    {
                        int compartmentId = sectionModel.ParentStrakeOfStiffenerToCompartmentMap[item];
                        if (!(compartmentIds.Contains(compartmentId)))
                            compartmentIds.Add(compartmentId);
                    }
                }
            }
            return compartmentIds;
        }
    }

}
