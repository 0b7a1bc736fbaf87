namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// The loading conditions the worst results of a yielding evaluation are taken over: all of
    /// of them (the only choice the screen offers).
    /// </summary>
    public enum WorstLoadingConditionType
    {
        All
    }
}
