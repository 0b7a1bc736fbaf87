namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum ScreeningStructureType
    {
        /// <summary>
        /// Numbering starts at 1, so OtherDetails is 5.
        /// </summary>
        SmallOpening = 1,

        BracketToe,

        Heel,

        HatchCover,

        OtherDetails
    }
}
