namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// UndoorRedo is 0, so an unset value does not read as None.
    /// </summary>
    public enum OperationinXamDataGrid
    {
        // Performing The Undo or Redo Operation.
        UndoorRedo,

        // No Operation
        None,

        // A cell value is being changed (the default of the cell-changed arguments).
        Cell_Changing,

        // A cell edit by the user.
        Edit,

        // A value set by the grid's undo command.
        UndoCommand,

        // A change applied to the cell without an undo entry.
        ChangeOnly,

        // A change recorded on the undo stack.
        SetinStack
    }
}
