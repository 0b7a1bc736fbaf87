namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Source of the tank top definition
    /// </summary>
    public enum TankTopType
    {
        /// <summary>
        /// A zero-initialised field reads as UserDefined, not SystemDefault.
        /// </summary>
        UserDefined = 0,
        SystemDefault = 1
    }
}
