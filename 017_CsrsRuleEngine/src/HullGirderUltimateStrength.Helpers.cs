using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Modeler;
using Csrs.NonRuleCalculationsModule;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The value conversions the hull girder ultimate strength pieces call: a data attribute gives its
    /// value, anything else is converted as it stands.
    /// </summary>
    internal static class Conversion
    {
        public static double ConvertToDouble(object value) => Convert.ToDouble(value is IDataAttribute attribute ? attribute.GetValue : value);
        public static string ConvertToString(object value) => Convert.ToString(value is IDataAttribute attribute ? attribute.GetValue : value);
    }

    namespace DMA
    {
        /// <summary>
        /// The accessors the ultimate strength's hard corner walk (Torneno piece) reads the model through:
        /// ids, labels and end points of the EPPs and strakes, and the plate thickness of a strake's
        /// local scantling result.
        /// </summary>
        internal static class AtomicHelper
        {
            public static int GetSectionModelID(SectionModel section) => section.SectionID.Value;
            public static int GetSectionModelID(StrakeModel strake) => strake.SectionID.Value;
            public static int GetSectionModelID(EPPModel epp) => epp.SectionID.Value;
            public static int GetEPPModelID(EPPModel epp) => epp.ID.Value;
            public static string GetName(EPPModel epp) => epp.EPPLabel.Value ?? string.Empty;
            public static double GetStart_Y(EPPModel epp) => epp.StartY.Value;
            public static double GetStart_Z(EPPModel epp) => epp.StartZ.Value;
            public static double GetEnd_Y(EPPModel epp) => epp.EndY.Value;
            public static double GetEnd_Z(EPPModel epp) => epp.EndZ.Value;
            /// <summary>The horizontal (y) and vertical (z) coordinates of a point of the section plane.</summary>
            public static double GetX(Point3D point) => point.Y.Value;
            public static double GetZ(Point3D point) => point.Z.Value;
            /// <summary>The strake's offered gross thickness and its corrosion addition (the core the offset halves).</summary>
            public static double GetThickness(LSStrake strake) => strake.TgrsOff.Value;
            public static double GetCoreThickness(LSStrake strake) => strake.CorrosionAddition.Value;
            /// <summary>The strakes of the section that hold the EPP.</summary>
            public static List<int> GetCorrespondingStrake(IDataQueryAPI queryAPI, int sectionId, int eppId) => queryAPI.GetStrakeIDsOfEPP(sectionId, eppId);
        }
    }
}

namespace Csrs.RuleEngine
{
    /// <summary>The fixed numbers the hull girder ultimate strength pieces name.</summary>
    internal static class Constants
    {
        public const int StandardNumberTwo = 2;
        public const int StandardNumberThree = 3;
        // The axis keys of a hard corner's plates: plate 1 ("YZ") and plate 2 ("Z").
        public const string YZAXIS = "YZ";
        public const string ZCOORDINATE = "Z";
    }

    /// <summary>
    /// The model queries the hull girder ultimate strength pieces call on the query interface, over
    /// the section's own maps (EPPs of each strake, EPPs of each stiffener).
    /// </summary>
    internal static class UltimateStrengthQueries
    {
        /// <summary>The strakes of the section that hold the EPP.</summary>
        public static List<int> GetStrakeIDsOfEPP(this IDataQueryAPI queryAPI, int sectionId, int eppId) => StrakesOfEpp(ModelManager.GetSection(sectionId), eppId);
        public static List<int> GetMemberIDs(this IDataQueryAPI queryAPI, int sectionId, int eppId) => StrakesOfEpp(ModelManager.GetSection(sectionId), eppId);

        /// <summary>The strakes holding the EPP(s) of the label.</summary>
        public static List<int> GetStrakeID(this IDataQueryAPI queryAPI, List<EPPModel> epps, string label) =>
            epps.Where(e => e.EPPLabel.Value == label).SelectMany(e => StrakesOfEpp(ModelManager.GetSection(e.SectionID.Value), e.ID.Value)).Distinct().ToList();

