using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Interfaces;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The members the pieces of PlateLocalScantling call under names no piece defines, handed on
    /// to the members, formulas and model that hold the same thing.
    /// </summary>
    public partial class PlateLocalScantling
    {
        private ModelManager m_ModelManager;

        /// <summary>
        /// The special thicknesses of the strakes (CSR Pt 1 Ch 6 Sec 4 [2]): each step hands on to
        /// the special requirement of SpecialRequirementsFormula_July2012 for its member, with the
        /// offered net thicknesses of the strakes next to it.
        /// </summary>
        internal sealed partial class StrakeThicknessCalculator
        {
            internal PlateLocalScantling Owner;
            internal DataAttribute<double> _Splthickness;

            internal DataAttribute<double> CalculateKeelThickness(int sectionID, StrakeModel strake, ICollection<LSStrake> strakeResults)
                => SpecialThickness(StrakeTypes.Bottomshellplating, sectionID, strake, strakeResults);

            internal DataAttribute<double> CalculateSheerStrakeThickness(int sectionID, StrakeModel strake, ICollection<LSStrake> strakeResults)
                => SpecialThickness(StrakeTypes.SheerStrake, sectionID, strake, strakeResults);

            internal DataAttribute<double> CalculateSplThickness(int sectionID, StrakeModel strake, ICollection<LSStrake> strakeResults)
                => SpecialThickness(StrakeTypes.Doublebottom, sectionID, strake, strakeResults);

            internal DataAttribute<double> CalculateStringerDeckThickness(int sectionID, StrakeModel strake, ICollection<LSStrake> strakeResults)
                => SpecialThickness(StrakeTypes.SheerStrake, sectionID, strake, strakeResults);

            internal DataAttribute<double> CalculateFenderZoneThickness(int sectionID, StrakeModel strake, ICollection<LSStrake> strakeResults)
                => SpecialThickness(StrakeTypes.Bilge, sectionID, strake, strakeResults);

            internal DataAttribute<double> CalculateHatchCoamingThickness(int sectionID, StrakeModel strake, ICollection<LSStrake> strakeResults)
                => SpecialThickness(StrakeTypes.SheerStrake, sectionID, strake, strakeResults);

            internal DataAttribute<double> CalculateDefaultThickness(int sectionID, StrakeModel strake, ICollection<LSStrake> strakeResults)
                => SpecialThickness(StrakeTypes.NONE, sectionID, strake, strakeResults);

            /// <summary>The special net thickness of the member from the offered net thicknesses of the strakes that share an end with it.</summary>
            private DataAttribute<double> SpecialThickness(StrakeTypes member, int sectionID, StrakeModel strake, ICollection<LSStrake> strakeResults)
            {
                _Splthickness = new DataAttribute<double>(0, "Required Net thickness due to special requirements, t-spl", "mm");
                SectionModel section = GetDataManager().GetSectionModel(sectionID);
                List<double> offered = (section?.StrakeList ?? new List<StrakeModel>())
                    .Where(p => p != strake && Touches(p, strake))
                    .Select(p => strakeResults?.FirstOrDefault(r => r.StrakeID.Value == p.StrakeID.Value)?.TnetOff.Value ?? 0)
                    .OrderByDescending(t => t).ToList();
                double xl = section == null || PrincipleParticularsModel.Instance.RuleLength.Value == 0 ? 0 : section.X.Value / PrincipleParticularsModel.Instance.RuleLength.Value;
                _Splthickness.Value = CalculateSpecialNetThickness(member, xl, offered.ElementAtOrDefault(0), offered.ElementAtOrDefault(1), 0, 0, 0, 0, 0, strake.Radius.Value, 0, 0, 0, 0, 0, false);
                return _Splthickness;
            }

            private static bool Touches(StrakeModel a, StrakeModel b)
            {
                Func<double, double, double, double, bool> near = (y1, z1, y2, z2) => Math.Abs(y1 - y2) < 1 && Math.Abs(z1 - z2) < 1;
                return near(a.StartY.Value, a.StartZ.Value, b.StartY.Value, b.StartZ.Value) || near(a.StartY.Value, a.StartZ.Value, b.EndY.Value, b.EndZ.Value)
                    || near(a.EndY.Value, a.EndZ.Value, b.StartY.Value, b.StartZ.Value) || near(a.EndY.Value, a.EndZ.Value, b.EndY.Value, b.EndZ.Value);
            }

            private static SectionUtility.Sections GetDataManager() { return SectionUtility.Instance; }

            private static void LogMessage(string message, EnumCategory category, EnumPriority priority) { CsrsFrameworkHelper.Log(message, category, priority); }

            private static double CalculateSpecialNetThickness(StrakeTypes? member, double xlRatio, double tNetOff1, double tNetOff2, double tNetReq1, double tNetReq2, double deltas1, double deltas2, double pexSea1, double radius, double sb, double b, double tsc, double reh, double B, bool transverselyFramed)
                => SpecialRequirementsFormula_July2012.CalculateThickness(member, xlRatio, tNetOff1, tNetOff2, tNetReq1, tNetReq2, deltas1, deltas2, pexSea1, radius, sb, b, tsc, reh, B, transverselyFramed);
        }

        /// <summary>The bottom and side shell stiffeners next to the bilge and their spacings.</summary>
        internal sealed class StiffenerSpacingCalculator
        {
            public AdjacentStrakeFilter Bilge;
            public double _stiffSpacingBottom;
            public double _stiffSpacingSideShell;

            /// <summary>A bottom stiffener below the bilge, on the bottom plating (within one spacing of its lowest stiffener's height).</summary>
            internal bool IsOnBottomStiffener(StiffenerProperty stiffener)
            {
                return Bilge.IsBelowBilgeStart(stiffener) && Bilge._stiffenersOnBottom.Count > 0 && Math.Abs(stiffener.StiffenerZ.Value - Bilge._stiffenersOnBottom[0].StiffenerZ.Value) <= _stiffSpacingBottom;
            }

            /// <summary>A side stiffener above the bilge, on the side shell (within one spacing of its nearest stiffener's breadth).</summary>
            internal bool IsOnSideStiffener(StiffenerProperty stiffener)
            {
                return Bilge.IsAboveBilgeEnd(stiffener) && Bilge._stiffenersOnSide.Count > 0 && Math.Abs(stiffener.StiffenerY.Value - Bilge._stiffenersOnSide[0].StiffenerY.Value) <= _stiffSpacingSideShell;
            }
        }

        /// <summary>The rule engine's bilge lookups (the form the bilge step calls through its owner).</summary>
        internal sealed class BilgeGeometry
        {
            internal double ComputeBilgeRadius(int sectionId, int strakeId)
                => LongModelinglModel.Instance.GetSection(sectionId)?.StrakeList?.FirstOrDefault(p => p.StrakeID.Value == strakeId)?.Radius.Value ?? 0;
        }

        internal BilgeGeometry GetRuleEngine() { return new BilgeGeometry(); }

        internal void ALGO_HC(SectionModel section, ICollection<LSStrake> strakeResults, double stiffBottom, double stiffBottom1, double stiffSide, double stiffSide1, double deltas1Bottom, double deltas2SideShell, double pex, double r0, double sb)
        {
            Bilge_EppThickness_Bottom_SideShell(section, strakeResults, stiffBottom, stiffBottom1, stiffSide, stiffSide1, deltas1Bottom, deltas2SideShell, pex, r0, sb);
        }

        /// <summary>The neutral axis height of the active section (the trace of the bilge thickness).</summary>
        internal sealed class SteelPWNA
        {
            public DataAttribute<double> VerticalPosition => LongModelinglModel.Instance.ActiveSectionModel?.NeturalAxisLen_PortSide ?? new DataAttribute<double>(0);
        }

        internal sealed partial class SideStrakeHolder
        {
            public int sidestrakeID;
        }

        /// <summary>AlphaP, K1 and K2, in the order the constructor adds them.</summary>
        public List<IDataAttribute> DataAttributes { get; } = new List<IDataAttribute>();

        public ModelManager ModelManager { get { return m_ModelManager; } set { m_ModelManager = value; } }

        private IDataQueryAPI m_DataQueryAPIs { get { return m_ModelManager; } }

        // The plate's permissible bending stress coefficients (CSR Pt 1 Ch 6 Sec 4 Table 1) and its net thickness.
        // Alpha holds alpha_p (AlpaPCalc, NetThicknessCalc), so the hull girder stress coefficient alpha of Ca has its own attribute.
        private readonly DataAttribute<double> m_alphas = new DataAttribute<double>(0.0, "Coefficient of the hull girder stress, alpha", "-");
        private DataAttribute<double> Alphas { get { return m_alphas; } }
        private DataAttribute<double> Betas { get { return Beta; } }
        private DataAttribute<double> CaMax { get { return PerBendingStressCoeffMax; } }
        private DataAttribute<double> Ca { get { return PerBendingStressCoeff; } }
        private DataAttribute<double> AlphaSlosh { get { return SloshingAlpha; } }
        private DataAttribute<double> BetaSlosh { get { return SloshingBeta; } }
        private DataAttribute<double> CaSloshing { get { return PerBendingStressCoeffSloshing; } }
        private DataAttribute<double> CaSloshingMax { get { return PerBendingStressCoeffMaxSloshing; } }
        private DataAttribute<double> Treq { get { return NetThickness; } }
        private DataAttribute<double> NetThicknessSteelCoil_cond { get { return NetThickness; } }
        private DataAttribute<double> CoefficientCa() { return PerBendingStressCoeff; }

        private void TraceMessage(string message)
        {
            CsrsFrameworkHelper.Log(message, EnumCategory.Backend, EnumPriority.Medium);
        }

        private DataAttribute<double> BottomImpactThickness(double x, List<int> compartmentId, double b, double reh, StrakeTypes strakeType, int sectionId, double lepp, double lcpz)
        {
            return BottomSlammingThickness(x, compartmentId, b, reh, strakeType, sectionId, lepp, lcpz);
        }

        private void initSpecialReqDecisionTable() { initSpecialRequirementsTable(); }

        private void initSteelCoilDecisionTable() { initSteelCoilThicknessTable(); }

        /// <summary>Correction factor for the panel aspect ratio (CSR Pt 1 Ch 6 Sec 4, Symbols): b in mm, a in m.</summary>
        private void CalculateAlphaP(double b, double lepp)
        {
            AlphaP.Value = new PlaneBulkheadFormula_feb2013().AlphaP(b, lepp);
        }

        // The bottom slamming step's names: the EPP's aspect-ratio factor, the pressure it takes
        // from the external pressure and its thickness (CSR Pt 1 Ch 10 Sec 1).
        private DataAttribute<double> m_Epp { get { return AlphaP; } }
        private BottomSlammingPressure tSBCalc { get { return new BottomSlammingPressure(Externalpressure); } }

        /// <summary>The bottom slamming pressure P_SL of the external pressure (CSR Pt 1 Ch 10 Sec 1).</summary>
        private sealed class BottomSlammingPressure
        {
            private readonly ExternalPressure m_pressure;

            public BottomSlammingPressure(ExternalPressure pressure) { m_pressure = pressure; }

            public double CalculatePressure(double x, CompartmentInformation compartment, double tff, double tfe, StrakeTypes strakeType, int sectionId, double z, out DataAttribute<double> fsl)
            {
                return m_pressure.BtmSlammingPressure_Psl(x, compartment, tff, tfe, strakeType, sectionId, z, out fsl);
            }
        }
        private BottomSlammingPlating tSBPcalc { get { return new BottomSlammingPlating(); } }
        private DataAttribute<double> tSbt_1 { get { return ImpactThickness; } }

        private void initialisePressureCalc(double b, double lepp)
        {
            CalculateAlphaP(b, lepp);
        }

        /// <summary>Bottom slamming plating (CSR Pt 1 Ch 10 Sec 1): t = 0.0158 alpha_p b sqrt(P_SL / (Cd Ca ReH)), Cd = 1.3, Ca = 1.</summary>
        private sealed class BottomSlammingPlating
        {
            public double Calculate(double alphaP, double b, double p, double reh)
            {
                return new PlaneBulkheadFormula_feb2013().ThicknessSloshingPressure(alphaP, b, p, 1.3, reh);
            }
        }

        // The steel coil step's intermediate coefficients and the girders' shear thickness.
        private readonly DataAttribute<double> m_netThicknessStrake = new DataAttribute<double>(0.0, "Coefficient of the load patch, K2", "-");
        private readonly DataAttribute<double> m_netThicknessCollision = new DataAttribute<double>(0.0, "Coefficient of the load patch, K1", "-");
        private DataAttribute<double> NetThicknessStrake() { return m_netThicknessStrake; }
        private DataAttribute<double> NetThicknessCollision() { return m_netThicknessCollision; }
        private DataAttribute<double> NetShearThicknessTshrnBCGriderInBot() { return NetShearThickness_Tshrn50; }

        private double GetDistanceBetweenFloors(HullGirderLoads hullGirderLoads) { return hullGirderLoads.DistanceBetFloors; }

        /// <summary>The frames with steel coil load points (frame, number of load points).</summary>
        private Dictionary<int, int> GetSectionFrames(HullGirderLoads hullGirderLoads) { return hullGirderLoads.NumberOfLoadPoints; }

        /// <summary>
        /// Net web thickness t1 of a double bottom girder (the step PlateLocalScantling.GirderShear holds as
        /// CalcT1ShearBC, left out): the shear Q = 0.5 p s l of the pressure p over the spacing s and
        /// the floor spacing l, carried by the web depth d0 - d1 beside the opening at Ct tau_eH:
        /// t = Q / ((d0 - d1) Ct tau_eH) (p kN/m2, s, l, d0, d1 m, t mm).
        /// </summary>
        private DataAttribute<double> InternalTshr50(int sectionID, StrakeModel strake, double p, double s, double d0, double d1, double ctpr, double toueh, double reh)
        {
            double l = LongModelinglModel.Instance.GetSection(sectionID)?.DistanceBetweenFloors.Value ?? 0;
            double q = 0.5 * Math.Abs(p) * s * l;
            double t = (d0 - d1) > 0 && ctpr > 0 && toueh > 0 ? q / ((d0 - d1) * ctpr * toueh) : 0;
            return new DataAttribute<double>(t, "Net thickness of girders in double bottom,t1", "mm");
        }

        /// <summary>The steel item of a plate: its material, offered and corrosion thicknesses and the net and gross thicknesses required.</summary>
        private sealed class SteelItem
        {
            public MaterialModel Material;
            public double OfferedThickness;
            public double CorrosionAddition;
            public double NetRequired;
            public double GrossRequired;
        }

        private SteelItem m_steelItem;

        private SteelItem getItemForLocalScantling(MaterialModel material)
        {
            if (m_steelItem == null || m_steelItem.Material != material)
            {
                m_steelItem = new SteelItem { Material = material };
            }
            return m_steelItem;
        }

        private void initSteelItemCalculation(SteelItem item, double offeredThickness, double corrosionAddition)
        {
            item.OfferedThickness = offeredThickness;
            item.CorrosionAddition = corrosionAddition;
        }

        /// <summary>Net = the required net thickness; gross = net + corrosion addition (CSR Pt 1 Ch 3 Sec 3).</summary>
        private void calcNetAndGrossThicknesses(SteelItem item, double offeredThickness)
        {
            item.OfferedThickness = offeredThickness;
            item.NetRequired = NetThickness.Value;
            item.GrossRequired = item.NetRequired + item.CorrosionAddition;
        }

        /// <summary>Bow impact plating thickness (CSR Pt 1 Ch 10 Sec 3): 0.0158 alpha_p b sqrt(P_FB / (Ca ReH)), Ca = 1.</summary>
        private double GetCalculatedThickness(double alphaP, double b, double pressure, double reh)
        {
            return new PlaneBulkheadFormula_feb2013().ThicknessSloshingPressure(alphaP, b, pressure, 1.0, reh);
        }
    }
}

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The model members the pieces of PlateLocalScantling read under the names of another
    /// version of the data model, pointed at the members that hold them.
    /// </summary>
    internal static class PlateLocalScantlingModelNames
    {
        extension(StrakeTypes? strakeType)
        {
            internal StrakeTypes? StrakeType1 => strakeType;
        }

        extension(ModelManager modelManager)
        {
            internal IDataQueryAPI DataQueryAPI => modelManager;
            internal PrincipleParticularsModel GetPrincipalDimensions() => PrincipleParticularsModel.Instance;
        }

        extension(IDataQueryAPI dataQuery)
        {
            internal ShipType GetShipType() => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType();
        }

        /// <summary>The principal dimensions; bow impact acts above the ballast waterline (CSR Pt 1 Ch 10 Sec 1).</summary>
        extension(PrincipleParticularsModel principal)
        {
            internal DataAttribute<double> Beam => principal.MouldedBreadth;
            internal DataAttribute<double> BlockCoefficient => principal.BlockCoeff;
            internal DataAttribute<double> DwlTankerSub => principal.BallastDraught;
            internal DataAttribute<double> DwlBulkSub => principal.BallastDraught;
        }

        extension(Composite)
        {
            internal static void CalculationTraceAddition(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        }

        extension(ExternalPressure pressure)
        {
            internal DataAttribute<double> BowImpactPressure(double x, double z, int sectionId, double alphawl, double betapl) => pressure.BowImpactPressure_Pfb_Strakes(x, z, sectionId, alphawl, betapl);
        }

        extension(DraughtModel draught)
        {
            internal NDataAttribute<double> FullDraught => draught.TBFPe;
            internal NDataAttribute<double> BallastDraught => draught.TBFPf;
            internal DataAttribute<bool> OptimiseSlamming => draught.OptSL;
            internal ObservableCollectionExtention<SlammingLoad> SitLoad => draught.SlammingLoad;
        }

        extension(SlammingLoad load)
        {
            internal string IFlag => load.BallastTankID.Value;
            internal NDataAttribute<double> TbfpSlammingEt => load.TBFPet;
            internal NDataAttribute<double> TbfpSlammingFt => load.TBFPft;
            internal DataAttribute<string> CompartmentName => load.BallastTankID;
        }

        extension(CompartmentInformation compartment)
        {
            internal CompartmentInformation Compartment => compartment;
            internal string Flag => compartment.CompartmentName.Value;
            internal NDataAttribute<CompartmentType> CompartmentTypeId => compartment.CompartmentType;
        }

        extension(NDataAttribute<CompartmentType> compartmentType)
        {
            internal CompartmentType CompartmentType1 => compartmentType.Value;
        }

        extension(SectionModel section)
        {
            internal List<StrakeModel> Strake => section.StrakeList;
            internal List<StiffenerProperty> Stiffener => section.StiffenersList;
            internal double XPosition => section.X.Value;
            /// <summary>x / L of the section.</summary>
            internal double LongitudinalRatio => PrincipleParticularsModel.Instance.RuleLength.Value == 0 ? 0 : section.X.Value / PrincipleParticularsModel.Instance.RuleLength.Value;
            internal DataAttribute<StiffenerPlatingTypes> MaterialFactor => section.StiffPlatingType;
            internal DataAttribute<int> ID => section.SectionID;
        }

        extension(StrakeModel strake)
        {
            internal int ID => strake.StrakeID.Value;
            internal List<EPPModel> ExtendedPlatingProperties => strake.EppList;
            // The ends of the strake: breadth (Y) and height (Z).
            internal double VerticalPosition_aft => strake.StartY.Value;
            internal double VerticalPosition_fwd => strake.EndY.Value;
            internal double HorizontalPosition_fwd => strake.StartZ.Value;
            internal double HorizontalPosition_aft => strake.EndZ.Value;
            internal StrakeModel Strakes => strake;
            internal StrakeTypes? StrakeTypes => strake.StrakeType;
            internal List<EPPModel> Epps => strake.EppList;
            internal List<EPPModel> EPPs => strake.EppList;
            internal int Id => strake.StrakeID.Value;
            /// <summary>The height of the strake's middle.</summary>
            internal DataAttribute<double> MidLengthToBuilt => new DataAttribute<double>((strake.StartZ.Value + strake.EndZ.Value) / 2);
            internal DataAttribute<double> NetThicknessCollision => strake.NetThickness;
            internal DataAttribute<double> CoatingLayerNetThicknessFactor => strake.MinThickness;
            /// <summary>The bend radius of the strake's corrugation.</summary>
            internal DataAttribute<double> CorrugationType => strake.Radius;
            internal DataAttribute<bool> IsLongitudinal => new DataAttribute<bool>(strake.EppList != null && strake.EppList.Any(p => p.EPPFrameSystem.Value == StiffenerPlatingTypes.Longitudinal));
            internal DataAttribute<double> CenterY => new DataAttribute<double>((strake.StartY.Value + strake.EndY.Value) / 2);
        }

        extension(IStructureType structure)
        {
            internal MaterialModel Materials => ModelManager.GetMaterial(structure.MaterialID.Value);
            internal DataAttribute<double> ThicknessAtMidLength => (structure as EPPModel)?.Thickness ?? new DataAttribute<double>(0);
        }

        extension(MaterialModel material)
        {
            internal int Id => material.MaterialID.Value;
        }

        extension(EPPModel epp)
        {
            /// <summary>The bilge EPP is the one inclined most to the horizontal.</summary>
            internal double BilgeRadius => epp.EPPandHorizontalPlaneAngle;
            /// <summary>The stiffener spacing at the bilge (the EPP's breadth).</summary>
            internal DataAttribute<double?> Pressure => epp.EPPBreadth;
            internal DataAttribute<int> EppID => epp.EPPId;
            internal double Breadth => epp.EPPBreadth.Value ?? 0;
            internal DataAttribute<double?> Length => epp.EPPLength;
            /// <summary>The longitudinal position of the EPP's load calculation point.</summary>
            internal double ZoneX => epp.Lcp?.X.Value ?? 0;
        }

        extension(LSStrake strake)
        {
            internal NDataAttribute<double> thickness => strake.TnetOff;
            /// <summary>The strake's required net thickness (the bilge step's trace: "Required net thickness of attached strake").</summary>
            internal NDataAttribute<double> stiffness => strake.TnetReq;
            internal ObservableCollectionExtention<StrakeIntermediate> IntermediateStrake => strake.StrakeIM;
            internal int StrakeId => strake.StrakeID.Value;
            internal ObservableCollectionExtention<StrakeIntermediate> Intermediates => strake.StrakeIM;
            internal bool IsEppNearBilgeTreq { get => strake.IsEPPNearBilgeTreq; set => strake.IsEPPNearBilgeTreq = value; }
        }

        extension(StrakeIntermediate intermediate)
        {
            internal List<IntermediateLoadSet> IntermediateLoadSet => intermediate.IntermediateLoadSetList;
            internal DataAttribute<EnumLoadingCondition> LoadingCondition => intermediate.LoadCondition;
            internal DataAttribute<EnumLoadSetId> LoadingConditionId => intermediate.LoadSet;
            // The stiffener results the bilge step clears on a plate record (a plate has none).
            internal DataAttribute<double?> StiffSectMdlCalc => new DataAttribute<double?>(null);
            internal DataAttribute<double?> StiffPLWebCalc => new DataAttribute<double?>(null);
            internal DataAttribute<double?> ReqdWebThkCalc => new DataAttribute<double?>(null);
            /// <summary>The EPP's required plate thickness (cleared on a transversely framed bilge EPP).</summary>
            internal NullableValue PlateThickRequired => new NullableValue(intermediate.Treq);
            internal int IntermediateId => intermediate.EppID.Value;
            internal NDataAttribute<double> ReqT => intermediate.Treq;
        }

        extension(StiffenerProperty stiffener)
        {
            internal DataAttribute<double> Y => stiffener.StiffenerY;
            internal DataAttribute<double> Z => stiffener.StiffenerZ;
        }

        extension(CargoHold hold)
        {
            internal DataAttribute<int> CompartmentID => hold.CargoID;
        }

        extension(TankInformation tank)
        {
            internal DataAttribute<string> CargoHoldName => tank.HoldId;
        }

        /// <summary>The corrosion addition of the active section's strakes of this material (CSR Pt 1 Ch 3 Sec 3).</summary>
        extension(MaterialModel material)
        {
            internal DataAttribute<double> LocalCorrosionAdditionInMillimetres => new DataAttribute<double>(
                (LongModelinglModel.Instance.ActiveSectionModel?.StrakeList ?? new List<StrakeModel>()).Where(p => p.MaterialID.Value == material.MaterialID.Value).Select(p => p.CorrosionAddition.Value).DefaultIfEmpty(0).Max(), "Corrosion addition, tc", "mm");
        }

        extension(IntermediateLoadSet intermediateLoadSet)
        {
            internal LoadSet LoadSet => intermediateLoadSet.CurrentLoadSet;
        }

        extension(LoadSet loadSet)
        {
            internal double PressureInterpolated1 => loadSet.ExternalPressure.Value;
        }

        extension(HullGirderLoads hullGirderLoads)
        {
            /// <summary>The distance between the outermost dunnages of the steel coils per frame (llp).</summary>
            internal Dictionary<int, double> FrameMinMaxSectionModulus => hullGirderLoads.Llp;
        }
    }
}

