/*
 * Keeps a ship's block coefficient and moulded displacement consistent with rule length, moulded
 * breadth and scantling draught. Change handlers decide whether a derived value must be
 * recomputed. The two calculation methods ask the resolved IRuleManager to check the rule length,
 * then derive one quantity from the other four fields. Failed rule checks are filed with the
 * ValidationManager against the field they concern. The shared flag m_IsBcorMDCalculated is set
 * while a computed value is written and cleared afterwards, so OnMouldedDisplacementChanged
 * returns early for that write instead of recomputing the block coefficient.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.RuleEngine;
using Microsoft.Practices.Unity;
using System;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class PrincipleParticularsViewModel : BaseViewModel
    {
        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, each derived field is recomputed when it is an
        /// input that failed validation, or whenever it is marked Calculated; a valid user-entered
        /// value is left alone. For example, a valid BlockCoeff of type Input skips
        /// BlockCoefficientCalculation, while a BlockCoeff of type Calculated runs it whatever its
        /// validity.
        /// </summary>
        public void OnScantlingDraughtChange()
        {
            OnPropertyChanged("ScantlingDraught");
            if (!PrincipleParticularModel.BlockCoeff.IsValid && PrincipleParticularModel.BlockCoeff.InputType == EnumInputType.Input
                || PrincipleParticularModel.BlockCoeff.InputType == EnumInputType.Calculated)
            {
               BlockCoefficientCalculation();
            }
            if (!PrincipleParticularModel.MouldedDisp.IsValid && PrincipleParticularModel.MouldedDisp.InputType == EnumInputType.Input
                || PrincipleParticularModel.MouldedDisp.InputType == EnumInputType.Calculated)
            {
               MouldedDisplacementCalculation();
            }
        }
        /// <summary>
        /// Treats a displacement change as a user edit unless a calculation is writing it, and then
        /// derives the block coefficient from the new displacement.
        /// </summary>
        public void OnMouldedDisplacementChanged()
        {
            OnPropertyChanged("MouldedDisp");
            // If any input the block coefficient depends on is invalid, the displacement is
            // treated as entered by the user.
            if (!PrincipleParticularModel.BlockCoeff.IsValid || !PrincipleParticularModel.RuleLength.IsValid || !PrincipleParticularModel.MouldedBreadth.IsValid || !PrincipleParticularModel.ScantlingDraught.IsValid)
            {
               PrincipleParticularModel.MouldedDisp.InputType = EnumInputType.Input;
            }
            // The flag is set while a calculation method writes a value, so a change raised by
            // that write stops here and does not start BlockCoefficientCalculation again.
            if (m_IsBcorMDCalculated)
            {
                return;
            }
            if (!m_IsBcorMDCalculated)
            {
               BlockCoefficientCalculation();
            }
            // A displacement still marked Calculated after recomputing is switched to Input,
            // because this change did not come from a calculation.
            if (PrincipleParticularModel.MouldedDisp.InputType == EnumInputType.Calculated)
            {
                PrincipleParticularModel.MouldedDisp.InputType = EnumInputType.Input;
            }
        }
        /// <summary>
        /// Derives the block coefficient from rule length, moulded breadth, scantling draught and
        /// moulded displacement, but only after the rule-length check and the length-to-breadth
        /// check pass.
        /// </summary>
        public void BlockCoefficientCalculation()
        {
            string _shipType = Csrs.Common.AppContext.Current.ShipType.ToString();
            // With no ship type name there is nothing to check against, so the method returns
            // without changing anything.
            if (string.IsNullOrEmpty(_shipType))
            {
                return;
            }

            string _ruleStatus = string.Empty;
            ShipType _shipTypeVal = (ShipType)Enum.Parse(typeof(ShipType), _shipType);
            IRuleManager _ruleManager = m_unityContainer.Resolve<IRuleManager>();
            // The rule length is checked for the program's ship types (numbered below 10).
            if ((int)Csrs.Common.AppContext.Current.ShipType < 10)
            {
                _ruleStatus = _ruleManager.BasicDataInfo.RuleLength_LCheck(PrincipleParticularModel.RuleLength.Value, _shipTypeVal);
            }
            // Only an empty status (the check passed) lets the calculation go on. Any other status
            // is the rule's message, reported for the field.
            if (string.IsNullOrEmpty(_ruleStatus))
            {
                // A non-empty result is the rule's message about the length and breadth
                // combination; an empty result means it passes, and
                // m_IsRuleLengthMouldedBreadthRatio records that.
                string _blockCoefficient = _ruleManager.BasicDataInfo.RuleLengthMouldedBreadth_Check(PrincipleParticularModel.RuleLength.Value, PrincipleParticularModel.MouldedBreadth.Value);
                if (string.IsNullOrEmpty(_blockCoefficient))
                {
                    m_IsRuleLengthMouldedBreadthRatio = true;
                    // The value is computed only when all four inputs are valid and the
                    // UndoManager is not loading, so no recomputation happens during an undo load.
                    if (PrincipleParticularModel.RuleLength.IsValid && PrincipleParticularModel.MouldedBreadth.IsValid && PrincipleParticularModel.ScantlingDraught.IsValid && PrincipleParticularModel.MouldedDisp.IsValid && !Csrs.Common.Undo.UndoManager.isLoading())
                    {
                        // The flag brackets the write, so handlers reacting to it can tell a
                        // computed change from an edit; it is cleared once the value is written.
                        m_IsBcorMDCalculated = true;
                        PrincipleParticularModel.BlockCoeff.InputType = EnumInputType.Calculated;
                        if (_ruleManager != null)
                        {
                            PrincipleParticularModel.BlockCoeff.Value = _ruleManager.BasicDataInfo.BlockCoefficient_Cb(PrincipleParticularModel.RuleLength.Value, PrincipleParticularModel.MouldedBreadth.Value, PrincipleParticularModel.ScantlingDraught.Value, PrincipleParticularModel.MouldedDisp.Value);
                            string result = _ruleManager.BasicDataInfo.BlockCoefficient_CbCheck(PrincipleParticularModel.BlockCoeff.Value);
                            RaisePropertyChanged("BlockCoeff");
                        }
                        m_IsBcorMDCalculated = false;
                    }
                }
                else
                {
                    // The message is recorded both in the ValidationManager and on the moulded
                    // breadth field itself, and the ratio flag is cleared.
                    ValidationManager.AddError(new CsrsValidationError(PrincipleParticularModel.MouldedBreadth.Name, string.Empty, _blockCoefficient, "PrincipleParticularsModel", false, EnumErrorType.Error, EnumErrorCategory.Warning, null, null, 0, 0));
                    PrincipleParticularModel.MouldedBreadth.SetError(_blockCoefficient);
                    m_IsRuleLengthMouldedBreadthRatio = false;
                }
            }
            else if (!PrincipleParticularModel.RuleLength.HasError)
            {
                // This is reported only when the rule length carries no error yet, so repeated
                // calculations do not file the same message again.
                ValidationManager.AddError(new CsrsValidationError(PrincipleParticularModel.RuleLength.Name, string.Empty, _ruleStatus, "PrincipleParticularsModel", false, EnumErrorType.Error, EnumErrorCategory.Warning, null, null, 0, 0));
                PrincipleParticularModel.RuleLength.SetError(_ruleStatus);
            }
        }
        /// <summary>
        /// Reruns the block coefficient calculation when its input type changes, but only when all
        /// four source fields are valid; otherwise nothing happens.
        /// </summary>
        public void BlockCoefficientInputTypeChanged()
        {

            IRuleManager _ruleManager = m_unityContainer.Resolve<IRuleManager>();
            if (PrincipleParticularModel.RuleLength.IsValid && PrincipleParticularModel.MouldedBreadth.IsValid && PrincipleParticularModel.ScantlingDraught.IsValid && PrincipleParticularModel.MouldedDisp.IsValid)
            {
                BlockCoefficientCalculation();
            }
        }
        /// <summary>
        /// Derives moulded displacement from rule length, breadth, draught and block coefficient,
        /// after the same rule-length check as BlockCoefficientCalculation.
        /// </summary>
        public void MouldedDisplacementCalculation()
        {
            string _shipType = Csrs.Common.AppContext.Current.ShipType.ToString();
            string _calculateMouldedDisplacement = string.Empty;
            if (string.IsNullOrEmpty(_shipType))
            {
                return;
            }
            ShipType _shipTypeVal = (ShipType)Enum.Parse(typeof(ShipType), _shipType);
            IRuleManager _ruleManager = m_unityContainer.Resolve<IRuleManager>();
            if ((int)Csrs.Common.AppContext.Current.ShipType < 10)
            {
                _calculateMouldedDisplacement = _ruleManager.BasicDataInfo.RuleLength_LCheck(PrincipleParticularModel.RuleLength.Value, _shipTypeVal);
            }
            if (string.IsNullOrEmpty(_calculateMouldedDisplacement))
            {
                // During an undo load the displacement is recomputed only if it is already marked
                // Calculated; outside a load it is always attempted.
                if (!Csrs.Common.Undo.UndoManager.isLoading() || PrincipleParticularModel.MouldedDisp.InputType == EnumInputType.Calculated)
                {
                    string _calculateBlockCoefficient = string.Empty;
                    // A zero block coefficient skips the calculation without reporting anything.
                    if (PrincipleParticularModel.BlockCoeff.Value != 0)
                    {
                        _calculateBlockCoefficient = _ruleManager.BasicDataInfo.BlockCoefficient_CbCheck(PrincipleParticularModel.BlockCoeff.Value);
                        // An empty result means the coefficient passes its check; otherwise the
                        // message is filed against BlockCoeff and the displacement keeps its old
                        // value.
                        if (string.IsNullOrEmpty(_calculateBlockCoefficient))
                        {
                            // Setting the flag before the Calculated marker and the value lets
                            // OnMouldedDisplacementChanged return early for this write.
                            m_IsBcorMDCalculated = true;
                            PrincipleParticularModel.MouldedDisp.InputType = EnumInputType.Calculated;
                            PrincipleParticularModel.MouldedDisp.Value = _ruleManager.BasicDataInfo.MouldedDisplacement_Delta(PrincipleParticularModel.RuleLength.Value, PrincipleParticularModel.MouldedBreadth.Value, PrincipleParticularModel.ScantlingDraught.Value, PrincipleParticularModel.BlockCoeff.Value);
                            m_IsBcorMDCalculated = false;
                        }
                        else
                        {
                            ValidationManager.AddError(new CsrsValidationError(PrincipleParticularModel.BlockCoeff.Name, string.Empty, _calculateBlockCoefficient, "PrincipleParticularsModel", false, EnumErrorType.Error, EnumErrorCategory.Warning, null, null, 0, 0));
                        }
                    }
                    // Clears the flag on every path through this branch, including when the block
                    // coefficient check failed.
                    m_IsBcorMDCalculated = false;
                }
                
            }
            else if (!string.IsNullOrEmpty(_calculateMouldedDisplacement) && !PrincipleParticularModel.RuleLength.HasError)
            {
                // Unlike BlockCoefficientCalculation, this path only files the error and does not
                // call SetError on the rule length field.
                ValidationManager.AddError(new CsrsValidationError(PrincipleParticularModel.RuleLength.Name, string.Empty, _calculateMouldedDisplacement, "PrincipleParticularsModel", false, EnumErrorType.Error, EnumErrorCategory.Warning, null, null, 0, 0));
            }
        }
        /// <summary>
        /// Reruns MouldedDisplacementCalculation when the displacement's input type changes,
        /// provided rule length, breadth, draught and block coefficient are all valid.
        /// </summary>
        public void MouldedDisplacementInputtypechanged()
        {
            IRuleManager _ruleManager = m_unityContainer.Resolve<IRuleManager>();
            if (PrincipleParticularModel.RuleLength.IsValid && PrincipleParticularModel.MouldedBreadth.IsValid && PrincipleParticularModel.ScantlingDraught.IsValid && PrincipleParticularModel.BlockCoeff.IsValid)
            {               
                        MouldedDisplacementCalculation();
            }
        }
    }    
}
