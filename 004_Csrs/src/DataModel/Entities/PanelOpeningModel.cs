using System;
using System.Linq;
using System.Xml.Serialization;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Windows.Markup;
using Singletons;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// One panel definition per model id, holding the tolerance, the frame range and whether panels
    /// were generated with it.
    /// </summary>
    [Serializable]
    public class PanelDefinitionItem : BaseItem
    {
        private DataAttribute<float> m_Tolerance;
        private DataAttribute<float> m_ToleranceUsedForGeneration;
        private DataAttribute<bool?> m_ArePanelsGenerated;
        private DataAttribute<int> m_StartFrameNo;
        private DataAttribute<int> m_EndFrameNo;
        private DataAttribute<bool> m_IsDefault;
        private DataAttribute<int> m_ModelId;
        private DataAttribute<string> m_partialSafetyFactorStiffner1;
        private DataAttribute<string> m_partialSafetyFactorStiffner2;
      
        public PanelDefinitionItem()
        {

            // ModelId is what PanelOpeningModel.IsValid matches against the current model to find
            // the definition for it.
            m_ModelId = RegisterNewProperty<int>("ModelId", "Model Id", true, null,EnumInputType.Decimal,0);
            // Tolerance, start frame, end frame and both safety factors are registered with
            // ValidateData, so edits to them go through ValidateObject.
            m_Tolerance = RegisterNewProperty<float>("Tolerance", ValidateData, "Tolerance", true, null,EnumInputType.Decimal);
            m_ToleranceUsedForGeneration = RegisterNewProperty<float>("ToleranceUsedForGeneration", "Tolerance Used For Panels Generation", false, null, EnumInputType.Decimal, 0);
            // Nullable so that "not yet generated" (null) is kept apart from false; the check in
            // PanelOpeningModel.IsValid treats both the same.
            m_ArePanelsGenerated = RegisterNewProperty<bool?>("ArePanelsGenerated", "ArePanelsGenerated");
            m_StartFrameNo = RegisterNewProperty<int>("StartFrameNo", ValidateData, "Start Fr No", true, null, EnumInputType.Decimal);
            m_EndFrameNo = RegisterNewProperty<int>("EndFrameNo", ValidateData, "End Fr No", true, null, EnumInputType.Decimal);
            m_IsDefault = RegisterNewProperty<bool>("IsDefault", "IsDefault", true, null, EnumInputType.Decimal, false);
            m_partialSafetyFactorStiffner1 = RegisterNewProperty<string>("PartialSafetyFactorStiffner1", ValidateData, "Partial Safety Factor1");
            m_partialSafetyFactorStiffner2= RegisterNewProperty<string>("PartialSafetyFactorStiffner2", ValidateData, "Partial Safety Factor2");

        }
        public DataAttribute<int> ModelId
        {
            get { return m_ModelId; }
            set
            {
                m_ModelId = value;
                FireModelChanged(this, "ModelId");
            }
        }

        public DataAttribute<float> Tolerance
        {
            get { return m_Tolerance; }
            set
            {
                m_Tolerance = value;
                FireModelChanged(this, "Tolerance");
            }
        }

        public DataAttribute<string> PartialSafetyFactorStiffner1
        {
            get { return m_partialSafetyFactorStiffner1; }
            set {
                m_partialSafetyFactorStiffner1 = value;
                FireModelChanged(this, "PartialSafetyFactorStiffner1");
            }
        }

        public DataAttribute<string> PartialSafetyFactorStiffner2
        {
            get { return m_partialSafetyFactorStiffner2; }
            set
            {
                m_partialSafetyFactorStiffner2 = value;
                FireModelChanged(this, "PartialSafetyFactorStiffner2");
            }
        }
        public DataAttribute<float> ToleranceUsedForGeneration
        {
            get { return m_ToleranceUsedForGeneration; }
            set
            {
                m_ToleranceUsedForGeneration = value;
                FireModelChanged(this, "ToleranceUsedForGeneration");
            }
        }

        public DataAttribute<bool?> ArePanelsGenerated
        {
            get { return m_ArePanelsGenerated; }
            set
            {
                m_ArePanelsGenerated = value;
                FireModelChanged(this, "ArePanelsGenerated");
            }
        }

        public DataAttribute<bool> IsDefault
        {
            get { return m_IsDefault; }
            set
            {
                m_IsDefault = value;
                FireModelChanged(this, "IsDefault");
            }
        }

        public DataAttribute<int> StartFrameNo
        {
            get { return m_StartFrameNo; }
            set
            {
                m_StartFrameNo = value;
                FireModelChanged(this, "StartFrameNo");
            }
        }

        public DataAttribute<int> EndFrameNo
        {
            get { return m_EndFrameNo; }
            set
            {
                m_EndFrameNo = value;
                FireModelChanged(this, "EndFrameNo");
            }
        }

        private void AddValidationRules()
        {
            AddDependentProps(this, new string[] { (m_Tolerance.PropName), (m_StartFrameNo.PropName), (m_EndFrameNo.PropName) });
        }

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The error key joins the property name with the current model value and another
            // suffix, so errors are tracked per property and per model.
            string valueKeyString = key + SingletonHolder1425.Get(SingletonHolder552.Invoke()).Value.ToString() + KraterHolder.Get(SingletonHolder652.Get(SingletonHolder552.Invoke()));
            if (string.Compare(key, (m_Tolerance.PropName)) == 0)
            {
                ErrorInfo = ValidateField(CheckValidRange(m_Tolerance.Value), valueKeyString, m_Tolerance, ErrorInfo);
            }
            // Either end of the frame range changes the shared "InvalidRange" key, so a fix to one
            // end clears an error raised by the other.
            if (string.Compare(key, (m_StartFrameNo.PropName)) == 0 || string.Compare(key, (m_EndFrameNo.PropName)) == 0)
            {
                valueKeyString = "InvalidRange" + SingletonHolder1425.Get(SingletonHolder552.Invoke()).Value.ToString() + KraterHolder.Get(SingletonHolder652.Get(SingletonHolder552.Invoke()));
                // Uses the overload with no property, so no error is set on either range attribute
                // itself; the error only goes to the summary.
                ErrorInfo = ValidateField(CheckValidRange(m_StartFrameNo.Value, m_EndFrameNo.Value), valueKeyString, ErrorInfo);
            }
            // Whichever key was built last is the one passed on; for frame fields that is the
            // range key.
            return RemoveModelBasedKey(valueKeyString, ErrorInfo);
        }
        /// <summary>
        /// On success this removes the first model validation whose EntityId contains the key,
        /// matching by substring rather than exact key.
        /// </summary>
        private CsrsValidationError ValidateField(string error, string key, CsrsValidationError ErrorInfo)
        {
            // "N0000" is the no-error code both CheckValidRange overloads return on success.
            if (error != "N0000")
            {
                ErrorInfo = CsrsValidationErrorHelper.ConstructError(key, "", error, "PanelOpeningModel", SingletonHolder0624.Invoke(GetDependentModel().GetType().Name), false, default(EnumErrorType), EnumErrorCategory.Error, null, SingletonHolder0624.Invoke(GetDependentModel().GetType().Name), null, SingletonHolder1425.Get(SingletonHolder552.Invoke()).Value, 0);
            }
            else
            {
                // Let us remove all the validation related to error on this key
                var relValidation = CsrsFrameworkHelper.GetValidationForModel().FirstOrDefault(x => x.EntityId.Contains(key));
                if (relValidation != null)
                {
                    CsrsFrameworkHelper.RemoveResultByCategory(relValidation);
                }
            }
            return ErrorInfo;
        }
        private string CheckValidRange(int start, int end)
        {
            // Equal start and end is a valid one-frame range; for example start 12 and end 12
            // passes, start 13 and end 12 fails.
            if (start > end)
            {
                return "Invalid Display Evaluation Range Selected";
            }
            return "N0000";
        }
        private string CheckValidRange(float val)
        {
            // Tolerance must lie in 0 to 90 inclusive; 90 passes, 90.5 and -0.1 fail.
            if (val < 0 || val > 90)
            {
                return "Invalid Value";
            }
            return "N0000";
        }
        /// <summary>
        /// Unlike the keyless overload, a failure here also marks the attribute itself through
        /// SetError, and success clears the summary by exact key.
        /// </summary>
        private CsrsValidationError ValidateField<T>(string error, string modelBasedKey, DataAttribute<T> prop, CsrsValidationError ErrorInfo)
        {
            if (error != "N0000")
            {
                ErrorInfo = CsrsValidationErrorHelper.ConstructError(prop.PropName, prop.DisplayName, error, "PanelOpeningModel", SingletonHolder0624.Invoke(GetDependentModel().GetType().Name), false, default(EnumErrorType), EnumErrorCategory.Error, null, SingletonHolder0624.Invoke(GetDependentModel().GetType().Name), null, SingletonHolder1425.Get(SingletonHolder552.Invoke()).Value, 0);
                prop.SetError(error);
            }
            else
            {
                CsrsFrameworkHelper.RemoveValidationSummary(modelBasedKey);
            }
            return ErrorInfo;
        }
    }

    /// <summary>
    /// Holds all panel definitions; it is valid only when the definition for the current model has
    /// had its panels generated.
    /// </summary>
    [Serializable]
    public class PanelOpeningModel : BaseItem
    {
        private ObservableCollectionExtention<PanelDefinitionItem> m_PanelDefinitionItems;
        private DateTime m_lastUpdateTS;

        public PanelOpeningModel()
        {           
            PanelDefinitionItems = new ObservableCollectionExtention<PanelDefinitionItem>();
           
        }

        public ObservableCollectionExtention<PanelDefinitionItem> PanelDefinitionItems
        {
            get { return m_PanelDefinitionItems; }
            set
            {
                m_PanelDefinitionItems = value;
                FireModelChanged(this, value);
            }
        }

        public override DateTime LastUpdateTS
        {
            get
            {
                return m_lastUpdateTS;
            }
            set
            {
                m_lastUpdateTS = value;
                // Same rule as in the fine-mesh model: a past timestamp becomes now except in
                // maintenance mode.
                if (DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0 && !CsrsFrameworkHelper.IsInMaintenanceMode())
                {
                    m_lastUpdateTS = DateTime.Now;

                }
            }
        }

        public override BaseItem GetDependentModel()
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return SingletonHolder1062.Get(root);
        }
        public override bool IsValid()
        {
            if (base.IsValid())
            {
                string valueKeyString = SingletonHolder1425.Get(SingletonHolder552.Invoke()).Value.ToString() + KraterHolder.Get(SingletonHolder652.Get(SingletonHolder552.Invoke()));
                // When several definitions share the current model id only the first is checked.
                PanelDefinitionItem panelDef = PanelDefinitionItems.Where(x => x.ModelId.Value == SingletonHolder1425.Get(SingletonHolder552.Invoke()).Value).FirstOrDefault();
                // A missing definition, and ArePanelsGenerated being null or false, both block
                // progress with the same mandatory-fields message.
                if (panelDef == null || true != panelDef.ArePanelsGenerated.Value)
                {
                    string Message = "Please provide all the mandatory fields in " + SingletonHolder0624.Invoke(GetType().Name) + " before proceeding further";
                    CsrsValidationError errorInfo = CsrsValidationErrorHelper.ConstructError(GetType().Name + valueKeyString, null, Message, "PanelOpeningModel", SingletonHolder0624.Invoke(GetType().Name), false, default(EnumErrorType), EnumErrorCategory.Error, null, SingletonHolder0624.Invoke(GetType().Name), null, SingletonHolder1425.Get(SingletonHolder552.Invoke()).Value, 0);
                    CsrsFrameworkHelper.AppendValidationResult(errorInfo);
                    return false;
                }
                else
                {
                    // Clears the earlier blocking message under the same key it was added with,
                    // then defers to HasModelError for remaining errors.
                    CsrsFrameworkHelper.RemoveValidationSummary(GetType().Name + valueKeyString);
                    return !HasModelError() ? true : false;
                }
            }
            return false;
        }
        public override bool HasModelError()
        {
            // Errors are looked up only when this instance is the dependent model resolved from
            // the root; for any other instance this returns false.
            if (base.IsValid() && this == GetDependentModel())
            {
                // Only errors of category Error that were raised for the current model and carry
                // the dependent model's type name count.
                if (CsrsFrameworkHelper.GetValidationForModel().Any(S =>
                            S.Name == GetDependentModel().GetType().Name
                            && S.ErrorCategory == EnumErrorCategory.Error
                            && S.ErrorTriggeredIn == SingletonHolder1425.Get(SingletonHolder552.Invoke()).Value
                    ))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
