namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumOrientation
    {
        /// <summary>
        /// Down is 0, so an unset orientation reads as Down.
        /// </summary>
        Down,
        Up,
        // Members the section modulus calculation uses.
        Portside,
        Starboardside,
        // Members the modeler reads.
        Parallel = 4,
        // Both ways (the PMA orientation list ends with it).
        BOTH,
        // A PMA row standing up from (vertical) or lying along (horizontal) its plate.
        Vertical = Up,
        Horizontal = Parallel
    }
}
