namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Numbering starts at 1, so Xaxis = 1, Yaxis = 2 and Zaxis = 3. 0 is not an axis.
    /// </summary>
    public enum GlobalAxis
    {
        /// <summary>
        /// X axis
        /// </summary>
        Xaxis = 1,

        /// <summary>
        /// Y axis
        /// </summary>
        Yaxis,

        /// <summary>
        /// Z axis
        /// </summary>
        Zaxis,
        // The yielding screen's reference orientations (undeformed, deformed, averaged or rotated
        // axes), none chosen, or the pre-processor's own.
        Undeformed, Deformed, Average, Rotated, None, Patran,
        X = Xaxis
    }
}
