namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Enumeration for exposed weather deck location.
    /// </summary>
    public enum EnumExposedDeckLocation
    {
        /// <summary>
        /// Freeboard Deck
        /// </summary>
        FreeboardDeck,

        /// <summary>
        /// Superstructure Deck
        /// </summary>
        SuperstructureDeck,

        /// <summary>
        /// First tier deckhouse
        /// </summary>
        FirstTierDeckhouse,

        /// <summary>
        /// Second Tier Deckhouse
        /// </summary>
        SecondTierDeckhouse,

        /// <summary>
        /// Third Tier Deckhouse
        /// </summary>
        ThirdTierDeckhouse,

        /// <summary>
        /// Fourth Tier Deckhouse
        /// </summary>
        FourthTierDeckhouse,

        /// <summary>
        /// Fifth Tier Deckhouse
        /// </summary>
        FifthTierDeckhouse,

        /// <summary>
        /// Sixth Tier Deckhouse
        /// </summary>
        SixthTierDeckhouse,

        /// <summary>
        /// Seventh Tier Deckhouse
        /// </summary>
        SeventhTierDeckhouse,

        /// <summary>
        /// None 
        /// </summary>
        None,
        // Members the data-model entities use.
        NotApplicable,
        // Members the rule formulas use.
        F30P,
        F70P,
        A30S,
        F30S,
        A70S,
        A30P,
        F70S,
        A70P,
        // Members the rule engine's pressure formulas use.
        Superdeck_0_To_5,
        Superdeck_10_To_15,
        Superdeck_15_To_20,
        Superdeck_20_To_25,
        Superdeck_25_To_30,
        Superdeck_30_To_35,
        Superdeck_35_Or_Greater,
        Superdeck_5_To_10,
        Superdeck_Less_Than_0
    }
}
