namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumFillingLevel
    {
        /// <summary>
        /// FullyFilled is 0 and is the default.
        /// </summary>
        [Localize("FullyFilled")]
        FullyFilled,
        [Localize("PartiallyFilled")]
        PartiallyFilled,
        [Localize("Empty")]
        Empty,
        // Members the rule engine uses; not offered in lists.
        [Localize("None")]
        Full = 3,
        [Localize("None")]
        LightLoad = 4
    }
}