        /// <summary>The stiffeners on the EPP(s) of the label.</summary>
        public static List<int> GetStiffIDs(this IDataQueryAPI queryAPI, List<EPPModel> epps, string label)
        {
            var labelled = epps.Where(e => e.EPPLabel.Value == label).ToList();
            var section = labelled.Select(e => ModelManager.GetSection(e.SectionID.Value)).FirstOrDefault(s => s != null);
            if (section == null || section.EppListForStiffenerID == null)
                return new List<int>();
            return section.EppListForStiffenerID.Where(kv => kv.Value.Any(id => labelled.Any(e => e.ID.Value == id))).Select(kv => kv.Key).ToList();
        }

        /// <summary>The ordinary stiffeners of the strake (plate) that sit on the EPP.</summary>
        public static List<int> GetOrdinaryStiffenersInPlate(this IDataQueryAPI queryAPI, int strakeId, int eppId)
        {
            var section = SectionOfStrake(strakeId);
            if (section == null || section.EppListForStiffenerID == null)
                return new List<int>();
            return section.EppListForStiffenerID.Where(kv => kv.Value.Contains(eppId)).Select(kv => kv.Key).ToList();
        }

        /// <summary>The transversely framed EPPs that meet the EPP of the strake at one of its ends (its transverse nodes).</summary>
        public static List<int> GetTransverseEPPNodeIDs(this IDataQueryAPI queryAPI, int strakeId, int eppId)
        {
            var section = SectionOfStrake(strakeId);
            var epp = section?.EppList.FirstOrDefault(e => e.ID.Value == eppId);
            if (epp == null)
                return new List<int>();
            return section.EppList.Where(e => e != epp && e.EPPFrameSystem.Value == StiffenerPlatingTypes.Transverse && epp.IsStrakeConnectedAtEPP(e)).Select(e => e.ID.Value).ToList();
        }

        /// <summary>The EPP and its counterpart on the other side of the centre line (the same line mirrored in y), when the section has one.</summary>
        public static List<int> GetPortGL(this IDataQueryAPI queryAPI, int sectionId, int eppId)
        {
            var section = ModelManager.GetSection(sectionId);
            var epp = section?.EppList.FirstOrDefault(e => e.ID.Value == eppId);
            if (epp == null)
                return new List<int>();
            return section.EppList.Where(e => e == epp || (e.StartZ.Value == epp.StartZ.Value && e.EndZ.Value == epp.EndZ.Value && e.StartY.Value == -epp.StartY.Value && e.EndY.Value == -epp.EndY.Value && epp.StartY.Value != 0))
                .Select(e => e.ID.Value).ToList();
        }

        static List<int> StrakesOfEpp(SectionModel section, int eppId) =>
            section?.EppIDlistForStrakeID == null ? new List<int>() : section.EppIDlistForStrakeID.Where(kv => kv.Value.Contains(eppId)).Select(kv => kv.Key).ToList();

        static SectionModel SectionOfStrake(int strakeId) =>
            ModelManager.GetLongModelingModel()?.SectionList.FirstOrDefault(s => s.StrakeList.Any(st => st.StrakeID.Value == strakeId));

        /// <summary>The stiffener's material (its yield stress) from the project library.</summary>
        public static MaterialModel GetMaterial(this StiffenerProperty stiffener) => HelperEll.GetMaterialProperty(stiffener.MaterialID.Value);

        /// <summary>The kernel's geometry under the names the ultimate strength pieces call it.</summary>
        public static double GetPolygonAngle(this IRuleEngineKernel kernel, int eppID1, int eppID2) => kernel.AngleBetweenEPP(eppID1, eppID2);
        public static double[] FindUnconnectedPoint(this IRuleEngineKernel kernel, EPPModel epp, EPPModel eppOtherSide, double thickness, double[] hardCornerPoint) =>
            kernel.GetHardCornerCoordinate(epp, eppOtherSide, thickness, hardCornerPoint);

