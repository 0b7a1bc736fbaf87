using Csrs.Common;
using Csrs.DataModel.Entities;
using ModelType = Csrs.Common.CommonEntities.ModelType;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// The project set-up view's access to the data model: the project, the model the framework
    /// works on (the activated FE model, null before one is) and that model's folder.
    /// </summary>
    public class DataModelDelegator
    {
        public static DataModelDelegator Instance { get; } = new DataModelDelegator();

        public ProjectModel Model => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel;

        public FEDataModel FrameWorkRootModel => ModelManager.GetActivatedFEModel();

        public string ProjectFolderpath(FEDataModel model) => ModelManager.GetAbsolutePathFor_ModelFolder(model);

        /// <summary>The model id the view's rule version notice is raised for (none unless set).</summary>
        public int? SelectedHarbourShelteredValue { get; set; }
    }

    /// <summary>The kind of the model the framework works on: the project, or a global or local FE model.</summary>
    public class ProjectSetupLogic
    {
        public static ProjectSetupLogic Instance { get; } = new ProjectSetupLogic();

        public ModelType GetType(FEDataModel model) => model == null ? ModelType.Project : model.IsGlobalModel ? ModelType.GlobalModel : ModelType.LocalModel;
    }

    public static class CSRSModel
    {
        public static ModelType GetModelType(ModelType type) => type;

        /// <summary>The model's shared data: its data context.</summary>
        public static CSRSModelData Instance { get; } = new CSRSModelData();
    }

    public class CSRSModelData
    {
        public ModelDataContext DataContext { get; } = new ModelDataContext();
    }

    /// <summary>
    /// The model's data context as the web frame table names it: a row is known by its table name (its unique id), and a
    /// removed row's entry (its error) leaves the project's error list.
    /// </summary>
    public class ModelDataContext
    {
        public string GetTableName(Csrs.Common.Base.BaseItem row) => row.UniqueID;

        public void Remove(string tableName) => Csrs.Common.Validation.ValidationManager.RemoveError(tableName);
    }
}
