/*
 * Splits a section's shear elements into ordered chains of connected elements: a main flow chain,
 * then per-space determinate paths, main-flow segments that continue from them, and paths grown
 * from free-end nodes. Each chain is walked node to node. Each element is reoriented in place by
 * swapping ShearNodeA and ShearNodeB, so that A is the node reached first and B is the node the
 * walk moves on to. CalcMainFlowPath must run first because it fills m_mainFlowPathElements, which
 * DeterminatePathIdentification uses both to exclude elements and to pick main-flow elements.
 * Elements are marked PathDone as they are taken, and each new DeterminateShearFlowPath gets the
 * next sequence number from the current size of m_determinatePath.
 */
namespace Csrs.RuleEngine
{
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// This class calculates main flow path, determinate path, next path selection
    /// process for ShearSpaceModel which is earlier prepared.
    /// </summary>
    public partial class ShearFlowProcedure
    {
        /// <summary>
        /// This method find main flow path by finding max area possigble for SectionModel.
        /// </summary>
        public void CalcMainFlowPath()
        {
            // The returned list is treated as an ordered chain in which each element shares a node
            // with the next, and the loop below orients the elements along that chain.
            List<ShearElement> maxAreaElements = MainPathIdentificaiton();
            if (maxAreaElements == null || maxAreaElements.Count == 0)
            {
                // With no elements the method stops here and m_mainFlowPathElements stays
                // unchanged.
                Logger.Log("Error in main flow path identification", EnumCategory.Error, EnumPriority.Normal);
                return;
            }

            ShearElement startElement = maxAreaElements[0];
            // Picks the outer end of the first element. If its A node is shared with the second
            // element, the walk starts from B, otherwise from A. Example: first (A=1,B=2) and
            // second (A=3,B=2) give start node 1.
            ShearNodes shearNode = startElement.ShearNodeA.ID.Value == maxAreaElements[1].ShearNodeA.ID.Value || startElement.ShearNodeA.ID.Value == maxAreaElements[1].ShearNodeB.ID.Value ? startElement.ShearNodeB : startElement.ShearNodeA;
            foreach (var element in maxAreaElements)
            {
                // When the current node is not the element's A, the element is flipped so that A
                // is the current node. Continuing the example, the second element (3,2), reached
                // at node 2, becomes (A=2,B=3).
                if (shearNode.ID.Value != element.ShearNodeA.ID.Value)
                {
                    shearNode = element.ShearNodeA;
                    element.ShearNodeA = element.ShearNodeB;
                    element.ShearNodeB = shearNode;
                }

                // The element's far end becomes the node the next element must start from.
                shearNode = element.ShearNodeB;
                m_mainFlowPathElements.Add(element);
            }
        }