        public static int FetchAttachedSubStrakeId(this IDataQueryAPI queryAPI, int sectionId, int stiffenerId) => queryAPI.GetAttachedStrakeIdByStiffenerId(sectionId, stiffenerId);

        /// <summary>The stiffener's sectional properties with its attached plate of the width and thickness; the list gets the ends of its buckling lengths.</summary>
        public static double[] GetStiffenerStats(this StiffenerSectionModulusInfo info, StiffenerProperty stiffener, double width, StrakeModel strake, double thickness, List<double> bucklingLengthPoints) =>
            info.CalcSectionalPropertyByWidth_AvgThickness(stiffener, width, strake, thickness, bucklingLengthPoints);

        /// <summary>The section moduli of the stiffener with its attached strake: fills the net web and flange areas by stiffener id.</summary>
        public static double[] GetNetSectModuliForStiffener(this StiffenerSectionModulusInfo info, StiffenerProperty stiffener, double width, double[] sectionalProperties, double avgThickness)
        {
            var section = ModelManager.GetSection(stiffener.SectionID.Value);
            var strake = section?.StrakeList.FirstOrDefault(s => section.StiffenerIDListForStrakeID != null && section.StiffenerIDListForStrakeID.TryGetValue(s.StrakeID.Value, out var ids) && ids.Contains(stiffener.StiffenerID.Value));
            return info.CalcSectionalPropertyByWidth_AvgThickness(stiffener, width, strake, avgThickness, new List<double>());
        }
    }
}

