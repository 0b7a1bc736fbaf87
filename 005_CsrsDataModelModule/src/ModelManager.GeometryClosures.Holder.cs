/*
 * Defines the single-item tests that ModelManager's nested helper classes use when filtering
 * strakes, edges, node displays, stiffeners, stiffener properties, EPP models and frame locations.
 * Most methods take one entity and return a bool, so they fit Func<T, bool> delegates such as the
 * one DetectBilge hands to FirstOrDefault. Each test reads a value from the entity through a
 * Sentinels accessor and compares it with state held by its helper object, such as geomID, edgeID,
 * stiffGroupID, frameno or a label prefix. That state must be assigned before the predicate runs.
 * DetectBilge chains these pieces: it fills a StrakeIdMatcher, uses it to find a strake, and then
 * sets a flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModelModule
{
    public partial class ModelManager
    {
        partial class NextNodeDisplayFilter
        {
            /// <summary>
            /// Accepts a node display only if its converted value is in _nxtNodes and the node is
            /// not the instance stored in GeometryFilter.nodeDisplay.
            /// </summary>
            internal bool MatchesNextNode(Csrs.DataModel.Entities.NodeDisplay p)
            {
                // Both operands are cast to object, so the second test compares references and not
                // values: an equal-looking but distinct NodeDisplay still passes. Contains runs
                // first, and && skips the reference check when it fails.
                return _nxtNodes.Contains(Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder1465.cfddf9b7903c436f4bb650d62adbc97ed(p))) && !((object)p == (object)GeometryFilter.nodeDisplay);
            }
        }
        partial class ArcContext
        {
            /// <summary>
            /// True when the strake's value, read through InstanceHolder0533 and converted by
            /// SingletonHolder0712, equals this context's geomID. Several other classes below use
            /// this same expression.
            /// </summary>
            internal bool IsInGeometry(Csrs.DataModel.Entities.StrakeModel item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder0533.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomID;
            }
        }
        partial class LineContext
        {
            /// <summary>
            /// Applies the same InstanceHolder0533 test against geomID as ArcContext.IsInGeometry,
            /// but uses LineContext's own geomID field.
            /// </summary>
            internal bool IsInGeometryCheck(Csrs.DataModel.Entities.StrakeModel item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder0533.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomID;
            }
        }
        partial class SectionGeometryQuery
        {
            /// <summary>
            /// Selects node displays other than geomDisplayModel whose connection type equals
            /// ConnectionType.AlongStrake. The exclusion uses the NodeDisplay != operator, unlike
            /// the object-cast comparison in MatchesNextNode.
            /// </summary>
            internal bool IsOtherConnectedNode(Csrs.DataModel.Entities.NodeDisplay nodes)
            {
                return nodes != geomDisplayModel && Sentinels.InstanceHolder0904.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder0444.cfddf9b7903c436f4bb650d62adbc97ed(nodes)) == ConnectionType.AlongStrake;
            }
            /// <summary>
            /// Pairs edgeID with the edge that DriftMarker returns for this query's secID and
            /// geomID, giving a keyed entry whose key is the requested id.
            /// </summary>
            internal KeyedEdge<int, Csrs.DataModel.Entities.Edge> GetEdgeEntry(int edgeID)
            {
                // The argument order to DriftMarker is section, geometry, then edge. The edge id
                // is passed twice, once as the key and once as part of the lookup.
                return Sentinels.InstanceHolder018.ce42757bca2285bc0c29c348a200e5123(edgeID, Sentinels.DriftMarker.ce42757bca2285bc0c29c348a200e5123(secID, geomID, edgeID));
            }
            /// <summary>
            /// Uses the same geometry test as ArcContext.IsInGeometry, here scoped to
            /// SectionGeometryQuery's geomID.
            /// </summary>
            internal bool MatchesGeometryStrake(Csrs.DataModel.Entities.StrakeModel item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder0533.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomID;
            }
        }
        partial class EdgeGeometryFilter
        {
            /// <summary>
            /// An edge passes only when both its BriskLantern value equals edgeID and its
            /// SingletonHolder1102 value equals geomID. An edge with the right id in another
            /// geometry is rejected.
            /// </summary>
            internal bool MatchesEdgeAndGeometry(Csrs.DataModel.Entities.Edge item)
            {
                // The edge id is checked first, so && skips the geometry read for edges with a
                // different id.
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.BriskLantern.cfddf9b7903c436f4bb650d62adbc97ed(item)) == edgeID && Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.SingletonHolder1102.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomID;
            }
        }
        partial class EdgeGeometryCheck
        {
            /// <summary>
            /// Applies the same two-part edge-and-geometry test as EdgeGeometryFilter, against this
            /// class's own edgeID and geomID.
            /// </summary>
            internal bool MatchesEdgeAndGeometryCheck(Csrs.DataModel.Entities.Edge item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.BriskLantern.cfddf9b7903c436f4bb650d62adbc97ed(item)) == edgeID && Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.SingletonHolder1102.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomID;
            }
        }
        partial class EdgeGeometryOnlyFilter
        {
            /// <summary>
            /// Checks only the geometry part of the edge test, so every edge whose
            /// SingletonHolder1102 value equals geomID passes, whatever its id.
            /// </summary>
            internal bool IsEdgeInGeometry(Csrs.DataModel.Entities.Edge item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.SingletonHolder1102.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomID;
            }
        }
        partial class StrakeContext
        {
            /// <summary>
            /// Uses the same strake geometry test as ArcContext, against StrakeContext's geomID.
            /// </summary>
            internal bool IsStrakeInGeometry(Csrs.DataModel.Entities.StrakeModel item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder0533.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomID;
            }
        }
        partial class SectionContext
        {
            /// <summary>
            /// Tests whether the strake's Sentinel1362 value is a key in the keyed collection that
            /// Sentinel084 yields for _section. That is the same value StrakeGeometryIdFilter
            /// compares with strakeID.
            /// </summary>
            internal bool ContainsStrake(Csrs.DataModel.Entities.StrakeModel p)
            {
                return Sentinels.Sentinel084.cfddf9b7903c436f4bb650d62adbc97ed(_section).ContainsKey(Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)));
            }
            /// <summary>
            /// Returns the exact negation of ContainsStrake, so for the same _section each strake
            /// satisfies exactly one of the two.
            /// </summary>
            internal bool MissingFromSection(Csrs.DataModel.Entities.StrakeModel p)
            {
                return !Sentinels.Sentinel084.cfddf9b7903c436f4bb650d62adbc97ed(_section).ContainsKey(Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)));
            }
        }
        partial class StrakeContext2
        {
            /// <summary>
            /// A point matches the strake's start when two of its components, read through
            /// GiltNiche and Sentinel008, equal the strake's QuinceHolder and SingletonHolder1462
            /// values. Every value is passed through InstanceHolder0415 before the == comparison.
            /// </summary>
            internal bool MatchesStrakeStartPoint(Csrs.DataModel.Entities.Point3D p)
            {
                return Sentinels.InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.GiltNiche.cfddf9b7903c436f4bb650d62adbc97ed(p)) == Sentinels.InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.QuinceHolder.cfddf9b7903c436f4bb650d62adbc97ed(strake)) && Sentinels.InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel008.cfddf9b7903c436f4bb650d62adbc97ed(p)) == Sentinels.InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.SingletonHolder1462.cfddf9b7903c436f4bb650d62adbc97ed(strake));
            }
            /// <summary>
            /// Uses the same two-component comparison as MatchesStrakeStartPoint, but against the
            /// strake's ElmMarker and SingletonHolder128 values. A point can match both start and
            /// end only if the strake's two pairs are equal.
            /// </summary>
            internal bool MatchesStrakeEndPoint(Csrs.DataModel.Entities.Point3D p)
            {
                return Sentinels.InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.GiltNiche.cfddf9b7903c436f4bb650d62adbc97ed(p)) == Sentinels.InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.ElmMarker.cfddf9b7903c436f4bb650d62adbc97ed(strake)) && Sentinels.InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel008.cfddf9b7903c436f4bb650d62adbc97ed(p)) == Sentinels.InstanceHolder0415.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.SingletonHolder128.cfddf9b7903c436f4bb650d62adbc97ed(strake));
            }
        }
        partial class GeometryStrakeFilter
        {
            /// <summary>
            /// Uses the same strake geometry test against GeometryStrakeFilter's geomID.
            /// </summary>
            internal bool IsStrakeOfGeometry(Csrs.DataModel.Entities.StrakeModel item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder0533.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomID;
            }
        }
        partial class StrakeGeometryIdFilter
        {
            /// <summary>
            /// A strake passes only when it is in geometry geomID and its Sentinel1362 value equals
            /// strakeID. This narrows a geometry's strakes to one.
            /// </summary>
            internal bool MatchesGeometryAndStrake(Csrs.DataModel.Entities.StrakeModel item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder0533.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomID && Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(item)) == strakeID;
            }
        }
        partial class GeometryFilter2
        {
            /// <summary>
            /// Uses the same strake geometry test against GeometryFilter2's geomID.
            /// </summary>
            internal bool IsStrakeGeometryMatch(Csrs.DataModel.Entities.StrakeModel item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder0533.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomID;
            }
        }
        partial class StiffenerCreationContext
        {
            /// <summary>
            /// Selects stiffeners whose InstanceHolder0414 value equals geomID. StiffenerModel uses
            /// that accessor where strakes use InstanceHolder0533.
            /// </summary>
            internal bool IsStiffenerOfGeometry(Csrs.DataModel.Entities.StiffenerModel item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder0414.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomID;
            }
            /// <summary>
            /// Maps a stiffener to its FrostKiln value when it belongs to geomID, and to 0
            /// otherwise. For example, a stiffener of another geometry yields 0 even if its own
            /// value is 7.
            /// </summary>
            internal int GetStiffenerIndex(Csrs.DataModel.Entities.StiffenerModel p)
            {
                // Returns 0 for foreign stiffeners, so a caller cannot tell a non-matching
                // stiffener from a matching one whose value is itself 0.
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder0414.cfddf9b7903c436f4bb650d62adbc97ed(p)) == geomID ? Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.FrostKiln.cfddf9b7903c436f4bb650d62adbc97ed(p)) : 0;
            }
        }
        partial class StiffenerGeometryMatcher
        {
            /// <summary>
            /// Uses the same InstanceHolder0414 geometry test as
            /// StiffenerCreationContext.IsStiffenerOfGeometry.
            /// </summary>
            internal bool MatchesStiffenerGeometry(Csrs.DataModel.Entities.StiffenerModel item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder0414.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomID;
            }
        }
        partial class AllStiffenersQueryContext
        {
            /// <summary>
            /// Selects stiffener properties whose ProtectedSingleton08 value equals geomID.
            /// Properties are matched through ProtectedSingleton08, not the accessor used for
            /// StiffenerModel.
            /// </summary>
            internal bool MatchesPropertyGeometry(Csrs.DataModel.Entities.StiffenerProperty item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.ProtectedSingleton08.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomID;
            }
        }
        partial class StiffenerPropertyGroupFilter
        {
            /// <summary>
            /// A property passes only when both its geometry (ProtectedSingleton08) equals geomID
            /// and its group (InstanceHolder1313) equals stiffGrpID.
            /// </summary>
            internal bool MatchesPropertyGroupGeometry(Csrs.DataModel.Entities.StiffenerProperty item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.ProtectedSingleton08.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomID && Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder1313.cfddf9b7903c436f4bb650d62adbc97ed(item)) == stiffGrpID;
            }
        }
        partial class StiffenerGroupGeometryFilter
        {
            /// <summary>
            /// The stiffener's group (InstanceHolder1085) is checked against stiffGroupId before
            /// its geometry. &amp;&amp; means the geometry read happens only for members of the
            /// group.
            /// </summary>
            internal bool MatchesStiffenerGroupAndGeometry(Csrs.DataModel.Entities.StiffenerModel item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder1085.cfddf9b7903c436f4bb650d62adbc97ed(item)) == stiffGroupId && Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder0414.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomID;
            }
        }
        partial class StiffenerBatchContext
        {
            /// <summary>
            /// Uses the same geometry-only property test as
            /// AllStiffenersQueryContext.MatchesPropertyGeometry, with no group check.
            /// </summary>
            internal bool MatchesPropertyGeometryPredicate(Csrs.DataModel.Entities.StiffenerProperty p)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.ProtectedSingleton08.cfddf9b7903c436f4bb650d62adbc97ed(p)) == geomID;
            }
        }
        partial class StiffenerPropertyGroupGeometryFilter
        {
            /// <summary>
            /// A property passes when its ProtectedSingleton08 value equals geomId and its
            /// InstanceHolder1313 value equals stiffGroupId.
            /// </summary>
            internal bool MatchesPropertyGroup(Csrs.DataModel.Entities.StiffenerProperty item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.ProtectedSingleton08.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomId && Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder1313.cfddf9b7903c436f4bb650d62adbc97ed(item)) == stiffGroupId;
            }
            /// <summary>
            /// Performs the same comparison as MatchesPropertyGroup above, so both return the same
            /// result for any property.
            /// </summary>
            internal bool MatchesPropertyGroupGeometry(Csrs.DataModel.Entities.StiffenerProperty item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.ProtectedSingleton08.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomId && Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder1313.cfddf9b7903c436f4bb650d62adbc97ed(item)) == stiffGroupId;
            }
            /// <summary>
            /// Performs the same test again under a third name. All three predicates in this class
            /// agree on every input.
            /// </summary>
            internal bool MatchesPropertyGeometryGroup(Csrs.DataModel.Entities.StiffenerProperty item)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.ProtectedSingleton08.cfddf9b7903c436f4bb650d62adbc97ed(item)) == geomId && Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder1313.cfddf9b7903c436f4bb650d62adbc97ed(item)) == stiffGroupId;
            }
        }
        partial class StiffenerGroupDeleteContext
        {
            /// <summary>
            /// Matches stiffeners by group only, with no geometry test. Every stiffener in group
            /// stiffGroupID passes, whichever geometry it sits in.
            /// </summary>
            internal bool MatchesModelGroup(Csrs.DataModel.Entities.StiffenerModel p)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder1085.cfddf9b7903c436f4bb650d62adbc97ed(p)) == stiffGroupID;
            }
            /// <summary>
            /// Matches properties by group only through InstanceHolder1313. Unlike
            /// StiffenerPropertyGroupFilter, geometry is not compared.
            /// </summary>
            internal bool MatchesPropertyGroupOnly(Csrs.DataModel.Entities.StiffenerProperty p)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder1313.cfddf9b7903c436f4bb650d62adbc97ed(p)) == stiffGroupID;
            }
            internal bool MatchesPropertyGroupCheck(Csrs.DataModel.Entities.StiffenerProperty p)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder1313.cfddf9b7903c436f4bb650d62adbc97ed(p)) == stiffGroupID;
            }
        }
        partial class EppIdFilter
        {
            /// <summary>
            /// Keeps EPP models whose InstanceHolder1263 value, after conversion, is contained in
            /// _eppIds.
            /// </summary>
            internal bool ContainsEppId(Csrs.DataModel.Entities.EPPModel p)
            {
                return _eppIds.Contains(Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder1263.cfddf9b7903c436f4bb650d62adbc97ed(p)));
            }
        }
        partial class EppGroupLabelContext
        {
            /// <summary>
            /// Splits the EPP label on any character in _saparatr and compares the first part with
            /// labelParts[0]. For instance, with a separator of "_" a label "A_2" gives "A".
            /// </summary>
            internal bool HasLabelPrefix(Csrs.DataModel.Entities.EPPModel p)
            {
                // If _saparatr contains several characters, any one of them splits the label. Part
                // [0] always exists after Split, so this line cannot go out of range.
                return Sentinels.JetsamHolder.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel0432.cfddf9b7903c436f4bb650d62adbc97ed(p)).Split(_saparatr.ToCharArray())[0].Equals(labelParts[0]);
            }
            /// <summary>
            /// Tests whether the label's second part is exactly the string "1". A label with no
            /// separator has no part [1], and indexing it throws IndexOutOfRangeException.
            /// </summary>
            internal bool IsFlagSet(Csrs.DataModel.Entities.EPPModel p)
            {
                return Sentinels.JetsamHolder.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel0432.cfddf9b7903c436f4bb650d62adbc97ed(p)).Split(_saparatr.ToCharArray())[1].Equals("1");
            }
            /// <summary>
            /// Compares the label's second part with the decimal text of _eppsFallinSameGrp.Count.
            /// For example, with 3 items in that collection, "A_3" matches and "A_03" does not,
            /// because the comparison is string equality, not numeric.
            /// </summary>
            internal bool IsLastInGroup(Csrs.DataModel.Entities.EPPModel p)
            {
                return Sentinels.JetsamHolder.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel0432.cfddf9b7903c436f4bb650d62adbc97ed(p)).Split(_saparatr.ToCharArray())[1].Equals(_eppsFallinSameGrp.Count.ToString());
            }
        }
        partial class AttachedStrakeContext
        {
            /// <summary>
            /// Matches the strake whose Sentinel1362 value equals the first element of
            /// _attachedStrkid; any later elements are not consulted.
            /// </summary>
            internal bool MatchesAttachedStrake(Csrs.DataModel.Entities.StrakeModel p)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == _attachedStrkid[0];
            }
        }
        partial class EppGroupLabelFilter
        {
            /// <summary>
            /// Performs the same first-part label comparison as
            /// EppGroupLabelContext.HasLabelPrefix, using this filter's _saparatr and labelParts.
            /// </summary>
            internal bool HasGroupLabelPrefix(Csrs.DataModel.Entities.EPPModel p)
            {
                return Sentinels.JetsamHolder.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel0432.cfddf9b7903c436f4bb650d62adbc97ed(p)).Split(_saparatr.ToCharArray())[0].Equals(labelParts[0]);
            }
            internal bool IsGroupFlagSet(Csrs.DataModel.Entities.EPPModel p)
            {
                return Sentinels.JetsamHolder.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel0432.cfddf9b7903c436f4bb650d62adbc97ed(p)).Split(_saparatr.ToCharArray())[1].Equals("1");
            }
            /// <summary>
            /// Like IsLastInGroup, this compares the second label part with the text of
            /// _eppsFallinSameGrp.Count, so the count must be current when the predicate runs.
            /// </summary>
            internal bool IsGroupLastInGroup(Csrs.DataModel.Entities.EPPModel p)
            {
                return Sentinels.JetsamHolder.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel0432.cfddf9b7903c436f4bb650d62adbc97ed(p)).Split(_saparatr.ToCharArray())[1].Equals(_eppsFallinSameGrp.Count.ToString());
            }
        }
        partial class EppGroupFlagFilter
        {
            /// <summary>
            /// Performs the same "1" test on the second label part. It also throws when the label
            /// lacks a separator.
            /// </summary>
            internal bool IsFlagSetFilter(Csrs.DataModel.Entities.EPPModel p)
            {
                return Sentinels.JetsamHolder.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel0432.cfddf9b7903c436f4bb650d62adbc97ed(p)).Split(_saparatr.ToCharArray())[1].Equals("1");
            }
            /// <summary>
            /// Compares the second label part with eppFallsInSameGrp.Count as text. This class's
            /// collection field is named differently from those in the sibling EPP classes.
            /// </summary>
            internal bool IsLastEppInGroup(Csrs.DataModel.Entities.EPPModel p)
            {
                return Sentinels.JetsamHolder.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel0432.cfddf9b7903c436f4bb650d62adbc97ed(p)).Split(_saparatr.ToCharArray())[1].Equals(eppFallsInSameGrp.Count.ToString());
            }
        }
        partial class AftForwardLocationState
        {
            /// <summary>
            /// Matches a web frame location whose InstanceHolder037 value equals frameno.
            /// IsFrameNumberMatch below performs the identical test.
            /// </summary>
            internal bool IsFrameNumber(Csrs.DataModel.Entities.WebFrameLocation p)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder037.cfddf9b7903c436f4bb650d62adbc97ed(p)) == frameno;
            }
            internal bool IsFrameNumberMatch(Csrs.DataModel.Entities.WebFrameLocation p)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder037.cfddf9b7903c436f4bb650d62adbc97ed(p)) == frameno;
            }
            /// <summary>
            /// Uses a strict less-than comparison. With frameno 10, a location at 9 passes and one
            /// at 10 does not. IsBeforeFrameCheck is the same test.
            /// </summary>
            internal bool IsBeforeFrame(Csrs.DataModel.Entities.WebFrameLocation _frames)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder037.cfddf9b7903c436f4bb650d62adbc97ed(_frames)) < frameno;
            }
            internal bool IsBeforeFrameCheck(Csrs.DataModel.Entities.WebFrameLocation _frames)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder037.cfddf9b7903c436f4bb650d62adbc97ed(_frames)) < frameno;
            }
            /// <summary>
            /// Matches locations whose value equals AfterPsm rather than frameno. IsAfterPsmCheck
            /// repeats this test.
            /// </summary>
            internal bool IsAfterPsm(Csrs.DataModel.Entities.WebFrameLocation p)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder037.cfddf9b7903c436f4bb650d62adbc97ed(p)) == AfterPsm;
            }
            internal bool IsAfterPsmCheck(Csrs.DataModel.Entities.WebFrameLocation p)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder037.cfddf9b7903c436f4bb650d62adbc97ed(p)) == AfterPsm;
            }
        }
        partial class CurrentSectionLocationState
        {
            /// <summary>
            /// Performs the FrameLocation counterpart of IsFrameNumber, reading the frame through
            /// InstanceHolder0732 instead of InstanceHolder037.
            /// </summary>
            internal bool IsFrameNumberOnly(Csrs.DataModel.Entities.FrameLocation p)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder0732.cfddf9b7903c436f4bb650d62adbc97ed(p)) == frameno;
            }
        }
        partial class EppGroupFlagCheck
        {
            /// <summary>
            /// Performs the same "1" test on the second part of the EPP label split by _saparatr.
            /// </summary>
            internal bool IsFlagSetCheck(Csrs.DataModel.Entities.EPPModel p)
            {
                return Sentinels.JetsamHolder.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel0432.cfddf9b7903c436f4bb650d62adbc97ed(p)).Split(_saparatr.ToCharArray())[1].Equals("1");
            }
            /// <summary>
            /// Compares the second label part with the text of _eppFallsInSameGrp.Count, as the
            /// sibling EPP classes do.
            /// </summary>
            internal bool IsLastInGroupCheck(Csrs.DataModel.Entities.EPPModel p)
            {
                return Sentinels.JetsamHolder.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel0432.cfddf9b7903c436f4bb650d62adbc97ed(p)).Split(_saparatr.ToCharArray())[1].Equals(_eppFallsInSameGrp.Count.ToString());
            }
        }
        partial class EppGroupStateFilter
        {
            /// <summary>
            /// Performs the same "1" flag test, with the same exception when the label has no
            /// separator.
            /// </summary>
            internal bool IsStateFlagSet(Csrs.DataModel.Entities.EPPModel p)
            {
                return Sentinels.JetsamHolder.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel0432.cfddf9b7903c436f4bb650d62adbc97ed(p)).Split(_saparatr.ToCharArray())[1].Equals("1");
            }
            /// <summary>
            /// Uses the same count-as-text comparison against this class's _eppFallsInSameGrp.
            /// </summary>
            internal bool IsStateLastInGroup(Csrs.DataModel.Entities.EPPModel p)
            {
                return Sentinels.JetsamHolder.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel0432.cfddf9b7903c436f4bb650d62adbc97ed(p)).Split(_saparatr.ToCharArray())[1].Equals(_eppFallsInSameGrp.Count.ToString());
            }
        }
        partial class BilgeDetector
        {
            /// <summary>
            /// Matches the strake whose Sentinel1362 value equals _strkid. DetectBilge does not use
            /// this field; it matches through StrakeIdMatcher instead.
            /// </summary>
            internal bool MatchesStrakeId(Csrs.DataModel.Entities.StrakeModel p)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == _strkid;
            }
            /// <summary>
            /// Finds the strake tied to an EPP model and sets _isbilge when that strake's type is
            /// Bilge. The method only ever sets the flag to true, so a non-bilge result leaves any
            /// earlier value unchanged.
            /// </summary>
            internal void DetectBilge(Csrs.DataModel.Entities.EPPModel _eppmodel)
            {
                ModelManager.StrakeIdMatcher matcher;
                // Obtains the matcher whose _strkids field will drive the search predicate. The
                // field must be set before MatchesStrakeIdValue is used.
                matcher = Sentinels.SingletonHolder1472.ce42757bca2285bc0c29c348a200e5123();
                // Takes the first id that IndigoHolder returns for the EPP's converted value
                // within this section. If the sequence is empty, FirstOrDefault gives 0, and the
                // search then looks for a strake whose value is 0.
                matcher._strkids = System.Linq.Enumerable.FirstOrDefault<System.Int32>((System.Collections.Generic.IEnumerable<System.Int32>)Sentinels.IndigoHolder.ce42757bca2285bc0c29c348a200e5123(false, Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder1263.cfddf9b7903c436f4bb650d62adbc97ed(_eppmodel)), Sentinels.InstanceHolder028.cfddf9b7903c436f4bb650d62adbc97ed(section)));
                Csrs.DataModel.Entities.StrakeModel strake;
                // Searches the section's strakes, as given by ZincMarker, for the first one the
                // matcher accepts. The result is null when none matches.
                strake = System.Linq.Enumerable.FirstOrDefault<Csrs.DataModel.Entities.StrakeModel>((System.Collections.Generic.IEnumerable<Csrs.DataModel.Entities.StrakeModel>)Sentinels.ZincMarker.cfddf9b7903c436f4bb650d62adbc97ed(section), new System.Func<Csrs.DataModel.Entities.StrakeModel, bool>(matcher.MatchesStrakeIdValue));
                // Without a matching strake there is no type to read, so the flag is left
                // unchanged.
                if (strake != null)
                {
                    System.Nullable<Csrs.Common.CommonEntities.Enumeration.StrakeTypes> strakeType;
                    // The strake type is nullable, so a strake may carry no type at all.
                    strakeType = Sentinels.CedarMarker.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.InstanceHolder1392.cfddf9b7903c436f4bb650d62adbc97ed(strake));
                    Csrs.Common.CommonEntities.Enumeration.StrakeTypes bilgeType;
                    bilgeType = StrakeTypes.Bilge;
                    // GetValueOrDefault gives the enum's default value for null, so HasValue is
                    // also required to keep a missing type from counting as Bilge. The
                    // non-short-circuit & evaluates both sides, which is harmless here.
                    if (strakeType.GetValueOrDefault() == bilgeType & strakeType.HasValue)
                    {
                        // Only this branch writes _isbilge, and it never writes false.
                        _isbilge = true;
                    }
                }
            }
        }
        partial class StrakeIdMatcher
        {
            /// <summary>
            /// Compares the strake's Sentinel1362 value with the single id stored in _strkids.
            /// Despite that field's plural name, DetectBilge assigns it one int.
            /// </summary>
            internal bool MatchesStrakeIdValue(Csrs.DataModel.Entities.StrakeModel _strk)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(_strk)) == _strkids;
            }
        }
        partial class AttachedStrakeMatcher
        {
            /// <summary>
            /// Performs the same first-element test as AttachedStrakeContext.MatchesAttachedStrake,
            /// reading this matcher's own _attachedStrkid.
            /// </summary>
            internal bool MatchesFirstAttachedStrake(Csrs.DataModel.Entities.StrakeModel p)
            {
                return Sentinels.SingletonHolder0712.cfddf9b7903c436f4bb650d62adbc97ed(Sentinels.Sentinel1362.cfddf9b7903c436f4bb650d62adbc97ed(p)) == _attachedStrkid[0];
            }
        }
    }
}
