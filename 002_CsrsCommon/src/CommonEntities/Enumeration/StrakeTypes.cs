/*
 * Gives each strake and structural member kind its own integer code. Values 0 to 31 are written
 * out, with None placed late to fill the skipped 28. After that, runs of members that count up
 * from the previous value alternate with blocks pinned to explicit numbers (182 to 295, 297 to
 * 344, 404 to 415). Adding or moving an unnumbered member therefore changes later values and can
 * make two members equal. Localize attributes supply display text; many members reuse the None
 * text and some have none.
 */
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
        /// Declared after ForecastleDeck but numbered 28, this fills the value skipped between
        /// DoubleBottomFloor (27) and LongitudinalCorrugatedBulkhead (29). It is a different member
        /// from Non, NONE and NULL further down.
        /// </summary>
        [Localize("None")]
        None = 28,
        // Members the data-model entities use.
        Berth = 31,
        /// <summary>
        /// No explicit value: from here each member counts up by one from Berth = 31, so Brace is
        /// 32 and Default 33. Inserting or reordering a line in this run shifts every later value
        /// up to the next explicit number, 182.
        /// </summary>
        Brace,
        Default,
        Fender,
        HeavyDuty,
        /// <summary>
        /// Other is 36 and is unrelated to Others = 260 in the explicit group below.
        /// </summary>
        Other,
        Pileup,
        PrimaryBhdStiffener,
        PrimaryBhdUserCreated,
        PrimaryLongitudinalStiffener,
        PrimaryTransverseStiffener,
        PrimaryUserCreated,
        /// <summary>
        /// Shell is 43 and Side is 44; the longer names such as SideShell (3) and Shell_Plating
        /// (331) are separate members with their own values.
        /// </summary>
        Shell,
        Side,
        Stealer,
        Stiffener,
        /// <summary>
        /// StructuralMemberRafterShape ends this group at 47, and the members after it carry on at
        /// 48.
        /// </summary>
        StructuralMemberRafterShape,
        // Members the non-rule calculations use.
        DeckPlatingCalc,
        /// <summary>
        /// DeckPlatingCalc just above is 48, so this is 49; the group runs on to
        /// ExternalSideShellFatigue at 54.
        /// </summary>
        DeckPlatingFatigue,
        DeckPlatingWSPThickness,
        ExternalBottomPlatingCalc,
        ExternalBottomPlatingFatigueCalc,
        ExternalSideShellCalcStrakeType,
        ExternalSideShellFatigue,
        // Members the rule formulas use.
        [Localize("None")]
        StrakeBilge,
        /// <summary>
        /// StrakeBilge just above takes 55 and this member 56. The group counts up one by one, and
        /// every member in it reuses the None display text.
        /// </summary>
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
        /// <summary>
        /// Non is 65 and shares its Localize text with None, but its value differs from None (28),
        /// NONE (131) and NULL (326).
        /// </summary>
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
        /// <summary>
        /// BottomPlate is 72; Bottom_Plating (301) and Bottomshellplating (132) are separate codes,
        /// so conversions must name the exact member.
        /// </summary>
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
        SSofOpenPSO,
        [Localize("None")]
        ForecastleDeckStrake,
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
        /// <summary>
        /// LongitudinalBulkheadPlating is 102, separate from LongitudinalBulkhead (11) and
        /// Longitudinal_Bulkhead (158).
        /// </summary>
        [Localize("None")]
        LongitudinalBulkheadPlating,
        [Localize("None")]
        WebOfPrimaryMembers,
        [Localize("None")]
        EndBrackets,
        /// <summary>
        /// BilgeKeel is 105; Bilge (2), StrakeBilge (55), Bilge_ConstituentStrake (182) and
        /// BilgeHoppers (387) are all distinct codes.
        /// </summary>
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
        /// <summary>
        /// BottomLongitudinal is 126 here and Bottom_Longitudinal is 167: two members whose names
        /// differ only by an underscore.
        /// </summary>
        [Localize("None")]
        BottomLongitudinal,
        /// <summary>
        /// Doublebottom (127) and DoubleBottom (375) differ only in letter case, so only a
        /// case-sensitive name lookup picks one of them reliably; DOUBLE_BOTTOM (310) is a third
        /// member.
        /// </summary>
        [Localize("None")]
        Doublebottom,
        [Localize("None")]
        SpecialStrengthendBottom,
        [Localize("None")]
        Sidekeel,
        [Localize("None")]
        Keelplatewithstringers,
        /// <summary>
        /// NONE is 131, not 28, so a test for None must compare against the exact member it means.
        /// </summary>
        [Localize("None")]
        NONE,
        [Localize("None")]
        Bottomshellplating,
        [Localize("None")]
        BOTTOM_SHELL_PLATING_STIFFENER,
        [Localize("None")]
        BOTTOM_SHELL_PLATING_STIFFENER_BULK_CARRIER,
        [Localize("None")]
        BOTTOM_SHELL_LONGL,
        [Localize("None")]
        SIDE_SHELL_PLATING_STIFFENER,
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
        /// <summary>
        /// All is 151, an ordinary value: the enum has no Flags attribute, so All does not combine
        /// or stand for the other members.
        /// </summary>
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
        Longitudinal_Bulkhead,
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
        /// <summary>
        /// Bottom_Longitudinal is 167, the end of this implicit run. Fourteen more members appended
        /// here would reach 181; a fifteenth would also take 182, and C# accepts such a duplicate
        /// value without error.
        /// </summary>
        [Localize("None")]
        Bottom_Longitudinal,
        // Members the rule engine uses.
        Bilge_ConstituentStrake = 182,
        /// <summary>
        /// Explicit numbering restarts with Bilge_ConstituentStrake just above at 182. Skipped
        /// numbers such as 183, 184 and 186 stay unused, and each value here is fixed whatever its
        /// position.
        /// </summary>
        BottomGirder = 185,
        BottomStbd = 187,
        BottomStrake = 188,
        BulkHead = 189,
        BulkheadTank = 190,
        Calculation = 193,
        Category_A_Bottom_Slamming = 194,
        Category_A_Double_Bottom_Slamming = 195,
        CenterlineGirder = 196,
        Cofferdam = 197,
        Collisionbulkhead = 198,
        ConventionalHold = 199,
        DBS = 200,
        DampingRitser = 201,
        DeckLongitudinalFAG = 202,
        DeckSheer = 203,
        Deck_ConstituentStrake = 204,
        Deck_Stb = 205,
        /// <summary>
        /// DefaultStrakeType (206) is a separate code from Default (33).
        /// </summary>
        DefaultStrakeType = 206,
        DoubleBottomGirder = 207,
        DoubleBottomStringer = 208,
        ER_Deck = 209,
        ER_InnerBottom = 210,
        ER_Keel = 211,
        FBK = 212,
        /// <summary>
        /// FloorAndGirder is 214; 213 is unused, as are 219, 227 and other gaps in this group.
        /// </summary>
        FloorAndGirder = 214,
        FloorsDBS = 215,
        FloorsFAG = 216,
        FrameWeb = 217,
        GrabStopperPlate = 218,
        /// <summary>
        /// HATCHCOVER (220) is separate from HatchCoaming (18) and from HatchCoamingTopFlange (346)
        /// and HatchCoamingBottomFlange (347).
        /// </summary>
        HATCHCOVER = 220,
        HatchType29 = 221,
        Hoop = 222,
        HopperInInnerBottom = 223,
        HopperInInnerHull = 224,
        HopperNPSidePor = 225,
        HopperNPSideStbd = 226,
        HopperSheerStrakePlating = 228,
        INTERMEDIATE_TANK_KITTY_CORNER = 229,
        ISM = 230,
        ISMS = 231,
        InnerBottomMobo = 234,
        InnerSideLongitudinal = 235,
        InnerSideTransverse = 237,
        InterBarrier = 238,
        LBK = 239,
        LQD_TRANSV_BLKHEAD_LINING = 242,
        LQD_VERT_FLAT_PLATE = 243,
        LWTShellPortOrPore = 244,
        /// <summary>
        /// Longitudinal (247) and Transverse (278) here are independent of same-named members of
        /// other enums, such as AxialDirection.Longitudinal = 0, because each enum numbers its own
        /// members.
        /// </summary>
        Longitudinal = 247,
        LongitudinalBhdPort = 248,
        LongitudinalBhdStbd = 249,
        LowerSideStrake = 251,
        /// <summary>
        /// MAIN_DECK is 252, MainDeck is 253 and StrakeMainDeck is 64; all three exist, so
        /// converting by name must match the exact spelling.
        /// </summary>
        MAIN_DECK = 252,
        MainDeck = 253,
        NearCentreLineBhd = 254,
        NearCentreLineBhdAftOfBlkhd = 255,
        NearCentreLineBhdFwdOfBlkhd = 256,
        No1Cargo = 257,
        No1DbCargo = 258,
        OWS = 259,
        /// <summary>
        /// Others (260) is separate from Other (36) and from Miscellaneous (19).
        /// </summary>
        Others = 260,
        Plating = 263,
        STRAIGHTCENTER = 264,
        SampsonPost = 265,
        ShellandDeck_ConstituentStrake = 266,
        SideTank = 270,
        StrakeType_BottomGirderSide = 271,
        StrakeType_VerticalWBColumn = 272,
        Stringer = 273,
        StringerDeck = 274,
        TopChafeStrake = 276,
        TopChafeStrake2 = 277,
        Transverse = 278,
        TransverseStiffener = 279,
        Tunnel = 280,
        UBK = 281,
        UWSidePSide = 282,
        Upper = 283,
        VerticalStiffener = 284,
        WTDWNSYMMETRICALBILGE = 285,
        WTDWNUNSYMMETRICALBILGE = 286,
        WUNSYMMETRICALBILGE = 287,
        Weatherdeck = 288,
        Wind_and_Water = 289,
        ZeroStrake = 290,
        /// <summary>
        /// The STRAKE_TYPE_ANGLE and HALF_BULB members take 291 to 295 in sequence, and 296 is left
        /// unused before the next group.
        /// </summary>
        STRAKE_TYPE_ANGLE_L = 291,
        STRAKE_TYPE_ANGLE_R = 292,
        STRAKE_TYPE_HALF_BULB = 293,
        STRAKE_TYPE_HALF_BULB_R = 294,
        STRAKE_TYPE_HALF_BULB_REV = 295,
        // Members the modeler reads.
        [Localize("None")]
        Bottom3MetreEI = 297,
        /// <summary>
        /// Numbering here is explicit again: Bottom3MetreEI just above is 297 and this member 298,
        /// with gaps such as 300 and 311 left unused.
        /// </summary>
        [Localize("None")]
        Bottom3MetreTypeStrake = 298,
        [Localize("None")]
        BottomHorizontalBHD = 299,
        [Localize("None")]
        Bottom_Plating = 301,
        [Localize("None")]
        Brkt = 302,
        [Localize("None")]
        BulkCarrierOuterShellBottomStrake = 303,
        /// <summary>
        /// Bulkhead (304) differs from BulkHead (189) only in the case of one letter, so a
        /// case-insensitive name match cannot tell them apart.
        /// </summary>
        [Localize("None")]
        Bulkhead = 304,
        [Localize("None")]
        CORROSION_VALUATION_SUBSTRAKE = 305,
        [Localize("None")]
        Collar = 306,
        [Localize("None")]
        CommonGirder = 307,
        [Localize("None")]
        CommonStringer = 308,
        [Localize("None")]
        CorrosionSubStrake = 309,
        [Localize("None")]
        DOUBLE_BOTTOM = 310,
        [Localize("None")]
        Diaphragm = 312,
        [Localize("None")]
        E0 = 313,
        [Localize("None")]
        Girder = 314,
        [Localize("None")]
        GirderStiffener = 315,
        [Localize("None")]
        Hopper_Plating = 316,
        [Localize("None")]
        ILongitudinalStringer = 317,
        [Localize("None")]
        INNERHULLHOPPERSIDE = 318,
        [Localize("None")]
        K = 319,
        /// <summary>
        /// LCB takes 322, leaving 320 and 321 unused; LCBOutput (405) and LCB_Strake_Weld (381) are
        /// separate codes.
        /// </summary>
        [Localize("None")]
        LCB = 322,
        [Localize("None")]
        LONGDECK = 323,
        [Localize("None")]
        Longeritudinal = 324,
        [Localize("None")]
        LowerDeckStrake = 325,
        /// <summary>
        /// NULL is an ordinary member valued 326, not a null reference, and it differs from None
        /// (28), Non (65) and NONE (131).
        /// </summary>
        [Localize("None")]
        NULL = 326,
        [Localize("None")]
        OuterBottomPanel = 327,
        [Localize("None")]
        OuterShell = 328,
        [Localize("None")]
        Parent = 329,
        [Localize("None")]
        SharedLongStrake = 330,
        [Localize("None")]
        Shell_Plating = 331,
        [Localize("None")]
        SliceBulkHead = 332,
        [Localize("None")]
        Stem = 333,
        [Localize("None")]
        StringerStiffener = 334,
        [Localize("None")]
        Stuffer = 335,
        [Localize("None")]
        SubStrake = 336,
        [Localize("None")]
        Top_Side_Tank = 337,
        [Localize("None")]
        Tripping = 338,
        [Localize("None")]
        Upper_Deck = 339,
        [Localize("None")]
        WING_DECK = 340,
        [Localize("None")]
        ZCoamingCenterline = 341,
        [Localize("None")]
        ZCoamingWeld = 342,
        [Localize("None")]
        CLS = 343,
        /// <summary>
        /// COLLISION_STRUCT ends the explicit block at 344. The members on the next line have no
        /// values, so they continue from it with Tankroof at 345.
        /// </summary>
        [Localize("None")]
        COLLISION_STRUCT = 344,
        // Members the ModelManager pieces use.
        [Localize("None")] Tankroof, [Localize("None")] HatchCoamingTopFlange, [Localize("None")] HatchCoamingBottomFlange, [Localize("None")] Topplating, [Localize("None")] IsolatedDeckArea, [Localize("None")] BTC, [Localize("None")] OpenDeck, [Localize("None")] AtCenterline, [Localize("None")] WingTankOrHolds, [Localize("None")] VerticalBhd, [Localize("None")] UpperDeckOrSheerStrake, [Localize("None")] Outboard, [Localize("None")] LBD, [Localize("None")] DBC, [Localize("None")] BWTP, [Localize("None")] BWBTM, [Localize("None")] Upper_Deck_Longitudinal, [Localize("None")] Lower_Deck_Longitudinal, [Localize("None")] Unknown, [Localize("None")] Tumblehome, [Localize("None")] TYPF1, [Localize("None")] SingleHoldTank, [Localize("None")] PortTank, [Localize("None")] OuterBottomWithoutLongi, [Localize("None")] OuterBottomWithLower, [Localize("None")] OuterBottomWithLongiWithoutLower, [Localize("None")] OuterBottomSeallates, [Localize("None")] OOBL, [Localize("None")] INNER_DECK, [Localize("None")] HopperInnerHull, [Localize("None")] DoubleBottom, [Localize("None")] DeckorCLBHDeck, [Localize("None")] DIAGONAL_ABAFT_LBD, [Localize("None")] Continue, [Localize("None")] CROSS_DECK, [Localize("None")] BH, [Localize("None")] LCB_Strake_Weld, [Localize("None")] B1, [Localize("None")] B2, [Localize("None")] CenterlinePlatform, [Localize("None")] GIRDER, [Localize("None")] HardCornerForm, [Localize("None")] BilgeHoppers, [Localize("None")] DBGirder, [Localize("None")] DBCenterGirder, [Localize("None")] DBSideGirder, [Localize("None")] HopperOuterHull, [Localize("None")] GirderMidShipLongBhd,
        /// <summary>
        /// The run on the line above reaches GirderMidShipLongBhd at 392, so OPEN_DECK is 393,
        /// which differs from OpenDeck (351). STIFFENER_PANEL ends the run at 399.
        /// </summary>
        [Localize("None")] OPEN_DECK, [Localize("None")] INNER_CON_TANK, [Localize("None")] INNER_BHD, [Localize("None")] DECK_GIRDER, [Localize("None")] DECK_GIRDER_HEAVY, [Localize("None")] HORIZONTAL_STRINGER, [Localize("None")] STIFFENER_PANEL,
        /// <summary>
        /// ShellCLGirder is fixed at 404, leaving 400 to 403 free. A fifth member appended to the
        /// implicit run above would also take 404, and the compiler would make the two members
        /// equal without error.
        /// </summary>
        [Localize("None")]
        ShellCLGirder = 404,
        [Localize("None")]
        LCBOutput = 405,
        [Localize("None")]
        CStiffC = 406,
        [Localize("None")]
        CStiffG = 407,
        [Localize("None")]
        General = 408,
        /// <summary>
        /// InputValidationLCBLine is 409, the last of the explicit 404 to 409 run.
        /// </summary>
        [Localize("None")]
        InputValidationLCBLine = 409,
        // The corrugated and plane longitudinal bulkhead parts the plate buckling check reads.
        [Localize("None")]
        VerticalCorrugatedBhd = 410,
        /// <summary>
        /// VerticalCorrugatedBhd just above is 410; this group numbers 410 to 415 consecutively and
        /// explicitly.
        /// </summary>
        [Localize("None")]
        LongitudinalBhdUpperDeck = 411,
        [Localize("None")]
        LongitudinalBhdLowerDeck = 412,
        [Localize("None")]
        LongitudinalBhdBulkheadFrame = 413,
        [Localize("None")]
        VerticalCorrugatedBhdUpperDeck = 414,
        /// <summary>
        /// VerticalCorrugatedBhdBulkheadFrame is 415 and sets the start of the final implicit run,
        /// so MLINE becomes 416.
        /// </summary>
        [Localize("None")]
        VerticalCorrugatedBhdBulkheadFrame = 415,
        // The moulded line of a section (the deck loading screen draws its arrows on it).
        MLINE,
        // Members the hull girder ultimate strength pieces use: other stiffeners, inner-course strakes, girder type GTM020.
        OtherStiffeners,
        /// <summary>
        /// Numbered implicitly: OtherStiffeners above is 417 and this member is 418.
        /// </summary>
        IC,
        /// <summary>
        /// GTM020 is 419, the highest value in the enum; a member appended after it would take 420.
        /// </summary>
        GTM020
    }
}
