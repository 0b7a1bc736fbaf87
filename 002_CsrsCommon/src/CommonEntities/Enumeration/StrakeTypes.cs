namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Enum for <see cref="DataManager.Interface.ILateralStrakeData"/> type
    /// </summary>
    public enum StrakeTypes
    {
        /// <summary>
        /// STRAKETYPE1
        /// </summary>
        [Localize("Keel")]
        Keel = 0,

        /// <summary>
        /// STRAKETYPE2 
        /// </summary>
        [Localize("Bottom")]
        Bottom = 1,

        /// <summary>
        /// STRAKETYPE3 
        /// </summary>
        [Localize("Bilge")]
        Bilge = 2,

        /// <summary>
        /// STRAKETYPE4 
        /// </summary>
        [Localize("SideShell")]
        SideShell = 3,

        /// <summary>
        /// STRAKETYPE5
        /// </summary>
        [Localize("SheerStrake")]
        SheerStrake = 4,

        /// <summary>
        /// STRAKETYPE6 
        /// </summary>
        [Localize("Deck")]
        Deck = 5,

        /// <summary>
        /// STRAKETYPE7
        /// </summary>
        [Localize("InnerBottom")]
        InnerBottom = 6,

        /// <summary>
        /// STRAKETYPE8 
        /// </summary>
        [Localize("Hopper",ShipType.BulkCarrier)]
        Hopper = 7,

        /// <summary>
        /// STRAKETYPE9 
        /// </summary>
        [Localize("InnerHull")]
        InnerHull = 8,

        /// <summary>
        /// STRAKETYPE10 
        /// </summary>
        [Localize("TopSide",ShipType.BulkCarrier)]
        TopSide = 9,

        /// <summary>
        /// STRAKETYPE11 
        /// </summary>
        [Localize("LongitudinalPlainBulkhead")]
        LongitudinalPlainBulkhead = 10,

        /// <summary>
        /// STRAKETYPE12 
        /// </summary>
        LongitudinalBulkhead = 11,

        /// <summary>
        /// STRAKETYPE13
        /// </summary>
        [Localize("WatertightBottomGirder")]
        WatertightBottomGirder = 12,

        /// <summary>
        /// STRAKETYPE14 
        /// </summary>
        [Localize("Stool",ShipType.DHOTWithoutCorr)]
        Stool = 13,

        /// <summary>
        /// STRAKETYPE15
        /// </summary>
        [Localize("NontightBottomGirder")]
        NontightBottomGirder = 14,

        /// <summary>
        /// STRAKETYPE16 
        /// </summary>
        [Localize("WatertightStringer")]
        WatertightStringer = 15,

        /// <summary>
        /// STRAKETYPE17 
        /// </summary>
        [Localize("NontightStringer")]
        NontightStringer = 16,

        /// <summary>
        /// STRAKETYPE18 
        /// </summary>
        [Localize("Gunwale")]
        Gunwale = 17,

        /// <summary>
        /// STRAKETYPE19 
        /// </summary>
        [Localize("HatchCoaming",ShipType.BulkCarrier)]
        HatchCoaming = 18,

        /// <summary>
        /// STRAKETYPE20 
        /// </summary>
        Miscellaneous = 19,

        /// <summary>
        /// STRAKETYPE21 
        /// </summary>
        SpaceBoundary = 20,

        /// <summary>
        /// STRAKETYPE22 
        /// </summary>
        [Localize("Platform")]
        Platform = 21,

        /// <summary>
        /// STRAKETYPE23 
        /// </summary>
        ExposedDeck = 22,

        /// <summary>
        /// STRAKETYPE24 
        /// </summary>
        NonExposedDeck = 23,

        /// <summary>
        /// STRAKETYPE25 
        /// </summary>
        StrengthDeck = 24,

        /// <summary>
        /// STRAKETYPE26 
        /// </summary>
        TransverseBulkhead = 25,

        /// <summary>
        /// STRAKETYPE27 
        /// </summary>
        WashBulkhead = 26,

        /// <summary>
        /// STRAKETYPE28 
        /// </summary>
        DoubleBottomFloor = 27,

        /// <summary>
        /// STRAKETYPE29 
        /// </summary>
        [Localize("LongitudinalCorrugatedBulkhead", ShipType.DHOTWithoutCorr)]
        LongitudinalCorrugatedBulkhead = 29,

        /// <summary>
        /// STRAKETYPE30
        /// </summary>
        [Localize("ForecastleDeck")]
        ForecastleDeck = 30,

        /// <summary>
        /// None is numbered 28, between DoubleBottomFloor (27) and LongitudinalCorrugatedBulkhead
        /// (29). The numbers are set by hand, so keep every value as it is when adding or
        /// reordering members; a stored number must still map to the same strake.
        /// </summary>
        [Localize("None")]
        None = 28,
        // Members the data-model entities use.
        Berth = 31,
        Brace,
        Default,
        Fender,
        HeavyDuty,
        Other,
        Pileup,
        PrimaryBhdStiffener,
        PrimaryBhdUserCreated,
        PrimaryLongitudinalStiffener,
        PrimaryTransverseStiffener,
        PrimaryUserCreated,
        Shell,
        Side,
        Stealer,
        Stiffener,
        StructuralMemberRafterShape,
        // Members the non-rule calculations use.
        DeckPlatingCalc,
        DeckPlatingFatigue,
        DeckPlatingWSPThickness,
        ExternalBottomPlatingCalc,
        ExternalBottomPlatingFatigueCalc,
        ExternalSideShellCalcStrakeType,
        ExternalSideShellFatigue,
        // Members the rule formulas use.
        [Localize("None")]
        StrakeBilge,
        [Localize("None")]
        StrakeLowerDeck,
        [Localize("None")]
        StrakeSuctionBellmouth,
        [Localize("None")]
        StrakeUpperBilge,
        [Localize("None")]
        StrakeWaterlineIntakeFunnel,
        [Localize("None")]
        StrakeKeelPlate,
        [Localize("None")]
        StrakeSide,
        [Localize("None")]
        StrakeBottomCenter,
        [Localize("None")]
        StrakeBottomSide,
        [Localize("None")]
        StrakeMainDeck,
        [Localize("None")]
        Non,
        [Localize("None")]
        SidePlate17,
        [Localize("None")]
        SideLongitide1m2,
        [Localize("None")]
        SternBracketLarge,
        [Localize("None")]
        SternBracketSmall,
        [Localize("None")]
        SideLongitide8m,
        [Localize("None")]
        IDB,
        [Localize("None")]
        BottomPlate,
        [Localize("None")]
        InnerBottomPlate,
        [Localize("None")]
        VerticalKeelPlate,
        [Localize("None")]
        RudderPost,
        [Localize("None")]
        CenterLineVertical,
        [Localize("None")]
        HorizontalKeelPlate,
        [Localize("None")]
        CenterLineHorizontal,
        [Localize("None")]
        SternBracketWelded,
        [Localize("None")]
        HoppperSideShort,
        [Localize("None")]
        VerticalLongitudinalBHD8m,
        [Localize("None")]
        HorizontalLongitudinalBHD2m,
        [Localize("None")]
        VerticalBHD17,
        [Localize("None")]
        HopperSloping17,
        [Localize("None")]
        TransverseBHD17,
        [Localize("None")]
        DeckStringer,
        [Localize("None")]
        CoveringShell,
        [Localize("None")]
        HullSheerStrake,
        [Localize("None")]
        SSofOpenPSO,
        [Localize("None")]
        ForecastleDeckStrake,
        [Localize("None")]
        BottomShell,
        [Localize("None")]
        TopTanksideAdjacentToBilgeHopperSheer,
        [Localize("None")]
        TopTanksideAdjacentToSkin,
        [Localize("None")]
        SSofOpenPSObeyond,
        [Localize("None")]
        UppermostContinuousStrengthDeck,
        [Localize("None")]
        LongitudinalBulkheadUppermostStrake,
        [Localize("None")]
        TopWingTankUppermostSlopedStrake,
        [Localize("None")]
        OtherContinuousStrengthDeck,
        [Localize("None")]
        BulkheadPlatingForNonStrengthDeckExceptTrunk,
        [Localize("None")]
        BulwarkPlating,
        [Localize("None")]
        SSEIsideofSSCLOSED,
        [Localize("None")]
        SuperStrSecondDecksSSofCLOSEDPSO,
        [Localize("None")]
        SecondDeckRingForClosedPostionSuperStructure,
        [Localize("None")]
        InnerBottomPlating,
        [Localize("None")]
        LongitudinalBulkheadPlating,
        [Localize("None")]
        WebOfPrimaryMembers,
        [Localize("None")]
        SideShellPlating,
        [Localize("None")]
        HatchCoamingPlating,
        [Localize("None")]
        EndBrackets,
        [Localize("None")]
        BilgeKeel,
        [Localize("None")]
        InnerBottomLongitudinal,
        [Localize("None")]
        InnerBottomTransverse,
        [Localize("None")]
        SideLongitudinal,
        [Localize("None")]
        SideLongitudinalBulkhead,
        [Localize("None")]
        SideTransverseBulkhead,
        [Localize("None")]
        CenterlineBulkhead,
        [Localize("None")]
        SideFrames,
        [Localize("None")]
        SideLongitudinalUpperDeckCollisionDeck,
        [Localize("None")]
        SideLongitudinalCollisionDeck,
        [Localize("None")]
        SideTransverseWeatherDeck,
        [Localize("None")]
        SideLongitudinalWeatherDeck,
        [Localize("None")]
        SideTransverseLowerDeck,
        [Localize("None")]
        SideLongitudinalLowerDeck,
        [Localize("None")]
        SideLongitudinalLowerStool,
        [Localize("None")]
        SideTransverseLowerStool,
        [Localize("None")]
        SideLongitudinalSlopingPlate,
        [Localize("None")]
        SideTransverseSlopingPlate,
        [Localize("None")]
        SideStringerSlopingPlate,
        [Localize("None")]
        SideLongitudinalTopsideTank,
        [Localize("None")]
        BottomTransverse,
        [Localize("None")]
        BottomLongitudinal,
        [Localize("None")]
        Doublebottom,
        [Localize("None")]
        SpecialStrengthendBottom,
        [Localize("None")]
        Sidekeel,
        [Localize("None")]
        Keelplatewithstringers,
        [Localize("None")]
        NONE,
        [Localize("None")]
        Bottomshellplating,
        [Localize("None")]
        Sheerstrake,
        [Localize("None")]
        Bilgestrake,
        [Localize("None")]
        BOTTOM_SHELL_PLATING,
        [Localize("None")]
        BOTTOM_SHELL_PLATING_STIFFENER,
        [Localize("None")]
        BOTTOM_SHELL_PLATING_STIFFENER_BULK_CARRIER,
        [Localize("None")]
        BOTTOM_SHELL_LONGL,
        [Localize("None")]
        SIDE_SHELL_PLATING,
        [Localize("None")]
        SIDE_SHELL_PLATING_STIFFENER,
        [Localize("None")]
        INNER_BOTTOM,
        [Localize("None")]
        STRENGTH_DECK_PLATING,
        [Localize("None")]
        STRENGTH_DECK_PLATING_STIFFENER,
        [Localize("None")]
        BOTTOM_SHELL_STIFFERNER_PANEL,
        [Localize("None")]
        BOTTOM_SHELL_PLATING_STIFFENER_SINGLE_SIDE,
        [Localize("None")]
        SIDE_SHELL_STIFFENER_PANEL,
        [Localize("None")]
        BOTTOM_SHELL_PLATING_STIFFENER_CON,
        [Localize("None")]
        SIDE_SHELL_PLATING_STIFFENER_CON,
        [Localize("None")]
        BOTTOM_SHELL_PLATING_SINGLE,
        [Localize("None")]
        BOTTOM_SHELL_PLATING_STIFFENER_SINGLE_SIDE_BULK_CARRIER,
        [Localize("None")]
        SIDE_TANK_CENTER_TANK_VERTICAL,
        [Localize("None")]
        BOTTOM_SHELL_STIFFENER_PANEL,
        [Localize("None")]
        SIDE_SHELL_PLATING_SINGLE,
        [Localize("None")]
        SIDE_TANK_CENTER_TANK_STIFFENER_SINGLE_SIDE_PANEL,
        [Localize("None")]
        BOTTOM_SHELL_PLATING_SLOSHING,
        [Localize("None")]
        HULL_PLATE,
        [Localize("None")]
        All,
        [Localize("None")]
        Bottom_Bilge_after,
        [Localize("None")]
        Bottom_Bilge_fore,
        [Localize("None")]
        Bottom_Side_after,
        [Localize("None")]
        Bottom_Side_fore,
        [Localize("None")]
        Double_Side_after,
        [Localize("None")]
        Double_Side_fore,
        [Localize("None")]
        Keelplate,
        [Localize("None")]
        Longitudinal_Bulkhead,
        [Localize("None")]
        Transverse_Bulkhead,
        [Localize("None")]
        Sheer_Strake,
        [Localize("None")]
        Stringer_Plate,
        [Localize("None")]
        Face_Bar,
        [Localize("None")]
        Bilge_Wingplate,
        [Localize("None")]
        Centre_Girder,
        [Localize("None")]
        Side_Girder,
        [Localize("None")]
        Flat,
        [Localize("None")]
        Frame,
        [Localize("None")]
        Floor_Bar,
        [Localize("None")]
        Bottom_Longitudinal
    }
}
