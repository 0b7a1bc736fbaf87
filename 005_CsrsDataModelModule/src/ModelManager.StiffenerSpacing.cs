/*
 * Computes stiffener geometry for a section model: the secondary spacing of a stiffener from the
 * breadths of its attached EPPs, a breadth-weighted plate thickness and corrosion addition over
 * the plating it carries, a height read from a strake's point list, and a frame's position and
 * spacing. CalculatesSecondaryStiffenerSpacingForStiffener writes SecondaryStiffSpacing, which
 * WeightageThickness reads, so the spacing must be calculated first. WeightageThickness hands each
 * hyphen-labelled EPP group to GetSubBT, which walks the group's plates in order until half the
 * spacing is used up. Every method is static and shares state only through the section and
 * frame-table lookups.
 */
using System;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Stage2.Common;
using System.Data;
using Csrs.Modeler;
using Csrs.Common.CommonEntities;
using System.Linq;
using Csrs.StiffenerLibrary;
using Newtonsoft.Json;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Sets the stiffener's secondary spacing from its attached EPPs: with two or more, it uses
        /// the breadth of the single inner-plating EPP if exactly one exists, otherwise the mean of
        /// the first two breadths (600 and 800 give 700); with one, that EPP's breadth. A missing
        /// attachment entry is logged and leaves the stiffener untouched.
        /// </summary>
        public static void CalculatesSecondaryStiffenerSpacingForStiffener(SectionModel _section, StiffenerProperty _stiffener)
        {
            double localSecSpace = 0;
            List<int> _attacheEppids = null;
            if (_section.EppListForStiffenerID.ContainsKey(_stiffener.StiffenerID.Value))
            {
                _attacheEppids = _section.EppListForStiffenerID[_stiffener.StiffenerID.Value];
            }
            if (_attacheEppids == null)
            {
                CsrsFrameworkHelper.Log(String.Format("Attached EPP List missing for Stiffener Id :{0}", _stiffener.StiffenerID.Value), EnumCategory.SPACING, EnumPriority.HIGH);
                return;
            }

            // The result keeps EppList order, not the attached-id order, so "first two" below
            // means first two in section order.
            var allEppInSection = _section.EppList.Where(_item => _attacheEppids.Contains(_item.EPPId.Value)).ToList();
            if (_attacheEppids.Count > 1)
            {
                var ids = allEppInSection.Where(_item => _item.PlatingType == StiffenerPlatingTypes.INNERPLATING).Select(_item => _item.EPPId.Value).ToList();
                // Zero or several inner-plating EPPs leave no single plate to prefer, so the two
                // breadths are averaged.
                if (ids.Count > 1 || ids.Count == 0)
                {
                    localSecSpace = Convert.ToDouble(allEppInSection[0].EPPBreadth.Value) + Convert.ToDouble(allEppInSection[1].EPPBreadth.Value);
                    localSecSpace = localSecSpace / 2;
                }
                else
                {
                    var plateItem = allEppInSection.FirstOrDefault(_item => _item.EPPId.Value == ids.FirstOrDefault());
                    if (plateItem != null)
                    {
                        localSecSpace = (double)plateItem.EPPBreadth.Value;
                    }
                }
            }
            else if (_attacheEppids.Count == 1)
            {
                //When only one attached EPP then its SecondaryStiffenerSpacing should be same as PrimaryStiffenerSpacing
                localSecSpace = Convert.ToDouble(allEppInSection[0].EPPBreadth.Value);
            }
            // An empty attached list reaches here with the value still 0, which is then stored and
            // marked as calculated.
            _stiffener.SecondaryStiffSpacing.Value = localSecSpace;
            _stiffener.SecondaryStiffSpacing.InputType = EnumInputType.CALCULATED;
        }

        /// <summary>
        /// Returns the breadth-weighted mean thickness over half the secondary spacing on each
        /// attached EPP, with the matching mean corrosion in avgCoorosion. Example: spacing 800 and
        /// two plain EPPs on strakes of thickness 12 and 14 give 400*12 + 400*14 = 10400, divided
        /// by 800 = 13. Returns 0 with reh null when the stiffener has no attachment entry.
        /// </summary>
        public static double WeightageThickness(int sectionId, StiffenerProperty stiffener, double plateReh, out DataAttribute<double> reh, out double avgCoorosion)
        {
            StiffenerProperty p_stiffener = stiffener;
            avgCoorosion = 0;
            reh = null;
            double loctRpl = p_stiffener.SecondaryStiffSpacing.Value;
            double subBT = 0;
            double totalCorrosion = 0;
            List<int> _attacheEppids = null;
            SectionModel _section = GetSectionModel(sectionId);
            var localScantlingList = _section.StrakeList;
            if (_section.EppListForStiffenerID.ContainsKey(p_stiffener.StiffenerID.Value))
            {
                _attacheEppids = _section.EppListForStiffenerID[p_stiffener.StiffenerID.Value];
            }
            if (_attacheEppids == null)
            {
                return 0;
            }
            var eppInSection = _section.EppList.Where(_item => _attacheEppids.Contains(_item.EPPId.Value)).ToList();
            // Hyphenated labels mark plates belonging to a group; the whole section is searched so
            // a group can include EPPs not attached to this stiffener.
            var allEPPofType = _section.EppList.FindAll(p => p.EPPLabel.Value.Contains("-"));
            var eppsFallInSameGroup = eppInSection.FindAll(p => p.EPPLabel.Value.Contains("-"));
            List<double> eppBrths = new List<double>();
            if (eppsFallInSameGroup != null && eppsFallInSameGroup.Count > 0)
            {
                foreach (var item in eppsFallInSameGroup)
                {
                    // Grouped EPPs are taken out so the plain loop below does not count them a
                    // second time.
                    eppInSection.Remove(item);
                    List<double> eppBrth = new List<double>();
                    double result = 0, resultofcor = 0, resIntotalthick = 0, resIntotalcor = 0;
                    char splitter = '-';
                    var llabl = item.EPPLabel.Value.Split(splitter);
                    // The text before the hyphen selects every section EPP whose label contains
                    // it.
                    var plate1 = allEPPofType.FindAll(p => p.EPPLabel.Value.Contains(llabl[0]));
                    // OrderBy is stable, so plates end up sorted by StartY with StartZ breaking
                    // ties, which fixes the order GetSubBT consumes them in.
                    plate1 = plate1.OrderBy(p => p.StartZ.Value).ToList().OrderBy(p => p.StartY.Value).ToList();
                    // reh is overwritten on each group, so with several groups the last one's
                    // value is returned.
                    result = GetSubBT(_section, localScantlingList, resIntotalthick, plate1, (loctRpl) / 2, plateReh, out eppBrth, out reh, out resIntotalcor);
                    eppBrths.AddRange(eppBrth);
                    // GetSubBT returns averages; multiplying by the breadth used turns them back
                    // into sums so all groups and plain EPPs can be combined in one weighted mean.
                    resultofcor = resIntotalcor * eppBrth.Sum();
                    resIntotalthick = result * eppBrth.Sum();
                    totalCorrosion += resultofcor;
                    subBT += resIntotalthick;
                }
            }

            if (eppInSection.Count() > 0)
            {
                foreach (var item in eppInSection)
                {
                    double depth = (loctRpl) / 2;
                    List<int> _attachedstrkidlist = null;
                    // Only the first attached strake supplies thickness and corrosion; an EPP with
                    // no strake adds no breadth.
                    _attachedstrkidlist = GetStrakesId(_section.SectionID.Value, item.EPPId.Value);
                    if (_attachedstrkidlist != null && _attachedstrkidlist.Count > 0)
                    {
                        var locLs = localScantlingList.FirstOrDefault(_item => _item.StrakeID.Value == _attachedstrkidlist[0]);
                        if (locLs != null)
                        {
                            subBT += depth * (locLs.Thickness.Value ?? 0);
                            totalCorrosion += depth * locLs.CorrosionAddition.Value;
                            eppBrths.Add(depth);
                        }
                    }
                }
            }
            // If nothing contributed breadth, both sums are 0 and the double divisions yield NaN.
            subBT = subBT / eppBrths.Sum();
            avgCoorosion = totalCorrosion / eppBrths.Sum();
            return subBT;
        }

        /// <summary>
        /// Walks the plates in the given order, measuring each as the straight Y-Z distance from
        /// start to end, and accumulates breadth until the next plate would pass spacing; that
        /// plate is cut to the remainder and the walk stops. Example: spacing 400 with plates 300
        /// and 250 gives breadths 300 and 100. Returns the breadth-weighted thickness and
        /// corrosion, and reh as the lowest of plateReh and the visited plates' material values.
        /// </summary>
        private static double GetSubBT(SectionModel _section, List<StrakeModel> _ls, double _subBT, List<EPPModel> _eppsFallinSameGrp, double spacing, double plateReh, out List<double> _eppBreadth, out DataAttribute<double> reh, out double avgCorrosion)
        {
            avgCorrosion = 0;
            double rrcorr = 0;
            reh = new DataAttribute<double>(plateReh);
            double breadth = 0;
            _eppBreadth = new List<double>();
            foreach (var item in _eppsFallinSameGrp)
            {
                var material = GetMaterial(item.MaterialID.Value);
                List<double> eppBre = new List<double>();
                eppBre.Add(Math.Pow(item.EndY.Value - item.StartY.Value, 2));
                eppBre.Add(Math.Pow(item.EndZ.Value - item.StartZ.Value, 2));
                double dd = Math.Sqrt(eppBre.Sum());
                // Equality with spacing is not cut, so a plate ending exactly at the limit is
                // taken whole and the walk continues.
                if (breadth + dd > spacing)
                {
                    dd = spacing - breadth;
                    List<int> _attachedstrkidlist;
                    _attachedstrkidlist = GetStrakesId(_section.SectionID.Value, item.EPPId.Value);
                    if (_attachedstrkidlist != null && _attachedstrkidlist.Count > 0)
                    {
                        var size3 = _ls.FirstOrDefault(_item => _item.StrakeID.Value == _attachedstrkidlist[0]);
                        if (size3 != null)
                        {
                            rrcorr += dd * size3.CorrosionAddition.Value;
                            _subBT += dd * (size3.Thickness.Value ?? 0);
                        }
                        // In the cut branch the material is only considered when a strake is
                        // attached, unlike the full-plate branch.
                        reh.Value = Math.Min(material.Reh.Value, reh.Value);
                    }
                    _eppBreadth.Add(dd);
                    break;
                }

                else
                {
                    reh.Value = Math.Min(material.Reh.Value, reh.Value);
                    List<int> _attachedstrkidlist;
                    _attachedstrkidlist = GetStrakesId(_section.SectionID.Value, item.EPPId.Value);
                    if (_attachedstrkidlist != null && _attachedstrkidlist.Count > 0)
                    {
                        var size = _ls.FirstOrDefault(_item => _item.StrakeID.Value == _attachedstrkidlist[0]);
                        if (size != null)
                        {
                            rrcorr += dd * size.CorrosionAddition.Value;
                            _subBT += dd * (size.Thickness.Value ?? 0);
                        }
                    }
                    _eppBreadth.Add(dd);
                    breadth += dd;
                }
            }
            avgCorrosion = rrcorr / _eppBreadth.Sum();
            return _subBT / _eppBreadth.Sum();
        }
        /// <summary>
        /// Finds the first LBD, BH or diagonal-abaft-LBD strake, then the strake whose StartZ
        /// equals its EndZ, and returns the third value of the first point triple in that strake
        /// whose second value is within 0.001 of the first strake's StartZ. Returns 0 when either
        /// strake is missing or no triple matches.
        /// </summary>
        public static double GetLBDHeight(int sectionId)
        {
            StrakeModel splitData = null;
            double locDepth = 0;
            SectionModel _section = GetSectionModel(sectionId);
            StrakeModel LBDStrakes = _section.StrakeList.FirstOrDefault(p => p.MemberType.Value == StrakeTypes.LBD ||
            p.MemberType.Value == StrakeTypes.BH ||
            p.MemberType.Value == StrakeTypes.DIAGONAL_ABAFT_LBD);
            if (LBDStrakes != null)
            {
                // StartZ and EndZ are compared exactly, so the strakes must share the same stored
                // value.
                splitData = _section.StrakeList.FirstOrDefault(p => p.StartZ.Value == LBDStrakes.EndZ.Value);
            }
            if (splitData == null)
                return 0;
            // StrakePts is a flat list read three values at a time, stepping i by 3.
            for (int i = 0; i < splitData.StrakePts.Value.Count(); i = i + 3)
            {
                if (Math.Abs(splitData.StrakePts.Value[i + 1] - LBDStrakes.StartZ.Value) <= 0.001)
                {
                    // The height is measured from the baseline of the section.
                    locDepth = splitData.StrakePts.Value[i + 2];
                    break;
                }
            }
            return locDepth;
        }
        /// <summary>
        /// Looks up a frame by section number. x is the frame's distance from AP,
        /// and p_Spacing comes from the linked spacing entry. If the frame or spacing entry is not
        /// found, a null dereference is thrown.
        /// </summary>
        public static void GetFrameLocationSpacingBySectionFrameNumber(int p_frameNo, out double x, out double p_Spacing)
        {
            int p_sectionNumber = p_frameNo;
            p_Spacing = 0;
            var locFrameLoc = GetFrameTableModel();
            var item = locFrameLoc.FLCollection.FirstOrDefault(p => p.FrameNumber.Value == p_sectionNumber);
            x = item.DistanceFromAP.Value;
            // Both range ends are inclusive, and the first matching entry wins if ranges overlap.
            var space = locFrameLoc.FSCollection.FirstOrDefault(p => p.StartFrame.Value <= p_sectionNumber && p_sectionNumber <= p.EndFrame.Value);
            p_Spacing = space.Spacing.Value;
        }
    }

}
