using System.Xml.Serialization;
using Csrs.Common;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.Interfaces;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// One row of permissible still-water shear forces for a frame: positive and negative limits
    /// for seagoing, harbour and flooded states.
    /// </summary>
    public partial class PermissibleSF : BaseItem
    {
        #region Private Variables
        private NDataAttribute<int> m_frameNo;
        private NDataAttribute<int> m_offset;
        private NDataAttribute<double> m_qswPos;
        private NDataAttribute<double> m_qswNeg;
        private NDataAttribute<double> m_qswPPos;
        private NDataAttribute<double> m_qswPNeg;
        private NDataAttribute<double> m_qswFPos;
        private NDataAttribute<double> m_qswFNeg;
        /// <summary>
        /// RowId is separate from the frame number and raises its own change notice, unlike the
        /// other properties.
        /// </summary>
        private int m_RowId;                 // id of item in list
        #endregion Private Variables

        #region Constructor
        public PermissibleSF()
        {
            m_frameNo = RegisterNewNullProperty<int>(nameof(FrameNo), ValidateData, "Frame No");
            // Offset is registered with true where PermissibleBM passes false for the same field.
            m_offset = RegisterNewNullProperty<int>(nameof(Offset), ValidateData, "Offset", true, "mm");
            m_qswPos = RegisterNewNullProperty<double>(nameof(QswPos), ValidateData, "Seagoing - Positive", true, "kN");
            m_qswNeg = RegisterNewNullProperty<double>(nameof(QswNeg), ValidateData, "Seagoing - Negative", true, "kN");
            m_qswPPos = RegisterNewNullProperty<double>(nameof(QswPPos), ValidateData, "Harbour/Sheltered - Positive", true, "kN");
            m_qswPNeg = RegisterNewNullProperty<double>(nameof(QswPNeg), ValidateData, "Harbour/Sheltered - Negative", true, "kN");
            m_qswFPos = RegisterNewNullProperty<double>(nameof(QswFPos), ValidateData, "Flooded At Sea - Positive", true, "kN");
            m_qswFNeg = RegisterNewNullProperty<double>(nameof(QswFNeg), ValidateData, "Flooded At Sea - Negative", true, "kN");
            AddValidations();
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// Get or Set the FrameNo.
        /// </summary>
        /// <value>
        /// The int data type
        /// </value>
        public NDataAttribute<int> FrameNo
        {
            get { return m_frameNo; }
            set { m_frameNo = value; }
        }
        /// <summary>
        /// Get or Set the Offset.
        /// </summary>
        /// <value>
        /// The int data type
        /// </value>
        public NDataAttribute<int> Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }

        /// <summary>
        /// Get or Set the QswPos.
        /// </summary>
        /// <value>
        /// The double data type
        /// </value>
        public NDataAttribute<double> QswPos
        {
            get { return m_qswPos; }
            set { m_qswPos = value; }
        }
        /// <summary>
        /// Get or Set the QswNeg.
        /// </summary>
        /// <value>
        /// The double data type
        /// </value>
        public NDataAttribute<double> QswNeg
        {
            get { return m_qswNeg; }
            set { m_qswNeg = value; }
        }
        /// <summary>
        /// Get or Set the QswPPos.
        /// </summary>
        /// <value>
        /// The double data type
        /// </value>
        public NDataAttribute<double> QswPPos
        {
            get { return m_qswPPos; }
            set { m_qswPPos = value; }
        }
        /// <summary>
        /// Get or Set the QswPNeg.
        /// </summary>
        /// <value>
        /// The double data type
        /// </value>
        public NDataAttribute<double> QswPNeg
        {
            get { return m_qswPNeg; }
            set { m_qswPNeg = value; }
        }
        /// <summary>
        /// Get or Set the QswFPos.
        /// </summary>
        /// <value>
        /// The double data type
        /// </value>
        public NDataAttribute<double> QswFPos
        {
            get { return m_qswFPos; }
            set { m_qswFPos = value; }
        }
        /// <summary>
        /// Get or Set the QswFNeg.
        /// </summary>
        /// <value>
        /// The double data type
        /// </value>
        public NDataAttribute<double> QswFNeg
        {
            get { return m_qswFNeg; }
            set { m_qswFNeg = value; }
        }

        /// <summary>
        /// Gets or sets the row id.
        /// </summary>
        /// <value>
        /// The row id.
        /// </value>
        public int RowId
        {
            get
            {
                return m_RowId;
            }
            set
            {
                m_RowId = value;
                OnPropertyChanged("RowId");
            }
        }
        #endregion Properties

        #region Private Methods

        private void AddValidations()
        {
            // The flooded values QswFPos and QswFNeg and Offset are left out of attribute
            // validation.
            AddMandatoryCheckRules(new[] { nameof(QswPos), nameof(QswNeg), nameof(QswPPos), nameof(QswPNeg), nameof(FrameNo) });
        }


        #endregion Private Methods
        #region ValidableBase Overrides

        /// <summary>
        /// Same rule path as PermissibleBM, but the frame number is the only extra argument; the
        /// input method is not passed.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {

            Root rootObj = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            ShearForceModel sfObj = rootObj.ShearForceModel;
            // The local starts null, so the validator is fetched from the model and stored on
            // every call.
            ShearForceValidator validator = null;
            if (validator == null)
            {
                validator = sfObj.GetShrforcevalidatorInstance();
                Validator = validator;
            }
            // Rule checks run only once a frame number is given; with no frame number only
            // ErrorInfo as passed in is appended.
            if (FrameNo.HasValue)
            {
                int frameno = FrameNo.Value;
                // The validator reads the row by its zero-based place in the model's rows.
                var interruleErrorCode = validator.Validate(new object[] { key, this, sfObj.PSWSF.IndexOf(this) });
                // An empty result or "N0000", in any case, means the rules passed.
                if (!string.IsNullOrEmpty(interruleErrorCode) && !(string.Compare(interruleErrorCode, "N0000", true) == 0))
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(key, GetItem(key)?.DisplayName, interruleErrorCode,
                        GetType().Name, true, EnumErrorType.DataError, validator.ErrorCategory);
            }
            return base.ValidateObject(key, ErrorInfo);
        }

        #endregion ValidableBase Overrides
    
        /// <summary>The report charts' names of the permissible shear forces in harbour.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> QswPos_HT => QswPPos;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> QswNeg_HT => QswPNeg;
}
}