namespace Csrs.RuleEngine
{
    /// <summary>A result attribute's value that the steps may clear (null writes 0).</summary>
    internal sealed class NullableValue
    {
        private readonly NDataAttribute<double> m_attribute;

        internal NullableValue(NDataAttribute<double> attribute) { m_attribute = attribute; }

        public double? Value
        {
            get { return m_attribute?.Value; }
            set { if (m_attribute != null) m_attribute.Value = value ?? 0; }
        }
    }
}

namespace Csrs.Common
{
    /// <summary>Whether an option the user switches on is set.</summary>
    internal static class InMemoryMode
    {
        internal static bool IsEnabled(DataAttribute<bool> option) => option != null && option.Value;
    }
}

namespace Csrs.RuleEngine
{
    /// <summary>The project's draught, compartments and materials as the plate steps look them up.</summary>
    internal static class ProjectRepository
    {
        internal static DraughtModel GetDraught() => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").DraughtModel;

        internal static CompartmentInformation GetCompartmentInfo(int compartmentId) => ModelManager.GetCompartmentInformationIdfromBasicdata(compartmentId);

        internal static MaterialModel GetMaterialItem(int materialId) => ModelManager.GetMaterial(materialId);
    }

    internal static class SectionUtility
    {
        internal sealed class Sections
        {
            internal SectionModel GetExistingNonPersistentSection(int sectionId) => LongModelinglModel.Instance.GetSection(sectionId);
            internal SectionModel GetSectionModel(int sectionId) => LongModelinglModel.Instance.GetSection(sectionId);
        }

