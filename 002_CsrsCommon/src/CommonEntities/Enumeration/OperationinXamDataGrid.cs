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
        None
    }
}
