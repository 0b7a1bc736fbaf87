using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Eyeshot.Entities;

namespace Csrs.Modeler
{
    /// <summary>
    /// Members of the selection manager its pieces and the viewport use that none of the pieces
    /// declares (written from those callers).
    /// </summary>
    internal partial class PickManager
    {
        /// <summary>A stiffener (or a member on it) was picked last.</summary>
        private bool IsStifflBeamSelected;

        /// <summary>Geometry just loaded: nothing is selectable until a mode makes it so.</summary>
        private void OnGeometryLoaded() => SetNoneSelectable();

        /// <summary>The viewport's display mode (geometry, strake, stiffener ...).</summary>
        internal DisplayModeType DisplayModeType
        {
            get => m_viewport.DisplayModeType;
            set => m_viewport.DisplayModeType = value;
        }

        /// <summary>Selects the geometry with the given id (the viewport's form of SelectedGeometry).</summary>
        internal void SelectGeometry(int geomId) => SelectedGeometry = geomId;

        /// <summary>The stiffener tab the user is on (stiffeners or their properties).</summary>
        internal void SetSelectedStiffenerTab(StiffenerSelection selection) => StiffenerSelectionType = selection;

        /// <summary>
        /// 1 when a picked stiffener is no more than the flange of another (it goes with that
        /// stiffener); a stiffener's flange is drawn with it and not picked on its own, so 0.
        /// </summary>
        private int CheckStiffenerFlange() => 0;

        /// <summary>The next free geometry id of the section.</summary>
        private int GetNextId() => m_section?.m_geomList == null || m_section.m_geomList.Count == 0 ? 1 : m_section.m_geomList.Keys.Max() + 1;

        // Steps of the split, spline, direction and connect commands (PickManager.EditCommands.cs), written from
        // their names and the commands that call them.

        /// <summary>
        /// Tells the user something: with a message, a notice titled as given; without one, the
        /// title names the command the view now waits on (kept as the command prompt).
        /// </summary>
        private static void ExecuteShowMessage(PickManager manager, string title, string message = null)
        {
            if (message != null)
                manager.OnRaiseNotification(title, message);
            else
                manager.CommandPrompt = title;
        }

        /// <summary>The command the view waits on ("SplitCommand", "ConnectCommand" ...), empty when none.</summary>
        internal string CommandPrompt { get; private set; } = string.Empty;

        /// <summary>Writes the message to the program's log.</summary>
        private static void ExecuteLogMessage(string message) => Logger.LogMessage(message, EnumCategory.Error);

        /// <summary>Puts the section's nodes back to their layer colour and unselected (ends the highlighting the split shows).</summary>
        private void ExecuteRemoveAllSplitMemberOperation(bool keepSelection, bool refresh)
        {
            if (m_section?.NodeList == null)
                return;
            foreach (var node in m_section.NodeList.Values)
            {
                node.ColorMethod = devDept.Eyeshot.Entities.colorMethodType.byLayer;
                if (!keepSelection)
                    node.Selected = false;
            }
            if (refresh)
                m_viewport.Invalidate();
        }

        /// <summary>The highlighted nodes of the selected geometry go back to their layer colour.</summary>
        private static void ExecuteClearSelGeometYellowColorOperation(PickManager manager) => manager.ExecuteRemoveAllSplitMemberOperation(true, false);

        /// <summary>The node highlighting ends and the nodes can no longer be edited as split points.</summary>
        private static void ExecuteDenyEditOfSelGeometYellowColorOperation(PickManager manager) => manager.ExecuteRemoveAllSplitMemberOperation(false, false);

        /// <summary>Shows or hides the geometry.</summary>
        private static void ExecuteGeometryPropertyVisibility(ModelGeometry geometry, bool visible)
        {
            if (geometry != null)
                geometry.Visible = visible;
        }

        /// <summary>The geometry exists and has segments.</summary>
        private static bool IsSelGeometryValid(ModelGeometry geometry) => geometry != null && geometry.CurveList.Count > 0;

        /// <summary>The geometry takes the selected state (its colour follows).</summary>
        private static void ExecuteTranslateProperty(ModelGeometry geometry, bool selected)
        {
            if (geometry != null)
                geometry.Selected = selected;
        }

        /// <summary>Every geometry of the section is shown again.</summary>
        private void ExecuteResetViewportVisibilityOperation(PickManager manager)
        {
            if (m_section?.m_geomList != null)
                foreach (var geometry in m_section.m_geomList.Values)
                    geometry.Visible = true;
        }

        /// <summary>The selected geometry's inner nodes are shown for picking.</summary>
        private static void ExecuteHighlightNodesOperation(PickManager manager) => manager.HighlightNodes();

