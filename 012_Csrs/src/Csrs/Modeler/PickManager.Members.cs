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

        // Steps of the split, spline, direction and connect commands (PickManager.4), written from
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
    }
}
