/*
 * Computes panel breadths and a section's height, and builds each section's VLCP map of load
 * points keyed by panel id. CalculateEPPBreadth picks one rule from the panel's LCB and stiffener
 * flags and its label, while CalculateLCBHeightOfSection measures the Z span of OOBL strakes.
 * CreateLCPForEPP empties the map and refills it in a fixed order: plain panels split by how their
 * ends line up, then LCB panels, then dash-labelled sub panels. LCB and sub-panel steps skip ids
 * already in the map. A label such as "P3-2" ties a sub panel to the unsuffixed panel "P3" that
 * shares its prefix.
 */
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Practices.Prism.Logging;
using Csrs.StiffenerLibrary;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelModule;
namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Returns 0 when the section or panel is missing or no rule applies. Otherwise the first
        /// matching branch sets the breadth: LCB flag, then stiffener flag, then a dash in the
        /// label, then the plain panel length.
        /// </summary>
        public static double? CalculateEPPBreadth(EPPModel epp, int secid)
        {
            SectionModel section = ModelManager.GetSection(secid);
            double? eppBreadth = 0;
            if (section != null && epp != null)
            {


                if (!epp.IsLCBEPP)
                {
                    

                    if (epp.IsStiffener.Value)
                    {
                        double depth = 0;
                        // Stiffeners take their stored breadth directly, and a missing value
                        // counts as 0.
                        depth = epp.EPPBreadth.Value ?? 0;
                        eppBreadth = depth;
                    }
                    else if (ModelManager.GetEPPLabel(epp).Contains("-"))
                    {
                        var _saparatr = "-";
                        var labelParts = new string[2];
                        // For the label "P3-2" the parts are "P3" and "2", and only these first
                        // two parts are compared below.
                        labelParts = ModelManager.GetEPPLabel(epp).Split(_saparatr.ToCharArray());
                        Predicate<EPPModel> HasLabelPrefix = item =>
                        {
                            var _smpLabel = ModelManager.GetEPPLabel(item).Split(_saparatr.ToCharArray());

                            return _smpLabel[0].Trim().Equals(labelParts[0].Trim()) && _smpLabel.Length > 1 && _smpLabel[1].Trim().Equals(labelParts[1].Trim());
                        };
                        // Among matching sub panels, the one whose X equals its own SectionID is
                        // taken as the right end of the span.
                        Func<EPPModel, bool> IsFlagSet = item => item.X.Equals(item.SectionID.Value);
                        // The left end is the unsuffixed panel with the same prefix, such as "P3"
                        // for "P3-2". It is searched among all panels of the section, not only the
                        // matching group.
                        Func<EPPModel, bool> IsLastInGroup = item =>
                        {

                            var _smpLabel = ModelManager.GetEPPLabel(item).Split(_saparatr.ToCharArray());
                            return _smpLabel[0].Trim().Equals(labelParts[0].Trim()) && _smpLabel.Length == 1;
                        };
                        var _eppsFallinSameGrp = ModelManager.GetModelEPPFrameType(section).FindAll(HasLabelPrefix);
                        EPPModel _rightEppSameSubGrp = _eppsFallinSameGrp.FirstOrDefault(IsFlagSet);
                        EPPModel _leftEppSameSubGrp = ModelManager.GetModelEPPFrameType(section).FirstOrDefault(IsLastInGroup);
                        var _lstDist = new List<double>();
                        // The breadth is the straight Y-Z distance from the right panel's start to
                        // the left panel's end, so it measures the gap between the two panels
                        // rather than one panel's own length.
                        _lstDist.Add(Math.Pow(_rightEppSameSubGrp.StartY.Value - _leftEppSameSubGrp.EndY.Value, 2));
                        _lstDist.Add(Math.Pow(_rightEppSameSubGrp.StartZ.Value - _leftEppSameSubGrp.EndZ.Value, 2));
                        eppBreadth = Math.Sqrt(_lstDist.Sum());
                    }
                    else
                    {
                        // A plain panel uses the length of its own line in the Y-Z plane, so start
                        // (0,0) and end (300,400) give 500.
                        var _lstDist = new List<double>();
                        _lstDist.Add(Math.Pow(epp.EndY.Value - epp.StartY.Value, 2));
                        _lstDist.Add(Math.Pow(epp.EndZ.Value - epp.StartZ.Value, 2));
                        eppBreadth = Math.Sqrt(_lstDist.Sum());
                    }

                }
                else
                {
                    //CalculateEPPBreadth for RD Stiffeners;
                    var _attachedStrkid = ModelManager.GetStrakesAttachedToStiffenersOnEitherSide(false, ModelManager.GetEPPId(ModelManager.GetModelEPP(epp)), ModelManager.GetSectionStrakes(section));
                    // Keeps only strakes whose id is in the attached list and also equals the
                    // integer value of StrakeTypes.TYPF1.
                    Func<StrakeModel, bool> MatchesAttachedStrake = p => _attachedStrkid.Contains(p.StrakeID.Value) && new[] { (int)StrakeTypes.TYPF1 }.Contains((int)(p.StrakeID.Value));
                    if (_attachedStrkid.Count > 0)
                    {
                        var _strkModel = ModelManager.GetModelStrake(section).FirstOrDefault(MatchesAttachedStrake);
                        if (_strkModel != null)
                        {
                            // Dimensions come from the first member type of that strake, and the
                            // label suffix decides which of them are used.
                            var line = ModelManager.GetMemberType(_strkModel).FirstOrDefault();
                            // Suffixes are tested in the order F1, F2, W, so a label holding more
                            // than one takes the first match. A label with none of them leaves the
                            // breadth at 0.
                            if (ModelManager.GetEPPLabel(epp).Contains("-F1"))
                            {
                                // Flange breadth is A plus twice E, so A1 = 100 and E1 = 20 give
                                // 140.
                                eppBreadth = line.DimensionA1.Value + (2 * line.DimensionE1.Value);
                            }
                            else if (ModelManager.GetEPPLabel(epp).Contains("-F2"))
                            {
                                eppBreadth = (line.DimensionA2.Value + (2 * line.DimensionE2.Value));
                            }
                            else if (ModelManager.GetEPPLabel(epp).Contains("-W"))
                            {
                                // Web breadth is the hypotenuse of C and D, so C = 30 and D = 40
                                // give 50.
                                double eppModelF1F2Wdith = Math.Pow(line.DimensionC.Value.Value, 2);
                                eppBreadth = Math.Sqrt(eppModelF1F2Wdith + Math.Pow(line.DimensionD.Value.Value, 2));
                            }
                        }
                    }
                }
            }
            return eppBreadth;
        }

        /// <summary>
        /// Height is the Z span of all OOBL strake ends divided by 1000, so strakes reaching from Z
        /// 200 to Z 5200 give 5.0. A missing section or a section with no OOBL strakes yields 0.
        /// </summary>
        public static double CalculateLCBHeightOfSection(int sectionId)
        {
            double result = 0;
            double minimumValue = 0;
            double maximumValue = 0;
            SectionModel section = ModelManager.GetSection(sectionId);
            if(section!=null)
            {
                var ourOuterBoundaryLines = ModelManager.GetModelStrake(section).Where(p => ModelManager.GetStrakeType(p) == StrakeTypes.OOBL).ToList();
                if (ourOuterBoundaryLines.Count > 0)
                {
                    var listOfOuterBoundLines = ourOuterBoundaryLines.Select(p => p.StartZ.Value).ToList();
                    var listOfOutBoundaryLiness = ourOuterBoundaryLines.Select(p => p.EndZ.Value).ToList();
                    // Start and end Z values are pooled so that the span covers both ends of every
                    // strake.
                    var ouOfBounLines = listOfOuterBoundLines.Concat(listOfOutBoundaryLiness).ToList();
                    if (ouOfBounLines.Count > 0)
                    {
                        minimumValue = ouOfBounLines.Min();
                        maximumValue = ouOfBounLines.Max();
                    }
                    result = (maximumValue - minimumValue) / 1000;
                }
            }
            return result;
        }

        public static void CreateLCPForEPP(int _secid)
        {
            SectionModel section = ModelManager.GetSection(_secid);
            // The map is created when absent, even before the null check on the section. It is
            // then emptied before refilling, so entries from an earlier run never survive.
            if (ModelManager.VLCP(section) == null)
            {
                ModelManager.VLCP(section, new Dictionary<int, double[]>());
            }
            if (section != null && ModelManager.GetModelEPPFrameType(section).Count > 0 && ModelManager.VLCP(section) != null)
            {
                ModelManager.VLCP(section).Clear();
                var horizontalEpp = ModelManager.GetModelEPPFrameType(section).FindAll(p => { return (!ModelManager.GetEPPLabel(p).Contains("-") && !p.IsLCBEPP); });
                // Panels with equal Y at both ends go to the horizontal handler and panels with
                // equal Z go to the vertical one. A panel whose ends match in both Y and Z lands
                // in both lists, while oddEpps takes only panels that differ in both.
                var horEpps = horizontalEpp.Where(item => item.StartY.Value == item.EndY.Value).ToList();
                var twobyTwoOddepps = horizontalEpp.Where(item => item.StartZ.Value == item.EndZ.Value).ToList();
                var oddEpps = horizontalEpp.Where(item => item.StartY.Value != item.EndY.Value && !(item.StartZ.Value == item.EndZ.Value)).ToList();
                ModelManager.CalculateLcpForhorizontalEpps(section, horEpps);
                ModelManager.CalculateLcpForVerticalEpps(section, twobyTwoOddepps);
                ModelManager.CalculateLcpForinclindEpps(section, oddEpps);
                // LCB panels and sub panels run last. Both steps skip ids already in the map, so
                // entries from the earlier handlers win.
                ModelManager.SetLCPForLCBEPPs(section);
                ModelManager.SetLCPForSubEPPs(section);
            }
        }

        /// <summary>
        /// Each LCB panel gets a three-slot array. Slot 0 holds the breadth from
        /// GetEPPBreadthForDimension, and the coordinate routine fills the other two slots through
        /// ref. Only the first entry for an id is kept.
        /// </summary>
        public static void SetLCPForLCBEPPs(SectionModel section)
        {
            var lcbEpps = ModelManager.GetModelEPPFrameType(section).Where(p => p.IsLCBEPP).ToList<EPPModel>();
            foreach (var lcbEpp in lcbEpps)
            {
                var _lcp = new double[3];
                _lcp[0] = ModelManager.GetEPPBreadthForDimension(section, lcbEpp);
                ModelManager.CalculateLCPYAndZCoordinateForLCBEPP(lcbEpp, section, ref _lcp);
                if (!ModelManager.VLCP(section).ContainsKey(ModelManager.GetEPPId(ModelManager.GetModelEPP(lcbEpp))))
                {
                    ModelManager.VLCP(section).Add(ModelManager.GetEPPId(ModelManager.GetModelEPP(lcbEpp)), _lcp);
                    // The format uses index 0 for both the label and the id, so the label is
                    // printed in the id slot.
                    m_loggerFacade.Log(string.Format("LCP Created horizontalEpp {0}:id({0}),X({1}),Y({2}),Z({3})", ModelManager.GetEPPLabel(lcbEpp), _lcp[0], _lcp[1], _lcp[2]), Category.Debug, Priority.Low);
                }
            }
        }
        public static void SetLCPForSubEPPs(SectionModel _section)
        {
            // Sub panels are the dash-labelled, non-LCB ones. Each is processed only while its id
            // is absent from the map.
            var subepps = ModelManager.GetModelEPPFrameType( _section).FindAll(p => (ModelManager.GetEPPLabel(p).Contains("-") && !p.IsLCBEPP));
            foreach (var ep in subepps)
            {
                if (!ModelManager.VLCP(_section).ContainsKey(ModelManager.GetEPPId(ModelManager.GetModelEPP(ep))))
                {
                    var _saparatr = "-";
                    var labelParts = new string[2];
                    labelParts = ModelManager.GetEPPLabel(ep).Split(_saparatr.ToCharArray());
                    Predicate<EPPModel> HasGroupLabelPrefix = item =>
                    {
                        var _smpLabel = ModelManager.GetEPPLabel(item).Split(_saparatr.ToCharArray());
                        // Members with X null or X equal to Secid join the group. The split lambda
                        // for the unsuffixed part needs Length 1, while this filter needs more
                        // than one piece, so the left part is looked up among all section panels.
                        return _smpLabel[0].Trim().Equals(labelParts[0].Trim()) && _smpLabel.Length > 1 && _smpLabel[1].Trim().Equals(labelParts[1].Trim()) && (item.X == null || item.X == item.SectionID.Value);
                    };
                    Func<EPPModel, bool> IsGroupFlagSet = item =>
                    {
                        var _smpLabel = ModelManager.GetEPPLabel(item).Split(_saparatr.ToCharArray());
                        return _smpLabel[0].Trim().Equals(labelParts[0].Trim()) && _smpLabel.Length > 1 && _smpLabel[1].Trim().Equals(labelParts[1].Trim());
                    };
                    Func<EPPModel, bool> IsGroupLastInGroup = item =>
                    {
                        var _smpLabel = ModelManager.GetEPPLabel(item).Split(_saparatr.ToCharArray());
                        return _smpLabel[0].Trim().Equals(labelParts[0].Trim()) && _smpLabel.Length == 1;
                    };
                    var _eppsFallinSameGrp = subepps.FindAll(HasGroupLabelPrefix);
                    // IsGroupFlagSet repeats the label test already applied when the group was
                    // built, so this picks the first group member.
                    EPPModel _rightEppSameSubGrp = _eppsFallinSameGrp.FirstOrDefault(IsGroupFlagSet);
                    EPPModel _leftEppSameSubGrp = ModelManager.GetModelEPPFrameType(_section).FirstOrDefault(IsGroupLastInGroup);
                    // Orientation is judged by how the first sub panel meets the unsuffixed panel.
                    // Equal Y sends the whole group to the vertical handler, equal Z sends it to
                    // the horizontal one, and anything else goes to the inclined one. For plain
                    // panels the code does the reverse: equal Y selects the horizontal handler.
                    if (_rightEppSameSubGrp.StartY.Value == _leftEppSameSubGrp.EndY.Value)
                    {
                        ModelManager.CalculateLcpForVerticalSubEpps(_section, _eppsFallinSameGrp);
                    }
                    else if (_rightEppSameSubGrp.StartZ.Value == _leftEppSameSubGrp.EndZ.Value)
                    {
                        ModelManager.CalculateLcpForhorizontalSubEpps(_section, _eppsFallinSameGrp);
                    }
                    else
                    {
                        ModelManager.CalculateLcpForInclindSubEpps(_section, _eppsFallinSameGrp);
                    }

                }
            }
        }

        /// <summary>
        /// Handles only panels whose id is a key of the section's EPPFrameType. Non-stiffeners take
        /// their coordinates from their own line at MID alignment. Stiffeners use the transverse
        /// routine, given a one-item list. The first entry for each id is kept and logged.
        /// </summary>
        private static void CalculateLcpForhorizontalEpps(SectionModel _section, List<EPPModel> _epplist)
        {
            foreach (var item in _epplist)
            {
                var epplst = new List<EPPModel>();
                if (_section.EPPFrameType.ContainsKey(ModelManager.GetEPPId(ModelManager.GetModelEPP(item))))
                {
                    var _lcp = new double[3];
                    epplst.Add(item);
                    _lcp[0] = ModelManager.GetEPPBreadthForDimension(_section, item);

                    if (!item.IsStiffener.Value)
                    {
                        CalculateLCPYAndZCoordinateForLongitudinal(item, item, EnumEppAllignment.MID, ref _lcp);
                    }
                    else
                    {
                        ModelManager.CalculateLCPYAndZCoordinateForTranseverse(_section, epplst, item, EnumEppAllignment.MID, ref _lcp);
                    }
                    if (!ModelManager.VLCP(_section).ContainsKey(ModelManager.GetEPPId(ModelManager.GetModelEPP(item))))
                    {
                        ModelManager.VLCP(_section).Add(ModelManager.GetEPPId(ModelManager.GetModelEPP(item)), _lcp);
                        m_loggerFacade.Log(string.Format("LCP Created horizontalEpp {0}:id({0}),X({1}),Y({2}),Z({3})", ModelManager.GetEPPLabel(item), _lcp[0], _lcp[1], _lcp[2]), Category.Debug, Priority.Low);
                    }
                }
            }
        }
    }
}
