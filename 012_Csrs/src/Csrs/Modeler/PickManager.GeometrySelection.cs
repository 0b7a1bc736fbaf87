/*
 * Handles what the user picks in the Eyeshot viewport: some methods make whole layers selectable,
 * and others take a list of picked entities and route it by display mode and the current
 * CommandArgs value. A single picked ModelGeometry becomes the current geometry (m_selGeometry and
 * its GeometryID in m_selectedGeometry), its section is reset and highlighted, and a CAD "Select"
 * event is published. m_pickList holds the working selection and is cleared, replaced or added to
 * by nearly every method. Edge editing explodes the current geometry into separate entities on the
 * "Edge" layer, tracked in m_edgeList, and switches the viewport to edge selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Common.EventAggregator;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using Microsoft.Practices.ServiceLocation;

namespace Csrs.Modeler
{
    /// <summary>
    /// Class which directs what selection process will start the data is transffered to the 
    /// required geometrydatamodel for updating purpose
    /// </summary>
    internal partial class PickManager
    {
        #region Private Member functions

        /// <summary>
        /// Set Frame Layers selectable
        /// </summary>
        private void SetStiffenerSelection()
        {
            // Selects frames
            foreach (var frame in m_viewport.Entities.Where(entity => (entity.LayerIndex == m_viewport.Layers.IndexOf("Stiffener")
                        || entity.LayerIndex == m_viewport.Layers.IndexOf("SelectedStiffener")
                        || entity.LayerIndex == m_viewport.Layers.IndexOf("ScantlingStiffenerLayer"))))
            {
                // Only entities already on one of the three stiffener layers are switched on;
                // nothing is made unselectable here, and the layer indices are looked up again for
                // each entity tested.
                frame.Selectable = true;
            }
        }

        /// <summary>
        /// Set Epp Layers Selectable
        /// </summary>
        private void SetEPPSelection()
        {
            // Selects surroundings
            foreach (var surroundings in m_viewport.Entities.Where(entity => (entity.LayerIndex == m_viewport.Layers.IndexOf("Epp")
                        || entity.LayerIndex == m_viewport.Layers.IndexOf("SelectedEpp"))))
            {
                // Same rule as the stiffener version, for the two Epp layers.
                surroundings.Selectable = true;
            }
        }

        /// <summary>
        /// Set Space Layers selectable
        /// </summary>
        private void SetSpaceSelection()
        {
            // Selects surroundings
            foreach (var surroundings in m_viewport.Entities.Where(entity => (entity.LayerIndex == m_viewport.Layers.IndexOf("Space") || entity.LayerIndex == m_viewport.Layers.IndexOf("SelectedSpace"))))
            {
                // Same rule again, for the Space and SelectedSpace layers.
                surroundings.Selectable = true;
            }
        }

        /// <summary>
        /// Process geometry selection
        /// </summary>
        /// <param name="selGeometryList">list of geometry selection</param>
        private void ProcessGeometrySelection(List<Entity> selGeometryList)
        {
            // A null or empty pick returns before ClearSelection, so the existing selection is
            // kept.
            if (selGeometryList == null || selGeometryList.Count <= 0) { return; }
            ClearSelection();
            // Only a pick of exactly one ModelGeometry changes the current geometry and publishes
            // the event; a multi-entity pick skips both but can still fill the pick list below.
            if (selGeometryList.Count < 2 && selGeometryList[0] is ModelGeometry)
            {
                UpdateSelectedGeometry(selGeometryList[0]);
                ResetSectionDisplayParam(m_selGeometry);
                m_eventArgs = new CADEventArgs();
                m_eventArgs["Operation"] = "Select";
                m_eventArgs["Type"] = "Geometry";
                // Unboxing requires EntityData on the current geometry to hold an int.
                m_eventArgs["Id"] = (int)m_selGeometry.EntityData;
                // The subscriber receives ProcessSelectionCompleted as a callback so it can report
                // back when it has handled the selection.
                Action a = new Action(ProcessSelectionCompleted);
                m_eventArgs["SelectionCompleted"] = a;
                EventManager.GetEvent<CADEvents>().Publish(m_eventArgs);
            }
            // The pick list is replaced only in geometry or stiffener display and outside edge
            // selection; otherwise it keeps its earlier contents.
            if (m_viewport.DisplayModeType == DisplayModeType.GeometryMode
                || m_viewport.DisplayModeType == DisplayModeType.StiffenerMode)
            {
                if (m_viewport.SelectionMode != SelectionModeType.EdgeMode)
                {
                    m_pickList.Clear();
                    m_pickList.AddRange(selGeometryList);
                    SetSelectEntities(selGeometryList, true);
                }
            }

            // Every entry left in m_pickList is marked selected, whichever branch ran above.
            foreach (Entity geom in m_pickList)
            {
                geom.Selected = true;
            }
        }

        /// <summary>
        /// update variables with new geomtry
        /// </summary>
        /// <param name="selGeometry"></param>
        private void UpdateSelectedGeometry(Entity selGeometry)
        {
            // Picking the current geometry again does nothing, so its section list is not reset a
            // second time.
            if (selGeometry == null || selGeometry == m_selGeometry) return;
            ModelGeometry oldGeometry = m_selGeometry;

            // A non-ModelGeometry entity leaves m_selGeometry null and returns without changing
            // any colours.
            if ((m_selGeometry = selGeometry as ModelGeometry) == null) { return; }
            // The previous geometry (when there is one) is deselected and its colour reset before the new model index
            // and section are highlighted.
            SetSelectEntities(oldGeometry == null ? null : new List<Entity>() { oldGeometry }, false);
            // The old model index loses its highlight before m_selectedGeometry is overwritten on
            // the next line.
            SetSelectedColor(m_selectedGeometry, false);

            SetSelectedColor(m_selectedGeometry = m_selGeometry.GeometryID);
            // The section list is rebuilt for the new index before that index is coloured as
            // selected.
            m_section.ResetSectionList(m_selectedGeometry);
            SetSelectedColor(m_selectedGeometry, true);

        }

        /// <summary>
        /// Process geometry selection for edit mode
        /// </summary>
        /// <param name="selGeometry">Selected geometry</param>
        private void AddGeometryIntoEdgeSelectionProcessList(ModelGeometry selGeometry)
        {
            // Only acts in geometry display mode.
            if (m_viewport.DisplayModeType != DisplayModeType.GeometryMode) return;
            // A geometry not yet picked replaces the whole pick list, giving a single selection;
            // one already in the list is passed to UpdateSelectItemList instead.
            if (!m_pickList.Contains(selGeometry))
            {
                m_pickList.Clear();
                m_pickList.Add(selGeometry);
            }
            else
            {
                UpdateSelectItemList(selGeometry, true);
            }
        }

        /// <summary>
        /// Convert the selected geometry entities into selectabe edges and add the enitities to selection entities list
        /// </summary>
        /// <param name="selGeometry">Selected Geometry</param>
        private void EnableEdgeEditMode(ModelGeometry selGeometry, bool bHighlightMouseEntities = true)
        {
            if (m_viewport.DisplayModeType != DisplayModeType.GeometryMode) return;
            // A geometry with no curves has nothing to explode into edges, so edge mode is not
            // entered.
            if (selGeometry == null || selGeometry.CurveList.Count <= 0) return;
            ConvertToEdgeMode(selGeometry);
            // With several geometries picked, all of them are marked unselected and then only the
            // edited one is marked selected again.
            if (m_pickList.Count > 1)
            {
                UpdateSelectItemList(m_pickList, false);
                UpdateSelectItemList(new List<Entity>() { selGeometry }, true);
            }

            m_viewport.SelectionMode = SelectionModeType.EdgeMode;
            m_viewport.DisplayModeType = DisplayModeType.GeometryMode;
            if (bHighlightMouseEntities)
            {
                // Builds a 4×4 pixel box centred on the cursor; for example, a mouse at (100, 50)
                // gives a box from (98, 48) to (102, 52).
                System.Drawing.Rectangle p = new System.Drawing.Rectangle();
                p.Location = m_viewport.MousePosition;
                p.X -= 2;
                p.Y -= 2;
                p.Height = p.Width = 4;
                // GetAllCrossingEntities returns indices into m_viewport.Entities, which are
                // mapped back to the entities under the box.
                var ll = (from l in m_viewport.GetAllCrossingEntities(p)
                          where m_viewport.Entities.Contains(m_viewport.Entities[l])
                          select m_viewport.Entities[l]).ToList();
                ll.ForEach(e => { e.Selected = true; });
                UpdatePickList(ll);
                SetSelectEntities(ll, true);
                // The pick list ends up holding only the entities under the cursor, or nothing if
                // none cross the box.
                m_pickList.Clear();
                if (ll.Count > 0)
                {
                    m_pickList.AddRange(ll);
                }
            }
        }

        /// <summary>
        /// Convert the mode of the entity to edge mode for the highlight option, when mouse hover on it
        /// </summary>
        /// <param name="selGeometry">Selected Geometry</param>
        private void ConvertToEdgeMode(ModelGeometry selGeometry)
        {
            // The geometry's component entities replace it on screen, so the original is hidden
            // rather than removed.
            Entity[] selentities = selGeometry.Explode();
            selGeometry.Visible = false;
            Layer edge = m_viewport.Layers[m_viewport.Layers.IndexOf("Edge")];
            // Node IDs are shown for m_selectedGeometry, the current index, not read from the
            // parameter.
            m_section.ShowNodeIdForSelectedGeometry(m_selectedGeometry);
            m_section.HighlightNodeIDsForGeometry(m_selectedGeometry);
            // Edges from a previous edit are removed, so only one geometry's edges are in the
            // viewport at a time.
            m_edgeList.ForEach(p =>
            {
                m_viewport.Entities.Remove(p);
            });
            m_edgeList.Clear();
            foreach (Entity entity in selentities)
            {
                // Exploded entities not yet in the viewport are added on the Edge layer; ones
                // already present are moved onto that layer.
                if (!m_viewport.Entities.Contains(entity))
                {
                    m_viewport.Entities.Add(entity, edge.Name);
                }
                else
                {
                    entity.LayerIndex = m_viewport.Layers.IndexOf(edge.Name);
                }
                entity.Visible = true;
                entity.Selectable = true;
                m_edgeList.Add(entity);
            }
            // The edges start unselected; callers refill the pick list after it is cleared below.
            SetSelectEntities(m_edgeList, false);
            m_viewport.Update();
            m_pickList.Clear();
        }

        /// <summary>
        /// Process Node Selection and other geometry selection based on command
        /// </summary>
        /// <param name="entityForHighlight">Selected entity list</param>
        private void SelectNode(List<Entity> entityForHighlight)
        {
            if (entityForHighlight == null || entityForHighlight.Count <= 0) return;
            // The exact-type test means only a plain CsrsPoint counts as a node pick; the action
            // then depends on CommandArgs, and any other value does nothing.
            if (entityForHighlight.Count < 2 && entityForHighlight[0].GetType() == typeof(CsrsPoint))
            {
                if (CommandArgs == "ExistingNodeCommand")
                {
                    // On success the view returns to geometry mode, the current geometry becomes
                    // the only pick, and CommandArgs is cleared so the next pick is not treated as
                    // another existing-node pick.
                    if (UpdateNodeObjectUsingExistingNode(entityForHighlight[0]))
                    {
                        SetDisplayMode(DisplayModeType.GeometryMode);
                        ClearPickList();
                        ClearSelection();

                        m_pickList.Clear();
                        m_pickList.Add(m_selGeometry);
                        UpdateSelectItemList(m_pickList, true);
                        SetCommandArgs("");
                        m_viewport.Entities.Regen();
                        m_viewport.Refresh();
                    }
                }
                else if (CommandArgs == "OffsetFrom")
                {
                    Set123AxisStatus(entityForHighlight[0]);
                    ResetOffsetSelectAxisLabel();
                }
                else if (CommandArgs == "SplitCommand")
                {
                    ExecuteSplitOperation((CsrsPoint)entityForHighlight[0]);
                }
                else if (CommandArgs == "SplitSpline")
                {
                    ExecuteSplineSplitOperation((CsrsPoint)entityForHighlight[0]);
                }
            }
            else if (entityForHighlight.All(p => p is ModelGeometry))
            {
                ProcessGeometrySelection(entityForHighlight);
            }
        }

        /// <summary>
        /// Process geomtry selected
        /// </summary>
        /// <param name="entityForHighlight">Selected entities list</param>
        private void SelectGeomtry(List<Entity> entityForHighlight)
        {
            if (CommandArgs == "IntersectionCommand")
            {
                // Intersection needs exactly one entity whose type is exactly ModelGeometry.
                if (entityForHighlight.Count < 2 && entityForHighlight[0].GetType() == typeof(ModelGeometry))
                {
                    IntersectionOfGeonetry(entityForHighlight[0]);
                }
            }
            else if (CommandArgs == "ConnectCommand")
            {
                // Connect picks add up across calls without duplicates, and the command runs once
                // at least two entities are gathered.
                foreach (var ent in entityForHighlight)
                {
                    if (!m_pickList.Contains(ent)) m_pickList.Add(ent);
                }
                if (m_pickList.Count >= 2)
                {
                    ExecuteConnectCommand();
                }

            }
            else
            {
                // With no matching command the pick is treated as a plain geometry selection.
                ProcessGeometrySelection(entityForHighlight);
            }
        }
        private void SelectStrake(List<Entity> entityForHighlight)
        {
            // The pick list first takes the whole pick, but a ModelGeometry entry below goes
            // through ProcessGeometrySelection, which clears the selection and may replace the
            // list.
            m_pickList.Clear();
            m_pickList.AddRange(entityForHighlight);
            // Every strake is deselected first, so only strakes in this pick end up selected.
            foreach (StrakeModel strake in StrakeDisplayCollection)
            {
                strake.IsSelected.Value = false;
            }


            foreach (Entity longStiffener in entityForHighlight)
            {
                if (longStiffener is ModelGeometry)
                {
                    ProcessGeometrySelection(new List<Entity>() { longStiffener });
                }
                else
                {
                    longStiffener.Selected = true;
                    // SingleOrDefault expects at most one strake per ID, and EntityData must hold
                    // an int.
                    var strake = StrakeDisplayCollection.SingleOrDefault(p => p.StrakeID.Value == (int)longStiffener.EntityData);
                    if (strake != null)
                    {
                        strake.IsSelected.Value = true;
                    }
                    else
                    {
                        // When no displayed strake matches, a LongStrake instead selects the
                        // geometry stored in m_section.m_geomList under its StrakeId.
                        LongStrake longstrake = longStiffener as LongStrake;
                        if (longstrake != null)
                        {
                            int lastSelectedId = longstrake.StrakeId;
                            List<Entity> ents = new List<Entity>();
                            ents.Add(m_section.m_geomList[lastSelectedId]);
                            ProcessGeometrySelection(ents);
                        }
                    }
                }

            }
            // The view zooms once, after the whole pick has been processed.
            ZoomOnEntities(true);
        }
        #endregion
    }
}
