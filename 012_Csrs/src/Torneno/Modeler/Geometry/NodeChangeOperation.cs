/*
 * Tracks one in-progress edit of a NodeDisplay in static, process-wide state and raises an event
 * for each step of it. Initialize cancels any edit on a different node. It then stores the node
 * and a snapshot of its prior values, built by GetOldNode unless one is passed, and raises
 * Initialized. The SetOperationState overloads then drive Cancelling/Cancelled,
 * Completing/Completed, Aborted, Undo and Redo. Each step gets a NodeOperationEventArgs built from
 * the stored node, old node, type and count, and any handler can veto it through Cancel.
 * NodeOperationData's undo log is written on Initialized, Undo and Redo, and cleared after most
 * steps no handler vetoed.
 */
using System;

using Newtonsoft.Json;

using Csrs.DataModel.Entities;
using Csrs.Modeler.Enum;

namespace Csrs.Modeler.Geometry
{
    #region NodeOperationEventArgs

    /// <summary>
    /// Carries one step of a node edit to subscribers; handlers read the current and prior node and
    /// can veto the step by setting Cancel.
    /// </summary>
    public class NodeOperationEventArgs : EventArgs
    {
        private NodeDisplay m_data;
        private NodeDisplay m_oldData;
        private NodeChangeOperationType m_opType;

        /// <summary>
        /// Internal, so only this assembly creates these; GetEventArgs fills them from the
        /// singleton's stored node, old node, type and init count.
        /// </summary>
        internal NodeOperationEventArgs(NodeDisplay node, NodeDisplay oldNode,
            NodeChangeOperationType optype, bool bRequestNavigation, int initCount)
        {
            m_data = node;
            m_oldData = oldNode;
            m_opType = optype;
            this.NavigationRequest = bRequestNavigation;
            this.InitCount = initCount;
        }

        // Data
        public NodeDisplay Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        // OldData
        public NodeDisplay OldData
        {
            get { return m_oldData; }
            set { m_oldData = value; }
        }

        public NodeDisplay OriginalNodeObject { get; set; }

        // CompletingData
        public NodeDisplay CompletingData { get; internal set; }

        // Cancel
        public bool Cancel { get; set; }

        // Navigation request
        public bool NavigationRequest { get; protected set; }

        // OpType
        public NodeChangeOperationType OpType
        {
            get { return m_opType; }
            protected set { m_opType = value; }
        }

        // Initialize count
        public int InitCount { get; protected set; }

        /// <summary>The state the edit is in when the event is raised (set by SetOperationState).</summary>
        public NodeChangeOperationState CurrentState { get; internal set; }
    }

    #endregion NodeOperationEventArgs

    #region NodeChangeOperation

    /// <summary>
    /// All public members are static and act on the single private instance, so only one node edit
    /// is tracked at a time.
    /// </summary>
    public class NodeChangeOperation
    {
        #region Fields

        /// <summary>
        /// Private so that m_instance below is the only instance.
        /// </summary>
        private NodeChangeOperation()
        {
        }

        // Singleton
        private static NodeChangeOperation m_instance = new NodeChangeOperation();

        // State
        private bool m_isAlive;

        /// <summary>
        /// Node currently being edited; null means no edit is active, and most state changes then
        /// return true without raising anything.
        /// </summary>
        private NodeDisplay m_data;
        /// <summary>
        /// Snapshot of the node before the change, used as OldData in every event args.
        /// </summary>
        private NodeDisplay m_oldData;
        private NodeChangeOperationType m_opType;

        /// <summary>
        /// Raised by 1 on each Initialized step that has a subscriber and on Redo, lowered by 1 on
        /// Undo, and passed to handlers as InitCount.
        /// </summary>
        private int m_initCount;
        /// <summary>
        /// Starts at the enum's default value and is moved by the Fire helpers and the Completing
        /// step; a vetoed step puts it back to Initialized.
        /// </summary>
        private NodeChangeOperationState m_currentState;

        #endregion Fields

        #region Properties

        /// <summary>
        /// True once Initialize has stored a non-null node; while false, every SetOperationState
        /// overload returns true at once.
        /// </summary>
        public static bool IsAlive
        {
            get { return m_instance.m_isAlive; }
            private set { m_instance.m_isAlive = value; }
        }

        #endregion Properties

        #region Events

