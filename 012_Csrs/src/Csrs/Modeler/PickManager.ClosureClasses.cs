/*
 * Small holder classes that carry captured values into predicates and actions used by
 * PickManager's queries over stiffeners, EPPs, compartments, nodes, strakes and geometries. Each
 * class keeps its inputs in public fields that the caller must set before passing a method as a
 * delegate, such as to Any or FirstOrDefault; an unset field fails only when the method runs.
 * Where both sides of an ID test pass through Convert.ToInt32, an int, a long or a numeric string
 * with the same value all match. Several classes reach back into PickManager through a Manager,
 * Owner or Parent field to read or change the selected geometry and section.
 */
using Csrs.Common;
using Csrs.DataModel.Entities;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
    /// <summary>
    /// Csrs Pick manager selects the picked entity and retrieves the selected entity value.
    /// </summary>
    internal partial class PickManager
    {
        internal sealed partial class StiffenerGroupCounter
        {
            /// <summary>
            /// Selects the stiffener model exactly when its group ID, converted to int, is a key of
            /// _stiffGrps; the update is bracketed by ResetHighlightLongStiffeners with true before
            /// it and false after it.
            /// </summary>
            internal void SetStiffenerSelection2(StiffenerModel p)
            {
                ResetHighlightLongStiffeners(p, true);
                if (_stiffGrps.Keys.Contains(Convert.ToInt32(p.StiffenerGroupID.Value)))
                {
                    p.IsSelected.Value = true;
                }
                else
                {
                    p.IsSelected.Value = false;
                }
                ResetHighlightLongStiffeners(p, false);
            }

            /// <summary>
            /// Same bracketing as SetStiffenerSelection2, but the property counts as selected when
            /// any entry of _stiffeners passes StiffenerMatcher.MatchesStiffener for its ID.
            /// </summary>
            internal void SetStiffenerPropertySelection(StiffenerProperty p)
            {
                StiffenerMatcher matcher = new StiffenerMatcher();
                matcher.Property = p;
                ResetHighlightLongStiffeners(matcher.Property, true);
                if (_stiffeners.Any(matcher.MatchesStiffener))
                {
                    matcher.Property.IsSelected.Value = true;
                }
                else
                {
                    matcher.Property.IsSelected.Value = false;
                }
                ResetHighlightLongStiffeners(matcher.Property, false);
            }
        }

        internal sealed class StiffenerMatcher
        {
            public StiffenerProperty Property;

            internal bool MatchesStiffener(LongStiffener s)
            {
                // int.Equals(object) is true only when EntityData is a boxed int of the same
                // value, so a boxed long 5 or the string "5" does not match ID 5, unlike the
                // matchers below that convert both sides.
                return Convert.ToInt32(Property.ID).Equals(s.EntityData);
            }
        }

        internal sealed class EppEntityHolder
        {
            public Entity _longEPP;

            internal bool MatchesEpp(EPPModel p)
            {
                // Both IDs go through Convert.ToInt32, so EntityData 7L or "7" matches an EPP with
                // ID 7; null converts to 0 and a non-numeric value throws.
                return Convert.ToInt32(p.ID) == Convert.ToInt32(_longEPP.EntityData);
            }
        }

        internal sealed class EppSegmentFilter
        {
            public EPPModel _temp;

            /// <summary>
            /// Predicate over an int-to-list map entry: true when the entry's list holds the EPP's
            /// ID, so the caller can find the key that owns that EPP.
            /// </summary>
            internal bool ContainsEppSegment(KeyValuePair<int, List<int>> item)
            {
                return item.Value.Contains(Convert.ToInt32(_temp.ID));
            }
        }

        internal sealed class EppIdHolder
        {
            public int eppid;

            internal bool MatchesEppId(EPPModel p)
            {
                return Convert.ToInt32(p.ID) == eppid;
            }
        }

        internal sealed class CompartmentMatcher
        {
            public Entity _space;

            internal bool MatchesCompartment(CompartmentModel p)
            {
                // Compares the compartment's CompartmentId value, not its ID, with the picked
                // space entity's EntityData.
                return Convert.ToInt32(p.CompartmentId.Value) == Convert.ToInt32(_space.EntityData);
            }
        }

        internal sealed class NodeEntityMatcher
        {
            public Entity _longNode;

            internal bool MatchesNode(NodeDisplay p)
            {
                return Convert.ToInt32(p.NodeID.Value) == Convert.ToInt32(_longNode.EntityData);
            }
        }

        internal sealed class SelectEntitiesState
        {
            public bool bSelect;

            /// <summary>
            /// Sets Selected on each entity to the one captured flag, so a single instance either
            /// selects or clears every entity it is applied to.
            /// </summary>
            internal void ApplySelection(Entity p)
            {
                p.Selected = bSelect;
            }
        }

        internal sealed class FilletContext
        {
            public PickManager Owner;
            public int SegmentId;

            internal bool ContainsSelectedId(int p)
            {
                // Looks up SegmentId directly in the manager's selected geometry's EdgeList and
                // checks whether id p is among that segment's entries.
                return Owner.m_selGeometry.EdgeList[SegmentId].Contains(p);
            }
        }

        internal sealed class AcceptContext
        {
            public int _startSegmentID;

            internal bool MatchesStartSegment(NodeDisplay p)
            {
                // The captured start segment ID is compared against NodeID values, so it finds the
                // node display with that ID.
                return Convert.ToInt32(p.NodeID.Value) == _startSegmentID;
            }
        }

        internal sealed class CurvePointMatcher
        {
            public ICurve _subCurve;

            internal bool IsOnSubCurve(Point3D p)
            {
                double t;
                // A null point or curve gives false; otherwise p is projected onto the curve and
                // accepted only when ClosestPointTo succeeds and Point3D.Equals holds between p
                // and the curve point at the found t, so a point beside the curve fails even
                // though a closest point exists.
                return p != null && _subCurve != null ? _subCurve.ClosestPointTo(p, out t) && p.Equals(_subCurve.PointAt(t)) : false;
            }
        }

        internal sealed class PointOnCurveFilter
        {
            public Predicate<Point3D> _pointOnCurve;

            internal bool MatchesPointOnCurve(KeyValuePair<int, CsrsPoint> p)
            {
                // Tests the CsrsPoint's Node, the point passed to its constructor, rather than its
                // Position.
                return _pointOnCurve(p.Value.Node);
            }
        }

        internal sealed class NodeListFilter
        {
            public List<int> _nodeList;

            internal bool ContainsNodeKey(KeyValuePair<int, CsrsPoint> p)
            {
                // Keeps point-map entries whose integer key appears in _nodeList.
                return _nodeList.Contains(p.Key);
            }
        }

        internal sealed class ConnectContext
        {
            public List<int> reverseGeometries;
            public PickManager Manager;

            internal bool ContainsGeometry(ModelGeometry geoms)
            {
                return reverseGeometries.Contains(geoms.GeometryID);
            }

            /// <summary>
            /// Reverses, with false as the first argument, every geometry it is applied to except
            /// the manager's selected one; the test is by reference, so an equal but separate
            /// object is still reversed.
            /// </summary>
            internal void ReverseIfChanged(ModelGeometry p)
            {
                if (!ReferenceEquals(p, Manager.m_selGeometry))
                {
                    Manager.ReverseGeometry(false, p);
                }
            }
        }

        /// <summary>
        /// Finds and detaches one stiffener in the selected section: ContainsStiffenerId picks
        /// strake entries whose list holds the stiffener, and RemoveStiffenerId strips its ID from
        /// a given strake's list.
        /// </summary>
        internal sealed class StiffenerContext
        {
            public LongStiffener stiff;
            public PickManager Manager;

            internal bool ContainsStiffenerId(KeyValuePair<int, List<int>> p)
            {
                // The (int) cast unboxes EntityData, so it must hold a boxed int; any other boxed
                // type throws InvalidCastException.
                return p.Value.Contains((int)stiff.EntityData);
            }

            internal void RemoveStiffenerId(int strk)
            {
                Manager.m_selectedSection.StiffenerIDListForStrakeID[strk].Remove((int)stiff.EntityData);
            }
        }

        internal sealed class DeleteContext
        {
            public PickManager Manager;
            public List<int> _nodeIds;

            internal void CollectEdgeNodes(int edge)
            {
                // Edges absent from EdgeList are skipped, and shared nodes repeat: edges 1→[10,11]
                // and 2→[11,12] give [10,11,11,12].
                if (Manager.m_selGeometry.EdgeList.ContainsKey(edge))
                {
                    _nodeIds.AddRange(Manager.m_selGeometry.EdgeList[edge]);
                }
            }
        }

        /// <summary>
        /// Carries one stiffener Id for a delete and reaches the selected section through
        /// Parent.Manager, to find strakes listing that Id and remove it from them.
        /// </summary>
        internal sealed class StiffenerDeleteState
        {
            public int Id;
            public DeleteContext Parent;

            internal bool ContainsId(KeyValuePair<int, List<int>> p)
            {
                return p.Value.Contains(Id);
            }

            internal void RemoveStrakeId(int _strakeid)
            {
                Parent.Manager.m_selectedSection.StiffenerIDListForStrakeID[_strakeid].Remove(Id);
            }
        }

        /// <summary>
        /// Layer tests accept an entity on either the default or the selected index, so already
        /// highlighted items still match; segmentIds and defSegmentIds are two separate ID sets
        /// checked against strake StrakeId or stiffener property ID.
        /// </summary>
        internal sealed class HighlightArgs
        {
            public int _strakeDefIndex;
            public int _selStrakeDefIndex;
            public int _stiffenerDefIndex;
            public int _selStiffenerDefIndex;
            public List<int> segmentIds;
            public List<int> defSegmentIds;
            public PickManager Manager;

            internal bool IsStrakeLayer(Entity strakes)
            {
                return strakes.LayerIndex == _strakeDefIndex || strakes.LayerIndex == _selStrakeDefIndex;
            }

            internal bool IsStiffenerLayer(Entity stiffeners)
            {
                return stiffeners.LayerIndex == _stiffenerDefIndex || stiffeners.LayerIndex == _selStiffenerDefIndex;
            }

            internal bool ContainsStrakeSegment(LongStrake p)
            {
                return segmentIds.Contains(p.StrakeId);
            }

            internal bool ContainsStrakeDefSegment(LongStrake p)
            {
                return defSegmentIds.Contains(p.StrakeId);
            }

            /// <summary>
            /// Same test as IsStrakeLayer; IsStiffenerEntity below likewise repeats
            /// IsStiffenerLayer.
            /// </summary>
            internal bool IsStrakeEntity(Entity strakes)
            {
                return strakes.LayerIndex == _strakeDefIndex || strakes.LayerIndex == _selStrakeDefIndex;
            }

            internal bool IsStiffenerEntity(Entity stiffeners)
            {
                return stiffeners.LayerIndex == _stiffenerDefIndex || stiffeners.LayerIndex == _selStiffenerDefIndex;
            }

            internal bool ContainsStiffenerSegment(StiffenerProperty p)
            {
                // Stiffener properties match by their ID converted with Convert.ToInt32, while
                // strakes match their StrakeId directly.
                return segmentIds.Contains(Convert.ToInt32(p.ID));
            }

            internal bool ContainsStiffenerDefSegment(StiffenerProperty p)
            {
                return defSegmentIds.Contains(Convert.ToInt32(p.ID));
            }
        }

        internal sealed class HighlightSession
        {
            public List<LongStiffener> _longStiffenerList;
            public List<LongStiffener> _defStiffenerList;
            public HighlightArgs Owner;

            /// <summary>
            /// Finds the geometry by GeometryID in the section's m_geomList and its stiffener list
            /// by StiffenerID, then appends the first stiffener whose ID equals the property's; a
            /// null geometry or list skips the property, but FirstOrDefault adds null when nothing
            /// matches, so readers of _longStiffenerList must allow null entries.
            /// </summary>
            internal void CollectLongStiffener(StiffenerProperty p)
            {
                StiffenerPropertyMatcher2 matcher = new StiffenerPropertyMatcher2();
                matcher.Property = p;
                ModelGeometry geometry = Owner.Manager.m_section.m_geomList[Convert.ToInt32(matcher.Property.GeometryID.Value)];
                if (geometry != null)
                {
                    List<LongStiffener> stiffeners = geometry.LongitudinalStiffeners[Convert.ToInt32(matcher.Property.StiffenerID.Value)];
                    if (stiffeners != null)
                    {
                        _longStiffenerList.Add(stiffeners.FirstOrDefault(matcher.MatchesPropertyId));
                    }
                }
            }

            /// <summary>
            /// Same lookup into _defStiffenerList, but it first requires StiffenerID to be a key of
            /// LongitudinalStiffeners, so an unknown stiffener ID is skipped; a missing match still
            /// adds null.
            /// </summary>
            internal void CollectDefStiffener(StiffenerProperty p)
            {
                StiffenerDefMatcher matcher = new StiffenerDefMatcher();
                matcher.Property = p;
                ModelGeometry geometry = Owner.Manager.m_section.m_geomList[Convert.ToInt32(matcher.Property.GeometryID.Value)];
                if (geometry != null && geometry.LongitudinalStiffeners.ContainsKey(Convert.ToInt32(matcher.Property.StiffenerID.Value)))
                {
                    List<LongStiffener> stiffeners = geometry.LongitudinalStiffeners[Convert.ToInt32(matcher.Property.StiffenerID.Value)];
                    if (stiffeners != null)
                    {
                        _defStiffenerList.Add(stiffeners.FirstOrDefault(matcher.MatchesDefProperty));
                    }
                }
            }
        }

        internal sealed class StiffenerPropertyMatcher2
        {
            public StiffenerProperty Property;

            /// <summary>
            /// Compares a LongStiffener's ID with the property ID converted to int;
            /// StiffenerDefMatcher applies the identical test.
            /// </summary>
            internal bool MatchesPropertyId(LongStiffener x)
            {
                return x.ID == Convert.ToInt32(Property.ID);
            }
        }

        internal sealed class StiffenerDefMatcher
        {
            public StiffenerProperty Property;

            internal bool MatchesDefProperty(LongStiffener x)
            {
                return x.ID == Convert.ToInt32(Property.ID);
            }
        }

        internal sealed class AssessmentLayerContext
        {
            public int _selStrakeIndex;
            public int _strakeIndex;
            public int _selStiffenerIndex;
            public int _stiffIndex;

            /// <summary>
            /// Strakes in m_strakeDefEntities move to the selected strake layer and other strakes
            /// to the plain one; stiffeners do the same with m_stiffenerDefEntities and their two
            /// indices, and other entity types keep their layer. The early returns keep a strake
            /// from reaching the stiffener check.
            /// </summary>
            internal void AssignLayer(Entity p)
            {
                if (p is LongStrake)
                {
                    if (m_strakeDefEntities.Contains(p))
                    {
                        p.LayerIndex = _selStrakeIndex;
                        return;
                    }
                    p.LayerIndex = _strakeIndex;
                    return;
                }
                if (p is LongStiffener)
                {
                    if (m_stiffenerDefEntities.Contains(p))
                    {
                        p.LayerIndex = _selStiffenerIndex;
                        return;
                    }
                    p.LayerIndex = _stiffIndex;
                }
            }
        }

        internal sealed class StrakeLayerManager
        {
            public int _strakeDefIndex;
            public List<Entity> _strakeDefList;
            public int _strakeIndex;
            public List<int> _strakeIdList;

            internal bool IsStrakeDef(Entity strakes)
            {
                return strakes.LayerIndex == _strakeDefIndex;
            }

            /// <summary>
            /// Always clears selection, but moves r to the plain strake layer only when a non-empty
            /// def list exists and lacks r: with list {A}, A keeps its layer and B goes to
            /// _strakeIndex; with a null or empty list no layer changes.
            /// </summary>
            internal void ResetStrake(Entity r)
            {
                if (r.Selected)
                {
                    r.Selected = false;
                }
                if (_strakeDefList != null && _strakeDefList.Count > 0 && !_strakeDefList.Contains(r))
                {
                    r.LayerIndex = _strakeIndex;
                }
            }

            internal void CollectStrakeId(Entity s)
            {
                // Only LongStrake entities add an ID, so the list can be shorter than the entities
                // given.
                if (s is LongStrake)
                {
                    _strakeIdList.Add((s as LongStrake).StrakeId);
                }
            }
        }

        private delegate void ContextMenuDelegate();

        private delegate void HighlightDelegate(List<Entity> EntityForHighlight);
    }
}
