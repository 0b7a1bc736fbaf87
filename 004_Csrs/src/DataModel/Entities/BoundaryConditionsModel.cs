using System;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.Constants;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Newtonsoft.Json;
namespace Csrs.DataModel.Entities
{
    public class BoundaryConditionsModel : BaseItem, ICsrsModel
    {
        private ObservableCollectionExtention<BoundaryConditionsDataModel> m_BoundaryConditionsDataModels;

        #region Error Keys
        public const string Err_Key_InvalidFixFile = "BoundaryConditionsModel_InvalidFixFile";

        #endregion
        private DateTime _lastUpdateTS;
        public BoundaryConditionsModel()
        {
            m_BoundaryConditionsDataModels = new ObservableCollectionExtention<BoundaryConditionsDataModel>();
        }
        public override System.DateTime LastUpdateTS
        {
            get { return _lastUpdateTS; }
            set
            {
                _lastUpdateTS = value;
                // A timestamp earlier than now is replaced by the current time unless
                // CsrsFrameworkHelper.DisableTSDateCheck() returns true, so a past value is
                // kept only in that case.
                if (DateTime.Compare(_lastUpdateTS, DateTime.Now) < 0 && !CsrsFrameworkHelper.DisableTSDateCheck())
                    _lastUpdateTS = DateTime.Now;
            }
        }
       
        public ObservableCollectionExtention<BoundaryConditionsDataModel> BoundaryConditionsDataModel
        {
            get
            {
                return m_BoundaryConditionsDataModels;
            }
            set
            {
                m_BoundaryConditionsDataModels = value;
                // The field is assigned before the items are given this model as parent, so the
                // getter already returns the new collection meanwhile.
                SetParent(value);

            }
        }
        public override bool IsValid()
        {
            // A recorded model error fails validation before the task validator is resolved from
            // the container.
            bool hasModelError = HasModelError();
            if (hasModelError)
                return false;

            // Resolution is by the registered name "BoundaryConditionsTaskValidator", so that name
            // must be registered with the container.
            var taskValidator = CsrsFrameworkHelper.ResolveContainerObject<ITaskValidator>("BoundaryConditionsTaskValidator");

            return taskValidator.IsValid();
        }

        public override BaseItem GetDependentModel()
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return root.BoundaryConditionsModel;
        }
        public override bool HasModelError()
        {
            // A disabled model never reports a model error.
            if (false == ((ICsrsModel)this).IsEnable()) return false;

            //Check for model error
            if (ValidationManager.ErrorList.Any(S => S.Model == this.GetType().Name && S.ErrorCategory == EnumErrorCategory.ModelError
                && S.Key == Err_Key_InvalidFixFile))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// In use when the dependency table lists a view of the model for the current ship type
        /// (the boundary conditions view is listed for BulkCarrier, DHOTWithCorr and DHOTWithoutCorr).
        /// </summary>
        bool ICsrsModel.IsEnable()
        {
            return CsrsManageDependency.GetTaskNameKey(GetType().Name) != null;
        }
    }
}
