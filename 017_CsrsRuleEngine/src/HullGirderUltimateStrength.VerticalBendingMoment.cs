/*
 * Builds a summary of the hull girder ultimate bending check in hogging and sagging for each
 * design load scenario of the ship's type, and stores it in m_ultimateResidual.Summary keyed by
 * scenario. Inputs come from shared state: the ship type and Ds from m_principleParticulars,
 * still-water and wave moments from m_hullGirderBM, and the curvature-to-moment results in
 * m_ultimateResidual.Residual. Safety factors are combined into an applied moment and a capacity
 * divided by gammaR, and each value is logged. For ships other than tankers,
 * UltimateResidual.CalculateGammaW_BC_HSM runs once after every scenario's summary has been added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Csrs.Common.CommonEntities.Enumeration;
using Enumeration = Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Ultimate strength Calculations of different Loading scenario for tanker and BC.
    /// </summary>
    public partial class HullGirderUltimateStrength
    {
        /// <summary>
        /// Any exception ends the loop and is only logged, so summaries added before the failure
        /// stay in place and the later scenarios get none.
        /// </summary>
        private void CalcVerticalBendingMoment()
        {
            try
            {
                //OK Tanker and BC shall have the same gammaR as 1.0, which is according to section 3.5.2 Ultimate bending Capacity Table 3-2
                double gammaR = 1.00;
                //OK EHSL shall be 1.1 for tanker and BC
                double gammaW_EHSL_HSM = 1.1;
                // Reassigned for every scenario from GammaW.Calculate; this initial value is never
                // used.
                var gammaW = 0.00;
                var shipType = m_principleParticulars.ShipType().ToShipType();
                // Non-generic IEnumerable so either enum set can be assigned; the foreach below
                // casts each value to EnumDesignLoadScenario.
                IEnumerable scenarios = null;
                // Any ship type other than Tanker falls through to the bulk carrier scenario set.
                if (shipType == ShipType.Tanker)
                {
                    scenarios = EnumExtension.GetValues<TankerLoadingScenario4>(this);
                }
                else
                {
                    scenarios = EnumExtension.GetValues<BCLoadingScenario8>(this);
                }

                foreach (EnumDesignLoadScenario scenario in scenarios)
                {
                    // Holds the still-water (Msw) and wave (Mwv) moments for this scenario, each
                    // with a hogging and a sagging value.
                    var bmGroup = m_hullGirderBM[scenario];
                    UltimateResidualSummary summary = new UltimateResidualSummary();
                    // The 1.0 held in gammaR is stored as GammaS and the 1.1 as GammaM; both
                    // values feed the moment and gammaR formulas below.
                    summary.GammaS = gammaR;
                    summary.GammaM = gammaW_EHSL_HSM;
                    gammaW = GammaW.Calculate(shipType, scenario);
                    if (shipType == ShipType.Tanker)
                        summary.GammaW_Tanker = gammaW;
                    else
                    {
                        // Bulk carriers keep the same gammaW in both fields; the HSM field is
                        // revisited only by the pass after the loop.
                        summary.GammaW_BC = gammaW;
                        summary.GammaW_BC_HSM = gammaW;
                    }
                    summary.Msw_U_Hogging = bmGroup.Msw.Hogging;
                    summary.Mwv_h_Hogging = bmGroup.Mwv.Hogging;
                    // Applied hogging moment from GammaS, this scenario's gammaW and the two
                    // hogging moment components.
                    summary.Mh_Hogging = UltimateResidual.CalculatedMh(summary.GammaS,
                                                    gammaW,
                                                    summary.Msw_U_Hogging,
                                                    summary.Mwv_h_Hogging);
                    // The true flag selects the hogging case; the result depends on Ds.
                    summary.GammaDB_Hogging = CalculatedResultsForTanker.CalcGammaR(true, m_principleParticulars.Ds);
                    summary.GammaR_Hogging = UltimateResidual.CalculatedGammaR(summary.GammaM, summary.GammaDB_Hogging);

                    // With a null or empty residual table the MU, curvature and MU/R fields keep
                    // their default values.
                    if (m_ultimateResidual.Residual != null && 
                        m_ultimateResidual.Residual.Count > 0)
                    {
                        var maxHogging = m_ultimateResidual.Residual.Values;
                        summary.MU_Max_Hogging = maxHogging.Max();
                        summary.curvature_at_ultimateMoment_I_Hogging = m_ultimateResidual.Residual.Aggregate((l, r) => l.Value > r.Value ? l : r).Key;
                        // Example: MU 800 with GammaR_Hogging 1.1 gives about 727.3.
                        summary.M_UbyR_Hogging = maxHogging.Max() / summary.GammaR_Hogging; // Non-dimensialized ultimate residual 
                    }

                    summary.Msw_U_Sagging = bmGroup.Msw.Sagging;
                    summary.Mwv_s_Sagging = bmGroup.Mwv.Sagging;
                    // The same CalculatedMh formula gives the sagging moment, using the sagging
                    // components.
                    summary.Ms_Sagging = UltimateResidual.CalculatedMh(summary.GammaS,
                                                    gammaW,
                                                    summary.Msw_U_Sagging,
                                                    summary.Mwv_s_Sagging);
                    // The false flag selects the sagging case.
                    summary.GammaDB_Sagging = CalculatedResultsForTanker.CalcGammaR(false, m_principleParticulars.Ds);
                    summary.GammaR_Sagging = UltimateResidual.CalculatedGammaR(summary.GammaM, summary.GammaDB_Sagging);

                    if (m_ultimateResidual.Residual != null && 
                        m_ultimateResidual.Residual.Count > 0)
                    {
                        var minSagging = m_ultimateResidual.Residual.Values;
                        summary.MU_Max_Sagging = minSagging.Min();
                        summary.M_UbyR_Sagging = minSagging.Min() / summary.GammaR_Sagging; // Non-dimensialized ultimate residual 
                        summary.curvature_at_ultimateMoment_I_Sagging = m_ultimateResidual.Residual.Aggregate((l, r) => l.Value < r.Value ? l : r).Key;
                    }
                    // Each scenario gets one summary, keyed by its scenario value.
                    m_ultimateResidual.Summary.Add(scenario, summary);

                    #region log
                    Log.Instance.Track("Loading Scenario : " + scenario, Enumeration.EnumCategory.Phase);
                    Log.Instance.Track(string.Format("GammaS :{0}, GammaM: {1}, GammaW: {2}",
                                                                        summary.GammaS,
                                                                        summary.GammaM,
                                                                        gammaW), Enumeration.EnumCategory.Phase);
                    Log.Instance.Track("Hogging", Enumeration.EnumCategory.Phase);
                    Log.Instance.Track("Msw-U : " + summary.Msw_U_Hogging.ToString() +
                                        " , Mwv-h : " + summary.Mwv_h_Hogging.ToString() +
                                         " , Mh : " + summary.Mh_Hogging.ToString() +
                                          " , gammaDB : " + summary.GammaDB_Hogging.ToString() +
                                           ", gammaR : " + summary.GammaR_Hogging.ToString(), Enumeration.EnumCategory.Phase);

                    Log.Instance.Track("MU : " + summary.MU_Max_Hogging.ToString() +
                                            " , curvature at ultimate moment, χ : " + summary.curvature_at_ultimateMoment_I_Hogging.ToString() +
                                                " , MU /R : " + summary.M_UbyR_Hogging.ToString(), Enumeration.EnumCategory.Phase);

                    Log.Instance.Track("Sagging", Enumeration.EnumCategory.Phase);
                    Log.Instance.Track(string.Format("Msw-U :{0}, Mwv-s: {1}, Ms: {2}, gammaDB: {3}, gammaR: {4}",
                                                                        new object[] {
                                                                        summary.Msw_U_Sagging,
                                                                        summary.Mwv_s_Sagging,
                                                                        summary.Ms_Sagging,
                                                                        summary.GammaDB_Sagging,
                                                                        summary.GammaR_Sagging}), Enumeration.EnumCategory.Phase);
                    Log.Instance.Track("Msw-U : " + summary.MU_Max_Hogging.ToString() +
                                        " , Mwv-h : " + summary.Mwv_h_Hogging.ToString() +
                                         " , Mh : " + summary.Mh_Hogging.ToString() +
                                          " , gammaDB : " + summary.GammaDB_Hogging.ToString() +
                                           ", gammaR : " + summary.GammaR_Hogging.ToString(), Enumeration.EnumCategory.Phase);

                    Log.Instance.Track("MU : " + summary.MU_Max_Sagging.ToString() +
                                        " , curvature at ultimate moment, χ : " + summary.curvature_at_ultimateMoment_I_Sagging.ToString() +
                                            " , MU /R : " + summary.M_UbyR_Sagging.ToString(), Enumeration.EnumCategory.Phase);
                    #endregion
                }
                // Runs after the loop so that it sees the summary of every bulk carrier scenario.
                if (shipType != ShipType.Tanker)
                {
                    UltimateResidual.CalculateGammaW_BC_HSM(this);
                }
            }
            catch (Exception ex)
            {
                // The error is not passed on, so the caller cannot tell whether the summaries are
                // complete.
                Log.Instance.Track("Ultimate summary tab calculation error", ex, EnumCategory.Exception);
            }
        }
    }
}
