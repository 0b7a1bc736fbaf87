/*
 * Keeps one load case control model per FE model and checks that load cases exist for the FE model
 * activated in the Root resolved from the container. Validation runs the base checks and then
 * finds the control entry whose ModelId matches the active model (0 when none is active). It
 * requires an analysis type other than None and at least one strength or fatigue load case. It
 * logs or clears a shared error under Err_Key, and then fails on VSWBM positive or negative cases
 * or on an existing model error. The collection setter raises a change notification, and the
 * timestamp setter never keeps a past time.
 */
using System;
using System.Collections.ObjectModel;
using Csrs.DataModel.Entities;
using Csrs.Common.Base;
using Csrs.Common;
using System.Linq;
using Csrs.Common.Validation;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModelEntities.Model
{
    [Serializable]
    public class LDCSModel : BaseItem
    {
        /// <summary>
        /// Constructor for the LDCSModel class.
        /// </summary>
        public LDCSModel()
        {
            // This assigns through the property rather than the field, so OnCollectionChanged
            // fires for the initial empty collection too.
            LoadCaseControlDataModels = new ObservableCollection<LoadCaseControlModel>();
        }

        #region Properties

        private ObservableCollection<LoadCaseControlModel> m_LoadCaseControlDataModels;

        public ObservableCollection<LoadCaseControlModel> LoadCaseControlDataModels
        {
            get { return m_LoadCaseControlDataModels; }
            set
            {
                m_LoadCaseControlDataModels = value;
                OnCollectionChanged(this, value);
            }
        }
        private DateTime m_lastUpdateTS;
        public override DateTime LastUpdateTS
        {
            get
            {
                return m_lastUpdateTS;
            }

            set
            {
                m_lastUpdateTS = value;
                // A time earlier than now is replaced by the current time unless the framework
                // disables the check. For example, assigning yesterday's time stores the moment of
                // assignment, while a future time is kept as given.
                if (DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0 && !CsrsFrameworkHelper.DisableTSDateCheck())
                {
                    m_lastUpdateTS = DateTime.Now;
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The FE model the load cases are generated for: the activated one of the project, or
        /// null when none is activated.
        /// </summary>
        private FEDataModel ActiveFEModel
        {
            // This is looked up again on every access. It yields null when Root, its FEModel or
            // the model list is null, or when no model has IsActivated set to true.
            get { return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.FEModel?.FEDataModels?.FirstOrDefault(m => m.IsActivated.Value); }
        }

        public string Err_Key
        {
            get
            {

                // With no active model, the key is just the type name, "LDCSModel".
                if (ActiveFEModel is null)
                {

                    return GetType().Name;

                }

                int modelId = ActiveFEModel.ModelId.Value;

                // The model id is written twice in a row. For example, model 12 gives "1212", so
                // the key becomes "LDCSModel1212" and errors stay separate per FE model.
                string sModelIdKeyPart = modelId.ToString() + ActiveFEModel.ModelId.Value.ToString();

                string CommonKey = GetType().Name + sModelIdKeyPart;

                return CommonKey;

            }
        }
        public override BaseItem GetDependentModel()
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return root.ProjectModel;
        }

        #endregion Methods
        #region Validation Block

        /// <summary>
        /// Validate model level all entities
        /// </summary>
        /// <returns>bool</returns>
        public override bool IsValid()
        {
            bool isValid;

            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // A base failure returns at once, so the load case error below is neither logged nor
            // cleared.
            if (!base.IsValid())
            {
                return false;
            }

            // With no active model, 0 is used, so only a control entry whose ModelId is 0 can
            // match.
            int modelId = ActiveFEModel?.ModelId.Value ?? 0;

            LoadCaseControlModel loadCaseControlModel = LoadCaseControlDataModels.FirstOrDefault(m => m.ModelId.Value == modelId);

            bool isAnalysis = false;



            if (loadCaseControlModel != null)
            {
                // Either list being non-empty is enough, and both are ignored when the analysis
                // type is None or no matching entry exists.
                if (!loadCaseControlModel.AnalysisType.Value.Equals(LDCSAnalysisType.None))
                {
                    if (loadCaseControlModel.LoadCases != null && loadCaseControlModel.LoadCases.Count > 0)
                    {
                        isAnalysis = true;
                    }
                    if (loadCaseControlModel.FatigueLoadCases != null && loadCaseControlModel.FatigueLoadCases.Count > 0)
                    {
                        isAnalysis = true;
                    }

                }
            }


            // The error is logged under Err_Key so that the same key is cleared once load cases
            // exist. A missing control entry also reaches this branch, which keeps
            // loadCaseControlModel non-null below.
            if (!isAnalysis)
            {
                string sMessage = "Load cases are not generated. Please select analysis type and generate load cases in Load Case Control task under Loads to proceed further.";
                CsrsValidationError modelError = new CsrsValidationError(Err_Key, null, sMessage, GetType().Name, false, EnumErrorType.Error, EnumErrorCategory.ModelError, "", "", modelId);
                LogError(modelError);

                return false;
            }
            else
            {
                ClearSharedError(Err_Key);
            }


            //Validation should be done for each load case,it should not depend on AnalysisType

            bool hasVSWBMPositive = loadCaseControlModel.HasVSWBMPositiveCase(false);

            bool haHVSWBMNegative = loadCaseControlModel.HasVSWBMNegativeCase(false);

            // A positive or a negative VSWBM case alone makes the model invalid.
            isValid = !hasVSWBMPositive && !haHVSWBMNegative;

            // The model error check runs only when both VSWBM checks passed.
            if (isValid)
            {
                isValid = !HasModelError();
            }

            return isValid;

        }
        /// <summary>
        /// Model error check to be used when HoldInfo changes to revalidate the load case model
        /// </summary>
        public override bool HasModelError()
        {
            // Errors are looked up only when base validation passes and this instance is the
            // LDCSModel held by Root. Otherwise the result is false.
            if (base.IsValid() && ReferenceEquals(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").LDCSModel, this))
            {
                // An error counts only when it is a ModelError raised by this class for the active
                // model id, which is 0 when none is active.
                if (GetValidationErrors().Any(S => S.ClassName == GetType().Name &&
                                        S.ErrorCategory == EnumErrorCategory.ModelError &&
                                        S.ModelId == (ActiveFEModel?.ModelId.Value ?? 0)))
                {

                    return true;

                }
            }
            return false;
        }
        #endregion

    }
}
