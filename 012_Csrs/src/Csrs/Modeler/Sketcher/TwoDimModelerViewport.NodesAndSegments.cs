/*
 * Implements the ISketcher side of the 2D sketch viewport. View toggles (origin, grid, toolbar,
 * zoom, vertices, display mode) go to m_modeler2dView, and node, segment, geometry and strake
 * edits go to m_section. m_section.SegmentsList is kept keyed by segment id, with each entity's
 * EntityData holding that same id. New line, arc, spline and fillet segments are attached to
 * m_selectedGeometry, so SelectGeometry must name an existing geometry before those calls. Most
 * edits end with ShowHidePlate and/or UpdateSketcher to redraw, and mode switches first clear
 * m_pickAnalyser's selection.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Interfaces;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using Microsoft.Practices.Unity;
using System;
using Csrs.Common;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Constants;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;
using Arc = devDept.Eyeshot.Entities.Arc;

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimModelerViewport : IKernel, ILongAssessmentGraphics , ISketcher
    {
        #region ISketcher interface methods

        bool ISketcher.IsOriginVisible()
        {
            return m_modeler2dView.OriginSymbol.Visible;
        }

        void ISketcher.ShowGrid(bool visible)
        {
            m_modeler2dView.Grid.Visible = visible;
            // Refresh redraws the view so the toggle shows at once, where IsGridVisible only reads
            // the flag.
            m_modeler2dView.Refresh();
        }
        bool ISketcher.IsGridVisible()
        {
            return m_modeler2dView.Grid.Visible;
        }
        void ISketcher.ShowToolBar(bool visible)
        {
            m_modeler2dView.ToolBar.Visible = visible;
            m_modeler2dView.Refresh();
        }
        bool ISketcher.IsToolBarVisible()
        {
            return m_modeler2dView.ToolBar.Visible;
        }
        void ISketcher.ZoomToFit()
        {
            m_modeler2dView.ZoomFit();
            m_modeler2dView.Refresh();
        }
        void ISketcher.SetZoom(double zoomFactor)
        {
            // Writes the camera zoom factor directly instead of fitting to the model, then
            // redraws.
            m_modeler2dView.Camera.ZoomFactor = zoomFactor;
            m_modeler2dView.Refresh();
        }
        /// <summary>
        /// Zoom to fit
        /// </summary>
        private void SetZoomToFit()
        {
            m_modeler2dView.ZoomFit();
            m_modeler2dView.Refresh();
        }
        bool ISketcher.VerticesVisible
        {
            get
            {
                return m_modeler2dView.ShowVertices;
            }
            set
            {
                m_modeler2dView.ShowVertices = value;
            }
        }

        void ISketcher.SetSelectedStiffenerTab(StiffenerSelection _eStiffSelection)
        {
            // With no pick analyser, the stiffener tab choice is dropped without error.
            if (m_pickAnalyser != null)
                m_pickAnalyser.SetSelectedStiffenerTab(_eStiffSelection);
        }

        int ISketcher.SelectGeometry
        {
            get
            {
                return m_selectedGeomID;
            }
            set
            {
                // Setter order matters: store the id, unmark the old geometry, resolve the new
                // one, tell the pick analyser, then zoom to fit. An unknown id leaves
                // m_selectedGeometry as whatever GetGeometry returns for it, and the Create*ByNode
                // methods then add segments to that value.
                m_selectedGeomID = value;

                // Unmarks the previously selected geometry before the reference is replaced, since
                // afterwards it can no longer be reached here.
                if (m_selectedGeometry != null)
                    m_selectedGeometry.SetSelected(false);

                m_selectedGeometry = m_section.GetGeometry(value);

                m_pickAnalyser.SelectGeometry(value);
                SetZoomToFit();

            }
        }

        void ISketcher.CreateNode(int index, double[] coordinates)
        {
            // Only the first point from the coordinate array is used, and the node index is stored
            // in EntityData so the entity carries its own id.
            CsrsPoint nodePoint = new CsrsPoint(devDept.Geometry.Utility.DoublesToPointArray3D(coordinates)[0], 5) { EntityData = index };
            m_section.CreatNode(index, nodePoint, true);
            // The layer index is assigned after the section has taken the node, and the sketch is
            // then redrawn.
            nodePoint.LayerIndex = m_modeler2dView.Layers.IndexOf(m_geomNodeLayer);
            ((ISketcher)this).UpdateSketcher(false);
        }

        bool ISketcher.UpdateNode(double[] coordinates, int nodeIndex)
        {
            Point3D[] _Points = devDept.Geometry.Utility.DoublesToPointArray3D(coordinates);
            bool bAreaProp = false;
            // Empty input, a missing section or an unknown node id skip the update and return
            // false, leaving coordinates untouched.
            if (_Points != null && _Points.Count() > 0 && m_section != null && m_section.NodeList.ContainsKey(nodeIndex))
            {
                bAreaProp = m_section.UpdateNode(_Points[0], nodeIndex);

                // When the section rejects the move, the caller's array is overwritten with the
                // node's stored position. For example, {0, 1.2, 3.4} sent for node 7 comes back as
                // node 7's current coordinates.
                if (!bAreaProp)
                {
                    double[] pos = m_section.NodeList[nodeIndex].Position.ToArray();

                    // Assumes coordinates holds at least three values (X, Y, Z).
                    coordinates[0] = pos[0];
                    coordinates[1] = pos[1];
                    coordinates[2] = pos[2];
                }
                else
                    ShowHidePlate();
            }


            return bAreaProp;
        }

        void ISketcher.UpdateLine(int geometryID, int segmentId)
        {
            // Ids of zero or less skip the geometry update, but plates and the sketch are still
            // refreshed.
            if (segmentId > 0 && geometryID > 0)
            {
                ModelGeometry geometry = m_section.GetGeometry(geometryID);

                if (geometry != null)
                    geometry.UpdateLine(segmentId, m_section.NodeList, m_section.SegmentsList);
            }

            ShowHidePlate();
            ((ISketcher)this).UpdateSketcher(false);
        }

        void ISketcher.UpdateArcRadius(double radius, int segmentId)
        {
            // A radius of zero or less, or a non-positive segment id, does nothing, not even a
            // redraw. The arc is looked up in m_selectedGeometry rather than by a geometry id.
            if (radius > 0.0 && segmentId > 0)
            {
                bool bResult = false;
                m_selectedGeometry.UpdateArc(segmentId, radius, m_section.NodeList, m_section.SegmentsList, ref bResult);
                m_selectedGeometry.RegenMode = regenType.CompileOnly;
                ShowHidePlate();
                ((ISketcher)this).UpdateSketcher(false);
            }

        }

        void ISketcher.UpdateSpline(int geometryID, int segmentID)
        {
            // Unlike UpdateLine, this neither refreshes plates nor redraws the sketch.
            if (m_section == null)
                return;

            ModelGeometry geometry = m_section.GetGeometry(geometryID);

            if (geometry == null)
                return;

            geometry.UpdateSpline(segmentID, m_section.NodeList, m_section.SegmentsList);

        }

        void ISketcher.CreateLineByNode(int startNodeId, int endNodeId, int segmentId)
        {
            Line line = m_section.CreateLine(startNodeId, endNodeId);
            line.EntityData = segmentId;

            // Insert-or-replace keeps one entity per segment id, because Dictionary.Add would
            // throw ArgumentException on an existing key.
            if (!m_section.SegmentsList.ContainsKey(segmentId))
                m_section.SegmentsList.Add(segmentId, line);
            else
                m_section.SegmentsList[segmentId] = line;

            // The new line becomes the current edge before it is attached to the selected
            // geometry.
            m_selectedEdge = line;

            m_selectedGeometry.AddLineSegment(line, startNodeId, endNodeId);

            ShowHidePlate();
        }

        void ISketcher.CreateArcByNode(int startNodeId, int endNodeId, double radius, int segmentId)
        {

            Arc arc = m_section.CreateArc(startNodeId, endNodeId, radius);
            // If the section cannot build the arc (null), nothing is stored or attached.
            if (arc != null)
            {
                arc.EntityData = segmentId;

                m_selectedEdge = arc;

                if (!m_section.SegmentsList.ContainsKey(segmentId))
                    m_section.SegmentsList.Add(segmentId, arc);
                else
                    m_section.SegmentsList[segmentId] = arc;


                m_selectedGeometry.AddArcSegment(arc, startNodeId, endNodeId);

                ShowHidePlate();
            }

        }

        void ISketcher.CreatSplineByNodes(List<int> nodeIdList, int segmentId)
        {
            // The spline runs through all nodes in nodeIdList in list order, and a null curve
            // leaves everything unchanged.
            Curve curve = m_section.CreateSpline(nodeIdList);
            if (curve != null)
            {
                curve.EntityData = segmentId;

                m_selectedEdge = curve;

                if (!m_section.SegmentsList.ContainsKey(segmentId))
                    m_section.SegmentsList.Add(segmentId, curve);
                else
                    m_section.SegmentsList[segmentId] = curve;


                m_selectedGeometry.AddSplineSegment(curve, nodeIdList);
                ShowHidePlate();
            }

        }

        void ISketcher.CreateFilletByNode(int startNodeId, int endNodeId, double radius, int segmentId,int previousNodeId)
        {
            Arc arc = m_section.CreateArc(startNodeId, endNodeId, radius);
            if (arc != null)
            {
                arc.EntityData = segmentId;

                m_selectedEdge = arc;

               // Plain Add is used, so segmentId must not yet be in SegmentsList, otherwise
               // ArgumentException is thrown.
               m_section.SegmentsList.Add(segmentId, arc);

                // previousNodeId is passed on so the geometry can place the fillet relative to the
                // preceding node.
                m_selectedGeometry.AddFilletSegment(arc, startNodeId, endNodeId, previousNodeId);
                ShowHidePlate();
            }
        }

       bool ISketcher.GetSplitNodes(int geometryID, int splitNodeID, out List<int> lowerNodes, out List<int> upperNodes)
        {
            // Both out lists start as null, so every failure path reports null lists.
            lowerNodes = upperNodes = null;
            try
            {
                var geometry = m_section.GetGeometry(geometryID);
                CsrsPoint oSplitNode;
                // If splitNodeID is unknown, oSplitNode stays default. Any exception in this block
                // is logged and the method returns false.
                m_section.NodeList.TryGetValue(splitNodeID, out oSplitNode);
                m_section.GetSplitNodes(geometry, oSplitNode.Position, out lowerNodes, out upperNodes);
                // True only when the section filled both the lower and upper node lists.
                return lowerNodes != null && upperNodes != null;
            }
            catch (Exception exe)
            {
                Csrs.Common.CsrsFrameworkHelper.Log(exe, EnumCategory.CustomControlError, EnumPriority.High);
            }
            return false;
        }

        void ISketcher.UpdateSegmentData(int segmentId, int oldSegmentId)
        {
            int id = oldSegmentId;
            if (segmentId == id)
                return;
            // Searches by each entity's EntityData, not by dictionary key. FirstOrDefault on a
            // KeyValuePair yields a pair with a null Value when nothing matches, hence the check
            // below.
            var lineEntity = m_section.SegmentsList.Where(p => p.Value.EntityData.Equals(id)).FirstOrDefault();
            if (lineEntity.Value == null)
                return;

            #region Updating the segment id to the Eyeshot data object
            Entity _entEntity = lineEntity.Value as Entity;
            _entEntity.EntityData = segmentId;

            // Re-keys the entry. For example, old id 4 and new id 9 set EntityData to 9, remove
            // key 4 and add key 9. If 9 is already a key, Add throws. When the key already equals
            // the new id, only EntityData changes.
            if (lineEntity.Key != segmentId)
            {
                m_section.SegmentsList.Remove(lineEntity.Key);
                m_section.SegmentsList.Add(segmentId, _entEntity);
            }
            #endregion


        }

        void ISketcher.UpdateSegmentNodes(int geomID, int segmentId, List<int> nodeIdList)
        {
            // These pass-throughs guard against a missing section and do no redraw of their own.
            if (m_section == null)
                return;

            m_section.UpdateSegment(geomID, segmentId, nodeIdList);
        }

        void ISketcher.UpdateSegment(int geometryID, int segmentID)
        {
            if (m_section != null)
                m_section.UpdateSegment(geometryID, segmentID);
        }

        void ISketcher.RemoveNode(int nodeID)
        {
            if (m_section != null)
                m_section.RemoveNode(nodeID);
        }

        void ISketcher.RemoveEdge(int geomId, int edgeId,bool bDeleteNode)
        {
            // No section null check here, and the redraw passes true instead of the false used
            // elsewhere.
            m_section.RemoveEdge(geomId, edgeId, bDeleteNode);
            ((ISketcher)this).UpdateSketcher(true);
        }

        void ISketcher.RemoveGeometry(int geomId)
        {
            if (m_section != null)
                m_section.RemoveGeometry(geomId);
        }

        DisplayModeType ISketcher.DisplayModeType
        {
            get { return m_modeler2dView.DisplayModeType; }
            set { m_modeler2dView.DisplayModeType = value; }
        }
        void ISketcher.HideGeometryIfStrakeDefined()
        {
            // Selection is cleared before the pick mode changes, so nothing picked in the old mode
            // carries over.
            m_pickAnalyser.ClearSelection();
            m_pickAnalyser.SetStrakeSelectionMode();
            ((ISketcher)this).UpdateSketcher(false);
        }

        void ISketcher.HideGeometryIfEPPDefined()
        {
            m_pickAnalyser.ClearSelection();
            m_pickAnalyser.SetEPPSelectionMode();
            // EPP and compartment graphics are reloaded only when a section exists, but the redraw
            // happens either way.
            if(m_section!=null)
                m_section.LoadEppandCompartmentGraphics();
            ((ISketcher)this).UpdateSketcher(false);
        }

        void ISketcher.DisplaySettingsForCompartment()
        {
            m_pickAnalyser.ClearSelection();

            var _layerIndex = m_modeler2dView.Layers.IndexOf(m_spaceLayer);
            // ToList snapshots the matching entities before ForEach sets each one on the space
            // layer selectable.
            m_modeler2dView.Entities.Where(p => p.LayerIndex.Equals(_layerIndex)).ToList().ForEach(p => p.Selectable = true);
            ((ISketcher)this).UpdateSketcher(false);
        }

        void ISketcher.HideGeometryIfStiffenerDefined()
        {
            m_pickAnalyser.ClearSelection();
            m_pickAnalyser.SetStiffenerSelectionMode();
            ((ISketcher)this).UpdateSketcher(false);
        }

        void ISketcher.DisplayGeometryInGeometryMode()
        {
            m_pickAnalyser.ClearSelection();
            // Only edge selection forces the pick analyser back to geometry display mode before
            // selection is switched.
            if (m_modeler2dView.SelectionMode == SelectionModeType.EdgeMode)
            {
                m_pickAnalyser.DisplayModeType = DisplayModeType.GeometryMode;
            }
            m_pickAnalyser.SwitchSelection();
            m_pickAnalyser.UpdateLayers(new List<Entity>() { m_selectedGeometry }, true);
            // Colors are reapplied after the layer update. The selected geometry is shown or
            // hidden only in geometry selection mode, and a redraw happens only in geometry
            // display mode.
            m_section.ApplyColor();
            if (m_modeler2dView.SelectionMode == SelectionModeType.GeometryMode)
                m_pickAnalyser.ShowOrHideGeometry(new List<Entity>() { m_selectedGeometry });
            if (m_modeler2dView.DisplayModeType == DisplayModeType.GeometryMode)
            {
                ((ISketcher)this).UpdateSketcher(false);
            }
        }
        void ISketcher.CreateStrakeWidth(int geomId, int strakeId, double[] startPoint, double width, EnumInputMethod InputType)
        {

            if (startPoint != null)
            {
                Point3D Sp = devDept.Geometry.Utility.DoublesToPointArray3D(startPoint)[0];
                devDept.Geometry.ICurve curve;
                // Builds the strake curve from a start point and a width along the geometry.
                // AddLongStrake is called even when no curve results.
                m_section.GetGeometry(geomId).GetStrakePortion(Sp, width, out curve);
                m_section.AddLongStrake(geomId, strakeId, curve, InputType, GetStrakeMemberType(strakeId), true);
                //If swap is done we need to show the updated start and end of width values
                if (curve != null)
                {
                    // startPoint is in/out: Y and Z are replaced by the curve's end point, while X
                    // is left as given.
                    startPoint[1] = curve.EndPoint.Y;
                    startPoint[2] = curve.EndPoint.Z;
                }
            }
            ((ISketcher)this).UpdateSketcher(false);
        }




        void ISketcher.SetDefinedProperties(bool value, string propertyName)
        {
            // Forwards the flag and property name unchanged to the section.
            m_section.SetDefinedProperties(value, propertyName);
        }
        void ISketcher.SetDefinedPropertiesForGeometry(int geomId,bool value, string propertyName)
        {}
        bool ISketcher.IsEPPDefined()
        {
            bool hasProperty = false;
            // Stops at the first geometry with EppDefined set. An empty geometry list returns
            // false.
            foreach (var geometryModelObject in m_section.m_geomList.Values)
            {
                hasProperty = geometryModelObject.EppDefined;
                if (hasProperty)
                    break;
            }
            return hasProperty;
        }

        void ISketcher.SetSelectedEPPGeometryId(int selectedId)
        {
            // Stores the chosen EPP geometry id on the section without a null check or redraw.
            m_section.m_selectedEPPGeometryId = selectedId;
        }

        void ISketcher.RemoveLabelsforEPP()
        {
        }

        void ISketcher.AddEPPLabel(int selGeomID)
        {
        }

        void ISketcher.CreateStrake(int geomId, int strakeId, double[] startPoint, double[] endPoint, EnumInputMethod InputType)
        {

            if (startPoint != null)
            {
                Point3D Pp = devDept.Geometry.Utility.DoublesToPointArray3D(startPoint)[0];
                Point3D Qp = devDept.Geometry.Utility.DoublesToPointArray3D(endPoint)[0];
                devDept.Geometry.ICurve curve;
                // The strake is added only when a curve exists and a pick analyser is present, but
                // the sketch is redrawn in every case.
                m_section.GetGeometry(geomId).GetStrakePortion(Pp, Qp, out curve);
                if (curve != null && m_pickAnalyser != null)
                {
                    m_section.AddLongStrake(geomId, strakeId, curve, InputType, GetStrakeMemberType(strakeId), true);

                    // Re-reads the stored strake so the layer update works on the entity the
                    // section now holds.
                    LongStrake updadedData = m_section.LongStrakeList[geomId].FirstOrDefault(p => p.StrakeId.Equals(strakeId));
                    if (m_modeler2dView.DisplayModeType == DisplayModeType.StrakeMode)
                        m_pickAnalyser.UpdateLayers(new List<Entity>() {updadedData }, false); //Checking for previous state(PRIMARY) is difficult for these cases

                    if (m_section.m_StrakeLabelManager != null && m_section.LongStrakeList.ContainsKey(geomId))
                    {
                        var strakes = m_section.LongStrakeList[geomId];
                        // Labels are refreshed only when some strake in this geometry has no
                        // StrakeType. The label is removed and re-added so it reflects the new
                        // curve.
                        if (strakes.Any(p => p.StrakeType == null))
                        {
                            var objStrake = strakes.FirstOrDefault(p => p.StrakeId.Equals(strakeId));
                            if (objStrake != null)
                            {
                                m_section.m_StrakeLabelManager.RemoveStrakeLabel(objStrake);
                                m_section.m_StrakeLabelManager.AddStrakeLabel(objStrake);
                            }
                        }
                    }

                }

            }
            ((ISketcher)this).UpdateSketcher(false);
        }

        /// <summary>
        /// Get the Strkae Type for a Strake Item
        /// </summary>
        private StrakeTypes? GetStrakeMemberType(int strakeId)
        {
            // Defaults to General, and the value from m_selectedSection's strake list replaces it
            // only when that item exists and has a non-null member type.
            StrakeTypes? memberType = StrakeTypes.General;
            var strakeItem = m_selectedSection.StrakeList.FirstOrDefault(p => p.StrakeID.Value.Equals(strakeId));
            if (strakeItem != null && strakeItem.MemberType.Value != null)
                memberType = strakeItem.MemberType.Value;
            return memberType;
        }


        void ISketcher.CalculateStiffenerWebFramingRegionForSelectedGeometry(int geomId)
        {
            // An unknown geometry id does nothing. Otherwise the web framing region is calculated
            // once per stiffener group key, using a snapshot of the keys.
            if (this.m_section.m_geomList.ContainsKey(geomId))
            {
                this.m_section.m_geomList[geomId].LongStiffList.Keys.ToList().ForEach(groupId => this.m_section.CalculateStiffenerWebFramingRegion(geomId, groupId));
            }
        }
        #endregion

    }
}
