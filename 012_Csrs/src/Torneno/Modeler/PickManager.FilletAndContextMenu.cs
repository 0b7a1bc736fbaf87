/*
 * Runs the fillet workflow between two picked segments and builds and drives the modeler's
 * right-click context menu. A fillet starts in ExecuteFilletCommand, which checks the picks and
 * opens the radius popup. Its accept handler calls FilletWith on the selected geometry, swaps the
 * two picked edges for the trimmed curves and the new arc in both m_edgeList and the section's
 * SegmentsList, and publishes a "Fillet" CADEvents message. On opening, the context menu resets
 * its items and then calls the Enable*Action delegate that SetContextMenuDecision registered for
 * the viewport's current selection mode. If no delegate is registered for that mode, the menu is
 * cancelled.
 */
using System;
using Csrs.Common;
using System.Collections.Generic;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Serialization;
using devDept.Graphics;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.Practices.Prism.UnityExtensions;
using System.Windows;
using System.Windows.Media;
using Csrs.Common.EventAggregator;
using System.Linq;
using Csrs.DataModel.Entities;
using Colors = System.Windows.Media.Colors;
using Csrs.Common.CommonEntities.Enumeration;
using System.Windows.Media.Media3D;
using Csrs.Modeler.Utilities;
using System.Windows.Controls;
using Csrs.Common.CommonEntities;
using System.Windows.Threading;
using Microsoft.Win32;
using System.Runtime.Remoting.Messaging;
using System.ComponentModel;
using Csrs.Modeler.Event.Operations;
using Arc = devDept.Eyeshot.Entities.Arc;

