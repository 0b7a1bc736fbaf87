/*
 * Holds a load case's bending moment adjustment as three validated attributes: an ADJ flag, a Sign
 * and a Calculated value. Two change handlers keep them consistent: ADJ set to "N" in any letter
 * case empties Sign and resets Calculated to -1, and a Calculated of exactly zero empties Sign.
 * The handlers and the validation act only when the parent LoadCase's IsDefinedPattern is true;
 * LoadCase's SWBM setter makes it the parent. ValidateObject passes each key to ValidateProperty,
 * which can replace the error before the base check.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.Interfaces;
using System;

namespace Csrs.DataModelEntities.Model
{
    public class ClsSWBM : BaseItem
    {
        public ClsSWBM()
        {
            // Resource set from which each attribute's display name is read.
            string programName = Csrs.Common.Resources.LoadCaseControlResources;

            // Each attribute uses ValidateData as its validator, so validation of a key runs
            // through ValidateObject below.
            m_ADJ = RegisterNewProperty<string>(nameof(ADJ), ValidateData, Csrs.Common.CsrsFrameworkHelper.GetResourceText("SWBMADJ", programName), false, null, EnumInputType.DataBox);
            m_Sign = RegisterNewProperty<string>(nameof(Sign), ValidateData, Csrs.Common.CsrsFrameworkHelper.GetResourceText("SWBMSign", programName), false, null, EnumInputType.DataBox);
            m_Calculated = RegisterNewProperty<double>(nameof(Calculated), ValidateData, Csrs.Common.CsrsFrameworkHelper.GetResourceText("SWBMCalculated", programName), false, null, EnumInputType.DataBox);

            // Starts at -1, the value the ADJ handler also resets to. With ADJ empty (not "N"), -1
            // fails the 0 to 100 range check once the case's pattern is defined.
            Calculated.Value = -1;
            ADJ.Value = string.Empty;
            this.Sign.Value = "";

            AddGroupOfDependents(new System.Collections.Generic.List<string>() { this.ADJ.PropertyName, this.Sign.PropertyName, this.Calculated.PropertyName }.ToArray());

            // Subscribed after the defaults are set, so those assignments do not run the handlers.
            this.ADJ.PropertyChanged += ADJ_PropertyChanged;
            this.Calculated.PropertyChanged += Calculated_PropertyChanged;

        }

        private void ADJ_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

            if (this.Parent == null)
            {
                return;
            }
            LoadCase lcobj = this.Parent as LoadCase;
            // With the pattern undefined, the entered values are left as they are.
            if (!lcobj.IsCopyLoadCaseEnabled)
            {
                return;
            }
            if (String.IsNullOrEmpty(this.ADJ.Value))
            {
                return;
            }
            // Upper-casing makes "n" clear the values as "N" does; any other value changes
            // nothing.
            string adj = this.ADJ.Value.ToUpper();
            if (adj == "N")
            {
                this.Sign.Value = string.Empty;
                Calculated.Value = -1;
            }
        }

        private void Calculated_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {

            if (this.Parent == null)
            {
                return;
            }
            LoadCase lcobj = this.Parent as LoadCase;
            if (!lcobj.IsCopyLoadCaseEnabled)
            {
                return;
            }
            // Exact comparison: 0.0001 leaves Sign as it is.
            if (this.Calculated.Value.Equals(0d))
            {
                this.Sign.Value = string.Empty;
            }
        }

        private DataAttribute<string> m_ADJ;
        private DataAttribute<string> m_Sign;
        private DataAttribute<double> m_Calculated;

        public DataAttribute<string> ADJ
        {
            get
            {
                return m_ADJ;
            }
            set
            {
                m_ADJ = value;
                OnPropertyChanged("ADJ");
            }
        }
        public DataAttribute<string> Sign
        {
            get
            {
                return m_Sign;
            }
            set
            {
                m_Sign = value;
                OnPropertyChanged("Sign");
            }
        }
        public DataAttribute<double> Calculated
        {
            get
            {
                return m_Calculated;
            }
            set
            {
                m_Calculated = value;
                OnPropertyChanged("Calculated");
            }
        }
        /// <summary>
        /// Raises both change notifications under the given property name.
        /// </summary>
        public override void RaiseError(string propertyname)
        {
            OnPropertyChanged(propertyname);
            RaisePropertyChanged(propertyname);
        }
        private string m_UniqueId;
        [Newtonsoft.Json.JsonIgnoreAttribute]
        public override string UniqueID
        {
            get
            {
                // With a parent case, LoadCase's UniqueID is its LoadCaseID as text (an int's hash
                // is the int), so case 7 gives "SWBM7"; without a parent the id is just "SWBM".
                string id = "SWBM";
                if (Parent != null)
                {
                    id += ((Parent as LoadCase)).UniqueID.ToString();
                }
                return id;
            }

        }

        /// <summary>
        /// True when the load case checks find the adjusted load case unbalanced.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsUnbalancedLC { get; set; }

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // ErrorInfo is passed by ref, so an error set here is what the base check receives.
            this.ValidateProperty(ref key, this.GetItem(key), ref ErrorInfo);
            return base.ValidateObject(key, ErrorInfo);
        }


        private void ValidateProperty(ref string key, IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {
            if (this.Parent == null)
            {
                return;
            }

            LoadCase lcobj = this.Parent as LoadCase;
            if (!lcobj.IsCopyLoadCaseEnabled)
            {
                return;
            }

            Func<bool> VaildateClassification = () =>
            {
                // True when ADJ is not "N" and Calculated lies outside 0 to 100: ADJ "Y" with 120
                // is true, with 100 it is false.
                if (!string.Equals(this.ADJ.Value, "N", StringComparison.OrdinalIgnoreCase) &&
                    (this.Calculated.Value < 0 || this.Calculated.Value > 100))
                {
                    return true;
                }
                return false;
            };
            var lstdepenedents = new System.Collections.Generic.List<IDataAttribute>() { this.ADJ, this.Sign, this.Calculated };
            // Message prefix: the formatted case label with the case id, followed by the
            // property's display name.
            string header = string.Format(Csrs.Common.CsrsFrameworkHelper.GetResourceText("LoadCase", Csrs.Common.Resources.LoadCaseControlResources), lcobj.LoadCaseID.Value.ToString()) + prop.DisplayName;
            // This test compares against "N" in any letter case, like the handler above.
            if (prop.Equals(this.ADJ) && this.ADJ.Value.ToString().Equals("N", StringComparison.OrdinalIgnoreCase))
            {
                // Once ADJ is "N", Sign and Calculated need no values, so their earlier errors are
                // dropped.
                this.Sign.ClearError();
                this.Calculated.ClearError();
                return;
            }

            // Any of the three left without a value while ADJ is not "N" gives GLC0007. An empty
            // Sign is allowed when Calculated is 0, the state the Calculated handler produces.
            if (!this.ADJ.Value.ToString().Equals("N", StringComparison.OrdinalIgnoreCase) && lstdepenedents.Contains(prop) && !prop.HasValue)
            {
                if (prop.Equals(this.Sign) && this.Calculated.Value.Equals(0d)) return;
                string header1 = header + Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("GLC0007");
                ErrorInfo = new CsrsValidationError(prop.PropertyName, "", header1, "LDCSModel", true, EnumErrorType.Error, EnumErrorCategory.ERROR); return;
            }
            // The range check applies only when Calculated itself is validated and already has a
            // value.
            if (prop.Equals(this.Calculated) && VaildateClassification())
            {
                string header2 = header + Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("GLC0003");
                ErrorInfo = new CsrsValidationError(prop.PropertyName, "", header2, "LDCSModel", true, EnumErrorType.Error, EnumErrorCategory.ERROR); return;
            }

        }

    }
}
