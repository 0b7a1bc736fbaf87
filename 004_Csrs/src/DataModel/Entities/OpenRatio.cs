/*
 * Holds one open-ratio row of a compartment: a filling level, four nullable opening coefficients
 * and sloshing values, each created as a registered data attribute in the constructor with
 * ValidateData as its validator. The row finds its compartment through Parent, and from it takes
 * its zero-based place and the compartment's row count. UniqueID and ValidateProperty build the
 * same "OR" + row count + "." + filling-level pattern, and ValidateProperty uses a match to decide
 * whether to fill in the row number and source label. When the compartment's options are valid
 * input, an empty nullable coefficient produces a blank-input error that ValidateObject passes on
 * through ErrorInfo.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Interfaces;
using System;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    public class OpenRatio : BaseItem
    {
        #region Private Members
        /// <summary>
        /// Backing attribute of the filling level; its value also gives Name, which UniqueID and
        /// the error label use to identify the row.
        /// </summary>
        DataAttribute<double> m_fillingLevel;

        /// <summary>
        /// Nullable so the value can be empty; ValidateProperty reads these as
        /// NDataAttribute&lt;double&gt; and treats a null value as blank input.
        /// </summary>
        NDataAttribute<double> m_alpha_wf;
        NDataAttribute<double> m_alpha_wt;
        NDataAttribute<double> m_alpha_wl;
        NDataAttribute<double> m_alpha_grd;

        DataAttribute<double> m_fwf;
        DataAttribute<double> m_fgrd;
        DataAttribute<double> m_ltkh;
        DataAttribute<double> m_btkh;
        DataAttribute<double> m_hFill;
        DataAttribute<double> m_lslh;
        DataAttribute<double> m_bslh;
        DataAttribute<double> m_pslhLng;
        DataAttribute<double> m_pslhT;
        DataAttribute<double> m_pslhLngPart;
        DataAttribute<double> m_pslhTPart;
        //added new formulaheight for sloshing calculation
        double m_fslh;
        double m_fslhPart;
        DataAttribute<double> m_lslhWaterTight;
        DataAttribute<double> m_lslhWash;
        DataAttribute<double> m_bslhWaterTight;
        DataAttribute<double> m_bslhWash;
        /// <summary>
        /// Safe Return to Port-Metecentric height for OR
        /// </summary>
        DataAttribute<double> m_gm;
        #endregion

        #region Public Members
        /// <summary>
        /// to store the openratio filling level
        /// </summary>
        public DataAttribute<double> FillingLevel
        {
            get
            {
                return m_fillingLevel;
            }
            // Replaces the attribute object without raising a change notification; Name and
            // UniqueID then read the new object's value.
            set
            {
                m_fillingLevel = value;
            }
        }
        public NDataAttribute<double> Alpha_wf
        {
            get { return m_alpha_wf; }
            // Replacing the attribute object also changes XOpenRatio, which returns this same
            // field.
            set { m_alpha_wf = value; NotifyPropertyChanged("Alpha_wf"); }
        }

        public NDataAttribute<double> Alpha_wt
        {
            get { return m_alpha_wt; }
            set { m_alpha_wt = value; NotifyPropertyChanged("Alpha_wt"); }
        }

        public NDataAttribute<double> Alpha_wl
        {
            get { return m_alpha_wl; }
            set { m_alpha_wl = value; NotifyPropertyChanged("Alpha_wl"); }
        }

        public NDataAttribute<double> Alpha_grd
        {
            get { return m_alpha_grd; }
            set { m_alpha_grd = value; NotifyPropertyChanged("Alpha_grd"); }
        }
        /// <summary>
        /// The opening ratios by the members that have the openings, as the compartment reads them:
        /// X of the transverse web frames (Alpha_wf), Y of the longitudinal wash bulkheads
        /// (Alpha_wl), Z of the longitudinal girders (Alpha_grd), and of the transverse wash
        /// bulkheads (Alpha_wt).
        /// </summary>
        [JsonIgnore]
        public NDataAttribute<double> XOpenRatio
        {
            // A read-only alias of m_alpha_wf with no backing field of its own; JsonIgnore keeps
            // the same value from being serialized a second time under this name.
            get { return m_alpha_wf; }
        }

        [JsonIgnore]
        public NDataAttribute<double> YOpenRatio
        {
            get { return m_alpha_wl; }
        }

        [JsonIgnore]
        public NDataAttribute<double> ZOpenRatio
        {
            get { return m_alpha_grd; }
        }

        [JsonIgnore]
        public NDataAttribute<double> TransWashOpenRatio
        {
            get { return m_alpha_wt; }
        }

        [CompareIgnore]
        public DataAttribute<double> Fwf
        {
            get { return m_fwf; }
            set { m_fwf = value; NotifyPropertyChanged("Fwf"); }
        }
        [CompareIgnore]
        public DataAttribute<double> Fgrd
        {
            get { return m_fgrd; }
            set { m_fgrd = value; NotifyPropertyChanged("Fgrd"); }
        }
        [CompareIgnore]
        public DataAttribute<double> Ltkh
        {
            get { return m_ltkh; }
            set { m_ltkh = value; NotifyPropertyChanged("Ltkh"); }
        }
        [CompareIgnore]
        public DataAttribute<double> Btkh
        {
            get { return m_btkh; }
            set { m_btkh = value; NotifyPropertyChanged("Btkh"); }
        }
        [CompareIgnore]
        public DataAttribute<double> HFill
        {
            get { return m_hFill; }
            // Unlike the setters above, this one and the sloshing setters below raise no change
            // notification.
            set { m_hFill = value; }
        }
        [CompareIgnore]
        public DataAttribute<double> Lslh
        {
            get { return m_lslh; }
            set { m_lslh = value; }
        }
        [CompareIgnore]
        public DataAttribute<double> Bslh
        {
            get { return m_bslh; }
            set { m_bslh = value; }
        }
        [CompareIgnore]
        public DataAttribute<double> PslhLng
        {
            get { return m_pslhLng; }
            set { m_pslhLng = value; }
        }
        [CompareIgnore]
        public DataAttribute<double> PslhT
        {
            get { return m_pslhT; }
            set { m_pslhT = value; }
        }
        [CompareIgnore]
        public DataAttribute<double> PslhLngPart
        {
            get
            {
                return m_pslhLngPart;
            }

            set
            {
                m_pslhLngPart = value;
            }
        }

        [CompareIgnore]
        public DataAttribute<double> PslhTPart
        {
            get
            {
                return m_pslhTPart;
            }

            set
            {
                m_pslhTPart = value;
            }
        }

        /// <summary>
        /// new formulaheight for sloshing calculation
        /// </summary>
        [CompareIgnore]
        public double Fslh
        {
            // Not a DataAttribute, so there is no validator or display name behind it; Fslh starts
            // at 0 from the constructor.
            get
            {
                return m_fslh;
            }

            set
            {
                m_fslh = value;
            }
        }
        [CompareIgnore]
        public double FslhPart
        {
            get
            {
                return m_fslhPart;
            }

            set
            {
                m_fslhPart = value;
            }
        }
        [CompareIgnore]
        public DataAttribute<double> LslhWaterTight
        {
            get
            {
                return m_lslhWaterTight;
            }

            set
            {
                m_lslhWaterTight = value;
            }
        }

        [CompareIgnore]
        public DataAttribute<double> LslhWash
        {
            get
            {
                return m_lslhWash;
            }

            set
            {
                m_lslhWash = value;
            }
        }
        [CompareIgnore]
        public DataAttribute<double> BslhWaterTight
        {
            get
            {
                return m_bslhWaterTight;
            }

            set
            {
                m_bslhWaterTight = value;
            }
        }

        [CompareIgnore]
        public DataAttribute<double> BslhWash
        {
            get
            {
                return m_bslhWash;
            }

            set
            {
                m_bslhWash = value;
            }
        }

        /// <summary> 
        /// Safe Return to Port-Metecentric height for OR
        /// </summary>
        [CompareIgnore]
        public DataAttribute<double> Gm
        {
            get
            {
                return m_gm;
            }

            set
            {
                m_gm = value;
            }
        }

        #endregion
        #region Constructors
        /// <summary>
        /// Each attribute is registered with its key, the shared ValidateData validator, a display
        /// label, a flag, a unit (null where none is given) and the INPUT type.
        /// </summary>
        public OpenRatio() : base()
        {
            m_fillingLevel = RegisterNewProperty<double>("FillingLevel", ValidateData, "Sloshing Pressure, Pslh-lng at filling level", false, null, EnumInputType.INPUT);
            // RegisterNewNullProperty is used only for the four coefficients, which makes them the
            // attributes whose value can be null for the blank check in ValidateProperty.
            m_alpha_wf = RegisterNewNullProperty<double>("Alpha_wf", ValidateData, "Transverse web frame coefficient, alpha_wf", true, "-", EnumInputType.INPUT);
            m_alpha_wt = RegisterNewNullProperty<double>("Alpha_wt", ValidateData, "Transverse wash bulkhead coefficient, alpha_wt", true, "-", EnumInputType.INPUT);
            m_alpha_wl = RegisterNewNullProperty<double>("Alpha_wl", ValidateData, "Longitudinal wash bulkhead coefficient, alpha_wl", true, "-", EnumInputType.INPUT);
            m_alpha_grd = RegisterNewNullProperty<double>("Alpha_grd", ValidateData, "Girder coefficient, alpha_grd", true, "-", EnumInputType.INPUT);

            m_fwf = RegisterNewProperty<double>("Fwf", ValidateData, "Number of transverse web frames and transverse wash bulkheads, f_wf", true, "-", EnumInputType.INPUT);
            m_fgrd = RegisterNewProperty<double>("Fgrd", ValidateData, "Number of longitudinal girders and longitudinal wash bulkheads, f_grd", true, "-", EnumInputType.INPUT);
            m_ltkh = RegisterNewProperty<double>("Ltkh", ValidateData, "Length of cargo tank, l_tk-h", true, "m", EnumInputType.INPUT);
            m_btkh = RegisterNewProperty<double>("Btkh", ValidateData, "Btkh", true, null, EnumInputType.INPUT);
            m_hFill = RegisterNewProperty<double>("HFill", ValidateData, "Filling height, h_fill", true, "m", EnumInputType.INPUT);
            m_lslh = RegisterNewProperty<double>("Lslh", ValidateData, "Effective sloshing length, l_slh", true, "m", EnumInputType.INPUT);
            m_bslh = RegisterNewProperty<double>("Bslh", ValidateData, "Effective sloshing breadth, b_slh", true, "m", EnumInputType.INPUT);
            m_pslhLng = RegisterNewProperty<double>("PslhLng", ValidateData, "Sloshing pressure, Pslh-lng value at filling level", true, "kN/m2", EnumInputType.INPUT);
            m_pslhT = RegisterNewProperty<double>("PslhT", ValidateData, "Sloshing Pressure, Pslh-t value at filling level", true, "kN/m2", EnumInputType.INPUT);
            // The remaining registrations use the key itself as the label, so an error for them
            // shows names such as "PslhLngPart".
            m_pslhLngPart = RegisterNewProperty<double>("PslhLngPart", ValidateData, "PslhLngPart", true, null, EnumInputType.INPUT);
            m_pslhTPart = RegisterNewProperty<double>("PslhTPart", ValidateData, "PslhTPart", true, null, EnumInputType.INPUT);
            // Only m_fslh is set here; m_fslhPart keeps the language default of 0.
            m_fslh = 0;
            m_lslhWaterTight = RegisterNewProperty<double>("LslhWaterTight", ValidateData, "LslhWaterTight", false, null, EnumInputType.INPUT);
            m_lslhWash = RegisterNewProperty<double>("LslhWash", ValidateData, "LslhWash", false, null, EnumInputType.INPUT);
            m_bslhWaterTight = RegisterNewProperty<double>("BslhWaterTight", ValidateData, "BslhWaterTight", false, null, EnumInputType.INPUT);
            m_bslhWash = RegisterNewProperty<double>("BslhWash", ValidateData, "BslhWash", false, null, EnumInputType.INPUT);
            m_gm = RegisterNewProperty<double>("Gm", ValidateData, "Metacentric height", false, null, EnumInputType.INPUT);
        }
        #endregion
        #region Public Methods
        
        public override string UniqueID
        {
            get
            {
                // Parent as CompartmentInformation is null for any other parent, so this check
                // also covers a row with no parent.
                if (CompartmentInfoObject is CompartmentInformation)
                {
                    // The root is resolved again on each read, so the id can change form once the
                    // root's input data object appears or disappears.
                    Root csrsRootObj = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                    if (UtilityMethods.CsrsInputDataObj(csrsRootObj) != null)
                    {
                        // Example: a compartment whose RowCount is 3 and a filling level of 0.5
                        // give "OR3.0.5"; the number is the compartment's count, not this row's
                        // index.
                        return "OR" + CompartmentInfoObject.RowCount + "." + Name;
                    }
                }
                // The plain filling-level text, which is an empty string when FillingLevel is null
                // because Convert.ToString(null) returns "".
                return Name;
            }
        }
        #endregion
        /// <summary>
        /// The compartment that holds the open ratio row.
        /// </summary>
        private CompartmentInformation CompartmentInfoObject
        {
            get { return Parent as CompartmentInformation; }
        }

        /// <summary>
        /// The name of the row: its filling level.
        /// </summary>
        [JsonIgnore]
        public string Name
        {
            get { return Convert.ToString(FillingLevel?.Value); }
        }

        /// <summary>
        /// The row's place in its compartment's open ratios (-1 when it is not one of them).
        /// </summary>
        [JsonIgnore]
        public int RowCount
        {
            // Zero-based position; the ?? gives -1 when there is no compartment, no OpenRatio list
            // or the row is not in it.
            get { return CompartmentInfoObject?.OpenRatio?.IndexOf(this) ?? -1; }
        }

        #region Protected Methods
        /// <summary>
        /// Validate the Rule for ternary value
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // ValidateProperty reports through ErrorInfo, which becomes the error of key.
            ValidateProperty(key, GetProperty(key), ref ErrorInfo);
            // ErrorInfo reaches the base unchanged when ValidateProperty found nothing, or
            // replaced by the blank-input error.
            return base.ValidateObject(key, ErrorInfo);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Method to validate the data for the particular columns
        /// </summary>
        /// <param name="_attribute">
        /// data attribute
        /// </param>
        /// <param name="ErrorInfo">
        /// error info
        /// </param>
        private void ValidateProperty(string key, IDataAttribute _attribute, ref CsrsValidationError ErrorInfo)
        {
            // "N0000" is the no-error sentinel; an error object is built further down only when
            // this has been replaced.
            string ErrMsg = "N0000";
            // Stays 0 when UniqueID is in its plain form, so such errors read "at Row 0".
            int? rowNum = 0;
            var sourceName = String.Empty;

            //Returns if the compartment information or the attribute is null.
            if (CompartmentInfoObject == null || _attribute == null)
            {
                return;
            }
            // True when UniqueID took its prefixed form, that is, when the parent is a compartment
            // and the root's input data exists.
            if (UniqueID == "OR" + CompartmentInfoObject.RowCount + "." + Name)
            {
                // Converts the zero-based index to the row number shown to the user: index 0
                // becomes Row 1.
                rowNum = RowCount + 1;
                var countVal = UtilityMethods.GetCompnNameFromID((CompartmentInfoObject as CompartmentInformation));
                // Falls back to a fixed label when no compartment name is found, giving for
                // example "Compartment Information: Tank Top- Girder coefficient, alpha_grd".
                sourceName = countVal ?? "Compartment Information";
                sourceName = sourceName + $": Tank Top- {_attribute.DisplayName}";
            }

            // The doubled braces escape in the interpolated string, so the result keeps a literal
            // {0} placeholder, e.g. "{0} at Row 2".
            string rowString = $"{{0}} at Row {rowNum}";

            Root csrsRootObj = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

            // All three must hold: a compartment parent, root input data present, and a key that
            // differs from the compartment's default configuration ID.
            if (CompartmentInfoObject is CompartmentInformation && UtilityMethods.CsrsInputDataObj(csrsRootObj) != null && key.CompareTo(CompartmentInfoObject.GetDefaultConfigID()) != 0)
            {
                // The attribute is read as NDataAttribute<double>, and only an empty value on a
                // row with the prefixed id is a candidate for an error.
                if ((_attribute as NDataAttribute<double>).Value == null && UniqueID == "OR" + CompartmentInfoObject.RowCount + "." + Name)
                {
                    // The message is looked up only when the compartment's computational option
                    // counts as valid input data; otherwise the empty value is not reported.
                    if (UtilityMethods.IsValidCsrsInputData((CompartmentInfoObject as CompartmentInformation).ComputationalOptionValue))
                    {
                        ErrMsg = CsrsFrameworkHelper.GetErrorMessage("G0006");
                    }
                }
            }

            // Ordinal comparison against the sentinel; any looked-up message other than "N0000"
            // produces an error.
            if (string.CompareOrdinal(ErrMsg, "N0000") != 0)
            {
                // Because ErrorInfo is passed by ref, this new blank-input error replaces the
                // caller's object, with this class's name as the type and the row text for the
                // location.
                ErrorInfo = new CsrsValidationError(key, sourceName, ErrMsg, GetType().Name, true, EnumErrorType.BLANK,
                    EnumErrorCategory.INPUT, rowString);
            }
        }
        #endregion

        /// <summary>
        /// The minimum sloshing pressure and the effective sloshing length and breadth the rule
        /// engine takes for the filling level (Sloshingpressure).
        /// </summary>
        public DataAttribute<double> PslhMin { get; set; } = new DataAttribute<double>();
        /// <summary>
        /// Created directly rather than through RegisterNewProperty, so unlike the constructor's
        /// attributes these have no key, validator or label registered with the base item.
        /// </summary>
        public DataAttribute<double> LslhEffective { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> BslhEffective { get; set; } = new DataAttribute<double>();
    }
}
