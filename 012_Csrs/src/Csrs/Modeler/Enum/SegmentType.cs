namespace Csrs.Modeler.Enum
{
    /// <summary>
    /// Enum the segment types
    /// </summary>
    public enum SegmentType
    {
        /// <summary>
        /// Line
        /// </summary>
        Line = 0,

        /// <summary>
        /// Arc
        /// </summary>
        Arc = 1,

        /// <summary>
        /// Curve
        /// </summary>
        Curve = 2
    }
}
