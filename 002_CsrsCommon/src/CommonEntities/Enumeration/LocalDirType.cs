namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum LocalDirType
    {
        /// <summary>
        /// Numbering starts at 1, so Transverse is 2 and Vertical is 3.
        /// </summary>
        Longitudinal = 1,

        Transverse,

        Vertical

    }
}
