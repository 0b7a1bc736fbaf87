using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Infragistics.Documents.Excel;
using Microsoft.Practices.Prism.Commands;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// A row of the panel selection Patran sends back: the panel and its mesh division option.
    /// </summary>
    public class PanelOpeningSelectRowsData
    {
        public int PanelID { get; set; }
        public string MeshDivOptions { get; set; }
    }

    /// <summary>An attribute of a panel definition attribute list.</summary>
    public class PanelDefinitionAttribute : Attribute
    {
        public PanelDefinitionAttribute(string name) : base(name)
        {
        }
    }

    /// <summary>
    /// Members of panel definition that its pieces read and no piece declares, written from their
    /// callers: the view's bound state, the panel definition of the activated model, and the steps
    /// the Patran messages and the attribute import name.
    /// </summary>
    public partial class PanelOpeningViewModel
    {
        private static Root Root => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

        /// <summary>
        /// The view model of the view of that name shown in the main content region, null where
        /// another view (or none) is shown.
        /// </summary>
        public static PanelOpeningViewModel FindOpenView(string viewName)
        {
            var view = CsrsFrameworkHelper.GetActiveViewInRegion() as FrameworkElement;
            return view != null && view.GetType().Name == viewName ? view.DataContext as PanelOpeningViewModel : null;
        }

        /// <summary>The validation errors the screen shows.</summary>
        public Csrs.Common.Validation.CsrsValidationError[] ValidateViewModel()
        {
            return UIValidationErrorMessages.ToArray();
        }

        /// <summary>The panel buckling data of the open project.</summary>
        private PanelBucklingModel PanelBucklingDataRepository => Root.PanelBucklingModel;

        /// <summary>
        /// The panel definition of the activated FE model (tolerance, whether panels were
        /// generated); made for the model on first use.
        /// </summary>
        public PanelDefinitionItem ActivePanelDefinition
        {
            get
            {
                int modelId = FEDataModel.Instance?.ModelId.Value ?? 0;
                var items = Root.PanelOpeningModel.PanelDefinitionItems;
                PanelDefinitionItem item = items.FirstOrDefault(x => x.ModelId.Value == modelId);
                if (item == null)
                {
                    item = new PanelDefinitionItem();
                    item.ModelId.Value = modelId;
                    items.Add(item);
                }
                return item;
            }
        }

        /// <summary>The panel Patran has open for editing (NewPanelID); -1 while none is.</summary>
        private int m_CurrentPanelId = -1;

        private int G_MainBrowser;
        private int ViewRefreshCount;
        private bool m_sendingMessageToPatran;

        // Edit state of the panel open in Patran: which of plate, stiffener, panel point and
        // web stiffener changed (and whether the change was undone), and the recover options.
        private bool cacheChangePLT, cacheChangeSTF, cacheChangePNT, cacheChangeWSP;
        private bool changedToFalseForPLT, changedToFalseForSTF, changedToFalseForPNT, changedToFalseForWSP, changedToFalseForGEO, changedToFalseForHER;
        private bool recoverModeQ1, recoverModeQ2, recoverModeQ3, recoverModeQ4, recoverModeQ5, recoverModeQ6;

        #region Bound state
        public ActiveMode ActiveMode
        {
            get { return m_ActiveMode; }
            set { m_ActiveMode = value; OnPropertyChanged("ActiveMode"); }
        }

        public Attribute SelectedItem { get; set; }

        public Attribute SelectedStifItem
        {
            get { return m_SelectedStiffenerAttribute; }
            set { m_SelectedStiffenerAttribute = value; OnPropertyChanged("SelectedStifItem"); }
        }

        public Attribute SelectedAttribute
        {
            get { return m_SelectedAttribute; }
            set { m_SelectedAttribute = value; OnPropertyChanged("SelectedAttribute"); }
        }

        public Attribute SelectedAttribute1 { get; set; }

        public Attribute SelectedPanelType
        {
            get { return m_SelectedPanelType; }
            set { m_SelectedPanelType = value; OnPropertyChanged("SelectedPanelType"); }
        }

        public Attribute SelectedModeGroup
        {
            get { return m_SelectedAttributeGroup; }
            set { m_SelectedAttributeGroup = value; OnPropertyChanged("SelectedModeGroup"); }
        }

        public string PanelId
        {
            get { return m_PanelIds; }
            set { m_PanelIds = value; OnPropertyChanged("PanelId"); }
        }

        public string ElementIds
        {
            get { return m_ElementIds; }
            set { m_ElementIds = value; OnPropertyChanged("ElementIds"); }
        }

        public string Stf1
        {
            get { return m_Stf1; }
            set { m_Stf1 = value; OnPropertyChanged("Stf1"); }
        }

        public string Stf2
        {
            get { return m_Stf2; }
            set { m_Stf2 = value; OnPropertyChanged("Stf2"); }
        }

        public string NewAttributeValue
        {
            get { return m_NewAttributeValue; }
            set { m_NewAttributeValue = value; OnPropertyChanged("NewAttributeValue"); }
        }

        public bool IsAttributeValuesEnabled
        {
            get { return m_IsAttributeValuesEnabled; }
            set { m_IsAttributeValuesEnabled = value; OnPropertyChanged("IsAttributeValuesEnabled"); }
        }

        public bool IsAnyAttributeValueChanged
        {
            get { return m_IsAnyAttributeValueChanged; }
            set { m_IsAnyAttributeValueChanged = value; OnPropertyChanged("IsAnyAttributeValueChanged"); }
        }

        public bool IsImportAttrChecked
        {
            get { return m_IsImportAttrChecked; }
            set { m_IsImportAttrChecked = value; OnPropertyChanged("IsImportAttrChecked"); }
        }

        public ObservableCollection<Attribute> StiffenerAttributes
        {
            get { return m_StiffenerAttributes; }
            set { m_StiffenerAttributes = value; OnPropertyChanged("StiffenerAttributes"); }
        }

        /// <summary>The common attributes (ids 2 to 12, 21, 23).</summary>
        public ObservableCollection<Attribute> AttributesList
        {
            get { return m_AttributesList; }
            set { m_AttributesList = value; OnPropertyChanged("AttributesList"); }
        }

        public ObservableCollection<Attribute> EPPList
        {
            get { return m_AttributesListEPP; }
            set { m_AttributesListEPP = value; OnPropertyChanged("EPPList"); }
        }

        public ObservableCollection<Attribute> CorrugatedBHDList
        {
            get { return m_AttributesListCBHD; }
            set { m_AttributesListCBHD = value; OnPropertyChanged("CorrugatedBHDList"); }
        }

        public ObservableCollection<Attribute> VertStiffSideshell
        {
            get { return m_AttributesListVSHL; }
            set { m_AttributesListVSHL = value; OnPropertyChanged("VertStiffSideshell"); }
        }

        public ObservableCollection<Attribute> SideFrameList
        {
            get { return m_AttributesListSideFrame; }
            set { m_AttributesListSideFrame = value; OnPropertyChanged("SideFrameList"); }
        }

        /// <summary>The attribute groups offered in the drop-down, with the select prompt first.</summary>
        public ObservableCollection<Attribute> EnumListInDropDownList
        {
            get { return m_AttributesListforListBox ?? (m_AttributesListforListBox = new ObservableCollection<Attribute>()); }
            set { m_AttributesListforListBox = value; OnPropertyChanged("EnumListInDropDownList"); }
        }

        /// <summary>The panel types (the groups without the prompt and the common attributes).</summary>
        public ObservableCollection<Attribute> Group
        {
            get { return m_AttributesListforPanelType; }
            set { m_AttributesListforPanelType = value; OnPropertyChanged("Group"); }
        }

        public ObservableCollection<Attribute> SortedGroup
        {
            get { return m_AttributesListCascade; }
            set { m_AttributesListCascade = value; OnPropertyChanged("SortedGroup"); }
        }

        public ObservableCollection<Attribute> ShowDetailAttributes
        {
            get { return m_AttributesForShowDetail; }
            set { m_AttributesForShowDetail = value; OnPropertyChanged("ShowDetailAttributes"); }
        }

        public bool IsShowDetailOpen
        {
            get { return m_IsShowDetailsOpen; }
            set { m_IsShowDetailsOpen = value; OnPropertyChanged("IsShowDetailOpen"); }
        }

        public List<KeyValuePair<string, string>> StiffenerProfileList { get; set; }
        public List<KeyValuePair<string, string>> StiffenerSupportingStructureList { get; set; }
        public List<KeyValuePair<string, string>> StiffenerSideList { get; set; }
        public List<KeyValuePair<string, string>> StiffenerSupportingStructureTypeList { get; set; }
        public List<KeyValuePair<string, string>> StiffenerBoundaryConditionList { get; set; }
        public List<KeyValuePair<string, string>> ButtJointList { get; set; }
        public List<KeyValuePair<string, string>> MaterailGradeList { get; set; }
        public List<KeyValuePair<string, string>> CurvedPlateDefinitionsList { get; set; }
        public List<KeyValuePair<string, string>> FlatPlateDefinitionsList { get; set; }
        /// <summary>The project stiffeners by name; refilled in place, so the items sources that hold it follow.</summary>
        public List<KeyValuePair<string, string>> StiffenersList { get; } = new List<KeyValuePair<string, string>>();
        public List<KeyValuePair<string, string>> OriginalPanelOpeningCategoryWebTypeApproach { get; set; } = new List<KeyValuePair<string, string>>();

        public List<KeyValuePair<string, string>> ComboItemsSource { get; set; }
        public List<KeyValuePair<string, string>> ComboItemsSource1 { get; set; }
        public string StateValue { get; set; }
        public string ComboValue1 { get; set; }
        public string PartialSelectedValue { get; set; }
        public string ColumnActualScaleValue { get; set; }
        public bool IsStateEditorVisible { get; set; }
        public bool IsComboEditorVisible { get; set; }
        public bool IsStateEditorVisible1 { get; set; }
        public bool IsComboEditorVisible1 { get; set; }
        public string SelectedValue { get; set; }
        public string StifNumber { get; set; }
        public string StifSideNumber { get; set; }
        public bool IsStifSide1Selected { get; set; }
        public bool IsAttrValueEnabled { get; set; }
        public bool IsEndSnipedAllowed { get; set; }
        public bool CanEditPanelOpeningGroupAttribute { get; set; }
        public bool PanelNormalFromMatEdit { get; set; }
        public bool IsBoundarySelected { get; set; }
        public bool IsCollarReinfSelected { get; set; }
        public bool IsEndReinfSelected { get; set; }
        public bool IsFullCompReinfSelected { get; set; }
        public bool IsHsmNonEppSelected { get; set; }
        public bool IsMarkNonEppSelected { get; set; }
        public bool IsOpDimNonEppSelected { get; set; }
        public bool IsCollarsProvided { get; set; }
        public bool IsStfYesNoStfGap { get; set; }
        public string FrameBraceGapDistance { get; set; }
        public string DcdfxDistToStfsAsDesigned { get; set; }
        public string DcdfxMinDistToWeb { get; set; }
        public object TrackedColumn { get; set; }
        public string Absicssa1Text { get; set; }
        public string Absicssa2Text { get; set; }

        public bool IsElementAttributesPanelVisible { get; set; }
        public bool IsStiffener1AttributesPanelVisible { get; set; }
        public bool IsStiffener2AttributesPanelVisible { get; set; }
        public bool IsElementAttributesPanelEditButtonEnabled { get; set; }
        public bool IsStiffener1AttributesPanelEditButtonEnabled { get; set; }
        public bool IsStiffener2AttributesPanelEditButtonEnabled { get; set; }
        public bool EditButtonIsChecked { get; set; }
        public string ElementPressureStatus { get; set; }
        public Visibility BtnApplyVisibility { get; set; }
        public bool IsAnyCboxValueChanged { get; set; }
        public bool IsAnyTxtboxValueChanged { get; set; }
        public bool IsAnyBreakerAttributeValueChanged { get; set; }
        public bool ShowDetailView { get; set; }
        public bool IsNoProjStiffenersDataChecked { get; set; }
        public bool IsTSSImportChecked { get; set; }
        public bool IsBmrChecked { get; set; }
        public bool IsProjectStiffChecked { get; set; }
        public bool bolPoorMeshes { get; set; }
        public bool Patran_DontResetBtn { get; set; }
        public bool IsStiffrSelected { get; set; }
        public bool SelectedItems { get; set; }
        public string CurrentSelection { get; set; }
        public bool IsAddPanelTabItemSelected { get; set; }
        public string NewPanelIdentifier { get; set; }
        public string NewlyAddedID { get; set; }
        public string SelectedPlateID { get; set; }
        public string SelectedDesignPanelID { get; set; }
        public string SelectedStiffenerID { get; set; }
        public string MessageSentFromPatran { get; set; }
        public string HighlightCuaSelections { get; set; }
        public bool IsOpeningWithDeckHouseEnabled { get; set; }
        public Attribute SelectedPanelTypeAttribute { get; set; }
        public string SelectedOpeningWithDeckHouseExistAttribute { get; set; }
        public string SelectedCorrugationDirectionAttribute { get; set; }
        public string SelectedInclinationAngleAttribute { get; set; }

        public Attribute SelectedPlateAttribute { get; set; }
        public Attribute SelectedWebStiffenerAttribute { get; set; }
        public string SetWebRadiusValue { get; set; }
        /// <summary>The element locations (panel types) checked for plotting.</summary>
        public List<string> SelectedElementLocations { get; set; }
        /// <summary>Told whether the view is navigating (index 1: a panel is being created).</summary>
        public Action<string[]> PublishViewIsNavigating { get; set; }

        /// <summary>The panel types with their ids, as the import checks them.</summary>
        private List<KeyValuePair<string, string>> PanelTypeList => (Group ?? new ObservableCollection<Attribute>()).Select(x => new KeyValuePair<string, string>(x.Id, x.Name)).ToList();

        private bool HasItemsPanelType => Group != null && Group.Count > 0;

        /// <summary>The panels of the selection Patran sent back, and the selection saved before it.</summary>
        public List<PanelOpeningSelectRowsData> SelectedRows { get; set; } = new List<PanelOpeningSelectRowsData>();
        public List<PanelOpeningSelectRowsData> SavedSelectedRows { get; set; } = new List<PanelOpeningSelectRowsData>();
        public bool SelectAll { get; set; }

        /// <summary>The frame numbers of the frame table, in order.</summary>
        private List<int> AbscissaValues => Root.FrameTableModel.FLCollection.Select(x => x.FrameNumber.Value).ToList();
        #endregion

        #region Commands
        public DelegateCommand ExportButtonCommand => ExportAttributesCommand;
        public DelegateCommand ExportCommand => ExportAttributesCommand;
        public DelegateCommand ShowDetailsCommand => ShowDetailCommand;
        public DelegateCommand AssessCommand => GeneratePanelsCommand;
        public DelegateCommand ApplyToCurrentCommand => ApplyCommand;
        public DelegateCommand ApplyToCheckedCommand => ApplyCommand;
        public DelegateCommand SetDefaultCommand => UpdateAttributesCommand;
        #endregion

        /// <summary>Clears the attribute being edited and its editors.</summary>
        private void ClearProperties()
        {
            SelectedAttribute = null;
            SelectedStifItem = null;
            NewAttributeValue = string.Empty;
            StateValue = string.Empty;
            m_IdsToValuesPair = null;
            m_UpdatedAttributesList.Clear();
        }

        private void SetActionButtonsVisibility()
        {
            BtnApplyVisibility = IsAnyAttributeValueChanged ? Visibility.Visible : Visibility.Hidden;
            ApplyCommand?.RaiseCanExecuteChanged();
        }

        private void SetOtherButtonsVisibility()
        {
            DeleteCommand?.RaiseCanExecuteChanged();
            CreateCommand?.RaiseCanExecuteChanged();
            ImportAttributesCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>Asks whether the pending attribute edits are applied first.</summary>
        private MessageBoxResult Prompt2EditApplicationDialogResult()
        {
            return m_dialogService.ShowMessage("Panel Definition", "Attribute values have changed. Do you wish to apply them?", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
        }

        /// <summary>Sends the edited attribute values of the panel to Patran, which saves them (AttribsSaved).</summary>
        private void UpdateAttributes()
        {
            if (m_IdsToValuesPair == null)
                return;
            string ids = string.Join(",", m_IdsToValuesPair.Where(x => m_UpdatedAttributesList.Contains(x.Key)).Select(x => x.Key));
            string values = string.Join(",", m_IdsToValuesPair.Where(x => m_UpdatedAttributesList.Contains(x.Key)).Select(x => x.Value));
            m_socketServices.SendCommand("csrs_panels.save_attributes|" + PanelId + "|" + ids + "|" + values + "|");
        }

        /// <summary>Reloads the panels Patran constructed into the view.</summary>
        private void CreateAllpanels1()
        {
            m_PanelsConstructed = ActivePanelDefinition.ArePanelsGenerated.Value == true;
            OnPropertyChanged("PanelsExists");
            ImportAttributesCommand?.RaiseCanExecuteChanged();
            ExportAttributesCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>Panels exist once they were generated for the activated model.</summary>
        public bool PanelsExists => ActivePanelDefinition.ArePanelsGenerated.Value == true;

        private void SetNavigationContextAndRegisterEvents(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
            ActivePanelDefinition.PropertyChanged -= ActivePanelDefinition_PropertyChanged;
            ActivePanelDefinition.PropertyChanged += ActivePanelDefinition_PropertyChanged;
        }

        private void UnregisterEvent()
        {
            ActivePanelDefinition.PropertyChanged -= ActivePanelDefinition_PropertyChanged;
        }

        private void RemoveNavigationContextIfFromWizard(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
        }

        private void ClearData()
        {
            ClearProperties();
            SelectedRows.Clear();
            ShowDetailAttributes = null;
        }

        /// <summary>Patran reports the id of the panel it opened (NewPanelID|id|).</summary>
        private void HandledNewPanelID()
        {
            string[] parts = m_LastPatranMessage.Split('|');
            if (parts.Length > 2 && int.TryParse(parts[2], out int id))
                m_CurrentPanelId = id;
        }

        private void CreateNewPanelCommand_Executed()
        {
            PanelId = m_CurrentPanelId.ToString();
        }

        private void IncludePanelInModelState()
        {
            if (!SelectedRows.Any(x => x.PanelID == m_CurrentPanelId))
                SelectedRows.Add(new PanelOpeningSelectRowsData { PanelID = m_CurrentPanelId });
        }

        private void HandledPanelElemsSelected()
        {
            UpdateOpeningPanelNumber();
        }

        private void HandledPanelSaved()
        {
            HandlePanelAttributesSaved();
        }

        private void HandledSelSent()
        {
            SavedSelectedRows = SelectedRows.ToList();
        }

        private void HandledPlotCompleted()
        {
            bsyIndicator.CloseProgressForPatran();
        }

        private void PanelsCreatedNotification()
        {
            ActivePanelDefinition.ArePanelsGenerated.Value = true;
            CreateAllpanels1();
        }

        private void OnPatranStopWaiting()
        {
            bsyIndicator.CloseProgressForPatran();
        }

        /// <summary>Shows the opening definition (its tab) for the panel Patran asked for.</summary>
        private void LaunchOpeningDialog()
        {
            SelectedTabIndex = 1;
        }

        /// <summary>The opening definition of the open panel follows the panel's id.</summary>
        private void UpdateOpeningPanelNumber()
        {
            if (m_CurrentOpeningDefinitionDataItem != null)
                m_CurrentOpeningDefinitionDataItem.PanelIdString.Value = PanelId;
        }

        private void SelectandUpdatePanelEditForm()
        {
            UpdateGuiAttributeValues();
        }

        /// <summary>Reads a number of a stiffener row into value; a cell that is no number leaves value as it was.</summary>
        private void ProcessEntryRecord(string text, ref double value)
        {
            if (double.TryParse(text, out double parsed))
                value = parsed;
        }

        /// <summary>Writes a value into a cell (or the merged region it heads) of an exported sheet.</summary>
        private static void SetCellValue(WorksheetCell cell, object value)
        {
            cell.Value = value;
            cell.CellFormat.VerticalAlignment = VerticalCellAlignment.Center;
        }

        /// <summary>The element locations checked in the span list.</summary>
        public void HandleCheckedSpanChanged(List<string> selectedItems)
        {
            SelectedElementLocations = selectedItems;
        }

        /// <summary>A measurement (partial safety factor) was typed: Apply becomes available.</summary>
        public void CheckandEnableMeasurementButtons(bool changed)
        {
            IsAnyTxtboxValueChanged = changed;
            ApplyCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>Fills the drop-downs and attribute lists of the view and sets up its commands' state.</summary>
        private void SelectionChanged()
        {
            FillDropDownLists();
            FillAttributesList();
            FillAttributeIDDictionary();
            FillStiffenerAttributes();
            GetProjectStiffeners();
            (ExportCommand as DelegateCommandBase)?.RaiseCanExecuteChanged();
            (ShowDetailsCommand as DelegateCommandBase)?.RaiseCanExecuteChanged();
        }

        private void ResetOptionToExistingInputs()
        {
            ClearProperties();
        }

        private void ResetSelectedAttributes()
        {
            SelectedPlateAttribute = null;
            SelectedWebStiffenerAttribute = null;
        }

        private void ResetSelections()
        {
            SelectedAttribute = null;
            SelectedAttribute1 = null;
        }

        private void ClearViewTemplateItems()
        {
            SelectedPanelTypeAttribute = null;
        }

        private void RefreshPanelState()
        {
            OnPropertyChanged("IsAttributeValuesEnabled");
            OnPropertyChanged("IsPanelTypeEnabled");
        }

        private void RefreshView()
        {
            OnPropertyChanged(string.Empty);
        }

        private void SetViewItemTemplate()
        {
            OnPropertyChanged("Group");
        }

        /// <summary>Fills the attribute editors from the values Patran sent.</summary>
        private void ApplySetter()
        {
            UpdateGuiAttributeValues();
        }

        private void UpdateAttributesFlyout()
        {
            UpdateGuiAttributeValues();
        }

        private void OnActiveModeChanged(bool refresh)
        {
            OnPropertyChanged("ActiveMode");
            if (refresh)
                UpdateGuiAttributeValues();
        }

        private void SetPanelsToProcessStatus()
        {
            OnPropertyChanged("PanelsExists");
        }

        private void OpeningWithDeckHouseExistData(string value)
        {
            SelectedOpeningWithDeckHouseExistAttribute = value;
        }

        private void SelectionPanelTypeData(string value)
        {
            SelectedPanelTypeAttribute = Group?.FirstOrDefault(x => x.Id == value);
        }

        private void SelectionCorrugationDirectionData(string value)
        {
            SelectedCorrugationDirectionAttribute = value;
        }

        private void Set_INCLINATION_ANGLEData(string value)
        {
            SelectedInclinationAngleAttribute = value;
        }

        // The edit panels Patran opened: the element (plate), the first and the second stiffener.
        private void SetIsOpeningEdit(bool edit) => IsElementAttributesPanelVisible = edit;
        private void SetIsStif1Edit(bool edit) => IsStiffener1AttributesPanelVisible = edit;
        private void SetIsStif2Edit(bool edit) => IsStiffener2AttributesPanelVisible = edit;

        /// <summary>A change undone in Patran closes the plate, stiffener or panel edit.</summary>
        private void HandleChangedToFalseForPlt()
        {
            if (changedToFalseForPLT)
                SetIsOpeningEdit(false);
            changedToFalseForPLT = cacheChangePLT = false;
        }

        private void HandleChangedToFalseForStf()
        {
            if (changedToFalseForSTF)
                SetIsStif1Edit(false);
            changedToFalseForSTF = cacheChangeSTF = false;
        }

        private void HandleChangedToFalseForPnt()
        {
            if (changedToFalseForPNT)
                SetIsStif2Edit(false);
            changedToFalseForPNT = cacheChangePNT = false;
        }

        // A panel split by breakers (parent of its parts) and panels whose elements have gaps
        // block their edit; the breakers and gaps stay in Patran, so no panel here is blocked.
        private bool CheckIfParent() => false;
        private bool CheckIfChild() => false;
        private bool CheckIfSecondChild() => false;
        private bool IsElementSingleGaps() => false;
        private bool IsElementMultipleGaps() => false;

        /// <summary>The settings allow selections to follow the panel ids: panels exist for the model.</summary>
        private bool GetCurrentAssessmentSetting(bool showMessage)
        {
            return PanelsExists;
        }

        /// <summary>Asks Patran to define the breakers of the selected panel.</summary>
        private void ExecuteDefinePanelBreakers()
        {
            m_socketServices.SendCommand("csrs_panels.define_panel_breakers|" + PanelId + "|");
        }

        /// <summary>The extent of the activated FE model, "xmin|xmax|ymin|ymax|zmin|zmax" as Patran plots it.</summary>
        private string QueryBoundingBox()
        {
            FEDataModel model = FEDataModel.Instance;
            return string.Join("|", model.XMin.Value, model.XMax.Value, model.YMin.Value, model.YMax.Value, model.ZMin.Value, model.ZMax.Value);
        }

        /// <summary>A row in the form rows are compared in: each field trimmed, trailing empty fields dropped.</summary>
        private void GetTbCompliantDataForExcelRow(string row, ref string result)
        {
            result = string.Join("|", row.Split('|').Select(x => x.Trim())).TrimEnd('|');
        }

        /// <summary>An opening built from the attribute file is an opening of its panel type.</summary>
        private void SetCBHDAttributesFromExcel(OpeningDefinitionDataItem item)
        {
            item.PanelType = item.PanelType ?? "Panel with Opening";
        }

        /// <summary>The EPP rows of the EPP attribute file.</summary>
        private void BuildAllRow_FromEPP(ref List<string> panelrow)
        {
            BuildAllRow_FromFile(EPPFilePath, ref panelrow);
        }

        /// <summary>The panel-with-opening rows of its attribute file.</summary>
        private void BuildAllRow_FromPWO(ref List<string> panelrow)
        {
            BuildAllRow_FromFile(PWOFilePath, ref panelrow);
        }

        /// <summary>
        /// The rows of an attribute file (first sheet, from the fourth row, rows with a panel type):
        /// the cells '|'-separated. An empty panel id is a new panel (CREATE, with the next
        /// temporary id); DELETE marks a panel to delete.
        /// </summary>
        private void BuildAllRow_FromFile(string fileName, ref List<string> panelrow)
        {
            if (!File.Exists(fileName))
                return;
            Worksheet worksheet = Workbook.Load(fileName).Worksheets[0];
            for (int i = 3; i < worksheet.Rows.Count; i++)
            {
                WorksheetRow row = worksheet.Rows[i];
                if (row.Cells[0].Value == null)
                    continue;
                var fields = new List<string>();
                for (int j = 0; j < 61; j++)
                    fields.Add(row.Cells[j].Value?.ToString() ?? string.Empty);
                if (string.IsNullOrEmpty(fields[1]))
                {
                    tb_bcreate = true;
                    fields[2] = "CREATE";
                    tb_paneldbids.Add(tb_createpaneldbs--);
                }
                else if (int.TryParse(fields[1], out int id))
                {
                    tb_paneldbids.Add(id);
                }
                if (fields[2] == "DELETE")
                    tb_bdelete = true;
                panelrow.Add(string.Join("|", fields) + "|");
            }
        }
    }
}
