namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumRuleApply
    {
        /// <summary>
        /// Applicability is 0 and Implemented is 3.
        /// </summary>
        Applicability,

        AmendmentType,

        EffectiveDate,

        Implemented,
        // Members the ModelManager pieces use.
        ruleID, SubmitDt, Category
    }
}