namespace Csrs.Modeler
{
    partial class PickManager
    {
        /// <summary>
        /// Works on the first two picked entities, whose EntityData holds segment ids. The radius
        /// popup is offered only when neither pick is an arc and the second segment is in the first
        /// segment's connection list.
        /// </summary>
        private void ExecuteFilletCommand()
        {
            try
            {
                if (!m_pickList.Any(p => p.GetType().Name == "Arc"))
                {
                    int firstSegID = (int)m_pickList[0].EntityData;
                    int secondSegId = (int)m_pickList[1].EntityData;
                    // m_connectionList is looked up by the first segment id, and its entry lists
                    // the ids of segments joined to it, so only adjacent segments pass this test.
                    bool isContains = m_selGeometry.m_connectionList[firstSegID].Any(x => x == secondSegId);
                    if (isContains && m_pickList.All(p => typeof(Arc) != p.GetType()))
                    {
                        PopupRadius();
                        // ShowDialog blocks until the popup is closed by one of the fillet_*
                        // handlers below.
                        m_radiusPopup.ShowDialog();
                    }
                    else
                    {
                        OnRaiseNotification("", Csrs.Resources.Errors.ResourceManager.GetString("G00068"));
                        SetDisplayMode(DisplayModeType.GeometryMode);
                    }
                }
                else
                {
                    OnRaiseNotification("", Csrs.Resources.Errors.ResourceManager.GetString("G00285"));
                    SetDisplayMode(DisplayModeType.GeometryMode);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged with the M0029 prefix and are not rethrown, so execution
                // continues to the reset below.
                Logger.LogMessage(Csrs.Resources.Errors.ResourceManager.GetString("M0029") + " " + ex.Message, EnumCategory.Error);
            }
            // Runs after every path: the dialog, either error message, or a caught exception.
            SetSelectionMode("None");
        }

        /// <summary>
        /// Packs the finished fillet into the CADEventArgs property bag and publishes it. The arc's
        /// end points are cast to Point2D and sent as coordinate arrays. "Id" is the selected
        /// geometry's EntityData and "OldSegmentID" is the arc's own EntityData. The m_eventArgs
        /// field is replaced on every call.
        /// </summary>
        private void ExecuteFilletOperation(Arc arc, int previousNodeID, double radius)
        {
            m_eventArgs = new CADEventArgs();
            double[] filletStart = ((Point2D)arc.StartPoint).ToArray();
            double[] filletEnd = ((Point2D)arc.EndPoint).ToArray();
            m_eventArgs.Properties.Add("Operation", "Fillet");
            m_eventArgs.Properties.Add("Id", (int)m_selGeometry.EntityData);
            m_eventArgs.Properties.Add("FilletStart", filletStart);
            m_eventArgs.Properties.Add("FilletEnd", filletEnd);
            m_eventArgs.Properties.Add("PreviousNodeId", previousNodeID);
            m_eventArgs.Properties.Add("Radius", radius);
            m_eventArgs.Properties.Add("OldSegmentID", (int)((Entity)arc).EntityData);
            this.EventManager.GetEvent<CADEvents>().Publish(m_eventArgs);
        }

        void fillet_FlipClick(object sender,
       RoutedEventArgs e)
        {
            // Closes both the radius popup and m_modelWindow without running FilletWith.
            m_radiusPopup.Close();
            m_modelWindow.Close();
        }

        void fillet_DeclineClick(object sender,
       RoutedEventArgs e)
        {
            SetPopupValidation(m_radiusPopup, false);
            m_radiusPopup.Close();
            // Layers are updated while m_pickList still holds the picks, so this must come before
            // Clear.
            UpdateLayers(m_pickList, false);
            m_pickList.Clear();
        }
        void fillet_AcceptClick(object sender,
       RoutedEventArgs e)
        {
            SetPopupValidation(m_radiusPopup, false);
            m_radius = Convert.ToDouble(((System.Windows.Controls.TextBox)m_radiusPopup.InputValue).Text);
            m_radiusPopup.Close();

            Arc intersectingArc = null;
            devDept.Geometry.Point3D intersectionPoint = null;
            // A pick with null EntityData is treated as segment id 0.
            int startSegmentID = (int)(m_pickList[0].EntityData ?? 0);

            ICurve output = null;
            ICurve secondOutput = null;
            int secondSegmentID = (int)(m_pickList[1].EntityData ?? 0);
            int firstSegIndex = m_selGeometry.GetSegmentIndex(startSegmentID);
            int secondSegIndex = m_selGeometry.GetSegmentIndex(secondSegmentID);
            // Both ids resolve to the same segment index, so nothing is done. The popup has
            // already been closed at this point.
            if (firstSegIndex == secondSegIndex)
            {
                return;
            }
            // Orders the local ids by segment index. For example, with indices 5 and 2, the ids
            // swap so startSegmentID holds the segment at index 2.
            if (firstSegIndex > secondSegIndex)
            {
                int segID = startSegmentID;
                startSegmentID = secondSegmentID;
                secondSegmentID = segID;
            }
            // FilletWith fills in the new arc, the intersection point and the two trimmed curves.
            // A return of 1 exits silently. A return of 0 with a non-null arc is success. A return
            // of 4 selects message GE00226, and any other result uses G00068.
            int isOperate = m_selGeometry.FilletWith(m_radius, (int)m_pickList[0].EntityData, (int)m_pickList[1].EntityData, out intersectingArc, out intersectionPoint, out output, out secondOutput);
            if (isOperate == 1)
            {
                return;
            }
            if (intersectingArc != null && isOperate == 0)
            {
                // The index of the last node with a Line connection type is sent as
                // "PreviousNodeId" with the fillet event.
                NodeDisplay node = NodeDisplayCollection.LastOrDefault(a => a.ConnectionType.Value == Csrs.Common.CommonEntities.Enumeration.ConnectionType.Line);
                var previousIndex = NodeDisplayCollection.IndexOf(node);

                // The two original edges are replaced by three entities: the first trimmed curve,
                // the arc, and the second trimmed curve.
                m_edgeList.Remove(m_pickList[0]);
                m_edgeList.Remove(m_pickList[1]);

                m_edgeList.Add(output as Entity);
                m_edgeList.Add(intersectingArc);
                m_edgeList.Add(secondOutput as Entity);

                var firstSegID = (int)(output as Entity).EntityData;
                var secondSegID = (int)(secondOutput as Entity).EntityData;
                var arcSegId = (int)intersectingArc.EntityData;

                // SegmentsList is keyed by segment id. The trimmed curves overwrite the slots
                // stored under their ids, while the arc is added under its own id.
                m_section.SegmentsList[firstSegID] = output as Entity;
                m_section.SegmentsList[secondSegID] = secondOutput as Entity;
                m_section.SegmentsList.Add(arcSegId, intersectingArc);

                // Published only after the local edge list and section have been updated.
                ExecuteFilletOperation(intersectingArc, previousIndex, m_radius);

                // Returns the viewport to edge picking and regenerates the entities so the trimmed
                // curves and the arc are drawn.
                m_viewport.SelectionMode = SelectionModeType.EdgeMode;
                m_viewport.Entities.Regen();
                SetDisplayMode(DisplayModeType.GeometryMode);
                m_selGeometry.ShowPoint(true);
            }
            else
            {
                string messageID = "G00068";
                string heading = "Invalid Operation";
                if (isOperate == 4)
                {
                    messageID = "GE00226";
                }

                // On failure the picks are released and cleared so the next fillet starts from an
                // empty pick list.
                OnRaiseNotification(heading, Csrs.Resources.Errors.ResourceManager.GetString(messageID));
                UpdateLayers(m_pickList, false);
                m_pickList.Clear();
                m_selGeometry.ShowPointInRed(false);
            }
        }

        /// <summary>
        /// Maps each selection mode to the action that enables its menu items.
        /// ModelerContextMenu_Opening looks up the viewport's SelectionMode in this map.
        /// </summary>
        private void SetContextMenuDecision()
        {
            m_contextMenuDelegate.Add(SelectionModeType.GeometryMode, delegate () { EnableGeometryAction(); });
            m_contextMenuDelegate.Add(SelectionModeType.EdgeMode, delegate () { EnableEdgeAction(); });
            m_contextMenuDelegate.Add(SelectionModeType.StrakeMode, delegate () { EnableStrakeAction(); });
            m_contextMenuDelegate.Add(SelectionModeType.StiffenerMode, delegate () { EnableStiffenerAction(); });
            m_contextMenuDelegate.Add(SelectionModeType.EppMode, delegate () { EnableEppAction(); });
        }
        /// <summary>
        /// Disables every item first, enables Delete when there is at least one pick, and checks
        /// Fillet when there are two or more.
        /// </summary>
        private void EnableEdgeAction()
        {
            DisableActions();
            if (m_pickList.Count > 0)
            {
                m_modelerContextMenu.Items["Delete"].Enabled = true;
            }

            if (m_pickList.Count >= 2)
            {
                CheckForFilletAction();
                return;
            }
        }

        private void EnableStrakeAction()
        {
            EnableDeleteMenu();
        }

        private void EnableStiffenerAction()
        {
            if (StiffenerSelectionType == Common.CommonEntities.Enumeration.StiffenerSelection.SelectEnd)
            {
                EnableDeleteMenu();
            }
        }

        /// <summary>
        /// Nothing changes when there are no picks. In strake mode, Delete is disabled only when
        /// the sole pick is a LongStrake whose Frame flag is set. In stiffener mode, Delete is
        /// enabled only when every pick is a LongStiffener; for example, three picks containing two
        /// stiffeners leave it disabled. In any other mode, Delete is enabled.
        /// </summary>
        private void EnableDeleteMenu()
        {
            if (m_pickList.Count > 0)
            {
                SelectionModeType selectionMode = GetSelectionMode(m_pickList);
                bool bDisableAction = false;
                if (selectionMode == SelectionModeType.StrakeMode)
                {
                    bDisableAction = ((m_pickList.Count == 1) && (m_pickList.Where(p => (p as LongStrake).Frame).Count() == 1)) ? true : false;
                    m_modelerContextMenu.Items["Delete"].Enabled = !bDisableAction;
                }
                else if (selectionMode == SelectionModeType.StiffenerMode || (m_viewport.DisplayModeType == DisplayModeType.StiffenerMode))
                {
                    List<LongStiffener> pickedStiffenerList = m_pickList.Where(item => item is LongStiffener).Select(item => item as LongStiffener).ToList();
                    bDisableAction = (m_pickList.Count == pickedStiffenerList.Count()) ? true : false;
                    m_modelerContextMenu.Items["Delete"].Enabled = bDisableAction;
                }
                else
                {
                    m_modelerContextMenu.Items["Delete"].Enabled = true;
                }
            }
        }

        /// <summary>
        /// Swaps Delete for the two frame-system items. HideContextMenuItems reverses this on every
        /// opening, so these items appear only in EPP mode.
        /// </summary>
        private void EnableEppAction()
        {
            m_modelerContextMenu.Items["Delete"].Visible = false;
            m_modelerContextMenu.Items["Longitudinal"].Visible = true;
            m_modelerContextMenu.Items["Transverse"].Visible = true;
            if (m_pickList.Count > 0)
            {
                m_modelerContextMenu.Items["Longitudinal"].Enabled = true;
                m_modelerContextMenu.Items["Transverse"].Enabled = true;
            }
        }

        private void CheckForSplineAction()
        {
            m_modelerContextMenu.Items["Spline"].Enabled = true;
        }
        /// <summary>
        /// Fillet needs more than one curve in the selected geometry. With no selected geometry, it
        /// stays disabled.
        /// </summary>
        private void CheckForFilletAction()
        {
            m_modelerContextMenu.Items["Fillet"].Enabled = this.m_selGeometry != null ? this.m_selGeometry.CurveList.Count > 1 : false;
        }

        /// <summary>
        /// Delete is enabled first and then turned off at the end if nothing is picked. Connect
        /// needs a pick and more than one geometry in the section. Split, Spline and Fillet are
        /// decided only when exactly one entity is picked.
        /// </summary>
        private void EnableGeometryAction()
        {
            m_modelerContextMenu.Items["Delete"].Enabled = true;
            m_modelerContextMenu.Items["Direction"].Enabled = m_pickList.Count > 0;
            if (m_pickList.Count >= 1 && m_section.m_geomList.Count > 1)
            {
                m_modelerContextMenu.Items["Connect"].Enabled = true;
            }

            if (m_pickList.Count == 1 && this.m_selGeometry != null)
            {
                bool isSplit = false;
                if (this.m_selGeometry.m_connectionList.Count > 0)
                {
                    // Counts connected ids across all entries. For example, {1:[2], 2:[1,3]} gives
                    // 3, which is more than 2, so Split is enabled.
                    isSplit = (this.m_selGeometry.m_connectionList.Values.SelectMany(x => x)).Count() > 2;
                }
                else
                {
                    isSplit = this.m_selGeometry.CurveList.Count > 1;
                }
                m_modelerContextMenu.Items["Split"].Enabled = isSplit;
                m_modelerContextMenu.Items["Spline"].Enabled = this.m_selGeometry.CurveList.Count >= 2;
                m_modelerContextMenu.Items["Fillet"].Enabled = this.m_selGeometry.CurveList.Count >= 2;
            }
            if (m_pickList.Count == 0)
            {
                m_modelerContextMenu.Items["Delete"].Enabled = false;
            }
        }
        /// <summary>
        /// Builds one menu item. The hotKey's first occurrence in the name is marked with '&amp;'
        /// as its mnemonic, so "Connect" with 'e' becomes "Conn&amp;ect". The match is
        /// case-sensitive, and '\0' means no mnemonic.
        /// </summary>
        private void AddContextMenuItem(string name, char hotKey = '\0', EventHandler clickEvent = null, System.Drawing.Image image = null, Keys shortcutKey = Keys.None, string shortcutKeyString = null)
        {
            ToolStripMenuItem newItem = new ToolStripMenuItem();
            newItem.Name = name;
            newItem.Text = hotKey != '\0' && name.Contains(hotKey) ? name.Insert(name.IndexOf(hotKey), "&") : name;
            if (clickEvent != null)
            {
                newItem.Click += clickEvent;
            }

            if (image != null)
            {
                newItem.Image = image;
            }

            if (!m_modelerContextMenu.Items.Contains(newItem))
            {
                m_modelerContextMenu.Items.Add(newItem);
            }

            if (shortcutKey != Keys.None)
            {
                newItem.ShortcutKeys = shortcutKey;
            }
        }

        /// <summary>
        /// Fixes the menu order, with a "-" separator after Split. Longitudinal and Transverse get
        /// no image and are shown only through EnableEppAction.
        /// </summary>
        private void AddContextMenuItem()
        {
            AddContextMenuItem("Connect", 'e', new EventHandler(this.ConnectMenu_Click), BlankImage, Keys.None, null);
            AddContextMenuItem("Split", 'l', new EventHandler(this.SplitMenu_Click), BlankImage, Keys.None, null);
            m_modelerContextMenu.Items.Add("-");
            AddContextMenuItem("Fillet", 'i', new EventHandler(FilletMenu_Click), BlankImage, Keys.None, null);
            AddContextMenuItem("Direction", 'D', new EventHandler(DirectionMenu_Click), BlankImage, Keys.None, null);
            AddContextMenuItem("Delete", '\0', new EventHandler(this.DeleteMenu_Click), BlankImage, Keys.Delete, null);
            AddContextMenuItem("Spline", 'S', new EventHandler(this.SplineMenu_Click), BlankImage, Keys.None, null);
            AddContextMenuItem("Longitudinal", 'L', this.EppLongFrameSystemClicked);
            AddContextMenuItem("Transverse", 'T', this.EppTransFrameSystemClicked);
        }

        /// <summary>
        /// The "-" check is made against the whole collection, not item i. Afterwards Delete is
        /// forced visible and the EPP items are forced hidden, whatever bVisible is.
        /// </summary>
        private void HideContextMenuItems(bool bVisible = false)
        {
            for (int i = 0; i < m_modelerContextMenu.Items.Count; ++i)
            {
                if (!m_modelerContextMenu.Items.ContainsKey("-"))
                {
                    m_modelerContextMenu.Items[i].Visible = bVisible;
                }
            }

            m_modelerContextMenu.Items["Delete"].Visible = true;
            m_modelerContextMenu.Items["Longitudinal"].Visible = false;
            m_modelerContextMenu.Items["Transverse"].Visible = false;
        }

        /// <summary>
        /// Uses the same collection-wide "-" check as HideContextMenuItems, then calls
        /// UpdateCutPlaneToolBar(true).
        /// </summary>
        private void DisableActions()
        {
            for (int i = 0; i < m_modelerContextMenu.Items.Count; ++i)
            {
                if (!m_modelerContextMenu.Items.ContainsKey("-"))
                {
                    m_modelerContextMenu.Items[i].Enabled = false;
                }
            }

            UpdateCutPlaneToolBar(true);
        }
        private void ModelerContextMenu_Closing(object seneder, ToolStripDropDownClosingEventArgs e)
        {
        }

        private void ModelerContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Stores the menu's screen position in Tag as a System.Drawing.Point, taken when the
            // menu opens.
            m_modelerContextMenu.Tag = new System.Drawing.Point(m_modelerContextMenu.Left, m_modelerContextMenu.Top);

            HideContextMenuItems();
            if (this.m_viewport.DisplayModeType != DisplayModeType.GeometryMode)
            {
                UpdateCutPlaneToolBar(false);
            }

            // Stiffener span selection, either through span display mode or stiffener mode with
            // SelectSpan, has no context menu.
            if ((this.m_viewport.DisplayModeType == DisplayModeType.StiffenerSpanMode) || ((this.m_viewport.DisplayModeType == DisplayModeType.StiffenerMode) && (this.StiffenerSelectionType == Common.CommonEntities.Enumeration.StiffenerSelection.SelectSpan)))
            {
                e.Cancel = true;
                return;
            }

            SelectionModeType selectionMode = this.m_viewport.SelectionMode;
            if (m_contextMenuDelegate.ContainsKey(selectionMode))
            {
                m_contextMenuDelegate[selectionMode]();
                return;
            }
            else
            {
                e.Cancel = true;
            }
        }
        private void EppLongFrameSystemClicked(object sender, EventArgs e)
        {
            ExecuteEppFrameSystemChangeOperation(StiffenerPlatingTypes.Longitudinal);
        }

