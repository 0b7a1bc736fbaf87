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
        Berth,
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
        // Members the ModelManager pieces use.
        [Localize("None")] Tankroof, [Localize("None")] HatchCoamingTopFlange, [Localize("None")] HatchCoamingBottomFlange, [Localize("None")] Topplating, [Localize("None")] IsolatedDeckArea,
        [Localize("None")] BTC, [Localize("None")] OpenDeck, [Localize("None")] AtCenterline, [Localize("None")] WingTankOrHolds, [Localize("None")] VerticalBhd, [Localize("None")] UpperDeckOrSheerStrake, [Localize("None")] Outboard,
        [Localize("None")] LBD, [Localize("None")] DBC, [Localize("None")] BWTP, [Localize("None")] BWBTM, [Localize("None")] Upper_Deck_Longitudinal, [Localize("None")] Lower_Deck_Longitudinal, [Localize("None")] Unknown, [Localize("None")] Tumblehome,
        [Localize("None")] TYPF1, [Localize("None")] SingleHoldTank, [Localize("None")] PortTank, [Localize("None")] OuterBottomWithoutLongi, [Localize("None")] OuterBottomWithLower,
        [Localize("None")] OuterBottomWithLongiWithoutLower, [Localize("None")] OuterBottomSeallates, [Localize("None")] OOBL, [Localize("None")] INNER_DECK, [Localize("None")] HopperInnerHull,
        [Localize("None")] DoubleBottom, [Localize("None")] DeckorCLBHDeck, [Localize("None")] DIAGONAL_ABAFT_LBD, [Localize("None")] Continue, [Localize("None")] CROSS_DECK, [Localize("None")] BH,
        [Localize("None")] LCB_Strake_Weld, [Localize("None")] B1, [Localize("None")] B2,
        [Localize("None")] CenterlineGirder, [Localize("None")] CenterlinePlatform,
        [Localize("None")] GIRDER,
        [Localize("None")] HardCornerForm, [Localize("None")] BilgeHoppers,
        [Localize("None")] DBGirder, [Localize("None")] DBCenterGirder, [Localize("None")] DBSideGirder, [Localize("None")] DBInnerBottom, [Localize("None")] DBOuterBottom,
        [Localize("None")] HopperOuterHull, [Localize("None")] GirderMidShipLongBhd
    }
}
