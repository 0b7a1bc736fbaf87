/*
 * Builds open (unclosed) shear-flow paths by walking chains of ShearElements from node to node.
 * Each walk starts from the first element listed under a node in m_TmpJunctionNodes. It turns
 * every element with flipNodes so its StartNode is the current node, flags it with UserData1,
 * appends it to a new DeterminateShearFlowPath and moves on to its EndNode. A walk stops at a key
 * of m_shearJunctionNodes, or, in TraverseTwoJunctionPath, at a node lying on Y = 0. Finished
 * paths are stored in UnClosedDeterminatePath. The walks consume the shared remainElements list
 * and leave results in fields such as m_savedStartElement, m_finalElement and the current-junction
 * lists.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearFlowProc
    {
        /// <summary>
        /// Walks one open path from EndNode to the next shear junction. If that junction still has
        /// pending elements in m_TmpJunctionNodes, it continues along the element
        /// DetermineClockWiseElement picks and saves another element there as a later start point.
        /// Every element picked is expected to exist: a FirstOrDefault that finds nothing makes the
        /// following dereference throw.
        /// </summary>
        public void TraverseUnclosedPath(ShearNode EndNode, Dictionary<int, List<ShearElement>> curvJunctionElementList, List<ShearElement> remainElements, int spaceId)
        { 
            try
            {
                int startNodeId;
                ShearNode nextStartNode = EndNode;

                startNodeId = nextStartNode.entityID;

                // Each path records spaceId both in its cell-space list and as CellspaceId;
                // pathIdx is set to -2 for paths built here.
                DeterminateShearFlowPath determinateShearFlowPath = new DeterminateShearFlowPath();
                determinateShearFlowPath.AddCellspaceIdList(spaceId);
                determinateShearFlowPath.CellspaceId = spaceId;
                determinateShearFlowPath.pathIdx = -2;

                ShearElement selectedShearElement = null;
                // The start element is the first pending element at the start node; if there is
                // none, the bare exception goes to the catch below, which tags it and rethrows.
                if (m_TmpJunctionNodes.ContainsKey(startNodeId) && m_TmpJunctionNodes[startNodeId].Count > 0)
                { 
                    selectedShearElement = m_TmpJunctionNodes[startNodeId][0];
                }else
                {
                    throw new Exception(); 
                }
                 
                #region 폐쇄 경로의 시작부재 구하기
                {
                    //시작부재의 방향이 반대일 경우 뒤집어줌
                    if (selectedShearElement.EndNode.entityID == nextStartNode.entityID)
                    {
                        // Orientation rule used throughout: an element reached at its EndNode is
                        // flipped, so after this StartNode is the current node and EndNode is the
                        // next one.
                        flipNodes(selectedShearElement);
                    }

                    // UserData1 = true marks the element as used by a path, and nextStartNode then
                    // advances to the far end of the element.
                    selectedShearElement.UserData1 = true;
                    determinateShearFlowPath.pathLink.Add(selectedShearElement);
                    nextStartNode = selectedShearElement.EndNode;

                    // Removing the element from remainElements keeps the next neighbour search
                    // from walking back along it.
                    remainElements.Remove(selectedShearElement);
                }
                #endregion

                #region 폐쇄 경로 시작 부재 다음 부터 경로 추적하기
                {
                    //폐쇄 경로 시작 부재 다음 부재 순회 
                    selectedShearElement = remainElements.FindAll(x => x.StartNode == nextStartNode || x.EndNode == nextStartNode).FirstOrDefault();


                    //시작부재의 방향이 반대일 경우 뒤집어줌
                    if (selectedShearElement.EndNode.entityID == nextStartNode.entityID)
                    {
                        // The second element is searched before the loop, so a start node that is
                        // itself a shear junction still gets at least two elements.
                        flipNodes(selectedShearElement);
                    }

                    selectedShearElement.UserData1 = true;
                    determinateShearFlowPath.pathLink.Add(selectedShearElement);
                    nextStartNode = selectedShearElement.EndNode;



                    // List.Remove deletes only the first matching entry, so the Contains check
                    // only avoids a call when the element is already gone.
                    if (remainElements.Contains(selectedShearElement))
                    {
                        remainElements.Remove(selectedShearElement);
                    }


                }
                #endregion

                #region 폐쇄경로 시작부재 다음 ~ 폐쇄 직전 전까지 의 부재 순회 


                //경로의 시작점이 아닐 때 까지 순회
                while (!m_shearJunctionNodes.ContainsKey(nextStartNode.entityID))
                {
                    //폐쇄 경로 시작 부재 다음 부재 순회 
                    selectedShearElement = remainElements.FindAll(x => x.StartNode == nextStartNode || x.EndNode == nextStartNode).FirstOrDefault();

                    // In this loop each step takes the first remaining element touching the
                    // current node by reference, orients and appends it, and ends once the new
                    // node is a key of m_shearJunctionNodes.
                    if ( selectedShearElement.EndNode.entityID == nextStartNode.entityID)
                    {
                        flipNodes(selectedShearElement);
                    }

                    selectedShearElement.UserData1 = true;
                    determinateShearFlowPath.pathLink.Add(selectedShearElement);
                    nextStartNode = selectedShearElement.EndNode;



                    if (remainElements.Contains(selectedShearElement))
                    {
                        remainElements.Remove(selectedShearElement);
                    }
                    }

                #endregion

                #region 폐쇄경로가 Skip 될 경우를 연결하는 부재 먼저 찾기
                List<ShearElement> tmpRmvLst = new List<ShearElement>();

                // Without pending elements at the end junction the method returns early: the path
                // is not stored, yet its elements stay flagged and removed from remainElements.
                if (m_TmpJunctionNodes.ContainsKey(nextStartNode.entityID))
                {
                    // tmpRmvLst refers to the list stored in m_TmpJunctionNodes, so the removals
                    // below also change that dictionary entry.
                    tmpRmvLst = m_TmpJunctionNodes[nextStartNode.entityID];
                }else
                {
                    return;
                }

                // The element just arrived on is dropped, so only the other branches at the
                // junction remain as candidates.
                if (tmpRmvLst.Contains(selectedShearElement))
                {
                    tmpRmvLst.Remove(selectedShearElement);
                }

                ShearElement unClosingElem = null;
                if (tmpRmvLst.Count > 0)
                {
                    // Of the remaining branches, the one DetermineClockWiseElement returns extends
                    // this path; tmpRmvLst[0] after its removal needs at least two candidates,
                    // e.g. three branches minus the arriving one leaves two, one continues and one
                    // is saved.
                    ShearElement returnElem = DetermineClockWiseElement(nextStartNode.entityID, selectedShearElement, tmpRmvLst);
                    tmpRmvLst.Remove(returnElem);
                    unClosingElem = tmpRmvLst[0];

                    if (unClosingElem.EndNode == nextStartNode)
                    {
                        flipNodes(unClosingElem);
                    }

                    // The other branch, oriented to leave the junction, is kept with its node in
                    // m_savedStartElement and m_savedStartNode, and IsSavedStartElement is raised.
                    IsSavedStartElement = true;
                    m_savedStartElement = unClosingElem;
                    m_savedStartNode = nextStartNode;

                    // The chosen branch is oriented, flagged and appended in the same way as every
                    // earlier step.
                    selectedShearElement = returnElem;

                    if (selectedShearElement.EndNode.entityID == nextStartNode.entityID)
                    {
                        flipNodes(selectedShearElement);
                    }

                    selectedShearElement.UserData1 = true;
                    determinateShearFlowPath.pathLink.Add(selectedShearElement);
                    nextStartNode = selectedShearElement.EndNode;

                    //20210804 막힌 경로 처리 추가

                    List<ShearElement> skippedEle =
                        remainElements.FindAll(p => p.isSkippedPath == false).ToList();

                    // skippedEle is a new list of remaining elements whose isSkippedPath is false;
                    // removing from it leaves remainElements unchanged for this second stretch.
                    if (skippedEle.Contains(selectedShearElement))
                    {
                        skippedEle.Remove(selectedShearElement);
                    }
                    // Walks the chosen branch to the next shear junction, using only skippedEle,
                    // so each element can be taken once in this stretch.
                    while (!m_shearJunctionNodes.ContainsKey(nextStartNode.entityID))
                    {
                        //polyline, button 등이 가운데에 포함되는 경우이리 위 순서의 역순으로 순회하면서 막히는 부분에서는 
                        //remainElement 중에 이미 사용된 부분을 제외하고 시작점으로 가능한 부재를 찾아냄 2021.08.05
                        selectedShearElement =  skippedEle.FindAll(x => x.StartNode == nextStartNode || x.EndNode == nextStartNode).FirstOrDefault();
                        if (selectedShearElement.EndNode.entityID == nextStartNode.entityID)
                        {
                            flipNodes(selectedShearElement);
                        }

                        selectedShearElement.UserData1 = true;
                        determinateShearFlowPath.pathLink.Add(selectedShearElement);
                        nextStartNode = selectedShearElement.EndNode;

                        if (skippedEle.Contains(selectedShearElement))
                        {
                            skippedEle.Remove(selectedShearElement);
                        }

                    }

                                      

                }
                #endregion


                // Every element gets a back-reference to the path that now owns it before the path
                // is stored.
                determinateShearFlowPath.pathLink.ForEach(x => x.DeterminatePath = determinateShearFlowPath);

                UnClosedDeterminatePath.Add(determinateShearFlowPath);
                // IsRightSideFirst is cleared only after a path has been stored; an early return
                // or an exception leaves it as it was.
                IsRightSideFirst = false;
            }
            catch (Exception e)
            {
                // The catch adds this method's marker to the exception's "UserMessage" entry and
                // rethrows, so the entry collects the chain of calls; an existing "->X " becomes
                // "->X ->TraverseUnclosedPath ".
                string addMessage = "->TraverseUnclosedPath ";
                if (e.Data.Contains("UserMessage"))
                    e.Data["UserMessage"] += addMessage;
                else
                    e.Data.Add("UserMessage", addMessage);

                throw e;
            }
        }
        
        /// <summary>
        /// / 20210630 전단 경로 추가  ==> 반대 전단 경로의 경로가 하나의 jucntion node( Id in the junction Map) 으로만 잡히는 것해ㅕㅅ
        /// m_ShearJuctionNodes의 Entity Map에서는 전단 경로와 이와 교차되는 2개 이상의 부재그룹이 있는 곳의 Node 정보를 Key로 가지고 있음.
        /// </summary>
        /// <param name="EndNode"></param>
        /// <param name="curvJunctionElementList"></param>
        /// <param name="remainElements"></param>
        public void TraverseUnclosedPathSecond(ShearNode EndNode, Dictionary<int, List<ShearElement>> curvJunctionElementList, List<ShearElement> remainElements, int spaceId)
        {
            // Differs from TraverseUnclosedPath in a few ways. It returns quietly when the start
            // node has no pending elements, and it matches neighbours by entityID rather than by
            // node reference. It also records in lstRmv the elements it takes from remainElements,
            // and it may build a second path around the end junction.
            try
            {
                int startNodeId;
                ShearNode nextStartNode = EndNode;

                startNodeId = nextStartNode.entityID;

                DeterminateShearFlowPath determinateShearFlowPath = new DeterminateShearFlowPath();
                determinateShearFlowPath.AddCellspaceIdList(spaceId);
                determinateShearFlowPath.CellspaceId = spaceId;
                determinateShearFlowPath.pathIdx = -2;

                ShearElement selectedShearElement = null;
                if (m_TmpJunctionNodes.ContainsKey(startNodeId) && m_TmpJunctionNodes[startNodeId].Count > 0)
                {
                    selectedShearElement = m_TmpJunctionNodes[startNodeId][0];
                }else
                {
                    // No pending elements means nothing is built and nothing is consumed.
                    return;
                }
               

                if (selectedShearElement.EndNode.entityID == nextStartNode.entityID)
                {
                    flipNodes(selectedShearElement);
                }

                selectedShearElement.UserData1 = true;
                determinateShearFlowPath.pathLink.Add(selectedShearElement);

                // 시작 부재를 남은 부재 리스트 중에서 제외시켜줌
                List<ShearElement> lstRmv = new List<ShearElement>();

                // lstRmv collects every element actually taken out of remainElements, so the same
                // elements can be removed again at the end.
                if (remainElements.Contains(selectedShearElement))
                {
                    remainElements.Remove(selectedShearElement);
                    lstRmv.Add(selectedShearElement);
                }
                nextStartNode = selectedShearElement.EndNode;


                #region 폐쇄 경로 시작 부재 다음 부터 경로 추적하기
                {
                    //폐쇄 경로 시작 부재 다음 부재 순회 
                    selectedShearElement = remainElements.FindAll(x => x.StartNode.entityID == nextStartNode.entityID || x.EndNode.entityID == nextStartNode.entityID).FirstOrDefault();

                    // Same orientation rule as before: an element reached at its EndNode is
                    // flipped so that traversal runs from StartNode to EndNode.
                    if (selectedShearElement.EndNode.entityID == nextStartNode.entityID)
                    {
                        flipNodes(selectedShearElement);
                    }

                    selectedShearElement.UserData1 = true;
                    determinateShearFlowPath.pathLink.Add(selectedShearElement);
                    nextStartNode = selectedShearElement.EndNode;



                    if (remainElements.Contains(selectedShearElement))
                    {
                        remainElements.Remove(selectedShearElement);
                        lstRmv.Add(selectedShearElement);
                    }


                }
                #endregion

                #region 폐쇄경로 시작부재 다음 ~ 폐쇄 직전 전까지 의 부재 순회 && 폐쇄경로가 Skip 될 경우를 연결하는 부재 먼저 찾기
                // Follows the chain until the current node, compared by entityID, is a key of
                // m_shearJunctionNodes; nextStartNode advances only after the removal step.
                while (!m_shearJunctionNodes.ContainsKey(nextStartNode.entityID))
                {
                    //폐쇄 경로 시작 부재 다음 부재 순회 
                    selectedShearElement = remainElements.FindAll(x => x.StartNode.entityID == nextStartNode.entityID || x.EndNode.entityID == nextStartNode.entityID).FirstOrDefault();

                    if (selectedShearElement.EndNode.entityID == nextStartNode.entityID)
                    {
                        flipNodes(selectedShearElement);
                    }

                    selectedShearElement.UserData1 = true;
                    determinateShearFlowPath.pathLink.Add(selectedShearElement);



                    if (remainElements.Contains(selectedShearElement))
                    {
                        remainElements.Remove(selectedShearElement);
                        lstRmv.Add(selectedShearElement);
                    }
                    
                    nextStartNode = selectedShearElement.EndNode;
                }
                // The loop already removed the last element once; because List.Remove drops a
                // single occurrence, this removes a second copy if remainElements held one.
                if (remainElements.Contains(selectedShearElement))
                {
                    remainElements.Remove(selectedShearElement);
                    lstRmv.Add(selectedShearElement);
                }
                #endregion

                // The first path is complete here and is stored whether or not the second path
                // below is built.
                determinateShearFlowPath.pathLink.ForEach(x => x.DeterminatePath = determinateShearFlowPath);

                UnClosedDeterminatePath.Add(determinateShearFlowPath);



                #region// 2개의 jucnction이 있어지만 전단 경로를 이루는 하나의 junction node 주변에만 부착되어 경로 추적이 제한되는 경우

                // Elements left over are walked as a second path from the end junction, stored
                // with cell space 0 and pathIdx -3.
                if (remainElements.Count > 0)
                {
                    DeterminateShearFlowPath determinateShearFlowPath2 = new DeterminateShearFlowPath();
                    determinateShearFlowPath2.AddCellspaceIdList(0);
                    determinateShearFlowPath2.CellspaceId = 0;
                    determinateShearFlowPath2.pathIdx = -3;

                    // lst is a copy of the junction's element list, so the choice below does not
                    // change m_shearJunctionNodes; the arriving element is still among the
                    // candidates.
                    List<ShearElement> lst = new List<ShearElement>(m_shearJunctionNodes[nextStartNode.entityID]);

                    // The clockwise choice from the arriving element starts the second path and is
                    // oriented to leave the junction.
                    ShearElement returnElem = DetermineClockWiseElement(nextStartNode.entityID, selectedShearElement, lst);

                    if (returnElem.EndNode == nextStartNode)
                    {
                        flipNodes(returnElem);
                    }

                    selectedShearElement = returnElem;

                    if (remainElements.Contains(selectedShearElement))
                        remainElements.Remove(selectedShearElement);

                    // The chosen element is also removed from the junction's pending list in
                    // m_TmpJunctionNodes, so later walks do not start with it again.
                    if (m_TmpJunctionNodes.ContainsKey(nextStartNode.entityID))
                    {
                        m_TmpJunctionNodes[nextStartNode.entityID].Remove(selectedShearElement);
                    }

                    selectedShearElement.UserData1 = true;
                    determinateShearFlowPath2.pathLink.Add(selectedShearElement);
                    nextStartNode = selectedShearElement.EndNode;

                    // Walks to the next shear junction exactly as in the first path, removing each
                    // element from remainElements but not adding it to lstRmv.
                    while (!m_shearJunctionNodes.ContainsKey(nextStartNode.entityID))
                    {
                        selectedShearElement = remainElements.FindAll(x => x.StartNode.entityID == nextStartNode.entityID || x.EndNode.entityID == nextStartNode.entityID).FirstOrDefault();

                        if (selectedShearElement.EndNode.entityID == nextStartNode.entityID)
                        {
                            flipNodes(selectedShearElement);
                        }

                        if (remainElements.Contains(selectedShearElement))
                            remainElements.Remove(selectedShearElement);

                        selectedShearElement.UserData1 = true;
                        determinateShearFlowPath2.pathLink.Add(selectedShearElement);
                        nextStartNode = selectedShearElement.EndNode;
                    }


                    if (remainElements.Contains(selectedShearElement))
                        remainElements.Remove(selectedShearElement);

                    // At the closing junction the arriving element is removed from that junction's
                    // pending list too.
                    if (m_TmpJunctionNodes.ContainsKey(nextStartNode.entityID))
                    {
                        m_TmpJunctionNodes[nextStartNode.entityID].Remove(selectedShearElement);
                    }

                    // Candidates at the closing junction are its elements minus the arriving one;
                    // the clockwise pick is taken out and the first one still left is examined.
                    List<ShearElement> lst2 = new List<ShearElement>(m_shearJunctionNodes[nextStartNode.entityID]);
                    lst2.Remove(selectedShearElement);
                    selectedShearElement = DetermineClockWiseElement(nextStartNode.entityID, selectedShearElement, lst2);
                    lst2.Remove(selectedShearElement);
                    // When another branch is left and it has no ConnectedElements, the picked
                    // element is oriented away from the junction, and that branch and node are
                    // stored as m_finalElement and m_finalNode.
                    if (lst2.Count > 0 && lst2[0].ConnectedElements.Count == 0)
                    {
                        if(selectedShearElement.EndNode.entityID == nextStartNode.entityID)
                        {
                            flipNodes(selectedShearElement);
                        }

                        m_finalElement = lst2[0];
                        m_finalNode = nextStartNode;
                    }


                    determinateShearFlowPath2.pathLink.ForEach(x => x.DeterminatePath = determinateShearFlowPath2);

                    UnClosedDeterminatePath.Add(determinateShearFlowPath2);
                }
                #endregion

                #region   // 2개의 jucnction이 있어지만 연결된 부재가 없으므로 전단경로를 이루는 junction node 2개가 Line 추적을 통한 연결이 안되는 경우
                // Removes each element recorded in lstRmv once more, clearing any further copies
                // of them from remainElements.
                lstRmv.ForEach(p => remainElements.Remove(p));

                var distinctItems = remainElements
                                                .GroupBy(x => x)
                                                .Where(g => g.Count() > 1)
                                                .Select(y => y.Key)
                                                .ToList();
                remainElements = remainElements.Distinct().ToList();
                #endregion
            }
            catch (Exception e)
            {
                string addMessage = "->TraverseUnclosedPath ";
                if (e.Data.Contains("UserMessage"))
                    e.Data["UserMessage"] += addMessage;
                else
                    e.Data.Add("UserMessage", addMessage);

                throw e;
            }
        }
        /// <summary>
        /// Walks one open path from EndNode until it reaches a node whose Y is within 0.001 of
        /// zero. It then picks a start element at the second shear junction and makes that junction
        /// the only current junction. It returns null when the start node has no pending elements,
        /// or the start element unchanged when that element is marked isSkippedPath.
        /// </summary>
        public ShearElement TraverseTwoJunctionPath(ShearNode EndNode, Dictionary<int, List<ShearElement>> curvJunctionElementList, List<ShearElement> remainElements, int spaceId)
        {
            try
            {
                int startNodeId;
                ShearElement selectedShearElement = null;
                DeterminateShearFlowPath determinateShearFlowPath = new DeterminateShearFlowPath();
                ShearNode nextStartNode = EndNode;

                determinateShearFlowPath.AddCellspaceIdList(spaceId);
                determinateShearFlowPath.CellspaceId = spaceId;
                determinateShearFlowPath.pathIdx = -2;

                startNodeId = nextStartNode.entityID;

                if (m_TmpJunctionNodes.ContainsKey(startNodeId) && m_TmpJunctionNodes[startNodeId].Count > 0)
                {
                    selectedShearElement = m_TmpJunctionNodes[startNodeId][0];
                }else
                {
                    return null;
                }

                // A skipped start element ends the call at once: the current-junction lists are
                // emptied, and no path is built or stored.
                if (selectedShearElement.isSkippedPath == true)
                {
                    curvJunctionElementList.Clear();
                    m_curJuncIdLst.Clear();
                    m_curJuncElementLst.Clear();
                    return selectedShearElement;

                }

                #region 폐쇄 경로 시작부재 구하기

                if(selectedShearElement.EndNode.entityID==nextStartNode.entityID)
                {
                    flipNodes(selectedShearElement);
                }

                selectedShearElement.UserData1 = true;
                determinateShearFlowPath.pathLink.Add(selectedShearElement);

                remainElements.Remove(selectedShearElement);

                #endregion

                nextStartNode = selectedShearElement.EndNode;

                #region 폐쇄경로 시작부재 다음 ~ 폐쇄 직전 전까지 의 부재 순회 


                // Stop test for this walk: a node with Y = 0.0004 ends it, while Y = -0.002 or 0.5
                // keeps it going; neighbours are matched by node reference.
                while (Math.Abs(nextStartNode.Y)>0.001) // 수평으로 주형의 Boundary가 선정된 경우 순회 종료조건
                {

                    //폐쇄 경로 시작 부재 다음 부재 순회 
                    selectedShearElement = remainElements
                        .FindAll(x => x.StartNode == nextStartNode || x.EndNode == nextStartNode).FirstOrDefault();

                    if (selectedShearElement.EndNode.entityID == nextStartNode.entityID)
                    {
                        flipNodes(selectedShearElement);
                    }

                    selectedShearElement.UserData1 = true;


                    determinateShearFlowPath.pathLink.Add(selectedShearElement);
                    nextStartNode = selectedShearElement.EndNode;

                    remainElements.Remove(selectedShearElement);
                }
                #endregion

                determinateShearFlowPath.pathLink.ForEach(x => x.DeterminatePath = determinateShearFlowPath);

                UnClosedDeterminatePath.Add(determinateShearFlowPath);

                // Takes the key at position 1 in the dictionary's enumeration order, so
                // m_shearJunctionNodes must hold at least two junctions, and m_ShearNodeMap must
                // contain that id.
                startNodeId = m_shearJunctionNodes.Keys.ToList()[1];

                nextStartNode = m_ShearNodeMap[startNodeId];


                // A copy of that junction's elements minus the last walked element is searched, so
                // the stored list is not modified.
                List<ShearElement> shearJuncElements = m_shearJunctionNodes[startNodeId].ToList();
                shearJuncElements.Remove(selectedShearElement);



                #region 전단경로가 1개임, second이 두번째로 Junction이 있는 곳을 찾고 이경로를 기준으로 전단경으로 다시 재정렬해줌
                // FindStartElementFromNode may return null; the orientation step below checks for
                // that, but null is still stored and returned.
                selectedShearElement = FindStartElementFromNode(nextStartNode, shearJuncElements, spaceId);
                #endregion

                // The start element is oriented to leave the junction, matching the direction rule
                // used in every walk.
                if (selectedShearElement != null && selectedShearElement.EndNode == nextStartNode)
                {
                    flipNodes(selectedShearElement);
                }

                #region Refactoring에 문제

                // The current-junction state is reset to a single entry: this junction's id mapped
                // to a one-element list holding the new start element.
                curvJunctionElementList.Clear();
                List<ShearElement> lstShearElement = new List<ShearElement>();
                lstShearElement.Add(selectedShearElement);

                curvJunctionElementList.Add(nextStartNode.entityID, lstShearElement);

                m_curJuncIdLst.Clear();
                m_curJuncIdLst.Add(nextStartNode.entityID);

                #endregion

                // The caller continues from the returned element at the junction just set as
                // current.
                return selectedShearElement;
            }
            catch (Exception e)
            {
                // Same tagging as the other catches, with this method's marker appended to
                // "UserMessage" before rethrowing.
                string addMessage = "->TraverseTwoJunctionPath ";
                if (e.Data.Contains("UserMessage"))
                    e.Data["UserMessage"] += addMessage;
                else
                    e.Data.Add("UserMessage", addMessage);

                throw e;
            }
        }
    }
}
