namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Structure Type for Longitudinal and Transverse Strength Members
    /// </summary>
    public enum StructureType
    {
        /// <summary>
        /// These values are set by hand; keep them stable for stored data.
        /// </summary>
        Deck = 0,
        Bottom = 1,
        // Members the rule formulas use.
        HullGirder,
        BottomLongitudinal,
        // Members the rule engine uses.
        UC1 = 4,
        UC2 = 5,
        // Members the modeler reads.
        DeckFlat = 6
    }
}
