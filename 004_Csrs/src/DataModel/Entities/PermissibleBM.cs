using System;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.Common.Validation;
using Csrs.Common.Base;
using Csrs.Common.ValidationRules;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// One row of permissible still-water bending moments for a frame: hogging and sagging limits
    /// for seagoing, harbour and flooded states.
    /// </summary>
    public class PermissibleBM : BaseItem
    {
        #region private variables
        private NDataAttribute<int> m_frameNo;
        private NDataAttribute<int> m_offset;
        private NDataAttribute<double> m_mswHog;
        private NDataAttribute<double> m_mswSag;
        private NDataAttribute<double> m_mswPHog;
        private NDataAttribute<double> m_mswPSag;
        private NDataAttribute<double> m_mswFHog;
        private NDataAttribute<double> m_mswFSag;
        #endregion private variables
        #region Constructor
        public PermissibleBM()
        {
            string ns_res = "Csrs.Resources.BendingMoment";

            // Every property shares ValidateData as its change callback, so a single edit runs
            // through ValidateObject with the property name as key.
            m_frameNo = RegisterNewNullProperty<int>(nameof(FrameNo), ValidateData, "Frame No");
            m_offset = RegisterNewNullProperty<int>(nameof(Offset), ValidateData, "Offset", false, "mm");
            m_toFrameNo = RegisterNewNullProperty<int>(nameof(ToFrameNo), ValidateData, "To Frame No");
            // The end of a row's frame range has no check of the row's own (the screen checks it after its start).
            NotValidatable.Add(nameof(ToFrameNo));
            // Display names come from resource keys built as namespace plus member name; renaming
            // a resource member changes the key looked up here.
            m_mswHog = RegisterNewNullProperty<double>(nameof(MswHog), ValidateData, ns_res + "." + nameof(Resources.BendingMoment.Msw_hogMsg), true, "kNm");
            m_mswSag = RegisterNewNullProperty<double>(nameof(MswSag), ValidateData, ns_res + "." + nameof(Resources.BendingMoment.Msw_sagMsg), true, "kNm");
            m_mswPHog = RegisterNewNullProperty<double>(nameof(MswPHog), ValidateData, ns_res + "." + nameof(Resources.BendingMoment.Msw_p_hogMsg), true, "kNm");
            m_mswPSag = RegisterNewNullProperty<double>(nameof(MswPSag), ValidateData, ns_res + "." + nameof(Resources.BendingMoment.Msw_p_sagMsg), true, "kNm");
            // The flooded entries use resource names without the Msg suffix that the seagoing and
            // harbour ones carry.
            m_mswFHog = RegisterNewNullProperty<double>(nameof(MswFHog), ValidateData, ns_res + "." + nameof(Resources.BendingMoment.Msw_f_hog), true, "kNm");
            m_mswFSag = RegisterNewNullProperty<double>(nameof(MswFSag), ValidateData, ns_res + "." + nameof(Resources.BendingMoment.Msw_f_sag), true, "kNm");
            // Must run after every property is registered, since it looks them up by name.
            AddValidations();
        }
        #endregion Constructor
        #region Properties

        /// <summary>The last frame the row spans (the bending moment screen's rows run from FrameNo to it).</summary>
        public NDataAttribute<int> ToFrameNo
        {
            get { return m_toFrameNo; }
            set { m_toFrameNo = value; }
        }
        private NDataAttribute<int> m_toFrameNo;

        public NDataAttribute<int> FrameNo
        {
            get { return m_frameNo; }
            set { m_frameNo = value; }
        }
        public NDataAttribute<int> Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }
        public NDataAttribute<double> MswHog
        {
            get { return m_mswHog; }
            set { m_mswHog = value; }
        }
        public NDataAttribute<double> MswSag
        {
            get { return m_mswSag; }
            set { m_mswSag = value; }
        }
        public NDataAttribute<double> MswPHog
        {
            get { return m_mswPHog; }
            set { m_mswPHog = value; }
        }
        public NDataAttribute<double> MswPSag
        {
            get { return m_mswPSag; }
            set { m_mswPSag = value; }
        }
        public NDataAttribute<double> MswFHog
        {
            get { return m_mswFHog; }
            set { m_mswFHog = value; }
        }
        public NDataAttribute<double> MswFSag
        {
            get { return m_mswFSag; }
            set { m_mswFSag = value; }
        }

        /// <summary>
        /// This is used for Singleton Type Cache Repository
        /// It returns the unique proerty combination.
        /// </summary>
        /// <summary>
        /// The values an empty row takes: its offset from its frame is 0.
        /// </summary>
        public void SetDefaultValues()
        {
            m_offset.Nvalue = 0;
        }

        public override string UniqueID
        {
            // Resolves Root from the container on each read, so reading the key needs the
            // container set up and a BendingMoment that is a BendingMomentModel.
            get
            {
                //  Fix for 'EntityKey Already Exists' issue, happens while mapping this object in Singleton Cache (in PersistenceManager)
                // Get Root, BM_InputMethod
                Root rootObj = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                BendingMomentModel bmObj = rootObj.BendingMomentModel;
                BMInputType bmEnum = bmObj.InputType;

                // Check Stations input Method is set & FrameNo is 0
                if (FrameNo.Value == 0 && bmEnum == BMInputType.FnS)
                {
                    // A frame-0 row under the FnS input method keys on frame plus method, giving
                    // e.g. "0FnS"; every other row keys on its own Id.
                    return FrameNo + bmEnum.ToString();
                }
                else
                {
                    return base.UniqueID;
                }
            }
        }
        #endregion Properties

        #region Private Methods

        private void AddValidations()
        {
            // Offset and the flooded values MswFHog and MswFSag get no attribute validation; only
            // these five names do.
            AddMandatoryCheckRules(new[] { nameof(FrameNo), nameof(MswHog), nameof(MswSag), nameof(MswPHog), nameof(MswPSag) });
        }
        #endregion Private Methods

        #region Protected Methods
        /// <summary>
        /// Validation compares the changed property against helper rules, passing the frame number
        /// and input method so the rules can depend on both.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            Root rootObj = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            BendingMomentModel bmObj = rootObj.BendingMomentModel;
            BMInputType bmEnum = bmObj.InputType;
            // Reads FrameNo.Value with no HasValue check, unlike PermissibleSF, so it depends on
            // FrameNo holding a value here.
            int frameno = FrameNo.Value;
            // Create Instance of Validator class, only if  it is null.
            BendingMomentValidator validator = null;
            // The local was just set to null, so this branch runs on every call and fetches the
            // validator again each time.
            if (validator == null)
            {
                validator = bmObj.GetBMvalidatorInstance();
                Validator = validator;
            }
            //Validates Argument based on PropertyName and returns with ErrorInfo
            // The validator reads the row by its zero-based place in the rows of the input type.
            string interruleErrorCode = validator.Validate(new object[] { key, this, bmObj.PSWBM[bmEnum].IndexOf(this), bmEnum });

            // Null, empty or "N0000" in any letter case counts as no error; any other code
            // replaces ErrorInfo.
            if (!string.IsNullOrEmpty(interruleErrorCode) && !(string.Compare(interruleErrorCode, "N0000", true) == 0))
                ErrorInfo = CsrsValidationError.CreateErrorInfo(key, GetItem(key)?.DisplayName, interruleErrorCode, GetType().Name,
                                       true, EnumErrorType.DataError, validator.ErrorCategory);
            // Runs on both paths, so the ErrorInfo passed in is appended when no new error was
            // built.
            return base.ValidateObject(key, ErrorInfo);
        }
        #endregion Protected Methods
    
        /// <summary>The report charts' names of the permissible moments: hogging and sagging at sea, and in harbour.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> Mswh => MswHog;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> Msws => MswSag;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> Mswh_HT => MswPHog;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> Msws_HT => MswPSag;
}
}
