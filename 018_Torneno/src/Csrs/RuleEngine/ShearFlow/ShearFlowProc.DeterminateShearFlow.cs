/*
 * Computes the determinate shear flow of each element on the section's non-independent paths and
 * writes a table of the results to MainOutfile. DeterminateShearFlow first runs the unclosed paths
 * through CalcUnClosedDeterminateShearFlow. It then passes the non-independent paths to
 * NextDeterminateShearFlow, which handles one path per call and recurses on the rest. The shared
 * maps m_startNodeElemLstMap and m_endNodeElemLstMap decide the order: processing an element
 * removes it from them, which makes further nodes eligible start points. Flow carries from path to
 * path through each ShearNode's StartDSF and EndDSF, and CalcDeterminateForStiffener adds the
 * stiffeners found at an element's end node. Every method adds a tag to the exception's
 * UserMessage data entry and rethrows.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearFlowProc
    {
        /// <summary>
        /// Consumes remainder one path per call. The caller's list shrinks too, because Remove acts
        /// on the same instance that was passed in.
        /// </summary>
        public void NextDeterminateShearFlow(List<DeterminateShearFlowPath> remainder)
        {
            try
            {
                // Counted before any work is done, so calls that return early still add to the
                // total checked by the guard after the recursive call.
                m_recursiveDCount++;
                if (remainder.Count > 0)
                {
                    // These are boundary nodes that still have unprocessed outgoing elements. A
                    // node's key is dropped from the start map once its list empties, so this list
                    // shrinks as paths are consumed.
                    var boundary_node_list = (from node in this.m_startNodeElemLstMap.Keys
                                              where this.m_ShearNodeMap.ContainsKey(node) && this.m_ShearNodeMap[node].isBoundaryNode
                                              select node).ToList<int>();

                    List<int> in_start_not_in_end_list = null;
                    // With no boundary start left, a node becomes a candidate once nothing still
                    // ends there. For example, a node whose end list is [e1, e2] qualifies only
                    // after the loop below has removed both e1 and e2.
                    if (boundary_node_list == null || boundary_node_list.Count == 0)
                    {
                        in_start_not_in_end_list = (from node in this.m_startNodeElemLstMap.Keys
                                                    where
                                                        !this.m_endNodeElemLstMap.ContainsKey(node) ||
                                                        (this.m_endNodeElemLstMap.ContainsKey(node) && this.m_endNodeElemLstMap[node].Count == 0)
                                                    select node).ToList<int>();
                    }
                    else
                    {
                        in_start_not_in_end_list = new List<int>(boundary_node_list);
                    }
                    DeterminateShearFlowPath determinateShearFlowPath = new DeterminateShearFlowPath();
                    if (in_start_not_in_end_list != null && in_start_not_in_end_list.Count > 0)
                    {
                        // Picks the first remaining path that starts at a candidate start node and
                        // ends on a boundary node; while boundary start nodes remain, it must also
                        // start on one. If none matches, FirstOrDefault
                        // gives null and the copy of OpenElementList below throws, which the catch
                        // tags and rethrows.
                        determinateShearFlowPath = (from path in remainder.FindAll((DeterminateShearFlowPath path) => 
                                                                                   path.OpenElementList != null && path.OpenElementList.Count > 0 &&
                                                                                   in_start_not_in_end_list.Contains(path.OpenElementList[0].startNodeId) &&
                                                                                   m_ShearNodeMap.ContainsKey(path.OpenElementList[0].startNodeId) &&
                                                                                   (boundary_node_list.Count == 0 || m_ShearNodeMap[path.OpenElementList[0].startNodeId].isBoundaryNode) &&
                                                                                   m_ShearNodeMap.ContainsKey(path.OpenElementList.Last().endNodeId) &&
                                                                                   m_ShearNodeMap[path.OpenElementList.Last().endNodeId].isBoundaryNode)
                                                   select path).FirstOrDefault<DeterminateShearFlowPath>();
                    }else
                    {
                        // No candidate start node means no further path can be ordered, so the
                        // remaining paths stay in remainder and the method returns without error.
                        return; 
                    }
                    
                    // Walks a copy of the path's elements in order. An element whose start node is
                    // the previous element's end node reads the EndDSF written one step earlier.
                    List<ShearElement> list = new List<ShearElement>(determinateShearFlowPath.OpenElementList);
                    bool isFirst = true;
                    for (int i = 0; i < list.Count;)
                    {
                        ShearElement element = list[i++];
                        double thickness = element.thickness;
                        double stiffenerShear = CalcDeterminateForStiffener(element);
                        double startShearFlow = 0.0;
                        // Only the path's first element may take its starting value from a
                        // boundary node that opens this same path. isFirst then switches off, so
                        // later elements fall through to the other branches.
                        if ((element.startNode.IsStartPath && element.startNode.isBoundaryNode && element.startNode.StartPathId == determinateShearFlowPath.pathId) & isFirst)
                        {
                            startShearFlow = element.startNode.StartDSF;
                            isFirst = false;
                        }
                        else
                            if (element.startNode.IsStartPath && element.startNode.IsEndPath)
                        {
                            // A node that both starts and ends paths passes on StartDSF, which
                            // collects the shear of each processed element ending there.
                            startShearFlow = element.startNode.StartDSF;
                        }
                        else
                        {
                            // Otherwise the starting flow is the value the last element ending at
                            // this node left as EndDSF.
                            startShearFlow = element.startNode.EndDSF;
                        }
                        element.qD = startShearFlow;
                        // Lengths, thickness and z are divided by 1000 before the formula; for
                        // example, a 12 mm plate passes as 0.012. stiffenerShear is the stiffener sum at the
                        // element's end node, so the element's own shear already includes it.
                        element.Shear = m_shearFlowFormula.CalcTorsionalShear(element.PorefactHor, thickness / 1000.0, element.length / 1000.0, element.endNode.z / 1000.0, element.startNode.z / 1000.0, m_sectionModel.E, m_sectionModel.v, stiffenerShear);
                        int key1 = element.startNode.nodeId;
                        int key2 = element.endNode.nodeId;
                        // Overwrites rather than adds, so at a node reached by several elements
                        // EndDSF holds only the latest shear, while StartDSF below accumulates all
                        // of them.
                        element.endNode.EndDSF = element.Shear;
                        // Removing the element from its end node's incoming list is what lets that
                        // node pass the empty-end-list test in a later call. Example: with
                        // StartDSF at 0 and incoming shears of 2 and then 3, StartDSF ends at 5.
                        if (this.m_endNodeElemLstMap.ContainsKey(key2) && this.m_endNodeElemLstMap[key2].Contains(element))
                        {
                            this.m_endNodeElemLstMap[key2].Remove(element);
                            if (element.endNode.IsStartPath)
                            {
                                element.endNode.StartDSF = element.endNode.StartDSF + element.Shear;
                            }
                        }
                        // An element leaves its start node's outgoing list only when that node
                        // opens a path. Dropping the key once the list is empty removes the node
                        // from both candidate queries on the next call.
                        if (this.m_startNodeElemLstMap.ContainsKey(key1) && element.startNode.IsStartPath)
                        {
                            this.m_startNodeElemLstMap[key1].Remove(element);
                            if (this.m_startNodeElemLstMap[key1].Count == 0)
                            {
                                this.m_startNodeElemLstMap.Remove(key1);
                            }
                        }
                    }
                    // Each recursive call therefore sees one path fewer, so the recursion depth is
                    // bounded by the initial number of paths.
                    remainder.Remove(determinateShearFlowPath);
                    if (remainder.Count > 0)
                    {
                        this.NextDeterminateShearFlow(remainder);
                    }else
                    {
                        return;
                    }
                    // Runs after the nested calls have returned, with the counter holding the
                    // calls made by all of them. With more than 20 elements, a count above twice
                    // the element count aborts with a user message; for example, 51 calls for 25
                    // elements.
                    if (this.m_shearElementLst.Count > 20 && this.m_recursiveDCount > this.m_shearElementLst.Count * 2)
                    {
                        Exception ex = new Exception();
                        if (ex.Data.Contains("UserMessage"))
                        {
                            ex.Data["UserMessage"] = "Cannot Determine Closed cell elements";
                            throw ex;
                        }
                        else
                        {
                            ex.Data.Add("UserMessage", "Cannot Determine Closed cell elements");
                            throw ex;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every recursive frame the exception passes through appends this tag, so a
                // failure three calls deep carries it three times, after any message set inside.
                string message = "->NextDeterminateShearFlow ";
                if (ex.Data.Contains("UserMessage"))
                {
                    ex.Data["UserMessage"] = ex.Data["UserMessage"]?.ToString() + message;
                }
                else
                {
                    ex.Data.Add("UserMessage", message);
                }
                throw ex;
            }
        }

        public void DeterminateShearFlow()
        {
            try
            {

                if (this.UnClosedDeterminatePath.Count > 0)
                {
                    for (int i = 0; i < this.UnClosedDeterminatePath.Count; i++)
                    {
                        this.CalcUnClosedDeterminateShearFlow(this.UnClosedDeterminatePath[i].OpenElementList, 0);
                    }
                }
                // Two separate lists of the same paths are built. NextDeterminateShearFlow
                // consumes the second by removing each path it handles, while _shearFlowPathList
                // keeps all of them for the report below.
                this._shearFlowPathList = this.m_determinatePath.FindAll((DeterminateShearFlowPath p) => !p.isIndependent);
                List<DeterminateShearFlowPath> list = this.m_determinatePath.FindAll((DeterminateShearFlowPath p) => !p.isIndependent);
                this.NextDeterminateShearFlow(list);
                string text = "";
                text = " Determinate Pathe definition below:";
                this.MainOutfile.WriteLine(text);
                // Header columns are separated by a tilde and a tab, while the data rows below use
                // only the tilde.
                text = "path~Line no.~\tNode i~\tNode k~\tThickness~\tLength~\tzi~\tzk~\tzji~\tzjk~\taji~\tajk~\tqDi*10-6 (N/mm)~\tqDk*10-6 (N/mm)";
                this.MainOutfile.WriteLine(text);
                text = "";
                for (int j = 0; j < this._shearFlowPathList.Count<DeterminateShearFlowPath>(); j++)
                {
                    List<ShearElement> pathElements = new List<ShearElement>(this._shearFlowPathList[j].OpenElementList);
                    for (int i = 0; i < pathElements.Count<ShearElement>(); i++)
                    {
                        int elemId = pathElements[i].elemId;
                        int csrs43ElemId = pathElements[i].csrs43ElemId;
                        int nodeId = pathElements[i].startNode.nodeId;
                        int endNodeId = pathElements[i].endNode.nodeId;
                        double thickness = pathElements[i].thickness;
                        double length = pathElements[i].length;
                        double z = pathElements[i].startNode.z;
                        double endZ = pathElements[i].endNode.z;
                        // The offset columns add each node's zoffset to its z.
                        double startOffsetZ = z + pathElements[i].startNode.zoffset;
                        double endOffsetZ = endZ + pathElements[i].endNode.zoffset;
                        double nodalArea = pathElements[i].startNode.nodalArea;
                        double nodalArea2 = pathElements[i].endNode.nodalArea;
                        // The last two columns are PorefactHor and Shear scaled by 1000; for
                        // example, a Shear of 0.0042 is written as 4.2.
                        double startShearFlow = pathElements[i].PorefactHor * 1000.0;
                        double endShearFlow = pathElements[i].Shear * 1000.0;
                        // Each row begins with P and the element id. double.ToString uses the
                        // current culture, so the decimal separator follows the machine's
                        // settings.
                        text = string.Concat(new string[]
                        {
                            "P",
                            elemId.ToString(),
                            "~",
                            csrs43ElemId.ToString(),
                            "~",
                            nodeId.ToString(),
                            "~",
                            endNodeId.ToString(),
                            "~",
                            thickness.ToString(),
                            "~",
                            length.ToString(),
                            "~",
                            z.ToString(),
                            "~",
                            endZ.ToString(),
                            "~",
                            startOffsetZ.ToString(),
                            "~",
                            endOffsetZ.ToString(),
                            "~",
                            nodalArea.ToString(),
                            "~",
                            nodalArea2.ToString(),
                            "~",
                            startShearFlow.ToString(),
                            "~",
                            endShearFlow.ToString()
                        });
                        this.MainOutfile.WriteLine(text);
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures in this method and in the nested calls get this tag appended to
                // UserMessage before the rethrow.
                string message = "->NextDeterminateShearFlow ";
                if (ex.Data.Contains("UserMessage"))
                {
                    ex.Data["UserMessage"] = ex.Data["UserMessage"]?.ToString() + message;
                }
                else
                {
                    ex.Data.Add("UserMessage", message);
                }
                throw ex;
            }
        }

        /// <summary>
        /// Sums DeterminateShearFlow over the stiffeners in stiffenerListDetermSF that touch the
        /// element's end node. As a side effect it overwrites each such stiffener's
        /// DeterminateShearFlow and adds to the element's StiffenerDSF. With two stiffeners at that
        /// node giving 0.3 and 0.5, it returns 0.8.
        /// </summary>
        private double CalcDeterminateForStiffener(ShearElement element)
        {
            try
            {
                double determinateShearSum = 0.0;
                List<int> attachedStfnrIdList = new List<int>();
                attachedStfnrIdList.Add(element.endNode.nodeId); 

                if (attachedStfnrIdList == null || attachedStfnrIdList.Count == 0)
                {
                    return 0.0;
                }
                List<StiffenerProperty> stiffenerList = this.m_sectionModel.stiffenerListDetermSF;
                // Matches by node id, so a stiffener is picked up if either of its ends sits on
                // the element's end node.
                List<StiffenerProperty> attachedStiffeners = stiffenerList.FindAll((StiffenerProperty stiff) =>
                attachedStfnrIdList.Contains(stiff.startNodeId) || attachedStfnrIdList.Contains(stiff.endNodeId));
                if (attachedStiffeners == null || attachedStiffeners.Count == 0)
                {
                    return 0.0;
                }
                foreach (StiffenerProperty stiffener in attachedStiffeners)
                {
                    double area = stiffener.area;
                    // qs comes from the element's start node coordinates and the stiffener's
                    // coordinates. It feeds only the StiffenerDSF term, not the returned sum.
                    double qs = this.m_shearFlowFormula.CalcQs(element.startNode.y, element.startNode.z, stiffener.y, stiffener.z);
                    stiffener.DeterminateShearFlow = this.m_shearFlowFormula.CalcTorsionalShear(area, (stiffener.z + stiffener.zoffset) / 1000.0, this.m_sectionModel.E, this.m_sectionModel.v);
                    // StiffenerDSF is added to and never reset here, so it grows by one term per
                    // attached stiffener each time this method runs for the element.
                    element.StiffenerDSF = element.StiffenerDSF + this.m_shearFlowFormula.CalcTorsionalShear(area, (stiffener.z + stiffener.zoffset) / 1000.0, this.m_sectionModel.E, qs / 1000.0, element.length / 1000.0);
                    determinateShearSum += stiffener.DeterminateShearFlow;
                }
                // Returns 0.0 when no stiffener touches the end node. The caller passes the sum
                // into the element's own shear.
                return determinateShearSum;
            }
            catch (Exception ex)
            {
                // Adds this method's name to the trail, which then continues through each
                // NextDeterminateShearFlow frame above it.
                string message = "->CalcDeterminateForStiffener ";
                if (ex.Data.Contains("UserMessage"))
                {
                    ex.Data["UserMessage"] = ex.Data["UserMessage"]?.ToString() + message;
                }
                else
                {
                    ex.Data.Add("UserMessage", message);
                }
                throw ex;
            }
        }
    }
}
