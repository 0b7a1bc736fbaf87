/*
 * Works out net corrugation flange thicknesses from section modulus demands for a longitudinal
 * corrugated bulkhead, handing each target modulus to the m_eyeshotKernel analytical solver. The
 * flange case iterates: it evaluates the flange's section modulus at a trial thickness, asks the
 * solver for the matching thickness, and averages the two until they agree, then writes Zcg_c and
 * Tn_z to flowParams and the flange. The upper-portion case makes one solver call, only when the
 * first segment lies above two thirds of the corrugation length. Both read m_currentLCB and
 * flowParams, which must already be filled, and add calculation notes only when
 * Composite.IntermediateCalc is set.
 */
using Csrs.DataModel.Entities;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Linq;
using Csrs.Modeler;

namespace Csrs.RuleEngine
{
    public partial class LCBLocalScantling
    {
        /// <summary>
        /// Starts from flange.NetThickness as the first solver result and flowParams.NetThickness
        /// as the first trial thickness tn, and returns the thickness reached when the loop stops.
        /// </summary>
        private double CalculateThicknessBasedOnSM(LCBFlangeParameters flange)
        {
            double thickness = flange.NetThickness.Measure;

            double calculatedSectionModulus = 0;
            double calculatedCGFromEndOfFlange = 0;

            double tn = flowParams.NetThickness.Measure;

            NDataAttribute<double> Zcg_c = new NDataAttribute<double>(0, "cm3");

            // Maximum net section modulus plus half the corrugation depth, e.g. 2000 + 600 / 2 =
            // 2300; passed unchanged to every solver call in both methods.
            double smForDoubleBottomPortion = m_currentLCB.MaximumNetSectionModulus.Measure + m_currentLCB.CorrugationDepth.Measure.Value / 2;

            Logger.Log($"\r\nCalculation for thickness based on section modulus starts (Flow 5)");

            Zcg_c = CalculateSectionModulus(flange, thickness);

            // The larger of the lower and middle end moduli, read back from the flange after
            // CalculateSectionModulus ran at this thickness, is the solver's target.
            calculatedSectionModulus = Math.Max(flange.LowerEndSection.SectionModulus.Measure, flange.MiddleEndSection.SectionModulus.Measure);

            // The CG-from-end argument stays 0 on every call in this method.
            thickness = m_eyeshotKernel.CalculateThicknessByAnalyticalMethod(m_currentLCB.BYCorrugationSectionMaximumNSMZ.Measure.Value, m_currentLCB.TZCorrugationSectionMaximumNSMZ.Measure.Value, m_currentLCB.TYCorrugationSectionMaximumNSMZ.Measure.Value, m_currentLCB.SZCorrugationSectionMaximumNSMZ.Measure.Value, flange.NetThickness.Measure, smForDoubleBottomPortion, calculatedCGFromEndOfFlange, calculatedSectionModulus);

            Logger.Log($"\r\nTn : {tn}, Zcg_c : {calculatedSectionModulus}," +
                $" Tn_z using eyeshot : {thickness} ");

            int count = 0;
            // Stops once the solver thickness and the trial thickness differ by no more than 0.01.
            while (Math.Abs(thickness - tn) > 0.01)
            {
                count++;
                // Moves tn halfway toward the solver result, e.g. tn 10 and thickness 12 give tn
                // 11.
                tn = (thickness + tn) / 2;

                Zcg_c = CalculateSectionModulus(flange, tn);

                calculatedSectionModulus = Math.Max(flange.LowerEndSection.SectionModulus.Measure, flange.MiddleEndSection.SectionModulus.Measure);

                thickness = m_eyeshotKernel.CalculateThicknessByAnalyticalMethod(m_currentLCB.BYCorrugationSectionMaximumNSMZ.Measure.Value, m_currentLCB.TZCorrugationSectionMaximumNSMZ.Measure.Value, m_currentLCB.TYCorrugationSectionMaximumNSMZ.Measure.Value, m_currentLCB.SZCorrugationSectionMaximumNSMZ.Measure.Value, flange.NetThickness.Measure, smForDoubleBottomPortion, calculatedCGFromEndOfFlange, calculatedSectionModulus);
                Logger.Log($"\r\nTn : {tn}, Zcg_c : {calculatedSectionModulus}," +
                $" Tn_z using eyeshot : {thickness} ");

                // After 20 passes the loop quits, so the returned thickness may still be more than
                // 0.01 away from tn.
                if (count >= 20)
                {
                    Logger.Log($"Breaking the infinite loop ", EnumCategory.Warning, EnumPriority.Normal);
                    break;
                }
            }

            Zcg_c.SetVerificationProperty("Maximum net section modulus, Zcg-c");
            flowParams.AddOrUpdateProperty(Zcg_c);
            // flowParams.Zcg_c gets the max of the lower and middle end moduli from the last pass,
            // not the attribute returned by CalculateSectionModulus.
            flowParams.Zcg_c.SetValue(calculatedSectionModulus);
            flowParams.Section.NetThickness.SetValue(thickness);
            flange.Tn_z.SetValue(thickness);
            if (Composite.IntermediateCalc)
            {
                flowParams.Tn_z.SetCalculationProperties(flange.FlangeBreadth, "1-3-6/10.4.4", "");
                flowParams.Tn_z.SetCalculationProperties(Csrs.Common.Converter.MeasureToString(m_currentLCB.SZCorrugationSectionMaximumNSMZ.Measure.Value, "Depth of corrugation, dcg", "mm"), "1-3-6/10.4.4", "");
                flowParams.Tn_z.SetCalculationProperties(flowParams.Zcg_c, "2-2-3/2.2.4", "");
            }
            Logger.Log($"\r\nFinal Maximum Section modulus of Flange between lower and middle end (Zcg_c) : {flowParams.Zcg_c.Measure}");
            Logger.Log($"\r\nfinal Net Thickness corresponding to max net setion modulus (Tn_z): {thickness}");
            Logger.Log($"\r\nCalculation for thickness based on section modulus end (Flow 5)");

            return thickness;
        }

