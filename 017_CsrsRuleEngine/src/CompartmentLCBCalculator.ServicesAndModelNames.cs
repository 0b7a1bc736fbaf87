global using LCBLoadSetCalculator = Csrs.RuleEngine.LoadSetLCBCalculator;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Unity;
using static Csrs.RuleEngine.CompartmentEppModelNames;

namespace Csrs
{
    /// <summary>The names the design load set models are resolved under: the rule version RuleManager registers them by.</summary>
    internal static class ModelerID
    {
        internal static string DesignLoadSet => Csrs.Common.AppContext.Instance.RuleVersion.ToString();
    }
}

namespace Csrs.RuleEngine
{
    public partial class CompartmentLCBCalculator
    {
        /// <summary>Builds the compartment's sloshing pressure trail (CompartmentTreeCreation) under its design head.</summary>
        internal void UpdatePressureHeadFinal(CompartmentInformation compartment) => CompartmentTreeCreation(compartment);
    }

    /// <summary>The intermediate calculation log CompartmentLCBCalculator writes to: the program's logger.</summary>
    internal static class DebugWriter
    {
        internal static void WriteLogData(string message, EnumCategory category) => CsrsFrameworkHelper.Log(message, category, EnumPriority.Level2);
        internal static void WriteLogData(string message, Exception exception, EnumCategory category) => CsrsFrameworkHelper.Log(message, exception, category, EnumPriority.Level2);
    }

    /// <summary>A material model of a material factor k: ReH = 235 / k (CSR Pt 1 Ch 3 Sec 1 [2.2.1]).</summary>
    internal static class MaterialFactory
    {
        internal static MaterialModel CreateMaterialModel(double materialFactor)
        {
            MaterialModel material = new MaterialModel();
            material.MaterialFactor.Value = materialFactor;
            material.YieldStrength.Value = materialFactor > 0 ? 235 / materialFactor : 0;
            return material;
        }
    }

    /// <summary>The pressure's input as CompartmentLCBCalculator fills it: section, load point, member and corrugation.</summary>
    internal sealed class PressureContent
    {
        private readonly PressureInput m_input;
        internal PressureContent(PressureInput input) { m_input = input; }
        internal DataAttribute<int> TypeOfStructure { get; } = new DataAttribute<int>(0);
        internal DataAttribute<Point3D> Location { get; } = new DataAttribute<Point3D>();
        internal DataAttribute<StrakeTypes> StrakeMemberType => m_input.StrakeType;
        internal DataAttribute<bool> IsCorrugated { get; } = new DataAttribute<bool>(false);
    }

    /// <summary>The corrugation's panel aspect ratio correction (CSR Pt 1 Ch 10 Sec 4 symbols): alpha_p.</summary>
    internal sealed class CorrugationDetail
    {
        internal DataAttribute<double> Alpha_p { get; } = new DataAttribute<double>(1.0, "Correction factor for the panel aspect ratio, Alpha_p", "-");
    }

    /// <summary>The rule steps and shared data CompartmentLCBCalculator names on CGD.</summary>
    internal static class CompartmentLCBSteps
    {
        extension(Csrs.NonRuleCalculationsModule.CGD)
        {
            internal static IUnityContainer iocContainerForCalculator => ServicesLocator.Container;
            internal static PrincipleParticularsModel PrincipalParameter => PrincipleParticularsModel.Instance;
            /// <summary>The ship type the load sets are looked up for.</summary>
            internal static ShipType sm_LoadId => ServicesLocator.Current.ShipType;
            internal static EnumClassNotation CheckClassNotation(DataAttribute<EnumClassNotation> notation) => notation.Value;
            internal static string GetWatterInBallastContentTypeAsString(NDataAttribute<ContentType> contentType) => contentType.Value.ToString();

            /// <summary>A coefficient shown in a rule trail: an attribute holding the value, its description and unit.</summary>
            internal static DataAttribute<double> CreateDummyCoefficient(double value, string description, string unit) => new DataAttribute<double>(value, description, unit);

            /// <summary>
            /// Alpha of the permissible bending stress of sloshing (CSR Pt 1 Ch 10 Sec 4 Table 1), by the section's regions;
            /// a longitudinal corrugated bulkhead takes full part in hull girder bending (bending efficiency 1).
            /// </summary>
            internal static void SetCoefficientBending_Alpha(PlateLocalScantling plate, SectionModel section, double netThickness, StiffenerPlatingTypes platingType)
                => plate.SloshingAlphaCalc(section.CurrentSectionRegionList ?? new List<EnumCompartmentRegion>(), 1.0, platingType);

            internal static void SetCoefficientBending_Beta(PlateLocalScantling plate, SectionModel section, double netThickness)
                => plate.SloshingBetaCalc(section.CurrentSectionRegionList ?? new List<EnumCompartmentRegion>(), 1.0);

