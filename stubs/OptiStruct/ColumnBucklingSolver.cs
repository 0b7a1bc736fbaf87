// Stand-in for the column buckling solver (OptiStruct, another program): no solver runs here, so
// each column handed to it is reported as not evaluated, with the reason; the results an earlier
// run left on a column are dropped as the real run drops them.
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;

namespace OptiStructStandIn
{
    public class ColumnBucklingSolver : IColumnBucklingEvaluation
    {
        public void Start(ColumnDefinition column, out string resultString)
        {
            resultString = "The column buckling solver is not available";
        }

        public void RemoveRDataFromOS(ColumnDefinition column)
        {
            column.Evaluation.EvalResults.Clear();
        }
    }
}
