/*
 * Holds one draught entry of a load pattern: a default value, an LM value, a FEM value, tooltips,
 * an editable flag and a rule code. A handler on LM copies, maximises or minimises into FEM
 * according to DraughtRuleCondition. Validation goes from ValidateObject to ValidateProperty,
 * which resets FEM's input type from the parent LoadPattern. For editable entries it then checks
 * FEM (BC patterns) or LM (other patterns) against the root model's scantling draught. The alias
 * properties at the end return the same attribute objects or their values, so every name reads and
 * writes one shared state.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace Csrs.DataModelEntities.Model
{
    public class LDCSDraught : BaseItem
    {
        #region Private Variables
        /// <summary>
        /// Each field is filled once in the constructor, and the public properties below hand out
        /// these same attribute objects.
        /// </summary>
        private DataAttribute<bool> m_isEditable;
        private DataAttribute<float> m_Default;
        private DataAttribute<float> m_LM;
        private DataAttribute<float> m_FEM;
        private DataAttribute<string> m_DefaultToolTip;
        private DataAttribute<string> m_LMToolTip;
        private DataAttribute<string> m_FEMToolTip;
        /// <summary>
        /// A string rule code matched in the LM handler against "1", "2", "3" and "NoRule"; any
        /// other value leaves FEM untouched.
        /// </summary>
        private DataAttribute<string> m_DraughtRuleCondition;
        private DataAttribute<bool> m_IsPatternUserDefined;
        #endregion
        #region Constructor
        public LDCSDraught()
        {
            #region Initialisation

            // The resource manager's base name, used to look up the LM and FEM tooltip texts
            // below.
            var baseResource = Csrs.Resources.LoadCaseControl.Resource.ResourceManager.BaseName;
            m_isEditable = RegisterNewProperty<bool>(nameof(IsEditable));
            m_Default = RegisterNewProperty<float>(nameof(Default));
            m_DraughtRuleCondition = RegisterNewProperty<string>(nameof(DraughtRuleCondition));
            m_DefaultToolTip = RegisterNewProperty<string>(nameof(DefaultToolTip));
            m_LMToolTip = RegisterNewProperty<string>(nameof(LMToolTip));
            m_FEMToolTip = RegisterNewProperty<string>(nameof(FEMToolTip));

            m_IsPatternUserDefined = RegisterNewNullProperty<bool>(nameof(IsPatternUserDefined));

            // LM and FEM are the only properties registered with ValidateData as their validator.
            m_LM = RegisterNewNullProperty<float>(nameof(LM), ValidateData);
            m_LMToolTip.Value = CsrsFrameworkHelper.GetResourceText(nameof(Csrs.Resources.LoadCaseControl.Resource.DraughtLM), baseResource);

            m_FEM = RegisterNewProperty<float>(nameof(FEM), ValidateData);
            m_FEMToolTip.Value = CsrsFrameworkHelper.GetResourceText(nameof(Csrs.Resources.LoadCaseControl.Resource.DraughtFEM), baseResource);

            // Runs only after every attribute above has been registered and both tooltips set.
            PopulateDataDictionaryAttributes(this);

            LM.PropertyChanged += DraughtLMValue_PropertyChanged;

            #endregion
        }
        #endregion  
        #region Properties
        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }
        /// <summary>
        /// Recomputes FEM from Default and LM whenever LM raises a change. With Default 12.5 and LM
        /// 14, rule "2" sets FEM to 14 and rule "3" sets it to 12.5. Rule "1" changes nothing.
        /// </summary>
        private void DraughtLMValue_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (DraughtRuleCondition.Value)
            {
                case "1":
                    {
                        break;
                    }
                case "2":
                    {
                        FEM.Value = Math.Max(Default.Value, LM.Value);
                        break;
                    }
                case "3":
                    {
                        FEM.Value = Math.Min(Default.Value, LM.Value);
                        break;
                    }
                case "NoRule":
                    {
                        // Under "NoRule", LM 11.2 sets FEM to 11.2, while an LM of -999999 keeps
                        // the current FEM.
                        if (LM.Value != -999999)
                            FEM.Value = LM.Value;
                        break;
                    }
            }

        }

        #endregion
        public DataAttribute<bool> IsPatternUserDefined
        {
            get { return m_IsPatternUserDefined; }
            set { m_IsPatternUserDefined = value; RaisePropertyChanged(nameof(IsPatternUserDefined)); }
        }
        /// <summary>
        /// The pattern that holds the draught.
        /// </summary>
        private BaseItem DataModelContainer
        {
            // Parent is expected to be a LoadPattern; ValidateProperty returns early when it is
            // not.
            get { return Parent; }
        }

        /// <summary>
        /// Built from the parent's id plus the runtime type name, so a parent id "P12" gives
        /// "P12LDCSDraught". The value is left out of JSON.
        /// </summary>
        [JsonIgnore]
        public override string UniqueID =>
               DataModelContainer.UniqueID + GetType().Name;

        public DataAttribute<bool> IsEditable
        {
            get { return m_isEditable; }
            set { m_isEditable = value; RaisePropertyChanged(nameof(IsEditable)); }
        }
        /// <summary>The draught's rule formula, the loading manual's formula and its state (2 min, 3 max), as LDCS gives them.</summary>
        public DataAttribute<string> Formula { get; set; } = new DataAttribute<string>();
        public DataAttribute<string> LDMFormula { get; set; } = new DataAttribute<string>();
        public DataAttribute<string> LDMState { get; set; } = new DataAttribute<string>();

        public DataAttribute<float> Default
        {
            get { return m_Default; }
            set { m_Default = value; RaisePropertyChanged(nameof(Default)); }
        }

        public DataAttribute<float> LM
        {
            get { return m_LM; }
            set { m_LM = value; RaisePropertyChanged(nameof(LM)); }
        }

        public DataAttribute<float> FEM
        {
            get { return m_FEM; }
            set { m_FEM = value; RaisePropertyChanged(nameof(FEM)); }
        }

        public DataAttribute<string> DefaultToolTip
        {
            get { return m_DefaultToolTip; }
            set { m_DefaultToolTip = value; RaisePropertyChanged(nameof(DefaultToolTip)); }
        }

        public DataAttribute<string> LMToolTip
        {
            get { return m_LMToolTip; }
            set { m_LMToolTip = value; RaisePropertyChanged(nameof(LMToolTip)); }
        }

        public DataAttribute<string> FEMToolTip
        {
            get { return m_FEMToolTip; }
            set { m_FEMToolTip = value; RaisePropertyChanged(nameof(FEMToolTip)); }
        }
        public DataAttribute<string> DraughtRuleCondition
        {
            get { return m_DraughtRuleCondition; }
            set { m_DraughtRuleCondition = value; RaisePropertyChanged(nameof(DraughtRuleCondition)); }
        }
        

        #region Base Method
        /// <summary>
        /// Sends a change notification for the property first. If GetItem finds no attribute under
        /// that name, nothing more happens.
        /// </summary>
        public override void RaiseError(string propertyname)
        {
            RaisePropertyChanged(propertyname);
            GetItem(propertyname)?.RaiseError();
        }

        private void AddValidationRules()
        {
            // Puts LM and FEM in a single group of dependent properties.
            AddGroupOfDependents(new string[] { LM.PropertyName, FEM.PropertyName });
        }

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // ErrorInfo is passed by reference, so an error created in ValidateProperty is the one
            // handed to the base validation.
            ValidateProperty(ref key, GetItem(key), ref ErrorInfo);
            return base.ValidateObject(key, ErrorInfo);
        }
        #endregion

        /// <summary>
        /// FEM's input type is reset on every call, even for entries that are not editable, before
        /// the editable check returns early.
        /// </summary>
        private void ValidateProperty(ref string key, IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {
            var pattern = DataModelContainer as LoadPattern;
            if (pattern == null)
            {
                return;
            }

            // A substring test that is case-sensitive: any tech name containing "BC" anywhere
            // counts as a bridge class pattern.
            var isBridgeClass = pattern.PatternTechName.Value.Contains("BC");
            if (!isBridgeClass)
            {
                // Outside bridge class patterns, FEM gets a text box when it equals Default and a
                // combo box otherwise. For example, Default 10 with FEM 10 gives TextBox, and FEM
                // 11 gives ComboBox.
                FEM.InputType =
                    Default.Value.Equals(FEM.Value)
                        ? EnumInputType.TextBox
                        : EnumInputType.ComboBox;
            }
            else
            {
                // Bridge class patterns hide FEM input for abnormal loads and otherwise show a
                // text box.
                FEM.InputType = pattern.IsAbnormalLoad.Value ? EnumInputType.None : EnumInputType.TextBox;
            }

            if (!m_isEditable.Value)
            {
                return;
            }

            // Only one attribute is checked per pattern kind: FEM for bridge class patterns and LM
            // for the others. Keys for any other property add no error here.
            if (isBridgeClass && prop.Equals(FEM))
            {
                Validate(FEM, ref ErrorInfo);
            }
            else if (!isBridgeClass && prop.Equals(LM))
            {
                Validate(LM, ref ErrorInfo);
            }
        }

        /// <summary>
        /// Checks one draught value in a fixed order: the -1 or -999999 case first, then values at
        /// or below zero, then values above the scantling draught. Only the first matching case
        /// yields a message.
        /// </summary>
        private void Validate(DataAttribute<float> prop, ref CsrsValidationError ErrorInfo)
        {
            // The upper limit comes from the root model's scantling draught and is read again on
            // each call.
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            var rigDraught = root.PrincipleParticularsModel.ScantlingDraught.Value;
            var pattern = DataModelContainer as LoadPattern;
            var propertyCommonText = string.Format(CsrsFrameworkHelper.GetResourceText(nameof(Csrs.Resources.LoadCaseControl.Resource.LoadPattern), "Csrs.Resources.LoadCaseControl"),
                pattern.PatternTechName.Value) + prop;
            string propertyAreaValidationText = string.Empty;

            // False when the value equals -1 or prints as "-999999", and those values take the
            // first branch below.
            var isNotEmptyProperty = (!prop.Value.Equals(-1f) && !prop.Value.ToString().Equals("-999999"));

            if (!isNotEmptyProperty)
            {
                // For abnormal load patterns this branch adds no message.
                if (!pattern.IsAbnormalLoad.Value)
                {
                    propertyAreaValidationText = CsrsFrameworkHelper.GetErrorMessage("GLC0007");
                    // For patterns A7a and A7b, an LM of -1 is rewritten to -999999 and a change
                    // is raised. The GLC0007 message is still reported.
                    if (prop.PropertyName == nameof(LM) && (pattern.PatternTechName.Value == "A7a" || pattern.PatternTechName.Value == "A7b"))
                    {
                        prop.Value = -999999f;
                        RaisePropertyChanged(nameof(LM));
                    }
                }
            }
            else if (prop.Value <= 0f
                && prop.Value.ToString() != "-999999")
            {
                propertyAreaValidationText = CsrsFrameworkHelper.GetErrorMessage("GLC0006");
            }
            else if (prop.Value > rigDraught + 0.001)
            {
                propertyAreaValidationText = string.Format(CsrsFrameworkHelper.GetErrorMessage("GLC0002"),
                                root.PrincipleParticularsModel.ScantlingDraught.DisplayName);
            }

            var propMessage = propertyCommonText + propertyAreaValidationText;
            // An error object is built and registered only when one of the checks produced a
            // message; otherwise ErrorInfo keeps what the caller passed in.
            if (!String.IsNullOrEmpty(propertyAreaValidationText))
            {
                ErrorInfo = new CsrsValidationError(prop.ToString(), string.Empty,
                propMessage, nameof(LDCSModel), false, 0, 0, string.Empty, string.Empty, pattern.ID.Value);
                CsrsFrameworkHelper.AddValidationError(ErrorInfo);
            }
        }
    
        /// <summary>The actual (FEM) value, the acceptable limit (LM), and the no-rule flag, editable range and text shown, as the OT pattern generation names them.</summary>
        public DataAttribute<float> Actual { get { return FEM; } }
        /// <summary>
        /// Returns the LM attribute itself, so a write through AcceptableLimit changes LM and fires
        /// its handler like a direct write.
        /// </summary>
        public DataAttribute<float> AcceptableLimit { get { return LM; } }
        public DataAttribute<string> FormulaArg1 { get; set; } = new DataAttribute<string>();
        public DataAttribute<string> FormulaArg2 { get; set; } = new DataAttribute<string>();
        public DataAttribute<string> ExpressionDisplay { get; set; } = new DataAttribute<string>();
    
        /// <summary>The default, actual (FEM) and result (LM) values, the rule type, the rule applied and its display, as the batch re-run's pattern regeneration names them.</summary>
        public DataAttribute<float> DefaultValue { get { return Default; } }
        public DataAttribute<float> ActualValue { get { return FEM; } }
        /// <summary>
        /// Result is LM and ActualValue is FEM, so the same rule handler links these two aliases.
        /// </summary>
        public DataAttribute<float> Result { get { return LM; } }
        public DataAttribute<string> RuleType { get { return FormulaArg1; } }
        public DataAttribute<string> RuleApplied { get { return ExpressionDisplay; } }
        public DataAttribute<string> RuleTypeDisplay { get { return FormulaArg2; } }
    
        /// <summary>The batch re-run's BC pattern regeneration names: default, actual (FEM), display (LM) values, editable flag, full formula (LDM), shown formula.</summary>
        public float defaultValue { get { return Default.Value; } set { Default.Value = value; } }
        /// <summary>
        /// These plain values go through to the attribute values, so setting displayValue to 9
        /// makes LM.Value 9.
        /// </summary>
        public float actualValue { get { return FEM.Value; } set { FEM.Value = value; } }
        public float displayValue { get { return LM.Value; } set { LM.Value = value; } }
        public DataAttribute<bool> CanEditable { get { return IsEditable; } }
        public string originalFormula { get { return LDMFormula.Value; } set { LDMFormula.Value = value; } }
        public string humanReadableString { get { return Formula.Value; } set { Formula.Value = value; } }
        /// <summary>
        /// textBoxMode reads and writes LDMState.Value, and originalFormula and humanReadableString
        /// do the same for LDMFormula and Formula.
        /// </summary>
        public string textBoxMode { get { return LDMState.Value; } set { LDMState.Value = value; } }
    }



}
