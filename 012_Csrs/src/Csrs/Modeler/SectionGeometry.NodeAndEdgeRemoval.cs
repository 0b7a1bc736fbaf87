/*
 * Removes nodes, edges and whole geometries from a section model, and keeps the viewport entities,
 * node labels, edge-to-geometry map and strake lists in step with those removals. Nodes live in
 * m_nodeList and can be shared between geometries, so GetGeometryIdsOfNode decides whether a node
 * may go: it is removed only when no other geometry still refers to it. RemoveGeometry marks the
 * data model dirty, and it clears all strakes once the last geometry is gone. SetGlobalPsotionList
 * fills m_positionList with an ordered point index for each connected path, and
 * GenerateEPPBasedUponGlobalPositionLis then walks the keys of that map. AssignStrkPtsToDataModel
 * turns strake points into distances along their curves.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.Common;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using System.Windows;
using System.Linq.Expressions;
using Point3D = devDept.Geometry.Point3D;
/*
 * Internal Data Structure for Section Geometry
 */

namespace Csrs.Modeler
{
    internal partial class SectionGeometry : ISerializable
    {
        /// <summary>
        /// Asks the label manager, when one exists, to show every label, and always refreshes the
        /// viewport so the result appears on screen.
        /// </summary>
        internal void ShowLabelsAllNodes()
        {
            if (m_NodeLabelManager != null)
            {
                m_NodeLabelManager.ShowAllLabels(true);
            }

            m_viewPort.Refresh();
        }

        internal void ShowNodeIdForSelectedGeometry(int geomId, bool bClearExisting = true)
        {            
        }

        /// <summary>
        /// Labels every node of one geometry; an unknown geometry id returns without adding labels.
        /// </summary>
        private void GetSelectedGeometryNodeIds(int geomId)
        {
            var layerIndex = m_viewPort.Layers.IndexOf("GeometryLabels");
            dynamic nodeId = null;

            if(m_geomList.ContainsKey(geomId))
            {
                // NodeList maps an edge id to its node ids, and Distinct keeps a node shared by
                // two edges of this geometry from being labelled twice.
                nodeId = m_geomList[geomId].NodeList.Values.SelectMany(p => { return p; }).Distinct();
            }
            else
            {
                return;
            }

            m_viewPort.Entities.Where(p => p.LayerIndex == layerIndex);

            if (nodeId != null)
            {
                foreach(int nd in nodeId)
                {
                    this.AddLabel(nd);
                }
            }
        }

        /// <summary>
        /// Puts a black text label showing the id at the node's position and also records it in
        /// m_NodeLabels when that list exists; ids missing from m_nodeList are ignored.
        /// </summary>
        private void AddLabel(int _id)
        {
            if(m_nodeList.ContainsKey(_id))
            {
                var nodLbl = new TextOnly(m_nodeList[_id].Position, _id.ToString(), m_labelFont, System.Drawing.Color.Black);                
                m_viewPort.Labels.Add(nodLbl);

                if (m_NodeLabels != null)
                    m_NodeLabels.Add(nodLbl);
            }            
        }

        /// <summary>
        /// Rebuilds one node's label by removing it and adding it again through the manager;
        /// nothing happens when there is no manager.
        /// </summary>
        private void UpdateLabel(int id)
        {
            if (m_NodeLabelManager != null)
            {
                m_NodeLabelManager.RemoveLabel(id);
                m_NodeLabelManager.AddLabel(id);
            }
        }

        /// <summary>
        /// An unknown layer name gives index -1, so the method returns without touching any
        /// entities.
        /// </summary>
        internal void ClearEntities( string layerName)
        {
            int index = m_viewPort.Layers.IndexOf(layerName);

            if(index < 0)
            {
                return;
            }

            // ToList takes a snapshot first, because removing from Entities while the Where query
            // is still enumerating it would change the collection under the enumerator.
            m_viewPort.Entities.Where(p => p.LayerIndex == index).ToList().ForEach(q =>
             {
                 this.m_viewPort.Entities.Remove(q);
             }
            );
        }

