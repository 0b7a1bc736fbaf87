/*
 * Computes and checks the principal particulars that depend on rule length: the block coefficient
 * check, the rule length itself, the distance from AE to AP and the unladen grab mass. Each
 * calculation resolves IRuleManager from the Unity container, reads values from
 * PrincipleParticularModel and writes the result back to a model field. It also sets that field's
 * InputType (Calculated, Default, Input or Overriden) to record whether the value was computed or
 * entered. A rule check returns an empty string when the value passes; otherwise the returned text
 * becomes a CsrsValidationError, which is registered with ValidationManager and set on the field.
 * Change handlers call these calculations, and RuleLengthInputTypeChange recomputes the rule
 * length before RecalculateDependentValues so that dependents see the new length.
 */
namespace Csrs.BasicDataModule.ViewModels
{
    #region namespace

    using System;
    using System.Linq;
    using Microsoft.Practices.Unity;
    using Csrs.Common.Base;
    using Csrs.Modeler;
    using Infragistics.Collections;
    using Csrs.Common;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.RuleEngine;
    using Csrs.Common.Validation;

    #endregion

    /// <summary>
    /// PrincipleParticularsViewModel
    /// </summary>
    public partial class PrincipleParticularsViewModel : BaseViewModel
    {
        #region Methods

        /// <summary>
        /// This method is used to check for the Block Coefficient is VLCC or Non VLCC
        /// </summary>
        public bool BlockCoefficientvalueRange()
        {

            // The rule manager is resolved from the container on every call rather than held in a
            // field.
            IRuleManager ruleManager = m_unityContainer.Resolve<IRuleManager>();
            string strReturnRuleid = string.Empty;
            // A block coefficient of zero counts as not entered, so no rule check runs, no error
            // is added or removed, and the method returns false.
            if (PrincipleParticularModel.BlockCoeff.Value != 0)
            {
                strReturnRuleid = ruleManager.BasicDataInfo.BlockCoefficient_CbCheck(PrincipleParticularModel.BlockCoeff.Value);
                // An empty result means the rule check passed. Any other result is the rule's
                // message, shown for the field.
                if (string.IsNullOrEmpty(strReturnRuleid))
                {
                    // The outcome is stored in m_blockCoefficientValue, which is also what the
                    // method returns.
                    m_blockCoefficientValue = true;
                    PrincipleParticularModel.BlockCoeff.RemoveError();
                }
                else
                {
                    // The error is filed under the field's name and the
                    // "PrincipleParticularsModel" source with category INPUT. It is added to
                    // ValidationManager and also set on the field, so both the error list and the
                    // field show it.
                    CsrsValidationError error = new CsrsValidationError(PrincipleParticularModel.BlockCoeff.Name, string.Empty, strReturnRuleid, "PrincipleParticularsModel", false, EnumErrorType.Error, EnumErrorCategory.INPUT, null, null, 0, 0);
                    ValidationManager.AddError(error);
                    PrincipleParticularModel.BlockCoeff.SetError(error.ErrorMessage);
                    m_blockCoefficientValue = false;
                }
            }
            else
            {
                m_blockCoefficientValue = false;
            }

            return m_blockCoefficientValue;
        }

        /// <summary>
        /// Function will be called while Block CoEfficient property is being Changed
        /// </summary>
        public void OnBlockCoefficientChanged()
        {
            // Bindings are notified first, so the display updates even when the rest of the method
            // is skipped.
            FirePropertyChanged("BlockCoeff"); 
            // While m_IsBcorMDCalculated is set, the method stops after notifying, so input types
            // are left alone and displacement is not recalculated.
            if (m_IsBcorMDCalculated)
            {
                return;
            }
            // A value that was Calculated and is now changed is treated as entered by the user.
            if (PrincipleParticularModel.BlockCoeff.InputType == EnumInputType.Calculated)
            {
                PrincipleParticularModel.BlockCoeff.InputType = EnumInputType.Input;
            }

            // If rule length, moulded breadth, scantling draught or moulded displacement is
            // missing, the coefficient cannot be derived, so it stays Input.
            if (!PrincipleParticularModel.RuleLength.HasValue || !PrincipleParticularModel.MouldedBreadth.HasValue || !PrincipleParticularModel.ScantlingDraught.HasValue || !PrincipleParticularModel.MouldedDisp.HasValue)
            {
                PrincipleParticularModel.BlockCoeff.InputType = EnumInputType.Input;
            }

            // Displacement is recalculated when the coefficient is user input or displacement was
            // itself calculated. A displacement entered by the user is therefore not overwritten
            // while the coefficient is computed.
            if (PrincipleParticularModel.BlockCoeff.InputType == EnumInputType.Input || PrincipleParticularModel.MouldedDisp.InputType == EnumInputType.Calculated)
            {
                MouldedDisplacementCalculation();
            }
            // CalculateBorMDInputType runs last, after the values above are settled.
            CalculateBorMDInputType();            
        }

