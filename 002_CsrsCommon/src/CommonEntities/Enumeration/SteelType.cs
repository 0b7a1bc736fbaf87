namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum SteelType
    {
        /// <summary>
        /// MS is 0 and HT is 1.
        /// </summary>
        MS,

        HT,
        // Members the rule formulas use.
        Normal,
        Higher,
        // Members the rule engine uses.
        ExtraHsh = 4,
        Hsh = 5
    }
}
