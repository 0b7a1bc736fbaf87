namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumNodeOrigin
    {
        /// <summary>
        /// Geometry is 0 and is the default origin.
        /// </summary>
        Geometry,
        Stiffener,
        // Members the data-model entities use.
        CSRS,
        USER
    }
}
