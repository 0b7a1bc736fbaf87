using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Other names under which the entities and their validators read the models of the root,
    /// written from their calls: each one is a view of a model that Root holds.
    /// </summary>
    public partial class Root
    {
        /// <summary>
        /// Whether the forces go into the project's results (the load case report asks for it
        /// with the ship motions).
        /// </summary>
        public bool IncludeForcesChecked { get; set; }

        /// <summary>The report options of the project, as the report charts read them.</summary>
        [JsonIgnore]
        public ReportOptionsGlobal ReportData => GlobalReportOptionsModel;

        /// <summary>
        /// The basic data of the project (frame tables, bulkheads, compartments): the root holds
        /// those models itself.
        /// </summary>
        [JsonIgnore]
        public Root BasicData
        {
            get { return this; }
        }

        /// <summary>
        /// The tanking study of the project (its tank detection, step and barge).
        /// </summary>
        [JsonIgnore]
        public Csrs.DataModelEntities.Model.Stage2Model.TankingStudy CurrentTankingStudy
        {
            get { return m_currentTankingStudy ?? (m_currentTankingStudy = new Csrs.DataModelEntities.Model.Stage2Model.TankingStudy(this)); }
        }

        private Csrs.DataModelEntities.Model.Stage2Model.TankingStudy m_currentTankingStudy;

        /// <summary>Other names of the frame table's locations and of the shape definitions.</summary>
        [JsonIgnore]
        public ObservableCollectionExtention<FrameLocation> FrameTableModelData => FrameLocations;
        [JsonIgnore]
        public ShapeDefinitionModel ShapeDefinitionEditor => ShapeDefinitionModel;

        /// <summary>What the screens hold selected: the tank whose transverse sections are being defined.</summary>
        [JsonIgnore]
        public RootSelection SelectionData { get; } = new RootSelection();

        public class RootSelection
        {
            public TankDefinition SelectedTank { get; set; }
        }

        /// <summary>
        /// The model of type T that the root holds (the first of its properties of that type), or
        /// null when it holds none.
        /// </summary>
        public T GetEntity<T>() where T : class
        {
            return GetType().GetProperties().Where(p => p.PropertyType == typeof(T) && p.CanRead && p.GetIndexParameters().Length == 0)
                            .Select(p => p.GetValue(this) as T).FirstOrDefault(e => e != null);
        }

        /// <summary>
        /// Makes the model the one the root holds in its property of the model's type.
        /// </summary>
        public void RegisterEntity<T>(T entity) where T : class
        {
            GetType().GetProperties().First(p => p.PropertyType == typeof(T) && p.CanWrite).SetValue(this, entity);
        }

        /// <summary>
        /// The frame table the frame rules read (FrameTableModel).
        /// </summary>
        [JsonIgnore]
        public FrameTableModel FrameRuleInfo
        {
            get { return FrameTableModel; }
        }

        /// <summary>
        /// The frame locations of the frame table.
        /// </summary>
        [JsonIgnore]
        public ObservableCollectionExtention<FrameLocation> FrameLocations
        {
            get { return FrameTableModel?.FLCollection; }
        }

        /// <summary>
        /// The frame spacing ranges of the frame table.
        /// </summary>
        [JsonIgnore]
        public ObservableCollectionExtention<FrameSpacing> FrameSpacings
        {
            get { return FrameTableModel?.FSCollection; }
        }

        /// <summary>
        /// The full length of the model, as its last frame: the end frame of the frame table's
        /// last spacing range (0 while the table has none).
        /// </summary>
        [JsonIgnore]
        public double FullLength
        {
            get { return FrameSpacings == null || FrameSpacings.Count == 0 ? 0 : FrameSpacings.Max(p => p.EndFrame.Nvalue ?? 0); }
        }

        /// <summary>
        /// The compartment information (CompartmentInformationModel).
        /// </summary>
        [JsonIgnore]
        public CompartmentInformationModel CompartmentInformationDataModel
        {
            get { return CompartmentInformationModel; }
        }

        /// <summary>The local model tank detection's names: the ship's compartments, and the FE model the screens work on (the activated one).</summary>
        [JsonIgnore]
        public ShipStructure ShipStructureInformation => new ShipStructure { Compartments = CompartmentInformationModel.CompInfoColl ?? new ObservableCollectionExtention<CompartmentInformation>() };
        [JsonIgnore]
        public FEDataModel TableData => CaseData.GetCaseData.FEDataModel;

        public class ShipStructure
        {
            public ObservableCollectionExtention<CompartmentInformation> Compartments { get; set; }
        }

        /// <summary>
        /// The bulkhead information rows (BulkheadInformationModel.BHDInfoColl).
        /// </summary>
        [JsonIgnore]
        public ObservableCollectionExtention<BulkheadInformation> BulkHeadCollection
        {
            get { return BulkheadInformationModel?.BHDInfoColl; }
        }

        /// <summary>
        /// The bulkhead frame type of the bulkhead frame table.
        /// </summary>
        [JsonIgnore]
        public BHDFrameType BHDFrameType
        {
            get { return BulkheadFrameTableModel?.BHDFrameType?.Value ?? default(BHDFrameType); }
        }

        /// <summary>
        /// The bulkheads of the bulkhead frame table; where the table is split by tank
        /// (frame type Framereference), those of the side tanks.
        /// </summary>
        [JsonIgnore]
        public IList<Bulkhead> Bulkeads
        {
            get
            {
                BulkheadFrameTableModel table = BulkheadFrameTableModel;
                return BHDFrameType == BHDFrameType.Framereference ? table?.BHDDHOTInfo?.SideTank?.BHCollection : table?.BHDInfo?.BHCollection;
            }
        }

        /// <summary>
        /// The bulkheads of the centre tanks where the bulkhead frame table is split by tank.
        /// </summary>
        [JsonIgnore]
        public IList<Bulkhead> DescendantBulkeads
        {
            get { return BulkheadFrameTableModel?.BHDDHOTInfo?.CentreTank?.BHCollection; }
        }

                /// <summary>
                /// The models of the root that are not stored with the others (the section and assessment
                /// models, which SaveRootToSqlite leaves out).
                /// </summary>
                [JsonIgnore]
                public List<string> IgnoreProperties
                {
                    get { return new List<string> { "LongModelinglModel", "AssessmentModel" }; }
                }

        /// <summary>The yielding evaluations of the project (one per evaluation id).</summary>
        [JsonIgnore]
        public System.Collections.ObjectModel.ObservableCollection<YieldingEvaluation> YieldingEvaluations { get; set; }

        /// <summary>The yielding evaluations as the batch re-run names them.</summary>
        public System.Collections.ObjectModel.ObservableCollection<YieldingEvaluation> YieldingEvaluationCollection { get => YieldingEvaluations; set => YieldingEvaluations = value; }

        /// <summary>The project (its ProjectModel).</summary>
        [JsonIgnore]
        public ProjectModel Project => ProjectModel;
        /// <summary>The project under the name the stiffener library's save uses (its vessel name and folder).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ProjectModel JobDetails => ProjectModel;
        /// <summary>The project file's stiffeners, as the stiffener library screen starts from them (a file without any gets an empty list).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ProjectFileInfo PrFileInfo => new ProjectFileInfo(this);

        public class ProjectFileInfo
        {
            private readonly Root m_root;

            public ProjectFileInfo(Root root)
            {
                m_root = root;
            }

            public Csrs.Common.StructuralObjects.ObservableCollectionExtention<StiffenersModel> StiffenersModel
            {
                get { return m_root.ProjectLibrary.StiffenersList ?? (m_root.ProjectLibrary.StiffenersList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<StiffenersModel>()); }
            }
        }

        /// <summary>The open project's root, the beam column group of its activated model (by node id) and that model's load cases.</summary>
        public static Root GetCurrent() => Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
        [JsonIgnore]
        public int BeamColumnGroupNodeID => FEModel.GroupNodes.OfType<ColumnBucklingFolderModel>().Select(f => f.ID).FirstOrDefault();
        [JsonIgnore]
        public List<Csrs.DataModelEntities.Model.LoadCase> LoadCases => GetLoadCases().ToList();

        /// <summary>The load cases of the activated FE model; none when it has no load case control.</summary>
        public IEnumerable<Csrs.DataModelEntities.Model.LoadCase> GetLoadCases()
        {
            var control = CaseData.GetCaseData.FEDataModel == null ? null : CaseData.GetCaseData.LoadCaseControlModel;
            return control == null ? Enumerable.Empty<Csrs.DataModelEntities.Model.LoadCase>() : control.LoadCases;
        }
    }
}
