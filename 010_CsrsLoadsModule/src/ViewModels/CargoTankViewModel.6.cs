using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class CargoTankViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region private methods

        /// <summary>
        /// Rebuilds the hold rows unless the counts already match, in which case only group names
        /// are refreshed. The vertical stool moment is computed at most once per call, and
        /// m_isVTSCalculated guards that.
        /// </summary>
        private void LoadCargoHoldValues()
        {
            var isCalculationVisible = CargoHoldInfo.IsCalcIconVisible;
            // Local out value for VCGVTSCalculation. Its name differs from the VTSWithSOTMoment
            // property only by case, so keep the two apart.
            Double? VTSWithSotMoment = null;

            VTSWithSOTMoment = null;
            m_isVTSCalculated = false;

            // When the calculation icon is visible, every row is cleared first. The count check
            // below then fails for any ship with more than one hold, so the rows are rebuilt.
            if (isCalculationVisible == true)
            {
                //To Clear the Collection;
                CargoHoldInfo.CHEntryData.CHRuleDefine.ToList().ForEach(p => p.Clear());
                CargoHoldInfo.CHEntryData.CHRuleDefine.Clear();

                //To Clear the Collection;
                CargoHoldInfo.CHEntryData.AdditionalHoldInfo.AdditionalHold.ToList().ForEach(p => p.Clear());
                CargoHoldInfo.CHEntryData.AdditionalHoldInfo.AdditionalHold.Clear();
            }

            // One row per hold except the engine room gives CargoHolds.Count - 1 rows. When the
            // counts match, the existing rows are kept and only relabelled.
            if (CargoHoldInfo.CHEntryData.CHRuleDefine.Count == DataModelInfo.ShipData.CargoHolds.Count - 1)
            {
                foreach (var bhdInfo in DataModelInfo.ShipData.CargoHolds)
                {
                    var ruleDefine = CargoHoldInfo.CHEntryData.CHRuleDefine.FirstOrDefault(p => p.CargoHDID == bhdInfo.ID);

                    var additionalHold = CargoHoldInfo.CHEntryData.AdditionalHoldInfo.AdditionalHold.FirstOrDefault(p => p.CargoHDID == bhdInfo.ID);


                    if (ruleDefine != null)
                    {
                        ruleDefine.BulkheadGroupName.Value = GetBulkheadGroupName(bhdInfo.ID.ToString());
                    }

                    if (additionalHold != null)
                    {
                        additionalHold.BulkheadGroupName.Value = GetBulkheadGroupName(bhdInfo.ID.ToString());
                    }

                    // Clear the calculated values if any.....
                    CargoHoldInfo.CHEntryData.CHRuleDefine.Where(p => p.RHSDataInfo.InputType != EnumInputType.CalcEditor)
                            .ToList().ForEach(q => q.RHSDataInfo.CargoHoldVarTotalStoolMoment = null);

                    if (!m_isVTSCalculated)
                    {
                        // Runs again for each hold until a result is found for a hold that has a
                        // rule row. Holds without a row, such as the engine room, never latch the
                        // flag.
                        m_nonRule.CalculationManager.VCGVTSCalculation(bhdInfo.ID.ToString(), -1, ref VTSWithSotMoment, true);
                    }

                    // display the VTS value
                    if (!m_isVTSCalculated && ruleDefine != null && VTSWithSotMoment != null)
                    {
                        m_isVTSCalculated = true;
                        VTSWithSOTMoment = VTSWithSotMoment;
                    }
                }

                VisibilityOfMenuItems();
                RuleCalculations();
                return;
            }

            // The two tests amount to "count differs and is not zero". An empty collection is left
            // as it is and filled by the loop below.
            if (DataModelInfo.ShipData.CargoHolds.Count - 1 < CargoHoldInfo.CHEntryData.CHRuleDefine.Count && CargoHoldInfo.CHEntryData.CHRuleDefine.Count != 0 ||
                DataModelInfo.ShipData.CargoHolds.Count - 1 > CargoHoldInfo.CHEntryData.CHRuleDefine.Count && CargoHoldInfo.CHEntryData.CHRuleDefine.Count != 0)
            {
                CargoHoldInfo.CHEntryData.CHRuleDefine.Clear();
                CargoHoldInfo.CHEntryData.AdditionalHoldInfo.AdditionalHold.Clear();
            }

            // for each cargo tank load a rule define and additional hold objects and attach only needed properties from cargoHD
            foreach (var c in DataModelInfo.ShipData.CargoHolds)
            {
                // Both the localized display text and the literal "Engine Room" are compared, so
                // the engine room is skipped whichever text was stored. The comparison is ordinal
                // and trimmed, so case still matters.
                if (string.CompareOrdinal(c.CargoSpaceType.Value.Trim(), GetDisplayText("EngineRoom").Trim()) != 0 &&
                    string.CompareOrdinal(c.CargoSpaceType.Value.Trim(), "Engine Room") != 0)
                {
                    var ruleDefine = new CHRuleDefine();
                    ruleDefine.CHEntryData = CargoHoldInfo.CHEntryData;
                    ruleDefine.CargoTank.Value = c.CargoSpaceType.Value;
                    ruleDefine.BulkheadGroupName.Value = GetBulkheadGroupName(c.ID.ToString());
                    CargoHoldInfo.CHEntryData.CHRuleDefine.Add(ruleDefine);

                    var additionalTnkT2 = new AdditionalHold();
                    additionalTnkT2.CHEntryData = CargoHoldInfo.CHEntryData;
                    // A fresh AdditionalHold keeps its own aggregator if one is already set.
                    // Otherwise it falls back to the CHF aggregator.
                    additionalTnkT2.EventAggType = additionalTnkT2.EventAggType ?? RuleNonRuleEventAggregation.CHFEventAggregator;
                    additionalTnkT2.CargoTankName.Value = c.CargoSpaceType.Value;
                    additionalTnkT2.BulkheadGroupName.Value = GetBulkheadGroupName(c.ID.ToString());
                    CargoHoldInfo.CHEntryData.AdditionalHoldInfo.AdditionalHold.Add(additionalTnkT2);

                    // Clear the calculated values if any.....
                    CargoHoldInfo.CHEntryData.CHRuleDefine.Where(p => p.RHSDataInfo.InputType != EnumInputType.CalcEditor)
                                    .ToList().ForEach(q => q.RHSDataInfo.CargoHoldVarTotalStoolMoment = null);

                    if (!m_isVTSCalculated)
                    {
                        m_nonRule.CalculationManager.VCGVTSCalculation(c.ID.ToString(), -1, ref VTSWithSotMoment, true);
                    }

                    // display the VTS value
                    if (!m_isVTSCalculated && ruleDefine != null && VTSWithSotMoment != null)
                    {
                        m_isVTSCalculated = true;
                        VTSWithSOTMoment = VTSWithSotMoment;
                    }
                }
            }

            VisibilityOfMenuItems();
            RuleCalculations();
        }

        /// <summary>
        /// applies the calculated VTS value to the VCG rule defines of calculated cargo tanks.
        /// </summary>
        private void ApplyVTSCalculatedValue()
        {
            // Only VCG rule-button rows of calculated tanks receive the shared moment. Other rows
            // keep whatever value they already hold.
            foreach (var rhs in CargoHoldInfo.CHEntryData.CHRuleDefine)
            {
                if (rhs.RHSDataInfo.InputType == EnumInputType.RuleButtonForVCG)
                {
                    if (IsCalculated(rhs.CargoTank.Value))
                    {
                        rhs.RHSDataInfo.CargoHoldVarTotalStoolMoment = VTSWithSOTMoment;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only when the hold has a bulkhead on both sides and either one has the
        /// lower stool flag set. A hold missing either bulkhead always gives false.
        /// </summary>
        private bool IsLowerStoollChecked(string holdID)
        {
            // Get Cargo Hold object reference
            var cargoInfo = DataModelInfo.ShipData.CargoHolds.FirstOrDefault(x => x.ID == holdID);

            // Get Bulkheads for that Cargo Hold
            var bhd1 = DataModelInfo.ShipData.Bulkheads.FirstOrDefault(x => x.CargoHOLD1 == cargoInfo.ID);
            // Each side takes the first matching bulkhead. Duplicates are ignored.
            var bhd2 = DataModelInfo.ShipData.Bulkheads.FirstOrDefault(x => x.CargoHOLD2 == cargoInfo.ID);

            if (bhd1 != null && bhd2 != null)
            {
                // Get BHDInfo Object for the Cargo Hold
                var bhd1Info = CalculationInformation.BulkheadInformation.FirstOrDefault(x => x.BulkheadID == bhd1.ID);
                // If a bulkhead has no BulkheadInformation entry, the dereference below throws.
                var bhd2Info = CalculationInformation.BulkheadInformation.FirstOrDefault(x => x.BulkheadID == bhd2.ID);

                // Check whether either of the SOTLowerStoallCheck property from BHDInfo Object is true or not
                // return true if either one is true
                if (Convert.ToBoolean(bhd1Info.SOTLowerStoallCheck) || Convert.ToBoolean(bhd2Info.SOTLowerStoallCheck))
                {
                    // Convert.ToBoolean treats a null flag as false.
                    return true;
                }
            }

            // if no bulkheads matches to cargo hold, then return false.
            return false;
        }

        private void RuleCalculations()
        {
        }

        private void ProcessMenuClick(object p_objParameter)
        {
            var p_objParameters = (List<object>)p_objParameter;
        }
        #endregion
    }
}
