namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumEppAllignment
    {
        /// <summary>
        /// Horizontal is 0 and is the default.
        /// </summary>
        Horizontal,
        Vertical,
        Inclined,
        // Members the ModelManager pieces use.
        InclindUB, Outboardinboard, MID, InboardOutBoard
    }
}