        internal static Sections Instance { get; } = new Sections();
    }

    internal static class MaterialUtility
    {
        internal sealed class Materials
        {
            internal MaterialModel GetMaterial(int materialId) => ModelManager.GetMaterial(materialId);
        }

        internal static Materials Instance { get; } = new Materials();
    }

    /// <summary>The plating (framing) type a section's stiffeners give its plates.</summary>
    internal static class SectionStiffenerAttributeProperty
    {
        internal sealed class MaterialSerialization
        {
            internal static MaterialSerialization Instance { get; } = new MaterialSerialization();

            internal StiffenerPlatingTypes GetMaterialStiffenerPlatingType(DataAttribute<StiffenerPlatingTypes> platingType) => platingType.Value;
        }
    }

    internal static class DataRepositoryFactory
    {
        internal static T Resolve<T>() => CsrsFrameworkHelper.ResolveContainerObject<T>();
    }

    internal static class BaseRuleSetFactory
    {
        internal sealed class Factory
        {
            internal DataAttribute<double> CreateDataAttr(double value, string description, string unit) => new DataAttribute<double>(value, description, unit);
        }

        internal static Factory DefaultInstance { get; } = new Factory();
    }

    internal static class UnitConvertor
    {
        internal static DataAttribute<double> Convert(double value, string description, string unit) => new DataAttribute<double>(value, description, unit);
    }

