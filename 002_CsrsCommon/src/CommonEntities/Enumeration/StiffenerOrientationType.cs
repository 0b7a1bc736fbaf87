namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum StiffenerOrientationType
    {
        /// <summary>
        /// None is last (3), so default(StiffenerOrientationType) is HorizontalStiffener.
        /// </summary>
        HorizontalStiffener,

        UpperEndVertStiffener,

        LowerEndVertStiffener,

        None,
        // Members the data-model entities use.
        BaseplateOrientation,
        // Members the rule formulas use.
        Vertical
    }
}
