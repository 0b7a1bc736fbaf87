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
    /// <summary>
    /// Class definition HullGirderUltimateStrenth
    /// Rule 7 Hull Girder Ultimate Strength (HGUS)
    /// </summary>
    public partial class HullGirderUltimateStrength
    {
        #region Class Properties

        #endregion

        internal sealed partial class AttachedPosition
        {
            internal bool MatchesAttachmentPosition(EPPModel p)
            {
                // && binds tighter than ||, so a point matches when either its first coordinate
                // pair or its second pair lies within 0.001 of the attached Y and Z on both axes.
                // A pair matching only in Y never counts.
                return Math.Abs(Accessors.InstanceHolder0205.ReadValue(Accessors.EppFirstTypeAccessor.ReadValue(p)) - _attachedY) <= 0.001
                       && Math.Abs(Accessors.InstanceHolder0205.ReadValue(Accessors.InstanceHolder1367.ReadValue(p)) - _attachedZ) <= 0.001
                       || Math.Abs(Accessors.InstanceHolder0205.ReadValue(Accessors.SingletonHolder0845.ReadValue(p)) - _attachedY) <= 0.001
                       && Math.Abs(Accessors.InstanceHolder0205.ReadValue(Accessors.Sentinel003.ReadValue(p)) - _attachedZ) <= 0.001;
            }
        }

        /// <summary>
        /// Holds one hard corner id so that a predicate can pick out every other hard corner in a
        /// list.
        /// </summary>
        internal sealed class HardCornerFilter
        {
            public string hardcornerID;
            public Func<HardCornerElement, bool> HardCornerPredicate;

            internal bool HasDifferentHardCornerId(HardCornerElement p)
            {
                // The comparison is ordinal string inequality, so ids that differ only in case
                // count as different corners.
                return Accessors.InstanceHolder0964.ReadValue(Accessors.InstanceHolder1225.ReadValue(p)) != hardcornerID;
            }
        }

        /// <summary>
        /// Groups points by the label text before the first '-', so "A-1" and "A-7" share a group.
        /// </summary>
        internal sealed class EppPrefixFilter
        {
            public EPPModel eppInput;

            internal bool HasSameEppPrefix(EPPModel p)
            {
                // Split always returns at least one element, so [0] is the whole label when it has
                // no '-'. A null label makes this throw.
                return Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(p)).Split(new char[] { '-' })[0]
                    .Equals(Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(eppInput)).Split(new char[] { '-' })[0]);
            }
        }

        internal sealed class StiffenerElementFilter
        {
            public OrdStiffElementModel stiffElementModel;
            public StiffenerProperty _stiffener;

            /// <summary>
            /// The element's type is kept as a string and parsed with Convert.ToInt32 on every
            /// call. A non-numeric value throws FormatException, while a null value gives 0 and so
            /// matches a property whose type is 0.
            /// </summary>
            internal bool MatchesStiffenerElementType(StiffenerProperty p)
            {
                return Accessors.StaticHolder0462.ReadValue(Accessors.InstanceHolder70.ReadValue(p)) == Convert.ToInt32(Accessors.InstanceHolder0964.ReadValue(Accessors.StaticHolder44.ReadValue(stiffElementModel)));
            }

            /// <summary>
            /// Matches a stiffener model to the stiffener property held in _stiffener, by comparing
            /// one integer read from each.
            /// </summary>
            internal bool MatchesStiffenerModel(StiffenersModel id)
            {
                return Accessors.StaticHolder0462.ReadValue(Accessors.InstanceHolder1242.ReadValue(id)) == Accessors.StaticHolder0462.ReadValue(Accessors.SingletonHolder113.ReadValue(_stiffener));
            }
        }

        internal sealed class StiffenerContext3
        {
            public OrdStiffElementModel stiffElementModel;

            internal bool MatchesStiffenerType(StiffenerProperty p)
            {
                return Accessors.StaticHolder0462.ReadValue(Accessors.InstanceHolder70.ReadValue(p)) == Convert.ToInt32(Accessors.InstanceHolder0964.ReadValue(Accessors.StaticHolder44.ReadValue(stiffElementModel)));
            }
        }

        /// <summary>
        /// Used to find strakes whose own id, or one of whose sub-strakes' ids, equals
        /// _attachedSubStrakeId.
        /// </summary>
        internal sealed class AttachedStrakeContext
        {
            public int _attachedSubStrakeId;
            public Func<StrakeModel, bool> SubStrakePredicate;

            internal bool HasAttachedSubStrakeId(StrakeModel p)
            {
                return Accessors.StaticHolder0462.ReadValue(Accessors.StaticHolder017.ReadValue(p)) == _attachedSubStrakeId;
            }

            internal bool AnySubStrakesMatches(StrakeModel p)
            {
                // Forwards to AnySubStrakeMatches so that both names share one cached predicate.
                return AnySubStrakeMatches(p);
            }

            internal bool AnySubStrakeMatches(StrakeModel p)
            {
                // The predicate is built once on first use and then reused on later calls.
                // Changing _attachedSubStrakeId afterwards still takes effect, because
                // IsAttachedSubStrake reads the field at call time. A strake with no sub-strakes
                // gives false.
                return ((IEnumerable<StrakeModel>)Accessors.SubStrakesAccessor.ReadValue(p)).Any(SubStrakePredicate ?? (SubStrakePredicate = IsAttachedSubStrake));
            }

            internal bool IsAttachedSubStrake(StrakeModel x)
            {
                return Accessors.StaticHolder0462.ReadValue(Accessors.StaticHolder017.ReadValue(x)) == _attachedSubStrakeId;
            }
        }

        internal sealed class EppContext3
        {
            public int _eppID;

            internal bool HasEppId(EPPModel a)
            {
                return Accessors.StaticHolder0462.ReadValue(Accessors.Delta.ReadValue(a)) == _eppID;
            }
        }

        /// <summary>
        /// Bounds for a strain lookup. The comparisons are strict, so a key equal to _inputStrain
        /// is neither above nor below and has to be handled as an exact hit.
        /// </summary>
        internal sealed class LowerBoundStrainContext
        {
            public double _inputStrain;

            internal bool IsAboveStrain(double _relativeStrainKey)
            {
                return _relativeStrainKey > _inputStrain;
            }

            internal bool IsBelowStrain(double _relativeStrainKey)
            {
                return _relativeStrainKey < _inputStrain;
            }
        }

        /// <summary>
        /// Same strict comparisons as LowerBoundStrainContext. For input 0.002 with keys 0.001,
        /// 0.002 and 0.003, only 0.003 is above and only 0.001 is below.
        /// </summary>
        internal sealed class BucklingInterpolationContext
        {
            public double _inputStrain;

            internal bool IsAboveStrainLimit(double _relativeStrainKey)
            {
                return _relativeStrainKey > _inputStrain;
            }

            internal bool IsBelowStrainLimit(double _relativeStrainKey)
            {
                return _relativeStrainKey < _inputStrain;
            }
        }

        internal sealed class StiffenerElementMatchFilter
        {
            public OrdStiffElementModel stiffEle;

            internal bool MatchesStiffenerElement(StiffenerProperty a)
            {
                return Accessors.StaticHolder0462.ReadValue(Accessors.InstanceHolder70.ReadValue(a)) == Convert.ToInt32(Accessors.InstanceHolder0964.ReadValue(Accessors.StaticHolder44.ReadValue(stiffEle)));
            }
        }

        internal sealed class StiffenerContext4
        {
            public OrdStiffElementModel _stiffEle;

            internal bool MatchesStiffenerElementModel(StiffenerProperty a)
            {
                return Accessors.StaticHolder0462.ReadValue(Accessors.InstanceHolder70.ReadValue(a)) == Convert.ToInt32(Accessors.InstanceHolder0964.ReadValue(Accessors.StaticHolder44.ReadValue(_stiffEle)));
            }
        }

        internal sealed class StrakeContext2
        {
            public List<int> _attachedStrakeID;

            /// <summary>
            /// Only the first id in _attachedStrakeID is compared. An empty list makes this throw
            /// ArgumentOutOfRangeException, and a null list throws NullReferenceException.
            /// </summary>
            internal bool MatchesStrakeId(LSStrake _strake)
            {
                return Accessors.StaticHolder0462.ReadValue(Accessors.SingletonHolder0115.ReadValue(_strake)) == _attachedStrakeID[0];
            }
        }

        internal sealed class StiffenerCandidate
        {
            public OrdStiffElementModel stiffEle;

            internal bool MatchesStiffenerTypeOfElement(StiffenerProperty p)
            {
                return Accessors.StaticHolder0462.ReadValue(Accessors.InstanceHolder70.ReadValue(p)) == Convert.ToInt32(Accessors.InstanceHolder0964.ReadValue(Accessors.StaticHolder44.ReadValue(stiffEle)));
            }
        }

        /// <summary>
        /// Holds an id for an exact match and a point whose label prefix is used for grouping. The
        /// two prefix checks give the same result.
        /// </summary>
        internal sealed class EppContext4
        {
            public int _eppID;
            public EPPModel _epp;

            internal bool HasEppIdMatch(EPPModel a)
            {
                return Accessors.StaticHolder0462.ReadValue(Accessors.Delta.ReadValue(a)) == _eppID;
            }

            internal bool HasSameEppPrefixAsInput(EPPModel p)
            {
                return Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(p)).Split(new char[] { '-' })[0]
                    .Equals(Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(_epp)).Split(new char[] { '-' })[0]);
            }

            internal bool HasSameEppPrefixAsEpp(EPPModel p)
            {
                return Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(p)).Split(new char[] { '-' })[0]
                    .Equals(Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(_epp)).Split(new char[] { '-' })[0]);
            }
        }

        /// <summary>
        /// Same rules as EppContext4: an exact id match, or a shared label prefix before the first
        /// '-'.
        /// </summary>
        internal sealed class EppPrefixCompareFilter
        {
            public int _eppID;
            public EPPModel _epp;

            internal bool HasEppIdEqual(EPPModel a)
            {
                return Accessors.StaticHolder0462.ReadValue(Accessors.Delta.ReadValue(a)) == _eppID;
            }

            internal bool HasEppPrefixEqual(EPPModel p)
            {
                return Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(p)).Split(new char[] { '-' })[0]
                    .Equals(Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(_epp)).Split(new char[] { '-' })[0]);
            }

            internal bool HasEppPrefixMatch(EPPModel p)
            {
                return Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(p)).Split(new char[] { '-' })[0]
                    .Equals(Accessors.InstanceHolder0964.ReadValue(Accessors.Puffin.ReadValue(_epp)).Split(new char[] { '-' })[0]);
            }
        }

        internal sealed class EppIdMatchFilter
        {
            public int _eppID;

            internal bool HasMatchingEppId(EPPModel a)
            {
                return Accessors.StaticHolder0462.ReadValue(Accessors.Delta.ReadValue(a)) == _eppID;
            }
        }

        /// <summary>
        /// Same rules as EppContext4. Both prefix methods throw if _epp or either label is null.
        /// </summary>
        internal sealed class EppPrefixGroupFilter
        {
            public int _eppID;
            public EPPModel _epp;

            internal bool HasGroupEppId(EPPModel a)
            {
                return Accessors.StaticHolder0462.ReadValue(Accessors.Delta.ReadValue(a)) == _eppID;
            }

            internal bool HasGroupEppPrefix(EPPModel p)
            {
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
