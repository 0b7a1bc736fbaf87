namespace Csrs.Stage2.Common.ViewInterfaces
{
    /// <summary>
    /// The tank detection view (TankDetectionShellView): the count of clicks on its tank search.
    /// </summary>
    public interface ITankDetectionShellView
    {
        int TsClickCount { get; set; }
    }
}
