using Csrs.Common.CommonEntities.Enumeration;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    /// <summary>
    /// Process-wide settings shared by the rule engine commands: the rule version (rule year) of
    /// the project, set when the project settings change and read when a command is sent.
    /// </summary>
    public sealed class ManagedRuleEngineCommandFactory
    {
        private static readonly ManagedRuleEngineCommandFactory instance = new ManagedRuleEngineCommandFactory();

        private EnumRuleVersions ruleYear;

        private ManagedRuleEngineCommandFactory()
        {
        }

        public static ManagedRuleEngineCommandFactory GetInstance()
        {
            return instance;
        }

        public EnumRuleVersions GetRuleYear()
        {
            return ruleYear;
        }

        public void SetRuleYear(EnumRuleVersions year)
        {
            ruleYear = year;
        }
    }
}
