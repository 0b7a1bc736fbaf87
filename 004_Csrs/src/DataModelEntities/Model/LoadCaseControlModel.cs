/*
 * Holds the load case control state of one model: registered data attributes for the analysis
 * type, the manual loading choices, the mid cargo hold and the four nullable Mblk values, plus
 * observable collections of load patterns and load cases for strength and fatigue. The static
 * GetLDCSUIModel finds the instance whose ModelId matches the application's current model. Many
 * read-only properties return the same LoadCases or FatigueLoadCases collection under the names
 * other screens bind to. The constructor registers the attributes before it adds mandatory rules
 * on the Mblk values, and ValidateObject checks the Mblk values that BCManualLoading selects.
 * ValidateLoadPatterns and ValidateLoadCases clear old errors, log new ones through LogError and
 * return true when they find an error; ValidateLoadCases takes its failing cases from
 * GetErrorLoadCases.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Csrs.Interfaces;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.Common.StructuralObjects;
using  Csrs.DataModel.Entities;
using Csrs.Common;



namespace Csrs.DataModelEntities.Model
{
    public partial class LoadCaseControlModel : BaseItem
    {
        #region Member variables

        /// <summary>
        /// Each attribute field is replaced in RegisterProperties, so the default here only lasts
        /// until the constructor runs.
        /// </summary>
        private DataAttribute<int> m_ModelId = default(DataAttribute<int>);
        private DataAttribute<LDCSAnalysisType> m_AnalysisType = default(DataAttribute<LDCSAnalysisType>);
        private DataAttribute<BCLoadingManual> m_BCManualLoading = default(DataAttribute<BCLoadingManual>);
        private DataAttribute<OTLoadingManual> m_OTManualLoading = default(DataAttribute<OTLoadingManual>);
        private DataAttribute<int> m_MidCargoHoldID = default(DataAttribute<int>);
        private DataAttribute<string> m_MidCargoHoldIDStr = default(DataAttribute<string>);
        private DataAttribute<EnumRuleVersions> m_CurrentRuleVersion = default(DataAttribute<EnumRuleVersions>);
        private DataAttribute<string> m_MidCargoHoldType = default(DataAttribute<string>);
        /// <summary>
        /// The four Mblk values are registered as nullable, so "not entered" (no Nvalue) can be
        /// told apart from zero; ValidateBLKField reports these two cases with different messages.
        /// </summary>
        private NDataAttribute<double> m_MblkA_AFT = default(NDataAttribute<double>);
        private NDataAttribute<double> m_MblkA_MID = default(NDataAttribute<double>);
        private NDataAttribute<double> m_MblkF_MID = default(NDataAttribute<double>);
        private NDataAttribute<double> m_MblkF_FWD = default(NDataAttribute<double>);

        /// <summary>
        /// These initial collections are replaced in the constructor through the property setters,
        /// which also raise change notifications.
        /// </summary>
        private ObservableCollectionExtention<LoadPattern> m_LoadPatterns = new ObservableCollectionExtention<LoadPattern>();
        private ObservableCollectionExtention<LoadCase> m_LoadCases = new ObservableCollectionExtention<LoadCase>();
        /// <summary>
        /// The fatigue collections have no initializer; the constructor is what gives them an empty
        /// collection.
        /// </summary>
        private ObservableCollectionExtention<LoadPattern> m_FatigueLoadPatterns;
        private ObservableCollectionExtention<LoadCase> m_FatigueLoadCases;
        /// <summary>
        /// Starts at 1001, while MaxUserLoadPatternID is set to 0 in the constructor; this file
        /// only stores these counters and never changes them itself.
        /// </summary>
        private int m_MaxUserLoadCaseID = 1001;


        #endregion

        #region Member Variables For Other Operations and Manipulations


        /// <summary>
        /// Option lists of TaskItem for the analysis type and the two manual loading choices,
        /// exposed through the Lst properties below.
        /// </summary>
        private ObservableCollectionExtention<TaskItem> m_lstAnalysisType = new ObservableCollectionExtention<TaskItem>();
        private ObservableCollectionExtention<TaskItem> m_lstOTManualLoadingCondtn = new ObservableCollectionExtention<TaskItem>();
        private ObservableCollectionExtention<TaskItem> lstBCManualLoadingCondtn = new ObservableCollectionExtention<TaskItem>();


        private List<LoadCaseData> _lstPressureLoadCase = new List<LoadCaseData>();

        /// <summary>
        /// Keyed by rule version; the constructor creates it empty.
        /// </summary>
        public Dictionary<EnumRuleVersions, ObservableCollectionExtention<TaskItem>> OTManualLoadingCondtnsbyRuleVersion { get; set; }

        /// <summary>
        /// Created empty in the constructor; this file only stores it.
        /// </summary>
        public Dictionary<string, List<string>> TanksOverrideByUser { get; set; }

        public ObservableCollectionExtention<TaskItem> LstAnalysisType
        {

            get { return m_lstAnalysisType; }
            set
            {
                m_lstAnalysisType = value;
                NotifyPropertyChanged("LstAnalysisType");
            }
        }
        public ObservableCollectionExtention<TaskItem> lstOTManualLoadingCondtn
        {

            get { return m_lstOTManualLoadingCondtn; }
            set
            {
                m_lstOTManualLoadingCondtn = value;
                NotifyPropertyChanged("LstOTManualLoadingCondtn");
            }
        }
        public ObservableCollectionExtention<TaskItem> LstBCManualLoadingCondtn
        {

            get { return lstBCManualLoadingCondtn; }
            set
            {
                lstBCManualLoadingCondtn = value;
                NotifyPropertyChanged("LstBCManualLoadingCondtn");
                // The same change notification is raised a second time in a row.
                NotifyPropertyChanged("LstBCManualLoadingCondtn");

            }
        }

        /// <summary>
        /// Public fields created with the model; this file only creates them and does not use them
        /// further.
        /// </summary>
        public LDCSHelper LdcsHelper = new LDCSHelper();
        public LoadingCaseInput PrevLdcsInput = new LoadingCaseInput();
        public PatternFilter PFilter = new PatternFilter();


        private List<int> _lstMidTank = new List<int>();
        /// <summary>
        /// Maps a name to a number; it starts empty and this file only creates it.
        /// </summary>
        public Dictionary<string, double> SymbolMap = new Dictionary<string, double>();
        public List<string> LstHidePattern = new List<string>();

        #endregion

        #region Public Properties

        public DataAttribute<int> ModelId
        {
            get
            {
                return m_ModelId;
            }
            set
            {
                m_ModelId = value;
                NotifyPropertyChanged("ModelId");
            }
        }
        /// <summary>
        /// The load case control of the activated model (the one the screens work on), or null.
        /// </summary>
        public static LoadCaseControlModel GetLDCSUIModel()
        {
            Root root = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // The root itself may be missing (the ?. gives null), and FirstOrDefault returns null
            // when no stored model has the current ModelID, so callers must handle a null result.
            return root?.LDCSModel.LoadCaseControlDataModels?.FirstOrDefault(m => m.ModelId.Value == Csrs.Common.AppContext.Current.ModelID);
        }

        /// <summary>The hull girder loads screen's name of GetLDCSUIModel().</summary>
        public static LoadCaseControlModel Instance => GetLDCSUIModel();

        // The forms the hull girder loads screen writes (written from its calls): the load case
        // lists it plots (the cases, the hold cases for the load view), which analyses are chosen
        // (direct: across bulkheads, simplified: within), and whether a graph can be shown.
        [Newtonsoft.Json.JsonIgnore]
        public LoadCaseSelection LoadCollection { get; set; } = new LoadCaseSelection();
        [Newtonsoft.Json.JsonIgnore]
        public LoadCaseSelection HoldForLoadViewCheckList { get; set; } = new LoadCaseSelection();
        public bool IsDirectAnalysisSelected { get; set; }
        public bool IsSimplifiedAnalysisSelected { get; set; }
        public bool CanDisplayGraph { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadCase> SelectableLoadCases => LoadCases;
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadCase> DisplayLoadCases => LstLoadCases;

        /// <summary>The hull girder loads screen's forms: the id of the loading condition (the model's), its strength and fatigue load cases, and whether its combinations are calculated (it has load cases).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Id => ModelId.Value;
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadCase> StrengthLoadsData => LoadCases;
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadCase> FatigueLoadsData => FatigueLoadCases;
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadCase> LoadCaseLimit => LoadCases;
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadCase> LoadCaseFatigue => FatigueLoadCases;
        /// <summary>
        /// With LoadCases null the lifted comparison null &gt; 0 is false, so a missing list counts
        /// as not calculated.
        /// </summary>
        public bool IsLoadingCombinationCalculated() => LoadCases?.Count > 0;

        /// <summary>The hull girder targets screen's forms: the activated model's control, the cases of its analysis (local) and of the project (global), the case chosen.</summary>
        public static LoadCaseControlModel GetLoadCaseControlModel() => GetLDCSUIModel();
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadCase> AnalysisLoadCases => LoadCases;
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadCase> ProjectLoadCases => LstLoadCases;
        [Newtonsoft.Json.JsonIgnore]
        public int SelectedAnalysisLCSId => SelectedLoadCase;
        // The batch's hull girder targets' names: the load cases (each at its draught) and the selected one.
        [Newtonsoft.Json.JsonIgnore] public IEnumerable<LoadCase> Draft => AnalysisLoadCases;
        /// <summary>
        /// Builds a new attribute on every read from the int SelectedLoadCase; since the int is
        /// copied, changing the returned attribute does not change SelectedLoadCase.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<int> TPC => new DataAttribute<int>(SelectedLoadCase);

        /// <summary>Lets the load management screens know the load cases changed.</summary>
        public void RefreshLoadManagement() => NotifyPropertyChanged("LoadCases");

        public LDCSAnalysisType GetAnalysisType()
        {
            // Unwraps the registered attribute, so it gives the enum value rather than the
            // attribute wrapper.
            return AnalysisType.Value;
        }

        public DataAttribute<LDCSAnalysisType> AnalysisType
        {
            get
            {
                return m_AnalysisType;
            }

            set
            {
                m_AnalysisType = value;
                NotifyPropertyChanged("AnalysisType");
            }
        }

        public DataAttribute<BCLoadingManual> BCManualLoading
        {
            get
            {
                return m_BCManualLoading;
            }

            set
            {
                m_BCManualLoading = value;
                NotifyPropertyChanged("BCManualLoading");
            }
        }
        public DataAttribute<OTLoadingManual> OTManualLoading
        {
            get
            {
                return m_OTManualLoading;
            }

            set
            {
                m_OTManualLoading = value;
                NotifyPropertyChanged("OTManualLoading");
            }
        }

        public DataAttribute<int> MidCargoHoldID
        {
            get
            {
                return m_MidCargoHoldID;
            }

            // This setter stores the attribute without raising a change notification, unlike most
            // setters in this class.
            set
            {
                m_MidCargoHoldID = value;


            }
        }
        public DataAttribute<string> MidCargoHoldIDStr
        {
            get
            {
                return m_MidCargoHoldIDStr;
            }

            set
            {
                m_MidCargoHoldIDStr = value;
                NotifyPropertyChanged("MidCargoHoldIDStr");

            }
        }

        public DataAttribute<string> MidCargoHoldType
        {
            get
            {
                return m_MidCargoHoldType;
            }

            set
            {
                m_MidCargoHoldType = value;
            }
        }


        public NDataAttribute<double> MblkA_AFT
        {
            get
            {
                return m_MblkA_AFT;
            }

            set
            {
                m_MblkA_AFT = value;
                NotifyPropertyChanged("MblkA_AFT");
            }
        }

        public NDataAttribute<double> MblkA_MID
        {
            get
            {
                return m_MblkA_MID;
            }

            set
            {
                m_MblkA_MID = value;
                NotifyPropertyChanged("MblkA_MID");
            }
        }

        public NDataAttribute<double> MblkF_FWD
        {
            get
            {
                return m_MblkF_FWD;
            }

            set
            {
                m_MblkF_FWD = value;
                NotifyPropertyChanged("MblkF_FWD");
            }
        }

        public NDataAttribute<double> MblkF_MID
        {
            get
            {
                return m_MblkF_MID;
            }

            set
            {
                m_MblkF_MID = value;
                NotifyPropertyChanged("MblkF_MID");
            }
        }

        /// <summary>
        /// List of Load patterns.
        /// </summary>
        public ObservableCollectionExtention<LoadPattern> LoadPatterns
        {
            get
            {
                return m_LoadPatterns;
            }
            set { m_LoadPatterns = value; NotifyPropertyChanged("LoadPatterns"); }
        }
        /// <summary>The ids of the load cases the yield evaluation runs.</summary>
        public List<int> YieldingLoadCases => LoadCases.Select(l => l.LoadCaseID.Value).ToList();

        public ObservableCollectionExtention<LoadCase> LoadCases
        {
            get
            {
                return m_LoadCases;
            }
            set
            {
                m_LoadCases = value;
                NotifyPropertyChanged("LoadCases");
            }
        }



        /// <summary>The load cases as the enforced boundary conditions list them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<LoadCase> LstLoadCases
        {
            get { return LoadCases; }
        }

        /// <summary>Id of the load case chosen for viewing, and the pressure its cases come from
        /// (Kpc unless the case type asks for another).</summary>
        public int SelectedLoadCase { get; set; }

        /// <summary>
        /// Kpc is the default; nothing in this file changes it.
        /// </summary>
        public PressureAnalysisType SelectedPressureAnalysisType { get; set; } = PressureAnalysisType.Kpc;

        public ObservableCollectionExtention<LoadPattern> FatigueLoadPatterns
        {
            get
            {
                return m_FatigueLoadPatterns;
            }
            // Plain setter: replacing the fatigue collection raises no change notification.
            set { m_FatigueLoadPatterns = value; }
        }

        public ObservableCollectionExtention<LoadCase> FatigueLoadCases
        {
            get
            {
                return m_FatigueLoadCases;
            }
            set { m_FatigueLoadCases = value; }
        }

        public List<LoadCaseData> LstPressureLoadCase
        {
            get { return _lstPressureLoadCase; }
            set { _lstPressureLoadCase = value; }

        }

        public List<int> LstMidTanks
        {
            get { return _lstMidTank; }
            set { _lstMidTank = value; }
        }


        public int MaxUserLoadPatternID
        {
            get;
            set;
        }
        public int MaxUserLoadCaseID
        {
            get { return m_MaxUserLoadCaseID; }
            set { m_MaxUserLoadCaseID = value; }
        }

        public DataAttribute<EnumRuleVersions> CurrentRuleVersion
        {
            get
            {
                return m_CurrentRuleVersion;
            }
            set
            {
                m_CurrentRuleVersion = value;


            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public LoadCaseControlModel()
        {                      
            // AddValidationRules reads the Name of the Mblk attributes, and RegisterProperties is
            // what assigns those fields, so these two calls must stay in this order.
            RegisterProperties();
            AddValidationRules();
            LoadPatterns = new ObservableCollectionExtention<LoadPattern>();
            FatigueLoadPatterns = new ObservableCollectionExtention<LoadPattern>();
            LoadCases = new ObservableCollectionExtention<LoadCase>();
            FatigueLoadCases = new ObservableCollectionExtention<LoadCase>();
            // Only the pattern counter is reset here; MaxUserLoadCaseID keeps its field value of
            // 1001.
            MaxUserLoadPatternID = 0;
            TanksOverrideByUser = new Dictionary<string, List<string>>();
            OTManualLoadingCondtnsbyRuleVersion = new Dictionary<EnumRuleVersions, ObservableCollectionExtention<TaskItem>>();
        }
        #endregion

        #region Register Properties Methods

        private void RegisterProperties()
        {

          const string resourcesNamespace = Csrs.Resources.LoadCaseControl.NAMESPACE;
            m_ModelId = RegisterNewProperty<int>("ModelId");
            m_AnalysisType = RegisterNewProperty<LDCSAnalysisType>("AnalysisType");

            m_BCManualLoading = RegisterNewProperty<BCLoadingManual>("BCManualLoading");
            m_OTManualLoading = RegisterNewProperty<OTLoadingManual>("OTManualLoading");
            m_MidCargoHoldID = RegisterNewProperty<int>("MidCargoHoldID");
            m_MidCargoHoldIDStr = RegisterNewProperty<string>("MidCargoHoldIDStr");
            m_MidCargoHoldType = RegisterNewProperty<string>("MidCargoHoldType");
            // The Mblk values are registered as nullable with ValidateData and display names from
            // the resources; CurrentRuleVersion is given the literal display name "Rule Version".
            m_MblkA_AFT = RegisterNewNullProperty<double>("MblkA_AFT", ValidateData, Csrs.Resources.LoadCaseControl.MblkA_AFT);
            m_MblkA_MID = RegisterNewNullProperty<double>("MblkA_MID", ValidateData, Csrs.Resources.LoadCaseControl.MblkA_MID);
            m_MblkF_MID = RegisterNewNullProperty<double>("MblkF_MID", ValidateData, Csrs.Resources.LoadCaseControl.MblkF_MID);
            m_MblkF_FWD = RegisterNewNullProperty<double>("MblkF_FWD", ValidateData, Csrs.Resources.LoadCaseControl.MblkF_FWD);
            m_CurrentRuleVersion = RegisterNewProperty<EnumRuleVersions>("CurrentRuleVersion", ValidateData, "Rule Version");


        }
        #endregion


        #region Validation Rule Methods

        private void AddValidationRules()
        {

    // Marks the four Mblk values as mandatory through the base class. ValidateObject adds the zero
    // check and limits which of them apply, based on BCManualLoading.
    AddMandatoryCheckRules(new string[] { m_MblkA_AFT.Name, m_MblkA_MID.Name, m_MblkF_FWD.Name, m_MblkF_MID.Name });
         }

        private string ValidateForEmptyAndZero(object arg)
        {
            // Returns an error only in the BLOCKA case and only for a non-empty value that is zero
            // or negative: for example 2.5 passes, while 0 or -1 gives G00012. A null or empty
            // value passes.
            if (m_BCManualLoading == Common.CommonEntities.Enumeration.BCLoadingManual.BLOCKA)
            {
                if (arg != null && !string.IsNullOrEmpty(arg.ToString()))
                {
                    double val = Convert.ToDouble(arg);
                    if (val > 0)
                    {
                        return "N0000";
                    }
                    else
                    {
                        return CsrsFrameworkHelper.GetErrorMessage("G00012");
                    }
                }
            }

            return "N0000";
        }
        #endregion



        #region Validation Methods

        public string ValidateForEmpty(object value)
        {
            // Applies only in the BLOCKA case: null gives G0006, zero gives G00012, and any other
            // number (including a negative one) passes. Every other path returns "N0000".
            if (m_BCManualLoading == Common.CommonEntities.Enumeration.BCLoadingManual.BLOCKA)
            {
                if (value == null)
                {
                    return CsrsFrameworkHelper.GetErrorMessage("G0006");
                }
                else if (value != null)
                {
                    double val = Convert.ToDouble(value);
                    if (val == 0)
                    {
                        return CsrsFrameworkHelper.GetErrorMessage("G00012");
                    }
                }
            }
            return "N0000";
        }

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            IDataAttribute dataAttribute = GetItem(key);
            // Chooses which Mblk values must be filled from the manual loading choice: FWD checks
            // the two A values, AFT checks the two F values, BOTH checks all four, and any other
            // choice adds no check.
            switch (m_BCManualLoading.Value)
            {
                case BCLoadingManual.FWD:
                    ValidateBLKField(key, m_MblkA_AFT, ref ErrorInfo);
                    ValidateBLKField(key, m_MblkA_MID, ref ErrorInfo);
                    break;
                case BCLoadingManual.AFT:
                    ValidateBLKField(key, m_MblkF_MID, ref ErrorInfo);
                    ValidateBLKField(key, m_MblkF_FWD, ref ErrorInfo);
                    break;
                case BCLoadingManual.BOTH:
                    ValidateBLKField(key, m_MblkA_AFT, ref ErrorInfo);
                    ValidateBLKField(key, m_MblkA_MID, ref ErrorInfo);
                    ValidateBLKField(key, m_MblkF_MID, ref ErrorInfo);
                    ValidateBLKField(key, m_MblkF_FWD, ref ErrorInfo);
                    break;
                default:
                    break;
            }
            // ErrorInfo may have been replaced by ValidateBLKField through ref, and the replaced
            // object is what the base validation receives.
            return base.ValidateObject(key, ErrorInfo);
        }

        private void ValidateBLKField(string key, NDataAttribute<double> blkField, ref Common.Validation.CsrsValidationError ErrorInfo)
        {

            // Only acts when the key being validated is this field's name, so each ValidateObject
            // call changes ErrorInfo for at most one of the four fields.
            if (string.Compare(key, blkField.Name) == 0)
            {
                if (!blkField.Nvalue.HasValue)
                {
                    string message = CsrsFrameworkHelper.GetErrorMessage("G0006");
                    ErrorInfo = new CsrsValidationError(blkField.Name, blkField.DisplayName, message, "LDCSModel", false, Common.CommonEntities.Enumeration.EnumErrorType.Error, Common.CommonEntities.Enumeration.EnumErrorCategory.Error, "", "", ModelId.Value);
                    return;
                }
                else if (blkField.Nvalue.HasValue == true && (double)blkField.Value == 0)
                {
                    string message = CsrsFrameworkHelper.GetErrorMessage("G00012");
                    ErrorInfo = new CsrsValidationError(blkField.Name, blkField.DisplayName, message, "LDCSModel", false, Common.CommonEntities.Enumeration.EnumErrorType.Error, Common.CommonEntities.Enumeration.EnumErrorCategory.Error, "", "", ModelId.Value);

                    return;

                }
            }

        }
        #endregion





        #region Cleanup methods
        public void ClearPatterns()
        {
            // Each pattern's errors are removed before the list is cleared, so no removed pattern
            // keeps errors that would still show.
            foreach (var pattern in LoadPatterns)
            {
                pattern.RemoveAllErrors();
            }
            LoadPatterns.Clear();
        }
        public void ClearLoadCases()
        {
            foreach (var pattern in LoadCases)
            {
                pattern.RemoveAllErrors();
            }
            LoadCases.Clear();
        }

        #endregion

        #region Load Pattern
        public bool ValidateLoadPatterns(bool allowNavigate)
        {


            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // Throws if the root cannot be resolved, because root is dereferenced without a null
            // check.
            double scantlingDraught = (root.PrincipleParticularsModel.ScantlingDraught.Value);


            bool isErrorFound = false;

            foreach (var loadpattern in LoadPatterns)
            {
                // The error state and the three flags are reset for every pattern before its
                // check, so each run starts from a clean state.
                loadpattern.RemoveAllErrors();
                loadpattern.IsNotMinimumDraughtError.Value = false;
                loadpattern.IsAFSVPressureError.Value = false;
                loadpattern.IsForceBalanceError.Value = false;


                // The message is the LoadPattern format filled with the pattern id, followed by
                // GLC0004 when the pattern has an overlay and GLC0005 when it does not.
                string messageString = string.Format(Csrs.Resources.LoadCaseControl.LoadPattern, loadpattern.LoadPatternID.Value);
                string displayMessage = "";
                if (loadpattern.OverlayPattern != null)
                {
                    displayMessage = messageString + CsrsFrameworkHelper.GetErrorMessage("GLC0004");
                }
                else
                {
                    displayMessage = messageString + CsrsFrameworkHelper.GetErrorMessage("GLC0005");

                }

                // An error is logged only when the draft auto-calculate option is shown and no
                // draft value is entered; allowNavigate is passed through into the logged error.
                if (loadpattern.IsDraftAutoCalculateDisplayed && !loadpattern.Draft.HasValue)
                {
                    var error = new CsrsValidationError(loadpattern.ErrorKey, "", string.Format(displayMessage), "LDCSModel", allowNavigate, EnumErrorType.Error, EnumErrorCategory.Error, "", "", ModelId.Value);
                    LogError(error);
                    isErrorFound = true;
                }


            }

            bool IsDraftError = LoadPatterns.Any(lp => lp.IsNotMinimumDraughtError);
            bool IsAFSVError = LoadPatterns.Any(lp => lp.IsAFSVPressureError);
            bool isPressureErrorLoadPattern = LoadPatterns.Any(lp => lp.IsForceBalanceError);

            // True means at least one error was found, not that the patterns are valid.
            return IsDraftError || IsAFSVError || isPressureErrorLoadPattern || isErrorFound;
        }

        /// <summary>
        /// Get list of all error patterns in UI
        /// </summary>
        public List<LoadPattern> GetErrorPatterns()
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            double scantlingDraught = (root.PrincipleParticularsModel.ScantlingDraught.Value);

            // Harbour and ALTBlockHarbour patterns are left out of the AFSV check only; the draft
            // check below still runs on every pattern.
            List<LoadPattern> errorPatternBeforeMin = LoadPatterns.Where(p => p.TargetDraughtLevel.Value != "Harbour" && p.TargetDraughtLevel.Value != "ALTBlockHarbour").ToList();
            // A pattern is listed when either AFSV value is zero or negative, ordered by pattern
            // id.
            List<LoadPattern> BelowSVError = errorPatternBeforeMin.Where(p => Convert.ToDouble(p.AFSVOuter.Value) <= 0 || Convert.ToDouble(p.AFSVInner.Value) <= 0).OrderBy(p => p.LoadPatternID.Value).ToList();
            // The draft check allows 0.001 above the scantling draught: with a draught of 10.0, a
            // calculated draft of 10.0005 passes, while 10.002 or 0 is listed.
            var isUnbalancedPattern = LoadPatterns.Where(
                 lp =>
                     Convert.ToDouble(lp.CalculatedDraft.Value) <= 0 ||
                     Convert.ToDouble(lp.CalculatedDraft.Value) > scantlingDraught + 0.001);
            // Union already removes duplicates, so a pattern that fails both checks appears once;
            // the AFSV failures come first.
            return BelowSVError.Union(isUnbalancedPattern).Distinct().ToList();
        }

        #endregion

        #region Load Case
        public bool ValidateLoadCases(bool allowNavigate)
        {

            // Old errors are cleared on every load case, not only on the pressure cases checked
            // below.
            foreach (var lc in LoadCases)
            {
                lc.RemoveAllErrors();
            }

            // Only Pressure analysis cases are checked; the bending moment and shear force objects
            // of those cases have their unbalanced flags cleared.
            var pressureLC = LoadCases.Where(lc => lc.AnalysisType.Value == LDCSAnalysisType.Pressure).ToList();
            var bmLC = pressureLC.Select(lc => lc.BendingMomentOH).ToList();
            var sfLC = pressureLC.Select(lc => lc.ShearForceOH).ToList();


            bmLC.ForEach(b => b.IsUnbalancedLC = false);
            sfLC.ForEach(b => b.IsUnbalancedLC = false);


            var isbmLCError = bmLC.Any(b => b.IsUnbalancedLC);
            var issfLCError = sfLC.Any(b => b.IsUnbalancedLC);

            var lstLc = GetErrorLoadCases();
            bool isLoadCaseError = lstLc.Any();

            foreach (var lc in lstLc)
            {
                string displayKey = string.Empty;
                // Each failing case gets an error logged on this model, naming its HoldID and the
                // EDWStag text, and then the case's own errors are removed.
                if (string.IsNullOrEmpty(lc.HoldCase.Value))
                {
                    string messageString = string.Format(Csrs.Resources.LoadCaseControl.LoadCase, lc.HoldID.Value);
                    displayKey = messageString + Csrs.Resources.LoadCaseControl.EDWStag + CsrsFrameworkHelper.GetErrorMessage("GLC0008");
                    var error = new CsrsValidationError(lc.HoldCase.Name, lc.HoldID.DisplayName, string.Format(displayKey), "LDCSModel", false, EnumErrorType.Error, EnumErrorCategory.Error, "", "",ModelId.Value);
                    LogError(error);
                    lc.RemoveAllErrors();
                }
            }

            // True means errors exist: a case without a hold case, or an unbalanced bending moment
            // or shear force.
            return isLoadCaseError || isbmLCError || issfLCError;
        }

        /// <summary>
        /// Get list of all error load cases in UI
        /// </summary>
        /// <summary>
        /// True when a load case's still water bending moment adjustment is unbalanced with a
        /// positive (hogging, sign "+") or negative (sagging, sign "-") sign.
        /// </summary>
        public bool HasVSWBMPositiveCase(bool allowNavigate)
        {
            // A null LoadCases list or a case without SWBM counts as false, not as an error.
            return LoadCases != null && LoadCases.Any(lc => lc.SWBM != null && lc.SWBM.IsUnbalancedLC && lc.SWBM.Sign.Value == "+");
        }

        public bool HasVSWBMNegativeCase(bool allowNavigate)
        {
            return LoadCases != null && LoadCases.Any(lc => lc.SWBM != null && lc.SWBM.IsUnbalancedLC && lc.SWBM.Sign.Value == "-");
        }

        public List<LoadCase> GetErrorLoadCases()
        {
            // Keeps Pressure cases not named Harbour or ALTBlockHarbour whose HoldCase is empty,
            // sorted by HoldID: for example empty cases with HoldID 3 and 1 come back as 1, then
            // 3.
            var LCPatterns = LoadCases.Where(lc => lc.AnalysisType.Value == LDCSAnalysisType.Pressure).ToList();
            var errorLCBeforeMin = LCPatterns.Where(p => p.LoadCaseName.Value != "Harbour" && p.LoadCaseName.Value != "ALTBlockHarbour").ToList();


            var error = errorLCBeforeMin.Where(p => string.IsNullOrEmpty(p.HoldCase.Value)).OrderBy(p => p.HoldID.Value).ToList();

            return error;
        }

        #endregion






    }

    /// <summary>
    /// A list of load cases a screen plots (written from the hull girder loads screen's calls):
    /// the cases shown, and whether their components are chosen for the plot.
    /// </summary>
    public class LoadCaseSelection
    {
        /// <summary>
        /// Only CheckComponentSelected is serialized; the displayed cases are kept out of the JSON.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public System.Collections.ObjectModel.ObservableCollection<SelectableLoadCase> DisplayLoadCases { get; set; } = new System.Collections.ObjectModel.ObservableCollection<SelectableLoadCase>();
        public bool CheckComponentSelected { get; set; }
    }
}
