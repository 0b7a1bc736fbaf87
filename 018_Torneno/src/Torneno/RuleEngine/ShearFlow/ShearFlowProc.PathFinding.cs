/*
 * Builds the inner closed cell of a shear-flow section out of already-determined shear flow paths.
 * Elements are indexed by their end nodes, and the path that starts at the lower junction node is
 * reversed and tagged with the inner cell's ID. A recursive walk then follows single-change-point
 * elements from node to node until it reaches LastNode, and gathers their paths into InnerCell,
 * which is then registered as a shear space model. IdentifyInnerCell and FindPath read FirstNode,
 * LastNode and InnerCell.ID, which FindLowerStoolFirstNode sets, and share the m_recursiveFindPath
 * counter. Smaller helpers find the lowest node near the centreline, flag a closed tube and
 * compute the angle at a vertex.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearFlowProc
    {
        //找到拉伸剪的中心起始點
        private void FindCenterStartNode()
        {
            // Coordinates are rounded to one decimal, so nodes that differ only by tiny numeric
            // noise compare equal; an empty m_ShearNodeLst makes the later Min() calls throw
            // InvalidOperationException.
            List<double> AllnodeYList = new List<double>();
            List<double> AllnodeZList = new List<double>();
            m_ShearNodeLst.ForEach(Node => AllnodeYList.Add(Math.Round(Node.Y, 1)));
            m_ShearNodeLst.ForEach(Node => AllnodeZList.Add(Math.Round(Node.Z, 1)));

            List<double> nodeYList = new List<double>();//收集Y座標的絕對值
            AllnodeYList.ForEach(n => nodeYList.Add(Math.Abs(n)));

            // The unrounded |Y| of each node is compared with the smallest rounded |Y|, e.g. min
            // 0.0 with a tolerance of 0.05 keeps nodes at Y = ±0.04.
            List<ShearNode> sortNodeZList = m_ShearNodeLst.FindAll(n => Math.Abs(Math.Abs(n.Y) - nodeYList.Min()) < CenterlineYTolerance).ToList();//找到最靠近中心線的所有點

            List<double> nodeZList = new List<double>();
            sortNodeZList.ForEach(Node => nodeZList.Add(Math.Round(Node.Z, 1)));

            // Among those centreline nodes the first one within KeelZTolerance of the lowest
            // rounded Z wins; if none matches, m_minShearNode becomes null.
            m_minShearNode = sortNodeZList.FirstOrDefault(n => Math.Abs(n.Z - nodeZList.Min()) < KeelZTolerance);
        }

        //鑑別剪力元素，並將元素加入Dictionary
        public void IdentifyShearElements(ShearElement currentElement)
        {
            // The value DetermineMidPoint returns for the two end coordinates is stored on the
            // element as Distance before it is indexed.
            double distance = m_shearFlowFormula.DetermineMidPoint(currentElement.FNode.Y, currentElement.FNode.Z, currentElement.TNode.Y, currentElement.TNode.Z);
            currentElement.Distance = distance;
            // Each element is listed under both of its end node IDs, so a node's list holds every
            // element touching it; an element whose two ends share one ID, or a repeat call, adds
            // duplicate entries.
            if (m_shearNodeMapElements.ContainsKey(currentElement.FNode.ID))
            {
                var currentElementLst = m_shearNodeMapElements[currentElement.FNode.ID];
                currentElementLst.Add(currentElement);
            }
            else
            {
                var currentElementLst = new List<ShearElement>();
                currentElementLst.Add(currentElement);
                m_shearNodeMapElements.Add(currentElement.FNode.ID, currentElementLst);
            }//將Element加入剪力流轉向點字典裡，並判斷是否將Element加入LIST中或是直接建立一個新的LIST來存放該節點的ELEMENT

            if (m_shearNodeMapElements.ContainsKey(currentElement.TNode.ID))
            {
                var currentElementLst = m_shearNodeMapElements[currentElement.TNode.ID];
                currentElementLst.Add(currentElement);
            }
            else
            {
                var currentElementLst = new List<ShearElement> { currentElement };
                m_shearNodeMapElements.Add(currentElement.TNode.ID, currentElementLst);
            }
        }

        //先判斷剪力流路徑是否為閉管
        private void DetermineInnerFlag()
        {
            for (int i = 0; i < m_determinatePath.Count; i++)
            {
                List<ShearElement> determinateElemLst = new List<ShearElement>();

                foreach (ShearElement elem in m_determinatePath[i].ShearElemLst)
                {
                    // Only elements with exactly one change point, and that one positive (a cell
                    // ID), count toward the check.
                    if (elem.ChangePointLst.Count == 1 && elem.ChangePointLst[0] > 0)
                    {
                        determinateElemLst.Add(elem);
                    }

                    // Because the collected list only grows, the flag is set only when the first
                    // qualifying element of a path touches no centre node; once such an element
                    // touches a centre node, later ones in that path cannot set it. The flag is
                    // never cleared here.
                    if (determinateElemLst.Count > 0)
                    {
                        var tmp = determinateElemLst.FindAll(p => p.TNode.IsCenter || p.FNode.IsCenter).ToList();
                        if (tmp.Count == 0)//如果是兩者都不是的話，就代表被找到的路徑為閉管
                        {
                            IsContainInner = true;
                            // This leaves only the current path's element loop; the outer loop
                            // still goes on to the remaining paths.
                            break;
                        }
                    }
                }
            }
        }

        public void FindPath(ShearNode seedNode)
        {
            // The call counter bounds the recursion depth to the number of shear elements, so a
            // cycle ends in the exception below instead of a stack overflow.
            m_recursiveFindPath++;
            List<ShearElement> elemLst = new List<ShearElement>(m_shearJunctionNodes[seedNode.ID]);
            ShearElement elem = null;

            // If several junction elements have one change point, the last one in the list is
            // used.
            for (int i = 0; i < elemLst.Count; i++)
            {
                if (elemLst[i].ChangePointLst.Count == 1)
                {
                    elem = elemLst[i];
                }
            }
            DeterminateShearFlowPath p = null;
            List<ShearElement> exist = null;
            // The last determinate path containing that element supplies both p and the copied
            // element list; the code assumes such a path exists, since p is dereferenced below.
            for (int i = 0; i < m_determinatePath.Count; i++)
            {
                if (m_determinatePath[i].ShearElemLst.Contains(elem))
                {
                    p = m_determinatePath[i];
                    exist = new List<ShearElement>(m_determinatePath[i].ShearElemLst);
                }
            }
            // Tagging every element of the found path with InnerCell.ID marks it as part of the
            // inner cell.
            if(exist != null) 
            {
                for (int i = 0; i < exist.Count; i++)
                {
                    exist[i].ChangePointLst.Add(InnerCell.ID);
                }
            }
            // Only on the first step of a walk is the path's final element taken out of
            // m_endNodeElemLstMap, and are its node and element IDs recorded as deleted; node IDs
            // are kept unique, element IDs are appended as they come.
            if (m_recursiveFindPath == 1)
            {
                if (m_endNodeElemLstMap.ContainsKey(p.ShearElemLst.Last().TNode.ID) && m_endNodeElemLstMap[p.ShearElemLst.Last().TNode.ID].Contains(p.ShearElemLst.Last()))
                {
                    m_endNodeElemLstMap[p.ShearElemLst.Last().TNode.ID].Remove(p.ShearElemLst.Last());
                }
                for (int i = 0; i < p.ShearElemLst.Count; i++)
                {
                    if (!DeletedNodeLst.Contains(p.ShearElemLst[i].FNode.ID))
                    {
                        DeletedNodeLst.Add(p.ShearElemLst[i].FNode.ID);
                    }
                    if (!DeletedNodeLst.Contains(p.ShearElemLst[i].TNode.ID))
                    {
                        DeletedNodeLst.Add(p.ShearElemLst[i].TNode.ID);
                    }
                    DeletedElemLst.Add(p.ShearElemLst[i].ID);
                }
            }

            // Whole paths are appended in walk order; IdentifyInnerCell reverses this list
            // afterwards.
            InnerCell.ShearElemLst.AddRange(exist);

            // The walk continues from the found path's last TNode and stops without error on
            // reaching LastNode.
            if (m_recursiveFindPath < m_shearElementLst.Count)
            {
                if (p.ShearElemLst.Last().TNode.ID != LastNode.ID)
                {
                    FindPath(p.ShearElemLst.Last().TNode);
                }
            }
            else
            {
                // The message is carried in Exception.Data under "UserMessage" rather than in the
                // exception text.
                throw new Exception { Data = { { "UserMessage", "FindPath recursive error" } } };
            }
        }

        /// <summary>
        /// Does nothing unless FirstNode has a positive ID, as set by FindLowerStoolFirstNode.
        /// </summary>
        public void IdentifyInnerCell()
        {
            if (FirstNode.ID > 0)
            {
                List<ShearElement> eltmpLst = new List<ShearElement>(m_shearJunctionNodes[FirstNode.ID]);
                ShearElement elem = null;

                // 99 is the starting bound, so the single-change-point element with the smallest
                // change-point value below 99 is chosen, e.g. values [3] and [1] select the
                // element with [1].
                int id = 99;
                for (int i = 0; i < eltmpLst.Count; i++)
                {
                    if (eltmpLst[i].ChangePointLst.Count == 1 && eltmpLst[i].ChangePointLst[0] < id)
                    {
                        elem = eltmpLst[i];
                        id = eltmpLst[i].ChangePointLst[0];
                    }
                }
                int targetId = -1;
                DeterminateShearFlowPath p = null;
                List<ShearElement> exist = null;
                // targetId keeps the index of the last matching path in m_determinatePath, and
                // that index is handed to the three-argument FindPath overload.
                for (int i = 0; i < m_determinatePath.Count; i++)
                {
                    if (m_determinatePath[i].ShearElemLst.Contains(elem))
                    {
                        p = m_determinatePath[i];
                        targetId = i;
                        exist = new List<ShearElement>(m_determinatePath[i].ShearElemLst);
                    }
                }

                if (exist != null)
                {
                    for (int i = 0; i < exist.Count; i++)
                    {
                        exist[i].ChangePointLst.Add(InnerCell.ID);
                    }
                }


                // Only the copy is reversed; the path stored in m_determinatePath keeps its order.
                exist.Reverse();
                id = InnerCell.ID;
                FindPath(exist, id, targetId);
                // The counter is reset so the recursive walk's depth guard and its first-step
                // bookkeeping start fresh.
                m_recursiveFindPath = 0;
                FindPath(exist[0].FNode);
                // The inner cell's element order is: the walked paths reversed, then the first
                // path, then UnconnectDPathElemLst.
                InnerCell.ShearElemLst.Reverse();
                InnerCell.ShearElemLst.AddRange(exist);
                InnerCell.ShearElemLst.AddRange(UnconnectDPathElemLst);
                // The first element in that order becomes the slit element and its TNode the slit
                // node; an empty list here would throw.
                InnerCell.SlitNode = InnerCell.ShearElemLst[0].TNode;
                InnerCell.SlitElement = InnerCell.ShearElemLst[0];
                InnerCell.SlitElement.IsSlitElement = true;
                var attacheElemIDLst = new List<int>();
                InnerCell.ShearElemLst.ForEach(shearElem => attacheElemIDLst.Add(shearElem.ID));

                //Space Model
                var tempSpace = new ShearSpaceModel
                {
                    SpaceId = InnerCell.ID,
                    AttachElemIDLst = attacheElemIDLst
                };
                var shearSpaceModel = tempSpace;
                // The same model instance is recalculated from the attached element IDs and then
                // added to both the local space list and the section model.
                shearSpaceModel.ReCalculateSpace(attacheElemIDLst);
                m_shearSpaceIDLst.Add(shearSpaceModel);
                m_sectionModel.ShearSpaceLst.Add(shearSpaceModel);
            }
        }
        /// <summary>
        /// Acts only when exactly two four-way junction nodes exist.
        /// </summary>
        public void FindLowerStoolFirstNode()
        {
            // 當兩個看似相同的座標並非直接連結時的判斷方式
            if (m_4JunctionNodes.Count == 2)
            {
                List<ShearElement> EndNodeElementLst = new List<ShearElement>();
                List<ShearElement> sEndNodeElementLst = new List<ShearElement>();

                // Elements with two or more change points land in neither list; the branch below
                // runs only if no element lacks a positive change point and at least one has a
                // single positive one.
                foreach (ShearElement elem in m_shearElementLst)
                {
                    if (elem.ChangePointLst.Count == 0 || (elem.ChangePointLst.Count == 1 && elem.ChangePointLst[0] <= 0)) // 沒有轉折點
                    {
                        EndNodeElementLst.Add(elem); // 沒有轉折且都是以半船區分拉伸剪的結束列表
                    }
                }
                foreach (ShearElement elem in m_shearElementLst)
                {
                    if (elem.ChangePointLst.Count == 1 && elem.ChangePointLst[0] > 0) // 有轉折點
                    {
                        sEndNodeElementLst.Add(elem); // 有轉折且都是以半船區分拉伸剪的開始列表 
                    }
                }

                //找到最下方的結束節點
                if (EndNodeElementLst.Count == 0 && sEndNodeElementLst.Count > 0)
                {
                    // The keys are doubles cast to int to look up nodes, so they are expected to
                    // hold whole node IDs.
                    double firstKey = m_4JunctionNodes.Keys.ToList()[0];
                    ShearNode node1 = m_ShearNodeMap[(int)firstKey];
                    double secondKey = m_4JunctionNodes.Keys.ToList()[1];
                    ShearNode node2 = m_ShearNodeMap[(int)secondKey];
                    // The junction node with negative Y becomes TFirstNode; at Y = 0 or above, the
                    // other node does, e.g. Y = -5 picks node1 and Y = 0 picks node2.
                    if (node1.Y < 0)
                    {
                        TFirstNode = node1;
                        TLastNode = node2;
                    }
                    else
                    {
                        TFirstNode = node2;
                        TLastNode = node1;
                    }

                    // A negative ID means no inner cell exists yet, so a new space ID is allocated
                    // and the section is marked as not half-ship.
                    if (InnerCell.ID < 0)
                    {
                        InnerCell.ID = ++m_SpaceId;
                        HalfShip = false;
                    }

                    //以下找最後一個Element By Node
                    List<ShearElement> lastElemLst = new List<ShearElement>(m_shearJunctionNodes[TFirstNode.ID]);
                    ShearElement endElem = null;
                    for (int i = 0; i < lastElemLst.Count; i++)
                    {
                        if (lastElemLst[i].ChangePointLst.Count == 1)
                        {
                            endElem = lastElemLst[i];
                            // A path matches only if it starts with the chosen element; its end
                            // nodes then become LastNode and FirstNode before the path is reversed
                            // in place.
                            for (int j = 0; j < m_determinatePath.Count; j++)
                            {
                                if (m_determinatePath[j].ShearElemLst.Contains(endElem)
                                    && m_determinatePath[j].ShearElemLst[0] == endElem)
                                {
                                    LastNode = m_determinatePath[j].ShearElemLst[0].FNode;
                                    FirstNode = (m_determinatePath[j].ShearElemLst[m_determinatePath[j].ShearElemLst.Count - 1]).TNode;
                                    LastElement = m_determinatePath[j].ShearElemLst[0];
                                    FirstElement = m_determinatePath[j].ShearElemLst[m_determinatePath[j].ShearElemLst.Count - 1];
                                    // This reversal changes the stored path itself, so after it
                                    // the matched element is no longer first and the same path
                                    // cannot match again.
                                    m_determinatePath[j].ShearElemLst.Reverse();
                                    m_determinatePath[j].ShearElemLst.ForEach(elem => elem.ChangePointLst.Add(InnerCell.ID));
                                    FindPath(m_determinatePath[j].ShearElemLst, InnerCell.ID, m_determinatePath[j].ID);
                                }
                            }
                        }
                    }
                }
            }
        }

        //計算元素分配外壓力角度
        public double DetermineAngle(double y1, double z1, double y2, double z2, double y3, double z3)
        {
            double angleA = 0;
            double a = Math.Sqrt(Math.Pow(y1 - y2, 2) + Math.Pow(z1 - z2, 2));
            double b = Math.Sqrt(Math.Pow(y1 - y3, 2) + Math.Pow(z1 - z3, 2));
            double c = Math.Sqrt(Math.Pow(y2 - y3, 2) + Math.Pow(z2 - z3, 2));
            // Law of cosines for the angle at (y2, z2) between sides a and c, opposite side b;
            // e.g. (0,0), (1,0), (1,1) give a = 1, b = √2, c = 1, cosA = 0, so π/2 radians is
            // returned.
            double cosA = (c * c + a * a - (b * b)) / (2 * a * c);

            // The clamp keeps rounding error from pushing cosA outside Acos's domain; if the
            // middle point coincides with an end, a or c is zero, giving NaN or infinity, which a
            // NaN result passes through.
            if (cosA < -1) { cosA = -1; }
            else if (cosA > 1) { cosA = 1; }

            angleA = Math.Acos(cosA);

            return angleA;
        }
    }
}
