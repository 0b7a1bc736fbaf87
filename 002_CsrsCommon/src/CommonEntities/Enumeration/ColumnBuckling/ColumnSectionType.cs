namespace Csrs.Common.CommonEntities.Enumeration.ColumnBuckling
{
    /// <summary>
    /// Enum for ColumnBuckling section type
    /// </summary>
    public enum ColumnSectionType
    {
        /// <summary>
        /// Other is 4; Section1 to Section4 map to 0 to 3, one lower than their names.
        /// </summary>
        Section1 = 0,
        Section2 = 1,
        Section3 = 2,
        Section4 = 3,
        Other = 4,
        // Members the data-model entities use.
        Section5
    }
}