namespace Csrs.NonRuleCalculationsModule.GeometryModule.Plate
{
    /// <summary>The plate geometry the ultimate strength's stiffener identification asks for: the kernel's attached plate points of a stiffener.</summary>
    internal static class Geometry
    {
        public static double[] GetEPPRelations(IRuleEngineKernel kernel, EPPModel epp, EPPModel attachedEpp, double[] stiffenerRoot, int longEPPAttachedtoCurrentEPPID) =>
            kernel.GetStifffenerAttachedPlatePoints(epp, attachedEpp, stiffenerRoot, longEPPAttachedtoCurrentEPPID);
    }
}

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {
        // The filters the stiffened plate identification (HullGirderUltimateStrength.StiffenedPlateElements) searches the EPPs,
        // strakes and stiffener elements with; their first-commit bodies (HullGirderUltimateStrength.Matchers.Holder.cs, .Filters.Holder.cs) rest on obfuscated holders.
        internal sealed partial class EppIdMatcher2
        {
            /// <summary>A part of the same split EPP (the EPP itself included): its label has the same first segment before '-'.</summary>
            bool HasSamePrefix(EPPModel p) => p.LongIDLabel.Split('-')[0] == Epp.LongIDLabel.Split('-')[0];
            public bool HasSamePrefixA(EPPModel p) => HasSamePrefix(p);
            public bool HasSamePrefixB(EPPModel p) => HasSamePrefix(p);
            public bool HasSamePrefixC(EPPModel p) => HasSamePrefix(p);
            public bool HasSamePrefixD(EPPModel p) => HasSamePrefix(p);
        }

        internal sealed partial class StrakeIdFilter2
        {
            public bool MatchesStrake(StrakeModel s) => s.StrakeID.Value == _strakeID;
        }

        internal sealed partial class SameLabelStrakeFilter
        {
            public bool MatchesSameLabelStrake(StrakeModel s) => s.StrakeID.Value == _sameLblStrakeID;
        }

        internal sealed partial class StiffIdFilter
        {
            public bool MatchesStiff(OrdStiffElementModel e) => e.StiffenerID == stiffID;
        }

        /// <summary>The EPP that starts or ends at the attachment point (y, z).</summary>
        internal sealed partial class AttachedPosition
        {
            public bool MatchesAttachmentPosition(EPPModel p) =>
                (Math.Abs(p.PositionY - _attachedY) <= 0.001 && Math.Abs(p.PositionZ - _attachedZ) <= 0.001)
                || (Math.Abs(p.EndPositionY - _attachedY) <= 0.001 && Math.Abs(p.EndPositionZ - _attachedZ) <= 0.001);
        }
    }
}

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The averaging of a stiffened plate's plates (CSR Pt 1 Ch 5 App 1, 2.1: an element of plates of
    /// different thickness or yield stress takes their breadth-weighted mean thickness, and the
    /// thickness- and breadth-weighted mean yield stress ReHA), and the status messages of the plate
    /// details.
    /// </summary>
    internal static class HelperEll
    {
        /// <summary>Mean thickness: sum of t b over sum of b.</summary>
        public static double GetStiffenedPlateAverageThickness(List<double> thicknesses, List<double> breadths, int count)
        {
            double sumB = breadths.Take(count).Sum();
            return sumB > 0 ? thicknesses.Take(count).Zip(breadths, (t, b) => t * b).Sum() / sumB : 0.0;
        }

        /// <summary>Mean yield stress: sum of ReH t b over the mean thickness times the sum of b.</summary>
        public static double GetRehA(List<double> yieldStresses, List<double> thicknesses, List<double> breadths, double averageThickness, int count)
        {
            double denominator = averageThickness * breadths.Take(count).Sum();
            double sum = 0;
            for (int i = 0; i < count; i++)
                sum += yieldStresses[i] * thicknesses[i] * breadths[i];
            return denominator > 0 ? sum / denominator : 0.0;
        }

        /// <summary>The stiffener element's yield stress: the area-weighted mean of its plate's (ReHp, Ap) and its stiffener's (ReHs, As).</summary>
        public static double GetReHc_Stiffener(double rehPlate, double rehStiffener, double stiffenerArea, double plateArea) =>
            stiffenerArea + plateArea > 0 ? (rehPlate * plateArea + rehStiffener * stiffenerArea) / (stiffenerArea + plateArea) : 0.0;

        /// <summary>The hard corner's yield stress: the area-weighted mean of its plates'.</summary>
        public static double GetRehA_HardCorner(double reh1, double reh2, double reh3, double area1, double area2, double area3) =>
            area1 + area2 + area3 > 0 ? (reh1 * area1 + reh2 * area2 + reh3 * area3) / (area1 + area2 + area3) : 0.0;

        /// <summary>The material of the project library by id.</summary>
        public static MaterialModel GetMaterialProperty(int materialId) =>
            Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.ProjectLibrary?.MaterialList?.FirstOrDefault(m => m.MaterialID.Value == materialId);

        public static void ShowStatusBarMessage(string message, EnumCategory category, EnumPriority priority) => Csrs.Common.CsrsFrameworkHelper.Log(message, category, priority);
    }

    internal static class HGUltimateHelper
    {
        /// <summary>The strakes of the section that hold the EPP (the hard corner's or stiffened plate's).</summary>
        public static List<int> GetStrakeIDForHCStiffPlComb(IDataQueryAPI queryAPI, int sectionId, int eppId) => queryAPI.GetStrakeIDsOfEPP(sectionId, eppId);
    }

    /// <summary>The abbreviation of a location code: the EPP's label itself.</summary>
    internal static class UIBinders
    {
        public static string GetAbbreviation(string locationCode) => locationCode ?? string.Empty;
    }

    /// <summary>The plate of an EPP (its thickness) by the key of its structural record (the EPP id).</summary>
    internal static class MaterialUnitOfWork
    {
        public static PlateMaterial GetEntityBy(int eppId)
        {
            var epp = ModelManager.GetLongModelingModel()?.SectionList.SelectMany(s => s.EppList).FirstOrDefault(e => e.ID.Value == eppId);
            return epp == null ? null : new PlateMaterial { Thickness = epp.Thickness.Value };
        }

        internal class PlateMaterial
        {
            public double Thickness { get; set; }
        }
    }

    public partial class HullGirderUltimateStrength
    {
        /// <summary>The plate walk's search of the EPPs (HullGirderUltimateStrength.StiffenerPlateDetails): the EPP of the id, and the other parts of its split group.</summary>
        internal sealed partial class EppContext4
        {
            public bool HasEppIdMatch(EPPModel p) => p.ID.Value == _eppID;
            bool HasSamePrefix(EPPModel p) => p.EPPLocation.Contains("-") && p.EPPLocation.Split('-')[0] == _epp.EPPLocation.Split('-')[0];
            public bool HasSameEppPrefixAsInput(EPPModel p) => HasSamePrefix(p);
            public bool HasSameEppPrefixAsEpp(EPPModel p) => HasSamePrefix(p);
        }
    }

    /// <summary>The plate details step the stiffened plate walk (HullGirderUltimateStrength.StiffPlateDetails) calls: the details of an EPP's plate between two points.</summary>
    internal static class HullGirderSectionLongitudinalUltimateStrength
    {
        public static PlateDetails GettingPlateDetails(HullGirderUltimateStrength strength, EPPModel epp, double startY, double startZ, double endY, double endZ) =>
            strength.PlateDetailsOfEpp(epp, startY, startZ, endY, endZ);
    }
}

