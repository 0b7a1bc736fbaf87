/*
 * Builds and refreshes the per-hold rule-define and additional-hold entries of the cargo tank
 * model from a hold list that includes the engine room. It also records one stool volume result
 * that all holds share. LoadCargoHoldValues either renames the existing entries when their count
 * matches the non-engine-room holds, or rebuilds both collections. It then requests stool volumes
 * until one is accepted and stores it in VTSWithSOTMoment. ApplyVTSCalculatedValue later copies
 * that single stored value onto calculated rule defines, so it relies on LoadCargoHoldValues
 * having run first.
 */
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

        private void LoadCargoHoldValues()
        {
            var isCalculationVisible = IsCalcIconVisible;
            // Local target for the out parameter of CalculateStoolVolume; it differs only in case
            // from the VTSWithSOTMoment property, which keeps the accepted value.
            Double? VTSWithSotMoment = null;

            // Resetting the stored value and the flag makes every load start a fresh search for a
            // stool volume, so a result from an earlier hold layout does not survive.
            VTSWithSOTMoment = null;
            m_isVTSCalculated = false;

            // When the calculation icon is visible, both collections are emptied after their
            // broken rules are cleared, which sends control to the rebuild path below unless the
            // hold list has exactly one entry.
            if (isCalculationVisible == true)
            {
                //To Clear the Collection;
                CargoTankModel.CTBCColl.CHRuleDefineColl.ToList().ForEach(p => p.ClearAllBrokenRules());
                CargoTankModel.CTBCColl.CHRuleDefineColl.Clear();

                //To Clear the Collection;
                CargoTankModel.CTBCColl.CHAdditional.CHColl.ToList().ForEach(p => p.ClearAllBrokenRules());
                CargoTankModel.CTBCColl.CHAdditional.CHColl.Clear();
            }

            // One is subtracted because the engine room appears in HoldsWithEngineRoom but gets no
            // entry; for example, five holds including the engine room match four rule defines,
            // and then the existing entries are kept and only renamed.
            if (CargoTankModel.CTBCColl.CHRuleDefineColl.Count == HoldsWithEngineRoom.Count - 1)
            {
                foreach (var bhdInfo in HoldsWithEngineRoom)
                {
                    // The engine room has no entry, so both lookups return null for it and only
                    // its name updates are skipped.
                    var ruleDefine = CargoTankModel.CTBCColl.CHRuleDefineColl.FirstOrDefault(p => p.HoldID.Value == bhdInfo.HoldId.Value);

                    var additionalHold = CargoTankModel.CTBCColl.CHAdditional.CHColl.FirstOrDefault(p => p.HoldID.Value == bhdInfo.HoldId.Value);


                    if (ruleDefine != null)
                    {
                        ruleDefine.HoldName.Value = GetBulkheadGroupName(bhdInfo.HoldId.Value);
                    }

                    if (additionalHold != null)
                    {
                        additionalHold.HoldName.Value = GetBulkheadGroupName(bhdInfo.HoldId.Value);
                    }

                    // Clear the calculated values if any.....
                    CargoTankModel.CTBCColl.CHRuleDefineColl.Where(p => p.VTS.InputType != EnumInputType.UserInput)
                            .ToList().ForEach(q => q.VTS.Nvalue = null);

                    // Stool volume is requested hold by hold, in list order, only until a result
                    // is accepted; in this loop the call is made even for the engine room.
                    if (!m_isVTSCalculated)
                    {
                        m_nonRule.TCBCalculation.CalculateStoolVolume(Convert.ToInt32(bhdInfo.HoldId.Value), -1, out VTSWithSotMoment, true);
                    }

                    // display the VTS value
                    if (!m_isVTSCalculated && ruleDefine != null && VTSWithSotMoment != null)
                    {
                        // A result is accepted only for a hold that has a rule define, so a
                        // non-null volume returned for the engine room is discarded here.
                        m_isVTSCalculated = true;
                        VTSWithSOTMoment = VTSWithSotMoment;
                    }
                }

                // With matching counts the method ends here, so the clearing and rebuilding below
                // run only when the counts differ.
                VisibilityOfMenuItems();
                RuleCalculations();
                return;
            }

            // Both conditions together mean a count mismatch with a non-empty collection; an empty
            // collection needs no clearing, so every case reaches the loop below with empty
            // collections.
            if (HoldsWithEngineRoom.Count - 1 < CargoTankModel.CTBCColl.CHRuleDefineColl.Count && CargoTankModel.CTBCColl.CHRuleDefineColl.Count != 0 ||
                HoldsWithEngineRoom.Count - 1 > CargoTankModel.CTBCColl.CHRuleDefineColl.Count && CargoTankModel.CTBCColl.CHRuleDefineColl.Count != 0)
            {
                CargoTankModel.CTBCColl.CHRuleDefineColl.Clear();
                CargoTankModel.CTBCColl.CHAdditional.CHColl.Clear();
            }

            // for each cargo tank load a rule define and additional hold objects and attach only needed properties from cargoHD
            foreach (var c in HoldsWithEngineRoom)
            {
                // A hold is skipped when its trimmed name equals the localized engine room text or
                // the literal "Engine Room", compared ordinally and so case-sensitively.
                if (string.CompareOrdinal(c.Name.Trim(), GetDisplayText("EngineRoom").Trim()) != 0 &&
                    string.CompareOrdinal(c.Name.Trim(), "Engine Room") != 0)
                {
                    // Each hold gets a paired rule define and additional hold with the same id and
                    // group name, so the two collections keep the same size and order.
                    var ruleDefine = new CHRuleDefine();
                    ruleDefine.HoldID.Value = c.HoldId.Value;
                    ruleDefine.HoldName.Value = GetBulkheadGroupName(c.HoldId.Value);
                    CargoTankModel.CTBCColl.CHRuleDefineColl.Add(ruleDefine);

                    var additionalTnkT2 = new AdditionalHold();
                    additionalTnkT2.HoldID.Value = c.HoldId.Value;
                    additionalTnkT2.HoldName.Value = GetBulkheadGroupName(c.HoldId.Value);
                    CargoTankModel.CTBCColl.CHAdditional.CHColl.Add(additionalTnkT2);

                    // Clear the calculated values if any.....
                    CargoTankModel.CTBCColl.CHRuleDefineColl.Where(p => p.VTS.InputType != EnumInputType.UserInput)
                                    .ToList().ForEach(q => q.VTS.Nvalue = null);

                    if (!m_isVTSCalculated)
                    {
                        // Convert.ToInt32 throws if the hold id string is not an integer.
                        m_nonRule.TCBCalculation.CalculateStoolVolume(Convert.ToInt32(c.HoldId.Value), -1, out VTSWithSotMoment, true);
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
            // Every rule define whose VTS is marked calculated and whose hold passes IsCalculated
            // receives the same shared value; user-entered values are left alone, and a null
            // stored value clears them.
            foreach (var rhs in CargoTankModel.CTBCColl.CHRuleDefineColl)
            {
                if (rhs.VTS.InputType == EnumInputType.Calculated)
                {
                    if (IsCalculated(rhs.HoldID.Value))
                    {
                        rhs.VTS.Nvalue = VTSWithSOTMoment;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the hold by id, then the bulkheads at its start and end frames, and returns true
        /// when either of them has the lower stool flag set.
        /// </summary>
        private bool IsLowerStoollChecked(string holdID)
        {
            // Get Cargo Hold object reference
            var cargoInfo = BHFModel.BHDInfo.CHCollection.FirstOrDefault(x => x.HoldId.Value == holdID);

            // Get Bulkheads for that Cargo Hold
            var bhd1 = BHDInfoModel.BHDInfoColl.FirstOrDefault(x => x.FrameNumber.Value == cargoInfo.StartFrame.Value);
            var bhd2 = BHDInfoModel.BHDInfoColl.FirstOrDefault(x => x.FrameNumber.Value == cargoInfo.EndFrame.Value);

            // Both bulkheads must be found; if only one matches, the result is false even when
            // that one has a lower stool.
            if (bhd1 != null && bhd2 != null)
            {
                // Get BHDInfo Object for the Cargo Hold
                var bhd1Info = bhd1;
                var bhd2Info = bhd2;

                // Check whether either of the SOTLowerStoallCheck property from BHDInfo Object is true or not
                // return true if either one is true
                if (Convert.ToBoolean(bhd1Info.IsLowerStool.Value) || Convert.ToBoolean(bhd2Info.IsLowerStool.Value))
                {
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
            // The parameter must be a List<object>; the cast throws InvalidCastException for any
            // other type, while null passes through as null.
            var p_objParameters = (List<object>)p_objParameter;
        }
        #endregion
    }
}
