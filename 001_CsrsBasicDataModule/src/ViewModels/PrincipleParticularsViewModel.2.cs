using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.RuleEngine;
using Microsoft.Practices.Unity;
using System;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class PrincipleParticularsViewModel : BaseViewModel
    {
        public void OnScantlingDraughtChange()
        {
            OnPropertyChanged("ScantlingDraught");
            // && binds tighter than ||, so this runs when the block coefficient is an invalid user
            // input, or whenever it is calculated.
            if (!Data.BlockCoefficient.IsValid && Data.BlockCoefficient.InputType == EnumInputType.Input
                || Data.BlockCoefficient.InputType == EnumInputType.Calculated)
            {
               BlockCoefficientCalculation();
            }
            // The same rule as above, applied to the moulded displacement.
            if (!Data.MouldedDisplacement.IsValid && Data.MouldedDisplacement.InputType == EnumInputType.Input
                || Data.MouldedDisplacement.InputType == EnumInputType.Calculated)
            {
               MouldedDisplacementCalculation();
            }
        }
        public void OnMouldedDisplacementChanged()
        {
            OnPropertyChanged("MouldedDisp");
            if (!Data.BlockCoefficient.IsValid || !Data.DesignWaterLength.IsValid || !Data.BreadthExtremeMAX.IsValid || !Data.Draft.IsValid)
            {
               // If any input to the block coefficient calculation is invalid, the displacement is
               // treated as a user input rather than a derived value.
               Data.MouldedDisplacement.InputType = EnumInputType.Input;
            }
            // The flag is set only while a calculation writes a value, so a change raised by that
            // write returns here and does not start another calculation.
            if (m_IsBcorMDCalculated)
            {
                return;
            }
            if (!m_IsBcorMDCalculated)
            {
               BlockCoefficientCalculation();
            }
            // A displacement the user has edited directly is no longer a calculated value.
            if (Data.MouldedDisplacement.InputType == EnumInputType.Calculated)
            {
                Data.MouldedDisplacement.InputType = EnumInputType.Input;
            }
        }
        /// <summary>
        /// Works out the block coefficient from length, breadth, draught and displacement once the
        /// rule checks pass. On a failed check it logs the message for the returned code and marks
        /// the matching field.
        /// </summary>
        public void BlockCoefficientCalculation()
        {
            string _shipType = VesselProperties.Instance.ShipType.ToString();
            // With no ship type there is nothing to parse against, so nothing is checked or
            // calculated.
            if (string.IsNullOrEmpty(_shipType))
            {
                return;
            }

            string _ruleStatus = string.Empty;
            ShipType _shipTypeVal = (ShipType)Enum.Parse(typeof(ShipType), _shipType);
            IRuleManager _ruleManager = m_unityContainer.Resolve<IRuleManager>();
            // If this check is skipped, the status stays empty, which does not match "N0000", so
            // the else branch below runs.
            if ((int)AppSettings.Instance.HostInfo.AppHostID < 10)
            {
                _ruleStatus = _ruleManager.RuleCalculator.CalculateRuleLength(Data.DesignWaterLength.Value, _shipTypeVal);
            }
            // Only the status "N0000" lets the calculation go on. Any other code is turned into a
            // message through ErrorMessages.
            if (string.Compare(_ruleStatus, "N0000") == 0)
            {
                string _blockCoefficient = _ruleManager.RuleCalculator.CalculateLengthMouldedBreadthRatio(Data.DesignWaterLength.Value, Data.BreadthExtremeMAX.Value);
                if (string.Compare(_blockCoefficient, "N0000") == 0)
                {
                    m_IsRuleLengthMouldedBreadthRatio = true;
                    if (Data.DesignWaterLength.IsValid && Data.BreadthExtremeMAX.IsValid && Data.Draft.IsValid && Data.MouldedDisplacement.IsValid && AppMode)
                    {
                        // Set before the value is written so that change handlers reached through
                        // the write know the value came from a calculation. It is cleared again
                        // below.
                        m_IsBcorMDCalculated = true;
                        Data.BlockCoefficient.InputType = EnumInputType.Calculated;
                        if (_ruleManager != null)
                        {
                            Data.BlockCoefficient.Value = _ruleManager.RuleCalculator.ExecuteCalculationOfBlockCoefficient(Data.DesignWaterLength.Value, Data.BreadthExtremeMAX.Value, Data.Draft.Value, Data.MouldedDisplacement.Value);
                            string result = _ruleManager.RuleCalculator.ValidateBlockCoefficient(Data.BlockCoefficient.Value);
                            NotifyBlockCoefficientChanged();
                        }
                        m_IsBcorMDCalculated = false;
                    }
                }
                else
                {
                    ErrorLogger.LogError(new ServiceError(Data.BreadthExtremeMAX.Name, string.Empty, ErrorMessages.GetMessage(_blockCoefficient), "PrincipleParticularsModel", false, EnumErrorType.Error, EnumErrorCategory.Info, null, null, 0, 0));
                    Data.BreadthExtremeMAX.HandleErrorScenarioForWidgetValidation();
                    m_IsRuleLengthMouldedBreadthRatio = false;
                }
            }
            else if (!Data.DesignWaterLength.HasError)
            {
                ErrorLogger.LogError(new ServiceError(Data.DesignWaterLength.Name, string.Empty, ErrorMessages.GetMessage(_ruleStatus), "PrincipleParticularsModel", false, EnumErrorType.Error, EnumErrorCategory.Info, null, null, 0, 0));
                Data.DesignWaterLength.HandleErrorScenarioForWidgetValidation();
            }
        }
        /// <summary>
        /// Runs the block coefficient rule only when every input it depends on is valid.
        /// </summary>
        public void BlockCoefficientInputTypeChanged()
        {

            IRuleManager _ruleManager = m_unityContainer.Resolve<IRuleManager>();
            if (Data.DesignWaterLength.IsValid && Data.BreadthExtremeMAX.IsValid && Data.Draft.IsValid && Data.MouldedDisplacement.IsValid)
            {
                RunRuleTBForBlockCoefficient();
            }
        }
        /// <summary>
        /// Works out the moulded displacement from length, breadth, draught and block coefficient,
        /// provided the rule length check passes.
        /// </summary>
        public void MouldedDisplacementCalculation()
        {
            string _shipType = VesselProperties.Instance.ShipType.ToString();
            string _calculateMouldedDisplacement = string.Empty;
            if (string.IsNullOrEmpty(_shipType))
            {
                return;
            }
            ShipType _shipTypeVal = (ShipType)Enum.Parse(typeof(ShipType), _shipType);
            IRuleManager _ruleManager = m_unityContainer.Resolve<IRuleManager>();
            if ((int)AppSettings.Instance.HostInfo.AppHostID < 10)
            {
                _calculateMouldedDisplacement = _ruleManager.RuleCalculator.CalculateRuleLength(Data.DesignWaterLength.Value, _shipTypeVal);
            }
            if (string.Compare(_calculateMouldedDisplacement, "N0000") == 0)
            {
                if (AppMode || Data.MouldedDisplacement.InputType == EnumInputType.Calculated)
                {
                    string _calculateBlockCoefficient = string.Empty;
                    // A zero block coefficient is not validated or used, so the displacement keeps
                    // its current value.
                    if (Data.BlockCoefficient.Value != 0)
                    {
                        _calculateBlockCoefficient = _ruleManager.RuleCalculator.ValidateBlockCoefficient(Data.BlockCoefficient.Value);
                        if (string.Compare(_calculateBlockCoefficient, "N0000") == 0)
                        {
                            // Guards the value write below in the same way as in the block
                            // coefficient calculation.
                            m_IsBcorMDCalculated = true;
                            Data.MouldedDisplacement.InputType = EnumInputType.Calculated;
                            Data.MouldedDisplacement.Value = _ruleManager.RuleCalculator.ExecuteCalculationOfMouldedDisplacement(Data.DesignWaterLength.Value, Data.BreadthExtremeMAX.Value, Data.Draft.Value, Data.BlockCoefficient.Value);
                            m_IsBcorMDCalculated = false;
                        }
                        else
                        {
                            ErrorLogger.LogError(new ServiceError(Data.BlockCoefficient.Name, string.Empty, ErrorMessages.GetMessage(_calculateBlockCoefficient), "PrincipleParticularsModel", false, EnumErrorType.Error, EnumErrorCategory.Info, null, null, 0, 0));
                        }
                    }
                    m_IsBcorMDCalculated = false;
                }
                
            }
            else if (!string.IsNullOrEmpty(_calculateMouldedDisplacement) && !Data.DesignWaterLength.HasError)
            {
                ErrorLogger.LogError(new ServiceError(Data.DesignWaterLength.Name, string.Empty, ErrorMessages.GetMessage(_calculateMouldedDisplacement), "PrincipleParticularsModel", false, EnumErrorType.Error, EnumErrorCategory.Info, null, null, 0, 0));
            }
        }
        /// <summary>
        /// Runs the moulded displacement rule only when every input it depends on is valid.
        /// </summary>
        public void MouldedDisplacementInputtypechanged()
        {
            IRuleManager _ruleManager = m_unityContainer.Resolve<IRuleManager>();
            if (Data.DesignWaterLength.IsValid && Data.BreadthExtremeMAX.IsValid && Data.Draft.IsValid && Data.BlockCoefficient.IsValid)
            {               
                        RunRuleTBForMouldedDisplacement();
            }
        }
    }    
}
