namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum LocalDirType
    {
        /// <summary>
        /// Numbering starts at 1, so Transverse is 2 and Vertical is 3.
        /// </summary>
        Longitudinal = 1,

        Transverse,

        Vertical,

        // The names the strength fine-mesh screening gives the directions above.
        PARALLEL_TO_X_DIR = Longitudinal, PARALLEL_TO_Y_DIR = Transverse, PARALLEL_TO_Z_DIR = Vertical,
        Xdir = Longitudinal, Ydir = Transverse, Zdir = Vertical
    }
}