            /// <summary>The hull girder stress the sloshing check takes (sigma_hg).</summary>
            internal static void SetPressureHead(PlateLocalScantling plate, DataAttribute<double> sigmaHg) => plate.SigmaHgSloshing = sigmaHg;

            /// <summary>Ca = beta - alpha |sigma_hg| / ReH, ReH = 235 / k (CSR Pt 1 Ch 10 Sec 4 Table 1).</summary>
            internal static void SetPressureUnit(PlateLocalScantling plate, double sigmaHg, double materialFactor) => plate.CacalcSloshing(sigmaHg, materialFactor > 0 ? 235 / materialFactor : 0);

            /// <summary>alpha_p = 1.2 - b / (2.1 a), at most 1.0, a = lcg (m), b = the breadth (mm) (CSR Pt 1 Ch 6 Sec 4 [1.2]).</summary>
            internal static void SetCorrugationLength(PlateLocalScantling plate, double breadth, double lcg)
                => plate.CorrugationDetail.Alpha_p.Value = lcg > 0 ? new PlaneBulkheadFormula_feb2013().AlphaP(breadth, lcg) : 1.0;

            /// <summary>
            /// Net thickness of a corrugation part for sloshing (CSR Pt 1 Ch 10 Sec 4): t = 0.0158 alpha_p b sqrt(Pslh / (Ca ReH)),
            /// Pslh the largest of Pslh-lng, Pslh-t and Pslh-min (CSR Pt 1 Ch 4 Sec 6 [6]); b the part's breadth (mm).
            /// </summary>
            internal static double ThicknessForLiquidSloshLC(PlateLocalScantling plate, FrameType frameType, BulkheadType bulkheadType, CompartmentInformation compartment, StrakeTypes strakeType,
                EnumLoadingCondition loadingCondition, int sectionId, double breadth, double materialFactor, Point3D position,
                out double pslhLng, out double pslhT, out double coefficient, out double pslh, out bool useContentDensityLng, out bool useContentDensityT, out double thicknessNet, out double dFactor, out double internalPressure)
            {
                double reh = materialFactor > 0 ? 235 / materialFactor : 0;
                // The sloshing pressures of the tank's filling levels, as the plates' sloshing step takes them (no plate: its own thickness 0).
                plate.CalculateSloshingThickness(frameType, bulkheadType, compartment, strakeType, loadingCondition, sectionId, null, reh, position,
                    out pslhLng, out pslhT, out double hMax, out internalPressure, out useContentDensityLng, out useContentDensityT, out double hPart, out double rhoPart, out pslh);
                coefficient = (compartment.OpenRatio ?? new ObservableCollectionExtention<OpenRatio>()).Select(p => p.Fslh).DefaultIfEmpty(0).Max();
                dFactor = plate.CorrugationDetail.Alpha_p.Value;
                double ca = plate.PerBendingStressCoeffSloshing.Value;
                thicknessNet = ca > 0 && reh > 0 ? new PlaneBulkheadFormula_feb2013().ThicknessSloshingPressure(dFactor, breadth, pslh, ca, reh) : 0;
                return thicknessNet;
            }

            /// <summary>Builds the design head trail of the compartment the calculator sized.</summary>
            internal static void UpdatePressureHeadFinalForIntermediate(ADataModelRuleCalculator calculator, CompartmentInformation compartment)
                => (calculator as CompartmentLCBCalculator)?.UpdatePressureHeadFinal(compartment);
        }
    }

    /// <summary>Members CompartmentLCBCalculator reads under the names of another version of the data model.</summary>
    internal static class CompartmentLCBModelNames
    {
        extension(Pressure pressure)
        {
            internal PressureContent Content => Held(pressure, "Content", () => new PressureContent(pressure.Input));
            internal DataAttribute<double> MinDesignHead => Held(pressure, "MinDesignHead", () => new DataAttribute<double>(0, "Minimum design head", "m"));
        }

        extension(DataAttribute<double> attribute)
        {
            internal void Reset() => attribute.Value = 0;
        }

        extension(SectionModel section)
        {
            /// <summary>The section the structure is sized at (the load sets and sloshing steps take its id).</summary>
            internal DataAttribute<int> TypeOfStructure => section.SectionID;
            /// <summary>The section's LCB data the user entered (its corrugation length Lcg, m).</summary>
            internal LCBModel UserDefinedAttribute => section.GetLCBModel();
            internal SectionModel WebDetail => section;
            internal DataAttribute<double> FramePosition => section.X;
            /// <summary>The framing the sloshing coefficients of Table 1 take for the bulkhead: longitudinal.</summary>
            internal DataAttribute<StiffenerPlatingTypes> PropDetailsUpDk => new DataAttribute<StiffenerPlatingTypes>(StiffenerPlatingTypes.Longitudinal);
        }

