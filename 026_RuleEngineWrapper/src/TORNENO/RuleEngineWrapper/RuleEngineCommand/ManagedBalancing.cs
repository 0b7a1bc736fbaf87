using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    /// <summary>
    /// The engine's hull girder load balancing (written from its callers, the hull girder loads
    /// screen and the batch re-run): the targets to adjust to, then Execute balances the loads of
    /// each target's load case to its midship vertical bending moment. 0: done.
    /// </summary>
    public class ManagedBalancing : ManagedRuleCommand
    {
        private List<RuleEngineHGT> m_targets = new List<RuleEngineHGT>();
        private int errCode;

        public void setAdjInfo(List<RuleEngineHGT> targets)
        {
            m_targets = targets ?? new List<RuleEngineHGT>();
        }

        public override int Execute()
        {
            errCode = RuleEngine.Balance.BalanceCommand.Run(m_targets.Select(t => new KeyValuePair<int, double>(t.LC_ID, t.targetVBMDefault)).ToList());
            return errCode;
        }

        protected override int getErrCode() => errCode;

        protected override string getAddErrMsg() => null;

        protected override string getErrPrefix() => "BAL";
    }

    /// <summary>
    /// The engine's distribution of the balanced loads (written from its callers): Execute
    /// distributes the loads of the balanced load cases along the ship. 0: done.
    /// </summary>
    public class ManagedDistrib : ManagedRuleCommand
    {
        private int errCode;

        public override int Execute()
        {
            errCode = RuleEngine.Balance.DistribCommand.Run();
            return errCode;
        }

        protected override int getErrCode() => errCode;

        protected override string getAddErrMsg() => null;

        protected override string getErrPrefix() => "DIS";
    }
}
