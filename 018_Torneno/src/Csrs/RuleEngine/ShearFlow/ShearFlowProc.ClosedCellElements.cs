using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearFlowProc
    {
        #region 폐합단면셀 판별

        /// <summary>
        /// A Cell space의 시작하는 Node와 첫번째 Element, 두번째 Element를 결정하고
        /// 시작하는 Node에서부터 Element를 계산하여 Cell space에 포함되는 Element를 리턴
        /// </summary>
        public void DetermineClosedCellElements(ShearNode nextStartNode, ShearElement curElement, Dictionary<int, List<ShearElement>> curvJunctionElementList, List<ShearElement> remainElements, ClosedCell longSpace, List<ClosedCell> _shearFlowSpaceList)
        {
            // The counter is shared by every recursive call and is not reset here; it is checked
            // at the end of the method against twice the element count to stop a walk that never
            // closes.
            m_recursiveCount++;

            ShearNode startNode = nextStartNode;

            #region 폐합셀 확인
            // With oneCell set, a return to the starting node saves the cell at once, with no
            // orientation check and no junction handling.
            if (startNode.Number == longSpace.CellspaceId && oneCell)
            {
                SaveCell(curElement, remainElements, longSpace, _shearFlowSpaceList);
                return;
            }

            // Once at least one junction has been passed, and this is not the second right-side
            // pass, closing the cell is handed to SaveNormalCell, which also receives the
            // per-junction branch lists.
            if (startNode.Number == longSpace.CellspaceId && m_curJuncIdLst.Count >= 1 && !IsRightSideSecond)
            {
                SaveNormalCell(startNode, curElement, curvJunctionElementList, remainElements, longSpace, _shearFlowSpaceList);
                return;
            }

            // After the two checks above, reaching the start node here means either no junction
            // was met or the second right-side pass is running, so the inner condition holds.
            if (startNode.Number == longSpace.CellspaceId)   // closed cell인 경우
            {
                if (m_curJuncIdLst.Count == 0 || IsRightSideSecond)
                {
                    var bElemResult = false;
                    var bFirstInst = longSpace.ShearElements;
                    // A false result means the collected elements run against the orientation the
                    // cell needs; they are only reversed when no junction was met, and on the
                    // right-side pass the order is kept as walked.
                    bElemResult = DetermineCellOrientation(bFirstInst);

                    if (m_curJuncIdLst.Count == 0 && !bElemResult)
                    {
                        // Both the list order and each element's end nodes are reversed, so
                        // consecutive elements still share a node and the chain stays connected in
                        // the new direction.
                        longSpace.ShearElements.Reverse();

                        //동일 cell space 내의 다른 cell을 찾기 위해 element를 복원한다.
                        for (int i = 0; i < longSpace.ShearElements.Count; i++)
                        {
                            flipNodes(longSpace.ShearElements[i]);
                        }
                    }

                    SaveCell(curElement, remainElements, longSpace, _shearFlowSpaceList);

                    //현재 element를 이용해 만든 cell의 계산이 끝났으므로 더 이상 임시로
                    //등록된 junction node는 필요 없으므로 원상태로 되돌린다
                    ClearJuncMapLst(m_TmpJunctionNodes);

                    //추가 cell을 계산하기 위해 현재까지 나온 cell을 이용해 시작노드를 결정한다.
                    HandleJunctionNodes(startNode, curElement, curvJunctionElementList);

                    // Elements left over after the cell closes are traced as unclosed paths from
                    // this node: the single-junction variant runs only while the start node is
                    // still a temporary junction, and the two-junction variant runs otherwise.
                    if (remainElements.Count > 0 && !IsRightSideSecond)
                    {
                        if (!m_twoJunctionNode && !IsRightSideSecond && m_TmpJunctionNodes.ContainsKey(longSpace.CellspaceId))
                        {
                            TraverseUnclosedPath(startNode, curvJunctionElementList, remainElements, longSpace.CellspaceId);
                            return;
                        }
                        if (m_twoJunctionNode)
                        {
                            TraverseUnclosedPathSecond(startNode, curvJunctionElementList, remainElements, longSpace.CellspaceId);
                        }
                    }
                    else
                    {
                        // This else is also taken when elements remain during the right-side pass;
                        // in both cases that pass ends here by switching IsRightSideSecond off and
                        // marking IsRightSideDone.
                        if (IsRightSideSecond)
                        {
                            IsRightSideSecond = false;
                            IsRightSideDone = true;
                        }
                    }

                    return;
                }
            }
            #endregion

            // The walk has come back to the first junction it passed rather than to the cell's
            // start, so the elements before that junction form a branch that hangs off the loop.
            if (m_curJuncIdLst.Count != 0 && startNode.Number == m_curJuncIdLst[0])
            {
                IsLeftSideTriangle = true;
                // The element stored with the first junction is the one the walk arrived by. For
                // example, if its index is 2, elements 0, 1 and 2 lead from the start node to the
                // junction; they move to the unclosed path, and the cell keeps element 3 onward.
                var index = longSpace.ShearElements.FindIndex(p => ReferenceEquals(p, m_curJuncElementLst[0]));
                var unClosedPath = new DeterminateShearFlowPath();

                // Each branch element is marked for positive flow, loses its cell links and has
                // its nodes flipped before it is added to the path with Flag -1.
                for (int i = 0; i < index + 1; i++)
                {
                    unClosedPath.ParentCellspaceId = longSpace.CellspaceId;
                    unClosedPath.CellspaceId = longSpace.CellspaceId;

                    longSpace.ShearElements[i].SetIsPositiveSF(true);
                    longSpace.ShearElements[i].LinkNeighborCellspaces.Clear();
                    flipNodes(longSpace.ShearElements[i]);
                    unClosedPath.ShearElements.Add(longSpace.ShearElements[i]);
                    unClosedPath.Flag = -1;
                }
                // Reversing the list after the node flips makes the path run from the junction
                // back toward the old start node.
                unClosedPath.ShearElements.Reverse();
                UnClosedDeterminatePath.Add(unClosedPath);

                // The branch's first element is still at index 0 before RemoveRange; its positive
                // flag is cleared, its shear flow is zeroed and its BackwardNode (taken after the
                // flip) is unlocked.
                longSpace.ShearElements[0].SetIsPositiveSF(false);
                longSpace.ShearElements[0].BackwardNode.IsLocked = false;

                longSpace.ShearElements[0].SetShearFlow(0);

                // What is left in the cell is only the loop that starts and ends at the junction.
                longSpace.ShearElements.RemoveRange(0, index + 1);

                #region Two Jun.

                #region 두번 body junction을 만날 경우
                // With a single junction the remaining loop is the cell itself; the junction's
                // temporary branch list is emptied so it is not offered again, and the loop is
                // oriented and saved.
                if (m_curJuncIdLst.Count == 1)
                {
                    if (m_TmpJunctionNodes.ContainsKey(startNode.Number))
                    {
                        m_TmpJunctionNodes[startNode.Number].Clear();
                    }

                    bool bResult = false;

                    var tmp = longSpace.ShearElements;
                    bResult = DetermineCellOrientation(tmp);

                    if (!bResult)
                    {
                        longSpace.ShearElements.Reverse();

                        //동일 cell space 내의 다른 cell을 찾기 위해 element를 복원한다.
                        for (int i = 0; i < longSpace.ShearElements.Count; i++)
                        {
                            flipNodes(longSpace.ShearElements[i]);
                        }
                    }
                    SaveCell(curElement, remainElements, longSpace, _shearFlowSpaceList);
                    return;
                }
                else if (m_curJuncIdLst.Count > 1) // multi junc
                {
                    // With several junctions the loop is not saved now: its elements go back to
                    // the remaining pool, and junction state is reset so that the next pass starts
                    // at this node.
                    longSpace.CurrentJunctionNodeID = startNode.Number;

                    // The last element of the loop is the one that arrived back at this junction,
                    // and it becomes the only branch registered for the node on the next pass.
                    var firstBranch = longSpace.ShearElements[longSpace.ShearElements.Count - 1];
                    firstBranch.LinkNeighborCellspaces.Add(longSpace.ID);

                    for (int i = 0; i < longSpace.ShearElements.Count; i++)
                    {
                        longSpace.ShearElements[i].SetIsPositiveSF(false);

                        longSpace.ShearElements[i].LinkNeighborCellspaces.Clear();
                        flipNodes(longSpace.ShearElements[i]);

                        remainElements.Add(longSpace.ShearElements[i]);
                    }

                    for (int i = 0; i < m_curJuncIdLst.Count; i++)
                    {
                        // The full branch list is copied so that later removals from the temporary
                        // map do not change m_shearJunctionNodes.
                        var backupList = new List<ShearElement>(m_shearJunctionNodes[m_curJuncIdLst[i]]);

                        if (m_TmpJunctionNodes.ContainsKey(m_curJuncIdLst[i]))
                        {
                            m_TmpJunctionNodes[m_curJuncIdLst[i]] = backupList;
                        }
                        else
                        {
                            m_TmpJunctionNodes.Add(m_curJuncIdLst[i], backupList);
                        }
                    }

                    if (m_TmpJunctionNodes.ContainsKey(startNode.Number))
                    {
                        m_TmpJunctionNodes[startNode.Number].Clear();
                    }

                    // Junction state from the pass just abandoned is dropped and reseeded with
                    // this node alone, mapped to firstBranch.
                    curvJunctionElementList.Clear();
                    m_curJuncIdLst.Clear();

                    var firstbranchList = new List<ShearElement>();
                    firstbranchList.Add(firstBranch);
                    curvJunctionElementList.Add(startNode.Number, firstbranchList);

                    if (m_TmpJunctionNodes.ContainsKey(startNode.Number))
                    {
                        m_TmpJunctionNodes[startNode.Number] = new List<ShearElement>(firstbranchList);
                    }
                    else
                    {
                        m_TmpJunctionNodes.Add(startNode.Number, new List<ShearElement>(firstbranchList));
                    }

                    m_curJuncIdLst.Add(startNode.Number);
                    // No cell was saved on this pass, so m_SpaceId is stepped back by one.
                    m_SpaceId--;
                    return;
                }
                #endregion
                #endregion
            }

            #region Determine next element

            var juncNodeId = startNode.Number;
            ShearElement nextElement = null;
            if (m_shearJunctionNodes.ContainsKey(juncNodeId))
            {
                // The element the walk arrived by is taken out of this junction's temporary list
                // so it is not picked again as a way out.
                if (m_TmpJunctionNodes.ContainsKey(juncNodeId) && m_TmpJunctionNodes[juncNodeId].Contains(curElement))
                {
                    m_TmpJunctionNodes[juncNodeId].Remove(curElement);
                }

                ClearJuncMapLst(m_TmpJunctionNodes);

                // The junction and its arrival element are recorded in matching positions; entry 0
                // of the element list is used above to find where the hanging branch ends.
                m_curJuncIdLst.Add(juncNodeId);
                m_curJuncElementLst.Add(curElement);

                // On the first visit to a junction that has temporary branches, a copy of them
                // becomes its entry in the per-walk branch map.
                if (!curvJunctionElementList.ContainsKey(juncNodeId) && m_TmpJunctionNodes.Keys.Contains(juncNodeId))
                {
                    var tmp = new List<ShearElement>(m_TmpJunctionNodes[juncNodeId]);
                    curvJunctionElementList.Add(juncNodeId, tmp);
                }

                //임시로 등록된 junction node ValidateInfo commit
                if (curvJunctionElementList.ContainsKey(juncNodeId) && curvJunctionElementList[juncNodeId].Contains(curElement))
                {
                    curvJunctionElementList[juncNodeId].Remove(curElement);
                }

                if (m_shearJunctionNodes[juncNodeId].Count > 0)
                {
                    // The next element is chosen among all elements at the junction, relative to
                    // the one the walk arrived by.
                    nextElement = DetermineClockWiseElement(juncNodeId, curElement, m_shearJunctionNodes[juncNodeId]);

                    // Picking an element already in the cell means the walk would run in a circle
                    // without closing at the start node, so an exception ends it.
                    if (longSpace.ShearElements.Contains(nextElement))
                    {
                        Exception e = new Exception();
                        if (e.Data.Contains("UserMessage"))
                        {
                            e.Data["UserMessage"] = "DetermineClosedCellElements";
                            throw e;
                        }
                        else
                        {
                            throw e;
                        }
                    }

                    // A null result means the junction offers no way on, and the walk so far is
                    // stored as a dead-end path below.
                    if ((object)nextElement != null)
                    {
                        nextElement.LinkNeighborCellspaces.Add(longSpace.ID);

                        longSpace.ShearElements.Add(nextElement);

                        if (curvJunctionElementList.ContainsKey(juncNodeId) && curvJunctionElementList[juncNodeId].Contains(nextElement))
                        {
                            curvJunctionElementList[juncNodeId].Remove(nextElement);
                        }
                        if (m_TmpJunctionNodes.ContainsKey(juncNodeId) && m_TmpJunctionNodes[juncNodeId].Contains(nextElement))
                        {
                            m_TmpJunctionNodes[juncNodeId].Remove(nextElement);
                        }

                        // The walk moves to whichever end of the chosen element is not the
                        // junction it left from.
                        if (nextElement.BackwardNode.Number == juncNodeId)
                        {
                            juncNodeId = nextElement.ForwardNode.Number;
                            nextStartNode = nextElement.ForwardNode;
                        }
                        else
                        {
                            juncNodeId = nextElement.BackwardNode.Number;
                            nextStartNode = nextElement.BackwardNode;
                        }

                        if (remainElements.Contains(nextElement))
                        {
                            remainElements.Remove(nextElement);
                        }
                    }
                    else
                    {
                        // Dead end: the walked elements are flipped, marked positive and reversed,
                        // then stored with Flag -2, IDs of -1 and IsBody set; the path keeps the
                        // same list object as longSpace.
                        DeterminateShearFlowPath unClosedPath = new DeterminateShearFlowPath();
                        unClosedPath.ParentCellspaceId = -1;
                        unClosedPath.CellspaceId = -1;

                        unClosedPath.Flag = -2;

                        for (int i = 0; i < longSpace.ShearElements.Count; i++)
                        {
                            flipNodes(longSpace.ShearElements[i]);
                            longSpace.ShearElements[i].SetIsPositiveSF(true);
                        }
                        longSpace.ShearElements.Reverse();

                        unClosedPath.ShearElements = longSpace.ShearElements;

                        unClosedPath.IsBody = true;
                        UnClosedDeterminatePath.Add(unClosedPath);

                        return;
                    }

                }
            }
            else
            {
                List<ShearElement> tmpList;
                // At a node that is not a junction, the candidates are a shallow copy of all
                // elements.
                tmpList = m_shearElementLst.Select(s => s).ToList();

                if (tmpList.Count > 0)
                {
                    nextElement = FindStartElementFromNode(nextStartNode, tmpList, longSpace.CellspaceId);

                    if (longSpace.ShearElements.Contains(nextElement))
                    {
                        Exception e = new Exception();
                        if (e.Data.Contains("UserMessage"))
                        {
                            e.Data["UserMessage"] = "DetermineClosedCellElements";
                            throw e;
                        }
                        else
                        {
                            throw e;
                        }
                    }
                }

                // A null result or an element with ID 0 is treated as no way on.
                if ((object)nextElement != null && nextElement.ID != 0)
                {
                    nextElement.LinkNeighborCellspaces.Add(longSpace.ID);
                    longSpace.ShearElements.Add(nextElement);
                }
                else
                {
                    DeterminateShearFlowPath unClosedPath = new DeterminateShearFlowPath();
                    unClosedPath.ParentCellspaceId = -1;
                    unClosedPath.CellspaceId = -1;

                    unClosedPath.Flag = -2;

                    for (int i = 0; i < longSpace.ShearElements.Count; i++)
                    {
                        flipNodes(longSpace.ShearElements[i]);
                        longSpace.ShearElements[i].SetIsPositiveSF(true);
                    }
                    longSpace.ShearElements.Reverse();

                    unClosedPath.ShearElements = longSpace.ShearElements;

                    unClosedPath.IsBody = true;
                    UnClosedDeterminatePath.Add(unClosedPath);

                    return;
                }

                // The far end of the element is whichever node differs from the current one.
                if (nextElement.BackwardNode.Number != nextStartNode.Number)
                {
                    nextStartNode = nextElement.BackwardNode;
                }
                else
                {
                    nextStartNode = nextElement.ForwardNode;
                }

                if (remainElements.Contains(nextElement))
                {
                    remainElements.Remove(nextElement);
                }

                // Plain nodes are followed in this loop, with no recursion for each element, until
                // a junction or the cell's start node is reached; nextElement is then the last
                // element added and becomes curElement for the next call.
                while (!m_shearJunctionNodes.ContainsKey(nextStartNode.Number) && nextStartNode.Number != longSpace.CellspaceId)
                {
                    tmpList = m_shearElementLst.Select(s => s).ToList();

                    nextElement = FindStartElementFromNode(nextStartNode, tmpList, longSpace.CellspaceId);

                    if (longSpace.ShearElements.Contains(nextElement))
                    {
                        Exception e = new Exception();
                        if (e.Data.Contains("UserMessage"))
                        {
                            e.Data["UserMessage"] = "DetermineClosedCellElements";
                            throw e;
                        }
                        else
                        {
                            throw e;
                        }
                    }

                    if ((object)nextElement != null && nextElement.ID !=0)
                    {
                        nextElement.LinkNeighborCellspaces.Add(longSpace.ID);
                        longSpace.ShearElements.Add(nextElement);
                    }
                    else
                    {
                        DeterminateShearFlowPath unClosedPath = new DeterminateShearFlowPath();
                        unClosedPath.ParentCellspaceId = -1;
                        unClosedPath.CellspaceId = -1;

                        unClosedPath.Flag = -2;
                        
                        for (int i = 0; i < longSpace.ShearElements.Count; i++)
                        {
                            flipNodes(longSpace.ShearElements[i]);
                            longSpace.ShearElements[i].SetIsPositiveSF(true);
                        }
                        longSpace.ShearElements.Reverse();

                        unClosedPath.ShearElements = longSpace.ShearElements;

                        unClosedPath.IsBody = true;
                        UnClosedDeterminatePath.Add(unClosedPath);
                        return;
                    }
                    if (nextElement.BackwardNode.Number != nextStartNode.Number)
                    {
                        nextStartNode = nextElement.BackwardNode;
                    }
                    else
                    {
                        nextStartNode = nextElement.ForwardNode;
                    }

                    if (remainElements.Contains(nextElement))
                    {
                        remainElements.Remove(nextElement);
                    }
                }
            }
            #endregion

            // The limit is twice the element count. With 10 elements, the call that takes the
            // counter to 20 throws when it reaches this point without having closed.
            if (m_recursiveCount < (m_shearElementLst.Count)*2)
            {
                // A null or ID-0 element ends the walk without saving anything; this happens, for
                // example, when a junction's branch list is empty.
                if ((object)nextElement != null && nextElement.ID != 0)
                {
                    DetermineClosedCellElements(nextStartNode, nextElement, curvJunctionElementList, remainElements, longSpace, _shearFlowSpaceList);
                }
            }
            else
            {
                Exception e = new Exception();
                if (e.Data.Contains("UserMessage"))
                {
                    e.Data["UserMessage"] = "DetermineClosedCellElements";
                    throw e;
                }
                else
                {
                    throw e;
                }
            }
        }

        #endregion
    }
}