    /// <summary>Bilge plating (CSR Pt 1 Ch 6 Sec 4): the bilge entry of the special requirements, from Pex, the stiffener spacing and the bilge radius.</summary>
    internal static class PlateLocalScantlingHelper
    {
        internal static double CalculateBilgeThickness(double pex, double sb, double r0) =>
            SpecialRequirementsFormula_July2012.CalculateThickness(StrakeTypes.SpecialStrengthendBottom, 0.5, 0, 0, 0, 0, 0, 0, pex, r0, sb, 0, 0, 0, 0, true);
    }

    /// <summary>Where a section's strakes and corrugations lie.</summary>
    internal static class LocalScantlingInformation
    {
        /// <summary>A longitudinal bulkhead is vertically corrugated when its corrugation has a bend radius.</summary>
        internal static bool IsVertical(int sectionId, double corrugationRadius) => corrugationRadius > 0;

        internal static double GetRadius(int sectionId, double corrugationRadius) => corrugationRadius;
    }

    /// <summary>The heights of the double bottom's longitudinal members of a section: the bottom (lower flange) and the inner bottom.</summary>
    internal static class StiffenerFacade
    {
        internal static double GetLongMemberZ_12_UFA(int sectionId, FrameType frameType, bool isBottom)
        {
            var strakes = LongModelinglModel.Instance.GetSection(sectionId)?.StrakeList ?? new List<StrakeModel>();
            var members = strakes.Where(p => isBottom ? (p.StrakeType == StrakeTypes.Bottom || p.StrakeType == StrakeTypes.Keel) : p.StrakeType == StrakeTypes.InnerBottom).ToList();
            if (members.Count == 0)
                return 0;
            return isBottom ? members.Min(p => Math.Min(p.StartZ.Value, p.EndZ.Value)) : members.Max(p => Math.Max(p.StartZ.Value, p.EndZ.Value));
        }
    }