        extension(StrakeMemberTypeModel lcb)
        {
            internal DataAttribute<StrakeTypes> StrakeMemberType => lcb.MemberType;
            internal DataAttribute<Point3D> Location => new DataAttribute<Point3D>(lcb.Lcp);
            /// <summary>A longitudinal corrugated bulkhead strake is corrugated.</summary>
            internal DataAttribute<bool> IsCorrugated => new DataAttribute<bool>(true);
            internal DataAttribute<double> MaterialFactor => new DataAttribute<double>(ModelManager.GetMaterial(lcb.MaterialID.Value)?.MaterialFactor.Value ?? 1.0);
        }

        extension(LoadSetApplicability applicability)
        {
            internal void Calculate(CompartmentInformation compartment, IStructureType structure, Acceleration acceleration, Pressure pressure) => applicability.UpdateCompartmentDependent(compartment, structure, acceleration, pressure);
            internal List<EnumLoadSetId> FindAssociatedLoadsetIds(ShipType shipType, CompartmentInformation compartment, EnumClassNotation notation, StrakeTypes strakeType, double startY, double endY, int sectionId, bool isDoubleSkin)
                => applicability.GetApplicableLoadSetIds(shipType, compartment, notation, strakeType, startY, endY, sectionId, isDoubleSkin) ?? new List<EnumLoadSetId>();
            internal LoadSet FindLoadSet(ShipType shipType, EnumLoadSetId loadSetId, EnumClassNotation notation) => applicability.GetLoadSet(shipType, loadSetId, notation);
        }

        extension(LoadSet loadSet)
        {
            internal LoadType ContentType => loadSet.LoadType;
        }

        extension(BendingMomentInfo bendingMoment)
        {
            /// <summary>The hull girder stress at a height z of the section at x (sigma_hg of sloshing).</summary>
            internal DataAttribute<double> ZCoordinateForBendingMoment(double z, double zNA, double iyy, double x) => bendingMoment.SigmaHgSloshingCalc(z, zNA, iyy, x);
        }

        extension(PlateLocalScantling plate)
        {
            internal DataAttribute<double> CoefficientBending_Alpha => plate.SloshingAlpha;
            internal DataAttribute<double> CoefficientBending_Beta => plate.SloshingBeta;
            internal DataAttribute<double> CoefficientBending_BetaDash => plate.PerBendingStressCoeffMaxSloshing;
            /// <summary>The web's permissible bending coefficient Ca that the trail shows with its inputs.</summary>
            internal DataAttribute<double> WebLSDisplayText => plate.PerBendingStressCoeffSloshing;
            internal CorrugationDetail CorrugationDetail => Held(plate, "CorrugationDetail", () => new CorrugationDetail());
        }

        extension(LongCorrBHDIntermediate intermediate)
        {
            /// <summary>The web's sloshing thickness, as the flanges' Tf_slh.</summary>
            internal NDataAttribute<double> Thickness => intermediate.Twslh;
            internal LCBFlangeParameters Web => Held(intermediate, "Web", () => new LCBFlangeParameters());
            internal List<Point3D> PositionOfRemoteBendingMSM => intermediate.LCPPoints;
        }

        extension(LCBFlangeParameters part)
        {
            internal NDataAttribute<double> Breadth => part.Bf;
            internal NDataAttribute<double> Thickness => part.Tf_slh;
        }

        extension(CompartmentInformation compartment)
        {
            internal List<EnumLoadSetId> AssociatedLoadsetIds { get => compartment.ApplicableLoadSets; set => compartment.ApplicableLoadSets = value; }
            internal ObservableCollectionExtention<OpenRatio> OpeningRatioCollection => compartment.OpenRatio;
            internal DataAttribute<double> InternalPressureDesignHead => Held(compartment, "InternalPressureDesignHead", () => new DataAttribute<double>(0, "Design head", "m"));
            internal DataAttribute<EnumLoadingCondition> LoadingCondition => Held(compartment, "LoadingCondition", () => new DataAttribute<EnumLoadingCondition>());
            internal DataAttribute<int> NoOfLongWashBhd => compartment.NoOfLongWashBHD;
            /// <summary>No swash bulkhead, or a single one on the centre line (CSR Pt 1 Ch 4 Sec 6 [6.4.2]).</summary>
            internal DataAttribute<bool> NoSwashBhdOrSignleAlignedSwashBhd => new DataAttribute<bool>(compartment.NoOfLongWashBHD.Value <= 1);
            internal DataAttribute<double> MaxBreadth => Held(compartment, "MaxBreadth", () => new DataAttribute<double>((compartment.OpenRatio ?? new ObservableCollectionExtention<OpenRatio>()).Select(p => p.Btkh.Value).DefaultIfEmpty(0).Max(), "Maximum breadth of the tank, btk", "m"));
            internal DataAttribute<double> WaveInduced => Held(compartment, "WaveInduced", () => new DataAttribute<double>(0, "Wave induced sloshing", "-"));
            internal DataAttribute<bool> IsLng => new DataAttribute<bool>(compartment.ContentType.Value.ToString().StartsWith("lng", StringComparison.OrdinalIgnoreCase));
        }

