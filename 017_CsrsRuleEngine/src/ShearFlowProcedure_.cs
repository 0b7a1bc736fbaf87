/*
 * Splits every shear element whose two end nodes lie strictly on opposite sides of the neutral
 * axis into two elements that meet at a new node on the axis. For each such element, the crossing
 * point comes from intersecting its strake with a horizontal line at the axis height. The new node
 * is appended to m_shearNodes, and the two halves replace the original in m_shearElements. The
 * halves also take its place in the main flow path, in any determinate flow path holding it, and
 * in the spaces that list its ID. Stiffeners are shared out between the halves by matching
 * coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.Modeler;


namespace Csrs.RuleEngine
{
    public partial class ShearFlowProcedure
    {
        /// <summary>
        /// Elements that are split are never re-examined, because the candidate list is built once
        /// before any splitting.
        /// </summary>
        private void NAIntersectionNodeElement()
        {
            // The neutral axis height is scaled by 1000 before comparing with node Z. Example: an
            // axis height of 5.2 gives 5200, so an element with nodes at Z 4800 and 6000
            // qualifies. An element with an end node exactly at 5200 does not.
            List<ShearElement> elementlist = m_shearElements.FindAll(p => p.FirstNode.Z < m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value * 1000 && p.SecondNode.Z > m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value * 1000 || p.FirstNode.Z > m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value * 1000 && p.SecondNode.Z < m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value * 1000);

            if (elementlist == null || elementlist.Count == 0)
                return;

            // The loop runs over the separate elementlist, so removing from and adding to
            // m_shearElements inside it does not disturb the enumeration.
            foreach(ShearElement item in elementlist)
            {
                //Find matching strake for item
                StrakeModel strakemodel = item.Strake;

                //get naCross Z
                Point3D naIntP = m_eyeshotKernel.IntersectionOfTwoCurves(strakemodel, m_sectionModel.LongShearFlowModel.NeutralAxisHeight.Value * 1000, m_shearNodes.Max(n => n.NodeY.Value) + 1000);

                // When the strake has no intersection with the axis line, which is extended to
                // 1000 beyond the largest node Y, the element is left whole.
                if (naIntP == null)
                    continue;


                //Get Stiffeners, if they exist in the current element
                List<int> stfnrlist = item.StiffenerNumList;

                List<StiffenerProperty> stfnrlookups = null;

                // Resolves the element's stiffener IDs to their property records. When the element
                // has no ID list, stfnrlookups stays null and the stiffener split below is
                // skipped.
                if (stfnrlist != null)
                   stfnrlookups = m_sectionModel.StiffenersList.FindAll(delegate (StiffenerProperty st) { return stfnrlist.Contains(st.StiffenerID.Value); });

                //Create intersecting node on NA intersecing with the element
                ShearNodes newnode = new ShearNodes();
                // The new node ID is one more than the current node count, so it follows on from
                // the existing numbering as nodes are added.
                newnode.SetId(m_shearNodes.Count + 1);
                newnode.SetY(naIntP.Y.Value);
                newnode.SetZ(naIntP.Z.Value);
                m_shearNodes.Add(newnode);

                //Create first intersecting element
                ShearElement elem1 = new ShearElement();
                elem1.SetFirstNode(item.FirstNode);
                elem1.SetSecondNode(newnode);
                // The first half reuses the original element's ID, so references by that ID still
                // resolve to the lower-numbered half.
                elem1.SetElementId(item.ElementId.Value);
                elem1.Strake = strakemodel;
                elem1.ShearEfficiency.Value = strakemodel.StrakeShearCapacity.Value;
                elem1.SetThickness(!strakemodel.Thickness.Value.HasValue ? 0 : strakemodel.Thickness.Value.Value - strakemodel.CorrosionAddition.Value / 2 * strakemodel.StrakeShearCapacity.Value / 100);
                elem1.Length.Value = m_shearFlowFormula.CalcLengthofElement(elem1.FirstNode.NodeY.Value, elem1.FirstNode.NodeZ.Value, elem1.SecondNode.NodeY.Value, elem1.SecondNode.NodeZ.Value);
                // This call overrides the corrosion-adjusted thickness set two lines above, so
                // both halves end up with the original element's thickness.
                elem1.SetThickness(item.Thickness.Value);
                elem1.IsCLElement = item.IsCLElement;
                // elem1 starts at the original first node, never at newnode, so it inherits the
                // original slit status.
                elem1.SetSlitCreationStatus(item.IsSlitted && elem1.FirstNode != newnode ? true : false);
                elem1.AssociatedSpaceId.AddRange(item.AssociatedSpaceId);

                //Create second intersecting element
                ShearElement elem2 = new ShearElement();
                elem2.SetFirstNode(newnode);
                elem2.SetSecondNode(item.SecondNode);
                // The count is taken while the original element is still in the list, so the ID is
                // one past the count before the split.
                elem2.SetElementId(m_shearElements.Count + 1);
                elem2.Strake = strakemodel;
                elem2.ShearEfficiency.Value = strakemodel.StrakeShearCapacity.Value;
                elem2.SetThickness(!strakemodel.Thickness.Value.HasValue ? 0 : strakemodel.Thickness.Value.Value - strakemodel.CorrosionAddition.Value / 2 * strakemodel.StrakeShearCapacity.Value / 100);
                elem2.Length.Value = m_shearFlowFormula.CalcLengthofElement(elem2.FirstNode.NodeY.Value, elem2.FirstNode.NodeZ.Value, elem2.SecondNode.NodeY.Value, elem2.SecondNode.NodeZ.Value);
                elem2.SetThickness(item.Thickness.Value);
                elem2.IsCLElement = item.IsCLElement;
                // elem2 always starts at newnode, so this status is always false.
                elem2.SetSlitCreationStatus(item.IsSlitted && elem2.FirstNode != newnode ? true : false);
                elem2.AssociatedSpaceId.AddRange(item.AssociatedSpaceId);

                //Associate semi-imperious NA panel and stiffeners their appropriate element
                List<ShearSpaceModel> shearspaceList = m_sectionModel.SpaceList.FindAll(l=> l.ShearElementIDList.Contains(item.ElementId.Value));

                if(shearspaceList != null && shearspaceList.Count > 0)
                {
                    // Spaces that referenced the original ID already cover elem1 through the
                    // reused ID. Adding elem2's ID keeps both halves associated with those spaces.
                    shearspaceList.ForEach(delegate (ShearSpaceModel sp) {sp.ShearElementIDList.Add(elem2.ElementId.Value); });
                }

                // A stiffener goes to elem1 only when both its Y and its Z exactly equal one of
                // elem1's end node coordinates. These are the original first node and the new axis
                // node. The remaining IDs go to elem2.
                if(stfnrlookups != null)
                {
                    //get the element Y points by finding the start and endY of the element because of the stiffeners
                    List<double> ypointList = new List<double>() { elem1.FirstNode.Y, elem1.SecondNode.Y };

                    //get the corresponding Z-points
                    List<double> zpointList = new List<double>() { elem1.FirstNode.Z, elem1.SecondNode.Z };

                    //Assign the stiffener to the correct node
                    elem1.SetStiffenerNumList(stfnrlookups.Where(stiffnr => (ypointList.Contains(stiffnr.StiffenerY.Value) && zpointList.Contains(stiffnr.StiffenerZ.Value))).Select(stiffnr => stiffnr.StiffenerID.Value).ToList());

                    if (elem1.StiffenerNumList != null || elem1.StiffenerNumList.Count > 0)
                    {
                        elem2.SetStiffenerNumList(item.StiffenerNumList.FindAll(stiffnr => !elem1.StiffenerNumList.Contains(stiffnr)));
                    }
                    else
                    {
                        elem2.SetStiffenerNumList(item.StiffenerNumList);
                    }
                }

                //Remove the original element and append the intersecting nodes onto required elements
                m_shearElements.Remove(item);
                // The halves are appended at the end of m_shearElements rather than inserted at
                // the original element's position.
                m_shearElements.Add(elem1);
                m_shearElements.Add(elem2);

                //Add nodes to determinate Shear Flow Node Id
                if (m_mainFlowPathElements.Contains(item))
                {
                    // Inserting both halves at the original index keeps the main flow path in
                    // traversal order, with elem1 before elem2.
                    int mainFlowindex = m_mainFlowPathElements.IndexOf(item);
                    m_mainFlowPathElements.Remove(item);
                    m_mainFlowPathElements.Insert(mainFlowindex, elem1);
                    m_mainFlowPathElements.Insert(mainFlowindex + 1, elem2);
                }

                //Get determinate flow path by item
                DeterminateShearFlowPath flowpath = m_determinatePath.FirstOrDefault(p => p.ShearElements.Contains(item));

                // Only the first determinate path containing the original element is updated.
                if (flowpath != null)
                {
                    //Replace determinate shear flow path element on NA Intersection
                    int index = flowpath.ShearElements.IndexOf(item);
                    if (index >= 0)
                    {
                        flowpath.ShearElements.Remove(item);
                        flowpath.ShearElements.InsertRange(index, new List<ShearElement> { elem1, elem2 });

                    }

                    //Collect the element ids of the determinate shear flow path
                    List<int> elementIdList = new List<int>();
                    // After the split, the path's ID list includes the reused ID, which elem1
                    // carries, and elem2's new ID.
                    flowpath.ShearElements.ForEach(delegate (ShearElement el) { elementIdList.Add(el.ElementId.Value); });

                    //Assign the flow path elements found on the main flow path.
                    List<ShearElement> flowpathElements = m_mainFlowPathElements.FindAll(delegate (ShearElement p) { return elementIdList.Contains(p.ElementId.Value); });

                    // When any main-path elements match these IDs, the determinate path is
                    // replaced by them, in main-path order. Otherwise it keeps its own spliced
                    // list.
                    if (flowpathElements != null && flowpathElements.Count > 0)
                    {
                        flowpath.ShearElements = flowpathElements;
                    }
                }
            }
        }
    }
}