        /// <summary>
        /// Function will be called  while RuleLength property is being calculated.
        /// </summary>
        public void RuleLengthCalculation()
        {
            // Length between perpendiculars, extreme LWL and rudder stock must all have values;
            // FPToFEDist is passed without a HasValue check.
            if (PrincipleParticularModel.LengthBetweenPerpendiculars.HasValue && PrincipleParticularModel.ExtremeLWL.HasValue && PrincipleParticularModel.RudderStock.HasValue)
            {  
                IRuleManager ruleManager = m_unityContainer.Resolve<IRuleManager>();
                if (ruleManager != null)
                {
                    PrincipleParticularModel.RuleLength.Value = ruleManager.BasicDataInfo.RuleLength_L(PrincipleParticularModel.ExtremeLWL.Value, PrincipleParticularModel.LengthBetweenPerpendiculars.Value, PrincipleParticularModel.RudderStock.Value, PrincipleParticularModel.FPToFEDist.Value);
                    // When RudderStock.Nvalue has no value, the computed length is replaced by 0.0
                    // before validation, so later steps see zero.
                    if (!PrincipleParticularModel.RudderStock.Nvalue.HasValue)
                    {
                        PrincipleParticularModel.RuleLength.Value = 0.0;
                    }
                    // The FB length check runs only for ship types whose enum value is below 10.
                    if ((int)Csrs.Common.AppContext.Current.ShipType < 10)
                    {
                        ValidateFBLength();
                    }
                    // The length is marked Calculated after the FB length check.
                    PrincipleParticularModel.RuleLength.InputType = EnumInputType.Calculated;
                    // The drawings and bindings that show the rule length are refreshed.
                    NotifyProfileMethodProcess("RuleLength");
                }
            }
        }

        /// <summary>
        /// This method is to verify Forward perpendicular position
        /// </summary>
        private void ValidateFBLength()
        {
            string shipTypeString = Csrs.Common.AppContext.Current.ShipType.ToString();
            if (!string.IsNullOrEmpty(shipTypeString))
            {
                // The ship type is converted by name into the ShipType enum; Enum.Parse throws if
                // that name is not a ShipType member.
                ShipType shipType = (ShipType)Enum.Parse(typeof(ShipType), shipTypeString);

                IRuleManager ruleManager = m_unityContainer.Resolve<IRuleManager>();
                string returnRule = ruleManager.BasicDataInfo.FBLength_LCheck(PrincipleParticularModel.FBLength.Value, shipType);
                if (string.IsNullOrEmpty(returnRule))
                {
                    CsrsValidationError getErrorItem = ValidationManager.GetError(PrincipleParticularModel.FBLength.Name);
                    // When the check passes, the field's error is cleared unless the stored error
                    // has category Calculation, which is kept.
                    if (getErrorItem == null || getErrorItem.ErrorCategory != EnumErrorCategory.Calculation)
                    {
                        PrincipleParticularModel.FBLength.RemoveError();
                        return;
                    }
                }
                else if (!PrincipleParticularModel.FBLength.HasError)
                {
                    CsrsValidationError error = new CsrsValidationError(PrincipleParticularModel.FBLength.Name, string.Empty, returnRule, "PrincipleParticularsModel", false, EnumErrorType.Error, EnumErrorCategory.INPUT, null, null, 0, 0);
                    ValidationManager.AddError(error);
                    PrincipleParticularModel.FBLength.SetError(error.ErrorMessage);
                }
            }
        }

        /// <summary>
        /// This method is called on change of input type of Distance AE to AP
        /// </summary>
        public void AEtoAPDistInputTypeChange()
        {
            // Overriden and Input values belong to the user, so they are not recalculated.
            if (PrincipleParticularModel.AEToAPDist.InputType == EnumInputType.Overriden || PrincipleParticularModel.AEToAPDist.InputType == EnumInputType.Input)
            {
                return;
            }
            DistanceFromAEtoAPCalculation();  
        }
     
