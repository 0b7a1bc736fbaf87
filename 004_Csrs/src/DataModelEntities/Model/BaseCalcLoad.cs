using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// Written from its callers (the load case picker): the strength and the fatigue load cases of
    /// the activated FE model's load case control; null when no model is activated.
    /// </summary>
    public static class BaseCalcLoad
    {
        public static ObservableCollectionExtention<LoadCase> GetStructuralLoadList()
        {
            return CaseData.GetCaseData.FEDataModel == null ? null : CaseData.GetCaseData.LoadCaseControlModel?.LoadCases;
        }

        public static ObservableCollectionExtention<LoadCase> GetFatigueLoadList()
        {
            return CaseData.GetCaseData.FEDataModel == null ? null : CaseData.GetCaseData.LoadCaseControlModel?.FatigueLoadCases;
        }
    }
}
