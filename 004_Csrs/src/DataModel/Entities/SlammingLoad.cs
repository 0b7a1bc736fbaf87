/*
 * Holds one row of slamming draught data: a ballast tank id and two trims in metres, each
 * registered with ValidateData so edits are checked. Validation resolves the root, builds a
 * Draughtvalidator over its DraughtModel and passes it the property key and this row. Any returned
 * code other than "N0000" becomes the error handed to the base check.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModel.Entities
{
    public class SlammingLoad : BaseItem
    {
        #region private variables
        private DataAttribute<string> m_ballastTankID;
        private NDataAttribute<double> m_TBFPet;
        private NDataAttribute<double> m_TBFPft;
        #endregion

        #region Constructor
        public SlammingLoad()
        {
            // The tank id is registered as a plain property, while both trims are nullable, so a
            // row may leave its trims empty.
            m_ballastTankID = RegisterNewProperty<string>(nameof(BallastTankID), ValidateData, "Ballast TankID");
            m_TBFPet = RegisterNewNullProperty<double>(nameof(TBFPet), ValidateData, "TFet", true, "m");
            m_TBFPft = RegisterNewNullProperty<double>(nameof(TBFPft), ValidateData, "TFft", true, "m");
        }
        #endregion

        #region Properties

        public DataAttribute<string> BallastTankID
        {
            get { return m_ballastTankID; }
            // Raising the change after replacing the attribute object lets bindings pick up the
            // new instance, not just a new value.
            set { m_ballastTankID = value; OnPropertyChanged(nameof(BallastTankID)); }
        }

        public NDataAttribute<double> TBFPet
        {
            get { return m_TBFPet; }
            set { m_TBFPet = value; OnPropertyChanged(nameof(TBFPet)); }
        }

        public NDataAttribute<double> TBFPft
        {
            get { return m_TBFPft; }
            set { m_TBFPft = value; OnPropertyChanged(nameof(TBFPft)); }
        }
        /// <summary>
        /// The trims as the draught checks name them (TBFPet, TBFPft).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> SlammingTrim
        {
            // Read-only aliases over the same backing fields: setting TBFPet or TBFPft later
            // changes what these return.
            get { return m_TBFPet; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> SlammingTrimT
        {
            get { return m_TBFPft; }
        }
        #endregion

        #region ValidableBase Overrides
        /// <summary>
        /// Validate Object: Validate with Validator Rule (if there is rule in Model xml) and create error if fails
        /// </summary>
        /// <param name="key">Dependent Property Name</param>
        /// <returns>New error as boolean</returns>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            Root rootObj = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            DraughtModel DModelObj = rootObj.DraughtModel as DraughtModel;
            // Create Instance of Validator class, only if  it is null.
            Draughtvalidator validator = null;
            if (validator == null)
            {
                // A new validator over the current DraughtModel is built on every call and stored
                // in Validator.
                validator = new Draughtvalidator(DModelObj);
                Validator = validator;
            }
            //Validates Argument based on PropertyName and returns with ErrorInfo
            string interruleErrorCode = validator.Validate(new object[] { key, this });
            // "N0000" counts as no error, compared ignoring case; an empty or null code also
            // leaves ErrorInfo as it came in.
            if (!string.IsNullOrEmpty(interruleErrorCode) && !(string.Compare(interruleErrorCode, "N0000", true) == 0))
                ErrorInfo = new CsrsValidationError(key, "", interruleErrorCode, GetType().Name,
                                       msgFormat: validator.MsgFormat);
            return base.ValidateObject(key, ErrorInfo);
        }
        #endregion

        /// <summary>
        /// JsonIgnore keeps these aliases out of the JSON, so each value is written once, under its
        /// main name.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> Tbfp_et => TBFPet;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> Tbfp_ft => TBFPft;
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<string> SlammingAuditId => BallastTankID;
    }
}
