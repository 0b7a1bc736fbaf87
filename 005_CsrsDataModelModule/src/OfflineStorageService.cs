using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.DataModelModule;

namespace Csrs.DataModel
{
    /// <summary>
    /// The stored models as the strength fine-mesh screening reads them: the fine-mesh screening
    /// model of the root and the FE model the user works in (its form).
    /// </summary>
    public static class OfflineStorageService
    {
        public static class StorageService
        {
            /// <summary>The root's fine-mesh screening model.</summary>
            public static FineMeshScreeningModel GetFineMeshModel()
            {
                return ModelManager.GetFineMeshScreeningModel();
            }

            /// <summary>A new fine-mesh screening model, for a root that holds none yet.</summary>
            public static FineMeshScreeningModel LoadFineMeshModel()
            {
                return new FineMeshScreeningModel();
            }

            /// <summary>The folder of the form's FE model in the project.</summary>
            public static string AM_ProjectInfo_location(CsrsForm form)
            {
                return form.Owner.FEModel.GetDataModelFolder();
            }
        }

        /// <summary>
        /// The form of the FE model the user works in (the activated one): the model that owns it
        /// (by name), its kind and its group tree.
        /// </summary>
        public class CsrsForm
        {
            private CsrsForm(FEDataModel model)
            {
                FEModel = model;
            }

            public static CsrsForm CurrentSeletedForm
            {
                get { return new CsrsForm(ModelManager.GetActivatedFEModel()); }
            }

            public FEDataModel FEModel { get; }

            public CsrsForm Owner
            {
                get { return this; }
            }

            public CsrsForm Model
            {
                get { return this; }
            }

            public string Name
            {
                get { return FEModel.ModelName.Value; }
            }

            public ModelType ModelType
            {
                get { return FEModel.FEModelType.Value; }
            }

            public ModelGroupData GetModelGroupData()
            {
                return FEModel.GroupDataInfo;
            }
        }
    }
}