        /// <summary>
        /// Static events keep their subscribers until ClearEvents or explicit removal, across all
        /// edits.
        /// </summary>
        public static event EventHandler<NodeOperationEventArgs> Initialized;
        public static event EventHandler<NodeOperationEventArgs> CompletedEvent;
        public static event EventHandler<NodeOperationEventArgs> CompletingEvent;
        public static event EventHandler<NodeOperationEventArgs> CancelledEvent;
        public static event EventHandler<NodeOperationEventArgs> CancellingEvent;

        /// <summary>
        /// ClearEvents does not reset these two.
        /// </summary>
        public static event EventHandler<NodeOperationEventArgs> UndoEvent;
        public static event EventHandler<NodeOperationEventArgs> RedoEvent;

        #endregion Events

        #region Methods

        /// <summary>
        /// Returns false only for Selection, which raises nothing; every other type returns true,
        /// even when the node is null.
        /// </summary>
        public static bool Initialize(NodeDisplay currentNode, NodeChangeOperationType opType, NodeDisplay oldNode = null)
        {
            //Selecting new object should not generate any event
            if (opType == NodeChangeOperationType.Selection) return false;

            //Ready to initialize new operation
            if (currentNode != m_instance.m_data || m_instance.m_data == null)
            {
                // Ends the previous edit before the new node replaces it; passing false marks the
                // args as not requesting navigation.
                NodeChangeOperation.SetOperationState(
                    NodeChangeOperationState.Cancelled, false);
                // Drops undo entries that belonged to the previous node.
                NodeOperationData.ClearLogUndo();
                m_instance.m_data = currentNode;

                //Create new node object for old data if not passed.
                if (oldNode == null)
                {
                    // Without a supplied old node, GetOldNode copies the current node and restores
                    // the PrevValue of the property named by opType.
                    m_instance.m_oldData = NodeChangeOperation.GetOldNode(currentNode, opType);
                }
                else
                {
                    m_instance.m_oldData = oldNode;
                }
                
                m_instance.m_opType = opType;

                // A null currentNode leaves the operation dead, so the Initialized call below and
                // later state changes do nothing.
                m_instance.m_isAlive = currentNode != null ? true : false;
                NodeChangeOperation.SetOperationState(
                    NodeChangeOperationState.Initialized, false);

                return true;
            }

            //Initialized immediately before
            //Store new operation type, initialize event and return
            m_instance.m_opType = opType;
                // Same node as before: the stored old data is kept, and only the type and a fresh
                // Initialized event change.
                NodeChangeOperation.SetOperationState(
                    NodeChangeOperationState.Initialized, false);
            return true;
        }

        /// <summary>
        /// Convenience overload that builds args from the stored state; while nothing is alive it
        /// returns true without raising events.
        /// </summary>
        public static bool SetOperationState(NodeChangeOperationState opState, bool bNavigationRequest = true)
        {
            if (!NodeChangeOperation.IsAlive) return true;
            if (m_instance.m_data == null) return true;

            NodeOperationEventArgs _arg = NodeChangeOperation.GetEventArgs(
                bNavigationRequest);

            return NodeChangeOperation.SetOperationState(opState, _arg);
        }

