using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.DataModelEntities.Model.Stage2Model.SolutionModel;
using Csrs.DataModelEntities.Model.Stage2Model.StrengthAssessmentModel;
using Csrs.DataModelModule;
using Csrs.FatigueAssessmentModule.ViewModel;
using Csrs.FEModelModule.ViewModel;
using Csrs.LoadsModule.ViewModels;
using Csrs.StrengthAssessmentModule.ViewModel;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.MiscellaneousModule.ViewModel
{
    /// <summary>
    /// Members of the batch re-run that its files read and none holds, written from their callers:
    /// the task tree the run reads (one node per master task, in the order the run takes them),
    /// the run command, the hold the Patran steps wait on, the progress each step reports, and
    /// the steps that hand the checked task to the module command that does it.
    /// </summary>
    public partial class BatchReRunViewModel
    {
        /// <summary>The master tasks, in the order BatchRerunSelectedModules runs them.</summary>
        private static readonly string[] MasterTasks =
        {
            "TankDetection", "TankVolume", "ElementAttributes", "FrameProperties", "BoundaryConditions", "LocalLoads", "LoadCases",
            "HullGirderTargets", "HullGirderLoads", SolutionFolderName, "PanelOpening", "YieldingEvaluation", "PanelBuckling",
            "ColumnBuckling", "FineMeshScreening", "FatigueScreening", "FatigueAssessment", "RelativeDisplacement",
        };

        private const string SolutionFolderName = "Solution";
        private CancellationTokenSource _cancelTokenSource;
        private readonly AutoResetEvent _HoldTillPatranCallExecute = new AutoResetEvent(false);
        private readonly IProgressbar m_BsyIndicator = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
        private ObservableCollection<ReportTreeModel> m_Reports;
        private DelegateCommand m_BatchReRunRptClicked;

        public BatchReRunViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
            m_UnityContainer = CsrsFrameworkHelper.Container;
            m_dialogService = m_UnityContainer.IsRegistered<IDialogService>() ? m_UnityContainer.Resolve<IDialogService>() : null;
            m_SocketServices = m_UnityContainer.IsRegistered<ISocketServices>() ? m_UnityContainer.Resolve<ISocketServices>() : null;
            // Patran's replies reach the batch's handler (the PatranMessages piece) through the socket's messages.
            if (m_SocketServices != null)
                m_SocketServices.MessageReceived += m_socketService_MessageReceived;
            GetReRunDetails();
        }

        /// <summary>The task tree of the screen; the run reads the first one.</summary>
        public ObservableCollection<ReportTreeModel> Reports
        {
            get { return m_Reports; }
            set { m_Reports = value; RaisePropertyChanged("Reports"); }
        }

        /// <summary>Runs the checked tasks; a no-op while a run is going on.</summary>
        public DelegateCommand BatchReRunRptClicked
        {
            get { return m_BatchReRunRptClicked; }
            set { m_BatchReRunRptClicked = value; RaisePropertyChanged("BatchReRunRptClicked"); }
        }

        /// <summary>The window that owns the run's messages.</summary>
        public Window ParentWindow { get; set; }

        /// <summary>
        /// The task tree afresh, nothing checked, and the run command ready again.
        /// </summary>
        private void GetReRunDetails()
        {
            var tree = new ReportTreeModel();
            foreach (string task in MasterTasks)
            {
                tree.ReportTasks.Add(new ReportTaskNodeModel(task, task));
            }
            Reports = new ObservableCollection<ReportTreeModel> { tree };
            BatchReRunRptClicked = new DelegateCommand(BatchRerunSelectedModules);
        }

        private static void LogAndTrace(string message, EnumCategory category, EnumPriority priority)
        {
            CsrsFrameworkHelper.Log(message, category, priority);
        }

        /// <summary>Shows the step that is running on the busy indicator.</summary>
        private void DelegateMethod(string message)
        {
            m_BsyIndicator.SetProgressForPatran_Batchrerun(message);
        }

        /// <summary>Takes the step's progress down once the step has ended.</summary>
        private void DisplayManualMessages()
        {
            m_BsyIndicator.CloseProgressForPatran();
        }

        private static void BusyIndicatorNotification(IProgressbar busyIndicator)
        {
            busyIndicator.SetProgressMessage("Re-Run Completed");
        }

        private void ReRunCompleted()
        {
            m_BsyIndicator.CloseProgressForPatran();
        }

        private static T Screen<T>(string name) where T : class
        {
            return CsrsFrameworkHelper.ResolveContainerObject<IViewModel>(name) as T;
        }

        // The steps each hand the task to the command of the screen that does it.
        private void CalculateTankVolume() => Screen<TankVolumeViewViewModel>("TankVolumeViewViewModel").TankVolumeCalculateCommand.Execute();
        private void CalculateLocalLoads() => Screen<LocalLoadsViewModel>("LocalLoadsViewModel").CalculatePressure.Execute();
        private void GeneratePanel() => Screen<PanelOpeningViewModel>("PanelOpeningViewModel").GeneratePanelsCommand.Execute();
        private void CalculatePanelBucklingAsync() => Screen<PanelBucklingViewModel>("PanelBucklingViewModel").BucklingEvaluationCommand.Execute();
        private void CalculateYieldingEvaluationAsync() => Screen<YieldingEvaluationViewModel>("YieldingEvaluationViewModel").YieldingCheckCommand.Execute(null);

        // The batch's own fine mesh screening and column buckling steps (the ScreeningAndBuckling piece) hand the task's root folder to the screen.
        private void CalculateFineMeshScreeningAsync() => CalculateFInemeshScreen();
        private void CalculateColumnBucklingAsync() => CalculateColumnBuckiling();
        // The batch's own fatigue screening (the FatigueAndDisplacement piece) screens every structure of the screening folder.
        private void CalculateFatigueScreeningAsync() => CalculateFatigueScreening();
        private void CalculateFatigueAssessmentAsync() => Screen<FatigueAssessmentViewModel>("FatigueAssessmentViewModel").CalculateFatigueCommand.Execute(null);

        // What the batch's pattern and case regeneration (the OTGeneration piece) reads: the process master's holder, the load case
        // screen's tank input type and case copy over the activated model's load case control, and the store it saves to.
        private static DACWrapperInstance Instance => DACWrapperInstance.Instance;

        private static LoadCaseControlModel ActivatedLoadCaseControl() => ModelManager.GetLDCSModel(ModelManager.GetActivatedFEModel());

        private static LoadCaseViewModel LoadCaseScreen()
        {
            var screen = Screen<LoadCaseViewModel>("LoadCaseViewModel");
            screen.LoadCaseControlModel = ActivatedLoadCaseControl();
            return screen;
        }

        // What the batch's tank volume (the TankVolume piece) reads: the activated model's tanks (as the tank volume screen lists them),
        // its volume rows, the shapes, the ship type the engine takes, and the tank detection's state.
        private ObservableCollection<TankDefinition> DisptableCompartments { get; set; }
        private ObservableCollection<TankVolumeData> TankVolume { get; set; }
        private ShapeDefinitionModel m_ShapeDefinitionModel;
        private static TankVolumeModel m_tankVolumeModel => TankVolumeModel.GetInstance();
        private int m_iModelID => ModelManager.GetActivatedFEModel()?.ModelId.Value ?? 0;
        private IEnumerable<TankDefinition> LiquidTanks => CurrentRoot.TankDetectionModel.TankDefinitions;
        private bool IsPressureTank { get; set; }
        private bool IsTankComplete { get; set; }
        private int CurrentVessel => m_iModelID;
        private ShipType VesselBeingWorkedOn => CurrentRoot.ProjectModel.GetShipType();

        private static class DataModelRequests
        {
            public static ShapeDefinitionModel GetShapeDefinitionModel => ShapeDefinitionModel.GetInstance();
            public static ObservableCollection<TankVolumeData> CreateTankVolumeData => new ObservableCollection<TankVolumeData>();
        }

        private static class LDCSDataAccess
        {
            public static void WriteEventLog(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
            /// <summary>The model's tanks (the tank detection's definitions of that model).</summary>
            public static IEnumerable<TankDefinition> CompartmentData(int modelId) => CurrentRoot.TankDetectionModel.TankDefinitions.Where(t => t.ModelId == modelId);
        }

        /// <summary>The tank detection as the vessel worked on: its tanks are complete once detected.</summary>
        private sealed class Stage2AppManager
        {
            public static Stage2AppManager Instance => new Stage2AppManager();
            public Stage2AppManager CreateNewVesselBeingWorkedOn => this;
            public bool IsTankComplete => CurrentRoot.TankDetectionModel.IsTankDetected;
        }

        /// <summary>A volume row takes the tank's values the engine worked out.</summary>
        private static void UpdateTankVolumeData(TankVolumeData volumeData, TankDefinition tank)
        {
            volumeData.VFull.Value = tank.VFull.Value;
            volumeData.VHC.Value = tank.VHC.Value;
            volumeData.COGX.Value = tank.COGX.Value;
            volumeData.COGY.Value = tank.COGY.Value;
            volumeData.COGZ.Value = tank.COGZ.Value;
        }

        // What the batch's BC pattern regeneration (the BCPatternGeneration piece) reads: the process master, and the activated model's load case
        // control as its process (block loading is the ballast condition; the hidden patterns; the patterns it keeps).
        private static class DataModelProcessFacade
        {
            public static DACWrapperInstance Current => DACWrapperInstance.Instance;
        }

        private sealed class ProcessMaster
        {
            private readonly LoadCaseControlModel m_control = ActivatedLoadCaseControl();

            public static ProcessMaster Current => new ProcessMaster();

            public string PreLoadCondition => m_control.BCManualLoading.Value != BCLoadingManual.None ? LDCSAnalysisType.BalasCondition.ToString() : string.Empty;

            public ProcessMaster HoldBC_LoadPatterns => this;

            public List<string> LstHidePattern => m_control.LstHidePattern;

            public ObservableCollectionExtention<LoadPattern> LstLoadPatterns => m_control.LoadPatterns;

            public ObservableCollectionExtention<LoadPattern> LoadPatterns { set { m_control.LoadPatterns = value; } }

            /// <summary>A bulk carrier's condition is no container one; the tanks and trim are the engine's per pattern (none kept here).</summary>
            public bool IsContainerCondition => false;

            public List<TankInfo> TankInformation => null;

            public double TrimAngle => 0;
        }

        private static EnumInputType GetSystemBasedTankContent(BatchReRunViewModel batch, LoadPattern loadPattern, string tankName) => LoadCaseScreen().GetLMESFForTanks(loadPattern, tankName);

        private static LoadCase MapGUILoadCaseTOLoadCase(BatchReRunViewModel batch, GUILoadCase guiLoadCase) => LoadCaseScreen().getOTLoadCases(guiLoadCase);

        /// <summary>
        /// The store of the regenerated patterns and cases: the activated model's load case control (a modified
        /// analysis keeps them beside the original ones).
        /// </summary>
        private sealed class DataAccessXML
        {
            private readonly LoadCaseControlModel m_control = ActivatedLoadCaseControl();

            public DataAccessXML(BatchReRunViewModel batch)
            {
            }

            public void SaveLoadPatterns(ObservableCollectionExtention<LoadPattern> patterns) => m_control.LoadPatterns = patterns;
            public void SaveModifiedLoadPatterns(ObservableCollectionExtention<LoadPattern> patterns) => m_control.AdditionalLoadPatterns = patterns;
            public void SaveLoadCases(ObservableCollectionExtention<LoadCase> cases) => m_control.LoadCases = cases;
            public void SaveModifiedLoadCases(ObservableCollectionExtention<LoadCase> cases) => m_control.AdditionalLoadCases = cases;
        }

        // What the batch's panel, yielding and tank detection steps (the PanelsAndYielding piece) read: the project's panel definitions,
        // yielding evaluations, frames and detected tanks, and the activated model (its kind and x range).
        private const string ROOT = "Root";
        private static Root CurrentRoot => CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT);
        private static ObservableCollectionExtention<PanelDefinitionItem> PanelDefinitions => CurrentRoot.PanelOpeningModel.PanelDefinitionItems;
        private PanelDefinitionItem ActivePanelDefinition { get; set; }
        private YieldingEvaluation m_YieldingEvalutation;
        private static IEnumerable<FrameLocation> FrameLocations => CurrentRoot.FrameTableModel.FLCollection;
        private ActivatedModel LoadCaseControlModel => new ActivatedModel();
        private static ObservableCollectionExtention<TankDefinition> GetDisplayedTanks() => CurrentRoot.TankDetectionModel.TankDetectionData;

        /// <summary>A reference point is valid once all its coordinates are given.</summary>
        private static bool IsValidRefPoints(Csrs.DataModelEntities.Model.Stage2Model.FEModel.TDReferenceGridEntity reference) =>
            reference.RefX.Value.HasValue && reference.RefY.Value.HasValue && reference.RefZ.Value.HasValue;

        /// <summary>The activated FE model: a local model (below a global one) is a local fine mesh; its x range is the one its results span.</summary>
        private sealed class ActivatedModel
        {
            private static FEDataModel Model => ModelManager.GetActivatedFEModel();
            public EnumModelType ModelType => Model != null && Model.ParentId.Value.HasValue ? EnumModelType.LocalFineMesh : EnumModelType.Input;
            public double ModelXMin => RuleEngineDataHelper.XMin;
            public double ModelXMax => RuleEngineDataHelper.XMax;
            public double LocalModelXMin => RuleEngineDataHelper.XMin;
            public double LocalModelXMax => RuleEngineDataHelper.XMax;
            public IEnumerable<GroupNodeModel> GroupNodeModelCollection => FEModelRepository.Instance.GroupTree.Nodes;
            // The CorrosionAndLocalLoads piece's names: the model's load case control, whose load cases the local pressures take.
            public ActivatedModel GetInstance() => this;
            public ObservableCollectionExtention<LoadCase> IcsLCControlModel => ActivatedLoadCaseControl()?.LoadCases ?? new ObservableCollectionExtention<LoadCase>();
        }

        /// <summary>What the yielding engine reads before it runs: the activated model's yield results started, the x range of its results, its load cases.</summary>
        private static class RuleEngineDataHelper
        {
            public static double XMin, XMax;
            public static void WriteModelData() => new TORNENO.RuleEngineWrapper.DAC.DataAccess().CreateYeildData(ModelManager.GetActivatedFEModel().GetDataModelFolder(), false);
            public static LoadCaseControlModel GetLoadCaseControlModel() => ActivatedLoadCaseControl();
            public static void WriteLoadCaseData() => new TORNENO.RuleEngineWrapper.DAC.DataAccess().GetModelXRange(ref XMin, ref XMax);
        }

        /// <summary>The panel definitions are the project's: a generated one marks the project's panel model changed (saved with it).</summary>
        private static class PanelDataHelper
        {
            public static void SavePanelDefinitions() => CurrentRoot.PanelOpeningModel.IsDirty = true;
        }

        private static class LoggingHelper
        {
            public static void WriteLog(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        }

        /// <summary>Logs the message of a message code.</summary>
        private static class ExceptionLoggingHelper
        {
            public static void LogMessage(string code) => CsrsFrameworkHelper.Log(CsrsFrameworkHelper.GetErrorMessage(code) ?? code, EnumCategory.Error, EnumPriority.High);
        }

        // The steps whose screen's command for them is not in the build: the step stops the run, as the run
        // stops on any step that fails.
        private static void NotBuilt(string step, string screen)
        {
            throw new InvalidOperationException(step + " is done by " + screen + ", whose command for it is not built.");
        }

        // Tank detection waits for Patran's tank extents, which the batch's own Patran handler (not built) signals.
        private void CoatedTanksTaskCalc() => NotBuilt("Tank detection", "the batch's Patran handler");
        private void RaisePatranCatiaCall() => NotBuilt("Tank detection", "the batch's Patran handler");
        // The batch's own element attributes and frame properties (the CorrosionAndLocalLoads piece): the frame sections asked of Patran, then calculated.
        private void PrepareAttributes() => CalculateCorrosion();
        private void CalculateFrameProperties()
        {
            MatserResetFrameProperties();
            ResetFrameproperty();
        }
        private void MarkLoadLineUsage() => NotBuilt("Boundary conditions", "the boundary conditions calculation");
        private void GetAxialBoundaryConditions() => NotBuilt("Boundary conditions", "the boundary conditions calculation");
        private object PrepareInputForCLCEvaluation() { NotBuilt("Load cases", "LoadCaseViewModel"); return null; }
        private void CalculateLoadCase(object input) => NotBuilt("Load cases", "LoadCaseViewModel");
        private void FillLocalLoaddetails() => NotBuilt("Load cases", "LoadCaseViewModel");
        // The targets screen's calculation gathers its own input and lays out its grid when it completes; the
        // screen holds no reduction factor input, so none is put back.
        private object PrepareInputForHLForaQuasar() => null;
        private void CalCulateHLC(object input) => Screen<HullGirderTargetsViewModel>("HullGirderTargetsViewModel").CalculateTargetsCommand.Execute();
        private object[] PrepareHLCInputForHLCFactor() => null;
        private void PrepareHullGirderLLCalcInput(object[] input) => HullGirderLLCalcInput = new HullGirderTargetCalc();
        private void UpdateTargetScreenDimensions() { }
        private void OnFieldValueChanged(HullGirderTargetCalc item, bool isUserInput) => NotBuilt("Hull girder targets", "HullGirderTargetsViewModel");
        private HullGirderTargetCalc GetHullGirderStageId() { NotBuilt("Hull girder targets", "HullGirderTargetsViewModel"); return null; }
        private HullGirderTargetCalc HullGirderLLCalcInput { get; set; }
        private System.Collections.Generic.List<object> ModifiedHLCInput { get; set; }
        private ObservableCollection<HullGirderTargetCalc> HullGirderTargetsCalc { get; } = new ObservableCollection<HullGirderTargetCalc>();
        private void CalculateHullGirderLoads() => Screen<HullGirderLoadsViewModel>("HullGirderLoadsViewModel").AdjustLoadsCommand.Execute();
        private void CalculateSolution() => NotBuilt("Solution", "the solution calculation");

        // The batch's panel buckling evaluation (the CrossCheckResults piece) reads the panel and stiffener ids of the groups Patran wrote,
        // the load cases chosen on the panel buckling screen and its cross-check inputs (CC\CCInput.xlsx in the project
        // folder), and leaves the panels evaluated on the activated model's panel buckling item, as that screen does.
        private static List<LoadCase> FilterHighDetailLoadCases(List<int> loadCaseIds) => ModelManager.GetLoadCases(loadCaseIds);
        private static Csrs.DataModel.Entities.ProjectModel CurrentProject() => ModelManager.GetProjectModel();

        private sealed class CurrentProjectModel
        {
            public static CurrentProjectModel Instance { get; } = new CurrentProjectModel();
            public static List<int> FilteredLoadCases => Screen<PanelBucklingViewModel>("PanelBucklingViewModel").TotalLoadCases;
            /// <summary>The project's folder.</summary>
            public DataAttribute<string> Path => CurrentProject().ProjectFolder;
        }

        // What the batch's steps (the ScreeningAndBuckling piece) read of the study: the activated FE model's load cases, solution,
        // compartments and tanks, the group tree's root folders, the project's panel buckling items.
        private PanelBucklingDataItem PanelBucklingDataItemModel { get; set; }

        private sealed class CurrentStatusConstant
        {
            public static CurrentStatusConstant Instance { get; } = new CurrentStatusConstant();
            public CurrentStatusConstant SolutionModel => this;
            public IEnumerable<GroupNodeModel> GroupTreeRootNodeModels => FEModelRepository.Instance.GroupTree.Nodes;
            /// <summary>The activated model's folder below the project folder (its solver results, Assessment.h5, are there).</summary>
            public DataAttribute<string> DXdbFolderPath => ModelManager.GetActivatedFEModel().ModelFolder;
            /// <summary>The activated model: the panel buckling item of the solution is that model's.</summary>
            public DataAttribute<int> CurrentSolutionLoadCaseID => ModelManager.GetActivatedFEModel().ModelId;
        }

        private sealed class LoadCaseCollection
        {
            public static LoadCaseCollection Instance { get; } = new LoadCaseCollection();
            public ObservableCollectionExtention<LoadCase> FatigueLoadCases => ModelManager.GetLDCSModel(ModelManager.GetActivatedFEModel())?.FatigueLoadCases;
            public ObservableCollectionExtention<PanelBucklingDataItem> PanelBucklingDataItemCollection
            {
                get { return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PanelBucklingModel.PanelBucklingDataRepo; }
                set { CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PanelBucklingModel.PanelBucklingDataRepo = value; }
            }
        }

        private sealed class SolutionDataModelCollection
        {
            public static SolutionDataModelCollection Instance { get; } = new SolutionDataModelCollection();
            public static List<SolutionDataModel> GetSolutionDataModels() =>
                CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").SolutionModel.SolutionDataModels.Where(s => s.ModelID == ModelManager.GetActivatedFEModel().ModelId.Value).ToList();
            public SolutionDataModel CurrentSolutionDataModel => GetSolutionDataModels().FirstOrDefault();
        }

        private sealed class CompartmentCollection
        {
            public static CompartmentCollection Instance { get; } = new CompartmentCollection();
            public IEnumerable<CompartmentInformation> Compartments => ModelManager.GetCompartmentInformationModel().CompInfoColl;
        }

        private static class TankCollection
        {
            public static IEnumerable<TankDefinition> TankDefinitions => TankDetectionModel.Instance.TankDefinitions;
        }

        private static class StringResources
        {
            public static string GetString(string code) => CsrsFrameworkHelper.GetErrorMessage(code) ?? code;
        }

        private static class StaticResource
        {
            public static string GetResource(string code) => StringResources.GetString(code);
        }

        // The batch's relative displacement, fatigue assessment and fatigue screening (the FatigueAndDisplacement piece): the group tree's root
        // folders, the hot spots assessed, the loads and tanks of the activated model, the output file of each folder.
        private static IEnumerable<GroupNodeModel> GetRootContainer() => FEModelRepository.Instance.GroupTree.Nodes;
        private IUnityContainer m_Container => m_UnityContainer;
        private IDialogService m_AppDialogService => m_dialogService;
        private ObservableCollection<FatigueHotSpotDefinition> m_hotSpots;
        private static ObservableCollectionExtention<LoadCase> GetLoads() => LoadCaseCollection.Instance.FatigueLoadCases;
        private static IEnumerable<TankDefinition> GetCompartmentData() => TankCollection.TankDefinitions;
        private static string GetHotSpotType(FatigueHotSpotDefinition hotSpot) => hotSpot.HotType.Value;
        private void FatigueAssessmentViewModel() => CalculateFatigueLife();
        // A structure of the screening folder is kept when it is valid (the ScreeningAndBuckling piece's check), then screened.
        private void GetSelectedStructure(FatigueFMSubStructure structure) => Validate(structure);
        private void SetTaskBarMessageForFatigueScreening() => Evaluate();

        private string m_filename;
        private string m_RelDispFileName;
        /// <summary>The relative displacement folder whose name the output files take.</summary>
        private void SetRelDispfilename(string name) => m_RelDispFileName = name;
        private string GetFileName() => m_RelDispFileName;
        private static string GetDirectoryPath() => ModelManager.GetActivatedFEModel().GetDataModelFolder();

        // The post-Patran step of the batch's panel buckling is its rule engine evaluation (the CrossCheckResults piece).
        private BatchReRunViewModel BucklingPlatePostPatranModel => this;
        private void PostPatran() => BucklingEvaluationRuleEngineInvocation();

        private static class ModelUtility
        {
            public static string ProjectSaveFolder(Csrs.DataModel.Entities.ProjectModel project) => project.ProjectFolder.Value;
        }

        private static class InputDataCollector
        {
            public static void GetCCInputs(BatchReRunViewModel batch, ref List<int> LCIDs, ref List<int> PanelIDs, ref List<int> SLCIDs, ref List<int> SPanelIDs,
                ref List<int> CBHDLCIDs, ref List<int> CBHDPanelIDs, ref List<int> VSSLCIDs, ref List<int> VSSPanelIDs)
            {
                Screen<PanelBucklingViewModel>("PanelBucklingViewModel").GetCCInputs(ref LCIDs, ref PanelIDs, ref SLCIDs, ref SPanelIDs, ref CBHDLCIDs, ref CBHDPanelIDs, ref VSSLCIDs, ref VSSPanelIDs);
            }
        }

        private static class LoadCaseRuleEngineResultCollector
        {
            public static void CollectOutputData(BatchReRunViewModel batch)
            {
                PanelBucklingDataItem item = StrengthAssessmentModel.Instance.PanelBucklingItem;
                item.EvaluatedPanels = batch.m_Panels.Where(list => list.Count > 0).Select(list => list[0]).Distinct().ToList();
                item.HasResults = true;
            }
        }

        /// <summary>The columns of the cross-check control sheet: the check, its result workbook and sheet, the load case
        /// (optional), the space-separated start rows, start and end columns, and the column of the panel ids.</summary>
        private enum ExcelIndex { TestType, ResultFile, SheetName, LCID, StartRow, StartCol, EndCol, PanelID }

        /// <summary>A hull girder target calculation as the run reads it (the targets screen's HullGirderTarget holds no reduction factors).</summary>
        private sealed class HullGirderTargetCalc
        {
            public int Id { get; set; }
            public int HullGirderLLCalulationInputId { get; set; }
            public bool HasRedutionFactorChanged { get; set; }
            public ReductionFactors ReductionFactor { get; } = new ReductionFactors();
            public ReductionFactors OriginalReductionFactor { get; } = new ReductionFactors();
        }

        private sealed class ReductionFactors
        {
            public double Koa { get; set; }
        }

        // What the batch's element attributes, frame properties and local loads (the CorrosionAndLocalLoads piece) read: the project, its principal
        // particulars and permissible moments, the activated model (its frames, bulkheads, tanks, frame properties, x range).
        private ObservableCollection<FramePropertyDataModel> FramePropertyData { get; set; }
        private ObservableCollection<TankVolumeData> TankVolumeData => TankVolume ?? new ObservableCollection<TankVolumeData>();
        private static string ModelSelectedPath => ModelManager.GetActivatedFEModel().GetDataModelFolder();
        private void NotifyPropertyChaged(string propertyName) => RaisePropertyChanged(propertyName);

        private static class LogHandler
        {
            public static void LogExceptionMessage(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        }

        private static class ProjectManager
        {
            public static ActiveProject ActiveProjectItem => new ActiveProject();
        }

        /// <summary>The project: its hull girder section count (none stored: the run takes 4), its ship type (a DHOT is an oil tanker), its name.</summary>
        private sealed class ActiveProject
        {
            public int? SectionCount => null;
            public ShipType ShipType => CurrentProject().GetShipType() == ShipType.DHOTWithCorr || CurrentProject().GetShipType() == ShipType.DHOTWithoutCorr ? ShipType.OilTanker : CurrentProject().GetShipType();
            public string UniqueProjectName => CurrentProject().ProjectName.Value;
            public static implicit operator Csrs.DataModel.Entities.ProjectModel(ActiveProject project) => CurrentProject();
        }

        /// <summary>The principal particulars: depth amidships, the fore and aft perpendiculars, the scantling draught, the rule length.</summary>
        private class PrinciplePaticularsModel
        {
            protected static PrincipleParticularsModel Model => ModelManager.GetPrincipleParticularsModel();
            public double LengthAmidShip_BL_BP => Model.MouldedDepth.Value;
            public double LFWD => Model.ForePerpendicular;
            public double LAFT => Model.AftPerpendicular;
            public double MaxDraftAmidships => Model.ScantlingDraught.Value;
            public double Ls => Model.RuleLength.Value;
            public static implicit operator PrincipleParticularsModel(PrinciplePaticularsModel particulars) => Model;
        }

        private sealed class PrinciplePaticulars : PrinciplePaticularsModel
        {
            public static PrinciplePaticulars GetInstance() => new PrinciplePaticulars();
            public PrinciplePaticularsModel GetData() => this;
        }

        /// <summary>A project has no wave loads until they are transferred: the activated model's load cases (the wave loads come with them).</summary>
        private sealed class WaveLoads
        {
            public static WaveLoads GetInstance() => new WaveLoads();
            public bool IsProjectWithNoWaveLoad(bool isWaveLoadTransfered) => !isWaveLoadTransfered;
        }

        private sealed class TSM
        {
            public static TSM GetInstance() => new TSM();
            public TSM TSMModel => this;
            public bool IsWaveLoadTransfered => ActivatedLoadCaseControl()?.LoadCases?.Count > 0;
        }

        /// <summary>The engine holds the corrosion additions itself: there are no constants of the project to set up first.</summary>
        private sealed class PCM
        {
            public static PCM GetInstance() => new PCM();
            public void InitializeCorrosionConstants() { }
        }

        private sealed class ModelController
        {
            public static ModelController GetInstance() => new ModelController();
            public FEDataModel ActiveModel => ModelManager.GetActivatedFEModel();
        }

        /// <summary>The activated model's tanks and the project's frame properties.</summary>
        private sealed class FrameController
        {
            public static FrameController GetInstance() => new FrameController();
            public IEnumerable<TankDefinition> TankDefinitions => CurrentRoot.TankDetectionModel.TankDefinitions.Where(t => t.ModelId == ModelManager.GetActivatedFEModel().ModelId.Value);
            public IEnumerable<FramePropertyDataModel> FramePropertyData => CurrentRoot.FramePropertyModel.FramePropertyDataModels ?? new ObservableCollection<FramePropertyDataModel>();
        }

        /// <summary>The activated model's x range (its FE nodes'), its aftmost and foremost watertight bulkheads within it (else its ends).</summary>
        private sealed class XMinMax
        {
            public static XMinMax GetInstance() => new XMinMax();
            public XMinMax activeFEModel => this;
            private readonly float m_xMin, m_xMax, m_xAftBhd, m_xFwdBhd;

            private XMinMax()
            {
                double xMin = 0, xMax = 0;
                new TORNENO.RuleEngineWrapper.DAC.DataAccess().GetModelXRange(ref xMin, ref xMax);
                FEDataModel model = ModelManager.GetActivatedFEModel();
                List<double> bulkheads = model.FrameLocationModel.Where(f => model.BHDList.Contains(f.FrameNumber.Value)).Select(f => f.DistanceFromAP.Value)
                    .Where(x => x >= xMin && x <= xMax).ToList();
                m_xMin = (float)xMin;
                m_xMax = (float)xMax;
                m_xAftBhd = (float)(bulkheads.Count > 0 ? bulkheads.Min() : xMin);
                m_xFwdBhd = (float)(bulkheads.Count > 0 ? bulkheads.Max() : xMax);
            }

            public float xMinModelLL => m_xMin;
            public float xMinBHD => m_xAftBhd;
            public float xMaxBHD => m_xFwdBhd;
        }

        /// <summary>The project's permissible still water bending moments, by input.</summary>
        private sealed class AppPMS
        {
            public static AppPMS GetInstance() => new AppPMS();
            public ObservableDictionary<BMInputType, ObservableCollectionExtention<PermissibleBM>> getPmsData() => CurrentRoot.BendingMomentModel.PSWBM;
            public ObservableCollectionExtention<PermissibleBM> GetPermissibleBM(ObservableDictionary<BMInputType, ObservableCollectionExtention<PermissibleBM>> data, BMInputType type) =>
                data != null && data.ContainsKey(type) ? data[type] : new ObservableCollectionExtention<PermissibleBM>();
        }

        /// <summary>New tank pressures leave the frames' stored shear flow results out of date: they are cleared for the shear flow to work out again.</summary>
        private sealed class ProcessedDataModel
        {
            public static ProcessedDataModel GetInstance() => new ProcessedDataModel();
            public void UpdateFrameShearFlow() => ModelManager.ResetFramesCalculations(FrameController.GetInstance().FramePropertyData, true, false);
        }

        // What the batch's Patran reply handler (the PatranMessages piece) reads: the tanks of the tank detection and their hole studies, the
        // ends' boundary constraints of the main tank with the model's largest ids, the shared option objects, the folders.
        private enum BrType { Start, End }
        private enum XdbMessage { TankDetection, CalculateComplete }
        private enum ErrorDocumentType { NGF }
        private ObservableCollectionExtention<TankDefinition> TDBoundaryTankGroupsEntity { get; set; }
        private readonly Dictionary<BrType, BoundaryConstraints> BoundaryConstraint = new Dictionary<BrType, BoundaryConstraints> { { BrType.Start, new BoundaryConstraints() }, { BrType.End, new BoundaryConstraints() } };
        /// <summary>The tank whose boundary constraints are applied: the first of the tank detection's tanks.</summary>
        private TankDefinition mainActiveTank => TDBoundaryTankGroupsEntity?.FirstOrDefault();
        private readonly List<TankDefinition> errorList = new List<TankDefinition>();
        private readonly List<Dictionary<int, int>> RunningHolestudyTanks = new List<Dictionary<int, int>>();
        private int? maxNodeId;
        private int MaxFinIds, MaxPanelIds;
        private int Process_runing;
        private bool m_IsApplyInProgress;
        private string SelectedTankOption { get; set; } = string.Empty;
        private object firstTank;
        private IDialogService dialogService => m_dialogService;
        private BatchReRunViewModel commonDialogService => this;
        private static string StrengthAssessmentPath => GetDirectoryPath();
        private static string InputFatigueVariablesFileName => ModelManager.GetActivatedFEModel().ModelName.Value;
        private const string NastranFileExtension = ".bdf";

        /// <summary>The step Patran answered is over: the link is shut.</summary>
        private void DisconnectPatran() => m_SocketServices?.Shutdown(System.Net.Sockets.SocketShutdown.Both);
        // A tank Patran reports for the relative displacement is calculated as the batch's own step does it (the FatigueAndDisplacement piece).
        private void CalculateRelevelForRunningTanks(string value) => OnRelDispCalc(value);
        private void CallReleveInRuleEngine() => CalRelativeDisplacement();
        private bool TryFindGridIDInGroup(Csrs.DataModelEntities.Model.Stage2Model.FEModel.TDReferenceGridEntity reference) => IsValidRefPoints(reference);

        /// <summary>Shows the message with its document type on the batch's dialogs.</summary>
        private void ShowCustomMessageBox(BatchReRunViewModel owner, IDialogService dialogs, string message, string documentType, object args) =>
            dialogs.ShowMessageBox(documentType, message, MessageBoxButton.OK, MessageBoxImage.Warning);

        private static class DisplayMessageHandler
        {
            public static string LoadDisplayMessage(string code) => StringResources.GetString(code);
        }

        private static class CSRSConstants
        {
            public const string TankDetectionState = "TankDetectionState";
            public static string ModelLanuageModelFolderPath => GetDirectoryPath();
        }

        private static class CSRSConfiguration
        {
            public const string ModelRootMeasureName = "Root";
        }

        /// <summary>The objects the screens share by name.</summary>
        private static class GlobalReferenceToDerived
        {
            public static readonly Dictionary<string, object> OptionObjects = new Dictionary<string, object>();
        }

        /// <summary>The tanks of the tank detection of the activated model.</summary>
        private static class TankDefinitionHelper
        {
            public static ObservableCollectionExtention<TankDefinition> GetTankDefinitions(string option) =>
                new ObservableCollectionExtention<TankDefinition>(FrameController.GetInstance().TankDefinitions);
        }

        private static class NetPropertiesHelper
        {
            public static void NetPropertiesFormula(StiffenerNetProperties netProperties) => StiffenerNetPropertyCalculator.GetStiffenerNetProperties(netProperties);
        }

        private sealed class FEModelManager
        {
            public static FEModelManager Instance { get; } = new FEModelManager();
            public FEModelManager FEModel => this;
            public IEnumerable<GroupNodeModel> Groups => FEModelRepository.Instance.GroupTree.Nodes;
        }

        // What the batch's BC case regeneration and boundary conditions (the BCCaseGeneration piece) read: the process master, the activated
        // model's load case control (a preliminary analysis' cases kept beside the others), the model's frames and web frames,
        // the frame properties, and the batch's aft end constraints (the old and the new) with their reset states.
        private enum AnalysisType { LDP, PDA }

        /// <summary>The HvSLC (still water bending moment and shear force) cases of the analysis: the engine's, regenerated.</summary>
        private void CalculateHvSLCLoadcase(AnalysisType analysis) => GenerateBC_LoadCases(analysis.ToString());

        private static ActivatedControl ObjectInstance => new ActivatedControl();

        private sealed class ActivatedControl
        {
            private readonly LoadCaseControlModel m_control = ActivatedLoadCaseControl();
            public List<string> LstHidePattern => m_control.LstHidePattern;
            public ObservableCollectionExtention<LoadCase> PrependLoadCases { set { m_control.AdditionalLoadCases = value; } }
            public ObservableCollectionExtention<LoadCase> AllLoadCases { set { m_control.LoadCases = value; } }
        }

        private static class AppManager
        {
            public static DACWrapperInstance Instance => DACWrapperInstance.Instance;
            public static StructureDocumentFrames StructureDocument { get; } = new StructureDocumentFrames();
        }

        /// <summary>The frame table's frames: the web frames are those the frame properties mark whole web frames.</summary>
        private sealed class StructureDocumentFrames
        {
            public IEnumerable<FrameLocation> WebFrameLocation => CurrentRoot.FrameTableModel.FLCollection ?? new ObservableCollectionExtention<FrameLocation>();
        }

        private static class DataModelFunctions
        {
            public static IEnumerable<FrameLocation> GetFrameList(IEnumerable<FrameLocation> frames, FrameType type) =>
                frames.Where(f => type == FrameType.WEB && FrameController.GetInstance().FramePropertyData.Any(p => p.FrameNumber == f.FrameNumber.Value && p.IsWebFrame && !p.IsFractional));
        }

        /// <summary>The activated model: its frames, aft to fore.</summary>
        private sealed class DataSingletonProcessor
        {
            public static DataSingletonProcessor Instance() => new DataSingletonProcessor();
            public IEnumerable<int> FrameNumbers => (ModelManager.GetActivatedFEModel().FrameIds ?? new List<int>()).OrderBy(f => f);
        }

        private static class MODGUIFunctions
        {
            public static string GET_WHOLE_FILE_PATH(DataSingletonProcessor model) =>
                System.IO.Path.Combine(GetDirectoryPath(), ModelManager.GetActivatedFEModel().ModelFileName?.Value ?? string.Empty);
        }

        /// <summary>A frame's section as the aft end's values take it (as the boundary conditions screen reads the frame's properties):
        /// the section at the model's aft web frame.</summary>
        private sealed class SectionProperty
        {
            public SectionProperty(FramePropertyDataModel frame, double aftWebFrameX)
            {
                FramePosition = frame.FrameDistance;
                StructureLocation = aftWebFrameX;
                NADhorizontalVShearForCompoundLoad = NADhorizontalHShearForCompoundLoad = new DataAttribute<double>(frame.FWEBTHICK);
                NADhorizontalTShearForCompoundLoad = new DataAttribute<double>(frame.FWEBHT);
                NADcoefficientOfFineness = new DataAttribute<double>(frame.FFLANGEWIDTH);
            }

            public double FramePosition { get; }
            public double StructureLocation { get; }
            public DataAttribute<double> NADhorizontalVShearForCompoundLoad { get; }
            public DataAttribute<double> NADhorizontalHShearForCompoundLoad { get; }
            public DataAttribute<double> NADhorizontalTShearForCompoundLoad { get; }
            public DataAttribute<double> NADcoefficientOfFineness { get; }
        }

        private static class PHM
        {
            public static IEnumerable<SectionProperty> FramePropertyDataCollection
            {
                get
                {
                    IEnumerable<int> webFrames = DataModelFunctions.GetFrameList(AppManager.StructureDocument.WebFrameLocation, FrameType.WEB).Select(f => f.FrameNumber.Value);
                    int aft = DataSingletonProcessor.Instance().FrameNumbers.FirstOrDefault(webFrames.Contains);
                    double aftX = FrameController.GetInstance().FramePropertyData.Where(f => f.FrameNumber == aft).Select(f => f.FrameDistance).FirstOrDefault();
                    return FrameController.GetInstance().FramePropertyData.Select(f => new SectionProperty(f, aftX)).ToList();
                }
            }
        }

        private static class BoundaryConditionsData
        {
            public static BoundaryConstraints BoundaryConditions { get; } = new BoundaryConstraints();
            public static BoundaryConstraints BoundaryConditions_New { get; } = new BoundaryConstraints();
        }

        private BoundaryConditionsState BoundaryConditionsResetState { get; set; }
        private BoundaryConditionsState BoundaryConditionsNewResetState { get; set; }
        /// <summary>The forward frame keyed in (none).</summary>
        private int? KeyInFrame { get; set; }

        /// <summary>The aft end's values just set become its reset (initial) state, as the boundary conditions screen's aft reset does.</summary>
        private void LoadTheInitialAFTValues() => BoundaryConditionsResetState = BoundaryConditionsData.BoundaryConditions.CurrentState;

        // What the batch's boundary conditions, targets and load integration (the LoadIntegration piece) read: the study (the activated model:
        // its boundary conditions, frames aft to fore, the frame table's frames and web frames), its tank diagram's terminal
        // ends (the batch's aft and forward end constraints), the frame properties, the targets and their definitions.
        private BoundaryConditionsDataModel BoundaryConditionsDataModel { get; set; }
        private double? NonAFWDSheerForceMaximum { get; set; }
        private static IEnumerable<FramePropertyDataModel> LoadingFrameProperties => FrameController.GetInstance().FramePropertyData;
        private void RefreshBoundaryConstraints() => RefreshInputType();
        private int StudyCaseId => m_iModelID;
        private TargetList TGTDataList { get; } = new TargetList();
        private TargetList DefaultTGTDataList => TGTDataList;
        private ObservableCollectionExtention<HullGirderTarget> HullGirderTargets { get; set; }
        /// <summary>The targets whose definitions are read (as the targets screen holds them: none until it calculates).</summary>
        private List<RuleEngineHGT> m_TGTData = new List<RuleEngineHGT>();

        /// <summary>The activated model's hull girder targets.</summary>
        private sealed class TargetList
        {
            public ObservableCollectionExtention<HullGirderTarget> hullGirderTargets => HullGirderTargetsModel.GetActiveHullGirderTargets()?.ActiveTargets;
        }

        private static class CurrentStudy
        {
            public static IEnumerable<BoundaryConditionsDataModel> StudyBoundaryConditions => CurrentRoot.BoundaryConditionsModel.BoundaryConditionsDataModel;
            public static DataAttribute<int> StudyTankDiagramId => ModelManager.GetActivatedFEModel().ModelId;
            /// <summary>The SDF penalty of the global constraints (none set: 0).</summary>
            public static DataAttribute<double> SDFPenalty => new DataAttribute<double>(0);
            public static List<int> NonAFWDFrameNumbers => DataSingletonProcessor.Instance().FrameNumbers.ToList();
            public static IEnumerable<FrameLocation> StudyFrameLocations => AppManager.StructureDocument.WebFrameLocation;
            public static StudyFrames StudyWebFrames { get; } = new StudyFrames();
        }

        private sealed class StudyFrames
        {
            public IEnumerable<FrameLocation> GetFrames(FrameType type) => DataModelFunctions.GetFrameList(AppManager.StructureDocument.WebFrameLocation, type);
        }

        /// <summary>The tank diagram's terminal ends: the batch's aft and forward end constraints.</summary>
        private static class StudyTankDiagram
        {
            public static TerminalEnd AftTerminal { get; } = new TerminalEnd(BoundaryConditionsData.BoundaryConditions);
            public static TerminalEnd ForeTerminal { get; } = new TerminalEnd(BoundaryConditionsData.BoundaryConditions_New);
        }

        private sealed class TerminalEnd
        {
            private readonly BoundaryConstraints m_end;
            public TerminalEnd(BoundaryConstraints end) { m_end = end; }
            public NDataAttribute<int> FrameNumber => m_end.FrameNumber;
            public DataAttribute<double> ShearForce => m_end.VShear;
        }

        private static class ExceptionManager
        {
            public static void LogAndPublish(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        }
    }

    /// <summary>The batch re-run's names of the progress bar's and the dialogs' members.</summary>
    internal static class BatchReRunForms
    {
        public static void UpdateProgress(this IProgressbar progressbar, string message) => progressbar.SetProgressMessage(message);
        public static void OpenProgressBar(this IProgressbar progressbar, string title, string message) => progressbar.SetProgressForPatran_Batchrerun(message);
        public static void CloseProgressBar(this IProgressbar progressbar, string message = "") => progressbar.CloseProgressForPatran();

        public static void ShowNotification(this IDialogService dialogs, string message) =>
            dialogs.ShowMessageBox(System.Configuration.ConfigurationManager.AppSettings["ApplicationName"], message, MessageBoxButton.OK, MessageBoxImage.Information);

        public static void AlertShow(this IDialogService dialogs, string caption, string message, MessageBoxButton button, MessageBoxImage image)
        {
            dialogs.ShowMessageBox(caption, message, button, image);
        }

        /// <summary>Shows the message of the code (its error text), with the detail after it.</summary>
        public static void NotifyMessage(this IDialogService dialogs, Csrs.DataModelEntities.EnumMessages code, string detail = null)
        {
            string text = CsrsFrameworkHelper.GetErrorMessage(code.ToString()) ?? code.ToString();
            dialogs.ShowMessageBox(System.Configuration.ConfigurationManager.AppSettings["ApplicationName"], detail == null ? text : text + "\n" + detail, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}

// The namespace the PatranMessages piece names its (unused) LDCS data alias after; the LDCS data access wrapper is Csrs.LDCSDataAccessWrapper.
namespace CSRS.LDCSDataAccessWrapper.Data
{
}
