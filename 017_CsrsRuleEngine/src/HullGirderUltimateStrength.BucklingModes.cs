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
            var hwEffectBeam = CalculateEffectiveHeightByBetaEffect((stiffElementModel.PlateBreadth.Value) / 1000d, betaE);
            var betaW = CalculateEquation1((stiffElementModel.HWEff ?? 0),
                (stiffElementModel.WebThickness.Value), relativeStrain, (stiffElementModel.YieldStrength ?? 0),
                m_YoungsModE);
            // The effective web height is capped at the element's HWEff, so the beta W result can
            // only reduce it.
            var hweEff = Math.Min(betaW, (stiffElementModel.HWEff ?? 0));

            LogMessage($"Stress web buckling of flanged profile be: {hwEffectBeam}, beta W: {betaW}, Hwe: {hweEff}", EnumCategory.General, EnumPriority.Low);

            return CalculateEquation3(phi, hwEffectBeam, (stiffElementModel.PlateThickness ?? 0), (stiffElementModel.PlateYieldStrength ?? 0),
                hweEff, (stiffElementModel.WebThickness.Value), (stiffElementModel.WebHeightNet ?? 0), (stiffElementModel.FlangeThickness.Value), (stiffElementModel.YieldStrength ?? 0), (stiffElementModel.HWEff ?? 0), (stiffElementModel.PlateBreadth.Value) / 1000d);
        }

        /// <summary>
        /// Section 10.16.4.3.4
        /// </summary>
        /// <param name="stiffElementModel"></param>
        /// <param name="relativeStrain"></param>
        /// <returns></returns>
        private double Torsional_Buckling_CR2(OrdStiffElementModel stiffElementModel, double relativeStrain, double betaE, double phi, StiffenerProfileType profileType)
        {
            var wep = CalculateWebWidthAndFlangeProjectionByProfileType(profileType, stiffElementModel.HWEff ?? 0, stiffElementModel.FlangeThickness.Value);
            var ltw = CalcLTWByProfileType(profileType, stiffElementModel.HWEff ?? 0, stiffElementModel.WebThickness.Value, stiffElementModel.FlangeThickness.Value, stiffElementModel.FlangeWidth ?? 0, stiffElementModel.FlangeThickness2 ?? 0, wep);
            var le = CalcLEByProfileType(profileType, stiffElementModel.HWEff ?? 0, stiffElementModel.WebThickness.Value, stiffElementModel.FlangeThickness.Value, wep, stiffElementModel.WebHeightNet ?? 0, stiffElementModel.FlangeWidth ?? 0, stiffElementModel.FlangeThickness2 ?? 0);
            // SpanLength is scaled by 1000 to match the millimetre section dimensions.
            var efc = CalculateEquation40((stiffElementModel.SpanLength ?? 0) * 1000d, le, stiffElementModel.PlateBreadth.Value, stiffElementModel.PlateThickness ?? 0, stiffElementModel.FlangeThickness.Value, stiffElementModel.WebThickness.Value, wep);
            var it = CalculateEquation41ByProfileType(profileType, stiffElementModel.HWEff ?? 0, stiffElementModel.WebThickness.Value, stiffElementModel.FlangeThickness.Value, wep, stiffElementModel.WebHeightNet ?? 0);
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
            double betaEff = CalculateEffectiveHeightByBetaEffect((stiffElementModel.PlateBreadth.Value) / 1000d, betaE);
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

            var hwEffectBeam = CalculateEffectiveWidthBe1((stiffElementModel.PlateBreadth.Value) / 1000d, betaE);
            double sigmaE1, AE_n50, ApEI_n50, RehB;
            // With no effective width or no plate thickness, the stiffener lookup is skipped. lpe
            // and lse stay 0 and the element's existing moment of inertia is used.
            if (hwEffectBeam > 0 && (stiffElementModel.PlateThickness ?? 0) > 0)
            {
                List<double> BucklingLengthValues = new List<double>(4);
                // An id of 0 means no attached strake was found. This is only logged, and the
                // search below then falls back to the first strake whose Strake value is greater
                // than 0.
                int attachedSubStrakeId = m_queryAPI.FetchAttachedSubStrakeId(m_sectionModel.Cid, Convert.ToInt32(stiffElementModel.StiffenerId.Value));

                if (attachedSubStrakeId == 0)
                {
                    LogMessage("Model Error - No Attached strake for Stiffener ID: " + (stiffElementModel.StiffenerId.Value), EnumCategory.Error, EnumPriority.Medium);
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

                SigmaCR5 = CalculateEquation9(CalculateEquation3(phi, hwEffectBeam, (stiffenedPlateElement.PlateThickness ?? 0), TetaCRairy, betaE) * (stiffenedPlateElement.YieldStrength ?? 0), "HG Ultimate -CR5");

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
            #region Rule equations (IACS CSR Pt 1 Ch 5 App 1, 2.3 load-end shortening curves)

        // Edge function Phi of the relative strain epsilon (CSR Pt 1 Ch 5 App 1, 2.3.2).
        private double CalculateEquation28(double relativeStrain)
        {
            return relativeStrain < -1 ? -1 : (relativeStrain > 1 ? 1 : relativeStrain);
        }

        // Plate slenderness betaE = 10^3 s / tp sqrt(epsilon ReHp / E), s in m (CSR Pt 1 Ch 5 App 1, 2.3.3).
        private double CalculateEquation26(double plateBreadth, double plateYieldStrength, double relativeStrain, double plateThickness, double youngsModulus)
        {
            return 1000d * plateBreadth / plateThickness * Math.Sqrt(Math.Abs(relativeStrain) * plateYieldStrength / youngsModulus);
        }

        // Effective width bE = (2.25 / betaE - 1.25 / betaE^2) s for betaE > 1.25, else s (CSR Pt 1 Ch 5 App 1, 2.3.3).
        private double CalculateEffectiveHeightByBetaEffect(double plateBreadth, double betaE)
        {
            return betaE > 1.25 ? (2.25 / betaE - 1.25 / (betaE * betaE)) * plateBreadth : plateBreadth;
        }

        // Effective width bE1 = s / betaE for betaE > 1.0, else s (CSR Pt 1 Ch 5 App 1, 2.3.3).
        private double CalculateEffectiveWidthBe1(double plateBreadth, double betaE)
        {
            return betaE > 1.0 ? plateBreadth / betaE : plateBreadth;
        }

        // Effective plate area ApE = 10 bE tp in cm2, bE in m, tp in mm (CSR Pt 1 Ch 5 App 1, 2.3.3).
        private double CalculateApEByBetaEffect(double effectiveBreadth, double plateThickness)
        {
            return 10d * effectiveBreadth * plateThickness;
        }

        // Effective plate area ApE1 = 10 bE1 tp in cm2 (CSR Pt 1 Ch 5 App 1, 2.3.3).
        private double CalculateEquation12(double effectiveBreadthBe1, double plateThickness)
        {
            return 10d * effectiveBreadthBe1 * plateThickness;
        }

        // Euler column buckling stress sigmaE1 = pi^2 E IE / (AE l^2) 10^-4, IE in cm4, AE in cm2, l in m (CSR Pt 1 Ch 5 App 1, 2.3.3).
        private double CalculateEquation10(double youngsModulus, double momentOfInertia, double effectiveArea, double spanLength)
        {
            return Math.PI * Math.PI * youngsModulus * momentOfInertia / (effectiveArea * spanLength * spanLength) * 1E-4;
        }

        // Equivalent yield stress ReHB = (ApE1 lpE ReHp + As lsE ReHs) / (ApE1 lpE + As lsE) (CSR Pt 1 Ch 5 App 1, 2.3.3).
        private double CalculateEquation11(double plateYieldStrength, double plateArea, double plateLever, double stiffenerYieldStrength, double stiffenerArea, double stiffenerLever)
        {
            double weight = plateArea * plateLever + stiffenerArea * stiffenerLever;
            // With no levers (stiffener data not found) both materials count by area alone.
            return weight > 0 ? (plateArea * plateLever * plateYieldStrength + stiffenerArea * stiffenerLever * stiffenerYieldStrength) / weight
                : (plateArea * plateYieldStrength + stiffenerArea * stiffenerYieldStrength) / (plateArea + stiffenerArea);
        }

        // Lever lpE / lsE: distance from the centroid of the effective stiffener to the plate bottom / stiffener top point the stiffener library returns in lpe_lse (CSR Pt 1 Ch 5 App 1, 2.3.3).
        private double CalculateRehB(double neutralAxisY, double neutralAxisZ, double pointY, double pointZ)
        {
            return Math.Sqrt(Math.Pow(pointY - neutralAxisY, 2) + Math.Pow(pointZ - neutralAxisZ, 2));
        }

        // Critical stress sigmaC = sigmaE / epsilon for sigmaE <= ReH epsilon / 2, else ReH (1 - ReH epsilon / (4 sigmaE)) (CSR Pt 1 Ch 5 App 1, 2.3.3, 2.3.4).
        private double CalculateEquation6(double sigmaE, double relativeStrain, double yieldStrength)
        {
            if (relativeStrain <= 0)
                return yieldStrength;
            return sigmaE <= yieldStrength * relativeStrain / 2 ? sigmaE / relativeStrain : yieldStrength * (1 - yieldStrength * relativeStrain / (4 * sigmaE));
        }

        // sigmaC2 of torsional buckling, the same curve on sigmaE2 = sigmaET (CSR Pt 1 Ch 5 App 1, 2.3.4).
        private double CalculateEquation42(double relativeStrain, double stiffenerYieldStrength, double sigmaET)
        {
            return CalculateEquation6(sigmaET, relativeStrain, stiffenerYieldStrength);
        }

        // Beam column buckling sigmaCR1 = Phi sigmaC1 (As + ApE) / (As + Ap) (CSR Pt 1 Ch 5 App 1, 2.3.3).
        private double CalculateEquation5(double phi, double sigmaC1, double stiffenerArea, double plateArea, double effectivePlateArea)
        {
            return phi * sigmaC1 * (stiffenerArea + effectivePlateArea) / (stiffenerArea + plateArea);
        }

        // Plate critical stress sigmaCP = (2.25 / betaE - 1.25 / betaE^2) ReHp for betaE > 1.25, else ReHp (CSR Pt 1 Ch 5 App 1, 2.3.4).
        private double CalculateEquation43(double betaE, double plateYieldStrength)
        {
            return betaE > 1.25 ? (2.25 / betaE - 1.25 / (betaE * betaE)) * plateYieldStrength : plateYieldStrength;
        }

        // Torsional buckling sigmaCR2 = Phi (As sigmaC2 + Ap sigmaCP) / (As + Ap) (CSR Pt 1 Ch 5 App 1, 2.3.4).
        private double CalculateEquation2(double phi, double sigmaC2, double sigmaCP, double stiffenerArea, double plateArea)
        {
            return phi * (stiffenerArea * sigmaC2 + plateArea * sigmaCP) / (stiffenerArea + plateArea);
        }

        // Elastic torsional buckling stress sigmaET = E / Ip (epsilon pi^2 Iw 10^2 / l^2 + 0.385 It), Ip, It in cm4, Iw in cm6, l in mm (CSR Pt 1 Ch 8 Sec 5, torsional buckling).
        private double CalculateEquation4(double youngsModulus, double polarMoment, double degreeOfFixation, double sectorialMoment, double torsionalMoment, double spanLength)
        {
            return youngsModulus / polarMoment * (degreeOfFixation * Math.PI * Math.PI * sectorialMoment * 100d / (spanLength * spanLength) + 0.385 * torsionalMoment);
        }

        // Degree of fixation epsilon = 1 + (l / pi)^2 10^-3 / sqrt(Iw (0.75 s / tp^3 + (ef - 0.5 tf) / tw^3)), l, s, t, ef in mm, Iw in cm6 (CSR Pt 1 Ch 8 Sec 5, torsional buckling).
        private double CalculateEquation40(double spanLength, double sectorialMoment, double plateBreadth, double plateThickness, double flangeThickness, double webThickness, double flangeEccentricity)
        {
            double fixation = sectorialMoment * (0.75 * plateBreadth / Math.Pow(plateThickness, 3) + (flangeEccentricity - 0.5 * flangeThickness) / Math.Pow(webThickness, 3));
            return 1 + Math.Pow(spanLength / Math.PI, 2) * 1E-3 / Math.Sqrt(fixation);
        }

        // Flat bars: no flange (CSR Pt 1 Ch 8 Sec 5, torsional buckling).
        private static bool IsFlatBar(StiffenerProfileType profileType)
        {
            return profileType == StiffenerProfileType.FLAT || profileType == StiffenerProfileType.FlatBar || profileType == StiffenerProfileType.FB
                || profileType == StiffenerProfileType.BflFlatBar || profileType == StiffenerProfileType.FlatBar_SpecSoft;
        }

        // Tee profiles (symmetric flange) as against bulb and angle profiles (CSR Pt 1 Ch 8 Sec 5, torsional buckling).
        private static bool IsTeeProfile(StiffenerProfileType profileType)
        {
            return profileType == StiffenerProfileType.BTEE || profileType == StiffenerProfileType.UTEE || profileType == StiffenerProfileType.NTEE
                || profileType == StiffenerProfileType.T || profileType == StiffenerProfileType.T_SYMMETRIC || profileType == StiffenerProfileType.TBar
                || profileType == StiffenerProfileType.GirderTSect;
        }

        // Distance ef from the attached plate to the flange centre: hw for flat bars, hw + tf / 2 otherwise, in mm (CSR Pt 1 Ch 8 Sec 5).
        private double CalculateWebWidthAndFlangeProjectionByProfileType(StiffenerProfileType profileType, double webHeight, double flangeThickness)
        {
            return IsFlatBar(profileType) ? webHeight : webHeight + flangeThickness / 2;
        }

        // Polar moment Ip = hw^3 tw / 3 10^-4 (flat bar) or (hw^3 tw / 3 + ef^2 bf tf) 10^-4, in cm4 (CSR Pt 1 Ch 8 Sec 5).
        private double CalcLTWByProfileType(StiffenerProfileType profileType, double webHeight, double webThickness, double flangeThickness, double flangeWidth, double flangeThickness2, double flangeEccentricity)
        {
            double web = Math.Pow(webHeight, 3) * webThickness / 3;
            return (IsFlatBar(profileType) ? web : web + flangeEccentricity * flangeEccentricity * flangeWidth * flangeThickness) * 1E-4;
        }

        // Sectorial moment Iw in cm6: flat bar hw^3 tw^3 / 36, tee bf^3 tf ef^2 / 12, bulb and angle Af ef^2 bf^2 (Af^2 + 2.6 Af Aw) / (12 (Af + Aw)^2), times 10^-6 (CSR Pt 1 Ch 8 Sec 5).
        private double CalcLEByProfileType(StiffenerProfileType profileType, double webHeight, double webThickness, double flangeThickness, double flangeEccentricity, double webHeightNet, double flangeWidth, double flangeThickness2)
        {
            if (IsFlatBar(profileType))
                return Math.Pow(webHeight, 3) * Math.Pow(webThickness, 3) / 36 * 1E-6;
            if (IsTeeProfile(profileType))
                return Math.Pow(flangeWidth, 3) * flangeThickness * flangeEccentricity * flangeEccentricity / 12 * 1E-6;
            double flangeArea = flangeWidth * flangeThickness;
            double webArea = webHeightNet * webThickness;
            return flangeArea * flangeEccentricity * flangeEccentricity * flangeWidth * flangeWidth / (12 * Math.Pow(flangeArea + webArea, 2))
                * (flangeArea * flangeArea + 2.6 * flangeArea * webArea) * 1E-6;
        }

        // St. Venant torsion It in cm4: flat bar hw tw^3 / 3 (1 - 0.63 tw / hw), flanged (ef tw^3 / 3 + bf tf^3 / 3 (1 - 0.63 tf / bf)), times 10^-4 (CSR Pt 1 Ch 8 Sec 5).
        private double CalculateEquation41ByProfileType(StiffenerProfileType profileType, double webHeight, double webThickness, double flangeThickness, double flangeEccentricity, double flangeBreadth)
        {
            if (IsFlatBar(profileType) || flangeBreadth <= 0)
                return webHeight * Math.Pow(webThickness, 3) / 3 * (1 - 0.63 * webThickness / webHeight) * 1E-4;
            return (flangeEccentricity * Math.Pow(webThickness, 3) / 3 + flangeBreadth * Math.Pow(flangeThickness, 3) / 3 * (1 - 0.63 * flangeThickness / flangeBreadth)) * 1E-4;
        }

        // Effective web height hwe = (2.25 / betaW - 1.25 / betaW^2) hw for betaW >= 1.25, else hw, with betaW = hw / tw sqrt(epsilon ReHs / E) (CSR Pt 1 Ch 5 App 1, 2.3.5).
        private double CalculateEquation1(double webHeight, double webThickness, double relativeStrain, double stiffenerYieldStrength, double youngsModulus)
        {
            double betaW = webHeight / webThickness * Math.Sqrt(Math.Abs(relativeStrain) * stiffenerYieldStrength / youngsModulus);
            return betaW >= 1.25 ? (2.25 / betaW - 1.25 / (betaW * betaW)) * webHeight : webHeight;
        }

        // Web local buckling sigmaCR3 = Phi (10^3 bE tp ReHp + (hwe tw + bf tf) ReHs) / (10^3 s tp + hw tw + bf tf), bE and s in m (CSR Pt 1 Ch 5 App 1, 2.3.5).
        private double CalculateEquation3(double phi, double effectiveBreadth, double plateThickness, double plateYieldStrength, double effectiveWebHeight, double webThickness,
            double flangeBreadth, double flangeThickness, double stiffenerYieldStrength, double webHeight, double plateBreadth)
        {
            return phi * (1000d * effectiveBreadth * plateThickness * plateYieldStrength + (effectiveWebHeight * webThickness + flangeBreadth * flangeThickness) * stiffenerYieldStrength)
                / (1000d * plateBreadth * plateThickness + webHeight * webThickness + flangeBreadth * flangeThickness);
        }

        // Plate buckling sigmaCR5 / ReHp = Phi min(1, s / l (2.25 / betaE - 1.25 / betaE^2) + 0.1 (1 - s / l) (1 + 1 / betaE^2)^2) (CSR Pt 1 Ch 5 App 1, 2.3.7); the caller multiplies by ReHp.
        private double CalculateEquation3(double phi, double plateLength, double plateThickness, double plateBreadth, double betaE)
        {
            double ratio = plateLength > 0 ? plateBreadth / plateLength : 1;
            double buckling = ratio * (2.25 / betaE - 1.25 / (betaE * betaE)) + 0.1 * (1 - ratio) * Math.Pow(1 + 1 / (betaE * betaE), 2);
            return phi * (betaE > 1.25 ? Math.Min(1, buckling) : 1);
        }

        // A critical stress kept in N/mm2, the unit the curves use (label for the log).
        private double CalculateEquation9(double criticalStress, string label)
        {
            LogMessage($"{label}: {criticalStress}", EnumCategory.General, EnumPriority.Low);
            return criticalStress;
        }

        #endregion
    }
}
