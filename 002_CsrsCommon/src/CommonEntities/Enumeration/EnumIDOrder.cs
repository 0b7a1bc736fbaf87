namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumIDOrder
    {
        /// <summary>
        /// Numbering starts at 1, so 0 means no order is set.
        /// </summary>
        [Localize("Increase")]
        Increase = 1,
        [Localize("Decrease")]
        Decrease = 2,
        // Members the data-model entities use.
        AftToFore,
        // Members the ModelManager pieces use.
        [Localize("None")] alphaNumeric, [Localize("None")] Yes
    }
}
