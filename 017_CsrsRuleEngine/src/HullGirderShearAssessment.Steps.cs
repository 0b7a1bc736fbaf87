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

        /// <summary>The id of the section whose hull girder result the assessment writes.</summary>
        public int Id => m_currentSection.SectionID.Value;

        /// <summary>The panel calculator's names of the permissible shear stress, net thickness and shear capacity steps and their results.</summary>
        public void SetEppAttributes(EnumDesignLoadScenario designLoad, MaterialModel material) => CalcPermissibleShearStress(designLoad, material);
        public void CalculateShearCapacity(double shearFlow) => CalcHullGirderShearCapacity(shearFlow);
        public double TauCrit => ShearCapacity;
        public double PlateThicknessC => NetThickness;
        public double CoeffKs => BucklingFactor;

        /// <summary>The panel's thicknesses (mm), sides a and b (mm), aspect ratio and shear buckling, and the girth (mm) of its strake.</summary>
        public double RequiredThickness { get; private set; }
        public double OfferedThickness { get; private set; }
        public double GrossThickness { get; private set; }
        public double CorrosionAddition { get; private set; }
        public double PlateLength { get; private set; }
        public double PlateBreadth { get; private set; }
        public double Aspect { get; private set; }
        public double BucklingFactor { get; private set; }
        public double ReductionFactor { get; private set; }
        public double ShearBucklingCapacity { get; private set; }
        public double DeckStrakeClioseToBilge { get; private set; }

        /// <summary>
        /// The net thickness of the panel from its offered net thickness (CalcNetThicknessOfPanel),
        /// then its shear buckling (CSR Pt 1 Ch 8 Sec 5 [2.2], Table 3 case 15): buckling factor
        /// K = sqrt(3) (5.34 + 4 / alpha^2) for the aspect ratio alpha = a / b, slenderness
        /// lambda = sqrt(ReH / (K sigmaE)) with sigmaE = 0.9 E (t / b)^2, reduction factor
        /// C = 1 up to lambda 0.84 and 0.84 / lambda beyond, capacity tau-c = C ReH / sqrt(3); the
        /// required thickness is the net thickness that keeps C at 1.
        /// </summary>
        public void CalculateHGShearAssessment(EPPModel epp, EnumDesignLoadScenario designLoad, MaterialModel material, double tOffrd)
        {
            CalcNetThicknessOfPanel(epp, designLoad, material, tOffrd);
            StrakeModel strake = m_currentSection.StrakeList?.FirstOrDefault(p => epp.StrakeIdList.Contains(p.StrakeID.Value));
            OfferedThickness = tOffrd;
            GrossThickness = strake?.Thickness.Value ?? epp.Thickness.Value;
            CorrosionAddition = strake?.CorrosionAddition.Value ?? 0;
            DeckStrakeClioseToBilge = strake == null ? 0 : Math.Sqrt(Math.Pow(strake.EndY.Value - strake.StartY.Value, 2) + Math.Pow(strake.EndZ.Value - strake.StartZ.Value, 2));
            PlateLength = Math.Max(epp.Length.Value, epp.Width.Value);
            PlateBreadth = Math.Min(epp.Length.Value, epp.Width.Value);
            Aspect = PlateBreadth > 0 ? PlateLength / PlateBreadth : 0;
            BucklingFactor = Aspect > 0 ? Math.Sqrt(3) * (5.34 + 4 / (Aspect * Aspect)) : 0;
            double reH = material.YieldStrength.Value;
            double sigmaE = PlateBreadth > 0 ? 0.9 * YoungsModulus * Math.Pow(NetThickness / PlateBreadth, 2) : 0;
            double lambda = BucklingFactor * sigmaE > 0 ? Math.Sqrt(reH / (BucklingFactor * sigmaE)) : 0;
            ReductionFactor = lambda <= 0.84 ? 1 : 0.84 / lambda;
            ShearBucklingCapacity = ReductionFactor * reH / Math.Sqrt(3);
            RequiredThickness = BucklingFactor > 0 ? PlateBreadth * Math.Sqrt(reH / (0.84 * 0.84 * BucklingFactor * 0.9 * YoungsModulus)) : 0;
        }

        /// <summary>Young's modulus of steel, N/mm2.</summary>
        private const double YoungsModulus = 206000;

        /// <summary>The wave generator mode of a design scenario in the explanations (the naming in HullGirderShearAssessment.ScenarioNaming.cs).</summary>
        private string GetWaveGeneratorModeString(EnumDesignLoadScenario design) => LoadScenarioNaming(design);

        /// <summary>The minimum still water shear force at the section's bounding bulkheads: MinStillWaterShear's StillWaterSF_QswMin.</summary>
        private void DistributeShearForce(EnumDesignLoadScenario design, List<Bulkhead> bulkheads, BulkheadFrameTableModel frameTable) => StillWaterSF_QswMin(design, bulkheads, frameTable);

        /// <summary>The principal particulars as MinStillWaterShear reads them (the moulded breadth, where a tank has no local breadth).</summary>
        private static class PrincipleParticularsBase
        {
            public static PrincipleParticularsView sm_PPModel => new PrincipleParticularsView();
        }

        private class PrincipleParticularsView
        {
            public Csrs.Common.Base.DataAttribute<double> m_Breadth => PrincipleParticularsModel.Instance.MouldedBreadth;
        }

        /// <summary>
        /// The double hull oil tanker's tanks and compartments as MinStillWaterShear reads them: each centre tank (TankInformation, by
        /// its id, the hold's id) with its length ltk, local breadth and volume Vct; each side tank (CargoTank) with its
        /// volume Vst; each compartment with its content. Null where the project has no cargo tank table.
        /// </summary>
        private static class DHOT_DataManager
        {
            public static DhotOutput sm_OutputModel => new DhotOutput { CargoTankDHOT = DhotTanks.Of(CargoTankModel.Instance?.CTDHOTColl) };
            public static DhotInput sm_InputModel => new DhotInput();
        }

        private class DhotOutput
        {
            public DhotTanks CargoTankDHOT;
        }

        private class DhotTanks
        {
            public List<DhotTank> CargoTanks;
            public List<DhotTank> TankInformations;

            public static DhotTanks Of(CargoTankDHOT tanks) => tanks == null ? null : new DhotTanks
            {
                CargoTanks = tanks.CargoTankColl?.Select(p => new DhotTank(p.HoldId.Value, 0, 0, p.VST.Value)).ToList(),
                TankInformations = tanks.TankInfoColl?.Select(p => new DhotTank(p.TankID.Value, p.LC.Value, p.BLocal.Value, p.VCT.Value)).ToList(),
            };
        }

        private class DhotTank
        {
            public readonly string Name;
            public readonly Csrs.Common.Base.DataAttribute<double> Length, Breadth, Volume;
            public readonly Csrs.Common.Base.DataAttribute<bool> IsLocalBreadth;

            public DhotTank(string name, double length, double breadth, double volume)
            {
                Name = name;
                Length = new Csrs.Common.Base.DataAttribute<double>(length);
                Breadth = new Csrs.Common.Base.DataAttribute<double>(breadth);
                IsLocalBreadth = new Csrs.Common.Base.DataAttribute<bool>(breadth > 0);
                Volume = new Csrs.Common.Base.DataAttribute<double>(volume);
            }
        }

        private class DhotInput
        {
            public List<DhotCompartment> CompartmentsInfoList => (CompartmentInformationModel.Instance?.CompInfoColl ?? Enumerable.Empty<CompartmentInformation>())
                .Select(p => new DhotCompartment { CompartmentInformationName = p.CompartmentName.Value, CargoType = new Csrs.Common.Base.DataAttribute<ContentType>(p.ContentType.Value) }).ToList();
        }

        private class DhotCompartment
        {
            public string CompartmentInformationName;
            public Csrs.Common.Base.DataAttribute<ContentType> CargoType;
        }

        /// <summary>An input and its rule reference in a result's explanation.</summary>
        private static class MyList
        {
            public static void Fill(Csrs.Common.Base.DataAttribute<double> result, Csrs.Common.Base.DataAttribute<double> input, string reference, string description) => result.AddSubEquation(input, reference, description);
        }

        /// <summary>
        /// The two loads stations bracketing the section (LowRange aft, _high forward), whose
        /// position ids become the frames of the bulkheads bounding it.
        /// </summary>
        private class ShearForceBracket
        {
            public TotalSFOutput _high;
            public TotalSFOutput LowRange;

            /// <summary>Whether the bulkhead stands at the aft or the forward bounding bulkhead.</summary>
            public bool MatchesLowOrHighBulkhead(Bulkhead bulkhead) => bulkhead.FrameNumber.Value == LowRange.PositionID.Value || bulkhead.FrameNumber.Value == _high.PositionID.Value;

            public bool MatchesEitherRangeEnd(Bulkhead bulkhead) => MatchesLowOrHighBulkhead(bulkhead);
        }

        /// <summary>The station copy as the type asked for (itself when it is one).</summary>
        private static class ObjectConverter
        {
            public static object ChangeType(object value, Type type) => type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type);
        }

        /// <summary>y at x on the line through (x1, y1) and (x2, y2).</summary>
        private static class Convertor
        {
            public static double LinearInterpolate(double x1, double x2, double y1, double y2, double x) => LinearInterpolation<double, double, double>.LinearInterPolation(x1, x2, y1, y2, x);
        }

        /// <summary>A message to the program's log.</summary>
        private static class AppInformation
        {
            public static void AddInformation(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        }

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
        /// <summary>The ids of the strakes the section's panel lies on.</summary>
        public static List<int> GetStrakeIdsForSectionId(this IDataQueryAPI dataQuery, int sectionId, int eppId)
        {
            return SectionModel.GetSectionModel(sectionId)?.EppList?.FirstOrDefault(p => p.EPPId.Value == eppId)?.StrakeIdList ?? new List<int>();
        }

        /// <summary>The vertical wave shear force (kN) at x (m) of the ship of length l and breadth b, its block coefficient at the draught (Pt 1 Ch 4 Sec 4 [3.3.1]).</summary>
        public static double GetWaveShearForce(this ShearForce shearForce, AssessmentType assessmentType, EnumDesignLoadScenario design, double l, double b, double draught, double x, bool positive)
        {
            return shearForce.VeriticalWaveSF_Qwv(AssessmentType.Longitudinal, design, l, b, PrincipleParticularsModel.Instance.BlockCoeff.Value, x / l, positive);
        }

        /// <summary>A loads station's shear forces in the design scenario.</summary>
        public static TotalSFItem GetByScenario(this Csrs.Common.StructuralObjects.ObservableDictionary<EnumDesignLoadScenario, TotalSFItem> values, EnumDesignLoadScenario design) => values[design];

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

    internal static partial class CommonCalculations
    {
        /// <summary>The minimum still water shear force (kN) of a cargo tank at a transverse bulkhead (CSR Pt 1 Ch 4 Sec 4 [2.3]), tanks abreast, Tsc, b, ltk, Vst, Vct, rho, g.</summary>
        public static double CalculationsNonRule(EnumDesignLoadScenario design, int tanksAbreast, double tsc, double b, double ltk, double vst, double vct, double rho, double g, bool positive) =>
            HullGirderLoadsFormula_July2012.StillWaterSF_QswMin(design, tanksAbreast, tsc, b, ltk, vst, vct, rho, g, positive);
    }

    /// <summary>The panel calculator's log and material library.</summary>
    partial class HullGirderShearAssesmentEppCalculator
    {
        private static class Logger
        {
            public static void Log(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        }

        private static class LibraryManager
        {
            public static MaterialModel GetMaterial(int materialId) => ModelManager.GetMaterial(materialId);
        }
    }
}
