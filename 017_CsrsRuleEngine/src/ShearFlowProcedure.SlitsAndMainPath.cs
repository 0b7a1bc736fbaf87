/*
 * Picks a slit node and slit element for each shear space and traces the main flow path through
 * the class's shared element list, section model and minimum node. ElementSlitCreation works from
 * each space's lowest elements that belong to at most one space, using GetMinMaxYZ to gather node
 * coordinates. MainPathIdentificaiton walks node to node from the minimum node through elements
 * shared by several spaces. ValidateCompartment follows elements through shared node ids to test
 * whether a chain closes or reaches the boundary. Slit and compartment-usage flags on elements
 * connect these steps, because the path walk skips any element already flagged as slit or in use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static System.Math;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    public partial class ShearFlowProcedure
    {
        // Function for validation of shear element compartment
        private bool ValidateCompartment(List<ShearElement> elementList, ShearElement _start)
        {
            ShearElement _startElement = null;
            ShearNodes _endNode;

            if (_start == null)
            {
                return false;
            }
            _startElement = _start;
            // The closing node stays fixed at the first element's start node, so returning to it
            // through the walk counts as a closed compartment.
            ShearNodes _startNode = _startElement.GetStartNode();
            _endNode = _startElement.GetEndNode();
            while (_startElement != null)
            {
                // Neighbours are matched by node id at the current far node, excluding only the
                // current element; e.g. after walking element A from node 1 to node 2, every other
                // element touching node 2 is a candidate.
                List<ShearElement> _adjacentelementList = elementList.FindAll(x => x != _startElement
                                                                                && (x.GetStartNode().GetId() == _endNode.GetId()
                                                                                || x.GetEndNode().GetId() == _endNode.GetId()));

                // A dead end at the far node means the chain neither closes nor reaches a
                // boundary.
                if(_adjacentelementList == null || _adjacentelementList.Count == 0)
                {
                    return false;
                }

                if(_adjacentelementList.Count == 1)
                {
                    _startElement = _adjacentelementList.FirstOrDefault();
                    // The far node becomes whichever end of the new element is not the shared
                    // node; e.g. sharing node 2 with an element 3→2 makes node 3 the new far node.
                    _endNode = _startElement.GetStartNode().GetId() == _endNode.GetId() ? _startElement.GetEndNode() : _startElement.GetStartNode();

                    // Success is tested before flagging, so the element that closes the loop or
                    // touches the boundary is not marked as in compartment use.
                    if (_startElement.IsBoundaryElement() || _endNode.GetId() == _startNode.GetId())
                    {
                        return true;
                    }
                    // Intermediate elements are flagged as used and keep that flag even if the
                    // walk later returns false.
                    _startElement.SetCompartmentUsage(true);
                }
                else
                {
                    foreach (ShearElement _element in _adjacentelementList)
                    {
                        // Each branch is tried recursively on the list minus the current element,
                        // and each recursive call takes its branch element's start node as the
                        // closing node.
                        if(ValidateCompartment(elementList.FindAll(x => x != _startElement), _element))
                        {
                            return true;
                        }
                    }
                    // Clearing the element ends the while loop, so a fork where no branch succeeds
                    // yields false.
                    _startElement = null;
                }
            }
            return false;
        }

        // Function for creating log for the shear element and shearspace
        private void LogCompartment()
        {
            // Writes each space id followed by the ids of its elements.
            foreach (ShearSpaceModel items in m_sectionModel.SpaceList)
            {
                RepositoryHelper.Write(String.Format("SpaceId : {0}", items.Id), EnumCategory.User);
                items.ShearElementIDList.ForEach(p => {
                    RepositoryHelper.Write(String.Format("ElementId : {0}", p), EnumCategory.User);
                });               
            }            
        }


        // Function for creating the element slit of each shear space
        private void ElementSlitCreation()
        {
            ShearNodes _slitNodes = null;
            RepositoryHelper.Write("*******************Slit Identification**********************", EnumCategory.User);
            RepositoryHelper.Write("SpaceId    ElementId     NodeId", EnumCategory.User);
            foreach (ShearSpaceModel items in m_sectionModel.SpaceList)
            {
                
                List<ShearElement> _spaceElements = new List<ShearElement>();
                List<ShearElement> _shearElements = new List<ShearElement>();
                ShearElement _slitElement = null;
                List<double> _spaceZlist = new List<double>();
                List<double> _yPoints = new List<double>();
                List<ShearNodes> _spaceNodeYPoints = new List<ShearNodes>();
                // Elements are matched to the space by id.
                _spaceElements = m_shearElements.FindAll(p => items.ShearElementIDList.Contains(p.GetId()));
                foreach (ShearElement shearelement in _spaceElements)
                {
                    // Only elements used by at most one space are candidates, and their node z and
                    // y values are collected alongside.
                    if (shearelement.GetSpaceUsageIds().Count <= 1)
                    {
                        _spaceZlist.Add(shearelement.GetStartNode().GetZPoint());
                        _spaceZlist.Add(shearelement.GetEndNode().GetZPoint());
                        _yPoints.Add(shearelement.GetStartNode().GetYPoint());
                        _yPoints.Add(shearelement.GetEndNode().GetYPoint());
                        _shearElements.Add(shearelement);
                    }
                }
                // Keeps elements with a node at exactly the lowest z among the candidates. When
                // there are no candidates the predicate never runs, so Min is not called on an
                // empty list.
                _shearElements = _shearElements.FindAll(p => _spaceZlist.Min() == p.GetStartNode().GetZPoint() || _spaceZlist.Min() == p.GetEndNode().GetZPoint()).ToList();                

                if (_shearElements == null || _shearElements.Count == 0)
                {
                    // This space gets no slit; the loop moves on to the next space.
                    continue;
                }

                if (_shearElements.Count > 1)
                {
                    // Boundary elements, when present among the lowest elements, decide the slit
                    // position.
                    List<ShearElement> _boundaryelements = _shearElements.FindAll(p => p.IsBoundaryElement());
                    if (_boundaryelements.Count != 0)
                    {
                        List<double> ypoints = GetMinMaxYZ(_boundaryelements, out List<double> zpoints);
                        // Reducing the list to its two extremes lets the next filter keep only
                        // elements touching the smallest or largest y.
                        ypoints = new List<double> { ypoints.Min(), ypoints.Max() };
                        _boundaryelements = _boundaryelements.Where(p => ypoints.Contains(p.GetStartNode().GetYPoint()) || ypoints.Contains(p.GetEndNode().GetYPoint())).ToList();

                        // Coordinates are gathered again for the filtered elements only.
                        ypoints = GetMinMaxYZ(_boundaryelements, out zpoints);

                        foreach (ShearElement _element in _boundaryelements)
                        {
                            _spaceNodeYPoints.Add(_element.GetStartNode());
                            _spaceNodeYPoints.Add(_element.GetEndNode());
                        }
                        _spaceNodeYPoints.RemoveAll(p => p.GetYPoint() != ypoints.Max());
                        // Among nodes at the largest y, the first after ordering by rounded y then
                        // rounded z has the lowest z; e.g. nodes (5,0) and (5,3) give (5,0).
                        _spaceNodeYPoints = _spaceNodeYPoints.OrderBy(p => Round(p.GetYPoint())).ThenBy(p => Round(p.GetZPoint())).ToList();
                        _slitNodes = _spaceNodeYPoints.FirstOrDefault();
                        // The slit element is the first lowest element whose start node z equals
                        // the largest z of the filtered boundary elements; if none matches it
                        // stays null and no slit is recorded.
                        _slitElement = _shearElements.Count > 1 ? _shearElements.FirstOrDefault(p => zpoints.Max() == p.GetStartNode().GetZPoint()) : _shearElements.FirstOrDefault();                            
                    }
                    else
                    {
                        List<double> ypoints = GetMinMaxYZ(_shearElements, out List<double> zpoints);
                        ypoints = new List<double> { ypoints.Min(), ypoints.Max() };
                        // Reassigning _shearElements makes the later count test apply to the
                        // filtered list.
                        _shearElements = _shearElements.Where(p => ypoints.Contains(p.GetStartNode().GetYPoint()) || ypoints.Contains(p.GetEndNode().GetYPoint())).ToList();

                        ypoints = GetMinMaxYZ(_shearElements, out zpoints);

                        foreach (ShearElement _element in _shearElements)
                        {
                            _spaceNodeYPoints.Add(_element.GetStartNode());
                            _spaceNodeYPoints.Add(_element.GetEndNode());
                        }
                        // Only nodes at the smallest y remain.
                        _spaceNodeYPoints.RemoveAll(p => p.GetYPoint() != ypoints.Min());
                        _spaceNodeYPoints = _spaceNodeYPoints.OrderBy(p => Round(p.GetYPoint())).ToList();

                        // This second OrderBy makes rounded z the main key, and since the sort is
                        // stable it keeps the earlier y order among equal z. LastOrDefault then
                        // takes the highest-z node at the smallest y.
                        _spaceNodeYPoints = _spaceNodeYPoints.OrderBy(p => Round(p.GetZPoint())).ToList();
                        _slitNodes = _spaceNodeYPoints.LastOrDefault();
                        // With several filtered elements, the slit goes on the first whose start
                        // node z equals the lowest z. Otherwise the single remaining element is
                        // used.
                        _slitElement = _shearElements.Count > 1 ? _shearElements.FirstOrDefault(p => zpoints.Min() == p.GetStartNode().GetZPoint()) : _shearElements.FirstOrDefault();
                    }
                }
                else
                {
                    List<double> ypoints = GetMinMaxYZ(_shearElements, out List<double> zpoints);
                    foreach (ShearElement _element in _shearElements)
                    {
                        _spaceNodeYPoints.Add(_element.GetStartNode());
                        _spaceNodeYPoints.Add(_element.GetEndNode());
                    }

                    // With one lowest element, its node at the smaller y wins; if both ends share
                    // y, e.g. (2,1) and (2,4), ordering by z picks (2,1).
                    _spaceNodeYPoints.RemoveAll(p => p.GetYPoint() != ypoints.Min());
                    _spaceNodeYPoints = _spaceNodeYPoints.OrderBy(p => Round(p.GetZPoint())).ThenBy(p => Round(p.GetYPoint())).ToList();
                    _slitNodes = _spaceNodeYPoints.FirstOrDefault();
                    _slitElement = _shearElements.FirstOrDefault();                    
                }                

                // A slit is recorded only when both a node and an element were found.
                if (_slitNodes != null && _slitElement != null)
                {
                    _slitNodes.SetSlitCreationStatus(true);
                    _slitElement.SetSlitCreationStatus(true);
                    // Adds a disposition of 0.0 to the element's slit node list.
                    _slitElement.GetSlitNodesDisposition().Add(0.0);
                    RepositoryHelper.Write(items.Id.ToString() + ",   " + _slitElement.GetId().ToString() + ",   " + _slitNodes.GetId().ToString() + "\n", EnumCategory.User);
                }
            }
        }

        // Function for returning the y points and z points of the element nodes in the element list
        private List<double> GetMinMaxYZ(List<ShearElement> shearElement, out List<double> zpoint)
        {
            // No minimum or maximum is taken here: both lists hold the two node values of every
            // element in the same order, and callers apply Min or Max. Empty input gives two empty
            // lists.
            List<double> yPoint = new List<double>();
            zpoint = new List<double>();

            foreach (ShearElement element in shearElement)
            {
                yPoint.AddRange(new List<double> { element.GetStartNode().GetYPoint(), element.GetEndNode().GetYPoint() });
                zpoint.AddRange(new List<double> { element.GetStartNode().GetZPoint(), element.GetEndNode().GetZPoint() });
            }
            return yPoint;            
        }


        // Function for main flow path identification
        private List<ShearElement> MainPathIdentificaiton()
        {
            // The walk starts at the minimum node; if that is null the loop is skipped and null is
            // returned.
            ShearNodes _minNodes = m_minShearNode;
            RepositoryHelper.Write("*******************Main Flow Path**********************", EnumCategory.User);

            List<ShearElement> minzPath = new List<ShearElement>();
            while (_minNodes != null)
            {

                // Candidates touch the current node and are not boundary elements, not slit
                // elements and not already in compartment use.
                List<ShearElement> _element = m_shearElements.FindAll(p => p.GetStartNode().GetId() == _minNodes.GetId()
                                                                           || p.GetEndNode().GetId() == _minNodes.GetId()
                                                                   )?.Where(p => !p.IsBoundaryElement()).ToList()?.Where(p => !p.GetSlitCreationStatus()).ToList()?.Where(p => !p.GetCompartmentUsage()).ToList();
                // Only elements shared by more than one space can continue the path.
                _element = _element.Where(p => p.GetSpaceUsageIds().Count > 1).ToList();
                // Elements with compartment status set take priority; when none have it, all
                // candidates are kept.
                List<ShearElement> _element1 = _element.Where(p => p.GetCompartmentStatus() == true).ToList();

                if (_element1 == null || _element1.Count == 0)
                {
                    _element1 = new List<ShearElement>();
                    _element1 = _element;

                }
                if (_element1.Count == 1)
                {
                    minzPath.Add(_element1[0]);
                    // Flagging the element as used stops the walk from stepping back over it at
                    // the next node.
                    _element1[0].SetCompartmentUsage(true);
                    // The walk moves to the element's other node.
                    _minNodes = _minNodes.GetId() == _element1[0].GetStartNode().GetId() ? _element1[0].GetEndNode() : _element1[0].GetStartNode();
                    _element1.Clear();
                }
                else
                {
                    // Zero or several candidates end the walk, so a fork or dead end returns the
                    // path gathered so far, possibly empty.
                    _minNodes = null;
                    // Reversing orders the path from the last node reached back to the minimum
                    // node.
                    minzPath.Reverse();
                    // The usage flags set during the walk are cleared, leaving path elements
                    // unflagged as they were when they were chosen.
                    minzPath.ForEach(p => p.SetCompartmentUsage(false));
                    foreach (ShearElement shearElement in minzPath) { RepositoryHelper.Write(shearElement.GetId().ToString() + "\n", EnumCategory.User); }
                    return minzPath;
                }
            }
            return null;
        }
    }
}