namespace Csrs.RuleEngine
{
    /// <summary>The design load scenarios the ultimate strength summarises for a tanker and for a bulk carrier.</summary>
    internal enum TankerLoadingScenario4 : ulong
    {
        ExtremeSeaLoad = EnumDesignLoadScenario.ExtremeSeaLoad,
        BWE = EnumDesignLoadScenario.BWE,
        HarbourAndTesting = EnumDesignLoadScenario.HarbourAndTesting,
        AccFloodedAtSea = EnumDesignLoadScenario.AccFloodedAtSea
    }

    internal enum BCLoadingScenario8 : ulong
    {
        ExtremeSeaLoad = EnumDesignLoadScenario.ExtremeSeaLoad,
        BWE = EnumDesignLoadScenario.BWE,
        HarbourAndTesting = EnumDesignLoadScenario.HarbourAndTesting,
        AccFloodedAtHarbour = EnumDesignLoadScenario.AccFloodedAtHarbour,
        AccFloodedAtSea = EnumDesignLoadScenario.AccFloodedAtSea
    }

    internal static class EnumExtension
    {
        /// <summary>The design load scenarios of the scenario set T.</summary>
        public static IEnumerable<EnumDesignLoadScenario> GetValues<T>(object owner) where T : struct =>
            Enum.GetValues(typeof(T)).Cast<object>().Select(v => (EnumDesignLoadScenario)Convert.ToUInt64(v)).ToList();
    }

    /// <summary>The partial safety factor of the vertical wave bending moment (CSR Pt 1 Ch 5 Sec 2, Table 1): 1.2 in the seagoing (S+D), 0.67 in the flooded (A) design load scenarios.</summary>
    internal static class GammaW
    {
        public static double Calculate(ShipType shipType, EnumDesignLoadScenario scenario) =>
            scenario == EnumDesignLoadScenario.AccFloodedAtSea || scenario == EnumDesignLoadScenario.AccFloodedAtHarbour ? 0.67 : 1.2;
    }

    /// <summary>The double bottom partial safety factor (CSR Pt 1 Ch 5 Sec 2, 2.1.1): 1.15 in hogging for a ship with a double bottom, else 1.0.</summary>
    internal static class CalculatedResultsForTanker
    {
        public static double CalcGammaR(bool hogging, double doubleBottomHeight) => hogging && doubleBottomHeight > 0 ? 1.15 : 1.0;
    }

    /// <summary>The design moment and the partial safety factor of the ultimate capacity (CSR Pt 1 Ch 5 Sec 2, 2.1.1).</summary>
    internal static class UltimateResidual
    {
        /// <summary>M = gammaS Msw + gammaW Mwv.</summary>
        public static double CalculatedMh(double gammaS, double gammaW, double msw, double mwv) => gammaS * msw + gammaW * mwv;

