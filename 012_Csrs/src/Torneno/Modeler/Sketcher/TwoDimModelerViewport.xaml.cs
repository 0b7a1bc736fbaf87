/*
 * Sets up the drawing layers of the Eyeshot 2D viewport, redraws a chosen model geometry, and
 * routes keyboard, mouse and selection events to the pick analyser and to the active dimension
 * operation. Mouse-down records m_mousePt and forwards the click to m_CurrentDimOperation.
 * Mouse-move converts the cursor to a world point and forwards it too. Selection changes pass the
 * selected entities, together with m_section by reference, to m_pickAnalyser and then raise a
 * coordinate-changed event. The point-mode selection branch reads m_mousePt, which is written only
 * by the mouse-down handler. The Control flag is set on key-down and cleared on key-up.
 */
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Modeler.Event.Operations;
using Csrs.Modeler.Interfaces;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Color = System.Drawing.Color;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;
using WinForms = System.Windows.Forms;


namespace Csrs.Modeler.Sketcher
{
	public partial class TwoDimModelerViewport : UserControl, IKernel, ISketcher, IRulerHost, ILongAssessmentGraphics
	{
		/// <summary>
		/// Creates each named layer, styles it, and adds it to the viewport's layer collection.
		/// Entities are later placed on a layer by its name, as UpdateGeometryDisplay does with
		/// m_geometryLayer.Name, so renaming a layer here changes where those entities go.
		/// m_dashDot is read here, so it must already be assigned when this runs.
		/// </summary>
		private void InitLayers()
		{
			// Zero line weight and a transparent colour keep entities on this layer from being
			// seen.
			m_InvisbleLayer = new Layer("InvisibleLayer");
			m_InvisbleLayer.LineWeight = 0;
			m_InvisbleLayer.Color = System.Drawing.Color.Transparent;
			m_modeler2dView.Layers.Add(m_InvisbleLayer);

			m_edgeLayer = new Layer("Edge");
			m_edgeLayer.LineWeight = 1.0f;
			// The negative entry is the gap, so edges draw as a dash of 250 followed by a gap of
			// 500.
			m_edgeLayer.LineTypePattern = new float[] { 250f, -500.0f };
			m_edgeLayer.Color = Color.Red;
			m_modeler2dView.Layers.Add(m_edgeLayer);

			m_geometryLayer = new Layer("Geometry");
			m_geometryLayer.LineWeight = 1.0f;
			m_geometryLayer.LineTypePattern = m_dashDot;
			m_geometryLayer.Color = Color.Black;
			m_modeler2dView.Layers.Add(m_geometryLayer);

			m_strakeLayer = new Layer("Strake");
			m_strakeLayer.LineWeight = 1.0f;
			m_strakeLayer.Color = Color.Black;
			m_modeler2dView.Layers.Add(m_strakeLayer);

			m_stiffenerLayer = new Layer("Stiffener");
			m_stiffenerLayer.LineWeight = 1.0f;
			m_stiffenerLayer.Color = Color.Black;
			m_modeler2dView.Layers.Add(m_stiffenerLayer);

			// The Epp and Space layers set no colour, so the Layer default applies.
			m_eppLayer = new Layer("Epp");
			m_eppLayer.LineWeight = 1.0f;
			m_modeler2dView.Layers.Add(m_eppLayer);

			m_spaceLayer = new Layer("Space");
			m_modeler2dView.Layers.Add(m_spaceLayer);

			m_geomNodeLayer = new Layer("GeometryNodes");
			m_geomNodeLayer.Color = Color.Black;
			m_modeler2dView.Layers.Add(m_geomNodeLayer);

			m_geomNodeLabelLayer = new Layer("GeometryLabels");
			m_geomNodeLabelLayer.Color = Color.Black;
			m_modeler2dView.Layers.Add(m_geomNodeLabelLayer);

			m_strakeLabelLayer = new Layer("StrakeLabels");
			m_strakeLabelLayer.Color = Color.DarkGreen;
			m_modeler2dView.Layers.Add(m_strakeLabelLayer);

			m_strakeLabelAdditionalLayer = new Layer("StrakeAdditionalLabels");
			m_strakeLabelAdditionalLayer.Color = Color.DarkGreen;
			m_modeler2dView.Layers.Add(m_strakeLabelAdditionalLayer);

			m_EppLabelLayer = new Layer("EPPLabels");
			m_EppLabelLayer.Color = Color.Black;
			m_modeler2dView.Layers.Add(m_EppLabelLayer);

			m_stiffenerLabelLayer = new Layer("StiffenerLabels");
			m_stiffenerLabelLayer.Color = Color.DarkBlue;
			m_modeler2dView.Layers.Add(m_stiffenerLabelLayer);

			m_stiffenerIDLabelLayer = new Layer("StiffenerIDLabels");
			m_stiffenerIDLabelLayer.Color = Color.DarkBlue;
			m_modeler2dView.Layers.Add(m_stiffenerIDLabelLayer);

			// Each "Selected" layer mirrors its base layer in red. SelectedEdge also uses weight 2
			// and a longer 400/-600 pattern.
			m_selectedGeometryLayer = new Layer("SelectedGeometry");
			m_selectedGeometryLayer.LineWeight = 1.0f;
			m_selectedGeometryLayer.LineTypePattern = m_dashDot;
			m_selectedGeometryLayer.Color = Color.Red;
			m_modeler2dView.Layers.Add(m_selectedGeometryLayer);

			m_geometryStrakeLayer = new Layer("DefinedGeometry");
			m_geometryStrakeLayer.LineWeight = 1.0f;
			m_geometryStrakeLayer.Color = Color.Black;
			m_modeler2dView.Layers.Add(m_geometryStrakeLayer);

			m_selectedGeometryStrakeLayer = new Layer("SelectedDefinedGeometry");
			m_selectedGeometryStrakeLayer.LineWeight = 1.0f;
			m_selectedGeometryStrakeLayer.Color = Color.Red;
			m_modeler2dView.Layers.Add(m_selectedGeometryStrakeLayer);

			m_selectedEdgeLayer = new Layer("SelectedEdge");
			m_selectedEdgeLayer.LineWeight = 2.0f;
			m_selectedEdgeLayer.LineTypePattern = new float[] { 400.0f, -600.0f };
			m_selectedEdgeLayer.Color = Color.Red;
			m_modeler2dView.Layers.Add(m_selectedEdgeLayer);

			m_edgeStrakesLayer = new Layer("DefinedEdge");
			m_edgeStrakesLayer.LineWeight = 1.0f;
			m_edgeStrakesLayer.Color = Color.Red;
			m_modeler2dView.Layers.Add(m_edgeStrakesLayer);

			m_selectedEdgeStrakesLayer = new Layer("SelectedDefinedEdge");
			m_selectedEdgeStrakesLayer.LineWeight = 2.0f;
			m_selectedEdgeStrakesLayer.Color = Color.Red;
			m_modeler2dView.Layers.Add(m_selectedEdgeStrakesLayer);

			m_selectedStrakeLayer = new Layer("SelectedStrake");
			m_selectedStrakeLayer.LineWeight = 2.0f;
			m_selectedStrakeLayer.Color = Color.Red;
			m_modeler2dView.Layers.Add(m_selectedStrakeLayer);

			m_highlightedStrakeLayer = new Layer("HighlightedStrake");
			m_highlightedStrakeLayer.LineWeight = 1.0f;
			m_highlightedStrakeLayer.Color = Color.Red;
			m_modeler2dView.Layers.Add(m_highlightedStrakeLayer);

			m_selectedStiffenerLayer = new Layer("SelectedStiffener");
			m_selectedStiffenerLayer.LineWeight = 1.0f;
			m_selectedStiffenerLayer.Color = Color.Red;
			m_modeler2dView.Layers.Add(m_selectedStiffenerLayer);

			m_selectedEppLayer = new Layer("SelectedEpp");
			m_selectedEppLayer.LineWeight = 1.0f;
			m_selectedEppLayer.Color = Color.Red;
			m_modeler2dView.Layers.Add(m_selectedEppLayer);

			m_selectedSpaceLayer = new Layer("SelectedSpace");
			m_modeler2dView.Layers.Add(m_selectedSpaceLayer);

			m_scantlingStiffenerLayer = new Layer("ScantlingStiffenerLayer");
			m_scantlingStiffenerLayer.LineWeight = 1.0f;
			m_scantlingStiffenerLayer.Color = Color.Green;
			m_modeler2dView.Layers.Add(m_scantlingStiffenerLayer);

			// Highlighted layers use weight 3, heavier than the selected (2) and plain (1) layers.
			m_highlightedDefStrakeLayer = new Layer("HighlightedDefStrake");
			m_highlightedDefStrakeLayer.LineWeight = 3.0f;
			m_highlightedDefStrakeLayer.Color = Color.Red;
			m_modeler2dView.Layers.Add(m_highlightedDefStrakeLayer);

			m_highlightedStiffenerLayer = new Layer("HighlightedStiffener");
			m_highlightedStiffenerLayer.LineWeight = 3.0f;
			m_highlightedStiffenerLayer.Color = Color.Red;
			m_modeler2dView.Layers.Add(m_highlightedStiffenerLayer);

			// Shear and bending layers used by the longitudinal assessment display.
			m_ShearLayer = new Layer("Shear");
			m_ShearLayer.LineWeight = 1.0f;
			m_ShearLayer.Color = Color.Black;
			m_modeler2dView.Layers.Add(m_ShearLayer);

			m_ShearGeometryLayer = new Layer("ShearGeometry");
			m_ShearGeometryLayer.LineWeight = 1.0f;
			m_modeler2dView.Layers.Add(m_ShearGeometryLayer);

			m_ShearStrakeLayer = new Layer("ShearStrake");
			m_ShearStrakeLayer.LineWeight = 1.0f;
			m_modeler2dView.Layers.Add(m_ShearStrakeLayer);

			m_ShearEPPLayer = new Layer("ShearEPP");
			m_ShearEPPLayer.LineWeight = 1.0f;
			m_modeler2dView.Layers.Add(m_ShearEPPLayer);

			m_bendingLayer = new Layer("Bending");
			m_bendingLayer.LineWeight = 1.0f;
			m_modeler2dView.Layers.Add(m_bendingLayer);

			m_bendingStiffScantlingLayer = new Layer("BendingStiffScantling");
			m_bendingStiffScantlingLayer.Color = Color.Red;
			m_bendingStiffScantlingLayer.LineWeight = 1.0f;
			m_modeler2dView.Layers.Add(m_bendingStiffScantlingLayer);
		}

