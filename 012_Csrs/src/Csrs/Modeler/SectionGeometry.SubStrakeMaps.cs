/*
 * Maintains two maps on a section model, from space IDs to strake IDs and from strake IDs to
 * stiffener IDs, so that a strake split into substrakes is mapped through its substrake IDs. The
 * update methods edit the SectionModel dictionaries in place and read shared instance state: the
 * space list, the geometry list with its stiffener groups, and LongStrakeList.
 * UpdateSpaceStrakeMap depends on StrakeIDListForSpaceID already holding each parent strake ID and
 * on OutershellContentType appending a 100 or 101 marker. Further helpers find the nearest
 * longitudinal boundary from the centreline at a given height, place strakes into spaces, and list
 * a geometry's node IDs.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler
{
    internal partial class SectionGeometry : ISerializable
    {
        #region Space Logic
        /// <summary>
        /// For each strake with substrakes, finds the spaces already listing its ID, appends a
        /// marker, and then decides how the substrake IDs are distributed among those spaces.
        /// </summary>
        void UpdateSpaceStrakeMap(List<StrakeModel> _strakhvingsubstrk, SectionModel _section, double tsc)
        {
            foreach (var _strk in _strakhvingsubstrk)
            {
                // Despite its name, this holds the strake ID, not a geometry ID.
                var _geomID = Convert.ToInt32(_strk.StrakeID.Value);

                var _intersectStrkGrp = _section.StrakeIDListForSpaceID.Where(_group => _group.Value.Contains(_geomID)).Select(_item => _item.Key).ToList();

                OutershellContentType(_section, Convert.ToInt32(_strk.StrakeID.Value), tsc, ref _intersectStrkGrp);

                // A count above two means the strake appears in at least two spaces, plus the
                // marker. For example, spaces {3, 4} plus 101 give a count of 3, so each substrake
                // is placed individually. Spaces {3} plus 100 give 2, and every substrake ID goes
                // to space 3.
                if (_intersectStrkGrp.Count > 2)
                {
                    foreach (var _val in _intersectStrkGrp)
                    {
                        var _spaceid = _val;
                        // The markers 100 and 101 are not real spaces, so they are skipped here.
                        if (_spaceid != 100 && _spaceid != 101)
                        {
                            var _space = m_spaceLst.Find(p => p.SpaceID == _spaceid);
                            foreach (var _strked in _strk.SubStrake)
                            {
                                var _strkedstartPoint = new Point3D(0, Convert.ToDouble(_strked.StartY.Value), Convert.ToDouble(_strked.StartZ.Value));
                                var _strkedEnd = new Point3D(0, Convert.ToDouble(_strked.EndY.Value), Convert.ToDouble(_strked.EndZ.Value));
                                // A substrake is added to a space only when both of its YZ
                                // endpoints lie inside that space. A substrake crossing a space
                                // boundary goes to none of them.
                                if (FindSpaceIntersection(_space, _strkedstartPoint) && FindSpaceIntersection(_space, _strkedEnd))
                                {
                                    // The entry is keyed by the space's EntityData value, not by
                                    // the SpaceID used to find the space.
                                    if (_section.StrakeIDListForSpaceID.ContainsKey((int)_space.EntityData))
                                        _section.StrakeIDListForSpaceID[(int)_space.EntityData].Add(Convert.ToInt32(_strked.StrakeID.Value));
                                }
                            }
                        }
                    }
                }
                else
                {
                    var _strklistIds = _strk.SubStrake.Select(_item => Convert.ToInt32(_item.StrakeID.Value)).ToList();

                    // The marker is part of this list, so the substrake IDs are also added under
                    // key 100 or 101 when the dictionary has such a key.
                    foreach (var _sectionVal in _intersectStrkGrp)
                    {
                        if (_section.StrakeIDListForSpaceID.ContainsKey(_sectionVal))
                            _section.StrakeIDListForSpaceID[_sectionVal].AddRange(_strklistIds);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// For each strake that has a stiffener entry, splits its stiffeners among its substrakes
        /// by their position along the matching long strake. Each substrake gets its own entry, and
        /// the parent's entry is left unchanged.
        /// </summary>
        internal void UpdateStrakeStiffenerMap(List<StrakeModel> _strakhvingsubstrk, SectionModel _section)
        {
            int _geomID = 0;

            foreach (var _strk in _strakhvingsubstrk)
            {
                _geomID = Convert.ToInt32(_strk.GeometryID.Value);
                var _stiffenerInfo = new List<int>();

                if (_section.StiffenerIDListForStrakeID.ContainsKey(Convert.ToInt32(_strk.StrakeID.Value)))
                {
                    _stiffenerInfo = _section.StiffenerIDListForStrakeID[Convert.ToInt32(_strk.StrakeID.Value)];
                    var _StrakePoints = new Dictionary<int, List<Point3D>>();
                    var _lngStrk = LongStrakeList[_geomID].FirstOrDefault(p => p.StrakeId == Convert.ToInt32(_strk.StrakeID.Value));

                    if (_strk.SubStrake != null)
                    {
                        _strk.SubStrake.ForEach(_item =>
                        {
                            // Substrake points are built in the YZ plane with X = 0. A repeated
                            // substrake ID would make Add throw.
                            _StrakePoints.Add(Convert.ToInt32(_item.StrakeID.Value), new List<Point3D>
                            {
                                new Point3D(0, Convert.ToDouble(_item.StartY.Value), Convert.ToDouble(_item.StartZ.Value)),
                                new Point3D(0, Convert.ToDouble(_item.EndY.Value), Convert.ToDouble(_item.EndZ.Value))
                            });
                        });

                        // Flattens all stiffener groups of the geometry and keeps only the
                        // stiffeners already assigned to the parent strake.
                        var _stiffGrpVal = m_geomList[_geomID].LongStiffList.Values
                            .SelectMany(stiffgrp => stiffgrp, (stiffgrp, stiff) => new { stiffgrp, stiff })
                            .Where(a => _stiffenerInfo.Contains(a.stiff.ID))
                            .Select(a => a.stiff).ToList();

                        var _stiffPoints = new Dictionary<int, Point3D>();

                        if (_stiffGrpVal != null && _stiffGrpVal.Count > 0)
                        {
                            _stiffGrpVal.ForEach(_item =>
                            {
                                var _stiffPos = _item.RootPoint.X;
                                _stiffPoints.Add(_item.ID,
                                new Point3D(_stiffPos, _item.RootPoint.Y, _item.RootPoint.Z));
                            });

                            foreach (var _strakePoint in _StrakePoints)
                            {
                                double _strkStartlength;
                                double p1;
                                double p2;

                                // The curve parameter returned here is not used by the range test
                                // below.
                                m_geomList[_geomID].ClosestPointTo(_strakePoint.Value[0], out _strkStartlength);
                                // p1 and p2 are the curve parameters of the substrake's start and
                                // end projected onto the parent long strake.
                                _lngStrk.ClosestPointTo(_strakePoint.Value[0], out p1);
                                _lngStrk.ClosestPointTo(_strakePoint.Value[1], out p2);

                                var _stiffIds = _stiffPoints.Where(_item =>
                                {
                                    double _stiffParam;
                                    _lngStrk.ClosestPointTo(_item.Value, out _stiffParam);
                                    // The range is inclusive. With p1 = 0.2 and p2 = 0.6,
                                    // stiffeners at 0.4 and 0.6 are kept and one at 0.1 is not.
                                    // When p1 is greater than p2, the range is empty.
                                    return (_stiffParam >= p1) && (_stiffParam <= p2);
                                }).Select(_stiffs => _stiffs.Key).ToList();

                                if (_section.StiffenerIDListForStrakeID.ContainsKey(_strakePoint.Key))
                                {
                                    // An existing entry is replaced rather than merged, so
                                    // rerunning the method gives the same result.
                                    _section.StiffenerIDListForStrakeID[_strakePoint.Key] = _stiffIds;
                                }
                                else
                                {
                                    _section.StiffenerIDListForStrakeID.Add(_strakePoint.Key, _stiffIds);
                                }
                            }
                        }
                    }
                }
            }
        }

        #region ShapeConditionOuterShell
        /// <summary>
        /// Returns null when the section is null or has no strakes. Otherwise returns the strakes
        /// of the five listed member types, in their original order.
        /// </summary>
        List<StrakeModel> CheckOuterShell(SectionModel _section)
        {
            List<StrakeModel> _strakhvingsubstrk = null;
            if (_section != null && _section.StrakeList != null && _section.StrakeList.Count() > 0)
            {
                _strakhvingsubstrk = _section.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.InnerBottom ||
                       p.MemberType.Value == StrakeTypes.SliceBulkHead
                       || p.MemberType.Value == StrakeTypes.Brkt
                       || p.MemberType.Value == StrakeTypes.OuterShell
                       || p.MemberType.Value == StrakeTypes.Stuffer).ToList();
            }
            return _strakhvingsubstrk;
        }

        /// <summary>
        /// Appends at most one marker, because the three type groups do not overlap. It adds 100
        /// for inner bottom, slice bulkhead and bracket, and 101 for the stuffer, transverse,
        /// longitudinal, tripping and collar types. Strakes of other types, or an ID with no
        /// strake, add nothing.
        /// </summary>
        void OutershellContentType(SectionModel _section, int iStrakeID, double _Tsc, ref List<int> _spacecount)
        {
            // SingleOrDefault throws if two strakes share this ID.
            var _strake = _section.StrakeList.SingleOrDefault(p => p.StrakeID.Value == iStrakeID);
            var _selectedStrakehvingSubstrkType = _strake != null ? (StrakeTypes?)_strake.MemberType.Value : null;

            if (_section != null && _strake != null
                && (_selectedStrakehvingSubstrkType == StrakeTypes.InnerBottom
                || _selectedStrakehvingSubstrkType == StrakeTypes.SliceBulkHead
                || _selectedStrakehvingSubstrkType == StrakeTypes.Brkt))
            {
                _spacecount.Add(100);
            }

            if (_section != null && _strake != null
                && (_selectedStrakehvingSubstrkType == StrakeTypes.Stuffer
                || _selectedStrakehvingSubstrkType == StrakeTypes.Transverse
                || _selectedStrakehvingSubstrkType == StrakeTypes.Longeritudinal
                || _selectedStrakehvingSubstrkType == StrakeTypes.Tripping
                || _selectedStrakehvingSubstrkType == StrakeTypes.Collar))
            {
                _spacecount.Add(101);
            }

            if (_section != null && _strake != null && _selectedStrakehvingSubstrkType == StrakeTypes.OuterShell)
            {
                // The draught is scaled by 1000, the same factor applied to the moulded breadth
                // below. An outer shell strake with either end below it gets 100. For example,
                // with Tsc = 12 the threshold is 12000, so StartZ 11000 and EndZ 15000 give 100.
                if (Convert.ToDouble(_strake.StartZ.Value) < (_Tsc * 1000) || Convert.ToDouble(_strake.EndZ.Value) < (_Tsc * 1000))
                {
                    _spacecount.Add(100);
                }
                else
                {
                    _spacecount.Add(101);
                }
            }
        }

        /// <summary>
        /// The parameter hides the field of the same name, so the list passed in is the one
        /// modified.
        /// </summary>
        void AddNonTightStrakesIntoSpaceList(List<LongSpace> m_spaceLst, List<LongStrake> _wtStrakes)
        {
            bool _endPlateInt = false;
            foreach (var _item in _wtStrakes)
            {
                _endPlateInt = false;
                // Each strake goes into the first space that contains both of its endpoints. The
                // break stops it being added twice, and a strake matching no space is left out.
                for (int i = 0; i < m_spaceLst.Count; i++)
                {
                    var _startPlateInt = FindSpaceIntersection(m_spaceLst[i], _item.StartPoint);
                    _endPlateInt = FindSpaceIntersection(m_spaceLst[i], _item.EndPoint);
                    if (_startPlateInt && _endPlateInt)
                    {
                        m_spaceLst[i].StrakeList.Add(_item);
                        break;
                    }
                }
            }
        }
        #endregion


        /// <summary>
        /// Gets Inner Hull Distance from Part centerline
        /// </summary>
        /// <param name="_section">SectionModel</param>
        /// <param name="zVal">double</param>
        internal double GetDistBetweenCenterLineInnerHull(SectionModel _section, double zVal)
        {
            // Half the moulded breadth, scaled by 1000, is the upper bound and the result when
            // nothing is hit.
            double _maxBeam = (Convert.ToDouble(m_ppModel.MouldedBreadth.Value) / 2d) * 1000.0;
            double _distToStarboard = _maxBeam;

            // Matches the section's bulkhead, inner hull and shell strakes to their LongStrake
            // curves by strake ID, searching every geometry's list.
            var _lnSt = _section.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.LongitudinalBulkhead || p.MemberType.Value == StrakeTypes.InnerHull
                || p.MemberType.Value == StrakeTypes.OuterShell)
                .SelectMany(item => LongStrakeList.Values.SelectMany(p => p).ToList(), (item, _item) => new { item, _item })
                .Where(a => a._item.StrakeId == Convert.ToInt32(a.item.StrakeID.Value))
                .Select(a => a._item).ToList();

            // A transverse line at height zVal running from the centreline (Y = 0) out to the
            // maximum beam.
            Line _centerLine = new Line(new Point3D(0, 0, zVal), new Point3D(0, _maxBeam, zVal));

            foreach (var strake in _lnSt)
            {
                var _centerIntersectPoints = Curve.Intersection(_centerLine, strake, 0.01);

                // Only strakes crossed exactly once count. A strake crossed twice, or not at all,
                // is ignored. The smallest Y wins: with a half-beam of 16000 and hits at 12000 and
                // 16000, the result is 12000.
                if (_centerIntersectPoints != null && _centerIntersectPoints.Count() == 1)
                {
                    _distToStarboard = _centerIntersectPoints[0].Y < _distToStarboard ? _centerIntersectPoints[0].Y : _distToStarboard;
                }
            }

            return _distToStarboard;
        }

        /// <summary>
        /// Returns the node IDs from the display lists of every geometry with this ID. The list is
        /// empty when none match, and the result is null when the model data is missing.
        /// </summary>
        private List<int> GetIntersectionNodes(int geomID)
        {
            if (m_geomList.Values == null || m_sectionDataModel == null)
                return null;
            var _listNode = m_sectionDataModel.GeometryList.SelectMany(geoms => geoms.GeometryDisplayList, (geoms, nodes) => new { geoms, nodes })
                    .Where(a => a.geoms.GeometryID.Value == geomID)
                    .Select(a => a.nodes.NodeID.Value).ToList();

            return _listNode;
        }
    }
}
