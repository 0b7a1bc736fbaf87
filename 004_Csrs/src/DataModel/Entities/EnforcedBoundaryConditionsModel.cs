/*
 * Validates this model's enforced-boundary-condition entries and keeps the shared validation error
 * list in step with the result. IsValid checks the entry for the Enforce Boundary Conditions
 * sub-tab. It adds or removes an error under one tab-name key, then asks HasModelError.
 * HasModelError reads that same error list for this type. ErrorExists stops both methods from
 * reporting the model as valid.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.Validation;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Enumeration = Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    public class EnforcedBoundaryConditionsModel : BaseItem
    {
        private DateTime m_LastUpdateTS;
        private ObservableCollection<EnforcedBoundaryConditionsDataModel> m_EBCDataModels = new ObservableCollection<EnforcedBoundaryConditionsDataModel>();

        /// <summary>
        /// Энгийн констуктор
        /// </summary>
        public EnforcedBoundaryConditionsModel() : base()
        {

        }

        /// <summary>
        /// EnforceBoundaryConditions Collection
        /// </summary>
        public ObservableCollection<EnforcedBoundaryConditionsDataModel> EBCDataModels
        {
            get
            {
                return m_EBCDataModels;
            }
            set
            {
                m_EBCDataModels = value;
                this.OnPropertyChanged("EBCDataModels");
            }
        }



        /// <summary>
        /// Set when an error of the model is already known; then IsValid neither records nor
        /// clears the tab's error. Written from its callers.
        /// </summary>
        public bool ErrorExists { get; set; }

        public override DateTime LastUpdateTS
        {
            get
            {
                return m_LastUpdateTS;
            }
            set
            {
                // The assigned value is ignored. The field becomes the current time only when the
                // date check is enabled and the stored time is earlier than now; otherwise it
                // keeps its old value.
                if (!CsrsFrameworkHelper.DisableTSDateCheck() && System.DateTime.Compare(m_LastUpdateTS, DateTime.Now) < 0)
                {
                    m_LastUpdateTS = DateTime.Now;
                }

            }
        }

        public override BaseItem GetDependentModel()
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // Returns the model held by the container's Root, which need not be this instance.
            return root.EnforcedBoundaryConditionsModel;
        }


        public override bool IsValid()
        {
            if (!this.ErrorExists)
            {
                // The key is the type name, then the enum's integer value, then its name. AddError
                // and RemoveError both use this same key, so they pair up.
                var tabName = this.GetType().Name + (Convert.ToInt32(CurrentTabItems.EnforceBoundaryConditions)).ToString() + CurrentTabItems.EnforceBoundaryConditions.ToString();

                // Only the first entry whose SubTabName matches is used, so later duplicates are
                // ignored. An empty collection gives null, which records the error.
                var EBC = this.EBCDataModels.Where(x => x.SubTabName == Convert.ToInt32(CurrentTabItems.EnforceBoundaryConditions)).FirstOrDefault();
                if (EBC == null || !EBC.IsValid())
                {
                    //update error

                    var error = CsrsValidationError.CreateValidationError(tabName, null, "Please map Nodal displacements in Enforce Boundary Conditions to proceed further.", "Enforce Boundary Conditions Model", "Enforce Boundary Conditions", false, Enumeration.EnumErrorType.NotValidated, Enumeration.EnumErrorCategory.NotValidated, null, "Enforce Boundary Conditions", null, 0, (Convert.ToInt32(CurrentTabItems.EnforceBoundaryConditions)));
                    ValidationManager.AddError(error);
                    return false;
                }
                else
                {
                    ValidationManager.RemoveError(tabName);
                    // Removing the error is not enough for success, because HasModelError can
                    // still find another NotValidated entry for this type.
                    return !this.HasModelError();
                }
            }
            // When ErrorExists is set, the result is false and the error list is left unchanged.
            return false;
        }
        public override bool HasModelError()
        {
            var focusableModel = CsrsManageDependency.GetModelByView(Csrs.Common.AppContext.Current.CurrentView);
            // The model is matched by reference to the current view's model, and error entries are
            // matched by type name and workflow ID.
            if (!this.ErrorExists && this == focusableModel && ValidationManager.ErrorList.Any(S => S.Model == focusableModel.GetType().Name && S.ErrorCategory == Enumeration.EnumErrorCategory.NotValidated && S.WorkFlowID == Convert.ToInt32(CurrentTabItems.EnforceBoundaryConditions)))
            {
                return true;
            }
            return false;
        }
    }


}
