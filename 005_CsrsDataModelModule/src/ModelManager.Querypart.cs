/*
 * Builds three-value LCP points (X, Y, Z) for the EPPs of a SectionModel and stores them in
 * section.LCPForEPPID, keyed by EPP id. Each of the six Calculate methods skips EPPs whose id has
 * no entry in section.EPPFrameType. It takes X from CalculateLCPXForEPP, which reads
 * FrameInformation. It then hands Y and Z to the longitudinal helper for Bar items, or to the
 * transverse helper for any other category, together with an alignment value. An id already in
 * LCPForEPPID is never overwritten, so the first call that stores an id decides its point. Two
 * further helpers look up X positions by frame number in the web frame table and in the frame
 * table.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Logging;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.DataModelModule
{
    public partial class ModelManager
    {
        /// <summary>
        /// Horizontal group variant: Bar members all take Y and Z from the same pair of PAS
        /// members, while other categories see the whole group.
        /// </summary>
        private static void CalculateLcpForhorizontalSubEpps(SectionModel section
            , List<EPPModel> eppFallsInSameGrp)
        {
            // The pair is the first non-AFT PAS member and the first AFT PAS member; either one is
            // null when the group has no such member, and it is passed on as is.
            var firsteppofgrp = eppFallsInSameGrp.FirstOrDefault(_eppoflist => _eppoflist.IsAFT == false && _eppoflist.Location == StiffenerType.PAS);
            var secondeppofgrp = eppFallsInSameGrp.FirstOrDefault(_eppoflist => _eppoflist.IsAFT == true && _eppoflist.Location == StiffenerType.PAS);
            foreach (var item in eppFallsInSameGrp)
            {
                // The X lookup below indexes EPPFrameType by this id, so an EPP without a frame
                // type gets no LCP.
                if (!section.EPPFrameType.ContainsKey(item.EPPId.Value))
                    continue;
                // A fresh array per item; the Y/Z helpers fill indexes 1 and 2 through the ref
                // parameter.
                double[] locationPoint = new double[3];
                locationPoint[0] = CalculateLCPXForEPP(section, item);
                if (item.Category == StiffenerPlatingTypes.Bar)
                {
                    CalculateLCPYAndZCoordinateForLongitudinal(firsteppofgrp, secondeppofgrp, EnumEppAllignment.Horizontal, ref locationPoint);
                }
                else
                {
                    CalculateLCPYAndZCoordinateForTranseverse(section, eppFallsInSameGrp, item, EnumEppAllignment.Horizontal, ref locationPoint);
                }
                // Y and Z are computed even when the id is already stored; the existing point is
                // kept and the new one is discarded.
                if (!section.LCPForEPPID.ContainsKey(item.EPPId.Value))
                {
                    // Stores a copy of the three values, not the working array itself.
                    var addVector = new double[] { locationPoint[0], locationPoint[1], locationPoint[2] };
                    section.LCPForEPPID.Add(item.EPPId.Value, addVector);
                    m_loggerFacade.Log(string.Format("LCP Created horizontalsubEpp {0}:id({0}),X({1}),Y({2}),Z({3})", item.EPPLabel.Value, locationPoint[0], locationPoint[1], locationPoint[2]), Category.Debug, Priority.Low);
                }
            }
        }

        /// <summary>
        /// Returns the X coordinate of an EPP. It needs section.EPPFrameType to hold the EPP's id
        /// unless IsAtSectionEnd is set.
        /// </summary>
        public static double CalculateLCPXForEPP(SectionModel _section, EPPModel _firsteppofgrp)
        {
            double locationX = 0.0;
            double adjacentFrameSpacing = 0.0;
            double locationX_ = 0.0;
            double frameSpacing = 0.0;

            // For an EPP inside the section, X is the frame's LCPX plus half the adjacent frame
            // spacing, with both scaled by 1000. For example, LCPX 2.5 and spacing 0.8 give 2500 +
            // 400 = 2900. At the section end, the section's maximum LCPX is returned unscaled.
            if (!_firsteppofgrp.IsAtSectionEnd)
            {
                locationX_ = FrameInformation.GetLCPXForEPP($"{_section.SectionID.Value}", _section.EPPFrameType[_firsteppofgrp.EPPId.Value]);
                FrameInformation.GetAdjacentFrameSpacing($"{_section.SectionID.Value}", out frameSpacing, _section.EPPFrameType[_firsteppofgrp.EPPId.Value]);
                adjacentFrameSpacing = frameSpacing / 2;
                locationX = locationX_ * 1000 + adjacentFrameSpacing * 1000;
            }
            else
                locationX = FrameInformation.GetMaxLCPX($"{_section.SectionID.Value}");
            return locationX;
        }



        /// <summary>
        /// Returns the XDistanceFromAE of web frame frameno for frame type ft, or of the nearest
        /// lower-numbered web frame when frameno is not a web frame. It returns 0 when the table or
        /// the type has no web frames.
        /// </summary>
        public static double GetAftOrForwardXLocation(int frameno, FrameType ft)
        {
            int aftPsm = 0;
            int _frameno = frameno;
            double _locationFrameNo = 0;
            WebFrameTableModel _webFrameTable = GetWebFrameTableModel();

            bool _hasWebFrames = _webFrameTable != null && _webFrameTable.WebFLCollection != null;

            if (_hasWebFrames && _webFrameTable.WebFLCollection.ContainsKey(ft) && _webFrameTable.WebFLCollection[ft].Count > 0)
            {
                List<int> _webframeNos = _webFrameTable.WebFLCollection[ft].Select(item => item.FrameNumber.Value).ToList();
                // Because Contains already holds here, the Any test is true, and the matching
                // frame's distance is returned.
                if (_webframeNos.Contains(_frameno))
                    _locationFrameNo = _webFrameTable.WebFLCollection[ft].Any(q => q.FrameNumber.Value == _frameno) ? (_webFrameTable
                       .WebFLCollection[ft]
                       .FirstOrDefault(f => f.FrameNumber.Value == _frameno)).XDistanceFromAE.Value : -1;
                else
                {
                    // The lower-numbered web frames of this type; their maximum becomes aftPsm.
                    IEnumerable<int> tempWebframeNos = _webFrameTable
                        .WebFLCollection[ft]
                        .Where(q => q.FrameNumber.Value < _frameno)
                        .Select(_frames => _frames.FrameNumber.Value);

                    // With no web frame below frameno, aftPsm stays 0. The lookup below then finds
                    // frame 0 if it exists and otherwise yields -1. For example, with web frames
                    // 10, 20 and 30, frameno 25 gives frame 20, and frameno 5 gives -1.
                    if (tempWebframeNos != null && tempWebframeNos.Count() > 0)
                        aftPsm = _webFrameTable
                            .WebFLCollection[ft]
                            .Where(q => q.FrameNumber.Value < _frameno)
                            .Select(_frames => _frames.FrameNumber.Value)
                            .Max();

                    _locationFrameNo = _webFrameTable.WebFLCollection[ft].Any(q => q.FrameNumber.Value == aftPsm) ? (_webFrameTable
                        .WebFLCollection[ft]
                        .FirstOrDefault(item => item.FrameNumber.Value == aftPsm)).XDistanceFromAE.Value : -1;
                }
            }
            return _locationFrameNo;
        }

        /// <summary>
        /// Returns DistanceFromAP of the frame-table row whose FrameNumber equals frameno, or 0
        /// when no row matches. The frame table and its FLCollection must be non-null.
        /// </summary>
        public static double GetCurrentSectionXLocation(int frameno)
        {
            var _frameno = frameno;
            double locationFrameno = 0;
            FrameTableModel _FarmeTable = GetFrameTableModel();

            var _currentframeno = _FarmeTable.FLCollection.FirstOrDefault(_id => _id.FrameNumber.Value == _frameno);

            if (_currentframeno != null)
            {
                locationFrameno = _currentframeno.DistanceFromAP.Value;
            }
            return locationFrameno;

        }
        /// <summary>
        /// Vertical single variant: each EPP forms a one-member group, so no values are shared
        /// between EPPs of the list.
        /// </summary>
        private static void CalculateLcpForVerticalEpps(SectionModel _section, List<EPPModel> _epplist)
        {
            foreach (var item in _epplist)
            {
                // A new one-member list per item is passed to the transverse helper as the group.
                var eppfallsinsamegrp = new List<EPPModel>();
                if (!_section.EPPFrameType.ContainsKey(item.EPPId.Value))
                    continue;

                double[] locationPoint = new double[3];
                eppfallsinsamegrp.Add(item);
                locationPoint[0] = CalculateLCPXForEPP(_section, item);
                if (item.Category == StiffenerPlatingTypes.Bar)
                {
                    // The item is passed as both members of the pair, since it has no partner.
                    CalculateLCPYAndZCoordinateForLongitudinal(item, item, EnumEppAllignment.Vertical, ref locationPoint);
                }
                else
                {
                    CalculateLCPYAndZCoordinateForTranseverse(_section, eppfallsinsamegrp, item, EnumEppAllignment.Vertical, ref locationPoint);
                }
                if (!_section.LCPForEPPID.ContainsKey(item.EPPId.Value))
                {
                    // The working array is stored directly; a new one is made on each pass, so
                    // entries never share it.
                    _section.LCPForEPPID.Add(item.EPPId.Value, locationPoint);
                    m_loggerFacade.Log(string.Format("LCP Created VerticalEpp {0}:id({0}),X({1}),Y({2}),Z({3})", item.EPPLabel.Value, locationPoint[0], locationPoint[1], locationPoint[2]), Category.Debug, Priority.Low);
                }
            }
        }

        /// <summary>
        /// Vertical group variant, with the same pairing and storage rules as the horizontal group
        /// method, using the Vertical alignment.
        /// </summary>
        private static void CalculateLcpForVerticalSubEpps(SectionModel _section, List<EPPModel> _eppFallsInSameGrp)
        {
            var firsteppofgrp = _eppFallsInSameGrp.FirstOrDefault(_eppoflist => _eppoflist.IsAFT == false && _eppoflist.Location == StiffenerType.PAS);
            var secondeppofgrp = _eppFallsInSameGrp.FirstOrDefault(_eppoflist => _eppoflist.IsAFT == true && _eppoflist.Location == StiffenerType.PAS);
            foreach (var item in _eppFallsInSameGrp)
            {
                if (!_section.EPPFrameType.ContainsKey(item.EPPId.Value))
                    continue;

                double[] locationPoint = new double[3];
                locationPoint[0] = CalculateLCPXForEPP(_section, item);
                if (item.Category == StiffenerPlatingTypes.Bar)
                {
                    CalculateLCPYAndZCoordinateForLongitudinal(firsteppofgrp, secondeppofgrp, EnumEppAllignment.Vertical, ref locationPoint);
                }
                else
                {
                    CalculateLCPYAndZCoordinateForTranseverse(_section, _eppFallsInSameGrp, item, EnumEppAllignment.Vertical, ref locationPoint);
                }
                if (!_section.LCPForEPPID.ContainsKey(item.EPPId.Value))
                {
                    var addVector = new double[] { locationPoint[0], locationPoint[1], locationPoint[2] };
                    _section.LCPForEPPID.Add(item.EPPId.Value, addVector);
                    m_loggerFacade.Log(string.Format("LCP Created VerticalSubEpp {0}:id({0}),X({1}),Y({2}),Z({3})", item.EPPLabel.Value, locationPoint[0], locationPoint[1], locationPoint[2]), Category.Debug, Priority.Low);
                }
            }
        }

        /// <summary>
        /// Inclined single variant: like the vertical single method, but it passes InclindUB as the
        /// alignment to both helpers.
        /// </summary>
        private static void CalculateLcpForinclindEpps(SectionModel _section, List<EPPModel> _epplist)
        {
            foreach (var item in _epplist)
            {
                var eppfallsinsamegrp = new List<EPPModel>();
                if (!_section.EPPFrameType.ContainsKey(item.EPPId.Value))
                    continue;

                double[] locationPoint = new double[3];
                eppfallsinsamegrp.Add(item);
                locationPoint[0] = CalculateLCPXForEPP(_section, item);
                if (item.Category == StiffenerPlatingTypes.Bar)
                {
                    // The EPP is again its own pair for the longitudinal Y/Z calculation.
                    CalculateLCPYAndZCoordinateForLongitudinal(item, item, EnumEppAllignment.InclindUB, ref locationPoint);
                }
                else
                {
                    CalculateLCPYAndZCoordinateForTranseverse(_section, eppfallsinsamegrp, item, EnumEppAllignment.InclindUB, ref locationPoint);
                }
                if (!_section.LCPForEPPID.ContainsKey(item.EPPId.Value))
                {
                    _section.LCPForEPPID.Add(item.EPPId.Value, locationPoint);
                    m_loggerFacade.Log(string.Format("LCP Created inclindEpp {0}:id({0}),X({1}),Y({2}),Z({3})", item.EPPLabel.Value, locationPoint[0], locationPoint[1], locationPoint[2]), Category.Debug, Priority.Low);
                }
            }
        }

        /// <summary>
        /// Inclined group variant: Bar members share the first non-AFT and first AFT PAS members,
        /// and other categories get the whole group, all with InclindUB alignment.
        /// </summary>
        private static void CalculateLcpForInclindSubEpps(SectionModel _section, List<EPPModel> _eppFallsInSameGrp)
        {
            var firsteppofgrp = _eppFallsInSameGrp.FirstOrDefault(_eppoflist => _eppoflist.IsAFT == false && _eppoflist.Location == StiffenerType.PAS);
            var secondeppofgrp = _eppFallsInSameGrp.FirstOrDefault(_eppoflist => _eppoflist.IsAFT == true && _eppoflist.Location == StiffenerType.PAS);
            foreach (var item in _eppFallsInSameGrp)
            {
                if (!_section.EPPFrameType.ContainsKey(item.EPPId.Value))
                    continue;

                double[] locationPoint = new double[3];
                locationPoint[0] = CalculateLCPXForEPP(_section, item);
                if (item.Category == StiffenerPlatingTypes.Bar)
                {
                    CalculateLCPYAndZCoordinateForLongitudinal(firsteppofgrp, secondeppofgrp, EnumEppAllignment.InclindUB, ref locationPoint);
                }
                else
                {
                    CalculateLCPYAndZCoordinateForTranseverse(_section, _eppFallsInSameGrp, item, EnumEppAllignment.InclindUB, ref locationPoint);
                }
                // Ids stored by an earlier call, such as from the single-EPP methods, keep their
                // first point.
                if (!_section.LCPForEPPID.ContainsKey(item.EPPId.Value))
                {
                    var addVector = new double[] { locationPoint[0], locationPoint[1], locationPoint[2] };
                    _section.LCPForEPPID.Add(item.EPPId.Value, addVector);
                    m_loggerFacade.Log(string.Format("LCP Created inclindsubEpp {0}:id({0}),X({1}),Y({2}),Z({3})", item.EPPLabel.Value, locationPoint[0], locationPoint[1], locationPoint[2]), Category.Debug, Priority.Low);
                }
            }
        }
    }
}