		/// <summary>
		/// Temporarily makes the geometry with the given id the selected one, adds it to the
		/// viewport and refreshes node labels, then restores the previous selection. With null, the
		/// current selection is redisplayed. Example: with A selected and geomID 5 resolving to B,
		/// B is drawn on the Geometry layer and labelled, and m_selectedGeometry is A again
		/// afterwards.
		/// </summary>
		private void UpdateGeometryDisplay(int? geomID = null)
		{
			// Saved before the lookup so the restore at the end undoes it; the early return on an
			// empty curve list restores it as well.
			ModelGeometry previousModelGeometry = m_selectedGeometry;
			if (geomID != null)
				m_selectedGeometry = m_section.GetGeometry(geomID.Value);

			if (m_selectedGeometry != null)
			{
				// A geometry with no curves has nothing to draw.
				if (m_selectedGeometry.CurveList.Count < 1)
				{
					m_selectedGeometry = previousModelGeometry;
					return;
				}

				// Duplicates are removed before the entity is added, so it enters the viewport
				// already reduced.
				m_selectedGeometry.RemoveDuplicates();

				// The Contains check stops repeated calls from adding the same entity twice.
				if (!m_modeler2dView.Entities.Contains(m_selectedGeometry))
				{
					m_modeler2dView.Entities.Add(m_selectedGeometry, m_geometryLayer.Name);
				}

				// In edge selection mode the pick analyser is switched to geometry display.
				if (m_modeler2dView.GetSelectionMode() == SelectionModeType.EdgeMode)
				{
					m_pickAnalyser.DisplayModeType = DisplayModeType.GeometryMode;
				}

				if (m_modeler2dView != null && !m_modeler2dView.Visible)
				{
					m_modeler2dView.Visible = true;
				}

				// The label manager learns of the geometry before all node labels are shown.
				if (m_section.m_NodeLabelManager != null)
					m_section.m_NodeLabelManager.ChangeSelectedGeometry(m_selectedGeometry);

				m_section.ShowLabelsAllNodes();

				m_modeler2dView.Invalidate(true);
			}
			else
			{
				// No geometry was found or selected: the selection is removed with the message
				// stored under key M0007 in the error resources.
				m_pickAnalyser.RemoveSelection("", Csrs.Resources.Errors.ResourceManager.GetString("M0007"));
			}

			m_selectedGeometry = previousModelGeometry;
		}