        /// <summary>
        /// This method identify name determinate paths for sectionModel provided.
        /// </summary>
        private void DeterminatePathIdentification()
        {
            foreach (var shearSpaceModel in m_sectionModel.SpaceList)
            {
                DeterminatePathBuilder identifyDeterminatePath = new DeterminatePathBuilder();
                Logger.Log(string.Format("SpaceId : {0}", shearSpaceModel.SpaceID.Value), EnumCategory.Error, EnumPriority.Normal);
                List<ShearElement> shearElements = new List<ShearElement>();
                identifyDeterminatePath._shearElementIdList = shearSpaceModel.ShearElementIDList;
                ShearNodes shearNode = new ShearNodes();
                // Elements of this space are selected through the builder's predicate, which is
                // given the space's element ID list just above. Main-flow elements are then
                // dropped, so only branch elements remain.
                var tempShearElements = m_shearElements.FindAll(identifyDeterminatePath.ContainsElementId);
                var filteredShearElements = tempShearElements.FindAll(p => !m_mainFlowPathElements.Contains(p));
                if (filteredShearElements == null || filteredShearElements.Count == 0)
                {
                    // A space whose elements all lie on the main flow produces no determinate path
                    // here.
                    continue;
                }

                // Only the first element still pending a path starts a chain, so this loop yields
                // at most one branch path per space.
                identifyDeterminatePath._startElement = filteredShearElements.FirstOrDefault(p => p.IsPathPending);
                if (identifyDeterminatePath._startElement != null)
                {
                    // If only the B end touches the main flow, the element is flipped so the chain
                    // starts at the main flow and walks away from it.
                    if (!IsMainFlowNode(identifyDeterminatePath._startElement.ShearNodeA) && IsMainFlowNode(identifyDeterminatePath._startElement.ShearNodeB))
                    {
                        ShearNodes shearNodeTempHolder = identifyDeterminatePath._startElement.ShearNodeA;
                        identifyDeterminatePath._startElement.ShearNodeA = identifyDeterminatePath._startElement.ShearNodeB;
                        identifyDeterminatePath._startElement.ShearNodeB = shearNodeTempHolder;
                    }

                    identifyDeterminatePath._startElement.PathDone = true;
                    shearNode = identifyDeterminatePath._startElement.ShearNodeB;
                    shearElements.Add(identifyDeterminatePath._startElement);
                    // Later elements are found by the builder's predicates among this space's
                    // branch elements, and the walk ends when no element is found.
                    identifyDeterminatePath._startElement = filteredShearElements.Find(identifyDeterminatePath.IsConnectedToStart);
                    while (identifyDeterminatePath._startElement != null)
                    {
                        // An element reached through its B node is flipped so that A equals the
                        // current node, which keeps every element in the chain oriented in the
                        // walking direction.
                        if (shearNode.ID == identifyDeterminatePath._startElement.ShearNodeB.ID)
                        {
                            ShearNodes shearNodeTempHolder = identifyDeterminatePath._startElement.ShearNodeA;
                            identifyDeterminatePath._startElement.ShearNodeA = identifyDeterminatePath._startElement.ShearNodeB;
                            identifyDeterminatePath._startElement.ShearNodeB = shearNodeTempHolder;
                        }

                        identifyDeterminatePath._startElement.PathDone = true;
                        shearNode = identifyDeterminatePath._startElement.ShearNodeB;
                        shearElements.Add(identifyDeterminatePath._startElement);
                        identifyDeterminatePath._startElement = filteredShearElements.Find(identifyDeterminatePath.IsConnectedToStartEnd);
                    }

                    identifyDeterminatePath._determinate = new DeterminateShearFlowPath();
                    // Sequence IDs count up from 1 in the order paths are added; for example, the
                    // third path added gets 3.
                    identifyDeterminatePath._determinate.SquenceID.Value = m_determinatePath.Count + 1;
                    identifyDeterminatePath._determinate.ShearElements = shearElements;
                    shearElements.ForEach(identifyDeterminatePath.AssignDeterminatePath);
                    identifyDeterminatePath._determinate.SpaceID.Value = shearSpaceModel.SpaceID.Value;
                    m_determinatePath.Add(identifyDeterminatePath._determinate);

                    shearElements.ForEach(identifyDeterminatePath.LogElementAssignment);
                    // The main-flow elements of this space not yet claimed form a second path that
                    // continues from the node where the branch chain ended.
                    shearElements = tempShearElements.FindAll(p => !p.PathDone && m_mainFlowPathElements.Contains(p));
                    CalculateMainFlowDeterminate(shearElements, shearNode, shearSpaceModel.SpaceID.Value);
                }
            }

            // Any element not marked PathDone by the walks above is handed to the free-end pass.
            var tempShearElementsList = m_shearElements.FindAll(p => !p.PathDone);
            if (tempShearElementsList != null && tempShearElementsList.Count > 0)
            {
                FreeEndDeterminatePath(tempShearElementsList);
            }

            // Reversing puts the paths in descending sequence order, so the last path added comes
            // first; for example, IDs 1,2,3 become 3,2,1.
            m_determinatePath.Reverse();
        }

