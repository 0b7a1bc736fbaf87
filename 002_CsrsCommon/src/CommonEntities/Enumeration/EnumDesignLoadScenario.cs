namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// The base type is ulong but there is no Flags attribute, so the values are single choices.
    /// ExtremeSeaLoad is displayed as "Seagoing". None (5) has no Localize key.
    /// </summary>
    public enum EnumDesignLoadScenario : ulong
    {
        [Localize("Seagoing")]
        ExtremeSeaLoad = 0,

        [Localize("Ballast Water Exchange")]
        BWE = 1,

        [Localize("Harbour And Testing")]
        HarbourAndTesting = 2,

        [Localize("Flooded At Harbour")]
        AccFloodedAtHarbour = 3,

        [Localize("Flooded At Sea")]
        AccFloodedAtSea = 4,
        
        None = 5,
        // Members the data-model entities use.
        AALC
    }
}