    internal static class MathUtilityLibrary
    {
        /// <summary>The ratio e / e1 of the girder's panel sides, e1 = min(a, s) and e the other.</summary>
        internal static double eaByeFunc(double s, double a) => Math.Min(a, s) > 0 ? Math.Max(a, s) / Math.Min(a, s) : 0;
    }
}

namespace Csrs.RuleEngine
{
    /// <summary>A new attribute (the form the plate steps call).</summary>
    internal static class DataAttribute
    {
        internal static DataAttribute<double> CreateInstance(double value) => new DataAttribute<double>(value);

        internal static DataAttribute<double> CreateInstance(double value, string description, string unit) => new DataAttribute<double>(value, description, unit);
    }

    /// <summary>
    /// The plating coefficients of CSR Pt 1 Ch 6 Sec 4 (Table 1: alpha, beta, Ca-max by acceptance
    /// criteria AC-S / AC-SD and framing; Si; alpha_p) and the special widths and radii.
    /// </summary>
    internal static class AlphaHelper
    {
        public static double CalculateAlphaP(double s, double lepp) => new PlaneBulkheadFormula_feb2013().AlphaP(s, lepp);

        // Longitudinal strength members (bending efficiency above 0): alpha 0.5 longitudinally, 1.0 transversely framed; others 0.
        public static double CalculateAlpha(LoadType loadType, double benEfficiency, StiffenerPlatingTypes platingType)
            => benEfficiency > 0 ? (platingType == StiffenerPlatingTypes.Transverse ? 1.0 : 0.5) : 0.0;

