namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumWebDirection
    {
        /// <summary>
        /// Numbering starts at 1, so Horizontal is 2 and Vertical is 3.
        /// </summary>
        Perpendicular = 1,
        Horizontal,
        Vertical,
        // Members the data-model entities use.
        Up,
        // Members the modeler reads.
        Down,
        // Members the ModelManager pieces use.
        Reverse, Forward, Backward, Transverse, Symmetric, Longitudinal
    }
}