        /// <summary>
        /// A node referenced by two or more geometries is kept, and the method returns before the
        /// label step, so its label also stays.
        /// </summary>
        internal void RemoveNode(int nodeId)
        {
            if (m_nodeList.ContainsKey(nodeId))
            {
                var geomIds = this.GetGeometryIdsOfNode(nodeId);
                if (geomIds != null)
                {
                    if (geomIds.Count > 1)
                        return;

                }
                var node = m_nodeList[nodeId];
                m_nodeList.Remove(nodeId);
                m_viewPort.Entities.Remove(node);
            }
            
            // This runs when the id is not in m_nodeList, so a stray label can still be cleared.
            if(m_NodeLabelManager != null)
            {
                m_NodeLabelManager.RemoveLabel(nodeId);
            }
        }

        /// <summary>
        /// Node Can only be deleted if it has only one geometric edge attached to it..
        /// In case if there are 2 Geometric edge attached to a Node, first need to call RemoveEdge()
        /// to clear the Edge connectivity.
        /// </summary>
        internal void RemoveEdge(int geomId, int edgeId, bool bDeleteNode = false)
        {
            // geomId must exist in m_geomList, because the dictionary indexer throws for an
            // unknown key.
            ModelGeometry geom = m_geomList[geomId];
            if (geom.NodeList.ContainsKey(edgeId) == false)
                return;

            // Works on a copy of the edge's node ids and drops the first one, so it never becomes
            // a deletion candidate; for nodes [5, 6] only 6 is considered.
            var nodeList = geom.NodeList[edgeId].ToList<int>();
            if(nodeList.Count > 0)
            {
                nodeList.RemoveAt(0);
            }
            var iCnt = geom.GetNodeConnectionCount(edgeId);

            if (m_geomIDMapForEdgeID.ContainsKey(edgeId))
            {
                m_geomIDMapForEdgeID.Remove(edgeId);
             }
           
            // Nodes are deleted only when the caller asks for it and the connection count is
            // positive, and only those that no geometry references any longer.
            if (iCnt > 0 & bDeleteNode)
            {
                nodeList = nodeList.Where(nodes =>
                {
                    return this.GetGeometryIdsOfNode(nodes).Count == 0;
                }).ToList<int>();
                foreach (var nd in nodeList)
                {
                    if(m_nodeList.ContainsKey(nd))
                    {
                        if(m_viewPort.Entities.Contains(m_nodeList[nd]))
                        {
                            m_viewPort.Entities.Remove(m_nodeList[nd]);
                        }
                        m_nodeList.Remove(nd);
                        if (m_NodeLabelManager != null)
                        {
                            m_NodeLabelManager.RemoveLabel(nd);
                        }
                    }
                    
                }
            }
            // When the geometry has no curves left, its entity leaves the viewport and the
            // bounding box is recomputed so the view extents shrink.
            if (geom.CurveList.Count < 1)
            {
                m_viewPort.Entities.Remove(geom);
                m_viewPort.Entities.UpdateBoundingBox();
            }
        }

        /// <summary>
        /// Remove a Geometry and the Child Node Geometric Edge..
        /// </summary>
        internal void RemoveGeometry(int geomId)
        {
            // An unknown geometry id is ignored silently.
            if (!m_geomList.ContainsKey(geomId))
            {
                return;
            }

            ModelGeometry geom = m_geomList[geomId];

            // First Remove the Child nodes..
            var nodList = GetIndependentNodesofGeometry(geom);
            foreach (var nod in nodList)
            {
                if(m_nodeList.ContainsKey(nod))
                {
                    if(m_viewPort.Entities.Contains(m_nodeList[nod]))
                    {
                        m_viewPort.Entities.Remove(m_nodeList[nod]);
                    }
                    m_nodeList.Remove(nod);
                }
            }
            // Remove the Edge to Node Mapping
            foreach (var _nod in geom.NodeList)
            {
                if (m_geomIDMapForEdgeID.ContainsKey(_nod.Key))
                {
                    m_geomIDMapForEdgeID.Remove(_nod.Key);
                }
            }
            // Remove the Longitudinal Strake Entities..
            List<LongStrake> strklst;
            // TryGetValue leaves strklst null when the geometry has no strakes, and the null check
            // skips that case.
            LongStrakeList.TryGetValue(geomId, out strklst);
            if(strklst != null)
            {
                strklst.ForEach(p =>
                {
                    m_viewPort.Entities.Remove(p);
                });
                LongStrakeList.Remove(geomId);
            }
            
            m_geomList.Remove(geomId);
            if (m_viewPort.Entities.Contains(geom))
                m_viewPort.Entities.Remove(geom);
            geom.ClearData();
            geom = null;
            // Removing the last geometry also clears every strake.
            if (m_geomList.Count == 0)
                this.ClearAllStrakes();
            // Any successful removal leaves the data model flagged as dirty.
            if (m_sectionDataModel != null && !m_sectionDataModel.IsDirty)
                m_sectionDataModel.IsDirty = true;
        }
        
