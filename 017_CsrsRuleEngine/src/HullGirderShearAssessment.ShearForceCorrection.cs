/*
 * Computes the section-level inputs of the hull girder shear check: a shear force correction built
 * from F3, the positive and negative Fdh values and K3, then per-stringer loads on bulkheads, then
 * the panel net thickness. The methods share state through fields, mainly m_currentSection.
 * CalcShearForceOnLBD leaves m_fwdAndAftBulkhead holding the last bulkhead list it filtered, and
 * CalcNetThicknessOfPanel later passes that list on. CalcShearForceOnLBD should therefore run
 * before the thickness step. Stringer results are written back onto the Stringer objects rather
 * than returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    public partial class HullGirderShearAssessment
    {
        /// <summary>
        /// calculating shear force correction of hull girder strength magnitude for perticular section
        /// </summary>
        /// <param name="centerTank">Center tank of ship model</param>
        /// <param name="centerLineBhd">center line bulkhead is SINGLE for section</param>
        /// <param name="density">inteded density</param>
        public void CalcShearForceCorrection(TankInformation centerTank, bool centerLineBhd, double density)
        {

            // The region is read only to feed CalculateF3 below.
            EnumCompartmentRegion region = CSRSUtility.GetSectionRegion(m_currentSection.FrameNumber.Value);
            // The design density sets both density inputs: the positive case uses 0.9 of it and
            // the negative case uses 0.6 of it. The negative case also takes the passed density
            // and the full load draft.
            double rho_L = CSRSUtility.GetCargoDetails().DesignDensity.Value;

            f3 = m_hullGirderShearAsses.CalculateF3(centerLineBhd, A1AtN50, A2AtN50, A3AtN50, region);

            m_fdhP = m_hullGirderShearAsses.Calculate_Fdhp(centerTank.BreadthX.Value, centerTank.DepthX.Value,
                 CGD.sm_seaDensity, centerTank.LengthX.Value,
                 ltkCoefficient, 0.9 * rho_L, rho_L);
            m_fdhN = m_hullGirderShearAsses.Calculate_Fdhn(centerTank.BreadthX.Value, centerTank.DepthX.Value,
                density, centerTank.LengthX.Value, ltkCoefficient, 0.6 * rho_L, rho_L, centerTank.FullLoadDraft.Value,
                                                    CGD.sm_seaDensity);
            // Fdb is the larger of the two cases. For example, FdhP = 120 and FdhN = 95 give Fdb =
            // 120.
            m_fdb = Math.Max(m_fdhP, m_fdhN);

            // Runs between the Fdb step and K3. K3 then takes exponent and m_ratioR together with
            // f3.
            FillStringerDetails(centerTank);
            k3 = m_hullGirderShearAsses.CalculateK3(centerLineBhd, exponent, f3, m_ratioR);

            // The correction depends only on k3 and Fdb, so both must be final before this call.
            m_shearForceCorrection = m_hullGirderShearAsses.Calculate_Shear_Force_Correction(k3, m_fdb);

            CSRSLogger.LogMessage(string.Format("Shear force correction : {0} \n", m_shearForceCorrection), EnumCategory.Results, EnumPriority.Medium);
            CSRSLogger.LogMessage(
                    string.Format("\t\t\t F3 : {0} \n\t\t\t FdhPos : {1} \n\t\t\tFdhNeg : {2} \n\t\t\tFdb : {3} \n\t\t\t K3 :{4} \n ", f3, m_fdhP,
                                  m_fdhN, m_fdb, k3), EnumCategory.Results, EnumPriority.Medium);
        }

        /// <summary>
        /// Calculate the shear force on the lower bottom
        /// </summary>
        /// <param name="effeDensity"></param>
        public void CalcShearForceOnLBD(double effeDensity)
        {
            // Both bulkhead sets for the current section are processed in turn. They differ only
            // in the first boolean flag passed.
            foreach (BulkheadInformationModel bhdInfo in new[] {m_nonRuleManager.GetBulkheadInformation(m_currentSection, true,false),
                                                                   m_nonRuleManager.GetBulkheadInformation(m_currentSection, false,false)})
            {
                // A missing set, or a set without a list, is skipped rather than treated as an
                // error.
                if (bhdInfo == null || bhdInfo.BHDList == null)
                    continue;

                // Only bulkheads flagged IncludeInAnalysis are kept. The field is overwritten on
                // each pass, so after the loop it holds the list from the last set whose BHDList
                // was not null. That list can be empty.
                m_fwdAndAftBulkhead = bhdInfo.BHDList.Where(p => p.IncludeInAnalysis).ToList();

                if (m_fwdAndAftBulkhead == null || m_fwdAndAftBulkhead.Count == 0)
                    continue;

                foreach (BHDInformationDHOT zoneInfo in m_fwdAndAftBulkhead)
                {
                    // Bulkheads with a null or zero stringer count contribute no stringer loads.
                    if (zoneInfo.NoOfStringer != null && zoneInfo.NoOfStringer > 0)
                    {
                        double lbdStartHeight, lbdEndHeight;

                        // Vertical corrugation reads the heights at indices 1 then 2. Any other
                        // direction swaps the indices for start and end.
                        if (zoneInfo.Direction == CorrDirectionTypes.VERTICAL_CORRUGATION)
                        {
                            lbdStartHeight = m_nonRuleManager.GetLongBtmHeight(m_currentSection, zoneInfo.Breadth, 1,true);
                            lbdEndHeight = m_nonRuleManager.GetLongBtmHeight(m_currentSection, zoneInfo.Breadth, 2,false);
                        }
                        else
                        {
                            lbdStartHeight = m_nonRuleManager.GetLongBtmHeight(m_currentSection, zoneInfo.Breadth, 2,true);
                            lbdEndHeight = m_nonRuleManager.GetLongBtmHeight(m_currentSection, zoneInfo.Breadth, 1,false);
                        }

                        // The bounds are inclusive. If HDept falls outside them, no stringer
                        // values are computed for this bulkhead.
                        if (m_currentSection.HDept.Value >= lbdStartHeight && m_currentSection.HDept.Value <= lbdEndHeight)
                        {
                            // Stringers are sorted by ascending height because CalculateQstk pairs
                            // each one with its neighbours at i-1 and i+1.
                            CalculateQstk(zoneInfo.Stringers.OrderBy(p => p.Height.Value).ToList(), effeDensity);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each stringer, finds the span to the stringer below and the span to the one above.
        /// From these it derives httk, then Pstk, Fstk and Qstk, and stores every value on the
        /// stringer.
        /// </summary>
        private void CalculateQstk(List<Stringer> stringerList, double rhoL)
        {
            CSRSLogger.LogMessage("Stringer Dependent calculaton\n", EnumCategory.Results, EnumPriority.High);
            CSRSLogger.LogMessage("StringerId   Height  Hk   Hk-1   httk   Pstk   Fstk    Qstk ", EnumCategory.Results, EnumPriority.High);
            for (int i = 0; i < stringerList.Count; i++)
            {
                double fwdStk, aftStk;

                // The lowest stringer has no neighbour below. It uses 0 as the lower height, with
                // the flag set to true.
                if (i == 0)
                {
                    fwdStk = m_hullGirderShearAsses.Calculate_Fstk(stringerList[i].Height.Value, 0, m_currentSection.HDept.Value, true);
                }
                else
                {
                    fwdStk = m_hullGirderShearAsses.Calculate_Fstk(stringerList[i].Height.Value, stringerList[i - 1].Height.Value, m_currentSection.HDept.Value, false);
                }

                // The topmost stringer has no neighbour above. It passes 0 with the flag set to
                // true, and m_hBlk joins the call.
                if (i == stringerList.Count - 1)
                {
                    aftStk = m_hullGirderShearAsses.Calculate_Fstk(0, stringerList[i].Height.Value, m_currentSection.HDept.Value, m_hBlk, true);
                }
                else
                {
                    aftStk = m_hullGirderShearAsses.Calculate_Fstk(stringerList[i + 1].Height.Value, stringerList[i].Height.Value,
                                                                   m_currentSection.HDept.Value, m_hBlk, false);
                }
                double httk = m_hullGirderShearAsses.Calculate_Hhtk(stringerList[i].Height.Value, m_currentSection.HDept.Value, m_hBlk, fwdStk, aftStk);
                // httk is divided by 1000 before use, so 2500 becomes 2.5. Breadth, fwdStk and
                // aftStk are scaled the same way in the next call.
                stringerList[i].Pstk.Value = m_hullGirderShearAsses.Calculate_Qstk(rhoL, (httk / 1000));
                // Fstk needs the pressure Pstk just stored, and the shear load Qstk below needs this
                // Fstk, so these three assignments must stay in this order.
                stringerList[i].Fstk.Value = m_hullGirderShearAsses.Calculate_Fstk(stringerList[i].Pstk.Value, stringerList[i].Breadth.Value / 1000.0, fwdStk / 1000.0, aftStk / 1000.0);
                // Qstk is derived from the stored Fstk together with the stringer height, HDept
                // and m_hBlk.
                stringerList[i].Qstk.Value = m_hullGirderShearAsses.Calculate_Psk(stringerList[i].Fstk.Value, stringerList[i].Height.Value, m_currentSection.HDept.Value, m_hBlk);
                // The unscaled spans and httk are kept on the stringer alongside the loads.
                stringerList[i].Fwdstk.Value = fwdStk;
                stringerList[i].Aftstk.Value = aftStk;
                stringerList[i].Httk.Value = httk;
                // Writes one row per stringer, numbered from 1 in sorted height order.
                CSRSLogger.LogMessage((i + 1).ToString() + "\t" + stringerList[i].Height.Value.ToString() + "\t" + fwdStk.ToString() + "\t" + aftStk.ToString() + "\t" + httk.ToString()+ "\t"+ stringerList[i].Qstk.Value.ToString() + "\t" + stringerList[i].Fstk.Value.ToString()+ "\t" +stringerList[i].Pstk.Value.ToString() + "\n", EnumCategory.Results, EnumPriority.High);
            }
        }

        /// <summary>
        /// Calculate the thickness of the Panle 
        /// </summary>
        /// <param name="currentEpp"></param>
        /// <param name="designLoad"></param>
        /// <param name="material"></param>
        /// <param name="tOffrd"></param>
        public void CalcNetThicknessOfPanel(EPPModel currentEpp, EnumDesignLoadScenario designLoad, MaterialModel material, double tOffrd)
        {
            CSRSLogger.LogMessage("Net thickness calculation", EnumCategory.Results, EnumPriority.High);

            // Bulk carriers take the offered thickness unchanged.
            if (m_ppmodel.ShipType() == ShipType.BulkCarrier)
            {
                m_netThickness = tOffrd;
            }
            else
            {
                // For other ship types the thickness is recalculated only when a center
                // compartment is set and the strake is on a longitudinal bulkhead. In every other case
                // it falls back to tOffrd.
                m_netThickness = (m_centerCompartment != null && IsOnLongitudinalBulkhead(currentEpp.StrakeType.Value)) ?
                CalcNetTOfPanelOnLBD(currentEpp, m_fwdAndAftBulkhead, designLoad, material.MaterialFactor.Value, tOffrd) : tOffrd;
            }
            // Logs the chosen value, whichever branch produced it.
            CSRSLogger.LogMessage(string.Format("Net thickness : {0}", m_netThickness), EnumCategory.Results, EnumPriority.High);

        }
    }
}
