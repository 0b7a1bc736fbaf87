using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's FatigueAssessmentModel, as a model of Root. (FatigueAssessmentModel.cs belongs to another version of the program: it rests
    /// on CsrsFrameworkHelper.GetCurrentTransactContext, Root.VesselDetails, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class FatigueAssessmentModel : BaseItem
    {
    }
}
