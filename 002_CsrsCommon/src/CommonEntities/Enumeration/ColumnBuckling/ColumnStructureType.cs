namespace Csrs.Common.CommonEntities.Enumeration.ColumnBuckling
{
    /// <summary>
    /// Enum for DB ColumnStructureType Enumeration
    /// </summary>
    public enum ColumnStructureType
    {
        /// <summary>
        /// The Localize key holds spaces, unlike the member names.
        /// </summary>
        [Localize("Pillar and Strut")]
        PillarAndStrut = 0,
        [Localize("Cross Tie")]
        CrossTie = 1,
        // Members the data-model entities use.
        [Localize("Beam")] Beam,
        // Structures of the hull, and columns given by their geometric parameters.
        [Localize("Hull")] Hull,
        [Localize("Geometric Parameters")] Geometric_Parameters
    }
}
