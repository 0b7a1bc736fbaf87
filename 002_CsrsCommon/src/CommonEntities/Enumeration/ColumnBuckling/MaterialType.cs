namespace Csrs.Common.CommonEntities.Enumeration.ColumnBuckling
{
    /// <summary>
    /// Enum for DB Materials Enumeration
    /// </summary>
    public enum MaterialType
    {
        /// <summary>
        /// FEM is 0 and is the default when no material is set.
        /// </summary>
        FEM = 0,
        Mild = 1,
        HT27 = 2,
        HT32 = 3,
        HT34 = 4,
        HT36 = 5,
        HT40 = 6
    }
}
