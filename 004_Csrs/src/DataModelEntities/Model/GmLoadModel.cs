/*
 * Holds one load pattern's GM values (default, LM and FEM), their tooltips and its flags as data
 * attributes registered with the base item, and checks LM against the parent LoadPattern. The
 * constructor registers the attributes, then subscribes to LM's change event so that, while
 * IsEditable is true, FEM takes LM's value. Validation runs from ValidateObject, which fetches the
 * attribute by key and passes it to ValidateProperty; that method sets FEM's input type and may
 * replace the error handed on to the base class. The later members expose the same attributes, or
 * their values, under other names.
 */
using System;
using System.Linq;
using System.Text;
using Csrs.Common;
using Csrs.Common.Validation;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Csrs.Interfaces;
using Newtonsoft.Json;
using System.ComponentModel;

namespace Csrs.DataModelEntities.Model
{
    public class GmLoadModel : BaseItem
    {
        /// <summary>
        /// Backing fields for the public attributes; each holds the object the constructor
        /// registers until a setter replaces it.
        /// </summary>
        DataAttribute<bool> m_isEditable = null;
        DataAttribute<bool> m_isNewPattern = null;
        DataAttribute<float> m_Default = null;
        DataAttribute<float> m_LM = null;
        DataAttribute<float> m_FEM = null;
        DataAttribute<string> m_DefaultToolTip = null;
        DataAttribute<string> m_LMToolTip = null;
        DataAttribute<string> m_FEMToolTip = null;
        DataAttribute<bool> m_IsPatternUserDefined = null;

        public GmLoadModel()
            : base()
        {
            #region property declarations
            string CSRS_RESX_FileName = "Csrs.Resources.LoadCaseControl";

            m_isEditable = RegisterNewProperty<bool>("IsEditable", null);
            m_Default = RegisterNewProperty<float>("Default", null);
            m_DefaultToolTip = RegisterNewProperty<string>("DefaultToolTip", null);
            m_LMToolTip = RegisterNewProperty<string>("LMToolTip", null);
            m_FEMToolTip = RegisterNewProperty<string>("FEMToolTip", null);
            m_isNewPattern = RegisterNewProperty<bool>("IsNewPattern", null);
            m_IsPatternUserDefined = RegisterNewNullProperty<bool>("IsPatternUserDefined", null, "", true);

            // Only LM and FEM get a validation callback and a GetConfigurationValue result; the
            // other registrations pass null for the callback.
            m_LM = RegisterNewProperty<float>("LM", (key => ValidateData(key)), GetConfigurationValue("GMLM", CSRS_RESX_FileName), true);
            m_FEM = RegisterNewProperty<float>("FEM", (key => ValidateData(key)), GetConfigurationValue("GMFEM", CSRS_RESX_FileName), true);

            #endregion

            // Must follow the registration above, because m_LM is null until then. The handler
            // stays on this object; an LM object assigned later through the setter does not carry
            // it.
            LM.PropertyChanged += GM_LMValue_PropertyChanged;

            // Only LM's name is put in the validatable list.
            AddValidationRules();
        }

