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

        OutOfCargoRegion
    }
}
