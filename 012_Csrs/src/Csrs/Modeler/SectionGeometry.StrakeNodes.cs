/*
 * Turns the section's long strakes into ordered chains of strake nodes, records where strakes meet
 * or pass through one another, and then assigns stiffeners to the spaces whose outlines contain
 * them. InitStrakeNodeConnection decides which strakes are drawable and fills each strake's
 * StrakePoints. In space modeling it takes nodes from m_gloablStrakeNodeList, so strakes meeting
 * at one rounded coordinate hold the same node object. It probes the viewport around each strake's
 * end nodes through GetNearByPassingStrake, GetMousePt and CheckNotSharedNode, then links
 * neighbouring nodes with distances. CreateStiffenerListForSpaceID separately rebuilds
 * StiffenerListForSpaceID from the data model's ID maps and the geometry lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using Csrs.Common;
namespace Csrs.Modeler
{
    partial class SectionGeometry : ISerializable
    {
        #region Strake which are connecting in section

        private void InitStrakeNodeConnection(bool _isSpaceModeling)
        {
            // Cleared so each run builds nodes afresh; connection entries are only ever added, so
            // reused nodes would keep entries from an earlier run.
            m_gloablStrakeNodeList.Clear();
            var allStrkList = LongStrakeList.SelectMany(x => x.Value).ToList();
            foreach (var _strk in allStrkList)
            {
                // A strake with no matching StrakeModel keeps whatever AbleToDraw value it already
                // had.
                StrakeModel _strakeModel = m_sectionDataModel.StrakeList.Where(s => s.StrakeID.Value == _strk.StrakeId).FirstOrDefault();
                if (_strakeModel != null)
                {
                    // If both Tc values are zero, the strake is drawable whatever its type;
                    // otherwise E0 and K members are excluded and every other type is drawable.
                    if (_strakeModel.Tc1.Value == 0 && _strakeModel.Tc2.Value == 0)
                    {
                        _strk.AbleToDraw = true;
                    }
                    else if (_strakeModel.MemberType.Value == StrakeTypes.E0 || _strakeModel.MemberType.Value == StrakeTypes.K)
                    {
                        _strk.AbleToDraw = false;
                    }
                    else
                    {
                        _strk.AbleToDraw = true;
                    }

                }
            }
            var seriesStrake = allStrkList.Where(p => p.AbleToDraw).ToList();
            // oldSel ends up true only when every processed strake was selectable, and this one
            // value is what the space-modeling pass restores to all of them.
            bool oldSel = true;
            if (_isSpaceModeling)
            {
                // In space modeling, all later steps, including pass-through probing and the
                // Selectable restore, see only drawable strakes; otherwise every strake is
                // processed.
                allStrkList = seriesStrake;
            }
            foreach (LongStrake _strkTemp in allStrkList)
            {
                oldSel &= _strkTemp.Selectable;
                _strkTemp.Selectable = true;
                _strkTemp.StrakePoints.Clear();
            }
            if (_isSpaceModeling)
            {
                foreach (LongStrake _strkTemp in allStrkList)
                {
                    // Endpoints come from the shared cache, so two strakes ending at the same
                    // rounded coordinate receive the same StrakeNode, which lets the later
                    // connection step join them.
                    StrakeNode _stNodeStart = GetStrakeNodeFromGlobalList(_strkTemp.StartPoint);
                    StrakeNode _stNodeEnd = GetStrakeNodeFromGlobalList(_strkTemp.EndPoint);

                    _strkTemp.StrakePoints.Add(_stNodeStart);
                    _strkTemp.StrakePoints.Add(_stNodeEnd);
                    _strkTemp.SortPointsInYAscAndZAsc(_isSpaceModeling);
                }
            }
            else
            {
                foreach (LongStrake _strkTemp in allStrkList)
                {

                    // Outside space modeling each strake gets its own node objects, and no node
                    // connections are built.
                    StrakeNode _stNodeStart = new StrakeNode(_strkTemp.StartPoint.X, _strkTemp.StartPoint.Y, _strkTemp.StartPoint.Z);
                    StrakeNode _stNodeEnd = new StrakeNode(_strkTemp.EndPoint.X, _strkTemp.EndPoint.Y, _strkTemp.EndPoint.Z);

                    _strkTemp.StrakePoints.Add(_stNodeStart);
                    _strkTemp.StrakePoints.Add(_stNodeEnd);
                    _strkTemp.SortPointsInYAscAndZAsc(_isSpaceModeling);

                }
            }

            if (_isSpaceModeling)
            {
                foreach (LongStrake _strkTemp in allStrkList)
                {
                    foreach (var crv in _strkTemp.CurveList)
                    {
                        StrakeNode _stNodeStart = GetStrakeNodeFromGlobalList(crv.StartPoint);
                        StrakeNode _stNodeEnd = GetStrakeNodeFromGlobalList(crv.EndPoint);
                        // With cached nodes, a curve endpoint that resolves to an existing key
                        // returns the same object, so it is not added twice.
                        if (!_strkTemp.StrakePoints.Contains(_stNodeStart))
                        {
                            _strkTemp.StrakePoints.Add(_stNodeStart);
                        }
                        if (!_strkTemp.StrakePoints.Contains(_stNodeEnd))
                        {
                            _strkTemp.StrakePoints.Add(_stNodeEnd);
                        }
                    }

                    // Re-sorted because curve endpoints were appended after the first sort, and
                    // the connection step below pairs points by list order.
                    _strkTemp.SortPointsInYAscAndZAsc(_isSpaceModeling);
                }
                List<StrakeNode> _sharedNode = allStrkList.SelectMany(p => p.StrakePoints).Distinct().ToList();
                m_InterSecDictionaryForStrake = new Dictionary<string, LongStrake>();
                foreach (StrakeNode _ids in _sharedNode)
                {
                    List<LongStrake> matchingKeys = allStrkList.SelectMany(_strk => _strk.StrakePoints, (_strk, _nodeList) => new { _strk, _nodeList })
                                                                                        .Where(a => a._nodeList.EntityData == _ids.EntityData)
                                                                                        .Select(a => a._strk).Distinct().ToList();
                    // Only nodes matched to a single strake go into m_InterSecDictionaryForStrake
                    // under their NodeId; nodes held by two or more strakes are left out.
                    if (matchingKeys.Count() < 2)
                    {
                        m_InterSecDictionaryForStrake.Add(_ids.NodeId, matchingKeys[0]);
                    }
                }
            }

            foreach (LongStrake _strkTemp in allStrkList)
            {

                // Only the first and last sorted points are probed, to find other strakes that
                // this strake's ends touch partway along.
                GetNearByPassingStrake(_strkTemp.StrakePoints[0], 2, _strkTemp, _isSpaceModeling);
                GetNearByPassingStrake(_strkTemp.StrakePoints[_strkTemp.StrakePoints.Count() - 1], 2, _strkTemp, _isSpaceModeling);
            }
            if (_isSpaceModeling)
            {

                foreach (LongStrake _strkTemp in allStrkList)
                {


                    // Consecutive sorted points become neighbours, so points A, B, C link A-B and
                    // B-C but not A-C, each link stored in both directions.
                    for (int idx = 0; idx < _strkTemp.StrakePoints.Count - 1; idx++)
                    {
                        var pt1 = _strkTemp.StrakePoints[idx];
                        var pt2 = _strkTemp.StrakePoints[idx + 1];
                        // Coordinates are rounded to whole units before measuring, so (Y 0.4, Z
                        // 0.2) and (Y 3.2, Z 3.9) are measured as (0,0) to (3,4).
                        var dist1 = devDept.Geometry.Utility.CalculateTwoPointDistance(Math.Round(pt1.Y, 0), Math.Round(pt1.Z, 0), Math.Round(pt2.Y, 0), Math.Round(pt2.Z, 0));
                        var dist2 = devDept.Geometry.Utility.CalculateTwoPointDistance(Math.Round(pt2.Y, 0), Math.Round(pt2.Z, 0), Math.Round(pt1.Y, 0), Math.Round(pt1.Z, 0));
                        // An existing entry is kept, so when two strakes join the same pair of
                        // nodes the first distance recorded stays.
                        if (!pt1._nodeConnectionList.ContainsKey(pt2.NodeId))
                        {
                            pt1._nodeConnectionList.Add(pt2.NodeId, dist1);
                        }
                        if (!pt2._nodeConnectionList.ContainsKey(pt1.NodeId))
                        {
                            pt2._nodeConnectionList.Add(pt1.NodeId, dist2);
                        }

                    }
                    // Each strake gets the combined oldSel value rather than its own earlier flag.
                    _strkTemp.Selectable = oldSel;
                }
            }


        }

        private void GetNearByPassingStrake(StrakeNode point3D, int rectSize = 2, LongStrake _strk = null, bool isSpaceModeling = true)
        {
            var ptt = GetMousePt(point3D);
            // With rectSize 2 the box starts 2 pixels left of and above the point and is 4 pixels
            // wide and high.
            int[] ids = m_viewPort.GetAllCrossingEntities(new System.Drawing.Rectangle(ptt.X - rectSize, ptt.Y - rectSize, rectSize * 2, rectSize * 2));
            CheckNotSharedNode(ids, point3D, _strk, isSpaceModeling);

        }

        private System.Drawing.Point GetMousePt(devDept.Geometry.Point3D pt)
        {
            System.Drawing.Point m_StartPoint = new System.Drawing.Point();
            var pt1 = m_viewPort.WorldToScreen(pt);
            m_StartPoint.X = (int)pt1.X;
            // The projected Y is flipped against the viewport height so it is counted from the top
            // edge, as the System.Drawing rectangle expects.
            m_StartPoint.Y = m_viewPort.Height - (int)pt1.Y;
            return m_StartPoint;
        }

        private void CheckNotSharedNode(int[] ids, StrakeNode pt3D, LongStrake _strk = null, bool isSpaceModeling = true)
        {
            foreach (int id in ids)
            {
                devDept.Eyeshot.Entities.Entity ent = m_viewPort.Entities[id];
                // The exact type check skips classes derived from LongStrake as well as all other
                // entities.
                if (ent.GetType().Equals(typeof(LongStrake)))
                {
                    LongStrake tempStrk = (LongStrake)ent;
                    // A probe point more than 0.1 from both ends of the hit strake lies along it
                    // rather than at a shared end, so it is recorded as a pass-through point
                    // tagged with the probing strake's ID, or 0 without one.
                    if (devDept.Geometry.Point3D.Distance(tempStrk.StartPoint, pt3D) > 0.1 && devDept.Geometry.Point3D.Distance(tempStrk.EndPoint, pt3D) > 0.1)
                    {
                        int strakeId = _strk != null ? _strk.StrakeId : 0;
                        tempStrk.AddPassthruPoint(pt3D, strakeId, isSpaceModeling);
                    }

                }
            }
        }
        private StrakeNode GetStrakeNodeFromGlobalList(devDept.Geometry.Point3D point3D)
        {
            // Rounded to one decimal, then to a whole number; Math.Round's default sends halves to
            // even, so 12.46 gives 12.5 then 12, while 13.46 gives 13.5 then 14.
            double X = Math.Round(Math.Round(point3D.X, 1), 0);
            double Y = Math.Round(Math.Round(point3D.Y, 1), 0);
            double Z = Math.Round(Math.Round(point3D.Z, 1), 0);
            // The key joins the three rounded values with "=", for example 12=40=7, and also
            // becomes the node's NodeId.
            string keyString = X.ToString() + "=" + Y.ToString() + "=" + Z.ToString();
            if (this.m_gloablStrakeNodeList.Keys.Contains<string>(keyString))
            {
                return this.m_gloablStrakeNodeList[keyString];
            }
            else
            {
                // A new node keeps the unrounded coordinates of the first point that produced the
                // key; later points with that key get this node back unchanged.
                this.m_gloablStrakeNodeList.Add(keyString, new StrakeNode(point3D.X, point3D.Y, point3D.Z) { NodeId = keyString });
                return this.m_gloablStrakeNodeList[keyString];
            }
        }
        #endregion
        internal Dictionary<int, List<int>> CreateStiffenerListForSpaceID()
        {
            // Replaced on every call, so the result reflects only the current maps.
            m_sectionDataModel.StiffenerListForSpaceID = new Dictionary<int, List<int>>();

            foreach (var _strakeId in m_sectionDataModel.StiffenerIDListForStrakeID.Keys)
            {
                var _stiffenerIds = m_sectionDataModel.StiffenerIDListForStrakeID[_strakeId];
                // Every space whose strake list contains this strake ID; one strake may belong to
                // several spaces.
                var _tempspaceId = (m_sectionDataModel.StrakeIDListForSpaceID.Where(item => item.Value.Contains(_strakeId)).Select(item => item.Key)).ToList();
                if (_tempspaceId != null && _tempspaceId.Count > 0)
                {
                    // Keys of LongStrakeList entries holding a strake whose EntityData equals the
                    // ID; only the first key is used to pick the geometry in m_geomList.
                    var bt = LongStrakeList.SelectMany(item => item.Value, (item, _item) => new { item, _item }).Where(p => p._item.EntityData != null && p._item.EntityData.Equals(_strakeId)).Select(t => t.item.Key).ToList();
                    if (bt.Count() > 0)
                    {
                        var _tempSpaceId = bt[0];
                        if (m_geomList.ContainsKey(_tempSpaceId))
                        {
                            var _tempStiff = m_geomList[_tempSpaceId].LongStiffList.SelectMany(item => item.Value, (item, _item) => new { item, _item }).Where(p => p._item.EntityData != null && _stiffenerIds.Contains((int)p._item.EntityData)).Select(p => p._item).ToList();

                            var allSpaces = m_spaceLst.FindAll(delegate (LongSpace ls)
                            {
                                return _tempspaceId.Contains((int)ls.EntityData);
                            });
                            if (_tempStiff != null && _tempStiff.Count > 0 && allSpaces != null)
                            {
                                foreach (var _tSpace in allSpaces)
                                {
                                    List<int> _refStiffenerLst;
                                    int tempSpaceHierarchy = (int)_tSpace.EntityData;
                                    // Get-or-create: a visited space gets an entry even if no
                                    // stiffener falls inside it, and later strakes append to the
                                    // same list.
                                    if (m_sectionDataModel.StiffenerListForSpaceID.ContainsKey(tempSpaceHierarchy))
                                    {
                                        _refStiffenerLst = m_sectionDataModel.StiffenerListForSpaceID[tempSpaceHierarchy];
                                    }
                                    else
                                    {
                                        _refStiffenerLst = new List<int>();
                                        m_sectionDataModel.StiffenerListForSpaceID.Add(tempSpaceHierarchy, _refStiffenerLst);
                                    }
                                    foreach (var _tempStiffLong in _tempStiff)
                                    {
                                        // A stiffener belongs to the space when the Y and Z of its
                                        // first curve's end point lie inside the space polygon; X
                                        // is not used.
                                        if (devDept.Geometry.Utility.PointInPolygon(new devDept.Geometry.Point2D((_tempStiffLong.CurveList[0].EndPoint as devDept.Geometry.Point3D).Y, (_tempStiffLong.CurveList[0].EndPoint as devDept.Geometry.Point3D).Z), _tSpace.SpacePtList))
                                        {
                                            _refStiffenerLst.Add((int)_tempStiffLong.EntityData);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The returned dictionary is the same instance stored on the data model.
            return m_sectionDataModel.StiffenerListForSpaceID;
        }
    }
}
