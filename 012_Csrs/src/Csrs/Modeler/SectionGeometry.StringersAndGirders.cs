/*
 * Decides whether a longitudinal stiffener or an EPP lies on an outermost girder strake or on a
 * lowest or highest stringer strake, and returns true when the ship-type rules apply. Both
 * deciding methods map a point to strake IDs through GetLongitudinalPosition and use only the
 * first ID. They then compare that strake against the section's girders or stringers, which
 * GetAllGirderStrakes and GetAllstringerStrake filter out by member type. The stiffener variant
 * also rejects L profiles for Frame_300 on the stiffener's template entry, while the EPP variant
 * only reports the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.Modeler
{
    internal partial class SectionGeometry : ISerializable
    {
        internal bool AssignRegionIfCommonStringerOrGirderStiffener(LongStiffener _stiff)
        {
            LongStiffener stiff = _stiff;
            bool flagForToReduceHeightFromtomorrow = false;
            // TemplateProperty is the section data model's stiffener entry with the same ID; its
            // profile, not the passed stiffener, is what the rejections below change.
            var TemplateProperty = m_sectionDataModel.StiffenersList.FirstOrDefault(p => p.ID.Value == stiff.ID);

            if (stiff != null)
            {
                // Only the first strake ID is used; an empty result leaves the flag false.
                List<int> _strakeId = GetLongitudinalPosition(stiff.RootPoint);

                if (_strakeId.Count > 0)
                {
                    StrakeModel _strakeModel = m_sectionDataModel.StrakeList.FirstOrDefault(p => p.StrakeID.Value == _strakeId.First());
                    if (_strakeModel != null && (_strakeModel.MemberType.Value == StrakeTypes.CommonGirder || _strakeModel.MemberType.Value == StrakeTypes.GirderStiffener))
                    {
                        var frameSize2 = GetAllGirderStrakes(m_sectionDataModel.StrakeList);
                        // Picks the girder whose farther end in Y is largest: girders spanning Y
                        // 2–4, 5–3 and 1–6 score 4, 5 and 6, so the third is picked. The list
                        // cannot be empty here because _strakeModel is itself a girder from the
                        // same StrakeList, and on ties the earliest in list order wins since
                        // OrderByDescending is stable.
                        StrakeModel fs2 = frameSize2.OrderByDescending(girder => Math.Max(Convert.ToDouble(girder.EndY.Value), Convert.ToDouble(girder.StartY.Value))).ToList().First();
                        // The Where/Select/Contains chain amounts to checking whether this
                        // strake's ID equals the outermost girder's ID.
                        if (frameSize2.Where(item => item.StrakeID.Value == fs2.StrakeID.Value).Select(item => item.StrakeID.Value).ToList().Contains(_strakeModel.StrakeID.Value))
                        {
                            // Outside oil tankers the outermost girder always qualifies; for oil
                            // tankers it qualifies only when m_stiffenerSpanRegion has no
                            // Frame_600 entry.
                            if (m_projectModel.ShipType.Value != ShipType.OilTanker)
                            {
                                flagForToReduceHeightFromtomorrow = true;
                                // Mutates the template profile held in the section data model, so
                                // the rejection persists after this call returns.
                                TemplateProperty.StiffenerProfile.Reject_L_Profile(FrameType.Frame_300);
                            }
                            else
                            {
                                if (!m_stiffenerSpanRegion.ContainsKey(FrameType.Frame_600))
                                {
                                    flagForToReduceHeightFromtomorrow = true;
                                    TemplateProperty.StiffenerProfile.Reject_L_Profile(FrameType.Frame_300);
                                }
                            }
                        }
                    }
                    else if (_strakeModel != null && (_strakeModel.MemberType.Value == StrakeTypes.CommonStringer || _strakeModel.MemberType.Value == StrakeTypes.StringerStiffener))
                    {
                        var FrameSize3 = GetAllstringerStrake(m_sectionDataModel.StrakeList);
                        // Sorting descending by the lower Z end and taking Last() yields the
                        // lowest stringer: spans Z 3–7, 1–2 and 8–9 give minimums 3, 1 and 8, so
                        // the second is picked.
                        StrakeModel First_StringerStrk = FrameSize3.OrderByDescending(stringer => Math.Min(Convert.ToDouble(stringer.EndZ.Value), Convert.ToDouble(stringer.StartZ.Value))).Last();
                        List<int> stringerForFirsttoSort = FrameSize3.Where(item => item.StrakeID.Value == First_StringerStrk.StrakeID.Value).Select(item => item.StrakeID.Value).ToList();
                        // Sorting descending by the upper Z end and taking First() yields the
                        // highest stringer: with the same spans the maximums 7, 2 and 9 pick the
                        // third.
                        StrakeModel Last_StringerStrk = FrameSize3.OrderByDescending(stringer => Math.Max(Convert.ToDouble(stringer.EndZ.Value), Convert.ToDouble(stringer.StartZ.Value))).First();
                        List<int> stringerForLast = FrameSize3.Where(item => item.StrakeID.Value == Last_StringerStrk.StrakeID.Value).Select(item => item.StrakeID.Value).ToList();
                        // Only the lowest and highest stringers qualify, and only on oil tankers,
                        // which is the reverse of the girder rule's ship-type condition.
                        if (stringerForFirsttoSort.Contains(_strakeModel.StrakeID.Value) || stringerForLast.Contains(_strakeModel.StrakeID.Value))
                        {
                            if (m_projectModel.ShipType.Value == ShipType.OilTanker)
                            {
                                TemplateProperty.StiffenerProfile.Reject_L_Profile(FrameType.Frame_300);
                                flagForToReduceHeightFromtomorrow = true;
                            }
                        }
                    }
                }
            }
            return flagForToReduceHeightFromtomorrow;
        }
        /// <summary>
        /// Applies the same girder and stringer tests as
        /// AssignRegionIfCommonStringerOrGirderStiffener to an EPP's start point but rejects no
        /// profiles, so any change to one method's conditions must be mirrored in the other to keep
        /// them consistent.
        /// </summary>
        internal bool IsCommonStringerOrGirderEPP(int eppId)
        {
            bool flagForToReduceHeightFromtomorrow = false;
            // An eppId missing from m_eppList passes a null point to GetLongitudinalPosition
            // instead of stopping here.
            var _strakeId = GetLongitudinalPosition(m_eppList.ContainsKey(eppId) ? m_eppList[eppId].StartPoint : null);

            if (_strakeId.Count > 0)
            {
                StrakeModel _strakeModel = m_sectionDataModel.StrakeList.FirstOrDefault(p => p.StrakeID.Value == _strakeId.First());
                if (_strakeModel != null && (_strakeModel.MemberType.Value == StrakeTypes.CommonGirder || _strakeModel.MemberType.Value == StrakeTypes.GirderStiffener))
                {
                    var frameSize2 = GetAllGirderStrakes(m_sectionDataModel.StrakeList);
                    StrakeModel fs2 = frameSize2.OrderByDescending(girder => Math.Max(Convert.ToDouble(girder.EndY.Value), Convert.ToDouble(girder.StartY.Value))).ToList().First();
                    // True only when this strake is the girder reaching the largest Y, as in the
                    // stiffener variant.
                    if (frameSize2.Where(item => item.StrakeID.Value == fs2.StrakeID.Value).Select(item => item.StrakeID.Value).ToList().Contains(_strakeModel.StrakeID.Value))
                    {
                        if (m_projectModel.ShipType.Value != ShipType.OilTanker)
                        {
                            flagForToReduceHeightFromtomorrow = true;
                        }
                        else
                        {
                            if (!m_stiffenerSpanRegion.ContainsKey(FrameType.Frame_600))
                            {
                                flagForToReduceHeightFromtomorrow = true;
                            }
                        }
                    }
                }
                else if (_strakeModel != null && (_strakeModel.MemberType.Value == StrakeTypes.CommonStringer || _strakeModel.MemberType.Value == StrakeTypes.StringerStiffener))
                {
                    var FrameSize3 = GetAllstringerStrake(m_sectionDataModel.StrakeList);
                    StrakeModel First_stringrStrk = FrameSize3.OrderByDescending(stringer => Math.Min(Convert.ToDouble(stringer.EndZ.Value), Convert.ToDouble(stringer.StartZ.Value))).Last();
                    List<int> firstStringrinSection = FrameSize3.Where(item => item.StrakeID.Value == First_stringrStrk.StrakeID.Value).Select(item => item.StrakeID.Value).ToList();
                    StrakeModel Last_stringrStrk = FrameSize3.OrderByDescending(stringer => Math.Max(Convert.ToDouble(stringer.EndZ.Value), Convert.ToDouble(stringer.StartZ.Value))).First();
                    List<int> lastStringrinSection = FrameSize3.Where(item => item.StrakeID.Value == Last_stringrStrk.StrakeID.Value).Select(item => item.StrakeID.Value).ToList();
                    // The lowest or highest stringer by Z qualifies, and only on oil tankers.
                    if (firstStringrinSection.Contains(_strakeModel.StrakeID.Value) || lastStringrinSection.Contains(_strakeModel.StrakeID.Value))
                    {
                        if (m_projectModel.ShipType.Value == ShipType.OilTanker)
                        {
                            flagForToReduceHeightFromtomorrow = true;
                        }
                    }
                }
            }
            return flagForToReduceHeightFromtomorrow;
        }
        /// <summary>
        /// Keeps CommonStringer and StringerStiffener strakes; the guard tests m_sectionDataModel
        /// rather than the argument, so an empty list comes back whenever the section data model is
        /// null.
        /// </summary>
        internal List<StrakeModel> GetAllstringerStrake(List<StrakeModel> allStrakesInSection)
        {
            var stringerStrake = new List<StrakeModel>();

            if (m_sectionDataModel != null)
            {
                // FindAll already yields a new list, so callers may sort the result without
                // reordering the input.
                stringerStrake = allStrakesInSection.FindAll(p => p.MemberType.Value == StrakeTypes.CommonStringer || p.MemberType.Value == StrakeTypes.StringerStiffener).ToList();
            }

            return stringerStrake;
        }
        /// <summary>
        /// Keeps CommonGirder and GirderStiffener strakes; a null input yields an empty list rather
        /// than null.
        /// </summary>
        internal List<StrakeModel> GetAllGirderStrakes(List<StrakeModel> allStrakesInSection)
        {
            var GirderStrake = new List<StrakeModel>();

            if (allStrakesInSection != null)
            {
                GirderStrake = allStrakesInSection.FindAll(p => p.MemberType.Value == StrakeTypes.CommonGirder || p.MemberType.Value == StrakeTypes.GirderStiffener).ToList();
            }

            return GirderStrake;
        }
    }
}
