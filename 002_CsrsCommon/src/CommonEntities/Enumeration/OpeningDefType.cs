namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Numbering starts at 1, so 0 means no definition type. ByPanelGroup is 2.
    /// </summary>
    public enum OpeningDefType
    {
        /// <summary>
        /// Opening Definition type is user defined
        /// </summary>
        UserDefined = 1,

        /// <summary>
        /// Opening definition type by panel grouping
        /// </summary>
        ByPanelGroup,

        /// <summary>
        /// Opening definition of a fine mesh screening folder
        /// </summary>
        OpenDefScreeningFolder
    }
}
