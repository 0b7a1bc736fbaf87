/*
 * Computes, for each transverse bulkhead in a list, the positive and negative minimum still-water
 * shear forces from the tank aft of it and the tank forward of it. It stores the governing pair in
 * the class's QswMinPosValues and QswMinNegValues collections, keyed by bulkhead sequence number.
 * Bulkhead order comes from the bulkhead frame table, hold lists from its frame inputs, and tank
 * lengths, breadths and volumes from the DHOT input and output models. Each shear value comes from
 * CommonCalculations.CalculationsNonRule, given a layout code chosen by frame type. When
 * intermediate output is on, each result is recorded together with its inputs through MyList.Fill.
 * An entry already stored for a bulkhead number is kept, so the first call that handles a bulkhead
 * sets its values.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using Csrs.StiffenerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class HullGirderShearAssessment
    {
        #region Still water Shear Force
        /// <summary>
        /// Calculates the minimum still water shear force at the considered transverse bulkheads from their aft and forward tanks
        /// </summary>
        /// <param name="loadScenario">Design load scenario</param>
        /// <param name="_bhList">Transverse bulkheads to assess</param>
        /// <param name="_bulkHeadModel">Bulkhead frame table</param>
        public void StillWaterSF_QswMin(EnumDesignLoadScenario loadScenario, List<Bulkhead> _bhList, BulkheadFrameTableModel _bulkHeadModel)
        {
            var principalParticularsModal = PrincipleParticularsBase.sm_PPModel;
            // Density, gravity and scantling draught are wrapped once per call and shared by every
            // bulkhead. Their labels below are set again on each pass with the same text, and the
            // same objects are recorded as inputs of every result.
            var seaDensity = new DataAttribute<double>(NonRuleCalculationsModule.CGD.sm_seaDensity);
            var seaGravity = new DataAttribute<double>(NonRuleCalculationsModule.CGD.sm_g);
            var scantlingDraught = new DataAttribute<double>(m_ppmodel.ScantlingDraught.Value);
            var _cargoHoldDHOTModel = DHOT_DataManager.sm_OutputModel.CargoTankDHOT;
            // Without the DHOT cargo tank output there are no tank lengths or volumes to read. The
            // method then returns before the loop and stores nothing, not even placeholder
            // entries.
            if (_cargoHoldDHOTModel == null)
            {
                return;
            }

            // Each bulkhead gets fresh value objects, so side tank sums and results never carry
            // over from the previous bulkhead.
            foreach (var _bhListItem in _bhList)
            {
                var bulkHead = _bhListItem;
                CargoHold _cargoHoldAft = null, _cargoHoldFwd = null;
                // Unsuffixed values belong to the aft tank and Fwd-suffixed values to the forward
                // tank. Both sets go through the same calculation and are compared at the end.
                var length = new DataAttribute<double>();
                var lengthFwd = new DataAttribute<double>();
                var breadth = new DataAttribute<double>();
                var breadthFwd = new DataAttribute<double>();
                var volumeOfStCentralTank = new DataAttribute<double>();
                var volumeOfStCentralTankFwd = new DataAttribute<double>();
                var volumeOfStSideTank = new DataAttribute<double>();
                var volumeOfStSideTankFwd = new DataAttribute<double>();
                var resultQswMinPosValues = new DataAttribute<double>();
                var resultQswMinPosValuesFwd = new DataAttribute<double>();
                var resultQswMinNegValues = new DataAttribute<double>();
                var resultQswMinNegValuesFwd = new DataAttribute<double>();
                // Labels are needed only when intermediate results are recorded. The forward
                // result labels are set later, inside the forward branch.
                if (Composite.IntermediateCalc)
                {
                    resultQswMinPosValues.Description = "Positive minimum still water shear force from aft tank of considered transverse bulkhead ";
                    resultQswMinPosValues.Unit = "kN";
                    resultQswMinNegValues.Description = "Negative minimum still water shear force from aft tank of considered transverse bulkhead ";
                    resultQswMinNegValues.Unit = "kN";
                    lengthFwd.Description = length.Description = "Length of cargo tank, ltk";
                    lengthFwd.Unit = length.Unit = "m";
                    breadthFwd.Description = breadth.Description = "Local breadth, Blocal";
                    breadthFwd.Unit = breadth.Unit = "m";
                    volumeOfStCentralTankFwd.Description = volumeOfStCentralTank.Description = "Volume of centre cargo tank,Vct";
                    volumeOfStCentralTankFwd.Unit = volumeOfStCentralTank.Unit = "m3";
                    volumeOfStSideTankFwd.Description = volumeOfStSideTank.Description = "Volume of side cargo tank,Vst";
                    volumeOfStSideTankFwd.Unit = volumeOfStSideTank.Unit = "m3";
                    seaDensity.Description = "Density of sea water, ρ";
                    seaDensity.Unit = "t/m3";
                    seaGravity.Description = "Gravity acceleration, g";
                    seaGravity.Unit = "m/s2";
                    scantlingDraught.Description = "Scantling draught, Tsc";
                    scantlingDraught.Unit = "m";
                }

                // bhListTemp is the frame table's bulkhead sequence sorted by sequenceNo, used
                // only to decide which bulkheads to skip. LBD_NA and NA_NA tables take it from
                // FrameInPuts; any other type falls back to CrossSection.FrameInPuts.
                List<Bulkhead> bhListTemp = null;
                if (_bulkHeadModel.FrameInPuts != null && _bulkHeadModel.FrameInPuts.Bulkheads != null
                    && (_bulkHeadModel.FrameType.BulkheadType == BHDFrameType.LBD_NA || _bulkHeadModel.FrameType.BulkheadType == BHDFrameType.NA_NA))
                {
                    bhListTemp = _bulkHeadModel.FrameInPuts.Bulkheads.OrderBy(p => p.sequenceNo.Value).ToList();
                }
                else if (_bulkHeadModel.CrossSection != null && _bulkHeadModel.CrossSection.FrameInPuts != null
                    && _bulkHeadModel.CrossSection.FrameInPuts.Bulkheads != null)
                {
                    bhListTemp = _bulkHeadModel.CrossSection.FrameInPuts.Bulkheads.OrderBy(p => p.sequenceNo.Value).ToList();
                }

                // A bulkhead is processed unless the sorted list has more than two entries and its
                // sequenceNo equals that of the second or the last entry. Example: with sequence
                // numbers 1,2,3,4,5, bulkheads 2 and 5 get no stored values. If the list is
                // missing or has at most two entries, every bulkhead is processed.
                if (bhListTemp == null || bhListTemp.Count <= 2 || (bulkHead.sequenceNo.Value != bhListTemp[1].sequenceNo.Value
                    && bulkHead.sequenceNo.Value != bhListTemp.LastOrDefault().sequenceNo.Value))
                {
                    // bhSequenceNumber is the layout code passed to CalculationsNonRule: 2 for
                    // LBD_NA, 3 for the LBD_LBT and LBT_LBT branch, otherwise 0. With 0 no hold is
                    // resolved, so no shear is computed, but entries holding initial values are
                    // still stored below.
                    var bhSequenceNumber = 0;
                    var distanceToCargoHoldList = new List<CargoHold>();
                    var cargoHoldBWDCFDList = new List<CargoHold>();
                    var cargoHoldFWDCFDList = new List<CargoHold>();
                    _cargoHoldAft = null;
                    _cargoHoldFwd = null;
                    if (_bulkHeadModel.FrameType.BulkheadType == BHDFrameType.LBD_NA)
                    {
                        bhSequenceNumber = 2;
                        // Holds are taken from FrameInPuts where HoldIndex equals the bulkhead
                        // number. Since every kept entry passes both the <= and the >= test, both
                        // lookups return the first such hold. No side tank volume is summed in
                        // this branch, so both side volumes keep their initial value.
                        distanceToCargoHoldList = _bulkHeadModel.FrameInPuts.CargoHoldTanks.Where(hd => hd.HoldIndex == bulkHead.sequenceNo.Value).ToList();

                        _cargoHoldAft = distanceToCargoHoldList.FirstOrDefault(hdf => hdf.HoldIndex <= bulkHead.sequenceNo.Value);
                        _cargoHoldFwd = distanceToCargoHoldList.FirstOrDefault(hdg => hdg.HoldIndex >= bulkHead.sequenceNo.Value);
                    }
                    else if (_bulkHeadModel.FrameType.BulkheadType == BHDFrameType.LBD_LBT
                        || (_bulkHeadModel.FrameType.BulkheadType == BHDFrameType.LBT_LBT
                            && _bulkHeadModel.CrossSection.CentreFrameInPuts.CargoHoldTanks != null
                            && _bulkHeadModel.CrossSection.CentreFrameInPuts.CargoHoldTanks.Count > 0
                            && _bulkHeadModel.CrossSection.FrameInPuts.CargoHoldTanks != null
                            && _bulkHeadModel.CrossSection.FrameInPuts.CargoHoldTanks.Count > 0))
                    {
                        bhSequenceNumber = 3;
                        // Aft and forward holds are picked from the cross-section hold list by the
                        // same HoldIndex matching as in the LBD_NA branch.
                        distanceToCargoHoldList = _bulkHeadModel.CrossSection.FrameInPuts.CargoHoldTanks.Where(hd => hd.HoldIndex == bulkHead.sequenceNo.Value).ToList();
                        _cargoHoldAft = distanceToCargoHoldList.FirstOrDefault(hdh => hdh.HoldIndex <= bulkHead.sequenceNo.Value);
                        _cargoHoldFwd = distanceToCargoHoldList.FirstOrDefault(hdi => hdi.HoldIndex >= bulkHead.sequenceNo.Value);

                        if (_cargoHoldAft != null)
                        {
                            // The aft side volume draws on the centre frame holds whose index is
                            // not below the aft hold's index.
                            cargoHoldBWDCFDList = _bulkHeadModel.CrossSection.CentreFrameInPuts.CargoHoldTanks.Where(hdk => hdk.HoldIndex >= _cargoHoldAft.HoldIndex).ToList();
                        }

                        if (_cargoHoldFwd != null)
                        {
                            // The forward side volume draws on the centre frame holds whose index
                            // is not above the forward hold's index.
                            cargoHoldFWDCFDList = _bulkHeadModel.CrossSection.CentreFrameInPuts.CargoHoldTanks.Where(hdl => hdl.HoldIndex <= _cargoHoldFwd.HoldIndex).ToList();
                        }

                        // A listed hold adds its DHOT tank volume only when a tank of the same
                        // name exists and the compartment of that name is typed OIL or WATER.
                        // Holds failing any of these tests are skipped. Example: holds of 5000 m3
                        // OIL, 3000 m3 WATER and 2000 m3 of another type sum to 8000 m3.
                        foreach (var cargoHold in cargoHoldBWDCFDList)
                        {
                            if (_cargoHoldDHOTModel.CargoTanks != null)
                            {
                                var tankInformation = _cargoHoldDHOTModel.CargoTanks.FirstOrDefault(hdo => hdo.Name == cargoHold.Name);
                                if (tankInformation != null)
                                {
                                    var compartmentInformation = DHOT_DataManager.sm_InputModel.CompartmentsInfoList.FirstOrDefault(hdp =>
                                   hdp.CompartmentInformationName == cargoHold.Name);
                                    if (compartmentInformation != null)
                                    {
                                        if (compartmentInformation.CargoType.Value == ContentType.OIL || compartmentInformation.CargoType.Value == ContentType.WATER)
                                        {
                                            // The volume is added onto the running total, so a
                                            // name matched by two listed holds counts twice.
                                            volumeOfStSideTank.Value += tankInformation.Volume.Value;
                                        }
                                    }
                                }
                            }
                        }

                        // Same summation for the forward side volume, again matching tanks and
                        // compartments by hold name.
                        foreach (var cargoHold in cargoHoldFWDCFDList)
                        {
                            if (_cargoHoldDHOTModel.CargoTanks != null)
                            {
                                var storageTanks = _cargoHoldDHOTModel.CargoTanks.FirstOrDefault(hdq => hdq.Name == cargoHold.Name);
                                if (storageTanks != null)
                                {
                                    var compartmentInformation = DHOT_DataManager.sm_InputModel.CompartmentsInfoList.FirstOrDefault(hdr =>
                                    hdr.CompartmentInformationName == cargoHold.Name);
                                    if (compartmentInformation != null)
                                    {
                                        if (compartmentInformation.CargoType.Value == ContentType.OIL || compartmentInformation.CargoType.Value == ContentType.WATER)
                                        {
                                            volumeOfStSideTankFwd.Value += storageTanks.Volume.Value;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The aft result needs a TankInformations entry named like the aft hold.
                    // Otherwise both aft results keep their initial values and enter the
                    // comparison below unchanged.
                    if (_cargoHoldAft != null && _cargoHoldDHOTModel.TankInformations != null)
                    {
                        var tankInformationAft = _cargoHoldDHOTModel.TankInformations.FirstOrDefault(hdm => hdm.Name == _cargoHoldAft.Name);
                        if (tankInformationAft != null)
                        {
                            length.Value = tankInformationAft.Length.Value;
                            // Breadth is the tank's own breadth when IsLocalBreadth is set, else
                            // the ship breadth from the principal particulars.
                            breadth.Value = tankInformationAft.IsLocalBreadth.Value ? tankInformationAft.Breadth.Value : PrincipleParticularsBase.sm_PPModel.m_Breadth.Value;
                            volumeOfStCentralTank.Value = tankInformationAft.Volume.Value;

                            // The same inputs are evaluated twice: the final flag true gives the
                            // positive result and false gives the negative one.
                            resultQswMinPosValues.Value = CommonCalculations.CalculationsNonRule(loadScenario, bhSequenceNumber,
                                scantlingDraught.Value, breadth.Value, length.Value, volumeOfStSideTank.Value,
                                    volumeOfStCentralTank.Value, seaDensity.Value, seaGravity.Value, true);

                            resultQswMinNegValues.Value = CommonCalculations.CalculationsNonRule(loadScenario, bhSequenceNumber,
                                scantlingDraught.Value, breadth.Value, length.Value, volumeOfStSideTank.Value,
                                    volumeOfStCentralTank.Value, seaDensity.Value, seaGravity.Value, false);

                            if (Composite.IntermediateCalc)
                            {
                                // Each input is recorded against both aft results with its
                                // reference tag, so the intermediate output shows what produced
                                // them.
                                MyList.Fill(resultQswMinPosValues, seaDensity, "1-4-6/Symbols", "");
                                MyList.Fill(resultQswMinPosValues, seaGravity, "1-4-6/Symbols", "");
                                MyList.Fill(resultQswMinPosValues, breadth, "1-1-4/Table 2", "");
                                MyList.Fill(resultQswMinPosValues, scantlingDraught, "1-1-4/Table 2", "");
                                MyList.Fill(resultQswMinPosValues, length, "1-4-4/2.3.1", "");
                                MyList.Fill(resultQswMinPosValues, volumeOfStCentralTank, "1-4-4/2.3.1", "");
                                MyList.Fill(resultQswMinPosValues, volumeOfStSideTank, "1-4-4/2.3.1", "");

                                MyList.Fill(resultQswMinNegValues, seaDensity, "1-4-6/Symbols", "");
                                MyList.Fill(resultQswMinNegValues, seaGravity, "1-4-6/Symbols", "");
                                MyList.Fill(resultQswMinNegValues, breadth, "1-1-4/Table 2", "");
                                MyList.Fill(resultQswMinNegValues, scantlingDraught, "1-1-4/Table 2", "");
                                MyList.Fill(resultQswMinNegValues, length, "1-4-4/2.3.1", "");
                                MyList.Fill(resultQswMinNegValues, volumeOfStCentralTank, "1-4-4/2.3.1", "");
                                MyList.Fill(resultQswMinNegValues, volumeOfStSideTank, "1-4-4/2.3.1", "");
                            }
                        }
                    }

                    // The forward result mirrors the aft one, using the forward hold, its tank
                    // entry and the forward side volume.
                    if (_cargoHoldFwd != null && _cargoHoldDHOTModel.TankInformations != null)
                    {
                        var tankInformationFwd = _cargoHoldDHOTModel.TankInformations.FirstOrDefault(hdn => hdn.Name == _cargoHoldFwd.Name);
                        if (tankInformationFwd != null)
                        {
                            lengthFwd.Value = tankInformationFwd.Length.Value;
                            // Same breadth rule as for the aft tank: local breadth if flagged,
                            // ship breadth otherwise.
                            breadthFwd.Value = tankInformationFwd.IsLocalBreadth.Value ? tankInformationFwd.Breadth.Value : PrincipleParticularsBase.sm_PPModel.m_Breadth.Value;
                            volumeOfStCentralTankFwd.Value = tankInformationFwd.Volume.Value;
                            resultQswMinPosValuesFwd.Value = CommonCalculations.CalculationsNonRule(loadScenario, bhSequenceNumber,
                                scantlingDraught.Value, breadthFwd.Value, lengthFwd.Value, volumeOfStSideTankFwd.Value,
                                    volumeOfStCentralTankFwd.Value, seaDensity.Value, seaGravity.Value, true);

                            resultQswMinNegValuesFwd.Value = CommonCalculations.CalculationsNonRule(loadScenario, bhSequenceNumber,
                                scantlingDraught.Value, breadthFwd.Value, lengthFwd.Value, volumeOfStSideTankFwd.Value,
                                    volumeOfStCentralTankFwd.Value, seaDensity.Value, seaGravity.Value, false);
                        }

                        // This block sits outside the tank lookup check. Forward results are
                        // therefore labelled and recorded whenever a forward hold exists, even
                        // when no tank entry matched and the values were not computed.
                        if (Composite.IntermediateCalc)
                        {
                            resultQswMinPosValuesFwd.Description = "Positive minimum still water shear force from forward tank of considered transverse bulkhead ";
                            resultQswMinPosValuesFwd.Unit = "kN";
                            resultQswMinNegValuesFwd.Description = "Negative minimum still water shear force from forward tank of considered transverse bulkhead ";
                            resultQswMinNegValuesFwd.Unit = "kN";
                            MyList.Fill(resultQswMinPosValuesFwd, seaDensity, "1-4-6/Symbols", "");
                            MyList.Fill(resultQswMinPosValuesFwd, seaGravity, "1-4-6/Symbols", "");
                            MyList.Fill(resultQswMinPosValuesFwd, breadthFwd, "1-1-4/Table 2", "");
                            MyList.Fill(resultQswMinPosValuesFwd, scantlingDraught, "1-1-4/Table 2", "");
                            MyList.Fill(resultQswMinPosValuesFwd, lengthFwd, "1-4-4/2.3.1", "");
                            MyList.Fill(resultQswMinPosValuesFwd, volumeOfStCentralTankFwd, "1-4-4/2.3.1", "");
                            MyList.Fill(resultQswMinPosValuesFwd, volumeOfStSideTankFwd, "1-4-4/2.3.1", "");

                            MyList.Fill(resultQswMinNegValuesFwd, seaDensity, "1-4-6/Symbols", "");
                            MyList.Fill(resultQswMinNegValuesFwd, seaGravity, "1-4-6/Symbols", "");
                            MyList.Fill(resultQswMinNegValuesFwd, breadthFwd, "1-1-4/Table 2", "");
                            MyList.Fill(resultQswMinNegValuesFwd, scantlingDraught, "1-1-4/Table 2", "");
                            MyList.Fill(resultQswMinNegValuesFwd, lengthFwd, "1-4-4/2.3.1", "");
                            MyList.Fill(resultQswMinNegValuesFwd, volumeOfStCentralTankFwd, "1-4-4/2.3.1", "");
                            MyList.Fill(resultQswMinNegValuesFwd, volumeOfStSideTankFwd, "1-4-4/2.3.1", "");
                        }
                    }

                    // Results are stored by bulkhead number, and an existing key is left
                    // untouched. A later call, for example with another load scenario, or a
                    // repeated bulkhead in the list cannot replace the first stored value.
                    var sequenceNo = bulkHead.sequenceNo.Value;
                    if (!QswMinPosValues.ContainsKey(sequenceNo))
                    {
                        var pos = new DataAttribute<double>();
                        // The positive value keeps the larger of the aft and forward results, and
                        // a tie takes the forward one. Example: aft 120 kN and forward 95 kN give
                        // 120 kN. A missing side contributes its initial value to the comparison.
                        if (resultQswMinPosValues.Value > resultQswMinPosValuesFwd.Value)
                        {
                            pos.Value = resultQswMinPosValues.Value;
                        }
                        else
                        {
                            pos.Value = resultQswMinPosValuesFwd.Value;
                        }

                        // The new object is stored, not the aft or forward result itself, so
                        // recorded inputs attach to this stored value.
                        QswMinPosValues.Add(sequenceNo, pos);
                        if (Composite.IntermediateCalc)
                        {
                            // Only the reference tag differs by scenario:
                            // HOGGING_HOMOGENOUS_ALL_DRY records 2.3.2, and every other scenario
                            // records 2.3.1.
                            if (loadScenario == EnumDesignLoadScenario.HOGGING_HOMOGENOUS_ALL_DRY)
                            {
                                MyList.Fill(pos, resultQswMinPosValuesFwd, "1-4-4/2.3.2", "");
                                MyList.Fill(pos, resultQswMinPosValues, "1-4-4/2.3.2", "");
                            }
                            else
                            {
                                MyList.Fill(pos, resultQswMinPosValuesFwd, "1-4-4/2.3.1", "");
                                MyList.Fill(pos, resultQswMinPosValues, "1-4-4/2.3.1", "");
                            }

                        }

                    }

                    if (!QswMinNegValues.ContainsKey(sequenceNo))
                    {
                        var neg = new DataAttribute<double>();
                        // The negative value keeps the result of greater magnitude, sign included,
                        // and a tie takes the forward one. Example: aft −80 kN and forward −110 kN
                        // give −110 kN, because 110 exceeds 80.
                        if (Math.Abs(resultQswMinNegValues.Value) > Math.Abs(resultQswMinNegValuesFwd.Value))
                        {
                            neg.Value = resultQswMinNegValues.Value;
                        }
                        else
                        {
                            neg.Value = resultQswMinNegValuesFwd.Value;
                        }

                        // Stored under the same key as the positive value, but checked separately,
                        // so one collection can already hold a bulkhead that the other lacks.
                        QswMinNegValues.Add(sequenceNo, neg);
                        if (Composite.IntermediateCalc)
                        {
                            if (loadScenario == EnumDesignLoadScenario.HOGGING_HOMOGENOUS_ALL_DRY)
                            {
                                MyList.Fill(neg, resultQswMinNegValuesFwd, "1-4-4/2.3.2", "");
                                MyList.Fill(neg, resultQswMinNegValues, "1-4-4/2.3.2", "");
                            }
                            else
                            {
                                MyList.Fill(neg, resultQswMinNegValuesFwd, "1-4-4/2.3.1", "");
                                MyList.Fill(neg, resultQswMinNegValues, "1-4-4/2.3.1", "");
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
