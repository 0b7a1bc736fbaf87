namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// The direction of a bulkhead, as the sloshing and local scantling formulas take it.
    /// </summary>
    public enum BulkheadType
    {
        Transverse,
        Longitudinal,
        Plane,
        None
    }
}
