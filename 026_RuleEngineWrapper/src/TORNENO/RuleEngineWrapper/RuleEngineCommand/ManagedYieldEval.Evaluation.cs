using System.Collections.Generic;
using CSRS.DAC;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    // The yield evaluation's run (its caller: the yielding view model): the load cases and average
    // sets it is given, and Execute evaluating the model's x range (setModelXMinXMax) in the
    // engine. DataAccess.GetYieldingResults reads the rows back. Error 1: no load case given.
    public partial class ManagedYieldEval
    {
        public void setModelXMinXMax(double xMin, double xMax)
        {
            setModelXMinXMax((float)xMin, (float)xMax);
        }

        public void setloadcase(List<int> loadCases)
        {
            YieldDb.LoadCases = new List<int>(loadCases ?? new List<int>());
        }

        public void setAverageSet(List<int> averageSets)
        {
            YieldDb.UsedAverageSets = new List<int>(averageSets ?? new List<int>());
        }

        public override unsafe int Execute()
        {
            errCode = YieldDb.LoadCases.Count == 0 ? 1 : 0;
            if (errCode == 0)
                YieldDb.Evaluate(YieldEvalCmd->modelXMin, YieldEvalCmd->modelXMax);
            return errCode;
        }

        /// <summary>The local (wind model) yield utilisation: the same evaluation over the model's range.</summary>
        public int CalcLocalYieldUF()
        {
            return Execute();
        }

        /// <summary>0 when the node is one of the model's, else 1.</summary>
        public int ValidateNode(int nodeId)
        {
            return c2cs.bzwv().Nodes.Contains(nodeId) ? 0 : 1;
        }
    }
}
