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
        OpenDefScreeningFolder,

        // Members the strength fine-mesh screening uses: the default openings, an opening of the
        // stiffeners and plates picked, and an opening given by its width and height.
        Defaults, StifferAndPlates, WidthHeight,

        // The names the strength fine-mesh screening gives the types above.
        USER_DEFINED = UserDefined, PANEL_EXTRACT = ByPanelGroup
    }
}
