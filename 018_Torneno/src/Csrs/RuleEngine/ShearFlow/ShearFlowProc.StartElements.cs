/*
 * Chooses the first shear element of a traversal, either from a given node or from a junction node
 * picked by the lowest rounded Z and then the lowest rounded Y. Candidates come from
 * NodeElementConnectionsList, which maps a node key to its elements, and NodeConnectionsList,
 * which maps a node key to its neighbouring nodes. All coordinate comparisons round to
 * rp.digitValue digits. An element counts as unused while its NodeMapping is empty, and
 * AddNodeElementMapping records it once chosen. The cleanup methods prune the junction
 * dictionaries of mapped elements and empty entries, and FindNextCellStartElement runs CleanMapLst
 * before it reads them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot;
using devDept.Geometry;
using Line = devDept.Eyeshot.Entities.Line;
using Curve = devDept.Eyeshot.Entities.Curve;
using Csrs.Common;
using System.Collections;

namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearFlowProc
    {
        #region Right side
        /// <summary>
        /// Picks an outgoing, still unmapped element at startNode. If several qualify, it takes a
        /// horizontal one (equal rounded start and end Z) whose end Y equals the smallest rounded Y
        /// among the node's neighbours. The elementList and spaceId arguments are not read.
        /// </summary>
        public ShearElement FindRightSideStartElementFromNode(ShearNode startNode, List<ShearElement> elementList, int spaceId, List<ShearElement> connectedElemList)
        {
            ShearElement nextElement = null;

            // The lookup by startNode.Key expects the node to have an entry in the connection map.
            List<ShearElement> Elements = this.NodeElementConnectionsList[startNode.Key];

            // Keeps only elements that leave this node, so the walk continues forward from it.
            connectedElemList = Elements.Where(p => p.StartNode == startNode).ToList();


            // Elements that already carry a node mapping have been traversed and are excluded.
            connectedElemList = connectedElemList.FindAll(p => p.NodeMapping.Count == 0).ToList();

            if (connectedElemList.Count == 1)
            {
                nextElement = connectedElemList[0];
            }
            else if (connectedElemList.Count > 1)
            {
                // The neighbour Y values give the target end position, which is the lowest rounded
                // Y reached from this node.
                var connectedNodeLst = this.NodeConnectionsList[startNode.Key];
                List<double> _nodeYList = new List<double>();
                List<double> _nodeZList = new List<double>();
                connectedNodeLst.ForEach(nd => _nodeYList.Add(Math.Round(nd.Position.Y, rp.digitValue)));
                connectedNodeLst.ForEach(nd => _nodeZList.Add(Math.Round(nd.Position.Z, rp.digitValue)));
                var nearElemsFZero = new List<ShearElement>();
                // A horizontal element keeps its Z along its length, so start and end Z match
                // after rounding.
                nearElemsFZero = connectedElemList.FindAll(p => Math.Round(p.EndNode.Position.Z, rp.digitValue) == Math.Round(p.StartNode.Position.Z, rp.digitValue));
                var selectedElems = new List<ShearElement>();
                if (nearElemsFZero.Count > 1)
                {
                    // The unrounded end Y is compared with the rounded minimum. For example,
                    // neighbour Ys 1200 and 3400 select the candidate that ends at Y 1200.
                    selectedElems = nearElemsFZero.FindAll(p => p.EndNode.Position.Y == _nodeYList.Min());
                    nextElement = selectedElems[0];
                }
                else if (nearElemsFZero.Count == 1)
                {
                    nextElement = nearElemsFZero[0];
                }
            }
            // The chosen element is recorded through AddNodeElementMapping only when its end node
            // compares equal to startNode.
            if ((nextElement.EndNode == startNode as Point3D))
            {
                this.AddNodeElementMapping(nextElement);
            }
            // The removal acts on the filtered candidate list built above.
            connectedElemList.Remove(nextElement);

            return nextElement;
        }
        /// <summary>
        /// Works like FindRightSideStartElementFromNode but converts each horizontal candidate's
        /// end Y to an integer before matching it against the smallest neighbour Y. It throws when
        /// several unmapped candidates exist and none of them is horizontal.
        /// </summary>
        public ShearElement FindRightSideStartElementFromNodeMinYMinZ(ShearNode startNode, List<ShearElement> elementList, int spaceId, List<ShearElement> connectedElemList)
        {
            ShearElement nextElement = null;

            List<ShearElement> Elements = this.NodeElementConnectionsList[startNode.Key];
            connectedElemList = Elements.Where(p => p.StartNode == startNode).ToList();

            connectedElemList = connectedElemList.FindAll(p => p.NodeMapping.Count == 0).ToList();
            if (connectedElemList.Count == 1)
            {
                nextElement = connectedElemList[0];
            }
            else if (connectedElemList.Count > 1)
            {
                var connectedNodeLst = this.NodeConnectionsList[startNode.Key];
                List<double> _nodeYList = new List<double>();
                List<double> _nodeZList = new List<double>();
                connectedNodeLst.ForEach(nd => _nodeYList.Add(Math.Round(nd.Position.Y, rp.digitValue)));
                var nearEleme = new List<ShearElement>();
                nearEleme = connectedElemList.FindAll(p => Math.Round(p.EndNode.Position.Z, rp.digitValue) == Math.Round(p.StartNode.Position.Z, rp.digitValue));
                var selectedElems = new List<ShearElement>();
                if (nearEleme.Count > 1)
                {
                    // These writes change SortOrder and ElementNo on the shared element objects,
                    // so the new values stay visible to later code.
                    nearEleme.ForEach(p => p.SortOrder = 1);
                    // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                    // neighbour. An end Y of 1200.4 gives 1200, which matches a minimum neighbour
                    // Y of 1200.
                    nearEleme.ForEach(p => p.ElementNo = Convert.ToInt32(p.EndNode.Position.Y));
                    selectedElems = nearEleme.FindAll(p => p.ElementNo == _nodeYList.Min());
                    nextElement = selectedElems[0];
                }
                else if (nearEleme.Count == 1)
                {
                    nextElement = nearEleme[0];
                }
                else
                {
                    // Reached only with two or more unmapped outgoing candidates, none horizontal.
                    // The exception carries no message.
                    var log = new Exception();
                    if (log.Data.Contains("UserMessage"))
                        log.Data["UserMessage"] = "FindRightSideStartElementFromNode2";
                    throw log;
                }
            }
            if ((nextElement.EndNode == startNode as Point3D))
            {
                this.AddNodeElementMapping(nextElement);
            }
            connectedElemList.Remove(nextElement);

            return nextElement;
        }
        /// <summary>
        /// Same selection as FindRightSideStartElementFromNodeMinYMinZ, except that candidates must
        /// keep a constant rounded Y rather than Z, so it prefers elements that run vertically in
        /// the Y-Z plane.
        /// </summary>
        public ShearElement FindRightSideStartElementFromNodeMinZMinY(ShearNode startNode, List<ShearElement> elementList, int spaceId, List<ShearElement> connectedElemList)
        {
            ShearElement nextElement = null;

            List<ShearElement> Elements = this.NodeElementConnectionsList[startNode.Key];
            connectedElemList = Elements.Where(p => p.StartNode == startNode).ToList();

            connectedElemList = connectedElemList.FindAll(p => p.NodeMapping.Count == 0).ToList();
            if (connectedElemList.Count == 1)
            {
                nextElement = connectedElemList[0];
            }
            else if (connectedElemList.Count > 1)
            {
                var connectedNodeLst = this.NodeConnectionsList[startNode.Key];
                List<double> _nodeYList = new List<double>();
                List<double> _nodeZList = new List<double>();
                connectedNodeLst.ForEach(nd => _nodeYList.Add(Math.Round(nd.Position.Y, rp.digitValue)));
                var nearEleme = new List<ShearElement>();
                // Keeps elements whose start and end Y agree after rounding, meaning they change
                // only in Z.
                nearEleme = connectedElemList.FindAll(p => Math.Round(p.EndNode.Position.Y, rp.digitValue) == Math.Round(p.StartNode.Position.Y, rp.digitValue));
                var selectedElems = new List<ShearElement>();
                if (nearEleme.Count > 1)
                {
                    nearEleme.ForEach(p => p.SortOrder = 1);
                    // For a constant-Y element, the end Y equals its start Y, so the match
                    // succeeds when startNode lies at the smallest rounded neighbour Y.
                    nearEleme.ForEach(p => p.ElementNo = Convert.ToInt32(p.EndNode.Position.Y));
                    selectedElems = nearEleme.FindAll(p => p.ElementNo == _nodeYList.Min());
                    nextElement = selectedElems[0];
                }
                else if (nearEleme.Count == 1)
                {
                    nextElement = nearEleme[0];
                }
                else
                {
                    var log = new Exception();
                    if (log.Data.Contains("UserMessage"))
                        log.Data["UserMessage"] = "FindRightSideStartElementFromNode2";
                    throw log;
                }
            }
            if ((nextElement.EndNode == startNode as Point3D))
            {
                this.AddNodeElementMapping(nextElement);
            }
            connectedElemList.Remove(nextElement);

            return nextElement;
        }
        #endregion

        #region Left side
        /// <summary>
        /// Looks at elements arriving at startNode instead of leaving it, and does not filter on
        /// NodeMapping. It returns null when nothing ends at the node.
        /// </summary>
        public ShearElement FindStartElementFromNode(ShearNode startNode, List<ShearElement> elementList, int spaceId)
        {
            ShearElement nextElement = null;
            List<ShearElement> Elements = this.NodeElementConnectionsList[startNode.Key];
            // Incoming elements are those whose EndNode is this node, so the walk runs backwards
            // from it.
            var connectedList = Elements.Where(p => p.EndNode == startNode).ToList();
            var connectedElemList = connectedList.ToList();
            if (connectedList.Count == 0)
            {
                return null;
            }

            if (connectedElemList.Count == 1)
            {
                nextElement = connectedElemList[0];
            }
            else if (connectedElemList.Count > 1)
            {
                // Between several incoming elements, the horizontal one whose start Y equals the
                // largest neighbour Y wins, which mirrors the minimum used on the right side.
                var connectedNodeLst = this.NodeConnectionsList[startNode.Key];

                List<double> _nodeYList = new List<double>();
                List<double> _nodeZList = new List<double>();

                var nearElems = new List<ShearElement>();

                connectedNodeLst.ForEach(nd => _nodeYList.Add(Math.Round(nd.Position.Y, rp.digitValue)));

                // Horizontal candidates: start and end Z agree after rounding, as on the right side.
                nearElems = connectedList.FindAll(p => Math.Round(p.StartNode.Position.Z, rp.digitValue) == Math.Round(p.EndNode.Position.Z, rp.digitValue));
                var selectedElems = new List<ShearElement>();

                if (nearElems.Count > 1)
                {
                    nearElems.ForEach(p => p.SortOrder = 1);
                    // ElementNo gets the start Y converted to an integer. For example, with
                    // neighbour Ys 800 and 2000, the element starting at Y 2000 is chosen.
                    nearElems.ForEach(p => p.ElementNo = Convert.ToInt32(p.StartNode.Position.Y));
                    selectedElems = nearElems.FindAll(p => p.ElementNo == _nodeYList.Max());
                    nextElement = selectedElems[0];
                }
                else if (nearElems.Count == 1)
                {
                    nextElement = nearElems[0];
                }
            }
            // Mapping is recorded when the chosen element's end node compares equal to startNode.
            if ((nextElement.EndNode == startNode as Point3D))
            {
                this.AddNodeElementMapping(nextElement);
            }
            return nextElement;

        }
        #endregion

        #region New start Element
        /// <summary>
        /// Restarts a walk from the saved junctions. It takes the junction node with the lowest
        /// rounded Z (ties go to the lowest rounded Y) and returns the first element saved for it.
        /// It returns null when no junction still has saved elements.
        /// </summary>
        public ShearElement FindNewStartElement()
        {
            ShearElement tmpElm = null;
            ShearNode nd = null;

            // Only junctions whose saved element list is non-empty can provide a new start.
            var bnNodeLst = this.SavedPrevJunctionElementList.Where(cls => cls.Value.Count > 0).Select(node => this.GetNodeByKey(node.Key)).ToList();
            var nodeYList = new List<double>();
            var nodeZList = new List<double>();
            bnNodeLst.ForEach(node => nodeYList.Add(Math.Round(node.Position.Y, rp.digitValue)));
            bnNodeLst.ForEach(node => nodeZList.Add(Math.Round(node.Position.Z, rp.digitValue)));
            // With an empty junction set the FindAll predicate never runs, so Min is not called on
            // an empty list and nd stays null.
            var minNd = bnNodeLst.FindAll(node => Math.Round(node.Position.Z, rp.digitValue) == nodeZList.Min());

            var justifyNd = new List<ShearNode>();
            var TmpYList = new List<double>();
            if (minNd.Count > 1)
            {

                minNd.ForEach(node => TmpYList.Add(Math.Round(node.Position.Y, rp.digitValue)));
                // Tie-break by Y. For example, nodes at (Y 500, Z 0) and (Y 200, Z 0) give the
                // node at Y 200.
                justifyNd = minNd.FindAll(node => Math.Round(node.Position.Y, rp.digitValue) == TmpYList.Min());
                if (justifyNd.Count > 0)
                {
                    nd = justifyNd[0];
                }
            }
            else if (minNd.Count == 1)
            {
                nd = minNd[0];
            }

            // Skips lookup and mapping when no node was selected, returning null.
            if ((nd as Point3D) != null)
            {
                if (this.SavedPrevJunctionElementList.ContainsKey(nd.Key))
                {
                    tmpElm = this.SavedPrevJunctionElementList[nd.Key].FirstOrDefault();
                }
                // The saved element is mapped only when it ends at the junction node.
                if (tmpElm.EndNode.Key == nd.Key)
                {
                    this.AddNodeElementMapping(tmpElm);
                }
            }

            return tmpElm;
        }
        #endregion

        #region SpaceWise
        /// <summary>
        /// Chooses the right-side start junction among m_TmpJunctionNodes with the same
        /// lowest-Z-then-lowest-Y rule, then decides which per-node search to use.
        /// </summary>
        public ShearElement FindRightSideStartElementFirst(List<ShearElement> remainElementLst, int spaceId, List<ShearElement> connectList)
        {
            ShearElement nextElement = null;
            ShearNode nd = null;

            // Expects at least one junction with elements, since minNd[0] is read below.
            var bnNodeLst = m_TmpJunctionNodes.Where(cls => cls.Value.Count > 0).Select(node => this.GetNodeByKey(node.Key)).ToList();
            var nodeYList = new List<double>();
            var nodeZList = new List<double>();
            bnNodeLst.ForEach(node => nodeYList.Add(Math.Round(node.Position.Y, rp.digitValue)));
            bnNodeLst.ForEach(node => nodeZList.Add(Math.Round(node.Position.Z, rp.digitValue)));
            var minNd = bnNodeLst.FindAll(node => Math.Round(node.Position.Z, rp.digitValue) == nodeZList.Min());

            var justifyNd = new List<ShearNode>();
            var TmpYList = new List<double>();
            if (minNd.Count > 1)
            {

                minNd.ForEach(node => TmpYList.Add(Math.Round(node.Position.Y, rp.digitValue)));
                justifyNd = minNd.FindAll(node => Math.Round(node.Position.Y, rp.digitValue) == TmpYList.Min());
                nd = justifyNd[0];
            }
            else
            {
                nd = minNd[0];
            }
            // If the chosen node lies at least 1000.001 in Y away from the smallest junction Y and
            // IsLeftSideTriangle is set, the constant-Z search is used. For example, with a
            // minimum Y of 0 and a node at Y 2500, the difference is 2500, which takes the first
            // branch. All other cases use the constant-Y search.
            if (Math.Abs(nd.Position.Y - nodeYList.Min()) >= 1000.001 && IsLeftSideTriangle == true)
            {
                nextElement = FindRightSideStartElementFromNode(nd, remainElementLst, spaceId, connectList);
            }
            else
            {
                nextElement = FindRightSideStartElementFromNodeMinZMinY(nd, remainElementLst, spaceId, connectList);
            }
            return nextElement;

        }
        /// <summary>
        /// Same junction choice as FindRightSideStartElementFirst, but the constant-Z search is
        /// always the one applied.
        /// </summary>
        public ShearElement FindRightSideStartElementLower(List<ShearElement> remainElementLst, int spaceId, List<ShearElement> connectList)
        {
            ShearElement nextElement = null;
            ShearNode nd = null;

            var bnNodeLst = m_TmpJunctionNodes.Where(cls => cls.Value.Count > 0).Select(node => this.GetNodeByKey(node.Key)).ToList();
            var nodeYList = new List<double>();
            var nodeZList = new List<double>();
            bnNodeLst.ForEach(node => nodeYList.Add(Math.Round(node.Position.Y, rp.digitValue)));
            bnNodeLst.ForEach(node => nodeZList.Add(Math.Round(node.Position.Z, rp.digitValue)));
            var minNd = bnNodeLst.FindAll(node => Math.Round(node.Position.Z, rp.digitValue) == nodeZList.Min());

            var justifyNd = new List<ShearNode>();
            var TmpYList = new List<double>();
            if (minNd.Count > 1)
            {

                minNd.ForEach(node => TmpYList.Add(Math.Round(node.Position.Y, rp.digitValue)));
                justifyNd = minNd.FindAll(node => Math.Round(node.Position.Y, rp.digitValue) == TmpYList.Min());
                nd = justifyNd[0];
            }
            else
            {
                nd = minNd[0];
            }

            // Element search from the lowest junction, comparing integer end Y values against the
            // smallest neighbour Y.
            nextElement = FindRightSideStartElementFromNodeMinYMinZ(nd, remainElementLst, spaceId, connectList);


            return nextElement;

        }
        /// <summary>
        /// Chooses a junction by its second-highest rounded Z and starts from it with the
        /// constant-Y search.
        /// </summary>
        public ShearElement FindRightSideStartElementSecond(List<ShearElement> remainElementLst, int spaceId, List<ShearElement> connectList)
        {
            ShearElement nextElement = null;
            ShearNode nd = null;

            var bnNodeLst = m_TmpJunctionNodes.Where(cls => cls.Value.Count > 0).Select(node => this.GetNodeByKey(node.Key)).ToList();
            var nodeZList = new List<double>();
            bnNodeLst.ForEach(node => nodeZList.Add(Math.Round(node.Position.Z, rp.digitValue)));
            // Ascending sort, so index Count - 2 is the second-highest value. Duplicates count
            // separately: Zs 0, 0, 5 give 0.
            nodeZList.Sort();
            if (nodeZList.Count > 0)
            {

                var junctionZ = 0.0;
                if (nodeZList.Count >= 2)
                {
                    // With a single junction its own Z is used.
                    junctionZ = nodeZList[nodeZList.Count - 2];
                }
                else

                    junctionZ = nodeZList[0];


                // Takes the first junction at that Z, with no Y tie-break. nd stays null if no
                // junction has elements.
                nd = bnNodeLst.FindAll(node => Math.Round(node.Position.Z, rp.digitValue) == junctionZ).FirstOrDefault();





            }


            nextElement = FindRightSideStartElementFromNodeMinZMinY(nd, remainElementLst, spaceId, connectList);


            return nextElement;

        }
        #endregion

        #region 
        /// <summary>
        /// Removes from every junction list each element that has been mapped. The dictionary keys
        /// stay, even when a list ends up empty.
        /// </summary>
        public void RemoveUsedElement(Dictionary<int, List<ShearElement>> JunctionElementList)
        {
            foreach (var cls in JunctionElementList)
            {
                for (int i = 0; i < cls.Value.Count; i++)
                {
                    if (cls.Value[i].NodeMapping.Count > 0)
                    {
                        cls.Value.Remove(cls.Value[i]);
                        // Decrementing i re-examines the slot that the removal shifted down.
                        i--;
                    }
                }
            }
        }
        /// <summary>
        /// Removes each element that is mapped at the junction it is listed under. It then deletes
        /// emptied junctions from the dictionary and from m_curJuncIdLst.
        /// </summary>
        public void CleanMapLst(Dictionary<int, List<ShearElement>> prevJunctionElementList)
        {
            var lstKeys = new List<int>();
            foreach (var cls in prevJunctionElementList)
            {
                for (int i = 0; i < cls.Value.Count; i++)
                {
                    // The IList cast tests NodeMapping for null before Contains is called on it.
                    if ((cls.Value[i].NodeMapping as IList != null && cls.Value[i].NodeMapping.Contains(cls.Value[i].StartNode.Key))
                        || (cls.Value[i].NodeMapping as IList != null && cls.Value[i].NodeMapping.Contains(cls.Value[i].EndNode.Key)))
                    {
                        int lsId = 0;
                        // The start key is checked first, so an element mapped at both ends is
                        // judged only by its start node.
                        if (cls.Value[i].NodeMapping as IList != null && cls.Value[i].NodeMapping.Contains(cls.Value[i].StartNode.Key))
                            lsId = cls.Value[i].StartNode.Key;
                        else if (cls.Value[i].NodeMapping as IList != null && cls.Value[i].NodeMapping.Contains(cls.Value[i].EndNode.Key))
                            lsId = cls.Value[i].EndNode.Key;

                        // An element mapped at some other node stays, because it can still lead
                        // out of this junction.
                        if (lsId == cls.Key)
                        {
                            cls.Value.Remove(cls.Value[i]);
                            i--;
                        }
                    }
                }
            }

            // Empty keys are collected first, because removing dictionary entries inside the
            // foreach would throw InvalidOperationException.
            foreach (var cls in prevJunctionElementList)
            {
                if (cls.Value.Count == 0)
                    lstKeys.Add(cls.Key);
            }

            for (int i = 0; i < lstKeys.Count; i++)
            {
                prevJunctionElementList.Remove(lstKeys[i]);
                // Keeps m_curJuncIdLst in step with the dictionary so it lists no junction that
                // has been dropped.
                if (this.m_curJuncIdLst.Contains(lstKeys[i]))
                    this.m_curJuncIdLst.Remove(lstKeys[i]);
            }
        }
        /// <summary>
        /// Deletes only the entries whose lists are empty, using the same collect-then-remove order
        /// to avoid modifying the dictionary while enumerating it.
        /// </summary>
        public void ClearJuncMapLst(Dictionary<int, List<ShearElement>> JunctionElementList)
        {
            var lstKeys = new List<int>();

            foreach (var cls in JunctionElementList)
            {
                if (cls.Value.Count == 0)
                    lstKeys.Add(cls.Key);
            }

            for (int i = 0; i < lstKeys.Count; i++)
            {
                JunctionElementList.Remove(lstKeys[i]);
            }
        }

        /// <summary>
        /// Finds the next cell's start element by walking m_prevJuncIdLst in order and taking the
        /// first element of the first junction still present. It returns null when none remains.
        /// </summary>
        public ShearElement FindNextCellStartElement(Dictionary<int, List<ShearElement>> prevJunctionElementList, int spaceId)
        {
            ShearElement nextElement = null;

            // Must run first: it drops mapped elements and empty junctions, so every remaining
            // entry has at least one element.
            this.CleanMapLst(prevJunctionElementList);
            if (prevJunctionElementList.Count > 0)
            {
                for (int i = 0; i < m_prevJuncIdLst.Count; i++)
                {
                    if (prevJunctionElementList.ContainsKey(m_prevJuncIdLst[i]))
                    {
                        // Index 0 is present because CleanMapLst deleted all empty lists.
                        nextElement = prevJunctionElementList[m_prevJuncIdLst[i]][0];
                        // An element that ends at this junction and is not yet mapped gets its
                        // mapping here before it is returned.
                        if (nextElement.EndNode.Key == m_prevJuncIdLst[i] && nextElement.NodeMapping.Count == 0)
                            this.AddNodeElementMapping(nextElement);
                        return nextElement;
                    }
                }
                return null;
            }
            else
                return null;
        }
        #endregion
    }
}
