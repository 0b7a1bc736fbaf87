/*
 * Splits the section's shear elements into closed cells, then works out each cell's winding.
 * ShearFlowSpaceIdentification copies the element list and passes it to CreateClosedCells, which
 * seeds NextClosedCells with an empty junction map. NextClosedCells picks a start segment, lets
 * DetermineClosedCellElements trace one cell from it, then calls itself with the junctions that
 * trace recorded, using up the copied list as it goes. The finished cells become ShearSpaceModel
 * entries, which ClosedCellIdentification must run after, since it reads them. Much of the
 * traversal state lives in shared fields (m_SpaceId, the junction id lists, m_TmpJunctionNodes and
 * the IsClosed/IsRightSide flags), so the order of the recursive calls matters.
 */
using Csrs.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearFlowProc
    {
        /// <summary>
        /// Builds at most one cell per call, then recurses for the next. Recursion ends when no
        /// elements remain, when no start segment is found, or at the early returns of the
        /// inner-cell branch. Every call that gets past the empty check advances m_SpaceId, even
        /// when it ends up building nothing.
        /// </summary>
        public void NextClosedCells(Dictionary<int, List<ShearElement>> prevJunctionElementList,
            List<ShearElement> remainElements, List<ClosedCell> _shearFlowSpaceList)
        {
            // Nothing left to assign, so the recursion stops here without touching m_SpaceId.
            if (remainElements.Count == 0)
            {
                return;
            }

            m_SpaceId++;
            var _shearFlowSpace = new ClosedCell(m_SpaceId, 0);

            ShearElement structuredStartSegment = null;
            List<ShearElement> filterdReamins = new List<ShearElement>();
            ShearNode determineStartNode = null;

            // Counts junctions whose lists still hold pending elements. When every list is empty,
            // the map and the current id list are cleared, so the choice below falls through to
            // the cases keyed on Count == 0. Example: {4: [], 9: []} gives 0 and is emptied, while
            // {4: [e], 9: []} gives 1 and is kept whole.
            var junctionElementsCount = prevJunctionElementList.Where(node => node.Value.Count > 0).Select((node) => node.Key).ToList().Count;
            if (junctionElementsCount == 0)
            {
                prevJunctionElementList.Clear();
                m_curJuncIdLst.Clear();
            }

            //삼각형은 m_shearNodeJunctionNodes Dictionary 가 Node를 3개 가짐, intersection node의 갯수를 가짐
            if (prevJunctionElementList.Count == 0 && _shearFlowSpaceList.Count == 0) //Start 
            {
                // First cell only: with no junctions and no cells yet, the walk starts at
                // m_minShearNode.
                determineStartNode = m_minShearNode;
                structuredStartSegment = FindStartElementFromNode(determineStartNode, remainElements, _shearFlowSpace.TouchPoints);
                // Flipping makes the segment leave the start node, so the trace below continues
                // from its EndNode.
                if (structuredStartSegment.EndNode.Id == determineStartNode.Id)
                {
                    flipNodes_force(structuredStartSegment);
                }
            }
            else if (m_twoJunctionNode) //삼각형 형태  2nd cell, 3rd cell ~ end
            {
                //m_shearNodeJunctionNodes 의 2개 key 중 큰 key 값을 가지는 element를 시작으로 shearFlow 방향을 정해야 한다.
                int keyValue = m_shearJunctionNodes.Keys.ToList()[1];
                // Index 1 is the second key in the dictionary's enumeration order; the node map
                // turns that id into the node the next cell starts from.
                determineStartNode = m_ShearNodeMap[keyValue];
                structuredStartSegment = FindStartElementFromNode(determineStartNode, remainElements, _shearFlowSpace.TouchPoints);
            }
            else if (prevJunctionElementList.Count > 1 && IsRightSideFirst) // 오른쪽 부터 shearFlow Space결정
            {
                // Count > 0인 junction element가 3개 이상이어야한다. 오른쪽부터 determin해야하므로 2번째 Junction element list 가 start가 된다.
                SlitNodeFinder slitNodeFinder = new SlitNodeFinder();
                if (prevJunctionElementList.Count > 1)
                {
                    // m_prevJuncIdLst holds the junction ids recorded by the previous call's
                    // trace, copied near the end of that call.
                    int keyValue = m_prevJuncIdLst[1];
                    //Queue 구조이므로 구조적으로 첫번째 만나는 element로  부터 shearFlow 방향을 정해야 한다.
                    structuredStartSegment = prevJunctionElementList[keyValue][0];
                    // Flip so the segment leaves the junction node instead of ending at it.
                    if (structuredStartSegment.EndNode.Id == keyValue)
                    {
                        flipNodes_force(structuredStartSegment);
                    }
                }
                else { Exception e = new Exception(); throw e; }
                //맨처음 x++로 이동하므로 한칸 뒤로 간다.

                _shearFlowSpaceList[m_SpaceId - 2].Elements[0].IsClosed = false;
                // m_SpaceId was already incremented for the new cell, so m_SpaceId - 2 is the list
                // index of the cell whose id is one below it, as long as ids start at 1 and cells
                // are stored in id order. Its first element loses its closed and checked marks
                // before the list is rotated.
                _shearFlowSpaceList[m_SpaceId - 2].Elements[0].StartNode.IsCheck = false;
                _shearFlowSpaceList[m_SpaceId - 2].Elements[0].vectorSum = 0;

                // The first junction id of the current trace becomes the slit node, and index
                // points at the first element of that cell that ends there.
                slitNodeFinder.newSlitNodeId = m_curJuncIdLst[0];
                int index = _shearFlowSpaceList[m_SpaceId - 2].Elements.FindIndex(slitNodeFinder.IsEndAtSlitNode);//새로운 SlitNode index
                List<ShearElement> tmpResult = new List<ShearElement>();
                // Rotates the cell's element list so it begins at the element found: the first
                // index elements are copied out, removed from the front and appended at the back.
                // Example: [a, b, c, d] with index 2 becomes [c, d, a, b], keeping the order
                // around the loop.
                for (int i = 0; i < index; i++)
                {
                    tmpResult.Add(_shearFlowSpaceList[m_SpaceId - 2].Elements[i]);

                }
                _shearFlowSpaceList[m_SpaceId - 2].Elements.RemoveRange(0, index);
                _shearFlowSpaceList[m_SpaceId - 2].Elements.AddRange(tmpResult);

                // The new first element takes the closed mark, and its StartNode takes IsCheck,
                // the node flag IdentifyCellOrientation prefers when choosing where a cell's walk
                // begins.
                _shearFlowSpaceList[m_SpaceId - 2].Elements[0].IsClosed = true;
                _shearFlowSpaceList[m_SpaceId - 2].Elements[0].StartNode.IsCheck = true;
                _shearFlowSpaceList[m_SpaceId - 2].Elements[0].vectorSum = 0;
                if (remainElements.Count > 0)
                {
                    // Hands the rotated cell's new start node, the junction map and the cell's
                    // touch points to TraverseTwoJunctionPath while elements remain.
                    TraverseTwoJunctionPath(_shearFlowSpaceList[m_SpaceId - 2].Elements[0].StartNode, prevJunctionElementList, remainElements, _shearFlowSpaceList[m_SpaceId - 2].TouchPoints);
                }
                // The right-side pass runs once. IsRightSideFirst is cleared here and is only set
                // again in the inner-cell branch below.
                IsRightSideSecond = true;
                IsRightSideFirst = false;
            }
            else if (prevJunctionElementList.Count > 0)
            {
                // General case: junctions from the previous trace remain, and
                // FindNextCellStartElement picks the next cell's segment from them.
                structuredStartSegment = FindNextCellStartElement(prevJunctionElementList, _shearFlowSpace.TouchPoints);
            }
            else if (prevJunctionElementList.Count == 0 && IsSavedStartElement)
            {
                // No junctions are left but a start element was saved earlier, so it is reused as
                // is, without flipping.
                structuredStartSegment = m_savedStartElement;
            }
            else
            {
                if (IsClosed == true) //closed cell
                {
                    // Closed-cell mode cleans the temporary junction map first, then searches from
                    // the right side. The chosen segment is taken out of the junction list at
                    // whichever end it touches.
                    CleanMapLst(m_TmpJunctionNodes);
                    structuredStartSegment = FindRightSideStartElementFirst(remainElements, _shearFlowSpace.TouchPoints, filterdReamins);
                    if (m_TmpJunctionNodes.ContainsKey(structuredStartSegment.StartNode.Id))
                    {
                        if (m_TmpJunctionNodes[structuredStartSegment.StartNode.Id].Contains(structuredStartSegment))
                        {
                            m_TmpJunctionNodes[structuredStartSegment.StartNode.Id].Remove(structuredStartSegment);
                        }
                    }
                    else if (m_TmpJunctionNodes.ContainsKey(structuredStartSegment.EndNode.Id))
                    {
                        if (m_TmpJunctionNodes[structuredStartSegment.EndNode.Id].Contains(structuredStartSegment))
                        {
                            m_TmpJunctionNodes[structuredStartSegment.EndNode.Id].Remove(structuredStartSegment);
                        }
                        // The segment matched at its end node, so it is flipped to start from that
                        // junction.
                        flipNodes_force(structuredStartSegment);
                    }
                }
                else //inner cells - after closed first
                {
                    // Inner cells start from junctions saved by an earlier cell. Every return in
                    // this branch ends the whole recursion and leaves whatever is still in
                    // remainElements unassigned.
                    if (UnClosedDeterminatePath.Count > 0) //UnClosedDeterminatePath
                    {
                        // determine 라면 더이상 진행하지 않는다.
                        return;
                    }
                    else if (SavedPrevJunctionElementList.Count > 0)
                    {
                        // Drops used elements and emptied junctions from the saved map. A new
                        // start segment is taken from it only if something is left and no
                        // right-side pass is active. Setting IsRightSideFirst then lets the next
                        // call take the right-side branch above.
                        RemoveUsedElement(SavedPrevJunctionElementList);
                        ClearJuncMapLst(SavedPrevJunctionElementList);
                        if (SavedPrevJunctionElementList.Count > 0 && !IsRightSideFirst)
                        {
                            structuredStartSegment = FindNewStartElement();
                            if (remainElements.Contains(structuredStartSegment))
                            {
                                remainElements.Remove(structuredStartSegment);
                            }

                            IsRightSideFirst = true;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }

                    if (m_TmpJunctionNodes.ContainsKey(structuredStartSegment.StartNode.Id))
                    {
                        if (m_TmpJunctionNodes[structuredStartSegment.StartNode.Id].Contains(structuredStartSegment))
                        {
                            m_TmpJunctionNodes[structuredStartSegment.StartNode.Id].Remove(structuredStartSegment);
                        }
                    }
                }
            }

            // A null start segment ends the recursion without adding a cell.
            if (structuredStartSegment != null)
            {
                // Removes the start segment from its start node's pending junction list, so that
                // list no longer holds it.
                if (m_TmpJunctionNodes.ContainsKey(structuredStartSegment.StartNode.Id))
                {
                    if (m_TmpJunctionNodes[structuredStartSegment.StartNode.Id].Contains(structuredStartSegment))
                    {
                        m_TmpJunctionNodes[structuredStartSegment.StartNode.Id].Remove(structuredStartSegment);
                    }
                }
                _shearFlowSpace.StartNodeId = structuredStartSegment.StartNode.Id;

                var _closedCellTempJunctionIDs = new Dictionary<int, List<ShearElement>>();
                // The current junction lists are emptied here and refilled by the trace.
                // m_curJuncIdLst is copied to m_prevJuncIdLst afterwards for the next call.
                m_curJuncIdLst.Clear();
                m_curJuncElementLst.Clear();

                // A start segment already present in the cell aborts the search with an exception.
                if (_shearFlowSpace.Elements.Contains(structuredStartSegment))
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

                // Each cell a segment joins appends one entry to its ConnectedCells, so a wall
                // shared by two cells ends up with two entries; ClosedCellIdentification checks
                // that count.
                structuredStartSegment.ConnectedCells.Add(_shearFlowSpace.TouchPoints);
                _shearFlowSpace.Elements.Add(structuredStartSegment);
                if (remainElements.Contains(structuredStartSegment))
                {
                    remainElements.Remove(structuredStartSegment);
                }

                // Traces the rest of the cell from the segment's end node. The junctions it
                // records in the temporary map become the next call's prevJunctionElementList.
                DetermineClosedCellElements(structuredStartSegment.EndNode, structuredStartSegment, _closedCellTempJunctionIDs, remainElements, _shearFlowSpace, _shearFlowSpaceList);
                // This is a new dictionary, so clearing its entries leaves the temporary map
                // intact, though the lists inside are shared.
                prevJunctionElementList = new Dictionary<int, List<ShearElement>>(_closedCellTempJunctionIDs);
                ClearJuncMapLst(prevJunctionElementList);
                // GetDeterminatePathInitialElement곳에서 나머지 prevNodeJunctions을 비교후 남은 것이 2개 이상일 때 SavedPrevJunctionElement에 넣는 기준을 0보다 큼 보다는 2개 이상일 때 SavedPrevJunctionElement에 저장 하자.
                //UnClosedDeterminate을 3개 이상의 Elment가 남았을 때 시작
                if ((prevJunctionElementList.Count > 2 && _shearFlowSpace.TouchPoints != 1) || (_shearFlowSpace.TouchPoints == 1 && prevJunctionElementList.Count > 3))
                {
                    // Saved only when enough junctions remain: more than 2, or more than 3 when
                    // the cell has exactly one touch point. Example: 3 junctions with TouchPoints
                    // 0 are saved, while 3 junctions with TouchPoints 1 are not.
                    SavedPrevJunctionElementList = new Dictionary<int, List<ShearElement>>(prevJunctionElementList);
                }

                m_prevJuncIdLst = new List<int>(m_curJuncIdLst);
                if (_shearFlowSpaceList.Count == 0)
                {
                    Exception e = new Exception();
                    if (e.Data.Contains("UserMessage"))
                    {
                        e.Data["UserMessage"] = "Cannot Determine Closed cell elements";
                        throw e;
                    }
                }

                // Junction point들 처리가 완료된 후 m_curJuncIdLst를 m_prevJuncIdLst에 카피하고 Shear space Element의 prevJuncitons의 elements 개수가 2개보다 크면 SavedPrevJunctionElement에 저장 한다.
                if (!m_TmpJunctionNodes.ContainsKey(_shearFlowSpace.StartNodeId) || m_TmpJunctionNodes[_shearFlowSpace.StartNodeId].Count == 0)
                {
                    // When the new cell's start node has no pending junction elements, an active
                    // right-side pass ends and later calls use closed-cell mode.
                    if (IsRightSideFirst)
                    {
                        IsRightSideFirst = false;
                        IsClosed = true;
                    }
                }

                // Recursive 함수 시작
                NextClosedCells(prevJunctionElementList, remainElements, _shearFlowSpaceList);
            }
        }

        public void CreateClosedCells(Dictionary<string, ShearNode> shearNodeList, List<ShearElement> shearElementList, List<ClosedCell> _shearFlowSpaceList)
        {
            try
            {
                var _closedCellTempJunctionIDs = new Dictionary<int, List<ShearElement>>();

                // Starts with an empty junction map. Together with the empty cell list from
                // ShearFlowSpaceIdentification, this sends the first call into the start branch.
                NextClosedCells(_closedCellTempJunctionIDs, shearElementList, _shearFlowSpaceList);
            }
            catch (Exception ex)
            {

                // Appends "->CreateClosedCells" to an existing UserMessage, or adds a default
                // message when none exists, then rethrows.
                if (ex.Data.Contains("UserMessage"))
                {
                    ex.Data["UserMessage"] = ex.Data["UserMessage"]?.ToString() + "->CreateClosedCells";
                }
                else
                {
                    ex.Data.Add("UserMessage", "An error occurred while trying to call CreateClosedCells.");
                }
                throw ex;
            }
        }

        public void ShearFlowSpaceIdentification()
        {
            try
            {
                // The model list is replaced on every run, while m_shearSpaceIDLst is only
                // appended to here.
                m_sectionModel.ShearSpaceModelIDLst = new List<ShearSpaceModel>();
                List<ClosedCell> closedSegmentList = new List<ClosedCell>();
                // The recursion removes elements from the list it is given, so it works on a copy
                // and m_shearElementLst keeps every element.
                var xalShearElements = m_shearElementLst.ToList();

                CreateClosedCells(m_sectionModel.m_gloablShearNodeList, xalShearElements, closedSegmentList);
                // The closed cells are the ones the indeterminate flow is solved for.
                m_sectionModel.SpaceLst = closedSegmentList;

                ShearSpaceModel space;
                foreach (var item in closedSegmentList)
                {
                    // Each cell becomes a ShearSpaceModel that carries its touch points, its slit
                    // node and the element ids gathered by AttachedElementCollector.
                    AttachedElementCollector attElements = new AttachedElementCollector();
                    attElements._attacheElemIDLst = new List<int>();
                    item.Elements.ForEach(attElements.AddAttachedElementId);
                    ShearSpaceModel shrSpace = new ShearSpaceModel();
                    shrSpace.TouchPoints = item.TouchPoints;
                    shrSpace.AttachedElementIDLst = attElements._attacheElemIDLst;
                    space = shrSpace;
                    space.SlitNode = item.SlitNode;
                    m_shearSpaceIDLst.Add(space);
                    m_sectionModel.ShearSpaceModelIDLst.Add(space);
                }

            }
            catch (Exception ex)
            {
                var userMessage = "";
                // The frame suffix is added once per frame: m_recursiveD resets when the frame
                // changes and is set after the first message. Example: the first failure in frame
                // 7 appends "-->ShearFlowSpaceIdentification frame = 7", and a second failure in
                // frame 7 appends an empty string.
                if (m_sectionModel.Frame != m_recursiceFrameNumber)
                {
                    m_recursiveD = false;
                    m_recursiceFrameNumber = m_sectionModel.Frame;
                }

                if (!m_recursiveD)
                {
                    userMessage = "-->ShearFlowSpaceIdentification frame = " + m_sectionModel.Frame.ToString();
                    m_recursiveD = true;
                }

                if (ex.Data.Contains("UserMessage"))
                {
                    ex.Data["UserMessage"] = ex.Data["UserMessage"]?.ToString() + userMessage;
                }
                else
                {
                    ex.Data.Add("UserMessage", userMessage);
                }
                throw ex;
            }
        }

        public void ClosedCellIdentification()
        {
            try
            {
                // Orientation is set first, from the elements that OrientationItem matches to each
                // space.
                IdentifyCellOrientation();
                foreach (var item in m_sectionModel.ShearSpaceModelIDLst)
                {
                    SpaceElementFilter space = new SpaceElementFilter();
                    space.space = item;
                    // Collects every element that SpaceElementFilter places in this space.
                    List<ShearElement> segList = m_shearElementLst.FindAll(space.IsInSpace);
                    if (segList != null)
                    {
                        if (segList.Count() != 0)
                        {
                            // A space whose elements all belong to two cells is rejected with an
                            // exception. The Count check keeps an empty list out, since All
                            // returns true when there are no elements.
                            if (segList.All((ShearElement p) => p.ConnectedCells.Count == 2))
                            {
                                Exception ee = new Exception();
                                throw ee;
                            }

                            // Adds only ids not already listed, so this pass creates no duplicates
                            // in AttachedElementIDLst.
                            foreach (var seg in segList)
                            {
                                if (!space.space.AttachedElementIDLst.Contains(seg.Id))
                                { space.space.AttachedElementIDLst.Add(seg.Id); }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.Data.Contains("UserMessage"))
                {
                    ex.Data["UserMessage"] = ex.Data["UserMessage"]?.ToString() + "->ClosedCellIdentification";
                }
                else
                {
                    ex.Data.Add("UserMessage", "An error occurred while trying to call ClosedCellIdentification.");
                }
                throw ex;
            }
        }

        /// <summary>
        /// Walks each space's elements node to node around its loop, then sets CW from the sign of
        /// the shoelace sum over the nodes' Y and Z coordinates. Spaces with no element flagged
        /// IsCheck keep their CW value.
        /// </summary>
        private void IdentifyCellOrientation()
        {
            //SegDic에서 시계,반시계 방향 확인
            foreach (var item in m_sectionModel.ShearSpaceModelIDLst)
            {
                OrientationItem findList = new OrientationItem();
                findList.SpaceModel = item;
                ElementAtOtherNodeFilter otherList = new ElementAtOtherNodeFilter();
                List<ShearNode> nodeOrder = new List<ShearNode>();
                otherList._othernode = null;
                double result = 0.0;
                var order = m_shearElementLst.FindAll(findList.IsItemInSpace);
                // The walk starts at the first element flagged IsCheck, from whichever end is
                // checked, trying StartNode first.
                otherList._startElement = order.FirstOrDefault((x) => x.IsCheck);
                if (otherList._startElement != null)
                {
                    ShearNode firstNode = otherList._startElement.StartNode.IsCheck ? otherList._startElement.StartNode : otherList._startElement.EndNode;
                    otherList._othernode = firstNode;
                    nodeOrder.Add(otherList._othernode);
                    while (otherList._startElement != null)
                    {
                        // Steps to the element's other end and records it, then looks up the next
                        // element from that node. The loop ends on returning to the first node or
                        // when no element connects.
                        otherList._othernode = (otherList._othernode.Id == otherList._startElement.StartNode.Id ? otherList._startElement.EndNode : otherList._startElement.StartNode);
                        nodeOrder.Add(otherList._othernode);
                        otherList._startElement = order.FirstOrDefault(otherList.IsConnectedToOtherNode);
                        if (otherList._othernode.Id == firstNode.Id)
                        {
                            break;
                        }
                    }
                    // Shoelace sum: each node pairs with the next, and the last wraps round to the
                    // first. A closed walk lists the first node twice, which only adds a zero
                    // term. Example: (0,0),(1,0),(1,1),(0,1),(0,0) in (Y,Z) sums to 2, which is
                    // twice the area.
                    for (int i = 0; i < nodeOrder.Count; i++)
                    {
                        int end = (nodeOrder.Count - 1 == i ? 0 : i + 1);
                        result += nodeOrder[i].Y * nodeOrder[end].Z - nodeOrder[end].Y * nodeOrder[i].Z;
                    }
                    // A negative sum sets CW false, and zero or positive sets it true, so the
                    // square above gets CW true.
                    if (result < 0.0)
                    {
                        item.CW = false;
                    }
                    else
                    {
                        item.CW = true;
                    }
                }
            }
        }


    }
}
