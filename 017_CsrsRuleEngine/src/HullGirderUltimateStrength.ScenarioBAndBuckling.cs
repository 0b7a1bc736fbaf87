/*
 * Computes the Scenario B summary of hull girder ultimate strength and builds strain-indexed
 * buckling stress tables for ordinary stiffeners. CalcScenarioB takes the Scenario B wave hogging
 * moment and the still-water moment interpolated at the neutral axis height, and combines them
 * with fixed partial safety factors. It divides the lowest moment of the moment-curvature results
 * by the resistance factor, and sets MU, MU_R and curvature only when those results already exist.
 * StressStrainforStiffenerByBucklingMode steps the relative strain from 0 to 6 and stores the
 * stresses of four buckling modes at each step. Web_Buckling_Flat_CR4 supplies the flat-bar web
 * stress.
 */
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {
        /// <summary>
        /// Calculate Summary values for hull girder bending
        /// </summary>
        void CalcScenarioB()
        {
            try
            {
                var hullGirderBMB = m_hullGirderBM.TotalBMCollection[EnumDesignLoadScenario.ScenarioB];
                // A new item replaces any earlier Scenario B result, so values not set below keep
                // the item's defaults.
                m_ultimateResidual.ScenarioB = new UltimateScenarioItem();
                m_ultimateResidual.ScenarioB.GammaW.Value = 1.3;
                m_ultimateResidual.ScenarioB.GammaS.Value = 1;
                m_ultimateResidual.ScenarioB.GammaM.Value = 1.1;
                if (sm_minimumStillWaterLinearInterpolation != null)
                {
                    m_ultimateResidual.ScenarioB.Msw_U.Value = sm_minimumStillWaterLinearInterpolation.Calculate(m_sectionModel.YNA.Value);
                }
                m_ultimateResidual.ScenarioB.Mwv_hog.Value = hullGirderBMB.MWaveHogging.Value;
                // Msw_U must be set before this call; it stays at its default when no interpolator
                // exists.
                m_ultimateResidual.ScenarioB.Ms.Value = RuleUtility.DesignBendingMoment(m_ultimateResidual.ScenarioB.GammaS.Value, m_ultimateResidual.ScenarioB.GammaW.Value, m_ultimateResidual.ScenarioB.Msw_U.Value, m_ultimateResidual.ScenarioB.Mwv_hog.Value);
                m_ultimateResidual.ScenarioB.GammaDB.Value = RuleUtility.GammaDB(false, m_principleParticulars.PrincipleProperties.IsWetDeckVessel);
                m_ultimateResidual.ScenarioB.GammaR.Value = RuleUtility.GammaR(m_ultimateResidual.ScenarioB.GammaM.Value, m_ultimateResidual.ScenarioB.GammaDB.Value);

                if (m_ultimateResidual.UltimateMomentByCurvature != null && m_ultimateResidual.UltimateMomentByCurvature.Count > 0)
                {
                    // The smallest moment is taken as MU; for example, a minimum of -6000 with
                    // GammaR 1.2 gives MU_R -5000.
                    m_ultimateResidual.ScenarioB.MU.Value = m_ultimateResidual.UltimateMomentByCurvature.Values.Min();
                    m_ultimateResidual.ScenarioB.MU_R.Value = m_ultimateResidual.UltimateMomentByCurvature.Values.Min() / m_ultimateResidual.ScenarioB.GammaR.Value;

                    // Aggregate keeps the entry with the lower moment, taking the later one on
                    // ties, so Curvature is the key that belongs to MU.
                    m_ultimateResidual.ScenarioB.Curvature.Value = m_ultimateResidual.UltimateMomentByCurvature.Aggregate((l, r) => l.Value < r.Value ? l : r).Key;
                }

                CsrsLogger.SaveResultsInformation("Loading Scenario : Scenario : B");
                CsrsLogger.SaveResultsInformation(string.Format("GammaS :{0}, GammaM: {1}, GammaW: {2}, ", m_ultimateResidual.ScenarioB.GammaS.Value, m_ultimateResidual.ScenarioB.GammaM.Value, m_ultimateResidual.ScenarioB.GammaW.Value));
                CsrsLogger.SaveResultsInformation(string.Format("Msw-U :{0}, Mwv-h: {1}, Ms: {2}, gammaDB: {3}, gammaR: {4}", m_ultimateResidual.ScenarioB.Msw_U.Value, m_ultimateResidual.ScenarioB.Mwv_hog.Value, m_ultimateResidual.ScenarioB.Ms.Value, m_ultimateResidual.ScenarioB.GammaDB.Value, m_ultimateResidual.ScenarioB.GammaR.Value));
                CsrsLogger.SaveResultsInformation("MU : " + m_ultimateResidual.ScenarioB.MU.Value.ToString() + " , curvature at ultimate moment, χ : " + m_ultimateResidual.ScenarioB.Curvature.Value.ToString() + " , MU /R : " + m_ultimateResidual.ScenarioB.MU_R.Value.ToString());
            }
            catch (Exception ex)
            {
                // An exception skips the remaining steps and is only logged, so ScenarioB may be
                // left partly filled.
                CsrsLogger.SaveLogInformation("Summary Tab - Scenario B calculation error", ex, EnumCategory.APPLICATION, EnumPriority.HIGH);
            }
        }

        void StressStrainforStiffenerByBucklingMode(OrdStiffElementModel stiffElementModel)
        {
            // The table is rebuilt on every call. Each key is a relative strain, and each value
            // holds CR1, CR2, CR3 and CR4 in that order.
            stiffElementModel.SigmaCR1 = new Dictionary<double, List<double>>();
            double StrainOnPlateStart = 0.0;

            var stiffenerProfile = StiffenerProfileType.None;
            // The profile comes from the section stiffener whose Identifier equals Zone, then from
            // the library entry with its PropName. If a lookup fails, the type stays None and the
            // flanged-web branch is used.
            var stiffener = m_sectionModel.Stiffeners.FirstOrDefault(e => e.Identifier == stiffElementModel.Zone);
            if (m_projectLibrary != null && stiffener != null)
            {
                StiffenersModel stiffenerProps = m_projectLibrary.Stiffeners.FirstOrDefault(e => e.StiffenerID == stiffener.PropName);
                if (stiffenerProps != null)
                    stiffenerProfile = stiffenerProps.ProfileType.GetEnumValue();
            }
            else
            {
                CsrsLogger.SaveResultsInformation("HG Ultimate - Stiffener resource missing", EnumCategory.APPLICATION, EnumPriority.MEDIUM);
            }
            // There are 121 steps, giving strains 0.00, 0.05, … 6.00.
            for (int i = 0; i <= 120; i++)
            {
                double SigmaCR3 = 0.0;
                double SigmaCR4 = 0.0;


                double phi = RuleBeamAlgo.Phi(StrainOnPlateStart);
                // The plate spacing is divided by 1000 before it is passed to BetaRatio.
                double ratioA = stiffElementModel.PlatePressureSpacing.Value / 1000.0;
                double beta = RuleBeamAlgo.BetaRatio(ratioA, stiffElementModel.LoadedPlateThickness.Value, StrainOnPlateStart, stiffElementModel.YoungsModulus.Value, m_YoungsModE);
                double ratioCR1 = RuleUtility.ConvertToPreferredUnit(BeamColumn_Buckling_CR1(stiffElementModel, StrainOnPlateStart, beta, phi), "Beam Column buckling_ CR1");
                double ratioCR2 = RuleUtility.ConvertToPreferredUnit(Torsional_Buckling_CR2(stiffElementModel, StrainOnPlateStart, beta, phi, stiffenerProfile), "Torsional_Buckling_CR2");
                // Only one web mode is computed, and the other stays 0 in the stored list; a flat
                // bar, for example, stores CR3 as 0.
                if (stiffenerProfile == StiffenerProfileType.FLAT)
                    SigmaCR4 = RuleUtility.ConvertToPreferredUnit(Web_Buckling_Flat_CR4(stiffElementModel, StrainOnPlateStart, beta, phi), "Web_Buckling_Flat_CR4");
                else
                    SigmaCR3 = RuleUtility.ConvertToPreferredUnit(Web_Buckling_Flanged_CR3(stiffElementModel, StrainOnPlateStart, beta, phi), "Web_Buckling_Flanged_CR3");

                CsrsLogger.SaveResultsInformation(string.Format("Buckling Mode Sigma CR1:{0}, CR2: {1}, CR3: {2}, CR4: {3}, Relative Strain: {4} ", ratioCR1, ratioCR2, SigmaCR3, SigmaCR4, StrainOnPlateStart));
                if (!stiffElementModel.SigmaCR1.ContainsKey(StrainOnPlateStart))
                {
                    stiffElementModel.SigmaCR1.Add(StrainOnPlateStart, new List<double>() { ratioCR1, ratioCR2, SigmaCR3, SigmaCR4 });
                }

                // Rounding to two decimals keeps repeated additions from drifting, so keys stay
                // exact values such as 0.15 for the ContainsKey check.
                StrainOnPlateStart = Math.Round(StrainOnPlateStart + 0.05, 2);
            }
        }

        /// <summary>
        /// Web buckling of flat profile under axial compression or in-plane bending For flat bar stiffeners 
        /// </summary>
        private double Web_Buckling_Flat_CR4(OrdStiffElementModel stiffElementModel, double relativeStrain, double betaE, double phi)
        {
            // The column stress, built from the effective-width ratio and Young's modulus, is the
            // last argument to ProfileSigma.
            double sigmaColumn = RuleBeamAlgo.SigmaColumn(betaE, stiffElementModel.YoungsModulus.Value);

            double sigmaE = RuleBeamAlgo.SigmaE(stiffElementModel.NetWebThickness.Value, stiffElementModel.WebHeight.Value);

            double sigmaCP = RuleBeamAlgo.SigmaCP(sigmaE, relativeStrain, stiffElementModel.StiffenerGrade.Value);

            CsrsLogger.SaveResultsInformation(string.Format("Stress web buckling of flat profile Sigma CP: {0}, Sigma E4: {1}, Sigma C4: {2}", sigmaColumn, sigmaE, sigmaCP));

            // AlphaP and BetaP are divided by 100, so a stored 50 enters as 0.5.
            double sigma4Plus = RuleBeamAlgo.ProfileSigma(phi, stiffElementModel.AlphaP.Value / 100, stiffElementModel.BetaP.Value / 100, sigmaCP, sigmaColumn);

            return sigma4Plus;
        }
    }
}
