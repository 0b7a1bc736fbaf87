/*
 * Supplies predicates for the shear-flow procedure that test a node, element, strake or space
 * against values held in their fields. They suit filters such as LINQ Where, and those fields must
 * be set before a test runs.
 */
using Csrs.DataModel.Entities;
using System;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class ShearFlowProcedure
    {
        internal sealed partial class EppBounds
        {
            internal bool IsOnNeutralAxisSpan(ShearNodes p)
            {
                // X must lie within 0.001 of the neutral axis, and rounded Y must fall between the
                // rounded start level and end Y in either order. For example, start 10.4 and end
                // 3.6 round to 10 and 4, so Y 5 matches.
                return (Math.Abs(p.XCoordinates.Value - neutralaxis) <= 0.001 && ((Math.Round(EppStartLevel) <= Math.Round(p.YCoordinates.Value) && Math.Round(eppEndY) >= Math.Round(p.YCoordinates.Value)) || 
                        (Math.Round(EppStartLevel)>=Math.Round(p.YCoordinates.Value) && Math.Round(eppEndY) <= Math.Round(p.YCoordinates.Value))));
            }
        }

        internal sealed class NodeConnectionFilter
        {
            public ShearNodes node2;

            internal bool IsAttachedToNode(ShearElement p)
            {
                // Matches when either contour end point carries node2's id.
                return (p.FirstCoutourPoint.NodeId.Value == node2.NodeId.Value || p.SecondCoutourPoint.NodeId.Value == node2.NodeId.Value);
            }
        }

        internal sealed class OrientationContext
        {
            public int id;

            internal bool MatchesStrakeId(StrakeModel p)
            {
                return (p.StrakeID.Value == id);
            }
        }

        internal sealed class ElementSpaceFilter
        {
            public ShearSpaceModel item;

            internal bool IsInSpace(ShearElement q)
            {
                return item.ShearElementIDList.Contains(q.ShearElementId.Value);
            }
        }

        internal sealed class AdjacentElementFilter2
        {
            public ShearNodes _othernode;
            public ShearElement _startElement;

            internal bool IsAdjacentExcludingStart(ShearElement p)
            {
                // Skips the start element by id, so it never counts as its own neighbour.
                return ((p.FirstCoutourPoint.NodeId == _othernode.NodeId || p.SecondCoutourPoint.NodeId == _othernode.NodeId)
                               && p.ShearElementId.Value != _startElement.ShearElementId.Value);

            }
        }
    }
}
