/*
 * Works out the breadth and height figures of a fully filled cargo hold for the dry bulk cargo
 * pressure calculation, with two helpers for bulkhead spacing and extra hold data.
 * HeightOfCargoFFilledCalc takes the first head deck section and its CH rule definition. It writes
 * net breadth, hatchway dimensions, bulkhead gap, hold height, top stool height and initial space
 * into the load set, in that order, because later values read earlier ones back from the load set.
 * GetXdistanceBetweenTransBHDorCorrBHD measures between two bulkhead positions, shifting
 * corrugated ones through xBhdByDirection. GetCHBCAdditionInfo matches the section's hold to an
 * additional hold entry. Every method logs and swallows exceptions, keeping whatever it had
 * computed so far.
 */
namespace Csrs.RuleEngine
{
    #region using directives

    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.StructuralObjects;
    using System.Linq;
    using Csrs.DataModel.Entities;
    using System;
    using System.Collections.Concurrent;
    using Csrs.DataModel;
    using Csrs.NonRuleCalculationsModule;

    #endregion using directives

    public partial class InternalPressure
    {
        #region Private Methods

        /// <summary>
        /// Calculates the height of a fully filled cargo hold and its intermediate values
        /// </summary>
        /// <param name="loadSet">target Load set</param>
        /// <param name="_bh">breadth of the considered cargo hold</param>
        private void HeightOfCargoFFilledCalc(LoadSet loadSet, out double _bh)
        {
            // The out parameter must be set before the try block; 0 is what the caller gets if
            // there is no head deck section or rule definition, or if an exception occurs before
            // B_H is read.
            _bh = 0;
            try
            {
                // Only the first section flagged as head deck is used; the rule definition is
                // looked up only when one exists.
                var headDeckModel = SectionModels.FirstOrDefault(a => a.IsHeadDeckSection);
                CHRuleDefine chRuleDefine = headDeckModel != null ? (CHRuleDefine)m_nonRuleMgr.FindCHRuleDefine(headDeckModel.SectionID, true) : null;
                if (headDeckModel != null && chRuleDefine != null)
                {
                    _bh = chRuleDefine.B_H;
                    loadSet.SetStandardLoad(ResultKeys.NetBHRmm, TransverseCHBulkheadRuleFormula(headDeckModel.SectionID));
                    // The rule breadth B_H is replaced by the section's CorrosionAftBHD thickness
                    // entry only when rule breadth is switched off and that entry is present.
                    if (!chRuleDefine.UseRuleBreadth && headDeckModel.Thickness != null && headDeckModel.Thickness.Count > 0 && headDeckModel.Thickness.ContainsKey(EnumLoadingCondition.CorrosionAftBHD))
                    {
                        _bh = headDeckModel.Thickness[EnumLoadingCondition.CorrosionAftBHD];
                    }
                    // Runs before the height steps below, which read BhRmm from the load set.
                    HatchwayDimensionsCalc(headDeckModel, loadSet);
                    // A result of -1 is taken as no value, and AftFwdBHxRmm is then left as the
                    // load set already had it. The distance is computed a second time when it is
                    // stored.
                    if (GetXdistanceBetweenTransBHDorCorrBHD(headDeckModel.SectionID) != -1)
                    {
                        loadSet.SetStandardLoad(ResultKeys.AftFwdBHxRmm, GetXdistanceBetweenTransBHDorCorrBHD(headDeckModel.SectionID));
                    }
                    // Hold height combines BhRmm, the hatch coaming volume V_HC and the net
                    // breadth stored a few lines above.
                    loadSet.SetStandardLoad(ResultKeys.HghtOfCargoHldRmm, GetHeightOfCargoHoldCorr(loadSet[ResultKeys.BhRmm], chRuleDefine.V_HC, loadSet[ResultKeys.NetBHRmm]));
                    // Uses the hold height just stored and the breadth _bh, which may be the
                    // overridden thickness value.
                    loadSet.SetStandardLoad(ResultKeys.HghtOfTopLowerStoolRmm, HeightOfTopStoolCorrection(loadSet[ResultKeys.HghtOfCargoHldRmm], _bh));
                    // D1 depends on both the bulkhead gap and the top stool height, so it must
                    // come after both are stored.
                    loadSet.SetStandardLoad(ResultKeys.D1RmmN, InitialSpaceBetweenHatchwayCorrection(loadSet[ResultKeys.AftFwdBHxRmm], loadSet[ResultKeys.HghtOfTopLowerStoolRmm]));
                    //Intermediate Calculation
                    if (Composite.IntermediateCalc)
                    {
                        // Wraps the plain breadth with a description and unit so it can be
                        // recorded like the load set entries.
                        DataAttribute<double> _BHFC = new DataAttribute<double>(_bh, "Breadth of considered cargo hold, B_H", "m");
                        // Each call pairs a result with a value it was derived from and tags the
                        // pair with a rule clause; for example, D1 is paired with the bulkhead gap
                        // and the top stool height used at its calculation.
                        Section.AddIntermediateResult(loadSet[ResultKeys.D1RmmN], loadSet[ResultKeys.AftFwdBHxRmm], "1-4-6/Symbols");
                        Section.AddIntermediateResult(loadSet[ResultKeys.D1RmmN], loadSet[ResultKeys.HghtOfTopLowerStoolRmm], "1-4-6/2.3.1");
                        Section.AddIntermediateResult(loadSet[ResultKeys.HghtOfTopLowerStoolRmm], _BHFC, "1-4-6/Symbols");
                        Section.AddIntermediateResult(loadSet[ResultKeys.HghtOfTopLowerStoolRmm], loadSet[ResultKeys.HghtOfCargoHldRmm], "1-4-6/Symbols");
                        Section.AddIntermediateResult(loadSet[ResultKeys.HghtOfCargoHldRmm], loadSet[ResultKeys.BhRmm], "1-4-6/2.3.1");
                        Section.AddIntermediateResult(loadSet[ResultKeys.BhRmm], loadSet[ResultKeys.LghtHatchwayRmm], "1-4-6/2.3.1");
                        Section.AddIntermediateResult(loadSet[ResultKeys.BhRmm], loadSet[ResultKeys.WdthHatchwayRmm], "1-4-6/2.3.1");
                        Section.AddIntermediateResult(loadSet[ResultKeys.BhRmm], loadSet[ResultKeys.CargoHoldLengthRmm], "1-4-6/2.3.1");
                        Section.AddIntermediateResult(loadSet[ResultKeys.BhRmm], loadSet[ResultKeys.HghtOfHopperRmm], "1-4-6/2.3.1");
                        Section.AddIntermediateResult(loadSet[ResultKeys.BhRmm], loadSet[ResultKeys.HghtOfLowerStoolRmm], "1-4-6/2.3.1");
                        Section.AddIntermediateResult(loadSet[ResultKeys.HghtOfCargoHldRmm], loadSet[ResultKeys.NetBHRmm], "1-4-6/Symbols");
                        // Sets the description on the rule definition's own V_HC object, so the
                        // change stays on that object after this call.
                        chRuleDefine.V_HC.Description = "Volume of the hatch coaming at midship cargo hold, V_HC";
                        Section.AddIntermediateResult(loadSet[ResultKeys.HghtOfCargoHldRmm], chRuleDefine.V_HC, "1-4-6/Symbols");
                    }                    
                }

            }
            catch (Exception exception)
            {
                // The load set keeps any entries written before the failure.
                ShipStrength.WriteErrorLog("Dry bulk cargo pressure - height of fully filled cargo hold calculation error", exception);
            }
        }
        /// <summary>
        /// Calculates the distance between the aft and the fore transverse bulkhead of the section,
        /// corrected for corrugated bulkheads
        /// </summary>
        /// <param name="sectionID">section id</param>
        /// <returns>distance(mm)</returns>
        private double GetXdistanceBetweenTransBHDorCorrBHD(int sectionID)
        {
            // Both positions start at 0, so a missing section gives a result of 0.
            var xGap = 0.0;
            var sectionaftBHD = 0.0;
            BulkheadInformation firstTransBHD, corrBHD;
            BulkheadInformationModel bulkheadModels;
            SectionModel sectionModel = null;

            try
            {
                sectionModel = GetSectionModelBySectionID(sectionID);
                bulkheadModels = GetBulkheadInformationModel();
                if (sectionModel != null)
                {
                    // With true the returned frame is treated as the aft bulkhead; the call with
                    // false below gives the other end.
                    var aftBHDFrameNumber = m_nonRuleMgr.FindClosestAftTransverseBudFrm(sectionID, true);
                    // Converts the frame number to a longitudinal position so the two ends can be
                    // subtracted.
                    sectionaftBHD = m_nonRuleMgr.GetLongitudinalBulkHdValueByFrameNumber(aftBHDFrameNumber, 0);
                    firstTransBHD = bulkheadModels.BulkheadFrame.FirstOrDefault(a => a.Location == aftBHDFrameNumber);
                    // The position is shifted only for a corrugated bulkhead whose direction has
                    // an entry in xBhdByDirection; the entry's delegate receives the position and
                    // AftCorrosion.
                    if (firstTransBHD != null && firstTransBHD.IsCorrugated &&
                        xBhdByDirection.ContainsKey(firstTransBHD.CorrosionTransBHD))
                    {
                        sectionaftBHD = xBhdByDirection[firstTransBHD.CorrosionTransBHD](sectionaftBHD, firstTransBHD.AftCorrosion);
                    }
                    var fwdBHDFrameNumber = m_nonRuleMgr.FindClosestAftTransverseBudFrm(sectionID, false);
                    xGap = m_nonRuleMgr.GetLongitudinalBulkHdValueByFrameNumber(fwdBHDFrameNumber, 0);
                    corrBHD = bulkheadModels.BulkheadFrame.FirstOrDefault(a => a.Location == fwdBHDFrameNumber);
                    // The same corrugation adjustment is applied to the other bulkhead, again
                    // using AftCorrosion.
                    if (corrBHD != null && corrBHD.IsCorrugated && xBhdByDirection.ContainsKey(corrBHD.CorrosionTransBHD))
                    {
                        xGap = xBhdByDirection[corrBHD.CorrosionTransBHD](xGap, corrBHD.AftCorrosion);
                    }
                }
            }
            catch (Exception exception)
            {
                ShipStrength.WriteErrorLog("Dry bulk cargo pressure - x distance between BHD calculation error", exception);
            }

            // Example: forward position 30000 and aft position 10000 give 20000. If an exception
            // occurs after the aft position is set, the result is the negative aft position.
            return xGap - sectionaftBHD;
        }


