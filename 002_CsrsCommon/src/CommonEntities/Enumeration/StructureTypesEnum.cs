namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Enum for ColumnBuckling structures
    /// </summary>
    public enum StructureTypesEnum
    {
        /// <summary>
        /// Transverse Ring Web In the Topside (TRNGTOPSIDE)
        /// </summary>
        [Localize("TransRingWebTopside")]
        TransRingWebTopside = 0,

        /// <summary>
        /// Transverse Ring Web In the Hopper (TRNGHOPPER)
        /// </summary>
        [Localize("TransRingWebHopper")]
        TransRingWebHopper = 1,

        /// <summary>
        /// Transverse Web In the Topside (TRNTOPSIDE)
        /// </summary>
        [Localize("TransWebTopside")]
        TransWebTopside = 2,

        /// <summary>
        /// Transverse Web In the Hopper
        /// </summary>
        [Localize("TransWebHopper")]
        TransWebHopper = 3,

        /// <summary>
        /// Vertical Stiffener (VERTICALSTIFF)
        /// </summary>
        [Localize("VerticalStiffener")]
        VerticalStiffener = 4,

        /// <summary>
        /// Collision Bulkhead (COLLISIONBHD)
        /// </summary>
        [Localize("CollisionBHD")]
        CollisionBHD = 5,

        /// <summary>
        /// Transverse Web In the Cargo Oil Tank(TRNCOT)
        /// </summary>
        [Localize("TransWebCOT")]
        TransWebCOT = 6,

        /// <summary>
        /// Transverse Web in the Double Bottom(TRNWEBDB)
        /// </summary>
        [Localize("TransWebDB")]
        TransWebDB = 7,

        /// <summary>
        /// Transverse Web in the Double Side(TRNWEBDS)
        /// </summary>
        [Localize("TransWebDS")]
        TransWebDS = 8,

        /// <summary>
        /// Side Frame(SIDEFRAME)
        /// </summary>
        [Localize("SideFrame")]
        SideFrame = 9,

        /// <summary>
        /// Corrugated Bulkhead (CORRBHD)
        /// </summary>
        [Localize("CorrugatedBHD")]
        CorrugatedBHD = 10,

        /// <summary>
        /// Cross Deck(CROSSDK)
        /// </summary>
        [Localize("CrossDeck")]
        CrossDeck = 11,

        /// <summary>
        /// WTPBHDCOT (WTPBHDCOT)
        /// </summary>
        [Localize("WTPBHDCOT")]
        WTPBHDCOT = 12,

        /// <summary>
        /// WTPBHDCOTP (WTPBHDCOTP)
        /// </summary>
        [Localize("WTPBHDCOTP")]
        WTPBHDCOTP = 13,

        /// <summary>
        /// WTPBHDCOTC (WTPBHDCOTC)
        /// </summary>
        [Localize("WTPBHDCOTC")]
        WTPBHDCOTC = 14,

        /// <summary>
        /// WTPBHDBT (WTPBHDBT)
        /// </summary>
        [Localize("WTPBHDBT")]
        WTPBHDBT = 15,

        /// <summary>
        /// OTHRWTBHD (OTHRWTBHD)
        /// </summary>
        [Localize("OTHRWTBHD")]
        OTHRWTBHD = 16,

        /// <summary>
        /// USS (USS)
        /// </summary>
        [Localize("USS")]
        USS = 17,

        /// <summary>
        /// LSS (LSS)
        /// </summary>
        [Localize("LSS")]
        LSS = 18,

        /// <summary>
        /// HSTR (HSTR)
        /// </summary>
        [Localize("HSTR")]
        HSTR = 19,

        /// <summary>
        /// PBHD (PBHD)
        /// </summary>
        [Localize("PBHD")]
        PBHD = 20,

        /// <summary>
        /// Shedder and Gusset
        /// </summary>
        [Localize("ShedderAndGusset")]
        ShedderAndGusset = 21,

        /// <summary>
        /// Corrugation
        /// </summary>
        [Localize("Corrugation")]
        Corrugation = 22,

        /// <summary>
        /// None type
        /// </summary>
        NONE = 23,
        // Members the rule formulas use.
        [Localize("None")]
        WeatherDeckTransverseStrengthDeck,
        [Localize("None")]
        FourthDeckTransverse,
        [Localize("None")]
        LowerDeckTransverse,
        [Localize("None")]
        BulkheadTransverseStrengthDeck,
        [Localize("None")]
        BulkheadTransverseWallStringer,
        [Localize("None")]
        SecondDeckTransverse,
        [Localize("None")]
        ThirdDeckTransverse,
        [Localize("None")]
        InnerBottomTransverse,
        [Localize("None")]
        TransverseBulkhead,
        [Localize("None")]
        LowerStoolTransverse,
        [Localize("None")]
        SlopingPlateTransverse,
        [Localize("None")]
        TopsideTankTransverse
    }
}
