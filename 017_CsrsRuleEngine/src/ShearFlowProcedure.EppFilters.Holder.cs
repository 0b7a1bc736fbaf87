/*
 * Boolean tests over one candidate element, stiffener or strake record, each reading its reference
 * values from fields set on the owning filter object before the call. Every coordinate and id is
 * reached through static ReadValue accessors and unwrapped with InstanceHolder0205 or
 * StaticHolder0462. Three kinds of test recur. One rounds values to whole units and checks them
 * against a box built from two points. One compares a stiffener point to an EppModel point within
 * an absolute 0.001. One checks exact equality of ids.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;
using Singletons;
namespace Csrs.RuleEngine
{
    public partial class ShearFlowProcedure
    {
        internal sealed partial class EppRangeFilter
        {
            /// <summary>
            /// Both stages must pass. For example, readings of 100.3 and 199.7 from Slot82 and
            /// Holder049 round to 100 and 200. An _eppEndY of 150.2 rounds to 150 and passes the
            /// first stage, and 201 would fail it.
            /// </summary>
            internal bool IsElementInEppSpan(ShearElement p)
            {
                // Values that differ only in fractions meet at the same whole number, so 250.4 and
                // 249.6 both become 250 and sit on the same span edge.
                double eppEndY = Math.Round(_eppEndY);
                List<double> ySpan = new List<double>
                {
                    Math.Round(InstanceHolder0205.ReadValue(InstanceHolder1203.ReadValue(Slot82.ReadValue(p)))),
                    Math.Round(InstanceHolder0205.ReadValue(InstanceHolder1203.ReadValue(Holder049.ReadValue(p))))
                };
                // Min and Max make the test independent of which endpoint comes first. The Z check
                // runs only once Y passes, and both bounds are inclusive.
                if (eppEndY >= ySpan.Min() && eppEndY <= ySpan.Max())
                {
                    // This Z reference is read from Epp, not EppModel, through Sentinel003.
                    // MatchesEppSection applies the same accessor to EppModel.
                    double eppZ = Math.Round(InstanceHolder0205.ReadValue(Sentinel003.ReadValue(Epp)));
                    List<double> zSpan = new List<double>
                    {
                        Math.Round(InstanceHolder0205.ReadValue(InstanceHolder0697.ReadValue(Slot82.ReadValue(p)))),
                        Math.Round(InstanceHolder0205.ReadValue(InstanceHolder0697.ReadValue(Holder049.ReadValue(p))))
                    };
                    return eppZ >= zSpan.Min() && eppZ <= zSpan.Max();
                }
                return false;
            }

            /// <summary>
            /// A stiffener at 350.0005 against a reference of 350 passes. At 350.002 it fails,
            /// because no rounding is applied first.
            /// </summary>
            internal bool MatchesEppPosition(StiffenerProperty p)
            {
                double stiffenerY = InstanceHolder0205.ReadValue(SingletonHolder0014.ReadValue(p));
                double stiffenerZ = InstanceHolder0205.ReadValue(SharedHolder038.ReadValue(p));
                // Both coordinates must match within an absolute 0.001, without rounding. This is
                // far tighter than the whole-unit rounding used by the span checks.
                return Math.Abs(stiffenerY - InstanceHolder0205.ReadValue(EppFirstTypeAccessor.ReadValue(EppModel))) <= 0.001
                    && Math.Abs(stiffenerZ - InstanceHolder0205.ReadValue(InstanceHolder1367.ReadValue(EppModel))) <= 0.001;
            }

            /// <summary>
            /// This is an exact equality of the SingletonHolder1314 reading on the local scantling
            /// stiffener and the InstanceHolder70 reading on _stiffenerStart, with no tolerance.
            /// </summary>
            internal bool IsStartStiffener(LSStiffener p)
            {
                return StaticHolder0462.ReadValue(SingletonHolder1314.ReadValue(p)) == StaticHolder0462.ReadValue(InstanceHolder70.ReadValue(_stiffenerStart));
            }

            internal bool MatchesEppSection(StiffenerProperty p)
            {
                double stiffenerY = InstanceHolder0205.ReadValue(SingletonHolder0014.ReadValue(p));
                double stiffenerZ = InstanceHolder0205.ReadValue(SharedHolder038.ReadValue(p));
                // Uses the same 0.001 tolerance as MatchesEppPosition, but against a different
                // pair of EppModel coordinates.
                return Math.Abs(stiffenerY - InstanceHolder0205.ReadValue(SingletonHolder0845.ReadValue(EppModel))) <= 0.001
                    && Math.Abs(stiffenerZ - InstanceHolder0205.ReadValue(Sentinel003.ReadValue(EppModel))) <= 0.001;
            }

            /// <summary>
            /// This is the same exact test as IsStartStiffener, but against _stiffenerEnd. A
            /// stiffener equal to both references passes both tests.
            /// </summary>
            internal bool IsEndStiffener(LSStiffener p)
            {
                return StaticHolder0462.ReadValue(SingletonHolder1314.ReadValue(p)) == StaticHolder0462.ReadValue(InstanceHolder70.ReadValue(_stiffenerEnd));
            }

            /// <summary>
            /// This uses the same two-stage rounded box test as IsElementInEppSpan, but the
            /// candidate is the stiffener's own point. For example, a start reading of 100 and an
            /// EppModel reading of 300 give a Y range of 100 to 300. A stiffener Y of 299.6 rounds
            /// to 300 and is kept.
            /// </summary>
            internal bool IsWithinStrakeSpan(StiffenerProperty p)
            {
                double stiffenerY = Math.Round(InstanceHolder0205.ReadValue(SingletonHolder0014.ReadValue(p)));
                List<double> ySpan = new List<double>
                {
                    Math.Round(InstanceHolder0205.ReadValue(InstanceHolder1203.ReadValue(Slot82.ReadValue(_startElemnt)))),
                    Math.Round(InstanceHolder0205.ReadValue(SingletonHolder0845.ReadValue(EppModel)))
                };
                // The span runs from the start element's first endpoint to the EppModel point. Min
                // and Max keep it valid whichever end is larger.
                if (stiffenerY >= ySpan.Min() && stiffenerY <= ySpan.Max())
                {
                    double stiffenerZ = Math.Round(InstanceHolder0205.ReadValue(SharedHolder038.ReadValue(p)));
                    List<double> zSpan = new List<double>
                    {
                        Math.Round(InstanceHolder0205.ReadValue(InstanceHolder0697.ReadValue(Slot82.ReadValue(_startElemnt)))),
                        Math.Round(InstanceHolder0205.ReadValue(Sentinel003.ReadValue(EppModel)))
                    };
                    return stiffenerZ >= zSpan.Min() && stiffenerZ <= zSpan.Max();
                }
                return false;
            }

            /// <summary>
            /// Both sides here are read through InstanceHolder70, one from the candidate
            /// StiffenerProperty and one from _stiffenerEnd.
            /// </summary>
            internal bool IsNotEndStiffener(StiffenerProperty p)
            {
                // This is the negation of the identity match in IsEndStiffener, so it can be used
                // to exclude the end stiffener.
                return StaticHolder0462.ReadValue(InstanceHolder70.ReadValue(p)) != StaticHolder0462.ReadValue(InstanceHolder70.ReadValue(_stiffenerEnd));
            }

            /// <summary>
            /// A record is kept only when its InstanceHolder1103 reading equals Id exactly.
            /// </summary>
            internal bool IsSameStrake(HGSStrakeSectionalProperties p)
            {
                return StaticHolder0462.ReadValue(InstanceHolder1103.ReadValue(p)) == Id;
            }
        }

        internal sealed partial class EppSearchState
        {
            /// <summary>
            /// The _ypoint and _zpoint lists define the window. With _ypoint {100.2, 300.7} the Y
            /// range is 100 to 301, so an endpoint Y of 99.6 rounds to 100 and is inside. Checks
            /// stop at the first coordinate that fails.
            /// </summary>
            internal bool IsWithinBounds(ShearElement p)
            {
                // All four endpoint coordinates must lie in the window, so an element that only
                // partly crosses it is rejected.
                return IsInRoundedSpan(InstanceHolder0205.ReadValue(InstanceHolder1203.ReadValue(Slot82.ReadValue(p))), _ypoint)
                    && IsInRoundedSpan(InstanceHolder0205.ReadValue(InstanceHolder0697.ReadValue(Slot82.ReadValue(p))), _zpoint)
                    && IsInRoundedSpan(InstanceHolder0205.ReadValue(InstanceHolder1203.ReadValue(Holder049.ReadValue(p))), _ypoint)
                    && IsInRoundedSpan(InstanceHolder0205.ReadValue(InstanceHolder0697.ReadValue(Holder049.ReadValue(p))), _zpoint);
            }

            /// <summary>
            /// The body is identical to IsWithinBounds, so both return the same answer for the same
            /// state.
            /// </summary>
            internal bool IsWithinRegion(ShearElement p)
            {
                return IsInRoundedSpan(InstanceHolder0205.ReadValue(InstanceHolder1203.ReadValue(Slot82.ReadValue(p))), _ypoint)
                    && IsInRoundedSpan(InstanceHolder0205.ReadValue(InstanceHolder0697.ReadValue(Slot82.ReadValue(p))), _zpoint)
                    && IsInRoundedSpan(InstanceHolder0205.ReadValue(InstanceHolder1203.ReadValue(Holder049.ReadValue(p))), _ypoint)
                    && IsInRoundedSpan(InstanceHolder0205.ReadValue(InstanceHolder0697.ReadValue(Holder049.ReadValue(p))), _zpoint);
            }

            /// <summary>
            /// The match is an exact equality of SharedValueHolder119 readings against
            /// _startElemntT.
            /// </summary>
            internal bool IsStartElement(ShearElement q)
            {
                return StaticHolder0462.ReadValue(SharedValueHolder119.ReadValue(q)) == StaticHolder0462.ReadValue(SharedValueHolder119.ReadValue(_startElemntT));
            }

            internal bool IsStartOrEndElement(ShearElement p)
            {
                // An element passes if its reading equals the reading of either stored element.
                // Each side is read again for every comparison.
                return StaticHolder0462.ReadValue(SharedValueHolder119.ReadValue(p)) == StaticHolder0462.ReadValue(SharedValueHolder119.ReadValue(_startElemntT))
                    || StaticHolder0462.ReadValue(SharedValueHolder119.ReadValue(p)) == StaticHolder0462.ReadValue(SharedValueHolder119.ReadValue(_endElemntT));
            }

            /// <summary>
            /// FlowContext is dereferenced only when IsStartOrEndElement is true, because
            /// &amp;&amp; short-circuits. It must be assigned before any element matching the start
            /// or end element is tested, or a NullReferenceException follows.
            /// </summary>
            internal bool IsInnerElement(ShearElement p)
            {
                // Keeps the start or end element of this search, unless it is the filter's own
                // start element.
                return IsStartOrEndElement(p)
                    && StaticHolder0462.ReadValue(SharedValueHolder119.ReadValue(p)) != StaticHolder0462.ReadValue(SharedValueHolder119.ReadValue(FlowContext._startElemnt));
            }
        }

        internal sealed partial class NodeRegionFilter
        {
            /// <summary>
            /// All four endpoint readings must fall in the unrounded ranges. This is stricter at
            /// the edges than IsWithinBounds, so a Y of 99.6 against a minimum of 100.2 is rejected
            /// here.
            /// </summary>
            internal bool IsWithinNodeBounds(ShearElement p)
            {
                return IsInSpan(InstanceHolder0205.ReadValue(InstanceHolder1203.ReadValue(Slot82.ReadValue(p))), _nodeY)
                    && IsInSpan(InstanceHolder0205.ReadValue(InstanceHolder1203.ReadValue(Holder049.ReadValue(p))), _nodeY)
                    && IsInSpan(InstanceHolder0205.ReadValue(InstanceHolder0697.ReadValue(Slot82.ReadValue(p))), _nodeZ)
                    && IsInSpan(InstanceHolder0205.ReadValue(InstanceHolder0697.ReadValue(Holder049.ReadValue(p))), _nodeZ);
            }
        }

        internal sealed partial class StiffenerLookup
        {
            /// <summary>
            /// This is the same id equality as IsStartStiffener and IsEndStiffener, taken against
            /// stiffener2. stiffener2 must be set before the call.
            /// </summary>
            internal bool MatchesStiffener(LSStiffener p)
            {
                return StaticHolder0462.ReadValue(SingletonHolder1314.ReadValue(p)) == StaticHolder0462.ReadValue(InstanceHolder70.ReadValue(stiffener2));
            }
        }
    }
}
