namespace Csrs.Modeler.Enum
{
    /// <summary>
    /// Names the coordinate plane a stiffener lies in.
    /// </summary>
    public enum EPlaneType
    {
        /// <summary>
        /// EPlaneType.YZ
        /// </summary>
        YZ,

        /// <summary>
        /// EPlaneType.XY
        /// </summary>
        XY,

        /// <summary>
        /// EPlaneType.ZX
        /// </summary>
        ZX,
    }
}
