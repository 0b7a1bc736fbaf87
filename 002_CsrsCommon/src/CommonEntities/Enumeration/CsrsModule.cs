namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Modules INavigationMediator.NavigateToTask selects; each name is the module key.
    /// </summary>
    public enum CsrsModule
    {
        ReportUIModule
    }

    /// <summary>
    /// Tasks INavigationMediator.NavigateToTask selects; each name is the task ID.
    /// </summary>
    public enum CsrsTask
    {
        ReportBasicData
    }
}
