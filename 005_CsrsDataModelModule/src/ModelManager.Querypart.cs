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
        /// Computes and stores an X, Y, Z point for each EPP of a horizontal group that has a frame
        /// type. Points are keyed by EPP id.
        /// </summary>
        private static void CalculateLcpForhorizontalSubEpps(SectionModel section
            , List<EPPModel> eppFallsInSameGrp)
        {
            // Either of these may be null when the group has no PAS EPP with that IsAFT value;
            // they are still passed on for bar EPPs.
            var firsteppofgrp = eppFallsInSameGrp.FirstOrDefault(_eppoflist => _eppoflist.IsAFT == false && _eppoflist.Location == StiffenerType.PAS);
            var secondeppofgrp = eppFallsInSameGrp.FirstOrDefault(_eppoflist => _eppoflist.IsAFT == true && _eppoflist.Location == StiffenerType.PAS);
            foreach (var item in eppFallsInSameGrp)
            {
                // EPPs without a frame type are skipped, because the X calculation indexes
                // EPPFrameType by id.
                if (!section.EPPFrameType.ContainsKey($"{item.Id}"))
                    continue;
                double[] locationPoint = new double[3];
                locationPoint[0] = CalculateLCPXForEPP(section, item);
                // Bars take Y and Z from the group's forward and aft PAS EPPs; other categories
                // work from the whole group and the item.
                if (item.Category == StiffenerPlatingTypes.Bar)
                {
                    GetSubEppHorSpacingValues(firsteppofgrp, secondeppofgrp, EnumEppAllignment.Horizontal, ref locationPoint);
                }
                else
                {
                    CalculatePlatingBarSubEppLocationPoint(section, eppFallsInSameGrp, item, EnumEppAllignment.Horizontal, ref locationPoint);
                }
                // The first point stored for an id wins. Later duplicates are dropped without a
                // log entry.
                if (!section.locationPointDictionary.ContainsKey($"{item.Id}"))
                {
                    // A copy is stored, so the dictionary entry does not share the array that was
                    // filled by ref.
                    var addVector = new double[] { locationPoint[0], locationPoint[1], locationPoint[2] };
                    section.locationPointDictionary.Add($"{item.Id}", addVector);
                    // Format index {0} appears twice, so the label is also printed as the id.
                    m_loggerFacade.Log(string.Format("LCP Created horizontalsubEpp {0}:id({0}),X({1}),Y({2}),Z({3})", item.Label, locationPoint[0], locationPoint[1], locationPoint[2]), Category.Debug, Priority.Low);
                }
            }
        }

        public static double CalculateLCPXForEPP(SectionModel _section, EPPModel _firsteppofgrp)
        {
            double locationX = 0.0;
            double adjacentFrameSpacing = 0.0;
            double locationX_ = 0.0;
            double frameSpacing = 0.0;

            if (!_firsteppofgrp.IsAtSectionEnd)
            {
                // The EPPFrameType indexer throws if this EPP's id is missing, so callers must
                // check ContainsKey first.
                locationX_ = FrameInformation.GetLCPXForEPP($"{_section.Id}", _section.EPPFrameType[$"{_firsteppofgrp.Id}"]);
                FrameInformation.GetAdjacentFrameSpacing($"{_section.Id}", out frameSpacing, _section.EPPFrameType[$"{_firsteppofgrp.Id}"]);
                adjacentFrameSpacing = frameSpacing / 2;
                // Table positions are scaled by 1000 and half the adjacent frame spacing is added,
                // so the point sits midway to the next frame. For example, 12.5 and a spacing of
                // 0.8 give 12500 + 400 = 12900.
                locationX = locationX_ * 1000 + adjacentFrameSpacing * 1000;
            }
            else
                locationX = FrameInformation.GetMaxLCPX($"{_section.Id}");
            return locationX;
        }



        /// <summary>
        /// Returns the exact web-frame distance for a web-frame number. Otherwise it uses the
        /// nearest web frame with a lower number. It returns 0 when there is no table or no entries
        /// for this frame type.
        /// </summary>
        public static double GetAftOrForwardXLocation(int frameno, FrameType ft)
        {
            int aftPsm = 0;
            int _frameno = frameno;
            double _locationFrameNo = 0;
            WebFrameTableModel _webFrameTable = DataFactory.CreateModelDataQuery().GetWebFrameModel();

            bool _hasWebFrames = _webFrameTable != null && _webFrameTable.SectionWebFrameLocationsByFrameType != null;

            if (_hasWebFrames && _webFrameTable.SectionWebFrameLocationsByFrameType.ContainsKey(ft) && _webFrameTable.SectionWebFrameLocationsByFrameType[ft].Count > 0)
            {
                List<int> _webframeNos = _webFrameTable.SectionWebFrameLocationsByFrameType[ft].Select(item => item.FrameNo).ToList();
                // Any is always true here because Contains already matched, so the -1 branch is
                // not reached.
                if (_webframeNos.Contains(_frameno))
                    _locationFrameNo = _webFrameTable.SectionWebFrameLocationsByFrameType[ft].Any(q => q.FrameNo == _frameno) ? (_webFrameTable
                       .SectionWebFrameLocationsByFrameType[ft]
                       .FirstOrDefault(f => f.FrameNo == _frameno)).WebFrameExactDistance() : -1;
                else
                {
                    IEnumerable<int> tempWebframeNos = _webFrameTable
                        .SectionWebFrameLocationsByFrameType[ft]
                        .Where(q => q.FrameNo < _frameno)
                        .Select(_frames => _frames.FrameNo);

                    // Max throws on an empty sequence, so this guard is needed. With no lower web
                    // frame, aftPsm stays 0 and the lookup below gives -1 unless a web frame 0
                    // exists.
                    if (tempWebframeNos != null && tempWebframeNos.Count() > 0)
                        aftPsm = _webFrameTable
                            .SectionWebFrameLocationsByFrameType[ft]
                            .Where(q => q.FrameNo < _frameno)
                            .Select(_frames => _frames.FrameNo)
                            .Max();

                    // A frame number absent from the list yields -1 rather than a distance.
                    _locationFrameNo = _webFrameTable.SectionWebFrameLocationsByFrameType[ft].Any(q => q.FrameNo == aftPsm) ? (_webFrameTable
                        .SectionWebFrameLocationsByFrameType[ft]
                        .FirstOrDefault(item => item.FrameNo == aftPsm)).WebFrameExactDistance() : -1;
                }
            }
            return _locationFrameNo;
        }

        /// <summary>
        /// Returns 0 when the frame number is not in the frame table, which cannot be told apart
        /// from a frame located at 0.
        /// </summary>
        public static double GetCurrentSectionXLocation(int frameno)
        {
            var _frameno = frameno;
            double locationFrameno = 0;
            FrameTableModel _FarmeTable = DataFactory.CreateModelDataQuery().GetFrameTable();

            var _currentframeno = _FarmeTable.FrameLocation.FirstOrDefault(_id => _id.FrameNo == _frameno);

            if (_currentframeno != null)
            {
                locationFrameno = _currentframeno.Location;
            }
            return locationFrameno;

        }
        /// <summary>
        /// Each vertical EPP is handled alone, as a one-member group.
        /// </summary>
        private static void CalculateLcpForVerticalEpps(SectionModel _section, List<EPPModel> _epplist)
        {
            foreach (var item in _epplist)
            {
                var eppfallsinsamegrp = new List<EPPModel>();
                if (!_section.EPPFrameType.ContainsKey($"{item.Id}"))
                    continue;

                double[] locationPoint = new double[3];
                // The group holds only this EPP, so the plating calculation sees no neighbours.
                eppfallsinsamegrp.Add(item);
                locationPoint[0] = CalculateLCPXForEPP(_section, item);
                if (item.Category == StiffenerPlatingTypes.Bar)
                {
                    // The same EPP is passed as both the forward and the aft reference.
                    GetSubEppHorSpacingValues(item, item, EnumEppAllignment.Vertical, ref locationPoint);
                }
                else
                {
                    CalculatePlatingBarSubEppLocationPoint(_section, eppfallsinsamegrp, item, EnumEppAllignment.Vertical, ref locationPoint);
                }
                if (!_section.locationPointDictionary.ContainsKey($"{item.Id}"))
                {
                    // The array is created fresh for each item, so storing it without copying
                    // shares it with nothing else.
                    _section.locationPointDictionary.Add($"{item.Id}", locationPoint);
                    m_loggerFacade.Log(string.Format("LCP Created VerticalEpp {0}:id({0}),X({1}),Y({2}),Z({3})", item.Label, locationPoint[0], locationPoint[1], locationPoint[2]), Category.Debug, Priority.Low);
                }
            }
        }

        /// <summary>
        /// Same steps as the horizontal group version, with vertical alignment.
        /// </summary>
        private static void CalculateLcpForVerticalSubEpps(SectionModel _section, List<EPPModel> _eppFallsInSameGrp)
        {
            var firsteppofgrp = _eppFallsInSameGrp.FirstOrDefault(_eppoflist => _eppoflist.IsAFT == false && _eppoflist.Location == StiffenerType.PAS);
            var secondeppofgrp = _eppFallsInSameGrp.FirstOrDefault(_eppoflist => _eppoflist.IsAFT == true && _eppoflist.Location == StiffenerType.PAS);
            foreach (var item in _eppFallsInSameGrp)
            {
                if (!_section.EPPFrameType.ContainsKey($"{item.Id}"))
                    continue;

                double[] locationPoint = new double[3];
                locationPoint[0] = CalculateLCPXForEPP(_section, item);
                if (item.Category == StiffenerPlatingTypes.Bar)
                {
                    GetSubEppHorSpacingValues(firsteppofgrp, secondeppofgrp, EnumEppAllignment.Vertical, ref locationPoint);
                }
                else
                {
                    CalculatePlatingBarSubEppLocationPoint(_section, _eppFallsInSameGrp, item, EnumEppAllignment.Vertical, ref locationPoint);
                }
                if (!_section.locationPointDictionary.ContainsKey($"{item.Id}"))
                {
                    var addVector = new double[] { locationPoint[0], locationPoint[1], locationPoint[2] };
                    _section.locationPointDictionary.Add($"{item.Id}", addVector);
                    m_loggerFacade.Log(string.Format("LCP Created VerticalSubEpp {0}:id({0}),X({1}),Y({2}),Z({3})", item.Label, locationPoint[0], locationPoint[1], locationPoint[2]), Category.Debug, Priority.Low);
                }
            }
        }

        /// <summary>
        /// Each inclined EPP is handled alone with InclindUB alignment, as in the vertical
        /// single-EPP case.
        /// </summary>
        private static void CalculateLcpForinclindEpps(SectionModel _section, List<EPPModel> _epplist)
        {
            foreach (var item in _epplist)
            {
                var eppfallsinsamegrp = new List<EPPModel>();
                if (!_section.EPPFrameType.ContainsKey($"{item.Id}"))
                    continue;

                double[] locationPoint = new double[3];
                eppfallsinsamegrp.Add(item);
                locationPoint[0] = CalculateLCPXForEPP(_section, item);
                if (item.Category == StiffenerPlatingTypes.Bar)
                {
                    GetSubEppHorSpacingValues(item, item, EnumEppAllignment.InclindUB, ref locationPoint);
                }
                else
                {
                    CalculatePlatingBarSubEppLocationPoint(_section, eppfallsinsamegrp, item, EnumEppAllignment.InclindUB, ref locationPoint);
                }
                if (!_section.locationPointDictionary.ContainsKey($"{item.Id}"))
                {
                    _section.locationPointDictionary.Add($"{item.Id}", locationPoint);
                    m_loggerFacade.Log(string.Format("LCP Created inclindEpp {0}:id({0}),X({1}),Y({2}),Z({3})", item.Label, locationPoint[0], locationPoint[1], locationPoint[2]), Category.Debug, Priority.Low);
                }
            }
        }

        /// <summary>
        /// Same steps as the horizontal group version, with InclindUB alignment.
        /// </summary>
        private static void CalculateLcpForInclindSubEpps(SectionModel _section, List<EPPModel> _eppFallsInSameGrp)
        {
            var firsteppofgrp = _eppFallsInSameGrp.FirstOrDefault(_eppoflist => _eppoflist.IsAFT == false && _eppoflist.Location == StiffenerType.PAS);
            var secondeppofgrp = _eppFallsInSameGrp.FirstOrDefault(_eppoflist => _eppoflist.IsAFT == true && _eppoflist.Location == StiffenerType.PAS);
            foreach (var item in _eppFallsInSameGrp)
            {
                if (!_section.EPPFrameType.ContainsKey($"{item.Id}"))
                    continue;

                double[] locationPoint = new double[3];
                locationPoint[0] = CalculateLCPXForEPP(_section, item);
                if (item.Category == StiffenerPlatingTypes.Bar)
                {
                    GetSubEppHorSpacingValues(firsteppofgrp, secondeppofgrp, EnumEppAllignment.InclindUB, ref locationPoint);
                }
                else
                {
                    CalculatePlatingBarSubEppLocationPoint(_section, _eppFallsInSameGrp, item, EnumEppAllignment.InclindUB, ref locationPoint);
                }
                if (!_section.locationPointDictionary.ContainsKey($"{item.Id}"))
                {
                    var addVector = new double[] { locationPoint[0], locationPoint[1], locationPoint[2] };
                    _section.locationPointDictionary.Add($"{item.Id}", addVector);
                    m_loggerFacade.Log(string.Format("LCP Created inclindsubEpp {0}:id({0}),X({1}),Y({2}),Z({3})", item.Label, locationPoint[0], locationPoint[1], locationPoint[2]), Category.Debug, Priority.Low);
                }
            }
        }
    }
}