        #endregion

        #region internal/Public Method
        /// <summary>
        /// Get Additional Cargo hold Information
        /// </summary>
        /// <param name="sectionId">section id</param>
        /// <returns>the additional hold of the section's cargo hold, or null</returns>
        public AdditionalHold GetCHBCAdditionInfo(int sectionId)
        {
            SectionModel section = null;
            CargoHold cargoHold = null;
            BulkheadFrameTableModel holdBFrm;
            CargoHoldBC targetCargoHoldMiddleSideFrame;
            // Stays null when the section, the matching hold or the supplementary tables are
            // missing.
            AdditionalHold additionalHold = null;
            try
            {
                section = GetSectionModelBySectionID(sectionId);
                if (section != null)
                {
                    holdBFrm = GetBulkHeadFrameModel();
                    targetCargoHoldMiddleSideFrame = GetShipPrincipleByDescription(ShipPrincipal.CargoHoldMidFrame);
                    // The hold is matched by DimensionNo against the section's longitudinal hold
                    // number.
                    cargoHold = holdBFrm.CargoHoldTable.CargoHolds.FirstOrDefault(a => a.DimensionNo == section.LongitudinalDim.HoldNo);
                    // Every level of the supplementary frame tables is checked for null or
                    // emptiness before the search.
                    if (cargoHold != null && targetCargoHoldMiddleSideFrame != null &&
                        targetCargoHoldMiddleSideFrame.SupplementaryFrameTables != null &&
                        targetCargoHoldMiddleSideFrame.SupplementaryFrameTables.Count != 0 &&
                        targetCargoHoldMiddleSideFrame.SupplementaryFrameTables.AditionalHolds != null &&
                        targetCargoHoldMiddleSideFrame.SupplementaryFrameTables.AditionalHolds.Count > 0)
                    {
                        // The first additional hold whose LocationNo equals the hold's DimensionNo
                        // is returned, or null if none matches.
                        additionalHold = targetCargoHoldMiddleSideFrame.SupplementaryFrameTables.AditionalHolds.FirstOrDefault(a => a.LocationNo == cargoHold.DimensionNo);
                    }
                }
            }
            catch (Exception exception)
            {
                // On failure the exception is logged and the value found so far, usually null, is
                // returned.
                ShipStrength.WriteErrorLog("Dry bulk cargo pressure - getting additional hold information calculation error", exception);
            }
            return additionalHold;
        }
        #endregion
    }
}
