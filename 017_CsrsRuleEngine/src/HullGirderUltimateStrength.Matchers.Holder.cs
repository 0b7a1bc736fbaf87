/*
 * Predicate methods for nested helper classes of HullGirderUltimateStrength: each takes one
 * stiffener element, EPP or strake and returns whether it matches a reference that the helper
 * object holds in a field (a stiffener id, an EPP, a strake id or a hard corner root array). Each
 * match uses one of three tests: comparison of a read id, equality of the part of a read string
 * before its first '-', or two read values of an EPP lying within 0.001 of the reference's. The
 * proximity tests first drop an EPP with the same Delta-read value as the reference, and they give
 * up when a strake type reads Dummy. The reference fields are read on every call, so they must
 * hold the wanted reference before a predicate is used.
 */
using System;
using System.Collections.Generic;
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;
using Singletons;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {
        internal sealed partial class StiffIdMatcher
        {
            /// <summary>
            /// Compares as strings: the text read through StaticHolder44 and InstanceHolder0964
            /// against stiffId.ToString(), so stiffId 42 matches "42" but not "042" or " 42";
            /// string == is ordinal and case-sensitive.
            /// </summary>
            internal bool MatchesStiffId(OrdStiffElementModel p)
            {
                string elementStiffId = InstanceHolder0964.ReadValue(StaticHolder44.ReadValue(p));
                return elementStiffId == stiffId.ToString();
            }
        }

        internal sealed partial class StiffenerMatcher
        {
            /// <summary>
            /// Same string test as MatchesStiffId, but the reference text is read from _stiff
            /// through InstanceHolder70 and StaticHolder0462 on each call.
            /// </summary>
            internal bool MatchesStiffener(OrdStiffElementModel p)
            {
                string elementStiffId = InstanceHolder0964.ReadValue(StaticHolder44.ReadValue(p));
                return elementStiffId == StaticHolder0462.ReadValue(InstanceHolder70.ReadValue(_stiff)).ToString();
            }

            /// <summary>
            /// Identical to MatchesStiffener except that the reference is _stiffSideshell.
            /// </summary>
            internal bool MatchesSideshellStiffener(OrdStiffElementModel p)
            {
                string elementStiffId = InstanceHolder0964.ReadValue(StaticHolder44.ReadValue(p));
                return elementStiffId == StaticHolder0462.ReadValue(InstanceHolder70.ReadValue(_stiffSideshell)).ToString();
            }
        }

        internal sealed partial class HardCornerState
        {
            /// <summary>
            /// Rejects p when it reads the same Delta value as currentEPP, so the reference never
            /// matches itself, and rejects p whose own strake type reads Dummy; only then are
            /// values compared.
            /// </summary>
            internal bool IsHcRootCandidate(EPPModel p)
            {
                if (StaticHolder0462.ReadValue(Delta.ReadValue(p)) == StaticHolder0462.ReadValue(Delta.ReadValue(currentEPP)))
                {
                    return false;
                }
                if (InstanceHolder0425.ReadValue(InstanceHolder1316.ReadValue(p)) == Enumeration.StrakeTypes.Dummy)
                {
                    return false;
                }
                // Exact equality with no tolerance: p passes when either value of its first pair
                // equals _identifiedHCRoot[1] and either value of its second pair equals
                // _identifiedHCRoot[2]; index 0 of the array is not read, and a difference of 1e-9
                // fails.
                bool yMatches = InstanceHolder0205.ReadValue(EppFirstTypeAccessor.ReadValue(p)) == _identifiedHCRoot[1]
                    || InstanceHolder0205.ReadValue(SingletonHolder0845.ReadValue(p)) == _identifiedHCRoot[1];
                return yMatches
                    && (InstanceHolder0205.ReadValue(InstanceHolder1367.ReadValue(p)) == _identifiedHCRoot[2]
                        || InstanceHolder0205.ReadValue(Sentinel003.ReadValue(p)) == _identifiedHCRoot[2]);
            }
        }

        internal sealed partial class AttachedEppContext
        {
            /// <summary>
            /// Keeps only the text before the first '-': a name "12-3" gives "12" and so matches
            /// "12-7", while a name without '-' is compared whole; Equals here is ordinal. If
            /// either read name were null, Split would throw NullReferenceException.
            /// </summary>
            internal bool HasSameEppPrefix(EPPModel p)
            {
                string prefix = InstanceHolder0964.ReadValue(Puffin.ReadValue(p)).Split(new char[] { '-' })[0];
                return prefix.Equals(InstanceHolder0964.ReadValue(Puffin.ReadValue(attachedEPP)).Split(new char[] { '-' })[0]);
            }

            /// <summary>
            /// Runs the same prefix test as HasSameEppPrefix, against the same attachedEPP.
            /// </summary>
            internal bool HasSameEppPrefixAlt(EPPModel p)
            {
                string prefix = InstanceHolder0964.ReadValue(Puffin.ReadValue(p)).Split(new char[] { '-' })[0];
                return prefix.Equals(InstanceHolder0964.ReadValue(Puffin.ReadValue(attachedEPP)).Split(new char[] { '-' })[0]);
            }
        }

        internal sealed partial class AttachedStrakeLookup
        {
            /// <summary>
            /// Both conditions must hold: the read id equals the first element of
            /// _attachedStrakeID, and the strake type is not Dummy.
            /// </summary>
            internal bool IsAttachedStrakeActive(StrakeModel p)
            {
                if (StaticHolder0462.ReadValue(StaticHolder017.ReadValue(p)) != _attachedStrakeID[0])
                {
                    return false;
                }
                // A null type compares unequal to Dummy, so a strake whose type reads null counts
                // as active.
                Enumeration.StrakeTypes? strakeType = NullableStrakeTypeConverter.ReadValue(StaticHolder0112.ReadValue(p));
                return strakeType != Enumeration.StrakeTypes.Dummy;
            }
        }

        internal sealed partial class AttachedStrakeMatcher
        {
            /// <summary>
            /// The LSStrake's id is read through SingletonHolder0115, while the reference
            /// StrakeModel's goes through StaticHolder017; both end in StaticHolder0462.
            /// </summary>
            internal bool MatchesAttachedStrake(LSStrake _strake)
            {
                int strakeId = StaticHolder0462.ReadValue(SingletonHolder0115.ReadValue(_strake));
                return strakeId == StaticHolder0462.ReadValue(StaticHolder017.ReadValue(_attachedStrakeByEPP));
            }
        }

        internal sealed partial class StrakeIdContext
        {
            internal bool MatchesStrakeId(LSStrake _strake)
            {
                return StaticHolder0462.ReadValue(SingletonHolder0115.ReadValue(_strake)) == _strakeID;
            }
        }

        internal sealed partial class EppProximityMatcher
        {
            /// <summary>
            /// Unlike IsHcRootCandidate, the Dummy check reads attachedEpp, not p, so when the
            /// reference reads Dummy every call returns false whatever p is.
            /// </summary>
            internal bool IsNearAttachedEpp(EPPModel p)
            {
                if (StaticHolder0462.ReadValue(Delta.ReadValue(p)) == StaticHolder0462.ReadValue(Delta.ReadValue(attachedEpp)))
                {
                    return false;
                }
                if (InstanceHolder0425.ReadValue(InstanceHolder1316.ReadValue(attachedEpp)) == Enumeration.StrakeTypes.Dummy)
                {
                    return false;
                }
                // The tolerance is 0.001 on the absolute difference: with a reference value of
                // 5.0, p values 5.0004 or 4.9995 pass and 5.002 fails. Either of p's first pair
                // (SingletonHolder0845, EppFirstTypeAccessor) may match the reference's
                // EppFirstTypeAccessor value, so p matches whichever order it holds them in.
                bool yMatches =
                    Math.Abs(InstanceHolder0205.ReadValue(SingletonHolder0845.ReadValue(p)) - InstanceHolder0205.ReadValue(EppFirstTypeAccessor.ReadValue(attachedEpp))) <= 0.001
                    || Math.Abs(InstanceHolder0205.ReadValue(EppFirstTypeAccessor.ReadValue(p)) - InstanceHolder0205.ReadValue(EppFirstTypeAccessor.ReadValue(attachedEpp))) <= 0.001;
                return yMatches
                    && (Math.Abs(InstanceHolder0205.ReadValue(Sentinel003.ReadValue(p)) - InstanceHolder0205.ReadValue(InstanceHolder1367.ReadValue(attachedEpp))) <= 0.001
                        || Math.Abs(InstanceHolder0205.ReadValue(InstanceHolder1367.ReadValue(p)) - InstanceHolder0205.ReadValue(InstanceHolder1367.ReadValue(attachedEpp))) <= 0.001);
            }

            /// <summary>
            /// Mirrors IsNearAttachedEpp with the same exclusions, but compares p with the
            /// reference's SingletonHolder0845 and Sentinel003 values, its other pair; between them
            /// the two methods cover both pairs of the reference.
            /// </summary>
            internal bool IsNearAttachedEppAlt(EPPModel p)
            {
                if (StaticHolder0462.ReadValue(Delta.ReadValue(p)) == StaticHolder0462.ReadValue(Delta.ReadValue(attachedEpp)))
                {
                    return false;
                }
                if (InstanceHolder0425.ReadValue(InstanceHolder1316.ReadValue(attachedEpp)) == Enumeration.StrakeTypes.Dummy)
                {
                    return false;
                }
                bool yMatches =
                    Math.Abs(InstanceHolder0205.ReadValue(EppFirstTypeAccessor.ReadValue(p)) - InstanceHolder0205.ReadValue(SingletonHolder0845.ReadValue(attachedEpp))) <= 0.001
                    || Math.Abs(InstanceHolder0205.ReadValue(SingletonHolder0845.ReadValue(p)) - InstanceHolder0205.ReadValue(SingletonHolder0845.ReadValue(attachedEpp))) <= 0.001;
                return yMatches
                    && (Math.Abs(InstanceHolder0205.ReadValue(InstanceHolder1367.ReadValue(p)) - InstanceHolder0205.ReadValue(Sentinel003.ReadValue(attachedEpp))) <= 0.001
                        || Math.Abs(InstanceHolder0205.ReadValue(Sentinel003.ReadValue(p)) - InstanceHolder0205.ReadValue(Sentinel003.ReadValue(attachedEpp))) <= 0.001);
            }
        }

        internal sealed partial class EppCoordinateMatcher
        {
            /// <summary>
            /// Strict single pairing with no self or Dummy exclusion: p's SingletonHolder0845 value
            /// must lie within 0.001 of currentEpp's EppFirstTypeAccessor value, and p's
            /// Sentinel003 value within 0.001 of currentEpp's InstanceHolder1367 value; the
            /// reversed order does not match here.
            /// </summary>
            internal bool IsSameCoordinates(EPPModel p)
            {
                bool yMatches = Math.Abs(InstanceHolder0205.ReadValue(SingletonHolder0845.ReadValue(p)) - InstanceHolder0205.ReadValue(EppFirstTypeAccessor.ReadValue(currentEpp))) <= 0.001;
                return yMatches
                    && Math.Abs(InstanceHolder0205.ReadValue(Sentinel003.ReadValue(p)) - InstanceHolder0205.ReadValue(InstanceHolder1367.ReadValue(currentEpp))) <= 0.001;
            }

            /// <summary>
            /// The crossed counterpart: p's EppFirstTypeAccessor and InstanceHolder1367 values
            /// against currentEpp's SingletonHolder0845 and Sentinel003 values.
            /// </summary>
            internal bool IsSameCoordinatesOther(EPPModel p)
            {
                bool yMatches = Math.Abs(InstanceHolder0205.ReadValue(EppFirstTypeAccessor.ReadValue(p)) - InstanceHolder0205.ReadValue(SingletonHolder0845.ReadValue(currentEpp))) <= 0.001;
                return yMatches
                    && Math.Abs(InstanceHolder0205.ReadValue(InstanceHolder1367.ReadValue(p)) - InstanceHolder0205.ReadValue(Sentinel003.ReadValue(currentEpp))) <= 0.001;
            }

            /// <summary>
            /// Same prefix-before-'-' test as HasSameEppPrefix, against _eppOtherSide rather than
            /// currentEpp.
            /// </summary>
            internal bool SharesEppPrefixOther(EPPModel p)
            {
                string prefix = InstanceHolder0964.ReadValue(Puffin.ReadValue(p)).Split(new char[] { '-' })[0];
                return prefix.Equals(InstanceHolder0964.ReadValue(Puffin.ReadValue(_eppOtherSide)).Split(new char[] { '-' })[0]);
            }

            /// <summary>
            /// Same logic as IsNearAttachedEpp with currentEpp as the reference; if currentEpp
            /// reads Dummy, no EPP matches.
            /// </summary>
            internal bool IsNearCurrentEpp(EPPModel p)
            {
                if (StaticHolder0462.ReadValue(Delta.ReadValue(p)) == StaticHolder0462.ReadValue(Delta.ReadValue(currentEpp)))
                {
                    return false;
                }
                if (InstanceHolder0425.ReadValue(InstanceHolder1316.ReadValue(currentEpp)) == Enumeration.StrakeTypes.Dummy)
                {
                    return false;
                }
                bool yMatches =
                    Math.Abs(InstanceHolder0205.ReadValue(SingletonHolder0845.ReadValue(p)) - InstanceHolder0205.ReadValue(EppFirstTypeAccessor.ReadValue(currentEpp))) <= 0.001
                    || Math.Abs(InstanceHolder0205.ReadValue(EppFirstTypeAccessor.ReadValue(p)) - InstanceHolder0205.ReadValue(EppFirstTypeAccessor.ReadValue(currentEpp))) <= 0.001;
                return yMatches
                    && (Math.Abs(InstanceHolder0205.ReadValue(Sentinel003.ReadValue(p)) - InstanceHolder0205.ReadValue(InstanceHolder1367.ReadValue(currentEpp))) <= 0.001
                        || Math.Abs(InstanceHolder0205.ReadValue(InstanceHolder1367.ReadValue(p)) - InstanceHolder0205.ReadValue(InstanceHolder1367.ReadValue(currentEpp))) <= 0.001);
            }

            /// <summary>
            /// Same logic as IsNearAttachedEppAlt, against currentEpp.
            /// </summary>
            internal bool IsNearCurrentEppAlt(EPPModel p)
            {
                if (StaticHolder0462.ReadValue(Delta.ReadValue(p)) == StaticHolder0462.ReadValue(Delta.ReadValue(currentEpp)))
                {
                    return false;
                }
                if (InstanceHolder0425.ReadValue(InstanceHolder1316.ReadValue(currentEpp)) == Enumeration.StrakeTypes.Dummy)
                {
                    return false;
                }
                bool yMatches =
                    Math.Abs(InstanceHolder0205.ReadValue(EppFirstTypeAccessor.ReadValue(p)) - InstanceHolder0205.ReadValue(SingletonHolder0845.ReadValue(currentEpp))) <= 0.001
                    || Math.Abs(InstanceHolder0205.ReadValue(SingletonHolder0845.ReadValue(p)) - InstanceHolder0205.ReadValue(SingletonHolder0845.ReadValue(currentEpp))) <= 0.001;
                return yMatches
                    && (Math.Abs(InstanceHolder0205.ReadValue(InstanceHolder1367.ReadValue(p)) - InstanceHolder0205.ReadValue(Sentinel003.ReadValue(currentEpp))) <= 0.001
                        || Math.Abs(InstanceHolder0205.ReadValue(Sentinel003.ReadValue(p)) - InstanceHolder0205.ReadValue(Sentinel003.ReadValue(currentEpp))) <= 0.001);
            }
        }

        internal sealed partial class PrevEppMatcherA
        {
            /// <summary>
            /// Same one-way pairing as IsSameCoordinates, with _prevEPP as the reference.
            /// </summary>
            internal bool IsNearPrevEppYZ(EPPModel p)
            {
                bool yMatches = Math.Abs(InstanceHolder0205.ReadValue(SingletonHolder0845.ReadValue(p)) - InstanceHolder0205.ReadValue(EppFirstTypeAccessor.ReadValue(_prevEPP))) <= 0.001;
                return yMatches
                    && Math.Abs(InstanceHolder0205.ReadValue(Sentinel003.ReadValue(p)) - InstanceHolder0205.ReadValue(InstanceHolder1367.ReadValue(_prevEPP))) <= 0.001;
            }
        }

        internal sealed partial class PrevEppMatcherB
        {
            /// <summary>
            /// Crossed pairing of IsSameCoordinatesOther, against _prevEPP.
            /// </summary>
            internal bool IsNearPrevEppZY(EPPModel p)
            {
                bool yMatches = Math.Abs(InstanceHolder0205.ReadValue(EppFirstTypeAccessor.ReadValue(p)) - InstanceHolder0205.ReadValue(SingletonHolder0845.ReadValue(_prevEPP))) <= 0.001;
                return yMatches
                    && Math.Abs(InstanceHolder0205.ReadValue(InstanceHolder1367.ReadValue(p)) - InstanceHolder0205.ReadValue(Sentinel003.ReadValue(_prevEPP))) <= 0.001;
            }
        }

        internal sealed partial class EppIdMatcher2
        {
            /// <summary>
            /// The four methods of this class run one and the same prefix test against Epp, so they
            /// give the same answer for the same p and Epp.
            /// </summary>
            internal bool HasSamePrefixA(EPPModel p)
            {
                string prefix = InstanceHolder0964.ReadValue(Puffin.ReadValue(p)).Split(new char[] { '-' })[0];
                return prefix.Equals(InstanceHolder0964.ReadValue(Puffin.ReadValue(Epp)).Split(new char[] { '-' })[0]);
            }

            internal bool HasSamePrefixB(EPPModel p)
            {
                string prefix = InstanceHolder0964.ReadValue(Puffin.ReadValue(p)).Split(new char[] { '-' })[0];
                return prefix.Equals(InstanceHolder0964.ReadValue(Puffin.ReadValue(Epp)).Split(new char[] { '-' })[0]);
            }

            internal bool HasSamePrefixC(EPPModel p)
            {
                string prefix = InstanceHolder0964.ReadValue(Puffin.ReadValue(p)).Split(new char[] { '-' })[0];
                return prefix.Equals(InstanceHolder0964.ReadValue(Puffin.ReadValue(Epp)).Split(new char[] { '-' })[0]);
            }

            internal bool HasSamePrefixD(EPPModel p)
            {
                string prefix = InstanceHolder0964.ReadValue(Puffin.ReadValue(p)).Split(new char[] { '-' })[0];
                return prefix.Equals(InstanceHolder0964.ReadValue(Puffin.ReadValue(Epp)).Split(new char[] { '-' })[0]);
            }
        }

        internal sealed partial class StrakeIdFilter2
        {
            /// <summary>
            /// Equality of the strake's id, read through StaticHolder017 and StaticHolder0462, with
            /// _strakeID; there is no type filter, so Dummy strakes match too.
            /// </summary>
            internal bool MatchesStrake(StrakeModel p)
            {
                return StaticHolder0462.ReadValue(StaticHolder017.ReadValue(p)) == _strakeID;
            }
        }

        internal sealed partial class SameLabelStrakeFilter
        {
            /// <summary>
            /// Works like MatchesStrake, but against _sameLblStrakeID.
            /// </summary>
            internal bool MatchesSameLabelStrake(StrakeModel p)
            {
                return StaticHolder0462.ReadValue(StaticHolder017.ReadValue(p)) == _sameLblStrakeID;
            }
        }

        internal sealed partial class StiffIdFilter
        {
            /// <summary>
            /// Same string comparison as MatchesStiffId, against stiffID.
            /// </summary>
            internal bool MatchesStiff(OrdStiffElementModel p)
            {
                string elementStiffId = InstanceHolder0964.ReadValue(StaticHolder44.ReadValue(p));
                return elementStiffId == stiffID.ToString();
            }
        }
    }
}
