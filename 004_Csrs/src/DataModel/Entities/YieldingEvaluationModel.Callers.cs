using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's YieldingEvaluationModel, as a model of Root. (YieldingEvaluationModel.cs belongs to another version of the program: it rests
    /// on ApplicationStatus, RegisterChildCollection, Root.YieldingListDataModel, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class YieldingEvaluationModel : BaseItem
    {
    }
}
