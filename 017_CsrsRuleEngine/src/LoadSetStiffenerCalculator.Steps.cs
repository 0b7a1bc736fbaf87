using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;
using Csrs.Interfaces;
using static Csrs.RuleEngine.CompartmentEppModelNames;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The names LoadSetStiffenerCalculator.Calculation reads, on the inputs its constructor stores: the vessel is the principal
    /// particulars, the upper hull girder and the loading condition the hull girder loads (with their acceleration),
    /// the hull area the load combination factors, the stiffener section the local scantling (its intermediate takes
    /// the local scantling calculators), the selected scantling the stiffener's intermediate results and the best
    /// scantling the intermediate load set of the pass.
    /// </summary>
    public partial class LoadSetStiffenerCalculator
    {
        private PrincipleParticularsModel Vessel => PrincipleParticularsModel.Instance;
        private StiffenerProperty Stiffener => CurrentStiffener;
        private HullGirderLoads UpperHullGirder => HGLoads;
        private HullGirderLoads CurrentLoadingCondition => HGLoads;
        private LoadCombinationFactor HullArea => Lcf;
        private LocalScantling LocalScantling => CurrentLocalScantling;
        private LocalScantling StiffenerSection => CurrentLocalScantling;
        private StiffenerIntermediate SelectedScantling => IntermediateStiffener;
        private IntermediateLoadSet BestScantling => m_intermediateLoadsetInfo;
        private StiffenerCompartment Compartment => new StiffenerCompartment(CurrentCompartment, CurrentLocalScantling.Calculation, CurrentPressure);

        /// <summary>
        /// Sets the load set up for the stiffener: the local scantling takes the pass's hull girder loads (set up with the
        /// pass's acceleration), compartment and spacing and the pressures its load point, the stiffener's geometry steps
        /// run on the attached plate's net thickness, then the load set's draught, hull girder and local scantling dependents.
        /// </summary>
        private void InitializeLoadSet(PrincipleParticularsModel vessel, StiffenerProperty stiffener, HullGirderLoads hullGirder, HullGirderLoads loadingCondition,
            LoadSet loadSet, LocalScantling localScantling, LocalScantling section)
        {
            localScantling.HullGirderLoads = hullGirder;
            hullGirder.Acceleration = CurrentAcceleration;
            localScantling.Compartment = CurrentCompartment;
            localScantling.Spacing = new DataAttribute<double>(stiffener.Spacing.Value, "Stiffener spacing, s", "mm");
            localScantling.Calculation.CurrentLoadPoint = stiffener.Lcp;
            localScantling.Calculation.SectionId.Value = stiffener.SectionID.Value;
            localScantling.Calculation.MemberType.Value = stiffener.MemberType.Value;
            localScantling.Calculate(stiffener, stiffener.GetPanelAttached().NetThickness);
            CurrentLoadSetApplicability.UpdateLodSetDependent(stiffener, CurrentCompartment, loadingCondition.Acceleration, loadSet, hullGirder, localScantling);
        }

        /// <summary>The dynamic load set: the draught and the dynamic external pressure components at the stiffener.</summary>
        private void InitializeDynamicLoadSet(PrincipleParticularsModel vessel, StiffenerProperty stiffener, LoadCombinationFactor lcf, HullGirderLoads loadingCondition,
            LoadSet loadSet, StiffenerCompartment compartment) =>
            CurrentLoadSetApplicability.UpdateLodSetDependent(stiffener, lcf, loadingCondition.Acceleration, loadSet, compartment.Pressure);

        /// <summary>The load case dependents of the hull girder loads (heading correction) before the dynamic pressures.</summary>
        private void PrepareDynamicPressure(PrincipleParticularsModel vessel, StiffenerProperty stiffener, LoadSet loadSet, EnumLoadCase loadCase, LocalScantling localScantling)
        {
            localScantling.HullGirderLoads.LoadCase.Value = loadCase;
            CurrentLoadSetApplicability.UpdateLodCaseDependent(stiffener, loadSet, loadCase, localScantling.HullGirderLoads);
        }

        /// <summary>
        /// The stiffener's requirements under the load set's pressure (or force): the stiffener calculator's load set step
        /// (StiffenerCalculator.LoadSetProcessStiffener.SizeLoadSet: Cs, Z and tw, CSR Pt 1 Ch 6 Sec 5 [1.1]) sizes it into the
        /// stiffener's intermediate results under the pass's hull girder loads, and the calculator applies the per-load-set checks to them.
        /// </summary>
        private LocalScantlingStiffenerCalculator GetStiffenerCalculator(LocalScantling localScantling, LoadSet loadSet, StiffenerProperty stiffener,
            HullGirderLoads hullGirder, LocalScantling section, StiffenerIntermediate selected)
        {
            StiffenerCalculator.LoadSetProcessStiffener.SizeLoadSet(localScantling, loadSet, stiffener, selected, hullGirder, stiffener.GetCriteriaMaterial());
            return new LocalScantlingStiffenerCalculator(hullGirder, loadSet, stiffener, CurrentCompartment, localScantling, selected);
        }

        /// <summary>The intermediate load set of the pass (its id counted on), with the required section modulus and load case.</summary>
        private IntermediateLoadSet SetId(ref int id, IntermediateHullGirder hullGirder, IntermediateLocalScantling scantling, LoadSet loadSet, bool isEpp,
            StiffenerProperty stiffener, HullGirderLoads hullGirderLoads, string loadingCondition, string acceleration) =>
            SetId(ref id, hullGirder, scantling, loadSet, isEpp, stiffener, hullGirderLoads, hullGirderLoads.LoadCase.Value, acceleration);

        private IntermediateLoadSet SetId(ref int id, IntermediateHullGirder hullGirder, IntermediateLocalScantling scantling, LoadSet loadSet, bool isEpp,
            StiffenerProperty stiffener, HullGirderLoads hullGirderLoads, EnumLoadCase loadCase, string acceleration)
        {
            var intermediate = new IntermediateLoadSet(ref id, hullGirder, scantling, loadSet, isEpp, stiffener, CurrentCompartment, null, null);
            intermediate.CurrentLocalScantling.SectionModulus = new DataAttribute<double>(scantling.SectionModulus.Value, "Required net section modulus", "cm3");
            intermediate.CurrentLocalScantling.BendingMomentFactor.Value = IntermediateStiffener.Fbdg.Value;
            intermediate.CurrentLocalScantling.ShearForceFactor.Value = IntermediateStiffener.Fshr.Value;
            intermediate.LoadCase.Value = loadCase;
            return intermediate;
        }

        /// <summary>The pass's intermediate load set becomes the best scantling the chains below are built on.</summary>
        private void UpdateIntermediateLoadSet(IntermediateLoadSet intermediate) => m_intermediateLoadsetInfo = intermediate;

        /// <summary>Records the load set's internal and external pressures under its total pressure.</summary>
        private void UpdatePressureRuleInfo(IntermediateLoadSet intermediate, LoadSet loadSet)
        {
            intermediate.LoadSet.TotalPressure.AddDependency(intermediate.LoadSet.InternalPressure, "", "");
            intermediate.LoadSet.TotalPressure.AddDependency(intermediate.LoadSet.ExternalPressure, "", "");
        }

        /// <summary>The yield stress factor (material factor k) of the stiffener's material.</summary>
        private void GetMaterialPropertyValue(IntermediateLoadSet intermediate, LoadSet loadSet, LocalScantling localScantling) =>
            intermediate.MaterialProperties.YieldStressFactor.Value = CurrentStiffener.GetCriteriaMaterial().MaterialFactor.Value;

        /// <summary>Transverse frames and girders carry the bending and shear span coefficients of their load set as inputs of the chain.</summary>
        private void CheckTransverseFrameGirderEntry(IntermediateLoadSet intermediate)
        {
            if (CurrentStiffener.MemberType.Value == StrakeTypes.TransverseStiffener)
            {
                intermediate.DataContainer.RequiredNetModulus.AddDependency(IntermediateStiffener.Lbdg, "1-3-7/1.1.2", "");
                intermediate.DataContainer.RequiredNetThickness.AddDependency(IntermediateStiffener.Lshr, "1-3-7/1.1.3", "");
            }
        }

        /// <summary>The force load set's requirements stand for the load set: its required thickness and modulus.</summary>
        private void SetSelectedBestScantlingInLoadSet(IntermediateLoadSet intermediate, LoadSet loadSet, LocalScantling localScantling, object loadingCondition, HullGirderLoads hullGirder)
        {
            loadSet.RequiredThickness.Value = intermediate.DataContainer.RequiredNetThickness.Value;
            loadSet.RequiredModulus.Value = intermediate.DataContainer.RequiredNetModulus.Value;
        }

        /// <summary>The local scantling of the pass (its report tree reads Cs as P, alpha as GggP, beta as PCoefficient).</summary>
        private LocalScantling GetCurrentLocalScantling() => CurrentLocalScantling;

        /// <summary>Logs the permissible bending stress coefficient Cs (P) of the load set and the coefficients it takes (CSR Pt 1 Ch 6 Sec 5 [1.1.2]).</summary>
        private static void PLogCalc(LoadSetStiffenerCalculator calculator, IntermediateLoadSet intermediate, LoadSet loadSet, LocalScantling scantling) =>
            CsrsFrameworkHelper.Log(string.Format("LoadSet:{0}, Cs:{1}, alpha:{2}, beta:{3}, Cs-max:{4}", loadSet.Id.Value, scantling.P.Value, scantling.GggP.Value,
                scantling.PCoefficient.Value, scantling.CsMax.Value), EnumCategory.General, EnumPriority.Low);

        /// <summary>The structure the force tree describes: the stiffener in its compartment's hold.</summary>
        private StiffenerClassHull ClassHull => new StiffenerClassHull(CurrentStiffener, CurrentCompartment);
    }

    /// <summary>The stiffener as the force tree reads it: its member type, hold number, assessment and load point.</summary>
    public class StiffenerClassHull
    {
        private readonly StiffenerProperty m_stiffener;
        private readonly CompartmentInformation m_compartment;

        public StiffenerClassHull(StiffenerProperty stiffener, CompartmentInformation compartment)
        {
            m_stiffener = stiffener;
            m_compartment = compartment;
        }

        public StiffenerClassHull StrakeCalculators => this;
        public StiffenerClassHull AssessmentSettings => this;
        public StrakeTypes StrakeType => m_stiffener.MemberType.Value;
        public NDataAttribute<int> HoldNumber => m_compartment.CargoHoldNumber;
        public AssessmentType AssessmentType => m_stiffener.CurrentAssessment.Value;
        public Point3D Position => m_stiffener.Lcp;
    }

    /// <summary>The pressure components of a load set that its force tree links (CSR Pt 1 Ch 4 Sec 6 [4]).</summary>
    public class LoadSetComponents
    {
        public DataAttribute<double> PressureFwd { get; } = new DataAttribute<double>(0, "Pressure forward of the bulkhead", "kN/m2");
        public DataAttribute<double> PressureAft { get; } = new DataAttribute<double>(0, "Pressure aft of the bulkhead", "kN/m2");
        public DataAttribute<double> CargoDensity { get; } = new DataAttribute<double>(0, "Cargo density", "t/m3");
        public DataAttribute<double> XCoordinate { get; } = new DataAttribute<double>(0, "X coordinate of the centre of gravity of the hold", "m");
        public DataAttribute<double> YCoordinate { get; } = new DataAttribute<double>(0, "Y coordinate of the centre of gravity of the hold", "m");
        public DataAttribute<double> CargoHeight { get; } = new DataAttribute<double>(0, "Height of the cargo", "m");
        public DataAttribute<double> FillingHeight { get; } = new DataAttribute<double>(0, "Filling height", "m");
        public DataAttribute<double> HoldGeometry { get; } = new DataAttribute<double>(0, "Geometry of the cargo hold", "-");
        public DataAttribute<double> VerticalAcceleration { get; } = new DataAttribute<double>(0, "Vertical acceleration", "m/s2");
        public DataAttribute<double> InertiaPressure { get; } = new DataAttribute<double>(0, "Inertial pressure", "kN/m2");
    }

    /// <summary>The project's principal particulars.</summary>
    public static class ProjectContext
    {
        public static PrincipleParticularsModel Current => PrincipleParticularsModel.Instance;
    }

    /// <summary>The load combination factors of the rule version (CSR Pt 1 Ch 4 Sec 2).</summary>
    public static class LoadCombinationFactorCalculator
    {
        public static double GetLoadCombinationFactor(AssessmentType assessment, EnumLoadCase loadCase, EnumLCF factor, double x, double ft, double ruleLength) =>
            UnityInitializer.Resolver.Resolve<LoadCombinationFactor>(Csrs.Common.AppContext.Instance.RuleVersion.ToString()).GetLCFValue(assessment, loadCase, factor, x, ft, ruleLength);
    }

    /// <summary>The project's cargo holds by hold number (1 the first): their steel coil loading conditions or their rule definition.</summary>
    public class CargoHoldList
    {
        public object GetItem(int holdNumber, bool ruleDefine)
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            System.Collections.IList holds = ruleDefine ? (System.Collections.IList)root?.CargoTankModel?.CTBCColl?.CHRuleDefineColl : root?.SteelCoilModel?.HoldColl;
            return holds != null && holdNumber >= 1 && holdNumber <= holds.Count ? holds[holdNumber - 1] : null;
        }
    }

    /// <summary>
    /// The dynamic load cases (the equivalent design waves, CSR Pt 1 Ch 4 Sec 2): the members of EnumLoadCase in the
    /// first commit. The enum has since gained members the rule formulas and entities name, so the load set calculators
    /// that run "every load case" take these.
    /// </summary>
    public static class DynamicLoadCases
    {
        public static readonly EnumLoadCase[] All =
        {
            EnumLoadCase.HSM_1, EnumLoadCase.HSM_2, EnumLoadCase.HSA_1, EnumLoadCase.HSA_2, EnumLoadCase.FSM_1, EnumLoadCase.FSM_2,
            EnumLoadCase.BSR_1P, EnumLoadCase.BSR_2P, EnumLoadCase.BSR_1S, EnumLoadCase.BSR_2S, EnumLoadCase.BSP_1P, EnumLoadCase.BSP_2P,
            EnumLoadCase.BSP_1S, EnumLoadCase.BSP_2S, EnumLoadCase.OST_1P, EnumLoadCase.OST_2P, EnumLoadCase.OST_1S, EnumLoadCase.OST_2S,
            EnumLoadCase.OSA_1P, EnumLoadCase.OSA_2P, EnumLoadCase.OSA_1S, EnumLoadCase.OSA_2S
        };
    }

    /// <summary>The report key under which a load set's ids stand in its pressure groups.</summary>
    public static class LOG
    {
        public const string D_IL101_LOAD_LOAD = "D_IL101_LOAD_LOAD";
    }

    /// <summary>The compartment of a load set pass with the load point its pressures are calculated at and its pressure.</summary>
    public class StiffenerCompartment
    {
        public StiffenerCompartment(CompartmentInformation information, IntermediatePressure pressures, Pressure pressure)
        {
            Information = information;
            Pressures = pressures;
            Pressure = pressure;
        }

        public CompartmentInformation Information { get; }
        public IntermediatePressure Pressures { get; }
        public Pressure Pressure { get; }
    }

    /// <summary>The static and dynamic pressure calculators of a load set on a compartment.</summary>
    public static class StaticPressureCalculatorFactory
    {
        public static StaticPressureCalculator GetRuleCalculator(LoadSet loadSet, HullGirderLoads hullGirder, StiffenerCompartment compartment) =>
            new StaticPressureCalculator(loadSet, compartment.Information, compartment.Pressure);
    }

    public static class DynamicPressureCalculatorFactory
    {
        public static DynamicPressureCalculator GetRuleCalculator(HullGirderLoads hullGirder, LoadCombinationFactor lcf, Acceleration acceleration, StiffenerCompartment compartment) =>
            new DynamicPressureCalculator(compartment.Information, lcf, acceleration, compartment.Pressure);
    }

    /// <summary>The static and dynamic girder (force) load calculators at the local scantling's load point.</summary>
    public static class GirderLoadCalculatorFactory
    {
        public static StaticForceCalculator GetRuleCalculator(int locationId, StiffenerProfileType profileType, FrameType orientation, StrakeTypes plateType,
            HullGirderLoads hullGirder, LocalScantling localScantling) =>
            new StaticForceCalculator(localScantling.Calculation.SectionId.Value, plateType, localScantling.Calculation.Lcp, localScantling.Calculation.Assessment,
                localScantling.Compartment, hullGirder);

        public static DynamicForceCalculator GetRuleCalculator(int locationId, StiffenerProfileType profileType, FrameType orientation, StrakeTypes plateType,
            Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, LocalScantling localScantling, HullGirderLoads hullGirder) =>
            new DynamicForceCalculator(localScantling.Calculation.SectionId.Value, plateType, localScantling.Calculation.Lcp, localScantling.Calculation.Assessment,
                acceleration, loadCase, lcf, hullGirder, localScantling.Compartment);
    }

    /// <summary>The hull girder load calculators of a load set on the local scantling's hull girder loads.</summary>
    public static class HGLoadCalculatorUtil
    {
        public static StaticHGLoadCalculator GetHGLoadCalculatorForLoadsetFramework(LoadSet loadSet, LocalScantling localScantling) =>
            new StaticHGLoadCalculator(loadSet, localScantling.HullGirderLoads);

        public static DynamicHGLoadCalculator GetHGLoadCalculatorForLoadset(LoadSet loadSet, Acceleration acceleration, LoadCombinationFactor lcf, LocalScantling localScantling) =>
            new DynamicHGLoadCalculator(loadSet, acceleration, lcf, localScantling.HullGirderLoads);
    }

    /// <summary>Names LoadSetStiffenerCalculator.Calculation reads on the entities, mapped on the members holding them.</summary>
    public static class LoadSetStiffenerModelNames
    {
        extension(IntermediateLoadSet intermediate)
        {
            public IntermediateLocalScantling DataContainer => intermediate.CurrentLocalScantling;
            public IntermediateLocalScantling MaterialProperties => intermediate.CurrentLocalScantling;
            public IntermediateLoadSet Condition => intermediate;
        }

        extension(IntermediateLocalScantling scantling)
        {
            public DataAttribute<double> RequiredNetModulus => scantling.SectionModulus;
            public DataAttribute<double> RequiredNetThickness => scantling.NetThickness;
            public DataAttribute<double> Chi => scantling.Si;
            public DataAttribute<double> Ct => scantling.PerShearStressCoeff;
            public DataAttribute<double> Cs => scantling.PerBendingStressCoeff;
            public DataAttribute<double> CsMax => scantling.PerBendingStressCoeffMax;
            public DataAttribute<double> YieldStressFactor => scantling.MaterialFactor;
            /// <summary>The bending moment and shear force factors f_bdg / f_shr of the load set (CSR Pt 1 Ch 6 Sec 5 Table 1).</summary>
            public DataAttribute<double> BendingMomentFactor => Held(scantling, "BendingMomentFactor", () => new DataAttribute<double>(0, "Bending moment factor, f_bdg", "-"));
            public DataAttribute<double> ShearForceFactor => Held(scantling, "ShearForceFactor", () => new DataAttribute<double>(0, "Shear force factor, f_shr", "-"));
            public void AddCalculator(ADataModelRuleCalculator calculator) => scantling.Accept(calculator);
        }

        extension(LocalScantling scantling)
        {
            /// <summary>The hull girder loads, compartment and stiffener spacing of the load set pass (set by the load set stiffener calculator).</summary>
            public HullGirderLoads HullGirderLoads { get => Held<HullGirderLoads>(scantling, "HullGirderLoads", () => null); set => Hold(scantling, "HullGirderLoads", value); }
            public CompartmentInformation Compartment { get => Held<CompartmentInformation>(scantling, "Compartment", () => null); set => Hold(scantling, "Compartment", value); }
            public DataAttribute<double> Spacing { get => Held<DataAttribute<double>>(scantling, "Spacing", () => null); set => Hold(scantling, "Spacing", value); }
            public DataAttribute<double> Cs => scantling.PerBendingStressCoeff;
            public DataAttribute<double> CsMax => scantling.PerBendingStressCoeffMax;
            public IntermediateLocalScantling Calculators => scantling.LocalScantlingIntermediate;
            public IntermediateHullGirder HGLoad => scantling.HullGirderLoads.HullGirderIntermediate;
            /// <summary>The number of load points n2 per load point index of the hold (CSR Pt 1 Ch 4 Sec 6 symbols).</summary>
            public List<double> LoadMagnitudes => scantling.HullGirderLoads.NumberOfLoadPoints.OrderBy(x => x.Key).Select(x => (double)x.Value).ToList();
            /// <summary>The distance between the outermost load points llp per load point index.</summary>
            public List<double> DistanceFromTopOfStructure => scantling.HullGirderLoads.Llp.OrderBy(x => x.Key).Select(x => x.Value).ToList();
            public double FloorSpacing => scantling.HullGirderLoads.DistanceBetFloors;
            /// <summary>The permissible bending stress coefficient Cs and its alpha and beta (CSR Pt 1 Ch 6 Sec 5 [1.1.2]), as the pressure tree names them.</summary>
            public DataAttribute<double> P => scantling.PerBendingStressCoeff;
            public DataAttribute<double> GggP => scantling.Alpha;
            public DataAttribute<double> PCoefficient => scantling.Beta;
        }

        extension(LoadSet loadSet)
        {
            public DataAttribute<double> TotalLoad => loadSet.TotalForce;
            public DataAttribute<double> StaticLoad => loadSet.Force1;
            public DataAttribute<double> DynamicLoad => loadSet.Force2;
            public DataAttribute<double> RequiredThickness => Held(loadSet, "RequiredThickness", () => new DataAttribute<double>(0, "Required net thickness of the load set", "mm"));
            public DataAttribute<double> RequiredModulus => Held(loadSet, "RequiredModulus", () => new DataAttribute<double>(0, "Required net section modulus of the load set", "cm3"));
            public void GirderLoad(ADataModelRuleCalculator calculator) => loadSet.Accept(calculator);
            /// <summary>The pressure tree's names: the internal and external pressure groups and models, the design pressure P and the static and dynamic components.</summary>
            public DataAttribute<double> FirstGroup { get => Held(loadSet, "FirstGroup", () => new DataAttribute<double>(0, "Internal pressure group", "kN/m2")); set => Hold(loadSet, "FirstGroup", value); }
            public DataAttribute<double> SecondGroup { get => Held(loadSet, "SecondGroup", () => new DataAttribute<double>(0, "External pressure group", "kN/m2")); set => Hold(loadSet, "SecondGroup", value); }
            public DataAttribute<EnumLoadSetId> OtherLoadSetId { get => Held(loadSet, "OtherLoadSetId", () => new DataAttribute<EnumLoadSetId>(loadSet.Id.Value, "LoadSetID", "-")); set => Hold(loadSet, "OtherLoadSetId", value); }
            public DataAttribute<double> PsdDefinitionValue => loadSet.TotalPressure;
            public DataAttribute<double> PressureModel => loadSet.InternalPressure;
            public DataAttribute<double> PressureModel_d => loadSet.ExternalPressure;
            public DataAttribute<double> InternalPdl => loadSet.IntPressure1;
            public DataAttribute<double> InternalDynamicPdl => loadSet.IntPressure2;
            public DataAttribute<double> ExternalPdl => loadSet.ExtPressure1;
            public DataAttribute<double> ExternalDynamicPdl => loadSet.ExtPressure2;
            public DataAttribute<double> StaticPressure => loadSet.IntPressure1;
            public DataAttribute<double> DynamicPressure => loadSet.IntPressure2;
            public LoadSetComponents Components => Held(loadSet, "Components", () => new LoadSetComponents());
            /// <summary>The hold loading condition (1 the first) the load set stands for.</summary>
            public int LoadingConditionNumber { get => Held(loadSet, "LoadingConditionNumber", () => 1); set => Hold(loadSet, "LoadingConditionNumber", value); }
        }

        extension<T>(DataAttribute<T> attribute)
        {
            public string Id => attribute.ID;
            public void AddReport(IDataAttribute input, string reference, string note) => attribute.AddDependency(input, reference, note);
        }

        extension(DataAttribute<double> attribute)
        {
            public string TableNo { get => attribute.Reference; set => attribute.Reference = value; }
        }

        extension(IntermediateLoadSet intermediate)
        {
            public IntermediateLoadSet DynamicLoadCase => intermediate;
            public EnumLoadCase LoadCaseType => intermediate.LoadCase.Value;
        }

        extension(HullGirderLoads hullGirder)
        {
            public double FloorSpacing => hullGirder.DistanceBetFloors;
            public Dictionary<int, int> InnerBottomLoadPoints => hullGirder.NumberOfLoadPoints;
        }

        extension(CompartmentInformation compartment)
        {
            public Point3D CentreOfGravity => compartment.COG;
        }

        extension(Hold hold)
        {
            public Csrs.Common.StructuralObjects.ObservableCollectionExtention<CHLCForSC> LoadingConditions => hold.LoadConditions;
        }

        extension(CHLCForSC condition)
        {
            public NDataAttribute<double> Mass => condition.SCMass;
            public NDataAttribute<int> FillingLevel => condition.SCTiers;
            /// <summary>The load points: the dunnages of a coil.</summary>
            public NDataAttribute<int> LoadPointCount => condition.Dunnages;
            public NDataAttribute<int> HopperLoadPoints => condition.Dunnages;
            public DataAttribute<double> Density => Held(condition, "Density", () => new DataAttribute<double>(0, "Cargo density, rho_c", "t/m3"));
        }

        extension(CHRuleDefine ruleDefine)
        {
            public NDataAttribute<double> HoldBreadth => ruleDefine.BH;
            public NDataAttribute<double> InnerBottomBreadth => ruleDefine.BIB;
            public NDataAttribute<double> HopperHeight => ruleDefine.HHPL;
            /// <summary>A mid-hold definition's breadths and heights are taken as they are (CHRuleDefine.IsMidHold).</summary>
            public DataAttribute<bool> IsUserDefined => ruleDefine.IsMidHold;
        }

        extension(SectionModel)
        {
            /// <summary>The first section whose frame lies within the frames of the hold's compartments.</summary>
            public static SectionModel GetByHoldNumber(int holdNumber)
            {
                Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                var compartments = root?.CompartmentInformationModel?.CompInfoColl?.Where(c => c.CargoHoldNumber.Value == holdNumber).ToList();
                if (compartments == null || compartments.Count == 0) return null;
                int aft = compartments.Min(c => c.StartFrame.Value), fore = compartments.Max(c => c.EndFrame.Value);
                return root.LongModelinglModel?.SectionList?.FirstOrDefault(x => x.FrameNo.Value >= aft && x.FrameNo.Value <= fore);
            }
        }

        extension(SectionModel section)
        {
            /// <summary>The hold's breadth, hopper height and inner bottom breadth per loading condition where the section gives them.</summary>
            public Dictionary<EnumLoadingCondition, double> HoldBreadths => Held(section, "HoldBreadths", () => new Dictionary<EnumLoadingCondition, double>());
            public Dictionary<EnumLoadingCondition, double> HopperHeights => Held(section, "HopperHeights", () => new Dictionary<EnumLoadingCondition, double>());
            public Dictionary<EnumLoadingCondition, double> InnerBottomBreadths => Held(section, "InnerBottomBreadths", () => new Dictionary<EnumLoadingCondition, double>());
        }

        extension(NonRuleManager)
        {
            public static NonRuleManager Instance => ContainerConfiguration.Container.Resolve<INonRuleManager>() as NonRuleManager ?? new NonRuleManager();
        }

        extension(NonRuleManager manager)
        {
            public CargoHoldList CargoHolds => new CargoHoldList();
        }

        extension(DataAttribute<EnumLoadSetId> loadSetId)
        {
            public EnumLoadSetId EnumLoadSetId => loadSetId.Value;
        }

        extension(double value)
        {
            public DataAttribute<double> ValueString(string description, string unit) => new DataAttribute<double>(value, description, unit);
        }

        extension(DataAttribute<EnumLoadingCondition> condition)
        {
            public EnumLoadingCondition Type => condition.Value;
        }

        extension(DataAttribute<double> attribute)
        {
            public DataFormula CalcRule { get => attribute.Formula; set => attribute.SetFormula(value); }
        }

        extension(Acceleration acceleration)
        {
            /// <summary>The ship motions and their coefficients (CSR Pt 1 Ch 4 Sec 3) under the force tree's names.</summary>
            public DataAttribute<double> RollAngle => acceleration.Theta;
            public DataAttribute<double> RollPeriod => acceleration.Ttheta;
            public DataAttribute<double> PitchAngle => acceleration.Phi;
            public DataAttribute<double> PitchPeriod => acceleration.Tphi;
            public DataAttribute<double> PitchWaveLength => acceleration.LamdaPhi;
            public DataAttribute<double> RollAcceleration => acceleration.Aroll;
            public DataAttribute<double> PitchAcceleration => acceleration.Apitch;
            public DataAttribute<double> SwayAcceleration => acceleration.Asway;
            public DataAttribute<double> HeaveAcceleration => acceleration.Aheave;
            public DataAttribute<double> TransverseAcceleration => acceleration.AyEnv;
            public DataAttribute<double> MetacentricHeight => acceleration.Gm;
            public DataAttribute<double> RollRadiusOfGyration => acceleration.Kr;
            public DataAttribute<double> BilgeKeelCoefficient => acceleration.Fbk;
            public DataAttribute<double> DraughtRatio => acceleration.Ft;
            public DataAttribute<double> SwayFps => acceleration.FpSwayAcceleration;
            public DataAttribute<double> HeaveFps => acceleration.FpHeaveAcceleration;
            public DataAttribute<double> PitchAngleFps => acceleration.FpPitchAngle;
            public DataAttribute<double> PitchAccelerationFps => acceleration.FpPitchAcceleration;
            public Acceleration LoadCombinationFactors => acceleration;
            public static Acceleration Copy(Acceleration source) => source.Clone();
        }

        extension(IntermediateHullGirder hullGirder)
        {
            public void AddCalculator(ADataModelRuleCalculator calculator) => hullGirder.Accept(calculator);
            /// <summary>The stiffener spacing the hull girder values of the pass were taken at.</summary>
            public double SpacingValue { get => Held(hullGirder, "SpacingValue", () => 0.0); set => Hold(hullGirder, "SpacingValue", value); }
        }

        extension(StiffenerIntermediate intermediate)
        {
            public List<IntermediateLoadSet> IntermediateResults => intermediate.LoadSets ?? (intermediate.LoadSets = new List<IntermediateLoadSet>());
            public List<IntermediateLoadSet> IntermediateLoadSets => intermediate.IntermediateResults;
            /// <summary>The offered (provided) section modulus of the stiffener.</summary>
            public NDataAttribute<double> Provides => intermediate.ZOff;
        }

        extension(HullGirderLoads hullGirder)
        {
            public string Name => hullGirder.LoadCase.Value.ToString();
        }

        extension(Acceleration acceleration)
        {
            public string Name => acceleration.Loadcase.Value.ToString();
        }

        extension(DynamicPressureCalculator calculator)
        {
            public void CalculateData(LoadSet loadSet, EnumLoadCase loadCase, LocalScantling localScantling) => calculator.Fill(loadSet, loadCase, localScantling.HullGirderLoads);
        }

        extension(DynamicHGLoadCalculator calculator)
        {
            public void Calculate(EnumLoadCase loadCase) => calculator.Update(loadCase);
        }

        extension(StiffenerProperty stiffener)
        {
            public StiffenersModel Profile => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.ProjectLibrary?.StiffenersList?.FirstOrDefault(x => x.StiffProfID.Value == stiffener.StiffProfile.Value);
            public StiffenerProperty Plate => stiffener;
            public StrakeTypes PlateType => stiffener.MemberType.Value;
        }
    }
}
