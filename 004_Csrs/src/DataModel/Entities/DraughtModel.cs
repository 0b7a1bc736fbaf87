/*
 * Holds the draught inputs: the deepest equilibrium waterline, the TF-e and TF-f draughts, the
 * slamming load optimisation flag, and the list of slamming loads. Extra JSON-ignored properties
 * expose the same attribute objects under other names, so each value is persisted only once.
 * ValidateObject runs a Draughtvalidator for each key and turns any non-"N0000" code into a
 * warning before deferring to the base. LastUpdateTS is pushed forward to the current time in the
 * same way as the other models.
 */
using System;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.Interfaces;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class DraughtModel :BaseItem
    {        
        #region Declaration

        private string m_properties;
        private NDataAttribute<double> m_deepestEqWL;
        private NDataAttribute<double> m_TBFPe;
        private NDataAttribute<double> m_TBFPf;
        private DataAttribute<bool> m_optSL;
        private ObservableCollectionExtention<SlammingLoad> m_slammingLoad;
        private DateTime _lastUpdateTS;
        private bool m_checknavigation;
        private bool m_checkBallastlist;
        #endregion Declaration

        #region Constructor

        public DraughtModel()
        {
            // Properties starts as "Values", so IsPropertyDefined is true after construction until
            // it is set to null or empty.
            m_properties = "Values";
            m_deepestEqWL = RegisterNewNullProperty<double>("DeepestEqWL", ValidateData, "Deepest equilibrium waterline in the damaged condition", true, "m");
            m_TBFPe = RegisterNewNullProperty<double>("TBFPe", ValidateData, "TF-e", true, "m");
            m_TBFPf = RegisterNewNullProperty<double>("TBFPf", ValidateData, "TF-f", true, "m");
            m_optSL = RegisterNewProperty<bool>("OptSL", ValidateData, "Optimization for Slamming load", false);
            // SlammingLoad stays null until it is assigned, so readers must handle null.
            m_slammingLoad = null;
            m_checknavigation = false;
            // CheckBallastId starts true, while CheckNavigation starts false.
            m_checkBallastlist = true;
        }

        #endregion Constructor

        #region Properties
        
        public string Properties
        {
            get { return m_properties; }
            set { m_properties = value; }
        }        
        public NDataAttribute<double> DeepestEqWL
        {
            get { return m_deepestEqWL; }
            set { m_deepestEqWL = value; }
        }
        public NDataAttribute<double> TBFPe
        {
            get { return m_TBFPe; }
            // TBFPe and TBFPf raise change notifications when replaced, but DeepestEqWL does not.
            set { m_TBFPe = value; OnPropertyChanged(this,"TBFPe"); }
        }
        public NDataAttribute<double> TBFPf
        {
            get { return m_TBFPf; }
            set { m_TBFPf = value; OnPropertyChanged(this, "TBFPf"); }
        }
        public DataAttribute<bool> OptSL
        {
            get { return m_optSL; }
            set { m_optSL = value; }
        }
        public ObservableCollectionExtention<SlammingLoad> SlammingLoad
        {
            get { return m_slammingLoad; }
            // The assigned list is also passed to SetParent from the base item.
            set { m_slammingLoad = value; SetParent(value); }
        }

        /// <summary>
        /// The draughts as the draught checks name them: DWL the deepest equilibrium waterline,
        /// TBMT and TBST the TF-e and TF-f draughts, CHLC the slamming load optimisation. Setting
        /// one to null clears its value.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> DWL
        {
            get { return m_deepestEqWL; }
            // Assigning null clears the stored attribute's value instead of replacing it, so this
            // setter never stores a null attribute.
            set { if (value == null) m_deepestEqWL.ClearValue(); else m_deepestEqWL = value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> TBMT
        {
            get { return m_TBFPe; }
            set { if (value == null) m_TBFPe.ClearValue(); else m_TBFPe = value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> TBST
        {
            get { return m_TBFPf; }
            set { if (value == null) m_TBFPf.ClearValue(); else m_TBFPf = value; }
        }

        /// <summary>
        /// CHLC is read-only; OptSL is the only way to replace the attribute.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<bool> CHLC
        {
            get { return m_optSL; }
        }

        /// <summary>
        /// True when the slamming loads are optimised (OptSL), which lets their trims be given.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsBAPMethodUsed
        {
            // This reads the current value of the OptSL attribute directly.
            get { return m_optSL.Value; }
        }

        /// <summary>
        /// True when the model names the properties its values are given as (Properties).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsPropertyDefined
        {
            get { return !string.IsNullOrEmpty(m_properties); }
        }

        public override DateTime LastUpdateTS
        {
            get { return _lastUpdateTS; }
           
            set
            {
                _lastUpdateTS = value;
                // A past timestamp becomes DateTime.Now unless DisableTSDateCheck returns true; a
                // future timestamp is kept.
                if (DateTime.Compare(_lastUpdateTS, DateTime.Now) < 0)
                {
                    if (!Csrs.Common.CsrsFrameworkHelper.DisableTSDateCheck())
                    { _lastUpdateTS = DateTime.Now; }
                }
            }
        }

        /// <summary>
        /// Property created to check navigation
        /// </summary>
        public bool CheckNavigation
        {

            get { return m_checknavigation; }
            set { m_checknavigation = value; }
        }


        public bool CheckBallastId
        {

            get { return m_checkBallastlist; }
            set { m_checkBallastlist = value; }
        }
        #endregion Properties

        #region Protected Members

        /// <summary>
        /// Overridden the ValidateObject method
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The local starts as null, so every call creates a new Draughtvalidator and registers
            // it before validating.
            Draughtvalidator objDraughtValidator = null;
            if (objDraughtValidator == null)
            {
                objDraughtValidator = new Draughtvalidator(this);
                RegisterValidator(objDraughtValidator);
            }

            // The validator receives the key and this model. A null or empty code means there is
            // no error, and so does "N0000" compared case-insensitively (for example "n0000"). Any
            // other code becomes a Warning that uses the validator's MsgFormat, and that error
            // object is passed on to base.ValidateObject.
            object[] objData = new object[2] { key, this };
            string errorCode = Validator.Validate(objData);
            if (!string.IsNullOrEmpty(errorCode))
            {
                if (string.Compare(errorCode, "N0000", true) != 0)
                {
                    ErrorInfo = new CsrsValidationError(key, "", errorCode, this.GetType().Name, true, EnumErrorType.Warning, EnumErrorCategory.VALIDATION, objDraughtValidator.MsgFormat);
                }
            }

            return base.ValidateObject(key, ErrorInfo);
        }
        /// <summary>
        /// Adds the cross property validation in addition to the property level validations by the model
        /// </summary>
        protected override void AddDependentValidations()
        {
            // This links the slamming load ballast tank id to the compartment names of
            // CompartmentInformationModel. It also adds a rule on Ballast TankID that
            // DependentPropertyValidator.Validate checks.
            AddDependentValidation(this.GetType().Name + "-Slamming Load - Ballast TankID", typeof(CompartmentInformationModel).Name + "-CompartmentName");           
            AddRule(this.GetType().Name + "-Ballast TankID", DependentPropertyValidator.Validate, true);
        }
        /// <summary>
        /// IsValid always returns true.
        /// </summary>
        public override bool IsValid()
        {
            return true;
        }

        #endregion Protected Members


        /// <summary>
        /// These read-only aliases return whatever TBFPe, TBFPf and OptSL hold at the time of the
        /// read.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> Tbfp_et => TBFPe;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> Tbfp_ft => TBFPf;
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<bool> IncludeForSlammingCalc => OptSL;
    }
}