        /// <summary>
        /// Returns false when e is null or a handler set Cancel; early exits return true.
        /// </summary>
        public static bool SetOperationState(
            NodeChangeOperationState opState, NodeOperationEventArgs e)
        {
            if (!NodeChangeOperation.IsAlive) return true;
            if (m_instance.m_data == null) return true;
            if (e == null) return false;
            // Lets handlers see which step raised them.
            e.CurrentState = opState;

            switch (opState)
            {
                case NodeChangeOperationState.Initialized:

                    // With no subscriber, neither the count nor the recorded state changes, though
                    // the undo entry is still logged.
                    if (NodeChangeOperation.Initialized != null)
                    {
                        NodeChangeOperation.Initialized(m_instance, e);
                        m_instance.m_initCount++;
                        m_instance.m_currentState = NodeChangeOperationState.Initialized;
                    }
                    // Logged here, but cleared again at the end unless a handler set Cancel.
                    NodeOperationData.LogUndo(e, true);
                    break;

                case NodeChangeOperationState.Cancelled:

                    //Try cancelling
                    if (m_instance.m_currentState == default(NodeChangeOperationState))
                    {
                        // Cancelling runs only while the recorded state still holds the enum's
                        // default value; any other state ends the call with true.
                        NodeChangeOperation.FireCancellingEvent(e);
                    }
                    else return true;

                    //Fire Cancelled event
                    if (m_instance.m_currentState != NodeChangeOperationState.Cancelled)
                    {
                        // If a Cancelling handler vetoed, e.Cancel is already true, so
                        // FireCancelledEvent skips Cancelled and the call returns false.
                        NodeChangeOperation.FireCancelledEvent(e);
                    }
                    else return true;

                    break;

                case NodeChangeOperationState.Completed:

                    //Try completing
                    if (m_instance.m_currentState == default(NodeChangeOperationState))
                    {
                        // Args built by GetEventArgs leave CompletingData null, so this step runs
                        // only for callers that pass args with CompletingData set.
                        if (NodeChangeOperation.CompletingEvent != null &&
                            m_instance.m_data != null &&
                            e.CompletingData != null)
                        {
                            // The state is set before raising so handlers see Completing; a veto
                            // restores Initialized.
                            m_instance.m_currentState = NodeChangeOperationState.Completing;
                            NodeChangeOperation.CompletingEvent(m_instance, e);
                            if (e.Cancel)
                                m_instance.m_currentState = NodeChangeOperationState.Initialized;
                        }
                    }
                    else return true;

                    //Fire CompletedEvent
                    if (m_instance.m_currentState != NodeChangeOperationState.Completed)
                    {
                        // Skipped inside FireCompletedEvent when the Completing step set Cancel.
                        NodeChangeOperation.FireCompletedEvent(e);
                    }
                    else return true;

                    break;

                case NodeChangeOperationState.Aborted:

                    // Unlike Cancelled, Aborted skips both the recorded-state check and the
                    // Cancelling step.
                    NodeChangeOperation.FireCancelledEvent(e);

                    break;

                case NodeChangeOperationState.Undo:
                    // Undo and Redo keep the init count in step with the history: undoing one step
                    // lowers it by 1, redoing raises it by 1.
                    m_instance.m_initCount--;
                    if (NodeChangeOperation.UndoEvent != null)
                        NodeChangeOperation.UndoEvent(m_instance, e);
                    // The handler may replace e.Data, and the node stored afterwards is whatever
                    // e.Data holds after the event.
                    m_instance.m_data = e.Data;
                    NodeOperationData.LogUndo(e, true);
                    break;

                case NodeChangeOperationState.Redo:
                    m_instance.m_initCount++;
                    if (NodeChangeOperation.RedoEvent != null)
                        NodeChangeOperation.RedoEvent(m_instance, e);
                    m_instance.m_data = e.Data;
                    NodeOperationData.LogUndo(e, true);
                    break;

                default:
                    // Unhandled states leave the undo log alone and report success.
                    return true;
            }

            // A handler's Cancel flag decides both the return value and whether
            // NodeOperationData's undo log is cleared.
            if (!e.Cancel) NodeOperationData.ClearLogUndo();
            return !e.Cancel;
        }

        /// <summary>
        /// Does nothing if nobody subscribed, there is no node, or an earlier handler already set
        /// Cancel.
        /// </summary>
        private static void FireCompletedEvent(NodeOperationEventArgs e)
        {
            //Do not process event if event is not registered.
            if (NodeChangeOperation.CompletedEvent != null && m_instance.m_data != null
                && !e.Cancel)
            {
                NodeChangeOperation.CompletedEvent(m_instance, e);
                if (e.Cancel)
                    m_instance.m_currentState = NodeChangeOperationState.Initialized;
                else
                    m_instance.m_currentState = NodeChangeOperationState.Completed;
            }
        }

        private static void FireCancelledEvent(NodeOperationEventArgs e)
        {
            if (NodeChangeOperation.CancelledEvent != null && m_instance.m_data != null
                && !e.Cancel)
            {
                NodeChangeOperation.CancelledEvent(m_instance, e);
                if (e.Cancel)
                    m_instance.m_currentState = NodeChangeOperationState.Initialized;
                else
                    m_instance.m_currentState = NodeChangeOperationState.Cancelled;
            }
        }

        /// <summary>
        /// Unlike the other Fire helpers, this one raises even when e.Cancel is already set.
        /// </summary>
        private static void FireCancellingEvent(NodeOperationEventArgs e)
        {
            if (NodeChangeOperation.CancellingEvent != null && m_instance.m_data != null)
            {
                // Set before raising so handlers see Cancelling; a veto restores Initialized.
                m_instance.m_currentState = NodeChangeOperationState.Cancelling;
                NodeChangeOperation.CancellingEvent(m_instance, e);
                if (e.Cancel)
                    m_instance.m_currentState = NodeChangeOperationState.Initialized;
            }
        }

