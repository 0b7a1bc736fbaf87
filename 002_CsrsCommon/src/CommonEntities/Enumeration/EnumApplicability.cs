/*
 * Applicability with NotApplicable at 0, so a default value reads as not applicable.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumApplicability
    {
        [Localize("Not Applicable")]
        NotApplicable = 0,
        [Localize("Applicable")]
        Applicable = 1,
        // Members the data-model entities use.
        NotConsidered,
        /// <summary>
        /// Aliases only: Yes and applicable are 1, No is 0, unspecified is NotConsidered (2).
        /// </summary>
        applicable = Applicable, Yes = Applicable, No = NotApplicable, unspecified = NotConsidered
    }
}
