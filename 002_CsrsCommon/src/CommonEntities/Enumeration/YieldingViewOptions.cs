namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Criteria is 0, so an unset option shows Criteria.
    /// </summary>
    public enum YieldingViewOptions : int
    {
        Criteria = 0,
        Contour = 1,
        // Members the data-model entities use.
        Stress1Dominant,
        // The yielding screen's no view chosen, and its x-direction view.
        None, X
    }
}