        private void EppTransFrameSystemClicked(object sender, EventArgs e)
        {
            ExecuteEppFrameSystemChangeOperation(StiffenerPlatingTypes.Transverse);
        }

        /// <summary>
        /// Does nothing unless a viewport exists, something is picked and the viewport is in EPP
        /// selection mode. An undo clone is taken before the change is published.
        /// </summary>
        private void ExecuteEppFrameSystemChangeOperation(StiffenerPlatingTypes frameType = StiffenerPlatingTypes.Unknown)
        {
            if (this.m_viewport == null || m_pickList.Count <= 0)
            {
                return;
            }
            if (this.m_viewport.SelectionMode != SelectionModeType.EppMode)
            {
                return;
            }

            UndoCloneOperation objUndoClone = UndoCloneOperation.GetInstance();
            if (objUndoClone.CreateClone != null)
            {
                objUndoClone.CreateClone();
            }

            // Keeps distinct ids of picks not marked deleted, with null mapped to 0. For example,
            // ids 4, 4 and a deleted 7 give [4].
            List<int> eppList = m_pickList.Where(p => !(p as EndPointPosition).IsDeleted).Select(p => ((int?)p.EntityData) ?? 0).Distinct().ToList();
            m_eventArgs = new CADEventArgs();
            m_eventArgs.Properties.Add("Operation", "EppFrameType");
            // Uses 0 as the geometry id when no geometry is selected or its EntityData is null.
            int mid = (m_selGeometry == null) ? 0 : (int)(((Entity)m_selGeometry).EntityData ?? 0);
            m_eventArgs.Properties.Add("Id", mid);
            m_eventArgs.Properties.Add("EPP", eppList);
            m_eventArgs.Properties.Add("FrameType", frameType);
            this.EventManager.GetEvent<CADEvents>().Publish(m_eventArgs);
        }
    }
}
