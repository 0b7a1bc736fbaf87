using System.Collections.ObjectModel;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelModule;

namespace Csrs.DataModel
{
    /// <summary>
    /// The activated model's data as the load case control screens read it: its FE model, its
    /// load case control and loading case input, and the load case controls of all models.
    /// </summary>
    public static class DataModelService
    {
        /// <summary>The activated FE model.</summary>
        public static FEDataModel FEDataModel
        {
            get { return ModelManager.GetActivatedFEModel(); }
        }

        /// <summary>The load case control of the activated FE model.</summary>
        public static LoadCaseControlModel CurrentLoadCaseControlModel
        {
            get { return ModelManager.GetLDCSModel(FEDataModel); }
        }

        /// <summary>The load case controls of all FE models.</summary>
        public static ObservableCollection<LoadCaseControlModel> LoadCaseControlModel
        {
            get { return ModelManager.GetLDCSModel(); }
        }

        /// <summary>
        /// The loading case input of the activated model's load case control, its notation the
        /// principal particulars' BC notation.
        /// </summary>
        public static LoadingCaseInput LdcsInputs
        {
            get
            {
                LoadingCaseInput inputs = CurrentLoadCaseControlModel.LdcsInputs;
                inputs.Notation.Value = ModelManager.GetPrincipleParticularsModel().BCNotation.Value;
                return inputs;
            }
        }
    }
}
