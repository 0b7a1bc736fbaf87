/*
 * Holds the settings for importing a finite-element model file: the file path and format, units,
 * axis orientation, frame range and translations, each kept as a registered DataAttribute. The
 * constructor registers every attribute with base.ValidateData and then groups the dependents.
 * Validation for a single property arrives through ValidateObject, which branches on the property
 * name. It checks the file path against the disk and an extension list, the frame range against
 * the frame locations held by Root, and the axis choice against aCodeValidCombinations. Each error
 * is stored under a key made from the property name, the model ID and the project name, or cleared
 * under that key, before control passes to base.ValidateObject.
 */
namespace Csrs.DataModel.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.Validation;
    using Csrs.DataModelEntities;
    using Newtonsoft.Json;

    /// <summary>
    /// Contains parameters for import of FEModel
    /// </summary>
    public class FEModel_ImportInfoModel : BaseItem
    {
        private DataAttribute<decimal> m_LongitudinalTransDistance;
        private DataAttribute<LengthUnits> m_Length;
        private DataAttribute<ForceUnits> m_Force;
        private DataAttribute<MassUnits> m_Mass;
        private DataAttribute<AxisOrientation> m_XAxis;
        private DataAttribute<AxisOrientation> m_YAxis;
        private DataAttribute<AxisOrientation> m_ZAxis;
        private DataAttribute<bool> m_IsCSRConvention;
        private DataAttribute<bool> m_Is3Hold;
        private DataAttribute<bool> m_IsGrossModel;
        private DataAttribute<string> m_FilePath;
        private DataAttribute<ModelFileFormat> m_ModelFileFormat;
        private DataAttribute<int> m_EndFrame;
        private DataAttribute<int> m_StartFrame;
        private DataAttribute<decimal> m_TranslationX;
        private DataAttribute<decimal> m_TranslationY;
        private DataAttribute<decimal> m_TranslationZ;
        /// <summary>
        /// Holds the axis codes that GetaCodeString may produce for an accepted orientation. Read
        /// through GetCodeForAxis, each of the 24 entries gives X, Y and Z exactly once with a
        /// sign, and every entry forms a right-handed frame (determinant +1). For example, "135" is
        /// X,Y,Z and "146" is X,-Y,-Z. A code that repeats an axis, such as "115", or any code
        /// containing "0" never matches.
        /// </summary>
        private List<string> aCodeValidCombinations = new List<string>() { "135", "146", "154", "163", "236", "245", "253", "264", "316", "325", "351", "362", "415", "426", "452", "461", "513", "524", "532", "541", "614", "623", "631", "642" };

        /// <summary>
        /// Last update time stamp.
        /// Updated only when the date and time has to be reset
        /// </summary>
        private DateTime m_lastUpdateTS;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the FEModel_ImportInfoModel class.
        /// </summary>
        public FEModel_ImportInfoModel()
        {
            // Each attribute is registered under the name that ValidateObject later compares with
            // its incoming key through the attribute's Name. The three translations pass false
            // where all the others pass true.
            this.m_IsGrossModel = this.RegisterNewProperty<bool>("IsGrossModel", base.ValidateData, "Is GrossModel", true, string.Empty);
            this.m_ModelFileFormat = this.RegisterNewProperty<ModelFileFormat>("ModelFileFormat", base.ValidateData, "Model File Format", true, string.Empty);
            this.m_FilePath = this.RegisterNewProperty<string>("FilePath", base.ValidateData, "Model File Path:", true, string.Empty);
            this.m_StartFrame = this.RegisterNewProperty<int>("StartFrame", base.ValidateData, "Start Frame", true, string.Empty);
            this.m_EndFrame = this.RegisterNewProperty<int>("EndFrame", base.ValidateData, "End Frame", true, string.Empty);
            this.m_Is3Hold = this.RegisterNewProperty<bool>("Is3Hold", base.ValidateData, "Is 3 Hold model", true, string.Empty);
            this.m_IsCSRConvention = this.RegisterNewProperty<bool>("IsCSRConvention", base.ValidateData, "Is CSR Convention", true, string.Empty);
            this.m_XAxis = this.RegisterNewProperty<AxisOrientation>("XAxis", base.ValidateData, "X Axis", true, string.Empty);
            this.m_YAxis = this.RegisterNewProperty<AxisOrientation>("YAxis", base.ValidateData, "Y Axis", true, string.Empty);
            this.m_ZAxis = this.RegisterNewProperty<AxisOrientation>("ZAxis", base.ValidateData, "Z Axis", true, string.Empty);
            this.m_Length = this.RegisterNewProperty<LengthUnits>("Length", base.ValidateData, "Length", true, string.Empty);
            this.m_Force = this.RegisterNewProperty<ForceUnits>("Force", base.ValidateData, "Force", true, string.Empty);
            this.m_Mass = this.RegisterNewProperty<MassUnits>("Mass", base.ValidateData, "Mass", true, string.Empty);
            this.m_LongitudinalTransDistance = this.RegisterNewProperty<decimal>("LongitudinalTransDistance", base.ValidateData, "Longitudinal Translation Distance", true, string.Empty);
            this.m_TranslationX = this.RegisterNewProperty<decimal>("TranslationX", base.ValidateData, "Translation X", false, string.Empty);
            this.m_TranslationY = this.RegisterNewProperty<decimal>("TranslationY", base.ValidateData, "Translation Y", false, string.Empty);
            this.m_TranslationZ = this.RegisterNewProperty<decimal>("TranslationZ", base.ValidateData, "Translation Z", false, string.Empty);

            // This call must come after every RegisterNewProperty call, because AddValidationRules
            // reads the Name of each field, and an unassigned field is still null at that point.
            this.AddValidationRules();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Model Id
        /// </summary>
        public int ModelId { get; set; }

        /// <summary>
        /// Gets or sets the Model Name
        /// </summary>
        public string ModelName { get; set; }

        /// <summary>
        /// Gets or sets the last update time stamp of the entity
        /// </summary>        
        public override DateTime LastUpdateTS
        {
            get
            {
                return this.m_lastUpdateTS;
            }

            // The assigned value is discarded. The setter only stamps the current time.
            set
            {
                // The stamp moves to DateTime.Now only when the stored time is earlier than now,
                // so a stored time that lies in the future is left unchanged.
                if (DateTime.Compare(this.m_lastUpdateTS, DateTime.Now) < 0)
                {
                    // When the helper reports that the date check is disabled, the stored
                    // timestamp stays as it was.
                    if (!CsrsFrameworkHelper.DisableTSDateCheck())
                    {
                        this.m_lastUpdateTS = DateTime.Now;
                    }
                }
            }
        }

        /// <summary>
        /// This setter and the others like it replace the whole DataAttribute object, not its
        /// Value. ValidateObject reads the backing fields, so it uses whatever object was assigned
        /// last.
        /// </summary>
        public DataAttribute<decimal> LongitudinalTransDistance
        {
            get { return this.m_LongitudinalTransDistance; }
            set { this.m_LongitudinalTransDistance = value; }
        }

        public DataAttribute<LengthUnits> Length
        {
            get { return this.m_Length; }
            set { this.m_Length = value; }
        }

        public DataAttribute<ForceUnits> Force
        {
            get { return this.m_Force; }
            set { this.m_Force = value; }
        }

        public DataAttribute<MassUnits> Mass
        {
            get { return this.m_Mass; }
            set { this.m_Mass = value; }
        }

        public DataAttribute<AxisOrientation> XAxis
        {
            get { return this.m_XAxis; }
            set { this.m_XAxis = value; }
        }

        public DataAttribute<AxisOrientation> YAxis
        {
            get { return this.m_YAxis; }
            set { this.m_YAxis = value; }
        }

        public DataAttribute<AxisOrientation> ZAxis
        {
            get { return this.m_ZAxis; }
            set { this.m_ZAxis = value; }
        }

        public DataAttribute<bool> IsCSRConvention
        {
            get { return this.m_IsCSRConvention; }
            set { this.m_IsCSRConvention = value; }
        }

        public DataAttribute<bool> Is3Hold
        {
            get { return this.m_Is3Hold; }
            set { this.m_Is3Hold = value; }
        }

        public DataAttribute<bool> IsGrossModel
        {
            get { return this.m_IsGrossModel; }
            set { this.m_IsGrossModel = value; }
        }

        public DataAttribute<string> FilePath
        {
            get { return this.m_FilePath; }
            set { this.m_FilePath = value; }
        }

        public DataAttribute<ModelFileFormat> ModelFileFormat
        {
            get { return this.m_ModelFileFormat; }
            set { this.m_ModelFileFormat = value; }
        }

        public DataAttribute<int> StartFrame
        {
            get { return this.m_StartFrame; }
            set { this.m_StartFrame = value; }
        }

        public DataAttribute<int> EndFrame
        {
            get { return this.m_EndFrame; }
            set { this.m_EndFrame = value; }
        }

        public DataAttribute<decimal> TranslationX
        {
            get { return this.m_TranslationX; }
            set { this.m_TranslationX = value; }
        }

        public DataAttribute<decimal> TranslationY
        {
            get { return this.m_TranslationY; }
            set { this.m_TranslationY = value; }
        }

        public DataAttribute<decimal> TranslationZ
        {
            get { return this.m_TranslationZ; }
            set { this.m_TranslationZ = value; }
        }
        #endregion

        #region support Methods
        /// <summary>
        /// Adds the validation rules.
        /// </summary>
        private void AddValidationRules()
        {
            // Makes the listed properties re-validate together. Length, force,
            // mass, gross model and the translations are not listed.
            AddGroupOfDependents(new string[] {
                m_ModelFileFormat.Name,
                m_FilePath.Name,
                m_Is3Hold.Name,
                m_IsCSRConvention.Name,
                m_LongitudinalTransDistance.Name,
                m_StartFrame.Name,
                m_EndFrame.Name,
                m_XAxis.Name,
                m_YAxis.Name,
                m_ZAxis.Name });
        }

        /// <summary>
        /// Performs validation of the Model object
        /// </summary>
        /// <param name="key">Name Property where user has typed in</param>
        /// <param name="ErrorInfo">Validation Error Object</param>
        /// <returns>Result of the validation</returns>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // Root and the frame bounds are resolved on every call, even for keys that have
            // nothing to do with frames. LINQ Min and Max throw InvalidOperationException when
            // FrameLocations is empty, so validating any property needs at least one frame
            // location.
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            int minStartFrame = root.FrameLocations.Select(x => x.FrameNumber.Value).Min();
            int maxEndFrame = root.FrameLocations.Select(x => x.FrameNumber.Value).Max();
            // The entries are lower case because the extension taken from the path is lower-cased
            // before the lookup.
            List<string> modelFileExtnList = new List<string>() { "nas", "bdf", "dat" };
            // For example, key "FilePath" with ModelID 7 and project "P" gives "FilePath7P".
            // Errors are added and removed under this composite key, which keeps the same field in
            // different models or projects apart.
            string triggeringFieldKey = key + Csrs.Common.AppContext.Current.ModelID.ToString() + Csrs.Common.AppContext.Current.ProjectName;
            // The file checks run in order: empty, missing on disk, wrong extension. Only the
            // first failure is reported. Whatever the outcome, control falls through to the final
            // base.ValidateObject call.
            if (string.Compare(key, this.m_FilePath.Name) == 0)
            {
                if (string.IsNullOrEmpty(this.m_FilePath.Value))
                {
                    // ErrorInfo is not a ref parameter, so this new object reaches only the
                    // base.ValidateObject call at the end and never the caller.
                    ErrorInfo = new CsrsValidationError(
                   this.m_FilePath.Name,
                   this.m_FilePath.DisplayName,
                   "Please select a Model file",
                   "Import Model",
                   false,
                   EnumErrorType.Error,
                   EnumErrorCategory.Unknown,
                   string.Empty,
                   string.Empty,
                   Csrs.Common.AppContext.Current.ModelID,
                   0);
                    this.m_FilePath.SetInvalid("Please select a model");
                }
                else if (!System.IO.File.Exists(this.m_FilePath.Value))
                {
                    ErrorInfo = new CsrsValidationError(
                   this.m_FilePath.Name,
                   this.m_FilePath.DisplayName,
                   "Model file not found in specified location",
                   "Import Model",
                   false,
                   EnumErrorType.Error,
                   EnumErrorCategory.Unknown,
                   string.Empty,
                   string.Empty,
                   Csrs.Common.AppContext.Current.ModelID,
                   0);
                    this.m_FilePath.SetInvalid(CsrsFrameworkHelper.GetExceptionErrorMessage("GIM0004"));
                }
                else if (!modelFileExtnList.Contains(this.m_FilePath.Value.Substring(this.m_FilePath.Value.LastIndexOf('.') + 1).ToLower()))
                {
                    ErrorInfo = new CsrsValidationError(
                   this.m_FilePath.Name,
                   this.m_FilePath.DisplayName,
                   CsrsFrameworkHelper.GetExceptionErrorMessage("GIM0005"),
                   "Import Model",
                   false,
                   EnumErrorType.Error,
                   EnumErrorCategory.Unknown,
                   string.Empty,
                   string.Empty,
                   Csrs.Common.AppContext.Current.ModelID,
                   0);
                    this.m_FilePath.SetInvalid(CsrsFrameworkHelper.GetExceptionErrorMessage("GIM0005"));
                }
                else
                {
                    // A valid path clears any earlier error stored under this field's key.
                    RemoveByTriggeringField(triggeringFieldKey);
                }
            }

            // A change to either frame field re-checks the whole range, because each limit depends
            // on the other.
            if (string.Compare(key, this.m_StartFrame.Name) == 0 || string.Compare(key, this.m_EndFrame.Name) == 0)
            {
                // For a 3-hold model the frame range is not checked at all, and any old frame
                // errors are cleared.
                if (!this.Is3Hold.Value)
                {
                    // Only the first failing rule is reported. For example, with frame locations 0
                    // to 120, Start 10 and End 10 pass both bounds but fail the next rule because
                    // 10 >= 10.
                    if (this.m_StartFrame.Value < minStartFrame)
                    {
                        ErrorInfo = new CsrsValidationError(
                           this.m_StartFrame.Name,
                           this.m_StartFrame.DisplayName,
                           CsrsFrameworkHelper.GetExceptionErrorMessage("GIM0006"),
                           "Import Model",
                           false,
                           EnumErrorType.Error,
                           EnumErrorCategory.Unknown,
                           string.Empty,
                           string.Empty,
                           Csrs.Common.AppContext.Current.ModelID,
                           0);
                        this.m_StartFrame.SetInvalid(CsrsFrameworkHelper.GetExceptionErrorMessage("GIM0006"));
                    }
                    else if (this.m_EndFrame.Value > maxEndFrame)
                    {
                        ErrorInfo = new CsrsValidationError(
                           this.m_EndFrame.Name,
                           this.m_EndFrame.DisplayName,
                           CsrsFrameworkHelper.GetExceptionErrorMessage("GIM0007"),
                           "Import Model",
                           false,
                           EnumErrorType.Error,
                           EnumErrorCategory.Unknown,
                           string.Empty,
                           string.Empty,
                           Csrs.Common.AppContext.Current.ModelID,
                           0);
                        this.m_EndFrame.SetInvalid(CsrsFrameworkHelper.GetExceptionErrorMessage("GIM0007"));
                    }
                    else if (this.m_StartFrame.Value >= this.m_EndFrame.Value)
                    {
                        ErrorInfo = new CsrsValidationError(
                           this.m_EndFrame.Name,
                           this.m_EndFrame.DisplayName,
                           CsrsFrameworkHelper.GetExceptionErrorMessage("GIM0008"),
                           "Import Model",
                           false,
                           EnumErrorType.Error,
                           EnumErrorCategory.Unknown,
                           string.Empty,
                           string.Empty,
                           Csrs.Common.AppContext.Current.ModelID,
                           0);
                        this.m_EndFrame.SetInvalid(CsrsFrameworkHelper.GetExceptionErrorMessage("GIM0008"));
                    }
                    else
                    {
                        // Both keys are cleared, because an earlier error may be stored under
                        // either field depending on which one was edited.
                        RemoveByTriggeringField(this.m_EndFrame.Name + Csrs.Common.AppContext.Current.ModelID.ToString() + Csrs.Common.AppContext.Current.ProjectName);
                        RemoveByTriggeringField(this.m_StartFrame.Name + Csrs.Common.AppContext.Current.ModelID.ToString() + Csrs.Common.AppContext.Current.ProjectName);
                    }
                }
                else
                {
                    RemoveByTriggeringField(this.m_EndFrame.Name + Csrs.Common.AppContext.Current.ModelID.ToString() + Csrs.Common.AppContext.Current.ProjectName);
                    RemoveByTriggeringField(this.m_StartFrame.Name + Csrs.Common.AppContext.Current.ModelID.ToString() + Csrs.Common.AppContext.Current.ProjectName);
                }

                // The frame branch returns here using the key-derived trigger key, so the axis
                // branch is never reached for frame keys.
                return base.ValidateObject(triggeringFieldKey, ErrorInfo);
            }

            // Any axis change re-checks the full three-axis code, because validity depends on all
            // three axes together.
            if (string.Compare(key, m_XAxis.Name) == 0 || string.Compare(key, m_YAxis.Name) == 0 || string.Compare(key, m_ZAxis.Name) == 0)
            {
                // The orientation check is bypassed when IsCSRConvention is true. For example, X,
                // Y, Z set to X, -Z, Y give "163", which is in the list. X, X, Z give "115", which
                // fails unless the CSR convention is set.
                if (!aCodeValidCombinations.Contains(this.GetaCodeString()) && !this.m_IsCSRConvention.Value)
                {
                    ErrorInfo = new CsrsValidationError(
                       "ConventionErrorKey",
                       "Convention Error:",
                       CsrsFrameworkHelper.GetExceptionErrorMessage("GIM0009"),
                       "Import Model",
                       false,
                       EnumErrorType.Error,
                       EnumErrorCategory.Unknown,
                       string.Empty,
                       string.Empty,
                       Csrs.Common.AppContext.Current.ModelID,
                       0);
                    // All three axes share one error key, so a single convention error is stored
                    // whichever axis changed, and one removal clears it.
                    triggeringFieldKey = "ConventionErrorKey" + Csrs.Common.AppContext.Current.ModelID.ToString() + Csrs.Common.AppContext.Current.ProjectName;
                }
                else
                {
                    // The key is built here as well so that the removal targets the same shared
                    // key the error branch uses.
                    triggeringFieldKey = "ConventionErrorKey" + Csrs.Common.AppContext.Current.ModelID.ToString() + Csrs.Common.AppContext.Current.ProjectName;
                    RemoveByTriggeringField(triggeringFieldKey);
                }
            }

            // File-path and axis keys end here, and so do keys with no branch of their own, such
            // as ModelFileFormat or Is3Hold, which go to the base with their own key-derived
            // trigger key.
            return base.ValidateObject(triggeringFieldKey, ErrorInfo);
        }

        /// <summary>
        /// get the a code string
        /// </summary>
        /// <returns>returns the a code.</returns>
        private string GetaCodeString()
        {
            StringBuilder aCodeStringBuilder = new StringBuilder();
            // The digits are concatenated in X, Y, Z order. For example, XAxis = MinusX, YAxis = Y
            // and ZAxis = MinusZ give "236".
            aCodeStringBuilder.AppendFormat("{0}{1}{2}", this.GetCodeForAxis(this.XAxis.Value), this.GetCodeForAxis(this.YAxis.Value), this.GetCodeForAxis(this.ZAxis.Value));
            return aCodeStringBuilder.ToString();
        }

        /// <summary>
        /// Get the code using the enum values like X,Y and Z
        /// </summary>
        /// <param name="axisUnit">Axis unit value</param>
        /// <returns>Code of the a Code</returns>
        private string GetCodeForAxis(AxisOrientation axisUnit)
        {
            // Each orientation maps to one digit from 1 to 6. Any other value maps to "0", which
            // appears in no valid combination, so the convention check fails.
            switch (axisUnit)
            {
                case AxisOrientation.X:
                    return "1";

                case AxisOrientation.MinusX:
                    return "2";

                case AxisOrientation.Y:
                    return "3";

                case AxisOrientation.MinusY:
                    return "4";

                case AxisOrientation.Z:
                    return "5";

                case AxisOrientation.MinusZ:
                    return "6";

                default:
                    return "0";
            }
        }
        #endregion
    }
}
