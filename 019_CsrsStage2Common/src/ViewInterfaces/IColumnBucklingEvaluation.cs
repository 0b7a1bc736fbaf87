using Csrs.DataModel.Entities;

namespace Csrs.Stage2.Common
{
    /// <summary>
    /// The column buckling evaluation: the solver run (OptiStruct) the column buckling screen hands
    /// a column to, which fills the column's evaluation results (an empty result string) or says
    /// why it could not; and drops the results an earlier run left.
    /// </summary>
    public interface IColumnBucklingEvaluation
    {
        void Start(ColumnDefinition column, out string resultString);
        void RemoveRDataFromOS(ColumnDefinition column);
    }
}
