/*
 * Supplies boolean predicates on nested partial helper classes of ModelManager, each testing one
 * StrakeModel, FrameLocation or CompartmentModel against fields held by its own helper instance.
 * Most tests pass the model through Sentinel1362 and then SingletonHolder0712 and compare that key
 * with a stored id. Others compare the value read through InstanceHolder1392 and CedarMarker with
 * a StrakeTypes value, or compare numbers read through InstanceHolder0415 over QuinceHolder,
 * ElmMarker, SingletonHolder128 and SingletonHolder1462. None of the methods assigns to a field,
 * so a result depends only on the argument and on the helper's fields, which must already be set
 * when a predicate runs.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Csrs.DataModelModule
{
    public partial class ModelManager
    {
        partial class NextStrakeFilter
        {
			/// <summary>
			/// Both sides go through the same Sentinel1362 then SingletonHolder0712 chain, so p
			/// matches exactly when its key equals the key of _nextStrake.
			/// </summary>
			internal bool IsNextStrake(StrakeModel p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p))
					== SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(_nextStrake));
			}
        }
        partial class AdjacentMemberTypeQuery
        {
			/// <summary>
			/// Compares p's key from the Sentinel1362 and SingletonHolder0712 chain with
			/// currentStrakeId; IsCurrentId and IsCurrentStrake below apply the identical test, so
			/// changing one without the others makes them disagree.
			/// </summary>
			internal bool MatchesCurrentStrakeId(StrakeModel p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == currentStrakeId;
			}
			/// <summary>
			/// Tests the value read through InstanceHolder1392 and CedarMarker against
			/// adjacentStrakeType, so it selects by type and ignores the id.
			/// </summary>
			internal bool HasAdjacentStrakeType(StrakeModel p)
			{
				return CedarMarker.cfddf9b7903c436f4bb650d62adbc97ed(InstanceHolder1392.cfddf9b7903c436f4bb650d62adbc97ed(p)) == adjacentStrakeType;
			}
			internal bool IsCurrentId(StrakeModel p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == currentStrakeId;
			}
			internal bool IsCurrentStrake(StrakeModel p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == currentStrakeId;
			}
        }
        partial class MaxThicknessByStrakeQuery
        {
			/// <summary>
			/// Keeps only strakes whose key equals strakeId, using exact equality on the
			/// SingletonHolder0712 result.
			/// </summary>
			internal bool MatchesStrakeId(StrakeModel p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == strakeId;
			}
        }
        partial class StrakeNeighbourFilter
        {
			/// <summary>
			/// Because &amp;&amp; binds tighter than ||, this reads as (A &amp;&amp; B) || (C
			/// &amp;&amp; D). Either p's QuinceHolder and SingletonHolder1462 values equal
			/// _strake's ElmMarker and SingletonHolder128 values, or p's ElmMarker and
			/// SingletonHolder128 values equal _strake's QuinceHolder and SingletonHolder1462
			/// values. Example: if _strake gives ElmMarker 10 and SingletonHolder128 20, a p with
			/// QuinceHolder 10 and SingletonHolder1462 20 passes. Matching only one value of a pair
			/// is not enough.
			/// </summary>
			internal bool IsAdjacentToStrake(StrakeModel p)
			{
				return InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(QuinceHolder.cfddf9b7903c436f4bb650d62adbc97ed(p)) == InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(ElmMarker.cfddf9b7903c436f4bb650d62adbc97ed(_strake))
					&& InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder1462.cfddf9b7903c436f4bb650d62adbc97ed(p)) == InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder128.cfddf9b7903c436f4bb650d62adbc97ed(_strake))
					|| InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(ElmMarker.cfddf9b7903c436f4bb650d62adbc97ed(p)) == InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(QuinceHolder.cfddf9b7903c436f4bb650d62adbc97ed(_strake))
					&& InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder128.cfddf9b7903c436f4bb650d62adbc97ed(p)) == InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder1462.cfddf9b7903c436f4bb650d62adbc97ed(_strake));
			}
        }
        partial class MaxThicknessByMemberTypeQuery
        {
			/// <summary>
			/// Same key test as AdjacentMemberTypeQuery.MatchesCurrentStrakeId, against this
			/// class's own currentStrakeId.
			/// </summary>
			internal bool MatchesCurrentId(StrakeModel p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == currentStrakeId;
			}
			/// <summary>
			/// Applies the crossed pair test of StrakeNeighbourFilter.IsAdjacentToStrake, with
			/// _strakeofgivenId as the reference strake.
			/// </summary>
			internal bool IsPairedWithGivenStrake(StrakeModel p)
			{
				return InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(QuinceHolder.cfddf9b7903c436f4bb650d62adbc97ed(p)) == InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(ElmMarker.cfddf9b7903c436f4bb650d62adbc97ed(_strakeofgivenId))
					&& InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder1462.cfddf9b7903c436f4bb650d62adbc97ed(p)) == InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder128.cfddf9b7903c436f4bb650d62adbc97ed(_strakeofgivenId))
					|| InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(ElmMarker.cfddf9b7903c436f4bb650d62adbc97ed(p)) == InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(QuinceHolder.cfddf9b7903c436f4bb650d62adbc97ed(_strakeofgivenId))
					&& InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder128.cfddf9b7903c436f4bb650d62adbc97ed(p)) == InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder1462.cfddf9b7903c436f4bb650d62adbc97ed(_strakeofgivenId));
			}
			/// <summary>
			/// Type test against this class's adjacentStrakeType, matching HasAdjacentStrakeType in
			/// AdjacentMemberTypeQuery.
			/// </summary>
			internal bool HasAdjacentType(StrakeModel p)
			{
				return CedarMarker.cfddf9b7903c436f4bb650d62adbc97ed(InstanceHolder1392.cfddf9b7903c436f4bb650d62adbc97ed(p)) == adjacentStrakeType;
			}
        }
        partial class ZRangeContext
        {
			/// <summary>
			/// Both bounds are inclusive: with _z3Meter 3 and _zMax 8, a SingletonHolder128 value
			/// of 3 or 8 passes and 8.1 fails. Only the SingletonHolder128 value is range-checked,
			/// and the strake must also match strakeId. If _z3Meter exceeds _zMax, nothing passes.
			/// </summary>
			internal bool IsWithinZRange(StrakeModel _strk)
			{
				return InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder128.cfddf9b7903c436f4bb650d62adbc97ed(_strk)) >= _z3Meter
					&& InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder128.cfddf9b7903c436f4bb650d62adbc97ed(_strk)) <= _zMax
					&& SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(_strk)) == strakeId;
			}
        }
        partial class ScantlingBallastContext
        {
			/// <summary>
			/// These are two independent conditions. At least one of the SingletonHolder128 and
			/// SingletonHolder1462 values must be at or below _scantlingD, and at least one must be
			/// at or above _ballastD. They need not be the same value: with _ballastD 2 and
			/// _scantlingD 10, a strake with values 1 and 12 passes (1 &lt;= 10, 12 &gt;= 2)
			/// although neither lies between the limits.
			/// </summary>
			internal bool IsWithinScantlingBallast(StrakeModel item)
			{
				return (InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder128.cfddf9b7903c436f4bb650d62adbc97ed(item)) <= _scantlingD
						|| InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder1462.cfddf9b7903c436f4bb650d62adbc97ed(item)) <= _scantlingD)
					&& (InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder128.cfddf9b7903c436f4bb650d62adbc97ed(item)) >= _ballastD
						|| InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder1462.cfddf9b7903c436f4bb650d62adbc97ed(item)) >= _ballastD);
			}
        }
        partial class CoamingContext
        {
			/// <summary>
			/// Id-only test; no type or position is checked.
			/// </summary>
			internal bool MatchesStrakeIdOnly(StrakeModel p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == strakeId;
			}
        }
        partial class LongBulkheadContext
        {
			/// <summary>
			/// Passes p when its SingletonHolder128 value equals the largest such value in
			/// _longitudinalBulkheadstrakelist, so several strakes pass if they share the maximum.
			/// The maximum is recomputed on every call. If the list is empty and the value type is
			/// non-nullable, Enumerable.Max throws InvalidOperationException.
			/// </summary>
			internal bool IsMaxBulkhead(StrakeModel p)
			{
				return InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder128.cfddf9b7903c436f4bb650d62adbc97ed(p))
					== _longitudinalBulkheadstrakelist.Max(x => InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder128.cfddf9b7903c436f4bb650d62adbc97ed(x)));
			}
			internal bool MatchesBulkheadId(StrakeModel p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == strakeId;
			}
        }
        partial class StrakeIdProbe
        {
			/// <summary>
			/// Compares p's key with the strakeId field; no literal id is used here or in the two
			/// similar probes below.
			/// </summary>
			internal bool IsStrakeIdOne(StrakeModel p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == strakeId;
			}
        }
        partial class RadiusQuery
        {
			internal bool IsStrakeIdTwo(StrakeModel p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == strakeId;
			}
        }
        partial class ExposedDeckQuery
        {
			internal bool IsStrakeIdThree(StrakeModel p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == strakeId;
			}
        }
        partial class OuterShellQuery
        {
			internal bool MatchesStrakeIdValue(StrakeModel p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == strakeId;
			}
        }
        partial class DeckSettings
        {
			/// <summary>
			/// Accepts the _deck type plus SideShell, SheerStrake and Gunwale, so it admits more
			/// strakes than IsDeckType.
			/// </summary>
			internal bool IsDeckSequence(StrakeModel strakeMemList)
			{
				return CedarMarker.cfddf9b7903c436f4bb650d62adbc97ed(InstanceHolder1392.cfddf9b7903c436f4bb650d62adbc97ed(strakeMemList)) == _deck
					|| CedarMarker.cfddf9b7903c436f4bb650d62adbc97ed(InstanceHolder1392.cfddf9b7903c436f4bb650d62adbc97ed(strakeMemList)) == StrakeTypes.SideShell
					|| CedarMarker.cfddf9b7903c436f4bb650d62adbc97ed(InstanceHolder1392.cfddf9b7903c436f4bb650d62adbc97ed(strakeMemList)) == StrakeTypes.SheerStrake
					|| CedarMarker.cfddf9b7903c436f4bb650d62adbc97ed(InstanceHolder1392.cfddf9b7903c436f4bb650d62adbc97ed(strakeMemList)) == StrakeTypes.Gunwale;
			}
			/// <summary>
			/// Matches _deck alone; IsDeckTypeMatch performs the same comparison.
			/// </summary>
			internal bool IsDeckType(StrakeModel p)
			{
				return CedarMarker.cfddf9b7903c436f4bb650d62adbc97ed(InstanceHolder1392.cfddf9b7903c436f4bb650d62adbc97ed(p)) == _deck;
			}
			internal bool IsDeckTypeMatch(StrakeModel p)
			{
				return CedarMarker.cfddf9b7903c436f4bb650d62adbc97ed(InstanceHolder1392.cfddf9b7903c436f4bb650d62adbc97ed(p)) == _deck;
			}
        }
        partial class ConnectionPointFilter
        {
			/// <summary>
			/// Math.Round by default rounds midpoints to even, so 2.5 becomes 2 and 3.5 becomes 4;
			/// 2.4 and 2.5 therefore compare equal here. p passes when three conditions hold: its
			/// QuinceHolder or ElmMarker value rounds to _gunwldckconnectdcoor[0], its
			/// SingletonHolder1462 or SingletonHolder128 value rounds to _gunwldckconnectdcoor[1],
			/// and its type equals DeckFilter._deck. The array needs at least two entries.
			/// </summary>
			internal bool IsOnGunwaleDeck(StrakeModel p)
			{
				return (Math.Round(InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(QuinceHolder.cfddf9b7903c436f4bb650d62adbc97ed(p))) == Math.Round(_gunwldckconnectdcoor[0])
						|| Math.Round(InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(ElmMarker.cfddf9b7903c436f4bb650d62adbc97ed(p))) == Math.Round(_gunwldckconnectdcoor[0]))
					&& (Math.Round(InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder1462.cfddf9b7903c436f4bb650d62adbc97ed(p))) == Math.Round(_gunwldckconnectdcoor[1])
						|| Math.Round(InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder128.cfddf9b7903c436f4bb650d62adbc97ed(p))) == Math.Round(_gunwldckconnectdcoor[1]))
					&& CedarMarker.cfddf9b7903c436f4bb650d62adbc97ed(InstanceHolder1392.cfddf9b7903c436f4bb650d62adbc97ed(p)) == DeckFilter._deck;
			}
			/// <summary>
			/// Same rounded point test against _gunwlsideshlconnectdcoor, but the type must be
			/// SideShell or SheerStrake instead of the deck type.
			/// </summary>
			internal bool IsOnGunwaleSideShell(StrakeModel p)
			{
				return (Math.Round(InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(QuinceHolder.cfddf9b7903c436f4bb650d62adbc97ed(p))) == Math.Round(_gunwlsideshlconnectdcoor[0])
						|| Math.Round(InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(ElmMarker.cfddf9b7903c436f4bb650d62adbc97ed(p))) == Math.Round(_gunwlsideshlconnectdcoor[0]))
					&& (Math.Round(InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder1462.cfddf9b7903c436f4bb650d62adbc97ed(p))) == Math.Round(_gunwlsideshlconnectdcoor[1])
						|| Math.Round(InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder128.cfddf9b7903c436f4bb650d62adbc97ed(p))) == Math.Round(_gunwlsideshlconnectdcoor[1]))
					&& (CedarMarker.cfddf9b7903c436f4bb650d62adbc97ed(InstanceHolder1392.cfddf9b7903c436f4bb650d62adbc97ed(p)) == StrakeTypes.SideShell
						|| CedarMarker.cfddf9b7903c436f4bb650d62adbc97ed(InstanceHolder1392.cfddf9b7903c436f4bb650d62adbc97ed(p)) == StrakeTypes.SheerStrake);
			}
        }
        partial class StrakeIdContext
        {
			internal bool MatchesStrakeIdLookup(StrakeModel p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == strakeId;
			}
        }
        partial class BulkheadStrakeContext
        {
			internal bool MatchesStrakeIdResolved(StrakeModel p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == strakeId;
			}
        }
        partial class HatchCoamingTopContext
        {
			/// <summary>
			/// Passes when either the SingletonHolder128 or the SingletonHolder1462 value equals
			/// _result exactly; no rounding or tolerance is applied.
			/// </summary>
			internal bool MatchesResult(StrakeModel item)
			{
				return InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder128.cfddf9b7903c436f4bb650d62adbc97ed(item)) == _result
					|| InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder1462.cfddf9b7903c436f4bb650d62adbc97ed(item)) == _result;
			}
        }
        partial class CompartmentFilter
        {
			/// <summary>
			/// Compares p's key (via InstanceHolder0732) with _compinfo's key (via
			/// InstanceHolder1044), both passed through SingletonHolder0712.
			/// </summary>
			internal bool MatchesCompartment(FrameLocation p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(InstanceHolder0732.cfddf9b7903c436f4bb650d62adbc97ed(p))
					== SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(InstanceHolder1044.cfddf9b7903c436f4bb650d62adbc97ed(_compinfo));
			}
			/// <summary>
			/// Same shape as MatchesCompartment, but reads _compinfo through InstanceHolder1463, so
			/// the two methods select frame locations by different keys of the same _compinfo.
			/// </summary>
			internal bool IsInOtherCompartment(FrameLocation p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(InstanceHolder0732.cfddf9b7903c436f4bb650d62adbc97ed(p))
					== SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(InstanceHolder1463.cfddf9b7903c436f4bb650d62adbc97ed(_compinfo));
			}
        }
        partial class SpaceIdFilter
        {
			/// <summary>
			/// Checks only the first entry of _spaceId; an empty _spaceId makes the indexer throw.
			/// </summary>
			internal bool MatchesFirstSpace(CompartmentModel p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel005.cfddf9b7903c436f4bb650d62adbc97ed(p)) == _spaceId[0];
			}
			/// <summary>
			/// Checks every entry of _spaceId, so anything MatchesFirstSpace accepts also passes
			/// here; an empty _spaceId yields false.
			/// </summary>
			internal bool ContainsSpace(CompartmentModel p)
			{
				return _spaceId.Contains(SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel005.cfddf9b7903c436f4bb650d62adbc97ed(p)));
			}
        }
        partial class StrakeIdChecker
        {
			internal bool MatchesStrakeIdChecked(StrakeModel p)
			{
				return SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == strakeId;
			}
        }
        partial class LbhDeckRangeFilter
        {
			/// <summary>
			/// This reads as (X || Y) &amp;&amp; ((a &amp;&amp; b) || (c &amp;&amp; d)). Either the
			/// QuinceHolder or the ElmMarker value must strictly exceed lbhDistance. Either the
			/// SingletonHolder1462 or the SingletonHolder128 value must lie between
			/// _deckPoints.Min() and _deckPoints.Max() inclusive. Example: with _deckPoints {4, 9}
			/// and lbhDistance 2, values 3 and 1 with SingletonHolder1462 10 and SingletonHolder128
			/// 9 pass, since 3 &gt; 2 and 9 lies in 4..9. Min and Max run on every call and throw
			/// on an empty sequence of non-nullable values.
			/// </summary>
			internal bool IsWithinDeckRange(StrakeModel strake)
			{
				return (InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(QuinceHolder.cfddf9b7903c436f4bb650d62adbc97ed(strake)) > lbhDistance
						|| InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(ElmMarker.cfddf9b7903c436f4bb650d62adbc97ed(strake)) > lbhDistance)
					&& (InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder1462.cfddf9b7903c436f4bb650d62adbc97ed(strake)) <= _deckPoints.Max()
							&& InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder1462.cfddf9b7903c436f4bb650d62adbc97ed(strake)) >= _deckPoints.Min()
						|| InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder128.cfddf9b7903c436f4bb650d62adbc97ed(strake)) <= _deckPoints.Max()
							&& InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(SingletonHolder128.cfddf9b7903c436f4bb650d62adbc97ed(strake)) >= _deckPoints.Min());
			}
        }
    }
}