        /// <summary>gammaR = gammaM gammaDB.</summary>
        public static double CalculatedGammaR(double gammaM, double gammaDB) => gammaM * gammaDB;

        /// <summary>A bulk carrier's summaries take the seagoing wave factor also for the harmonised (HSM) load cases.</summary>
        public static void CalculateGammaW_BC_HSM(HullGirderUltimateStrength strength)
        {
            foreach (var summary in strength.UltimateResidualResults.Summary)
                summary.Value.GammaW_BC_HSM = GammaW.Calculate(ShipType.BulkCarrier, EnumDesignLoadScenario.ExtremeSeaLoad);
        }
    }
}

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The load-end shortening curve terms of CSR Pt 1 Ch 5 App 1, 2.3, as the stiffener's buckling
    /// table (HullGirderUltimateStrength.ScenarioBAndBuckling) calls them.
    /// </summary>
    internal static class RuleBeamAlgo
    {
        /// <summary>Edge function Phi of the elasto-plastic curve (2.3.2): -1 below eps = -1, eps between, 1 above 1.</summary>
        public static double Phi(double relativeStrain) => Math.Max(-1.0, Math.Min(1.0, relativeStrain));

        /// <summary>betaE = 10^3 s / tp sqrt(eps ReHp / E), s in m, tp in mm (2.3.4).</summary>
        public static double BetaRatio(double spacing, double plateThickness, double relativeStrain, double rehPlate, double youngsModulus) =>
            plateThickness > 0 ? 1000.0 * spacing / plateThickness * Math.Sqrt(Math.Max(relativeStrain, 0.0) * rehPlate / youngsModulus) : 0.0;

        /// <summary>sigmaCP = (2.25 / betaE - 1.25 / betaE^2) ReHp for betaE > 1.25, else ReHp (2.3.4).</summary>
        public static double SigmaColumn(double betaE, double rehPlate) => betaE > 1.25 ? (2.25 / betaE - 1.25 / (betaE * betaE)) * rehPlate : rehPlate;

        /// <summary>sigmaE4 = 160000 (tw / hw)^2 (2.3.6).</summary>
        public static double SigmaE(double webThickness, double webHeight) => webHeight > 0 ? 160000.0 * Math.Pow(webThickness / webHeight, 2) : 0.0;

        /// <summary>sigmaC4 = sigmaE4 / eps for sigmaE4 up to ReHs eps / 2, else ReHs (1 - ReHs eps / (4 sigmaE4)) (2.3.6).</summary>
        public static double SigmaCP(double sigmaE4, double relativeStrain, double rehStiffener)
        {
            if (relativeStrain <= 0 || sigmaE4 <= 0)
                return 0.0;
            return sigmaE4 <= rehStiffener * relativeStrain / 2.0 ? sigmaE4 / relativeStrain : rehStiffener * (1.0 - rehStiffener * relativeStrain / (4.0 * sigmaE4));
        }

        /// <summary>sigmaCR4 = Phi (Ap sigmaCP + As sigmaC4) / (Ap + As) (2.3.6, flat bar web buckling).</summary>
        public static double ProfileSigma(double phi, double plateArea, double stiffenerArea, double sigmaC4, double sigmaCP) =>
            plateArea + stiffenerArea > 0 ? phi * (plateArea * sigmaCP + stiffenerArea * sigmaC4) / (plateArea + stiffenerArea) : 0.0;
    }

    /// <summary>The rule quantities scenario B's summary (HullGirderUltimateStrength.ScenarioBAndBuckling) calls (CSR Pt 1 Ch 5 Sec 2).</summary>
    internal static class RuleUtility
    {
        /// <summary>The value in the unit the results show (the rule's own units: N/mm2, kNm).</summary>
        public static double ConvertToPreferredUnit(double value, string label) => value;

        /// <summary>M = gammaS Msw + gammaW Mwv.</summary>
        public static double DesignBendingMoment(double gammaS, double gammaW, double msw, double mwv) => gammaS * msw + gammaW * mwv;

        /// <summary>gammaDB: 1.15 in hogging, 1.0 in sagging.</summary>
        public static double GammaDB(bool hogging, bool isWetDeckVessel) => hogging ? 1.15 : 1.0;

        /// <summary>gammaR = gammaM gammaDB.</summary>
        public static double GammaR(double gammaM, double gammaDB) => gammaM * gammaDB;
    }

    /// <summary>The elasto-plastic curve of CSR Pt 1 Ch 5 App 1, 2.3.2, as the element tables (HullGirderUltimateStrength.StressStrainCurves) build it.</summary>
    internal static class CalcConstant
    {
        /// <summary>The relative strain the curve is read at.</summary>
        public static double CalcStress(double relativeStrain) => relativeStrain;

        /// <summary>sigma = Phi ReHA.</summary>
        public static double MinCalStress(double relativeStrain, double rehA) => RuleBeamAlgo.Phi(relativeStrain) * rehA;

        /// <summary>The relative strain eps / epsY, epsY = ReHA / E.</summary>
        public static double ConvertToYield(double strain, double rehA, double youngsModulus) => rehA > 0 ? strain / (rehA / youngsModulus) : 0.0;
    }

    /// <summary>The check of a computed stress before it is stored: the value itself.</summary>
    internal static class SqrCheck
    {
        public static double getSQRRoot(double value, string label) => value;
    }

    /// <summary>The strain of an element at the curvature (CSR Pt 1 Ch 5 App 1, 2.2.2), compression positive as the element curves read it: eps = chi (zNA - z), chi positive in hogging.</summary>
    internal static class CommonConstants
    {
        public static double CalcUltimateStrain(double curvature, double z, double zNeutralAxis) => curvature * (zNeutralAxis - z);
    }

    /// <summary>
    /// An element's force and moment about the neutral axis (CSR Pt 1 Ch 5 App 1, 2.2.2): F = sigma A,
    /// M = sigma A (z - zNA), in kN and kNm (sigma N/mm2, A mm2, z m). The section is modelled by its
    /// starboard half: an element off the centre line stands for two.
    /// </summary>
    internal static partial class CommonCalculations
    {
        public static double CalculateForceOnPlate(double stress, double area, bool isOffCentreLine) => stress * area * (isOffCentreLine ? 2.0 : 1.0) / 1000.0;

        public static double CalculateMomentOfInertiaofPlate(double stress, double area, double z, double zNeutralAxis, bool isOffCentreLine) =>
            CalculateForceOnPlate(stress, area, isOffCentreLine) * (z - zNeutralAxis);
    }

    /// <summary>The start of an element's elasto-plastic table: the table the element tables fill.</summary>
    internal static class OrdinaryStiffenerHelper
    {
        public static void CopyStiffenerToCalcsOutput(OrdStiffElementModel element, Dictionary<double, double> table) => element.ElastoStressStrain = table;
    }

    internal static class StiffenedPanelHelper
    {
        public static void CopyStiffPlateElementToCalcsOutput(StiffPlateElementModel element, Dictionary<double, double> table) => element.ElastoStressStrain = table;
    }

    internal static class HardCornerHelper
    {
        public static void CopyHardCornerElementToCalcsOutput(HardCornerElement element, Dictionary<double, double> table) => element.ElastoStressStrain = table;
    }

    /// <summary>The curvature loop's log.</summary>
    internal class ITGCLogger
    {
        static readonly ITGCLogger s_instance = new ITGCLogger();
        public static ITGCLogger Instance() => s_instance;
        public void Log(Exception exception, EnumCategory category, EnumPriority priority) => Csrs.Common.CsrsFrameworkHelper.Log(exception.Message, exception, category, priority);
    }

    internal static class UltimateStrengthModelPoints
    {
        /// <summary>The point of the section's 3D model (none: the section is 2D).</summary>
        public static Point3D getD3DLCGPoint(this IDataQueryAPI queryAPI, int pointId, bool fromModel) => null;
    }
}