        // beta: 0.9 (AC-S) / 1.05 (AC-SD) for longitudinal strength members; others Ca = Ca-max.
        public static double CalculateBeta(LoadType loadType, double benEfficiency, StiffenerPlatingTypes platingType)
            => benEfficiency > 0 ? (loadType == LoadType.Static ? 0.9 : 1.05) : CalculateCaMax(loadType, benEfficiency, platingType);

        public static double CalculateCaMax(LoadType loadType, double benEfficiency, StiffenerPlatingTypes platingType)
            => loadType == LoadType.Static ? 0.8 : 0.95;

        // Sloshing (CSR Pt 1 Ch 10 Sec 4): longitudinal strength members in the cargo region reduce Ca by the hull girder stress.
        public static double CalculateAlpha(List<EnumCompartmentRegion> region, double benEfficiency, StiffenerPlatingTypes platingType)
            => benEfficiency > 0 && region != null && region.Contains(EnumCompartmentRegion.CSRM) ? (platingType == StiffenerPlatingTypes.Transverse ? 1.0 : 0.5) : 0.0;

        public static double CalculateBeta(List<EnumCompartmentRegion> region, double benEfficiency)
            => benEfficiency > 0 && region != null && region.Contains(EnumCompartmentRegion.CSRM) ? 0.9 : 0.8;

