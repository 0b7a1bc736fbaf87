/*
 * Joins several section geometries end to end into one geometry and keeps the viewport and the
 * per-geometry strake lists in step with that join. Two checks decide whether a set can be joined:
 * a strict pass that compares exact end points pair by pair, and a node-key pass that rounds end
 * points and walks outward from a chosen geometry. Strakes live in LongStrakeList, keyed by the
 * int held in a geometry's EntityData, and also as viewport entities on strake layers. Adding or
 * removing a strake has to update both places, along with any label manager. The remaining methods
 * switch visibility and selectability of viewport entities by layer name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
namespace Csrs.Modeler
{
    internal partial class SectionGeometry : ISerializable
    {
        /// <summary>
        /// Runs AreConnectedGeometries first, which can reverse items and reorder the caller's
        /// list, so geometries[0] is the new head only after that check. The result is null when
        /// the chain breaks or the head reports no closed curves. Otherwise every other geometry is
        /// merged into the head, and its strakes move under the head's EntityData key. For example,
        /// head key 3 holding [s1] and geometry key 5 holding [s2] leaves key 3 with [s1, s2] and
        /// no key 5. Each merged geometry is then dropped from the viewport.
        /// </summary>
        internal void ConnectGeometry(List<ModelGeometry> geometries, out ModelGeometry connectedGeometry)
        {
            List<int> reverseGeometries;
            if (!AreConnectedGeometries(geometries, out reverseGeometries))
            {
                connectedGeometry = null;
                return;
            }
            connectedGeometry = geometries[0];
            connectedGeometry.GetMasterCurve(true);
            if (!connectedGeometry.AreClosedCurves())
            {
                connectedGeometry = null;
                return;
            }
            foreach (ModelGeometry geom in geometries)
            {
                if (!geom.Equals(connectedGeometry))
                {
                    connectedGeometry.ConnectWith(geom);
                    // EntityData is unboxed to int here, so every geometry passed in must carry an
                    // int in EntityData or the cast throws.
                    int geomId = (int)connectedGeometry.EntityData;
                    int geomId1 = (int)geom.EntityData;
                    if (!LongStrakeList.ContainsKey(geomId))
                    {
                        LongStrakeList.Add(geomId, new List<LongStrake>());
                    }
                    List<LongStrake> strakeList = LongStrakeList[geomId];
                    if (LongStrakeList.ContainsKey((int)geom.EntityData))
                    {
                        List<LongStrake> strakeList1 = LongStrakeList[(int)geom.EntityData];
                        if (strakeList != null)
                        {
                            strakeList.AddRange(strakeList1);
                        }
                        // The moved strakes are copied into the head's list first, so clearing and
                        // removing the old entry loses none of them.
                        strakeList1.Clear();
                        LongStrakeList.Remove((int)geom.EntityData);
                    }
                    if (m_viewPort.Entities.Contains(geom))
                    {
                        m_viewPort.Entities.Remove(geom);
                    }
                }
            }
            // The head may not be drawn yet, so it is added once here and then its curves are
            // refreshed to show the merged shape.
            if (!m_viewPort.Entities.Contains(connectedGeometry))
            {
                m_viewPort.Entities.Add(connectedGeometry);
            }
            connectedGeometry.RefreshCurves();
        }

        /// <summary>
        /// Returns false for a null list, fewer than two geometries, or any geometry without
        /// curves. The check then walks adjacent pairs and expects each start to equal the previous
        /// end. When two ends or two starts touch, the later geometry is reversed in place and its
        /// EntityData id is recorded. When its end touches the previous start, the two list entries
        /// are swapped, so the list comes back reordered.
        /// </summary>
        internal bool AreConnectedGeometries(List<ModelGeometry> geometries, out List<int> reverseGeometries)
        {
            reverseGeometries = new List<int>();
            bool areConnected = (geometries != null) && (geometries.Count > 1);
            areConnected = areConnected && geometries.All(p => p.CurveList.Count > 0);
            for (int cnt = 1; areConnected && cnt < geometries.Count; cnt++)
            {
                areConnected = geometries[cnt].StartPoint.Equals(geometries[cnt - 1].EndPoint);
                if (!areConnected)
                {
                    areConnected = geometries[cnt].EndPoint.Equals(geometries[cnt - 1].EndPoint) || geometries[cnt].StartPoint.Equals(geometries[cnt - 1].StartPoint);
                    if (areConnected)
                    {
                        geometries[cnt].ReverseDirection();
                        reverseGeometries.Add((int)geometries[cnt].EntityData);
                    }
                    // This runs after any reversal above, so it tests the possibly reversed
                    // direction. The swap changes which geometry the next iteration compares
                    // against.
                    if (geometries[cnt].EndPoint.Equals(geometries[cnt - 1].StartPoint))
                    {
                        areConnected = true;
                        ModelGeometry tempGeometry = geometries[cnt];
                        geometries[cnt] = geometries[cnt - 1];
                        geometries[cnt - 1] = tempGeometry;
                    }
                }
            }

            return areConnected;
        }


        /// <summary>
        /// Builds the order by node keys rather than exact points, so it tolerates small coordinate
        /// differences. Neither the caller's list nor the direction of any geometry is changed.
        /// Instead, the reversals a caller would need are reported by GeometryID.
        /// </summary>
        internal bool GetConnectedGeometries(List<ModelGeometry> geometries, out List<ModelGeometry> connectedOrder, out List<int> reverseGeometries, ModelGeometry selectedGeometry = null)
        {
            connectedOrder = new List<ModelGeometry>();
            reverseGeometries = new List<int>();
            bool areConnected = (geometries != null) && (geometries.Count > 1);
            areConnected = areConnected && geometries.All(p => p.CurveList.Count > 0);
            // The first geometry is used as the default seed only when the basic checks passed; a
            // seed not in the list fails the whole check.
            if (selectedGeometry == null && areConnected)
            {
                selectedGeometry = geometries.First();
            }
            areConnected = areConnected && geometries.Contains(selectedGeometry);
            if (areConnected)
            {
                // Each coordinate is rounded to a whole number for the key, so (10.4, 0, 0) and
                // (9.6, 0, 0) both map to "10-0-0" and count as one node. A null point maps to the
                // empty string.
                Func<Point3D, string> _nodeStr = p => p == null ? string.Empty : string.Format("{0}-{1}-{2}", p.X.ToString("0"), p.Y.ToString("0"), p.Z.ToString("0"));
                Dictionary<ModelGeometry, List<string>> _geomPtsList = new Dictionary<ModelGeometry, List<string>>();
                Dictionary<string, List<ModelGeometry>> _geomList = new Dictionary<string, List<ModelGeometry>>();
                geometries.ForEach(item =>
                {
                    _geomPtsList.Add(item, new List<string> { _nodeStr(item.StartPoint), item.EndPoint == null ? string.Empty : _nodeStr(item.EndPoint) });
                    item.CurveList.ForEach(_item =>
                    {
                        if (_item is Arc)
                        {
                            Point3D middlepoint = (_item as Arc).PointAt(0.5);
                            string value = _nodeStr(middlepoint);
                            if (!_geomList.ContainsKey(value))
                            {
                                _geomList.Add(value, new List<ModelGeometry>());
                            }
                            if (!_geomList[value].Contains(item))
                            {
                                _geomList[value].Add(item);
                            }
                        }
                    });
                    // The keys this geometry holds so far (its arc middles) are compared with its
                    // two end keys; its end points are registered unless the counts are equal.
                    if (_geomList.Count(p => p.Value.Contains(item)) != _geomPtsList[item].Count)
                    {
                        _geomPtsList[item].ForEach(_item =>
                        {
                            if (!_geomList.ContainsKey(_item))
                            {
                                _geomList.Add(_item, new List<ModelGeometry>() { item });
                            }
                            else if (!_geomList[_item].Contains(item))
                            {
                                _geomList[_item].Add(item);
                            }
                        });
                    }
                });
                // An open chain needs exactly two keys used by a single geometry, and those two
                // keys must belong to two different geometries. Every other key must be shared by
                // exactly two geometries. For example, A from (0,0,0) to (10,0,0) and B from
                // (10,0,0) to (10,5,0) give two single keys, A and B, plus a shared "10-0-0", so
                // the check passes. A closed loop has no single keys and fails.
                var _hangingGeom = _geomList.Where(p => p.Value.Count == 1)
                                            .ToDictionary(p => p.Key, p => p.Value);
                areConnected &= _hangingGeom.Keys.Count() == 2;
                areConnected &= _hangingGeom.Values.SelectMany(x => x).Distinct().Count() == 2;
                int matchingGeomCount = _geomList.Count(p => p.Value.Count == 2 || _hangingGeom.ContainsKey(p.Key));
                areConnected &= matchingGeomCount == _geomList.Count;
                if (areConnected)
                {
                    List<ModelGeometry> processedGeoms = new List<ModelGeometry> { };
                    ModelGeometry geom = selectedGeometry;
                    List<string> s_startEnd = _geomPtsList[geom];
                    connectedOrder.Add(geom);
                    processedGeoms.Add(geom);
                    string start = s_startEnd.First();
                    string end = s_startEnd.Last();
                    bool loop = true;
                    // Grows the chain from the seed in both directions at once. At each side it
                    // takes the first unvisited geometry at the current open key, and the open key
                    // becomes that geometry's far end.
                    while (loop)
                    {
                        var _preList = _geomList[start];
                        var preGeom = _preList.Where(p => !processedGeoms.Contains(p)).FirstOrDefault();
                        if (preGeom != null)
                        {
                            connectedOrder.Insert(0, preGeom);
                            processedGeoms.Add(preGeom);
                            var _preStartEnd = _geomPtsList[preGeom];
                            // A predecessor whose end meets the chain already points forward. If
                            // its start meets the chain instead, it runs backward and is listed
                            // for reversal.
                            if (start == _preStartEnd.Last())
                            {
                                start = _preStartEnd.First();
                            }
                            else if (start == _preStartEnd.First())
                            {
                                reverseGeometries.Add(preGeom.GeometryID);
                                start = _preStartEnd.Last();
                            }
                        }

                        var _postList = _geomList[end];
                        var postGeom = _postList.Where(p => !processedGeoms.Contains(p)).FirstOrDefault();
                        if (postGeom != null)
                        {
                            connectedOrder.Add(postGeom);
                            processedGeoms.Add(postGeom);
                            var _postStartEnd = _geomPtsList[postGeom];
                            // The successor rule is the mirror image: meeting at its start is
                            // forward, and meeting at its end means it must be reversed.
                            if (end == _postStartEnd.Last())
                            {
                                reverseGeometries.Add(postGeom.GeometryID);
                                end = _postStartEnd.First();
                            }
                            else if (end == _postStartEnd.First())
                            {
                                end = _postStartEnd.Last();
                            }
                        }
                        // The loop stops when neither side found a new geometry or when every
                        // geometry has been placed.
                        loop &= (postGeom != null || preGeom != null);
                        loop &= (processedGeoms.Count != geometries.Count);
                    }
                }
            }
            return areConnected;

        }

        /// <summary>
        /// Overwrites connectedGeometry's curves with all curves of connectedOrder, in order. The
        /// result is true only when at least two geometries were given, but the curves are replaced
        /// even when it returns false.
        /// </summary>
        internal bool GetConnectedGeometry(List<ModelGeometry> connectedOrder, int selectedGeometry, ref ModelGeometry connectedGeometry)
        {
            if (connectedGeometry == null) { return false; }
            bool canConnect = connectedOrder != null && connectedOrder.Count >= 2;
            // ToList copies the curves before the Clear below, so connectedGeometry can itself be
            // part of connectedOrder without losing its own curves.
            var geometryList = connectedOrder.SelectMany(geometry => geometry.CurveList, (geometry, curve) => curve).ToList();
            connectedGeometry.CurveList.Clear();
            connectedGeometry.CurveList.AddRange(geometryList);

            // The entity is regenerated after its curve list changes, using a tolerance of 0.01.
            connectedGeometry.Regen(0.01);
            foreach (var geometry in connectedOrder)
            {
                if (geometry != connectedGeometry)
                {
                    // Node entries are merged from the other geometries. A key already present in
                    // connectedGeometry keeps its value, and the first geometry in the order wins
                    // duplicates.
                    foreach (var key in geometry.NodeList.Keys)
                    {
                        if (!connectedGeometry.NodeList.ContainsKey(key))
                            connectedGeometry.NodeList.Add(key, geometry.NodeList[key]);
                    }
                }
            }


            return canConnect;
        }

        /// <summary>
        /// Takes the start node id of the first geometry and counts its occurrences across every
        /// node list of every geometry. More than one occurrence means the chain returns to its
        /// start: node 7 at the first start and at the last end gives a count of 2, so the result
        /// is true. A negative start id is treated as closed.
        /// </summary>
        internal bool AreClosedCurves(List<ModelGeometry> geometries)
        {
            if (geometries == null || geometries.Count <= 1) { return false; }
            int nodeid = geometries[0].GetStartNodeId();
            if (nodeid < 0) { return true; }
            var closedgeometryCount = (from item in geometries
                                       from _node in item.NodeList.Values
                                       from _nodeid in _node
                                       where _nodeid == nodeid
                                       select _nodeid).Count();
            return (closedgeometryCount > 1);
        }

        /// <summary>
        /// Appends the strake's individual curve pieces in order. If an exception occurs, it is
        /// logged and the pieces already added stay in place.
        /// </summary>
        private void AddStrakeCurve(LongStrake strk, ICurve strake)
        {
            try
            {
                foreach (var curve in strake.GetIndividualCurves())
                {
                    strk.CurveList.Add(curve);
                }
            }
            catch (Exception e)
            {
                Logger.LogMessage(e.Message, EnumCategory.Model, EnumPriority.High);
            }
        }

        /// <summary>
        /// AddStrakeInfo ignores geometries without a list, so this must run for a geometry before
        /// strakes are added to it.
        /// </summary>
        private void InitializeStrakeList(int geomId)
        {
            if (!LongStrakeList.Keys.Contains(geomId))
            {
                List<LongStrake> strakeList = new List<LongStrake>();

                LongStrakeList.Add(geomId, strakeList);
            }
        }


        /// <summary>
        /// Removes only the first strake with a matching id. Its label, viewport entity and list
        /// entry are removed together; an unknown geometry or strake id does nothing.
        /// </summary>
        public void RemoveExistingStrakeByStrakeId(int geomId, int strakeId)
        {
            if (!LongStrakeList.ContainsKey(geomId)) { return; }
            var strake = LongStrakeList[geomId].Count > 0 ? LongStrakeList[geomId].Where(p => p.StrakeId == strakeId).FirstOrDefault() : null;
            if (strake != null)
            {
                if (m_StrakeLabelManager != null)
                {
                    m_StrakeLabelManager.RemoveStrakeLabel(strake);
                }
                m_viewPort.Entities.Remove(strake);
                LongStrakeList[geomId].RemoveAt(LongStrakeList[geomId].IndexOf(strake));
            }
        }

        /// <summary>
        /// Without a prior InitializeStrakeList for geomId, the strake is neither stored nor drawn.
        /// </summary>
        private void AddStrakeInfo(int geomId, LongStrake _strk, bool longitudinalModeling=true)
        {
            if (!LongStrakeList.ContainsKey(geomId)) { return; }
            LongStrakeList[geomId].Add(_strk);
            AddStrakeintoEyeShot(_strk, longitudinalModeling);
        }
        
        /// <summary>
        /// The strake's EntityData becomes the last entity index, which relies on Add appending to
        /// the end of the entity list. The viewport is refreshed only when a label manager exists;
        /// any exception is logged.
        /// </summary>
        private void AddStrakeintoEyeShot(LongStrake _strk, bool longitudinalModeling = true)
        {
            try
            {
                m_viewPort.Entities.Add(_strk, "Strake");
                _strk.Regen(0.01);
                _strk.EntityData = m_viewPort.Entities.Count - 1;
                if (m_StrakeLabelManager != null)
                {
                    m_StrakeLabelManager.AddStrakeLabel(_strk);
                    m_viewPort.Refresh();
                }
            }
            catch (Exception ex)
            {
                Logger.LogMessage("Section Geometry Drawing Strakes - Method Name : AddStrakeintoEyeShot, Exception : " + ex.Message, EnumCategory.Model, EnumPriority.High);
            }
        }
        private void RemoveStrakeFromEyeShot(LongStrake _strk)
        {
            if (m_StrakeLabelManager != null)
            {
                m_StrakeLabelManager.RemoveStrakeLabel(_strk);
            }
            if (m_viewPort.Entities.Contains(_strk))
            {
                m_viewPort.Entities.Remove(_strk);
            }
        }
        /// <summary>
        /// The label is removed before the entity, and a stiffener not in the viewport is skipped.
        /// </summary>
        internal void RemoveStiffenerFromEyeShot(LongStiffener _stiffener)
        {
            if (m_StiffenerLabelManager != null)
            {
                m_StiffenerLabelManager.RemoveStiffenerLabel(_stiffener);
            }
            if (m_viewPort.Entities.Contains(_stiffener))
            {
                m_viewPort.Entities.Remove(_stiffener);
            }
        }

        /// <summary>
        /// Every entity on the three strake layers is cast to LongStrake. When strake modeling is
        /// active, all of them are hidden and made unselectable. When it is merely enabled, they
        /// are shown, and otherwise they are left unchanged.
        /// </summary>
        internal void HideStrakeSelection(ModelGeometry geometry)
        {
            foreach (LongStrake stk in m_viewPort.Entities.Where(entity => entity.LayerIndex == m_viewPort.Layers.IndexOf("Strake") ||
            entity.LayerIndex == m_viewPort.Layers.IndexOf("HighlightedStrake") ||
            entity.LayerIndex == m_viewPort.Layers.IndexOf("SelectedStrake")))
            {
                if (geometry.CheckStrakeModeling())
                {
                    stk.Visible = false;
                    stk.Selectable = false;
                }
                else if (geometry.CheckStrakeModelingEnabled())
                {
                    stk.Visible = true;
                    stk.Selectable = true;
                }
            }
        }
        /// <summary>
        /// The order of checks is reversed from HideStrakeSelection: enabled hides every end point
        /// position marker, while active modeling shows only the markers whose GeomID matches this
        /// geometry's EntityData.
        /// </summary>
        internal void EPPSelection(ModelGeometry geometry)
        {
            foreach (EndPointPosition epp in m_viewPort.Entities.Where(entity => entity.LayerIndex == m_viewPort.Layers.IndexOf("Epp")))
            {
                if (geometry.CheckStrakeModelingEnabled())
                {
                    epp.Visible = false;
                    epp.Selectable = false;
                }
                else if (geometry.CheckStrakeModeling() && epp.GeomID == (int)geometry.EntityData)
                {
                    epp.Visible = true;
                    epp.Selectable = true;
                }
            }
        }
        internal void SetDefinedProperties(bool value, string propertyName)
        {
        }
        internal void SetDefinedPropertiesForGeometry(int geomId, bool value, string propertyName)
        {
        }
        /// <summary>
        /// Makes every entity on the four geometry layers, plain, selected, defined and selected
        /// defined, visible and selectable again.
        /// </summary>
        internal void DisplayGeometry()
        {
            foreach (var entity in m_viewPort.Entities.Where(entity => entity.LayerIndex == m_viewPort.Layers.IndexOf("Geometry") ||
                                                                        entity.LayerIndex == m_viewPort.Layers.IndexOf("SelectedGeometry") ||
                                                                        entity.LayerIndex == m_viewPort.Layers.IndexOf("DefinedGeometry") ||
                                                                        entity.LayerIndex == m_viewPort.Layers.IndexOf("SelectedDefinedGeometry")))
            {
                entity.Visible = true;
                entity.Selectable = true;
            }
        }
    }
}