		private void LoadDefaultConfig()
		{
			// Sets a white background and black as the default drawing colour.
			Set3DViewportBackgroundSolidColor(Color.White);
			Set3DViewportDefaultDrawingColor(Color.Black);
		}

		#region Events
		/// <summary>
		/// Keyboard event
		/// Update all actions to be performed on the key event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void KeyBoardEvent(object sender, WinForms.KeyEventArgs e)
		{
			// In longitudinal assessment only Escape is processed. Every other key returns before
			// PickManager sees it.
			if (m_pickAnalyser.m_selectedModule == EnumModules.LongitudinalAssessment && e.KeyCode != System.Windows.Forms.Keys.Escape)
			{
				return;
			}

			// PickManager handles the key before the Escape and Delete branches below.
			PickManager.KeyBoardEvent(m_pickAnalyser, e);

			if (e.KeyCode == System.Windows.Forms.Keys.Escape)
			{
				// Escape first clears any dimension operation, returns to Select mode, clears the
				// picks, raises the coordinate event and re-shows node labels.
				ClearDimensionOperation();
				m_modeler2dView.InteractionMode = EMode.Select;
				m_pickAnalyser.ClearSelection();
				RaiseCoordinateChangedEvent(m_pickAnalyser.DisplayModeType);
				if (m_section != null)
				{
					m_section.ShowLabelsAllNodes();
				}

				// With a dimension operation present, the data table is reinserted and shown, the
				// dimension section is cleared, and the operation's node selection is cleared
				// before everything is removed. The viewport is redrawn only when an action mode
				// is active.
				if (m_CurrentDimOperation != null)
				{
					DimensionActionEventArgs args = new DimensionActionEventArgs();
					args.DimentionMode = DimensionType.InsertRectDataTable;
					eventAggregator.GetEvent<DimensionActionEvent>().Publish(args);
					EventHelper.ShowDataTableHelper.Invoke(true);
					ClearDimensionSelection();
					DimensionOperationRemoveAll.ClearNodeSelection(m_CurrentDimOperation);
					DimensionOperationRemoveAll.RemoveAll(m_CurrentDimOperation);
					if (m_modeler2dView.ActionMode != actionType.None)
					{
						m_modeler2dView.Invalidate();
						return;
					}
				}
			}
			else if (e.KeyCode == System.Windows.Forms.Keys.Delete)
			{
				// Delete invokes the undo singleton's CreateClone delegate only when one is set,
				// then clears the selection. Handled stops further processing of the key.
				UndoCloneOperation undoCloneOperation = UndoCloneOperation.GetInstance();
				if (undoCloneOperation.CreateClone != null )
				{
					undoCloneOperation.CreateClone();
				}
				m_pickAnalyser.ClearSelection();
				e.Handled = true;
				m_modeler2dView.Invalidate(true);
			}
			else if (System.Windows.Input.Keyboard.Modifiers == System.Windows.Input.ModifierKeys.Control)
			{
				// Keyboard.Modifiers must equal Control exactly, so Ctrl+Shift does not set the
				// flag. It is only checked when the key is neither Escape nor Delete.
				m_ControlKeyPressed = true;
			}
		}

