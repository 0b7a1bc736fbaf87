using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The services CompartmentEppCalculator reaches through a locator: the container and the
    /// run's settings (rule version = the registration name of the rule objects, ship type).
    /// </summary>
    internal static class ServicesLocator
    {
        internal static IUnityContainer Container => UnityInitializer.Resolver;
        internal static ServicesSettings Current { get; } = new ServicesSettings();
    }

    internal sealed class ServicesSettings
    {
        /// <summary>The name the rule objects (Pressure, InternalPressure ...) are registered under: the rule version.</summary>
        internal string LoadCaseIdById => Csrs.Common.AppContext.Instance.RuleVersion.ToString();
        internal ShipType ShipType => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType();
        /// <summary>The design load sets are tabled per ship type (LoadSetApplicability.GetLoadSet's first argument).</summary>
        internal ShipType LoadSetCategory => ShipType;
    }

    /// <summary>
    /// The load set calculator CompartmentEppCalculator hands each selected design load set to:
    /// LoadSetEppCalculator (same constructor). While its load set step (LoadSetEppCalculator.Calculation)
    /// is not built, the selection itself is kept on the strake intermediate, one record per load
    /// set and load condition, so the EPP's load sets can be read back (EPPCalculator reads its
    /// ListOfLoadSets).
    /// </summary>
    internal sealed class LoadSetSelection : LoadSetEppCalculator
    {
        private readonly StrakeIntermediate m_selection;

        internal LoadSetSelection(LoadCombinationFactor lcf, HullGirderLoads hgLoads, Acceleration acceleration, LocalScantling localScantling, EPPModel epp, Pressure pressure, CompartmentInformation compartment, LoadSetApplicability loadSetApplicability, StrakeIntermediate strakeIntermediate)
            : base(lcf, hgLoads, acceleration, localScantling, epp, pressure, compartment, loadSetApplicability, strakeIntermediate)
        {
            m_selection = strakeIntermediate;
        }

        public override void Calculate(LoadSet loadSet)
        {
            int before = m_selection?.IntermediateLoadSetList?.Count ?? 0;
            base.Calculate(loadSet);
            if (m_selection == null || (m_selection.IntermediateLoadSetList?.Count ?? 0) > before) return;
            if (m_selection.IntermediateLoadSetList == null) m_selection.IntermediateLoadSetList = new List<IntermediateLoadSet>();
            m_selection.IntermediateLoadSetList.Add(new IntermediateLoadSet { CurrentLoadSet = loadSet.Clone() });
        }
    }

    /// <summary>Where the holds' rule definitions and holds are looked up: the non-rule calculations (013).</summary>
    internal sealed class RuleRepository
    {
        internal static RuleRepository Current { get; } = new RuleRepository();
    }

    /// <summary>
    /// Looks up the cargo hold rule definition (ruleDefine true) or the steel coil hold (false) of
    /// the hold a section lies in, as 013 FrameSpaceCalculationInfo.GetHoldorCHBCRuleDefModel does
    /// it (the "hold number" the pressure input carries is the section id: SetSectionModel).
    /// </summary>
    internal sealed class RuleLookupService
    {
        private RuleLookupService() { }
        internal static RuleLookupService Create(RuleRepository repository) => new RuleLookupService();

        internal object Lookup(int sectionId, bool ruleDefine)
        {
            object found = null;
            if (LongModelinglModel.Instance.GetSection(sectionId) != null && BulkheadFrameTableModel.Instance?.BHDInfo?.CHCollection != null)
            {
                found = new NonRuleManager().FrameSpaceInfo.GetHoldorCHBCRuleDefModel(sectionId, ruleDefine);
            }
            // No hold: no rule definition, and a hold without load conditions.
            return found ?? (ruleDefine ? null : new Hold());
        }
    }

    /// <summary>The stiffeners on a plate of a strake, by the EPP's and the strake's plate material.</summary>
    internal static class CDBStifferAccess<T> where T : StiffenerProperty
    {
        internal static List<T> GetBeanData(int eppMaterialId, int strakeMaterialId)
        {
            SectionModel section = LongModelinglModel.Instance.ActiveSectionModel;
            return (section?.StiffenersList ?? new List<StiffenerProperty>()).Where(p => p.MaterialID.Value == eppMaterialId || p.MaterialID.Value == strakeMaterialId).OfType<T>().ToList();
        }
    }

    internal static class MaterialLibrary
    {
        internal static MaterialModel GetMaterial(int materialId) => ModelManager.GetMaterial(materialId);
    }

    /// <summary>The EPP's position and tank data as the pressure and the hull girder loads take them.</summary>
    internal sealed class PressureInput
    {
        internal DataAttribute<int> HoldNumber { get; set; } = new DataAttribute<int>(0);
        internal DataAttribute<CompartmentType> TankLocation { get; set; } = new DataAttribute<CompartmentType>();
        internal Point3D Position { get; set; }
        internal DataAttribute<StrakeTypes> StrakeType { get; set; } = new DataAttribute<StrakeTypes>();
        internal DataAttribute<bool> IsTankBoundary { get; set; } = new DataAttribute<bool>(false);
        internal DataAttribute<double> Side { get; set; } = new DataAttribute<double>(0);
        internal DataAttribute<bool> IsDoubleSkin { get; set; } = new DataAttribute<bool>(false);
    }

    internal sealed class PressureResult
    {
        private readonly Pressure m_pressure;
        internal PressureResult(Pressure pressure) { m_pressure = pressure; }
        internal void Reset() => m_pressure.IntermediatePressure = new IntermediatePressure();
    }

    /// <summary>Members CompartmentEppCalculator reads under the names of another version of the data model.</summary>
    internal static class CompartmentEppModelNames
    {
        private static readonly ConditionalWeakTable<object, Dictionary<string, object>> sm_held = new ConditionalWeakTable<object, Dictionary<string, object>>();

        /// <summary>A member the data model does not hold, kept with its object.</summary>
        internal static T Held<T>(object owner, string name, Func<T> create)
        {
            Dictionary<string, object> members = sm_held.GetOrCreateValue(owner);
            lock (members)
            {
                if (!members.TryGetValue(name, out object value)) { value = create(); members[name] = value; }
                return (T)value;
            }
        }

        internal static void Hold<T>(object owner, string name, T value)
        {
            Dictionary<string, object> members = sm_held.GetOrCreateValue(owner);
            lock (members) { members[name] = value; }
        }

        extension(Logger)
        {
            internal static void Write(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);
        }

        extension(Pressure pressure)
        {
            internal PressureInput Input => Held(pressure, "Input", () => new PressureInput());
            internal PressureResult Result => new PressureResult(pressure);
        }

        extension(HullGirderLoads loads)
        {
            internal PressureInput Input => Held(loads, "Input", () => new PressureInput());
        }

        extension(LoadSetApplicability applicability)
        {
            internal void Prepare(CompartmentInformation compartment, EPPModel epp, Acceleration acceleration, Pressure pressure) => applicability.UpdateCompartmentDependent(compartment, epp, acceleration, pressure);

            /// <summary>The applicable design load sets; startY/endY are the EPP's AP and height as the caller passes them.</summary>
            internal List<EnumLoadSetId> GetLoadSetList(ShipType shipType, CompartmentInformation compartment, EnumClassNotation classNotation, StrakeTypes strakeType, double startY, double endY, int sectionId, bool isDoubleSkin)
                => applicability.GetApplicableLoadSetIds(shipType, compartment, classNotation, strakeType, startY, endY, sectionId, isDoubleSkin) ?? new List<EnumLoadSetId>();
        }

        extension(LoadSet loadSet)
        {
            internal void Calculate(ADataModelRuleCalculator calculator) => loadSet.Accept(calculator);
            internal int LoadCondId { get => loadSet.AdditionalLoadingCondId; set => loadSet.AdditionalLoadingCondId = value; }
        }

        extension(CompartmentInformation compartment)
        {
            internal List<EnumLoadSetId> LoadSetIds { get => compartment.ApplicableLoadSets; set => compartment.ApplicableLoadSets = value; }
            internal ObservableCollectionExtention<OpenRatio> OpenRatios => compartment.OpenRatio;
            internal DataAttribute<double> SloshingPressure => Held(compartment, "SloshingPressure", () => new DataAttribute<double>(0, "Sloshing pressure, Pslh", "kN/m2"));
            internal DataAttribute<double> TankLength => Held(compartment, "TankLength", () => new DataAttribute<double>(0, "Tank length, ltk", "m"));
            internal DataAttribute<double> TankBreadth => Held(compartment, "TankBreadth", () => new DataAttribute<double>(0, "Tank breadth, btk", "m"));
            internal DataAttribute<double> SwashBulkheadSpacing => Held(compartment, "SwashBulkheadSpacing", () => new DataAttribute<double>(0, "Spacing of transverse swash bulkheads", "m"));
            internal DataAttribute<double> LongitudinalBulkheadSpacing => Held(compartment, "LongitudinalBulkheadSpacing", () => new DataAttribute<double>(0, "Spacing of longitudinal bulkheads", "m"));
            internal DataAttribute<double> MinimumSloshingHead => Held(compartment, "MinimumSloshingHead", () => new DataAttribute<double>(SloshingPressureFormula_July2012.MinimumSloshingPressure(compartment.CellularTank.Value), "Minimum sloshing pressure, Pslh-min", "kN/m2"));
            /// <summary>A tank with filling levels to check (open ratio rows) is partly filled.</summary>
            internal DataAttribute<bool> IsPartiallyFilled => new DataAttribute<bool>(compartment.OpenRatio != null && compartment.OpenRatio.Count > 0);
        }

        extension(IntermediateCompartmentInformation intermediate)
        {
            internal DataAttribute<int> CompartmentId { get => intermediate.CompartmentID; set => intermediate.CompartmentID = value; }
            internal ObservableCollectionExtention<OpenRatio> OpenRatios { get => intermediate.OpenRatio; set => intermediate.OpenRatio = value; }
            internal DataAttribute<string> Name { get => intermediate.CompartmentName; set => intermediate.CompartmentName = value; }
            internal DataAttribute<double> SloshingPressure { get => Held(intermediate, "SloshingPressure", () => new DataAttribute<double>(0, "Sloshing pressure, Pslh", "kN/m2")); set => Hold(intermediate, "SloshingPressure", value); }
            internal DataAttribute<double> LongitudinalBulkheadSpacing { get => Held(intermediate, "LongitudinalBulkheadSpacing", () => new DataAttribute<double>(0)); set => Hold(intermediate, "LongitudinalBulkheadSpacing", value); }
            internal DataAttribute<double> TankBreadth { get => Held(intermediate, "TankBreadth", () => new DataAttribute<double>(0)); set => Hold(intermediate, "TankBreadth", value); }
            internal DataAttribute<double> TankLength { get => Held(intermediate, "TankLength", () => new DataAttribute<double>(0)); set => Hold(intermediate, "TankLength", value); }
            internal DataAttribute<double> SwashBulkheadSpacing { get => Held(intermediate, "SwashBulkheadSpacing", () => new DataAttribute<double>(0)); set => Hold(intermediate, "SwashBulkheadSpacing", value); }
            internal DataAttribute<double> PslhLng => intermediate.PslhLngMax;
            internal DataAttribute<double> PslhT => intermediate.PslhTMax;
            internal DataAttribute<double> PslhMin => intermediate.MinimumSloshingPressure;
            internal DataAttribute<double> HPart => intermediate.Hpart;
            internal DataAttribute<bool> IsLongitudinalSloshing => intermediate.IsRhoPartL;
            internal DataAttribute<bool> IsTransverseSloshing => intermediate.IsRhoPartLT;
        }

        extension(StrakeIntermediate intermediate)
        {
            internal List<IntermediateCompartmentInformation> IntermediateCompartments => intermediate.CompartmentList ?? (intermediate.CompartmentList = new List<IntermediateCompartmentInformation>());
        }

        /// <summary>The filling level data of a sloshing check (CSR Pt 1 Ch 4 Sec 6 [6]).</summary>
        extension(OpenRatio openRatio)
        {
            internal DataAttribute<double> EffectiveSloshingLength => openRatio.Lslh;
            internal DataAttribute<double> EffectiveSloshingBreadth => openRatio.Bslh;
            internal DataAttribute<double> FillingHeight => openRatio.HFill;
            internal DataAttribute<double> TankLengthAtFillingLevel => openRatio.Ltkh;
            internal DataAttribute<double> TankBreadthAtFillingLevel => openRatio.Btkh;
            internal DataAttribute<double> BreadthAtFillingLevel => openRatio.Btkh;
            internal DataAttribute<double> MetacentricHeight => openRatio.Gm;
            internal NDataAttribute<double> OpenRatioLongitudinal => openRatio.Alpha_wt;
            internal NDataAttribute<double> OpenRatioTransverse => openRatio.Alpha_wl;
            internal DataAttribute<double> NumberOfTransverseWebs => openRatio.Fwf;
            internal NDataAttribute<double> NumberOfSwashBulkheads => openRatio.TransWashOpenRatio;
            internal DataAttribute<double> NumberOfLongitudinalGirders => openRatio.Fgrd;
        }

        extension(EPPModel epp)
        {
            internal DataAttribute<CompartmentType> TankLocation => Held(epp, "TankLocation", () => new DataAttribute<CompartmentType>());
            internal Point3D Position => epp.Lcp;
            internal DataAttribute<bool> IsTankBoundary => Held(epp, "IsTankBoundary", () => new DataAttribute<bool>(false));
            /// <summary>The EPP's breadth ordinate (its side of the centre line).</summary>
            internal DataAttribute<double> Side => new DataAttribute<double>(epp.Lcp?.Y.Value ?? 0);
            internal DataAttribute<double> AP => epp.StartY;
            internal DataAttribute<double> FP => epp.EndY;
            internal DataAttribute<double> Height => epp.EndZ;
            internal DataAttribute<string> EppLabel => epp.EPPLabel;
            internal DataAttribute<int> EppPlateMaterialId => epp.MaterialID;
            internal DataAttribute<double?> DistanceFromBilge => Held(epp, "DistanceFromBilge", () => new DataAttribute<double?>(null));
            /// <summary>The plate's breadth (stiffener spacing, mm) and length (m).</summary>
            internal EPPModel PlateProperties => epp;
        }

        extension(StrakeModel strake)
        {
            internal DataAttribute<double> AP => strake.StartY;
            internal NDataAttribute<double> FP => strake.EndY;
            internal NDataAttribute<double> Width => strake.StrakeWidth;
            internal DataAttribute<int> PlateMaterialId => strake.MaterialID;
        }

        extension(StiffenerProperty stiffener)
        {
            internal DataAttribute<double> PositionY => stiffener.StiffenerY;
            internal DataAttribute<double> PositionZ => stiffener.StiffenerZ;
        }

        extension(SectionModel section)
        {
            internal DataAttribute<int> SectionId => section.SectionID;
            internal DataAttribute<double> DoubleBottomHeight => section.KeelHeight;
            internal SectionalProperties SectionProperties => new SectionalProperties { m_NAz = section.Zna.Value, m_Iyy = section.Iyn50.Value };
        }

        extension(PrincipleParticularsModel principal)
        {
            internal PrincipleParticularsModel PrincipleProperties => principal;
        }

        extension(CargoTankModel)
        {
            internal static CargoTankModel Current => CargoTankModel.Instance;
        }

        extension(CargoTankModel cargoTank)
        {
            /// <summary>The additional load conditions of the holds: no part of this data model tables them per cargo tank.</summary>
            internal CargoTankRuleDefine RuleDefine => null;
        }

        extension(CHRuleDefine ruleDefine)
        {
            internal CargoType? CargoTankType => ruleDefine.HFFilled.HasValue ? ruleDefine.HFFilled.Value : (CargoType?)null;
            internal CargoType? BallastCargoType => ruleDefine.HFPilled.HasValue ? ruleDefine.HFPilled.Value : (CargoType?)null;
            internal CargoType? ERCCargoType => ruleDefine.AFFilled.HasValue ? ruleDefine.AFFilled.Value : (CargoType?)null;
            internal CargoType? FatigueCargoType => ruleDefine.APFilled.HasValue ? ruleDefine.APFilled.Value : (CargoType?)null;
        }

        extension(CHLCForSC condition)
        {
            internal DataAttribute<double> CargoHeight => Held(condition, "CargoHeight", () => new DataAttribute<double>(0, "Cargo height", "m"));
        }

        extension(InternalPressure pressure)
        {
            internal AdditionalHoldConditions GetInternalHold(int holdNumber) => null;
            internal EnumLoadingCondition GetLoadingCondition(int holdNumber, int conditionIndex) => EnumLoadingCondition.Design;
        }

        /// <summary>The hull girder stress at the EPP (CSR Pt 1 Ch 10 Sec 4: sigma_hg of sloshing) at the active section.</summary>
        extension(BendingMomentInfo bendingMoment)
        {
            internal DataAttribute<double> GetHullGirderStress(double z, double zNA, double iyy, double y)
                => bendingMoment.SigmaHgSloshingCalc(z, zNA, iyy, LongModelinglModel.Instance.ActiveSectionModel?.X.Value ?? 0);
        }

        /// <summary>Permissible bending stress of sloshing (CSR Pt 1 Ch 10 Sec 4 Table 1): Ca = beta - alpha sigma_hg / ReH, at most Ca-max.</summary>
        extension(LocalScantling localScantling)
        {
            internal DataAttribute<double> PermissibleBendingStress => localScantling.PerBendingStressCoeffSloshing;
            internal DataAttribute<double> CoefficientA => localScantling.SloshingAlpha;
            internal DataAttribute<double> CoefficientB => localScantling.SloshingBeta;
            internal DataAttribute<double> CoefficientC => localScantling.PerBendingStressCoeffMaxSloshing;
            internal void SetPermissibleBendingStress(double sigmaHg, double reh) => localScantling.CacalcSloshing(sigmaHg, reh);

            /// <summary>
            /// Plating thickness for sloshing (CSR Pt 1 Ch 10 Sec 4) by the plate's own SloshingThickness, b = the EPP's breadth;
            /// alpha_p and the EPP's coefficients of Table 1 (alpha, beta: a longitudinal strength member in the cargo region,
            /// by its bending efficiency and framing; then Ca = beta - alpha |sigma_hg| / ReH), which it reads, are set first.
            /// </summary>
            internal double CalculateSloshingThickness(FrameType frameType, BulkheadType bulkheadType, CompartmentInformation compartment, StrakeTypes strakeType, EnumLoadingCondition loadingCondition, int sectionId, EPPModel plate, double reh, Point3D position,
                out double pslhLng, out double pslhT, out double hMax, out double pslhMin, out bool isLongitudinalSloshing, out bool isTransverseSloshing, out double hPart, out double rhoPart, out double pslhEffective)
            {
                if (localScantling is PlateLocalScantling plateScantling && plate != null)
                {
                    plateScantling.AlphaP.Value = new PlaneBulkheadFormula_feb2013().AlphaP(plate.EPPBreadth.Value ?? 0, plate.EPPLength.Value ?? 0);
                    List<EnumCompartmentRegion> region = LongModelinglModel.Instance.GetSection(sectionId)?.CurrentSectionRegionList ?? new List<EnumCompartmentRegion>();
                    plateScantling.SloshingAlphaCalc(region, plate.BendingCapacity.Value, plate.EPPFrameSystem.Value);
                    plateScantling.SloshingBetaCalc(region, plate.BendingCapacity.Value);
                    plateScantling.CacalcSloshing(localScantling.SigmaHgSloshing.Value, reh);
                }
                return localScantling.SloshingThickness(frameType, bulkheadType, compartment, strakeType, loadingCondition, sectionId, plate?.EPPBreadth.Value ?? 0, reh, position,
                    out pslhLng, out pslhT, out hMax, out pslhMin, out isLongitudinalSloshing, out isTransverseSloshing, out hPart, out rhoPart, out pslhEffective);
            }
        }
    }

    /// <summary>The additional load conditions of a cargo tank's rule definition.</summary>
    internal sealed class CargoTankRuleDefine
    {
        internal AdditionalLoadConditionCount AdditionalLoadConditions { get; set; }
    }

    internal sealed class AdditionalLoadConditionCount
    {
        internal DataAttribute<int> NumberOfConditions { get; set; } = new DataAttribute<int>(0);
    }

    /// <summary>A hold's additional load conditions with their cargo types.</summary>
    internal sealed class AdditionalHoldConditions
    {
        internal List<AdditionalHoldCondition> CHLoadConditions { get; } = new List<AdditionalHoldCondition>();
    }

    internal sealed class AdditionalHoldCondition
    {
        internal CargoType? CargoType { get; set; }
    }
}
