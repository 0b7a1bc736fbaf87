/*
 * Models one kr entry of a load pattern as DataAttribute properties: a default value, an LM value,
 * a FEM value, a tooltip for each, and flags for editability and pattern origin. The constructor
 * registers each attribute, seeds LM and FEM from the LoadCaseControl resource, and subscribes to
 * LM changes so that, while the entry is editable, FEM follows LM. Validation goes through
 * ValidateObject, which fetches the named property by reflection and checks LM against the parent
 * LoadPattern. The properties at the end are aliases for the same attribute objects, so writing
 * through an alias changes the original.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using System.ComponentModel;
using Newtonsoft.Json;
using Csrs.Common.ValidationRules;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common;
using Csrs.Common.Validation;
using Csrs.Interfaces;

namespace Csrs.DataModelEntities.Model
{
    public class LoadControlKr : BaseItem
    {
        #region Members
        private DataAttribute<Boolean> m_isEditable;
        private DataAttribute<Boolean> m_isNewPattern;

        private DataAttribute<float> m_Default;
        private DataAttribute<float> m_LM;
        private DataAttribute<float> m_FEM;

        private DataAttribute<string> m_DefaultToolTip;
        private DataAttribute<string> m_LMToolTip;
        private DataAttribute<string> m_FEMToolTip;

        private DataAttribute<Boolean> m_IsPatternUserDefined;
        #endregion

        #region Constructor
        public LoadControlKr()
        {
            // Resource used to look up the starting LM and FEM values and, later, the pattern
            // label in error messages.
            string resourceFileID = "Csrs.Resources.LoadCaseControl";
            m_isEditable = RegisterNewProperty<Boolean>("IsEditable", null, null, false, null, EnumInputType.Pattern);
            m_Default = RegisterNewProperty<float>("Default", null, null, false, null, EnumInputType.Pattern);
            m_DefaultToolTip = RegisterNewProperty<string>("DefaultToolTip", null, null, false, null, EnumInputType.Pattern);
            m_LMToolTip = RegisterNewProperty<string>("LMToolTip", null, null, false, null, EnumInputType.Pattern);
            m_FEMToolTip = RegisterNewProperty<string>("FEMToolTip", null, null, false, null, EnumInputType.Pattern);

            m_isNewPattern = RegisterNewProperty<Boolean>("IsNewPattern", null, null, false, null, EnumInputType.Pattern);
            m_IsPatternUserDefined = RegisterNewNullProperty<Boolean>("IsPatternUserDefined", null, "", true, null, EnumInputType.Pattern);
            // LM and FEM are the only attributes given the ValidateData callback and a configured
            // starting value, read from the krLM and krFEM keys.
            m_LM = RegisterNewProperty<float>("LM", ValidateData, GetConfigurationValue("krLM", resourceFileID), true, null, EnumInputType.Pattern);
            m_FEM = RegisterNewProperty<float>("FEM", ValidateData, GetConfigurationValue("krFEM", resourceFileID), true, null, EnumInputType.Pattern);

            (this.LM as DataAttribute<float>).PropertyChanged += new PropertyChangedEventHandler(KR_LMValue_PropertyChanged);
            this.AddValidationRules();
        }

        /// <summary>
        /// When LM raises PropertyChanged and the entry is editable, FEM's Value is set to LM's;
        /// for example, an editable entry whose LM becomes 1.2 gets FEM 1.2. When the entry is not
        /// editable, FEM keeps its own value.
        /// </summary>
        private void KR_LMValue_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsEditable.Value)
            {
                FEM.Value = LM.Value;
            }
        }
        #endregion

        #region Properties        

        /// <summary>
        /// Unlike the other attribute setters, replacing this attribute calls no RaiseError, so no
        /// error reset or change notification follows.
        /// </summary>
        public DataAttribute<Boolean> IsEditable
        {
            get
            {
                return m_isEditable;
            }
            set
            {
                m_isEditable = value;
            }
        }

        /// <summary>The kr's formula as shown, the loading manual's formula and the formula as LDCS gave it.</summary>
        public DataAttribute<string> Formula { get; set; } = new DataAttribute<string>();
        /// <summary>
        /// These formula attributes are created inline rather than through RegisterNewProperty like
        /// the constructor's attributes.
        /// </summary>
        public DataAttribute<string> LDMFormula { get; set; } = new DataAttribute<string>();
        public DataAttribute<string> OriginalFormula { get; set; } = new DataAttribute<string>();

        public DataAttribute<float> Default
        {
            get
            {
                return m_Default;
            }
            set
            {
                // Replacing the whole attribute object, not just its Value, clears that property's
                // stored error and raises change notification through RaiseError.
                m_Default = value;
                RaiseError("Default");
            }

        }

        public DataAttribute<float> LM
        {
            get
            {
                return m_LM;
            }
            set
            {
                m_LM = value;
                RaiseError("LM");
            }

        }

        public DataAttribute<float> FEM
        {
            get
            {
                return m_FEM;
            }
            set
            {
                m_FEM = value;
                RaiseError("FEM");
            }

        }

        public DataAttribute<string> DefaultToolTip
        {
            get
            {
                return m_DefaultToolTip;
            }
            set
            {
                m_DefaultToolTip = value;
                RaiseError("DefaultToolTip");
            }

        }

        public DataAttribute<string> LMToolTip
        {
            get
            {
                return m_LMToolTip;
            }
            set
            {
                m_LMToolTip = value;
                RaiseError("LMToolTip");
            }

        }

        public DataAttribute<string> FEMToolTip
        {
            get
            {
                return m_FEMToolTip;
            }
            set
            {
                m_FEMToolTip = value;
                RaiseError("FEMToolTip");
            }

        }

        public DataAttribute<Boolean> IsNewPattern
        {
            get
            {
                return m_isNewPattern;
            }
            set
            {
                m_isNewPattern = value;
                RaiseError("IsNewPattern");
            }

        }

        public DataAttribute<Boolean> IsPatternUserDefined
        {
            get
            {
                return m_IsPatternUserDefined;
            }
            set
            {
                m_IsPatternUserDefined = value;
                RaiseError("IsPatternUserDefined");
            }
        }

        /// <summary>
        /// Formed from the parent's UniqueID plus the type name, so Parent must be set before
        /// reading it or a NullReferenceException follows, and two instances under the same parent
        /// share one ID.
        /// </summary>
        [JsonIgnore]
        public override string UniqueID
        {
            get
            {
                return this.Parent.UniqueID + this.GetType().Name;
            }
        }

        #region Validation
        private void AddValidationRules()
        {
            // Lists LM, by its attribute Name, as the property to validate.
            this.RegisterValidatableList(new string[] { this.LM.Name });
        }

        #region Overrides of Abstract
        public override void RaiseError(string propertyname)
        {
            // GetProperty may find nothing for the name, hence the null-conditional before
            // clearing the error.
            this.GetProperty(propertyname)?.RemoveError();
            OnPropertyChanged(propertyname);
        }

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // Key must name a public property of this class: otherwise GetProperty returns null
            // and GetValue throws. ErrorInfo is passed by ref, so an error set below reaches
            // base.ValidateObject.
            this.ValidateProperty(ref key, (IDataAttribute)this.GetType().GetProperty(key).GetValue(this), ref ErrorInfo);
            return base.ValidateObject(key, ErrorInfo);
        }

        private void ValidateProperty(ref string key, IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {
            // Without a LoadPattern parent every check is skipped, including the FEM input-type
            // update.
            var loadCase = this.Parent as LoadPattern;
            if (loadCase == null)
            {
                return;
            }

            //Harbour load cases are not validated
            if (loadCase.LoadPatternID.Value.Contains("Harbour"))
            {
                // Contains is ordinal and case-sensitive, so the text must appear in the pattern
                // ID with exactly this casing for the checks to be skipped.
                return;
            }

            // Runs for any property validated, not only LM. FEM shows as Pattern input while it
            // equals Default and as Decimal once it differs, by exact float equality: Default 1.0
            // with FEM 1.0 gives Pattern, while FEM 0.9 gives Decimal.
            this.FEM.InputType = this.Default.Value.Equals(this.FEM.Value) ? EnumInputType.Pattern : EnumInputType.Decimal;

            // The remaining checks apply to LM only.
            if (!prop.Equals(this.LM))
                return;

            // A non-editable entry never gets an LM error.
            if (!m_isEditable.Value)
                return;

            // Message prefix: the LoadPattern format string filled with the pattern ID, followed
            // by the property's display name.
            string loadCasename = string.Format(GetConfigurationValue("LoadPattern", "Csrs.Resources.LoadCaseControl"), loadCase.LoadPatternID.Value) + prop.DisplayName;
            string errMsg = string.Empty;

            // Exactly -1 passes unless the parent pattern's IsFEM is set, which gives GLC0007. Any
            // other value at or below zero gives GLC0006, and positive values pass. For example,
            // LM 0 gives GLC0006, and LM -1 under a pattern without IsFEM gives no error.
            if (this.LM.Value.Equals(-1.0f))
            {
                if (loadCase.IsFEM.Value)
                {
                    errMsg = GetConfigurationValue("GLC0007", Csrs.Common.Resources.Errors);
                }
            }
            else if (this.LM.Value <= 0.0f)
            {
                errMsg = GetConfigurationValue("GLC0006", Csrs.Common.Resources.Errors);
            }

            // When no message was chosen, ErrorInfo is left as it came in.
            if (!string.IsNullOrEmpty(errMsg))
            {
                ErrorInfo = new CsrsValidationError(prop.Name, string.Empty, loadCasename + errMsg, "LDCSModel",
                                                        false, EnumErrorType.Error, EnumErrorCategory.InvalidValue, string.Empty,
                                                        System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);
            }
        }
        #endregion
        #endregion

        #endregion

    
        /// <summary>The actual (FEM) value, the acceptable limit (LM) and the full formula texts, as the OT pattern generation names them.</summary>
        public DataAttribute<float> Actual { get { return FEM; } }
        /// <summary>
        /// Each alias returns the same attribute object, so changes made through either name are
        /// shared.
        /// </summary>
        public DataAttribute<float> AcceptableLimit { get { return LM; } }
        public DataAttribute<string> Expression { get { return LDMFormula; } }
        public DataAttribute<string> FormulaArg1 { get { return OriginalFormula; } }
    
        /// <summary>The default, actual (FEM) and result (LM) values, the rule applied (the full formula) and its display, as the batch re-run's pattern regeneration names them.</summary>
        public DataAttribute<float> DefaultValue { get { return Default; } }
        public DataAttribute<float> ActualValue { get { return FEM; } }
        public DataAttribute<float> Result { get { return LM; } }
        public DataAttribute<string> RuleApplied { get { return LDMFormula; } }
        public DataAttribute<string> RuleTypeDisplay { get { return OriginalFormula; } }
    
        /// <summary>The batch re-run's BC pattern regeneration names: default, actual (FEM), display (LM) values, editable flag, full formula (LDM), shown formula.</summary>
        public float defaultValue { get { return Default.Value; } set { Default.Value = value; } }
        public float actualValue { get { return FEM.Value; } set { FEM.Value = value; } }
        /// <summary>
        /// Writes LM's Value; on an editable entry FEM follows it, provided that setting Value
        /// raises LM's PropertyChanged.
        /// </summary>
        public float displayValue { get { return LM.Value; } set { LM.Value = value; } }
        public DataAttribute<bool> CanEditable { get { return IsEditable; } }
        /// <summary>
        /// The names cross over: originalFormula reads and writes LDMFormula, while CalculateOn
        /// reads and writes OriginalFormula.
        /// </summary>
        public string originalFormula { get { return LDMFormula.Value; } set { LDMFormula.Value = value; } }
        public string humanReadableString { get { return Formula.Value; } set { Formula.Value = value; } }
        public string CalculateOn { get { return OriginalFormula.Value; } set { OriginalFormula.Value = value; } }
    }



}
