/*
 * Builds a shear-flow graph from shear elements and traces paths through it. AddShearNodes and
 * CheckDuplicatesAndAdd merge each element's end points into shared nodes by rounded position, and
 * record which nodes and elements meet at each node. LoadClsShr passes the nodes and edges to
 * m_clsShrObj as string tags, runs its point and line processing, and turns its cells and open
 * paths into HamiltonCell entries numbered from the shared MaxSpaceId counter.
 * DetermineFreeEndPath follows each free end along its chain of elements and removes what it uses
 * from the working node and element lists. MinimumNode stores the coordinate bounds and picks a
 * node near the lowest Y and Z corner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Serialization;
using devDept.Graphics;

namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearFlowProc
    {
        #region Identify Shear Node

        /// <summary>
        /// Traces the unclosed paths that start at the free ends
        /// </summary>
        public void DetermineFreeEndPath()
        {
            try
            {
                // Snapshot of every node, taken before the free-end walk below removes chain nodes
                // from m_ShearNodeLst.
                this.m_TotalShearNodeLst = new List<ShearNode>(this.m_ShearNodeLst);
                // Results from an earlier call are dropped, so calling this again does not add
                // duplicate free-end paths.
                UnClosedDeterminatePath.Clear();
                foreach (KeyValuePair<int, ShearElement> keyValuePair in FreeEndElementMap)
                {
                    int key = keyValuePair.Key;
                    // Free-end keys are node Ids; if a key has no entry in m_ShearNodeMap, the
                    // indexer throws KeyNotFoundException.
                    ShearNode node = this.m_ShearNodeMap[key];
                    ShearElement e = null;
                     // The copy holds only the elements still unused, because elements taken by
                     // earlier free ends were already removed from m_shearElementLst.
                     var SelList = new List<ShearElement>(this.m_shearElementLst);
                    if (SelList.Count > 0)
                    {
                        e = this.FindStartElementFromNode(node, SelList, -1);
                    }
                    else
                    {
                        // This return exits the whole method, not just this free end, so any free
                        // ends left in the map are not traced.
                        return;
                    }


                    List<ShearElement> branchElements = new List<ShearElement>();
                    // An element with Id 0 is neither recorded in the branch nor removed from the
                    // pool, but the walk still moves on to its far end.
                    if (e != null && e.Id != 0)
                    {
                        e.TrvAlongBranch.Add(-1);
                        branchElements.Add(e);
                        // Removing the used element stops later searches from stepping back onto
                        // it.
                        this.m_shearElementLst.Remove(e);
                    }
                    this.m_ShearNodeLst.Remove(node);
                    if (e == null)
                        continue;

                    ShearNode node2;
                    // The next node is whichever end of the element is not the node we came from.
                    if (e.startNode.Id != node.Id)
                    {
                        node2 = e.startNode;
                    }
                    else
                    {
                        node2 = e.endNode;
                    }
                    // The walk passes through plain chain nodes and stops at the first junction or
                    // free end. node2 then holds the stopping node and e holds the last element
                    // taken.
                    while (!this.m_shearJunctionNodes.ContainsKey(node2.Id) && !this.FreeEndElementMap.ContainsKey(node2.Id))
                    {
                        this.m_ShearNodeLst.Remove(node2);
                        // The pool is copied again on each step because the previous step removed
                        // an element from it.
                        SelList = (from s in this.m_shearElementLst
                                   select s).ToList<ShearElement>();
                        e = this.FindStartElementFromNode(node2, SelList, -1);
                        if (e != null && e.Id != 0)
                        {
                            e.TrvAlongBranch.Add(-1);
                            branchElements.Add(e);
                            this.m_shearElementLst.Remove(e);
                        }
                        this.m_ShearNodeLst.Remove(node2);
                        if (e.startNode.Id != node2.Id)
                        {
                            node2 = e.startNode;
                        }
                        else
                        {
                            node2 = e.endNode;
                        }
                    }

                    //Determinate paths
                    DeterminateShearFlowPath freeEndPath = new DeterminateShearFlowPath();
                    // Every free-end path gets PathId and CellspaceId -1, so these paths cannot be
                    // told apart by Id.
                    freeEndPath.PathId = (-1);
                    freeEndPath.CellspaceId = -1;
                    freeEndPath.Direction = -2;
                    for (int i = 0; i < branchElements.Count; i++)
                    {
                        // Marks each element of the chain as used by a path.
                        branchElements[i].participatedInAPath = true;
                    }
                    freeEndPath.ShearElements = branchElements;
                    freeEndPath.IsClosed = true;
                    UnClosedDeterminatePath.Add(freeEndPath);
                    // Removes the chain's last element from the junction's element lists, so those
                    // lists keep only branches that are not yet traced.
                    if (this.m_shearJunctionNodes.ContainsKey(node2.Id))
                    {
                        this.m_shearJunctionNodes[node2.Id].Remove(e);
                    }

                    if (this.m_TmpJunctionNodes.ContainsKey(node2.Id))
                    {
                        this.m_TmpJunctionNodes[node2.Id].Remove(e);
                    }

                    if (this.m_3JunctionNodes.ContainsKey(node2.Id))
                    {
                        this.m_3JunctionNodes[node2.Id].Remove(e);
                        // Example: a junction with 3 elements loses the traced one and keeps 2, so
                        // it no longer qualifies and its entry is removed.
                        if (this.m_3JunctionNodes[node2.Id].Count < 3)
                        {
                            this.m_3JunctionNodes.Remove(node2.Id);
                        }
                    }
                    // When a chain joins two free ends, the far end is also removed from the node
                    // list. Its own entry in FreeEndElementMap is still processed later in this
                    // loop.
                    if (this.FreeEndElementMap.ContainsKey(node2.Id))
                        this.m_ShearNodeLst.Remove(node2);
                
                }// for each free end 

            } //end try
            catch (Exception error)
            {
                // Adds context to the user message before rethrowing. An existing message "X"
                // becomes "X-> IdentifyShearNode".
                if (error.Data.Contains("UserMessage"))
                {
                    error.Data["UserMessage"] = error.Data["UserMessage"]?.ToString() + "-> IdentifyShearNode";
                }
                else
                {
                    error.Data.Add("UserMessage", "An error occurred while trying to IdentifyShearNode.");
                }
                throw error;
            }
        }

        /// <summary>
        /// Registers each node with m_clsShrObj under a tag equal to its Id as a decimal string,
        /// and maps tag to Id and Id to tag so the engine's results can be translated back. The
        /// point is passed as x = 0.0 followed by Z, then Y.
        /// </summary>
        public void LoadAllPoints()
        {
            for (int i = 0; i < this.m_ShearNodeLst.Count(); i++)
            {
                double y = this.m_ShearNodeLst[i].YCord;
                double z = this.m_ShearNodeLst[i].ZCord;
                double x = 0.0;
                string nodeTag = this.m_ShearNodeLst[i].Id.ToString();
                // Dictionary.Add throws ArgumentException if the Id or tag is already present, so
                // node Ids must be unique and not already registered.
                this.m_NodeIdToStrMap.Add(this.m_ShearNodeLst[i].Id, nodeTag);
                this.m_NodeStrToIdMap.Add(nodeTag, this.m_ShearNodeLst[i].Id);
                this.m_clsShrObj.loadPts(nodeTag, x, z, y);
            }
        }

        /// <summary>
        /// Each edge refers to its end nodes by the same Id.ToString() tags used in LoadAllPoints,
        /// so the points must be loaded first.
        /// </summary>
        public void LoadAllEdges()
        {
            for (int i = 0; i < this.m_shearElementLst.Count(); i++)
            {
                string elementId = this.m_shearElementLst[i].Id.ToString();
                string startNodeId = this.m_shearElementLst[i].startNode.Id.ToString();
                string endNodeId = this.m_shearElementLst[i].endNode.Id.ToString();
                this.m_clsShrObj.lineList(elementId, startNodeId, endNodeId);
            }
        }

        /// <summary>
        /// Turns each cell from m_clsShrObj.colCells into a HamiltonCell with a new SpaceId. Each
        /// cell's node tags are translated back to node Ids, and m_hBranchCellsMap records which
        /// cells pass through each node. With no cells, nothing is added.
        /// </summary>
        private void GetAllCells()
        {
            if (this.m_clsShrObj.colCells.Count >= 1)
            {
                LinkedListNode<SHR_Cell> linkedListNode = this.m_clsShrObj.colCells.First;
                HamiltonCell hamiltonCell = new HamiltonCell();
                // SpaceIds come from the shared counter, which is incremented before use. Example:
                // with MaxSpaceId 4, two cells get SpaceIds 5 and 6, and a node on both cells maps
                // to [5, 6].
                this.MaxSpaceId += 1;
                hamiltonCell.SpaceId = this.MaxSpaceId;
                SHR_path_p value = linkedListNode.Value;
                LinkedList<string> pts = value.pts;
                hamiltonCell.Status = value.status;
                // strXref[2] is passed through NodeTagIdXRef to get a tag loaded by LoadAllPoints,
                // which is then turned into the cell's start node Id. A tag with no match throws
                // KeyNotFoundException.
                string key = this.m_clsShrObj.NodeTagIdXRef[value.strXref[2]];
                hamiltonCell.StartNodeId = this.m_NodeStrToIdMap[key];
                using (LinkedList<string>.Enumerator enumerator = pts.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        string key2 = enumerator.Current;
                        string key3 = this.m_clsShrObj.NodeTagIdXRef[key2];
                        int nodeId = this.m_NodeStrToIdMap[key3];
                        hamiltonCell.ShearNodes.Add(nodeId);
                        // The Contains check keeps each SpaceId at most once in a node's list,
                        // even if the cell visits the node more than once.
                        if (this.m_hBranchCellsMap.ContainsKey(nodeId))
                        {
                            if (!this.m_hBranchCellsMap[nodeId].Contains(hamiltonCell.SpaceId))
                            {
                                this.m_hBranchCellsMap[nodeId].Add(hamiltonCell.SpaceId);
                            }
                        }
                        else
                        {
                            List<int> spaceIds = new List<int>();
                            spaceIds.Add(hamiltonCell.SpaceId);
                            this.m_hBranchCellsMap.Add(nodeId, spaceIds);
                        }
                    }
                }
                this.m_hCellMap.Add(hamiltonCell.SpaceId, hamiltonCell);
                // The remaining cells are handled the same way as the first one above.
                while (linkedListNode.Next != null)
                {
                    HamiltonCell hamiltonCell2 = new HamiltonCell();
                    this.MaxSpaceId += 1;
                    hamiltonCell2.SpaceId = this.MaxSpaceId;
                    linkedListNode = linkedListNode.Next;
                    value = linkedListNode.Value;
                    hamiltonCell2.Status = value.status;
                    string key6 = this.m_clsShrObj.NodeTagIdXRef[value.strXref[2]];
                    hamiltonCell2.StartNodeId = this.m_NodeStrToIdMap[key6];
                    pts = value.pts;
                    using (LinkedList<string>.Enumerator enumerator = pts.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            string key4 = enumerator.Current;
                            string key5 = this.m_clsShrObj.NodeTagIdXRef[key4];
                            int nodeId = this.m_NodeStrToIdMap[key5];
                            hamiltonCell2.ShearNodes.Add(nodeId);
                            if (this.m_hBranchCellsMap.ContainsKey(nodeId))
                            {
                                if (!this.m_hBranchCellsMap[nodeId].Contains(hamiltonCell2.SpaceId))
                                {
                                    this.m_hBranchCellsMap[nodeId].Add(hamiltonCell2.SpaceId);
                                }
                            }
                            else
                            {
                                List<int> spaceIds = new List<int>();
                                spaceIds.Add(hamiltonCell2.SpaceId);
                                this.m_hBranchCellsMap.Add(nodeId, spaceIds);
                            }
                        }
                    }
                    this.m_hCellMap.Add(hamiltonCell2.SpaceId, hamiltonCell2);
                }
            }
        }

        public int FindHamiltonCell(int startNodeId)
        {
            var objList = m_hCellMap.Values.ToList();
            HamiltonCell matchingCell = objList.FirstOrDefault(e => e.StartNodeId == startNodeId);
            return 0;
        }

        /// <summary>
        /// Like GetAllCells, but reads m_clsShrObj.outColPa and keeps only entries whose status is
        /// 0. Each kept entry becomes a HamiltonCell in m_hPathMap, indexed per node in
        /// m_hBranchPathsMap. Because MaxSpaceId is shared, path SpaceIds continue after the cell
        /// SpaceIds assigned just before.
        /// </summary>
        private void DetermineUnclosedPath()
        {
            LinkedList<SHR_path_p> outColPa = this.m_clsShrObj.outColPa;
            if (outColPa.Count > 0)
            {
                LinkedListNode<SHR_path_p> linkedListNode = outColPa.First;
                // The first entry is checked separately here, and the loop below checks each later
                // entry, so every entry is tested against the status filter.
                if (linkedListNode.Value.status == 0)
                {
                    HamiltonCell hamiltonCell = new HamiltonCell();
                    this.MaxSpaceId += 1;
                    hamiltonCell.SpaceId = this.MaxSpaceId;
                    SHR_path_p value = linkedListNode.Value;
                    LinkedList<string> pts = value.pts;
                    hamiltonCell.Status = value.status;
                    string key = this.m_clsShrObj.NodeTagIdXRef[value.strXref[2]];
                    hamiltonCell.StartNodeId = this.m_NodeStrToIdMap[key];
                    using (LinkedList<string>.Enumerator enumerator = pts.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            string key2 = enumerator.Current;
                            string key3 = this.m_clsShrObj.NodeTagIdXRef[key2];
                            int nodeId = this.m_NodeStrToIdMap[key3];
                            hamiltonCell.ShearNodes.Add(this.m_NodeStrToIdMap[key3]);
                            if (this.m_hBranchPathsMap.ContainsKey(nodeId))
                            {
                                if (!this.m_hBranchPathsMap[nodeId].Contains(hamiltonCell.SpaceId))
                                {
                                    this.m_hBranchPathsMap[nodeId].Add(hamiltonCell.SpaceId);
                                }
                            }
                            else
                            {
                                List<int> spaceIds = new List<int>();
                                spaceIds.Add(hamiltonCell.SpaceId);
                                this.m_hBranchPathsMap.Add(nodeId, spaceIds);
                            }
                        }
                    }
                    this.m_hPathMap.Add(hamiltonCell.SpaceId, hamiltonCell);
                }
                while (linkedListNode.Next != null)
                {
                    linkedListNode = linkedListNode.Next;
                    if (linkedListNode.Value.status == 0)
                    {
                        HamiltonCell hamiltonCell2 = new HamiltonCell();
                        this.MaxSpaceId += 1;
                        hamiltonCell2.SpaceId = this.MaxSpaceId;
                        SHR_path_p value2 = linkedListNode.Value;
                        LinkedList<string> pts2 = value2.pts;
                        hamiltonCell2.Status = value2.status;
                        string key4 = this.m_clsShrObj.NodeTagIdXRef[value2.strXref[2]];
                        hamiltonCell2.StartNodeId = this.m_NodeStrToIdMap[key4];
                        using (LinkedList<string>.Enumerator enumerator = pts2.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                string key5 = enumerator.Current;
                                string key6 = this.m_clsShrObj.NodeTagIdXRef[key5];
                                int nodeId = this.m_NodeStrToIdMap[key6];
                                hamiltonCell2.ShearNodes.Add(this.m_NodeStrToIdMap[key6]);
                                if (this.m_hBranchPathsMap.ContainsKey(nodeId))
                                {
                                    if (!this.m_hBranchPathsMap[nodeId].Contains(hamiltonCell2.SpaceId))
                                    {
                                        this.m_hBranchPathsMap[nodeId].Add(hamiltonCell2.SpaceId);
                                    }
                                }
                                else
                                {
                                    List<int> spaceIds = new List<int>();
                                    spaceIds.Add(hamiltonCell2.SpaceId);
                                    this.m_hBranchPathsMap.Add(nodeId, spaceIds);
                                }
                            }
                        }
                        this.m_hPathMap.Add(hamiltonCell2.SpaceId, hamiltonCell2);
                    }
                }
            }
        }

        private void GetAllUnClosedPath()
        {
            this.DetermineUnclosedPath();
        }

        /// <summary>
        /// Loading  model  information's to cls shear flow engine
        /// </summary>
        public void LoadClsShr()
        {
            // Only these three maps are cleared here. The Id/tag maps, m_hPathMap and the branch
            // maps are filled by Add or appended to, so calling this again keeps their old
            // contents.
            this.m_hCellMap.Clear();
            this.m_hCWPathMap.Clear();
            this.m_hCCWPathMap.Clear();
            this.LoadAllPoints();
            this.LoadAllEdges();
            // The engine's point and line processing runs only after both points and edges are
            // loaded. The cells and open paths read next are produced by these two calls.
            this.m_clsShrObj.pointsCalc();
            this.m_clsShrObj.lineStructuring();
            this.GetAllCells();
            this.GetAllUnClosedPath();
        }

        /// <summary>
        ///  Add shear nodes and its connections properly
        /// </summary>
        /// <param name="currentElement"></param>
        private void AddShearNodes(ShearElement currentElement)
        {
            // The node's x position is DistanceAP, the same for every node created here, so nodes
            // differ only in Y and Z.
            ShearNode newStartNode = new ShearNode(this.DistanceAP, currentElement.startYCord, currentElement.startZCord);
            newStartNode.Id = currentElement.startNodeId;
            newStartNode.YCord = currentElement.startYCord;
            newStartNode.ZCord = currentElement.startZCord;
            newStartNode.yoffset = currentElement.startYoffset;
            newStartNode.zoffset = currentElement.startZoffset;
            newStartNode.nodalArea = currentElement.startNodalArea;

            if (currentElement.IsStartStiff)
                newStartNode.IsStiff = true;
            // If a node already sits at this position, that existing node is used. It keeps its
            // own Id, offsets and stiffness, and this new node's values are discarded.
            this.CheckDuplicatesAndAdd(newStartNode);
            // Index 0 is the start node only if m_NodeListForIndividualElement held no nodes
            // before this element. If both ends round to the same position, only one node is
            // listed and reading index 1 below throws.
            currentElement.startNode = this.m_NodeListForIndividualElement[0];
            ShearNode newEndNode = new ShearNode(this.DistanceAP, currentElement.endYCord, currentElement.endZCord);
            newEndNode.Id = currentElement.endNodeId;
            newEndNode.YCord = currentElement.endYCord;
            newEndNode.ZCord = currentElement.endZCord;
            newEndNode.yoffset = currentElement.endYoffset;
            newEndNode.zoffset = currentElement.endZoffset;
            newEndNode.nodalArea = currentElement.endNodalArea;

            if (currentElement.IsEndStiff)
                newEndNode.IsStiff = true;
            this.CheckDuplicatesAndAdd(newEndNode);
            currentElement.endNode = this.m_NodeListForIndividualElement[1];
            // NodePts holds start (x, Y, Z) followed by end (x, Y, Z), taken from the nodes
            // resolved above rather than from the element's own coordinates.
            currentElement.NodePts = new double[6];
            currentElement.NodePts[0] = this.DistanceAP;
            currentElement.NodePts[1] = currentElement.startNode.Y;
            currentElement.NodePts[2] = currentElement.startNode.Z;
            currentElement.NodePts[3] = this.DistanceAP;
            currentElement.NodePts[4] = currentElement.endNode.Y;
            currentElement.NodePts[5] = currentElement.endNode.Z;
            // Each end is added to the other's neighbour list. Two elements joining the same pair
            // of nodes add that neighbour twice.
            this.NodeConnectionsList[currentElement.endNode.Id].Add(currentElement.startNode);
            this.NodeConnectionsList[currentElement.startNode.Id].Add(currentElement.endNode);
            List<ShearElement> startNodeElements = new List<ShearElement>();
            List<ShearElement> endNodeElements = new List<ShearElement>();
            startNodeElements.Add(currentElement);
            endNodeElements.Add(currentElement);
            // The element is appended to each end node's element list, and the list is created the
            // first time a node appears.
            if (this.NodeElementConnectionsList.ContainsKey(currentElement.startNode.Id))
            {
                this.NodeElementConnectionsList[currentElement.startNode.Id].Add(currentElement);
            }
            else
            {
                this.NodeElementConnectionsList.Add(currentElement.startNode.Id, startNodeElements);
            }
            if (this.NodeElementConnectionsList.ContainsKey(currentElement.endNode.Id))
            {
                this.NodeElementConnectionsList[currentElement.endNode.Id].Add(currentElement);
                return;
            }
            this.NodeElementConnectionsList.Add(currentElement.endNode.Id, endNodeElements);
        }

        /// <summary>
        /// Checks for duplicates and  add Node if not added yet
        /// </summary>
        /// <param name="shearNode"></param>
        private void CheckDuplicatesAndAdd(ShearNode shearNode)
        {
            // Positions are compared after rounding Y and Z to 3 decimals. Example: Y 1.0004 and
            // 1.0001 both round to 1.000 and match, while 1.0006 rounds to 1.001 and does not.
            ShearNode node = this.m_ShearNodeLst.FirstOrDefault((ShearNode nodeX) => Math.Round(nodeX.Center.Y, 3) == Math.Round(shearNode.Center.Y, 3) && Math.Round(nodeX.Center.Z, 3) == Math.Round(shearNode.Center.Z, 3));
            if (node == null)
            {
                node = shearNode;
                this.m_ShearNodeLst.Add(node);
                this.m_ShearNodeMap.Add(node.Id, node);
                // A neighbour list is created only for new nodes, so AddShearNodes can index
                // NodeConnectionsList by the Id of any node this method returns.
                this.NodeConnectionsList.Add(shearNode.Id, new List<ShearNode>());
            }
            // The resolved node is added to the element's list unless a node at the same rounded
            // position is already in it.
            if (!this.m_NodeListForIndividualElement.Exists((ShearNode n) => Math.Round(n.Center.Y, 3) == Math.Round(node.Center.Y, 3) && Math.Round(n.Center.Z, 3) == Math.Round(node.Center.Z, 3)))
            {
                this.m_NodeListForIndividualElement.Add(node);
            }
        }

        /// <summary>
        /// Function to get the minimum y and z among all node points.
        /// </summary>
        private void MinimumNode()
        {
            // All bounds use the offset coordinates Y + yoffset and Z + zoffset. Min and Max throw
            // InvalidOperationException when m_ShearNodeLst is empty.
            List<double> _AllnodeYList = new List<double>();
            List<double> _AllnodeZList = new List<double>();
            this.m_ShearNodeLst.ForEach(delegate (ShearNode _Node)
            {
                _AllnodeYList.Add(_Node.Center.Y + _Node.yoffset);
            });
            this.m_ShearNodeLst.ForEach(delegate (ShearNode _Node)
            {
                _AllnodeZList.Add(_Node.Center.Z + _Node.zoffset);
            });
            this.m_Ymin = _AllnodeYList.Min();
            this.m_Ymax = _AllnodeYList.Max();
            this.m_Zmin = _AllnodeZList.Min();
            this.m_Zmax = _AllnodeZList.Max();
            List<double> _nodeYList = new List<double>();
            List<double> _nodeZList = new List<double>();
            // Keeps the nodes whose offset Y is within 50 of the minimum.
            List<ShearNode> yBandNodes = this.m_ShearNodeLst.FindAll((ShearNode _Node) => _Node.Center.Y + _Node.yoffset >= this.m_Ymin && _Node.Center.Y + _Node.yoffset <= this.m_Ymin + 50.0).ToList<ShearNode>();
            yBandNodes.ForEach(delegate (ShearNode _Node)
            {
                _nodeYList.Add(_Node.Center.Y + _Node.yoffset);
            });
            // From that band, keeps the nodes whose offset Z is within 50 of the minimum, which
            // leaves candidates near the lowest Y and Z corner.
            List<ShearNode> cornerNodes = yBandNodes.FindAll((ShearNode _Node) => _Node.Center.Z + _Node.zoffset >= this.m_Zmin && _Node.Center.Z + _Node.zoffset <= this.m_Zmin + 50.0).ToList<ShearNode>();
            cornerNodes.ForEach(delegate (ShearNode _Node)
            {
                _nodeZList.Add(_Node.Center.Z + _Node.zoffset);
            });
            _nodeYList.Sort();
            double minY = 0.0;
            // The band always contains the node at m_Ymin, so after sorting minY equals m_Ymin.
            minY = _nodeYList[0];
            // Example: offset points (0,100), (10,5) and (0,20) give Ymin 0 and Zmin 5. The corner
            // candidates are (10,5) and (0,20), and the result is (0,20). If no corner candidate
            // has Y equal to minY, the result is null.
            this.m_minShearNode = cornerNodes.FirstOrDefault((ShearNode _Node) => Math.Round(_Node.Center.Y + _Node.yoffset, 3) == Math.Round(minY, 3));
        }
        #endregion
    }
}
