using Csrs.Common;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The rule set the principal particulars are checked under, as their freeboard check asks
    /// for it: the rule version of the application (AppContext.RuleVersion). None of the rule
    /// versions of this program (EnumRuleVersions) is a SOLAS rule set.
    /// </summary>
    public static class VersionAssembler
    {
        public static bool IsSolasRuleSet()
        {
            return AppContext.Current.RuleVersion.ToString().StartsWith("SOLAS");
        }
    }
}
