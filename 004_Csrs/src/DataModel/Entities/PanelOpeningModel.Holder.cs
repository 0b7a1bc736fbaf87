/*
 * Validates panel definition items and the panel opening model, and records or clears their errors
 * in the framework's shared validation results. PanelDefinitionItem.ValidateObject chooses a range
 * check by the property key it is given. It passes the check's code to one of two ValidateField
 * overloads, which either build an error tied to the dependent model or remove the stored result
 * for the key. It then hands the last key it built to RemoveModelBasedKey.
 * PanelOpeningModel.IsValid also requires a panel definition item for the current
 * SingletonHolder1425 value whose panels are generated, and then defers to HasModelError.
 */
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Singletons;

namespace Csrs.DataModel.Entities
{
    public partial class PanelDefinitionItem
    {
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The key appends the current SingletonHolder1425 value and the KraterHolder text to
            // the property key, so results for the same property are kept apart per that value.
            string valueKeyString = key + SingletonHolder1425.Get(SingletonHolder552.Invoke()).Value.ToString() + KraterHolder.Get(SingletonHolder652.Get(SingletonHolder552.Invoke()));
            if (string.Compare(key, (m_Tolerance.PropName)) == 0)
            {
                // Tolerance uses the overload that takes the attribute, so the error is also set
                // on the attribute itself.
                ErrorInfo = ValidateField(CheckValidRange(m_Tolerance.Value), valueKeyString, m_Tolerance, ErrorInfo);
            }
            // A change to either frame number rechecks the start and end pair together.
            if (string.Compare(key, (m_StartFrameNo.PropName)) == 0 || string.Compare(key, (m_EndFrameNo.PropName)) == 0)
            {
                // Both frame properties share one key that starts with "InvalidRange", so the pair
                // has a single entry that either property can set or clear.
                valueKeyString = "InvalidRange" + SingletonHolder1425.Get(SingletonHolder552.Invoke()).Value.ToString() + KraterHolder.Get(SingletonHolder652.Get(SingletonHolder552.Invoke()));
                ErrorInfo = ValidateField(CheckValidRange(m_StartFrameNo.Value, m_EndFrameNo.Value), valueKeyString, ErrorInfo);
            }
            // When key names none of the checked properties, ErrorInfo comes back unchanged and
            // the base key is passed on.
            return RemoveModelBasedKey(valueKeyString, ErrorInfo);
        }
        /// <summary>
        /// On any code other than "N0000", builds an error named by the key with an empty display
        /// name. Otherwise it removes only the first stored validation whose EntityId contains the
        /// key, matched as a substring.
        /// </summary>
        private CsrsValidationError ValidateField(string error, string key, CsrsValidationError ErrorInfo)
        {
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
        /// <summary>
        /// On any code other than "N0000", builds the error from the attribute's names and sets it
        /// on the attribute. Otherwise it clears the summary under modelBasedKey rather than under
        /// the property name.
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

    public partial class PanelOpeningModel
    {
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
                PanelDefinitionItem panelDef = PanelDefinitionItems.Where(x => x.ModelId.Value == SingletonHolder1425.Get(SingletonHolder552.Invoke()).Value).FirstOrDefault();
                // The error is raised when no item matches the current value, or when
                // ArePanelsGenerated is not true; a null value counts as not generated.
                if (panelDef == null || true != panelDef.ArePanelsGenerated.Value)
                {
                    string Message = "Please provide all the mandatory fields in " + SingletonHolder0624.Invoke(GetType().Name) + " before proceeding further";
                    CsrsValidationError errorInfo = CsrsValidationErrorHelper.ConstructError(GetType().Name + valueKeyString, null, Message, "PanelOpeningModel", SingletonHolder0624.Invoke(GetType().Name), false, default(EnumErrorType), EnumErrorCategory.Error, null, SingletonHolder0624.Invoke(GetType().Name), null, SingletonHolder1425.Get(SingletonHolder552.Invoke()).Value, 0);
                    CsrsFrameworkHelper.AppendValidationResult(errorInfo);
                    return false;
                }
                else
                {
                    CsrsFrameworkHelper.RemoveValidationSummary(GetType().Name + valueKeyString);
                    // Even with panels generated, the model is invalid while HasModelError finds a
                    // stored error.
                    return !HasModelError() ? true : false;
                }
            }
            return false;
        }
        public override bool HasModelError()
        {
            // Only the instance that GetDependentModel resolves from the root reports errors; any
            // other instance returns false.
            if (base.IsValid() && this == GetDependentModel())
            {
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
