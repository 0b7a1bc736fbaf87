/*
 * Computes the hull girder's ultimate bending capacity. CalcUltimateCapacity reads the bottom and
 * deck ReH values and the stored UC1/UC2 maximum strains and curvature from the section model, and
 * combines them into fy_d. It then clears the ultimate/residual chart data and runs CalcMu twice
 * with opposite signs. CalcMu derives a target strain from the neutral axis height and the D3D
 * neutral axis point, and passes the iteration to CalcEpsMoment. The iteration fields shared with
 * that method are reset between the two runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Modeler;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// HullGirderUltimateStrength Class
    /// </summary>
    public partial class HullGirderUltimateStrength
    {
        /// <summary>
        /// CacluateUltimateCapacity Method
        /// </summary>
        private void CalcUltimateCapacity()
        {
            m_IEyeshotKernel = null;

            double fy_d = 0;            /// design value
            int applied_force = -1;
            double TargetMu = 0;
            double reHBottom = 0;
            double reHDeck = 0;
            double MaxCurvature = 0;
            double MaxStrain_UC1 = 0;
            double MaxStrain_UC2 = 0;

            #region [Get ReH values] Example : [(Deck) ReH : 353] [(Bottom) ReH : 353]...
            // Only the first zone for each location is used. If either zone or either material is
            // missing, both ReH values stay 0 and enter the stress calculation as zero.
            var bot_MatZones = m_sectionModel.MaterialZones().FirstOrDefault(p => p.zoneLocation().zoneLocation() == "Bottom");
            var dck_MatZones = m_sectionModel.MaterialZones().FirstOrDefault(p => p.zoneLocation().zoneLocation() == "Deck");

            if (bot_MatZones != null && dck_MatZones != null)
            {
                MaterialModel btMat = bot_MatZones.Span().startPoint().material().as_MatedFromSrc();
                MaterialModel dkMat = dck_MatZones.Span().startPoint().material().as_MatedFromSrc();

                if (btMat != null && dkMat != null)
                {
                    reHBottom = btMat.ReH();
                    reHDeck = dkMat.ReH();
                }
            }
            #endregion

            #region [Get Max Curvature value]
            // The strains are read only when both UC1 and UC2 keys exist. Curvature is read inside
            // this branch, so a missing strain key leaves MaxCurvature at 0 even when a curvature
            // value is stored.
            if (m_sectionModel.MaxCurvatureModel() != null
                && m_sectionModel.MaxCurvatureModel().maxCurvatureAndDisplacements() != null
                && m_sectionModel.MaxCurvatureModel().maxCurvatureAndDisplacements().restoreMaxStrainVal() != null
                && m_sectionModel.MaxCurvatureModel().maxCurvatureAndDisplacements().restoreMaxStrainVal().ContainsKey(StructureType.UC1)
                && m_sectionModel.MaxCurvatureModel().maxCurvatureAndDisplacements().restoreMaxStrainVal().ContainsKey(StructureType.UC2))
            {
                MaxStrain_UC1 = m_sectionModel.MaxCurvatureModel().maxCurvatureAndDisplacements().restoreMaxStrainVal()[StructureType.UC1];
                MaxStrain_UC2 = m_sectionModel.MaxCurvatureModel().maxCurvatureAndDisplacements().restoreMaxStrainVal()[StructureType.UC2];
                if (m_sectionModel.MaxCurvatureModel().maxCurvatureAndDisplacements().restoreMaxCurvatureVal() != null)
                {
                    MaxCurvature = m_sectionModel.MaxCurvatureModel().maxCurvatureAndDisplacements().restoreMaxCurvatureVal().Value;
                }
            }
            #endregion


            TargetMu = calaculateCrossSectionReliefStress(reHBottom, reHDeck, MaxStrain_UC1, MaxStrain_UC2);
            fy_d = yieldStressCorrectedMu(TargetMu, m_YoungsModE, MaxCurvature);


            // Replacing the dictionary before the runs keeps chart points from an earlier
            // calculation from mixing with those produced below.
            m_ultimateResidual.setUltimteResidualdata(new Dictionary<double, double>());       //Ultimate/Residual Chart List clear
            ApplyD3DSelection();      /// D3D model setting from D3D selection

            // The first run uses applied_force = -1 and the second uses 1, covering sagging and
            // hogging. fy_d goes into CalcMu's MaxCurvature parameter, so it is what HS multiplies
            // into EpsY.
            CalcMu(applied_force, fy_d, reHDeck);

            // These counters, moments and neutral axis values are shared with CalcEpsMoment, so
            // resetting them stops state left by the first run from seeding the second.
            m_itn1 = 0;             /// Waterline tolerance
            m_itn2 = 0;             /// Mu deviation tolerance
            this.m_iteration = 1;   /// Max Iteration Number
            m_force0 = 0;           /// Vertical Bending Moment 0
            m_force1 = 0;           /// Vertical Bending Moment 1
            m_force2 = 0;           /// Vertical Bending Moment 2
            m_zNeutralAxis0 = 0;    /// NA 0
            m_zNeutralAxis1 = 0;    /// NA 1
            m_zNeutralAxis2 = 0;    /// NA 2

            CalcMu(1, fy_d, reHDeck);
        }

        #region [MPA] Section Model's Material Property Setting

        #region [MPA] Instancned Girder 
        /// <summary>
        /// Instance Main Proc Access
        /// </summary>
        private void CalcMu(int HS, double MaxCurvature, double reh_d)
        {
            try
            {
                double zNeutralAxis = m_sectionModel.MidShipDepthModel().m_NAz;
                // HS only flips the sign. For example, a MaxCurvature of 0.002 gives EpsY -0.002
                // for HS -1 and 0.002 for HS 1.
                double EpsY = (HS) * MaxCurvature;
                double NAz = zNeutralAxis;

                m_zNeutralAxis = (zNeutralAxis);
                m_zNeutralAxis1 = NAz;

                // D3D 자동처리
                Point3D _pNeut = m_queryAPI.getD3DLCGPoint( m_sectionModel.D3dLCGPoints().NeutralAxisPoint(),false);
                // Z is divided by 1000, so a point at Z 12500 gives hKeel 12.5. When no point is
                // found, hKeel falls back to 0.
                double hKeel = _pNeut != null ? _pNeut.Z.Value / 1000d: 0;

                // The stress target comes from the principal particulars' ReH, while the strain
                // target uses the deck ReH passed in as reh_d.
                double targetStress = m_principleParticulars.ReH();
                double targetStrain = eZ(HS, m_YoungsModE, reh_d, hKeel, zNeutralAxis);

                CalcEpsMoment(MaxCurvature, EpsY, targetStrain, NAz, HS, targetStress);
            }
            catch (Exception ue)
            {
                // This condition holds for every message except Iteration Stop, so only that
                // message goes unlogged. Every exception is swallowed, so CalcUltimateCapacity
                // still runs its second pass after a failed first one.
                if (ue.Message != "Iteration Stop" || ue.Message == "Iteration Complete")
                {
                    ITGCLogger.Instance().Log(ue, EnumCategory.Error, EnumPriority.Low);
                }
            }
        }

        #endregion [/MPA] Instancned Girder          

        #endregion [/MPA] Section Model's Material Property Setting
    }
}
