namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Enumeration to identify the load scenario.
    /// </summary>
    public enum EnumLoadScenario
    {
        /// <summary>
        /// SeaGoing is 0 and is the default scenario.
        /// </summary>
        SeaGoing,
        Harbour,
        FloodedAtSea
    }
}
