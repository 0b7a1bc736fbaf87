/*
 * Routes viewport picks in a 2D section modeler to per-mode highlight handlers and keeps layer
 * assignments, pick lists and section lookup tables consistent as geometries are selected,
 * modified or deleted. ProcessSelectEvent stores the section, marks entities selected, builds a
 * (display mode, selection mode) key and runs the matching delegate from m_highlightDecTable
 * between two UpdateLayers calls that take the old picks off their highlight layers and put the
 * new ones on. Geometry edits go through OnGeometryModifying for confirmation, then
 * OnGeometryModified, which calls DeleteDependencies to strip strakes, stiffeners and end point
 * positions from the viewport and from the lookup tables. m_section, m_viewport, m_selGeometry,
 * m_pickList and m_edgeList are shared by every method here, and several of them return early when
 * m_section or m_selGeometry is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Csrs.Common.CommonEntities.Enumeration; 
using Csrs.Modeler.Sketcher;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot;
using devDept.Geometry;
using System.Windows;
using System.Windows.Controls;
using Csrs.Common.EventAggregator;
using System.Windows.Media;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Events;
using Csrs.Common.StructuralObjects;
using devDept; 
 

namespace Csrs.Modeler
{
    internal partial class PickManager
    {
        #region Properties
        internal ObservableCollectionExtention<Csrs.DataModel.Entities.StrakeModel> StrakeDisplayCollection { get; set; }

        internal ObservableCollectionExtention<Csrs.DataModel.Entities.EPPModel> EPPDisplayCollection { get; set; }

        internal ObservableCollectionExtention<Csrs.DataModel.Entities.CompartmentModel> CompartmentModelDisplayCollection { get; set; }
 
        internal object SelectionCompleted { get; set; }

        /// <summary>
        /// Used by ShowEPPForGeometry to publish the CADEvents selection message, so it must be set
        /// before a single geometry is shown.
        /// </summary>
        internal IEventAggregator EventManager { get; set; }

        /// <description> Indicates the user selection of Stiffener Tabs.</description>
        internal int SelectedStiffenerTab { get; set; }

        /// <description> Indicates the stiffener selection type.</description>
        internal StiffenerSelection StiffenerSelectionType { get; set; }

        public RadiusPopup fillet { get; set; }

        /// <summary>
        /// Every read builds a new borderless, transparent Window around a new RadiusPopup and
        /// overwrites m_modelWindow and m_radiusPopup, so each read also wires the three click
        /// handlers to a different popup. The window takes its left, top, width and height from the
        /// popup's Margin Left, Top, Right and Bottom. The setter only stores the window.
        /// </summary>
        internal Window FilletWindow
        {
            get
            {
                m_modelWindow = new Window();
                m_radiusPopup = new RadiusPopup();
                m_radiusPopup.FilletMenu.VerticalOffset = -50;
                m_modelWindow.Content = m_radiusPopup;
                m_modelWindow.Left = m_radiusPopup.Margin.Left;
                m_modelWindow.Top = m_radiusPopup.Margin.Top;
                m_modelWindow.Width = m_radiusPopup.Margin.Right;
                m_modelWindow.Height = m_radiusPopup.Margin.Bottom;
                m_modelWindow.WindowStyle = WindowStyle.None;
                m_modelWindow.AllowsTransparency = true;
                m_radiusPopup.AcceptClick += new RoutedEventHandler(fillet_AcceptClick);
                m_radiusPopup.DeclineClick += new RoutedEventHandler(fillet_DeclineClick);
                m_radiusPopup.FlipClick += new RoutedEventHandler(fillet_FlipClick);
                // Focus goes to the radius input so typed values reach it as soon as the window
                // opens.
                m_radiusPopup.FocusOnRad = true;
                m_radiusPopup.Focus();
                ((UIElement)m_radiusPopup.InputValue).Focus();
                return m_modelWindow;
            }
            set
            {
                m_modelWindow = value;
            }
        }

         

        /// <summary>
        /// Attached to the viewport by ProcessSelectEvent whenever a highlight handler matches,
        /// outside longitudinal assessment.
        /// </summary>
        internal ContextMenuStrip ModelerContextMenu
        {
            get { return m_modelerContextMenu; }
            set { m_modelerContextMenu = value; }
        }

        #endregion

        #region Public
        /// <summary>
        /// bSelect true puts each non-null entity on its highlight layer through UpdateEntityLayer,
        /// and false takes it off. A null or empty list does nothing, and so does any call while no
        /// geometry is selected (m_selGeometry is null).
        /// </summary>
        public void UpdateLayers(List<Entity> entityForHighlight, bool bSelect = true)
        {
            if (null == entityForHighlight || entityForHighlight.Count <= 0)
                return;

            if (null == m_selGeometry)
                return;

            foreach (Entity entity in entityForHighlight)
            {
                if (entity != null)
                    UpdateEntityLayer(bSelect, entity);
            }
        }
        #endregion

        #region Internal

 
        /// <summary>
        /// An unknown id does nothing; a known geometry goes through the shared delete path as a
        /// one-item list, with the other four arguments null.
        /// </summary>
        internal void ExecuteDeleteFrmTaskPane(int GeomID)
        {
            ModelGeometry geom = m_section.GetGeometry(GeomID);
            if (geom == null)
                return;

            ExecuteDeleteOperation(new List<ModelGeometry>() { geom }, null, null, null, null);
        }

        /// <summary>
        /// Returns whether the modification may go ahead. It returns true when there is no section,
        /// the id is unknown or StrakeDefined is false. Otherwise it returns the answer to the
        /// "G00092" confirmation dialog. A geometry that has stiffeners but no strake definition
        /// passes without a prompt because of the outer check.
        /// </summary>
        internal bool OnGeometryModifying(int geomID)
        {
            if (m_section == null) 
                return true;

            ModelGeometry geom = m_section.GetGeometry(geomID);
            if (null == geom) 
                return true;

            if (geom.StrakeDefined)
            {
                if (geom.StrakeDefined || geom.LongStiffList.Count > 0)
                {
                    if (DeletionShowDialog("G00092", "GeometryModification"))
                        return true;
                    else
                        return false;
                }
            }
            return true;
        }


        internal void OnGeometryModified(int geomID)
        {
            if (m_section == null) 
                return;

            ModelGeometry geom = m_section.GetGeometry(geomID);
            if (null == geom) return;

            // The flag must be read before it is reset on the next line; DeleteDependencies
            // removes dependents only when this captured value is true.
            bool definition = geom.StrakeDefined;
            geom.StrakeDefined = false;
            DeleteDependencies(geomID, definition);
            // Geometry labels are rebuilt after the dependents are gone, so they match the changed
            // geometry.
            m_section.RegenerateAndCreateLabelManager("GeometryLabels");
        }


        /// <summary>
        /// Once the geometry exists, the section is always flagged as modified, even when
        /// bDeleteDependencies is false and nothing else changes.
        /// </summary>
        internal void DeleteDependencies(int geomID, bool bDeleteDependencies = true)
        {
            if (m_section == null) 
                return;

            ModelGeometry geom = m_section.GetGeometry(geomID);
            if (null == geom) 
                return;

            m_section.SetSectionModified(SectionModification.GeomModified);
             
            if (bDeleteDependencies)
            {
                // A geometry with no strake entry gets an empty list, so the Remove below is a
                // no-op for it.
                List<LongStrake> strakes = m_section.LongStrakeList.ContainsKey(geomID) ? m_section.LongStrakeList[geomID] : new List<LongStrake>(0);
                if (strakes.Count > 0)
                {
                    foreach (LongStrake strake in strakes)
                    {
                        m_section.m_StrakeLabelManager?.RemoveStrakeLabel(strake);
                        m_viewport.Entities.Remove(strake);
                    }
                }
                m_section.LongStrakeList.Remove(geomID);

                // The per-key stiffener lists are flattened into a copy first, because the
                // dictionary is cleared right after the loop.
                List<LongStiffener> stiffeners = geom.LongStiffList.Values.SelectMany(x => x).ToList();
                if (stiffeners.Count > 0)
                {
                    foreach (LongStiffener stiffener in stiffeners)
                    {
                        m_section.m_StiffenerLabelManager?.RemoveStiffenerLabel(stiffener);
                        m_viewport.Entities.Remove(stiffener);
                    }
                }
                geom.LongStiffList.Clear();
                // Stiffeners are tracked both on the geometry and in the section, so both tables
                // are cleared.
                m_section.LongStiffList.Remove(geomID);

                List<EndPointPosition> epps = geom.EPPListOfGeometry.Values.SelectMany(x => x).ToList();
                if (epps.Count > 0)
                {
                    epps.ForEach(p =>
                    {
                        m_viewport.Entities.Remove(p);
                        // An EPP's EntityData holds its key in the section's EPPList; a null
                        // EntityData falls back to key 0.
                        int key = (int)(p.EntityData ?? 0);
                        m_section.EPPList.Remove(key);
                    });
                }
                geom.EPPListOfGeometry.Clear();

                geom.StrakeDefined = false;
                // StrakeDefined is now false, so the geometry returns to the plain layers:
                // "SelectedGeometry" if its id equals m_selectedGeometry, otherwise "Geometry".
                geom.LayerIndex = m_viewport.Layers.IndexOf((geomID == m_selectedGeometry) ? "SelectedGeometry" : "Geometry");

            }
             
        }

        /// <summary>
        /// Acts only when the list holds exactly one ModelGeometry. Example: a single geometry
        /// whose EntityData is 5 becomes m_selGeometry, is highlighted, and raises a CADEvents
        /// message with Operation=Select, Type=Geometry, Id=5. An empty list, several entities or a
        /// non-geometry entity does nothing.
        /// </summary>
        internal void ShowEPPForGeometry(List<Entity> selGeometryList)
        {
            if (selGeometryList.Count == 1 && selGeometryList[0] is ModelGeometry)
            {
                m_selGeometry = (ModelGeometry)selGeometryList[0];
                m_section.GetGeometry((int)m_selGeometry.EntityData);
                UpdateGeometryLayer(true, m_selGeometry); 

                m_eventArgs = new CADEventArgs();
                m_eventArgs.Arguments.Add("Operation", "Select");
                m_eventArgs.Arguments.Add("Type", "Geometry");
                m_eventArgs.Arguments.Add("Id", (int)m_selGeometry.EntityData);

                EventManager.GetEvent<CADEvents>().Publish(m_eventArgs);
            }
        }

        /// <summary>
        /// Runs only in Select interaction mode, and the viewport is cast to Modeler2DView to read
        /// that mode. The context menu is removed first, so it stays off when no handler matches
        /// the key.
        /// </summary>
        internal void ProcessSelectEvent(List<Entity> entityLst, ref SectionGeometry sectionGeom)
        {
            if (((Csrs.Modeler.Modeler2DView)m_viewport).InteractionMode == EMode.Select)
            {
                m_section = sectionGeom;
                m_viewport.ContextMenuStrip = null;

                foreach (Entity entry in entityLst)
                {
                    entry.Selected = true;
                }

                SelectionModeType currSelectionMode = GetSelectionMode(entityLst);

                if (m_selectedModule == EnumModules.LongitudinalAssessment)
                {
                    // In longitudinal assessment the key uses the viewport's own selection mode
                    // instead of the one inferred from the picked entities.
                    currSelectionMode = m_viewport.GetSelectionMode();
                }

                // Example key: (StiffenerMode, Node) selects the handler for picking nodes while
                // placing stiffeners, and it also triggers the "OffsetFrom" node removal below.
                Tuple<DisplayModeType, SelectionModeType> key = Tuple.Create<DisplayModeType, SelectionModeType>(m_viewport.GetDisplayMode(), currSelectionMode);

                if (m_highlightDecTable.ContainsKey(key))
                {
                    if (m_viewport.GetDisplayMode() == DisplayModeType.StiffenerMode && currSelectionMode == SelectionModeType.Node)
                    {
                        DeleteLastStiffenerNode("OffsetFrom"); 

                    }                
                    m_viewport.ContextMenuStrip = m_modelerContextMenu;
                    if (m_selectedModule == EnumModules.LongitudinalAssessment)
                    {
                        // Longitudinal assessment never shows the context menu, and an empty pick
                        // there clears the existing pick list.
                        m_viewport.ContextMenuStrip = null;
                        if (entityLst.Count == 0)
                        {
                            ClearPickList();
                        }
                    }

                    UpdateLayers(m_pickList, false);

                    m_highlightDecTable[key](entityLst);

                    UpdateLayers(m_pickList, true);
                }
            }
        }


        /// <summary>
        /// Works on a copy of the pick list. Geometries are dropped, and strakes, stiffeners and
        /// EPPs are kept only if they belong to m_selectedGeometry; other entity types are kept.
        /// Example: with m_selectedGeometry 3, picks {geometry 3, strake on 3, strake on 4} leave
        /// {strake on 3}. Every pick is un-highlighted first, only the survivors are highlighted
        /// again, and the selected geometry's layer is restored at the end.
        /// </summary>
        internal void ProcessSelectionCompleted()
        {
            if (m_pickList.Count < 1)
                return;

            List<Entity> entityLst = m_pickList.ToList();

            UpdateLayers(entityLst, false);
            entityLst.RemoveAll(p => p is ModelGeometry);

            entityLst.RemoveAll(strake => strake is LongStrake
             && !(((LongStrake)strake).GeometryId == m_selectedGeometry));

            entityLst.RemoveAll(stiff => stiff is LongStiffener
            && !(((LongStiffener)stiff).SelectedGeometry == m_selectedGeometry));

            entityLst.RemoveAll(epp => epp is EndPointPosition
            && !(((EndPointPosition)epp).GeomID == m_selectedGeometry));

            UpdateLayers(entityLst, true);
            SelectionModeType currSelectionMode = GetSelectionMode(entityLst);
            Tuple<DisplayModeType, SelectionModeType> key = Tuple.Create<DisplayModeType, SelectionModeType>(m_viewport.GetDisplayMode(), currSelectionMode);

            if (m_highlightDecTable.ContainsKey(key))
            {
                m_highlightDecTable[key](entityLst);
            }

            UpdateEntityLayer(true, m_selGeometry);
        }

        /// <summary>
        /// Only Escape is handled. It resets the undo/redo flags, returns to geometry mode and
        /// clears SelectedEntity. The current geometry is kept highlighted before the named
        /// selection is cleared.
        /// </summary>
        internal void ProcessPickEvent()
        {
            if (this.KeyArgs != null && this.KeyArgs.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                UpdateUndoRedoFlag(false, false);
                SwitchSelection(DisplayModeType.GeometryMode);
                this.SelectedEntity = null;

                if (m_selGeometry != null)
                {
                    UpdateLayers(new List<Entity>() { m_selGeometry }, true);
                }
                ClearSelection(string.Empty);
            }
        }

        /// <summary>
        /// Deselects every viewport entity, then clears stiffener or strake selection according to
        /// the display mode. The stiffener and EPP layer pairs are always reset, but the geometry
        /// layer pairs only in geometry selection mode.
        /// </summary>
        internal void ClearSelection()
        {
            foreach (Entity entry in from entity in m_viewport.Entities
                                     select entity)
            {
                entry.Selected = false;
            }

            if (m_viewport.GetDisplayMode() == DisplayModeType.StiffenerMode
                    || m_viewport.GetDisplayMode() == DisplayModeType.StiffenerSpanMode)
                ClearStiffenerSelection();

            if (m_viewport.GetDisplayMode() == DisplayModeType.StrakeMode)
                ClearStrakeSelection();

            ClearSelection("SelectedStiffener", "Stiffener");
            ClearSelection("SelectedEpp", "Epp");

            if (m_viewport.GetSelectionMode() == SelectionModeType.GeometryMode)
            {
                ClearSelection("SelectedDefinedGeometry", "DefinedGeometry");
                ClearSelection("SelectedGeometry", "Geometry");
            } 
           
        }

        /// <summary>
        /// The flattened strake list needs a non-null m_section even when the method returns early
        /// because no geometry is selected. Highlighted strakes of other geometries go back to the
        /// "Strake" layer.
        /// </summary>
        private void ClearPreviousStrakeSelection()
        {
            List<LongStrake> strakeLst = m_section.LongStrakeList.Values.SelectMany(p => p).ToList();

            if (m_selGeometry == null)
                return;

            foreach (LongStrake longStrake in strakeLst)
            {
                if (longStrake.GeometryId != m_selGeometry.GeometryID
                        && longStrake.LayerIndex == m_viewport.Layers.IndexOf("HighlightedStrake"))
                {
                    longStrake.LayerIndex = m_viewport.Layers.IndexOf("Strake");
                }
            }
        }

        /// <summary>
        /// Non-selected geometries leave their selected layers, and the selected one moves to the
        /// selected layer that matches StrakeDefined. Example: the selected geometry on "Geometry"
        /// with no strake moves to "SelectedGeometry", and another geometry on
        /// "SelectedDefinedGeometry" moves to "DefinedGeometry".
        /// </summary>
        internal void ClearGeometrySelection()
        {
            List<ModelGeometry> modelGeometryList = m_section.m_geomList.Values.ToList();

            LayerList layers = m_viewport.Layers;

            foreach (ModelGeometry modelgeom in modelGeometryList)
            {
                if (modelgeom != m_selGeometry && modelgeom.LayerIndex == layers.IndexOf("SelectedGeometry"))
                {
                    modelgeom.LayerIndex = layers.IndexOf("Geometry");
                }
                if (modelgeom != m_selGeometry && modelgeom.LayerIndex == layers.IndexOf("SelectedDefinedGeometry"))
                {
                    modelgeom.LayerIndex = layers.IndexOf("DefinedGeometry");
                }
                if (modelgeom == m_selGeometry && modelgeom.LayerIndex == layers.IndexOf("Geometry") && !modelgeom.StrakeDefined)
                {
                    modelgeom.LayerIndex = layers.IndexOf("SelectedGeometry");
                }
                if (modelgeom == m_selGeometry && modelgeom.LayerIndex == layers.IndexOf("DefinedGeometry") && modelgeom.StrakeDefined)
                {
                    modelgeom.LayerIndex = layers.IndexOf("SelectedDefinedGeometry");
                }
            }
        }


        /// <summary>
        /// Layers are reset before the list is emptied; the reverse order would leave the former
        /// picks on highlight layers.
        /// </summary>
        internal void ClearPickList()
        {
            UpdateLayers(m_pickList, false);
            m_pickList.Clear();
        }

        /// <summary>
        /// Cleanup runs in edge or node selection mode, or whenever temporary edges exist, and it
        /// assumes m_selGeometry is set. Those edges are removed from the viewport and the geometry
        /// is made visible again. In any other state it falls through to NeedtoSelectGeometry.
        /// </summary>
        internal void ClearEdgeMode(DisplayModeType displayMode = DisplayModeType.GeometryMode)
        {
            if (m_viewport.GetSelectionMode() == SelectionModeType.EdgeMode || m_edgeList.Count > 0 || m_viewport.GetSelectionMode() == SelectionModeType.Node)
            {
                foreach (Entity edge in m_edgeList)
                {
                    edge.Selected = false;
                    m_viewport.Entities.Remove(edge);
                }
                m_edgeList.Clear();
                m_selGeometry.Visible = true;

                UpdateLayers(m_pickList, false);
                m_pickList.Clear();
                // Selection mode is reset and EPPs are shown again only when the caller is
                // returning to geometry mode.
                if (displayMode == DisplayModeType.GeometryMode)
                {
                    m_viewport.SetSelectionMode(SelectionModeType.GeometryMode);
                    ShowEPPForGeometry();
                }
                UpdateLayers(new List<Entity>() { m_selGeometry }, true);
            }
            else
            {
                NeedtoSelectGeometry();
            }
        }

        /// <summary>
        /// Marks every viewport entity unselectable; Selected flags and layers are left unchanged.
        /// </summary>
        internal void SetSelectionFalse()
        {
            foreach (Entity entry in from entity in m_viewport?.Entities
                                     select entity)
            {
                entry.Selectable = false;
            }
        }

        /// <summary>
        /// Clears all selection and restores shaded display, then clears the modes that conflict
        /// with the current selection mode. ClearMultipleMode runs after every case.
        /// </summary>
        internal void SwitchSelection()
        {
            ClearSelection();
            m_viewport.DisplayMode = devDept.Eyeshot.displayType.Shaded;

            switch (m_viewport.GetSelectionMode())
            {
                #region Node

                case SelectionModeType.Node:
                    {
                        ClearEdgeMode();
  
                        if (m_viewport.GetDisplayMode() == DisplayModeType.StiffenerMode)
                        {
                            ClearStrakeMode();
                            ClearEPPMode();

                            // In stiffener display with node picking, the geometry is made
                            // unselectable so that clicks reach the nodes instead.
                            m_selGeometry.Selectable = false;
                        }
                        break;
                    }
                #endregion Node

                #region GeometryMode

                case SelectionModeType.GeometryMode:
                    {
                        ClearStrakeMode();  

                        if (m_viewport.GetDisplayMode() == DisplayModeType.StiffenerMode)
                        {
                            ClearEPPMode();
                        }
                        break;
                    }
                #endregion GeometryMode
  
                #region Strake Mode

                case SelectionModeType.StrakeMode:
                    // Longitudinal assessment keeps its strake state when entering strake or
                    // stiffener selection.
                    if (m_selectedModule != EnumModules.LongitudinalAssessment)
                    {
                        ClearStrakeMode();
                    }
                    ClearStiffenerMode();
                     
                    break;

                #endregion Strake Mode  

                #region Stiffener Mode

                case SelectionModeType.StiffenerMode:
                    if (m_selectedModule != EnumModules.LongitudinalAssessment)
                    {
                        ClearStrakeMode();
                    }
                    ClearEPPMode();                    
                    break;
                #endregion Stiffener Mode

                #region Stiffeners_epp  
                case SelectionModeType.EppMode: 
                    { 
                        ClearStiffenerMode();                          
                        break;
                    }
                #endregion Stiffeners_epp 

                #region Excitation
                case SelectionModeType.SpaceMode:
                    {
                        // Space mode switches to hidden-line display with a single fill color and
                        // entity-colored edges, drawn from the last frame's silhouettes.
                        m_viewport.DisplayMode = devDept.Eyeshot.displayType.HiddenLines;
                        m_viewport.HiddenLines.ColorMethod = hiddenLinesColorMethodType.SingleColor;
                        m_viewport.HiddenLines.EdgeColorMethod = edgeColorMethodType.EntityColor;
                        m_viewport.HiddenLines.SilhouettesDrawingMode = silhouettesDrawingType.LastFrame;

                        ClearEppModeForExcitation();
                        break;
                    }
                #endregion Excitation
            }

            ClearMultipleMode();
        }

        #endregion

    }
}
