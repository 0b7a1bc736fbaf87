namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumErrorCategory
    {
        /// <summary>
        /// Error is explicitly 0, so an unset category reads as Error.
        /// </summary>
        Error = 0,
        Warning,
        // Further members the other parts use.
        Numeric,
        GENERAL,
        BusinessRulesValidation
    }
}
