namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Enum for DB StructureConnectionDetail Enumeration
    /// </summary>
    public enum StructureDetailType
    {
        /// <summary>
        /// Numbering starts at 1, so default(StructureDetailType) is 0 and matches no member.
        /// </summary>
        ToeOfStringer = 1,
        BracketToeOfTransverseWebFrame = 2,
        LowerHopperWeldedKnuckle = 3,
        LowerStoolInnerBottom = 4
    }
}
