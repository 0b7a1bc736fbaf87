/*
 * Builds the shear-flow closed cells of a section and then tidies them. ClosedCellIdentification
 * links each space in the section model to the shear elements on its associated strakes. On
 * strakes with many curve points, it uses GetElemmentOnPartialCellStrk to keep only the run of
 * elements between two boundary points. Links are recorded both ways: element ids on the space,
 * and space ids on the element. MergeClosedCell relies on those two-way links to fold together
 * spaces that share a zero-length element. UpdateSpaceId then renumbers the spaces and rebuilds
 * each element's space list.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class ShearFlowProcedure
    {
        public void ClosedCellIdentification()
        {
            m_eyeshotKernel.ShearFlowSpaceIdentification();
            RuleOutput("**********Space Identification************** \n\n", EnumPriority.Major);

            // This check runs only after the kernel call. When SpaceList is null or empty, nothing
            // is linked and the method returns after logging.
            if (m_sectionModel.SpaceList == null || m_sectionModel.SpaceList.Count == 0)
            {
                RuleOutput("Shear Flow spaces not identified\n\n", EnumPriority.Major);
                return;
            }

            foreach (ShearSpaceModel space in m_sectionModel.SpaceList)
            {
                var tmpElementList = new List<ShearElement>();
                // Elements are matched to a space through their strake's GeometryID, so an element
                // without a strake is never linked to any space.
                List<ShearElement> elementFilterInStrk = m_shearElements.FindAll(p => p.Strake != null && space.AssocaiatedStrakeList.Contains(p.Strake.GeometryID.Value));
                if (elementFilterInStrk == null || elementFilterInStrk.Count() == 0)
                {
                    continue;
                }

                
                List<StrakeModel> boundedStrake = m_sectionModel.StrakeList.Where(p => space.AssocaiatedStrakeList.Contains(p.GeometryID.Value)).ToList();
                if (boundedStrake == null)
                {
                    RuleOutput("Compartment strake mapping not found", EnumPriority.Major);
                    continue;
                }
                // Only strakes with more than six curve points are trimmed to a partial run.
                // Elements of other associated strakes stay in the list whole.
                boundedStrake = boundedStrake.FindAll(p => p.StrakeCurvePts.Value != null && p.StrakeCurvePts.Value.Count() > 6);

                //\Partial cell Mapping.
                foreach (StrakeModel strk in boundedStrake)
                {

                    //List of Elements In Partial Cell.
                    List<ShearElement> tmpElePartial = GetElemmentOnPartialCellStrk(strk, space.PointList, elementFilterInStrk);

                    // All of this strake's elements are dropped and only the partial run is added
                    // back. If nothing else remains, or the run is null or empty, the strake
                    // contributes no elements to the space.
                    elementFilterInStrk = elementFilterInStrk.FindAll(p => p.Strake != strk);  // find for Full cells.

                    if (elementFilterInStrk != null && elementFilterInStrk.Count != 0 && tmpElePartial != null && tmpElePartial.Count > 0)
                        elementFilterInStrk.AddRange(tmpElePartial);
                }

                tmpElementList.AddRange(elementFilterInStrk);
                RuleOutput(string.Format("SpaceId : {0}", space.Id), EnumPriority.Major);
                RuleOutput("ElementId    StartNode     EndNode", EnumPriority.Major);

                foreach (ShearElement element in tmpElementList)
                {
                    // This membership check keeps the two-way links free of duplicates when the
                    // same element appears more than once in the collected list.
                    if (!space.ElementIdList.Contains(element.Id))
                    {
                        space.ElementIdList.Add(element.Id);
                        element.AssociatedSpaceList.Add(space.Id);
                        RuleOutput(element.Id + ",  " + element.StartNode.X + ",  " + element.StartNode.Z +
                                    ",  " + element.EndNode.X + ",  " + element.EndNode.Z + "\n", EnumPriority.Major);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the chain of a strake's elements that runs between two cell boundary points. The
        /// start is the first element start point that matches a boundary point, and the end is the
        /// last other one that matches. Returns null when the strake has no elements here or no
        /// start point lies on the boundary.
        /// </summary>
        private List<ShearElement> GetElemmentOnPartialCellStrk(StrakeModel strake, List<Point3D> boundedPointList, List<ShearElement> cellElements)
        {
            List<ShearElement> tmpElementList = new List<ShearElement>();

            var elementFilterInStrk = cellElements.FindAll(p => p.Strake == strake);
            if (elementFilterInStrk == null || elementFilterInStrk.Count == 0)
            {
                RuleOutput("Strake Mapping Not found", EnumPriority.Major);
                return null;
            }

            //Get all nodes within cell.
            var nodes = new List<ShearNodes>();
            elementFilterInStrk.ForEach(p => nodes.Add(new ShearNodes(p.Id, p.StartNodeId, p.StartX, p.StartZ)));

            var startNode = nodes.Find(p => boundedPointList.Exists(q => q.IsEqual(p.X, p.Z)));
            if (startNode == null)
            {
                return null;
            }
            else
            {
                nodes = nodes.Where(p => p != startNode).ToList();
            }

            var endNode = new ShearNodes();

            // The loop keeps the last match, not the first. If no other node matches, endNode
            // stays a default instance and a walk ends only when its chain runs out.
            foreach (var node in nodes)
            {
                if (boundedPointList.Exists(p => p.IsEqual(node.X, node.Z)))
                {
                    endNode = node;
                }
            }

            var partialElement = elementFilterInStrk.FindAll(p => p.StartNodeId == startNode.NodeId || p.EndNodeId == startNode.NodeId);

            if (partialElement != null && partialElement.Count > 0)
            {
                // Each element touching the start node begins one walk. The list is cleared for
                // each attempt, so if no walk reaches the end node, the last attempt's elements
                // are returned; if no element touches the start node, an empty list is returned.
                foreach (var partial in partialElement)
                {
                    var element = partial;
                    var nodeCheck = startNode;

                    tmpElementList.Clear();

                    while (element != null)
                    {
                        tmpElementList.Add(element);
                        // Steps to the element's far node, then finds another element sharing that
                        // node. Example: E1 (n1-n2), E2 (n2-n3), E3 (n3-n4) with start n1 and end
                        // n3. Add E1 and move to n2, next is E2; add E2 and move to n3, which is
                        // the end, so [E1, E2] is returned and E3 is left out.
                        nodeCheck = element.StartNode.NodeId == nodeCheck.NodeId ? element.EndNode : element.StartNode;
                        element = elementFilterInStrk.FirstOrDefault(p => (p.StartNodeId == nodeCheck.NodeId || p.EndNodeId == nodeCheck.NodeId) && p.Id != element.Id);

                        if (nodeCheck.NodeId == endNode.NodeId)
                        {
                            return tmpElementList;
                        }
                    }
                }
            }

            return tmpElementList;
        }

        /// <summary>
        /// Merges the spaces on both sides of a zero-length element into one space when
        /// ValidateCompartment accepts the combined elements.
        /// </summary>
        private void MergeClosedCell()
        {
            List<ShearSpaceModel> _closedCellList = m_sectionModel.SpaceList;

            // An index loop is used because SpaceList changes inside it, and Count is reread on
            // each pass. The element list is a copy, so removing elements from m_shearElements
            // does not break the inner foreach.
            for (int i = 0; i < _closedCellList.Count; i++)
            {
                var _shearElementList = m_shearElements.Where(p => p.AssociatedSpaceList.Contains(_closedCellList[i].Id)).ToList();
                foreach (var element in _shearElementList)
                {
                    double _elementLength = element.Length;

                    // Only a length of exactly zero triggers a merge.
                    if (_elementLength == 0.0)
                    {
                        var _associatedSpace = element.AssociatedSpaceList;
                        var _shearSpaceList = m_sectionModel.SpaceList.Where(p => _associatedSpace.Contains(p.Id)).ToList();
                        var _newSpaceElementId = new List<int>();
                        var _newSpacepointList = new List<Point3D>();
                        var _newSpaceStiffenerId = new List<int>();
                        m_shearElements.Remove(element);

                        // A lone space is paired with a fresh ShearSpaceModel so the code below
                        // can read index 1.
                        if (_shearSpaceList.Count == 1)
                            _shearSpaceList.Add(new ShearSpaceModel());

                        _newSpaceStiffenerId.AddRange(_shearSpaceList[0].HwStiffenerIds);
                        _newSpaceStiffenerId.AddRange(_shearSpaceList[1].HwStiffenerIds);
                        _newSpacepointList.AddRange(_shearSpaceList[0].PointList);
                        _newSpacepointList.AddRange(_shearSpaceList[1].PointList);

                        _newSpacepointList = _newSpacepointList.Distinct().ToList();

                        _newSpaceElementId.AddRange(_shearSpaceList[0].ElementIdList);
                        _newSpaceElementId.AddRange(_shearSpaceList[1].ElementIdList);
                        // The zero-length element is dropped from the merged id list, just as it
                        // was removed from m_shearElements above.
                        _newSpaceElementId.RemoveAll(p => p == element.Id);
                        _newSpaceElementId = _newSpaceElementId.Distinct().ToList();

                        var _tmpShearElementList = m_shearElements.FindAll(p => _newSpaceElementId.Contains(p.Id));
                       var updateStatus = ValidateCompartment(_tmpShearElementList, _tmpShearElementList.FirstOrDefault());

                        if (updateStatus)
                        {
                            ShearSpaceModel tmpSpaceModel = new ShearSpaceModel();

                            // The merged space takes the first space's id for now; UpdateSpaceId
                            // renumbers all spaces at the end.
                            tmpSpaceModel.Id = Convert.ToInt32(_shearSpaceList[0].Id);

                            tmpSpaceModel.ElementIdList = _newSpaceElementId;
                            tmpSpaceModel.PointList = _newSpacepointList;
                            tmpSpaceModel.HwStiffenerIds = _newSpaceStiffenerId;

                            foreach (var element1 in _tmpShearElementList)
                            {
                                // Elements bordering both old spaces are flagged ThreeDim. Such an
                                // element gets the merged id added twice below, but UpdateSpaceId
                                // clears and rebuilds these lists afterwards.
                                if (element1.AssociatedSpaceList.Contains(_shearSpaceList[0].Id) && element1.AssociatedSpaceList.Contains(_shearSpaceList[1].Id))
                                {
                                    element1.ThreeDim = true;
                                }
                                if (element1.AssociatedSpaceList.Contains(_shearSpaceList[0].Id))
                                {
                                    element1.AssociatedSpaceList.Remove(_shearSpaceList[0].Id);
                                    element1.AssociatedSpaceList.Add(tmpSpaceModel.Id);
                                }
                                if (element1.AssociatedSpaceList.Contains(_shearSpaceList[1].Id))
                                {
                                    element1.AssociatedSpaceList.Remove(_shearSpaceList[1].Id);
                                    element1.AssociatedSpaceList.Add(tmpSpaceModel.Id);
                                }
                            }
                            var idx = m_sectionModel.SpaceList.IndexOf(_shearSpaceList[0]);
                            // Inserting before the first old space keeps the merged space in that
                            // position once the originals are removed.
                            m_sectionModel.SpaceList.Insert(idx, tmpSpaceModel);
                        }
                        else
                        {
                            // When validation fails, the elements receive the zero-length
                            // element's first space id. Both original spaces are still removed
                            // below, with no merged replacement.
                            _tmpShearElementList.ForEach(p => p.AssociatedSpaceList.Add(element.AssociatedSpaceList[0]));
                        }
                        m_sectionModel.SpaceList.Remove(_shearSpaceList[0]);
                        m_sectionModel.SpaceList.Remove(_shearSpaceList[1]);

                        _tmpShearElementList.ForEach(p => p.ClosedCell = false);

                        UpdateSpaceId();
                    }
                }
            }
        }

        /// <summary>
        /// Renumbers spaces from 1 in list order and rebuilds each element's AssociatedSpaceList
        /// from the spaces' ElementIdList. The counter advances only for spaces with matching
        /// elements, so spaces A, B (none matching) and C get ids 1, 2 and 2.
        /// </summary>
        private void UpdateSpaceId()
        {
            int id = 1;
            // Clearing first discards stale ids, including duplicates left by merging, before
            // links are rebuilt.
            m_shearElements.ForEach(p => p.AssociatedSpaceList.Clear());
            foreach (ShearSpaceModel _space in m_sectionModel.SpaceList)
            {
                _space.Id = id;
                var _shearElementList = m_shearElements.FindAll(p => _space.ElementIdList.Contains(p.Id));
                if (_shearElementList != null && _shearElementList.Count != 0)
                {
                    _shearElementList.ForEach(p => p.AssociatedSpaceList.Add(id));
                    id++;
                }
            }
        }
    }
}
