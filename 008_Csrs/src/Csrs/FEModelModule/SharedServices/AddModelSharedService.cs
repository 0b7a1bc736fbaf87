using Csrs.DataModel.Entities;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.FEModelModule.SharedServices
{
    /// <summary>
    /// What the model tree or the navigation pane hands the add-model screen: the parent model
    /// and where the operation started (one shared instance, as the module registers it).
    /// </summary>
    public class AddModelSharedService : IAddModelSharedService
    {
        public FEDataModel ParentModel { get; set; }

        public SharedServicesEnumeration_FEModel NavigatedFrom { get; set; }
    }
}