        /// <summary>
        /// Return the list of Node Id which are not shared by other automatically
        /// </summary>
        internal List<int> GetIndependentNodesofGeometry(int geomID)
        {
            List<int> nodeList = new List<int>();
            if(m_geomList.ContainsKey(geomID))
            {
                return GetIndependentNodesofGeometry(m_geomList[geomID]);
            }
            return nodeList;
        }

        /// <summary>
        /// A geometry already in m_geomList counts itself as one user of its nodes, so the
        /// threshold is 1, while a geometry that has not been added yet uses threshold 0.
        /// </summary>
        internal List<int> GetIndependentNodesofGeometry(ModelGeometry geometry)
        {
            List<int> nodeList = new List<int>();
            bool bExistingGeometry = m_geomList.ContainsValue(geometry);
            foreach (var item in geometry.NodeList)
            {
                // A node appearing in several edges of the geometry can be added once per edge.
                nodeList.AddRange(GetIndependentNodes(item.Value, bExistingGeometry));
            }
            return nodeList;
        }
        
        /// <summary>
        /// For example, with bExistingGeom true, a node used only by geometry 3 has count 1, which
        /// is within the limit, so it is independent; a node used by geometries 3 and 7 has count 2
        /// and is shared.
        /// </summary>
        internal List<int> GetIndependentNodes(List<int> nodeList, bool bExistingGeom = true)
        {
            List<int> indnodes = new List<int>();
            int valToCheck = bExistingGeom? 1 : 0;
            foreach (var n in nodeList)
            {
                if (this.GetGeometryIdsOfNode(n).Count() <=  valToCheck)
                {
                    indnodes.Add(n);
                }
            }
            return indnodes;
        }
        
        /// <summary>
        /// For every strake across all geometries, finds its StrakeModel by id and rebuilds the
        /// model's strake positions in the order of the strake's points.
        /// </summary>
        private void AssignStrkPtsToDataModel()
        {
            LongStrakeList.SelectMany(p => { return p.Value; }).ToList().ForEach(_strk =>
            {
                var _spts = new List<double>();
                // Strakes without a matching model are skipped.
                StrakeModel _strkModel = m_sectionDataModel.StrakeList.Find(p => p.StrakeID.Value == _strk.StrakeId);
                if(_strkModel != null)
                {
                    _spts.ToArray();
                    _strk.StrakePoints.ForEach(_nod =>
                    {
                        if (_nod.NodeID == -1)
                        {
                            double sPosition, ePosition;
                            // A point with NodeID -1 is a free position measured from the
                            // geometry's start reference; for example, sPosition 10 and Position
                            // 2.5 give 12.5.
                            m_geomList[_nod.GeomID].GetReferencePositons(out sPosition, out ePosition);
                            _spts.Add(_nod.Position + sPosition);
                        }
                        else
                        {
                            // A point tied to a node uses that node's distance along the
                            // geometry's curve.
                            _spts.Add(m_geomList[_nod.GeomID].DistanceAlongCurve(m_nodeList[_nod.NodeID].Position));
                        }
                    });
                    // While a section is loading, the values are computed but not written, so the
                    // loaded model values stay unchanged.
                    if(!m_isSectionLoading)
                        _strkModel.StrakePts.Value = _spts.ToArray();
                }
            });
        }

