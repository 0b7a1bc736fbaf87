/*
 * Splits a section geometry at a point into lower and upper sets of curve ids or node ids. It also
 * removes stiffener groups, section data and labels from the Eyeshot viewport and from the current
 * design context. The split methods find where to cut in one of two ways: by a curve that has the
 * point as a node, or by adding up curve lengths against the cut piece that ModelGeometry.SplitBy
 * returns. SplitGeometry passes a point's Position, so it reaches the Point3D overload of
 * GetSplitCurves. The removal methods work on the partial class's shared state: m_viewPort, the
 * geometry and node lists, and the design context's display collections.
 */
using Csrs.Common;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Csrs.Modeler
{
    /// <summary>
    /// This is a store for SectionGeometry actually the csrsPoint and the geometry
    /// </summary>
    internal partial class SectionGeometry : ISerializable
    {
        /// <summary>
        /// Removes one longitudinal stiffener group from a geometry, together with its labels and
        /// viewport entities. It returns without changes if the geometry is missing, has no groups,
        /// or lacks the given group id.
        /// </summary>
        internal void RemoveStiffenerGroup(int geomID, int stiffGroupID)
        {
            var geom = GetGeometry(geomID);
            if (geom == null) return;
            if (geom.LongStiffList.Count <= 0) return;
            if (!geom.LongStiffList.ContainsKey(stiffGroupID)) return;
            {
                // Each entity in the group loses its label first, if a label manager exists, and
                // is then taken out of the viewport only if the viewport still holds it.
                geom.LongStiffList[stiffGroupID].ForEach((p) =>
                {
                    if (m_StiffenerLabelManager != null)
                    {
                        m_StiffenerLabelManager.RemoveStiffenerLabel(p);
                    }

                    if (m_viewPort.Entities.Contains(p))
                    {
                        m_viewPort.Entities.Remove(p);
                    }
                });

                // The group key is dropped only after its entities are gone, and the three update
                // operations run after that, so they run on the section without this group.
                geom.LongStiffList.Remove(stiffGroupID);

                UpdateViewPortLabelStiffenersOperations
                    .Instance(GetCurrentDesignContext(), true);
                UpdateViewPortNodesLayoutOperations
                    .Instance(GetCurrentDesignContext(), geomID);
                UpdateMCTOperations
                    .Instance(GetCurrentDesignContext(), geomID);
            }
        }

        internal void ClearSectionData()
        {
            // Keeps the first two viewport entities and removes the rest; RemoveRange needs the
            // viewport to hold at least two entities, since a smaller count gives a negative
            // range.
            m_viewPort.Entities.RemoveRange(2, m_viewPort.Entities.Count - 2);
            GetCurrentDesignContext().ViewPortDisplayNodes.Clear();
            m_geomList.Clear();
            GetCurrentDesignContext().ViewPortDisplayStiffeners.Clear();
            GetCurrentDesignContext().ViewPortDisplayEpps.Clear();
            GetCurrentDesignContext().ViewPortDisplayFrames.Clear();
            GetCurrentDesignContext().ViewPortDisplayTransverses.Clear();
            GetCurrentDesignContext().ViewPortDisplayTransomFrames.Clear();
            m_globaleppPositionList.Clear();
            m_gloablStrakeNodeList.Clear();
            NodeConnectionsList.Clear();
            GetCurrentDesignContext().ViewPortCompartmentLabels.Clear();
            GetCurrentDesignContext().ViewPortStiffenerLabels.Clear();
        }

        /// <summary>
        /// Linear search of m_nodeList for the first node whose Position equals pt by
        /// Point3D.Equals; returns that node's EntityData as its id, or -1 when no node matches.
        /// </summary>
        internal int GetNodeId(Point3D pt)
        {
            int nodeId = -1;
            foreach (var csrsNode in m_nodeList.Values)
            {
                if (csrsNode.Position.Equals(pt))
                {
                    nodeId = (int)csrsNode.EntityData;
                    break;
                }
            }
            return nodeId;
        }

        /// <summary>
        /// Only hands the point's Position to the Point3D overload of GetSplitCurves, so the
        /// outputs are curve ids, not node ids.
        /// </summary>
        internal void SplitGeometry(
            ModelGeometry geometry,
            CsrsPoint csrsPoint,
            out List<int> _lowerList,
            out List<int> _upperList)
        {
            int splitpointID = (int)csrsPoint.EntityData;
            int geomID = (int)geometry.EntityData;
            List<int> ids = geometry.NodeList.Values.SelectMany(x => x).Distinct().ToList();
            List<int> nodeIDsInGeom = geometry.NodeList.Keys.ToList();
            GetSplitCurves(geometry, csrsPoint.Position, out _lowerList, out _upperList);
        }


        /// <summary>
        /// Returns the curve ids of the geometry split into a lower part, from the first curve up
        /// to the split, and an upper part, the rest, both in CurveList order. Both lists are null
        /// when there are no curves, when the geometry does not contain the point, or when any step
        /// throws.
        /// </summary>
        internal void GetSplitCurves(ModelGeometry geometry, Point3D csrsPoint, out List<int> _lowerList, out List<int> _upperList)
        {
            Point3D csrsP = csrsPoint;
            _upperList = _lowerList = null;

            try
            {
                int count = geometry.CurveList.Count;
                if (count < 1)
                    return;

                // From here on both lists exist, so a later early return yields two empty lists
                // rather than nulls.
                if (!geometry.ContainsPoint(csrsPoint, false, true))
                    return;

                _lowerList = new List<int>();
                _upperList = new List<int>();

                ICurve curveAtNode;
                // Takes the first curve in list order that has the point as a node, so when two
                // neighbouring curves share the point, the earlier one decides the split.
                curveAtNode = geometry.CurveList.FirstOrDefault(
                                curve => {
                                    return curve.HasNode(csrsP);
                                });

                if (curveAtNode != null)
                {
                    // Example: with four curves and the point on curve 1, indexOfCurve is 2, so
                    // the lower list gets curves 0 and 1 and the upper list gets curves 2 and 3.
                    int indexOfCurve = geometry.CurveList.IndexOf(curveAtNode) + 1;
                    // If the point lies on the last curve, nothing is left for the upper part, and
                    // both lists are returned empty.
                    if (indexOfCurve >= count || indexOfCurve < 0)
                        return;
                    var newLowerList = geometry.CurveList.GetRange(0, indexOfCurve);
                    var newUpperList = geometry.CurveList.GetRange(indexOfCurve, count - indexOfCurve);
                    _lowerList.AddRange(from item in newLowerList select (int)(item as Entity).EntityData);
                    _upperList.AddRange(from item in newUpperList select (int)(item as Entity).EntityData);
                }
                else
                {
                    ICurve cutCurve, remainingCurve;
                    int index = -1; double splitLength = 0;
                    if (geometry.SplitBy(csrsP, out cutCurve, out remainingCurve))
                    {
                        // Finds the curve the split falls in by summing curve lengths until the
                        // sum passes the cut piece's length. Example: lengths 3, 4 and 5 with a
                        // cut length of 5 stop at index 1.
                        for (int i = 0; i < geometry.CurveList.Count; i++)
                        {
                            splitLength += geometry.CurveList[i].Length();
                            index = i;
                            if (splitLength > cutCurve.Length())
                            {
                                break;
                            }
                        }
                    }

                    int indexOfCurve = index;
                    // If SplitBy returns false, index stays -1, GetRange throws, and the catch
                    // leaves both lists null.
                    var newLowerList = geometry.CurveList.GetRange(0, indexOfCurve);
                    var newUpperList = geometry.CurveList.GetRange(indexOfCurve, count - indexOfCurve);
                    _lowerList.AddRange(from item in newLowerList select (int)(item as Entity).EntityData);
                    _upperList.AddRange(from item in newUpperList select (int)(item as Entity).EntityData);
                    int commonId = (int)(geometry.CurveList[index] as Entity).EntityData;
                    // The cut curve is already the first entry of the upper list; appending its id
                    // to the lower list puts it on both sides. In the example, lower is 0 and 1
                    // and upper is 1 and 2.
                    _lowerList.Insert(_lowerList.Count, commonId);
                }

            }
            catch (Exception ex)
            {
                // Any failure gives null for both lists, and the message goes to the console.
                _lowerList = _upperList = null;
                Console.WriteLine(string.Format("{0}", ex.Message));
            }
        }

        /// <summary>
        /// Same split as GetSplitCurves, but it returns node ids taken from geometry.NodeList,
        /// keyed by curve id. Both lists start empty, so early returns give empty lists, not nulls.
        /// There is no try/catch, so exceptions reach the caller.
        /// </summary>
        internal void GetSplitNodes(
            ModelGeometry geometry,
            Point3D csrsPoint,
            out List<int> _lowerList,
            out List<int> _upperList)
        {
            Point3D csrsP = csrsPoint;
            _lowerList = new List<int>();
            _upperList = new List<int>();
            int count = geometry.CurveList.Count;
            if (count < 1)
                return;
            ICurve curveAtNode = geometry.CurveList.FirstOrDefault(
                            curve =>
                            {
                                return curve.HasNode(csrsP);
                            });
            int i, indexOfCurve, commonId;
            if (curveAtNode != null)
            {
                indexOfCurve = geometry.CurveList.IndexOf(curveAtNode) + 1;
                if (indexOfCurve >= count || indexOfCurve < 0)
                    return;

                // In this branch, every node list of a curve before indexOfCurve goes to the lower
                // list, the others go to the upper list, and duplicates are kept.
                for (i = 0; i < count; i++)
                {
                    commonId = (int)(geometry.CurveList[i] as Entity).EntityData;
                    if (i < indexOfCurve)
                    {
                        _lowerList.AddRange(geometry.NodeList[commonId]);
                    }
                    else
                    {
                        _upperList.AddRange(geometry.NodeList[commonId]);
                    }
                }
            }
            else
            {
                ICurve cutCurve, remainingCurve;
                int index = -1; double splitLength = 0;
                if (geometry.SplitBy(csrsP, out cutCurve, out remainingCurve))
                {
                    for (int i1 = 0; i1 < geometry.CurveList.Count; i1++)
                    {
                        splitLength += geometry.CurveList[i1].Length();
                        index = i1;
                        if (splitLength > cutCurve.Length())
                        {
                            break;
                        }
                    }
                }

                indexOfCurve = index;
                // A failed SplitBy leaves index at -1, and the method returns with both lists
                // empty.
                if (indexOfCurve < 0)
                    return;

                int nodeKey = 0;
                List<int> nodes = null;
                List<int> remlist = new List<int>();
                for (i = 0; i < indexOfCurve; i++)
                {
                    nodeKey = (int)(geometry.CurveList[i] as Entity).EntityData;
                    nodes = geometry.NodeList[nodeKey];
                    remlist.AddRange(nodes);
                }
                nodeKey = (int)(geometry.CurveList[indexOfCurve] as Entity).EntityData;
                nodes = geometry.NodeList[nodeKey];

                // Position of the split node inside the cut curve's own node list. First() throws
                // unless some node in m_nodeList sits exactly at the point. Example: nodes [10,
                // 11, 12, 13] with node 12 at the point give index 2.
                int _splinept = nodes.IndexOf(m_nodeList.Where(item => { return item.Value.Position.Equals(csrsP); }).Select(item => { var kvp = item; return kvp.Key; }).First());
                // The lower side takes the nodes of earlier curves plus the cut curve's nodes up
                // to and including the split node, 10, 11 and 12 in the example, with duplicates
                // removed.
                remlist.AddRange(nodes.Where((n_item, n_index) => { return n_index <= _splinept; }));
                _lowerList.AddRange(remlist.Distinct());

                remlist.Clear();
                // The upper side starts after the split node, 13 in the example, and adds the
                // nodes of all later curves. So the split node belongs only to the lower list.
                remlist.AddRange(nodes.Where((n_item, n_index) => { return n_index > _splinept; }));
                for (i = indexOfCurve + 1; i < count; i++)
                {
                    nodeKey = (int)(geometry.CurveList[i] as Entity).EntityData;
                    nodes = geometry.NodeList[nodeKey];
                    remlist.AddRange(nodes);

                }
                _upperList.AddRange(remlist.Distinct());

            }
        }

        /// <summary>
        /// Matches each original curve to the pieces of SplitBy by equal start and end points,
        /// adding each id at most once and in CurveList order. A curve the point cuts through has a
        /// changed endpoint in the pieces, so it lands in neither list. Both pieces must be
        /// CompositeCurve, or the casts throw.
        /// </summary>
        internal void GetSplitCurves(ModelGeometry geometry, CsrsPoint csrsPoint, out List<int> _lowerList, out List<int> _upperList)
        {
            _lowerList = new List<int>();
            _upperList = new List<int>();
            ICurve cutCurve, remainingCurve;
            geometry.SplitBy(csrsPoint.Position, out cutCurve, out remainingCurve);
            CompositeCurve ccLower = (CompositeCurve)cutCurve;
            CompositeCurve ccUpper = (CompositeCurve)remainingCurve;
            for (int i = 0; i < geometry.CurveList.Count; i++)
            {
                foreach (ICurve lItem in ccLower.CurveList)
                {
                    if (geometry.CurveList[i].StartPoint.Equals(lItem.StartPoint) && geometry.CurveList[i].EndPoint.Equals(lItem.EndPoint))
                    {
                        int id = (int)(geometry.CurveList[i] as Entity).EntityData;
                        if (!_lowerList.Contains(id))
                        {
                            _lowerList.Add(id);
                        }
                    }
                }

                foreach (ICurve rItem in ccUpper.CurveList)
                {
                    if (geometry.CurveList[i].StartPoint.Equals(rItem.StartPoint) && geometry.CurveList[i].EndPoint.Equals(rItem.EndPoint))
                    {
                        int id = (int)(geometry.CurveList[i] as Entity).EntityData;
                        if (!_upperList.Contains(id))
                        {
                            _upperList.Add(id);
                        }
                    }
                }
            }

            ccLower = null;
            ccUpper = null;

            cutCurve = null;
            remainingCurve = null;
        }

        #region ClearLabelsMethods

        /// <summary>
        /// Removes every node, epp and compartment label from the viewport, skipping any list that
        /// is null. The three lists keep their items.
        /// </summary>
        internal void ClearNodeEppCompartmentLabels()
        {
            if (m_NodeLabels != null)
            {
                foreach (Label label in m_NodeLabels)
                {
                    m_viewPort.Labels.Remove(label);
                }
            }

            if (m_EppLabels != null)
            {
                foreach (Label label in m_EppLabels)
                {
                    m_viewPort.Labels.Remove(label);
                }
            }

            if (m_CompartmentLabels != null)
            {
                foreach (Label label in m_CompartmentLabels)
                {
                    m_viewPort.Labels.Remove(label);
                }
            }
        }

        #endregion ClearLabelsMethods
    }
}
