namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum DisplayRange
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is not a valid range.
        /// </summary>
        Default = 1,
        ByFrNo = 2,
        ByXLocation = 3,
        // Members the data-model entities use.
        DCR_VERSUS_RATIO,
        DCR_VERSUS_USER_DEFINED
    }
}
