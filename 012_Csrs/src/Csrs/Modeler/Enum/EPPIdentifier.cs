namespace Csrs.Modeler.Enum
{
    /// <summary>
    /// Enum to select EPP try-ads
    /// </summary>
    public enum EPPIdentifier
    {
        /// <summary>
        /// ConstantForSpecialCondition
        /// </summary>
        ConstantForSpecialCondition = 10,

        /// <summary>
        /// PSMORStiff
        /// </summary>
        PSMORStiffener = 0,

        /// <summary>
        /// Strake Seam
        /// </summary>
        StrakeSeam = 1,

        /// <summary>
        /// Knucle Strake Seam
        /// </summary>
        KnuckleAtStrakeSeam = 2,

        /// <summary>
        /// LCBStrake Attached
        /// </summary>
        LCBStrakeAttached = 3
    }
}
