namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum FrameType
    {
        /// <summary>
        /// Longitudinal is 0 and is the default. OutOfCargoRegion is last with ordinal 12.
        /// </summary>
        Longitudinal,

        Hopper,

        Floor,

        SideShell,

        TopSide,

        SideTransverse,

        DeckTransverse,

        DuctKeel,

        LowerStool,

        UpperStool,

        AftForeDeck,

        AftForeSide,

        OutOfCargoRegion,
        // Members the data-model entities use.
        AFTFOREDECK = AftForeDeck,
        AFTFORESIDE = AftForeSide,
        BULKHEAD,
        DUCTKEEL = DuctKeel,
        FF,
        FLOOR = Floor,
        FrameTable_BrokenWebFrame,
        FrameTable_EvenlySpaced,
        HOPPER = Hopper,
        LOWERSTOOL = LowerStool,
        OTHERS,
        R2,
        R3,
        R4,
        SIDESHELL = SideShell,
        TOPSIDE = TopSide,
        U1,
        U2,
        U3,
        UPPERSTOOL = UpperStool,
        WEB,
        Z0,
        vpwtbhd,
        // Members the rule engine uses.
        Corrugated = 13,
        FrameTypes_BULKHEADS = 14,
        HullFrame = 15,
        Stiffener = 16,
        // Members the modeler reads.
        WEB_FRAME = 17,
        LONG_STRUCTURE = 18,
        AlongBulkHead = 19,
        Frame_300 = 20,
        Frame_600 = 21,
        LONGDECK = 22,
        None = 23,
        ParallelMHDeckRegion = 24,
        STOOL = 25,
        TOPTRANSVERSTOOL = 26,
        WeatherDeck = 27
    }
}
