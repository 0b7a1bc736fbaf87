namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Concentrated is 0 and is the default value.
    /// </summary>
    public enum DeckLoadType
    {
        [Localize("Concentrated")]
        Concentrated,
        [Localize("Distributed")]
        Distributed,
        // Members the data-model entities use.
        FOUR_WEIGHTS,
        HOMOGENEOUS,
        // Members the modeler reads.
        DeckLine = 100,
        // Members the rule engine uses; not offered in lists.
        [Localize("None")]
        Content = 4,
        [Localize("None")]
        Heel = 5,
        [Localize("None")]
        LocallyDistributed = 6,
        [Localize("None")]
        Standard = 7
    }
}
