namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumFlangeDirection
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is not a valid direction.
        /// </summary>
        StartPoint = 1,
        EndPoint = 2,
        // Members the data-model entities use.
        Side,
        // Members the section modulus calculation uses.
        FORWARD,
        // Members the modeler reads.
        Port = 5,
        Starboard = 6
    }
}
