namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumDirection
    {
        /// <summary>
        /// Aft is 0 and is the default direction.
        /// </summary>
        Aft,
        Fwd,
        // Members the non-rule calculations use.
        Transverse,
        Longitudinal
    }

}