        /// <summary>
        /// Creates a Positioned Node List..
        /// </summary>
        private void GenerateEPPBasedUponGlobalPositionLis()
        {
            // The counter is passed by ref, so its value carries over from one path key to the
            // next.
            int iStrkAttchCnt = 0;
            foreach (int strake_id in m_positionList.Keys)
            {
                ColectDownConnection(strake_id, ref iStrkAttchCnt);
            }
        }
        
        /// <summary>
        /// Simulate a stright edge to represent the 2D Parabolic curve consisting of many points
        /// For identifying positioned position
        /// </summary>
        private void SetGlobalPsotionList(Dictionary<int, List<int>> _pathList)
        {
            // Builds, for each path, a map from point to its order index along the whole connected
            // path.
            m_positionList.Clear();

            foreach (int a in _pathList.Keys)
            {
                Dictionary<Point3D, int> _connectedpos = new Dictionary<Point3D, int>();
                
                var _connectedpath = _pathList[a];

                // A multi-geometry path is walked in list order, and each geometry's points are
                // joined onto the ordered list.
                if (_connectedpath.Count > 1)
                {
                    ModelGeometry _olgGeom = null;

                    List<int> _revGeomId = new List<int>();
                    List<Point3D> _PointInOrder = new List<Point3D>();

                    for (int i = 0; i < _connectedpath.Count; i ++)
                    {
                        var _currGeom = m_geomList[_connectedpath[i]];

                        Dictionary<Point3D, int> _currdict = m_globaleppPositionList[_connectedpath[i]].ToDictionary(x => x.Key, x => x.Value);

                        bool blReverGeom = false;
                        bool blPrependList = false;
                        if(_olgGeom != null)
                        {
                            // A geometry that shares its start with the previous start, or its end
                            // with the previous end, runs the opposite way, so its points and the
                            // geometry itself are reversed and its id is recorded.
                            if (Point3D.Equals(_olgGeom.StartPoint, _currGeom.StartPoint) ||
                                Point3D.Equals(_olgGeom.EndPoint, _currGeom.EndPoint))
                            {
                                blReverGeom = true;
                            }
                        }
                        var _currPointList = _currdict.Keys.ToList<Point3D>();

                        if (blReverGeom)
                        {
                            _currPointList.Reverse();
                            _currGeom.Reverse();
                            _revGeomId.Add(_connectedpath[i]);
                        }
                        if(_olgGeom != null)
                        {
                            // After any reversal, if the current end meets the previous start, its
                            // points go in front; for previous A→B and current C→A this gives
                            // C..A..B.
                            blPrependList = Point3D.Equals(_olgGeom.StartPoint, _currGeom.EndPoint);
                        }
                        if(!blPrependList)
                        {
                            _PointInOrder.AddRange(_currPointList);
                        }
                        else
                        {
                            _PointInOrder.InsertRange(0, _currPointList);
                        }
                        _olgGeom = _currGeom;
                    }

                    // After ordering, Reverse is called a second time on every geometry that was
                    // flipped during the walk.
                    _revGeomId.ForEach(geomId =>
                    {
                        m_geomList[geomId].Reverse();
                    });

                    // Distinct drops the junction point repeated at the end of one geometry and
                    // the start of the next, and the indices are then assigned 0, 1, 2 in path
                    // order.
                    _PointInOrder = _PointInOrder.Distinct().ToList<Point3D>();
                    _PointInOrder.ForEach(_pt =>
                     {
                         _connectedpos.Add(_pt, _connectedpos.Count);
                     }
                     );
                }
                else if (_connectedpath.Count == 1 && m_globaleppPositionList.ContainsKey(a))
                {                    
                    _connectedpos = m_globaleppPositionList[a];
                }

                m_positionList.Add(a, _connectedpos);
            }
        }

    }
}
