/*
 * One yielding evaluation value, as plain fields: its result type, element, load case and number.
 */
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    public class ReportYieldEvalResults
    {
        public YieldResultType ResultType;
        public int ElementID;
        public int LoadCaseID;
        public double Result;
    }
}
