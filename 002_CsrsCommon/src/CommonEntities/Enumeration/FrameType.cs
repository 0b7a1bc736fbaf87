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
        BULKHEAD,
        FF,
        FrameTable_BrokenWebFrame,
        FrameTable_EvenlySpaced,
        OTHERS,
        R2,
        R3,
        R4,
        U1,
        U2,
        U3,
        WEB,
        Z0,
        vpwtbhd,
        // Members the rule engine uses.
        Corrugated,
        FrameTypes_BULKHEADS,
        HullFrame,
        Stiffener,
        // Members the modeler reads.
        WEB_FRAME,
        LONG_STRUCTURE,
        AlongBulkHead,
        Frame_300,
        Frame_600,
        LONGDECK,
        None,
        ParallelMHDeckRegion,
        STOOL,
        TOPTRANSVERSTOOL,
        WeatherDeck,
        // Members the ModelManager pieces use.
        KEEL, BOTTOM, Frame, StringerWT, FrameWT, FrameBooster1, FrameBooster4, GenericPlateFramme,
        AFTFOREDECK = AftForeDeck,
        AFTFORESIDE = AftForeSide,
        DUCTKEEL = DuctKeel,
        FLOOR = Floor,
        HOPPER = Hopper,
        LOWERSTOOL = LowerStool,
        SIDESHELL = SideShell,
        TOPSIDE = TopSide,
        UPPERSTOOL = UpperStool,
        NB = 50,
        FrameOnly,
        BuildMouldOnly,
        FrameAndBuildMould,
        ProfileByConstruct,
        // A zone's default web frame row, as the web frame table names it.
        Web,
        // The kinds of transverse web whose rows the web frame table renumbers after a delete.
        TransverseTankTopSide,
        SideTransverseTopSide,
        SideTransverseLongitudinalBulkhead,
        DeckTransverseFrame,
        UpperStoolFrame,
        LowerStoolFrame,
        AftForeDeckFrame
    }
}
