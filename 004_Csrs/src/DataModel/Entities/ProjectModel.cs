/*
 * Holds a project's settings as named, validatable data attributes and checks them field by field.
 * The constructor registers each attribute with ValidateData as its callback, then lists six
 * attribute names for ValidateObject to check when it is called with one of them as the key; any
 * other key goes straight to the base check. Name and folder are validated together because their
 * combined length, with the file and journal extensions, must fit a path limit, so each can set or
 * clear the other's error. Other members expose the ship and hull selections, the model path and a
 * shared instance resolved from the container.
 */
using System;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    public class ProjectModel : BaseItem
    {
        #region Functions

        /// <summary>
        /// AddValidationRules must stay last, because it reads each name back from the attribute
        /// objects that these RegisterNewProperty calls store in the fields.
        /// </summary>
        public ProjectModel()
        {
            m_ProjName = RegisterNewProperty<string>("ProjectName", ValidateData, "Project name", true);
            m_ProjWorkingFolder = RegisterNewProperty<string>("ProjectFolder", ValidateData, "Project folder", true);
            m_ShipType = RegisterNewProperty<ShipType?>("ShipType", ValidateData, "Ship type", true);
            m_ContractDate = RegisterNewProperty<DateTime?>("ContractDate", ValidateData, "The Contract date", true);
            m_RuleComplianceDate = RegisterNewProperty<DateTime?>("RuleComplianceDate", ValidateData, "The Rule complaince date", true);
            m_RuleVersionApplied = RegisterNewProperty<EnumRuleVersions>("RuleVersionApplied", ValidateData, "Rule Version Applied", true);
            m_YardName = RegisterNewProperty<string>("YardName", ValidateData, "Yard name");
            m_HullNumber = RegisterNewProperty<string>("HullNumber", ValidateData, "Hull number");
            m_UserName = RegisterNewProperty<string>("UserName", ValidateData, "User name");
            m_ClassfiSociety = RegisterNewProperty<string>("CSociety", ValidateData, "Classification society");
            m_ClassNotation = RegisterNewProperty<string>("Class notation", ValidateData, "Class notation");
            m_ClsSocRefNo = RegisterNewProperty<string>("CSocietyRefNo", ValidateData, "Classifiaction society reference number");
            m_hulltype = RegisterNewProperty<HullType?>("HullType", ValidateData, "Hull type", true);
            AddValidationRules();
        }

        public override DateTime LastUpdateTS
        {
            get
            {
                return m_lastUpdateTS;
            }
            // A value earlier than the current local time is replaced by DateTime.Now unless
            // CsrsFrameworkHelper.DisableTSDateCheck() returns true. With the check on, the stored
            // stamp is never older than the moment of assignment: assigning yesterday's time
            // stores now, while a future time is kept as given.
            set
            {
                m_lastUpdateTS = value;
                if (DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0 && CsrsFrameworkHelper.DisableTSDateCheck() == false)
                {
                    m_lastUpdateTS = DateTime.Now;
                }
            }
        }
        #endregion Functions

        #region Properties

        /// <summary>
        /// Nullable, so that "no hull chosen" stays distinct from any enum value; GetHullType maps
        /// null to HullType.None.
        /// </summary>
        private DataAttribute<HullType?> m_hulltype;
        public DataAttribute<string> ProjectName
        {
            get { return m_ProjName; }
            set
            {
                m_ProjName = value;
            }
        }

        public DataAttribute<HullType?> HullType
        {
            get { return m_hulltype; }
            set
            {
                m_hulltype = value;
            }
        }

        public DataAttribute<string> ProjectFolder
        {
            get { return m_ProjWorkingFolder; }
            set
            {
                m_ProjWorkingFolder = value;
            }
        }

        public DataAttribute<ShipType?> ShipType
        {
            get { return m_ShipType; }
            set
            {
                m_ShipType = value;
            }
        }

        public DataAttribute<DateTime?> ContractDate
        {
            get { return m_ContractDate; }
            set
            {
                m_ContractDate = value;
            }
        }

        public DataAttribute<DateTime?> RuleComplianceDate
        {
            get { return m_RuleComplianceDate; }
            set
            {
                m_RuleComplianceDate = value;
            }
        }

        public DataAttribute<EnumRuleVersions> RuleVersionApplied
        {
            get { return m_RuleVersionApplied; }
            set
            {
                m_RuleVersionApplied = value;
            }
        }

        public DataAttribute<string> YardName
        {
            get { return m_YardName; }
            set
            {
                m_YardName = value;
            }
        }

        public DataAttribute<string> HullNumber
        {
            get { return m_HullNumber; }
            set
            {
                m_HullNumber = value;
            }
        }

        public DataAttribute<string> UserName
        {
            get { return m_UserName; }
            set
            {
                m_UserName = value;
            }
        }

        public DataAttribute<string> CSociety
        {
            get { return m_ClassfiSociety; }
            set
            {
                m_ClassfiSociety = value;
            }
        }

        public DataAttribute<string> ClassNotation
        {
            get { return m_ClassNotation; }
            set
            {
                m_ClassNotation = value;
            }
        }

        public DataAttribute<string> CSocietyRefNo
        {
            get { return m_ClsSocRefNo; }
            set
            {
                m_ClsSocRefNo = value;
            }
        }

        #endregion Properties

        #region Fields
        private DataAttribute<string> m_ProjName;
        private DataAttribute<string> m_ProjWorkingFolder;
        private DataAttribute<ShipType?> m_ShipType;
        private DataAttribute<DateTime?> m_ContractDate;
        private DataAttribute<DateTime?> m_RuleComplianceDate;
        private DataAttribute<EnumRuleVersions> m_RuleVersionApplied;
        private DataAttribute<string> m_YardName;
        private DataAttribute<string> m_HullNumber;
        private DataAttribute<string> m_UserName;
        private DataAttribute<string> m_ClassfiSociety;
        private DataAttribute<string> m_ClassNotation;
        private DataAttribute<string> m_ClsSocRefNo;
        private DateTime m_lastUpdateTS;
        #endregion Fields

        #region Methods

        /// <summary>
        /// Validate the objects
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // Keys are compared with each attribute's registered name, and the first match decides
            // which check runs. The ErrorInfo built here is the one passed to base.ValidateObject
            // at the end, because reassigning the parameter does not reach the caller.
            if(string.Compare(key, ProjectName.DataAttributeName()) == 0)
            {
                string strErrorCode = GenericFieldValidators.ValidateForEmpty(ProjectName.Value);

                // Only a non-empty name goes on to the path-length check. An empty one yields an
                // ErrorInfo carrying the returned code, but this branch sets no error on any
                // attribute.
                if(strErrorCode == "N0000")
                {
                    // A path that is too long is flagged on ProjectFolder, not on ProjectName,
                    // with code G00117; the folder branch below does the mirror image, flagging
                    // ProjectName.
                    if(ProjectModel.IsPathExceedsMaxLength(ProjectName.Value, ProjectFolder.Value))
                    {

                        strErrorCode = CsrsFrameworkHelper.GetErrorMessage("G00117");
                        ErrorInfo = CsrsValidationError.CreateCSRSValidationErrorInfo(ProjectName.DataAttributeName(),
                            "", strErrorCode, "ProjectModel",false, EnumErrorType.ERROR,
                            EnumErrorCategory.GENERAL,null, null);
                        ProjectFolder.SetError(strErrorCode);
                    }
                    else
                    {
                        // With the name and the length both acceptable, the name's error is
                        // cleared. The folder is then re-checked, so a length error set earlier by
                        // the other branch is lifted only if the folder name is itself valid.
                        ProjectName.RemoveError();
                        strErrorCode = GenericFieldValidators.ValidateFolderName(ProjectFolder.Value);
                        if(strErrorCode == "N0000")
                            ProjectFolder.RemoveError();
                    }
                }
                else
                {
                    ErrorInfo = CsrsValidationError.CreateCSRSValidationErrorInfo(ProjectName.DataAttributeName(),
                            ProjectName.Value, strErrorCode, "ProjectModel",false, EnumErrorType.ERROR,
                            EnumErrorCategory.GENERAL,null, null);
                }
            }
            else if(string.Compare(key, ProjectFolder.DataAttributeName()) == 0)
            {
                // Mirrors the name branch. A valid folder name leads to the shared length check,
                // and a failure there is recorded on ProjectName; when it passes, the folder's
                // error is cleared, and the name's error too if the name is non-empty.
                string strErrorCode = GenericFieldValidators.ValidateFolderName(ProjectFolder.Value);

                if(strErrorCode == "N0000")
                {
                    if(ProjectModel.IsPathExceedsMaxLength(ProjectName.Value, ProjectFolder.Value))
                    {
                        strErrorCode = CsrsFrameworkHelper.GetErrorMessage("G00116");
                        ErrorInfo = CsrsValidationError.CreateCSRSValidationErrorInfo(ProjectFolder.DataAttributeName(),
                            "", strErrorCode, "ProjectModel",false, EnumErrorType.ERROR,
                            EnumErrorCategory.GENERAL,null, null);
                        ProjectName.SetError(strErrorCode);
                    }
                    else
                    {
                        ProjectFolder.RemoveError();
                        strErrorCode = GenericFieldValidators.ValidateForEmpty(ProjectName.Value);
                        if(strErrorCode == "N0000")
                        {
                            // reset error message during validation call
                            ProjectName.RemoveError();
                        }
                    }
                }
                else
                {
                    ErrorInfo = CsrsValidationError.CreateCSRSValidationErrorInfo(ProjectFolder.DataAttributeName(),
                        ProjectFolder.Value, strErrorCode, "ProjectModel",false, EnumErrorType.ERROR,
                        EnumErrorCategory.GENERAL,null, null);
                }
            }
            else if(string.Compare(key, ShipType.DataAttributeName()) == 0)
            {
                ShipType? shipTypeValue = ShipType.Value;
                // ToString() on a nullable with no value gives an empty string, so this test is
                // true only when no ship type has been chosen.
                if(  string.IsNullOrEmpty(shipTypeValue.ToString()) )
                {
                    ErrorInfo =
                        CsrsValidationError.CreateCSRSValidationErrorInfo(ShipType.DataAttributeName(), "",
                            CsrsFrameworkHelper.GetErrorMessage("G00129"),
                            "ProjectModel", false, EnumErrorType.ERROR, EnumErrorCategory.GENERAL, null, null
                            );
                    ShipType.SetError(ErrorInfo.ErrorMessage);
                }
                else
                {
                    ShipType.RemoveError();
                }
            }
            else if(string.Compare(key, HullType.DataAttributeName()) == 0)
            {
                ShipType? selectedShipType = ShipType.Value;
                // Hull rules apply only when the ship type is unset, Commercial or Naval; for any
                // other ship type this branch neither sets nor clears an error.
                if(selectedShipType == null || selectedShipType == Csrs.Common.CommonEntities.Enumeration.ShipType.Commercial
                    || selectedShipType == Csrs.Common.CommonEntities.Enumeration.ShipType.Naval)
                {
                    // Tests for an unset hull type the same way as the ship type test. The error
                    // for this case and for the two combination checks below is recorded on the
                    // ShipType attribute, with the same message each time.
                    if(string.IsNullOrEmpty(HullType.Value.ToString()))
                    {
                        ErrorInfo = CsrsValidationError.CreateCSRSValidationErrorInfo(HullType.DataAttributeName(),
                            "",
                            "Hull Type is a Mandatory Field."
                            , "ProjectModel", false, EnumErrorType.ERROR, EnumErrorCategory.GENERAL, null, null
                            );
                        ShipType.SetError(ErrorInfo.ErrorMessage);
                    }
                    else if(ShipType.Value == Csrs.Common.CommonEntities.Enumeration.ShipType.Commercial
                        && (HullType.Value == Csrs.Common.CommonEntities.Enumeration.HullType.SellMono ||  HullType.Value == Csrs.Common.CommonEntities.Enumeration.HullType.Trimaran
                         ||  HullType.Value == Csrs.Common.CommonEntities.Enumeration.HullType.SellCata))
                    {
                        ErrorInfo = CsrsValidationError.CreateCSRSValidationErrorInfo(HullType.DataAttributeName(),
                            "",
                            "Hull Type is a Mandatory Field."
                            , "ProjectModel", false, EnumErrorType.ERROR, EnumErrorCategory.GENERAL, null, null
                            );
                        ShipType.SetError(ErrorInfo.ErrorMessage);
                    }
                    else if(ShipType.Value == Csrs.Common.CommonEntities.Enumeration.ShipType.Naval
                        && (HullType.Value ==  Csrs.Common.CommonEntities.Enumeration.HullType.Mono ||  HullType.Value ==  Csrs.Common.CommonEntities.Enumeration.HullType.Cata
                        ||  HullType.Value ==  Csrs.Common.CommonEntities.Enumeration.HullType.SellCata))
                    {
                        ErrorInfo = CsrsValidationError.CreateCSRSValidationErrorInfo(HullType.DataAttributeName(),
                            "",
                            "Hull Type is a Mandatory Field."
                            , "ProjectModel", false, EnumErrorType.ERROR, EnumErrorCategory.GENERAL, null, null
                            );
                        ShipType.SetError(ErrorInfo.ErrorMessage);
                    }
                    else
                    {
                        // Reached for allowed pairs, for example Naval with Trimaran or Commercial
                        // with Mono, and for an unset ship type with any chosen hull; the ShipType
                        // error is cleared.
                        ShipType.RemoveError();
                    }
                }
            }
            else if(string.Compare(key, ContractDate.DataAttributeName()) == 0)
            {
                // Convert.ToString turns a null DateTime? into an empty string, so an unset date
                // fails the length test. A set date is formatted and parsed back with TryParse,
                // and either failure records code G0006 on ContractDate.
                string strSelectedDate = Convert.ToString(ContractDate.Value);
                DateTime parsedDate;
                if(ContractDate == null || strSelectedDate.Length <= 0 || !DateTime.TryParse(strSelectedDate, out parsedDate))
                {

                    ErrorInfo =
                        CsrsValidationError.CreateCSRSValidationErrorInfo(ContractDate.DataAttributeName(), Convert.ToString(ContractDate.Value), CsrsFrameworkHelper.GetErrorMessage("G0006")
                            , "ProjectModel", false, EnumErrorType.ERROR, EnumErrorCategory.GENERAL, null, null
                            );
                    ContractDate.SetError(ErrorInfo.ErrorMessage);
                }
                else
                {
                    ContractDate.RemoveError();
                }
            }
            else if(string.Compare(key, RuleVersionApplied.DataAttributeName()) == 0)
            {
                // NONE is refused as no rule version chosen; any other value clears the error.
                if(RuleVersionApplied.Value == EnumRuleVersions.NONE)
                {
                    ErrorInfo =
                        CsrsValidationError.CreateCSRSValidationErrorInfo(RuleVersionApplied.DataAttributeName(), Convert.ToString(RuleVersionApplied.Value),
                            CsrsFrameworkHelper.GetErrorMessage("G0006")
                            , "ProjectModel", false, EnumErrorType.ERROR, EnumErrorCategory.GENERAL, null, null
                            );
                    RuleVersionApplied.SetError(ErrorInfo.ErrorMessage);
                }
                else
                {
                     RuleVersionApplied.RemoveError();
                }
            }
            // Runs for every key, matched or not, so the base checks still apply after the field
            // checks above.
            return base.ValidateObject(key, ErrorInfo);
        }

        /// <summary>
        /// The ship type selected for the project (None when none is).
        /// </summary>
        public ShipType GetShipType()
        {
            return ShipType.Value ?? Csrs.Common.CommonEntities.Enumeration.ShipType.None;
        }

        /// <summary>
        /// The hull type selected for the project (None when none is).
        /// </summary>
        public HullType GetHullType()
        {
            return HullType.Value ?? Csrs.Common.CommonEntities.Enumeration.HullType.None;
        }

        /// <summary>The project's ship and hull as the bulkhead frame table reads them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ProjectShipInformation ShipInformation => new ProjectShipInformation(this);
        /// <summary>
        /// Builds a new wrapper on every read, the same as ShipInformation; JsonIgnore keeps both
        /// out of serialized output.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ProjectShipInformation HullInformation => ShipInformation;

        /// <summary>
        /// Static function to validate the length of the project path
        /// </summary>
        public static bool IsPathExceedsMaxLength(string _projName, string _projFolder)
        {
            // A missing name or folder is not treated as too long; the emptiness and folder-name
            // checks report those cases.
            if(_projName == null || _projFolder == null)
                return false;
            const string projectExtension = ".csrh2";
            // length of path after 1 is added for folder seperator
            int stringlength = _projFolder.Length + 1 + _projName.Length + projectExtension.Length;
            const string journalExtension = "-journal";
            const int ProjectPathMaxLength = 259;  // Max length of path is 260. 1 space is left for security project.db-journal temporary folder.
            // The limit left for the project path is 259 minus the length of "-journal" (8), which
            // is 251. For example, a 200-character folder and a 40-character name give 200 + 1 +
            // 40 + 6 = 247, within the limit; a 45-character name gives 252, and the method
            // returns true.
            int maxValidLength = ProjectPathMaxLength - journalExtension.Length;
            if(stringlength > maxValidLength)
                return true;

            return false;
        }

        private void AddValidationRules()
        {
            // Lists the six attributes that ValidateObject has branches for. The other seven
            // attributes also pass ValidateData at registration but have no entry here and no
            // branch there.
            this.RegisterValidatableList(new string[] {
                ProjectName.DataAttributeName(),
                ProjectFolder.DataAttributeName(),
                ShipType.DataAttributeName(),
                HullType.DataAttributeName(),
                ContractDate.DataAttributeName(),
                RuleVersionApplied.DataAttributeName()
            });
        }


        public override bool IsValid()
        {
            // The model error check runs only while IsDirty is set, and IsDirty is cleared before
            // it, so a call on an unchanged model returns true without consulting HasModelError.
            if(this.IsDirty)
            {
                this.IsDirty = false;
                if (this.HasModelError())
                {
                    return false;
                }
            }
            return true;
        }       

        #endregion Methods
    
        // The project's name and folder as the stiffener library's save names them (its vessel type name, its job data location).
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<string> VesselTypeName => ProjectName;
        /// <summary>
        /// Both aliases return the same attribute objects as ProjectName and ProjectFolder, so
        /// values and errors set through them are those of the originals.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<string> JobDataLocation => ProjectFolder;
        /// <summary>The project's path (its folder and name), as the report charts place their images beside it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string ModelPath => System.IO.Path.Combine(ProjectFolder.Value ?? string.Empty, ProjectName.Value ?? string.Empty);

        // The hull girder targets screen's forms: the project's model, its folder and its
        // structure (double hull for the tankers, single hull for the bulk carriers).
        /// <summary>Whether the project's imported products are preloaded: set while the set-up screen shows the project, cleared when it is left forward.</summary>
        public bool PreLoadExcelProducts { get; private set; }

        /// <summary>
        /// Returns this so the call can be chained; the property's setter is private, so this is
        /// the only way to change it from outside.
        /// </summary>
        public ProjectModel SetPreLoadExcelProducts(bool preload) { PreLoadExcelProducts = preload; return this; }

        /// <summary>The rule version applied (the project set-up view's name).</summary>
        public EnumRuleVersions RuleVersion => RuleVersionApplied.Value;

        /// <summary>
        /// Resolves the container object registered as "Root" on each call and returns its
        /// ProjectModel, so the result reflects whatever project that root holds at the time.
        /// </summary>
        public static ProjectModel GetSingletonModel() => Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel;

        /// <summary>
        /// Goes through GetSingletonModel, so it reads the shared project's folder, not the folder
        /// of any particular instance.
        /// </summary>
        public static string GetProjectDirectory() => GetSingletonModel().ProjectFolder.Value;

        /// <summary>
        /// Read from AppContext.Current, not from this model's ShipType attribute: BulkCarrier
        /// yields SH, and any other type yields DH.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public Csrs.Common.CommonEntities.Enumeration.ShipType ShipStructureType => Csrs.Common.AppContext.Current.ShipType == Csrs.Common.CommonEntities.Enumeration.ShipType.BulkCarrier ? Csrs.Common.CommonEntities.Enumeration.ShipType.SH : Csrs.Common.CommonEntities.Enumeration.ShipType.DH;
}
}

namespace Csrs.DataModel.Entities
{
    /// <summary>The project's ship type as the rule engine takes it (a bulk carrier, or a double hull oil tanker) and its hull type.</summary>
    public sealed class ProjectShipInformation
    {
        /// <summary>
        /// The wrapper keeps a reference to the project, so HullType reflects the project's current
        /// selection at each read.
        /// </summary>
        private readonly ProjectModel m_project;

        public ProjectShipInformation(ProjectModel project)
        {
            m_project = project;
        }

        /// <summary>
        /// Taken from AppContext.Current.RuleEngineShipType rather than from the project, so it can
        /// differ from the project's own ShipType attribute.
        /// </summary>
        public Csrs.Common.CommonEntities.Enumeration.ShipType ShipType => Csrs.Common.AppContext.Current.RuleEngineShipType;

        /// <summary>
        /// An unset hull type comes back as HullType.None through GetHullType.
        /// </summary>
        public HullType HullType => m_project.GetHullType();
    }
}
