using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Members of the FE model as the load case control screens name them.
    /// </summary>
    public partial class FEDataModel
    {
        /// <summary>The model's id.</summary>
        public int Id
        {
            get { return ModelId.Value; }
        }

        /// <summary>The model's id as the OT local load case view names it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int> ID
        {
            get { return ModelId; }
        }

        /// <summary>The model's kind.</summary>
        public DataAttribute<Csrs.Common.CommonEntities.Enumeration.ModelType> ModelType
        {
            get { return FEModelType; }
        }

        /// <summary>The global model a local model is cut from; a global model is its own.</summary>
        public FEDataModel GlobalModel
        {
            get { return IsGlobalModel ? this : SelectedGlobalModel; }
        }

        /// <summary>
        /// The local model tank detection's names: the model's file as the rule engine is given it
        /// (ModelLoadPath + FieName + "\" + ModelName: the project folder, the model's folder, its
        /// name), the tanks found in it, and its id, set and project (the tank detection shell
        /// reads the same three in the same place as ModelID, ModelSetID and ProjectID).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string ModelLoadPath => (CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ProjectFolder.Value ?? string.Empty) + "\\";
        [Newtonsoft.Json.JsonIgnore]
        public string FieName => (ModelFolder?.Value ?? string.Empty).Trim('\\', '/');
        public List<int> DetectedTankIds { get; set; } = new List<int>();
        [Newtonsoft.Json.JsonIgnore]
        public int NumberOfRoles => ModelId.Value;
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int> NumberOfAft => ModelSetID;
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int> NumberOfForward => ProjectID;

        /// <summary>The batch re-run's names: a model below a global one is a sub model (local), else the global one;
        /// the frame table's frames; the frames of the model's watertight bulkheads.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public Csrs.Common.CommonEntities.ModelType Type => ParentId?.Value != null ? Csrs.Common.CommonEntities.ModelType.LocalModel : Csrs.Common.CommonEntities.ModelType.GlobalModel;
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<FrameLocation> FrameLocationModel => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FrameTableModel.FLCollection;
        [Newtonsoft.Json.JsonIgnore]
        public List<int> BHDList => FEFrameNumbersWatertight;

        /// <summary>
        /// The global model's patterns of an analysis that a local model takes over: a list of its
        /// own holding the same patterns.
        /// </summary>
        public static ObservableCollectionExtention<LoadPattern> UpdateLoadPatterns(string analysis, ObservableCollectionExtention<LoadPattern> globalPatterns)
        {
            return new ObservableCollectionExtention<LoadPattern>(globalPatterns ?? new ObservableCollectionExtention<LoadPattern>());
        }

        /// <summary>The global model's load cases of an analysis that a local model takes over.</summary>
        public static ObservableCollectionExtention<LoadCase> UpdateLoadCases(string analysis, ObservableCollectionExtention<LoadCase> globalLoadCases)
        {
            return new ObservableCollectionExtention<LoadCase>(globalLoadCases ?? new ObservableCollectionExtention<LoadCase>());
        }
    }
}
