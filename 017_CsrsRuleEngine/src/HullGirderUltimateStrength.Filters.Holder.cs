/*
 * Supplies the predicates that the nested filter and context classes of HullGirderUltimateStrength
 * run over EPPs, hard corner elements, strakes, stiffener properties and stiffener models. Each
 * predicate takes one item and returns whether it matches a target held in its own instance
 * fields: an attachment point, an id, a stiffener element, or an EPP whose label prefix is shared.
 * Every value is read through two nested Accessors calls: the inner one reads from the item and
 * the outer one reads from that result. The target fields must be set before a predicate runs.
 */
using Csrs.Common.Constants;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Csrs.Modeler;
using Csrs.StiffenerLibrary;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityResolver = Csrs.DataModel.UnityResolverModel.UnityResolver;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {
        internal sealed partial class AttachedPosition
        {
            internal bool MatchesAttachmentPosition(EPPModel p)
            {
                // && binds tighter than ||, so this reads (first pair matches) or (second pair
                // matches), each needing both coordinates within 0.001 of the target. For example,
                // a target of (2.0, 5.0) and a read pair of (2.0008, 4.9995) match, while (2.002,
                // 5.0) does not.
                return Math.Abs(Accessors.InstanceHolder0205.ReadValue(Accessors.EppFirstTypeAccessor.ReadValue(p)) - _attachedY) <= 0.001
                       && Math.Abs(Accessors.InstanceHolder0205.ReadValue(Accessors.InstanceHolder1367.ReadValue(p)) - _attachedZ) <= 0.001
                       || Math.Abs(Accessors.InstanceHolder0205.ReadValue(Accessors.SingletonHolder0845.ReadValue(p)) - _attachedY) <= 0.001
                       && Math.Abs(Accessors.InstanceHolder0205.ReadValue(Accessors.Sentinel003.ReadValue(p)) - _attachedZ) <= 0.001;
            }
        }

        internal sealed partial class HardCornerFilter
        {
            internal bool HasDifferentHardCornerId(HardCornerElement p)
            {
                // Inequality, so a search with this predicate keeps every element whose id is not
                // hardcornerID.
                return Accessors.InstanceHolder0964.ReadValue(Accessors.InstanceHolder1225.ReadValue(p)) != hardcornerID;
            }
        }

        internal sealed partial class EppPrefixFilter
        {
            internal bool HasSameEppPrefix(EPPModel p)
            {
                // Compares the text before the first '-' of both labels: "A1-3" and "A1-7" match
                // on "A1". A label with no '-' is compared whole, so "A1" also matches "A1-3".
                // String.Equals is case-sensitive here.
                return Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(p)).Split(new char[] { '-' })[0]
                    .Equals(Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(eppInput)).Split(new char[] { '-' })[0]);
            }
        }

        internal sealed partial class StiffenerElementFilter
        {
            internal bool MatchesStiffenerElementType(StiffenerProperty p)
            {
                // The element's value goes through Convert.ToInt32 before the comparison, so it
                // must hold a whole number or whole-number text. Non-numeric text throws
                // FormatException, and null becomes 0.
                return Accessors.StaticHolder0462.ReadValue(Accessors.InstanceHolder70.ReadValue(p)) == Convert.ToInt32(Accessors.InstanceHolder0964.ReadValue(Accessors.StaticHolder44.ReadValue(stiffElementModel)));
            }

            internal bool MatchesStiffenerModel(StiffenersModel id)
            {
                // Both sides pass through the same outer accessor, so the stiffener model and
                // _stiffener are compared on the same kind of value.
                return Accessors.StaticHolder0462.ReadValue(Accessors.InstanceHolder1242.ReadValue(id)) == Accessors.StaticHolder0462.ReadValue(Accessors.SingletonHolder113.ReadValue(_stiffener));
            }
        }

        internal sealed partial class StiffenerContext3
        {
            internal bool MatchesStiffenerType(StiffenerProperty p)
            {
                // Same test as StiffenerElementFilter.MatchesStiffenerElementType, against this
                // class's stiffElementModel.
                return Accessors.StaticHolder0462.ReadValue(Accessors.InstanceHolder70.ReadValue(p)) == Convert.ToInt32(Accessors.InstanceHolder0964.ReadValue(Accessors.StaticHolder44.ReadValue(stiffElementModel)));
            }
        }

        internal sealed partial class AttachedStrakeContext
        {
            internal bool HasAttachedSubStrakeId(StrakeModel p)
            {
                // Matches a strake whose own value equals _attachedSubStrakeId;
                // IsAttachedSubStrake applies the same test to sub-strakes.
                return Accessors.StaticHolder0462.ReadValue(Accessors.StaticHolder017.ReadValue(p)) == _attachedSubStrakeId;
            }

            internal bool AnySubStrakesMatches(StrakeModel p)
            {
                // Forwards to AnySubStrakeMatches, so both names give the same answer.
                return AnySubStrakeMatches(p);
            }

            internal bool AnySubStrakeMatches(StrakeModel p)
            {
                // The ?? stores a delegate to IsAttachedSubStrake in SubStrakePredicate on the
                // first call, unless one is already there; later calls use the stored delegate. A
                // strake with no sub-strakes gives false. A value that is not an
                // IEnumerable<StrakeModel> makes the cast throw.
                return ((IEnumerable<StrakeModel>)Accessors.SubStrakesAccessor.ReadValue(p)).Any(SubStrakePredicate ?? (SubStrakePredicate = IsAttachedSubStrake));
            }

            internal bool IsAttachedSubStrake(StrakeModel x)
            {
                return Accessors.StaticHolder0462.ReadValue(Accessors.StaticHolder017.ReadValue(x)) == _attachedSubStrakeId;
            }
        }

        internal sealed partial class EppContext3
        {
            internal bool HasEppId(EPPModel a)
            {
                // Selects the EPP whose value equals _eppID.
                return Accessors.StaticHolder0462.ReadValue(Accessors.Delta.ReadValue(a)) == _eppID;
            }
        }

        internal sealed partial class StiffenerElementMatchFilter
        {
            internal bool MatchesStiffenerElement(StiffenerProperty a)
            {
                // Same integer test as MatchesStiffenerElementType, against stiffEle.
                return Accessors.StaticHolder0462.ReadValue(Accessors.InstanceHolder70.ReadValue(a)) == Convert.ToInt32(Accessors.InstanceHolder0964.ReadValue(Accessors.StaticHolder44.ReadValue(stiffEle)));
            }
        }

        internal sealed partial class StiffenerContext4
        {
            internal bool MatchesStiffenerElementModel(StiffenerProperty a)
            {
                // Same integer test, against _stiffEle.
                return Accessors.StaticHolder0462.ReadValue(Accessors.InstanceHolder70.ReadValue(a)) == Convert.ToInt32(Accessors.InstanceHolder0964.ReadValue(Accessors.StaticHolder44.ReadValue(_stiffEle)));
            }
        }

        internal sealed partial class StrakeContext2
        {
            internal bool MatchesStrakeId(LSStrake _strake)
            {
                // Only the first entry of _attachedStrakeID is compared. It must have at least one
                // entry, or indexing throws.
                return Accessors.StaticHolder0462.ReadValue(Accessors.SingletonHolder0115.ReadValue(_strake)) == _attachedStrakeID[0];
            }
        }

        internal sealed partial class StiffenerCandidate
        {
            internal bool MatchesStiffenerTypeOfElement(StiffenerProperty p)
            {
                // Same integer test as the other stiffener matchers, against stiffEle.
                return Accessors.StaticHolder0462.ReadValue(Accessors.InstanceHolder70.ReadValue(p)) == Convert.ToInt32(Accessors.InstanceHolder0964.ReadValue(Accessors.StaticHolder44.ReadValue(stiffEle)));
            }
        }

        internal sealed partial class EppContext4
        {
            internal bool HasEppIdMatch(EPPModel a)
            {
                // Same id test as EppContext3.HasEppId.
                return Accessors.StaticHolder0462.ReadValue(Accessors.Delta.ReadValue(a)) == _eppID;
            }

            internal bool HasSameEppPrefixAsInput(EPPModel p)
            {
                // Same prefix test as EppPrefixFilter.HasSameEppPrefix, against _epp instead of
                // eppInput.
                return Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(p)).Split(new char[] { '-' })[0]
                    .Equals(Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(_epp)).Split(new char[] { '-' })[0]);
            }

            internal bool HasSameEppPrefixAsEpp(EPPModel p)
            {
                // Gives the same result as HasSameEppPrefixAsInput.
                return Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(p)).Split(new char[] { '-' })[0]
                    .Equals(Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(_epp)).Split(new char[] { '-' })[0]);
            }
        }

        internal sealed partial class EppPrefixCompareFilter
        {
            internal bool HasEppIdEqual(EPPModel a)
            {
                // Same id test against _eppID.
                return Accessors.StaticHolder0462.ReadValue(Accessors.Delta.ReadValue(a)) == _eppID;
            }

            internal bool HasEppPrefixEqual(EPPModel p)
            {
                // Prefix test against _epp; HasEppPrefixMatch gives the same result.
                return Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(p)).Split(new char[] { '-' })[0]
                    .Equals(Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(_epp)).Split(new char[] { '-' })[0]);
            }

            internal bool HasEppPrefixMatch(EPPModel p)
            {
                return Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(p)).Split(new char[] { '-' })[0]
                    .Equals(Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(_epp)).Split(new char[] { '-' })[0]);
            }
        }

        internal sealed partial class EppIdMatchFilter
        {
            internal bool HasMatchingEppId(EPPModel a)
            {
                // Same id test against _eppID.
                return Accessors.StaticHolder0462.ReadValue(Accessors.Delta.ReadValue(a)) == _eppID;
            }
        }

        internal sealed partial class EppPrefixGroupFilter
        {
            internal bool HasGroupEppId(EPPModel a)
            {
                // Same id test against _eppID.
                return Accessors.StaticHolder0462.ReadValue(Accessors.Delta.ReadValue(a)) == _eppID;
            }

            internal bool HasGroupEppPrefix(EPPModel p)
            {
                // Prefix test against _epp; HasGroupEppPrefixMatch gives the same result.
                return Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(p)).Split(new char[] { '-' })[0]
                    .Equals(Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(_epp)).Split(new char[] { '-' })[0]);
            }

            internal bool HasGroupEppPrefixMatch(EPPModel p)
            {
                return Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(p)).Split(new char[] { '-' })[0]
                    .Equals(Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(_epp)).Split(new char[] { '-' })[0]);
            }
        }
    }
}
