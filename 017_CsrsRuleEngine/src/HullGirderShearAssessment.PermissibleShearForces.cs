/*
 * Computes the permissible vertical still water shear force, positive and negative, at the current
 * section for one design load scenario and stores it in m_qswPos and m_qswNeg. CalcLoadsDependent
 * first brackets the section between two entries of the loads model's shear force table. On an
 * exact match it takes that entry's values directly; otherwise it interpolates between the two
 * entries. For ships other than bulk carriers it then derives a minimum still water shear force
 * from bulkhead values. The final result is whichever of the two has the larger magnitude. When
 * Composite.IntermediateCalc is set, each intermediate value is labelled and chained as
 * sub-equations for reporting.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class HullGirderShearAssessment
    {
        /// <summary>
        /// Reads m_currentSection, m_ppmodel, m_shearForce and m_nonRuleManager, so
        /// m_currentSection must already hold the section being assessed; writes the four Qsw
        /// results, m_qwvPos, m_qwvNeg and the QswMinPosValues and QswMinNegValues dictionaries.
        /// </summary>
        public void CalcLoadsDependent(EnumDesignLoadScenario design)
        {
            // Holds the two table entries that enclose the section: LowRange is the entry with the
            // smaller X and _high the one with the larger X, or both are copies of one entry on an
            // exact match.
            ShearForceBracket bracket = new ShearForceBracket();
            // The mode string is used only in report descriptions.
            var wgmode = GetWaveGeneratorModeString(design);
            // Resetting the four results to zero means any early return below leaves zeros, not
            // values from a previous section or scenario.
            m_qswNeg = new DataAttribute<double>(0.0);
            m_qswPos = new DataAttribute<double>(0.0);
            m_qswMinNeg = new DataAttribute<double>(0.0);
            m_qswMinPos = new DataAttribute<double>(0.0);
            // These two receive the still water shear force at the section, copied from a matching
            // entry or interpolated, before the minimum values are compared against them.
            var qwvPosCompsite = new DataAttribute<double>();
            var qwvNegComposite = new DataAttribute<double>();
            // Cleared here so that values distributed for an earlier section cannot be looked up
            // for this one.
            QswMinPosValues.Clear();
            QswMinNegValues.Clear();
            var tSF = m_ppmodel.LoadsModel.ShearForceModel;
            // A missing table is reported as a fatal data message and no force is computed.
            if (tSF == null || tSF.StillWaterAndWaveShearForce == null)
            {
                AppInformation.AddInformation("Loads model not available",
                    EnumCategory.DATA, EnumPriority.FATAL);
                return;
            }
            bracket._high = null;
            bracket.LowRange = null;
            // The scan stops at the second-to-last entry so the interval test can always read
            // entry j + 1; a table with a single entry leaves both bracket ends null.
            for (var j = 0; j < tSF.StillWaterAndWaveShearForce.Count; j++)
            {
                if (j == tSF.StillWaterAndWaveShearForce.Count - 1)
                {
                    break;
                }
                // A section within 0.001 of an entry's X takes that entry's scenario values
                // directly, including the wave shear forces, with no interpolation.
                if ((Math.Abs(m_currentSection.X.Value - tSF.StillWaterAndWaveShearForce[j].X.Value) <= 0.001))
                {
                    m_qswPos.Assign(tSF.StillWaterAndWaveShearForce[j].ShearForceValues.GetByScenario(design).QswPos.Value);
                    m_qswNeg.Assign(tSF.StillWaterAndWaveShearForce[j].ShearForceValues.GetByScenario(design).QswNeg.Value);
                    qwvPosCompsite.Assign(m_qswPos.Value);
                    qwvNegComposite.Assign(m_qswNeg.Value);
                    m_qwvPos = tSF.StillWaterAndWaveShearForce[j].ShearForceValues.GetByScenario(design).QwvPos.Value;
                    m_qwvNeg = tSF.StillWaterAndWaveShearForce[j].ShearForceValues.GetByScenario(design).QwvNeg.Value;
                    // Both ends are built from the same matched entry, so their PositionID values
                    // are equal and the interpolation block below is skipped.
                    bracket._high = new TotalSFOutput();
                    bracket.LowRange = new TotalSFOutput();
                    var matched = tSF.StillWaterAndWaveShearForce[j];
                    bracket._high = (TotalSFOutput)ObjectConverter.ChangeType(matched.GetClone(), typeof(TotalSFOutput));
                    bracket.LowRange = (TotalSFOutput)ObjectConverter.ChangeType(matched.GetClone(), typeof(TotalSFOutput));

                    break;
                }
                else if ((m_currentSection.X.Value > tSF.StillWaterAndWaveShearForce[j].X.Value) &&
                    (m_currentSection.X.Value < tSF.StillWaterAndWaveShearForce[j + 1].X.Value))
                {
                    if (tSF.StillWaterAndWaveShearForce[j].X.Value > tSF.StillWaterAndWaveShearForce[j + 1].X.Value)
                    {
                        bracket._high = tSF.StillWaterAndWaveShearForce[j].GetClone();
                        bracket.LowRange = tSF.StillWaterAndWaveShearForce[j + 1].GetClone();
                        break;
                    }
                    else
                    {
                        // Reaching here requires the section X to lie strictly between the two
                        // entries, so entry j is the lower X end and entry j + 1 the higher.
                        bracket.LowRange = tSF.StillWaterAndWaveShearForce[j].GetClone();
                        bracket._high = tSF.StillWaterAndWaveShearForce[j + 1].GetClone();
                        break;
                    }
                }
            }
            // With no exact match and no enclosing interval, for example a section outside the
            // table's X range, the zeroed results stay in place.
            if (bracket._high == null && bracket.LowRange == null)
            {
                return;
            }
            // Differing PositionID values mean the section lies between two entries, so the still
            // water values are interpolated; this comparison must run before the PositionID values
            // are overwritten further down.
            if (bracket._high.PositionID.Value != bracket.LowRange.PositionID.Value)
            {
                //------------ FSW Still water and wave shear force output ----------------
                var mqswMaxPos = new DataAttribute<double>(bracket.LowRange.ShearForceValues.GetByScenario(design).QswPos.Value);
                // Names containing Max hold the LowRange values and names containing Min hold the
                // _high values, whichever is numerically larger.
                var mqswMaxNeg = new DataAttribute<double>(bracket.LowRange.ShearForceValues.GetByScenario(design).QswNeg.Value);
                var mqswMinPos = new DataAttribute<double>(bracket._high.ShearForceValues.GetByScenario(design).QswPos.Value);

                var mqswMinNeg = new DataAttribute<double>(bracket._high.ShearForceValues.GetByScenario(design).QswNeg.Value);
                // In the interpolated case the wave shear forces are not taken from the table but
                // recomputed at the section X for the yield strength assessment, with the last
                // argument selecting the positive or negative value.
                m_qwvPos = m_shearForce.GetWaveShearForce(AssessmentType.YieldStrength, design, m_ppmodel.LengthBetweenPerpendiculars.Value, m_ppmodel.MouldedBreadth.Value, m_ppmodel.ScantlingDraught.Value, m_currentSection.X.Value, true);
                m_qwvNeg = m_shearForce.GetWaveShearForce(AssessmentType.YieldStrength, design, m_ppmodel.LengthBetweenPerpendiculars.Value, m_ppmodel.MouldedBreadth.Value, m_ppmodel.ScantlingDraught.Value, m_currentSection.X.Value, false);

                // Each value is interpolated against X, pairing the LowRange X with the LowRange
                // value and the _high X with the _high value, and evaluated at the section X.
                qwvPosCompsite.Assign(Convertor.LinearInterpolate(bracket.LowRange.X.Value, bracket._high.X.Value, mqswMaxPos.Value, mqswMinPos.Value, m_currentSection.X.Value));
                qwvNegComposite.Assign(Convertor.LinearInterpolate(bracket.LowRange.X.Value, bracket._high.X.Value, mqswMaxNeg.Value, mqswMinNeg.Value, m_currentSection.X.Value));

                if (Composite.IntermediateCalc)
                {
                    // For the report, the section and both ends are given by AxialLocation, while
                    // the interpolation itself used X.
                    var high = new DataAttribute<double>(bracket._high.AxialLocation.Value);
                    var low = new DataAttribute<double>(bracket.LowRange.AxialLocation.Value);
                    var curr = new DataAttribute<double>();
                    curr.Assign(m_currentSection.AxialLocation.Value);
                    curr.IntermediateDescription = "X-coordinate of considered section with respect to coordinate system, x";
                    curr.IntermediateUnit = "m";
                    qwvPosCompsite.IntermediateDescription = "User defined positive  still water shear force in " + wgmode + " condition, Qsw-sea-pos";
                    qwvPosCompsite.IntermediateUnit = "kN";
                    qwvNegComposite.IntermediateUnit = "kN";
                    qwvNegComposite.IntermediateDescription = "User defined negative  still water shear force in " + wgmode + " operation, Qsw-sea-neg";
                    mqswMinPos.IntermediateDescription = "User defined vertical still water Shear Force at location X1, Qsw1";
                    mqswMinPos.IntermediateUnit = "kN";
                    mqswMaxPos.IntermediateDescription = "User defined vertical still water Shear Force at location X2, Qsw2";
                    mqswMaxPos.IntermediateUnit = "kN";
                    mqswMinNeg.IntermediateDescription = "User defined vertical still water Shear Force at location X1, Qsw1";
                    mqswMinNeg.IntermediateUnit = "kN";
                    mqswMaxNeg.IntermediateDescription = "User defined vertical still water Shear Force at location X2, Qsw2";
                    mqswMaxNeg.IntermediateUnit = "kN";
                    high.IntermediateDescription = "X-coordinate of calculation point with respect to coordinate system, x1";
                    high.IntermediateUnit = "m";
                    low.IntermediateDescription = "X-coordinate of calculation point with respect to coordinate system, x2";
                    low.IntermediateUnit = "m";
                    // The sub-equations list the inputs in this order: Qsw1 and x1 from the _high
                    // end, Qsw2 and x2 from the LowRange end, then the section coordinate carrying
                    // the clause reference.
                    qwvPosCompsite.AddSubEquation(mqswMinPos, "", "");
                    qwvPosCompsite.AddSubEquation(high, "", "");
                    qwvPosCompsite.AddSubEquation(mqswMaxPos, "", "");
                    qwvPosCompsite.AddSubEquation(low, "", "");
                    qwvPosCompsite.AddSubEquation(curr, "1-1-4/2.2.2", "");
                    qwvNegComposite.AddSubEquation(mqswMinNeg, "", "");
                    qwvNegComposite.AddSubEquation(high, "", "");
                    qwvNegComposite.AddSubEquation(mqswMaxNeg, "", "");
                    qwvNegComposite.AddSubEquation(low, "", "");
                    qwvNegComposite.AddSubEquation(curr, "1-1-4/2.2.2", "");
                }
            }
            //-------------END OF FSW output-------------------------//

            var aftPositionId = m_nonRuleManager.ShearForceManager.GetSFQwvResult(m_currentSection.PositionID.Value, true, true).Value;
            // The bracket ends are relabelled with the aft and forward position IDs returned for
            // the current section, so the bulkhead filters and dictionary lookups below use these
            // IDs rather than the table entries' own IDs.
            var fwdPositionId = m_nonRuleManager.ShearForceManager.GetSFQwvResult(m_currentSection.PositionID.Value, false, true).Value;
            bracket._high.PositionID.Assign(fwdPositionId);
            bracket.LowRange.PositionID.Assign(aftPositionId);

            // If a dictionary lookup below finds no key, the matching attribute stays as
            // constructed here without an argument.
            var mqswMaxPos1 = new DataAttribute<double>();
            var mqswMaxPos2 = new DataAttribute<double>();
            var mqswMaxNeg1 = new DataAttribute<double>();
            var mqswMaxNeg2 = new DataAttribute<double>();
            var bulkheads = new List<Bulkhead>();
            // Only ships other than bulk carriers get a minimum still water shear force; for bulk
            // carriers m_qswMinPos and m_qswMinNeg stay zero.
            if (m_ppmodel.ShipMainParameter.ShipType != ShipType.BulkCarrier)
            {
                var tbhdFrameTableModel = m_ppmodel.BulkheadFrameTableModel;
                if (tbhdFrameTableModel.BulkheadFrameType.Value == BHDFrameType.TANKER_TRANSVERSE || tbhdFrameTableModel.BulkheadFrameType.Value == BHDFrameType.TANKER_OBLIQUE)
                {
                    // Tanker transverse and oblique frame types use the tanker frame table with
                    // the MatchesLowOrHighBulkhead filter; any other frame type uses the bulker
                    // frame model with MatchesEitherRangeEnd, both sorted by position first.
                    bulkheads = tbhdFrameTableModel.TankerFrameTable.Bulkheads.OrderBy(p => p.Position.Value).Where(bracket.MatchesLowOrHighBulkhead).ToList();
                }
                else
                {
                    bulkheads = tbhdFrameTableModel.BulkerFrameModel.FrameTable.Bulkheads.OrderBy(p => p.Position.Value).Where(bracket.MatchesEitherRangeEnd).ToList();
                }
                // The lookups below read QswMinPosValues and QswMinNegValues after this call has
                // run.
                DistributeShearForce(design, bulkheads, tbhdFrameTableModel);
                // If either dictionary is null, the method returns before the final comparison,
                // leaving m_qswPos and m_qswNeg at zero.
                if (QswMinPosValues == null || QswMinNegValues == null)
                {
                    return;
                }
                // GetQswMinPos is called for the aft and the forward position ID; after division
                // by the length between perpendiculars, its two results serve as the x-coordinates
                // of the interpolations below.
                var qswMinPosFrameCentreline = m_nonRuleManager.ShearForceManager.GetQswMinPos(new DataAttribute<int>(bracket.LowRange.PositionID.Value), new DataAttribute<double>(0.0)).Value;
                var qswMinNegFrameCentreline = m_nonRuleManager.ShearForceManager.GetQswMinPos(new DataAttribute<int>(bracket._high.PositionID.Value), new DataAttribute<double>(0.0)).Value;
                // Forward bulkhead values are keyed by _high's position ID and aft values by
                // LowRange's.
                if (QswMinPosValues.ContainsKey(bracket._high.PositionID.Value))
                {
                    mqswMaxPos1 = QswMinPosValues[bracket._high.PositionID.Value];
                }
                if (QswMinPosValues.ContainsKey(bracket.LowRange.PositionID.Value))
                {
                    mqswMaxPos2 = QswMinPosValues[bracket.LowRange.PositionID.Value];
                }
                // The interpolation runs in coordinates divided by the length between
                // perpendiculars, placing the aft value at the first coordinate and the forward
                // value at the second, and evaluates at the section X over the same length.
                m_qswMinPos.Assign(Convertor.LinearInterpolate(qswMinPosFrameCentreline / m_ppmodel.LengthBetweenPerpendiculars.Value, qswMinNegFrameCentreline / m_ppmodel.LengthBetweenPerpendiculars.Value, mqswMaxPos2.Value, mqswMaxPos1.Value, m_currentSection.X.Value / m_ppmodel.LengthBetweenPerpendiculars.Value));

                if (QswMinNegValues.ContainsKey(bracket._high.PositionID.Value))
                {
                    mqswMaxNeg1 = QswMinNegValues[bracket._high.PositionID.Value];
                }
                if (QswMinNegValues.ContainsKey(bracket.LowRange.PositionID.Value))
                {
                    mqswMaxNeg2 = QswMinNegValues[bracket.LowRange.PositionID.Value];
                }
                // The negative minimum uses the same two coordinates as the positive one; only the
                // bulkhead values differ.
                m_qswMinNeg.Assign(Convertor.LinearInterpolate(qswMinPosFrameCentreline / m_ppmodel.LengthBetweenPerpendiculars.Value, qswMinNegFrameCentreline / m_ppmodel.LengthBetweenPerpendiculars.Value, mqswMaxNeg2.Value, mqswMaxNeg1.Value, m_currentSection.X.Value / m_ppmodel.LengthBetweenPerpendiculars.Value));
            }
            // The positive result is the larger of the interpolated value and the minimum. With
            // 600 kN interpolated and a 700 kN minimum it is 700 kN; for a bulk carrier, an
            // interpolated -50 kN becomes 0 because the minimum stays zero.
            m_qswPos.Assign(Math.Max(qwvPosCompsite.Value, m_qswMinPos.Value));
            // The negative result takes the larger magnitude and is never positive. With -800 kN
            // interpolated and a -950 kN minimum it is -950 kN; an interpolated 300 kN with a zero
            // minimum gives -300 kN.
            m_qswNeg.Assign(-Math.Max(Math.Abs(qwvNegComposite.Value), Math.Abs(m_qswMinNeg.Value)));
            if (Composite.IntermediateCalc)
            {
                m_qswPos.IntermediateDescription = "Permissible positive Vertical Still water shear force in " + wgmode + " going conditions, Qsw";
                m_qswPos.IntermediateUnit = "kN";
                m_qswNeg.IntermediateDescription = "Permissible negative Vertical Still water shear force in " + wgmode + " going conditions, Qsw";
                m_qswNeg.IntermediateUnit = "kN";
                // Bulkhead values and minima are labelled only for ships other than bulk carriers,
                // matching where they were computed.
                if (m_ppmodel.ShipMainParameter.ShipType != ShipType.BulkCarrier)
                {
                    m_qswMinPos.IntermediateDescription = "Positive minimum still water shear force in " + wgmode + " going conditions, Qsw-min";
                    m_qswMinPos.IntermediateUnit = "kN";
                    m_qswMinNeg.IntermediateDescription = "Negative minimum still water shear force in " + wgmode + " going conditions, Qsw-min";
                    m_qswMinNeg.IntermediateUnit = "kN";

                    mqswMaxPos1.IntermediateDescription = "Positive minimum still water shear force at forward bulkhead of considered section";
                    mqswMaxPos1.IntermediateUnit = "kN";
                    mqswMaxPos2.IntermediateDescription = "Positive minimum still water shear force at aft bulkhead of considered section";
                    mqswMaxPos2.IntermediateUnit = "kN";
                    mqswMaxNeg1.IntermediateDescription = "Negative minimum still water shear force at forward bulkhead of considered section";
                    mqswMaxNeg1.IntermediateUnit = "kN";
                    mqswMaxNeg2.IntermediateDescription = "Negative minimum still water shear force at aft bulkhead of considered section";
                    mqswMaxNeg2.IntermediateUnit = "kN";
                }
                m_qswPos.AddSubEquation(qwvPosCompsite, "", "");
                if (m_ppmodel.ShipMainParameter.ShipType != ShipType.BulkCarrier)
                {
                    // The clause reference depends on the scenario: OPERATION cites 2.3.2 and
                    // every other scenario cites 2.3.1.
                    if (design == EnumDesignLoadScenario.OPERATION)
                    {
                        m_qswPos.AddSubEquation(m_qswMinPos, "1-4-4/2.3.2", "");
                    }
                    else
                    {
                        m_qswPos.AddSubEquation(m_qswMinPos, "1-4-4/2.3.1", "");
                    }
                }
                // The minima carry their forward and aft bulkhead inputs as sub-equations, so the
                // report shows the chain from bulkhead values to the final force.
                m_qswNeg.AddSubEquation(qwvNegComposite, "", "");
                if (m_ppmodel.ShipMainParameter.ShipType != ShipType.BulkCarrier)
                {
                    if (design == EnumDesignLoadScenario.OPERATION)
                    {
                        m_qswNeg.AddSubEquation(m_qswMinNeg, "1-4-4/2.3.2", "");
                        m_qswMinPos.AddSubEquation(mqswMaxPos1, "1-4-4/2.3.2", "");
                        m_qswMinPos.AddSubEquation(mqswMaxPos2, "1-4-4/2.3.2", "");
                        m_qswMinNeg.AddSubEquation(mqswMaxNeg1, "1-4-4/2.3.2", "");
                        m_qswMinNeg.AddSubEquation(mqswMaxNeg2, "1-4-4/2.3.2", "");
                    }
                    else
                    {
                        m_qswNeg.AddSubEquation(m_qswMinNeg, "1-4-4/2.3.1", "");
                        m_qswMinPos.AddSubEquation(mqswMaxPos1, "1-4-4/2.3.1", "");
                        m_qswMinPos.AddSubEquation(mqswMaxPos2, "1-4-4/2.3.1", "");
                        m_qswMinNeg.AddSubEquation(mqswMaxNeg1, "1-4-4/2.3.1", "");
                        m_qswMinNeg.AddSubEquation(mqswMaxNeg2, "1-4-4/2.3.1", "");
                    }
                }
            }
        }
    }
}
