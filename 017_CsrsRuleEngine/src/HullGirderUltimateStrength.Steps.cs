using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Modeler;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The steps of the hull girder ultimate strength that its pieces call and no piece holds, written
    /// from their names and callers.
    /// </summary>
    public partial class HullGirderUltimateStrength
    {
        /// <summary>Writes a line of the ultimate strength's log.</summary>
        private static void RuleEngineLog(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        /// <summary>The section's ultimate strength results (elements, moment-curvature curve, summaries).</summary>
        internal UltimateResidualModel UltimateResidualResults => m_ultimateResidual;
        private static void LogMessage(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);

        /// <summary>The details of the EPP's plate between two points (the plate walks of StiffenerPlateDetails and StiffPlateDetails call this step under two names).</summary>
        private PlateDetails _condition2ForStiffener(EPPModel epp, double startY, double startZ, double endY, double endZ) => CreatePlateDetails(epp, startY, startZ, endY, endZ);
        internal PlateDetails PlateDetailsOfEpp(EPPModel epp, double startY, double startZ, double endY, double endZ) => CreatePlateDetails(epp, startY, startZ, endY, endZ);

        /// <summary>The yield stress ReH of the EPP's material (its material group, CSR Pt 1 Ch 3 Sec 1).</summary>
        private double MaterialGroupFactor(int eppId)
        {
            var epp = m_sectionModel.EppList.FirstOrDefault(e => e.ID.Value == eppId);
            var material = epp == null ? null : HelperEll.GetMaterialProperty(epp.MaterialID.Value);
            return material == null ? 0.0 : material.YieldStrength.Value;
        }

        /// <summary>
        /// The hull girder bending moments of the section when no stored bending assessment holds them:
        /// the total (still water + vertical wave) bending moments of the design load scenarios at the
        /// station of the midship distribution (BendingMomentInfo, CSR Pt 1 Ch 4 Sec 4) nearest the section.
        /// </summary>
        private void InitializeHullGirderBM(SectionModel section)
        {
            m_hullGirderBM = new HullGirderBM();
            m_hullGirderBM.TotalBMCollection = new Dictionary<EnumDesignLoadScenario, TotalBMItem>();
            try
            {
                if (m_bendingMoment != null && (m_bendingMoment.TotalBM == null || !m_bendingMoment.TotalBM.ContainsKey(BMInputType.MIDSHIP)))
                {
                    new BendingMomentInfo().CalculateBendingMomentAtMidShip();
                }
                var station = m_bendingMoment?.TotalBM?[BMInputType.MIDSHIP]?.OrderBy(s => Math.Abs(s.X.Value - section.X.Value)).FirstOrDefault();
                if (station?.BMItem != null)
                {
                    foreach (var item in station.BMItem)
                    {
                        m_hullGirderBM.TotalBMCollection[item.Key] = item.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Message(ex, EnumCategory.Error, EnumPriority.Medium);
            }
        }

        /// <summary>
        /// Starts the element identification (CSR Pt 1 Ch 5 App 1, 2.1: stiffener elements, stiffened
        /// plate elements and hard corners) from empty element lists.
        /// </summary>
        private void PreStiffenedPlateRange()
        {
            m_ultimateResidual.OrdStiffEleList.Clear();
            m_ultimateResidual.StiffPlateEleList.Clear();
            m_ultimateResidual.HardCornerStiffEleList.Clear();
        }

        /// <summary>Logs the ordinary stiffeners and the EPPs the stiffener identification walks.</summary>
        private void OrdinaryStiffenerIdentification()
        {
            RuleEngineLog(string.Format("HG Ultimate - ordinary stiffeners: {0}, EPPs: {1}", m_sectionModel.StiffenersList?.Count ?? 0, m_sectionModel.EppList?.Count ?? 0), EnumCategory.Information, EnumPriority.Low);
        }

        /// <summary>
        /// The ultimate strength of the section (CSR Pt 1 Ch 5 App 1, 2.2, the incremental-iterative
        /// method): its elements, their plates, areas, yield stresses and load-end shortening curves,
        /// then the moment-curvature curve from the hogging maximum curvature and from the sagging one.
        /// </summary>
        public void CalculateHogging()
        {
            ElementIdentification();
            PlateDetailsForAllElements();
            CalculateNetSectionalProperties();
            SetElementYieldStresses();
            CreateStressRelativeStrainTable();
            CalcUltimateCapacity();
        }

        /// <summary>The summary of the design load scenarios: the hogging maximum and the sagging minimum of the curve, the design moments and the partial safety factors.</summary>
        public void CalculateSagging()
        {
            CalcVerticalBendingMoment();
        }

        /// <summary>
        /// The elements' yield stresses from their plates (CSR Pt 1 Ch 5 App 1, 2.1): a plate of
        /// several parts takes ReHp = sum(ReH t b) / sum(t b) and t = sum(t b) / sum(b); a stiffener
        /// element ReHA = (ReHp Ap + ReHs As) / (Ap + As); a hard corner the area-weighted mean of its plates.
        /// </summary>
        private void SetElementYieldStresses()
        {
            foreach (var stiffener in m_ultimateResidual.OrdStiffEleList)
            {
                double rehp = PlateYield(stiffener.PlateDetails, out double thickness);
                stiffener.AttachedPlateYieldStress.Value = rehp;
                if (thickness > 0)
                    stiffener.AttachedPlatingThickness.Value = thickness;
                stiffener.RehA.Value = HelperEll.GetReHc_Stiffener(rehp, stiffener.StiffYieldStress.Value, stiffener.AreaSn50.Value, stiffener.AreaPn50.Value);
            }
            foreach (var plate in m_ultimateResidual.StiffPlateEleList)
            {
                double rehp = PlateYield(plate.PlateDetails, out double thickness);
                plate.RehA.Value = rehp;
                plate.YieldStress.Value = rehp;
                plate.AverageThickness.Value = thickness;
            }
            foreach (var corner in m_ultimateResidual.HardCornerStiffEleList)
            {
                corner.YieldStress1.Value = PlateYield(corner.Plate1Details, out double t1);
                corner.YieldStress2.Value = PlateYield(corner.Plate2Details, out double t2);
                corner.YieldStress3.Value = PlateYield(corner.Plate3Details, out double t3);
                corner.RehA.Value = HelperEll.GetRehA_HardCorner(corner.YieldStress1.Value, corner.YieldStress2.Value, corner.YieldStress3.Value, corner.Area1.Value, corner.Area2.Value, corner.Area3.Value);
            }
        }

        private static double PlateYield(List<PlateDetails> plates, out double thickness)
        {
            thickness = 0;
            if (plates == null || plates.Count == 0)
                return 0.0;
            double tb = plates.Sum(p => p.Thickness.Value * p.S.Value), b = plates.Sum(p => p.S.Value);
            thickness = b > 0 ? tb / b : 0.0;
            return tb > 0 ? plates.Sum(p => p.Reh.Value * p.Thickness.Value * p.S.Value) / tb : plates.Average(p => p.Reh.Value);
        }

        /// <summary>The curvature loop over the elements (HullGirderUltimateStrength.CurvatureLoop) under the name the driver calls it.</summary>
        private void CalcEpsMoment(double maxCurvatureF, double curvatureK, double deltaX, double zncur, int HS, double D) =>
            LoopElementsOfCurvature(maxCurvatureF, curvatureK, deltaX, zncur, HS, D);

        /// <summary>The section's yield stress at first yield: the lesser of the bottom's and the deck's ReH, each reduced to the stress at a given strain limit (relative strain, 0: none).</summary>
        private static double calaculateCrossSectionReliefStress(double reHBottom, double reHDeck, double maxStrainBottom, double maxStrainDeck)
        {
            double bottom = maxStrainBottom > 0 ? RuleBeamAlgo.Phi(maxStrainBottom) * reHBottom : reHBottom;
            double deck = maxStrainDeck > 0 ? RuleBeamAlgo.Phi(maxStrainDeck) * reHDeck : reHDeck;
            return bottom > 0 && deck > 0 ? Math.Min(bottom, deck) : Math.Max(bottom, deck);
        }

        /// <summary>
        /// The maximum curvature chiF of the curve (CSR Pt 1 Ch 5 App 1, 2.2.2): chiF = 0.003 MY / (E I)
        /// = 3 chiY, chiY = ReH / (E d), d the distance (m) from the neutral axis to the farthest fibre;
        /// a maximum curvature given for the section takes its place.
        /// </summary>
        private double yieldStressCorrectedMu(double yieldStress, double youngsModulus, double maxCurvature)
        {
            if (maxCurvature > 0)
                return maxCurvature;
            double d = FarthestFibre(m_sectionModel.MidShipDepthModel().m_NAz);
            return d > 0 ? 3.0 * yieldStress / (youngsModulus * d) : 0.0;
        }

        /// <summary>The curvature increment of the curve, one twentieth of the yield curvature chiY = ReH / (E d), with the bending direction's sign.</summary>
        private double eZ(int HS, double youngsModulus, double yieldStress, double hKeel, double zNeutralAxis)
        {
            double d = Math.Max(FarthestFibre(zNeutralAxis), Math.Abs(hKeel - zNeutralAxis));
            return d > 0 ? HS * yieldStress / (youngsModulus * d) / 20.0 : 0.0;
        }

        /// <summary>The distance (m) from the neutral axis to the section's highest or lowest point, whichever is farther.</summary>
        private double FarthestFibre(double zNeutralAxis)
        {
            var z = m_sectionModel.CoOrdinateZ.Select(v => v / 1000d).ToList();
            return z.Count == 0 ? 0.0 : Math.Max(z.Max() - zNeutralAxis, zNeutralAxis - z.Min());
        }

        /// <summary>The elements the curve sums over are the identified ones (a 3D model's selection does not apply to a section).</summary>
        private void ApplyD3DSelection()
        {
            RuleEngineLog(string.Format("HG Ultimate - elements: stiffeners {0}, stiffened plates {1}, hard corners {2}", m_ultimateResidual.OrdStiffEleList.Count, m_ultimateResidual.StiffPlateEleList.Count, m_ultimateResidual.HardCornerStiffEleList.Count), EnumCategory.Information, EnumPriority.Low);
        }

        /// <summary>The hard corner's result: the stress of largest magnitude on its elasto-plastic curve and the relative strain at it.</summary>
        private void CreateCalcResultOnHardCorner(HardCornerElement hardCorner)
        {
            var table = hardCorner.CalcOutputData.RelativeStrainStressDictionary;
            if (table.Count == 0)
                return;
            var max = table.Aggregate((p1, p2) => Math.Abs(p1.Value) > Math.Abs(p2.Value) ? p1 : p2);
            hardCorner.CriticalStress.Value = max.Value;
            hardCorner.RelativeStrain.Value = max.Key;
        }

        /// <summary>
        /// The stiffener's failure-mode table: its buckling curves (CR1 to CR4) capped by the material's
        /// elasto-plastic stress Phi ReHA at the same strain (a fabricated element cannot carry more).
        /// </summary>
        private void StressStrainforStiffenerByFabrication(OrdStiffElementModel stiffener)
        {
            if (stiffener.BucklingStressStrain == null)
                stiffener.BucklingStressStrain = new Dictionary<double, List<double>>();
            foreach (var strain in stiffener.BucklingStressStrain.Keys.ToList())
            {
                double limit = CalcConstant.MinCalStress(strain, stiffener.RehA.Value);
                stiffener.BucklingStressStrain[strain] = stiffener.BucklingStressStrain[strain].Select(v => Math.Min(v, limit)).ToList();
            }
        }

        /// <summary>The stiffened plate's failure-mode table: its buckling curve (CR5) capped by Phi ReHA.</summary>
        private void StressStrainforStiffPlateByFabrication(StiffPlateElementModel plate)
        {
            if (plate.BucklingStressStrain == null)
                plate.BucklingStressStrain = new Dictionary<double, double>();
            foreach (var strain in plate.BucklingStressStrain.Keys.ToList())
                plate.BucklingStressStrain[strain] = Math.Min(plate.BucklingStressStrain[strain], CalcConstant.MinCalStress(strain, plate.RehA.Value));
        }

        /// <summary>True when the first EPP's end (its w, v point) meets the second EPP at one of its ends.</summary>
        private static bool IsConnectedToPort(EPPModel epp, EPPModel otherEpp)
        {
            return (Math.Abs(Math.Round(epp.GetGLw(), 2) - Math.Round(otherEpp.GetGLy(), 2)) <= 0.001 && Math.Abs(Math.Round(epp.GetGLv(), 2) - Math.Round(otherEpp.GetGLz(), 2)) <= 0.001)
                || (Math.Abs(Math.Round(epp.GetGLw(), 2) - Math.Round(otherEpp.GetGLw(), 2)) <= 0.001 && Math.Abs(Math.Round(epp.GetGLv(), 2) - Math.Round(otherEpp.GetGLv(), 2)) <= 0.001);
        }

        /// <summary>True when the end of currentEPP meets either end of attachedEPP (the end-side twin of IsEPPAttachedAtStart).</summary>
        private bool IsEPPAttachedAtEnd(EPPModel currentEPP, EPPModel attachedEPP)
        {
            return IsConnectedToPort(currentEPP, attachedEPP);
        }

        /// <summary>The strake (or substrake) the stiffener is attached to.</summary>
        private static int GetAttachedSubstrake(IDataQueryAPI queryAPI, int sectionId, int stiffenerId)
        {
            return queryAPI.GetAttachedStrakeIdByStiffenerId(sectionId, stiffenerId);
        }

        /// <summary>The hard corner points the kernel lays along a bilge or gunwale curve between the two hard corner ends.</summary>
        private static Point3D[] GetBilgeSideGunwaleCurveExtensionPoints(IRuleEngineKernel kernel, EPPModel epp, double[] hardCornerStartPoint, double[] hardCornerEndPoint, bool isSubCurve)
        {
            return kernel.GetHardCornerForBilgeGunwale(epp, hardCornerStartPoint, hardCornerEndPoint, isSubCurve);
        }
    }

    /// <summary>
    /// The net web and flange of a library profile as the ultimate strength's stiffener elements read
    /// them (the sectional quantities of CSR Pt 1 Ch 3 Sec 7).
    /// </summary>
    internal static class ElementShearService
    {
        /// <summary>
        /// Areas of a profile: [0] web area, [1] web height less flange, [2] web height, [3] flange area,
        /// [4] web height to the flange (the profile height less the flange thickness).
        /// </summary>
        public static double[] GetAreasOfElement(double webHeight, double webThickness, double flangeWidth, double flangeThickness, double edgeRadius, double[] sectionalProperties)
        {
            double flangeArea = flangeWidth * flangeThickness;
            return new[] { webHeight * webThickness, webHeight - flangeThickness, webHeight, flangeArea, webHeight - flangeThickness };
        }

        /// <summary>The shear area of the web: its height to the mid-thickness of the flange and of the plate, times the net web thickness (the height less half the two thicknesses).</summary>
        public static double GetShearAreaOfWeb(StiffenerProfileType profileType, double height, double flangeThickness, double halfCorrosion, double halfPlateThickness)
        {
            double webHeight = height + halfPlateThickness - (profileType == StiffenerProfileType.FLAT ? 0.0 : 0.5 * flangeThickness);
            return webHeight * Math.Max(flangeThickness - 2.0 * halfCorrosion, 0.0);
        }
    }

    /// <summary>The net dimensions of angle, HP and projecting profiles: the gross dimension less the corrosion.</summary>
    internal static class TypesOfStiffenerProfile
    {
        public static double HeightWithActualDimension(StiffenerProfileType profileType, double webHeight, double halfCorrosion) => webHeight - halfCorrosion;
        public static double FlangeAreaWithActualDimension(StiffenerProfileType profileType, double flangeArea, double halfCorrosion) => flangeArea - halfCorrosion;
    }
}