		/// <summary>
		/// On new hull .Clear the existing dimension
		/// </summary>
		public void ClearDimensionOperation()
		{
			// The viewport is reset only when an operation exists with at least one selected node.
			// That reset clears the rubber band points and redraws. The dimension panel is closed
			// whenever a pick analyser exists.
			if (m_CurrentDimOperation != null && DimensionOperationRemoveAll.GetNodeSelectionCount(m_CurrentDimOperation) > 0)
			{
				EventHelper.ShowDataTableHelper.Invoke(true);
				ClearDimensionSelection();
				this.m_modeler2dView.RubberBandPoints = null;
				m_modeler2dView.Invalidate();
			}
			if (m_pickAnalyser != null)
			{
				m_pickAnalyser.CloseDimPanel();
			}
		}

		/// <summary>
		/// Clear Dimension section
		/// eg: for Distance Measure, Text item is present under Dimenison section
		/// </summary>
		public void ClearDimensionSelection()
		{
			DimensionCommunicator dimSection = DimensionCommunicator.GetInstance();
			if (dimSection != null)
			{
				// List.Find returns a default pair with a null Value when no callback is
				// registered under "Dimension", so the null check also covers a missing key.
				KeyValuePair<string, Action> item = dimSection.Callback.Find(x => x.Key == "Dimension");
				if (item.Value != null)
				{
					item.Value();
				}
			}
		}