        // Ca = beta - alpha |sigma_hg| / ReH, at most Ca-max.
        public static double CalculateCa(double sigmaHg, double reh, double alpha, double beta, double caMax) => StiffenersFormula_July2012.CsSloshing(sigmaHg, reh, alpha, beta, caMax);

        public static double CalculateSi(StrakeTypes strakeType, ShipType shipType) => StiffenersFormula_July2012.GetSi(strakeType, shipType);

        // t = 0.0158 alpha_p b sqrt(|P| / (chi Ca ReH)).
        public static double CalculateNetThickness(double alphaP, double s, double p, double si, double ca, double reh) => new PlaneBulkheadFormula_feb2013().ThicknessLateralPressure(alphaP, s, p, si, ca, reh);

        public static double CalculateSpecialW(StrakeTypes? strakeType, double l, bool isLongitudinal) => SpecialRequirementsFormula_July2012.CalculateWidth(strakeType, l, isLongitudinal ? 1 : 0);

        public static double CalculateSpecialR(StrakeTypes? strakeType, double? tnetOff, double radius) => SpecialRequirementsFormula_July2012.CalculateRadius(strakeType, tnetOff, radius);
    }

    /// <summary>
    /// Plating under steel coils (CSR Pt 1 Ch 10 Sec 5): t = K1 sqrt(1000 F / (Ca ReH)); K2 the
    /// share of the coil force the EPP's plate carries between the floors and dunnages, K1 the
    /// patch coefficient of the plate.
    /// </summary>
    internal sealed class IACS_VSR_2018
    {
        public static IACS_VSR_2018 Instance { get; } = new IACS_VSR_2018();

