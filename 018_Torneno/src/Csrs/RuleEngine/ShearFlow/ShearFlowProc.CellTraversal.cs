/*
 * Chooses how a walk around a closed cell of connected shear elements continues, and records
 * finished cells, using only the Y–Z plane of the section. At each node the walk asks
 * DetermineClockWiseElement for the next element among the candidates. The winner is turned by
 * flipNodes so it starts at that node, but only when its start side has no panel vectors and no
 * junction. Junction nodes are tracked in two places: the shared m_TmpJunctionNodes, which is used
 * up as elements leave a node, and a per-walk dictionary that starts as a copy of that entry. When
 * the loop closes, the save methods drop the closing element from the remaining pool, mark the
 * cell's first element as its slit and add the cell to the output list; DetermineCellOrientation
 * gives the cell's winding from the sign of its shoelace area.
 */
using devDept.Eyeshot;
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
        /// Find the next clockwise element, using the cross multiplication logic.
        /// <param name="endNoddId"></param>
        /// <param name="startElement"></param>
        /// <param name="elementList"></param> 
        public ShearElement DetermineClockWiseElement(int endNoddId, ShearElement startElement, List<ShearElement> elementList)
        {
            // Picks, from the candidates, the one whose far end lies nearest the line of
            // startElement, preferring one side of that line, then collinear ends, then the other
            // side, using a signed cross product in the Y–Z plane.
            try
            {
                // retElement ends up null only if there are no candidates, which returns earlier.
                // Every candidate falls into one of the three groups below, so a winner always
                // exists.
                ShearElement retElement = null;
                Double x1 = startElement.StartNode.X;
                Double y1 = startElement.StartNode.Y;
                Double z1 = startElement.StartNode.Z;

                Double x2 = startElement.EndNode.X;
                Double y2 = startElement.EndNode.Y;
                Double z2 = startElement.EndNode.Z;

                double x = 0.0;
                double y = 0.0;
                double z = 0.0;

                ShearNode smallNode = null;
                ShearNode bigNode = null;
                // After this branch, point 2 (x2, y2, z2) and smallNode are the pivot node where
                // the walk turns, and point 1 is startElement's other end. When the start node
                // does not match endNoddId, the end node is taken as the pivot without checking
                // its id.
                if (startElement.StartNode.NodeId == endNoddId)
                {
                    Double swapTmp = x1;
                    Double swapTmp2 = y1;
                    Double swapTmp3 = z1;
                    x1 = x2;
                    y1 = y2;
                    z1 = z2;
                    x2 = swapTmp;
                    y2 = swapTmp2;
                    z2 = swapTmp3;

                    smallNode = startElement.StartNode;
                    bigNode = startElement.EndNode;
                }
                else
                {
                    smallNode = startElement.EndNode;
                    bigNode = startElement.StartNode;
                }

                bool found = false;
                List<ShearElement> Zeroelements = new List<ShearElement>();
                List<ShearElement> Positiveelements = new List<ShearElement>();
                List<ShearElement> NeedTosearchDetDelements = new List<ShearElement>();

                // Every element in elementList except startElement is a candidate. A list holding
                // only startElement returns null.
                var sameNodeEelements = elementList.FindAll(e => e != startElement).ToList();
                if (sameNodeEelements.Count == 0)
                {
                    return null;
                }
                List<double> Negativelements = new List<double>();
                List<double> PositivelementsList = new List<double>();
                List<double> DetDisList = new List<double>();
                List<double> PositivelementsDetDisList = new List<double>();
                for (var j = 0; j < sameNodeEelements.Count; j++)
                {
                    // (x, y, z) becomes the candidate's end away from the pivot, matched by
                    // reference to smallNode. A candidate touching the pivot at neither end keeps
                    // the previous candidate's coordinates, or zeros if it is the first.
                    if (sameNodeEelements[j].EndNode == smallNode)
                    {
                        x = sameNodeEelements[j].StartNode.X;
                        y = sameNodeEelements[j].StartNode.Y;
                        z = sameNodeEelements[j].StartNode.Z;
                    }
                    else if (sameNodeEelements[j].StartNode == smallNode)
                    {
                        x = sameNodeEelements[j].EndNode.X;
                        y = sameNodeEelements[j].EndNode.Y;
                        z = sameNodeEelements[j].EndNode.Z;
                    }

                    // This value is the negative of ccw(p1, p2, p) in (Y, Z). For p1=(0,0),
                    // p2=(1,0), p=(1,2) it is (0-1)*(2-0) - (0-1)*(0-0) = -2, while ccw gives 2. X
                    // coordinates do not enter the test.
                    var sameNodeEelement = (y1 - y2) * (z - z1) - (y1 - y) * (z2 - z1);
                    if (sameNodeEelement < 0)
                    {
                        NeedTosearchDetDelements.Add(sameNodeEelements[j]);
                        Negativelements.Add(sameNodeEelement);
                        // det_dis equals -sameNodeEelement, twice the signed area of triangle p1,
                        // p2, p. Its size is the far end's distance from the line of startElement
                        // times that element's length.
                        double det_dis = ccw(new Point3D(y1, z1, 0), new Point3D(y2, z2, 0), new Point3D(y, z, 0));
                        DetDisList.Add(det_dis);

                    }
                    else if (sameNodeEelement == 0)
                    {
                        Zeroelements.Add(sameNodeEelements[j]);
                    }
                    else
                    {
                        PositivelementsList.Add(sameNodeEelement);
                        Positiveelements.Add(sameNodeEelements[j]);
                        double det_dis = ccw(new Point3D(y1, z1, 0), new Point3D(y2, z2, 0), new Point3D(y, z, 0));
                        PositivelementsDetDisList.Add(det_dis);
                    }
                }
                // The negative group is tried first, and the smallest det_dis wins, meaning the
                // far end nearest the line on that side. For det_dis values 2 and 1 the loop keeps
                // index 1. On a tie the earlier candidate stays, because the comparison is strict.
                if (Negativelements.Count > 0)
                {
                    double maxvalue = Negativelements[0];
                    int index = 0;
                    double maxValueDetDis = DetDisList[0];
                    for (int i = 1; i < Negativelements.Count; i++)
                    {
                        if (DetDisList[i] < maxValueDetDis)
                        {
                            maxValueDetDis = DetDisList[i];
                            index = i;
                        }
                    }
                    retElement = NeedTosearchDetDelements[index];
                    found = true;
                }
                // Collinear far ends, whose test value is exactly zero, come next, and the first
                // one in list order is taken.
                if (!found && Zeroelements.Count > 0)
                {
                    retElement = Zeroelements[0];
                    found = true;
                }
                // The positive group comes last, with negative det_dis, and the largest det_dis
                // wins, meaning the smallest distance from the line. For -3 and -1 the loop keeps
                // -1, and on a tie the earlier candidate stays.
                if (!found && Positiveelements.Count > 0)
                {
                    //如果梯度自减，则最大的 。
                    double minPositiveelement = PositivelementsList[0];
                    int index = 0;
                    double maxValueDetDis = PositivelementsDetDisList[0];
                    for (int i = 1; i < PositivelementsList.Count; i++)
                    {
                        if (PositivelementsDetDisList[i] > maxValueDetDis)
                        {
                            maxValueDetDis = PositivelementsDetDisList[i];
                            index = i;
                        }
                    }
                    retElement = Positiveelements[index];
                    found = true;
                }
                // A chosen element with ElementId 0 yields null. Otherwise the winner is reversed
                // in place so its StartNode is the pivot, but flipNodes leaves it unchanged when
                // its start side has panel vectors or a junction id, so the caller may receive it
                // unreversed.
                if (retElement.ElementId != 0)
                {
                    if (retElement.StartNode.NodeId != endNoddId)
                    {
                        flipNodes(retElement);
                    }
                    return retElement;
                }
                return null;

            }
            catch (Exception ex)
            {
                // The element id and method name are appended to any UserMessage already in
                // ex.Data, building a chain of call sites, and the same exception object is thrown
                // again.
                string logMsg = "->DetermineClockWiseElement" + startElement.ElementId.ToString();
                if (ex.Data.Contains("UserMessage"))
                {
                    ex.Data["UserMessage"] = ex.Data["UserMessage"]?.ToString() + logMsg;
                }
                else
                {
                    ex.Data.Add("UserMessage", logMsg);
                }
                throw ex;
            }
        }
        /// <summary>
        /// Swap the nodes' start and end..
        /// <param name="element"></param>
        /// </summary>
        public void flipNodes(ShearElement element)
        {
            try
            {
                // The swap happens only when the start side has no panel vectors and no junction
                // id; otherwise the element is left unchanged and no error is raised. The swap
                // exchanges nodal area, Y, Z, both offsets and the stiffener flag, then the nodes.
                if (element.vecListStartPanel.Count == 0 && element.StartJunctionid == 0)
                {
                    ShearNode startnode = element.StartNode;
                    Double startarae = element.startNodalArea;
                    Double startY = element.StartY;
                    Double startZ = element.StartZ;
                    Double startOffset = element.startYoffset;
                    Double startHeight = element.startZoffset;
                    Boolean startFlag = element.IsStartStiff;

                    element.startNodalArea = element.endNodalArea;
                    element.StartY = element.EndY;
                    element.StartZ = element.EndZ;
                    element.startYoffset = element.endYoffset;
                    element.startZoffset = element.endZoffset;
                    element.IsStartStiff = element.IsEndStiff;

                    element.endNodalArea = startarae;
                    element.EndY = startY;
                    element.EndZ = startZ;
                    element.endYoffset = startOffset;
                    element.endZoffset = startHeight;
                    element.IsEndStiff = startFlag;

                    // The node objects are swapped last, and the cached ids are read back from
                    // them, so startNodeId and endNodeId match the swapped nodes.
                    element.StartNode = element.EndNode;
                    element.EndNode = startnode;
                    element.startNodeId = element.StartNode.NodeId;
                    element.endNodeId = element.EndNode.NodeId;
                }
            }
            catch (Exception ex)
            {
                string logMsg = "->flipNodes";
                if (ex.Data.Contains("UserMessage"))
                {
                    ex.Data["UserMessage"] = ex.Data["UserMessage"]?.ToString() + logMsg;
                }
                else
                {
                    ex.Data.Add("UserMessage", logMsg);
                }
                throw ex;
            }
        }

        /// <summary>
        /// Performs the same swap as flipNodes but without its guard or UserMessage handling, so
        /// the element is reversed whatever its start-side panel vectors or junction id. Applying
        /// it twice restores the original.
        /// </summary>
        public void flipNodes_force(ShearElement element)
        {
            ShearNode startnode = element.StartNode;
            Double startarae = element.startNodalArea;
            Double startY = element.StartY;
            Double startZ = element.StartZ;
            Double startOffset = element.startYoffset;
            Double startHeight = element.startZoffset;
            Boolean startFlag = element.IsStartStiff;

            element.startNodalArea = element.endNodalArea;
            element.StartY = element.EndY;
            element.StartZ = element.EndZ;
            element.startYoffset = element.endYoffset;
            element.startZoffset = element.endZoffset;
            element.IsStartStiff = element.IsEndStiff;

            element.endNodalArea = startarae;
            element.EndY = startY;
            element.EndZ = startZ;
            element.endYoffset = startOffset;
            element.endZoffset = startHeight;
            element.IsEndStiff = startFlag;

            element.StartNode = element.EndNode;
            element.EndNode = startnode;
            element.startNodeId = element.StartNode.NodeId;
            element.endNodeId = element.EndNode.NodeId;
        }

        //2D 顺时针检测.
        public double ccw(Point3D a, Point3D b, Point3D c)
        {
            //calculating partial areas
            return (b.X - a.X) * (c.Y - a.Y) - (c.X - a.X) * (b.Y - a.Y);
        }
        /// <summary>
        /// Save the cell if the cell is done.
        /// </summary>
        /// <param name="curElement"></param>
        /// <param name="remainElements"></param>
        /// <param name="longSpace"></param>
        /// <param name="_shearFlowSpaceList"></param>
        public void SaveCell(ShearElement curElement, List<ShearElement> remainElements, ClosedCell longSpace, List<ClosedCell> _shearFlowSpaceList)
        {
            // The element that closed the loop is taken out of the pool of unvisited elements; if
            // it is not there, nothing changes.
            if (remainElements.Contains(curElement))
            {
                remainElements.Remove(curElement);
            }

            // The cell's first element becomes its slit: it is marked closed, its shear flow is
            // set to 0.0, and its start node is flagged visited and recorded as the slit node.
            // closedCellElementList must hold at least one element, or indexing it throws.
            longSpace.closedCellElementList[0].IsClosed = true;
            longSpace.closedCellElementList[0].StartNode.IsVisited = true;
            longSpace.closedCellElementList[0].ShearFlow = 0.0;
            longSpace.SlitNode = longSpace.closedCellElementList[0].StartNode;
            longSpace.SlitElement = longSpace.closedCellElementList[0];
            longSpace.SlitNodeId = longSpace.closedCellElementList[0].StartNode.NodeId;
            // There is no duplicate check, so saving the same ClosedCell twice lists it twice.
            _shearFlowSpaceList.Add(longSpace);
        }

        /// <summary>
        /// Save the normal cell.
        /// <param name="EndNode"></param>
        /// <param name="curElement"></param>
        /// <param name="curvJunctionElementList"></param>
        /// <param name="remainElements"></param>
        /// <param name="longSpace"></param>
        /// <param name="_shearFlowSpaceList"></param>
        /// </summary>
        public void SaveNormalCell(ShearNode EndNode, ShearElement curElement, Dictionary<int, List<ShearElement>> curvJunctionElementList, List<ShearElement> remainElements, ClosedCell longSpace, List<ClosedCell> _shearFlowSpaceList)
        {
            // Before saving, curElement is removed from EndNode's junction entry in both the
            // per-walk dictionary and the shared m_TmpJunctionNodes, so that branch is not offered
            // again. Unlike in HandleJunctionNodes, an entry left empty here keeps its key.
            if (curvJunctionElementList.ContainsKey(EndNode.NodeId) && curvJunctionElementList[EndNode.NodeId].Contains(curElement))
            {
                curvJunctionElementList[EndNode.NodeId].Remove(curElement);
            }
            if (m_TmpJunctionNodes.ContainsKey(EndNode.NodeId) && m_TmpJunctionNodes[EndNode.NodeId].Contains(curElement))
            {
                m_TmpJunctionNodes[EndNode.NodeId].Remove(curElement);
            }

            SaveCell(curElement, remainElements, longSpace, _shearFlowSpaceList);
        }
        /// <summary>
        /// Saves the cell without touching any junction lists; EndNode and curvJunctionElementList
        /// are accepted but not read.
        /// </summary>
        public void SaveLoosePath(ShearNode EndNode, ShearElement curElement, Dictionary<int, List<ShearElement>> curvJunctionElementList, List<ShearElement> remainElements, ClosedCell longSpace, List<ClosedCell> _shearFlowSpaceList)
        {
            SaveCell(curElement, remainElements, longSpace, _shearFlowSpaceList);
        }
        //DetermineCellOrientation，根据cell的边来判断定向.
        public bool DetermineCellOrientation(List<ShearElement> _cellElement)
        {
            // Walks the cell from its first element's StartNode, each time moving to the current
            // element's other node, to collect the boundary nodes in order. _cellElement must be
            // non-empty. Where more than two cell elements meet at a node, the first match in list
            // order is followed.
            ShearElement _startElement = _cellElement[0];
            ShearNode _othernode = _startElement.StartNode;
            List<ShearNode> vecLst = new List<ShearNode>();
            vecLst.Add(_othernode);
            while (_startElement != null)
            {
                _othernode = _othernode.NodeId == _startElement.StartNode.NodeId ? _startElement.EndNode : _startElement.StartNode;
                vecLst.Add(_othernode);
                // The next element is any other cell element touching the new node. If none is
                // found, _startElement is null and the loop ends.
                _startElement = _cellElement.FirstOrDefault(x => x != _startElement && (x.StartNode == _othernode || x.EndNode == _othernode));
                // The loop stops when the new node is the first node again, so the closing node
                // appears both first and last in vecLst; a repeated point adds nothing to the area.
                if (_othernode.NodeId == vecLst[0].NodeId)
                {
                    break;
                }
            }
            // Computes the shoelace sum in (Y, Z), which is twice the signed area. For the walk
            // (0,0), (1,0), (1,1), (0,1), (0,0) the terms are 0, 1, 1, 0, 0, giving 2 and a true
            // result.
            double area = 0;
            for (int i = 0; i < vecLst.Count; i++)
            {
                // j wraps to 0 on the last node, so the polygon closes even when the walk ended
                // without returning to the first node.
                int j = (vecLst.Count - 1 == i) ? 0 : i + 1;
                area += vecLst[i].Y * vecLst[j].Z - vecLst[j].Y * vecLst[i].Z;
            }
            //true: 是 顺时针. 
            bool ret = false;
            // A zero area, as for a degenerate or collinear walk, returns true, the same as a
            // positive area.
            if (area < 0)
            {
                ret = false;
            }
            else
            {
                ret = true;
            }
            return ret;
        }
        public void HandleJunctionNodes(ShearNode EndNode, ShearElement curElement, Dictionary<int, List<ShearElement>> curvJunctionElementList)
        {
            // Nodes absent from m_TmpJunctionNodes are not treated as junctions, and nothing is
            // recorded for them.
            if (m_TmpJunctionNodes.ContainsKey(EndNode.NodeId))
            {
                // Every arrival at a junction is logged, so a node id can appear several times in
                // m_curJuncIdLst, paired by position with the arriving element in
                // m_curJuncElementLst.
                m_curJuncIdLst.Add(EndNode.NodeId);
                m_curJuncElementLst.Add(curElement);
                // On the first arrival at this node in a walk, the per-walk entry starts as a new
                // list copying the shared entry's current elements. Later arrivals reuse that
                // list, which only shrinks through the removals below.
                if (!curvJunctionElementList.ContainsKey(EndNode.NodeId))
                {
                    List<ShearElement> sl = new List<ShearElement>(m_TmpJunctionNodes[EndNode.NodeId]);
                    curvJunctionElementList.Add(EndNode.NodeId, sl);
                }
                if (curvJunctionElementList[EndNode.NodeId].Contains(curElement))
                {
                    curvJunctionElementList[EndNode.NodeId].Remove(curElement);
                }
                // The shared entry is used up across walks: the arriving element leaves it, and
                // once its list is empty the node no longer counts as a junction for later calls.
                if (m_TmpJunctionNodes[EndNode.NodeId].Contains(curElement))
                {
                    m_TmpJunctionNodes[EndNode.NodeId].Remove(curElement);
                    if (m_TmpJunctionNodes[EndNode.NodeId].Count == 0)
                    {
                        m_TmpJunctionNodes.Remove(EndNode.NodeId);
                    }
                }
            }
        }
    }
}