		/// <summary>
		/// Clear Zoom options section
		/// </summary>
		private void ClearZoomOptionsSection()
		{
			DimensionCommunicator dimSection = DimensionCommunicator.GetInstance();
			if (dimSection != null)
			{
				// Same lookup as ClearDimensionSelection, but for the callback registered under
				// "Zoom".
				KeyValuePair<string, Action> item = dimSection.Callback.Find(x => x.Key == "Zoom");
				if (item.Value != null)
				{
					item.Value();
				}
			}
		}

		/// <summary>
		/// General clean up
		/// </summary>
		private void m_modeler2dView_KeyUp(object sender, WinForms.KeyEventArgs e)
		{
			// Any key release clears the Control flag.
			m_ControlKeyPressed = false;
		}

		/// <summary>
		/// Mouse event on mouse move
		/// Update the current point and the running dimension operation
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void viewer_MouseMove(object sender, WinForms.MouseEventArgs e)
		{
			// The cursor is converted to world coordinates on every move and stored on the
			// viewport.
			Point3D pt = m_modeler2dView.ScreenToWorld(e.Location);
			m_modeler2dView.m_currentPoint = pt;

			if (m_CurrentDimOperation != null)
			{
				// While a dimension operation exists, ActionMode is forced to None on each move
				// before the move is passed on.
				m_modeler2dView.ActionMode = devDept.Eyeshot.actionType.None;
				m_CurrentDimOperation.DimensionMouseMove(e);
			}
		}

