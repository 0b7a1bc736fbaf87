/*
 * Holds a count of load conditions and a collection of additional holds, and validates itself
 * through the cargo tank validator. The count is a nullable attribute checked through
 * ValidateData. Assigning the hold collection hands it to SetParent. ValidateObject takes the
 * shared Root from the container and reuses or creates the validator. A non-empty message other
 * than "N0000" becomes error info, which is then passed to the base check.
 */
using System.Xml.Serialization;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.CommonEntities;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModel.Entities
{
    public class CHAdditional : BaseItem
    {
        #region Private Variables

        private NDataAttribute<int> m_loadCaseCount;
        private ObservableCollectionExtention<AdditionalHold> m_CHColl;

        #endregion

        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public CHAdditional()
        {
            m_loadCaseCount = RegisterNewNullProperty<int>("LoadCaseCount", ValidateData, "No. Of Load Condition", true);
            // Goes through the CHColl setter, so SetParent is called even for this initial null.
            CHColl = null;
        }

        #endregion Constructor

        #region Public Properties


        /// <summary>
        /// Property 
        /// </summary>
        public NDataAttribute<int> LoadCaseCount
        {
            get
            {
                return m_loadCaseCount;
            }
            set
            {
                m_loadCaseCount = value;
                NotifyPropertyChanged("LoadCaseCount");
            }
        }

        /// <summary>The additional holds (CHColl), as the cargo hold view names them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<AdditionalHold> AdditionalHold => CHColl;

        /// <summary>
        /// Property 
        /// </summary>
        public ObservableCollectionExtention<AdditionalHold> CHColl
        {
            get
            {
                return m_CHColl;
            }
            set
            {
                m_CHColl = value;
                // Each assignment hands the new collection to SetParent, and AdditionalHold
                // returns this same collection.
                SetParent(value);
            }
        }

        #endregion Public Properties

        #region Validation overrides

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            //Create validator object and validate;
            Root objRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            CargoTankModel cargoTankModel = objRoot.CargoTankModel;
            // The cargo tank validator is created only when none is stored yet, then kept in
            // Validator for later calls.
            Validator = Validator ?? cargoTankModel.CreateCargoTankValidator();
            object[] objects = new object[] { key, this };
            string sErrMsg = (string)Validator.Validate(objects);
            if (!(string.IsNullOrEmpty(sErrMsg)) && (string.Compare(sErrMsg, "N0000", true) != 0))
            {
                ErrorInfo = CsrsValidationError.CreateErrorInfo(key, string.Empty, sErrMsg, ((object)this).GetType().Name, true);
            }
            return base.ValidateObject(key, ErrorInfo);
        }
        #endregion
    }
}