        /// <summary>The section is drawn again.</summary>
        private static void ExecuteShowSectionOperation(PickManager manager) => manager.m_viewport.Invalidate();

        /// <summary>The viewport goes back to the given display mode.</summary>
        private static void ExecuteResetDisplayModeOperation(PickManager manager, DisplayModeType mode) => manager.DisplayModeType = mode;

        /// <summary>The geometry is shown selected while its direction is changed (the first one starts the change).</summary>
        private static void ExecuteMemberOrientationOperation(ModelGeometry geometry, bool selected) => ExecuteTranslateProperty(geometry, selected);

        /// <summary>The geometry can be picked again afterwards.</summary>
        private static void ExecuteFutureSelectionVisibilityOperation(ModelGeometry geometry)
        {
            if (geometry != null)
                geometry.Selectable = true;
        }

        /// <summary>The command the selection manager carries on with ("None" ends it).</summary>
        private static void ExecuteSetCurrentSelectedMemberOperation(PickManager manager, string command) => manager.CommandArgs = command;

        // Steps of the fillet and context-menu commands (PickManager.FilletAndContextMenu.cs), written from their names
        // and callers.

        /// <summary>The viewport shows the given display mode.</summary>
        private void SetDisplayMode(DisplayModeType mode) => DisplayModeType = mode;

        /// <summary>The viewport picks the named kind of entity ("None" for nothing).</summary>
        private void SetSelectionMode(string mode) =>
            m_viewport.SelectionMode = System.Enum.TryParse(mode, out SelectionModeType parsed) ? parsed : SelectionModeType.None;

        /// <summary>Turns the radius box's input check on or off (off before the box closes).</summary>
        private static void SetPopupValidation(RadiusPopup popup, bool validate)
        {
            if (popup != null)
                popup.ValidateInput = validate;
        }

        /// <summary>The blank 16-pixel icon of the context-menu items (the program's image list is not part of it).</summary>
        private static readonly System.Drawing.Image BlankImage = new System.Drawing.Bitmap(16, 16);

        /// <summary>The cut-plane tools follow the context menu (on while it is shown in geometry mode).</summary>
        private bool m_cutPlaneToolsEnabled;
        private void UpdateCutPlaneToolBar(bool enable) => m_cutPlaneToolsEnabled = enable;

        // Steps of the selection reset (PickManager.cs), written from their names and callers.

        /// <summary>The last key pressed in the viewport (Escape ends the current pick).</summary>
        internal System.Windows.Forms.KeyEventArgs KeyArgs { get; set; }

        /// <summary>The entity picked last (none after Escape).</summary>
        internal Entity SelectedEntity { get; set; }

        /// <summary>Keeps the key the viewport passes on (the selection manager reacts to Escape).</summary>
        internal static void KeyBoardEvent(PickManager manager, System.Windows.Forms.KeyEventArgs e)
        {
            if (manager == null)
                return;
            manager.KeyArgs = e;
            manager.ProcessPickEvent();
        }

        /// <summary>Whether undo and redo are offered for the current pick.</summary>
        internal bool CanUndo { get; private set; }
        internal bool CanRedo { get; private set; }
        private void UpdateUndoRedoFlag(bool canUndo, bool canRedo)
        {
            CanUndo = canUndo;
            CanRedo = canRedo;
        }

        /// <summary>Resets the selection and shows the given display mode.</summary>
        internal void SwitchSelection(DisplayModeType displayMode)
        {
            DisplayModeType = displayMode;
            SwitchSelection();
        }

        /// <summary>Clears the highlighting of every entity of the named layer (the one-layer form).</summary>
        private void ClearSelection(string selectedLayerName)
        {
            if (string.IsNullOrEmpty(selectedLayerName))
            {
                ClearPickList();
                return;
            }
            int layer = m_viewport.Layers.IndexOf(selectedLayerName);
            foreach (var entity in m_viewport.Entities.Where(p => p.LayerIndex == layer))
                entity.Selected = false;
        }

        /// <summary>The picked stiffeners go back to the stiffener layer.</summary>
        private void ClearStiffenerSelection() => ClearSelection("SelectedStiffener", "Stiffener");

        /// <summary>The highlighted strakes go back to the strake layer.</summary>
        private void ClearStrakeSelection() => ClearSelection("HighlightedStrake", "Strake");

        /// <summary>Leaves picking of the kind: its entities go back to their layer and can no longer be picked.</summary>
        private void ClearMode<T>(string selectedLayerName, string layerName) where T : Entity
        {
            ClearSelection(selectedLayerName, layerName);
            foreach (var entity in m_viewport.Entities.OfType<T>())
                entity.Selectable = false;
        }

