/*
 * Keeps a section's nodes in step with its geometries. A section holds a global node list,
 * searched by display-coordinate string, by Y/Z value or by NodeID, and each geometry holds an
 * ordered list of NodeDisplay entries plus a list of node IDs. CreateNode places a display entry
 * into a geometry and then either reuses the global node with the same coordinate string or
 * creates one, linking its ID to the geometry. The neighbour helpers walk the geometry's display
 * order, and UpdateEdge rewrites an edge's node ID list and its start and end IDs. All members are
 * static and act on the shared models returned by GetSectionModel and GetGeometryModel.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using System;
using Csrs.Common;
using System.Collections.Generic;
using System.Linq;
namespace Csrs.DataModelModule
{
    /// <summary>
    /// For Data model related methods    
    /// </summary>
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        #region Create Node ...

        /// <summary>
        /// Create New Node 
        /// </summary>
        /// <param name="geomID">geometry id</param>
        /// <param name="iNodeIndex">locatiion in which node to be added</param>
        /// <param name="secID">section number</param>
        /// <param name="geomDisplayModel">node dipslay model</param>
        /// <returns>if  new node create return true else false</returns>
        public static bool CreateNode(int secID, int geomID, NodeDisplay geomDisplayModel, int iNodeIndex = -1)
        {
            bool isValidResult = false;
            int newNodeID = -1;
            var sectionList = GetSectionModel(secID);

            GeometryModel geomModel = GetGeometryModel(secID, geomID);
            // An index that is negative (the default -1) or past the end becomes Count, so the
            // entry is appended; with 4 entries, -1 gives 4, 2 stays 2 and 7 gives 4.
            iNodeIndex = iNodeIndex >= 0 && iNodeIndex < geomModel.GeometryDisplayList.Count ? iNodeIndex : geomModel.GeometryDisplayList.Count;

            // An entry already in the display list is not inserted again, so calling this twice
            // with the same object leaves one copy.
            if (!geomModel.GeometryDisplayList.Contains(geomDisplayModel))
            {
                geomModel.GeometryDisplayList.Insert(iNodeIndex, geomDisplayModel);
            }

            Node node = null;
            // The global lookup only runs when Z has a value; without Z, node stays null and
            // nothing is added to the global or geometry node lists.
            if (geomDisplayModel.Z.HasValue)
            {
                node = sectionList.GlobalNodeList.Where(p => p.DisplayCoordinate == geomDisplayModel.ToString())?.FirstOrDefault();
            }

            if (node == null)
            {
                // Adding node to global list of node in section
                if (geomDisplayModel.Z.HasValue)
                {

                    // The new node takes its ID from the display's NodeID and its Y and Z from the
                    // display; no X is passed.
                    node = NodeFactory.CreateNode(geomDisplayModel.NodeID.Value, geomDisplayModel.ToString(), geomDisplayModel.Y.Value, geomDisplayModel.Z.Value);
                    sectionList.GlobalNodeList.AddUniqueItem(node);
                    // True is returned only when a new node was created, so reusing an existing
                    // global node returns false even though it is still linked to the geometry
                    // below.
                    isValidResult = true;
                }
            }

            // Both reused and newly created nodes reach this step, which records the node's ID in
            // the geometry so several geometries can point at one shared global node.
            if (node != null)
            {
                sectionList.GlobalNodeList.AddUniqueItem(node);
                geomModel.GeomNodeList.AddUniqueItem(node.NodeID.Value);
                newNodeID = node.NodeID.Value;
            }
            return isValidResult;
        }
        #endregion

        /// <summary>
        /// Removes the node with the given ID from the section's global list only; display entries,
        /// geometry node ID lists and edges that hold the ID are not touched.
        /// </summary>
        public static void DeleteNode(int secID, int nodeID)
        {
            var sectionList = GetSectionModel(secID);
            // An absent section, null list or empty list makes the call do nothing.
            if (sectionList != null && sectionList.GlobalNodeList != null && sectionList.GlobalNodeList.Count > 0)
            {
                Node node = sectionList.GlobalNodeList.Where(p => p.NodeID.Value == nodeID)?.FirstOrDefault();
                if (node != null)
                {
                    if (sectionList.GlobalNodeList.Contains(node))
                    {
                        sectionList.GlobalNodeList.Remove(node);
                    }
                }
            }
        }

        /// <summary>
        /// Get existing for point at global list
        /// </summary>
        /// <param name="secID">section dataiD</param>
        /// <param name="x"></param>
        /// <param name="y">corrodinates</param>
        /// <param name="z"></param>
        /// <returns>result is available</returns>
        public static StiffenerProperty IsExistingNodeInGlobalList(int secID, double x, double y, double z)
        {
            SectionModel section = GetSectionModel(secID);
            // Stiffeners are matched by exact double equality on Y and Z, and x plays no part;
            // null is returned when nothing matches.
            return section.StiffenersList.Where(node => node.StiffenerY == y && node.StiffenerZ == z).FirstOrDefault();
        }

        /// <summary>
        /// check whether any new point or existing isavailable at geom list
        /// </summary>
        /// <param name="secID">Section id</param>
        /// <param name="geomID">geometry id</param>
        /// <param name="nodeDisplay">nodedisplay model to be compared</param>
        /// <returns>true if point is exiting new global new geom's point list</returns>
        public static bool IsExistingNode(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            bool isValidResult = false;

            if (nodeDisplay == null)
            {
                return isValidResult;
            }

            var sectionList = GetSectionModel(secID);
            // A match means a global node whose DisplayCoordinate equals the display's string
            // form, so the two must be produced by the same formatting.
            IEnumerable<Node> nodes = sectionList.GlobalNodeList.Where(p => p.DisplayCoordinate == nodeDisplay.ToString());
            isValidResult = nodes.Count() > 0;

            GeometryModel geomModel = GetGeometryModel(secID, geomID);
            if (geomModel.GeometryDisplayList != null)
            {
                // The result is also true when the display object is already in this geometry's
                // list, even if no global node exists for it yet.
                isValidResult |= geomModel.GeometryDisplayList.Contains(nodeDisplay);
            }
            return isValidResult;
        }

        /// <summary>
        /// Check node is exist globl node list
        /// </summary>
        /// <param name="Y"></param>
        /// <param name="Z"></param>       
        /// <returns></returns>
        public static bool IsNodeExistInGlobalList(int secID, double Y, double Z)
        {
            bool isValidResult = false;

            var sectionList = GetSectionModel(secID);
            // Y and Z must be exactly equal as doubles; values that differ only by rounding do not
            // match.
            Node matchedNode = sectionList.GlobalNodeList.Where(p => p.Y == Y && p.Z == Z).FirstOrDefault();
            if (matchedNode != null)
            {
                isValidResult = true;
            }
            return isValidResult;
        }

        /// <summary>
        /// Get Recent Node ID
        /// </summary>
        /// <param name="secID"></param>
        /// <returns></returns>
        public static int GetNodeId(int secID)
        {
            int nodeID = 0;
            var sectionList = GetSectionModel(secID);
            // The next ID is one more than the largest in use, so IDs 1, 2 and 5 give 6; gaps left
            // by deletions are not reused, and an empty list starts at 1.
            if (sectionList.GlobalNodeList.Count > 0)
            {
                nodeID = sectionList.GlobalNodeList.Max(p => p.NodeID.Value) + 1;
            }
            else
            {
                nodeID = 1;
            }

            return nodeID;
        }

        /// <summary>
        /// Get Node
        /// </summary>
        /// <param name="secId">section id</param>
        /// <param name="geomId">geom id</param>
        /// <param name="edgeId">edge id</param>
        /// <param name="nodeId">node id </param>
        /// <returns></returns>
        public static Node GetNode(int secId, int geomId, int edgeId, int nodeId)
        {
            Edge edge = GetEdge(secId, geomId, edgeId);
            SectionModel section = GetSectionModel(secId);
            // The node is looked up in the section's whole global list by ID alone, and null is
            // returned when none has that ID.
            return section.GlobalNodeList.Where(p => p.NodeID.Value == nodeId).FirstOrDefault();
        }

        /// <summary>
        /// Get the node Id of previously displayed node
        /// </summary>
        /// <param name="secID"></param>
        /// <param name="geomID"></param>
        /// <param name="nodeDisplay"></param>
        /// <returns></returns>
        public static int GetPreviusNodeId(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            GeometryModel geomModel = GetGeometryModel(secID, geomID);
            int nodeId = 0;
            // IndexOf gives -1 for an absent entry and 0 for the first, making prevIndex -2 or -1;
            // both fall through and return 0, so 0 means there is no predecessor.
            int prevIndex = geomModel.GeometryDisplayList.ToList().IndexOf(nodeDisplay) - 1;
            if (prevIndex >= 0)
            {
                nodeId = geomModel.GeometryDisplayList[prevIndex].NodeID.Value;
            }
            return nodeId;
        }

        /// <summary>
        /// Get the X,Y and Z co-ords of the given node
        /// </summary>
        /// <param name="nodeDisplay"></param>
        /// <returns></returns>
        public static double[] GetCoordArray(NodeDisplay nodeDisplay)
        {
            double[] coordArray = new double[3];
            if (nodeDisplay == null)
            {
                return coordArray;
            }
            // Missing coordinate values are read as 0, and a null display gives {0, 0, 0}.
            coordArray[0] = nodeDisplay.X.Value ?? 0;
            coordArray[1] = nodeDisplay.Y.Value ?? 0;
            coordArray[2] = nodeDisplay.Z.Value ?? 0;
            return coordArray;
        }

        /// <summary>
        /// Get the co-ords of node
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static double[] GetCoordArray(Node node)
        {
            double[] coordArray = new double[3];
            if (node == null)
            {
                return coordArray;
            }
            coordArray[0] = node.X;
            coordArray[1] = node.Y;
            coordArray[2] = node.Z;
            return coordArray;
        }

        /// <summary>
        /// To get node points(Original Point)
        /// </summary>
        /// <param name="secID"></param>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public static double[] GetNodePoints(int secID, int nodeId)
        {
            // An unknown node ID leaves the array at {0, 0, 0}, which callers cannot tell apart
            // from a node at the origin.
            double[] nodes = new double[3];
            var sectionList = GetSectionModel(secID);
            Node node = sectionList.GlobalNodeList.Where(p => p.NodeID.Value == nodeId)?.FirstOrDefault();
            if (node != null)
            {
                nodes[0] = node.X;
                nodes[1] = node.Y;
                nodes[2] = node.Z;
            }
            return nodes;
        }

        /// <summary>
        /// Get the previous NodeDispaly to selected node
        /// </summary>
        /// <param name="secID"></param>
        /// <param name="geomID"></param>
        /// <param name="nodeDisplay"></param>
        /// <returns></returns>
        public static NodeDisplay GetPreviousNodeDisplay(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            GeometryModel geomModel = GetGeometryModel(secID, geomID);
            NodeDisplay prevNodeDisplay = null;
            // Works like GetPreviusNodeId but returns null instead of 0 when the entry is first or
            // not in the list.
            int prevIndex = geomModel.GeometryDisplayList.ToList().IndexOf(nodeDisplay) - 1;
            if ((prevIndex) >= 0 && prevIndex < geomModel.GeometryDisplayList.Count)
            {
                prevNodeDisplay = geomModel.GeometryDisplayList[prevIndex];
            }
            return prevNodeDisplay;
        }

        /// <summary>
        /// Get the successive NodeDispaly to selected node
        /// </summary>
        /// <param name="secID"></param>
        /// <param name="geomID"></param>
        /// <param name="nodeDisplay"></param>
        /// <returns></returns>
        public static NodeDisplay GetSuccessiveNodeDisplay(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            GeometryModel geomModel = GetGeometryModel(secID, geomID);
            NodeDisplay prevNodeDisplay = null;
            int nextIndex = geomModel.GeometryDisplayList.ToList().IndexOf(nodeDisplay) + 1;
            // The nextIndex > 0 test excludes an absent entry, whose IndexOf of -1 would give 0
            // and otherwise return the first entry; the last entry gives nextIndex == Count and so
            // returns null.
            if (geomModel.GeometryDisplayList.Count > nextIndex && nextIndex > 0)
            {
                prevNodeDisplay = geomModel.GeometryDisplayList[nextIndex];
            }
            return prevNodeDisplay;
        }

        public static bool UpdateEdge(int secID, int geomID, int edgeID, ref List<int> nodeIDs)
        {
            bool isUpdated = false;
            // At least two IDs are needed, since the connected path reads both nodeIDs[0] and
            // nodeIDs[1].
            if (nodeIDs == null || nodeIDs.Count <= 1)
            {
                return isUpdated;
            }
            List<Edge> edges = GetGeometryEdgeList(secID, geomID);

            Edge selectedEdge = edges.FirstOrDefault(p => p.EdgeID == edgeID);
            int index = 0, changedIndex = 0;
            if (selectedEdge != null && selectedEdge.ConnectionType == ConnectionType.Connected)
            {
                // Whichever of the first two IDs already sits in the edge is the anchor, and the
                // other is the ID written into the edge.
                int reqIndex = selectedEdge.NodeList.IndexOf(nodeIDs[0]);
                if (reqIndex >= 0)
                {
                    // The slot written is after the anchor when it is first or second to last, and
                    // otherwise before it; with [10, 11, 12, 13], anchor 10 writes index 1, anchor
                    // 12 writes index 3 and anchor 11 writes index 0.
                    if (selectedEdge.NodeList.IndexOf(nodeIDs[0]) == 0)
                    {
                        index = selectedEdge.NodeList.IndexOf(nodeIDs[0]) + 1;
                    }
                    else if (selectedEdge.NodeList.IndexOf(nodeIDs[0]) == selectedEdge.NodeList.Count() - 2)
                    {
                        index = selectedEdge.NodeList.IndexOf(nodeIDs[0]) + 1;
                    }
                    else
                    {
                        index = selectedEdge.NodeList.IndexOf(nodeIDs[0]) - 1;
                    }
                    changedIndex = nodeIDs[1];
                }
                else
                {
                    // Reached when nodeIDs[0] is not in the edge, so nodeIDs[1] is taken as the
                    // anchor and nodeIDs[0] becomes the new ID.
                    if (selectedEdge.NodeList.IndexOf(nodeIDs[1]) == 0)
                    {
                        index = selectedEdge.NodeList.IndexOf(nodeIDs[1]) + 1;
                    }
                    else if (selectedEdge.NodeList.IndexOf(nodeIDs[1]) == (selectedEdge.NodeList.Count() - 2))
                    {
                        index = selectedEdge.NodeList.IndexOf(nodeIDs[1]) + 1;
                    }
                    else
                    {
                        index = selectedEdge.NodeList.IndexOf(nodeIDs[1]) - 1;
                    }
                    changedIndex = nodeIDs[0];
                }
                // For example, nodeIDs [12, 20] on [10, 11, 12, 13] yields [10, 11, 12, 20].
                selectedEdge.NodeList[index] = changedIndex;
                // The ref list is refilled with the updated edge list so the caller sees the
                // result and the block below copies it back unchanged.
                nodeIDs.Clear();
                nodeIDs.AddRange(selectedEdge.NodeList);
            }

            // For an edge that is not Connected, the caller's list replaces the edge's node list
            // as given, without the slot logic above.
            if (selectedEdge != null)
            {
                selectedEdge.NodeList.Clear();
                selectedEdge.NodeList.AddRange(nodeIDs);

                // The start and end IDs always follow the first and last entries of the rewritten
                // list.
                selectedEdge.StartNodeID.Value = nodeIDs[0];
                selectedEdge.EndNodeID.Value = nodeIDs[nodeIDs.Count - 1];
            }
            return isUpdated;
        }
    }
}