		/// <summary>
		/// Selection changed in the viewport
		/// Update the picked elements
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void viewer_SelectionChanged(object sender, EventArgs e)
		{
			// The last measure object is cleared and the selected entities are reclassified before
			// the selection is read.
			PickManager.ClearLastSelectedMeasureObject(m_pickAnalyser, m_modeler2dView);
			PickManager.ReClassifySelectdEntities(m_pickAnalyser, m_modeler2dView);

			// This is a deferred query, so Count() and ToList() each re-scan Entities. The later
			// count in the shear branch sees the selection as it is after ProcessSelectEvent.
			IEnumerable<Entity> selectedEntity = m_modeler2dView.Entities.Where(entity => entity.Selected);

			// Any selection is processed. Otherwise the module and the selection mode decide among
			// the three remaining branches.
			if (selectedEntity.Count() > 0)
			{
				m_pickAnalyser.ProcessSelectEvent(selectedEntity.ToList(), ref m_section);
				RaiseCoordinateChangedEvent(m_pickAnalyser.DisplayModeType);
			}
			else if (m_pickAnalyser.m_selectedModule == EnumModules.LongitudinalAssessment && m_modeler2dView.GetSelectionMode() != SelectionModeType.PointMode)
			{
				// In longitudinal assessment outside point mode, the empty list is still passed to
				// the analyser.
				m_pickAnalyser.ProcessSelectEvent(selectedEntity.ToList(), ref m_section);
				RaiseCoordinateChangedEvent(m_pickAnalyser.DisplayModeType);
			}
			else if (m_pickAnalyser.m_selectedModule == EnumModules.LongitudinalAssessment && m_modeler2dView.GetSelectionMode() == SelectionModeType.PointMode)
			{
				// In point mode, the entity under the last mouse-down point is appended to the
				// empty selection. For example, id 3 with 10 entities appends Entities[3].
				int getEntityId = m_modeler2dView.GetEntityUnderMouseCursor(m_mousePt);
				// Negative ids mean no entity is under the cursor and are excluded.
				if (getEntityId >= 0 && getEntityId < m_modeler2dView.Entities.Count())
				{
					List<Entity> sections = selectedEntity.ToList();
					sections.Add(m_modeler2dView.Entities[getEntityId]);
					m_pickAnalyser.ProcessSelectEvent(sections, ref m_section);
					RaiseCoordinateChangedEvent(m_pickAnalyser.DisplayModeType);
				}
			}
			else
			{
				// In any other module with nothing selected, the last selected object is cleared.
				RaiseCoordinateChangedEvent(m_pickAnalyser.DisplayModeType);
				m_pickAnalyser.ClearLastSelectedObject();
			}

			// Publishes a minimize request to the navigation pane. This runs only while the
			// counter is 0, and it sets the counter to 1 first.
			if(m_NavMinCnt == 0)
			{
				m_NavMinCnt= 1;
				var navPaneEvent = eventAggregator.GetEvent<NavPaneEvent>();         //Driving Event to Navigation pane
				var navArg = new NavEventArg();
				navArg.IsNavMinimized = true;
				navPaneEvent.Publish(navArg);
			}
			if(_isshear)
			{
				// In shear mode the key helper adjusts the viewport on every selection change.
				KeyHelper.KeyMode(m_modeler2dView);
				if (selectedEntity.Count() == 0)//should not clear selection on intersection calculation
					m_pickAnalyser.ShearSelection(false,-1,false);
			}

			// Invalidate(false) redraws this viewport only, without its child controls.
			m_modeler2dView.Invalidate(false);
		}

		/// <summary>
		/// Mouse event on mouse down
		/// Update the running dimension operation
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void viewer_MouseDown(object sender, WinForms.MouseEventArgs e)
		{
			// Stores the click position that the point-mode branch of the selection handler uses.
			m_mousePt = e.Location;
			if (m_CurrentDimOperation != null)
			{
				m_modeler2dView.ActionMode = devDept.Eyeshot.actionType.None;
				m_CurrentDimOperation.DimensionMouseDown(e);
				// If the click leaves the operation with no selected nodes, the data table is
				// reinserted and shown, pick selection is restored, and the dimension section is
				// cleared.
				if (DimensionOperationRemoveAll.GetNodeSelectionCount(m_CurrentDimOperation) == 0)
				{
					DimensionActionEventArgs args = new DimensionActionEventArgs();
					args.DimentionMode = DimensionType.InsertRectDataTable;
					eventAggregator.GetEvent<DimensionActionEvent>().Publish(args);
					m_modeler2dView.ActionMode = actionType.SelectByPick;
					EventHelper.ShowDataTableHelper.Invoke(true);
					ClearDimensionSelection();
				}
			}
		}

		private void UserControl_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
		{
		}
		#endregion
	}
}
