using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelModule;
using Infragistics.Documents.Excel;
using TORNENO.RuleEngineWrapper.DAC;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// The plot settings of the panel buckling results in Patran (the caricature): the frames it
    /// runs over, the single frame shown, the step and whether the undeformed model is shown too.
    /// </summary>
    public class CaricatureSettings
    {
        public DataAttribute<int> CaricatureStart { get; } = new DataAttribute<int>(0);
        public DataAttribute<int> CaricatureStop { get; } = new DataAttribute<int>(0);
        public DataAttribute<int> SingleFrame { get; } = new DataAttribute<int>(0);
        public DataAttribute<int> CaricatureStepFrame { get; } = new DataAttribute<int>(0);
        public CaricatureOption ShowUndeformed { get; } = new CaricatureOption();
    }

    /// <summary>An on/off option of the caricature settings.</summary>
    public class CaricatureOption
    {
        public bool IsChecked { get; set; }
    }

    /// <summary>
    /// Members of the panel buckling screen that its pieces read and no piece declares, written
    /// from their callers: the screen's bound state, the load cases of the activated model, the
    /// results read back from the rule engine, and the steps the Patran messages name.
    /// </summary>
    public partial class PanelBucklingViewModel
    {
        private static Root Root => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

        private List<LoadCase> m_ModelLoadCases;
        private List<int> m_TotalLoadCases = new List<int>();
        private bool m_IsBucklingAnalysisEnabled;

        // The option lists and attribute rows FillDropDownLists builds.
        private ObservableCollection<Attribute> m_Attributes, m_AttributeTitles, m_Epp_Attributes, m_CurvedPanel_Attributes,
            m_CorrugatedBHD_Attributes, m_VsSidePanel_Attributes, m_SideFrame_Attributes;
        private List<KeyValuePair<string, string>> m_PanelTypeItems, m_StiffenerTypeItems, m_StiffnerSideItems, m_EndBoundaryListItems,
            m_FlangeProVariableTitleItems, m_EndSnipeListItems, m_MaterialItems, m_SideLoadItems, m_DecisionSourceList;

        public string HeaderTitle { get; set; }

        /// <summary>
        /// The screen's copy of the strength load cases of the activated model (taken once; the
        /// load case selection may empty it, never the model's own list).
        /// </summary>
        private List<LoadCase> ModelLoadCases
        {
            get { return m_ModelLoadCases ?? (m_ModelLoadCases = BaseCalcLoad.GetStructuralLoadList()?.ToList() ?? new List<LoadCase>()); }
        }

        /// <summary>The load case ids chosen for the evaluation.</summary>
        public List<int> TotalLoadCases
        {
            get { return m_TotalLoadCases; }
            set { m_TotalLoadCases = value; }
        }

        /// <summary>Whether panels are selected for the evaluation (PanelIds says so).</summary>
        public bool IsBucklingAnalysisEnabled
        {
            get { return m_IsBucklingAnalysisEnabled; }
            set { m_IsBucklingAnalysisEnabled = value; OnPropertyChanged("IsBucklingAnalysisEnabled"); }
        }

        public CaricatureSettings CaricatureSettings { get; } = new CaricatureSettings();
        public DataAttribute<double> AmplificationFactor { get; } = new DataAttribute<double>(1);
        public int? StartFrame { get { return CaricatureSettings.CaricatureStart.Value; } }
        public int? StopFrame { get { return CaricatureSettings.CaricatureStop.Value; } }
        public int? StepFrame { get { return CaricatureSettings.CaricatureStepFrame.Value; } }

        // The selection Patran reports (csrs_panels|PanelsSelected|display|state|direction|type|...).
        public string PanelDisplayType { get; set; }
        public string SelectedState { get; set; }
        public string StiffenerDirection { get; set; }
        /// <summary>The selection text (the value of attribute "1"), e.g. a panel type or "Greater than 2500 selected".</summary>
        public string SelectionTypeText { get; set; }

        // Show detail: the rows, and the two columns they are shown in (16 on the left).
        public ObservableCollection<Attribute> DetailViewData { get; set; } = new ObservableCollection<Attribute>();
        public ObservableCollection<Attribute> LeftColumnInterface { get; set; } = new ObservableCollection<Attribute>();
        public ObservableCollection<Attribute> RightColumnInterface { get; set; } = new ObservableCollection<Attribute>();

        /// <summary>The stiffener attributes (ids 1000 up): what no panel list holds is a stiffener's.</summary>
        public ObservableCollection<Attribute> SelectedPanelAttribute => m_Attributes ?? new ObservableCollection<Attribute>();

        /// <summary>The panel attributes of every panel kind.</summary>
        public ObservableCollection<Attribute> SelectedPanelProperties { get; } = new ObservableCollection<Attribute>();

        // Attribute groups of other ship types; a bulk carrier's panels have none of them.
        public ObservableCollection<Attribute> SelectedOptionalOpenings { get; } = new ObservableCollection<Attribute>();
        public ObservableCollection<Attribute> SelectedDoubleBottomTank { get; } = new ObservableCollection<Attribute>();
        public ObservableCollection<Attribute> SelectedSWLLocationsAndTypes { get; } = new ObservableCollection<Attribute>();
        public ObservableCollection<Attribute> SelectedDoubleBottomFloor { get; } = new ObservableCollection<Attribute>();

        /// <summary>The attribute sets by panel kind (their titles) and the one of the selected panel type.</summary>
        public ObservableCollection<Attribute> PropertiesForPanels => m_AttributeTitles;
        public Attribute PropertiesForPanel { get; set; }

        /// <summary>
        /// The result grid's view shows the rows again (load case or component changed); its
        /// view exists where the application runs.
        /// </summary>
        private void RefreshResultView()
        {
            if (Application.Current != null)
                RefreshDefaultView();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshDefaultView()
        {
            System.Windows.Data.CollectionViewSource.GetDefaultView(PrimeDataItem.DataGridResults)?.Refresh();
        }

        private void EnableBucklingAnalysis(bool enable)
        {
            IsBucklingAnalysisEnabled = enable;
            BucklingEvaluationCommand.RaiseCanExecuteChanged();
        }

        /// <summary>The rows of the attribute lists (once per screen) and the panel attributes of every kind.</summary>
        private void FillAttributeLists()
        {
            FillDropDownLists();
            SelectedPanelProperties.Clear();
            foreach (ObservableCollection<Attribute> list in new[] { m_Epp_Attributes, m_CurvedPanel_Attributes, m_CorrugatedBHD_Attributes, m_VsSidePanel_Attributes, m_SideFrame_Attributes })
                foreach (Attribute attribute in list)
                    SelectedPanelProperties.Add(attribute);
            m_ControlTypeToIdDictionary = m_IdToItemsSourceList.ToDictionary(pair => pair.Key, pair => ControlType.DropDown);
        }

        private void HandleConstructError()
        {
            m_dialogService.ShowMessage("Panel Buckling", "The panel buckling plot cannot be set up: the evaluation range is not set or its frames are not in the frame table.", MessageBoxButton.OK, MessageBoxImage.Warning);
        }

        private void SetPanelDisplayType(string display) { PanelDisplayType = display; }
        private void UpdateSelectedState(string state) { SelectedState = state; }
        private void SetStiffenerDirection(string direction) { StiffenerDirection = direction; }

        /// <summary>The panel type Patran reports selects its attribute set.</summary>
        private void SetPanelType(string type)
        {
            if (int.TryParse(type, out int _))
                SelectPanelType(new KeyValuePair<string, string>("1", type));
        }

        private void SetSelectionTypeText(KeyValuePair<string, string> pair)
        {
            SelectionTypeText = pair.Value ?? string.Empty;
            KeyValuePair<string, string> type = (m_PanelTypeItems ?? new List<KeyValuePair<string, string>>()).FirstOrDefault(t => t.Key == pair.Value);
            SelectedPanelType = new Attribute(type.Value ?? SelectionTypeText);
        }

        private string GetCustomType()
        {
            return SelectionTypeText ?? string.Empty;
        }

        private void UpdateProcessView(string message)
        {
            CsrsFrameworkHelper.ResolveContainerObject<Csrs.Common.Interfaces.IProgressbar>("Progressbar").SetProgressMessage(message);
        }

        private void DisplayMessage(string message)
        {
            m_dialogService.ShowMessage("Panel Buckling", message, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>The cross-check inputs of CC\CCInput.xlsx, for the batch re-run's panel buckling evaluation.</summary>
        public void GetCCInputs(ref List<int> LCIDs, ref List<int> PanelIDs, ref List<int> SLCIDs, ref List<int> SPanelIDs,
            ref List<int> CBHDLCIDs, ref List<int> CBHDPanelIDs, ref List<int> VSSLCIDs, ref List<int> VSSPanelIDs)
        {
            ProcessCrossCheckInputs(ref LCIDs, ref PanelIDs, ref SLCIDs, ref SPanelIDs, ref CBHDLCIDs, ref CBHDPanelIDs, ref VSSLCIDs, ref VSSPanelIDs);
        }

        /// <summary>The project's folder (the cross-check workbooks are in its CC folder).</summary>
        private string getWorkingDirectory()
        {
            return ModelManager.GetProjectModel().ProjectFolder.Value;
        }

        /// <summary>The cross-check result row of the load case and panel (set and row of the control sheet) of the buckling type.</summary>
        private void MasterCCParameters(List<string> rows, int loadCase, int panel, string type, ref string row)
        {
            GetCCRow(rows, loadCase, panel, type, ref row);
        }

        /// <summary>The same for a stiffener: its row of the profile named.</summary>
        private void MasterCCParameters(List<string> rows, int loadCase, int panel, string type, string profile, ref string row)
        {
            GetCCSBRow(rows, loadCase, panel, type, profile, ref row);
        }

        private void PlateStiffenerCCParameters(Worksheet sheet, string row, int sheetRow, int sheetColumn)
        {
            SaveCCRow(sheet, row, sheetRow, sheetColumn);
        }

        private void StiffenerCCParameters(Worksheet sheet, string row, int sheetRow, int sheetColumn)
        {
            SaveCCSBRow(sheet, row, sheetRow, sheetColumn);
        }

        private void IfTotalResultEmptyAddItem()
        {
            if (PrimeDataItem.LatestResults == null)
                PrimeDataItem.LatestResults = new ObservableCollection<EppDTO>();
            if (PrimeDataItem.DataGridResults == null)
                PrimeDataItem.DataGridResults = PrimeDataItem.LatestResults;
        }

        /// <summary>
        /// Reads the results of the panels evaluated back from the rule engine: a row of each
        /// panel for each load case evaluated.
        /// </summary>
        private void LoadPanelBucklingResultsFromDB()
        {
            var rows = new ObservableCollection<EppDTO>();
            if (TotalLoadCases == null || TotalLoadCases.Count == 0)
                SetLoadCaseIDs();
            var evaluated = new HashSet<int>(PrimeDataItem.EvaluatedPanels ?? new List<int>());
            var dal = new DataAccess();
            foreach (int loadCase in TotalLoadCases ?? new List<int>())
            {
                var caseRows = new List<EppDTO>();
                dal.ReadPanelBucklingResults(loadCase, caseRows);
                foreach (EppDTO row in caseRows)
                    if (evaluated.Count == 0 || evaluated.Contains(row.PanelID))
                        rows.Add(row);
            }
            PrimeDataItem.LatestResults = rows;
        }

        /// <summary>No results yet: every load case of the model is taken for the evaluation.</summary>
        private void OnSelectDefaultPanels()
        {
            PrimeDataItem.ComputedLoadCases = "ALL";
            SetLoadCaseIDs(m_viewArgs);
        }

        /// <summary>The load case picker opens on the strength load cases, for the selection of several.</summary>
        private void SetupMenuItemControl(Csrs.Stage2.Common.ViewInterfaces.LoadCaseDetailsViewSettings settings)
        {
            settings.ShowStrengthLC = true;
            settings.ShowFatigueLC = false;
            settings.IsModuleDialog = false;
            settings.IsLDCSelectionValidationReqd = true;
        }

        /// <summary>The result grid shows the results read back from the rule engine.</summary>
        private void UpdateBucklingDataGrid()
        {
            if (!PrimeDataItem.HasResults)
                return;
            LoadPanelBucklingResultsFromDB();
            PrimeDataItem.DataGridResults = PrimeDataItem.LatestResults;
            OnPropertyChanged("PrimeDataItem");
        }

        /// <summary>Patran wrote the panels to evaluate: the load cases chosen are kept, the engine evaluates.</summary>
        private void PrintSetupInputData()
        {
            ProcessLoadsInGUI();
            BucklingEvaluationPostPatran();
        }

        /// <summary>
        /// The results of the evaluation (every panel, every load case evaluated) go to the
        /// comparison workbook of the verification folder.
        /// </summary>
        private void CartesianComparisonTableExport()
        {
            if (!PrimeDataItem.HasResults)
                return;
            new CSRSExcelExport(WorkbookFormat.Excel2007, FEDataModel.Instance.ModelId, false, TotalLoadCases.ToList(), PrimeDataItem.EvaluatedPanels.ToList(), "PanelBucklingComparison");
        }

        /// <summary>The quick buckling screen, on the panels selected.</summary>
        private void ShowQuickBuckling()
        {
            RequestNavigate("MainContentRegion", new Uri("QuickBucklingView", UriKind.Relative));
        }

        /// <summary>Quick buckling without its screen: the EPP panels selected are evaluated at once.</summary>
        private void EvaluateQuickBuckling()
        {
            m_ReadMode = BucklingReadPanelMode.EvaluationMode;
            CallPatranGetPlotPanels();
        }
    }
}
