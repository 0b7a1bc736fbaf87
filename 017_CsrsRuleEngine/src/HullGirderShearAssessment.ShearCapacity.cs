/*
 * Computes hull girder shear values for one section: the permissible shear stress, the section's
 * geometry relative to its tank, the net panel thickness on a longitudinal bulkhead (optionally
 * adjusted for a nearby stringer), the shear capacity, and a pass/fail check of still-water shear
 * force. The methods share state through member fields, and each formula is delegated to
 * m_hullGirderShearAsses. CalcDependentInfo fills m_xBlk, m_hBlk, ltkCoefficient and exponent, and
 * CalcPermissibleShearStress fills m_tauhPermissible. Both must run before CalcNetTOfPanelOnLBD,
 * whose thickness deduction reads those fields.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Csrs.Common ;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelModule ;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    public partial class HullGirderShearAssessment
    {

        /// <summary>
        /// Returns tOffrd minus the thickness deduction, unless a stringer is found at the panel's
        /// lower end on either of the first two bulkheads in bhdList. In that case the stringer
        /// with the larger Calc_tsiFstk result is copied into the stringer fields, and Calc_TsiN50
        /// gives the result.
        /// </summary>
        private double CalcNetTOfPanelOnLBD(EPPModel currentEpp, List<BHDInformationDHOT> bhdList, EnumDesignLoadScenario designLoad, double k, double tOffrd)
        {
            // Reset so the flag is true only when this call picks a stringer.
            m_isStringerEffect = false;
            RuleEngineLog.Log("Thickness for epp on LBD");
            double Zp = 0.0;
            // Zp is the lower end of the panel; for example, StartZ 3000 and EndZ 2500 give 2500.
            Zp = currentEpp.EndZ.Value < currentEpp.StartZ.Value ? currentEpp.EndZ.Value : currentEpp.StartZ.Value;
            m_deltaT = m_hullGirderShearAsses.Calc_ThicknessDeduction(m_shearForceCorrection, m_hBlk, m_tauhPermissible, m_xBlk, ltkCoefficient, Zp, m_currentSection.Hdb.Value);
            m_tsfi = tOffrd - m_deltaT;
            RuleEngineLog.Log(string.Format("Zp : {0} \t , StrtZ : {1}\t , EndZ : {2} \n", Zp, currentEpp.StartZ.Value, currentEpp.EndZ.Value));
            RuleEngineLog.Log(string.Format("ThicknessDeduction : {0}, ShearForceCorrection : {1}  , HBlk : {2}  , TauhPerm : {3}  \n, Xblk : {4} ,Ltk : {5} , Hdb : {6} \n  ",
                m_deltaT, m_shearForceCorrection, m_hBlk, m_tauhPermissible, m_xBlk, ltkCoefficient, m_currentSection.Hdb.Value
                ));
            // The stringer search needs at least two bulkheads whose stringers all have Qstk;
            // otherwise only the deducted thickness is returned.
            if (bhdList.Count < 2 || (bhdList.Any(p => p.Stringers == null || p.Stringers.Any(q => q.Qstk == null)))  || bhdList[0].Stringers == null || bhdList[1].Stringers == null)
            {
                return m_tsfi;
            }


            // The flag marks the lowest stringer by height. It matches any panel from the Hdb
            // level (metres times 1000, so compared in the same units as Zp) up to its height,
            // while higher stringers match only within half their Hk below them.
            bool isOrderedFrmtMrchnt = true;
            Stringer bstk = null;
            Stringer fstk = null;

            foreach (Stringer s in bhdList[0].Stringers.OrderBy(p => p.Height.Value))
            {
                // For a later stringer at height 5000 with Hk 2000, a rounded Zp from 4000 to 5000
                // matches.
                if (isOrderedFrmtMrchnt && Math.Round(Zp) >= m_currentSection.Hdb.Value * 1000.0 && Math.Round(Zp) <= s.Height)
                    bstk = s;
                else if (Math.Round(Zp) >= s.Height - 0.5 * s.Hk && Math.Round(Zp) <= s.Height)
                    bstk = s;

                isOrderedFrmtMrchnt = false;
                // Stringers are visited in ascending height, so the lowest matching stringer wins.
                if (bstk != null) { break; }
            }

            isOrderedFrmtMrchnt = true;
            // Same search on the second bulkhead; its match becomes fstk.
            foreach (Stringer s in bhdList[1].Stringers.OrderBy(p => p.Height.Value))
            {

                if (isOrderedFrmtMrchnt && Math.Round(Zp) >= m_currentSection.Hdb.Value * 1000.0 && Math.Round(Zp) <= s.Height)
                    fstk = s;
                else if (Math.Round(Zp) >= s.Height - 0.5 * s.Hk && Math.Round(Zp) <= s.Height)
                    fstk = s;


                isOrderedFrmtMrchnt = false;
                if (fstk != null)
                {
                    break;
                }
            }

            // With no matching stringer on either bulkhead, the stringer effect does not apply.
            if (bstk == null && fstk == null) return  m_tsfi;

            double bSTkTshiStif = 0.0;
            double fSTkTshiStif = 0.0;

            if (fstk != null)
            {
                fSTkTshiStif = m_hullGirderShearAsses.Calc_tsiFstk(fstk.Qstk, fstk.Lbstk, m_tsfi);
            }
            if (bstk != null)
            {
                bSTkTshiStif = m_hullGirderShearAsses.Calc_tsiFstk(bstk.Qstk, bstk.Lbstk, m_tsfi);
            }

            // A tie favours fstk, and a missing stringer keeps its value at 0.0, so the existing
            // stringer is normally chosen.
            if (fSTkTshiStif >= bSTkTshiStif && fstk != null)
            {
                m_tauhStik = fSTkTshiStif;
                m_qstk = fstk.Qstk;
                hk = fstk.Hk;
                hk1 = fstk.Hk1;
                m_pstk = fstk.Pstk;
                m_fstk = fstk.Fstk;
                m_bstk = fstk.Bstk;
                m_lstk = fstk.Lbstk;
                m_zStk = fstk.Height;
                m_httk = fstk.Htstk;
                m_isStringerEffect = true;
            }
            else if (bstk != null)
            {
                m_tauhStik = bSTkTshiStif;
                m_qstk = bstk.Qstk;
                hk = bstk.Hk;
                hk1 = bstk.Hk1;
                m_pstk = bstk.Pstk;
                m_fstk = bstk.Fstk;
                m_bstk = bstk.Bstk;
                m_lstk = bstk.Lbstk;
                m_zStk = bstk.Height;
                m_httk = bstk.Htstk;
                m_isStringerEffect = true;
            }
            // Combines the deducted thickness with the chosen stringer's stress and the
            // permissible stress.
            m_tsiN50 = m_hullGirderShearAsses.Calc_TsiN50(m_tsfi, m_tauhStik, m_tauhPermissible);


            RuleEngineLog.Log(string.Format("TauhStik : {0} , Qstk : {1} , Hk : {2} , Hk1 : {3} ,\n  Pstk : {4} , Fstk : {5} , Bstk : {6}, Zstk : {7} \n K : {8} Lstk : {9},Notation : {10}, Shiptype : {11}",
                m_tauhStik, m_qstk, hk, hk1, m_pstk, m_fstk, m_bstk, m_zStk, k, m_lstk, m_ppmodel.ClassNotation.ToString(), m_ppmodel.ShipType().ToString()));
            return m_tsiN50;
        }

        /// <summary>
        /// Sets m_tauhPermissible from the load scenario, ship type, class notation and material
        /// factor; the thickness and capacity calculations read this field.
        /// </summary>
        public void CalcPermissibleShearStress(EnumDesignLoadScenario currentLoadScenario, MaterialModel material)
        {
            m_tauhPermissible = m_hullGirderShearAsses.Calc_PermissibleShearStress(currentLoadScenario, m_ppmodel.ShipType().ToString(), m_ppmodel.ClassNotation.ToString(), material.MaterialFactor);

            RuleEngineLog.Log(string.Format("\n  tauhPermissible : {0} , ShipType : {1} , BCNotation : {2} , K :{3}",
                m_tauhPermissible, m_ppmodel.ShipType().ToString(), m_ppmodel.ClassNotation.ToString(), material.MaterialFactor
                ));

        }

        public void CalcHullGirderShearCapacity(double qvi)
        {
            // Reads m_tauhPermissible and m_netThickness from the fields as they stand, so both
            // must hold the current section's values first.
            m_shearCapacity = m_hullGirderShearAsses.Calc_ShearCapacityOfHull(m_tauhPermissible, m_netThickness, qvi);
            RuleEngineLog.Log(string.Format("\n Shear capacity : {0} , Qvi : {1} ", m_shearCapacity, qvi));
        }

        public void CalcDependentInfo()
        {
            // The section and the tank's (centre compartment's) aft and forward ends, by their
            // frames' distances from AP (m).
            double xSection = ModelManager.GetCurrentSectionXLocation(m_currentSection.FrameNo.Value);
            double _V1End = ModelManager.GetCurrentSectionXLocation(m_centerCompartment.StartFrame.Value);
            double _V2End = ModelManager.GetCurrentSectionXLocation(m_centerCompartment.EndFrame.Value);

            // xblk: the section's distance from the nearer transverse bulkhead of the tank (m);
            // hblk: the height of the longitudinal bulkhead (mm).
            m_xBlk = Math.Min(Math.Abs(xSection - _V1End), Math.Abs(_V2End - xSection));
            // hblk is the difference between the two LongitudinalBulkheadExtent results for the
            // section, taken with the flag false and then true.
            m_hBlk = LongitudinalBulkheadExtent(m_currentSection, 0, false) - LongitudinalBulkheadExtent(m_currentSection, 0, true);

            // The tank length is the size of the difference between its two ends, so it does
            // not depend on which end is larger. For example, 120 and 80 give 40.
            ltkCoefficient = Math.Abs(_V1End - _V2End);
            // n: the number of floors (transverse web frames) in the tank.
            exponent = m_centerCompartment.NoOfTWebFrames.Value;
        }

        /// <summary>
        /// Checks the still-water shear force qsw against the allowable qr.
        /// </summary>
        public bool ShearValidationTable(EnumDesignLoadScenario designLoad, double qsw, double qr, double qwv)
        {
            // For these three scenarios the wave shear is subtracted from the allowance. For
            // example, qr 100, qwv -30 and qsw 65 give 65 <= 70, which passes; in any other
            // scenario the check is 65 <= 100.
            if (designLoad == EnumDesignLoadScenario.EmptyNAV1Cond || designLoad == EnumDesignLoadScenario.LadenBC1Cond || designLoad == EnumDesignLoadScenario.HomogeniousCond)
                return Math.Abs(qsw) <= qr - Math.Abs(qwv);
            return Math.Abs(qsw) <= qr;
        }
    }


}
