using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The procedure's filters whose first-commit bodies (ShearFlowProcedure.EppFilters) rest on obfuscated
    /// holders, written from the shape of those bodies (start node / end node Y and Z).
    /// </summary>
    public partial class ShearFlowProcedure
    {
        internal sealed partial class MainFlowPathMatcher
        {
            public DeterminateShearFlowPath _path;
        }

        internal sealed partial class NodeRegionFilter
        {
            internal bool IsWithinNodeBounds(ShearElement p)
            {
                return IsInSpan(p.StartNode.NodeY.Value, _nodeY) && IsInSpan(p.EndNode.NodeY.Value, _nodeY)
                    && IsInSpan(p.StartNode.NodeZ.Value, _nodeZ) && IsInSpan(p.EndNode.NodeZ.Value, _nodeZ);
            }
        }

        /// <summary>
        /// Whether the stiffener lies between the element's node i and the opening's start (the
        /// stiffeners that come before the opening on its element).
        /// </summary>
        private static bool IsWithinStrakeSpan(StiffenerProperty p, ShearElement start, EPPModel epp)
        {
            Func<double, double, double, bool> between = (v, a, b) => Math.Round(v) >= Math.Min(Math.Round(a), Math.Round(b)) && Math.Round(v) <= Math.Max(Math.Round(a), Math.Round(b));
            return between(p.StiffenerY.Value, start.StartNode.NodeY.Value, epp.StartY.Value)
                && between(p.StiffenerZ.Value, start.StartNode.NodeZ.Value, epp.StartZ.Value);
        }

        /// <summary>Whether both end nodes of the element lie within the (rounded) span of the points.</summary>
        private static bool checkInterSec2D(ShearElement p, List<double> ys, List<double> zs)
        {
            Func<double, List<double>, bool> inSpan = (v, pts) => Math.Round(v) >= Math.Round(pts.Min()) && Math.Round(v) <= Math.Round(pts.Max());
            return inSpan(p.StartNode.NodeY.Value, ys) && inSpan(p.StartNode.NodeZ.Value, zs)
                && inSpan(p.EndNode.NodeY.Value, ys) && inSpan(p.EndNode.NodeZ.Value, zs);
        }

        /// <summary>Whether a main flow element ends at the node.</summary>
        private bool IsMainFlowNode(ShearNodes node)
        {
            return m_mainFlowPathElements.Exists(p => p.StartNode == node || p.EndNode == node);
        }

        private static bool Touches(ShearElement p, ShearNodes node)
        {
            return node != null && (p.ShearNodeA.ID.Value == node.ID.Value || p.ShearNodeB.ID.Value == node.ID.Value);
        }

        private static void AssignPath(DeterminateShearFlowPath path, ShearElement element)
        {
            element.DeterminatePathID.Value = path.DeterminatePathId.Value;
        }

        private static void LogPath(DeterminateShearFlowPath path, ShearElement element)
        {
            Logger.Log(string.Format("PathId : {0}, ElementId : {1}", path.DeterminatePathId.Value, element.ElementId.Value), EnumCategory.Information, EnumPriority.Low);
        }

        /// <summary>The walk of a determinate path inside one space.</summary>
        internal sealed class DeterminatePathBuilder
        {
            public List<int> _shearElementIdList;
            public ShearElement _startElement;
            public DeterminateShearFlowPath _determinate;

            internal bool ContainsElementId(ShearElement p) => _shearElementIdList.Contains(p.ElementId.Value);
            internal bool IsConnectedToStart(ShearElement p) => p != _startElement && p.IsPathPending && Touches(p, _startElement.ShearNodeB);
            internal bool IsConnectedToStartEnd(ShearElement p) => IsConnectedToStart(p);
            internal void AssignDeterminatePath(ShearElement p) => AssignPath(_determinate, p);
            internal void LogElementAssignment(ShearElement p) => LogPath(_determinate, p);
        }

        /// <summary>The walk of a determinate path along the main flow from a node.</summary>
        internal sealed class MainFlowState
        {
            public ShearNodes shearNode;
            public DeterminateShearFlowPath _determinatePath;

            internal bool IsNodeConnected(ShearElement p) => p.IsPathPending && Touches(p, shearNode);
            internal bool IsConnectedExceptStiffener(ShearElement p) => IsNodeConnected(p);
            internal void AssignPath(ShearElement p) => ShearFlowProcedure.AssignPath(_determinatePath, p);
            internal void LogPathAssignment(ShearElement p) => LogPath(_determinatePath, p);
        }

        /// <summary>The free ends of the section: nodes that only one element reaches.</summary>
        internal sealed class FreeEndNodeChecker
        {
            public Dictionary<int, List<int>> _dictionary;
            public List<int> _freeEndNodesId;

            internal bool HasSingleConnection(int nodeId) => _dictionary[nodeId].Count == 1;
            internal bool IsFreeEndNode(ShearNodes p) => _freeEndNodesId.Contains(p.ID.Value);
        }

        internal sealed class NodeMatcher2
        {
            public ShearNodes item;

            internal bool IsNodeElement(ShearElement p) => Touches(p, item);
        }

        /// <summary>The walk of a branch from a free end, over elements bounding as many spaces as its first one.</summary>
        internal sealed class SpacedPathCollector
        {
            public ShearNodes _startNode;
            public int spaceCount;
            public DeterminateShearFlowPath _determinate;

            internal bool IsSpacedFromStart(ShearElement p) => Touches(p, _startNode) && p.ShearSpaceModelIdList.Count == spaceCount;
            internal void AssignSpacedPath(ShearElement p) => AssignPath(_determinate, p);
            internal void LogSpacedAssignment(ShearElement p) => LogPath(_determinate, p);
        }

        internal sealed class PathElementAssigner
        {
            public DeterminateShearFlowPath _determinate;

            internal void AssignElementPath(ShearElement p) => AssignPath(_determinate, p);
            internal void LogAssignment(ShearElement p) => LogPath(_determinate, p);
        }
    }
}
