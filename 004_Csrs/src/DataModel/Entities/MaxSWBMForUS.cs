using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Xml;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Defines the <see cref="MaxSWBMForUS"/> entity class. This entity can be used for deserializing the Json object.
    /// </summary>
    public class MaxSWBMForUS : BaseItem
    {
        #region Fields
        private NDataAttribute<int> m_frameNo;

        private NDataAttribute<int> m_offset;

        private NDataAttribute<double> m_xLRatio;

        private NDataAttribute<double> m_x;

        private NDataAttribute<double> m_seagoingSag;

        /// <summary>
        /// UniqueId
        /// </summary>
        private string m_UniqueID;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="MaxSWBMForUS"/> class.
        /// </summary>
        public MaxSWBMForUS()
        {
            // Frame No, X/L ratio and X are registered without a unit; Offset and Seagoing Sag
            // carry mm and kNm.
            m_frameNo = RegisterNewNullProperty<int>("FrameNo", new Func<string, System.Collections.ObjectModel.ReadOnlyCollection<Common.ValidationRules.Rule>>(ValidateData), "Frame No", false, null, EnumInputType.TEXTBOX);
            m_offset = RegisterNewNullProperty<int>("Offset", new Func<string, System.Collections.ObjectModel.ReadOnlyCollection<Common.ValidationRules.Rule>>(ValidateData), "Offset", "mm", EnumInputType.TEXTBOX);
            m_xLRatio = RegisterNewNullProperty<double>("XLRatio", new Func<string, System.Collections.ObjectModel.ReadOnlyCollection<Common.ValidationRules.Rule>>(ValidateData), "X/LRatio", false, null, EnumInputType.TEXTBOX);
            m_x = RegisterNewNullProperty<double>("X", new Func<string, System.Collections.ObjectModel.ReadOnlyCollection<Common.ValidationRules.Rule>>(ValidateData), "X", false, null, EnumInputType.TEXTBOX);
            m_toFrameNo = RegisterNewNullProperty<int>("ToFrameNo", new Func<string, System.Collections.ObjectModel.ReadOnlyCollection<Common.ValidationRules.Rule>>(ValidateData), "To Frame No", false, null, EnumInputType.TEXTBOX);
            m_seagoingSag = RegisterNewNullProperty<double>("SeagoingSag", new Func<string, System.Collections.ObjectModel.ReadOnlyCollection<Common.ValidationRules.Rule>>(ValidateData), "Seagoing Sag", "kNm", EnumInputType.TEXTBOX);
            AddValidations();
        }
        #endregion

        #region Property

        /// <summary>The last frame the row spans (the bending moment screen's rows run from FrameNo to it).</summary>
        public NDataAttribute<int> ToFrameNo
        {
            get { return m_toFrameNo; }
            set { m_toFrameNo = value; }
        }
        private NDataAttribute<int> m_toFrameNo;
        /// <summary>The still water moment the row gives: its seagoing sag.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> Msw => SeagoingSag;
        /// <summary>
        /// This property have frame numer
        /// </summary>
        public NDataAttribute<int> FrameNo
        {
            get
            {
                return m_frameNo;
            }
            set
            {
                m_frameNo = value;
            }
        }
        /// <summary>
        /// This property have offset
        /// </summary>
        public NDataAttribute<int> Offset
        {
            get
            {
                return m_offset;
            }
            set
            {
                m_offset = value;
            }
        }
        /// <summary>
        /// This property have x l ratio
        /// </summary>
        public NDataAttribute<double> XLRatio
        {
            get
            {
                return m_xLRatio;
            }
            set
            {
                m_xLRatio = value;
            }
        }
        /// <summary>
        /// This property have x
        /// </summary>
        public NDataAttribute<double> X
        {
            get
            {
                return m_x;
            }
            set
            {
                m_x = value;
            }
        }
        /// <summary>
        /// This property have SeagoingSag
        /// </summary>
        public NDataAttribute<double> SeagoingSag
        {
            get
            {
                return m_seagoingSag;
            }
            set
            {
                m_seagoingSag = value;
            }
        }

        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <summary>
        /// The load case the row is given for (empty when none).
        /// </summary>
        public string ConfigLoadCase { get; set; } = string.Empty;

        public override string UniqueID
        {
            get
            {
                // Falls back to a key built from ConfigLoadCase when no id is stored or the frame
                // number is zero, so such entries share one key per load case.
                if (string.IsNullOrEmpty(m_UniqueID) || FrameNo.Value == 0)
                {
                    return ConfigLoadCase + "MaxSWBM";
                }
                else
                {
                    return base.UniqueID;
                }
            }
        }
        #endregion
        #region private methods


        /// <summary>
        /// This method adds the validation rules for this object
        /// </summary>
        private void AddValidations()
        {
            // Only FrameNo, SeagoingSag and Offset get validation rules; XLRatio and X are not
            // validated here.
            RegisterValidatableList(new string[] { "FrameNo", "SeagoingSag", "Offset" });
        }

        /// <summary>Will validate the object with the key provided. It will return the first error message for the specified
        /// key.</summary>
        /// <param name="key">The key for which the property value validations needs to be performed. If empty validation will be performed on all the properties and any error found will add them to the error queue. No error will be returned from the function</param>
        /// <param name="ErrorInfo">Validation error </param>
        /// <returns>True/False</returns>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // Every call builds a new BendingMomentValidator from the root's bending moment model
            // and stores it in SwbmValidator.
            Root objRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            BendingMomentModel objBMModel = objRoot.BendingMomentModel;
            // Reading .Value on a null frame number throws, so FrameNo must hold a value before
            // validation runs.
            int apintFrameNo = FrameNo.Nvalue.Value;
            BendingMomentValidator objBndValidator = null;
            if (objBndValidator == null)
            {
                objBndValidator = new BendingMomentValidator(objBMModel);
                RegisterValidator(objBndValidator);
            }
            object[] errorParams = { key, this, apintFrameNo };
            string validationMsg = objBndValidator.Validate(errorParams);
            // An empty message or "N0000", compared case-insensitively, means the frame value
            // passed and no error is built.
            if (!string.IsNullOrEmpty(validationMsg) &&
                String.Compare(validationMsg, "N0000", true) != 0)
            {
                string errorKey = key;
                // GetPropertyValue must return non-null for the key here, since ToString is called
                // on it directly.
                string propValue = GetItem(key).Value.ToString();
                string actionMsg = validationMsg;
                string mdlType = this.GetType().Name;
                bool correctable = true;
                EnumErrorType type = EnumErrorType.NONE;
                string ruleId = objBndValidator.MsgFormat;
                // The error built here is flagged correctable and filed under the validation
                // category, not input.
                ErrorInfo = new CsrsValidationError(errorKey, propValue, actionMsg, mdlType, correctable, type, EnumErrorCategory.VALIDATION, ruleId);
            }
            // ErrorInfo stays null when the frame value passed, and the hook receives that null.
            return base.ValidateObject(key, ErrorInfo);
        }
        #endregion

    }
}
