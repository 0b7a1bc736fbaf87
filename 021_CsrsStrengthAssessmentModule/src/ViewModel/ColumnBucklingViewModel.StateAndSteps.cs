/*
 * Gathers the enums, dialog and progress extensions, and the view model members that the column
 * buckling screen's pieces call. Most members give other names to a few stored fields
 * (CurrentColumn, CurrentSection, Columns, Sections, Elements), or forward to one step such as
 * RefreshElements or a property change notice. Setting up calls Initialize, builds the section
 * commands and then loads the columns and sections. An edit to a column that has results is kept
 * only when the user confirms, and confirming clears those results. Evaluation first calculates
 * every section not yet calculated, making each one current in turn and then restoring the
 * previous one, and only then evaluates the columns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using ValidationRule = System.Windows.Controls.ValidationRule;
using ValidationResult = System.Windows.Controls.ValidationResult;
using Csrs.Common.HelperUtil;
using ColumnDefinition = Csrs.DataModel.Entities.ColumnDefinition;
using System.Windows.Input;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using TORNENO.RuleEngineWrapper.DAC;
using ColumnSectionType = Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionType;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>What the column buckling screen's Add New makes: a column or a section.</summary>
    public enum AddNewContext
    {
        /// <summary>
        /// AddNewFinishedCmd_Execute reads this to decide what the name dialog creates.
        /// </summary>
        Column,
        Section
    }

    /// <summary>The column buckling screen's edit an undo step restores (none, a column's or a section's name or definition, section properties or type, a deleted section).</summary>
    public enum UndoContext
    {
        None,
        ColumnName,
        ColumnDefinition,
        SectionName,
        SectionDefinition,
        SectionProperties,
        SectionType,
        SectionDelete
    }

    /// <summary>The kinds of Patran analysis scripts; the column buckling group is number 8 in Patran's shared memory.</summary>
    public enum AnalysisScriptType
    {
        /// <summary>
        /// Buckle is the only script kind; cast to int it gives 8.
        /// </summary>
        Buckle = 8
    }

    /// <summary>The section type whose properties the user gives (no shape to compute them from).</summary>
    public enum ColumnSectionTypes
    {
        /// <summary>
        /// Has the same numeric value as ColumnSectionType.Other, so a cast converts either way.
        /// </summary>
        Other_Shape = ColumnSectionType.Other
    }

    /// <summary>The column buckling view the screen resets after an undo.</summary>
    public interface IColumnBucklingView
    {
        void OnReset(System.ComponentModel.PropertyChangedEventArgs args);
    }

    /// <summary>
    /// The calls the column buckling screen makes on the services and entities under other names:
    /// the progress bar and the dialogs.
    /// </summary>
    public static class ColumnBucklingServiceForms
    {
        /// <summary>
        /// Passes all four arguments on unchanged to the indeterminate progress bar.
        /// </summary>
        public static void Run(this IProgressbar progress, Action doWork, Action doCancel, Action continueWith, string message)
        {
            progress.SetIndeterminateProgress(doWork, doCancel, continueWith, message);
        }

        public static void SetBusyText(this IProgressbar progress, string message)
        {
            progress.SetProgressMessage(message);
        }

        public static void Stop(this IProgressbar progress)
        {
            progress.CloseProgressForPatran();
        }

        /// <summary>Asks a yes/no question: true when answered yes.</summary>
        public static bool? ShowMessageBox(this IDialogService dialogs, string caption, string message, MessageBoxButton buttons)
        {
            // The result is never null: any answer other than Yes, including No or Cancel, gives
            // false. The buttons argument sets which answers are offered.
            return dialogs.ShowMessageBox(caption, message, buttons, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }
    }

    // Members of the column buckling view model that its pieces use and none declares, written
    // from their callers: the column and section under their other names, the add-new, undo and
    // evaluation steps, and the helpers the pieces reach the project's services through.
    public partial class ColumnBucklingViewModel
    {
        /// <summary>The batch re-run's name of EvaluateCmd_Execute_Batchrerun.</summary>
        public void ColumnBucklingCalculation(object folder) => EvaluateCmd_Execute_Batchrerun(folder);

        /// <summary>
        /// These private names read and write the same few fields. Setting SelectedColumn therefore
        /// also changes ActiveColumn, Column and CurrentNode, and SelectedSection and
        /// CurrentSection are one value.
        /// </summary>
        private ObservableCollection<NDataAttribute<double>> AllSectionProp { get => ColSectionProp2; set => ColSectionProp2 = value; }
        private ColumnDefinition ActiveColumn { get => CurrentColumn; set => CurrentColumn = value; }
        private ColumnDefinition SelectedColumn { get => CurrentColumn; set => CurrentColumn = value; }
        private ColumnDefinition Column => CurrentColumn;
        private ColumnDefinition CurrentNode => CurrentColumn;
        private ColumnDefinition LastSelectedColumn { get => m_LastSelectedColumn; set => m_LastSelectedColumn = value; }
        private ColumnSectionDefinition LastSelectedSection { get => m_LastSelectedSection; set => m_LastSelectedSection = value; }
        private ColumnSectionDefinition SelectedSection { get => CurrentSection; set => CurrentSection = value; }
        /// <summary>
        /// Builds a new wrapper on every read, and is null while no section is current.
        /// </summary>
        private SectionView Section => CurrentSection == null ? null : new SectionView(CurrentSection);

        /// <summary>The current section as the undo and change handlers read it: its type, its change notices and its dimensions.</summary>
        private class SectionView
        {
            private readonly ColumnSectionDefinition m_section;
            public SectionView(ColumnSectionDefinition section) { m_section = section; }
            /// <summary>
            /// Null until a type is chosen for the section.
            /// </summary>
            public ColumnSectionType? ColumnSectionType => m_section.SectionType.Nvalue;
            public ColumnSectionDefinition Dimensions => m_section;
            /// <summary>
            /// Handlers are attached to the section itself, so a handler added through one wrapper
            /// can be removed through any other wrapper of the same section.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
            {
                add { m_section.PropertyChanged += value; }
                remove { m_section.PropertyChanged -= value; }
            }
        }
        private ColumnSectionDefinition SelectedSectionProp => CurrentSection;
        private ObservableCollection<ColumnDefinition> AllColumns => Columns;
        private ObservableCollection<ColumnDefinition> ColumnDefinitions => Columns;
        private ObservableCollection<ColumnDefinition> ColumnData => Columns;
        private ObservableCollection<ColumnSectionDefinition> DesignSections => Sections;
        private ObservableCollection<ColumnSectionDefinition> SectionDefinitions => Sections;
        private ObservableCollection<ColumnSectionDefinition> ColumnSectionData => Sections;
        private HasParentObservableCollection<ColumnElementViewModel> ColumnElements => Elements;
        private HasParentObservableCollection<ColumnElementViewModel> Column_Elements => Elements;
        private object CrossSectionUserControl { get => UserContrlContainerMaster; set => UserContrlContainerMaster = value; }
        private string ActiveSectionType => SelectedSectionType;
        private bool IsAddNewInProgress => m_IsAddNewInProgress;
        private bool IsAddNewInRenameMode => IsRenaming;
        private bool IsPicking => IsPickModeActive;
        private bool IsProcessRunning => m_IsNavigated;
        private ProjectModel ProjectObject => m_root.ProjectModel;
        /// <summary>
        /// Gives -1 when there is no section or no chosen type; otherwise it gives the type's enum
        /// value as an int.
        /// </summary>
        private int ColumnType => CurrentSection?.SectionType.Nvalue == null ? -1 : (int)CurrentSection.SectionType.Nvalue.Value;
        private ObservableCollection<int> SelectedLoadCaseIDs { get => SelectedLoadCases; set => SelectedLoadCases = value; }
        private UndoContext UndoContext { get; set; }
        /// <summary>
        /// Hides the base method so that a call with no argument passes the calling member's name.
        /// </summary>
        private new void NotifyPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) => base.NotifyPropertyChanged(propertyName);

        public DelegateCommand<object> OpenLoadCaseDetailsCmd { get; private set; }
        public DelegateCommand<object> PickCmd { get; private set; }
        public DelegateCommand<object> AddSectionCmd { get; private set; }
        public DelegateCommand<object> CloneSectionCmd { get; private set; }
        public string ItemHeader { get => Header; set => Header = value; }
        public bool IsConfigurationRequired { get; private set; }
        public bool IsCurrent { get; private set; }
        public bool ShowSectionAnalysis { get; set; }
        public bool IsMultiTabSelectionInProgress { get; set; }
        public GroupNodeModel SelectedGroupNode { get; set; }
        public object SelectedActionValue { get; set; }
        public string txtMessage { get; set; }
        public ColumnDefinition LastEditedColumn { get; private set; }

        /// <summary>The elements grid takes pastes and edits once a column is chosen whose elements it holds.</summary>
        public bool isPileFileLoaded => CurrentColumn != null;

        /// <summary>
        /// Returns its argument unchanged and makes no check of its own.
        /// </summary>
        public bool ValidateIsPileDataFileLoaded(bool loaded)
        {
            return loaded;
        }

        /// <summary>Raised after an undo so the view clears its column or section choice.</summary>
        public event System.ComponentModel.PropertyChangedEventHandler OnReset
        {
            // Handlers go onto NotifyReset, so subscribers here are called when NotifyReset is
            // raised.
            add { NotifyReset += value; }
            remove { NotifyReset -= value; }
        }

        /// <summary>The section types as the undo of a type change selects them.</summary>
        private IEnumerable<ColumnTypeModel> ColumnType_List => SectionTypes.Select(t => new ColumnTypeModel { ColumnSectionType = (ColumnSectionType)Enum.Parse(typeof(ColumnSectionType), t) }).ToList();
        /// <summary>
        /// Created once for each view model and then kept, so the last selected type stored on it
        /// survives between calls.
        /// </summary>
        private ColumnTypeSelection CurrentObservableClass { get; } = new ColumnTypeSelection();

        private class ColumnTypeModel
        {
            public ColumnSectionType ColumnSectionType;
            public bool IsColumnTypeSelected;
        }

        private class ColumnTypeSelection
        {
            public ColumnTypeModel m_LastSelectedColumnType;
        }

        // Setting up: the model's columns and sections, and the commands the pieces bind.
        private void InitializeCommands()
        {
            Initialize();
            AddSectionCmd = new DelegateCommand<object>(AddSectionCmd_Execute);
            // Clone is enabled only while a section is current, because CloneSection copies from
            // CurrentSection. Prism asks again only when the command's RaiseCanExecuteChanged is
            // called.
            CloneSectionCmd = new DelegateCommand<object>(CloneSection, o => CurrentSection != null);
            LoadComputedColumns();
        }

        private void LoadComputedColumns()
        {
            // Columns come from the buckling data, and sections from the buckling model.
            Columns = m_ColumnBucklingData.Columns;
            Sections = m_ColumnBucklingModel.ColumnSections;
        }

        /// <summary>A new section of the current one's type and dimensions, named after it.</summary>
        private void CloneSection(object args)
        {
            // The copy is named after the current section with " Copy" added, so HP200 gives HP200
            // Copy.
            ColumnSectionDefinition section = AddNewSection(CurrentSection.Name.Value + " Copy");
            section.SectionType.Nvalue = CurrentSection.SectionType.Nvalue;
            // Copies every dimension the enum lists, not only those the type needs. The values are
            // nullable, so a dimension left unset stays unset in the copy.
            foreach (string dimension in Enum.GetNames(typeof(Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionDimensions)))
                ((NDataAttribute<double>)section.GetItem(dimension)).Nvalue = ((NDataAttribute<double>)CurrentSection.GetItem(dimension)).Nvalue;
            // The copy is added to the screen's sections first and then made the selected section.
            Sections.Add(section);
            SelectedSection = section;
        }

        private ColumnSectionDefinition CreateNewSection(string name) => AddNewSection(name);
        private ColumnSectionDefinition GetSelectedSection() => CurrentSection;

        // Add new and rename, after the name dialog.
        private void AddNewFinishedCmd_Execute(object args)
        {
            // Section mode comes first: a section is added even while IsRenaming is set.
            // IsRenaming is cleared after any of the three branches.
            if (AddNewContext == AddNewContext.Section)
                AddSectionConfirmed();
            else if (IsRenaming)
                RenameColumn(CurrentColumn, m_AddNewName);
            else
                AddColumnConfirmed();
            IsRenaming = false;
        }

        private void AddNewCancelCmd_Execute(object args)
        {
            // Cancelling drops the typed name and leaves rename mode, but AddNewContext keeps its
            // value.
            m_AddNewName = string.Empty;
            IsRenaming = false;
        }

        private ValidationRule GetSectionNameValidationRule() => new ColumnSectionNameValidator();
        /// <summary>
        /// The group node is not used; names are checked against the screen's columns.
        /// </summary>
        private ValidationRule GetColumnNameValidationRule(GroupNodeModel beamColumnGroup) => new ColumnNameValidator(Columns);

        /// <summary>Rejects an empty name and the name of another column.</summary>
        private class ColumnNameValidator : ValidationRule
        {
            private readonly IEnumerable<ColumnDefinition> m_columns;
            public ColumnNameValidator(IEnumerable<ColumnDefinition> columns) { m_columns = columns; }

            public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
            {
                string name = (string)value;
                if (string.IsNullOrEmpty(name))
                    return new ValidationResult(false, "Column name can not be empty.");
                // Names are compared regardless of case, so Col1 is taken while COL1 exists.
                if (m_columns != null && m_columns.Any(c => string.Equals(c.Name.Value, name, StringComparison.OrdinalIgnoreCase)))
                    return new ValidationResult(false, "This name is already in use. Please give different name.");
                return new ValidationResult(true, string.Empty);
            }
        }

        // Undo: an edit of a column with results is kept only when the user agrees to lose them.
        private bool ApplyUndo(UndoContext context, object undoObject) => ConfirmCommitOrUndo(context, undoObject);
        private bool OutputUndoRedo(UndoContext context, object undoObject) => ConfirmCommitOrUndo(context, undoObject);
        /// <summary>
        /// Inverted: gives true when the change is not kept.
        /// </summary>
        private bool ObserveColumnChangeForReset(UndoContext context, string propName) => !ConfirmCommitOrUndo(context, propName);
        private void ObserveColumnPropertiesAndReset(string propName) => UndoColumnDefChange(propName);
        private void ObserveSectionPropertiesAndReset(string propName) => UndoSectionChange(propName);
        /// <summary>
        /// Applies the confirmation to the current column.
        /// </summary>
        private bool CommitOrUndo() => CommitOrUndo(CurrentColumn);

        private bool CommitOrUndo(ColumnDefinition column)
        {
            // Traced: no column gives true, and a column without results gives true. A column with
            // results gives false when the user declines. When the user agrees, its results are
            // cleared and the method returns true.
            if (column == null || !column.Evaluation.EvalResults.Any() || !ConfirmColumnChange(column))
                return column == null || !column.Evaluation.EvalResults.Any();
            ClearEvalResult(column);
            return true;
        }

        private void CommitAndSwitch(ColumnDefinition column, string name)
        {
            // The name is stored whatever the user answers.
            CommitOrUndo(column);
            m_AddNewName = name;
        }

        private void CommitPendingEdit() => SaveElementsForColumn(CurrentColumn);
        private void HandleUndoContext(ColumnDefinition column) => UnobserveColumnChange();
        private void RaiseUndoRedoStackChanged() => RaisePropertyChanged("HasEvalResult");
        private void ConfirmAndClearEvalResult(ColumnDefinition column)
        {
            // Asks only when results exist, so a column without results never prompts.
            if (column.Evaluation.EvalResults.Any() && ConfirmColumnChange(column))
                ClearEvalResult(column);
        }

        private bool PromptForResetConfirmation(ColumnDefinition column) => ConfirmColumnChange(column);
        private void ResetEvaluation(ColumnDefinition column) => column.ClearEvalResults();
        private void ResetResults(ColumnDefinition column) => ClearEvalResult(column);
        private bool DisplayColumnEditor(ColumnDefinition column) => AllowElementsChange(column);
        private void DoneEditColumn(ColumnDefinition column) => SaveElementsForColumn(column);

        // The page: its column, section, elements and pictures.
        private void SetColumnSection(ColumnDefinition column)
        {
            // Section watching stops first and column watching starts last, whatever the column
            // is.
            UnobserveSectionChange();
            if (column == null)
            {
                // Written through the fields rather than the properties, so no property setter
                // runs for these two.
                m_CurrentSection = null;
                m_LastSelectedSection = null;
            }
            ObserveColumnChange();
        }

        private void SelectCurrentSection() => TempSection = CurrentColumn?.Section;
        private void ResetSectionSelection() => TempSection = null;
        private void ResetColumnPage() => UnobserveColumnChange();
        private void ResetSectionPage() => UnobserveSectionChange();
        private void ResetPanelProperties() => IsPickModeActive = false;
        private void SelectedListViewColumn(object column) => TempColumn = column;
        private void SelectedListViewColumnSection(ColumnSectionDefinition section) => TempSection = section;
        private void UpdateEditableProperties() => RaisePropertyChanged("AreSectionPropertiesEditable");
        private void UpdateElements() => RefreshElements();
        private void UpdateColumnElements() => RefreshElements();
        private void RefreshColumnEditState() => RefreshElements();
        private void ProcessRun() => RefreshElements();
        private void StartProcessRun() => ProcessRun();
        private void UpdateSectionCrossSection() => ResolveUserControl();
        private void UpdateSectionProperties() => ReFormatSectionProp();
        private void LoadBitMap() => ResolveUserControl();
        private void OnSectionPropertiesReset() => RaisePropertyChanged("ColSectionProp1");
        private void HandleSectionTypeChangeWithoutResult() => CurrentSection.SectionProp.ResetProperties();
        /// <summary>
        /// Marks the section calculated, reformats its properties and then notifies the view. The
        /// batch form below does not send the notice.
        /// </summary>
        private void UpdateMaterialValidationStatus() { CurrentSection.IsCalculated = true; ReFormatSectionProp(); RaisePropertyChanged("ColSectionProp1"); }
        private void UpdateMaterialValidationStatus_BatchReRun() { CurrentSection.IsCalculated = true; ReFormatSectionProp_Batchrerun(); }
        private void UpdateEvalStatus() => RaisePropertyChanged("HasEvalResult");
        private void UpdateResultSummary() => RaisePropertyChanged("EvalResult");
        private void UpdateLoadCases() => OnPropertyChanged("SelectedLoadCases");
        private void RefreshViewData(ColumnDefinition column) => OnPropertyChanged("SelectedLoadCases");
        private void RefreshEditorWrappers() => OnPropertyChanged("TempColumn");
        private void RefreshColumnStatus(ColumnDefinition column) => RaisePropertyChanged("HasEvalResult");
        private void UpdateColumnState(ColumnDefinition column) => RaisePropertyChanged("HasEvalResult");
        private void SetColumnCompletionImageStatus(ColumnDefinition column) => RaisePropertyChanged("IsCrossSectionEnabled");
        private void ResetColumnImageStatus() => RaisePropertyChanged("IsCrossSectionEnabled");
        private void ResetSectionImageStatus() => RaisePropertyChanged("IsCrossSectionEnabled");
        /// <summary>
        /// Writes the field directly, while UpdateHighestColumnMessage goes through the
        /// PatranMessage property.
        /// </summary>
        private void UpdatePickContext() => m_PatranMessage = IsPickModeActive ? "Pick the column's elements in Patran" : string.Empty;
        private void UpdateHighestColumnMessage() => PatranMessage = txtMessage;
        private void SetDefaultStatusBarText(string text) => Header = text;
        /// <summary>
        /// Puts back "Column Buckling" whatever text SetDefaultStatusBarText set.
        /// </summary>
        private void ResetDefaultStatusBarText() => Header = "Column Buckling";
        private void ShowMessage(string message) => m_dialogService.ShowMessageBox("Column Buckling", message, MessageBoxButton.OK, MessageBoxImage.Information);
        /// <summary>
        /// Calls the action at once on the calling thread; nothing is dispatched.
        /// </summary>
        private void NotifyUIThread(Action<object> action, object args) => action(args);
        /// <summary>
        /// elementId is not used. The current load case becomes the column's first selected load
        /// case, or -1 when there is no column or no selection.
        /// </summary>
        private void SetResultsInResultGrid(int elementId) => CurrentLoadCase = CurrentColumn?.Evaluation.SelectedLoadCases.FirstOrDefault() ?? -1;
        private void DumpNewModelNode(bool highlight)
        {
            // Highlights only when asked to and a column is current.
            if (highlight && CurrentColumn != null)
                HighlightElements(CurrentColumn);
        }

        // Patran picking.
        private void SetPatranFocus() => StartPick();
        private void CenterControlOnViewPort() => CancelPick();
        private string XElement(GroupNodeModel node) => node?.DisplayText;
        private bool ValidateGroupSelection(ColumnDefinition column) => column != null;

        // Evaluation.
        private bool ValidateUI() => CurrentColumn != null && CurrentSection != null;
        /// <summary>
        /// A column needs at least one element to be evaluated.
        /// </summary>
        private bool CanUserEvaluateColumn(ColumnDefinition column) => column != null && column.ElementIds.Any();
        /// <summary>
        /// A column without elements passes. Otherwise the first element (top) or the last element
        /// (bottom) is checked.
        /// </summary>
        private bool IsTopPlateValid(ColumnDefinition column) => !column.ElementIds.Any() || IsValidElement(column.ElementIds.First());
        private bool IsBottomPlateValid(ColumnDefinition column) => !column.ElementIds.Any() || IsValidElement(column.ElementIds.Last());
        /// <summary>
        /// An element is valid when the check returns nonzero. Each call makes a new DataAccess.
        /// </summary>
        private static bool IsValidElement(int elementId) => new DataAccess().ValidateElementByType(elementId, ValidationType.Empty) != 0;

        /// <summary>Computes the sections of the columns not computed yet, then evaluates the columns.</summary>
        private void CheckSectionStatusAndRunEngine(List<ColumnDefinition> columns)
        {
            // Sections are calculated first, then every column in the list is evaluated.
            CalculateSections(columns, CalculateSectionCmd_Execute);
            EvalTrigger(columns);
        }

        /// <summary>The same for the batch re-run, with the batch's section calculation and evaluation.</summary>
        private void CheckSectionStatusAndRunEngine_BatchReRun(List<ColumnDefinition> columns)
        {
            CalculateSections(columns, CalculateSectionCmd_BatchRerun);
            EvalTrigger_BatchRerun(columns);
        }

        /// <summary>Calculates each section of the columns not calculated yet, as the current section.</summary>
        private void CalculateSections(List<ColumnDefinition> columns, Action calculate)
        {
            // The current section is remembered so it can be put back after the loop.
            ColumnSectionDefinition current = CurrentSection;
            // Columns without a section are skipped. Distinct calculates a section shared by
            // several columns only once, and ToList fixes the set before the loop changes the
            // current section.
            foreach (ColumnSectionDefinition section in columns.Where(c => c.Section != null && !c.Section.IsCalculated).Select(c => c.Section).Distinct().ToList())
            {
                // calculate takes no argument, so the section to calculate is given to it by
                // making it current through the field, without the property's setter.
                m_CurrentSection = section;
                calculate();
            }
            m_CurrentSection = current;
        }
        private void SaveGeometricParametersAndEvaluate() => EvaluateCmd_Execute(null);
        private void RemoveLastErrorCache(ColumnDefinition column) => column.ClearErrors();

        private void RunEvaluation(ColumnDefinition column, out string resultString)
        {
            // Resolves the evaluation service on every call and hands back its text result through
            // resultString.
            CommonServiceLocator.ServiceLocator.Current.GetInstance<Csrs.Stage2.Common.IColumnBucklingEvaluation>().Start(column, out resultString);
        }

        /// <summary>Writes the column's results (load case, utilisation, allowable) beside the project.</summary>
        private void WriteResultToFile(ColumnDefinition column)
        {
            // Nothing is written unless the project folder is set and exists.
            string folder = m_root.ProjectModel.ProjectFolder.Value;
            if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                return;
            // One file per column, replaced on each write, with one line per result. A line reads,
            // for example, "12 0.85 1.0".
            File.WriteAllLines(Path.Combine(folder, "ColumnBuckling_" + column.Name.Value + ".txt"),
                column.Evaluation.EvalResults.Select(r => r.LoadCase.Value + " " + r.UtilFactor.Value + " " + r.AllowUtilFactor.Value));
        }

        // Load case choice of a column.
        private ColumnBucklingEvaluation GetColumnLoadCase(ColumnDefinition column) => column.Evaluation;
        private List<int> Get_LoadCase_List(ColumnBucklingEvaluation evaluation) => evaluation.SelectedLoadCases;
        private ObservableCollection<LoadCase> GetSelectedLoadCases(ColumnBucklingEvaluation evaluation) => evaluation.LoadCases;

        private void DisplayPopupMessageBox(ILoadCaseView view, List<int> loadCaseIds, bool showStrength, bool showFatigue, Action<object> callBack, bool isCancelVisible, bool isSelectionEnable)
        {
            // Only the ids, the two flags and the callback reach the view; isCancelVisible and
            // isSelectionEnable are not passed on.
            view.ShowLoadCaseDetails(loadCaseIds, showStrength, showFatigue, callBack);
        }

        // The project's services as the pieces name them.
        private static string Message(string key) => CsrsFrameworkHelper.GetErrorMessage(key);

        /// <summary>
        /// ResourceString, StrResources, ResourceWrapper and LocalizedResources all look up keys
        /// through Message, as error messages.
        /// </summary>
        private static class ResourceString
        {
            public static string GetString(string key) => Message(key);
        }

        private static class StrResources
        {
            public static string GetString(string key) => Message(key);
        }

        private static class ResourceWrapper
        {
            public static string GetResource(string key) => Message(key);
        }

        private class LocalizedResources
        {
            /// <summary>
            /// Instance makes a new object on every read, and Resources returns that same object.
            /// </summary>
            public static LocalizedResources Instance => new LocalizedResources();
            public LocalizedResources Resources => this;
            public string GetString(string key) => Message(key);
        }

        private static class StringUtil
        {
            /// <summary>True when the section has no dimension of its type given.</summary>
            public static bool IsSectionShapeEmpty(ColumnSectionDefinition section)
            {
                // True when there is no section, or when every required dimension is unset. One
                // given dimension makes it false. A type with no required dimensions counts as
                // empty.
                return section == null || section.RequiredDimensions.All(d => !((NDataAttribute<double>)section.GetItem(d.ToString())).Nvalue.HasValue);
            }
        }

        /// <summary>
        /// Configuration is required when there is no model, or when the model has no sections.
        /// </summary>
        private static class ColumnBucklingUtilities
        {
            /// <summary>The screen needs its sections defined before columns can use them.</summary>
            public static bool GetIsConfigurationRequired(ColumnBucklingModel model) => model == null || !model.ColumnSections.Any();
        }

        private static class Logger
        {
            /// <summary>
            /// Logs every message with the Exception category and High priority.
            /// </summary>
            public static void Error(string message) => CsrsFrameworkHelper.Log(message, Csrs.Common.CommonEntities.Enumeration.EnumCategory.Exception, Csrs.Common.CommonEntities.Enumeration.EnumPriority.High);
        }

        /// <summary>The beam column group of the model's group tree.</summary>
        private class BeamColumnGroupViewModel
        {
            /// <summary>
            /// Each access makes a new object, and the groups are read from the current root's FE
            /// model at the moment of reading.
            /// </summary>
            public static BeamColumnGroupViewModel Current => new BeamColumnGroupViewModel();
            public BeamColumnGroupViewModel GroupModel => this;
            public IEnumerable<GroupNodeModel> AllGroupsInModel => Root.GetCurrent().FEModel.GroupNodes;
        }

        /// <summary>The group tree's member models: the beam column group and its nodes.</summary>
        private static class WorkbenchHelper
        {
            /// <summary>
            /// A single member model stands for the beam column group.
            /// </summary>
            public static IEnumerable<MemberModel> GetFEMemberModels() => new[] { new MemberModel() };

            public class MemberModel
            {
                public string TypeDescription => "Beam Column Group";
                /// <summary>
                /// Collects the items of every column buckling folder in the current FE model into
                /// one sequence.
                /// </summary>
                public IEnumerable<GroupNodeModel> Nodes => Root.GetCurrent().FEModel.GroupNodes.OfType<ColumnBucklingFolderModel>().SelectMany(f => f.GroupTreeItems);
            }
        }

        private static class ProjectStructureService
        {
            /// <summary>
            /// Each read makes a new object. It offers one group view whose children are the same
            /// column buckling nodes that WorkbenchHelper gives.
            /// </summary>
            public static PlateData PlateDataModel => new PlateData();

            public class PlateData
            {
                public PlateData PlateGroupServices => this;
                public IEnumerable<GroupModelView> GroupModels => new[] { new GroupModelView() };
            }

            public class GroupModelView
            {
                public string DisplayName => "Beam Column Group";
                public IEnumerable<GroupNodeModel> Childvalues => WorkbenchHelper.GetFEMemberModels().First().Nodes;
            }
        }
    }
}