        /// <summary>
        /// Ignores e.PropertyName, so any change LM reports is copied. For example, LM set to 2.5
        /// while IsEditable.Value is true gives FEM 2.5; while false, FEM keeps its value.
        /// </summary>
        private void GM_LMValue_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsEditable.Value)
            {
                FEM.Value = LM.Value;
            }
        }

        #region Event
        /// <summary>
        /// Declared on this class and raised by the setters below and by RaiseError.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
        #endregion Event

        #region Public Properties
        /// <summary>
        /// Unlike the other attribute setters, this one raises no change notification.
        /// </summary>
        public DataAttribute<bool> IsEditable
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

        /// <summary>The GM's formula as shown, the loading manual's formula and the formula as LDCS gave it.</summary>
        public DataAttribute<string> Formula { get; set; } = new DataAttribute<string>();
        /// <summary>
        /// Created inline rather than through RegisterNewProperty, so they have no validation
        /// callback.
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
                m_Default = value;
                OnPropertyChanged("Default");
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
                OnPropertyChanged("LM");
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
                OnPropertyChanged("FEM");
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
                OnPropertyChanged("DefaultToolTip");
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
                OnPropertyChanged("LMToolTip");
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
                OnPropertyChanged("FEMToolTip");
            }
        }

        public DataAttribute<bool> IsNewPattern
        {
            get
            {
                return m_isNewPattern;
            }
            set
            {
                m_isNewPattern = value;
                OnPropertyChanged("IsNewPattern");
            }
        }

        public DataAttribute<bool> IsPatternUserDefined
        {
            get
            {
                return m_IsPatternUserDefined;
            }
            set
            {
                m_IsPatternUserDefined = value;
                OnPropertyChanged("IsPatternUserDefined");
            }
        }
        #endregion

        /// <summary>
        /// Kept out of JSON output; the getter needs a non-null Parent and yields the parent's ID
        /// followed by this type's name.
        /// </summary>
        [JsonIgnore]
        public override string UniqueID
        {
            get
            {
                return Parent.UniqueID + GetType().Name;
            }
        }

        private void AddValidationRules()
        {
            RegisterValidatableList(new string[] { LM.Name });
        }

        /// <summary>
        /// Raises this class's own event and the base class's notification, so listeners on either
        /// one see the error.
        /// </summary>
        public override void RaiseError(string propertyname)
        {
            OnPropertyChanged(propertyname);
            base.OnPropertyChanged(propertyname);
        }

        /// <summary>
        /// ValidateProperty may replace ErrorInfo through its ref parameter; the base call then
        /// receives that replacement, not the error passed in.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            var P1 = GetProperty(key);
            ValidateProperty(ref key, P1, ref ErrorInfo);
            return base.ValidateObject(key, ErrorInfo);
        }

        private void ValidateProperty(ref string key, IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {
            // Returns without an error when the parent is not a LoadPattern or its load condition
            // contains "Harbour"; in both cases FEM's input type is left unchanged.
            var loadPatternItem = Parent as LoadPattern;

            if (loadPatternItem == null)
                return;

            if (loadPatternItem.SelLoadCondition.Value.Contains("Harbour"))
                return;

            // Runs for whichever property is validated, before the LM check. With Default 1.0 and
            // FEM 1.0, FEM is AUTOCALCULATED; with FEM 1.2 it is USERDEFINED.
            FEM.InputType = Default.Value.Equals(FEM.Value) ? EnumInputType.AUTOCALCULATED : EnumInputType.USERDEFINED;

            // The range checks apply only to LM, and only while it is editable.
            if (!prop.Equals(LM))
                return;

            if (!m_isEditable.Value)
                return;

            // The message starts with the "LoadPattern" text formatted with the pattern's ID,
            // followed by LM's display name.
            string strProperty = string.Format(GetConfigurationValue("LoadPattern", "Csrs.Resources.LoadCaseControl"), loadPatternItem.LoadPatternID.Value) + LM.DisplayName;
            string strFormatDescription = "";

            // -1 is handled apart from other non-positive values: it gives GLC0007 only when the
            // parent's IsFEM is true, and otherwise passes. Values such as 0 or -0.5 give GLC0006,
            // and positive values give no error.
            if (LM.Value.Equals(-1))
            {
                if (loadPatternItem.IsFEM.Value)
                    strFormatDescription = GetConfigurationValue("GLC0007", Csrs.Common.Resources.Errors);
            }
            else if (LM.Value <= 0)
            {
                strFormatDescription = GetConfigurationValue("GLC0006", Csrs.Common.Resources.Errors);
            }

            if (!string.IsNullOrEmpty(strFormatDescription))
            {
                // An error is built only when a description was chosen; assigning the ref
                // parameter hands it back to ValidateObject.
                ErrorInfo = new CsrsValidationError(prop.ItemName(), "", strProperty + strFormatDescription, "LDCSModel", false, EnumErrorType.ERROR, EnumErrorCategory.DATAINTEGRITY, "", "", 0);
            }
        }
    
        /// <summary>The actual (FEM) value, the acceptable limit (LM) and the full formula texts, as the OT pattern generation names them.</summary>
        public DataAttribute<float> Actual { get { return FEM; } }
        /// <summary>
        /// These return the same attribute objects, not copies, so changes made through them change
        /// LM, FEM and the formulas.
        /// </summary>
        public DataAttribute<float> AcceptableLimit { get { return LM; } }
        public DataAttribute<string> FormulaArg1 { get { return LDMFormula; } }
        public DataAttribute<string> ExpressionDisplay { get { return OriginalFormula; } }
    
        /// <summary>The default, actual (FEM) and result (LM) values, the rule applied (the full formula) and its display, as the batch re-run's pattern regeneration names them.</summary>
        public DataAttribute<float> DefaultValue { get { return Default; } }
        public DataAttribute<float> ActualValue { get { return FEM; } }
        public DataAttribute<float> Result { get { return LM; } }
        public DataAttribute<string> RuleApplied { get { return LDMFormula; } }
        public DataAttribute<string> RuleTypeDisplay { get { return OriginalFormula; } }
    
        /// <summary>The batch re-run's BC pattern regeneration names: default, actual (FEM), display (LM) values, editable flag, full formula (LDM), shown formula.</summary>
        public float defaultValue { get { return Default.Value; } set { Default.Value = value; } }
        public float actualValue { get { return FEM.Value; } set { FEM.Value = value; } }
        public float displayValue { get { return LM.Value; } set { LM.Value = value; } }
        /// <summary>
        /// Returns the IsEditable attribute itself, with no setter.
        /// </summary>
        public DataAttribute<bool> CanEditable { get { return IsEditable; } }
        /// <summary>
        /// originalFormula maps to LDMFormula, while CalculateOn maps to OriginalFormula, so the
        /// names do not match their targets.
        /// </summary>
        public string originalFormula { get { return LDMFormula.Value; } set { LDMFormula.Value = value; } }
        public string humanReadableString { get { return Formula.Value; } set { Formula.Value = value; } }
        public string CalculateOn { get { return OriginalFormula.Value; } set { OriginalFormula.Value = value; } }
    }



}
