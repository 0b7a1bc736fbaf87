using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The case the FE screens work on: the activated FE model of the open project, the folder
    /// that holds the model folders, and the model's load case control and enforced boundary
    /// conditions.
    /// </summary>
    public class CaseData
    {
        public static CaseData GetCaseData
        {
            get { return new CaseData(); }
        }

        private static Root Root
        {
            get { return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root"); }
        }

        /// <summary>The activated FE model, searched through the local models too; null when none is.</summary>
        public FEDataModel FEDataModel
        {
            get { return Activated(Root.FEModel.FEDataModels); }
        }

        private static FEDataModel Activated(IEnumerable<FEDataModel> models)
        {
            foreach (FEDataModel model in models ?? Enumerable.Empty<FEDataModel>())
            {
                FEDataModel found = model.IsActivated.Value ? model : Activated(model.Children);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>The project folder, ending with a separator: model folders lie below it.</summary>
        public DataAttribute<string> DataFilePath
        {
            get { return new DataAttribute<string>((Root.ProjectModel.ProjectFolder.Value ?? string.Empty).TrimEnd('\\') + "\\"); }
        }

        public LoadCaseControlModel LoadCaseControlModel
        {
            get { return Root.LDCSModel.LoadCaseControlDataModels.FirstOrDefault(m => m.ModelId.Value == FEDataModel.ModelId.Value); }
        }

        /// <summary>The analysis of the model's load cases; None when it has none.</summary>
        public LDCSAnalysisType CaseType
        {
            get { return LoadCaseControlModel == null ? LDCSAnalysisType.None : LoadCaseControlModel.AnalysisType.Value; }
        }

        /// <summary>The model's enforced boundary conditions, added to the project on first use.</summary>
        public EnforcedBoundaryConditionsDataModel EnforcedBoundaryConditionsModel
        {
            get
            {
                var models = Root.EnforcedBoundaryConditionsModel.EBCDataModels;
                int modelId = FEDataModel.ModelId.Value;
                EnforcedBoundaryConditionsDataModel model = models.FirstOrDefault(m => m.ModelId == modelId);
                if (model == null)
                {
                    model = new EnforcedBoundaryConditionsDataModel { ModelId = modelId };
                    models.Add(model);
                }
                return model;
            }
        }
    }
}
