namespace Csrs.Common.CommonEntities.Enumeration.ColumnBuckling
{
    /// <summary>
    /// Enum for DB EndConstraints Enumeration
    /// </summary>
    public enum EndConstraints
    {
        /// <summary>
        /// Localize keys use a hyphen, e.g. "Pinned-Pinned" for PinnedPinned.
        /// </summary>
        [Localize("Pinned-Pinned")]
        PinnedPinned = 0,
        [Localize("Fixed-Pinned")]
        FixedPinned = 1,
        [Localize("Fixed-Fixed")]
        FixedFixed = 2
    }
}
