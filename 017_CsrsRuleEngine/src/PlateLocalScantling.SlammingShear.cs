/*
 * Computes slamming inputs and slamming thickness checks for a local plate. CalcPsl finds the
 * slamming pressure for a compartment. CalculateSlammingShear feeds that pressure through spacing,
 * shear span and impact-area factors to get the slamming shear force Q_sl, and passes back the
 * patch load F_sl through an out parameter. initFdist and CalcFdist work with a shared static
 * interpolation table for the shear distribution factor. The BottomSlamming A–G methods choose,
 * from the position along the rule length and the height, whether to return bottom-slamming
 * strength, side-shell strength or a zero thickness.
 */
namespace Csrs.RuleEngine
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using Common.CommonEntities.Enumeration;
    using Csrs.DataModel;
    using Csrs.DataModel.Entities;
    using Csrs.Common.CommonEntities;
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;
    using NonRuleCalculationsModule;
    using System.Linq;
    #endregion

    /// <summary>
    /// Required Net Thickness of Plating
    /// </summary>
    public partial class PlateLocalScantling : LocalScantling
    {
        #region Calculation Methods
        /// <summary>
        /// Returns the slamming pressure, or 0.0 when any condition on the way fails. Fsl comes
        /// back as a zero patch load unless the slamming load calculator is reached and replaces
        /// it.
        /// </summary>
        private double CalcPsl(int compartmentId, double sectionX, StrakeTypes? strakeMemberType, int sectionID, out DataAttribute<double> Fsl)
        {
            #region Init local variables
            // Fsl is set first so that every early exit still leaves the out parameter assigned
            // with a zero value.
            Fsl = new DataAttribute<double>(0.0, "Patch load, F_sl", "kN");
            double slammingLoad = 0.0;
            double TbfpForward = 0.0;
            double TbfpAft = 0.0;
            double compSummerMarSL = 0.0;

            CompartmentInformation _compInfo = m_localPlate.HullPartition.GetCompInfo(compartmentId);
            DraughtModel draftModels = this.compartmentModel.GetDraughtModel();

            #endregion

            // With no compartment info or no draught model, no drafts can be read, so the method
            // returns 0.0.
            if (_compInfo != null && draftModels != null)
            {
                // Only compartments whose density content is SEAWATER or FORESEA get a slamming
                // pressure. Any other content gives 0.0.
                if (_compInfo.GetContentValue(RuleParameter.Density) == ContentType.SEAWATER || _compInfo.GetContentValue(RuleParameter.Density) == ContentType.FORESEA)
                {
                    TbfpForward = draftModels.GetForwardDraft().Value;

                    TbfpAft = draftModels.GetAftDraft().Value;

                    CommonDataProviderService.GetService().PopulateInfo(string.Format("\r\nOptimization for Slamming :{0}", ParameterService.GetBool(draftModels.GetOptimization())), EnumCategory.Information, EnumPriority.Highest);

                    // When slamming optimization is on and slamming loads exist, drafts from the
                    // matching slamming load replace the model's forward and aft drafts.
                    if (ParameterService.GetBool(draftModels.GetOptimization()) && draftModels.GetSlammingLoad() != null && draftModels.GetSlammingLoad().Count > 0)
                    {
                        // The match compares each slamming load's load condition text with the
                        // compartment's draught condition. If several match, the first one is
                        // used; if none match, the model drafts stay.
                        SlammingLoad slamingLoad = draftModels.GetSlammingLoad().FirstOrDefault(p => CommonDataProviderService.GetService().Get(EnumDataParameter.LoadCondition, p) == Convert.ToString(CommonDataProviderService.GetService().Get(RuleParameter.DmDraughtCondition, 0, _compInfo)));

                        if (slamingLoad != null)
                        {
                            TbfpForward = ParameterService.GetDouble(slamingLoad.GetParameter(RuleParameter.Tbfp_et));
                            TbfpAft = ParameterService.GetDouble(slamingLoad.GetParameter(RuleParameter.Tbfp_ft));
                        }
                    }

                    CommonDataProviderService.GetService().PopulateInfo(string.Format("\r\nSlammingLoad Tbfp_et:{0}, SlammingLoad Tbfp_ft:{1}", TbfpForward, TbfpAft), EnumCategory.Information, EnumPriority.Highest);
                    CommonDataProviderService.GetService().PopulateInfo(string.Format("\r\n Psl: {0} ", slammingLoad), EnumCategory.Information, EnumPriority.Highest);
                    // Slamming is computed only if either draft is below 0.045 of the rule length.
                    // For example, with L = 200 m the limit is 9.0 m, so a forward draft of 8.0 m
                    // triggers the calculation even when the aft draft is 10.0 m.
                    if (TbfpForward < 0.045 * m_ruleLength || TbfpAft < 0.045 * m_ruleLength)
                    {
                        // The calculator takes the aft draft before the forward draft, and it also
                        // overwrites Fsl through the out parameter.
                        slammingLoad = m_slammingLoadCalculator.CalculateSlammingLoad(this, sectionX, _compInfo, TbfpAft, TbfpForward, strakeMemberType, sectionID, 0.0, out Fsl);
                    }
                }
            }

            return slammingLoad;
        }




        /// <summary>
        /// Returns how far above strakeStartZ the lowest stiffener on the given strake starts.
        /// Stiffener ids come from the grid manager, and those with no property entry are skipped.
        /// With no stiffeners the result is 0.0.
        /// </summary>
        private double CalcSw(SectionModel sectionModel, int internalStrakeID, double strakeStartZ)
        {
            List<int> _stiffs = null;
            StiffenerProperty _stiff = null;
            List<StiffenerProperty> _stiffList = new List<StiffenerProperty>();
            double measuredZFrom = 0.0;

            _stiffs = m_gridManager.GetStiffeners(this.Grider, sectionModel.GetStiffenerGrider(), internalStrakeID);
            foreach (int stiff in _stiffs)
            {
                // Find returns null for an id with no property record, so that stiffener is left
                // out rather than failing.
                _stiff = sectionModel.GetStiffenerProperty().Find(p => p.PropertyId == stiff);
                if (_stiff != null)
                    _stiffList.Add(_stiff);
            }

            if (_stiffList.Count > 0)
            {
                _stiff = null;
                // Ordering by ZFrom picks the lowest stiffener. For example, ZFrom values 3.2 and
                // 2.8 with strakeStartZ 2.0 give 0.8.
                _stiff = _stiffList.OrderBy(p => p.GetZFrom().Value).FirstOrDefault();
                if (_stiff != null)
                    measuredZFrom = _stiff.GetZFrom().Value - strakeStartZ;
            }

            return measuredZFrom;

        }



        #endregion

        #region CalcQ
        /// <summary>
        /// Builds Q_sl step by step, and each factor feeds the next: psl, then spacing sm, shear
        /// span l_shr, A_sl from L, B and Cb, l_sl, b_sl, F_sl, f_sl, f_pt and finally Q_sl using
        /// fdist. For example, A_sl = 16 m2 with l_shr = 3 m gives l_sl = min(4, 3) = 3 m.
        /// </summary>
        private DataAttribute<double> CalculateSlammingShear(int sectionID, double fdist, double griderStartY, int compartmentId, double sectionX, StrakeTypes? memberType, out DataAttribute<double> Fsl)
        {
            DataAttribute<double> Qsl = new DataAttribute<double>(0, "Greatest shear force due to slamming for the position being considered, Q_sl", "kN");
            DataAttribute<double> fpt = new DataAttribute<double>(0, "Correction factor,f_pt", "-");
            DataAttribute<double> fsl = new DataAttribute<double>(0, "Patch load modification factor, f_sl", "-");
            DataAttribute<double> bsl = new DataAttribute<double>(0, "Breadth of impact area, b_sl", "m");
            DataAttribute<double> Asl = new DataAttribute<double>(0, "Slamming Area, A_sl", "m2");
            DataAttribute<double> lsl = new DataAttribute<double>(0, "Span of slamming load area, l_sl", "m");
            DataAttribute<double> lshr = new DataAttribute<double>(0, "Shear span, l_shr", "m");
            Fsl = new DataAttribute<double>(0, "Patch load, F_sl", "kN");

            double psl = 0d;
            double sm = 0d;
            // The out Fsl from CalcPsl replaces the attribute created just above. The value set
            // later is written onto that object, and that object is what the caller receives.
            psl = CalcPsl(compartmentId, sectionX, memberType, sectionID, out Fsl);
            sm = measurements.GetStiffenerSpacing(this.Grider, sectionID, griderStartY);
            lshr.Value = measurements.GetShearSpan(this, sectionID);
            Asl.Value = stiffenerCalculator.CalcAsl(m_ruleLength, Breadth, BlockCoefficient);
            // The slamming span is the smaller of the square root of Asl and the shear span, so it
            // cannot go beyond the span between supports.
            lsl.Value = MathUtility.Min(System.Math.Sqrt(Asl.Value), lshr.Value);
            bsl.Value = stiffenerCalculator.Calcb_sl(Asl.Value, sm);
            // The patch load is worked out again here from psl, l_sl and b_sl, which overwrites
            // any value the slamming calculator left in Fsl.
            Fsl.Value = hfpsForslamming.GetValue(psl, lsl.Value, bsl.Value);
            fsl.Value = stiffenerCalculator.Calcf_sl(bsl.Value, sm);
            fpt.Value = PlateLocalScantlingUtility.GetCorrectingFactor(fsl.Value);
            Qsl.Value = stiffenerCalculator.CalcQ_sl(fpt.Value, fdist, Fsl.Value);

            // In intermediate-calculation mode, each attribute's inputs are recorded with their
            // rule references. This happens only while the attribute has no formula yet, which
            // stops inputs from being added to an attribute that already has one.
            if (Common.Composite.IntermediateCalc)
            {
                if (Qsl.Formula == null)
                {
                    Qsl.AddVariable(fpt, "1-10-1/3.2.7");
                    Qsl.AddVariable(new DataAttribute<double>(fdist, "Factor for greatest shear force distribution along the span, f_dist", "-"), "1-10-1/3.2.7");
                }

                if (fpt.Formula == null)
                {
                    fpt.AddVariable(fsl, "1-10-1/3.2.7");
                }

                if (fsl.Formula == null)
                {
                    fsl.AddVariable(bsl, "1-10-1/3.2.7");
                }

                if (bsl.Formula == null)
                {
                    bsl.AddVariable(Asl, "1-10-1/3.2.6");
                    bsl.AddVariable(new DataAttribute<double>(sm, "Primary supporting member spacing, S", "m"), "1-1-4/Table 5");
                }

                if (Asl.Formula == null)
                {
                    Asl.AddVariable(new DataAttribute<double>(m_ruleLength, "length of sihp, L", "m"), "1-1-4/Table 2");
                    Asl.AddVariable(new DataAttribute<double>(Breadth, " breadth of ship, B", "m"), "1-1-4/Table 2");
                    Asl.AddVariable(new DataAttribute<double>(BlockCoefficient, " Block coefficient,Cb", "-"), "1-1-4/Table 2");
                }

                if (Fsl.Formula != null)
                {
                    Fsl.AddVariable(lsl, "1-10-1/3.2.7");
                    Fsl.AddVariable(bsl, "1-10-1/3.2.7");
                }

                if (lsl.Formula == null)
                {
                    lsl.AddVariable(Asl, "1-10-1/3.2.7");
                    lsl.AddVariable(lshr, "1-10-1/3.2.7");
                }
            }

            // Logs shear span, slamming area and span, breadth, patch load and modification factor
            // for tracing.
            CommonDataProviderService.GetService().PopulateInfo(string.Format("\r\n Lshr :{0}, Asl:{1}, Lsl: {2}", lshr, Asl, lsl), EnumCategory.Information, EnumPriority.Highest);
            CommonDataProviderService.GetService().PopulateInfo(string.Format("\r\n Bsl :{0}, fsl:{1}, FSL Patch Load Modification Factor: {2}", bsl, Fsl, fsl), EnumCategory.Information, EnumPriority.Highest);


            return Qsl;
        }
        #endregion

        #region Fdist
        /// <summary>
        /// The interpolation table is static and is rebuilt on each call from the zone limits
        /// given for the current section.
        /// </summary>
        public void initFdist(double xpsm, double xpsmp, double s)
        {
            {
                // Recreating the table drops the points of the previous section. The factor is 1.0
                // at both zone ends and at distance s inside each end, and 0.55 at midspan. For
                // example, xpsm = 0, xpsmp = 4 and s = 0.5 give the points (0, 1), (0.5, 1), (2,
                // 0.55), (3.5, 1) and (4, 1).
                sm_FdistLinearInterpolationTable = new LinearInterpolation();
                LinearInterpolation.Set(sm_FdistLinearInterpolationTable, xpsm, 1.0);
                LinearInterpolation.Set(sm_FdistLinearInterpolationTable, xpsm + s, 1.0);
                LinearInterpolation.Set(sm_FdistLinearInterpolationTable, (xpsm + xpsmp) / 2, 0.55);
                LinearInterpolation.Set(sm_FdistLinearInterpolationTable, xpsmp - s, 1.0);
                LinearInterpolation.Set(sm_FdistLinearInterpolationTable, xpsmp, 1.0);
            }
        }

        /// <summary>
        /// Reads the load zone start and end for the hull frame, rebuilds the zone data, then reads
        /// the distribution factor at x from the static table.
        /// </summary>
        public double CalcFdist(double x, int sectionID)
        {
            double xpsm = 0.0;
            double xpsmp = 0.0;

            double fdist = 0.0;

            xpsm = measurements.GetLoadZone(this.Grider, sectionID, FrameType.HullFrame, true);
            xpsmp = measurements.GetLoadZone(this.Grider, sectionID, FrameType.HullFrame, false);

            // If either zone limit is 0.0, no lookup is done and fdist is returned as 0.0.
            if (xpsm != 0.0 && xpsmp != 0.0)
            {
                PlateStiffernerZoneCalculation(xpsm, xpsmp, 0.0);
                fdist = LinearInterpolation.Get(sm_FdistLinearInterpolationTable, x);
            }

            return fdist;
        }
        #endregion

        #region BottomSlammingThicknessA
        private DataAttribute<double> BottomSlammingThicknessA(double x, double z, int sectionId, List<int> compartmentId, double b, double reH, double alphawl, double betapL, StrakeTypes strakeType, double lepp)
        {
            // Bottom slamming applies only from 0.7 of the rule length forward and at a height of
            // 0.5 or less. For example, L = 200 with x = 150 gives 0.75, so z = 0.4 is checked.
            // Anything else gets a zero t-impact.
            if ((x / m_ruleLength) >= 0.7 && z <= 0.5)
                return CalcSlammingStrength(x, compartmentId, b, reH, strakeType, sectionId, lepp, z);
            else
                return new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");
        }
        #endregion

        #region BottomSlammingThicknessB
        private DataAttribute<double> BottomSlammingThicknessB(double x, double z, int sectionId, List<int> compartmentId, double b, double reH, double alphawl, double betapL, StrakeTypes strakeType, double lepp)
        {
            // Uses the same position rule as variant A: at least 0.7 L forward and z no more than
            // 0.5.
            if ((x / m_ruleLength) >= 0.7 && z <= 0.5)
                return CalcSlammingStrength(x, compartmentId, b, reH, strakeType, sectionId, lepp, z);
            else
                return new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");
        }
        #endregion

        #region BottomSlammingThicknessC
        private DataAttribute<double> BottomSlammingThicknessC(double x, double z, int sectionId, List<int> compartmentId, double b, double reH, double alphawl, double betapL, StrakeTypes strakeType, double lepp)
        {
            // Uses the same position rule as variant A. Outside that region it returns a
            // zero-thickness attribute.
            if ((x / m_ruleLength) >= 0.7 && z <= 0.5)
                return CalcSlammingStrength(x, compartmentId, b, reH, strakeType, sectionId, lepp, z);
            else
                return new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");

        }
        #endregion

        #region BottomSlammingThicknessD
        private DataAttribute<double> BottomSlammingThicknessD(double x, double z, int sectionId, List<int> compartmentId, double b, double reH, double alphawl, double betapL, StrakeTypes strakeType, double lepp)
        {
            // The bottom-slamming test runs first, so side-shell strength is used only at 0.9 L or
            // more when z is above 0.5. For example, L = 200 with x = 185 gives 0.925, so z = 3
            // takes the side-shell path.
            if ((x / m_ruleLength) >= 0.7 && z <= 0.5)
                return CalcSlammingStrength(x, compartmentId, b, reH, strakeType, sectionId, lepp, z);
            else if ((x / m_ruleLength) >= 0.9)
                return CalcSideShellStrength(x, z, sectionId, b, reH, alphawl, betapL, strakeType, lepp);
            else
                return new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");

        }
        #endregion

        #region BottomSlammingThicknessE
        private DataAttribute<double> BottomSlammingThicknessE(double x, double z, int sectionId, List<int> compartmentId, double b, double reH, double alphawl, double betapL, StrakeTypes strakeType, double lepp)
        {
            // Uses the same bottom-slamming region as variant A.
            if ((x / m_ruleLength) >= 0.7 && z <= 0.5)
                return CalcSlammingStrength(x, compartmentId, b, reH, strakeType, sectionId, lepp, z);
            else
                return new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");
        }
        #endregion

        #region BottomSlammingThicknessF
        private DataAttribute<double> BottomSlammingThicknessF(double x, double z, int sectionId, List<int> compartmentId, double b, double reH, double alphawl, double betapL, StrakeTypes strakeType, double lepp)
        {
            // Uses the same bottom-slamming region as variant A.
            if ((x / m_ruleLength) >= 0.7 && z <= 0.5)
                return CalcSlammingStrength(x, compartmentId, b, reH, strakeType, sectionId, lepp, z);
            else
                return new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");
        }
        #endregion

        #region BottomSlammingThicknessG
        private DataAttribute<double> BottomSlammingThicknessG(double x, double z, int sectionId, List<int> compartmentId, double b, double reH, double alphawl, double betapL, StrakeTypes strakeType, double lepp)
        {
            // Checks side-shell strength only, from 0.9 of the rule length forward at any height.
            // Otherwise it returns zero.
            if ((x / m_ruleLength) >= 0.9)
                return CalcSideShellStrength(x, z, sectionId, b, reH, alphawl, betapL, strakeType, lepp);
            else
                return new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");
        }
        #endregion
    }
}
