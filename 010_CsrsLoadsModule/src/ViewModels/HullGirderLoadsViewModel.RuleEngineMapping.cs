/*
 * Turns one rule-engine balancing result into data points on a matching load case held in the view
 * model's model. The method first picks the strength or fatigue load-case cache, then finds the
 * load case whose ID equals the DTO's LoadCaseId. It then walks the DTO's parallel per-frame lists
 * and, for each frame whose adjustment is not positive, appends eight points covering shear,
 * bending moment, wave and envelope components. A flag chooses whether those points are tagged as
 * StillWater (pre-adjustment) or Balanced values; the mapped values themselves come from the same
 * DTO lists either way.
 */
using System;
using System.Linq;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class HullGirderLoadsViewModel : BaseViewModel
    {
        #region Private Methods

        /// <summary>
        /// This method maps the shear-force and bending-moment data returned from
        /// the rule-engine to the data points of the matching load case, frame by frame.
        /// </summary>
        /// <param name="dto">Balancing DTO containing rule-engine data.</param>
        /// <param name="isPreAdjustmentData">Boolean value that indicates whether the data points should hold the
        /// pre-adjustment values or the post-adjustment values.</param>
        /// <param name="isStrength">Boolean value that indicates whether the strength or the fatigue load cases are used.</param>
        private void MapRuleEnginetoLoads(BalancingDTO dto, Boolean isPreAdjustmentData = false, Boolean isStrength = true)
        {

            // Stays null unless a cache holds an item whose ID matches the DTO; a null here makes
            // the whole method a no-op.
            SelectableLoadCase objSelectedLoadCase = null;
            // The isStrength flag only decides which of the two caches is searched; the mapping
            // below is identical for strength and fatigue load cases.
            if (isStrength)
            {
                // With a null cache the null-conditional gives a null count, and comparing null
                // with 0 is false, so a null cache and an empty cache both fall to the else
                // branch.
                if (Model.VesselContractRule_Cache?.Count > 0)
                {
                    // SingleOrDefault returns null when no ID matches and throws
                    // InvalidOperationException if two or more cached load cases share the ID, so
                    // IDs in the cache are expected to be unique.
                    objSelectedLoadCase = Model.VesselContractRule_Cache.SingleOrDefault(item => item.ID == dto.LoadCaseId);
                }
                else
                {
                    objSelectedLoadCase = null;
                }
            }
            else
            {
                // Same lookup as the strength branch, against the fatigue cache; a null or empty
                // fatigue cache leaves the selection null.
                if (Model.FatigueVesselContractRule_Cache?.Count > 0)
                {
                    // As above, a duplicate ID in the fatigue cache makes this call throw rather
                    // than pick one.
                    objSelectedLoadCase = Model.FatigueVesselContractRule_Cache.SingleOrDefault(item => item.ID == dto.LoadCaseId);
                }
                else
                {
                    objSelectedLoadCase = null;
                }
            }

            // When no load case matched, the DTO is silently ignored and nothing is added
            // anywhere.
            if (objSelectedLoadCase != null)
            {
                // X_Positions sets the frame count; Adjustments and every value list read below
                // are indexed with the same i, so each must be at least as long as X_Positions or
                // an index-out-of-range exception stops the mapping part way, leaving earlier
                // frames already added.
                for (int i = 0; i < dto.X_Positions.Count; i++)
                {
                    // Frames with a positive adjustment are skipped entirely; zero or negative
                    // adjustments are mapped. For example, with three positions and adjustments 0,
                    // 2.5 and -1, frames 0 and 2 are mapped and frame 1 is not, so 16 points are
                    // appended.
                    if (!(dto.Adjustments[i] > 0))
                    {
                        // Both branches read the same DTO values and set the same components and
                        // units; they differ only in the ComponentValueTypeID stamped on each
                        // point.
                        if (isPreAdjustmentData)
                        {
                            // Each frame yields eight points in a fixed order: shear, wave shear
                            // sag, wave bending moment sag, envelope shear sag, envelope bending
                            // moment hog, envelope bending moment sag, wave bending moment hog,
                            // still-water bending moment.
                            var item = new DataPoint();

                            item.LoadCaseID = dto.LoadCaseId;
                            item.X_Position = dto.X_Positions[i];
                            // The point's X is the frame position and its Y is the component value
                            // at the same index, so the X lists and value lists must stay aligned
                            // frame for frame.
                            item.Y_Position = dto.StillWaterShear[i];
                            item.ComponentValueTypeID = ComponentValueType.StillWater;
                            // Shear components use the force unit F, while bending-moment
                            // components further down use F_mult_M, force times length.
                            item.UnitTypeID = UnitTypes.F;
                            item.ComponentID = ComponentNames.Shear;
                            // Description and name are copied from the matched load case so each
                            // point carries its load case's labels; the selection is already known
                            // to be non-null here, so the empty-string fallback is not taken.
                            item.Description = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Description);
                            item.LoadCaseName = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Name);

                            // Points are appended to the existing collection without clearing it,
                            // so mapping the same DTO twice adds a second full set of points for
                            // every mapped frame.
                            objSelectedLoadCase.DataPoints.Add(item);

                            // A new DataPoint is created for every component, so each of the eight
                            // points added for this frame is a separate object.
                            item = new DataPoint();

                            item.LoadCaseID = dto.LoadCaseId;
                            item.X_Position = dto.X_Positions[i];
                            item.Y_Position = dto.WaveShearSag[i];
                            item.ComponentValueTypeID = ComponentValueType.StillWater;
                            item.UnitTypeID = UnitTypes.F;
                            item.ComponentID = ComponentNames.WaveShearSag;
                            item.Description = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Description);
                            item.LoadCaseName = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Name);

                            objSelectedLoadCase.DataPoints.Add(item);

                            item = new DataPoint();

                            item.LoadCaseID = dto.LoadCaseId;
                            item.X_Position = dto.X_Positions[i];
                            // Bending-moment values from here on are paired with the F_mult_M unit
                            // rather than F.
                            item.Y_Position = dto.WaveBendingMomentSag[i];
                            item.ComponentValueTypeID = ComponentValueType.StillWater;
                            item.UnitTypeID = UnitTypes.F_mult_M;
                            item.ComponentID = ComponentNames.WaveBendingMomentSag;
                            item.Description = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Description);
                            item.LoadCaseName = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Name);

                            objSelectedLoadCase.DataPoints.Add(item);

                            item = new DataPoint();

                            item.LoadCaseID = dto.LoadCaseId;
                            item.X_Position = dto.X_Positions[i];
                            // Envelope shear sag is the last force-unit component in the frame's
                            // sequence; the remaining four are moments.
                            item.Y_Position = dto.EnvelopeShearSag[i];
                            item.ComponentValueTypeID = ComponentValueType.StillWater;
                            item.UnitTypeID = UnitTypes.F;
                            item.ComponentID = ComponentNames.EnvelopeShearSag;
                            item.Description = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Description);
                            item.LoadCaseName = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Name);

                            objSelectedLoadCase.DataPoints.Add(item);

                            item = new DataPoint();

                            item.LoadCaseID = dto.LoadCaseId;
                            item.X_Position = dto.X_Positions[i];
                            // Envelope hog and sag moments are added as two separate points for
                            // the same frame, told apart only by ComponentID.
                            item.Y_Position = dto.EnvelopeBendingMomentHog[i];
                            item.ComponentValueTypeID = ComponentValueType.StillWater;
                            item.UnitTypeID = UnitTypes.F_mult_M;
                            item.ComponentID = ComponentNames.EnvelopeBendingMomentHog;
                            item.Description = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Description);
                            item.LoadCaseName = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Name);

                            objSelectedLoadCase.DataPoints.Add(item);

                            item = new DataPoint();

                            item.LoadCaseID = dto.LoadCaseId;
                            item.X_Position = dto.X_Positions[i];
                            item.Y_Position = dto.EnvelopeBendingMomentSag[i];
                            item.ComponentValueTypeID = ComponentValueType.StillWater;
                            item.UnitTypeID = UnitTypes.F_mult_M;
                            item.ComponentID = ComponentNames.EnvelopeBendingMomentSag;
                            item.Description = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Description);
                            item.LoadCaseName = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Name);

                            objSelectedLoadCase.DataPoints.Add(item);

                            item = new DataPoint();

                            item.LoadCaseID = dto.LoadCaseId;
                            item.X_Position = dto.X_Positions[i];
                            item.Y_Position = dto.WaveBendingMomentHog[i];
                            item.ComponentValueTypeID = ComponentValueType.StillWater;
                            item.UnitTypeID = UnitTypes.F_mult_M;
                            item.ComponentID = ComponentNames.WaveBendingMomentHog;
                            item.Description = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Description);
                            item.LoadCaseName = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Name);

                            objSelectedLoadCase.DataPoints.Add(item);

                            item = new DataPoint();

                            // The still-water bending moment is mapped under the
                            // ComponentNames.BendingMoment ID, just as still-water shear above
                            // used ComponentNames.Shear.
                            item.LoadCaseID = dto.LoadCaseId;
                            item.X_Position = dto.X_Positions[i];
                            item.Y_Position = dto.StillWaterBendingMoment[i];
                            // Every point in this pre-adjustment branch carries the StillWater
                            // value type, including the wave and envelope components.
                            item.ComponentValueTypeID = ComponentValueType.StillWater;
                            item.UnitTypeID = UnitTypes.F_mult_M;
                            item.ComponentID = ComponentNames.BendingMoment;
                            item.Description = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Description);
                            item.LoadCaseName = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Name);

                            // After this add, the frame has contributed exactly eight
                            // StillWater-tagged points to the load case.
                            objSelectedLoadCase.DataPoints.Add(item);
                        }
                        else
                        {
                            // Post-adjustment branch: the same eight components in the same order,
                            // built from the same DTO lists.
                            var item = new DataPoint();

                            item.LoadCaseID = dto.LoadCaseId;
                            item.X_Position = dto.X_Positions[i];
                            item.Y_Position = dto.StillWaterShear[i];
                            // Balanced marks these points as post-adjustment values, which is the
                            // default when isPreAdjustmentData is not passed.
                            item.ComponentValueTypeID = ComponentValueType.Balanced;
                            item.UnitTypeID = UnitTypes.F;
                            item.ComponentID = ComponentNames.Shear;
                            item.Description = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Description);
                            item.LoadCaseName = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Name);

                            objSelectedLoadCase.DataPoints.Add(item);

                            item = new DataPoint();

                            item.LoadCaseID = dto.LoadCaseId;
                            item.X_Position = dto.X_Positions[i];
                            item.Y_Position = dto.WaveShearSag[i];
                            item.ComponentValueTypeID = ComponentValueType.Balanced;
                            item.UnitTypeID = UnitTypes.F;
                            item.ComponentID = ComponentNames.WaveShearSag;
                            item.Description = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Description);
                            item.LoadCaseName = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Name);

                            objSelectedLoadCase.DataPoints.Add(item);

                            item = new DataPoint();

                            item.LoadCaseID = dto.LoadCaseId;
                            item.X_Position = dto.X_Positions[i];
                            item.Y_Position = dto.WaveBendingMomentSag[i];
                            item.ComponentValueTypeID = ComponentValueType.Balanced;
                            // As in the pre-adjustment branch, moment components use F_mult_M and
                            // shear components use F.
                            item.UnitTypeID = UnitTypes.F_mult_M;
                            item.ComponentID = ComponentNames.WaveBendingMomentSag;
                            item.Description = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Description);
                            item.LoadCaseName = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Name);

                            objSelectedLoadCase.DataPoints.Add(item);

                            item = new DataPoint();

                            item.LoadCaseID = dto.LoadCaseId;
                            item.X_Position = dto.X_Positions[i];
                            item.Y_Position = dto.EnvelopeShearSag[i];
                            item.ComponentValueTypeID = ComponentValueType.Balanced;
                            item.UnitTypeID = UnitTypes.F;
                            item.ComponentID = ComponentNames.EnvelopeShearSag;
                            item.Description = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Description);
                            item.LoadCaseName = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Name);

                            objSelectedLoadCase.DataPoints.Add(item);

                            item = new DataPoint();

                            item.LoadCaseID = dto.LoadCaseId;
                            item.X_Position = dto.X_Positions[i];
                            // Hog and sag envelope moments again produce two separate points for
                            // the frame, distinguished only by ComponentID.
                            item.Y_Position = dto.EnvelopeBendingMomentHog[i];
                            item.ComponentValueTypeID = ComponentValueType.Balanced;
                            item.UnitTypeID = UnitTypes.F_mult_M;
                            item.ComponentID = ComponentNames.EnvelopeBendingMomentHog;
                            item.Description = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Description);
                            item.LoadCaseName = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Name);

                            objSelectedLoadCase.DataPoints.Add(item);

                            item = new DataPoint();

                            item.LoadCaseID = dto.LoadCaseId;
                            item.X_Position = dto.X_Positions[i];
                            item.Y_Position = dto.EnvelopeBendingMomentSag[i];
                            item.ComponentValueTypeID = ComponentValueType.Balanced;
                            item.UnitTypeID = UnitTypes.F_mult_M;
                            item.ComponentID = ComponentNames.EnvelopeBendingMomentSag;
                            item.Description = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Description);
                            item.LoadCaseName = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Name);

                            objSelectedLoadCase.DataPoints.Add(item);

                            item = new DataPoint();

                            item.LoadCaseID = dto.LoadCaseId;
                            item.X_Position = dto.X_Positions[i];
                            item.Y_Position = dto.WaveBendingMomentHog[i];
                            item.ComponentValueTypeID = ComponentValueType.Balanced;
                            item.UnitTypeID = UnitTypes.F_mult_M;
                            item.ComponentID = ComponentNames.WaveBendingMomentHog;
                            item.Description = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Description);
                            item.LoadCaseName = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Name);

                            objSelectedLoadCase.DataPoints.Add(item);

                            item = new DataPoint();

                            item.LoadCaseID = dto.LoadCaseId;
                            item.X_Position = dto.X_Positions[i];
                            // The still-water bending moment is the last of the eight points for
                            // the frame, under the BendingMoment component ID.
                            item.Y_Position = dto.StillWaterBendingMoment[i];
                            item.ComponentValueTypeID = ComponentValueType.Balanced;
                            item.UnitTypeID = UnitTypes.F_mult_M;
                            item.ComponentID = ComponentNames.BendingMoment;
                            item.Description = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Description);
                            item.LoadCaseName = (objSelectedLoadCase == null ? string.Empty : objSelectedLoadCase.Name);

                            // After this add, the frame has contributed eight Balanced points; the
                            // next iteration moves to the following frame position.
                            objSelectedLoadCase.DataPoints.Add(item);
                        }
                    }
                }
            }
        }

        #endregion
    }
}
