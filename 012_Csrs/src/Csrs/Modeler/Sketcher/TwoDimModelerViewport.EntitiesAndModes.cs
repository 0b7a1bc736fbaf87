/*
 * Rebuilds and edits a 2D cross-section sketch inside an Eyeshot viewport, and switches the
 * viewport's interaction, selection and display modes. SetEyeShotEntities turns serialized byte
 * arrays back into entities through ByteArrayToObject, adds them to the viewport, and files nodes,
 * geometries and strakes into the dictionaries of m_section. ObjectToByteArray and
 * ByteArrayToObject are a JSON pair that write and read type names, and EntityTypeBinder decides
 * which assemblies those names may come from. The ISketcher edge methods keep
 * m_section.SegmentsList keyed by edge id, and UpdateGeometry rebuilds a geometry's curves from
 * that dictionary. Most mode and display changes finish by raising the zooming event with false.
 */
using System;
using Csrs.Modeler.Utilities;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Csrs.Common.CommonEntities;
using Csrs.Common.EventAggregator;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Geometry;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Ruler;
using Csrs.Modeler.Structures;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Microsoft.Practices.Prism.PubSubEvents;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Csrs.Common.CommonEntities.Enumeration;
using Arc = devDept.Eyeshot.Entities.Arc;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Interaction logic for TwoDimModelerViewport.xaml
    /// </summary>
    public partial class TwoDimModelerViewport : System.Windows.Controls.UserControl, IKernel, ILongAssessmentGraphics, ISketcher, IRulerHost
    {
        #region Eyeshot drawing entities methods

        #region Public methods

        /// <summary>
        /// Does nothing but refresh the view when obj is null. Otherwise element i of
        /// EntityObjectCollection is read as a byte array and decoded with the type at index i of
        /// EntityTypeCollection, so the two collections must be aligned and equal in length.
        /// </summary>
        public void SetEyeShotEntities(EyeShotSerializer obj)
        {
            // Every object is decoded first and kept in order, and only then registered, in a
            // second pass over this list.
            var entityCollection = new List<object>();

            // strake dictionary
            var lstrakesdic = new Dictionary<int, List<LongStrake>>();
            // Strakes are grouped in runs of consecutive entities that share a StrakeId.
            // lstrakesList holds the current run, and a lstrakeid of 0 means no run has started
            // yet.
            var lstrakesList = new List<LongStrake>();
            int lstrakeid = 0;

            if (obj != null)
            {
                for (int i = 0; i < obj.EntityObjectCollection.Count; i++)
                {
                    // A slot that is not a byte[] reaches ByteArrayToObject as null.
                    entityCollection.Add(ByteArrayToObject(obj.EntityObjectCollection[i] as byte[], obj.EntityTypeCollection[i]));
                }
                foreach (var entity in entityCollection)
                {
                    ((ViewportLayout)m_modeler2dView).Entities.Add((Entity)entity);
                    // Every entity type is read through reflection and must expose an EntityData
                    // property. The value is handled as a JToken, and its integer case is
                    // normalised next.
                    var data = entity.GetType().
                        GetProperty("EntityData").
                        GetValue(entity, null) as JToken;
                    // An integer token is written back as a plain int, so the Convert.ToInt32 and
                    // (int) casts below get a number rather than a token.
                    if (data.Type == JTokenType.Integer)
                    {
                        entity.GetType().
                            GetProperty("EntityData").
                            SetValue(entity, ((IEnumerable<JToken>)data).Value<int>(), null);
                    }

                    if (entity is CsrsPoint)
                    {
                        // Points are keyed in the section's node list by their integer EntityData.
                        m_section.NodeList.Add(Convert.ToInt32((entity as CsrsPoint).EntityData), entity as CsrsPoint);
                    }

                    if (entity is ModelGeometry)
                    {
                        var modelGeom = entity as ModelGeometry;
                        // Every curve of the geometry is stamped with the same integer, the one
                        // taken from the geometry's own EntityData token, so curves carry their
                        // parent geometry's id.
                        for (var j = 0; j < modelGeom.CurveList.Count; j++)
                        {
                            modelGeom.CurveList[j].GetType().
                                GetProperty("EntityData").
                                SetValue(
                                modelGeom.CurveList[j],
                                ((IEnumerable<JToken>)data).Value<int>(),
                                null);
                        }
                        // The geometry is registered under its id, after EntityData was converted
                        // to int above.
                        m_section.m_geomList.Add((int)(modelGeom as Entity).EntityData, modelGeom);
                    }

                    // add the geometry into a dictionary so that we can get added later once we get the id
                    if (entity is LongStrake lstrake)
                    {
                        // An empty list is created the first time an id is seen. Each id therefore
                        // has an entry, even when no run is ever stored for it.
                        if (!lstrakesdic.ContainsKey(lstrake.StrakeId))
                        {
                            lstrakesdic.Add(lstrake.StrakeId, new List<LongStrake>());
                        }

                        // When the id changes, the finished run replaces the dictionary entry of
                        // the previous id. For ids 5,5,7, entry 5 gets both strakes once 7
                        // appears. For 5,7,5, the last run overwrites entry 5, so it ends with one
                        // strake.
                        if (lstrakeid != lstrake.StrakeId)
                        {
                            // Id 0 doubles as the no-run marker. Strakes with StrakeId 0 never
                            // store their run, and entry 0 stays an empty list.
                            if (lstrakeid != 0)
                            {
                                lstrakesdic[lstrakeid] = lstrakesList;
                            }

                            lstrakesList = new List<LongStrake>();
                            lstrakeid = lstrake.StrakeId;
                        }

                        if (lstrake != null)
                        {
                            lstrakesList.Add(lstrake);
                        }
                    }
                }

                // Stores the run still open when the loop ends, for example the single strake of
                // id 7 in the 5,5,7 case.
                if (lstrakeid != 0)
                {
                    lstrakesdic[lstrakeid] = lstrakesList;
                }

                // The section's whole strake dictionary is replaced, not merged.
                m_section.LongStrakeList = lstrakesdic;
            }

            // The refresh runs whether or not any entities were loaded.
            m_modeler2dView.Refresh();
        }

        /// <summary>
        /// Serializes to JSON and writes a type name on every object so the concrete entity types
        /// can be rebuilt. Null members are left out. StreamWriter encodes the text as UTF-8 by
        /// default.
        /// </summary>
        public byte[] ObjectToByteArray(object _Object)
        {
            var _MemoryStream = new MemoryStream();
            var _JsonSerializer = new JsonSerializer
            {
                NullValueHandling = NullValueHandling.Ignore,
                TypeNameHandling = TypeNameHandling.All
            };
            // Disposing the writers flushes the text into the MemoryStream. ToArray is called
            // after they are closed, which MemoryStream still allows.
            using (var _StreamWriter = new StreamWriter(_MemoryStream))
            {
                using (JsonWriter _JsonWriter = new JsonTextWriter(_StreamWriter))
                {
                    _JsonSerializer.Serialize(_JsonWriter, _Object);
                }
            }

            return _MemoryStream.ToArray();
        }

        /// <summary>
        /// Reads the bytes written by ObjectToByteArray. objectType is the expected root type, and
        /// the embedded type names are resolved through EntityTypeBinder.
        /// </summary>
        public object ByteArrayToObject(byte[] _ByteArray, Type objectType)
        {
            var _MemoryStream = new MemoryStream(_ByteArray);
            var _JsonSerializer = new JsonSerializer()
            {
                NullValueHandling = NullValueHandling.Ignore,
                TypeNameHandling = TypeNameHandling.All,
                Binder = new EntityTypeBinder()
            };
            // PlaneJsonConverter is added to the serializer's converters for this deserialization.
            var converter = new PlaneJsonConverter();
            _JsonSerializer.Converters.Add(converter);
            JsonReader _JsonReader = new JsonTextReader(new StreamReader(_MemoryStream));
            return _JsonSerializer.Deserialize(_JsonReader, objectType);
        }

        /// <summary>
        /// Specialises ProgramTypesBinder only by overriding which assembly names it admits.
        /// </summary>
        private sealed class EntityTypeBinder : Csrs.Common.Services.ProgramTypesBinder
        {
            protected override bool AdmitsAssembly(string asm)
            {
                // Uses ordinal prefix checks for names starting with Csrs or devDept, and an exact
                // match for System.Drawing. No other assembly name is admitted.
                return asm.StartsWith("Csrs", StringComparison.Ordinal) || asm.StartsWith("devDept", StringComparison.Ordinal) || asm == "System.Drawing";
            }
        }

        #endregion Public methods

        #endregion Eyeshot drawing entities methods

        #region ISketcher methods

        /// <summary>
        /// Returns false without changing anything when there is no section, the edge id is 0,
        /// fewer than two node ids are given, or any node id repeats. Otherwise it builds the edge,
        /// tags it with edgeID and stores it under that id, replacing any existing edge.
        /// </summary>
        bool ISketcher.CreateEdgeInGlobalList(ConnectionType connectionType, int edgeID, List<int> nodeIDs, double? radius)
        {
            bool bRet = false;

            // m_section is null
            if (m_section == null)
            {
                return bRet;
            }

            // edge id is 0
            if (edgeID == 0)
            {
                return bRet;
            }

            // nodeids does not have 2 nodes
            if (nodeIDs == null || nodeIDs.Count < 2)
            {
                return bRet;
            }

            // nodeids has duplicate ids
            var idList = nodeIDs.Distinct().ToList();
            if (idList.Count != nodeIDs.Count)
            {
                return bRet;
            }

            Entity entity = null;

            // check if we already have this edge
            Entity existingEntity = null;

            bool? isSemiCircleArc = null;

            // The semi-circle flag is filled only when editing a fillet that already exists as an
            // Arc. In every other case null reaches AddFillet.
            if (m_section.SegmentsList.TryGetValue(edgeID, out existingEntity))
            {
                // check if it is a semi circle so that we can preserve it for the case of a fillet edit
                if (connectionType == ConnectionType.Fillet && radius != null)
                {
                    if (existingEntity is Arc existingArc)
                    {
                        isSemiCircleArc = ModelerUtilities.ArePointsOfSemiCircleArc(
                            existingArc.StartPoint,
                            existingArc.MidPoint,
                            existingArc.EndPoint);
                    }
                }
            }

            // Line and Fillet use only the first and last ids. For nodeIDs [3, 8, 5], a line runs
            // from 3 to 5 and node 8 is ignored. Polyline passes every id to CreateSpline.
            var start = idList.First();
            var end = idList.Last();

            switch (connectionType)
            {
                case ConnectionType.Fillet:
                    // A fillet without a radius creates nothing, so the method returns false.
                    if (radius != null)
                    {
                        entity = m_section.AddFillet(start, end, (double)radius, isSemiCircleArc);
                    }

                    break;

                case ConnectionType.Line:
                    entity = m_section.CreateLine(start, end);
                    break;

                case ConnectionType.Polyline:
                    entity = m_section.CreateSpline(idList);
                    break;

                default:
                    break;
            }

            // Success depends only on whether the section returned an entity. A connection type
            // not handled above also yields false.
            bRet = (entity != null);

            if (bRet)
            {
                entity.EntityData = edgeID;
                // Overwriting through the indexer when the id already exists keeps Add from being
                // called with a duplicate key.
                if (existingEntity != null)
                {
                    m_section.SegmentsList[edgeID] = entity;
                }
                else
                {
                    m_section.SegmentsList.Add(edgeID, entity);
                }
            }

            return bRet;
        }

        /// <summary>
        /// Returns false when there is no section, no edges are given, or the geometry is not
        /// found. Edge ids missing from SegmentsList are dropped silently. Every entity that is
        /// found must be an ICurve, or the Cast fails.
        /// </summary>
        bool ISketcher.UpdateGeometry(int geomID, List<int> geomEdges)
        {
            bool bRet = false;

            // m_section is null
            if (m_section == null)
            {
                return bRet;
            }

            // no edges
            if (geomEdges == null || geomEdges.Count < 1)
            {
                return bRet;
            }

            var geom = m_section.GetGeometry(geomID);
            if (geom == null)
            {
                return bRet;
            }

            // get all the edges
            var curveList = geomEdges
                .Where(edgeId => m_section.SegmentsList.ContainsKey(edgeId))
                .Select(edgeId => m_section.SegmentsList[edgeId]).Cast<ICurve>().ToList();

            // Get the current unit system mode and set it to metric mode before proceeding with the update action
            bool isMetric = (bool)geom.IsMetric;
            geom.IsMetric = false;
            geom.IsMetricMode = true;

            // update geom if it is closed
            if ((bool)geom.IsClosed)
            {
                geom.CurveList.Clear();
                geom.CurveList.AddRange(curveList);
                // Regenerates before the update event is raised, so listeners see the new curves.
                geom.Regenerate(true);
                (this).RaisePanelStiffenerUpdateEvent(geomID);

                bRet = true;
            }

            // Finally Set the unit mode back to the correct value
            geom.IsMetric = isMetric;

            return bRet;
        }

        /// <summary>
        /// The arrow-removal event is raised before removal, even when the edge id is absent. A
        /// null geomID is sent as 0. Returns whether the dictionary held the key.
        /// </summary>
        bool ISketcher.DeleteEdgeFromGlobalList(int edgeID, int? geomID)
        {
            // m_section is null
            if (m_section == null)
            {
                return false;
            }

            // dictionary is null
            if (m_section.SegmentsList == null)
            {
                return false;
            }

            // raise the edge geometry vertical arrow removing notifier. This notification will be received by the Panel/Stiffener Vertical Arrow Manage: which removes the list of vertical arrows from the edge.
            this.RaisePanelStiffenerArrowPointsRemoveEvent(edgeID, geomID != null ? (int)geomID : 0);

            // go ahead and delete it
            bool retVal = m_section.SegmentsList.Remove(edgeID);

            return retVal;
        }

        /// <summary>
        /// Removes the value edgeID from the geometry's NodeList. Returns false when there is no
        /// section or geometry, or when the value is not in the list.
        /// </summary>
        bool ISketcher.RemoveEdgeFromGeometryNodeList(int edgeID, int geomID)
        {
            // m_section is null
            if (m_section == null)
            {
                return false;
            }

            var geom = m_section.GetGeometry(geomID);
            if (geom == null)
            {
                return false;
            }

            return geom.NodeList.Remove(edgeID);
        }

        /// <summary>
        /// The moulded sizes go into ModelerUtilities before the view is set up. The grid spans
        /// plus and minus breadth in Y and plus and minus depth in Z, with X at 0. Breadth 20 and
        /// depth 12 give (0,-20,-12) to (0,20,12).
        /// </summary>
        void ISketcher.InitSketcher(double mouldedBreadth, double mouldedDepth)
        {
            ModelerUtilities.MouldedBreadth = mouldedBreadth;
            ModelerUtilities.MouldedDepth = mouldedDepth;

            // attach the entity methods to the delegates in the event data: to update the vertical arrows for panel/stiffener
            m_modeler2dView.InitSketcher();

            // naming convention: the section plane is YZ
            m_modeler2dView.Grid.Min = new devDept.Geometry.Point3D(0, -mouldedBreadth, -mouldedDepth);
            m_modeler2dView.Grid.Max = new devDept.Geometry.Point3D(0, mouldedBreadth, mouldedDepth);

            m_modeler2dView.SelectionColor = Color.Red;
        }

        /// <summary>
        /// The geometry's load point lists are replaced outright. An unknown geomID is ignored.
        /// m_section must not be null here, because it is not checked.
        /// </summary>
        void ISketcher.AddVerticalArrow(
            List<Dictionary<DeckLoadType, List<Csrs.DataModel.Entities.Point3D>>> points,
            List<int> highlightedLoadPointsIndex,
            int geomID)
        {
            var geomToBeUpdated = m_section.GetGeometry(geomID);
            if (geomToBeUpdated != null)
            {
                geomToBeUpdated.LoadPoints = points;
                geomToBeUpdated.HighlightedLoadPointsIndex = highlightedLoadPointsIndex;
            }
        }

        /// <summary>
        /// Reads the node-change event data once, so Select and FitAll can pick a cursor for a
        /// pending Y or Z intersection node. Each named mode calls ExecuteCommand. An unknown
        /// string only switches to pick selection.
        /// </summary>
        private void SetMode(string eMode)
        {
            NodeOperationEventArgs _yMoveOperationEvent = NodeChangeOperation.GetEventArgs(true);

            switch (eMode)
            {
                case "Zoom":
                    System.Windows.Input.Mouse.OverrideCursor = null;
                    m_modeler2dView.ActionMode = actionType.Zoom;
                    this.ExecuteCommand();
                    break;

                case "ZoomByArea":
                    System.Windows.Input.Mouse.OverrideCursor = null;
                    m_modeler2dView.ActionMode = actionType.ZoomWindow;
                    this.ExecuteCommand();
                    break;

                case "FitAll":
                    // FitAll keeps the previous action mode: it assigns the saved mode back after
                    // ZoomFit. When that mode was pick selection, it instead restores the
                    // intersection cursor for a pending Y or Z node.
                    var oldMode = m_modeler2dView.ActionMode;
                    System.Windows.Input.Mouse.OverrideCursor = null;
                    m_modeler2dView.ZoomFit();

                    if (oldMode == actionType.SelectByPick)
                    {
                        if ((_yMoveOperationEvent.Data != null) && ((_yMoveOperationEvent.Data.NodeType.Value == NodeType.YIntersection) || (_yMoveOperationEvent.Data.NodeType.Value == NodeType.ZIntersection)))
                        {
                            System.Windows.Input.Mouse.OverrideCursor = (this as ISketcher).GetWICursor(_yMoveOperationEvent.Data.NodeType.Value);
                        }
                    }
                    else
                    {
                        m_modeler2dView.ActionMode = oldMode;
                    }

                    this.ExecuteCommand();

                    break;

                case "Select":
                    m_modeler2dView.ActionMode = actionType.SelectByPick;

                    // set the cursor for the node type
                    if (_yMoveOperationEvent.Data != null)
                    {
                        // NodeType is read with .Value, so any pending data must carry a node
                        // type.
                        System.Windows.Input.Mouse.OverrideCursor = (this as ISketcher).GetWICursor(_yMoveOperationEvent.Data.NodeType.Value);
                    }
                    this.ExecuteCommand();
                    break;

                case "Pan":
                    System.Windows.Input.Mouse.OverrideCursor = null;
                    m_modeler2dView.ActionMode = actionType.Pan;

                    // set the pan cursor here
                    var cursorPath = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Cursors\\PanCursor.cur";
                    m_modeler2dView.Cursor = new System.Windows.Forms.Cursor(cursorPath);
                    this.ExecuteCommand();
                    break;

                default:
                    m_modeler2dView.ActionMode = actionType.SelectByPick;
                    break;
            }

            // Raised after every mode string, including unknown ones.
            this.RaiseIsZoomingInEvent(false);
        }

        /// <summary>
        /// Clears the WPF override cursor as a side effect before returning. Callers then assign
        /// the result as the new override. Inline gets the arrow cursor, the two intersection types
        /// load .cur files beside the executable, and any other type returns null.
        /// </summary>
        System.Windows.Input.Cursor ISketcher.GetWICursor(NodeType type)
        {
            System.Windows.Input.Mouse.OverrideCursor = null;
            switch (type)
            {
                case NodeType.Inline:
                    return System.Windows.Input.Cursors.Arrow;
                case NodeType.YIntersection:
                    return new System.Windows.Input.Cursor(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Cursors\\YIntersection.cur");
                case NodeType.ZIntersection:
                    return new System.Windows.Input.Cursor(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) + "\\Cursors\\ZIntersection.cur");
                default:
                    return null;
            }
        }

        /// <summary>
        /// Sets the interaction mode directly. Unlike the string overload, it calls no
        /// ExecuteCommand.
        /// </summary>
        void ISketcher.SetMode(EMode eMode)
        {
            m_modeler2dView.InteractionMode = eMode;
            this.RaiseIsZoomingInEvent(false);
        }

        EMode ISketcher.GetMode()
        {
            return m_modeler2dView.InteractionMode;
        }

        void ISketcher.SetDrawMode(EDrawMode eDrawMode)
        {
            m_modeler2dView.SetDrawMode(eDrawMode);
        }

        EDrawMode ISketcher.GetDrawMode()
        {
            return m_modeler2dView.GetDrawMode();
        }

        /// <summary>
        /// Applies the mode in a fixed order: first the view, then the change event, then the pick
        /// list is cleared, and only then is the pick analyser's matching mode set. Enum values not
        /// listed get only these common steps.
        /// </summary>
        void ISketcher.SetSelectionMode(SelectionModeType selectionModeType)
        {
            // need to set this explicitly
            m_modeler2dView.SetSelectionMode(selectionModeType);
            RaiseSelectionModeChangeEvent(selectionModeType);
            m_pickAnalyser.ClearPickList();

            switch (selectionModeType)
            {
                case SelectionModeType.Node:
                    m_pickAnalyser.SetNodeSelectionMode();
                    break;

                case SelectionModeType.GeometryMode:
                    m_pickAnalyser.SetGeometrySelectionMode();
                    break;

                case SelectionModeType.StrakeMode:
                    m_pickAnalyser.SetStrakeSelectionMode();
                    break;

                case SelectionModeType.StiffenerMode:
                    m_pickAnalyser.SetStiffenerSelectionMode();
                    break;

                case SelectionModeType.EppMode:
                    m_pickAnalyser.SetEPPSelectionMode();
                    break;

                case SelectionModeType.SpaceMode:
                    m_pickAnalyser.SetSpaceSelectionMode();
                    break;

                // None also clears the selection, reports selected geometry 0, hides dock panels
                // and hides the geometry node layer when it exists.
                case SelectionModeType.None:
                    m_modeler2dView.SetSelectionMode(SelectionModeType.None);
                    m_pickAnalyser.ClearSelection();
                    m_pickAnalyser.ClearPickList();
                    RaiseSelectedGeometryChangeEvent(0);
                    (this).HideDockPanels(true, false, false, false, false, false, false);

                    if (m_geomNodeLayer != null)
                    {
                        m_geomNodeLayer.Visible = false;
                    }

                    break;
            }

            // clean the sections to hide leaders while we are in node mode
            if (m_section != null)
            {
                // Refreshed after every selection mode change, not only for node mode.
                m_section.RefreshSpaceBoundaryLeaderNodes();
            }

            // no mouse down so that we are not zooming
            (this).RaiseIsZoomingInEvent(false);
        }

        /// <summary>
        /// With a secID, the section is looked up in m_sectionList. An unknown secID leaves section
        /// null and returns, with no fallback to m_section. Without a secID, m_section is used.
        /// </summary>
        void ISketcher.AddGeometry(int geomId, int? secID, bool isspaceboundary)
        {
            var section = m_section;
            if (secID != null)
            {
                m_sectionList.TryGetValue((int)secID, out section);
            }

            if (section == null)
            {
                return;
            }

            // The new geometry replaces m_selectedGeometry and carries its id in EntityData.
            m_selectedGeometry = new ModelGeometry(geomId, m_modeler2dView, section, isspaceboundary);
            m_selectedGeometry.EntityData = geomId;

            section.RefreshSpaceBoundaryLeaderNodes();
            // The geometry is placed on the geometry layer before the section creates it.
            m_selectedGeometry.LayerIndex = m_modeler2dView.Layers.IndexOf(m_geometryLayer);
            section.CreateGeometry(m_selectedGeometry);

            // attach the entity methods to the delegates in the event data: to update the vertical arrows for panel/stiffener
            m_selectedGeometry.RaiseGeometryModifyingEvent += new ModelGeometry.ModifyingDelegate(this.SelectedGeometry_RaiseGeometryModifyingEvent);
            m_selectedGeometry.RaiseGeometryModifiedEvent += new ModelGeometry.ModifiedDelegate(this.SelectedGeometry_RaiseGeometryModifiedEvent);

            // force the new geometry to be picked
            if (!isspaceboundary)
            {
                // Setting 0 first makes geomId a new value for the pick analyser, even when the
                // same id was already selected. Space boundaries are never picked here.
                m_pickAnalyser.SelectedGeometry = 0;
                m_pickAnalyser.SelectedGeometry = geomId;
            }
        }

        void ISketcher.SetSolidBackGroundColor(System.Drawing.Color bgColor)
        {
            this.Set3DViewportBackgroundSolidColor(bgColor);
        }

        void ISketcher.SetDefaultDrawingColor(System.Drawing.Color fgColor)
        {
            this.Set3DViewportDefaultDrawingColor(fgColor);
        }

        //Function to set viewport visibility status eg. show/hide grid, show/hide axes etc.
        private void SetViewportParameters(ViewportActionEventArgs args)
        {
            // Any action string not listed here is treated as a display-mode request and shows IDs
            // for args.ViewPortMode. HideShowStarBoardSide hides the starboard side.
            switch (args.ViewPortAction)
            {
                case "HideAxes":
                    (this as ISketcher).ShowAxes(false);
                    break;
                case "ShowAxes":
                    (this as ISketcher).ShowAxes(true);
                    break;
                case "HideGrid":
                    (this as ISketcher).ShowGrid(false);
                    break;
                case "ShowGrid":
                    (this as ISketcher).ShowGrid(true);
                    break;
                case "HideOrigin":
                    (this as ISketcher).ShowOrigin(false);
                    break;
                case "ShowOrigin":
                    (this as ISketcher).ShowOrigin(true);
                    break;
                case "HideRuler":
                    (this as ISketcher).ShowRuler(false);
                    break;
                case "ShowRuler":
                    (this as ISketcher).ShowRuler(true);
                    break;
                case "HideShowStarBoardSide":
                    (this as ISketcher).ShowStarBoardSide(false);
                    break;
                case "ShowStarBoardSide":
                    (this as ISketcher).ShowStarBoardSide(true);
                    break;
                default:
                    this.ShowIDs(args.ViewPortMode, true);
                    break;
            }

            this.RaiseIsZoomingInEvent(false);
        }

        //Function to show/hide node IDs
        private void ShowIDs(DisplayModes mode, bool bShow = true)
        {
            // Does nothing when either the view or the section is missing. IDs are shown for the
            // geometry id held statically in SectionGeometry.SelectedGeometryID.
            if (m_modeler2dView == null || m_section == null)
            {
                return;
            }

            m_section.ShowEntityIDs(mode, SectionGeometry.SelectedGeometryID, bShow);
        }

        //Function to show/hide axes
        void ISketcher.ShowAxes(bool visble)
        {
            // Each show or hide toggle refreshes the view so the change appears at once.
            m_modeler2dView.CoordinateSystemIcon.Visible = visble;
            m_modeler2dView.Refresh();
        }

        bool ISketcher.IsAxesVisible()
        {
            return m_modeler2dView.CoordinateSystemIcon.Visible;
        }

        //Function to show/hide origin
        void ISketcher.ShowOrigin(bool visible)
        {
            m_modeler2dView.OriginSymbol.Visible = visible;
            m_modeler2dView.Refresh();
        }

        /// <summary>
        /// Collapsed rulers take up no layout space. UpdateLayout applies the new sizes before the
        /// viewport refresh, and the WinForms host is then invalidated so it repaints.
        /// </summary>
        void ISketcher.ShowRuler(bool visible)
        {
            if (visible == false)
            {
                hruler.Visibility = System.Windows.Visibility.Collapsed;
                vruler.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                hruler.Visibility = System.Windows.Visibility.Visible;
                vruler.Visibility = System.Windows.Visibility.Visible;
            }

            this.UpdateLayout();
            m_modeler2dView.Refresh();
            this.winFormHost.InvalidateVisual();
        }

        void ISketcher.ShowStarBoardSide(bool visible)
        {
            // The flag is set on the Modeler2DView type, not on the m_modeler2dView instance.
            Modeler2DView.StBDVisibility = visible;
            m_modeler2dView.Refresh();
        }

        #endregion ISketcher methods
    }
}
