namespace Csrs.Common.CommonEntities.Enumeration.ColumnBuckling
{
    /// <summary>
    /// Enum for DB ColumnAxialDirection Enumeration
    /// </summary>
    public enum AxialDirection
    {
        /// <summary>
        /// Longitudinal is 0, so an unset direction reads as longitudinal.
        /// </summary>
        Longitudinal = 0,
        Transverse = 1,
        Vertical = 2
    }
}
