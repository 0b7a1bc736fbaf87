namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// The kind of bulkhead a sloshing load acts on, as the rule engine's sloshing formulas take
    /// it: transverse and longitudinal bulkheads give the sloshing length and breadth, a plane or
    /// no bulkhead takes neither.
    /// </summary>
    public enum BulkheadType
    {
        None,
        Plane,
        Longitudinal,
        Transverse
    }
}