        /// <summary>
        /// This method identify determinate paths along the mainflow with the help of passsed parameter associated of all 
        /// shear elements for single shear node.
        /// </summary>
        /// <param name="mainFlowElements">Shear elements which consist of only main flow.</param>
        /// <param name="shearNode">Shear node at which determinate paths to be calculated.</param>
        /// <param name="spaceId">Space ID to denote area region.</param>
        private void CalculateMainFlowDeterminate(List<ShearElement> mainFlowElements, ShearNodes shearNode, int spaceId)
        {
            MainFlowState identifyDeterminatePath = new MainFlowState();
            identifyDeterminatePath.shearNode = shearNode;
            List<ShearElement> shearElements = new List<ShearElement>();
            // The walk starts from the element the state's predicate finds for the given node. If
            // none matches, the method adds nothing.
            ShearElement element = mainFlowElements.Find(identifyDeterminatePath.IsNodeConnected);
            while (element != null)
            {
                // Same orientation rule as the branch walk: an element reached through B is
                // swapped.
                if (identifyDeterminatePath.shearNode.ID == element.ShearNodeB.ID)
                {
                    ShearNodes shearNodeTempHolder = element.ShearNodeA;
                    element.ShearNodeA = element.ShearNodeB;
                    element.ShearNodeB = shearNodeTempHolder;
                }

                identifyDeterminatePath.shearNode = element.ShearNodeB;
                element.PathDone = true;
                shearElements.Add(element);
                // The continuation uses a different predicate from the first lookup.
                element = mainFlowElements.Find(identifyDeterminatePath.IsConnectedExceptStiffener);
            }

            // When nothing connects to the node, no empty main-flow path is created.
            if (shearElements.Count == 0)
            {
                return;
            }

            identifyDeterminatePath._determinatePath = new DeterminateShearFlowPath();
            identifyDeterminatePath._determinatePath.SquenceID.Value = m_determinatePath.Count + 1;
            identifyDeterminatePath._determinatePath.ShearElements = shearElements;
            shearElements.ForEach(identifyDeterminatePath.AssignPath);
            // Marked as main flow, unlike the branch path built for the same space just before.
            identifyDeterminatePath._determinatePath.IsMainFlow = true;
            identifyDeterminatePath._determinatePath.SpaceID.Value = spaceId;
            shearElements.ForEach(identifyDeterminatePath.LogPathAssignment);
            m_determinatePath.Add(identifyDeterminatePath._determinatePath);
        }

