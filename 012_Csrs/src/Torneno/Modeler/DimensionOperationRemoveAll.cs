namespace Csrs.Modeler
{
    /// <summary>
    /// The steps the cross-section viewport runs on the measuring operation when a measurement is
    /// ended or given up (written from its calls): they hand on to the operation's own steps.
    /// </summary>
    internal static class DimensionOperationRemoveAll
    {
        /// <summary>How many points of the measurement are picked (0, 1 or 2).</summary>
        internal static int GetNodeSelectionCount(MxBaseDimension operation) => operation.CheckClicksCount();

        /// <summary>Lets go of the highlighted picked points.</summary>
        internal static void ClearNodeSelection(MxBaseDimension operation) => operation.ClearHighLightPt();

        /// <summary>Drops the measurement's points so the next click starts a new one.</summary>
        internal static void RemoveAll(MxBaseDimension operation) => operation.ClearALL();
    }
}