        extension(IntermediateCompartmentInformation intermediate)
        {
            internal ObservableCollectionExtention<OpenRatio> OpeningRatioCollection { get => intermediate.OpenRatio; set => intermediate.OpenRatio = value; }
            internal DataAttribute<double> InternalPressureDesignHead { get => Held(intermediate, "InternalPressureDesignHead", () => new DataAttribute<double>(0, "Design head", "m")); set => Hold(intermediate, "InternalPressureDesignHead", value); }
            internal DataAttribute<EnumLoadingCondition> LoadingCondition { get => Held(intermediate, "LoadingCondition", () => new DataAttribute<EnumLoadingCondition>()); set => Hold(intermediate, "LoadingCondition", value); }
            internal DataAttribute<bool> NoSwashBhdOrSignleAlignedSwashBhd { get => Held(intermediate, "NoSwashBhd", () => new DataAttribute<bool>(false)); set => Hold(intermediate, "NoSwashBhd", value); }
            internal DataAttribute<int> NoOfLongWashBhd { get => intermediate.NoOfLongWashBHD; set => intermediate.NoOfLongWashBHD = value; }
            internal DataAttribute<double> MaxBreadth { get => Held(intermediate, "MaxBreadth", () => new DataAttribute<double>(0)); set => Hold(intermediate, "MaxBreadth", value); }
            internal DataAttribute<double> SloshingPressureLng => intermediate.PslhLngMax;
            internal DataAttribute<double> SloshingPressureT => intermediate.PslhTMax;
            internal DataAttribute<double> SloshingCoefficient => Held(intermediate, "SloshingCoefficient", () => new DataAttribute<double>(0, "Sloshing coefficient", "-"));
            internal DataAttribute<double> LiquidDensity => intermediate.RhoPart;
            internal DataAttribute<bool> UseContentDensityLng => intermediate.IsRhoPartL;
            internal DataAttribute<bool> UseContentDensityT => intermediate.IsRhoPartLT;
        }

        /// <summary>The filling level nodes of the sloshing trail (CSR Pt 1 Ch 4 Sec 6 [6]).</summary>
        extension(OpenRatio openRatio)
        {
            internal DataAttribute<double> OpeningBreadth => Held(openRatio, "OpeningBreadth", () => new DataAttribute<double>(openRatio.Bslh?.Value ?? 0, "Effective sloshing breadth, bslh", "m"));
            internal DataAttribute<double> PresNet => Held(openRatio, "PresNet", () => new DataAttribute<double>(0, "Filling level factor", "-"));
            internal DataAttribute<double> WashBhdCoefficient => Held(openRatio, "WashBhdCoefficient", () => new DataAttribute<double>(0, "Wash bulkhead coefficient", "-"));
            internal DataAttribute<double> FslhRatio => Held(openRatio, "FslhRatio", () => new DataAttribute<double>(0, "Filling level ratio", "-"));
            internal DataAttribute<double> FillingLevel3 => Held(openRatio, "FillingLevel3", () => new DataAttribute<double>(0, "Filling level", "m"));
            internal DataAttribute<double> Coefficient2 => Held(openRatio, "Coefficient2", () => new DataAttribute<double>(0, "Coefficient", "-"));
            internal DataAttribute<double> Coefficient3 => Held(openRatio, "Coefficient3", () => new DataAttribute<double>(0, "Coefficient", "-"));
            internal DataAttribute<double> MaximumOfRoundedGorM => Held(openRatio, "MaximumOfRoundedGorM", () => new DataAttribute<double>(openRatio.Gm?.Value ?? 0, "Metacentric height, GM", "m"));
            internal DataAttribute<double> BreadthCoefficient => Held(openRatio, "BreadthCoefficient", () => new DataAttribute<double>(0, "Breadth coefficient", "-"));
            internal DataAttribute<double> FillingBreadth => openRatio.Btkh;
            internal double FslhContent => openRatio.FslhPart;
            internal DataAttribute<double> PslhLngContent => openRatio.PslhLngPart;
            internal DataAttribute<double> PslhTContent => openRatio.PslhTPart;
        }
    }
}
