using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModel.Accessor
{
    /// <summary>The load cases the solver results of the activated model are read for (its load case control).</summary>
    public static class LoadCaseXDBAccessor
    {
        public static LoadCaseControlModel GetControllingLoads()
        {
            return CaseData.GetCaseData.LoadCaseControlModel;
        }
    }
}
