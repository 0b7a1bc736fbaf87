namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum DetailType
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is not a defined detail.
        /// </summary>
        ManHoles = 1,

        LowerStoolToAdjoiningStructure,

        TopsideTankToInnerSide,

        CorrugationToUpperStool,

        HopperKnuckle,

        SideFrameEndBracket,

        LargeOpening,

        CorrugationToAdjoiningStructure,

        // Details the strength fine-mesh screening pictures.
        CorrUnderToeToListBk, HopperToListBulkheadOpn, HopperInternal, DkToLowerListBkBhdOpn, DkOpFwdAftToListBk, TcToCasingToMainDkOpn, TcToTopsideToSideShellOpn,

        // The names the strength fine-mesh screening gives the details above.
        Manhole = ManHoles, LowerStoolToInnerSide = LowerStoolToAdjoiningStructure
    }
}
