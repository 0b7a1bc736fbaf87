using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The steps and facades the hull girder shear assessment pieces call and no file defines:
    /// each log writes through CsrsFrameworkHelper.Log, the program's log.
    /// </summary>
    public partial class HullGirderShearAssessment
    {
        private static class RuleEngineLog
        {
            public static void Log(string message) => CsrsFrameworkHelper.Log(message, EnumCategory.Results, EnumPriority.Medium);
        }

        private static class CSRSLogger
        {
            public static void LogMessage(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        }

        private static class EventLogger
        {
            public static void LogEvent(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        }

        private static class CSRSUtility
        {
            /// <summary>The region of the ship the frame lies in (the cargo region as the distribution factor names it).</summary>
            public static EnumCompartmentRegion GetSectionRegion(int frameNo)
            {
                EnumCompartmentRegion region = ModelManager.GetCurrentRegionForFrameNo(frameNo);
                return region == EnumCompartmentRegion.C ? EnumCompartmentRegion.CARGO : region;
            }

            /// <summary>The design cargo of the project: its density is the principal particulars' maximum density.</summary>
            public static CargoDetails GetCargoDetails() => new CargoDetails { DesignDensity = PrincipleParticularsModel.Instance.MaxDensity };
        }

        private class CargoDetails
        {
            public Csrs.Common.Base.DataAttribute<double> DesignDensity;
        }

        /// <summary>
        /// The centre tank's share of the shear force correction (CSR Pt 1 Ch 5 Sec 1, shear force
        /// correction of longitudinal bulkheads): gamma from the tank's B80, Aq and Ipsm, the total
        /// efficiency R of its n floors and ns swash bulkheads, and the ratio r of the load carried
        /// by the swash bulkheads to that of the longitudinal bulkheads, which CalculateK3 reads.
        /// </summary>
        private void FillStringerDetails(TankInformation tank)
        {
            m_gamma = m_hullGirderShearAsses.CalcGamma(tank.B80.Value, tank.Aq.Value, tank.Ipsm.Value);
            r = m_hullGirderShearAsses.CalcTotalEfficiency(exponent, tank.Ns.Value, tank.Aq.Value, m_gamma);
            m_ratioR = m_hullGirderShearAsses.CalcRatioOfLoadBtWshdAndLbd(A1AtN50, A2AtN50, A3AtN50, tank.At.Value, tank.B80.Value, tank.Ns.Value, r, ltkCoefficient);
            CSRSLogger.LogMessage(string.Format("RatioR : {0} \t R : {1} \t Gamma : {2}", m_ratioR, r, m_gamma), EnumCategory.Results, EnumPriority.Medium);
        }

        private static class ParticularsEOM
        {
            public static ShipType GetShipType() => PrincipleParticularsModel.Instance.ShipType();
        }

        /// <summary>
        /// The strakes whose heights span the centre line structure the area A3 takes, and their
        /// z (mm) ends.
        /// </summary>
        private class ZPointCollector
        {
            public List<StrakeModel> _inputStrakeList;
            public List<double> _zpoint;

            public void AddStrakeZPoints(StrakeModel strake)
            {
                _zpoint.Add(strake.StartZ.Value);
                _zpoint.Add(strake.EndZ.Value);
            }

            public void AppendStrakeZPoints(StrakeModel strake) => AddStrakeZPoints(strake);

            /// <summary>A vertical strake (a girder) with an end on one of the first input strake's ends.</summary>
            public bool IsNearFirstInputStrake(StrakeModel strake)
            {
                StrakeModel first = _inputStrakeList.FirstOrDefault();
                return first != null && strake != first && IsVertical(strake) && Touches(first, strake);
            }
        }

        /// <summary>The stool strakes of the section and the centre line girder strakes under them.</summary>
        private class StoolStrakeChecker
        {
            public List<StrakeModel> _stoolStrakeList;

            /// <summary>A vertical strake (a girder), not itself a stool strake, with an end on one of a stool strake's ends.</summary>
            public bool HasMatchingStoolStrake(StrakeModel strake)
            {
                return !_stoolStrakeList.Contains(strake) && IsVertical(strake) && _stoolStrakeList.Any(stool => Touches(stool, strake));
            }
        }

        private static bool IsVertical(StrakeModel strake) => strake.MaxY - strake.MinY < 1 && strake.MaxZ > strake.MinZ;

        /// <summary>Whether one end of a strake lies on one end of another (within 1 mm).</summary>
        private static bool Touches(StrakeModel a, StrakeModel b)
        {
            var ends = new[] { (a.StartY.Value, a.StartZ.Value), (a.EndY.Value, a.EndZ.Value) };
            return ends.Any(e => Math.Abs(e.Item1 - b.StartY.Value) < 1 && Math.Abs(e.Item2 - b.StartZ.Value) < 1
                || Math.Abs(e.Item1 - b.EndY.Value) < 1 && Math.Abs(e.Item2 - b.EndZ.Value) < 1);
        }

        private static class SectionHelper
        {
            /// <summary>Gives each strake of the section the distance (m) from the neutral axis to the deck.</summary>
            public static void SetDistanceFromNeutralAxisToDeck(List<StrakeModel> strakes, double distance)
            {
                strakes.ForEach(p => p.DistanceFromNeutralAxisToDeck.Value = distance);
            }
        }

        /// <summary>Whether the section has a longitudinal bulkhead on its centre line.</summary>
        internal bool HasCentreLineBulkhead()
        {
            return m_currentSection.StrakeList.Any(p => IsOnLongitudinalBulkhead(p.StrakeType) && Math.Abs(p.MinY) < 1 && Math.Abs(p.MaxY) < 1);
        }

        /// <summary>The centre compartment (centre tank) of the section, under the name the LBD shear force calculator sets it by.</summary>
        public CompartmentInformation CompartmentInformation
        {
            get { return m_centerCompartment; }
            set { m_centerCompartment = value; }
        }

        /// <summary>
        /// Values the LBD shear force calculator reports and no step of the assessment computes
        /// (they stay 0).
        /// </summary>
        public double Betha_x { get; set; }
        public double Hbtm { get; set; }
        public double Hctm { get; set; }
        public double ACn { get; set; }
        public double X_m { get; set; }
        public double Vl { get; set; }
        public double V_db { get; set; }
        public double L_m { get; set; }
        public double Hbd_m { get; set; }

        /// <summary>Whether a strake of this type is a longitudinal bulkhead.</summary>
        private static bool IsOnLongitudinalBulkhead(StrakeTypes? strakeType)
        {
            return strakeType == StrakeTypes.LongitudinalBulkhead || strakeType == StrakeTypes.LongitudinalPlainBulkhead || strakeType == StrakeTypes.LongitudinalCorrugatedBulkhead;
        }

        /// <summary>
        /// The lower (or upper) end, in mm above base, of the section's longitudinal bulkhead at y
        /// (mm; the one nearest to it), 0 when the section has none.
        /// </summary>
        internal static double LongitudinalBulkheadExtent(SectionModel section, double y, bool lower)
        {
            var strakes = section.StrakeList.Where(p => IsOnLongitudinalBulkhead(p.StrakeType)).ToList();
            if (strakes.Count == 0)
            {
                return 0;
            }
            double nearest = strakes.Min(p => Math.Abs(p.MinY - y));
            strakes = strakes.Where(p => Math.Abs(Math.Abs(p.MinY - y) - nearest) < 1.0).ToList();
            return lower ? strakes.Min(p => p.MinZ) : strakes.Max(p => p.MaxZ);
        }
    }

    /// <summary>
    /// The strakes of a section and a strake's type, heights (mm), thickness, corrosion addition
    /// and name under the names the inner hull and centre line areas read them by.
    /// </summary>
    internal static class HullGirderShearStrakeForms
    {
        public static List<StrakeModel> GetAllTheStrakes(this SectionModel section) => section.StrakeList;
        public static StrakeTypes? GetStrakeType(this StrakeModel strake) => strake.StrakeType;
        public static double GetZMax(this StrakeModel strake) => strake.MaxZ;
        public static double GetZMin(this StrakeModel strake) => strake.MinZ;
        public static double GetMaxZValue(this StrakeModel strake) => strake.MaxZ;
        public static double GetMinZValue(this StrakeModel strake) => strake.MinZ;
        public static double GetAvgZValue(this StrakeModel strake) => (strake.MaxZ + strake.MinZ) / 2;
        public static Csrs.Common.Base.DataAttribute<double> GetAvgThickness(this StrakeModel strake) => new Csrs.Common.Base.DataAttribute<double>(strake.Thickness.Value.GetValueOrDefault());
        public static double GetCorrosionAddition(this StrakeModel strake) => strake.CorrosionAddition.Value;
        public static string GetStrakeName(this StrakeModel strake) => strake.StrakeName.Value;
    }

    /// <summary>
    /// The bulkhead lookups the hull girder shear assessment asks the non-rule manager for.
    /// </summary>
    internal static class HullGirderShearBulkheadSteps
    {
        /// <summary>The project's transverse bulkheads with their stringers (the same model for the forward and the aft one).</summary>
        public static BulkheadInformationModel GetBulkheadInformation(this INonRuleManager manager, SectionModel section, bool forward, bool corrugated)
        {
            return BulkheadInformationModel.Instance;
        }

        /// <summary>The lower (start) or upper end, in m, of the longitudinal bulkhead at y = breadth (mm).</summary>
        public static double GetLongBtmHeight(this INonRuleManager manager, SectionModel section, double breadth, int end, bool start)
        {
            return HullGirderShearAssessment.LongitudinalBulkheadExtent(section, breadth, start) / 1000.0;
        }
    }
}