        /// <summary>
        /// This method is called on change of input type of Rule length
        /// </summary>
        public void RuleLengthInputTypeChange()
        {
            RuleLengthCalculation();
            RecalculateDependentValues();
        }

        /// <summary>
        /// Function will be called  while RLength which is inside Distance from AE to AP but not in shadow is being changed.
        /// </summary>
        public void OnRLengthAEtoAPDistChange()
        {
            DistanceFromAEtoAPCalculation();
        }
        /// <summary>
        /// Function to calculate distance from AE to AP
        /// </summary>
        public void DistanceFromAEtoAPCalculation()
        {
            IRuleManager ruleManager = m_unityContainer.Resolve<IRuleManager>();
            // Both rule length and length between perpendiculars are required; FPToFEDist is read
            // without a HasValue check.
            if (ruleManager != null && PrincipleParticularModel.LengthBetweenPerpendiculars.HasValue && PrincipleParticularModel.RuleLength.HasValue)
            {
                PrincipleParticularModel.AEToAPDist.Value = ruleManager.BasicDataInfo.DistanceBetweenAEAP(PrincipleParticularModel.RuleLength.Value, PrincipleParticularModel.LengthBetweenPerpendiculars.Value, PrincipleParticularModel.FPToFEDist.Value);             
                // Default marks the distance as computed, so a later input-type change still
                // recalculates it.
                PrincipleParticularModel.AEToAPDist.InputType = EnumInputType.Default;
            }
        }

        /// <summary>
        /// This method is called on change of Distance AE to AP
        /// </summary>
        public void OnAEtoAPChange()
        {
            FirePropertyChanged("AEToAPDist");
            // An edited distance is marked Overriden. If length between perpendiculars or rule
            // length is missing, the value cannot be computed, so it becomes plain Input.
            PrincipleParticularModel.AEToAPDist.InputType = EnumInputType.Overriden;
            if (!PrincipleParticularModel.LengthBetweenPerpendiculars.HasValue || !PrincipleParticularModel.RuleLength.HasValue)
            {
                PrincipleParticularModel.AEToAPDist.InputType = EnumInputType.Input;
            }
        }

        /// <summary>
        /// This method is called on change of Additional class Notation
        /// </summary>
        public void OnAdditionalClassNotationChanged()
        {
            // When the notation is switched on, the grab mass is computed from rule length and BC
            // notation. When it is switched off, the mass is zeroed and its error cleared.
            if (PrincipleParticularModel.AdditionalCN.Value)
            {
                AdditionalClassNotationVisibilityChange(true);
                IRuleManager ruleManager = m_unityContainer.Resolve<IRuleManager>();
                PrincipleParticularModel.GrabWeight.Value = ruleManager.BasicDataInfo.UnladenGrabMass(PrincipleParticularModel.RuleLength.Value,
                                                                                   PrincipleParticularModel.BCNotation.Value);
            }
            else
            {
                AdditionalClassNotationVisibilityChange(false);
                PrincipleParticularModel.GrabWeight.Value = 0.0;
                PrincipleParticularModel.GrabWeight.RemoveError();
            }
            // The grab mass ends as Input in both branches.
            PrincipleParticularModel.GrabWeight.InputType = EnumInputType.Input;
        }

        /// <summary>
        /// This method is called to calculate the unladen grab weight
        /// </summary>
        public void UnladenGrabWeightValue()
        {
            IRuleManager ruleManager = m_unityContainer.Resolve<IRuleManager>();
            PrincipleParticularModel.GrabWeight.Value = ruleManager.BasicDataInfo.UnladenGrabMass(PrincipleParticularModel.RuleLength.Value, 
                                                                               PrincipleParticularModel.BCNotation.Value);
            // The notation flag follows the computed mass: a zero mass clears AdditionalCN, and
            // any other value sets it.
            if (PrincipleParticularModel.GrabWeight.Value == 0)
            {
                PrincipleParticularModel.AdditionalCN.Value = false;
            }
            else
            {
                PrincipleParticularModel.AdditionalCN.Value = true;
            }
            PrincipleParticularModel.GrabWeight.InputType = EnumInputType.Input;
        }
        #endregion
    }
}
