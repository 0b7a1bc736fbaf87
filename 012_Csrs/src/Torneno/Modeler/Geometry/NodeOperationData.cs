using System.Collections.Generic;

namespace Csrs.Modeler.Geometry
{
    /// <summary>
    /// The undo log of node edits (written from its caller, NodeChangeOperation): each step of an
    /// operation that a listener held back is logged, and the log is cleared when a step goes
    /// through or a new operation starts.
    /// </summary>
    internal static class NodeOperationData
    {
        private static readonly List<NodeOperationEventArgs> s_log = new List<NodeOperationEventArgs>();

        /// <summary>The logged steps, oldest first.</summary>
        internal static IReadOnlyList<NodeOperationEventArgs> Log => s_log;

        /// <summary>Logs a step; a step already logged is logged again only when asked to allow repeats.</summary>
        internal static void LogUndo(NodeOperationEventArgs e, bool allowRepeat)
        {
            if (allowRepeat || !s_log.Contains(e))
                s_log.Add(e);
        }

        internal static void ClearLogUndo() => s_log.Clear();
    }
}