        private void ClearStrakeMode() => ClearMode<LongStrake>("HighlightedStrake", "Strake");
        private void ClearStiffenerMode() => ClearMode<LongStiffener>("SelectedStiffener", "Stiffener");
        private void ClearEPPMode() => ClearMode<EndPointPosition>("SelectedEpp", "Epp");

        /// <summary>Leaves end-point picking when the spaces are picked (the space mode shows no end points).</summary>
        private void ClearEppModeForExcitation()
        {
            ClearEPPMode();
            foreach (var space in m_viewport.Entities.OfType<LongSpace>())
                space.Selectable = true;
        }

        /// <summary>Drops a pick of several entities (only one mode's entities stay picked).</summary>
        private void ClearMultipleMode()
        {
            if (m_pickList.Count > 1)
                ClearPickList();
        }

        /// <summary>No geometry is picked: the geometries become pickable.</summary>
        private void NeedtoSelectGeometry() => SetGeometrySelection();

        /// <summary>The last node a stiffener offset was picked from is given up (the named pick starts again).</summary>
        private void DeleteLastStiffenerNode(string pick)
        {
            if (SelectionType == pick)
                SelectionType = string.Empty;
        }

        /// <summary>What the next pick gives ("OffsetFrom": the node a stiffener is offset from).</summary>
        internal string SelectionType { get; set; } = string.Empty;

        /// <summary>The nodes of the selected geometry can be picked.</summary>
        private void AddGeometryNodeSelection()
        {
            if (m_selGeometry == null || m_section?.NodeList == null)
                return;
            foreach (int id in m_selGeometry.NodeList.Values.SelectMany(p => p).Distinct())
                if (m_section.NodeList.TryGetValue(id, out var node))
                    node.Selectable = true;
        }

        // Steps of the geometry, node and strake picks (PickManager.GeometrySelection.cs), written from their names
        // and callers.

        /// <summary>Selects or clears the entity (one-entity form of SetSelectEntities).</summary>
        private void UpdateSelectItemList(Entity entity, bool select) => SetSelectEntities(new List<Entity>() { entity }, select);
        private void UpdateSelectItemList(List<Entity> entities, bool select) => SetSelectEntities(entities, select);

        /// <summary>The entities under the mouse are highlighted as the new pick.</summary>
        private void UpdatePickList(List<Entity> entities) => UpdateLayers(entities, true);

        /// <summary>The geometry with the id is put on its selected (or plain) layer.</summary>
        private void SetSelectedColor(int geomId, bool selected = true)
        {
            var geometry = m_section?.GetGeometry(geomId);
            if (geometry != null)
                UpdateGeometryLayer(selected, geometry);
        }

        /// <summary>The selected geometry is shown on its selected layer (the section's display follows it).</summary>
        private void ResetSectionDisplayParam(ModelGeometry geometry)
        {
            if (geometry != null)
                UpdateGeometryLayer(true, geometry);
        }

        /// <summary>The node a stiffener is offset from (picked while SelectionType is "OffsetFrom").</summary>
        internal CsrsPoint OffsetNode { get; private set; }
        private void Set123AxisStatus(Entity node) => OffsetNode = node as CsrsPoint;

        /// <summary>The offset pick is over.</summary>
        private void ResetOffsetSelectAxisLabel() => SelectionType = string.Empty;

        /// <summary>Zooms to show the whole section.</summary>
        private void ZoomOnEntities(bool refresh)
        {
            m_viewport.ZoomFit();
            if (refresh)
                m_viewport.Invalidate();
        }

        // Steps of the pick modes (Torneno PickManager.SelectionModes.cs), written from their names and callers.

        /// <summary>The stiffeners of the geometry are picked (or let go) together.</summary>
        private void SelectStiffenerGroup(bool select, ModelGeometry geometry)
        {
            if (geometry?.LongStiffList != null)
                SetSelectEntities(geometry.LongStiffList.Values.SelectMany(p => p).Cast<Entity>().ToList(), select);
        }

        /// <summary>The geometry's nodes can be picked (or no longer).</summary>
        private void DefineSelectedNode(ModelGeometry geometry, bool select)
        {
            if (geometry == null || m_section?.NodeList == null)
                return;
            foreach (int id in geometry.NodeList.Values.SelectMany(p => p).Distinct())
                if (m_section.NodeList.TryGetValue(id, out var node))
                    node.Selectable = select;
        }

        /// <summary>The end-point position with the id is no longer picked.</summary>
        private void UnDefineEpp(int eppId)
        {
            if (m_section?.EPPList != null && m_section.EPPList.TryGetValue(eppId, out var position))
                position.Selected = false;
        }

        /// <summary>The section keeps no 2D coordinate text, so the coordinates are always set anew.</summary>
        private string Get2dData() => string.Empty;