        /// <summary>
        /// true maps to Completed and false to Cancelled, both through args built by GetEventArgs.
        /// </summary>
        public static bool SetOperationState(bool bComplete = true, bool bNavigationRequest = true)
        {
            if (!NodeChangeOperation.IsAlive) return true;

            if (bComplete)
                return NodeChangeOperation.SetOperationState(NodeChangeOperationState.Completed,
                    bNavigationRequest);
            else
                return NodeChangeOperation.SetOperationState(NodeChangeOperationState.Cancelled,
                    bNavigationRequest);
        }

        /// <summary>
        /// Removes subscribers of the five lifecycle events only; UndoEvent and RedoEvent keep
        /// theirs.
        /// </summary>
        public static void ClearEvents()
        {
            NodeChangeOperation.CancelledEvent = null;
            NodeChangeOperation.CancellingEvent = null;
            NodeChangeOperation.CompletedEvent = null;
            NodeChangeOperation.CompletingEvent = null;
            NodeChangeOperation.Initialized = null;
        }

        /// <summary>
        /// Returns a new args object each call, so Cancel starts false and CompletingData null.
        /// </summary>
        public static NodeOperationEventArgs GetEventArgs(bool bNavigationRequest = true)
        {
            return new NodeOperationEventArgs(m_instance.m_data, m_instance.m_oldData,
                m_instance.m_opType, bNavigationRequest, m_instance.m_initCount);
        }

        /// <summary>
        /// Returns null for a null node; the copy takes only the Value of each listed property, not
        /// the node's other members.
        /// </summary>
        internal static NodeDisplay GetOldNode(NodeDisplay node, NodeChangeOperationType opType = NodeChangeOperationType.Selection)
        {
            if (node == null) return null;

            // Create new node object
            NodeDisplay n = new NodeDisplay();
            // Raised only while the copied values are assigned, and lowered before the copy is
            // returned.
            n.IsInitializing = true;

            // Copy general info
            n.ConnectionType.Value = node.ConnectionType.Value;
            n.Label.Value = node.Label.Value;
            n.X.Value = node.X.Value;
            n.Y.Value = node.Y.Value;
            n.Z.Value = node.Z.Value;
            n.Group.Value = node.Group.Value;
            n.Radius.Value = node.Radius.Value;
            n.Description.Value = node.Description.Value;
            n.Material.Value = node.Material.Value;
            n.NodeID.Value = node.NodeID.Value;
            n.Remark.Value = node.Remark.Value;
            n.NodeType.Value = node.NodeType.Value;

            // If opType is not selection, fill all info. Otherwise,
            // make every info literally same as current data.
            switch (opType)
            {
                // For example, editing Y gives a copy whose Y is Y.PrevValue while every other
                // property matches the current node; Selection and types not listed keep all
                // current values.
                case NodeChangeOperationType.NodeType:
                    n.NodeType.Value = node.NodeType.PrevValue;
                    break;
                case NodeChangeOperationType.Y:
                    n.Y.Value = node.Y.PrevValue;
                    break;
                case NodeChangeOperationType.Z:
                    n.Z.Value = node.Z.PrevValue;
                    break;
                case NodeChangeOperationType.ConnectionType:
                    n.ConnectionType.Value = node.ConnectionType.PrevValue;
                    break;
                case NodeChangeOperationType.Radius:
                    n.Radius.Value = node.Radius.PrevValue;
                    break;
                case NodeChangeOperationType.Selection:
                    break;
            }

            n.IsInitializing = false;

            return n;
        }

        /// <summary>
        /// Leaves m_opType and m_currentState as they were.
        /// </summary>
        private static void ResetOperation()
        {
            m_instance.m_data = null;
            m_instance.m_oldData = null;
            m_instance.m_isAlive = false;
            m_instance.m_initCount = 0;
        }

        /// <summary>
        /// Expects m_data to be set.
        /// </summary>
        private static NodeDisplay CloneNodeDisplay()
        {
            NodeDisplay a = m_instance.m_data;
            // A JSON round trip gives a separate NodeDisplay holding the serializable members of
            // the current node.
            NodeDisplay b = JsonConvert.DeserializeObject(JsonConvert.SerializeObject(a), typeof(NodeDisplay)) as NodeDisplay;
            // Whatever the round trip produced for Entity is replaced, so the copy and the
            // original share the same Entity.
            b.Entity = a.Entity;
            return b;
        }

        #endregion Methods
    }

    #endregion NodeChangeOperation
}
