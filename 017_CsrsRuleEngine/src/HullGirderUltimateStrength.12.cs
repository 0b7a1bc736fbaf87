using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Provides methods to calculate hull girder ultimate strength.
    /// </summary>
    public partial class HullGirderUltimateStrength
    {
        #region Section 10.16.4

        /// <summary>
        /// Section 10.16.4.3.5
        /// </summary>
        /// <param name="stiffElementModel"></param>
        /// <param name="relativeStrain"></param>
        /// <param name="betaE"></param>
        /// <returns></returns>
        private double Web_Buckling_Flanged_CR3(OrdStiffElementModel stiffElementModel, double relativeStrain, double betaE, double phi)
        {
            // PlateBreadth is converted from millimetres to metres before the effective breadth is
            // worked out. The same conversion is passed again as the last argument of equation 3.
            var hwEffectBeam = CalculateEffectiveHeightByBetaEffect((stiffElementModel.PlateBreadth ?? 0) / 1000d, betaE);
            var betaW = CalculateEquation1((stiffElementModel.HWEff ?? 0),
                (stiffElementModel.WebThickness ?? 0), relativeStrain, (stiffElementModel.YieldStrength ?? 0),
                m_YoungsModE);
            // The effective web height is capped at the element's HWEff, so the beta W result can
            // only reduce it.
            var hweEff = Math.Min(betaW, (stiffElementModel.HWEff ?? 0));

            LogMessage($"Stress web buckling of flanged profile be: {hwEffectBeam}, beta W: {betaW}, Hwe: {hweEff}", EnumCategory.General, EnumPriority.Low);

            return CalculateEquation3(phi, hwEffectBeam, (stiffElementModel.PlateThickness ?? 0), (stiffElementModel.PlateYieldStrength ?? 0),
                hweEff, (stiffElementModel.WebThickness ?? 0), (stiffElementModel.WebHeightNet ?? 0), (stiffElementModel.FlangeThickness ?? 0), (stiffElementModel.YieldStrength ?? 0), (stiffElementModel.HWEff ?? 0), (stiffElementModel.PlateBreadth ?? 0) / 1000d);
        }

        /// <summary>
        /// Section 10.16.4.3.4
        /// </summary>
        /// <param name="stiffElementModel"></param>
        /// <param name="relativeStrain"></param>
        /// <returns></returns>
        private double Torsional_Buckling_CR2(OrdStiffElementModel stiffElementModel, double relativeStrain, double betaE, double phi, StiffenerProfileType profileType)
        {
            var wep = CalculateWebWidthAndFlangeProjectionByProfileType(profileType, stiffElementModel.HWEff ?? 0, stiffElementModel.FlangeThickness ?? 0);
            var ltw = CalcLTWByProfileType(profileType, stiffElementModel.HWEff ?? 0, stiffElementModel.WebThickness ?? 0, stiffElementModel.FlangeThickness ?? 0, stiffElementModel.FlangeWidth ?? 0, stiffElementModel.FlangeThickness2 ?? 0, wep);
            var le = CalcLEByProfileType(profileType, stiffElementModel.HWEff ?? 0, stiffElementModel.WebThickness ?? 0, stiffElementModel.FlangeThickness ?? 0, wep, stiffElementModel.WebHeightNet ?? 0, stiffElementModel.FlangeWidth ?? 0, stiffElementModel.FlangeThickness2 ?? 0);
            // SpanLength is scaled by 1000 to match the millimetre section dimensions.
            var efc = CalculateEquation40((stiffElementModel.SpanLength ?? 0) * 1000d, le, stiffElementModel.PlateBreadth ?? 0, stiffElementModel.PlateThickness ?? 0, stiffElementModel.FlangeThickness ?? 0, stiffElementModel.WebThickness ?? 0, wep);
            var it = CalculateEquation41ByProfileType(profileType, stiffElementModel.HWEff ?? 0, stiffElementModel.WebThickness ?? 0, stiffElementModel.FlangeThickness ?? 0, wep, stiffElementModel.WebHeightNet ?? 0);
            // The span is passed in millimetres here as well, matching equation 40.
            var sigmaET = CalculateEquation4(m_YoungsModE, ltw, efc, le, it, (stiffElementModel.SpanLength ?? 0) * 1000d);
            var sigmaC2 = CalculateEquation42(relativeStrain, (stiffElementModel.YieldStrength ?? 0), sigmaET);
            var sigmaCP = CalculateEquation43(betaE, (stiffElementModel.PlateYieldStrength ?? 0));

            LogMessage($"Stress torsional buckling Sigma CP: {sigmaCP}, Sigma C2: {sigmaC2}, Sigma ET: {sigmaET}, It: {it}, Degree of Fixation: {efc}, Iw: {le}, Ip: {ltw}, Ef: {wep}", EnumCategory.General, EnumPriority.Low);

            // The wasp-hole height and toe are scaled by 1/100 before they reduce the torsional
            // stress.
            return CalculateEquation2(phi, sigmaC2, sigmaCP, (stiffElementModel.WaspHoleHeight ?? 0) / 100d, (stiffElementModel.WaspHoleToe ?? 0) / 100d);
        }

        /// <summary>
        /// Section 10.16.4.3.2
        /// </summary>
        /// <param name="stiffElementModel"></param>
        /// <param name="relativeStrain"></param>
        /// <param name="betaE"></param>
        /// <param name="phi"></param>
        /// <returns></returns>
        private double BeamColumn_Buckling_CR1(OrdStiffElementModel stiffElementModel, double relativeStrain, double betaE, double phi)
        {
            // The plate breadth goes in metres. The result is the effective breadth that sets the
            // effective plate area.
            double betaEff = CalculateEffectiveHeightByBetaEffect((stiffElementModel.PlateBreadth ?? 0) / 1000d, betaE);
            double ApE_n50 = CalculateApEByBetaEffect(betaEff, (stiffElementModel.PlateThickness ?? 0));

            var sigmaC1 = CalcCriticalStressSigmaC1(stiffElementModel, relativeStrain, betaE, ApE_n50);

            LogMessage($"Stress Beam column buckling Sigma C1: {sigmaC1}, be: {betaEff}, ApE_n50: {ApE_n50}", EnumCategory.General, EnumPriority.Low);

            // The effective plate area from above is passed again, so the CR1 stress is weighted
            // by the same area used for sigma C1.
            return CalculateEquation5(phi, sigmaC1, (stiffElementModel.WaspHoleHeight ?? 0) / 100d, (stiffElementModel.WaspHoleToe ?? 0) / 100d, ApE_n50);
        }

        private double CalcCriticalStressSigmaC1(OrdStiffElementModel stiffElementModel, double relativeStrain, double betaE, double ApE_n50)
        {
            // Both stay 0 unless the stiffener statistics are found, which leaves those terms out
            // of the RehB calculation.
            var lpe = 0d;
            var lse = 0d;

            var hwEffectBeam = CalculateEffectiveWidthBe1((stiffElementModel.PlateBreadth ?? 0) / 1000d, betaE);
            double sigmaE1, AE_n50, ApEI_n50, RehB;
            // With no effective width or no plate thickness, the stiffener lookup is skipped. lpe
            // and lse stay 0 and the element's existing moment of inertia is used.
            if (hwEffectBeam > 0 && (stiffElementModel.PlateThickness ?? 0) > 0)
            {
                List<double> BucklingLengthValues = new List<double>(4);
                // An id of 0 means no attached strake was found. This is only logged, and the
                // search below then falls back to the first strake whose Strake value is greater
                // than 0.
                int attachedSubStrakeId = m_queryAPI.FetchAttachedSubStrakeId(m_sectionModel.Cid, Convert.ToInt32(stiffElementModel.StiffenerId ?? 0));

                if (attachedSubStrakeId == 0)
                {
                    LogMessage("Model Error - No Attached strake for Stiffener ID: " + (stiffElementModel.StiffenerId ?? 0), EnumCategory.Error, EnumPriority.Medium);
                }

                var attachedSubStrake1 = m_sectionModel.Strakes.FirstOrDefault(x => x.Id == attachedSubStrakeId);

                if (attachedSubStrake1 == null)
                {
                    attachedSubStrake1 = m_sectionModel.Strakes.Where(x => x.Strake > 0).FirstOrDefault();
                }

                if (attachedSubStrake1 != null)
                {
                    var stiffenerModel = m_sectionModel.Stiffeners.FirstOrDefault(x => x.Name == (stiffElementModel.StiffenerName ?? string.Empty));

                    if (stiffenerModel != null)
                    {
                        // The effective width is in metres here and is passed in millimetres.
                        var result = m_stiffenerSectionModulusInfo.GetStiffenerStats(stiffenerModel, hwEffectBeam * 1000,
                            attachedSubStrake1, (stiffElementModel.PlateThickness ?? 0), BucklingLengthValues);
                        // The stats result is used only when exactly four buckling-length values
                        // came back: entries 0–1 give lse and entries 2–3 give lpe. Otherwise both
                        // stay 0 and MomentOfInertia keeps its earlier value.
                        if (BucklingLengthValues != null && BucklingLengthValues.Count == 4 && result != null)
                        {
                            lse = CalculateRehB(result[5], result[4], BucklingLengthValues[0], BucklingLengthValues[1]);
                            lpe = CalculateRehB(result[5], result[4], BucklingLengthValues[2], BucklingLengthValues[3]);
                            // This overwrites the element's stored moment of inertia, which the
                            // sigmaE1 calculation below then reads.
                            stiffElementModel.MomentOfInertia = result[6];
                        }
                    }
                }
            }

            ApEI_n50 = CalculateEquation12(hwEffectBeam, (stiffElementModel.PlateThickness ?? 0));
            // WaspHoleHeight is scaled by 1/100 here, the same way it is in the CR1 and CR2
            // results.
            AE_n50 = ApE_n50 + (stiffElementModel.WaspHoleHeight ?? 0) / 100d;
            sigmaE1 = CalculateEquation10(m_YoungsModE, (stiffElementModel.MomentOfInertia ?? 0), AE_n50, (stiffElementModel.SpanLength ?? 0));
            RehB = CalculateEquation11((stiffElementModel.PlateYieldStrength ?? 0), ApEI_n50, lpe, (stiffElementModel.YieldStrength ?? 0), (stiffElementModel.WaspHoleHeight ?? 0) / 100d, lse);
            
            LogMessage($"lpe: {lpe}, lse: {lse}, be1: {hwEffectBeam}, ApEI_n50: {ApEI_n50}, AE_n50: {AE_n50}, sigmaE1: {sigmaE1}, RehB: {RehB}", EnumCategory.General, EnumPriority.Low);

            return CalculateEquation6(sigmaE1, relativeStrain, RehB);
        }
        #endregion

        #region 10.16.3

        /// <summary>
        /// Determines stress strain by buckling mode. [10.16.3.1]
        /// </summary>
        /// <param name="stiffenedPlateElement">The stiffened plate element.</param>
        private void StressStrainforStiffPlateByBucklingMode(StiffPlateElementModel stiffenedPlateElement)
        {
            double hwEffectBeam = 0;
            double TetaCRairy = 0;
            double relativeStrain = 0;

            // The element id is the part after the first '-' in the first BetaEWEff key. This
            // throws if BetaEWEff is empty, if the key has no '-', or if that part is not an
            // integer.
            int epID = Convert.ToInt32(stiffenedPlateElement.BetaEWEff.First().Key.ToString().Split('-').ToList()[1]);
            // SingleOrDefault throws if two EPP models share the id. If none matches, epp is null
            // and both angles stay 0 for the whole curve.
            var epp = m_sectionModel.EPPModels.SingleOrDefault(x => x.ID == epID);

            if(epp != null)
            {
                // WobbleAngle is divided by 1000 before the comparison, so both angles are on the
                // same scale. The smaller value is used as the yield term in equations 26 and 3,
                // and the larger becomes the effective breadth.
                TetaCRairy = Math.Min(epp.WobbleAngle.Value / 1000d, epp.AxialAngle.Value);
                hwEffectBeam = Math.Max(epp.AxialAngle.Value, epp.WobbleAngle.Value / 1000d);

                // Both values are stored scaled back up by 1000. They stay 0 when no EPP model
                // matches the id.
                stiffenedPlateElement.BetaEff = hwEffectBeam * 1000;
                stiffenedPlateElement.TEta = TetaCRairy * 1000;
            }

            stiffenedPlateElement.StressStrain = new Dictionary<double, double>();
            
            //Step 1: Set starting value for relative strain to 0.0
            for (int i = 0; i <= 120; i++)
            {
                double SigmaCR5 = 0, phi = 0, betaE = 0;
                phi = CalculateEquation28(relativeStrain);
                betaE = CalculateEquation26(TetaCRairy, (stiffenedPlateElement.YieldStrength ?? 0), relativeStrain, (stiffenedPlateElement.PlateThickness ?? 0), m_YoungsModE);

                SigmaCR5 = CalculateEquation9(CalculateEquation3(phi, hwEffectBeam, (stiffenedPlateElement.PlateThickness ?? 0), TetaCRairy, betaE), "HG Ultimate -CR5");

                LogMessage($"Buckling Mode Sigma CR5: {SigmaCR5}, Relative Strain: {relativeStrain}, phi: {phi}, BetaE: {betaE}  ", EnumCategory.General, EnumPriority.Low);

                // Strains are rounded, so no key should repeat. The check keeps Add from throwing,
                // and the first value for a strain is the one kept.
                if (!stiffenedPlateElement.StressStrain.ContainsKey(relativeStrain))
                    stiffenedPlateElement.StressStrain.Add(relativeStrain, SigmaCR5);

                // Rounding to two decimals after each step stops floating-point drift, so the keys
                // stay exact multiples of 0.05 and the duplicate-key check below can match them.
                relativeStrain = Math.Round(relativeStrain + 0.05, 2);
            }
        }
        #endregion
    }
}
