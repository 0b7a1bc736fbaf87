/*
 * Registers the rule managers with the shared Unity container when the module initializes, so
 * IRuleManager and IRuleAssesmentManager both resolve to RuleManager.
 */
using Csrs.Common.Base;
using Csrs.NonRuleCalculationsModule;
using Microsoft.Practices.Unity;


namespace Csrs.RuleEngine
{
    public class RuleEngine : BaseModule
    {
        public RuleEngine() { }

        public override void Initialize()
        {
            base.Initialize();
            Container.RegisterType<IRuleManager, RuleManager>();
            Container.RegisterType<IRuleAssesmentManager, RuleManager>();
            Container.RegisterType<INonRuleManager, NonRuleManager>();
        }
    }
}
