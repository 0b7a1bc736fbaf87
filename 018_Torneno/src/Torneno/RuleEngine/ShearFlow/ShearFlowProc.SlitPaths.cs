/*
 * Picks one slit per shear cell and builds determinate shear-flow paths from elements that are
 * still unvisited. ElementSlitCreation groups each cell's junction-touching elements by cell index
 * and starts CreateNextSlit. CreateNextSlit marks a slit node and slit element in one cell,
 * removes that cell from the map, and recurses into the cell that shares a junction node with the
 * cell's next open element. UnconnectedDeterminatePath walks a chain of unvisited elements from
 * the highest junction node toward a slit node. SaveDeterminatePath then numbers that chain,
 * writes its id into each element's StartPathId and records its ends in shared node maps; a
 * StartPathId of 0 marks an element side that has no path id yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearFlowProc
    {
        /// <summary>
        /// Consumes the map of cell index to junction-touching elements one cell per call, changing
        /// the map and its lists in place. endNodeId is -1 on the first call; after that it is the
        /// junction node that links the previous cell to the next one.
        /// </summary>
        private void CreateNextSlit(Dictionary<int, List<ShearElement>> _cellElementHasJunctionNodeMap, int endNodeId)
        {

            // An empty map means every cell has been handled, which is also how the recursion
            // stops.
            if (_cellElementHasJunctionNodeMap.Count().Equals(0))
                return;

            ShearNode slitNode = null;
            ShearElement slitElement = null;

            List<ShearNode> junctionNodeList = new List<ShearNode>();
            List<ShearElement> elementNoList = new List<ShearElement>();

            int SpaceId = 0;
            int _junctionNode = -1;
            List<double> ypoint;
            List<double> zpoint;

            if (endNodeId != -1)
            {
                // Searches all remaining cells for the first element whose side at endNodeId has
                // no path id yet (StartPathId 0 at Nd1 or EndPathId 0 at Nd2); the next query
                // repeats the same filter only to get that element's cell key.
                var curElement = _cellElementHasJunctionNodeMap.SelectMany(cls => cls.Value, (cls, s) => new { cls, s })
                                              .Where(x => (x.s.StartPathId.Equals(0) && x.s.Nd1.ID.Equals(endNodeId)) || (x.s.EndPathId.Equals(0) && x.s.Nd2.ID.Equals(endNodeId)))
                                              .Select(a => a.s).FirstOrDefault();
                int key = _cellElementHasJunctionNodeMap.SelectMany(cls => cls.Value, (cls, s) => new { cls, s })
                                            .Where(x => (x.s.StartPathId.Equals(0) && x.s.Nd1.ID.Equals(endNodeId)) || (x.s.EndPathId.Equals(0) && x.s.Nd2.ID.Equals(endNodeId)))
                                            .Select(a => a.cls.Key).FirstOrDefault();
                SpaceId = key;
                slitElement = curElement;
                // With no match, key keeps its default of 0 and curElement is null, so the chain
                // stops here and any cells left in the map get no slit.
                if (slitElement == null)
                    return;
                elementNoList = _cellElementHasJunctionNodeMap[SpaceId];

                // The slit node is whichever end equals endNodeId, checking Nd1 first.
                if (slitElement.Nd1.ID.Equals(endNodeId))
                    slitNode = slitElement.Nd1;
                else if (slitElement.Nd2.ID.Equals(endNodeId))
                    slitNode = slitElement.Nd2;
            }
            else if (endNodeId.Equals(-1))
            {
                // The first call starts at key 0, which ElementSlitCreation gives to the first
                // space in ShearSpaceLst.
                elementNoList = _cellElementHasJunctionNodeMap[SpaceId];
                ypoint = GetMinMaxYZ(elementNoList, out zpoint);
                // Candidates have at least one side with no path id; if there are several, only
                // those with neither side assigned are kept. An empty candidate list makes
                // element[0] throw.
                var element = elementNoList.Where(c => (c.StartPathId.Equals(0) || c.EndPathId.Equals(0))).ToList();
                if (element.Count > 1)
                    element = element.FindAll(s => (s.StartPathId.Equals(0) && s.EndPathId.Equals(0)));
                slitElement = element[0];

                // The slit node is the element end that is a junction node, checking Nd1 first; if
                // neither end is a junction, slitNode stays null and the marking below is skipped.
                if (m_shearJunctionNodes.ContainsKey(element[0].Nd1.ID))
                    slitNode = element[0].Nd1;
                else if (m_shearJunctionNodes.ContainsKey(element[0].Nd2.ID))
                    slitNode = element[0].Nd2;
            }

            // The cell is marked only when both a node and an element were found. The flags and
            // the zero loaded flow are set on the shared node and element objects, so all other
            // code that holds them sees the change.
            if (slitNode != null && slitElement != null)
            {
                // Map keys double as indices into ShearSpaceLst, so the slit is stored on the
                // space at the same position.
                ShearSpaceModel getCell = m_sectionModel.ShearSpaceLst[SpaceId];
                slitNode.Isslit = true;
                slitElement.IsSlitElement = true;
                slitElement.LoadedShearFlow = 0.0;
                getCell.SlitNode = slitNode;
            }
            // Removing the slit element from the map's own list ensures the next open element
            // found below is a different one.
            elementNoList.Remove(slitElement);
            ypoint = GetMinMaxYZ(elementNoList, out zpoint);
            // The first remaining element with a side that has no path id supplies the junction
            // node that leads to the next cell; if none remain, [0] throws.
            var _nextSlitElement = elementNoList.Where(c => (c.StartPathId.Equals(0) || c.EndPathId.Equals(0))).ToList();
            var closeElement = _nextSlitElement[0];

            // If neither end is a junction node, _junctionNode stays -1 and the recursive call
            // takes the first-call branch.
            if (m_shearJunctionNodes.ContainsKey(closeElement.Nd1.ID))
                _junctionNode = closeElement.Nd1.ID;
            else if (m_shearJunctionNodes.ContainsKey(closeElement.Nd2.ID))
                _junctionNode = closeElement.Nd2.ID;

            // Dropping the cell before recursing keeps the next search out of it. For example,
            // with cells 0, 1 and 2, the first call slits cell 0 and finds junction node N on a
            // free element there, and the next call slits whichever of cells 1 or 2 has a free
            // side at N.
            _cellElementHasJunctionNodeMap.Remove(SpaceId);
            if (_cellElementHasJunctionNodeMap.Count().Equals(0))
                return;

            CreateNextSlit(_cellElementHasJunctionNodeMap, _junctionNode);
        }
        /// <summary>
        /// Builds the cell-to-element map and starts the slit chain; it returns false in every
        /// case.
        /// </summary>
        private bool ElementSlitCreation()
        {
            List<ShearElement> elementNoList;
            List<ShearElement> ElementNoList;
            Dictionary<int, List<ShearElement>> _cellElementHasJunctionNodeMap = new Dictionary<int, List<ShearElement>>();
            // SpaceId counts spaces in ShearSpaceLst order, so each key equals the space's index
            // in that list, which CreateNextSlit relies on.
            int SpaceId = 0;
            foreach (var space in m_sectionModel.ShearSpaceLst)
            {

                elementNoList = new List<ShearElement>();
                ElementNoList = new List<ShearElement>();

                elementNoList = m_shearElementLst.FindAll(p => p.CellSpaceModel == space);

                foreach (var look in elementNoList)
                {
                    // Only elements with at most one unconnected node are kept.
                    if (look.UnconnectedNodes.Count <= 1)
                        ElementNoList.Add(look);
                }
                // Of those, only elements with an end in m_shearJunctionNodes are kept; a space
                // with none still gets an entry with an empty list.
                var pp = ElementNoList.FindAll(p => m_shearJunctionNodes.ContainsKey(p.Nd1.ID) || m_shearJunctionNodes.ContainsKey(p.Nd2.ID));
                _cellElementHasJunctionNodeMap.Add(SpaceId, pp);
                SpaceId++;
            }

            CreateNextSlit(_cellElementHasJunctionNodeMap, -1);
            return false;
        }
        /// <summary>
        /// Returns the Y coordinates of both ends of each element in list order, two per element
        /// with duplicates kept, and returns the matching Z values through zpoint; for example, two
        /// elements give four values in each list. No minimum or maximum is taken.
        /// </summary>
        private List<double> GetMinMaxYZ(List<ShearElement> shearElement, out List<double> zpoint)
        {
            List<double> ypoint = new List<double>();
            zpoint = new List<double>();
            foreach (ShearElement shell in shearElement)
            {
                ypoint.AddRange(new List<double>() { shell.Nd1.ShearCoorYpoint1, shell.Nd2.ShearCoorYpoint1 });
                zpoint.AddRange(new List<double>() { shell.Nd1.ShearCoorZpoint1, shell.Nd2.ShearCoorZpoint1 });
            }

            return ypoint;
        }
        /// <summary>
        /// Forms one determinate path from a cell's unvisited elements, starting at the unvisited
        /// junction node with the largest Z and following element ends until slitNodeId is reached
        /// or nothing continues the chain. Walked elements are removed from _unvisitedShearElements
        /// and collected in UnconnectDPathElemLst; the path's ends are set and the path is saved.
        /// </summary>
        private void UnconnectedDeterminatePath(List<ShearElement> _unvisitedShearElements, int SpaceID, int slitNodeId, int slitElementId)
        {
            try
            {

                UnconnectDPathElemLst.Clear();
                if (_unvisitedShearElements.Count > 0)
                {
                    // A negative InnerCell.CellSpaceID means the cell has no space yet. The next
                    // m_SpaceId becomes its id, every unvisited element is moved to that space,
                    // and the path is saved under it instead of the SpaceID passed in.
                    if (InnerCell.CellSpaceID < 0)
                    {
                        InnerCell.CellSpaceID = ++m_SpaceId;
                        _unvisitedShearElements.ForEach(element =>
                            element.CellSpaceModel = m_sectionModel.ShearSpaceLst[InnerCell.CellSpaceID]);

                        SpaceID = InnerCell.CellSpaceID;
                    }

                    List<ShearNode> junctionNodeList = new List<ShearNode>();
                    List<int> unvisitedShearNodeIds = new List<int>();
                    for (int index = 0; index < _unvisitedShearElements.Count; index++)
                    {
                        junctionNodeList.Add(_unvisitedShearElements[index].Nd1);
                        junctionNodeList.Add(_unvisitedShearElements[index].Nd2);
                        if (!unvisitedShearNodeIds.Contains(_unvisitedShearElements[index].Nd1.ID))
                            unvisitedShearNodeIds.Add(_unvisitedShearElements[index].Nd1.ID);
                        if (!unvisitedShearNodeIds.Contains(_unvisitedShearElements[index].Nd2.ID))
                            unvisitedShearNodeIds.Add(_unvisitedShearElements[index].Nd2.ID);
                    }

                    // Each element contributes both ends, so shared ends appear twice before
                    // Distinct.
                    junctionNodeList = junctionNodeList.Distinct().ToList();

                    // Junction ids are limited to nodes that lie on the unvisited elements; the
                    // matching node objects are then taken from junctionNodeList.
                    List<int> _junctionNodeIdList = m_shearJunctionNodes.Keys.Where(cls => unvisitedShearNodeIds.Contains(cls)).ToList();

                    var _nodePhyInfoList = junctionNodeList.FindAll(jcNd => _junctionNodeIdList.Contains(jcNd.ID));

                    List<double> _nodeYList = new List<double>();
                    List<double> _nodeZList = new List<double>();

                    _nodePhyInfoList.ForEach(nd => _nodeYList.Add(nd.ShearCoorYpoint1));
                    _nodePhyInfoList.ForEach(nd => _nodeZList.Add(nd.ShearCoorZpoint1));

                    // The start is the junction node with the largest Z, taking the first in list
                    // order on a tie. If there is no junction node here, maxZNode is null and the
                    // next lookup throws into the catch.
                    ShearNode maxZNode = _nodePhyInfoList.FindAll(nd => nd.ShearCoorZpoint1 == _nodeZList.Max()).FirstOrDefault();
                    
                     ShearElement startElement = _unvisitedShearElements.FindAll(el =>
                        el.Nd1.ID == maxZNode.ID || el.Nd2.ID == maxZNode.ID).FirstOrDefault();
                    _nodePhyInfoList.Remove(maxZNode);
                    ShearNode currentNode = maxZNode;
                    // If the start node is the slit node, or no unvisited element touches it, the
                    // path stays empty and the indexing after the loop throws.
                    while (startElement != null && currentNode.ID != slitNodeId)
                    {
                        // Swapping the ends makes every walked element run from currentNode, so
                        // its Nd1-to-Nd2 direction follows the walk; this orientation stays on the
                        // shared objects.
                        if (startElement.Nd2.ID.Equals(currentNode.ID))
                            (startElement.Nd1, startElement.Nd2) = (startElement.Nd2, startElement.Nd1);
                        startElement.IsVisitedDSF = true;
                        startElement.CellIdDSF = SpaceID;
                        UnconnectDPathElemLst.Add(startElement);
                        _unvisitedShearElements.Remove(startElement);

                        currentNode = startElement.Nd2;

                        // The next element must already have currentNode as Nd1; an element that
                        // touches it only through Nd2 is not found and ends the walk.
                        startElement = _unvisitedShearElements.FindAll(el => el.Nd1.ID.Equals(currentNode.ID)).FirstOrDefault();
                    }

                    FirstNode = UnconnectDPathElemLst[0].Nd1;
                    LastNode = UnconnectDPathElemLst[UnconnectDPathElemLst.Count - 1].Nd2;
                    FirstElement = UnconnectDPathElemLst[0];
                    LastElement = UnconnectDPathElemLst[UnconnectDPathElemLst.Count - 1];


                    SaveDeterminatePath(UnconnectDPathElemLst, SpaceID);
                }
            }
            catch (Exception ex)
            {
                // The method name, space, slit node and element ids are appended to any
                // UserMessage already in ex.Data, so nested failures build one chain of context
                // before the rethrow.
                String UserMessage = "->UnconnectedDeterminatePath spaceid =" + SpaceID.ToString() + @"node id =" + slitNodeId.ToString() + "element id =" + slitElementId.ToString();
                if (ex.Data.Contains("UserMessage"))
                {
                    ex.Data["UserMessage"] = ex.Data["UserMessage"]?.ToString() + UserMessage;
                }
                else
                {
                    ex.Data.Add("UserMessage", UserMessage);
                }
                throw ex;
            }
        }

        /// <summary>
        /// Stores a non-empty element chain, ordered so that each element runs Nd1 to Nd2, as a new
        /// DeterminateShearFlowPath and indexes its ends in the shared start and end maps.
        /// </summary>
        private void SaveDeterminatePath(List<ShearElement> _determinatePathList, int spaceId)
        {
            try
            {
                DeterminateShearFlowPath determinatePath;

                ShearElement lastElement = _determinatePathList[_determinatePathList.Count - 1];
                determinatePath = new DeterminateShearFlowPath();
                // Ids are 1-based and follow the count of saved paths; for example, the third
                // saved path gets 3. Writing this id to every element's StartPathId takes them out
                // of the zero-id checks in CreateNextSlit.
                determinatePath.ID = m_determinatePath.Count + 1;
                _determinatePathList.ForEach(el => el.StartPathId = determinatePath.ID);
                // The path keeps its own copy of the list, so later changes to the caller's list
                // leave it unchanged.
                determinatePath.ShearElementLst = new List<ShearElement>(_determinatePathList);
                determinatePath.CellspaceId = spaceId;
                determinatePath.CellId = spaceId;

                m_determinatePath.Add(determinatePath);
                int startNodeId = _determinatePathList[0].Nd1.ID;
                ShearElement startElement = _determinatePathList[0];
                // The end node is indexed only when it is not a slit node; paths ending at the
                // same node share one list under that node id.
                if (!m_endNodeElemLstMap.ContainsKey(lastElement.Nd2.ID) && !lastElement.Nd2.Isslit)
                {
                    List<ShearElement> elmLst = new List<ShearElement>();
                    elmLst.Add(lastElement);
                    m_endNodeElemLstMap.Add(lastElement.Nd2.ID, elmLst);
                }
                else if (!lastElement.Nd2.Isslit)
                {
                    m_endNodeElemLstMap[lastElement.Nd2.ID].Add(lastElement);
                }

                // Start nodes are indexed without the slit check, again with one list per node id.
                if (!m_startNodeElemLstMap.ContainsKey(startNodeId))
                {
                    List<ShearElement> elmLst = new List<ShearElement>();
                    elmLst.Add(startElement);
                    m_startNodeElemLstMap.Add(startNodeId, elmLst);
                }
                else
                {
                    m_startNodeElemLstMap[startNodeId].Add(startElement);
                }

                startElement.Nd1.IsStartPath = true;
                // The start node keeps the id of the last path that started there.
                startElement.Nd1.StartPathId = determinatePath.ID;

                lastElement.CellIdDSF = spaceId;
                lastElement.Nd2.IsEndPath = true;
                _determinatePathList = new List<ShearElement>();
            }
            catch (Exception ex)
            {
                int pathId = m_determinatePath.Count + 1;
                String UserMessage = "->SaveDeterminatePath spaceid =" + spaceId.ToString() + @"path id =" + pathId.ToString();
                if (ex.Data.Contains("UserMessage"))
                {
                    ex.Data["UserMessage"] = ex.Data["UserMessage"]?.ToString() + UserMessage;
                }
                else
                {
                    ex.Data.Add("UserMessage", UserMessage);
                }
                throw ex;
            }
        }
    }
}
