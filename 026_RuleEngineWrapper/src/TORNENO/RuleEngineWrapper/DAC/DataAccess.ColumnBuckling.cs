using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.DataModel.Entities;

namespace TORNENO.RuleEngineWrapper.DAC
{
    /// <summary>The element types an element is checked against: Empty takes any type.</summary>
    public enum ValidationType
    {
        Empty
    }

    // The column buckling screen's reads: an element's type checked, and a column's evaluation results.
    public partial class DataAccess
    {
        /// <summary>The element's type in the FE data (0 when there is no such element, or it is not of the type asked).</summary>
        public int ValidateElementByType(int elementId, ValidationType type)
        {
            return elemType(elementId);
        }

        /// <summary>The evaluation results of the named column of the project.</summary>
        public static IEnumerable<ColumnBucklingEvaluationResult> GetColumnEvaluationResult(string columnName)
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return root.ColumnBucklingModel.ColumnBucklingData.SelectMany(d => d.Columns).Where(c => c.Name.Value == columnName).SelectMany(c => c.Evaluation.EvalResults);
        }
    }
}
