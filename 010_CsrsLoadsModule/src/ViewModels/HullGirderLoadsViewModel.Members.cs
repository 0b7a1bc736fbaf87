using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.Stage2.Common.ViewInterfaces;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using DataAccess = TORNENO.RuleEngineWrapper.DAC.DataAccess;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Members of the hull girder loads view model that its pieces, its view and the report charts
    /// call, written from those callers: the project's loads and targets, the balanced load series
    /// read from the engine's databases, the curve selection and the ruler.
    /// </summary>
    public partial class HullGirderLoadsViewModel
    {
        private CsrsMultiRuler m_Ruler;
        private bool m_IsInitialized;

        #region Project data
        /// <summary>The project's hull girder loads (its load cases and what balancing found).</summary>
        public HullGirderLoadsModel Loads => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.HullGirderLoadsModel;

        /// <summary>The loads under the names the pieces read them: the balancing targets of each case, its contract rule cases.</summary>
        private HullGirderLoadsModel TargetsDataCollection => Loads;
        private new HullGirderLoadsModel Model => Loads;

        /// <summary>
        /// The screen's strength and fatigue load cases (the report charts select them), with the
        /// activated model's load cases of the limit (strength) and fatigue analyses.
        /// </summary>
        public LoadCaseList LoadCases => new LoadCaseList(Loads.LoadCaseProp.Concat(Loads.LoadCaseFatigueProp), LoadCaseControlModel.Instance);

        public sealed class LoadCaseList : List<SelectableLoadCase>
        {
            public LoadCaseList(IEnumerable<SelectableLoadCase> cases, LoadCaseControlModel control) : base(cases)
            {
                LoadCaseLimit = control?.LoadCaseLimit ?? new ObservableCollectionExtention<LoadCase>();
                LoadCaseFatigue = control?.LoadCaseFatigue ?? new ObservableCollectionExtention<LoadCase>();
            }

            public ObservableCollectionExtention<LoadCase> LoadCaseLimit { get; }
            public ObservableCollectionExtention<LoadCase> LoadCaseFatigue { get; }
        }

        // The plot options the report charts set (verification curves, allowable maxima and ratios,
        // maxima with their load case, min/max markers, the combinations shown, and which engine
        // curves can be chosen), the report's hull girder loads options, and the balanced results.
        public bool IsVerificationChecked { get; set; }
        public bool DisplayVerification { get; set; }
        public bool AllowableMaxBM { get; set; }
        public bool AllowableMaxSF { get; set; }
        public bool AllowableMaxTorque { get; set; }
        public bool ShowHGLRatio { get; set; }
        public bool DisplayMaxValuesWithLcID { get; set; }
        public bool IsMinMaxChecked { get; set; }
        public ECombinationType CombinationType { get; set; }
        public bool EnableEngineBMCheckBoxProp { get; set; }
        public bool EnableTorqCheckBox { get; set; }
        public ReportHGLModel ReportOptions => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.GlobalReportOptionsModel?.ReportOptions?.FirstOrDefault(o => o.ModelID == Csrs.Common.AppContext.Current.ModelID)?.HGLOptions ?? new ReportHGLModel();
        public IEnumerable<BalancingDTO> BalDTOList => BalancingDTOsAfterAdj;
        private LoadCaseControlModel Factory { get; set; }

        /// <summary>The ship's model and particulars card.</summary>
        private ICardmod CurrentModel => CsrsFrameworkHelper.ResolveContainerObject<ICardmod>("Stage1ShipParticulars");

        /// <summary>The balancing command of the adjustment in progress.</summary>
        public ManagedBalancing Balancing { get; set; }

        /// <summary>The hull girder load item the screen edits (the active one).</summary>
        private HullGirderLoadItem activeHullGirderLoadDTO => ActiveHullGirderLoadItem;

        public List<SelectableLoadCase> SelectedLoadCases { get; set; } = new List<SelectableLoadCase>();
        public bool IsAnyLoadCaseSelected { get; set; }
        public bool AftToFwdEndsRunCalculations { get; set; }
        public bool CanEnableCalcOverOrMidMidOn { get; set; } = true;
        public bool CanEnableMidMidOn { get; set; } = true;
        public bool IsMidMarkersShownInGraph => m_ShowMidHold;
        public bool IsAftMidMarkersShownInGraph => m_ShowBhdLocations;
        public bool DataGridEdited { get; set; }
        public double XMin { get; set; }
        public double XMax { get; set; }
        public bool IsInitialized => m_IsInitialized;
        private bool isLoadCaseFliterModalWindowOpened;
        /// <summary>The title of the loads data tab.</summary>
        public string LoadsDataTabTitle { get; private set; }
        #endregion

        /// <summary>
        /// Opening the screen: the active hull girder load item, the targets and the loads the
        /// engine holds for their load cases before and after adjustment; the plots once the view
        /// has its chart.
        /// </summary>
        public override void OnNavigatedTo(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
            InitializeActiveHullGirderLoadItem();
            SetReHGTs();
            UpdateChartsValues();
            if (Chart != null)
                Initialize();
        }

        #region Engine and targets
        private void CreateSocketServices()
        {
            m_SocketService = m_Container.IsRegistered<ISocketServices>() ? m_Container.Resolve<ISocketServices>() : null;
        }

        /// <summary>
        /// The checks the adjustment needs, in turn: targets, their positions, the bulkheads of
        /// the model, the frame properties and the boundary conditions of the load case. The
        /// message of the first that fails, else empty.
        /// </summary>
        private string ValidateHullGirderData()
        {
            SetReHGTs();
            if (m_ReHGTs == null || m_ReHGTs.Count == 0)
                return MessageConstants.ErrorCodes["GHL0007"];
            string position = null;
            if (!AllLoadPositionsAreCorrect(ref position))
                return string.Format("The target at {0} is not at the forward or aft end of the mid hold.", position);
            if (!NoOfBhdCorrect())
                return "The number of bulkheads of the model does not suit its type.";
            if (!AreFramePropertiesCalculated())
                return "The frame properties are not calculated.";
            if (!AreBoundaryContionsCalculated())
                return "The boundary conditions of the load case are not calculated.";
            return string.Empty;
        }

        /// <summary>
        /// Reads the series before and after adjustment of each target's load case from the
        /// engine's loading and balancing databases, and shows them.
        /// </summary>
        private void UpdateChartsValues()
        {
            m_BlancingDTOs = new List<BalancingDTO>();
            m_BalancingDTOsAdj = new List<BalancingDTO>();
            foreach (int id in m_ReHGTs.Select(t => t.LoadCaseId).Distinct())
            {
                var before = new BalancingDTO { LoadCaseId = id };
                CreateShearForceAndBendingMoment(before, false);
                m_BlancingDTOs.Add(before);
                var after = new BalancingDTO { LoadCaseId = id };
                ApplyBalancingEngine(after);
                m_BalancingDTOsAdj.Add(after);
                Loads.MaximumShearForce = after.MaximumShearForce;
                Loads.MaximumBendingMoment = after.MaximumBendingMoment;
            }
            AreRulesCalculated = m_BalancingDTOsAdj.Count > 0;
        }

        private void CreateShearForceAndBendingMoment(BalancingDTO dto, bool isFatigue)
        {
            GetPreAdjustmentData(dto);
        }

        private void ApplyBalancingEngine(BalancingDTO dto)
        {
            GetAfterAdjustmentData(dto);
        }

        private void AddSimulationLoadsToDTO(BalancingDTO dto)
        {
            GetPreAdjustmentData(dto);
        }

        /// <summary>Puts the series of the case before (original) or after balancing into its load case's points.</summary>
        private void FormBalanceBeamEngine(BalancingDTO dto, bool isOriginal, bool isStrength)
        {
            MapRuleEnginetoLoads(dto, isOriginal, isStrength);
        }
        #endregion

        #region Checks the pieces run before the adjustment
        private ModellerInput GetModellerInputXML() => new ModellerInput();

        private IList<HullGirderLoadItem> GetHullGirderLoadItemCollectionList() => CsrsFrameworkHelper.ResolveContainerObject<ObservableCollection<HullGirderLoadItem>>("HGLCmod");

        private LoadCaseControlModel GetActiveLoadingCondition() => LoadCaseControlModel.Instance;

        private bool CheckIfHullGirderLoadItemsAreValid() => GetHullGirderLoadItemCollectionList().All(i => i.IsValid());

        private bool CheckIfAllHullGirderLoadItemsHaveBoundaryConditions() => AreBoundaryContionsCalculated();

        /// <summary>The tanks (compartments) of the project, and those chosen for the loads.</summary>
        private List<CompartmentInformation> GetSelectedTanksList() => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.CompartmentInformationModel?.CompInfoColl?.ToList();
        private List<CompartmentInformation> GetAllSelectedTanks() => GetSelectedTanksList() ?? new List<CompartmentInformation>();

        /// <summary>The cargo tanks of a tanker and the bulkheads of a side-shell ship.</summary>
        private List<CompartmentInformation> GetDHOTUsageInfo() => GetSelectedTanksList();
        private List<double> GetBulkheadUsageInfo() => CurrentModel.ToList();

        private (ShipType selectedDesignType, bool isDefined) GetDesignTypes() => (Csrs.Common.AppContext.Current.ShipType, true);

        private LoadCaseControlModel GetLoadingCombination() => LoadCaseControlModel.Instance;

        private HullGirderLoadsModel GetHullGirderDesignDamageSetting() => Loads;

        private BoundaryConditionsDataModel GetBoundaryConditionDataModel() =>
            CsrsFrameworkHelper.ResolveContainerObject<ObservableCollection<BoundaryConditionsDataModel>>()?.FirstOrDefault(x => x.LoadCaseID == CurrentModel.LoadCaseNumber);

        private List<BoundaryConstraints> GetAllBoundaryConditions(BoundaryConditionsDataModel model) =>
            new[] { model?.AftConstraints, model?.ForeConstraints }.Where(c => c != null).ToList();

        /// <summary>Each load case of the combination has its targets.</summary>
        private bool CheckEachLoadingCombinationValid(HullGirderLoadsViewModel viewModel, ref string message)
        {
            var missing = LoadCases.LoadCaseLimit.Select(l => l.LoadCaseID.Value).Where(id => !viewModel.m_ReHGTs.Any(t => t.LoadCaseId == id)).ToList();
            message = string.Join(", ", missing);
            return missing.Count == 0;
        }

        /// <summary>The modeller's input as the checks read it: boundaries, the analysis and the frames.</summary>
        private sealed class ModellerInput
        {
            private readonly Root m_root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            public bool HasBoundary() => CsrsFrameworkHelper.ResolveContainerObject<ObservableCollection<BoundaryConditionsDataModel>>()?.Count > 0;
            public LDCSAnalysisType GetLDCSAnalysisType() => LoadCaseControlModel.Instance?.GetAnalysisType() ?? LDCSAnalysisType.None;
            public ModellerInput GetModellerGeometry() => this;
            public ObservableCollectionExtention<FrameLocation> GetFrameUnitsOfMeasurement() => m_root?.FrameTableModel?.FLCollection ?? new ObservableCollectionExtention<FrameLocation>();
        }
        #endregion

        #region Screen
        private void InitFactory()
        {
            Factory = LoadCaseControlModel.Instance;
        }

        private void SetLoadsDataTabTitle(string title)
        {
            LoadsDataTabTitle = title;
        }

        /// <summary>The strength and fatigue cases of the screen, each with its name, from the model's load cases.</summary>
        private void InitializeLoadsData()
        {
            Loads.LoadCaseProp = new ObservableCollection<SelectableLoadCase>(ActiveHullGirderLoadItem.StrengthLoadCases ?? new ObservableCollectionExtention<SelectableLoadCase>());
            Loads.LoadCaseFatigueProp = new ObservableCollection<SelectableLoadCase>(ActiveHullGirderLoadItem.FatigueLoadCases ?? new ObservableCollectionExtention<SelectableLoadCase>());
            foreach (SelectableLoadCase lc in Loads.LoadCaseProp.Concat(Loads.LoadCaseFatigueProp))
                lc.Name = lc.Name ?? "LC" + lc.ID;
            m_IsInitialized = true;
        }

        /// <summary>The screen shows the loads of one frame (no load case chosen yet).</summary>
        private bool IsInFrameScreenMode() => ActiveHullGirderLoadItem == null || ActiveHullGirderLoadItem.LoadCases.Count == 0;

        /// <summary>No case list to take in (nothing loaded for the item).</summary>
        private bool UninitializeInD3Mode() => ActiveHullGirderLoadItem.LoadCases.Count == 0;

        private void PlotGraph()
        {
            if (Chart != null)
                RefreshSeries();
        }

        private void RefreshCharts()
        {
            if (Chart != null)
                RefreshSeries();
            DrawRuler();
        }

        private void PostModelStateDataForStrengthCheck(bool isStrength)
        {
            AftToFwdEndsRunCalculations = isStrength;
        }

        /// <summary>The lowest and highest values plotted.</summary>
        private void PlotMinMax()
        {
            MinValue = MinDataPoint?.YValue ?? 0;
            MaxValue = MaxDataPoint?.YValue ?? 0;
        }

        /// <summary>Gives each plotted series its title from the table of series titles.</summary>
        private void PlotWithUnitList()
        {
            foreach (var series in Chart.Series)
                series.Title = GetSeriesTitle(series.Title?.ToString());
        }

        private string GetSeriesColorKey(ComponentNames name, ComponentValueType type) => name + "-" + type;

        /// <summary>The brush of a series: black for targets, else a colour of the curve's kind, lighter before adjustment.</summary>
        private Brush GetSeriesColor(string key, ComponentNames name, ComponentValueType type)
            => Torneno.UserInterfaceUtil.DiagramColors.GetComponentColorBrush(name, type, Torneno.UserInterfaceUtil.DiagramColors.ColorsGroup.Enhanced);

        /// <summary>Clears every curve check box.</summary>
        private void ResetLoadCaseCheckboxes()
        {
            foreach (SelectableLoadCase lc in Loads.LoadCaseSimulatedProp)
                lc.IsSelected = false;
        }

        /// <summary>The cases selected become the item's load cases to show.</summary>
        private void LoadCaseSelectProperty()
        {
            SelectedLoadCases = Loads.LoadCaseSimulatedProp.Where(l => l.IsSelected).ToList();
            IsAnyLoadCaseSelected = SelectedLoadCases.Count > 0;
        }

        private void LoadCaseSelectEvents(object sender, object item, EventArgs e)
        {
            m_OneLoadCaseSelected = IsAnyLoadCaseSelected;
            OnPropertyChanged("SelectedLoadCases");
        }

        /// <summary>Keeps at most four strength cases selected (the first four selected).</summary>
        private void Select4LoadCases()
        {
            foreach (SelectableLoadCase lc in Loads.LoadCaseProp.Where(l => l.IsSelected).Skip(4))
                lc.IsSelected = false;
        }

        /// <summary>Marks the points of the curve (value type, component) selected in every case, then refreshes the curves' selection.</summary>
        private void SetRulerCombinationsSelection(ComponentValueType? type, ComponentNames? name, bool? selected)
        {
            UpdateSelectedComponents(type, name, selected);
            CanPlot = m_OneLoadCaseSelected && m_OnePlotSelected;
            if (Multiruler != null && m_BlancingDTOs.Count > 0)
                DrawRuler();
        }

        public void SetRuler(CsrsMultiRuler ruler)
        {
            m_Ruler = Multiruler = ruler;
            if (!m_IsInitialized && Chart != null && ActiveHullGirderLoadItem != null)
                Initialize();
            DrawRuler();
        }

        public CsrsMultiRuler GetRuler() => m_Ruler;

        /// <summary>Box plots of the chosen cases: several cases compared, or one.</summary>
        public void AddBoxPlot(bool multipleSelected, List<int> loadCaseIds)
        {
            foreach (SelectableLoadCase lc in ActiveHullGirderLoadItem.LoadCaseList)
                lc.IsSelected = loadCaseIds.Contains(lc.ID);
            EnableDisableMid(multipleSelected, loadCaseIds);
        }

        public void OnHgToggleButtonClick()
        {
            m_OneLoadCaseSelected = ActiveHullGirderLoadItem.LoadCaseList.Any(l => l.IsSelected);
            if (Chart != null)
                RefreshSeries();
        }
        #endregion

        #region Messages the pieces name
        private static class Resources
        {
            public static string GetMessage(string code) => CsrsFrameworkHelper.GetErrorMessage(code) ?? code;
        }

        private static class MessagesConfig
        {
            public static string GetInfoMessageContent(string code) => Resources.GetMessage(code);
        }

        private static class MessageConstants
        {
            public static readonly Dictionary<string, string> ErrorCodes = new Dictionary<string, string>
            {
                { "GHL0007", "No hull girder targets are defined for the active model." }
            };
        }

        /// <summary>The error list of the program (ValidationManager) as the pieces report to it.</summary>
        private sealed class DataService
        {
            public static readonly DataService Current = new DataService();
            public static IEnumerable<Csrs.Common.Validation.CsrsValidationError> ValidationErrors => Csrs.Common.Validation.ValidationManager.ErrorList;
            public Csrs.Common.Validation.CsrsValidationError createErrorObject(string key, string displayName, string message, string modelName, string source, bool isWarning,
                EnumErrorType type, EnumErrorCategory category, object item, string viewName, object element, string uiKey) =>
                new Csrs.Common.Validation.CsrsValidationError(key, displayName, message);
            public void ReportError(Csrs.Common.Validation.CsrsValidationError error) => Csrs.Common.Validation.ValidationManager.AddError(error);
            public void RemoveError(Csrs.Common.Validation.CsrsValidationError error) => Csrs.Common.Validation.ValidationManager.RemoveError(error);
        }

        /// <summary>The keys of the screen's elements the error list points at.</summary>
        private sealed class GuidResources
        {
            public static readonly GuidResources Instance = new GuidResources();
            public Guid GuidHullGirderLoadsModalViewCanvasLoadsViewVerticalScrollBar { get; } = new Guid("6f1b2c3d-4e5f-4a6b-8c7d-9e0f1a2b3c4d");
        }

        /// <summary>A balancing record ready to be read from the engine.</summary>
        private static class Hydration
        {
            public static BalancingDTO BalancingUnitOptimizer() => new BalancingDTO();
        }

        /// <summary>The frame tables of the screens (the loads screens use the project's).</summary>
        private sealed class FrameTables
        {
            public static readonly FrameTables Instance = new FrameTables();
            public FrameTableModel GetFrameTablesbyScreenId(FrameTablesByScreen screen) => FrameTableModel.Instance;
        }

        private enum FrameTablesByScreen { Loads }

        /// <summary>The services the pieces read the load case control from.</summary>
        private static class Services
        {
            public static class LoadsDataService
            {
                public static LoadCaseControlModel LoadCaseControlModel => LoadCaseControlModel.Instance;
            }
        }
        #endregion
    }

    /// <summary>The dialog and progress forms the hull girder loads screen calls.</summary>
    internal static class HullGirderLoadsForms
    {
        public static MessageBoxResult CSRSMessageBox(this IDialogService dialogs, string caption, string message, MessageBoxButton buttons, MessageBoxImage image, Window owner) =>
            dialogs.ShowMessageBox(caption, message, buttons, image, owner);

        public static void ChangeProgressbarText(this IProgressbar progress, string text) => progress.SetProgressMessage(text);

        public static void ShowDialogAndExecuteMethodAsync(this IProgressbar progress, Action work) => progress.SetIndeterminateProgress(work);

        public static void UpdateLoadCaseDetails(this ILoadCaseView view, LoadCaseDetailsViewSettings settings) => view.ShowLoadCaseDetails(settings);
    }
}
