using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using static Csrs.RuleEngine.CompartmentEppModelNames;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The names LoadSetStiffenerCalculator.2 reads, on the inputs its constructor stores: the vessel is the principal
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
        /// Sets the load set up for the stiffener: the local scantling takes the pass's hull girder loads, compartment
        /// and spacing and the pressures its load point, the stiffener's geometry steps run on the attached plate's net
        /// thickness, then the load set's draught, hull girder and local scantling dependents.
        /// </summary>
        private void InitializeLoadSet(PrincipleParticularsModel vessel, StiffenerProperty stiffener, HullGirderLoads hullGirder, HullGirderLoads loadingCondition,
            LoadSet loadSet, LocalScantling localScantling, LocalScantling section)
        {
            localScantling.HullGirderLoads = hullGirder;
            localScantling.Compartment = CurrentCompartment;
            localScantling.Spacing = new DataAttribute<double>(stiffener.Spacing.Value, "Stiffener spacing, s", "mm");
            localScantling.Calculation.CurrentLoadPoint = stiffener.Lcp;
            localScantling.Calculation.SectionId.Value = stiffener.SectionID.Value;
            localScantling.Calculation.MemberType.Value = stiffener.MemberType.Value;
            localScantling.Calculate(stiffener, stiffener.GetPanelAttached().NetThickness);
            CurrentLoadSetApplicability.UpdateLodSetDependent(stiffener, CurrentCompartment, loadingCondition.Acceleration ?? CurrentAcceleration, loadSet, hullGirder, localScantling);
        }

        /// <summary>The dynamic load set: the draught and the dynamic external pressure components at the stiffener.</summary>
        private void InitializeDynamicLoadSet(PrincipleParticularsModel vessel, StiffenerProperty stiffener, LoadCombinationFactor lcf, HullGirderLoads loadingCondition,
            LoadSet loadSet, StiffenerCompartment compartment) =>
            CurrentLoadSetApplicability.UpdateLodSetDependent(stiffener, lcf, loadingCondition.Acceleration ?? CurrentAcceleration, loadSet, compartment.Pressure);

        /// <summary>The load case dependents of the hull girder loads (heading correction) before the dynamic pressures.</summary>
        private void PrepareDynamicPressure(PrincipleParticularsModel vessel, StiffenerProperty stiffener, LoadSet loadSet, EnumLoadCase loadCase, LocalScantling localScantling)
        {
            localScantling.HullGirderLoads.LoadCase.Value = loadCase;
            CurrentLoadSetApplicability.UpdateLodCaseDependent(stiffener, loadSet, loadCase, localScantling.HullGirderLoads);
        }

        /// <summary>
        /// The stiffener's requirements under the load set's pressure (or force): Cs from the hull girder stresses in
        /// hogging and sagging, the net section modulus Z and web thickness tw (CSR Pt 1 Ch 6 Sec 5 [1.1]) into the
        /// stiffener's intermediate results, and the calculator that applies the per-load-set checks to them.
        /// </summary>
        private LocalScantlingStiffenerCalculator GetStiffenerCalculator(LocalScantling localScantling, LoadSet loadSet, StiffenerProperty stiffener,
            HullGirderLoads hullGirder, LocalScantling section, StiffenerIntermediate selected)
        {
            MaterialModel material = stiffener.GetCriteriaMaterial();
            double reh = material.YieldStrength.Value;
            double p = Math.Abs(loadSet.TotalPressure.Value);
            double force = loadSet.TotalForce.Value;
            localScantling.Cscalc(true, localScantling.HGLoad.SigmHgHog.Value, localScantling.HGLoad.SigmHgSag.Value, reh);
            localScantling.SectionModulus_Z(p, stiffener.Spacing.Value, reh, stiffener.Lbdg.Value, loadSet.Id.Value, force);
            localScantling.NetThicknessCalc(p, stiffener.Spacing.Value, stiffener.Lshr.Value, reh / Math.Sqrt(3), loadSet.Id.Value, force);
            selected.ZNet.Value = localScantling.SectionModulus.Value;
            selected.TwNetReq.Value = localScantling.NetThickness.Value;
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

        /// <summary>Records the load set's pressures under the total pressure (CSR Pt 1 Ch 6 Sec 5 symbols).</summary>
        private void UpdatePressureRuleInfo(IntermediateLoadSet intermediate, LoadSet loadSet)
        {
            intermediate.LoadSet.TotalPressure.AddDependency(intermediate.LoadSet.InternalPressure, "1-4-6/1.1.1", "");
            intermediate.LoadSet.TotalPressure.AddDependency(intermediate.LoadSet.ExternalPressure, "1-4-5/1.1.1", "");
        }

        /// <summary>The yield stress factor of the stiffener's material (k = 235 / ReH, CSR Pt 1 Ch 3 Sec 1 [2.2]).</summary>
        private void GetMaterialPropertyValue(IntermediateLoadSet intermediate, LoadSet loadSet, LocalScantling localScantling) =>
            intermediate.MaterialProperties.YieldStressFactor.Value = 235 / CurrentStiffener.GetCriteriaMaterial().YieldStrength.Value;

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
    }

    public partial class LoadSetStiffenerCalculator
    {
        /// <summary>The local scantling of the pass (its report tree reads Cs as P, alpha as GggP, beta as PCoefficient).</summary>
        private LocalScantling GetCurrentLocalScantling() => CurrentLocalScantling;

        /// <summary>Logs the permissible bending stress coefficient Cs (P) of the load set and the coefficients it takes (CSR Pt 1 Ch 6 Sec 5 [1.1.2]).</summary>
        private static void PLogCalc(LoadSetStiffenerCalculator calculator, IntermediateLoadSet intermediate, LoadSet loadSet, LocalScantling scantling) =>
            CsrsFrameworkHelper.Log(string.Format("LoadSet:{0}, Cs:{1}, alpha:{2}, beta:{3}, Cs-max:{4}", loadSet.Id.Value, scantling.P.Value, scantling.GggP.Value,
                scantling.PCoefficient.Value, scantling.CsMax.Value), EnumCategory.General, EnumPriority.Low);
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
        public static StaticForceCalculator GetRuleCalculator(int locationId, StiffenerProfileType profileType, OrientationType orientation, StrakeTypes plateType,
            HullGirderLoads hullGirder, LocalScantling localScantling) =>
            new StaticForceCalculator(localScantling.Calculation.SectionId.Value, plateType, localScantling.Calculation.Lcp, localScantling.Calculation.Assessment,
                localScantling.Compartment, hullGirder);

        public static DynamicForceCalculator GetRuleCalculator(int locationId, StiffenerProfileType profileType, OrientationType orientation, StrakeTypes plateType,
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

    /// <summary>Names LoadSetStiffenerCalculator.2 reads on the entities, mapped on the members holding them.</summary>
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
        }

        extension<T>(DataAttribute<T> attribute)
        {
            public string Id => attribute.ID;
            public void AddReport(IDataAttribute input, string reference, string note) => attribute.AddDependency(input, reference, note);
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
            public OrientationType Orientation => stiffener.StiffenerOrientation.Value;
            public StiffenerProperty Plate => stiffener;
            public StrakeTypes PlateType => stiffener.MemberType.Value;
        }
    }
}
