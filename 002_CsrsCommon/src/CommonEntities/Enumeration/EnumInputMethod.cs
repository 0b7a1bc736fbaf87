namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumInputMethod
    {
        /// <summary>
        /// The label keys Horizontal and Vertical differ from the member names HorizontalFromCL and
        /// VerticalFromBL.
        /// </summary>
        [Localize("Girth")]
        Girth,
        [Localize("Horizontal")]
        HorizontalFromCL,
        [Localize("Vertical")]
        VerticalFromBL,
        // Members the data-model entities use.
        NONE,
        UserInput,
        // Members the modeler reads.
        XYZ,
        HEIGHT,
        WIDTH,
        [Localize("None")]
        Generate = 8
    }
}
