namespace Csrs.Common
{
    /// <summary>
    /// What the user does with a view's record: look at it, add a new one or change it.
    /// </summary>
    public enum TransactionMode
    {
        View,
        Add,
        Update
    }
}
