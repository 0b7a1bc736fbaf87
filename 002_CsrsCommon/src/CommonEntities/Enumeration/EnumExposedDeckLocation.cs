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
        A70P
    }
}
