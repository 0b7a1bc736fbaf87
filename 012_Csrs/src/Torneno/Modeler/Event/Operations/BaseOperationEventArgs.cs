using System;

namespace Csrs.Modeler.Event.Operations
{
    /// <summary>
    /// Base of the event data an operation hands to the transverse controller; the command name is
    /// the event's ID.
    /// </summary>
    public abstract class BaseOperationEventArgs : EventArgs
    {
        protected BaseOperationEventArgs(string commandName)
        {
            EventID = commandName;
        }

        public string EventID { get; set; }

        /// <summary>An operation completes with its event data (what the operations return from GetCompletedEventArgs).</summary>
        public static implicit operator CompletedEventArgs(BaseOperationEventArgs args) => args == null ? null : new CompletedEventArgs(args);
        // Members the modeler reads.
        /// <summary>The operation these arguments end is complete (a deletion is, when it is sent).</summary>
        public bool IsOperationCompleted { get; set; }
    }

    /// <summary>
    /// Event data for deleting the entity that the filter ID names.
    /// </summary>
    public class DeleteOperationEventArgs : BaseOperationEventArgs
    {
        public DeleteOperationEventArgs(string commandName, int filterId) : base(commandName)
        {
            FilterId = filterId;
        }

        public int FilterId { get; set; }
    }
}
