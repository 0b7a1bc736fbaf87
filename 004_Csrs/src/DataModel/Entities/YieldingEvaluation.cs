/*
 * Keeps one yielding evaluation's inputs and display settings as data attributes, together with
 * its result rows and its chosen load cases, and validates them. The constructor registers each
 * attribute with ValidateData under a property name and then sets the defaults. Validating a key
 * goes through ValidateObject: it uses a YieldingValidations validator, creating one if none is
 * set, and turns any answer other than empty or "N0000" into a critical error tagged with ModelId.
 * RaiseErrorsManually sends a message the caller supplies down the same base path. The last region
 * repeats these members under further names that forward to the same attribute objects, so a read
 * or write through any of the names reaches the same value.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Collections.ObjectModel;
using Csrs.Common.Base;
using Csrs.Common;
using System.ComponentModel;using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Interfaces;
using Csrs.DataModelEntities.Model.Stage2Model.StrengthAssessmentModel.Validations;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Every input is a DataAttribute registered by name, so the string given at registration, not
    /// the C# property name, is the key that validation, GetItem and the dependent group use.
    /// </summary>
    public class YieldingEvaluation : BaseItem
    {
        #region Constructors
        /// <summary>The fillet ends the evaluation is made for, and the range shown (its display range), as the batch re-run sets them.</summary>
        public string Fillet { get; set; }

        /// <summary>
        /// Marked JsonIgnore, so the range is saved only through DisplayAssessmentRange. A null
        /// Nvalue reads as DisplayRange.Default, and a write goes to the same attribute, so both
        /// names always agree.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Csrs.Common.CommonEntities.Enumeration.DisplayRange YieldSelected
        {
            get { return DisplayAssessmentRange.Nvalue ?? Csrs.Common.CommonEntities.Enumeration.DisplayRange.Default; }
            set { DisplayAssessmentRange.Nvalue = value; }
        }

        /// <summary>
        /// Each attribute has to be registered before anything sets its Value. The defaults further
        /// down depend on that order and would fail if they ran first.
        /// </summary>
        public YieldingEvaluation()
        {
           
                // The LoadCase objects chosen for the run. This is a different collection from
                // m_selectedLoadCases, which holds only integer IDs; the two names differ only in
                // letter case.
                m_SelectedLoadCases = new ObservableCollection<LoadCase>();
                m_ModelId = RegisterNewProperty<int>("ModelId", ValidateData, "Model Id", true);
                m_Component = RegisterNewProperty<int>("Component", ValidateData, "Component", true, null, EnumInputType.Interactive);
                m_DisplayAssessRange = RegisterNewProperty<int>("DisplayAssessRange", ValidateData, "Display Assessment Range", true, null, EnumInputType.Interactive);
                m_ReferenceCoodMethod = RegisterNewProperty<int>("ReferenceCoodMethod", ValidateData, "Reference Coordinate Method", true, null, EnumInputType.Interactive);
                m_StartFrameNumber = RegisterNewProperty<Nullable<int>>("StartFrameNumber", ValidateData, "Start Frame Number", true, null, EnumInputType.Interactive);
                m_EndFrameNumber = RegisterNewProperty<Nullable<int>>("EndFrameNumber", ValidateData, "End Frame Number", true, null, EnumInputType.Interactive);
                m_LoadCaseId = RegisterNewProperty<string>("LoadCaseId", ValidateData, "LoadCase Id", true, null, EnumInputType.Interactive);
                // The node range is registered with false where most inputs pass true. Like the
                // other range inputs, it still belongs to the dependent group in
                // AddDependentValidations.
                m_StartNode = RegisterNewProperty<Nullable<int>>("StartNode", ValidateData, "From Node", false, null, EnumInputType.Interactive);
                m_EndNode = RegisterNewProperty<Nullable<int>>("EndNode", ValidateData, "To Node", false, null, EnumInputType.Interactive);
                m_StartXLocation = RegisterNewProperty<Nullable<double>>("StartXLocation", ValidateData, "Start X-Location", true, null, EnumInputType.Interactive);
                m_EndXLocation = RegisterNewProperty<Nullable<double>>("EndXLocation", ValidateData, "End X-Location", true, null, EnumInputType.Interactive);
                // Registered as "ShearCorrectionFactor" but exposed as IsShearCorrection, so
                // validation and errors for it have to use the registered name.
                m_IsShearCorrection = RegisterNewProperty<bool>("ShearCorrectionFactor", ValidateData, "ShearCorrectionFactor", true, null, EnumInputType.Interactive); 
                m_GlobalAxis = RegisterNewProperty<int>("GlobalAxis", ValidateData, "Global Axis", true, null, EnumInputType.Interactive);
                // Starts as an empty list, so SelectedLoadCasesIDs can be read without a null
                // check.
                m_selectedLoadCases = new List<int>();
                m_viewOptionsType = RegisterNewProperty<YieldingViewOptions>("ViewOption", ValidateData, "View Option");
                m_enumExportOptions = RegisterNewProperty<ExportOption>("ExportOption", ValidateData, "Export Option");
                m_showWorstLCID = RegisterNewProperty<bool>("ShowWorstLCID", ValidateData, "Show Worst Load Case ID");
                m_showLabels = RegisterNewProperty<bool>("ShowLabels", ValidateData, "Show Labels");
                m_showPanels = RegisterNewProperty<bool>("ShowPanels", ValidateData, "Show Panels");
                m_showPanelDirection = RegisterNewProperty<bool>("ShowPanelDirection", ValidateData, "Show Panel Direction");
                // The nullable counterpart of the int DisplayAssessRange. The two are separate
                // attributes, and setting one does not change the other.
                m_enumDisplayAssessRange = RegisterNewNullProperty<DisplayRange>("DisplayAssessmentRange", ValidateData, "DisplayAssessment Range");
                m_dThresholdValue = RegisterNewProperty<double>("ThresholdValue", ValidateData, "Threshold Nor. Yield Utilisation Factor", true);


                // Defaults: results start on Stress1Dominant and export starts at None.
                m_viewOptionsType.Value = YieldingViewOptions.Stress1Dominant;
                m_enumExportOptions.Value = Csrs.Common.CommonEntities.Enumeration.ExportOption.None;

                //Fatigue for Assessment
                m_FatigueFactor = RegisterNewProperty<EnumApplicability>("FatigueFactor", ValidateData, "FatigueFactor", false, null, EnumInputType.Interactive);
                m_WeldAdjElements = RegisterNewProperty<EnumYesNo>("WeldAdjElements", ValidateData, "WeldAdjElements", false);
                //Inital Fatigue for Assessment & CFF
                m_WeldAdjElements.Value = EnumYesNo.Yes;
                // Fatigue starts as NotConsidered, and WeldAdjElements was set to Yes just above.
                m_FatigueFactor.Value = Csrs.Common.CommonEntities.Enumeration.EnumApplicability.NotConsidered;


                //Yielding switch to weld for fatigue
                m_isWeldCategoryApplied = false;

        }
        #endregion

        #region Properties

        /// <summary>
        /// A plain field, not a registered attribute. IsYieldingChecked reads and writes this same
        /// value.
        /// </summary>
        public bool IsYieldingDone
        {
            get { return this.m_isYieldingDone; }
            set { this.m_isYieldingDone = value; }
        }
        public DataAttribute<int> ModelId
        {
            get { return this.m_ModelId; }
            set { this.m_ModelId = value; }
        }
        public DataAttribute<int> Component
        {
            get { return this.m_Component; }
            set { this.m_Component = value; }
        }
        public DataAttribute<int> GlobalAxis
        {
            get { return this.m_GlobalAxis; }
            set { this.m_GlobalAxis = value; }
        }
        /// <summary>
        /// Integer setting of the range. DisplayRangeSettingIndex reads its Value, while the enum
        /// range is held in DisplayAssessmentRange.
        /// </summary>
        public DataAttribute<int> DisplayAssessRange
        {
            get { return m_DisplayAssessRange; }
            set { this.m_DisplayAssessRange = value; }
        }
        /// <summary>
        /// Registered under "DisplayAssessmentRange", the same string as C_PN_DISPLAYTYPE.
        /// YieldSelected, DisplayType, DisplayRange, YEDisplayRange and GridBehaviorX all read this
        /// one attribute.
        /// </summary>
        public NDataAttribute<DisplayRange> DisplayAssessmentRange
        {
            get { return m_enumDisplayAssessRange;}
            set { this.m_enumDisplayAssessRange = value; }
        }

        public DataAttribute<ExportOption> ExportOption
        {
            get { return m_enumExportOptions; }
            set { m_enumExportOptions = value; }
        }

        public DataAttribute<bool> IsShearCorrection
        {
            get { return this.m_IsShearCorrection; }
            set { m_IsShearCorrection = value; }
        }
        
     
        public DataAttribute<int> ReferenceCoodMethod
        {
            get { return this.m_ReferenceCoodMethod; }
            set { this.m_ReferenceCoodMethod = value; }
        }
        public DataAttribute<Nullable<int>> StartFrameNumber
        {
            get { return this.m_StartFrameNumber; }
            set { this.m_StartFrameNumber = value; }
        }
        public DataAttribute<Nullable<int>> EndFrameNumber
        {
            get { return this.m_EndFrameNumber; }
            set { this.m_EndFrameNumber = value; }
        }
        
        public DataAttribute<string> LoadCaseId
        {
            get { return this.m_LoadCaseId; }
            set { this.m_LoadCaseId = value; }
        }
        public DataAttribute<Nullable<int>> StartNode
        {
            get { return this.m_StartNode; }
            set { this.m_StartNode = value; }
        }
        public DataAttribute<Nullable<int>> EndNode
        {
            get { return this.m_EndNode; }
            set { this.m_EndNode = value; }
        }
        public DataAttribute<Nullable<double>> StartXLocation
        {
            get { return this.m_StartXLocation; }
            set { this.m_StartXLocation = value; }
        }
        public DataAttribute<Nullable<double>> EndXLocation
        {
            get { return this.m_EndXLocation; }
            set { this.m_EndXLocation = value; }
        }



        /// <summary>
        /// The constructor does not create this collection, so it is null until a collection is
        /// assigned. The setter also passes the new collection to SetParent, which the
        /// YieldingOutputs setter does not do.
        /// </summary>
        public ObservableCollection<AverageSet> AverageSets
        {
            get { return this.m_AverageSets; }
            set
            {
                this.m_AverageSets = value;
                SetParent(value);
            }
        }

        #endregion

        #region Collection

        #region Output
        /// <summary>
        /// The result rows, one YieldingEvaluationOutput for each element and load case. This
        /// collection is also null until assigned.
        /// </summary>
        public ObservableCollection<YieldingEvaluationOutput> YieldingOutputs
        {
            get { return this.m_YieldingOutputs; }
            set { this.m_YieldingOutputs = value; }
        }
        #endregion

        #region LoadCases
        public ObservableCollection<LoadCase> SelectedLoadCases
        {

            get { return m_SelectedLoadCases; }
            set { m_SelectedLoadCases = value; }
        }
        /// <summary>
        /// IDs only. LoadCasesList writes through to this list and turns a null into a new empty
        /// list, but this setter stores a null as given.
        /// </summary>
        public List<int> SelectedLoadCasesIDs
        {
            get { return this.m_selectedLoadCases; }
            set { this.m_selectedLoadCases = value; }
        }

        #endregion
        #region View
        public DataAttribute<YieldingViewOptions> ViewOptionType
        {
            get { return this.m_viewOptionsType; }
            set { m_viewOptionsType = value; }
        }
        #endregion

        #region WorstLCID
        public DataAttribute<bool> ShowWorstLCID
        {
            get { return this.m_showWorstLCID; }
            set { this.m_showWorstLCID = value; }
        }
        #endregion

        #region Labels Viewing in Post-Processing Visualization

        /// <summary>
        /// Registered under "ShowLabels", so error and validation keys use that spelling rather
        /// than the property's name.
        /// </summary>
        public DataAttribute<bool> ShowLables
        {
            get { return this.m_showLabels; }
            set { this.m_showLabels = value; }
        }
        #endregion

        #region Panel Viewing in Post-Processing Visualization

        public DataAttribute<bool> ShowPanels
        {
            get { return this.m_showPanels; }
            set { this.m_showPanels = value; }
        }
        public DataAttribute<bool> ShowPanelDirection
        {
            get { return this.m_showPanelDirection; }
            set { this.m_showPanelDirection = value; }
        }
        #endregion
        #endregion

        /// <summary>
        /// ModelId is created in the constructor, so the usual result is its value as text: ModelId
        /// 12 gives "12". The base ID is used only after ModelId itself has been set to null.
        /// </summary>
        public override string UniqueID
        {
            get
            {
                if (this.ModelId != null)
                {
                    return this.ModelId.Value.ToString();
                }
                else
                {
                    return base.UniqueID;
                }
            }
        }

        /// <summary>
        /// The normalised yield utilisation threshold. PercentageFactor reads the same Value.
        /// </summary>
        public DataAttribute<double> ThresholdValue
        {
            get { return m_dThresholdValue; }
            set { m_dThresholdValue = value; }
        }

        public DataAttribute<EnumYesNo> WeldAdjElements
        {
            get { return this.m_WeldAdjElements; }
            // Replacing the whole attribute object raises "WeldAdjElements", so bound views pick
            // up the new instance; the plain setters above raise nothing.
            set { this.m_WeldAdjElements = value; Notify("WeldAdjElements"); }
        }

        public DataAttribute<EnumApplicability> FatigueFactor
        {
            get { return this.m_FatigueFactor; }
            set { this.m_FatigueFactor = value; Notify("FatigueFactor"); }
        }

        public bool IsWeldCategoryApplied { get => m_isWeldCategoryApplied; set => m_isWeldCategoryApplied = value; }

        #region Display and calculator limits (YieldingValidations)
        /// <summary>
        /// Each constant is the name of a member of this class; C_PN_DISPLAYTYPE is the name
        /// DisplayAssessmentRange is registered under. Renaming one of those members means changing
        /// its constant to match.
        /// </summary>
        public const string C_PN_SELECTED = "SelectedCalculator";
        public const string C_PN_LIMITNOM = "LimitNom";
        public const string C_PN_LIMITDISP = "LimitDisp";
        public const string C_PN_BLUEDISPLAYSTART = "BlueDisplayStart";
        public const string C_PN_DCRUSERINPUT = "DCRUserInput";
        public const string C_PN_GREENDCRUSERINPUT = "GreenDCRUserInput";
        public const string C_PN_DISPLAYTYPE = "DisplayAssessmentRange";
        public const string C_PN_YIELDINGCALCULATORTYPE = "YieldingCalculatorType";

        /// <summary>
        /// Returns the raw nullable range. Unlike YieldSelected, it gives null instead of Default
        /// when nothing is set.
        /// </summary>
        public DisplayRange? DisplayType
        {
            get { return m_enumDisplayAssessRange.Nvalue; }
        }
        /// <summary>
        /// This property and the limit values below it are plain auto-properties. They are not
        /// registered attributes, so ValidateData is not attached to them.
        /// </summary>
        public int YieldingCalculatorType { get; set; }
        public int SelectedCalculator { get; set; }
        public double LimitNom { get; set; }
        public double LimitDisp { get; set; }
        public double BlueDisplayStart { get; set; }
        public double DCRUserInput { get; set; }
        public double GreenDCRUserInput { get; set; }
        #endregion

        #region Variables


        private List<int> m_selectedLoadCases;
        
		private DataAttribute<YieldingViewOptions> m_viewOptionsType;
        private DataAttribute<bool> m_showWorstLCID;
        private DataAttribute<bool> m_showLabels;
        private DataAttribute<bool> m_showPanels;
        private DataAttribute<bool> m_showPanelDirection;
        private DataAttribute<double> m_dThresholdValue;
        private DataAttribute<ExportOption> m_enumExportOptions;
        private bool m_isYieldingDone;
        private DataAttribute<int> m_ModelId;
        private DataAttribute<int> m_Component;
        private DataAttribute<int> m_GlobalAxis;
        private DataAttribute<int> m_DisplayAssessRange;
        private NDataAttribute<DisplayRange> m_enumDisplayAssessRange;
        private DataAttribute<bool> m_IsShearCorrection;
        private DataAttribute<int> m_ReferenceCoodMethod;
        private DataAttribute<Nullable<int>> m_StartFrameNumber;
        private DataAttribute<Nullable<int>> m_EndFrameNumber;
        private DataAttribute<string> m_LoadCaseId;
        private DataAttribute<Nullable<int>> m_StartNode;
        private DataAttribute<Nullable<int>> m_EndNode;
        private DataAttribute<Nullable<double>> m_StartXLocation;
        private DataAttribute<Nullable<double>> m_EndXLocation;
        
        private ObservableCollection<AverageSet> m_AverageSets;
        
        private ObservableCollection<YieldingEvaluationOutput> m_YieldingOutputs;
        private ObservableCollection<LoadCase> m_SelectedLoadCases;
		private DataAttribute<EnumYesNo> m_WeldAdjElements;
        //Fatigue for Assessment
        private DataAttribute<EnumApplicability> m_FatigueFactor;

        //Yielding switch to weld for fatigue
        private bool m_isWeldCategoryApplied;

        #endregion

        #region IBaseData Methods
        /// <summary>
        /// Carries out Entity validation.
        /// </summary>
        /// <param name="key">Property Id.</param>
        /// <param name="ErrorInfo">Validation Error</param>
        /// <returns>true if Success, else false</returns>
        protected override bool ValidateObject(string key, Csrs.Common.Validation.CsrsValidationError ErrorInfo)
        {
            // Keeps any validator already set and creates a YieldingValidations bound to this
            // evaluation only when Validator is null.
            RegisterValidator(this.Validator ?? new YieldingValidations(this));
            // If Validator is still null after registration, discName is null and no error object
            // is built for this key.
            string discName = this.Validator?.Validate(key);

            IDataAttribute attr = null;
            // Either an empty result or "N0000" means no error, and the comparison ignores case,
            // so "n0000" passes too.
            if (!string.IsNullOrEmpty(discName) && string.Compare(discName, "N0000", true) != 0)
            {
                attr = this.GetItem(key);
                // A key with no registered attribute gets an empty display name. The source is the
                // runtime type name, and ModelId.Value ties the error to this evaluation.
                ErrorInfo = new CsrsValidationError(key, attr != null ? attr.DisplayName : string.Empty,
                                         discName,
                                         string.Format(@"{0}", this.GetType().Name),
                                         true,
                                         EnumErrorType.Error,
                                         EnumErrorCategory.Critical,
                                         null, null, this.ModelId.Value);
            }

            // The base runs on every call, with a built error or with none, so whatever the base
            // does for a key also happens when the check passes.
            return base.ValidateObject(key, ErrorInfo);
        }

        /// <summary>
        /// Declared with new, so a call made through a BaseItem reference runs the base version,
        /// not this one. AddErrors, SetError and the Error indexer all reach this version.
        /// </summary>
        public new void RaiseErrorsManually(string key, string strErrMsg)
        {
            CsrsValidationError ErrorInfo = null;
            IDataAttribute attr = null;
            // An empty key does nothing at all. An empty message still calls base.ValidateObject
            // for the key, but with no error object.
            if (!string.IsNullOrEmpty(key))
            {
                if (!string.IsNullOrEmpty(strErrMsg))
                {
                    attr = this.GetItem(key);
                    ErrorInfo = new CsrsValidationError(key, attr != null ? attr.DisplayName : string.Empty,
                                                            strErrMsg,
                                                             string.Format(@"{0}", this.GetType().Name),
                                                             true,
                                                             EnumErrorType.Error,
                                                            EnumErrorCategory.Critical,
                                                            null, null, this.ModelId.Value);
                }

                base.ValidateObject(key, ErrorInfo);
            }
        }

        protected override void AddDependentValidations()
        {
            // The six range inputs, from and to for frames, X-locations and nodes, form one group.
            // The strings must match the names used at registration.
            AddGroupOfDependents(new string[] { "StartFrameNumber", "EndFrameNumber", "StartXLocation", "EndXLocation", "StartNode", "EndNode" });
        }
        #endregion

        #region The yielding screen's names
        // The yielding view model reads the evaluation under these names: each one is one of the
        // attributes above, or a setting of the screen the evaluation keeps.
        public int YieldingEvaluationID { get; set; }
        /// <summary>
        /// Returns this same instance, so a caller that holds the evaluation under another type can
        /// get back the entity.
        /// </summary>
        public YieldingEvaluation Unwrap() => this;
        public string GetPropertyName(IDataAttribute attribute) => attribute.PropertyName;
        /// <summary>
        /// Both AddErrors and SetError forward to RaiseErrorsManually, so they behave the same,
        /// including on an empty key or message.
        /// </summary>
        public void AddErrors(string key, string message) => RaiseErrorsManually(key, message);
        public void SetError(string key, string message) => RaiseErrorsManually(key, message);
        public void ClearErrors() => ClearValidationErrors();
        public void SetValidationType(bool raiseNow) => EnableValidationAndRaiseErrors(raiseNow);
        /// <summary>Errors set by property name (e.g. the rotated axis' start node).</summary>
        public ErrorsByName Error => new ErrorsByName(this);
        /// <summary>
        /// AdjacentToWeld and YieldingTestGrid both return the WeldAdjElements attribute, so
        /// setting either one sets both.
        /// </summary>
        public DataAttribute<EnumYesNo> AdjacentToWeld => WeldAdjElements;
        public DataAttribute<EnumYesNo> YieldingTestGrid => WeldAdjElements;
        /// <summary>
        /// Both names return the FatigueFactor attribute.
        /// </summary>
        public DataAttribute<EnumApplicability> FatigeFactorApplicable => FatigueFactor;
        public DataAttribute<EnumApplicability> EnumApplicability => FatigueFactor;
        public ObservableCollection<AverageSet> AverageSet => AverageSets;
        public ObservableCollection<AverageSet> SelectedAverageSets => AverageSets;
        /// <summary>
        /// Reads the Value, not the attribute, so the caller gets a copy of the int and cannot
        /// write back through it.
        /// </summary>
        public int ComponentIndex => Component.Value;
        public DataAttribute<int> YEComponent => Component;
        public DataAttribute<int> YEGlobalAxis => GlobalAxis;
        /// <summary>
        /// YERefCood, GridSectionX and YieldingPreconditions all stand for ReferenceCoodMethod. The
        /// last of these returns only its int value.
        /// </summary>
        public DataAttribute<int> YERefCood => ReferenceCoodMethod;
        public DataAttribute<int> GridSectionX => ReferenceCoodMethod;
        public int YieldingPreconditions => ReferenceCoodMethod.Value;
        public NDataAttribute<DisplayRange> YEDisplayRange => DisplayAssessmentRange;
        public NDataAttribute<DisplayRange> GridBehaviorX => DisplayAssessmentRange;
        /// <summary>
        /// The setter writes Nvalue directly, just as YieldSelected does, and the getter is
        /// DisplayType, so a null is returned as null.
        /// </summary>
        public DisplayRange? DisplayRange { get => DisplayType; set => m_enumDisplayAssessRange.Nvalue = value; }
        public int DisplayRangeSettingIndex => DisplayAssessRange.Value;
        public DataAttribute<ExportOption> YEExportOption => ExportOption;
        public DataAttribute<YieldingViewOptions> YEResultsDisplayedOn => ViewOptionType;
        public YieldingViewOptions ViewOptions => ViewOptionType.Value;
        /// <summary>
        /// ShearCorrection and IsShearStressApplied both read IsShearCorrection.Value at the time
        /// they are called.
        /// </summary>
        public bool ShearCorrection => IsShearCorrection.Value;
        public bool IsShearStressApplied => IsShearCorrection.Value;
        /// <summary>
        /// StartNodeNumber and NodeNo1 return StartNode; EndNodeNumber and NodeNo2 return EndNode.
        /// </summary>
        public DataAttribute<Nullable<int>> StartNodeNumber => StartNode;
        public DataAttribute<Nullable<int>> EndNodeNumber => EndNode;
        public DataAttribute<Nullable<int>> NodeNo1 => StartNode;
        public DataAttribute<Nullable<int>> NodeNo2 => EndNode;
        /// <summary>
        /// FrElementStart and FrElementEnd return the frame attributes. FromFrame and ToFrame
        /// return their nullable values.
        /// </summary>
        public DataAttribute<Nullable<int>> FrElementStart => StartFrameNumber;
        public DataAttribute<Nullable<int>> FrElementEnd => EndFrameNumber;
        public int? FromFrame => StartFrameNumber.Value;
        public int? ToFrame => EndFrameNumber.Value;
        /// <summary>
        /// Four attribute names and two nullable value names all lead back to StartXLocation and
        /// EndXLocation.
        /// </summary>
        public DataAttribute<Nullable<double>> StartX => StartXLocation;
        public DataAttribute<Nullable<double>> EndX => EndXLocation;
        public DataAttribute<Nullable<double>> XCordinatesStart => StartXLocation;
        public DataAttribute<Nullable<double>> XCordinatesEnd => EndXLocation;
        public double? FromXCoordinate => StartXLocation.Value;
        public double? ToXCoordinate => EndXLocation.Value;
        /// <summary>
        /// These six names all read LoadCaseId. A write through any of the three attribute names is
        /// seen by every one of the others.
        /// </summary>
        public DataAttribute<string> YELoadCase => LoadCaseId;
        public DataAttribute<string> LoadCaseName => LoadCaseId;
        public DataAttribute<string> SelectedLoadCase => LoadCaseId;
        public string SelectedLoadCaseId => LoadCaseId.Value;
        public string IncludedLoadCaseRange => LoadCaseId.Value;
        public string WorstLoadCaseChosenId => LoadCaseId.Value;
        /// <summary>
        /// JsonIgnore on these list aliases keeps the same IDs and load cases from being written
        /// out a second time under other names.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<int> SelectedLoadCaseIds => SelectedLoadCasesIDs;
        [Newtonsoft.Json.JsonIgnore]
        public List<int> LoadCasesList { get => SelectedLoadCasesIDs; set => SelectedLoadCasesIDs = value ?? new List<int>(); }
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<LoadCase> LoadCases => SelectedLoadCases;
        public bool IsYieldingChecked { get => IsYieldingDone; set => IsYieldingDone = value; }
        /// <summary>The component and threshold the results are read with, and the groups they are read for.</summary>
        public int SelectedValue => Component.Value;
        public double PercentageFactor => ThresholdValue.Value;
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        public List<int> GroupIds { get; set; } = new List<int>();
        /// <summary>
        /// The settings from here down are plain properties with no validation attached. The
        /// object-typed ones take whatever the screen gives them.
        /// </summary>
        public bool BuckledGlobalAxis { get; set; }
        public bool BifGlobalAxis { get; set; }
        public int? GlobalAxisStartNode { get; set; }
        public int? GlobalAxisEndNode { get; set; }
        public int RootLocalAxis { get; set; }
        public object TriadOrientation { get; set; }
        public object SelectedComboBoxPanelDirection { get; set; }
        public object SelectedComponent { get; set; }
        public object SelectedConditionsSet { get; set; }
        /// <summary>
        /// Starts with a new CriterionSet, so IsNormCriterionModified can be read at once and is
        /// false.
        /// </summary>
        public CriterionSet SelectedCriterionSet { get; set; } = new CriterionSet();
        public object SelectedLimitState { get; set; }
        public object YieldingPerformance { get; set; }
        public int SelectedGrade { get; set; }
        public bool IsRoundResults { get; set; }
        public int RoundingResultsDP { get; set; }
        public bool ShowWorstOfPanels { get; set; }
        public bool ShowWorstOfLoadCases { get; set; }
        public WorstLoadingConditionType WorstLoadingCondition { get; set; }
        public Csrs.Common.CommonEntities.ModelType ModelType { get; set; }
        public bool IsEdited { get; set; }
        public bool Result_Changed { get; set; }
        /// <summary>
        /// Starts at No and can be changed only through SetResultStatus.
        /// </summary>
        public EnumYesNo ResultStatus { get; private set; } = EnumYesNo.No;
        public void SetResultStatus(EnumYesNo status) => ResultStatus = status;
        /// <summary>
        /// Starts at the enum's default value until SetApplicabilityStatus is called.
        /// </summary>
        public EnumApplicability ApplicabilityStatus { get; private set; }
        public void SetApplicabilityStatus(EnumApplicability status) => ApplicabilityStatus = status;
        /// <summary>
        /// Built directly with new rather than through RegisterNewProperty, so ValidateData is not
        /// attached to it. It is get-only, so its instance is fixed for the evaluation's lifetime.
        /// </summary>
        public DataAttribute<double> YieldSurfaceValue { get; } = new DataAttribute<double>();
        /// <summary>
        /// These three get-only options are created once, and each one starts unchecked.
        /// </summary>
        public CheckOption ShowTerms { get; } = new CheckOption();
        public CheckOption PositiveMoment { get; } = new CheckOption();
        public CheckOption NegativeMoment { get; } = new CheckOption();

        /// <summary>An option of the yielding plot that is checked or not.</summary>
        public class CheckOption { public bool IsChecked { get; set; } }

        /// <summary>The criterion set chosen: whether its normalised criterion was changed.</summary>
        public class CriterionSet { public bool IsNormCriterionModified { get; set; } }

        /// <summary>The evaluation's errors set by property name.</summary>
        public class ErrorsByName
        {
            /// <summary>
            /// The evaluation that errors written through the indexer are raised on.
            /// </summary>
            private readonly YieldingEvaluation m_owner;
            public ErrorsByName(YieldingEvaluation owner) { m_owner = owner; }
            /// <summary>
            /// Set-only: writing Error["StartNode"] = message raises that message for the key
            /// "StartNode", and an empty message raises none.
            /// </summary>
            public string this[string propertyName] { set => m_owner.RaiseErrorsManually(propertyName, value); }
        }
        #endregion
    }
}
