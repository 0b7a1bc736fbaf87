/*
 * Handles node edits in the pick manager that come from picks in the viewport, and reports each
 * one through NodeChangeOperation. A picked section geometry fills the missing Y or Z of an
 * intersection node, and a picked existing point copies its ID and coordinates into the node. Both
 * work on a copy made by GetOldNode and swap it into SelectedNodeDisplay for the duration, then
 * restore the previous node. Subscribing to the operation events sets the viewport's selection
 * mode and command for the node type being edited. Fillet updates insert a new Freeform node at an
 * arc's end.
 */
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Enum;
using Csrs.Modeler.Geometry;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Arc = devDept.Eyeshot.Entities.Arc;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
    internal partial class PickManager
    {
        #region Intersection

        /// <summary>
        /// Intersect entity
        /// </summary>
        /// <param name="entity">Entity</param>
        private void IntersectionOfGeonetry(Entity entity)
        {
            // The picked point is passed to the section intersection as a hint, while y and z are
            // replaced by the value the user typed before being used.
            Point3D intPt = m_viewport.m_currentPoint;
            double y = intPt.Y;
            double z = intPt.Z;

            // GetOldNode returns a working copy of the current node; args carries the current node
            // as OldData and the copy as Data, so listeners can compare them.
            var initNodeData = NodeChangeOperation.GetOldNode(SelectedNodeDisplay, NodeChangeOperationType.Selection);
            var args = NodeChangeOperation.GetEventArgs(false);
            args.OldData = SelectedNodeDisplay;
            args.Data = initNodeData;

            // SelectedNodeDisplay is pointed at the copy so the edits below land there, and the
            // original is put back at the end on every path.
            NodeDisplay endNodeData = SelectedNodeDisplay;
            SelectedNodeDisplay = initNodeData;

            // A Z intersection needs a typed Z; ZIntersection returns the Y where the picked
            // geometry, whose id is in EntityData, meets that Z, or null when they do not meet.
            if (SelectedNodeDisplay.NodeType == NodeType.ZIntersection)
            {
                double? typedZ = SelectedNodeDisplay.Z.Value;

                if (typedZ != null)
                {
                    z = (double)typedZ;

                    var nodePos = m_section.ZIntersection((int)entity.EntityData, z, false, intPt, null);

                    if (nodePos != null)
                    {
                        // The node's fields are set between IsInitializing true and false, with
                        // IntersectionGeometry recording which geometry was used.
                        SelectedNodeDisplay.IsInitializing = true;
                        SelectedNodeDisplay.NodeIDInputType = EnumInputType.Input;
                        SelectedNodeDisplay.IntersectionGeometry.Value = (int)entity.EntityData;
                        SelectedNodeDisplay.Y.Value = nodePos;
                        SelectedNodeDisplay.YInputType = EnumInputType.Input;
                        typedZ = SelectedNodeDisplay.Z.Value;

                        // Z is read again after Y is set, and only if it is empty is it filled
                        // from the typed z and marked as coming from the selection.
                        if (!typedZ.HasValue)
                        {
                            SelectedNodeDisplay.Z.Value = z;
                            SelectedNodeDisplay.ZInputType = EnumInputType.Selection;
                        }

                        SelectedNodeDisplay.IsInitializing = false;
                        args.Data = SelectedNodeDisplay;
                        // Completion is reported with args, and a handler may set args.Cancel,
                        // which decides the next step.
                        SetOperationCompleted(args);

                        // When accepted, the command is reset to "None" and the viewport returns
                        // to geometry mode; when cancelled, the picked entity is deselected.
                        if (!args.Cancel)
                        {
                            SetCommandArgs("None");
                            m_viewport.DisplayModeType = DisplayModeType.GeometryMode;
                        }
                        else
                        {
                            entity.Selected = false;
                        }
                    }
                    else
                    {
                        // No intersection point: the user is notified with the M0004 message and
                        // the pick is undone.
                        OnRaiseNotification(
                            "Intersection Failed",
                            CsrsFrameworkHelper.GetErrorMessage("M0004"));
                        entity.Selected = false;
                    }
                }
                else
                {
                    // Without a typed Z nothing is computed; the user is asked for one and the
                    // pick is undone.
                    OnRaiseNotification(
                        "Invalid input",
                        "Please enter Z value to find Intersection.");
                    entity.Selected = false;
                }
            }

            // The same flow with the axes swapped: the typed Y goes to YIntersection, and the Z it
            // returns is written into the node.
            if (SelectedNodeDisplay.NodeType == NodeType.YIntersection)
            {
                double? typedY = SelectedNodeDisplay.Y.Value;

                if (typedY != null)
                {
                    y = (double)typedY;

                    var nodePos = m_section.YIntersection((int)entity.EntityData, y, false, intPt, null);

                    if (nodePos != null)
                    {
                        SelectedNodeDisplay.IsInitializing = true;
                        SelectedNodeDisplay.NodeIDInputType = EnumInputType.Input;
                        SelectedNodeDisplay.IntersectionGeometry.Value = (int)entity.EntityData;
                        SelectedNodeDisplay.Z.Value = nodePos;
                        SelectedNodeDisplay.ZInputType = EnumInputType.Input;
                        typedY = SelectedNodeDisplay.Y.Value;

                        if (!typedY.HasValue)
                        {
                            SelectedNodeDisplay.Y.Value = y;
                            SelectedNodeDisplay.YInputType = EnumInputType.Selection;
                        }

                        SelectedNodeDisplay.IsInitializing = false;
                        args.Data = SelectedNodeDisplay;
                        SetOperationCompleted(args);

                        if (!args.Cancel)
                        {
                            SetCommandArgs("None");
                            m_viewport.DisplayModeType = DisplayModeType.GeometryMode;
                        }
                        else
                        {
                            entity.Selected = false;
                        }
                    }
                    else
                    {
                        OnRaiseNotification(
                            "Intersection Failed",
                            CsrsFrameworkHelper.GetErrorMessage("M0004"));
                        entity.Selected = false;
                    }
                }
                else
                {
                    OnRaiseNotification(
                        "Invalid input",
                        "Please enter Y value to find Intersection.");
                    entity.Selected = false;
                }
            }

            // Restores the node that was selected before the method ran, so the working copy only
            // reaches others through args.
            SelectedNodeDisplay = endNodeData;
        }

        #endregion

        /// <summary>
        /// It will update node object for existing node based on selection
        /// </summary>
        /// <param name="entity"></param>
        private bool UpdateNodeObjectUsingExistingNode(Entity entity)
        {
            // Only CsrsPoint picks are handled; anything else returns false and leaves the
            // selected node untouched.
            var selNode = entity as CsrsPoint;

            if (selNode == null)
            {
                return false;
            }

            var initNodeData = NodeChangeOperation.GetOldNode(SelectedNodeDisplay, NodeChangeOperationType.Selection);
            var args = NodeChangeOperation.GetEventArgs(false);
            args.OldData = SelectedNodeDisplay;
            args.Data = initNodeData;

            var prevNodeData = SelectedNodeDisplay;
            SelectedNodeDisplay = initNodeData;
            SelectedNodeDisplay.IsInitializing = true;
            // The picked point's EntityData becomes both the reference ID and the node ID, and its
            // X, Y and Z are copied as input values.
            SelectedNodeDisplay.RefNodeID.Value = (int)selNode.EntityData;
            SelectedNodeDisplay.NodeID.Value = (int)selNode.EntityData;
            SelectedNodeDisplay.NodeIDInputType = EnumInputType.Input;
            SelectedNodeDisplay.X.Value = selNode.Position.X;
            SelectedNodeDisplay.Y.Value = selNode.Position.Y;
            SelectedNodeDisplay.YInputType = EnumInputType.Input;
            SelectedNodeDisplay.Z.Value = selNode.Position.Z;
            SelectedNodeDisplay.ZInputType = EnumInputType.Input;
            SelectedNodeDisplay.IsInitializing = false;

            // After completion is reported, the previous node is restored, and the result is true
            // unless a handler cancelled.
            SetOperationCompleted(args);
            SelectedNodeDisplay = prevNodeData;
            return !args.Cancel;
        }

        /// <summary>
        /// Node operation
        /// </summary>
        /// <param name="entity"></param>
        private void UpdateNode(Entity entity)
        {
            // The direct cast throws InvalidCastException for an entity that is not a CsrsPoint,
            // unlike the as-cast used for existing nodes.
            var mainNode = (CsrsPoint)entity;

            // With no selected node nothing is changed.
            if (SelectedNodeDisplay != null)
                SelectedNodeDisplay.NodeID.Value = (int)mainNode.EntityData;
        }

        /// <summary>
        /// Create strake from selected geometry
        /// </summary>
        /// <param name="selGeometryList"></param>
        private void CreateStrakeFromGeometry(List<Entity> selGeometryList)
        {
            // A null or empty selection does nothing, so ExecuteStrakeOperation is only called
            // with at least one geometry.
            if (selGeometryList == null || selGeometryList.Count <= 0)
            {
                return;
            }

            ExecuteStrakeOperation(selGeometryList);
        }

        /// <summary>
        /// To Initialize CommandArgs based on CSS Command Selected
        /// </summary>
        /// <param name="value"></param>
        private void SetCommandArgs(string value)
        {
            // Writes m_commandArgs directly, while the event handlers below assign the CommandArgs
            // property instead.
            m_commandArgs = value;
        }

        /// <summary>
        /// To re-initialize all events based on loading secion or geometry
        /// </summary>
        /// <param name="bLoading">load geamcontents file or not</param>
        private void SetNodeEvents(bool bLoading)
        {
            // Subscribing happens on every call, so calling this twice without
            // UnSubscribeNodeEvents makes each handler run twice per event.
            SubscribeNodeEvents();

            if (bLoading)
            {
                // OnGeometryLoaded runs only when a file is being loaded, after the handlers are
                // attached.
                OnGeometryLoaded();
            }
        }

        /// <summary>
        /// Subscribe node events
        /// </summary>
        private void SubscribeNodeEvents()
        {
            NodeChangeOperation.Initialized += NodeChangeOperation_Initialized;
            NodeChangeOperation.CancelledEvent += NodeChangeOperation_CancelledEvent;
            CsrsFrameworkHelper.Log(
                "Subscribed NodeChange events",
                Common.CommonEntities.Enumeration.EnumCategory.Model,
                Common.CommonEntities.Enumeration.EnumPriority.Low);
        }

        /// <summary>
        /// unsubscribe node events
        /// </summary>
        private void UnSubscribeNodeEvents()
        {
            // Each -= removes one subscription and does nothing when the handler is not attached.
            NodeChangeOperation.Initialized -= NodeChangeOperation_Initialized;
            NodeChangeOperation.CancelledEvent -= NodeChangeOperation_CancelledEvent;
            CsrsFrameworkHelper.Log(
                "Unsubscribed NodeChange events",
                Common.CommonEntities.Enumeration.EnumCategory.Model,
                Common.CommonEntities.Enumeration.EnumPriority.Low);
        }

        /// <summary>
        /// Node Operation initialized event for existing node and intersect
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NodeChangeOperation_Initialized(object sender, NodeOperationEventArgs e)
        {
            // Only the Initialized state is handled; events raised in other states are ignored
            // here.
            if (e.CurrentState == NodeChangeOperationState.Initialized)
            {
                m_viewport.SetViewMode(EMode.Select);

                // Based on operation selection and mode, we will differentiate the condtionality.
                switch (e.Data.NodeType.Value)
                {
                    // Existing node: the viewport switches to node selection so a point can be
                    // picked, and the command becomes "ExistingNodeCommand".
                    case NodeType.ExistingNode:
                        // In this case, here to highlights all the selectable nodes.
                        m_viewport.SetSelectionMode(SelectionModeType.Node);
                        CommandArgs = "ExistingNodeCommand";
                        break;
                    // Freeform: geometry selection with the command cleared.
                    case NodeType.Freeform:
                        m_viewport.SetSelectionMode(SelectionModeType.GeometryMode);
                        CommandArgs = string.Empty;
                        break;
                    // Y and Z intersection: geometry selection with "IntersectionCommand", and
                    // m_selGeometry, if set, is made unpickable. Any other node type only sets
                    // Select mode and redraws.
                    case NodeType.YIntersection:
                    case NodeType.ZIntersection:
                        // In this case, performing explicitly for the section geometries intersection.
                        m_viewport.SetSelectionMode(SelectionModeType.GeometryMode);
                        CommandArgs = "IntersectionCommand";
                        if (m_selGeometry != null)
                        {
                            m_selGeometry.Selectable = false;
                        }

                        break;
                }

                // Redraws so the new selection mode is shown.
                m_viewport.Invalidate();
            }
        }

        /// <summary>
        /// Node operation cancel event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NodeChangeOperation_CancelledEvent(object sender, NodeOperationEventArgs e)
        {
            // A cancel clears the command only in geometry display mode; in other modes the
            // current command stays.
            if (m_viewport.DisplayModeType == DisplayModeType.GeometryMode)
            {
                CommandArgs = string.Empty;
            }
        }

        /// <summary>
        /// Set operation state
        /// </summary>
        /// <param name="bComplete">If true Command completed else event position</param>
        /// <param name="bNavigationRequest">Moving by tabs or Arrow key</param>
        private static bool SetOperationState(bool bComplete = false, bool bNavigationRequest = false)
        {
            // Forwards to NodeChangeOperation; with the defaults both flags are false.
            return NodeChangeOperation.SetOperationState(bComplete, bNavigationRequest);
        }

        /// <summary>
        /// To set an operation as completed
        /// </summary>
        /// <param name="e"></param>
        private static void SetOperationCompleted(NodeOperationEventArgs e)
        {
            // Marks the operation Completed and passes e, so listeners read e.Data and can set
            // e.Cancel.
            NodeChangeOperation.SetOperationState(NodeChangeOperationState.Completed, e);
        }

        /// <summary>
        /// It will update fillet nodes for strake Dirty refresh and save
        /// </summary>
        private void UpdateFilletNodes(int nodeId, Arc arc)
        {
            // A null arc or a negative index leaves the collection unchanged.
            if (arc == null || nodeId < 0)
            {
                return;
            }

            var newNodeData = new NodeDisplay();
            var prevNodeData = NodeDisplayCollection[nodeId];

            if (NodeDisplayCollection.Count > 0)
            {
                // When nodes exist the new node starts as a copy of the first one; otherwise it
                // starts as an empty NodeDisplay.
                newNodeData = NodeChangeOperation.GetOldNode(NodeDisplayCollection[0]);
            }

            newNodeData.Y.Value = arc.EndPoint.Y;
            newNodeData.Z.Value = arc.EndPoint.Z;
            // The ID is one more than the largest in use, for example 6 when the IDs are 1, 2 and
            // 5.
            newNodeData.NodeID.Value = NodeDisplayCollection.Max(p => p.NodeID.Value) + 1;
            newNodeData.NodeType.Value = NodeType.Freeform;
            // EdgeId is the current edge count, for example 4 when four edges exist.
            newNodeData.EdgeId.Value = m_edgeList.Count;
            newNodeData.ConnectionType.Value = Csrs.Common.CommonEntities.Enumeration.ConnectionType.Arc;
            // nodeId is used as a list index: with nodeId 3 the new node goes to index 4, and
            // every later node moves up by one.
            NodeDisplayCollection.Insert(nodeId + 1, newNodeData);

            // The node at nodeId moves to the arc's start, while the inserted node after it sits
            // at the arc's end.
            prevNodeData.Y.Value = arc.StartPoint.Y;
            prevNodeData.Z.Value = arc.StartPoint.Z;
        }
    }
}
