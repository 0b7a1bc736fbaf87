using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's AssessmentModel, as a model of Root. (AssessmentModel.cs belongs to another version of the program: it rests
    /// on Root.Project, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class AssessmentModel : BaseItem
    {
    }
}