        /// <summary>
        /// Returns Tn_u, which stays 0 mm when the first segment is not above the two-thirds point.
        /// </summary>
        private NDataAttribute<double> CalculateThicknessAbove23rdOfCorr(double lcg)
        {
            NDataAttribute<double> Tn_u = new NDataAttribute<double>(0, "mm");
            Tn_u.SetVerificationProperty("Required net thickness above two -third of the corrugation length based on required section modulus, tn-u");

            double smForDoubleBottomPortion = m_currentLCB.MaximumNetSectionModulus.Measure + m_currentLCB.CorrugationDepth.Measure.Value / 2;
            double calculatedSectionModulus = 0;

            // lcg is in metres and the depth is divided by 1000, e.g. lcg 9 and depth 600 give a
            // threshold of 6 + 0.6 = 6.6; indexing [0] needs at least one segment.
            if (flowParams.LCBFSSegments[0].zMinimum.Measure > (2 * lcg / 3) + flowParams.CorrugationDepth.Measure / 1000)
            {
                // Max throws InvalidOperationException on an empty load set.
                flowParams.Zcg_u.SetValue(flowParams.BottomIntermediateLoadSet.Max((LCBIntermLoadSet p) => p.MinimumNetSectionModulus.Measure));

                // The cast throws InvalidCastException if BHDEntity is another type.
                calculatedSectionModulus = ((LSLongCorrBHD)flowParams.BHDEntity).EffectiveResistingSectionModulus.Measure;

                // CG offset is the corrugation depth minus the resisting section modulus value.
                double calculatedCGFromEndOfFlange = m_currentLCB.CorrugationDepth.Measure.Value - calculatedSectionModulus;

                // Unlike the flange case, the solver target here is Zcg_u.
                Tn_u.SetValue(m_eyeshotKernel.CalculateThicknessByAnalyticalMethod(m_currentLCB.BYCorrugationSectionMaximumNSMZ.Measure.Value, m_currentLCB.TZCorrugationSectionMaximumNSMZ.Measure.Value, m_currentLCB.TYCorrugationSectionMaximumNSMZ.Measure.Value, m_currentLCB.SZCorrugationSectionMaximumNSMZ.Measure.Value, flowParams.NetThickness.Measure, smForDoubleBottomPortion, calculatedCGFromEndOfFlange, flowParams.Zcg_u.Measure));
            }

            // Notes are added even when Tn_u was not computed, so they can show the inputs behind
            // a zero result.
            if (Composite.IntermediateCalc)
            {
                Tn_u.SetCalculationProperties(Csrs.Common.Converter.MeasureToString(flowParams.LCBFSSegments[0].zMinimum.Measure, "Z-coordinate of the LCP point, z", "m"), "2-2-3/2.2.4", "");
                Tn_u.SetCalculationProperties(Csrs.Common.Converter.MeasureToString(lcg, "Length of corrugation, Lcg", "m"), "2-2-3/2.2.4", "");
                Tn_u.SetCalculationProperties(flowParams.Zcg_u, "2-2-3/2.2.4", "");
            }

            Logger.Log($"\r\nThickness above 2/3rd of corrugation, Tn_u : {Tn_u}");
            Logger.Log($"\r\nSection modulus above 2/3rd of corrugation, Zcg_u : {flowParams.Zcg_u.Measure}");

            return Tn_u;
        }
    }
}
