/*
 * Gathers the yielding evaluation screen's supporting types and the many small members its view
 * model calls. These are the focus, range and status enums, and extension methods that pass the
 * screen's calls on to the load case view, the dialog service, the progress bar and the view. The
 * view model also gets property aliases, one-line forwarders, and nested accessors for the
 * container's Root, the activated FEDataModel, its solution, frames and x range. Most members pass
 * a call to another member of the view model or to CsrsFrameworkHelper, so their results follow
 * whatever those hold when called. State lasting across calls sits in the static MessageHelper
 * dictionary, the XDBMinMaxAccessor fields and the SuppressChangeController flag.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.SolutionModel;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.ViewInterfaces;
using TORNENO.RuleEngineWrapper.DAC;
using ModelType = Csrs.Common.CommonEntities.ModelType;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    // The field that held focus last on the yielding screen's range editors: a value picked in the
    // pre-processor goes to it (YieldingEvaluationViewModel.MessagesAndCommands), and a start moves focus to its end.
    public enum FocusMode
    {
        StartNode,
        EndNode,
        StartX,
        EndX,
        StartFr,
        EndFr
    }

    /// <summary>Where the yielding screen's node range applies: the reference coordinates by node.</summary>
    public enum GridSectionX
    {
        /// <summary>
        /// Takes RefCood.ByNode's underlying value, so a cast between the two enums maps
        /// OnGridLocation to ByNode and back.
        /// </summary>
        OnGridLocation = RefCood.ByNode
    }

    /// <summary>The yielding check status shown for the elements adjacent to welds.</summary>
    public enum YieldCheckStatus
    {
        Yes,
        No
    }

    /// <summary>The names of the yielding evaluation's inputs its errors are set under.</summary>
    public static class ParameterName
    {
        /// <summary>
        /// The constant's text equals its name; UpdateRotatedOrientation removes the errors filed
        /// under it.
        /// </summary>
        public const string GlobalAxisStartNode = "GlobalAxisStartNode";
    }

    /// <summary>
    /// The calls the yielding screen makes on the services under other names: the load case
    /// picker, the dialog service, the progress bar and the view.
    /// </summary>
    public static class YieldingServiceForms
    {
        /// <summary>
        /// This is an extension form that passes every argument through unchanged and in the same
        /// order.
        /// </summary>
        public static void OpenLoadCaseDetails(this ILoadCaseView view, List<int> loadCaseIds, bool showStrength, bool showFatigue, Action<object> callBack, bool notifyScreenEvents, bool isModuleDialog)
        {
            view.ShowLoadCaseDetails(loadCaseIds, showStrength, showFatigue, callBack, notifyScreenEvents, isModuleDialog);
        }

        /// <summary>
        /// Swaps the order: callers give the message first and the caption second, while
        /// ShowMessageBox takes the caption first.
        /// </summary>
        public static MessageBoxResult DialogShow(this IDialogService dialogs, string message, string caption, MessageBoxButton buttons, MessageBoxImage image, Window owner)
        {
            return dialogs.ShowMessageBox(caption, message, buttons, image, owner);
        }

        /// <summary>
        /// The message goes last to SetIndeterminateProgress; ProgressBar.InitProgressbar below
        /// uses the form without a message.
        /// </summary>
        public static void ShowBusyIndicator(this IProgressbar progress, Action doWork, Action doCancel, Action continueWith, string message)
        {
            progress.SetIndeterminateProgress(doWork, doCancel, continueWith, message);
        }

        public static void SetMessage(this IProgressbar progress, string message)
        {
            progress.SetProgressMessage(message);
        }

        /// <summary>
        /// HideBusyIndicator and closewindow both end in CloseProgressForPatran, so either one
        /// closes a busy indicator shown above.
        /// </summary>
        public static void HideBusyIndicator(this IProgressbar progress)
        {
            progress.CloseProgressForPatran();
        }

        public static void closewindow(this IProgressbar progress)
        {
            progress.CloseProgressForPatran();
        }

        /// <summary>The kind of the model the user works on (the selected model component's).</summary>
        public static ModelType GetModelType(this FEDataModel model)
        {
            // The result is the selected model component's kind, whatever FEDataModel is passed.
            // Utility.GetModelType reaches this method through the model.
            return ModelComponentEntity.GetInstance().SelectedModel.ModelType;
        }

        /// <summary>Hands the argument to the view (none when no view shows).</summary>
        public static void Action(this IView view, object args)
        {
            // A null view makes this do nothing, so SetFocusToView and Execute are harmless while
            // the main region shows no view.
            view?.CalledFromViewModel(args);
        }
    }

    // Members of the yielding view model that its pieces use and none declares, written from their
    // callers, and the helpers they reach the project's services through.
    public partial class YieldingEvaluationViewModel
    {
        /// <summary>
        /// Backing field of PatranSelectionMode. Write through the property so that the
        /// pre-processor and the binding both hear of the change.
        /// </summary>
        private PatranSelectionMode m_patranSelectionMode;

        /// <summary>
        /// Private setters mean only this class assigns these commands; until it does, they read
        /// null.
        /// </summary>
        public ICommand OpenLoadCaseDetailsCommand { get; private set; }
        public ICommand EditModeEndExecutedCommand { get; private set; }
        public ICommand CellDeleterExecutedCommand { get; private set; }
        public ICommand LostFocusInTextBoxCommand { get; private set; }

        /// <summary>The evaluation the screen edits (under its other names).</summary>
        public YieldingEvaluation YieldingEvaluation => m_YieldingEvalutation;
        /// <summary>
        /// Both properties read m_YieldingEvalutation on every access, so they follow a reassigned
        /// evaluation but raise no change notice of their own.
        /// </summary>
        public YieldingEvaluation SelectedYieldingEvaluation => m_YieldingEvalutation;
        /// <summary>
        /// With no evaluation, each read returns a fresh empty collection. Items added to it are
        /// lost, and a binding to it sees no later rows.
        /// </summary>
        public ObservableCollection<AverageSet> AverageSets => m_YieldingEvalutation?.AverageSets ?? new ObservableCollection<AverageSet>();
        public ObservableCollection<AverageSet> SelectedAverageSets => AverageSets;
        /// <summary>The rows the export writes: the results of the chosen load case.</summary>
        public List<YieldingEvaluationOutput> YieldingDisplayOutput => GetYieldingOutputBasedOnLoadCase();
        public DisplayRange DisplayRange => m_SelectedDisplayRange;
        public object SelectedReferCood { get => SelectedRefCood; set => SelectedRefCood = value; }
        /// <summary>
        /// The setter unboxes, so a value that is not a DisplayRange throws InvalidCastException,
        /// and null throws NullReferenceException.
        /// </summary>
        public object SelectedResultOption { get => SelectedDisplayRange; set => SelectedDisplayRange = (DisplayRange)value; }
        public YieldingViewOptions ViewOptions { get => SelectedViewOption; set => SelectedViewOption = value; }
        /// <summary>
        /// Looked up again on every read, so it follows whichever view the main region holds at
        /// that moment.
        /// </summary>
        public IView View => GetCurrentViewInMainRegion();

        /// <summary>The pre-processor's picking mode: setting it starts that picking there.</summary>
        public PatranSelectionMode PatranSelectionMode
        {
            get { return m_patranSelectionMode; }
            // The field is set first, so code run by SetSelectionModeInPatran or by the notice
            // reads the new mode. The call and the notice happen even when the value is unchanged.
            set { m_patranSelectionMode = value; SetSelectionModeInPatran(value); NotifyPropertyChanged("PatranSelectionMode"); }
        }

        /// <summary>
        /// These are aliases: reading or writing them goes straight to ApplicableEnums and
        /// YesNoEnums.
        /// </summary>
        public IDictionary<EnumApplicability, string> ApplicabilityParamList { get => ApplicableEnums; set => ApplicableEnums = value; }
        public IDictionary<EnumYesNo, string> YesNoOptions { get => YesNoEnums; set => YesNoEnums = value; }
        /// <summary>
        /// The plain auto-properties from here on raise no change notice. The view sees a new value
        /// only when some other notice makes it read them again.
        /// </summary>
        public string FemapCSVScript { get; set; }
        public ObservableCollection<object> SelectInformationList { get; set; }
        public bool ShowApplicabilityParamAndYesNoOptions { get; set; }
        public bool ShowYieldingEvaluationWindow { get; set; }
        public bool IsSelectNode { get; set; }
        public bool IsSelectAll { get; set; }
        public bool IndicationStatus { get; set; }
        /// <summary>
        /// Auto-properties start at the enum's default, so this one reads Yes, the first member,
        /// until it is set.
        /// </summary>
        public YieldCheckStatus SelectIndex { get; set; }
        public int YieldingCheckFatigueFactor { get; set; }
        public bool ControlVisibility { get; set; }
        public bool IsGlobalAxisSelected { get; set; }
        public bool IsNodeSelected { get; set; }
        public bool IsNodeSpecific { get; set; }
        public bool IsElementLevelEnabled { get; set; }
        public bool IsFrameSpecificEnable { get; set; }
        public bool IsShearStresEnable { get; set; }
        public bool IsIntermediate { get; set; }
        public bool IsStateChanged { get; set; }
        public bool LegendRangeChanged { get; set; }
        public bool OpenDefineSetView { get; set; }
        public bool UpdateControlLayout { get; set; }
        public int SelectedIndex { get; set; }
        public int SelectedLoadCaseIndex { get; set; }
        public int SelectedEvaluationModeIndex { get; set; }
        public int SelectedRegionIndex { get; set; }
        /// <summary>The result status shown, and the step of the pre-processor's yield check last reported.</summary>
        public string Status { get; private set; }
        /// <summary>
        /// Set by ApplyYieldCheckOnTheModel with no change notice, whereas SetStatus notifies for
        /// Status.
        /// </summary>
        public string YieldCheckStep { get; private set; }

        /// <summary>The stress plot's legend the View command sends: the range, the colour coding, the kind and number of ranges.</summary>
        public string CalculatedLegendRange { get; private set; } = "0|1|";
        /// <summary>
        /// Before any legend is computed, CalculatedLegendRange holds the fields 0 and 1, and the
        /// other three hold a single 0. Each value ends with '|'.
        /// </summary>
        public string ColorCodingLegend { get; private set; } = "0|";
        public string SendType { get; private set; } = "0|";
        public string RangeCount { get; private set; } = "0|";

        /// <summary>The screen opens: the evaluation of the model, its commands, lists and choices.</summary>
        private void FillData()
        {
            // The four steps run in this fixed sequence, each after the one before returns.
            // InitDefaultValues runs last, so any value it sets is the one left in place.
            InitModel();
            Initialize();
            InitView();
            InitDefaultValues();
        }

        /// <summary>
        /// These only forward. InitializeYieldingComponentCombos and InitPlateXcombi both run
        /// PrepareComponents, so either fills the component lists.
        /// </summary>
        private void InitializeYieldingCommands() => InitCommands();
        private void InitializeRefCoordList() => PrepareRefCood();
        private void InitializeYieldingComponentCombos() => PrepareComponents();
        private void InitializeLoadCaseComboData() => InitLoadCaseDetails();
        private void InitializeCheckBoxes() => IsShearStressEnable();
        private void InitPlateXcombi() => PrepareComponents();
        private void InitializeStressPlotValues() => SetStautsRefCoOrds();

        private void SetHeaderText(string header) => Header = header;
        private void SetToolbarPuckText(string text) => PickText = text;
        private void SetPatranSelectionMode(PatranSelectionMode mode) => PatranSelectionMode = mode;
        /// <summary>
        /// Both pass their string to the current view through the Action extension, so nothing
        /// happens when no view is shown.
        /// </summary>
        private void SetFocusToView(string focusTarget) => View.Action(focusTarget);
        private void Execute(string viewAction) => View.Action(viewAction);
        /// <summary>
        /// Always shows an OK-only error box captioned YIELDINGHEADER through this view model's
        /// dialog service. Utility.ShowErrorMessage instead resolves the service from the
        /// container.
        /// </summary>
        private void ShowMessage(string message) => m_dialogService.ShowMessageBox(YIELDINGHEADER, message, MessageBoxButton.OK, MessageBoxImage.Error);
        /// <summary>
        /// Notifies by name so bindings read Status again; the private setter keeps other classes
        /// from skipping the notice.
        /// </summary>
        private void SetStatus(string status) { Status = status; NotifyPropertyChanged("Status"); }
        /// <summary>
        /// Gives the enum member's name as declared, not a localized text.
        /// </summary>
        private string GetStatus(EnumYesNo status) => status.ToString();
        /// <summary>
        /// Change tracking is the IsDirty flag alone. After IsStatusClear, IsStateChangedFunc
        /// reports false until IsDirty is set again.
        /// </summary>
        private bool IsStateChangedFunc() => IsDirty;
        private void IsStatusClear() => IsDirty = false;
        private string GetLocalizedResourceValue(string key) => CsrsFrameworkHelper.GetErrorMessage(key);
        /// <summary>
        /// ToList takes a copy at the call, so errors added to ValidationManager.ErrorList later
        /// are not in the result.
        /// </summary>
        private IEnumerable<CsrsValidationError> GetErrorsForValidationType() => ValidationManager.ErrorList.ToList();
        private void RemoveError(string key) => RemoveErrorSource(key);
        /// <summary>
        /// These six need m_YieldingEvalutation to be set. They read the PropertyName under which
        /// each range input's errors are filed.
        /// </summary>
        private string GetStartXPropertyName() => m_YieldingEvalutation.StartX.PropertyName;
        private string GetEndXPropertyName() => m_YieldingEvalutation.EndX.PropertyName;
        private string GetStartFrameNumberPropertyName() => m_YieldingEvalutation.StartFrameNumber.PropertyName;
        private string GetEndFrameNumberPropertyName() => m_YieldingEvalutation.EndFrameNumber.PropertyName;
        private string GetStartNodePropertyName() => m_YieldingEvalutation.StartNode.PropertyName;
        private string GetEndNodePropertyName() => m_YieldingEvalutation.EndNode.PropertyName;

        // The range checks under the Torneno piece's names, and the check of the other end it
        // repeats once one end is valid again.
        private bool _IsValidNodeNumber(int? node) => IsValidNode(node);
        private bool _IsValidFrameNumber(int frame) => IsValidFrameNumber(frame);
        private bool _IsValidDouble(double xLocation) => IsValidXLocation(xLocation);
        private void _StartNumberCache() => ValidateStartNode();
        private void _StartFrameNumberCache() => ValidateStartFrameNumber();
        private void _EndFrameNumberCache() => ValidateEndFrameNumber();
        private void _EndXCache() => ValidateEndX();
        /// <summary>
        /// ValidateFrames checks the start frame number and then the start x, while
        /// ValidateEndFrame checks only the end frame number.
        /// </summary>
        private void ValidateFrames() { ValidateStartFrameNumber(); ValidateStartX(); }
        private void ValidateEndFrame() => ValidateEndFrameNumber();
        /// <summary>
        /// Clears the errors through ClearErrors; no id is checked here.
        /// </summary>
        private void ValidateElementID() => ClearErrors();
        /// <summary>
        /// Recomputes the enable flags from the current state on each call. This method and
        /// EnableDisableOptionsOnLCIDChange set EnableShowWLCID in the same way.
        /// </summary>
        private void ValidateWorstLoadCaseChosenId() => EnableShowWLCID = IsShowWorstLoadCaseIDEnable();
        private void ValidateWorstLoadingCondition() => EnableRefCoords = IsRefCoordEnable();

        /// <summary>Both nodes of the rotated axis lie on one segment when each is a node of the model.</summary>
        private bool CheckAvgTrainingNodeAreOnSameSegent(int node) => IsValidNode(node) && IsValidNode(m_YieldingEvalutation.GlobalAxisEndNode);
        /// <summary>
        /// True only when an end node is given and at least one average set counts as selected; the
        /// node's number itself plays no part.
        /// </summary>
        private bool ValidateRotatedOrientationsAverageSet(int? endNode) => endNode.HasValue && AverageSets.Any(s => Convert.ToBoolean(s.IsSelected));
        private void UpdateRotatedOrientation() => RemoveErrorSource(ParameterName.GlobalAxisStartNode);
        private void RemoveSelectedAverageSetsForOrientation(int node)
        {
            // Deselects every set whose SlaveNode equals the node, and the sets stay in the
            // collection. With no evaluation, the loop runs over an empty throwaway collection.
            foreach (AverageSet set in AverageSets.Where(s => s.SlaveNode == node))
                set.IsSelected.Value = false;
        }

        private void ApplyYieldCheckOnTheModel(string step) => YieldCheckStep = step;
        private void RefCoodChanged() => SetStautsRefCoOrds();
        private void SavePanel() => ClearXLocation();
        private void SetFrameXLoc() => ClearFrNumber();
        private void ResetListAndRefreshMsg() => SelectInformationList = new ObservableCollection<object>();
        private void ReLoadAvarageVisualNode() => HighlightAverageSet();
        private void RestoreHightLightBaseOnFocus(FocusMode mode) => SetFocusToView(mode);
        /// <summary>
        /// Produces the plot by running the View command's handler with a null argument.
        /// </summary>
        private void GenerateStressPlot() => OnView(null);
        /// <summary>
        /// Joins the three parts in a fixed order: reference coordinates, display range, then view
        /// options. No separator is added here, so any separator must come from the parts.
        /// </summary>
        private string ConstructDisplayOptions() => ConstructRefCood() + ConstructDisplayRange() + ConstructViewOptions();
        private void EnableDiableAllElementfor2DAnd3D(RefCood refCood) => RefCoodContext(refCood);
        private void EnableDisableActivePanel(DisplayRange range) => DisplayRangeContext(range);
        private void EnableDisableOptionsOnLCIDChange() => EnableShowWLCID = IsShowWorstLoadCaseIDEnable();
        private object GetDataContextSource(YieldingEvaluationViewModel vm) => vm.SelectedLoadCase;
        /// <summary>
        /// A load case equal to WORSTLC disables the labels; every other choice enables them.
        /// </summary>
        private void LoadWorstLC(object loadCase) => EnableShowLabels = !WORSTLC.Equals(loadCase);
        private void m_YieldingEvalutation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) => M_YieldingEvalutation_PropertyChanged(sender, e);

        // The notices the pieces raise on the screen (the view model given is this one).
        private void OnPropertyChanged(YieldingEvaluationViewModel vm, bool isRoundResults = false) => RaisePropertyChanged("YieldingEvalutation");
        private void OnPropertyChangedResultsList(YieldingEvaluationViewModel vm) => RaisePropertyChanged("YieldingDisplayOutput");
        private void OnYieldingEvaluationLoaded(YieldingEvaluationViewModel vm) => RaisePropertyChanged("YieldingEvalutation");
        private void OnYieldingEvaluationCreated(YieldingEvaluationViewModel vm) => RaisePropertyChanged("YieldingEvalutation");
        private void OnYieldingEvaluationChanged(YieldingEvaluationViewModel vm, string viewAction) => Execute(viewAction);
        private void OnPropertyChangedSelectedSetPerformanceIndicator(YieldingEvaluationViewModel vm) => RaisePropertyChanged("YieldingEvalutation");
        private void OnPropertyChangedSelectedSetPrecondition(YieldingEvaluationViewModel vm) => RaisePropertyChanged("SelectedRefCood");
        private void OnPropertyChangedPanelDirectionX(YieldingEvaluationViewModel vm) => RaisePropertyChanged("ShowPanelDirection");
        private void OnPropertyChangedPanelDirectionY(YieldingEvaluationViewModel vm) => RaisePropertyChanged("ShowPanelDirection");
        private void OnPropertyChangedSelectedLimitState(YieldingEvaluationViewModel vm) => RaisePropertyChanged("YieldingEvalutation");
        private void OnPropertyChangedSelectedLoadCaseId(YieldingEvaluationViewModel vm) => RaisePropertyChanged("SelectedLoadCase");
        private void OnPropertyChangeIsRoundingResults(YieldingEvaluationViewModel vm, bool refresh) => RaisePropertyChanged("YieldingDisplayOutput");
        private void OnPropertyChangedElementComponentList(YieldingEvaluationViewModel vm, List<KeyValuePair<Component, string>> components) => ComponentList = components;
        private List<KeyValuePair<Component, string>> ElementComponentList(YieldingEvaluationViewModel vm) => ComponentList;
        private object SelectElementComponent(YieldingEvaluationViewModel vm) => SelectedComponent;
        private void OnPropertyChangedSelectElementComponent(YieldingEvaluationViewModel vm, KeyValuePair<Component, string> component) => SelectedComponent = component;
        private void OnPropertyChangedRefCood(YieldingEvaluationViewModel vm, KeyValuePair<RefCood, string> refCood) => SelectedRefCood = refCood;
        private void OnPropertyChangedRootLocalAxis(YieldingEvaluationViewModel vm, GlobalAxis axis) => SelectedGlobalAxisOption = axis;
        /// <summary>
        /// A null range falls back to DisplayRange.Default, so the selection never becomes null
        /// here.
        /// </summary>
        private void OnPropertyChangedDisplayRange(YieldingEvaluationViewModel vm, DisplayRange? range) => SelectedDisplayRange = range ?? DisplayRange.Default;
        private void OnPropertyChangedTSCoordComboBox(YieldingEvaluationViewModel vm, object orientation) => RaisePropertyChanged("SelectedGlobalAxisOption");
        private void OnPropertyChangedPanelDirectionComboBox(YieldingEvaluationViewModel vm, object direction) => RaisePropertyChanged("ShowPanelDirection");

        // The project's model, folders and services as the pieces name them.
        private static Root CurrentRoot => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
        private string GetUserPath() => string.Empty;
        private string GetFullyQualifiedFolderPath(FEDataModel model) => model.GetDataModelFolder();
        private string GetProjectName(FEDataModel model) => model.ModelName.Value;

        private static class Utility
        {
            public static void EditNullableValue<T>(DataAttribute<T> attribute, T value) => attribute.Value = value;
            public static void ChangePropertyValue<T>(DataAttribute<T> attribute, T value) => attribute.Value = value;
            /// <summary>
            /// Only null and the empty string count as empty. For example, " " and 0 both give
            /// false.
            /// </summary>
            public static bool IsObjectNullOrEmpty(object value) => value == null || (value is string text && text.Length == 0);
            public static string GetLocalizedString(string key) => CsrsFrameworkHelper.GetErrorMessage(key);
            /// <summary>
            /// A null args array becomes an empty one. A message without placeholders then formats
            /// fine, but one containing {0} throws FormatException.
            /// </summary>
            public static string GetFormattedMessage(string key, object[] args) => string.Format(CsrsFrameworkHelper.GetErrorMessage(key), args ?? new object[0]);
            /// <summary>
            /// Resolves the dialog service from the container on every call and shows an OK-only
            /// error box captioned "Yielding Evaluation".
            /// </summary>
            public static void ShowErrorMessage(string message) => CsrsFrameworkHelper.ResolveContainerObject<IDialogService>(null).ShowMessageBox("Yielding Evaluation", message, MessageBoxButton.OK, MessageBoxImage.Error);
            public static ModelType GetModelType(FEDataModel model) => model.GetModelType();
        }

        private static class MessageHelper
        {
            /// <summary>
            /// Static, so one map is shared by every instance. It holds the last error shown under
            /// each key, at most one per key.
            /// </summary>
            private static readonly Dictionary<string, CsrsValidationError> s_shown = new Dictionary<string, CsrsValidationError>();
            public static string GetMessage(string key) => CsrsFrameworkHelper.GetErrorMessage(key);
            public static void ShowErrorMessage(CsrsValidationError error)
            {
                // Clearing first keeps the validation list to one entry per key. A second error
                // under the same key takes the first off the list before it is added.
                ClearErrorMessage(error.Key);
                s_shown[error.Key] = error;
                ValidationManager.AddError(error);
            }
            public static void ClearErrorMessage(string key)
            {
                // An unknown key does nothing. Remove runs after the lookup, so the entry is
                // dropped whether or not it was found.
                if (s_shown.TryGetValue(key, out CsrsValidationError error))
                    ValidationManager.RemoveError(error);
                s_shown.Remove(key);
            }
        }

        private static class CsrsMessage
        {
            public static string GetMessage(string key) => CsrsFrameworkHelper.GetErrorMessage(key);
            public static string GetErrorMessage(string key) => CsrsFrameworkHelper.GetErrorMessage(key);
        }

        private static class LocalizeHelper
        {
            public static string GetLocalizedString(string key) => CsrsFrameworkHelper.GetLocalizedDisplayNameForModel(key);
        }

        /// <summary>An error of the yielding screen, as the validation list shows it.</summary>
        private class ResultItem : CsrsValidationError
        {
            public ResultItem(string key, string displayName, string message, string model, string section, bool allowNavigation, EnumErrorType type, EnumErrorCategory category, string format, string taskId, string className, int modelId, int workFlowId)
                : base(key, displayName, message, model, section, allowNavigation, type, category, format, taskId, className, modelId, workFlowId)
            {
            }
        }

        /// <summary>The yielding evaluation of the activated model: one per model, by its id.</summary>
        private static class CskhaiHelper
        {
            /// <summary>
            /// Returns the activated model's id, or 0 when no FEDataModel instance exists; nothing
            /// is created here.
            /// </summary>
            public static int GetCurrentYieldingEvaluationIDAndAssure() => FEDataModel.Instance?.ModelId.Value ?? 0;
        }

        private static class ProgressBar
        {
            /// <summary>
            /// This form passes no message, unlike ShowBusyIndicator.
            /// </summary>
            public static void InitProgressbar(IProgressbar progress, Action doWork, Action doCancel, Action continueWith) => progress.SetIndeterminateProgress(doWork, doCancel, continueWith);
        }

        private static class SuppressChangeController
        {
            /// <summary>
            /// Static, so one flag is shared by every instance. It stays set until
            /// SetSuppressChange(false) is called.
            /// </summary>
            public static bool IsSuppressed { get; private set; }
            public static void SetSuppressChange(bool suppress) => IsSuppressed = suppress;
        }

        /// <summary>The solution of the activated model, and the folder its results lie in.</summary>
        private class CurrentSolutionAccessor
        {
            /// <summary>
            /// Each call gives a new accessor. It holds no fields, so any instance reads the same
            /// live values.
            /// </summary>
            public static CurrentSolutionAccessor GetInstance() => new CurrentSolutionAccessor();
            public static SolutionDataModel GetCurrentSolutionModel()
            {
                FEDataModel model = FEDataModel.Instance;
                // Null when no model is activated or no solution model carries its id. With
                // several matches, the first in the list wins.
                return model == null ? null : CurrentRoot.SolutionModel.SolutionDataModels.FirstOrDefault(s => s.ModelID == model.ModelId.Value);
            }
            public string ResultDirectoryPath => FEDataModel.Instance?.GetDataModelFolder();
        }

        /// <summary>The model's x range the solver results (.xdb) span, as the engine reads it.</summary>
        private static class XDBMinMaxAccessor
        {
            /// <summary>
            /// Static fields shared by every screen. They stay 0 until FetchMinMaxValuesFromXDB
            /// fills them, and then keep the last range read.
            /// </summary>
            public static double XMin, XMax;
            /// <summary>
            /// A new DataAccess is made for each fetch, and the engine writes both bounds through
            /// the ref arguments.
            /// </summary>
            public static void FetchMinMaxValuesFromXDB() => new DataAccess().GetModelXRange(ref XMin, ref XMax);
        }

        private static class CaseXDBAccessor
        {
            /// <summary>
            /// Each returns a cached bound whatever solution is passed: X and GlobalX give XMin,
            /// and Y and GlobalY give XMax. FetchMinMaxValuesFromXDB must run first, or all four
            /// read 0.
            /// </summary>
            public static double GetMinMaxValue(SolutionDataModel solution) => XDBMinMaxAccessor.XMin;
            public static double GetMinMaxValueY(SolutionDataModel solution) => XDBMinMaxAccessor.XMax;
            public static double GetMinMaxValueGlobalX(SolutionDataModel solution) => XDBMinMaxAccessor.XMin;
            public static double GetMinMaxValueGlobalY(SolutionDataModel solution) => XDBMinMaxAccessor.XMax;
        }

        private static class CurrentProjectDataProvider
        {
            public static FEDataModel GetCurrentProject() => FEDataModel.Instance;
        }

        private class ProjectContext
        {
            /// <summary>
            /// Like the other accessors here, each access builds a new object over the live
            /// singletons, so nothing is cached between reads.
            /// </summary>
            public static ProjectContext GetCurrent() => new ProjectContext();
            public ModelComponent Model => ModelComponentEntity.GetInstance().SelectedModel;
        }

        private class DataModelContext
        {
            public static DataModelContext Current => new DataModelContext();
            public string DataModelName => FEDataModel.Instance?.ModelName.Value;
        }

        private static class AppDataModel
        {
            public static string ReportDirectory => CurrentRoot.ProjectModel.ProjectFolder.Value;
        }

        /// <summary>The project's load cases and frames as the load case and range strings read them.</summary>
        private class AppData
        {
            public static AppData Instance => new AppData();
            public LoadCaseControlModel LoadCaseControl => CaseData.GetCaseData.LoadCaseControlModel;
            /// <summary>
            /// Returns every load case the root gives, copied into a new list, whatever the two
            /// flags are.
            /// </summary>
            public List<LoadCase> GetAllLoadCasesForYieldingEvaluation(bool showProposed, bool showStage2Proposed) => CurrentRoot.GetLoadCases().ToList();
            /// <summary>
            /// Both return this same object, so AppData.Instance.MainAssembly.LoadCaseControl
            /// reaches the same members as AppData.Instance.LoadCaseControl.
            /// </summary>
            public AppData MainAssembly => this;
            public AppData MainAssemblyEntity => this;
            /// <summary>
            /// Name is the frame number as text; frame 12 gives Id 12 and Name "12". The sequence
            /// is lazy and reads the root again on every enumeration.
            /// </summary>
            public IEnumerable<Frame> Frames => CurrentRoot.FrameLocations.Select(f => new Frame { Id = f.FrameNumber.Value, Name = f.FrameNumber.Value.ToString() });

            public class Frame
            {
                public int Id { get; set; }
                public string Name { get; set; }
            }
        }

        /// <summary>The frames of the project with their x locations, and the project's id.</summary>
        private class StrengthAssessmentContext
        {
            public static StrengthAssessmentContext Instance => new StrengthAssessmentContext();
            /// <summary>
            /// ToList runs on each read, so every access gets a new list reflecting the root's
            /// frames at that moment.
            /// </summary>
            public IEnumerable<FrameAt> FrameLocations => CurrentRoot.FrameLocations.Select(f => new FrameAt { XLocation = new DataAttribute<double>(f.XLocation), Frame = f.FrameNumber }).ToList();
            /// <summary>
            /// Reads 0 when no model is activated. A new attribute is built on each read, so
            /// setting its Value is not kept.
            /// </summary>
            public DataAttribute<int> ProjectId => new DataAttribute<int>(FEDataModel.Instance?.ModelId.Value ?? 0);
        }

        /// <summary>A frame's x location and number.</summary>
        private class FrameAt
        {
            public DataAttribute<double> XLocation;
            public DataAttribute<int> Frame;
        }

        /// <summary>Finds the screen's page: the view the main region shows, when it is one.</summary>
        private ViewFinder ViewFacade => new ViewFinder(this);

        private class ViewFinder
        {
            private readonly YieldingEvaluationViewModel m_viewModel;
            public ViewFinder(YieldingEvaluationViewModel viewModel) { m_viewModel = viewModel; }
            public ViewFinder Facade => this;
            /// <summary>
            /// Returns the main region's current view only when it is a T, and otherwise null; the
            /// region name is not consulted.
            /// </summary>
            public IView GetView<T>(string regionName) => m_viewModel.GetCurrentViewInMainRegion() is T page ? (IView)page : null;
        }

        private static class RegionMapping
        {
            /// <summary>
            /// An identity mapping: the view type is the region name itself.
            /// </summary>
            public static string GetViewType(string regionName) => regionName;
        }
    }
}
