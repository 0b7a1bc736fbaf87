using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.Modeler;


namespace Csrs.RuleEngine
{
    public partial class ShearFlowProcedure
    {
        private void NAIntersectionNodeElement()
        {
            // Only elements whose end nodes lie strictly on opposite sides of the line Z =
            // ShearCenterZ * 1000 are split; an element with an end exactly on that line is left
            // whole.
            List<ShearElement> elementlist = m_shearElements.FindAll(p => p.FirstNode.Z < m_sectionModel.ShearCenterZ * 1000 && p.SecondNode.Z > m_sectionModel.ShearCenterZ * 1000 || p.FirstNode.Z > m_sectionModel.ShearCenterZ * 1000 && p.SecondNode.Z < m_sectionModel.ShearCenterZ * 1000);

            if (elementlist == null || elementlist.Count == 0)
                return;

            // The loop runs over the separate list from the search above, so removing and adding
            // items in m_shearElements inside the loop does not disturb it.
            foreach(ShearElement item in elementlist)
            {
                //Find matching strake for item
                StrakeModel strakemodel = m_sectionModel.StrakeModelList.FirstOrDefault(p => p.StartY <= item.MiddleY && p.EndY > item.MiddleY);

                //get naCross Z
                Point3D naIntP = m_eyeshotKernel.GetPointIntercept(strakemodel, m_sectionModel.ShearCenterZ * 1000, m_sectionModel.ShearCenterY * 1000 + 1000);

                // With no crossing point the element stays unsplit and nothing is changed for it.
                if (naIntP == null)
                    continue;


                //Get Stiffeners, if they exist in the current element
                List<int> stfnrlist = item.StiffenerNumList;

                List<StiffenerProperty> stfnrlookups = null;

                if (stfnrlist != null)
                   stfnrlookups = m_sectionModel.StiffenerPropertyList.FindAll(delegate (StiffenerProperty st) { return stfnrlist.Contains(st.StiffenerNumber); });

                //Create intersecting node on NA intersecing with the element
                ShearNodes newnode = new ShearNodes();
                // The new node id is the next in sequence, so it stays unique only while node ids
                // run 1..Count with no gaps.
                newnode.SetId(m_shearNodes.Count + 1);
                newnode.SetY(naIntP.Y);
                newnode.SetZ(naIntP.Z);
                m_shearNodes.Add(newnode);

                //Create first intersecting element
                ShearElement elem1 = new ShearElement();
                elem1.SetFirstNode(item.FirstNode);
                elem1.SetSecondNode(newnode);
                // The first half keeps the original id, so anything that refers to the old element
                // by id now resolves to the lower part.
                elem1.SetElementId(item.ElementId);
                elem1.SetStrakeNumber(strakemodel.StrakeNumber);
                elem1.SetSineOf(strakemodel.SineOf);
                // The web thickness share is reduced by half the plate thickness times SineOf /
                // 100; for example 80 - 20 / 2 * 50 / 100 = 75, and it is 0 when the strake has no
                // value.
                elem1.SetShearAreaPercentWebThickness(!strakemodel.ShearAreaPercentWebThickness.HasValue ? 0 : strakemodel.ShearAreaPercentWebThickness.Value - strakemodel.Thickness / 2 * strakemodel.SineOf / 100);
                elem1.SetShearFlow(m_shearFlowFormula.ClaculateShearFlow(elem1.FirstNode.Y, elem1.FirstNode.Z, elem1.SecondNode.Y, elem1.SecondNode.Z));
                elem1.SetThickness(item.Thickness);
                elem1.SetPanelType(item.PanelType);
                // A half is flagged only when the original element is flagged and that half's
                // first node is also semi-imperious.
                elem1.SetIsSemiImperiousNAPanel(item.IsSemiImperiousNAPanel && elem1.FirstNode.IsSemiImperious ? true : false);
                elem1.SetShearspaceId(item.ShearspaceId);

                //Create second intersecting element
                ShearElement elem2 = new ShearElement();
                elem2.SetFirstNode(newnode);
                elem2.SetSecondNode(item.SecondNode);
                // This id is taken before the original is removed; the remove plus two adds leaves
                // the list one element longer, so the next split gets a fresh id.
                elem2.SetElementId(m_shearElements.Count + 1);
                elem2.SetStrakeNumber(strakemodel.StrakeNumber);
                elem2.SetSineOf(strakemodel.SineOf);
                elem2.SetShearAreaPercentWebThickness(!strakemodel.ShearAreaPercentWebThickness.HasValue ? 0 : strakemodel.ShearAreaPercentWebThickness.Value - strakemodel.Thickness / 2 * strakemodel.SineOf / 100);
                elem2.SetShearFlow(m_shearFlowFormula.ClaculateShearFlow(elem2.FirstNode.Y, elem2.FirstNode.Z, elem2.SecondNode.Y, elem2.SecondNode.Z));
                elem2.SetThickness(item.Thickness);
                elem2.SetPanelType(item.PanelType);
                elem2.SetIsSemiImperiousNAPanel(item.IsSemiImperiousNAPanel && elem2.FirstNode.IsSemiImperious ? true : false);
                elem2.SetShearspaceId(item.ShearspaceId);

                //Associate semi-imperious NA panel and stiffeners their appropriate element
                List<ShearSpaceModel> shearspaceList = m_sectionModel.ShearSpaceModelList.FindAll(l=> l.ParentShearSpaceId == item.ShearspaceId);

                if(shearspaceList != null && shearspaceList.Count > 0)
                {
                    // Child shear spaces of the split element are attached to the second half.
                    shearspaceList.ForEach(delegate (ShearSpaceModel sp) {sp.ElementId = elem2.ElementId; });
                }

                if(stfnrlookups != null)
                {
                    //get the element Y points by finding the start and endY of the element because of the stiffeners
                    List<double> ypointList = new List<double>() { elem1.FirstNode.Y, elem1.SecondNode.Y };

                    //get the corresponding Z-points
                    List<double> zpointList = new List<double>() { elem1.FirstNode.Z, elem1.SecondNode.Z };

                    //Assign the stiffener to the correct node
                    elem1.SetStiffenerNumList(stfnrlookups.Where(stiffnr => (ypointList.Contains(stiffnr.PositionY) && zpointList.Contains(stiffnr.PositionZ))).Select(stiffnr => stiffnr.StiffenerNumber).ToList());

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
                m_shearElements.Add(elem1);
                m_shearElements.Add(elem2);

                //Add nodes to determinate Shear Flow Node Id
                if (m_mainFlowPathElements.Contains(item))
                {
                    // The two halves take the original's place in the same order, so the main path
                    // order is kept.
                    int mainFlowindex = m_mainFlowPathElements.IndexOf(item);
                    m_mainFlowPathElements.Remove(item);
                    m_mainFlowPathElements.Insert(mainFlowindex, elem1);
                    m_mainFlowPathElements.Insert(mainFlowindex + 1, elem2);
                }

                //Get determinate flow path by item
                DeterminateShearFlowPath flowpath = m_determinatePath.FirstOrDefault(p => p.ElementLookup.Contains(item));

                if (flowpath != null)
                {
                    //Replace determinate shear flow path element on NA Intersection
                    int index = flowpath.ElementLookup.IndexOf(item);
                    if (index >= 0)
                    {
                        flowpath.ElementLookup.Remove(item);
                        // The first half is inserted before the second, following the direction
                        // from the original first node to its second node.
                        flowpath.ElementLookup.InsertRange(index, new List<ShearElement> { elem1, elem2 });

                    }

                    //Collect the element ids of the determinate shear flow path
                    List<int> elementIdList = new List<int>();
                    flowpath.ElementLookup.ForEach(delegate (ShearElement el) { elementIdList.Add(el.ElementId); });

                    //Assign the flow path elements found on the main flow path.
                    List<ShearElement> flowpathElements = m_mainFlowPathElements.FindAll(delegate (ShearElement p) { return elementIdList.Contains(p.ElementId); });

                    if (flowpathElements != null && flowpathElements.Count > 0)
                    {
                        flowpath.ElementLookup = flowpathElements;
                    }
                }
            }
        }
    }
}
