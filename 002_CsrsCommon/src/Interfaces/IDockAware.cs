namespace Csrs.Common.Interfaces
{
    /// <summary>
    /// A view model shown in a docked pane, titled with its Header.
    /// </summary>
    public interface IDockAware
    {
        string Header { get; set; }
    }
}
