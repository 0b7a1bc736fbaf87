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

            IRuleManager ruleManager = m_unityContainer.Resolve<IRuleManager>();
            string strReturnRuleid = string.Empty;
            // Zero is treated as "not entered". It returns false without asking the rule engine or
            // adding an error.
            if (ModelPage1.BlockCoeff.Value != 0)
            {
                strReturnRuleid = ruleManager.Rules.ValidateBlockCoefficient(ModelPage1.BlockCoeff.Value);
                // The code "N0000" means the rule check passed. Any other id is formatted into the
                // error message shown for the field.
                if (string.Compare(strReturnRuleid, "N0000") == 0)
                {
                    m_blockCoefficientValue = true;
                    ModelPage1.BlockCoeff.RemoveCSRSError();
                }
                else
                {
                    CsrsValidationError error = CsrsMessageHelper.CreateMessageItem(ModelPage1.BlockCoeff.Key, string.Empty, CsrsFormatter.Format(strReturnRuleid), "PrincipleParticularsModel", false, EnumErrorType.Error, EnumErrorCategory.InputError);
                    CsrsMessageHelper.AddMessageItem(error);
                    ModelPage1.BlockCoeff.UpdateCSRSError();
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
            FirePropertyChange(nameof(BlockCoeff)); 
            // While block coefficient or moulded displacement is being recalculated, this change
            // comes from code, not the user. Stopping here avoids re-entering the density and
            // input-type logic in a loop.
            if (m_IsBcorMDCalculated)
            {
                return;
            }
            if (ModelPage1.BlockCoeff.InputType == EnumInputType.Calculated)
            {
                ModelPage1.BlockCoeff.InputType = EnumInputType.Input;
            }

            // Without all four values the coefficient cannot be derived, so it must count as user
            // input whatever its previous type was.
            if (!ModelPage1.RuleLength.HasValue || !ModelPage1.Breadth.HasValue || !ModelPage1.ScantlingDraught.HasValue || !ModelPage1.MouldedDisplacement.HasValue)
            {
                ModelPage1.BlockCoeff.InputType = EnumInputType.Input;
            }

            // Density is recomputed when the user supplied the coefficient, or when displacement
            // is the derived value and so must follow the new coefficient.
            if (ModelPage1.BlockCoeff.InputType == EnumInputType.Input || ModelPage1.MouldedDisplacement.InputType == EnumInputType.Calculated)
            {
                CalculateDenisty();
            }
            CalculateBorMDInputType();            
        }

        /// <summary>
        /// Function will be called  while RuleLength property is being calculated.
        /// </summary>
        public void RuleLengthCalculation()
        {
            if (ModelPage1.LengthBP.HasValue && ModelPage1.WaterlineLength.HasValue && ModelPage1.HasRudderStock.HasValue)
            {  
                IRuleManager ruleManager = m_unityContainer.Resolve<IRuleManager>();
                if (ruleManager != null)
                {
                    ModelPage1.RuleLength.Value = ruleManager.Rules.CalculateRuleLength(ModelPage1.WaterlineLength.Value, ModelPage1.LengthBP.Value, ModelPage1.HasRudderStock.Value, ModelPage1.AftEndPosition.Value);
                    // When the rudder stock flag has no default value, the calculated rule length
                    // is discarded and 0.0 is kept, even though the rule engine returned a value.
                    if (!ModelPage1.HasRudderStock.DefaultValue.HasValue)
                    {
                        ModelPage1.RuleLength.Value = 0.0;
                    }
                    // The numeric cast is a cutoff on the ship-type enum: only types below 10 get
                    // the forward-length rule check.
                    if ((int)CsrsPowerUser.Instance.ShipInfo.ShipType < 10)
                    {
                        ValidateFBLength();
                    }
                    ModelPage1.RuleLength.InputType = EnumInputType.Calculated;
                    // Adding below line to update Main screen shadow properties.
                    UpdateShadowProperties();
                }
            }
        }

        /// <summary>
        /// This method is to verify Forward perpendicular position
        /// </summary>
        private void ValidateFBLength()
        {
            string shipTypeString = ProjectData.Current.ShipType.ToString();
            if (!string.IsNullOrEmpty(shipTypeString))
            {
                ShipType shipType = (ShipType)Enum.Parse(typeof(ShipType), shipTypeString);

                IRuleManager ruleManager = m_unityContainer.Resolve<IRuleManager>();
                string returnRule = ruleManager.Rules.CheckFBLength(ModelPage1.FBLength.Value, shipType);
                if (string.Compare(returnRule, "N0000") == 0)
                {
                    CsrsValidationError getErrorItem = CsrsMessageHelper.GetMessageItems(ModelPage1.FBLength.Key);
                    // A rule pass clears the forward-length error only when no calculation error
                    // is stored for that key. A calculation error raised elsewhere stays visible
                    // even when the input itself passes.
                    if (getErrorItem == null || getErrorItem.Category != EnumErrorCategory.CalculationError)
                    {
                        ModelPage1.FBLength.RemoveCSRSError();
                        return;
                    }
                }
                else if (!ModelPage1.FBLength.IsRuleIdPresent)
                {
                    CsrsValidationError error = CsrsMessageHelper.CreateMessageItem(ModelPage1.FBLength.Key, string.Empty, CsrsFormatter.Format(returnRule), "PrincipleParticularsModel", false, EnumErrorType.Error, EnumErrorCategory.InputError);
                    CsrsMessageHelper.AddMessageItem(error);
                    ModelPage1.FBLength.UpdateCSRSError();
                }
            }
        }

        /// <summary>
        /// This method is called on change of input type of Distance AE to AP
        /// </summary>
        public void AEtoAPDistInputTypeChange()
        {
            // A distance the user entered or modified is kept. Only calculated or default values
            // are rebuilt from the input model.
            if (ModelPage1.DistAPtoAE.InputType == EnumInputType.Modified || ModelPage1.DistAPtoAE.InputType == EnumInputType.Input)
            {
                return;
            }
            CreateRespectiveInputModel();  
        }
     
        /// <summary>
        /// This method is called on change of input type of Rule length
        /// </summary>
        public void RuleLengthInputTypeChange()
        {
            // The input model is refreshed first so that the dependent recalculation reads the new
            // rule-length input type.
            RefreshRuleLengthInputModel();
            RecalculateDependentValues();
        }

        /// <summary>
        /// Function will be called  while RLength which is inside Distance from AE to AP but not in shadow is being changed.
        /// </summary>
        public void OnRLengthAEtoAPDistChange()
        {
            RecalculateAEtoAPDistance();
        }
        /// <summary>
        /// Function to calculate distance from AE to AP
        /// </summary>
        public void DistanceFromAEtoAPCalculation()
        {
            IRuleManager ruleManager = m_unityContainer.Resolve<IRuleManager>();
            if (ruleManager != null && ModelPage1.LengthBP.HasValue && ModelPage1.RuleLength.HasValue)
            {
                ModelPage1.DistAPtoAE.Value = ruleManager.Rules.CalculateDistAPtoAE(ModelPage1.RuleLength.Value, ModelPage1.LengthBP.Value, ModelPage1.AftEndPosition.Value);             
                // A computed distance is marked Default, so a later input-type change may
                // overwrite it again.
                ModelPage1.DistAPtoAE.InputType = EnumInputType.Default;
            }
        }

        /// <summary>
        /// This method is called on change of Distance AE to AP
        /// </summary>
        public void OnAEtoAPChange()
        {
            FirePropertyChange(nameof(ModelPage1.DistAPtoAE));
            // Any edit marks the distance as Modified from its computed value. Without both
            // lengths there is nothing to compute it from, so it counts as plain Input.
            ModelPage1.DistAPtoAE.InputType = EnumInputType.Modified;
            if (!ModelPage1.LengthBP.HasValue || !ModelPage1.RuleLength.HasValue)
            {
                ModelPage1.DistAPtoAE.InputType = EnumInputType.Input;
            }
        }

        /// <summary>
        /// This method is called on change of Additional class Notation
        /// </summary>
        public void OnAdditionalClassNotationChanged()
        {
            if (ModelPage1.IsAdditionalClassNotation.Value)
            {
                AdditionalClassNotationVisibilityChange(true);
                IRuleManager ruleManager = m_unityContainer.Resolve<IRuleManager>();
                // The grab weight is derived from rule length and grab notation each time the
                // notation is switched on.
                ModelPage1.GrabWeight.Value = ruleManager.Rules.CalculateGrabWeight(ModelPage1.RuleLength.Value,
                                                                                   ModelPage1.GrabNotation.Value);
            }
            else
            {
                AdditionalClassNotationVisibilityChange(false);
                // Switching the notation off zeroes the weight and clears its error, so no stale
                // message stays after the field is hidden.
                ModelPage1.GrabWeight.Value = 0.0;
                ModelPage1.GrabWeight.RemoveCSRSError();
            }
            ModelPage1.GrabWeight.InputType = EnumInputType.Input;
        }

        /// <summary>
        /// This method is called to calculate the unladen grab weight
        /// </summary>
        public void UnladenGrabWeightValue()
        {
            IRuleManager ruleManager = m_unityContainer.Resolve<IRuleManager>();
            ModelPage1.GrabWeight.Value = ruleManager.Rules.CalculateGrabWeight(ModelPage1.RuleLength.Value, 
                                                                               ModelPage1.GrabNotation.Value);
            // The notation flag follows the computed weight: a zero weight turns it off, any other
            // value turns it on.
            if (ModelPage1.GrabWeight.Value == 0)
            {
                ModelPage1.IsAdditionalClassNotation.Value = false;
            }
            else
            {
                ModelPage1.IsAdditionalClassNotation.Value = true;
            }
            ModelPage1.GrabWeight.InputType = EnumInputType.Input;
        }
        #endregion
    }
}
