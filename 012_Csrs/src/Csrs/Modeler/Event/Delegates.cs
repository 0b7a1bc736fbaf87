namespace Csrs.Modeler.Event
{
    /// <summary>
    /// Delegates OnOperationCancelled
    /// </summary>
    /// <param name="e">CancelEventArgs e</param>
    public delegate void OnOperationCancelled(CancelEventArgs e);

    /// <summary>
    /// OnOperationCompleted
    /// </summary>
    /// <param name="e">CompletedEventArgs e</param>
    public delegate void OnOperationCompleted(CompletedEventArgs e);
}
