/*
 * Small context classes nested in the shear flow procedure hold a few public fields that the
 * caller sets, and expose predicate or action methods that read those fields. Those methods can
 * then be passed as delegates to list searches such as Find, Contains and FirstOrDefault. Several
 * contexts reach shared data through a parent context: StiffenerFlowContext gets the element and
 * the procedure through StiffenerMatcherContext and ElementShearContext. ElementFlowApplier
 * combines these pieces to write each element's indeterminate shear flow from the solved per-space
 * values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;


namespace Csrs.RuleEngine
{
    /// <summary>
    /// This class contains procedure for the Rule Engine shear flow calculation.
    /// </summary>
    public partial class ShearFlowProcedure
    {
        internal sealed partial class MainFlowPathMatcher
        {
            /// <summary>
            /// Tests whether the element is in the stored path's element list, so the method can
            /// serve as a filter over elements.
            /// </summary>
            internal bool ContainsElement(ShearElement p)
            {
                return _path.ShearElements.Contains(p);
            }
        }

        /// <summary>
        /// Holds one element so that a list of paths can be filtered down to those that include it.
        /// </summary>
        internal sealed class MainFlowElementContext
        {
            public ShearElement item;

            internal bool PathContainsElement(DeterminateShearFlowPath p)
            {
                return p.ShearElements.Contains(item);
            }
        }

        internal sealed class EndNodeMatcher
        {
            public ShearElement element;

            /// <summary>
            /// True when p ends at the node where element starts, so p leads into element along a
            /// chain of elements; nodes are compared by ID, not as objects.
            /// </summary>
            internal bool EndNodeMatchesStart(ShearElement p)
            {
                return p.EndNode.ID == element.StartNode.ID;
            }
        }

        internal sealed class MainFlowDsfAccumulator
        {
            public double _startNodeDSF;

            /// <summary>
            /// Adds p's start-node DSF to the running total kept in the field. The caller reads
            /// _startNodeDSF after visiting the elements, so each separate sum needs its own
            /// accumulator.
            /// </summary>
            internal void AccumulateStartNodeDsf(ShearElement p)
            {
                _startNodeDSF += p.StartNodeDSF.Value;
            }
        }

        internal sealed class AttachedStiffenerFilter
        {
            public List<int> _attachedStfnrIdList;

            /// <summary>
            /// A stiffener property passes when its stiffener ID appears in the ID list.
            /// </summary>
            internal bool ContainsAttachedStiffener(StiffenerProperty p)
            {
                return _attachedStfnrIdList.Contains(p.StiffenerID.Value);
            }
        }

        internal sealed class StiffenerMatcher
        {
            public StiffenerProperty item;

            internal bool MatchesStiffenerId(LSStiffener p)
            {
                // Links a stiffener property to the LS stiffener that has the same stiffener ID.
                return p.StiffenerID.Value == item.StiffenerID.Value;
            }
        }

        internal sealed class SpaceCellContext
        {
            public ShearSpaceModel cell;
            public Func<int, bool> IdPredicate;

            /// <summary>
            /// Membership is decided by element ID in the cell's ID list, not by the element
            /// object.
            /// </summary>
            internal bool SpaceContainsElementId(ShearElement p)
            {
                return cell.ShearElementIDList.Contains(p.ElementId.Value);
            }

            /// <summary>
            /// Keeps every ID except this cell's own space ID.
            /// </summary>
            internal bool IsNotSpaceId(int p)
            {
                return p != cell.SpaceID.Value;
            }
        }

        internal sealed class SlitNodeFilter
        {
            public ShearNodes _otherNodes;
            public ShearElement _slitElemnet;
            public Predicate<ShearElement> NodeSharePredicate;

            /// <summary>
            /// Picks the elements that touch _otherNodes at either end, except the slit element
            /// itself.
            /// </summary>
            internal bool SharesNodeExcludingSlit(ShearElement p)
            {
                return (p.StartNode.ID == _otherNodes.ID || p.EndNode.ID == _otherNodes.ID)
                    && p != _slitElemnet;
            }
        }

        internal sealed class ElementIdHolder
        {
            public int Id;

            internal bool MatchesSpaceId(ShearSpaceModel q)
            {
                return q.SpaceID.Value == Id;
            }
        }

        /// <summary>
        /// Shared by the path contexts; it gives them the procedure, and through it the section
        /// model, along with the solved indeterminate flow for each space.
        /// </summary>
        internal sealed class IndeterminateContext
        {
            public ShearFlowProcedure Procedure;
            public double[] indeterminate;
        }

        internal sealed class DeterminatePathContext
        {
            public DeterminateShearFlowPath item;
            public IndeterminateContext Context;
            /// <summary>
            /// Created on first use in ElementFlowApplier and then reused for every later element
            /// handled through the same lookup.
            /// </summary>
            public Func<int, bool> SpaceIdPredicate;

            internal bool MatchesPathSpaceId(ShearSpaceModel p)
            {
                return p.SpaceID.Value == item.AssociatedSpaceId.Value;
            }
        }

        internal sealed class ElementFlowApplier
        {
            public ShearSpaceModel _commonspace;
            public ShearSpaceModel _space;
            public DeterminatePathContext Lookup;

            /// <summary>
            /// Elements with no associated space are left unchanged. For an element shared by two
            /// spaces, the other space is the first associated ID that differs from the path's own
            /// space.
            /// </summary>
            internal void ApplyFlowToElement(ShearElement p)
            {
                if (p.AssociatedSpaceId.Count > 0)
                {
                    double commonFlow = 0d;
                    if (p.AssociatedSpaceId.Count == 2)
                    {
                        var spaceFilter = new SpaceIdFilter2();
                        if (Lookup.SpaceIdPredicate == null)
                        {
                            Lookup.SpaceIdPredicate = q => q != Lookup.item.AssociatedSpaceId.Value;
                        }
                        // If no associated ID differs from the path's space, FirstOrDefault
                        // returns 0. commonFlow is then read only if a space with that ID is
                        // found.
                        spaceFilter.Id = p.AssociatedSpaceId.FirstOrDefault(Lookup.SpaceIdPredicate);
                        _commonspace = Lookup.Context.Procedure.m_sectionModel.LongShearFlowModel.ShearSpaceList.Find(spaceFilter.MatchesId);
                        if (_commonspace != null)
                        {
                            // Indeterminate values are indexed by space ID minus one, so space 3
                            // reads indeterminate[2].
                            commonFlow = Lookup.Context.indeterminate[spaceFilter.Id - 1];
                        }
                    }
                    var ownFlow = Lookup.Context.indeterminate[Lookup.item.AssociatedSpaceId.Value - 1];
                    // On a shared wall, cells with the same direction of circulation oppose each
                    // other and the flows subtract; with opposite directions they add. For
                    // example, own 5 and common 2 give 3 for the same direction and 7 otherwise.
                    // An element of one space keeps its own flow.
                    p.IndeterminateShearFlow.Value = _commonspace?.IndeterminateDir == _space.IndeterminateDir ? ownFlow - commonFlow : ownFlow + commonFlow;
                }
            }
        }

        internal sealed class SpaceIdFilter2
        {
            public int Id;

            internal bool MatchesId(ShearSpaceModel q)
            {
                // Same ID match as ElementIdHolder.MatchesSpaceId, used here to find the other
                // space of a shared element.
                return q.SpaceID.Value == Id;
            }
        }

        internal sealed class ElementShearContext
        {
            public ShearElement element;
            public List<int> _stiffenerIdList;
            public ShearFlowProcedure Procedure;

            /// <summary>
            /// A stiffener property passes when its ID is in _stiffenerIdList.
            /// </summary>
            internal bool ContainsStiffenerId(StiffenerProperty p)
            {
                return _stiffenerIdList.Contains(p.StiffenerID.Value);
            }
        }

        internal sealed class StiffenerMatcherContext
        {
            public StiffenerProperty stiffener;
            public ElementShearContext Context;

            internal bool MatchesStiffener(LSStiffener p)
            {
                return p.StiffenerID.Value == stiffener.StiffenerID.Value;
            }
        }

        internal sealed class StiffenerFlowContext
        {
            public double Threshold;
            public StiffenerMatcherContext Context;

            internal bool IsBelowThreshold(StiffenerProperty p)
            {
                // The element is reached through two context levels; the procedure supplies the
                // length formula.
                var element = Context.Context.element;
                // Measures the distance from the element's start node to the stiffener's Y,Z
                // position. The test is strict, so a stiffener exactly at Threshold does not pass.
                return Context.Context.Procedure.m_shearFlowFormula.CalcLengthofElement(element.StartNode.NodeY.Value, element.StartNode.NodeZ.Value, p.StiffenerY.Value, p.StiffenerZ.Value) < Threshold;
            }
        }

        internal sealed partial class EppRangeFilter
        {
            public EPPModel Epp;
            public int Id;
            public double _eppstrtY;
            public double _eppEndY;
            public ShearElement _startElemnt;
            public EPPModel EppModel;
            public StiffenerProperty _stiffenerStart;
            public StiffenerProperty _stiffenerEnd;

            internal bool HasGroupId(ShearElement p)
            {
                // Compares the element's associated strake ID with Id.
                return p.AssociatedStrakeID.Value == Id;
            }

            /// <summary>
            /// The EPP start point (_eppstrtY, Epp.StartZ) and end point (_eppEndY, Epp.EndZ) must
            /// both lie inside the element's rounded Y,Z bounding box, edges included. For example,
            /// an element from Y 10.4 to 19.6 spans 10 to 20 after rounding, so a start Y of 9.6
            /// passes and 9.4 fails.
            /// </summary>
            internal bool ElementWithinEppSpan(ShearElement p)
            {
                // Math.Round sends halves to the even integer, so 2.5 becomes 2 and 3.5 becomes 4.
                // Rounding both sides stops small coordinate noise from rejecting a point that
                // lies on the element's edge.
                var ys = new List<double>() { Math.Round(p.StartNode.NodeY.Value), Math.Round(p.EndNode.NodeY.Value) };
                if (Math.Round(_eppstrtY) < ys.Min() || Math.Round(_eppstrtY) > ys.Max())
                    return false;

                var xs = new List<double>() { Math.Round(p.StartNode.NodeZ.Value), Math.Round(p.EndNode.NodeZ.Value) };
                if (Math.Round(Epp.StartZ.Value) < xs.Min() || Math.Round(Epp.StartZ.Value) > xs.Max())
                    return false;

                if (Math.Round(_eppEndY) < ys.Min() || Math.Round(_eppEndY) > ys.Max())
                    return false;

                return Math.Round(Epp.EndZ.Value) >= xs.Min() && Math.Round(Epp.EndZ.Value) <= xs.Max();
            }

            internal bool StrakeMatchesId(StrakeModel p)
            {
                // Picks the strake whose ID equals Id.
                return p.StrakeID.Value == Id;
            }

            /// <summary>
            /// Same test as ElementWithinEppSpan, but only the EPP start point is checked; the end
            /// point may lie outside the element.
            /// </summary>
            internal bool ElementWithinEppYRange(ShearElement p)
            {
                var ys = new List<double>() { Math.Round(p.StartNode.NodeY.Value), Math.Round(p.EndNode.NodeY.Value) };
                if (Math.Round(_eppstrtY) < ys.Min() || Math.Round(_eppstrtY) > ys.Max())
                    return false;

                var xs = new List<double>() { Math.Round(p.StartNode.NodeZ.Value), Math.Round(p.EndNode.NodeZ.Value) };
                return Math.Round(Epp.StartZ.Value) >= xs.Min() && Math.Round(Epp.StartZ.Value) <= xs.Max();
            }
        }
    }
}
