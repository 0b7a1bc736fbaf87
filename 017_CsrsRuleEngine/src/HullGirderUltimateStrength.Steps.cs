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

        /// <summary>The details of the EPP's plate between two points (the plate walks of .17 and .18 call this step under two names).</summary>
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
            double webHeight = height + halfPlateThickness - (profileType == StiffenerProfileType.FlatBar ? 0.0 : 0.5 * flangeThickness);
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
