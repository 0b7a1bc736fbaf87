/*
 * Represents one drawn geometry of a section as an Eyeshot composite curve built from line, arc
 * and spline segments. NodeList maps each segment's EntityData id to its ordered node ids,
 * alongside the curve order kept in CurveList. Segment methods insert, replace or remove curves
 * while keeping CurveList, NodeList and the viewport's entity collection in step, usually ending
 * with RegenMode set to CompileOnly and a Regen at 0.01 chordal error. Length and split queries
 * find points and sub-curves measured along the geometry, and GetStiffPoints chains them to lay
 * out the stiffener groups stored in LongStiffList. Edits such as FilletWith go through the
 * Modifying/Modified handshake, so listeners can veto the edit and are later told of the change.
 * The Draw overrides add a direction arrow and deck load markers with immediate-mode OpenGL.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using System.Drawing;
using Csrs.Common.CommonEntities.Enumeration;
using System.Windows;
using OpenGL;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using Csrs.Common;
using Point3D = devDept.Geometry.Point3D;
using Arc = devDept.Eyeshot.Entities.Arc;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler
{
    /// <summary>
    /// Geometry class that contains the segments and the methods to manipulate them
    /// </summary>
    partial class ModelGeometry : CompositeCurve
    {
        #region Private member variable

        /// <summary>
        /// Mirror of the base Selected flag; SetSelected writes both in one statement.
        /// </summary>
        bool m_selectedGeometry = false;
        /// <summary>
        /// Scratch two-node list used by AddLineSegment, AddArcSegment and AddFilletSegment. Those
        /// methods may store this very instance in NodeList, so they assign a new list before each
        /// use; clearing it instead would also empty the node list already stored for an earlier
        /// segment.
        /// </summary>
        List<int> m_tmpPointList = null;
        /// <summary>
        /// Viewport whose Entities collection receives and loses the segment, stiffener and EPP
        /// entities. Its bounding box also sizes the probe lines in GetIntesectionCoord, and its
        /// entity count seeds fillet arc ids.
        /// </summary>
        Modeler2DView m_viewport = null;
        /// <summary>
        /// EPP entities keyed by an int; ClearData takes every listed entity out of the viewport.
        /// </summary>
        private Dictionary<int, List<EndPointPosition>> m_eppListOfGeo = new Dictionary<int, List<EndPointPosition>>();
        /// <summary>
        /// Starts at -1 until a reference id is assigned through EyeshotRefernceId.
        /// </summary>
        private int m_ERID = -1;
        /// <summary>
        /// Written by SplitCurve with the point at the requested length, or null when the length
        /// cannot be mapped to a parameter. GetEndPointByCurveLengthFromGivenPoint reads it right
        /// after calling SplitCurve, so another split in between would change the result.
        /// </summary>
        private Point3D m_splitedPoint = null;
        /// <summary>
        /// Backing flags for the Modifying and Modified properties, whose setters update each
        /// other.
        /// </summary>
        private bool m_bModyfying = false;
        private bool m_bModified = false;
        /// <summary>
        /// Resolved from the Unity container in the constructor and used by the confirmation and
        /// notification helpers.
        /// </summary>
        IDialogService m_dialogservice = null;
        private bool m_bIsSpaceBoundary;
        /// <summary>
        /// Cached NURBS form, refreshed by the Regen override whenever the composite has segments;
        /// null until the first such regeneration.
        /// </summary>
        private Curve m_nurbsForm;
        private double? m_dGeomFirstStiffenerAngle = null;

        #endregion Private member variable

        #region Delegate and Events
        /// <summary>
        /// Delegate to handle event when geometry is
        /// about to be modified
        /// </summary>
        /// <param name="geomID"></param>
        internal delegate bool ModifyingDelegate(int geomID);
        /// <summary>
        /// Event that will be raised when geometry is
        /// about to be modified
        /// </summary>
        internal event ModifyingDelegate RaiseGeometryModifyingEvent;
        /// <summary>
        /// Delegate to handle event when geometry is
        /// updated successfully
        /// </summary>
        /// <param name="geomID"></param>
        internal delegate void ModifiedDelegate(int geomID);
        /// <summary>
        /// Event that will be raised when geometry is
        /// updated successfully
        /// </summary>
        internal event ModifiedDelegate RaiseGeometryModifiedEvent;

        #endregion Delegate and Events

        #region Internal public properties
        /// <summary>
        /// Parent section
        /// </summary>
        internal SectionGeometry ParentSection { get; private set; }

        /// <summary>
        /// Geometry identifier
        /// </summary>
        public int GeometryID
        {
            // Compared with Modeler2DView.SelectedGeometryId in Draw to decide whether the
            // direction arrow is shown.
            get;
            private set;
        }

        /// <summary>
        /// Unique identifier used to reference this geometry object
        /// in eyeshot library.
        /// </summary>
        internal int EyeshotRefernceId
        {
            get { return m_ERID; }
            set { m_ERID = value; }
        }

        /// <summary>
        /// flag to check the strake defined or not
        /// </summary>
        internal bool StrakeDefined { get; set; }
        /// <summary>
        /// Flag to check the epp defined or not
        /// </summary>
        internal bool EppDefined { get; set; }
        /// <summary>
        /// Dictionary that contains the ID and the segment
        /// nodes of each segment in geometry
        /// </summary>
        internal Dictionary<int, List<int>> NodeList { get; set; }
        /// <summary>
        /// Dictionary that contains the ID and the list of stiffeners
        /// under each group
        /// </summary>
        internal Dictionary<int, List<LongStiffener>> LongStiffList { get; set; }
        /// <summary>
        /// Dictionary holding geomtery and list of EPP associated with it
        /// </summary>
        internal Dictionary<int, List<EndPointPosition>> EPPListOfGeometry
        {
            get
            {
                return m_eppListOfGeo;
            }
            set
            {
                m_eppListOfGeo = value;
            }
        }

        /// <summary>
        /// Run-time setting kept out of JSON; the constructor starts it as true.
        /// </summary>
        [JsonIgnore]
        public bool RaiseModificationConfirmation { get; set; }

        /// <summary>
        /// Edit state is run-time only, so it is kept out of JSON as well.
        /// </summary>
        [JsonIgnore]
        internal bool Modifying
        {
            get
            {
                return m_bModyfying;
            }
            set
            {
                // A request for true resets a pending Modified result, and a request for false
                // keeps it: true && !true is false, while true && !false stays true.
                m_bModified = m_bModified && !value;
                if (value)
                {
                    if (RaiseGeometryModifyingEvent != null)
                    {
                        // Subscribers can veto, because the handler result replaces the requested
                        // true. With several subscribers, a multicast delegate returns only the
                        // last handler's value. A null EntityData is sent as id 0; a non-int
                        // EntityData makes the cast throw.
                        value = RaiseGeometryModifyingEvent((int)(EntityData ?? 0));
                    }
                }

                // Without subscribers, a request for true is accepted as it is.
                m_bModyfying = value;
            }
        }

        [JsonIgnore]
        internal bool Modified
        {
            get
            {
                return m_bModified;
            }

            set
            {
                // Modified can only become true while a modification is open; outside one it is
                // forced to false and no event is raised.
                if (!m_bModyfying)
                {
                    value = false;
                }
                m_bModified = value;

                if (value)
                {
                    if(RaiseGeometryModifiedEvent != null)
                    {
                        // Listeners receive the geometry's EntityData id, or 0 when it is null.
                        RaiseGeometryModifiedEvent((int)(EntityData ?? 0));
                    }                    
                }

                // Setting Modified either way closes the modification. The full sequence, as used
                // by FilletWith, is: set Modifying to true, check it, edit, then set Modified to
                // true.
                m_bModyfying = false;
            }
        }

        /// <summary>
        /// Load points grouped by deck load type, one dictionary per list entry;
        /// DrawDeckLoadingLoadPoints renders them on each Draw.
        /// </summary>
        internal List<Dictionary<DeckLoadType, List<Csrs.DataModel.Entities.Point3D>>> LoadPoints { get; set; }

        /// <summary>
        /// Positions, in the flat key order walked by DrawDeckLoadingLoadPoints, whose arrows are
        /// drawn red instead of black.
        /// </summary>
        internal List<int> HighlightedLoadPointsIndex { get; set; }
        internal bool bIsSpaceBoundary
        {
            get
            {
                return m_bIsSpaceBoundary;
            }
            set
            {
                m_bIsSpaceBoundary = value;
            }
        }

        /// <summary>
        /// Only Regen assigns this; it reflects the curve list as of the last regeneration that had
        /// at least one segment.
        /// </summary>
        public Curve NurbsForm
        {
            get
            {
                return m_nurbsForm;
            }
        }

        internal double? GeomFirstStiffenerAngle
        {
            get
            {
                return m_dGeomFirstStiffenerAngle;
            }
            set
            {
                m_dGeomFirstStiffenerAngle = value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Parameterised Constructor
        /// </summary>
        /// <param name="geomID"></param>
        /// <param name="viewport"></param>
        internal ModelGeometry(int geomID, Modeler2DView viewport, SectionGeometry parent, bool isspaceboundary = false)
        {
            // GeometryID stays fixed after construction, while EyeshotRefernceId is reset to -1
            // until it is assigned.
            GeometryID = geomID;
            m_viewport = viewport;
            m_ERID = -1;
            m_bIsSpaceBoundary = isspaceboundary;
            // All dictionaries are created here, so the segment, stiffener and EPP methods can
            // index them without null checks.
            NodeList = new Dictionary<int, List<int>>(); //To initilaize dictionary list
            m_tmpPointList = new List<int>();
            LongStiffList = new Dictionary<int, List<LongStiffener>>();
            m_eppListOfGeo = new Dictionary<int, List<EndPointPosition>>();
            RaiseModificationConfirmation = true;
            // The Unity container must already be configured when a geometry is built, since the
            // dialog service is resolved here rather than on first use.
            m_dialogservice = UnityInitializer.Resolver.Resolve<IDialogService>();
            ParentSection = parent;
        }
        #endregion

        #region Eyeshot Events and Methods
        /// <summary>
        /// method to get the position of the segment in the local curve list
        /// </summary>
        /// <param name="segmentId"></param>
        internal int GetSegmentIndex(int segmentId)
        {
            // Scans CurveList for the first curve whose EntityData equals segmentId. Every curve
            // must be an Entity carrying a boxed int, because a null or non-int EntityData makes
            // the cast throw. With no match, FirstOrDefault returns null and IndexOf(null) gives
            // -1, the not-found value every caller checks.
            var _curve = CurveList.Where(_entity => (int)(_entity as Entity).EntityData == segmentId)
                .FirstOrDefault();

            return CurveList.IndexOf(_curve);
        }

        /// <summary>
        /// this method will remove existing segment and corresponding node lists from the geometry
        /// </summary>
        /// <param name="segmentId"></param>
        internal int RemoveSegment(int segmentId)
        {
            // Returns -1 when the segment is not in CurveList, when it has no NodeList entry, or
            // when the node bookkeeping throws. Returns 0 when its last node is still shared by
            // other segments, and otherwise that last node id.
            int? _oldNode = -1;
            int _oldposition = GetSegmentIndex(segmentId);
            if (_oldposition < 0)
                return -1;
            Entity _oldiCurve = CurveList[_oldposition] as Entity;

            // The curve leaves both the composite and the viewport before the node bookkeeping, so
            // CurveList.Count below already excludes it.
            CurveList.RemoveAt(_oldposition);

            if (m_viewport.Entities.Contains(_oldiCurve))
                m_viewport.Entities.Remove(_oldiCurve);

            if (NodeList.ContainsKey(segmentId))
            {
                try
                {
                    List<int> _nodesIdLst = NodeList[segmentId];
                    _oldNode = _nodesIdLst.Last();

                    // The removed segment's own entry is still in NodeList here (it is dropped in
                    // finally), so it counts among the segments sharing the node.
                    var _commonSegids = NodeList.Where(item => item.Value.Contains((int)_oldNode)).Select(item => item.Key);
                    // If the removed segment was last, only its own entry should reference the
                    // node (threshold 1); otherwise the following segment also shares it
                    // (threshold 2). Example: removing index 1 of three curves leaves Count 2, so
                    // the threshold is 2, and a node held only by the removed and the next segment
                    // is not a junction.
                    int _comparer = _oldposition == CurveList.Count ? 1 : 2;
                    if (_commonSegids.Count() > _comparer)
                    {
                        // More sharers than expected mean a junction. Returning 0 keeps the node
                        // alive and, because of the > 0 test below, skips reconnecting the next
                        // segment.
                        _oldNode = 0;
                    }

                    // The curve that slid into the removed slot inherits the removed segment's
                    // start node, so the chain stays connected.
                    if (_oldposition < CurveList.Count && _oldNode > 0)
                    {
                        Entity _iCurve = CurveList[_oldposition] as Entity;
                        if (m_viewport.Entities.Contains(_iCurve))
                            m_viewport.Entities.Remove(_iCurve);

                        int _iCurveId = (int)_iCurve.EntityData;
                        List<int> _newNodesIdLst = NodeList[_iCurveId];
                        int _newId = _newNodesIdLst.First();

                        // Example: removed nodes [3,5] and next segment [5,8]; node 5 is dropped
                        // and 3 is inserted first, giving [3,8]. If the next segment did not start
                        // at 5, node 3 is still prepended when it is absent.
                        if (_oldNode == _newNodesIdLst.First())
                        {
                            _newNodesIdLst.Remove((int)_oldNode);
                        }

                        int _currentNodeId = _nodesIdLst.First();

                        if (!_newNodesIdLst.Contains(_currentNodeId))
                        {
                            _newNodesIdLst.Insert(0, _currentNodeId);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed lookup, such as the next curve's id being absent from NodeList, is
                    // logged and reported as -1; finally still removes the entry.
                    _oldNode = -1;
                    Logger.LogMessage(CsrsFrameworkHelper.GetErrorMessage("M0026") + ex.Message);
                }
                finally
                {
                    NodeList.Remove(segmentId);
                }
            }

            // Keeps the composite's bounding box in line with the shorter curve list.
            UpdateBoundingBox();

            return (int)_oldNode;
        }

        /// <summary>
        /// This method completely clean this geometry object from
        /// viewport and remove all the segments from ui and internal
        /// logic/dictionaries including stiffener points.
        /// </summary>
        internal void ClearData()
        {
            // Takes every segment, every stiffener together with its label, and every EPP entity
            // out of the viewport, then empties the stiffener, curve and node collections. The EPP
            // dictionary keeps its entries.
            foreach (ICurve iCurve in CurveList)
            {
                if (iCurve is Entity)
                {
                    if (m_viewport.Entities.Contains(iCurve as Entity))
                    {
                        m_viewport.Entities.Remove(iCurve as Entity);
                    }
                }
            }

            foreach (KeyValuePair<int, List<LongStiffener>> _entry in LongStiffList)
            {
                foreach (var stifGrp in LongStiffList)
                {
                    // Without a parent section there is no label manager, so stiffeners are only
                    // removed from the viewport.
                    IStiffenerLabelManager stiffenerLabelManager = ParentSection?.m_StiffenerLabelManager;
                    foreach (LongStiffener listiff in stifGrp.Value)
                    {
                        // Removes the label associated with the stiffener
                        if (stiffenerLabelManager != null)
                        {
                            stiffenerLabelManager.RemoveStiffenerLabel(listiff);
                        }

                        // Removes the stiffener from the viewport as well
                        if (m_viewport.Entities.Contains(listiff))
                            m_viewport.Entities.Remove(listiff);

                    }
                }
            }

            foreach (List<EndPointPosition> _epp in m_eppListOfGeo.Values)
            {
                foreach (EndPointPosition _item in _epp)
                {
                    if (m_viewport.Entities.Contains(_item))
                    {
                        m_viewport.Entities.Remove(_item);    
                    }
                }
            }
            LongStiffList.Clear();
            CurveList.Clear();
            NodeList.Clear();
           
        }

        /// <summary>
        /// method to refresh points on the geometry to avoid the redundant segments
        /// </summary>
        internal void RefreshCurves()
        {
            // Regenerating at 0.01 chordal error refreshes the tessellation and, through the Regen
            // override, the cached NURBS form. An empty composite is left untouched.
            if (CurveList.Count > 0)
            {
                RegenMode = regenType.CompileOnly;
                this.Regen(0.01);
            }
        }

        /// <summary>
        /// Method to add segment to geometry.
        /// </summary>
        /// <param name="segment"></param>
        internal void AddSegment(Entity segment)
        {
            // Appends only: NodeList is not updated and no Regen runs, so the caller must supply
            // the node ids and regenerate.
            CurveList.Add((ICurve)segment);
            RegenMode = regenType.CompileOnly;
        }

        /// <summary>
        /// method to find the position of the segment using its common node
        /// </summary>
        /// <param name="sNodeId"></param>
        /// <param name="eNodeId"></param>
        /// <returns></returns>
        internal int GetSegmentPosition(int sNodeId, int eNodeId)
        {
            // Picks the insertion index for a new segment from its end nodes: before the segment
            // whose first node is eNodeId, else after the segment whose last node is sNodeId, else
            // at the end. Example: with curves A(1,2) and B(2,3), a new segment (3,4) finds no
            // segment starting at 4 but B ending at 3, so its index is 1 + 1 = 2. A new segment
            // (0,1) goes to index 0, in front of A.
            int _poistion = 0;
            int _nPrevSegId = 0;
            try
            {
                // First() and Last() throw for an empty node list; the catch turns that into
                // appending.
                var _Nodes = NodeList.Where(temp => temp.Value.First() == eNodeId).Select(temp => temp.Key);

                if (_Nodes.Count() <= 0)
                {
                    _Nodes = NodeList.Where(temp => temp.Value.Last() == sNodeId).Select(temp => temp.Key);
                    // Adds one so the new segment goes after the found predecessor rather than
                    // before it.
                    _nPrevSegId = _Nodes.Count() > 0 ? 1 : 0;
                }
                int _segmentId = _Nodes.Count() > 0 ? _Nodes.First() : -1;
                _poistion = GetSegmentIndex(_segmentId);
            }
            catch (Exception ex)
            {
                _poistion = -1;
            }
            finally
            {
                // A -1 from GetSegmentIndex (no match, or id -1) also lands here and becomes
                // CurveList.Count, so a segment with no neighbour is appended.
                if (_poistion == -1)
                {
                    _poistion = CurveList.Count;
                }
                else
                {
                    _poistion += _nPrevSegId;
                }
            }
            return _poistion;

        }
        /// <summary>
        /// Method to add Line with common nodes of previous segment to geometry.
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="sNodeId"></param>
        /// <param name="eNodeId"></param>
        internal void AddLineSegment(Entity segment, int sNodeId, int eNodeId)
        {
            m_tmpPointList = null;
            m_tmpPointList = new List<int>();

            // The position is computed before the insert, so the new segment does not affect the
            // search.
            int _poistion = GetSegmentPosition(sNodeId, eNodeId);
            // A segment already present is not inserted twice; only its node entry is updated
            // below.
            if (!CurveList.Contains((ICurve)segment))
            {
                CurveList.Insert(_poistion, (ICurve)segment);
            }

            m_tmpPointList.Add(sNodeId);
            m_tmpPointList.Add(eNodeId);

            // The segment id comes from EntityData, or is NodeList.Count + 1 when EntityData is
            // null: with three entries the new id is 4.
            int _segmentId = (int)(segment.EntityData ?? (NodeList.Count + 1));

            // List<int> compares by reference, so the freshly built list never matches and Add
            // runs. The id must therefore not already be a key, or Add throws.
            if (!NodeList.ContainsValue(m_tmpPointList))
            {
                NodeList.Add(_segmentId, m_tmpPointList);
            }
            else
            {
                NodeList[_segmentId] = m_tmpPointList.ToList();
            }
            RegenMode = regenType.CompileOnly;
            Regen(0.01);
        }


        /// <summary>
        /// Method to add arc with common nodes of previous segment to geometry.
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="sNodeId"></param>
        /// <param name="eNodeId"></param>
        internal void AddArcSegment(Entity segment, int sNodeId, int eNodeId)
        {
            m_tmpPointList = null;
            m_tmpPointList = new List<int>();

            int _poistion = GetSegmentPosition(sNodeId, eNodeId);

            if (!CurveList.Contains((ICurve)segment))
            {
                CurveList.Insert(_poistion, (ICurve)segment);
            }

            m_tmpPointList.Add(sNodeId);
            m_tmpPointList.Add(eNodeId);

            int _segmentId = (int)(segment.EntityData ?? (NodeList.Count + 1));

            // Keyed on the id here, so re-adding an arc replaces its node list with a copy of the
            // new pair.
            if (!NodeList.ContainsKey(_segmentId))
            {
                NodeList.Add(_segmentId, m_tmpPointList);
            }
            else
            {
                NodeList[_segmentId] = m_tmpPointList.ToList();
            }
            RegenMode = regenType.CompileOnly;
            Regen(0.01);
        }


        /// <summary>
        /// Method to add spline segment with common nodes of previous segment to geometry.
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="nodeIdList"></param>
        internal void AddSplineSegment(Entity segment, List<int> nodeIdList)
        {
            // Looks for a curve already carrying this spline's id; segment.EntityData must be a
            // boxed int for the cast to succeed.
            var _selectedItems = CurveList.Where(_entity => (int)(_entity as Entity).EntityData == (int)segment.EntityData).Select(curve => CurveList.IndexOf(curve));

            // A new spline is inserted by its first and last node ids, like lines and arcs. A
            // known spline is replaced at the same index, so neighbour order is kept.
            if (_selectedItems.Count() <= 0)
            {
                int _poistion = GetSegmentPosition(nodeIdList[0], nodeIdList[nodeIdList.Count - 1]);

                if (!CurveList.Contains((ICurve)segment))
                {
                    CurveList.Insert(_poistion, (ICurve)segment);
                }
                int _segmentId = (int)(segment.EntityData ?? (NodeList.Count + 1));
                if (NodeList.ContainsKey(_segmentId))
                {
                    // The caller's list instance itself is stored, so later changes to nodeIdList
                    // show up in NodeList.
                    NodeList[_segmentId] = nodeIdList;
                }
                else
                {
                    NodeList.Add(_segmentId, nodeIdList);
                }
            }
            else
            {
                int _selectedposition = _selectedItems.ToList<int>()[0];
                int _segmentId = (int)(segment.EntityData ?? (NodeList.Count + 1));
                // Remove followed by Insert at the same index swaps the curve in place.
                CurveList.RemoveAt(_selectedposition);
                CurveList.Insert(_selectedposition, (ICurve)segment);
                if (NodeList.ContainsKey(_segmentId))
                {
                    NodeList[_segmentId] = nodeIdList;
                }
                else
                {
                    NodeList.Add(_segmentId, nodeIdList);
                }
            }

            RegenMode = regenType.CompileOnly;
            Regen(0.01);
        }


        /// <summary>
        /// Method to add fillet with previous and current nodes of segment to geometry.
        /// </summary>
        /// <param name="segment"></param> 
        /// <param name="sNodeId"></param>
        /// <param name="eNodeId"></param>
        internal void AddFilletSegment(Entity segment, int sNodeId, int eNodeId, int prevSegmentId)
        {
            m_tmpPointList = null;
            m_tmpPointList = new List<int>();
            m_tmpPointList.Add(sNodeId);
            m_tmpPointList.Add(eNodeId);
            // prevSegmentId must have a NodeList entry; the indexer throws otherwise.
            List<int> _prevList = NodeList[prevSegmentId];
            int _segmentId = (int)(segment.EntityData ?? (NodeList.Count + 1));
            int _position = GetSegmentIndex(prevSegmentId);
            if (_position == -1)
            {
                // When the previous segment is not in CurveList, the fillet is appended (Count - 1
                // + 1).
                _position = CurveList.Count - 1;
            }
            _prevList[0] = _segmentId;
            if (!CurveList.Contains((ICurve)segment))
            {
                // The fillet sits directly after the segment it rounds.
                CurveList.Insert(_position + 1, (ICurve)segment);
            }
            if (!NodeList.ContainsValue(m_tmpPointList))
            {
                NodeList.Add(_segmentId, m_tmpPointList);
            }
            RegenMode = regenType.CompileOnly;
            Regen(0.01);
        }

        /// <summary>
        /// method to update all the segments with modified coordinates.
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="globalNodeList"></param>
        /// <param name="globalEdgeList"></param>
        internal void UpdateSegments(int nodeId, Dictionary<int, CsrsPoint> globalNodeList, Dictionary<int, Entity> globalEdgeList)
        {

            // Rebuilds each segment whose node list contains nodeId from globalNodeList after that
            // node moved. The loop variable holds segment ids (NodeList keys), and _segmentId is
            // the matching CurveList index.
            var _commonNodes = NodeList
                                .Where(node => node.Value.Contains(nodeId))
                                .Select(node => node.Key);

            foreach (int _nodeId in _commonNodes)
            {
                int _segmentId = GetSegmentIndex(_nodeId);
                if (_segmentId == -1)
                {
                    // The first segment not found in CurveList ends the whole update, so the later
                    // segments and the bounding box update are skipped.
                    return;
                }
                // Dispatch is by exact runtime type name, so a subclass of Curve, Arc or Line
                // matches none of these branches.
                if (CurveList[_segmentId].GetType().Name == "Curve")
                {
                    // Splines are re-interpolated through all their node positions in stored
                    // order; every id must be a key of globalNodeList.
                    List<Point3D> newPoints = new List<Point3D>();
                    List<int> IdList = NodeList[_nodeId];
                    for (int i = 0; i < IdList.Count; i++)
                    {
                        newPoints.Add(globalNodeList[IdList[i]].ToPoint3D());
                    }
                    CurveList.RemoveAt(_segmentId);
                    Curve curve = Curve.LocalInterpolation(newPoints, true);
                    // The rebuilt curve keeps the segment id, so GetSegmentIndex can still find
                    // it.
                    curve.EntityData = _nodeId;
                    CurveList.Insert(_segmentId, curve);
                }
                else if (CurveList[_segmentId].GetType().Name == "Arc")
                {
                    bool isValid = false;
                    // The arc keeps its present radius. isValid starts false, so UpdateArc stays
                    // silent if the arc cannot be built.
                    UpdateArc(_nodeId, (CurveList[_segmentId] as Arc).Radius, globalNodeList, globalEdgeList, ref isValid);
                }
                else if (CurveList[_segmentId].GetType().Name == "Line")
                {
                    UpdateLine(_nodeId, globalNodeList, globalEdgeList);
                }
            }
            RegenMode = regenType.CompileOnly;
            UpdateBoundingBox();
        }


        /// <summary>
        /// method to get the intersection  points from the given iCurves
        /// </summary>
        /// <param name="curveA"></param>
        /// <param name="curveB"></param>
        /// <returns></returns>
        internal Point3D[] GetIntersectionPoints(ICurve curveA, ICurve curveB, double searchTol = 0.01)
        {
            // Null input gives null rather than an empty array.
            if (curveA == null || curveB == null)
                return null;
            ICurve[] curvesA = (curveA as ICurve).GetIndividualCurves();
            ICurve[] curvesB = (curveB as ICurve).GetIndividualCurves();

            if (curvesA.Count() > 0 && curvesB.Count() > 0)
            {
                // The whole curves are tried first. Only if that yields no point is every member
                // of A intersected with every member of B and the results flattened; for example,
                // 3 members against 1 gives 3 pair tests.
                var _pts = devDept.Eyeshot.Entities.Curve.Intersection(curveA, curveB, searchTol);

                if (_pts.Count() == 0)
                {
                    _pts = curvesA.SelectMany(_curveA => curvesB, (_curveA, _curveB) => devDept.Eyeshot.Entities.Curve.Intersection(_curveA, _curveB, searchTol)).SelectMany(x => x).ToArray();
                }
                return _pts;
            }
            else
            {
                // Null when either curve has no member curves.
                return null;
            }
        }

        /// <summary>
        /// this method will get the possible intersection point on specified Y/Z plane for current geometry
        /// </summary>
        /// <param name="intersectionType"></param>
        /// <param name="coord"></param>
        /// <returns></returns>

        internal double? GetIntesectionCoord(IntersectionType intersectionType, double coord, out Point3D[] outputPoints, Point3D closestPoint = null)
        {
            // Intersects the geometry with a probe line at a fixed Y (type Y) or a fixed Z (type
            // Z). It returns the other coordinate of the hit nearest closestPoint, or of the first
            // hit when closestPoint is null. Example: type Y with coord 2000 builds the line from
            // (0, 2000, zMin) to (0, 2000, zMax), and a hit at (0, 2000, 350) returns 350.
            // outputPoints receives all hits, or null when there are none.
            outputPoints = null;
            if (this.CurveList.Count < 1)
                return null;
            // An empty geometry, or one whose total length is below 1, returns null with
            // outputPoints null.
            if (this.Length() < 1)
            { return null; }
            double? Slottedcoord = null;
            Point3D p2 = null;
            // The extents are the union of the viewport's and this geometry's boxes, so the probe
            // spans the whole geometry; the probes are built at X = 0.
            double ymax = Math.Max(this.m_viewport.Entities.BoxMax.Y, this.BoxMax.Y);
            double ymin = Math.Min(this.m_viewport.Entities.BoxMin.Y, this.BoxMin.Y);
            double zMax = Math.Max(this.m_viewport.Entities.BoxMax.Z, this.BoxMax.Z);
            double zMin = Math.Min(this.m_viewport.Entities.BoxMin.Z, this.BoxMin.Z);
            switch (intersectionType)
            {
                case IntersectionType.Y:
                    Point3D p1 = new Point3D(0, coord, zMin);
                    p2 = new Point3D(0, coord, zMax);
                    Line _line = new Line(p1, p2);
                    outputPoints = this.GetIntersectionPoints(this, _line);
                    if (outputPoints.Count() > 0)
                    {
                        // Type Y returns the Z of the chosen hit; type Z below returns its Y.
                        Slottedcoord = GetNearestPoint(outputPoints.ToList<Point3D>(), closestPoint).Z;
                    }
                    else
                    {
                        Slottedcoord = null;
                        outputPoints = null;
                    }
                    break;

                case IntersectionType.Z:
                    Point3D p4 = new Point3D(0, ymin, coord);
                    p2 = new Point3D(0, ymax, coord);
                    Line _liney = new Line(p4, p2);
                    outputPoints = this.GetIntersectionPoints(this, _liney);
                    if (outputPoints.Count() > 0)
                    {
                        Slottedcoord = (GetNearestPoint(outputPoints.ToList<Point3D>(), closestPoint)).Y;
                    }
                    else
                    {
                        Slottedcoord = null;
                        outputPoints = null;
                    }
                    break;
            }
            return Slottedcoord;
        }

        /// <summary>
        /// method to get the nearest point with closing point
        /// </summary>
        /// <param name="points"></param>
        /// <param name="closestPoint"></param>
        /// <returns></returns>
        internal Point3D GetNearestPoint(List<Point3D> points, Point3D closestPoint = null)
        {
            // A null list yields a new default Point3D rather than null. An empty list is not
            // handled, so callers must pass at least one point.
            if (points == null)
            {
                return new Point3D();
            }

            // Without a reference point, or with a single candidate, the first point is taken.
            if (closestPoint == null || points.Count == 1)
            {
                return points[0];
            }

            try
            {
                // Orders by distance to closestPoint and takes the first; ties keep list order
                // because OrderBy is stable.
                Point3D _closestPoint = points.OrderBy(p => p.DistanceTo(closestPoint)).ToList()[0];

                return _closestPoint;
            }
            catch (Exception)
            {
                // Fallback linear scan that starts from a threshold of twice the geometry length
                // plus 1000 and keeps the first smallest distance.
                double _tDist = this.Length() * 2 + 1000;
                int _nIndex = 0;
                for (int i = 0; i < points.Count; i++)
                {
                    double _distance = closestPoint.DistanceTo(points[i]);
                    if (_distance < _tDist)
                    {
                        _tDist = _distance;
                        _nIndex = i;
                    }
                }
                return points[_nIndex];
            }
        }

        /// <summary>
        /// method to get the geometry length
        /// </summary>
        /// <param name="width"></param>
        /// <param name="coord"></param>
        internal void GetGeometryLengthAndEndPoint(out double width, out double[] coord)
        {
            // width receives the total curve length, and coord receives the end point as [x, y,
            // z].
            width = 0;
            coord = new double[3];
            width = this.Length();
            coord = this.EndPoint.ToArray();
        }

        /// <summary>
        /// this method returns the end point coordinates from the given point to geometry length.
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="width"></param>
        /// <returns></returns>
        internal double[] GetEndPointByCurveLengthFromGivenPoint(Point3D pt1, double width)
        {
            // Returns [x, y, z] of the point lying width further along the curve than pt1, or
            // null. If pt1 is the start and width equals the rounded length, the end point is
            // returned. If pt1 is the start otherwise, the curve is split at length width. If pt1
            // is the end and width is 0, pt1 is returned. Any other pt1 is split off first to
            // measure its distance along. Example: total 10000, pt1 at 3000 along and width 2000
            // give the point 5000 along.
            double[] coord = null;
            Point3D _dropPoint = null;
            ICurve _leftcurve1 = null, _rightcurve1 = null;
            ICurve parentcurve = this;
            // The length is rounded to whole units, so a total of 9999.6 matches width 10000.
            if (this.StartPoint.Equals(pt1) && width == Math.Round(this.Length()))
            {
                double t;
                this.GetParamFromLength(this.Length(), out t);
                _dropPoint = this.PointAt(t);
            }
            else if (this.StartPoint.Equals(pt1) && width != Math.Round(this.Length()))
            {
                double _splitLength = width;
                // SplitCurve leaves its point in m_splitedPoint. If the length cannot be mapped to
                // a parameter, GetPointByLength tries again on the whole curve, which returns null
                // past the end.
                if (SplitCurve(_splitLength, out _leftcurve1, out _rightcurve1))
                {
                    _dropPoint = this.m_splitedPoint;
                }
                else
                {
                    _dropPoint = GetPointByLength(width, parentcurve);
                }
            }
            else if (this.EndPoint.Equals(pt1) && width == 0)
            {
                return pt1.ToArray();
            }
            else
            {
                try
                {
                    if (this.SplitBy(pt1, out _leftcurve1, out _rightcurve1))
                    {
                        bool _bvalidsplitpoint = false;
                        // The split counts as valid only when both halves have members and each
                        // has pt1 at one end; otherwise it is redone on the NURBS form of the
                        // whole curve.
                        if ((_leftcurve1 as CompositeCurve).CurveList.Count != 0 && (_rightcurve1 as CompositeCurve).CurveList.Count != 0)
                        {
                            if (_leftcurve1.StartPoint != null && _leftcurve1.EndPoint != null)
                            {
                                if ((_leftcurve1.StartPoint == pt1 || _leftcurve1.EndPoint == pt1) && (_rightcurve1.StartPoint != null && _rightcurve1.EndPoint != null))
                                {
                                    if ((_rightcurve1.StartPoint == pt1 || _rightcurve1.EndPoint == pt1))
                                    {
                                        _bvalidsplitpoint = true;
                                    }
                                }
                            }
                        }

                        if (!_bvalidsplitpoint)
                        {
                            this.GetNurbsForm().SplitBy(pt1, out _leftcurve1, out _rightcurve1);
                        }

                        // The left half's length is pt1's distance from the start; adding width
                        // gives the target length from the start.
                        double _splitLength = _leftcurve1.Length() + width;

                        // A target that rounds to the total length snaps to the exact total, so
                        // the very end stays reachable despite floating-point drift.
                        if (Math.Round((_splitLength)) == Math.Round(this.Length()))
                        {
                            _splitLength = this.Length();
                        }

                        if (SplitCurve(_splitLength, out _leftcurve1, out _rightcurve1))
                        {
                            _dropPoint = this.m_splitedPoint;
                        }
                        else
                        {
                            // A target beyond the end yields null.
                            if (_splitLength > this.Length())
                            {
                                return coord;
                            }

                            _dropPoint = GetPointByLength(_splitLength, parentcurve);
                        }
                    }
                    else
                    {
                        return coord;
                    }
                    _leftcurve1 = null;
                    _rightcurve1 = null;
                }
                catch (Exception)
                {
                    // Any exception from splitting or measuring yields null.
                    coord = null;
                    return coord;
                }
            }

            if (_dropPoint != null)
            {
                coord = _dropPoint.ToArray();
            }
            return coord;
        }

        /// <summary>
        /// method to get the end point coord of the wall from start point
        /// </summary>
        /// <param name="preLength"></param>
        /// <returns></returns>
        private Point3D GetPointBasedOnLengthAndInputPoint(double preLength, double width)
        {
            // Walks the segments, summing lengths rounded to 2 decimals, until preLength + width
            // is covered; the type of the segment reached picks the method. Lines use the
            // parameter at that total length. Arcs rotate by width / radius from the center:
            // radius 1000 and width 500 give 0.5 rad, so Y = centerY + 1000 sin 0.5 ≈ centerY +
            // 479.4 and Z = centerZ − 1000 cos 0.5 ≈ centerZ − 877.6, both rounded to whole units.
            // Splines report a message and give null. CurveList must not be empty.
            Point3D _point = null;
            ICurve _esegment = null;
            double _curvelength = 0;
            preLength += width;
            foreach (ICurve _segment in CurveList)
            {
                _esegment = _segment;
                _curvelength += Math.Round(_esegment.Length(), 2);
                if (preLength <= _curvelength)
                    break;
            }

            switch (_esegment.GetType().Name)
            {
                case "Line":
                    double _lineparm = 0;
                    this.GetParamFromLength(preLength, out _lineparm);
                    _point = this.PointAt(_lineparm);
                    break;

                case "Arc":
                    Arc _arc = (_esegment as Arc);

                    Point3D _center = _arc.Center;

                    double _radius = Math.Round(_arc.Radius, 2);

                    double _coordangle = Math.Round(width / _radius, 4);

                    double _ycoord = Math.Round(_center.Y, 2) + (Math.Round(_radius, 2) * Math.Sin(_coordangle));

                    double _zcoord = Math.Round(_center.Z, 2) - (Math.Round(_radius, 2) * Math.Cos(_coordangle));

                    double _arclength = 0;

                    this.GetParamFromLength(width, out _arclength);
                    _point = this.PointAt(_arclength);
                    _point.Y = Math.Round(_ycoord, 0);
                    _point.Z = Math.Round(_zcoord, 0);
                    break;

                case "Curve":
                    UpdateAttachedComponents("", CsrsFrameworkHelper.GetErrorMessage("M0005"));
                    break;

                default:
                    break;

            }
            return _point;
        }


        /// <summary>
        /// this method returns the geometry length between diven start and end coordinates
        /// </summary>
        /// <param name="startCoord"></param>
        /// <param name="endCoord"></param>
        /// <returns></returns>
        internal double GetGeometryLengthBetweenCoords(Point3D startCoord, Point3D endCoord)
        {
            // GetStrakePortion snaps both points and extracts the sub-curve; a null result, or one
            // with no member curves, gives length 0.
            double _geomLength = 0;
            ICurve _segment = null;
            GetStrakePortion(startCoord, endCoord, out _segment);
            if (_segment != null && _segment.GetIndividualCurves().Count() > 0)
            {
                _geomLength = _segment.Length();
            }
            return _geomLength;
        }


        /// <summary>
        /// this method gets the point based on the given curveLength
        /// </summary>
        /// <param name="length"></param>
        /// <param name="curve"></param>
        /// <returns></returns>
        internal static Point3D GetPointByLength(double length, ICurve curve)
        {
            // Returns null for a null curve or for a length beyond the total. The point normally
            // comes from GetParamFromLength and PointAt; only a null from PointAt leads to the
            // chord-length search below.
            Point3D _dropPoint = null;
            ICurve _allCurve = curve;

            if (_allCurve == null)
            {
                return _dropPoint;
            }

            if (length > _allCurve.Length())
            {
                return _dropPoint;
            }

            double _paramlength;
            curve.GetParamFromLength(length, out _paramlength);
            _dropPoint = curve.PointAt(_paramlength);
            if (_dropPoint != null)
                return _dropPoint;


            // Fallback: tessellate the NURBS form, take the chord-length parameters of its
            // vertices scaled by the domain's upper bound, and binary-search for the bracketing
            // pair of vertices.
            double[] _ptsByChordLength;
            Curve _nurbsPoint = _allCurve.GetNurbsForm();
            _nurbsPoint.Regen(0.01);

            NurbsBase.ChordLengthParametrization(_nurbsPoint.Vertices, out _ptsByChordLength);

            for (int i = 0; i < _ptsByChordLength.GetLength(0); i++)
            {
                _ptsByChordLength[i] = _ptsByChordLength[i] * _nurbsPoint.Domain.High;
            }

            double _nNoOfPtsOrg = _nurbsPoint.Vertices.Count;
            double _lastPoint = _ptsByChordLength[(int)_nNoOfPtsOrg - 1];

            // Binary Search to find the given length and its point
            double _localLength = length;
            int iMin = 0;
            int iMax = (int)_nNoOfPtsOrg - 1;
            int iMiddle = 0;
            // The loop keeps the target between entries iMin and iMax until the two are adjacent.
            while (iMax - iMin > 1)
            {
                iMiddle = (iMax + iMin) / 2;
                if (_ptsByChordLength[iMiddle] > _localLength)
                {
                    iMax = iMiddle;
                }
                else
                {
                    iMin = iMiddle;
                }
            }
            // Linear interpolation inside the bracket: values 40 and 100 with target 70 give u =
            // 30 / 60 = 0.5, the midpoint of the two vertices.
            double _u = (_localLength - _ptsByChordLength[iMin]) / (_ptsByChordLength[iMax] - _ptsByChordLength[iMin]);
            _dropPoint = _nurbsPoint.Vertices[iMin] + ((_nurbsPoint.Vertices[iMax] - _nurbsPoint.Vertices[iMin]) * _u);

            return _dropPoint;
        }

        /// <summary>
        /// this method will gets the point by given curve type geometry 
        /// Length = total length of geometry
        /// Convfactor = 1m on given length will be int(1000/1000)=1   
        /// </summary>
        /// <param name="curve"></param>
        /// <param name="length"></param>
        /// <param name="convFactor"></param>
        /// <returns></returns>
        internal static Point3D GetPointByLength(ICurve curve, double length, int convFactor = 50)
        {
            // Samples the curve every convFactor units with GetPointsByLength, finds the sample
            // interval that holds length, then refines inside it by recursing with a step of 1.
            // Example: length 1230 with step 50 gives index 24, between the samples at 1200 and
            // 1250; the remainder of about 30 is then resolved one unit at a time on the part
            // after sample 24.
            Point3D _resultantPoint;
            double _lengthOfStrake;
            Point3D[] _arrPts;
            // A spline is first replaced by a polyline through its tessellation vertices, skipping
            // repeated consecutive vertices, so lengths are measured along chords.
            if (curve is Curve)
            {
                Entity _curve = (Entity)curve as Curve;
                CompositeCurve comCurve = new CompositeCurve();
                _curve.Regen(0.01);
                var _vertices = (_curve as Entity).Vertices;
                if (_vertices != null)
                {
                    for (int i = 1; i < _vertices.Count; i++)
                    {
                        if (!_vertices[i].Equals(_vertices[i - 1]))
                        {
                            Line _line = new Line(_vertices[i - 1], _vertices[i]);
                            comCurve.CurveList.Add(_line);
                        }
                    }
                    comCurve.Regen(0.01);
                    curve = comCurve;
                }
            }


            _resultantPoint = null;
            _lengthOfStrake = curve.Length();
            if (length > _lengthOfStrake)
            {
                return _resultantPoint;
            }

            if (curve is Curve)
            {
                CompositeCurve comCurve = new CompositeCurve();
                Curve _curve = (curve as Curve);
                _curve.Regen(0.01);
                for (int i = 0; i < _curve.Vertices.Count() - 1; i++)
                {
                    Line _line = new Line(_curve.Vertices[i], _curve.Vertices[i + 1]);
                    comCurve.CurveList.Add(_line);
                }
                curve = comCurve;
            }


            _arrPts = curve.GetPointsByLength((double)convFactor);
            // Integer division picks the interval; a length in the last interval or beyond gives
            // null.
            if ((int)(length / convFactor) < (_arrPts.Length - 1))
            {
                int _index = (int)(length / convFactor);
                Point3D _pointA = _arrPts[_index];
                Point3D _pointB = _arrPts[_index + 1];

                // With step 1 the nearer sample wins, and the halfway point goes to A: for index
                // 30, length 30.4 gives A and 30.6 gives B.
                if (convFactor == 1)
                {
                    double _halfLength = _index + 0.5;
                    if (length <= _halfLength)
                    {
                        _resultantPoint = _pointA;
                    }
                    else
                    {
                        _resultantPoint = _pointB;
                    }

                }
                else
                {
                    double _exclLength = _index * convFactor;
                    double _remainingLength = length - _exclLength;

                    ICurve leftCurve, rightCurve;

                    // Splitting at A measures the exact distance to it, since the sampled spacing
                    // may differ from convFactor; the remainder is then located on the part after
                    // A.
                    if (curve.SplitBy(_pointA, out leftCurve, out rightCurve))
                    {
                        _exclLength = leftCurve.Length();
                        _remainingLength = length - _exclLength;

                        ICurve _rightLeft, _rightRight;
                        if (rightCurve.SplitBy(_pointB, out _rightRight, out _rightLeft))
                        {
                            // If the remainder reaches B or beyond, the whole part after A is
                            // searched; otherwise only the A–B piece is. A failed split leaves the
                            // result null.
                            if (_remainingLength >= _rightRight.Length())
                            {
                                _resultantPoint = GetPointByLength(rightCurve, _remainingLength, 1);
                            }
                            else
                            {
                                _resultantPoint = GetPointByLength(_rightRight, _remainingLength, 1);
                            }
                        }
                    }
                }
            }
            _arrPts = null;
            return _resultantPoint;
        }

        /// <summary>
        /// this method rounds off the point to given level
        /// </summary>
        /// <param name="point"></param>
        /// <param name="decimals"></param>
        internal static bool RoundOff(Point3D point, int decimals = 0)
        {
            // Rounds the given instance in place and returns false for null. Math.Round uses
            // banker's rounding by default, so with 0 decimals 12.5 becomes 12 and 13.5 becomes
            // 14.
            if (point == null)
                return false;
            point.X = Math.Round(point.X, decimals);//Added for Precision
            point.Y = Math.Round(point.Y, decimals);//Added for Precision
            point.Z = Math.Round(point.Z, decimals);//Added for Precision
            return true;
        }

        /// <summary>
        /// this method rounds off the point to given level
        /// </summary>
        /// <param name="point"></param>
        /// <param name="decimals"></param>
        internal static Point3D RoundOffPoint(Point3D point, int decimals = 0)
        {
            // Same rounding as RoundOff, but into a new point, leaving the input untouched; null
            // in gives null out.
            if (point == null)
                return null;
            return new Point3D()
            {
                X = Math.Round(point.X, decimals),//Added for Precision
                Y = Math.Round(point.Y, decimals),//Added for Precision
                Z = Math.Round(point.Z, decimals)//Added for Precision
            };
        }


        /// <summary>
        /// this method will return the strake portion from the given end point to specified length
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="width"></param>
        /// <param name="strake"></param>
        internal void GetStrakePortion(Point3D pt1, double width, out ICurve strake)
        {
            // Finds the point width along from pt1 and extracts the portion between the two;
            // strake is null when that point cannot be found.
            double[] coordVal = GetEndPointByCurveLengthFromGivenPoint(pt1, width);
            if (coordVal != null)
            {
                Point3D _point3d = Utility.DoublesToPointArray3D(coordVal)[0];
                GetStrakePortion(pt1, _point3d, out strake);
            }
            else
            {
                strake = null;
            }
        }
        internal void GetStrakePortion(Point3D pt1, Point3D pt2, out ICurve strake)
        {
            // Extracts the sub-curve from pt1 to pt2 by splitting this geometry; unlike
            // GetEPPPortion, it does not reorder the points. Exceptions are logged, and strake
            // keeps whatever it held at that moment, which may be null.
            ICurve _leftSegment, _upperSegment, _endSegment;
            ICurve parentcurve = this;
            strake = null;
            // Both points are snapped to a tessellation vertex closer than 0.001, so the Equals
            // tests and splits match existing vertices.
            pt1 = GetSnapedPoint(pt1);
            pt2 = GetSnapedPoint(pt2);
            try
            {
                // When both points are the geometry's ends, the portion is the geometry itself,
                // not a copy.
                if (pt1.Equals(this.StartPoint) && pt2.Equals(this.EndPoint))
                {
                    strake = this;
                }
                else if (pt1.Equals(this.StartPoint) && !pt2.Equals(this.EndPoint))
                {
                    // When pt1 is the start, the portion is the lower half of a split at pt2.
                    this.SplitBy(pt2, out strake, out _upperSegment);
                }
                else if (!pt1.Equals(this.StartPoint) && pt2.Equals(this.EndPoint))
                {
                    // When pt2 is the end, the portion is the upper half of a split at pt1.
                    parentcurve.SplitBy(pt1, out _leftSegment, out strake);
                }
                else
                {
                    // For two interior points, split at pt1, then split the upper half at pt2 and
                    // keep its lower piece.
                    parentcurve.SplitBy(pt1, out _leftSegment, out _upperSegment);
                    _upperSegment.SplitBy(pt2, out strake, out _endSegment);

                    //This will handle stiffeners that are on the beginning and end points.
                    if ((strake != null) && ((strake as CompositeCurve).CurveList.Count == 0))
                    {
                        parentcurve.SubCurve(pt1, pt2, out strake);
                    }
                }
            }
            catch (Exception)
            {
                Csrs.Common.Logger.LogMessage(CsrsFrameworkHelper.GetErrorMessage("M0025"));
            }
        }

        /// <summary>
        /// this method will return the given portion of geometry
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <param name="epp"></param>
        internal void GetEPPPortion(Point3D pt1, Point3D pt2, out ICurve epp)
        {
            // Accepts pt1 and pt2 in either order. When pt1's parameter is greater, a reversed
            // clone is used so pt1 comes first, and this geometry stays unchanged.
            ICurve _leftSegment, _upperSegment, _endSegment;
            double param1;
            GetParamFromPoint(pt1, out param1);
            double param2;
            GetParamFromPoint(pt2, out param2);
            ICurve curve = this;
            if (param1 > param2)
            {
                curve = this.Clone() as CompositeCurve;
                curve.Reverse();
            }

            // Same four cases as GetStrakePortion, run on the possibly reversed curve.
            if (pt1.Equals(curve.StartPoint) && pt2.Equals(curve.EndPoint))
            {
                epp = curve;
            }
            else if (pt1.Equals(curve.StartPoint) && !pt2.Equals(curve.EndPoint))
            {
                curve.SplitBy(pt2, out epp, out _upperSegment);
            }
            else if (!pt1.Equals(curve.StartPoint) && pt2.Equals(curve.EndPoint))
            {
                curve.SplitBy(pt1, out _leftSegment, out epp);
            }
            else
            {
                curve.SplitBy(pt1, out _leftSegment, out _upperSegment);

                if (_upperSegment != null)
                {
                    // When pt2 is already the upper part's end, no second split is needed.
                    if (pt2 != _upperSegment.EndPoint)
                    {
                        _upperSegment.SplitBy(pt2, out epp, out _endSegment);
                    }
                    else
                    {
                        epp = _upperSegment;
                    }
                }
                else
                {
                    // A failed first split falls back to the whole curve, which the end check
                    // below replaces unless it already spans pt1 to pt2.
                    epp = curve;
                }
            }

            // The split result is kept only if it has members and its ends coincide with pt1 and
            // pt2; otherwise SubCurve on the same curve supplies the portion.
            if (epp != null && epp.GetIndividualCurves().Count() > 0 && Point3D.AreCoincident(epp.StartPoint, pt1) && Point3D.AreCoincident(epp.EndPoint, pt2))
                return;

            curve.SubCurve(pt1, pt2, out epp);
        }

        /// <summary>
        /// this method will return the given portion of geometry whose given two points are trimmed points of the geometry
        /// </summary>
        /// <param name="parantcurve"></param>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <param name="epp"></param>
        private void GetEPPPortionByGeometryTrim(CompositeCurve parantcurve, Point3D pt1, Point3D pt2, out ICurve epp)
        {
            // Works on a clone, so the parent curve is not modified. The clone is trimmed at pt1,
            // regenerated, trimmed at pt2, and returned.
            epp = parantcurve;
            CompositeCurve newCurve = (CompositeCurve)parantcurve.Clone();
            newCurve.TrimBy(pt1, true);
            newCurve.Regen(0.01);
            newCurve.TrimBy(pt2, false);
            epp = newCurve;
        }
        #endregion

        #region Private segment update methods

        /// <summary>
        /// to update the existing arc with new radius 
        /// </summary>
        /// <param name="segmentId">Id of the edge(line identity)</param>
        ///  <param name="radius">The radius of the arc to be modified to</param>
        /// <param name="globalNodeList">Collection of nodes with unique node ids</param>
        /// <param name="globalEdgeList">Collection of edges with unique ids</param>
        /// <param name="isValid"> flag to validate the points</param>
        /// <returns></returns>
        internal void UpdateArc(int segmentId, double radius, Dictionary<int, CsrsPoint> globalNodeList, Dictionary<int, Entity> globalEdgeList, ref bool isValid)
        {
            // Rebuilds segment segmentId as an arc of the given radius between its first and last
            // node through ParentSection.CreateArc, keeping the turning sense taken from the
            // current curve. It then stores the arc in CurveList and globalEdgeList. Nothing
            // happens when the id is not in CurveList or when there is no parent section.
            int _segmentPosition = GetSegmentIndex(segmentId);
            if (_segmentPosition == -1)
            {
                return;
            }

            bool _bClockwise = true;
            Point3D _point;
            Point3D _endPoint;
            List<int> _nodeIdLists;
            if (CurveList[_segmentPosition] is Arc)
            {
                Arc _older = (Arc)CurveList[_segmentPosition];
                Point3D _center = _older.Center;
                double _olderRadius = _older.Radius;
                _point = _older.StartPoint;
                _endPoint = _older.EndPoint;
                // The turning sense comes from ArcDirection over three points: the previous
                // segment's start and this arc's ends, or, for the first segment, the arc's start,
                // midpoint and end.
                if (_segmentPosition > 0)
                {
                    _bClockwise = ArcDirection(CurveList[_segmentPosition - 1].StartPoint, _point, _endPoint);
                }
                else
                {
                    _bClockwise = ArcDirection(_point, _older.MidPoint, _endPoint);
                }
            }
            else
            {
                // Any non-arc is cast to Line, which throws for a spline; a line's sense is
                // measured from the origin.
                Line _older = (Line)CurveList[_segmentPosition];
                _point = _older.StartPoint;
                _endPoint = _older.EndPoint;
                Point3D _middle = _older.MidPoint;

                _bClockwise = ArcDirection(new Point3D(0, 0, 0), _point, _endPoint);

            }

            // _segmentPosition is reused as segmentId - 1, so the next lines read
            // NodeList[segmentId]. That entry needs two node ids present in globalNodeList,
            // although the arc itself is built from the node ids.
            _segmentPosition = segmentId - 1;

            _point = globalNodeList[NodeList[_segmentPosition + 1][0]].ToPoint3D();
            _endPoint = globalNodeList[NodeList[_segmentPosition + 1][1]].ToPoint3D();

            if (NodeList.TryGetValue(segmentId, out _nodeIdLists))
            {
                if (ParentSection != null)
                {
                    Arc _arc = ParentSection.CreateArc(_nodeIdLists.First(), _nodeIdLists.Last(), radius, _bClockwise);
                    if (_arc != null)
                    {
                        _arc.EntityData = segmentId;
                        // The index is looked up again because _segmentPosition was overwritten
                        // above.
                        _segmentPosition = GetSegmentIndex(segmentId);
                        CurveList.RemoveAt(_segmentPosition);
                        CurveList.Insert(_segmentPosition, _arc);
                        // globalEdgeList is kept in line with CurveList: the arc is added on first
                        // sight and replaced afterwards.
                        if (!globalEdgeList.ContainsKey(segmentId))
                        {
                            globalEdgeList.Add(segmentId, _arc);
                        }
                        else
                        {
                            globalEdgeList[segmentId] = _arc;
                        }
                        RegenMode = regenType.CompileOnly;
                    }
                    else
                    {
                        // When CreateArc returns null, the message is shown only if isValid is
                        // true, and the flag is then cleared. A caller sharing one flag across
                        // several arcs therefore sees a single message.
                        if (isValid)
                        {
                            UpdateAttachedComponents("", CsrsFrameworkHelper.GetErrorMessage("G00072"));
                            isValid = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// to update the existing line with new segment id
        /// </summary>
        /// <param name="segmentId"></param>
        /// <param name="globalNodeList"></param>
        /// <param name="globalEdgeList"></param>
        internal void UpdateLine(int segmentId, Dictionary<int, CsrsPoint> globalNodeList, Dictionary<int, Entity> globalEdgeList)
        {
            // Replaces the segment with a straight line between the positions of its first two
            // node ids, keeping its CurveList index and id, and records it in globalEdgeList.
            int _segmentPosition = GetSegmentIndex(segmentId);
            if (_segmentPosition == -1)
            {
                return;
            }

            Point3D _startPoint = globalNodeList[NodeList[segmentId][0]].ToPoint3D();
            Point3D _endPoint = globalNodeList[NodeList[segmentId][1]].ToPoint3D();

            Line _line = new Line(_startPoint, _endPoint);
            _line.EntityData = segmentId;
            CurveList.RemoveAt(_segmentPosition);
            CurveList.Insert(_segmentPosition, _line);
            if (!globalEdgeList.ContainsKey(segmentId))
            {
                globalEdgeList.Add(segmentId, _line);
            }
            else
            {
                globalEdgeList[segmentId] = _line;
            }
            RegenMode = regenType.CompileOnly;
        }

        /// <summary>
        /// to update the existing spline curve to new segment id
        /// </summary>
        /// <param name="segmentId"></param>
        /// <param name="globalNodeList"></param>
        /// <param name="globalEdgeList"></param>
        internal void UpdateSpline(int segmentId, Dictionary<int, CsrsPoint> globalNodeList, Dictionary<int, Entity> globalEdgeList)
        {
            int _segmentPosition = GetSegmentIndex(segmentId);
            if (_segmentPosition == -1)
            {
                return;
            }

            // Rebuilds the curve in place from the global node entries selected by segmentId and
            // records it in globalEdgeList.
            Curve _curve = Curve.LocalInterpolation(globalNodeList.Where(p => p.Key == segmentId)
                                                       .Select(p => p.Value.ToPoint3D()).ToList(),
                                                       true);

            CurveList.RemoveAt(_segmentPosition);
            CurveList.Insert(_segmentPosition, _curve);

            if (!globalEdgeList.ContainsKey(segmentId))
            {
                globalEdgeList.Add(segmentId, _curve);
            }
            else
            {
                globalEdgeList[segmentId] = _curve;
            }
            RegenMode = regenType.CompileOnly;
        }
        #endregion

        #region Private and public utility methods
        /// <summary>
        /// this method gets the stiffener point by given numbers through perpendicular distance. 
        /// </summary>
        /// <param name="startCoord"></param>
        /// <param name="offset"></param>
        /// <param name="stiffCount"></param>
        /// <param name="stiffSpacing"></param>
        /// <param name="posList"></param>
        /// <param name="InputType"></param>
        internal void GetStiffPoints(Point3D startCoord, double offset, int stiffCount, double stiffSpacing, out List<double[]> posList, EnumInputMethod InputType)
        {
            // Builds posList, the [x, y, z] positions of stiffCount stiffeners: the first at
            // offset from startCoord, and each next one at stiffSpacing from the one before. XYZ
            // input measures along the curve. HEIGHT and WIDTH measure vertical or horizontal
            // distance, found by probe intersections whose direction follows the tangent. On any
            // failure posList becomes null and a message goes to the attached components.
            posList = new List<double[]>();
            double _param;
            Vector3D _tangent = null;
            // A null start point aborts with posList null.
            if (startCoord == null)
            {
                posList = null;
                UpdateAttachedComponents("", CsrsFrameworkHelper.GetErrorMessage("W0004"));
                return;
            }
            double[] getStiffPoint;
            if (InputType != EnumInputMethod.XYZ)
            {
                // When startCoord is on the curve, the tangent there is used; if no stiffener
                // point exists at that offset, the tangent at the end point is used instead.
                if (ContainsPoint(startCoord, true))
                {
                    this.GetParamFromPoint(startCoord, out _param);
                    _tangent = this.TangentAt(_param);
                    if (GetStartPointOfFirstStiffener(startCoord, offset, InputType, _tangent) == null)
                    {
                        this.GetParamFromPoint(this.EndPoint, out _param);
                        _tangent = this.TangentAt(_param);
                    }
                }
                else
                {
                    // When startCoord is off the curve, a zero-offset search with the end tangent
                    // finds the curve point at the same Z (HEIGHT) or Y (WIDTH). That point
                    // becomes the new start, with its own tangent.
                    this.GetParamFromPoint(this.EndPoint, out _param);
                    _tangent = this.TangentAt(_param);
                    double[] _stiffpoint = this.GetStartPointOfFirstStiffener(startCoord, 0, InputType, _tangent);
                    if (_stiffpoint != null && _stiffpoint.Count() > 0)
                    {
                        startCoord = Utility.DoublesToPointArray3D(_stiffpoint).First();

                        this.GetParamFromPoint(startCoord, out _param);
                        _tangent = this.TangentAt(_param);
                    }
                }
            }

            getStiffPoint = GetStartPointOfFirstStiffener(startCoord, offset, InputType, _tangent);
            // For XYZ input, each next stiffener is stiffSpacing further along the curve than the
            // previous one; a spacing that runs past the end clears posList.
            if (getStiffPoint != null && InputType == EnumInputMethod.XYZ)
            {
                Point3D _resultantPoint = Utility.DoublesToPointArray3D(getStiffPoint)[0];
                posList.Add(_resultantPoint.ToArray());
                for (int i = 1; i < stiffCount; i++) // For XYZ input loop till stiffcount
                {
                    getStiffPoint = GetEndPointByCurveLengthFromGivenPoint(_resultantPoint, stiffSpacing);
                    if (getStiffPoint != null)
                    {
                        _resultantPoint = Utility.DoublesToPointArray3D(getStiffPoint)[0];
                        posList.Add(_resultantPoint.ToArray());
                    }
                    else
                    {
                        posList = null;
                        UpdateAttachedComponents("", CsrsFrameworkHelper.GetErrorMessage("G00069"));
                        return;
                    }
                }
                return;
            }
            if (getStiffPoint != null)
            {
                Point3D _resultantPoint = Utility.DoublesToPointArray3D(getStiffPoint)[0];
                posList.Add(_resultantPoint.ToArray());
                // For HEIGHT or WIDTH input, each step probes stiffSpacing above, below or beside
                // the previous point using its local tangent. For example, HEIGHT with spacing 600
                // from Z 1000 looks at Z 1600 and/or Z 400.
                for (int i = 1; i < stiffCount; i++) // Loop for Height and Width input till stiffcount
                {
                    this.GetParamFromPoint(_resultantPoint, out _param);
                    _tangent = this.TangentAt(_param);
                    double[] getSttPoint = GetStartPointOfFirstStiffener(_resultantPoint, stiffSpacing, InputType, _tangent);
                    // When the local tangent finds no point, the step retries once with the
                    // tangent at the end point before failing.
                    if (getSttPoint == null)
                    {
                        this.GetParamFromPoint(base.EndPoint, out _param);
                        _tangent = this.TangentAt(_param);
                        getStiffPoint = GetStartPointOfFirstStiffener(_resultantPoint, stiffSpacing, InputType, _tangent);
                    }
                    else
                    {
                        getStiffPoint = getSttPoint;
                    }
                    if (getStiffPoint != null)
                    {
                        _resultantPoint = Utility.DoublesToPointArray3D(getStiffPoint)[0];
                        posList.Add(_resultantPoint.ToArray());
                    }
                    else
                    {
                        posList = null;
                        UpdateAttachedComponents("", CsrsFrameworkHelper.GetErrorMessage("G00069"));
                        return;
                    }
                }
            }
            else
            {
                // The first stiffener could not be placed, so the whole layout is discarded.
                posList = null;
                if (InputType == EnumInputMethod.XYZ)
                {
                    UpdateAttachedComponents("", CsrsFrameworkHelper.GetErrorMessage("G00069"));
                }
                else
                {
                    UpdateAttachedComponents("", CsrsFrameworkHelper.GetErrorMessage("G00069"));
                }
            }
        }


        /// <summary>
        /// this method will give the take off start point of first stiffener.
        /// </summary>
        /// <param name="startCoord"></param>
        /// <param name="offset"></param>
        /// <param name="InputType"></param>
        /// <param name="tangent"></param>
        /// <returns></returns>
        internal double[] GetStartPointOfFirstStiffener(Point3D startCoord, double offset, EnumInputMethod InputType, Vector3D tangent)
        {
            // Returns [x, y, z] of the point offset from startCoord, or null. A zero offset from a
            // point already on the curve, ends included, returns that point.
            double[] _coord = new double[3];
            if (offset == 0 && ContainsPoint(startCoord, true, false))
            {
                return startCoord.ToArray();
            }
            switch (InputType)
            {
                case EnumInputMethod.HEIGHT:

                    _coord[0] = 0;
                    {
                        Point3D[] _ySec = null;
                        Point3D[] zSec = null;
                        double? _ypt = null;
                        double? _zpt = null;
                        List<double> _pts = new List<double>();
                        // Searches upward at Z + offset when the tangent's Z rounds to 0 or more,
                        // and downward at Z − offset when it rounds to 0.001 or less; a rounded
                        // value of 0 or 0.001 runs both. For example, a tangent Z of 0.5 searches
                        // only upward, and −0.2 only downward.
                        if (Math.Round(tangent.Z, 3) >= 0.001 || Math.Round(tangent.Z, 3) >= 0)
                        {
                            _ypt = GetIntesectionCoord(IntersectionType.Z, startCoord.Z + offset, out _ySec);
                        }
                        if (Math.Round(tangent.Z, 3) <= 0.001)
                        {
                            _zpt = GetIntesectionCoord(IntersectionType.Z, startCoord.Z - offset, out zSec);
                        }
                        // No hit in either direction gives null; otherwise GetCoord chooses among
                        // all hits.
                        if (_ypt == null && _zpt == null)
                        {
                            _coord = null;
                        }
                        else
                        {
                            GetCoord(startCoord, offset, ref _coord, _ySec, zSec, _pts);
                        }
                    }

                    break;

                case EnumInputMethod.WIDTH:

                    _coord[0] = 0;
                    Point3D[] _xSec = null;
                    Point3D[] ySec = null;
                    double? _xpt = null;
                    double? _ypt1 = null;
                    List<double> _ptslist = new List<double>();
                    // The same rule is applied to the tangent's Y, for horizontal offsets at Y ±
                    // offset.
                    if (Math.Round(tangent.Y, 3) >= 0.001 || Math.Round(tangent.Y, 3) >= 0)
                    {
                        _xpt = GetIntesectionCoord(IntersectionType.Y, startCoord.Y + offset, out _xSec);
                    }
                    if (Math.Round(tangent.Y, 3) <= 0.001)
                    {
                        _ypt1 = GetIntesectionCoord(IntersectionType.Y, startCoord.Y - offset, out ySec);
                    }
                    if (_xpt == null && _ypt1 == null)
                    {
                        _coord = null;
                    }
                    else
                    {
                        GetCoord(startCoord, offset, ref _coord, _xSec, ySec, _ptslist);
                    }

                    break;


                case EnumInputMethod.XYZ:

                    // XYZ offsets are distances along the curve.
                    _coord = GetEndPointByCurveLengthFromGivenPoint(startCoord, offset);

                    break;
            }
            return _coord;
        }

        /// <summary>
        /// method to get the coordinates
        /// </summary>
        /// <param name="startCoord"></param>
        /// <param name="offset"></param>
        /// <param name="_coord"></param>
        /// <param name="outputPoints"></param>
        /// <param name="_outputPoints"></param>
        /// <param name="_pts"></param>
        private void GetCoord(Point3D startCoord, double offset, ref double[] _coord, Point3D[] outputPoints, Point3D[] _outputPoints, List<double> _pts)
        {
            // Merges both hit sets, converts each hit to a curve parameter, and picks the
            // smallest. When startCoord lies on the curve, only hits at or past its parameter
            // count, so the search moves forward along the geometry. Example: a start at parameter
            // 2.3 with hits at 1.1, 2.8 and 3.5 keeps 2.8 and 3.5 and chooses 2.8. The hits'
            // parameters are also appended to the caller's _pts list.
            double _refNodeLength;
            GetParamFromPoint(startCoord, out _refNodeLength);
            List<Point3D> _totalIntersections = new List<Point3D>();
            if (outputPoints != null)
            {
                _totalIntersections.AddRange(outputPoints.ToList());
            }
            if (_outputPoints != null)
            {
                _totalIntersections.AddRange(_outputPoints.ToList());
            }

            _totalIntersections.ForEach(pts =>
            {
                double _lenth;
                GetParamFromPoint(pts, out _lenth);

                if (ContainsPoint(startCoord, true, false))
                {
                    if (_lenth >= _refNodeLength)
                    {
                        _pts.Add(_lenth);
                    }
                }
                else
                {
                    _pts.Add(_lenth);
                }
            });

            // _coord stays null unless a qualifying hit is found; the result is [0, y, z].
            _coord = null;

            if (_pts.Count > 0)
            {
                var _t = _pts.Min();
                Point3D _intersectionPoint = _totalIntersections.FirstOrDefault(pt =>
                    {
                        double t;
                        this.GetParamFromPoint(pt, out t);
                        // The winning parameter is matched back to its hit within 0.001.
                        return Math.Abs(_t - t) <= 0.001;
                    });

                if (_intersectionPoint != null)
                {
                    _coord = new double[3];
                    _coord[1] = _intersectionPoint.Y;
                    _coord[2] = _intersectionPoint.Z;
                }

            }
        }

        /// <summary>
        /// method to create the stiffener for the given inputs
        /// </summary>
        /// <param name="stiffId"></param>
        /// <param name="geomId"></param>
        /// <param name="stiffGrpid"></param>
        /// <param name="startCoord"></param>
        /// <returns></returns>
        internal LongStiffener CreateStiffener(int stiffId, int geomId, int stiffGrpid, double[] startCoord, OrientationType stiffenerOrientation,
            EnumFlangeDirection flangeOrientation, EnumWebDirection webOrientation, double dAttWidthStiff = 0)
        {
            // Creates the stiffener at startCoord on this geometry and files it under its group,
            // creating the group's list on first use.
            LongStiffener _newStiffener = new LongStiffener(stiffId, geomId, stiffGrpid, Utility.DoublesToPointArray3D(startCoord)[0], this, stiffenerOrientation, flangeOrientation, webOrientation, false, dAttWidthStiff);
            if (!(LongStiffList.ContainsKey(stiffGrpid)))
                LongStiffList.Add(stiffGrpid, new List<LongStiffener>());
            LongStiffList[stiffGrpid].Add(_newStiffener);
            return _newStiffener;
        }

        /// <summary>
        /// this method updates the flange orientation of all stiffeners in the given stiffener group.
        /// </summary>
        /// <param name="stiffGrpId"></param>
        /// <param name="flangeOrientation"></param>
        internal void UpdateStiffenerFlangeOrientation(int stiffGrpId, EnumFlangeDirection flangeOrientation)
        {
            // stiffGrpId must be a key of LongStiffList; the indexer throws otherwise.
            foreach (LongStiffener stiffener in LongStiffList[stiffGrpId])
            {
                stiffener.UpdateFlangeDirection(flangeOrientation);
            }
        }

        /// <summary>
        /// this method re-places and update the stiffener with the location
        /// </summary>
        /// <param name="stiffId"></param>
        /// <param name="geomId"></param>
        /// <param name="stiffGrpid"></param>
        /// <param name="startCoord"></param>
        internal void UpdateStiffenerLocation(int stiffId, int geomId, int stiffGrpid, double[] startCoord, OrientationType stiffenerOrientation,
            EnumFlangeDirection flangeOrientation, EnumWebDirection webOrientation, double dAttWidthStiff = 0)
        {
            // Stiffeners are matched on EntityData converted to int, and Convert.ToInt32 turns a
            // null EntityData into 0. The group must exist; a stiffener that is not found is
            // ignored.
            LongStiffener _stiffLst = LongStiffList[stiffGrpid].FirstOrDefault(p => Convert.ToInt32(p.EntityData) == stiffId);

            if (_stiffLst != null)
            {
                _stiffLst.UpdateStiffenerLocation(stiffId, geomId, stiffGrpid, Utility.DoublesToPointArray3D(startCoord)[0], this, stiffenerOrientation, flangeOrientation, webOrientation, dAttWidthStiff);
            }
        }

        /// <summary>
        /// To update the database views of stiffeners with use of Json , This method updates displacement point
        /// </summary>
        /// <param name="_stiffGrpid">Stiffener group id</param>
        /// <param name="_stiffId"> Stiffener id </param>
        /// <param name="_stiffProfmodel"> Stiffeners model which has displacement point values like depthofdisplacement etc</param>
        /// <returns>Returns updated displacement points</returns>
        internal Point3D UpdateProfileForStiffener(int _stiffGrpid, int _stiffId, StiffenersModel _stiffProfmodel)
        {
            int _stiffIdlocal = _stiffId;
            Point3D _Stiffcoordinates = new Point3D();
            // An unknown group or stiffener leaves the result as a new default Point3D.
            if (LongStiffList.ContainsKey(_stiffGrpid))
            {
                LongStiffener _stiformod = LongStiffList[_stiffGrpid].
                    FirstOrDefault(p => Convert.ToInt32((p as Entity).EntityData) == _stiffIdlocal);
                if (_stiformod != null)
                {
                    _Stiffcoordinates = _stiformod.UpdateProfileInfo(_stiffProfmodel);
                }
            }
            return _Stiffcoordinates;
        }

        /// <summary>
        /// this method updates stiffener orientation 
        /// </summary>
        /// <param name="stiffGrpId"></param>
        /// <param name="stiffenerOrientation"></param>
        internal void UpdateStiffenerOrientation(int stiffGrpId, OrientationType stiffenerOrientation, List<StiffenerProperty> stiffproplist = null)
        {
            // stiffproplist defaults to null but is read for each stiffener, so callers must pass
            // it whenever the group has stiffeners.
            foreach (var _stiffener in LongStiffList[stiffGrpId])
            {
                StiffenerProperty _prop = stiffproplist.FirstOrDefault(p => p.ID.Value == _stiffener.StiffenerId);
                // Plate profiles keep their orientation. Other stiffeners are re-oriented, and
                // their profile distances are refreshed from the offsets read after the change,
                // truncated toward zero (12.9 becomes 12).
                if (_prop != null && _prop.StiffenerProfile.StiffenerClassType != EnumInputType.Plate)
                {
                    _stiffener.StiffenerOrientation = stiffenerOrientation;

                    _prop.StiffenerProfile.XDist = (int)_stiffener.OffSetX;
                    _prop.StiffenerProfile.YDist = (int)_stiffener.OffSetY;
                    _prop.StiffenerProfile.ZDist = (int)_stiffener.OffSetZ;
                }

            }
        }

        /// <summary>
        /// this method updates stiffener web orientation 
        /// </summary>
        /// <param name="stiffGrpId"></param>
        /// <param name="webOrientation"></param>
        internal void UpdateStiffenerWebOrientation(int stiffGrpId, EnumWebDirection webOrientation, ref double dAngle, ref double dAttachedAngle, ref double displayAngle, int stiffId = 0)
        {
            // stiffId 0, the default, changes nothing. Otherwise only the matching stiffener in
            // the group is updated, and the angles come back through the ref parameters.
            if (stiffId != 0)
            {
                LongStiffener _stiffLst = LongStiffList[stiffGrpId].Where(p => p.StiffenerId == stiffId).FirstOrDefault();
                if (_stiffLst != null)
                {
                    _stiffLst.UpdateWebDirection(webOrientation, ref dAngle, ref dAttachedAngle, ref displayAngle);
                }
            }
        }

        /// <summary>
        /// Passes attachedPlateAngle to the stiffener whose EntityData equals stiffId and returns
        /// its result; the group and the stiffener must both exist.
        /// </summary>
        internal double UpdateAngle(int geomId, int stiffGrpId, double attachedPlateAngle, int stiffId)
        {
            LongStiffener _stiffLst = LongStiffList[stiffGrpId].FirstOrDefault(p => Convert.ToInt32((p as Entity).EntityData) == stiffId);
            return _stiffLst.UpdateAngle(attachedPlateAngle);
        }
        /// <summary>
        /// method to create geometry fillet 
        /// </summary>
        /// <param name="radius"></param>
        /// <param name="LineSegId1"></param>
        /// <param name="LineSegId2"></param>
        /// <param name="_arc"></param>
        /// <returns></returns>
        internal bool DoFilletOperation(double radius, int LineSegId1, int LineSegId2, out Arc _arc, out Point3D _originPt)
        {
            // Both ids must name Line segments present in CurveList, since the cast and indexer
            // throw otherwise. The arc is built by helper methods from the corner, the two far
            // ends and a rounded bisecting angle, then added to the viewport's Edge layer;
            // CurveList is left as it is.
            ICurve _line1 = (Line)CurveList[GetSegmentIndex(LineSegId1)];
            ICurve _line2 = (Line)CurveList[GetSegmentIndex(LineSegId2)];
            bool _isSuccess = false;

            _originPt = GetOriginPoint(_line1, _line2);
            Point3D _line1EndPt = GetEndPoint(_line1, _originPt);
            Point3D _line2EndPt = GetEndPoint(_line2, _originPt);

            double _line1MinAngle = GetAngle(_originPt.Y, _originPt.Z, _line1EndPt.Y, _line1EndPt.Z);
            double _line2MinAngle = GetAngle(_originPt.Y, _originPt.Z, _line2EndPt.Y, _line2EndPt.Z);

            double _bisectingAngle = Math.Round(GetBisectingAngle(_line1MinAngle, _line2MinAngle, radius), 2);

            Point3D _startPt;
            Point3D _endPt;
            Point3D _arcCenter;

            GetStartAnEndAndCenter(_line1, _line1MinAngle, _line2, _line2MinAngle, _bisectingAngle, radius, _originPt, out _startPt, out _endPt, out _arcCenter);

            _arc = new Arc(_arcCenter, _startPt, _endPt);

            if (_arc != null)
            {
                m_viewport.Entities.Add(_arc, m_viewport.Layers.IndexOf("Edge"));
                _isSuccess = true;
            }
            return _isSuccess;
        }

        #endregion

        #region Private and public load methods
        /// <summary>
        /// method to get the start node id of the geometry
        /// </summary>
        /// <returns></returns>
        internal int GetStartNodeId()
        {
            // Gives the first node id of the first segment, or -1 when the geometry is empty or
            // when that segment has no entry or fewer than two ids.
            if (CurveList.Count < 1)
                return -1;

            Entity _segment = CurveList[0] as Entity;

            int _segmentId = (int)_segment.EntityData;
            try
            {
                if (NodeList.ContainsKey(_segmentId) && NodeList[_segmentId].Count > 1)
                    return NodeList[_segmentId][0];
            }
            catch (Exception)
            {
            }

            return -1;
        }
        /// <summary>
        /// method to check the given point is in geometry or not
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        internal bool ContainsPoint(Point3D point, bool includeend = false, bool bUseNodeList = false)
        {
            // A point coinciding with either end returns includeend, so callers choose whether the
            // ends count. With bUseNodeList and a parent section, the answer is whether the point
            // equals one of this geometry's node positions, using Point3D.Equals. Otherwise the
            // point is projected to the nearest parameter and tested for coincidence. Null input,
            // an empty geometry, or an exception gives false.
            if (point == null || CurveList.Count < 1)
                return false;

            try
            {
                if (Point3D.AreCoincident(point, this.StartPoint) || Point3D.AreCoincident(point, this.EndPoint))
                    return includeend;

                double _t;

                if (bUseNodeList && ParentSection != null)
                {
                    List<int> _nodeIds = NodeList.SelectMany(x => x.Value).Distinct().ToList();
                    var _pointsInGeom = ParentSection.NodeList.Where(p => _nodeIds.Contains(p.Key) && p.Value != null).
                        Select(x => x.Value.ToPoint3D()).ToList();

                    return _pointsInGeom.Contains(point);
                }

                this.GetParamFromPoint(point, out _t);
                if (Point3D.AreCoincident(this.PointAt(_t), point))
                    return true;
            }
            catch (Exception)
            {
            }

            return false;
        }
        /// <summary>
        /// this method will set the selected flag for the geometry
        /// </summary>
        /// <param name="bSelected"></param>
        internal void SetSelected(bool bSelected)
        {
            Selected = m_selectedGeometry = bSelected;
        }


        /// <summary>
        /// this method draws the line and arrow to highlight free positions of load.
        /// </summary>
        /// <param name="startPoint"></param>
        /// <param name="arrowHeight"></param>
        /// <param name="value"></param>
        internal void DrawLoadPoint(Csrs.DataModel.Entities.Point3D startPoint, double arrowHeight, bool IsLoadPointHighlighted, int value)
        {
            // Draws a load arrow in immediate-mode OpenGL when the point's Z is above 0: a shaft
            // from the point up to Z = arrowHeight, and two head strokes to points 300 to either
            // side in Y and 500 higher in Z. Example: base (0, 2000, 4000) with arrowHeight 5500
            // draws to (0, 2000, 5500), (0, 2300, 4500) and (0, 1700, 4500). Highlighted arrows
            // are red; others are black.
            Point2D _newPt = new Point3D(startPoint.X, startPoint.Y, startPoint.Z);
            Point3D _arrowHeadFromTail = new Point3D(_newPt.ToArray());
            Point3D _basePoint = new Point3D(_newPt.ToArray());
            Point3D _arrowHeadLeft = new Point3D(_newPt.ToArray());
            Point3D _arrowHeadRight = new Point3D(_newPt.ToArray());
            // Only value 1 moves the shaft top and the head points; for other values they stay
            // equal to the base point.
            if (value == 1)
            {
                _arrowHeadFromTail.Z = arrowHeight;
                _arrowHeadLeft.Y += 300;
                _arrowHeadLeft.Z += 500;
                _arrowHeadRight.Y -= 300;
                _arrowHeadRight.Z += 500;
            }
            if (_arrowHeadFromTail != null && _basePoint != null)
            {
                if (_basePoint.Z > 0)
                {
                    // Depth testing is off while drawing, so the markers stay visible over the
                    // geometry; it is turned back on afterwards.
                    gl.Disable(gl.DEPTH_TEST);
                    gl.Color3d(0, 0, 0);
                    if (IsLoadPointHighlighted)
                    {
                        gl.Color3d(1.0, 0.0, 0.0);
                    }
                    else
                    {
                        gl.Color3d(0.0, 0.0, 0.0);
                    }
                    gl.Begin(gl.LINES);
                    {
                        _arrowHeadFromTail.DrawGL();
                        _basePoint.DrawGL();
                    }
                    gl.End();
                    gl.Begin(gl.LINES);
                    {
                        _arrowHeadLeft.DrawGL();
                        _basePoint.DrawGL();
                    }
                    gl.End();
                    gl.Begin(gl.LINES);
                    {
                        _arrowHeadRight.DrawGL();
                        _basePoint.DrawGL();
                    }
                    gl.End();
                    // The entity's own color is restored for the rest of the drawing.
                    gl.Color3d(this.Color.R, this.Color.G, this.Color.B);
                    gl.Enable(gl.DEPTH_TEST);
                }
            }
        }

        /// <summary>
        /// Draws a line at height arrowHeight between the points above startPoint and endPoint, red
        /// when highlighted, with depth testing off during the draw.
        /// </summary>
        internal void JointLoadArrow(Csrs.DataModel.Entities.Point3D startPoint, Csrs.DataModel.Entities.Point3D endPoint, double arrowHeight, bool IsLoadPointHighlighted, int value)
        {
            Point2D _newPt = new Point3D((startPoint.X), (startPoint.Y), (startPoint.Z));
            Point2D _newEndPt = new Point3D((endPoint.X), (endPoint.Y), (endPoint.Z));
            Point3D _arrowHeadFromTail = new Point3D(_newPt.ToArray());
            Point3D _arrowHeadFromEnd = new Point3D(_newEndPt.ToArray());
            _arrowHeadFromTail.Z = arrowHeight;
            _arrowHeadFromEnd.Z = arrowHeight;
            if (_arrowHeadFromTail != null && _arrowHeadFromEnd != null)
            {
                gl.Disable(gl.DEPTH_TEST);
                if (IsLoadPointHighlighted)
                {
                    gl.Color3d(1.0, 0.0, 0.0);
                }
                else
                {
                    gl.Color3d(0.0, 0.0, 0.0);
                }
                gl.Begin(gl.LINES);
                {
                    _arrowHeadFromTail.DrawGL();
                    _arrowHeadFromEnd.DrawGL();
                }
                gl.End();

                gl.Color3d(this.Color.R, this.Color.G, this.Color.B);
                gl.Enable(gl.DEPTH_TEST);

            }
        }

        /// <summary>
        /// Merges another geometry into this one, then empties the other geometry.
        /// </summary>
        internal void ConnectWith(ModelGeometry geometry)
        {
            if (this.Equals(geometry))
                return;

            // Only curves not yet present are appended; they are the same objects, not copies.
            foreach (var curve in geometry.CurveList)
            {
                if (!CurveList.Contains(curve))
                {
                    CurveList.Add(curve);
                }
            }

            // Node lists for new segment ids are added as shared instances; ids already present
            // here keep this geometry's lists.
            foreach (var item in geometry.NodeList)
            {
                if (!NodeList.ContainsKey(item.Key))
                {
                    NodeList.Add(item.Key, item.Value);
                }
            }
            // A group is added unless the identical key/list pair is already present, so a group
            // id already here with a different list makes Add throw. Group ids must therefore be
            // distinct between the two geometries.
            foreach (var item in geometry.LongStiffList)
            {
                if (!LongStiffList.Contains(item))
                {
                    LongStiffList.Add(item.Key, item.Value);
                }
            }

            // DeleteGeometry clears the other geometry and removes it, and each of its curves,
            // from the viewport; those curves are the same objects now listed here.
            geometry.DeleteGeometry();
        }

        /// <summary>
        /// Removes the NodeList entries keyed by each given id; ids without an entry are skipped.
        /// </summary>
        internal void DeleteNodes(List<int> nodes)
        {
            for (int _pos = 0; _pos < nodes.Count; _pos++)
            {
                int _nodeId = nodes[_pos];
                if (NodeList.ContainsKey(_nodeId))
                {
                    NodeList.Remove(_nodeId);
                }
            }
        }

        /// <summary>
        /// Moves curves into a new geometry with id 0 and no node lists: from index 1 on, every
        /// curve except one that starts at point where the previous curve ends. Example: with A, B
        /// and C, and B starting at point where A ends, C moves while A and B stay.
        /// </summary>
        internal void SplitAt(Point3D point, out ModelGeometry resultingGeometry)
        {
            int _index = 0;
            resultingGeometry = new ModelGeometry(_index, m_viewport, ParentSection, false);
            List<ICurve> _srtake2Curves = new List<ICurve>();
            for (int i = 1; i < CurveList.Count; i++)
            {
                if (!CurveList[i].StartPoint.Equals(point) || !CurveList[i - 1].EndPoint.Equals(point))
                {
                    _srtake2Curves.Add(CurveList[i]);
                }
            }
            resultingGeometry.CurveList.AddRange(_srtake2Curves);

            foreach (var srtake2Curve in _srtake2Curves)
            {
                CurveList.Remove(srtake2Curve);
            }
        }

        /// <summary>
        /// Replaces the corner between two adjacent segments with a fillet arc. Returns 0 on
        /// success, 1 when a listener vetoes, 2 when no arc can be built, 3 when the segments are
        /// not joined end to start, and 4 when the radius is not positive or not below the shorter
        /// usable length.
        /// </summary>
        internal int FilletWith(double radius, int LineSegId1, int LineSegId2, out Arc _arc, out Point3D _originPt, out ICurve segment1, out ICurve segment2)
        {
            _arc = null;
            _originPt = null;
            segment1 = segment2 = null;
            ICurve _line1 = CurveList[GetSegmentIndex(LineSegId1)];
            ICurve _line2 = CurveList[GetSegmentIndex(LineSegId2)];
            // Clones go into Curve.Fillet, so the originals stay whole for the splits below.
            ICurve _rLine1 = (_line1 as Entity).Clone() as ICurve;
            ICurve _rLine2 = (_line2 as Entity).Clone() as ICurve;

            if (_line1 == null || _line2 == null)
            {
                return 3;
            }
            List<int> _y = NodeList[LineSegId1];
            List<int> other = NodeList[LineSegId2];
            // The shared node id, or default(int) 0 when the two node lists have none in common.
            int _center = _y.Intersect(other).FirstOrDefault();

            bool _alignmentRightToLeft = false;
            // true means segment 1 ends where segment 2 starts; false means segment 2 ends where
            // segment 1 starts.
            if (_line1.EndPoint.Equals(_line2.StartPoint))
            {
                _alignmentRightToLeft = true;
            }
            else if (_line2.EndPoint.Equals(_line1.StartPoint))
            {
                _alignmentRightToLeft = false;
            }
            else
            {
                return 3;
            }
            double _length1 = 0.0;
            double _length2 = 0.0;
            if (_line1.GetType().Equals(typeof(Line)))
            {
                _length1 = _line1.Length();
            }
            else if (_line1.GetType().Equals(typeof(Curve)))
            {
                // For a spline, only the part between the shared node and its neighbour node
                // counts toward the radius limit.
                _length1 = GetSegementSplinePortionLength(_center, _line1, LineSegId1);
            }
            else
            {
                _length1 = 0;
            }
            if (_line2.GetType().Equals(typeof(Line)))
            {
                _length2 = _line2.Length();
            }
            else if (_line2.GetType().Equals(typeof(Curve)))
            {
                _length2 = GetSegementSplinePortionLength(_center, _line2, LineSegId2);
            }
            else
            {
                _length2 = 0;
            }
            // Example: usable lengths 800 and 1200 reject radius 800 and accept 500.
            if (radius <= 0 || radius >= Math.Min(_length1, _length2))
            {
                return 4;
            }

            // Asking for Modifying lets listeners veto: it stays false when one refuses.
            Modifying = true;
            if (!Modifying)
            {
                return 1;
            }
            Point3D mPoint = (_alignmentRightToLeft) ? _line1.EndPoint : _line1.StartPoint;
            // A copy of the corner, reported as _originPt after success.
            mPoint = new Point3D(mPoint.X, mPoint.Y, mPoint.Z);

            if (_alignmentRightToLeft)
            {
                _length1 -= radius;
                _length2 = radius;
            }
            else
            {
                _length1 = radius;
                _length2 -= radius;
            }

            // used to avoid orientation issues
            Curve.Fillet(_rLine1, _rLine2, radius, false, false, true, true, out _arc);
            // The remaining flag combinations are tried in order until one gives an arc.
            if (_arc == null) Curve.Fillet(_rLine1, _rLine2, radius, true, true, true, true, out _arc);
            if (_arc == null) Curve.Fillet(_rLine1, _rLine2, radius, false, true, true, true, out _arc);
            if (_arc == null) Curve.Fillet(_rLine1, _rLine2, radius, true, false, true, true, out _arc);

            if (_arc == null)
            {
                return 2;
            }
            _originPt = mPoint;

            // The indices are taken before the removals. With segment 1 at index 2 and segment 2
            // at index 3, inserting at 2, 3 and 4 gives segment1, arc, segment2.
            int _index = CurveList.IndexOf(_line1);
            int _secindex = CurveList.IndexOf(_line2);

            ICurve separate = null;
            CurveList.Remove(_line1);
            CurveList.Remove(_line2);
            segment1 = segment2 = null;
            // Each original is split at the arc end it touches, and the part away from the corner
            // is kept under the original segment id.
            if (_alignmentRightToLeft)
            {
                _line1.SplitBy(_arc.StartPoint, out segment1, out separate);
                _line2.SplitBy(_arc.EndPoint, out separate, out segment2);
            }
            else
            {
                _line2.SplitBy(_arc.StartPoint, out segment2, out separate);
                _line1.SplitBy(_arc.EndPoint, out separate, out segment1);
            }
            (segment1 as Entity).EntityData = LineSegId1;
            (segment2 as Entity).EntityData = LineSegId2;
            // The arc gets a negative id from the viewport entity count: with 120 entities it
            // becomes -120.
            _arc.EntityData = (-1 * m_viewport.Entities.Count);

            CurveList.Insert(_index, segment1);
            CurveList.Insert(_secindex, _arc);
            CurveList.Insert(_secindex + 1, segment2);

            // The shortened pieces and the arc take the originals' place in the viewport on the
            // Edge layer.
            m_viewport.Entities.Remove(_line1 as Entity);
            m_viewport.Entities.Remove(_line2 as Entity);

            m_viewport.Entities.Add(segment1 as Entity, "Edge");
            m_viewport.Entities.Add(_arc, "Edge");
            m_viewport.Entities.Add(segment2 as Entity, "Edge");

            UpdateBoundingBox();

            m_viewport.Refresh();
            // Completes the handshake started above, raising the modified event and closing
            // Modifying.
            Modified = true;
            return 0;
        }

        /// <summary>
        /// Measures the spline part from the shared node to its neighbour in the segment's node
        /// list: the next id when the shared node comes first, otherwise the previous one. Example:
        /// nodes [7, 8, 9] with shared node 9 measure from 9 to 8.
        /// </summary>
        private double GetSegementSplinePortionLength(int _commonId, ICurve _seg2, int segmentId)
        {
            double _curvelength = 0;
            ICurve _cs;
            int _nCurId = NodeList[segmentId].IndexOf(_commonId);//Get the position of the common node in the current segment
            int _filletEndNodeId;

            if (_nCurId == 0)
            {
                _filletEndNodeId = NodeList[segmentId][_nCurId + 1];
            }
            else
            {
                _filletEndNodeId = NodeList[segmentId][_nCurId - 1];
            }

            // The node positions are looked up among viewport CsrsPoint entities by id;
            // int.Parse throws on non-numeric EntityData.
            CsrsPoint commonPoint = (CsrsPoint)m_viewport.Entities.Where(p => p.EntityData != null && int.Parse(p.EntityData.ToString()) == _commonId && p.GetType() == typeof(CsrsPoint)).ToList().FirstOrDefault();
            CsrsPoint Filletpoint = (CsrsPoint)m_viewport.Entities.Where(p => p.EntityData != null && int.Parse(p.EntityData.ToString()) == _filletEndNodeId && p.GetType() == typeof(CsrsPoint)).ToList().FirstOrDefault();
            // Both node points must be found. SubCurve is tried in both directions, and the length
            // is 0 if neither works.
            if (!(commonPoint == null || Filletpoint == null))
            {
                if (_seg2.SubCurve(commonPoint.ToPoint3D(), Filletpoint.ToPoint3D(), out _cs))
                {
                    _curvelength = _cs.Length();
                }
                else if (_seg2.SubCurve(Filletpoint.ToPoint3D(), commonPoint.ToPoint3D(), out _cs))
                {
                    _curvelength = _cs.Length();
                }
                else
                {
                    _curvelength = 0;
                }
            }
            return _curvelength;
        }

        /// <summary>
        /// Removes this composite and each of its segments from the viewport and clears the curve,
        /// stiffener and node collections. Unlike ClearData, it leaves stiffener and EPP entities
        /// in the viewport.
        /// </summary>
        internal void DeleteGeometry()
        {
            m_viewport.Entities.Remove(this);
            foreach (ICurve iCurve in CurveList) //removed from viewport entities contains adding back again because spacemode deletion was not working
            {
                Entity _entity = (Entity)iCurve;

                if (m_viewport.Entities.Contains(_entity))
                {
                    m_viewport.Entities.Remove(_entity);
                }
            }
            CurveList.Clear();
            LongStiffList.Clear();
            NodeList.Clear();
        }

        /// <summary>
        /// Raised after ReverseDirection has flipped the curve and every node list.
        /// </summary>
        internal event EventHandler OnReverseDirection;

        internal void ReverseDirection()
        {
            // Reverses the composite and each segment's node list in place, so the first and last
            // node ids follow the new direction; subscribers are told afterwards.
            this.Reverse();
            foreach (var node in NodeList)
            {
                node.Value.Reverse();
            }

            if (OnReverseDirection != null)
            {
                OnReverseDirection.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// method to get the geometry girth length
        /// </summary>
        /// <returns></returns>
        protected double GirthLength()
        {
            // Total length rounded to whole units with banker's rounding; for example, 4500.5
            // becomes 4500.
            double _length = Math.Round(this.Length());
            return _length;
        }

        /// <summary>
        /// user define method to render the geometry based upon the
        /// geometry selection flag.
        /// </summary>
        /// <param name="screenToWorld"></param>
        /// <param name="patternLen"></param>
        /// <param name="charDefs"></param>
        protected override void Draw(float screenToWorld, float patternLen, Dictionary<char, CharData> charDefs)
        {
            // The direction arrow is drawn before the curve itself, only for the selected geometry
            // and not in space or input-validation mode.
            if (Modeler2DView.SelectedGeometryId == GeometryID)
            {
                if (m_viewport.SelectionMode != SelectionModeType.SpaceMode
                    && m_viewport.SelectionMode != SelectionModeType.InputValidationMode)
                {
                    DrawArrowHead();
                }
            }
            base.Draw(screenToWorld, patternLen, charDefs);
            // Load markers are always drawn with value 1, and additionally with -1 when
            // StBDVisibility is true.
            if (Modeler2DView.StBDVisibility == true)
            {
                DrawDeckLoadingLoadPoints(1);
                DrawDeckLoadingLoadPoints(-1);
            }
            else
            {
                DrawDeckLoadingLoadPoints(1);
            }
        }

        /// <summary>
        /// Draws every load point list, walking the dictionaries in order and each key within them.
        /// </summary>
        public void DrawDeckLoadingLoadPoints(int value)
        {
            if (LoadPoints != null)
            {
                double _arrowTailPoint = 0;
                // _pos advances for every key, empty ones included, so HighlightedLoadPointsIndex
                // refers to that flat order: two dictionaries with 2 and 3 keys give positions
                // 0–1, then 2–4.
                int _pos = 0;
                bool _isLoadPointHighlighted = false;
                foreach (var keyValuePair in LoadPoints)
                {
                    foreach (var key in keyValuePair.Keys)
                    {
                        if (keyValuePair[key] != null && keyValuePair[key].Count() > 0)
                        {

                            if (HighlightedLoadPointsIndex != null && HighlightedLoadPointsIndex.Contains(_pos))
                            {
                                _isLoadPointHighlighted = true;
                            }
                            else
                            {
                                _isLoadPointHighlighted = false;
                            }

                            // All arrows under one key share a tail height 1500 above the first
                            // point's Z.
                            _arrowTailPoint = (keyValuePair[key][0].Z) + (1.5 * 1000);

                            keyValuePair[key].ForEach(p => DrawLoadPoint(p, _arrowTailPoint, _isLoadPointHighlighted, value));
                            // Deck lines also get a line joining the tops of the first and last
                            // arrows.
                            if (key == DeckLoadType.DeckLine)
                            {
                                JointLoadArrow(keyValuePair[key][0], keyValuePair[key][keyValuePair[key].Count - 1], _arrowTailPoint, _isLoadPointHighlighted, value);
                            }
                        }
                        _pos++;
                    }
                }
            }
        }
        /// <summary>
        /// Empty composites are not regenerated. Otherwise the base regeneration runs first, and
        /// the NURBS form cached for NurbsForm and GetClosestPoint is then refreshed from it.
        /// </summary>
        public override void Regen(double chordalErr, IntPtr hDC, Font font, Dictionary<char, devDept.Eyeshot.CharData> charDefs, Dictionary<string, Block> blocks, LayerList layers)
        {
            if (CurveList.Count > 0)
            {
                base.Regen(chordalErr, hDC, font, charDefs, blocks, layers);
                m_nurbsForm = this.GetNurbsForm();
            }
        }

        /// <summary>
        /// internal method to draw arrow.
        /// </summary>
        private void DrawArrowHead()
        {
            if (CurveList.Count > 0)
            {
                // Saves the current OpenGL color so it can be restored at the end; gl.GetError
                // then clears any pending error flag.
                double[] _dCurClr = gl.GetDoublev(gl.CURRENT_COLOR, 4);
                gl.GetError();

                //draw arrow head
                Point3D _leg1, _leg2;
                // The head sits at the end point, oriented by the tangent at the domain's upper
                // bound, so it shows the direction of the curve.
                this.AddHead(out _leg1, out _leg2, this.Length(), this.EndPoint, this.TangentAt(this.Domain.High));

                if (_leg1 != null && _leg2 != null)
                {
                    gl.Disable(gl.DEPTH_TEST);
                    gl.Color3d(1.0, 0.0, 0.0);
                    gl.Begin(gl.LINES);
                    this.EndPoint.DrawGL();
                    _leg1.DrawGL();
                    this.EndPoint.DrawGL();
                    _leg2.DrawGL();
                    gl.End();
                    gl.Enable(gl.DEPTH_TEST);
                }

                gl.Color4dv(_dCurClr);
            }
        }

        /// <summary>
        /// method to finz the arrow head points to draw arrow
        /// </summary>
        /// <param name="leg1"></param>
        /// <param name="leg2"></param>
        /// <param name="l"></param>
        /// <param name="pt1"></param>
        /// <param name="v1"></param>
        private void AddHead(out Point3D leg1, out Point3D leg2, double l, Point3D pt1, Vector3D v1)
        {
            // Builds two arrow legs from pt1: −v1 rotated 30° and +v1 rotated 150° about the X
            // axis through pt1, with each line then scaled by 750 about pt1. Example: v1 = (0, 1,
            // 0) gives leg offsets of about (0, −649.5, −375) and (0, −649.5, 375), pointing back
            // from the tip, symmetric about the tangent.
            Point3D point3 = new Point3D();
            Point3D point4 = new Point3D();
            Point3D point2 = new Point3D();
            point2 = pt1;
            point3 = point2 - v1;
            point4 = point2 + v1;
            Line line = new Line(point2, point3);
            Line line2 = new Line(point2, point4);
            Transformation transformation = new Transformation();
            transformation.Rotation(Utility.DegToRad(30.0), Vector3D.AxisX, pt1);
            line.TransformBy(transformation);
            Transformation transformation2 = new Transformation();
            transformation2.Rotation(Utility.DegToRad(150.0), Vector3D.AxisX, pt1);
            line2.TransformBy(transformation2);
            line.Scale(point2, 750.0);
            line2.Scale(point2, 750.0);
            leg1 = line.EndPoint;
            leg2 = line2.EndPoint;
            point3 = null;
            point2 = null;
            point4 = null;
            line = null;
            line2 = null;
        }

        /// <summary>
        /// method to get the intersection point of the 2 segments in geometry
        /// </summary>
        /// <param name="segment1"></param>
        /// <param name="segment2"></param>
        /// <returns></returns>
        private Point3D GetInterSectionPoint(ICurve segment1, ICurve segment2)
        {
            if (segment1 == null || segment2 == null)
            {
                return null;
            }
            // An empty intersection makes pts[0] throw, so callers must pass segments that meet
            // within 0.1.
            Point3D[] pts = Curve.Intersection(segment1, segment2, 0.1);
            return pts[0];
        }

        /// <summary>
        /// method to get the end point of the 2 segments in geometry
        /// </summary>
        /// <param name="segment"></param>
        /// <param name="startPt"></param>
        /// <returns></returns>
        private Point3D GetSegmentEndPoint(ICurve segment, Point3D startPt)
        {
            // Returns the end opposite startPt; if startPt matches neither end, the start point is
            // returned.
            if (segment.StartPoint.Equals(startPt))
            {
                return segment.EndPoint;
            }
            else
            {
                return segment.StartPoint;
            }
        }

        /// <summary>
        /// method to snap the given point to a nearby vertex of the geometry
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        private Point3D GetSnapedPoint(Point3D point)
        {
            // Takes the first tessellation vertex within 0.001 that is not exactly equal to the
            // point. It relies on Vertices filled by the last Regen. Exact matches and distant
            // points are returned unchanged.
            Point3D _snapPoint = Vertices.Where(pt => pt.DistanceTo(point) > 0 && pt.DistanceTo(point) < 0.001).FirstOrDefault();
            if (_snapPoint != null)
            {
                point = _snapPoint;
            }
            return point;
        }

        /// <summary>
        /// method to split the segment at the given point
        /// </summary>
        /// <param name="splitLen"></param>
        /// <param name="_lowerCurve"></param>
        /// <param name="_upperCurve"></param>
        /// <returns></returns>
        private bool SplitCurve(double splitLen, out ICurve _lowerCurve, out ICurve _upperCurve)
        {
            // Maps a length from the start to a parameter. A false result leaves both halves and
            // m_splitedPoint null. On success, m_splitedPoint holds the point even if SplitBy does
            // not split.
            m_splitedPoint = null;
            _lowerCurve = _upperCurve = null;

            double _paramlength;
            if (!this.GetParamFromLength(splitLen, out _paramlength))
            {
                return false;
            }

            m_splitedPoint = this.PointAt(_paramlength);

            this.SplitBy(m_splitedPoint, out _lowerCurve, out _upperCurve);
            return true;
        }

        /// <summary>
        /// Method to split curve at exact length.
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="splitLength"></param>
        /// <param name="paramU"></param>
        private void SplitCurveAtExactLength(ref Point3D pt, double splitLength, ref double paramU)
        {
        }

        /// <summary>
        /// method to get the closest point on the specific segment
        /// </summary>
        /// <param name="Pt"></param>
        /// <param name="t"></param>
        /// <returns></returns>
        public bool GetClosestPoint(Point3D Pt, out double t)
        {
            // With arcs or splines present and a cached NURBS form, the projection runs on that
            // form; otherwise it runs on the composite directly. t belongs to whichever curve
            // answered.
            if (this.NurbsForm != null)
            {
                if (this.CurveList.Any(p => p is Arc || p is Curve))
                {
                    return this.NurbsForm.ClosestPointTo(Pt, out t);
                }
            }
            return this.ClosestPointTo(Pt, out t);
        }

        /// <summary>
        /// this method opens the confirmation dialog box when modifcation of ME inputs leads to change in section geometry,
        /// label positions for stiffeners/fieldarray.
        /// </summary>
        /// <param name="_sTitle"></param>
        /// <param name="_sContent"></param>
        /// <returns></returns>
        private bool OnRaiseConfirmation(string _sTitle, string _sContent)
        {
            // Returns true only when the dialog returns true; false or null count as No.
            bool _bIsYesClicked = false;
            if (m_dialogservice.IsConfirmed(_sTitle, _sContent, MessageBoxButton.YesNo) == true)
            {
                _bIsYesClicked = true;
                return _bIsYesClicked;
            }
            {
                return _bIsYesClicked;
            }
        }

        /// <summary>
        /// this method opens the alert dialogbox when an information need to be passed to user
        /// </summary>
        /// <param name="_sTitle"></param>
        /// <param name="_sContent"></param>
        /// <returns></returns>
        private bool OnRaiseNotification(string _sTitle, string _sContent)
        {
            bool _bIsOkClicked = false;
            // Shows an information message and returns false whatever the user does.
            m_dialogservice.ShowMessage(_sTitle, _sContent, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            return _bIsOkClicked;
        }

        #endregion

    }
}
