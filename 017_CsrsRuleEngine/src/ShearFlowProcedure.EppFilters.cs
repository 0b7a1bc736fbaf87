/*
 * Nested containers inside ShearFlowProcedure hold the state of a search over shear elements: y
 * and z point lists, start and end elements, an element predicate, a stiffener property and level
 * values. Two private helpers test whether a value lies within a point list's span.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;
namespace Csrs.RuleEngine
{
    public partial class ShearFlowProcedure
    {
        internal sealed partial class EppRangeFilter
        {
        }

        internal sealed partial class EppSearchState
        {
            public List<double> _ypoint;
            public List<double> _zpoint;
            public ShearElement _startElemntT;
            public ShearElement _endElemntT;
            public EppRangeFilter FlowContext;
            public Predicate<ShearElement> ElementPredicate;

            /// <summary>
            /// Rounds the value and both bounds with Math.Round's default to-even rule, so 9.6
            /// against a minimum of 10.4 passes because both become 10. An empty list makes Min
            /// throw.
            /// </summary>
            private static bool IsInRoundedSpan(double value, List<double> points)
            {
                return Math.Round(value) >= Math.Round(points.Min()) && Math.Round(value) <= Math.Round(points.Max());
            }
        }

        internal sealed partial class NodeRegionFilter
        {
            public List<double> _nodeY;
            public List<double> _nodeZ;

            /// <summary>
            /// Exact inclusive comparison with no rounding, so 9.6 against a minimum of 10.4 fails;
            /// an empty list throws.
            /// </summary>
            private static bool IsInSpan(double value, List<double> points)
            {
                return value >= points.Min() && value <= points.Max();
            }
        }

        internal sealed partial class StiffenerLookup
        {
            public StiffenerProperty stiffener2;
        }

        internal sealed partial class EppBounds
        {
            public double neutralaxis;
            public double EppStartLevel;
            public double eppEndY;
        }
    }
}
