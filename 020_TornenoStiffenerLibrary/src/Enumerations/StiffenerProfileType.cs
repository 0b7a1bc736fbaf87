namespace Csrs.StiffenerLibrary.Enumerations
{
    /// <summary>
    /// Values start at 1, so default(StiffenerProfileType) is 0 and matches no named member. None
    /// is 15, not 0.
    /// </summary>
    public enum StiffenerProfileType
    {
        FLAT = 1,

        BTEE = 2,

        UTEE = 3,

        NTEE = 4,

        AOTE = 5,

        AOFB = 6,

        PMA = 7,

        MSTF = 8,

        EANG = 9,

        LANG = 10,

        UANG = 11,

        NANG = 12,

        HOLB = 13,

        JBLB = 14,

        None =15,

        // The end profiles of the stiffener screen: a web or bearing stiffener ending at location 6 or 7, and the shear plates.
        Location_6_TO_Web_Stiffener,
        Location_6_TO_Bearing_Stiffener,
        Location_7_TO_Bearing_Stiffener,
        PlateI_Shear4,
        PlateII_Shear1
    }
}
