namespace Csrs.Stage2.Common.SelectionInterfaces
{
    /// <summary>
    /// Represents Interface that implements Grid Synchronisation.
    /// </summary>
    public interface IGridSync
    {
        /// <summary>
        /// Represents Selected DataItems
        /// </summary>
        object SelectedDataItems
        {          
            // Typed as object, so implementers must agree on the real collection type and cast it
            // themselves.
            get ;
            set ;
        }

        /// <summary>
        /// Represents SelectedDataObjects
        /// </summary>
        object SelectedDataObjects
        {           
            get ;
            set ;
        }

        /// <summary>
        /// Set when a selection comes from the group tree, so the grid does not pass it back to the
        /// tree in a loop.
        /// </summary>
        bool IsFromGroupTree { get; set; }

        /// <summary>
        /// Indicates whether a selection change has finished, so the tree and grid do not react to
        /// its intermediate steps.
        /// </summary>
        bool IsSelectionComplete { get; set; }
    }
}