        // What the viewport asks of the selection manager under names of its own.

        /// <summary>The open project and the compartment view the viewport hands on.</summary>
        internal Csrs.DataModel.Entities.ProjectModel Project { get; set; }
        internal object SectionView { get; set; }

        /// <summary>The end-point positions of the picked geometry are shown.</summary>
        internal void ShowEPPForGeometry() => ShowEPPForGeometry(new List<Entity>() { m_selGeometry });

        internal void ZoomFit() => ZoomOnEntities(true);

        /// <summary>The shear-flow pick of the assessment: the element with the index is picked (or let go).</summary>
        internal void ResetSelectedIndex(bool notSelected, int index) => ShearSelection(notSelected, index, false);

        /// <summary>The command the picks serve ("None" for plain selection).</summary>
        internal void SetActivePickLogic(string command) => CommandArgs = command;

        /// <summary>Deletes the geometry, asking first when told to.</summary>
        internal void DeleteEntityWithMessageBox(int geomId, bool ask)
        {
            if (!ask || DeletionShowDialog())
                ExecuteDeleteFrmTaskPane(geomId);
        }

        /// <summary>The geometries in the list are shown.</summary>
        internal void ShowOrHideGeometry(List<Entity> entities)
        {
            foreach (var geometry in entities.OfType<ModelGeometry>())
                geometry.Visible = true;
        }

        /// <summary>The edge pick ends (mouse up) and the viewport goes to the given display mode.</summary>
        internal void GeometryMouseUp(DisplayModeType displayMode)
        {
            ProcessSelectionCompleted();
            DisplayModeType = displayMode;
        }

        /// <summary>The node the viewport edits.</summary>
        internal void SetNodeDisplay(Csrs.DataModel.Entities.NodeDisplay node) => SelectedNodeDisplay = node;

        /// <summary>Nothing is left picked; the message says why.</summary>
        internal void RemoveSelection(string title, string message)
        {
            ClearPickList();
            ClearSelection();
            if (!string.IsNullOrEmpty(message))
                OnRaiseNotification(title, message);
        }

        /// <summary>The measuring (dimension) command ends.</summary>
        internal void CloseDimPanel()
        {
            if (CommandArgs == "Dimension")
                CommandArgs = "None";
        }

        /// <summary>The entity picked last by a measurement is let go.</summary>
        internal static void ClearLastSelectedMeasureObject(PickManager manager, Modeler2DView view)
        {
            if (manager?.SelectedEntity != null && manager.CommandArgs == "Dimension")
            {
                manager.SelectedEntity.Selected = false;
                manager.SelectedEntity = null;
            }
        }

        /// <summary>Picked entities that cannot be picked in the current mode are let go.</summary>
        internal static void ReClassifySelectdEntities(PickManager manager, Modeler2DView view)
        {
            foreach (var entity in view.Entities.Where(p => p.Selected && !p.Selectable))
                entity.Selected = false;
        }

        /// <summary>The entity picked last is let go.</summary>
        internal void ClearLastSelectedObject()
        {
            if (SelectedEntity != null)
                SelectedEntity.Selected = false;
            SelectedEntity = null;
        }

        /// <summary>Reverses the direction of a geometry joined to the selected one (the selected geometry itself is passed with true).</summary>
        internal void ReverseGeometry(bool isSelectedGeometry, ModelGeometry geometry) => geometry.ReverseDirection();

        internal sealed partial class StiffenerGroupCounter
        {
            /// <summary>The long stiffeners of each stiffener group picked, by group id.</summary>
            public Dictionary<int, List<LongStiffener>> _stiffGrps = new Dictionary<int, List<LongStiffener>>();

            /// <summary>The long stiffeners picked.</summary>
            public List<LongStiffener> _stiffeners = new List<LongStiffener>();

            /// <summary>Clears the highlight of the group's long stiffeners, or shows it again as the group's selection flag says.</summary>
            private void ResetHighlightLongStiffeners(Csrs.DataModel.Entities.StiffenerModel group, bool clear)
            {
                foreach (LongStiffener stiffener in _stiffeners.Where(s => s.SelectedStiffenerGroupId == group.StiffenerGroupID.Value))
                    stiffener.Selected = !clear && group.IsSelected.Value;
            }

            /// <summary>Clears the highlight of the stiffener's long stiffeners, or shows it again as its selection flag says.</summary>
            private void ResetHighlightLongStiffeners(Csrs.DataModel.Entities.StiffenerProperty property, bool clear)
            {
                foreach (LongStiffener stiffener in _stiffeners.Where(s => s.IsDefinedBy(property)))
                    stiffener.Selected = !clear && property.IsSelected.Value;
            }
        }
    }
}