        /// <summary>
        /// To resolve the shear elements left out elements.
        /// </summary>
        /// <param name="freeEndShearElements">shear elements left out elements.</param>
        private void FreeEndDeterminatePath(List<ShearElement> freeEndShearElements)
        {
            FreeEndNodeChecker newPathCalculation = new FreeEndNodeChecker();
            // Maps each node ID to a list whose length is the number of element ends at that node.
            // Each end appends the next count, so a node shared by two elements holds [1,2]. Node
            // IDs come from all of m_shearElements, not only the leftover ones, so the counts
            // reflect the whole section.
            newPathCalculation._dictionary = new Dictionary<int, List<int>>();
            List<ShearElement> shearElements = new List<ShearElement>();
            foreach (var shearElement in m_shearElements)
            {
                if (newPathCalculation._dictionary.ContainsKey(shearElement.ShearNodeA.ID.Value))
                {
                    newPathCalculation._dictionary[shearElement.ShearNodeA.ID.Value].Add(newPathCalculation._dictionary[shearElement.ShearNodeA.ID.Value].Count + 1);
                }
                else
                {
                    newPathCalculation._dictionary.Add(shearElement.ShearNodeA.ID.Value, new List<int> { 1 });
                }

                if (newPathCalculation._dictionary.ContainsKey(shearElement.ShearNodeB.ID.Value))
                {
                    newPathCalculation._dictionary[shearElement.ShearNodeB.ID.Value].Add(newPathCalculation._dictionary[shearElement.ShearNodeB.ID.Value].Count + 1);
                }
                else
                {
                    newPathCalculation._dictionary.Add(shearElement.ShearNodeB.ID.Value, new List<int> { 1 });
                }
            }

            // The keys passing HasSingleConnection become the free-end node IDs, and the matching
            // node objects are then taken from m_shearNodes.
            newPathCalculation._freeEndNodesId = newPathCalculation._dictionary.Keys.Where(newPathCalculation.HasSingleConnection).ToList();
            var shearNodesList = m_shearNodes.FindAll(newPathCalculation.IsFreeEndNode);
            foreach (var item in shearNodesList)
            {
                NodeMatcher2 newDeterminateFree = new NodeMatcher2();
                newDeterminateFree.item = item;
                SpacedPathCollector newEndeterminateGen = new SpacedPathCollector();
                newEndeterminateGen._startNode = newDeterminateFree.item;
                shearElements = new List<ShearElement>();
                // Only leftover elements are searched, so a free end whose element is already
                // placed starts no path.
                ShearElement shearElement = freeEndShearElements.Find(newDeterminateFree.IsNodeElement);
                if (shearElement != null)
                {
                    // The number of spaces the chain's first element belongs to is stored on the
                    // collector before the walk.
                    newEndeterminateGen.spaceCount = shearElement.ShearSpaceModelIdList.Count;
                    while (shearElement != null)
                    {
                        if (newEndeterminateGen._startNode.ID == shearElement.ShearNodeB.ID)
                        {
                            ShearNodes temp = shearElement.ShearNodeA;
                            shearElement.ShearNodeA = shearElement.ShearNodeB;
                            shearElement.ShearNodeB = temp;
                        }

                        newEndeterminateGen._startNode = shearElement.ShearNodeB;
                        shearElement.PathDone = true;
                        shearElements.Add(shearElement);
                        // Each taken element is removed from the shared list, which is the
                        // caller's list object. This keeps later free ends from reusing it and
                        // leaves, after the loop, exactly the elements no free-end walk reached.
                        freeEndShearElements.Remove(shearElement);
                        shearElement = freeEndShearElements.Find(newEndeterminateGen.IsSpacedFromStart);
                    }

                    if (shearElements == null || shearElements.Count == 0)
                    {
                        continue;
                    }

                    newEndeterminateGen._determinate = new DeterminateShearFlowPath();
                    newEndeterminateGen._determinate.SquenceID.Value = m_determinatePath.Count + 1;
                    newEndeterminateGen._determinate.ShearElements = shearElements;
                    // The path takes the first space of its first element. With no spaces, SpaceID
                    // is left as constructed.
                    if (shearElements.FirstOrDefault().ShearSpaceModelIdList.Count > 0)
                    {
                        newEndeterminateGen._determinate.SpaceID.Value = shearElements.FirstOrDefault().ShearSpaceModelIdList.FirstOrDefault();
                    }

                    shearElements.ForEach(newEndeterminateGen.AssignSpacedPath);

                    // A path counts as main flow when its first element lies on the main flow.
                    if (m_mainFlowPathElements.Contains(newEndeterminateGen._determinate.ShearElements.FirstOrDefault()))
                    {
                        newEndeterminateGen._determinate.IsMainFlow = true;
                    }

                    m_determinatePath.Add(newEndeterminateGen._determinate);
                    shearElements.ForEach(newEndeterminateGen.LogSpacedAssignment);
                }
            }

            // Whatever no free-end walk reached is grouped into one final path without being
            // walked or reoriented, so its elements keep their list order and node direction.
            if (freeEndShearElements != null && freeEndShearElements.Count > 0)
            {
                PathElementAssigner pathTraverseWithBothEndClosedSpace = new PathElementAssigner();
                pathTraverseWithBothEndClosedSpace._determinate = new DeterminateShearFlowPath();
                pathTraverseWithBothEndClosedSpace._determinate.SquenceID.Value = m_determinatePath.Count + 1;
                pathTraverseWithBothEndClosedSpace._determinate.ShearElements = freeEndShearElements;
                if (m_mainFlowPathElements.Contains(pathTraverseWithBothEndClosedSpace._determinate.ShearElements.FirstOrDefault()))
                {
                    pathTraverseWithBothEndClosedSpace._determinate.IsMainFlow = true;
                }

                // Space and main-flow flag again come from the first element only.
                if (freeEndShearElements.FirstOrDefault().ShearSpaceModelIdList != null && freeEndShearElements.FirstOrDefault().ShearSpaceModelIdList.Count > 0)
                {
                    pathTraverseWithBothEndClosedSpace._determinate.SpaceID.Value = freeEndShearElements.FirstOrDefault().ShearSpaceModelIdList.FirstOrDefault();
                }

                freeEndShearElements.ForEach(pathTraverseWithBothEndClosedSpace.AssignElementPath);
                m_determinatePath.Add(pathTraverseWithBothEndClosedSpace._determinate);
                freeEndShearElements.ForEach(pathTraverseWithBothEndClosedSpace.LogAssignment);
            }
        }
    }
}
