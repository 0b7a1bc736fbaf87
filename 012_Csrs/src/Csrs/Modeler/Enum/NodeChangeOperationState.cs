namespace Csrs.Modeler.Enum
{
    /// <summary>
    /// Enum to define node change state
    /// </summary>
    public enum NodeChangeOperationState
    {
        /// <summary>
        /// Initialized
        /// </summary>
        Initialized,

        /// <summary>
        /// Cancelling
        /// </summary>
        Cancelling,

        /// <summary>
        /// Cancelled
        /// </summary>
        Cancelled,

        /// <summary>
        /// Completing
        /// </summary>
        Completing,

        /// <summary>
        /// Completed
        /// </summary>
        Completed,

        /// <summary>
        /// Aborted
        /// </summary>
        Aborted,

        /// <summary>
        /// Undo
        /// </summary>
        Undo,

        /// <summary>
        /// ReDo
        /// </summary>
        Redo,


        /// <summary>
        /// Marks that no change operation is in progress.
        /// </summary>
        None
    }
}