        /// <summary>K2: the load patch llp over the floor span l (at most 1).</summary>
        public double TminStrake(double s, double l, double llp) => l > 0 ? Math.Min(1.0, llp / l) : 1.0;

        /// <summary>K1 of the plate panel b x l under the patch share K2.</summary>
        public double TminGrdColl(double s, double l, double k2, double llp) => Math.Sqrt(Math.Max(k2, 0) * (l > 0 && s > 0 ? Math.Min(1.0, 1000 * l / s) : 1.0));

        public static double CalculateReht(double k1, double force, double ca, double reh) => ca > 0 && reh > 0 ? k1 * Math.Sqrt(1000 * Math.Abs(force) / (ca * reh)) : 0;
    }

    /// <summary>
    /// The shear strength of double bottom girders with openings (CSR Pt 1 Ch 6 Sec 6): tau_eH,
    /// the permissible shear coefficient by acceptance criteria, the opening factor H and the net
    /// web thickness t2 from t1.
    /// </summary>
    internal sealed class IACS_Rec_11_EntireAlgorithm
    {
        public static IACS_Rec_11_EntireAlgorithm Instance { get; } = new IACS_Rec_11_EntireAlgorithm();

        public double Toueh(double reh) => reh / Math.Sqrt(3);

        /// <summary>Ct: 0.75 for AC-S, 0.90 for AC-SD.</summary>
        public double LoadTypeCoefficient(LoadType loadType) => loadType == LoadType.Static ? 0.75 : 0.9;

        /// <summary>The web's shear coefficient for its framing: a transversely framed web takes the lower value.</summary>
        public double Ctpr(StiffenerPlatingTypes platingType, double a, double zoneX, double d0) => platingType == StiffenerPlatingTypes.Transverse ? 0.75 : 0.9;

        /// <summary>Opening factor: 1 for a reinforced opening, else the web depth over the depth left beside the opening.</summary>
        public double H(bool isReinforcedOpening, double openingDepthRatio, double alpha) => isReinforcedOpening || openingDepthRatio >= 1 ? 1.0 : 1.0 / (1.0 - Math.Max(openingDepthRatio, 0));

        public double tNetBottomGriderInDoubleBottom(double h, double ctpr1, double ctpr, double toueh, double eByE1, double t1) => ctpr1 > 0 ? h * t1 * ctpr / ctpr1 * Math.Sqrt(Math.Max(eByE1, 1)) : 0;
    }
}
