/*
 * Adapts the program's data model to the names CompartmentStiffenerCalculator reads. Static
 * classes reach the run's shared services, such as the Unity container, the ship type, principal
 * particulars, materials, the logger and the rule repository, mostly through ServicesLocator at
 * the moment of each call. Small wrapper classes and C# extension blocks map those names onto the
 * real properties of PressureInput, LoadSet, StiffenerProperty, CompartmentInformation, OpenRatio
 * and the intermediate records. Attributes the model has no property for are attached to their
 * owning objects through Held and Hold under string keys. LocalScantling also gets the stiffener's
 * lateral pressure, required section modulus and required shear area formulas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using Unity;
using static Csrs.RuleEngine.CompartmentEppModelNames;

namespace Csrs.RuleEngine
{
    public partial class CompartmentStiffenerCalculator
    {
        /// <summary>The calculator the compartment's load sets are worked out in context of: this one.</summary>
        private CompartmentStiffenerCalculator CalculationContext => this;

        /// <summary>The project's cargo tanks.</summary>
        private CargoTankModel CargoTankModel => CargoTankModel.Instance;

        /// <summary>Whether fermenting grains and liquors are carried (the cargo tank model's applicability of them).</summary>
        public bool CargoApplicability { get; set; }
    }

    /// <summary>The run's shared services as CompartmentStiffenerCalculator names them: container, ship, project data.</summary>
    internal static class CommonData
    {
        /// <summary>
        /// Read from ServicesLocator on every access, so it is whatever container is current when
        /// the caller resolves from it.
        /// </summary>
        internal static IUnityContainer Configurer => ServicesLocator.Container;
        /// <summary>
        /// One ShipInformation is built for the type and shared; its properties query
        /// ServicesLocator.Current on every read, so the values follow the current run rather than
        /// the moment of construction.
        /// </summary>
        internal static ShipInformation ShipInfo { get; } = new ShipInformation();
        internal static PrincipleParticularsModel PrincipleParticulars => PrincipleParticularsModel.Instance;
        internal static CargoTankModel CargoTankModelInfo() => CargoTankModel.Instance;
        /// <summary>
        /// Looks the section up by id on the longitudinal model singleton each time; nothing is
        /// cached here.
        /// </summary>
        internal static SectionModel SectionModel(int sectionId) => LongModelinglModel.Instance.GetSection(sectionId);
        /// <summary>
        /// Resolved by id in MaterialLibrary on each call.
        /// </summary>
        internal static MaterialModel MaterialModel(int materialId) => MaterialLibrary.GetMaterial(materialId);
        /// <summary>
        /// Reads the notation from the principal particulars at call time, so a change to the
        /// project's notation shows up on the next call.
        /// </summary>
        internal static EnumClassNotation GetClassNotation() => PrincipleParticulars.ClassNotation;
        /// <summary>The cargo hold rule definitions: looked up per hold by RuleLookupService (AnnData.Table).</summary>
        internal static RuleRepository RuleDefines(EnumClassNotation classNotation) => RuleRepository.Current;

        /// <summary>
        /// Both ship type properties below read the current service state; ShipType and
        /// SelectedShipType come from different sources and can differ.
        /// </summary>
        internal sealed class ShipInformation
        {
            /// <summary>The name the rule objects are registered under (the rule version).</summary>
            internal string LoadCaseIdentifer => ServicesLocator.Current.LoadCaseIdById;
            /// <summary>
            /// The ship type of the current run.
            /// </summary>
            internal ShipType ShipType => ServicesLocator.Current.ShipType;
            /// <summary>
            /// The load set category of the current run, exposed as a ship type; load set lookups
            /// keyed by category go through this one.
            /// </summary>
            internal ShipType SelectedShipType => ServicesLocator.Current.LoadSetCategory;
        }
    }

    /// <summary>The rule engine's log, in the program's log.</summary>
    internal static class CommonLogger
    {
        /// <summary>
        /// The caller picks the priority, unlike the rule engine's fixed-level writer.
        /// </summary>
        internal static void LogMessage(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        /// <summary>
        /// Overload that also passes the exception to the program log.
        /// </summary>
        internal static void LogMessage(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);
    }

    /// <summary>The hold lookups of a hold number: the rule definition (true) or the hold with its load conditions (false).</summary>
    internal sealed class AnnData
    {
        /// <summary>
        /// A single shared instance; DecideAnn holds no state of its own.
        /// </summary>
        internal static AnnData Table { get; } = new AnnData();
        /// <summary>
        /// Builds a fresh RuleLookupService over the current RuleRepository on each call and
        /// returns an untyped result, so the caller casts it according to the ruleDefine flag it
        /// passed.
        /// </summary>
        internal object DecideAnn(object table, int holdNumber, bool ruleDefine) => RuleLookupService.Create(RuleRepository.Current).Lookup(holdNumber, ruleDefine);
    }

    /// <summary>The design load sets of the ship type as the load set applicability tables them, each worked on as a copy.</summary>
    internal static class DataModelFactory
    {
        /// <summary>
        /// Returns whatever the applicability table holds for the ship type, id and notation;
        /// DuplicateLoadSet is the step that gives a separate object to change.
        /// </summary>
        internal static LoadSet LoadSet(LoadSetApplicability applicability, ShipType shipType, EnumLoadSetId loadSetId, EnumClassNotation classNotation) => applicability.GetLoadSet(shipType, loadSetId, classNotation);
        /// <summary>
        /// Changes such as setting the additional loading condition should go on the clone, so the
        /// tabled load set is left as it was.
        /// </summary>
        internal static LoadSet DuplicateLoadSet(LoadSet loadSet) => loadSet.Clone();
        /// <summary>Puts the load set on the hold's load condition of that (1-based) number.</summary>
        internal static void LoadCondition(LoadSet loadSet, int loadConditionNumber) => loadSet.AdditionalLoadingCondId = loadConditionNumber;
    }

    /// <summary>The load set calculator a compartment's stiffener load sets run through: LoadSetStiffenerCalculator.</summary>
    internal static class DataModelRuleFactory
    {
        /// <summary>
        /// The acceleration and the stiffener intermediate come from the context at construction,
        /// so CurrentAcceleration and CurrentStiffenerIntermediate must already be set for the
        /// compartment before the factory is called. LoadSetStiffenerCalculator takes lcf before
        /// hgLoads, the opposite order from this method's parameters.
        /// </summary>
        internal static ADataModelRuleCalculator LoadSetRuleFactory(CompartmentStiffenerCalculator context, HullGirderLoads hgLoads, LoadCombinationFactor lcf, LocalScantling localScantling, StiffenerProperty stiffener, Pressure pressure, CompartmentInformation compartment, LoadSetApplicability applicability, InternalPressure internalPressure)
            => new LoadSetStiffenerCalculator(lcf, hgLoads, context.CurrentAcceleration, localScantling, stiffener, pressure, compartment, applicability, context.CurrentStiffenerIntermediate);
    }

    /// <summary>The compartment steps before its load sets run.</summary>
    internal static class PressureCalculator
    {
        /// <summary>Sets up the applicability, accelerations and pressures for the compartment and stiffener.</summary>
        internal static void InitializeLoadCase(LoadSetApplicability applicability, CompartmentInformation compartment, StiffenerProperty stiffener, LoadCombinationFactor lcf, Pressure pressure)
            => applicability.UpdateCompartmentDependent(compartment, stiffener, ServicesLocator.Container.Resolve<Acceleration>(ServicesLocator.Current.LoadCaseIdById), pressure);

        /// <summary>Keeps the reduced design head of a hold load condition with the plate thicknesses it was found for.</summary>
        internal static void HeadCalculation(LocalScantling localScantling, double reducedDesignHead, double grossThickness, double netThickness)
        {
            // Each value becomes a new attribute with its description and unit under its own key
            // on the local scantling, so the trail can show the head together with the gross and
            // net thicknesses of the same condition.
            Hold(localScantling, "ReducedDesignHead", new DataAttribute<double>(reducedDesignHead, "Reduced design head", "m"));
            // Gross thickness, mm.
            Hold(localScantling, "GrossThickness", new DataAttribute<double>(grossThickness, "Gross thickness", "mm"));
            // Net thickness, mm.
            Hold(localScantling, "NetThickness", new DataAttribute<double>(netThickness, "Net thickness", "mm"));
        }
    }

    /// <summary>The applicable design load sets of a compartment for a member.</summary>
    internal static class LoadCaseIdFiltration
    {
        /// <summary>
        /// Delegates to the applicability table; startZ and endZ are the member's vertical extent
        /// and decide which load sets reach it.
        /// </summary>
        internal static List<EnumLoadSetId> GetLoadSetConditionsToApply(LoadSetApplicability applicability, ShipType shipType, CompartmentInformation compartment, EnumClassNotation classNotation, StrakeTypes memberType, double startZ, double endZ, int sectionId, bool isDoubleSkin)
            => applicability.GetLoadSetList(shipType, compartment, classNotation, memberType, startZ, endZ, sectionId, isDoubleSkin);
    }

    /// <summary>
    /// Writes the class notation to the system log at level 2.
    /// </summary>
    internal static class CommonBusinessHelper
    {
        /// <summary>Logs whether the primary supporting member requirements apply: to the cargo hold region of the ship's class notation.</summary>
        internal static void PSMApplicableCheck() => CommonLogger.LogMessage(string.Format("PSM check, class notation: {0}", CommonData.GetClassNotation()), EnumCategory.System, EnumPriority.Level2);
    }

    /// <summary>
    /// Returns null when the cargo tank has no rule definition or that definition has no additional
    /// load conditions, so callers must check for null before reading the hold's conditions.
    /// </summary>
    internal static class ServiceFactory
    {
        /// <summary>The additional hold conditions of a hold, as the cargo tank model tables them (it tables none: CargoTankRuleDefine).</summary>
        internal static AdditionalHold GetAdditionalHoldService(CargoTankModel cargoTank, int holdNumber)
            => cargoTank.RuleDefine?.AdditionalLoadConditions != null ? new AdditionalHold() : null;
    }

    /// <summary>
    /// Resolves the InternalPressure registered under the current load case id on every call and
    /// asks it for the loading condition of that hold and condition number.
    /// </summary>
    internal static class CGDHelper
    {
        /// <summary>The loading condition of a hold's additional condition (1-based).</summary>
        internal static EnumLoadingCondition GetSolidOrLiquidOperationLoadingCondtion(CargoTankModel cargoTank, int holdNumber, int conditionNumber)
            => ServicesLocator.Container.Resolve<InternalPressure>(ServicesLocator.Current.LoadCaseIdById).GetLoadingCondition(holdNumber, conditionNumber);
    }

    /// <summary>The pressure input as CompartmentStiffenerCalculator writes it: the stiffener's hold, position, load point and member.</summary>
    internal sealed class StiffenerPressureInput
    {
        /// <summary>
        /// The pressure input every member below reads through or writes to, except the two
        /// attributes this wrapper creates for itself.
        /// </summary>
        private readonly PressureInput m_input;
        /// <summary>
        /// The wrapper is created around an existing PressureInput; see the Pressure and
        /// HullGirderLoads extensions for where it is built.
        /// </summary>
        internal StiffenerPressureInput(PressureInput input) { m_input = input; }
        /// <summary>
        /// The hold number lives on the pressure input itself.
        /// </summary>
        internal DataAttribute<int> HoldNumber => m_input.HoldNumber;
        /// <summary>
        /// Held only by this wrapper, starting at 0; PressureInput has no such attribute.
        /// </summary>
        internal DataAttribute<double> LongitudinalPosition { get; } = new DataAttribute<double>(0);
        /// <summary>
        /// LoadPoint and StressPoint both read and write m_input.Position, so setting one also
        /// changes the other and the last write wins.
        /// </summary>
        internal Point3D LoadPoint { get => m_input.Position; set => m_input.Position = value; }
        /// <summary>
        /// The same attribute as PressureInput.StrakeType, so setting its value changes the input.
        /// </summary>
        internal DataAttribute<StrakeTypes> MemberType => m_input.StrakeType;
        /// <summary>
        /// Held only by this wrapper, starting false.
        /// </summary>
        internal DataAttribute<bool> IsLongitudinal { get; } = new DataAttribute<bool>(false);
        /// <summary>
        /// A plain value on the wrapper, default 0; nothing in the input stores it.
        /// </summary>
        internal double HorizontalAngle { get; set; }
        /// <summary>
        /// The pressure input's double skin flag, which the load set filtration takes as
        /// isDoubleSkin.
        /// </summary>
        internal DataAttribute<bool> IsDoubleSkin => m_input.IsDoubleSkin;
        /// <summary>
        /// Same storage as LoadPoint.
        /// </summary>
        internal Point3D StressPoint { get => m_input.Position; set => m_input.Position = value; }
    }

    /// <summary>The load set's own values under the names CompartmentStiffenerCalculator reads.</summary>
    internal sealed class LoadSetData
    {
        /// <summary>
        /// The wrapped load set; LoadSetData keeps no copies of its values.
        /// </summary>
        private readonly LoadSet m_loadSet;
        /// <summary>
        /// A new LoadSetData is built on each read of LoadSet.DataAttribute, which costs nothing
        /// since every member reads through to the load set.
        /// </summary>
        internal LoadSetData(LoadSet loadSet) { m_loadSet = loadSet; }
        /// <summary>
        /// The load set's own loading condition attribute.
        /// </summary>
        internal DataAttribute<EnumLoadingCondition> ConditionType => m_loadSet.LoadCondition;
        /// <summary>
        /// Each read wraps the load set's id attribute in a new AttributeOf, so callers reach it as
        /// LoadSetId.DataAttribute.
        /// </summary>
        internal AttributeOf<EnumLoadSetId> LoadSetId => new AttributeOf<EnumLoadSetId>(m_loadSet.Id);
        /// <summary>
        /// The load type, as stored on the load set.
        /// </summary>
        internal LoadType LoadType => m_loadSet.LoadType;
        /// <summary>
        /// Same wrapping as LoadSetId, for the design load scenario.
        /// </summary>
        internal AttributeOf<EnumDesignLoadScenario> LoadScenario => new AttributeOf<EnumDesignLoadScenario>(m_loadSet.LoadScenario);
        /// <summary>Runs the load set through a calculator.</summary>
        internal LoadSet LoadCalculator => m_loadSet;
    }

    /// <summary>An attribute under the name DataAttribute.</summary>
    internal sealed class AttributeOf<T>
    {
        /// <summary>
        /// Holds the given attribute itself, so writes through DataAttribute.Value reach the
        /// original owner.
        /// </summary>
        internal AttributeOf(DataAttribute<T> attribute) { DataAttribute = attribute; }
        /// <summary>
        /// Read only: which attribute is wrapped is fixed at construction.
        /// </summary>
        internal DataAttribute<T> DataAttribute { get; }
    }

    /// <summary>
    /// Exposes the stiffener's member type as a plain value.
    /// </summary>
    internal sealed class StiffenerData
    {
        /// <summary>
        /// The member type is read once at construction; since StiffenerProperty.DataAttribute
        /// builds a new StiffenerData on each read, each read sees the current value.
        /// </summary>
        internal StiffenerData(StiffenerProperty stiffener) { MemberType = stiffener.MemberType.Value; }
        /// <summary>
        /// Plain value copied in the constructor.
        /// </summary>
        internal StrakeTypes MemberType { get; }
    }

    /// <summary>
    /// Built anew on every read of CargoTankModel.DataAttribute and carries no state.
    /// </summary>
    internal sealed class CargoTankData
    {
        /// <summary>Fermenting grains and liquors: no part of this data model records them per cargo tank.</summary>
        internal CargoApplicabilityData GrainsAndLiquorsFermenting => null;
    }

    /// <summary>
    /// The shape the calculator expects for a cargo applicability entry.
    /// </summary>
    internal sealed class CargoApplicabilityData
    {
        /// <summary>
        /// Starts false.
        /// </summary>
        internal DataAttribute<bool> Applicability { get; } = new DataAttribute<bool>(false);
    }

    /// <summary>
    /// Exposes an additional hold's load conditions under the name Items.
    /// </summary>
    internal sealed class AdditionalHoldData
    {
        /// <summary>
        /// Takes the hold's LoadCondition list at construction.
        /// </summary>
        internal AdditionalHoldData(AdditionalHold hold) { Items = hold.LoadCondition; }
        /// <summary>
        /// The additional hold's load conditions, as its LoadCondition list holds them.
        /// </summary>
        internal IList<CHLoadCondition> Items { get; }
    }

    /// <summary>Members CompartmentStiffenerCalculator reads under the names of another version of the data model.</summary>
    internal static class CompartmentStiffenerModelNames
    {
        /// <summary>
        /// Extension members that give DataAttribute&lt;double&gt; the names UnitName and
        /// ModifyValue.
        /// </summary>
        extension(DataAttribute<double> attribute)
        {
            // Reads and writes the attribute's Unit, so a new unit shows wherever that attribute
            // is displayed.
            internal string UnitName { get => attribute.Unit; set => attribute.Unit = value; }
            // Sets Value directly.
            internal void ModifyValue(double value) => attribute.Value = value;
        }

        /// <summary>
        /// UnitName on the nullable-valued attribute, mapped to its Unit.
        /// </summary>
        extension(NDataAttribute<double> attribute)
        {
            // Same mapping as for DataAttribute<double>.
            internal string UnitName { get => attribute.Unit; set => attribute.Unit = value; }
        }

        /// <summary>
        /// ModifyValue for integer attributes.
        /// </summary>
        extension(DataAttribute<int> attribute)
        {
            // Sets Value directly.
            internal void ModifyValue(int value) => attribute.Value = value;
        }

        /// <summary>
        /// ModifyValue for flags.
        /// </summary>
        extension(DataAttribute<bool> attribute)
        {
            // Sets Value directly.
            internal void ModifyValue(bool value) => attribute.Value = value;
        }

        /// <summary>
        /// ModifyValue for member type attributes.
        /// </summary>
        extension(DataAttribute<StrakeTypes> attribute)
        {
            // Sets Value directly.
            internal void ModifyValue(StrakeTypes value) => attribute.Value = value;
        }

        /// <summary>
        /// A static extension, called as DataAttribute&lt;double&gt;.NewDataAttribute().
        /// </summary>
        extension(DataAttribute<double>)
        {
            // A new attribute with value 0 and no description or unit.
            internal static DataAttribute<double> NewDataAttribute() => new DataAttribute<double>(0);
        }

        /// <summary>
        /// Pressure members under the calculator's names.
        /// </summary>
        extension(Pressure pressure)
        {
            // The stiffener input wrapper of the pressure is kept under the key StiffenerInput,
            // and its factory wraps the pressure's own Input.
            internal StiffenerPressureInput DataAttribute => Held(pressure, "StiffenerInput", () => new StiffenerPressureInput(pressure.Input));
            // The pressure's result object.
            internal PressureResult PressureResults => pressure.Result;
        }

        /// <summary>
        /// The same names on the hull girder loads, whose wrapper goes over the loads' own Input.
        /// </summary>
        extension(HullGirderLoads loads)
        {
            // Same key as on Pressure but on another object, so this wrapper and the pressure's
            // work over their own inputs.
            internal StiffenerPressureInput DataAttribute => Held(loads, "StiffenerInput", () => new StiffenerPressureInput(loads.Input));
            /// <summary>The reduced design heads and plate net thicknesses per hold load condition (none are tabled).</summary>
            internal Dictionary<int, double> ReducedDesignHeadList => Held(loads, "ReducedDesignHeadList", () => new Dictionary<int, double>());
            // Keyed like ReducedDesignHeadList; its factory starts an empty dictionary.
            internal Dictionary<int, double> NetThickness => Held(loads, "NetThickness", () => new Dictionary<int, double>());
            // Always 0.
            internal double GrossThickness => 0;
        }

        /// <summary>
        /// LoadSet members under the calculator's names.
        /// </summary>
        extension(LoadSet loadSet)
        {
            // A new wrapper per read; see LoadSetData.
            internal LoadSetData DataAttribute => new LoadSetData(loadSet);
            // Hands the calculator to the load set's Accept, so the calculator's visit for that
            // load set runs the rule steps.
            internal void Report(ADataModelRuleCalculator calculator) => loadSet.Accept(calculator);
        }

        /// <summary>
        /// CargoTankModel under the calculator's names.
        /// </summary>
        extension(CargoTankModel cargoTank)
        {
            // GrainsAndLiquorsFermenting on the result is null, so anything reading its
            // Applicability must handle null first.
            internal CargoTankData DataAttribute => new CargoTankData();
        }

        /// <summary>
        /// AdditionalHold under the calculator's names.
        /// </summary>
        extension(AdditionalHold hold)
        {
            // A new wrapper per read over the hold's load conditions.
            internal AdditionalHoldData DataAttribute => new AdditionalHoldData(hold);
        }

        /// <summary>
        /// The rule definition's four cargo types under the field names the calculator reads; each
        /// is nullable and reads null where no type is set.
        /// </summary>
        extension(CHRuleDefine ruleDefine)
        {
            // Maps to CargoTankType.
            internal CargoType? m_IACSbulkCarrierTanker => ruleDefine.CargoTankType;
            // Maps to BallastCargoType.
            internal CargoType? m_IACSbulkCarrierDry => ruleDefine.BallastCargoType;
            // Maps to ERCCargoType.
            internal CargoType? m_CofferDamZero => ruleDefine.ERCCargoType;
            // Maps to FatigueCargoType.
            internal CargoType? m_FDflooding => ruleDefine.FatigueCargoType;
        }

        /// <summary>
        /// A hold condition's cargo height under the name FillingHeight.
        /// </summary>
        extension(CHLCForSC condition)
        {
            // The condition's own CargoHeight attribute.
            internal DataAttribute<double> FillingHeight => condition.CargoHeight;
        }

        /// <summary>
        /// The rule repository under the name Holds.
        /// </summary>
        extension(INonRuleManager manager)
        {
            // The current repository, the same one CommonData.RuleDefines returns.
            internal RuleRepository Holds => RuleRepository.Current;
        }

        /// <summary>
        /// StiffenerProperty members under the calculator's names.
        /// </summary>
        extension(StiffenerProperty stiffener)
        {
            // Built on every read, so its member type reflects the stiffener at that moment.
            internal StiffenerData DataAttribute => new StiffenerData(stiffener);
            // The id CommonData.SectionModel looks the section up by.
            internal DataAttribute<int> SectionModelID => stiffener.SectionID;
            // The id CommonData.MaterialModel looks the material up by.
            internal DataAttribute<int> MaterialModelID => stiffener.MaterialID;
            // The hull girder stress is taken at HullGirderLcp, while pressures use Lcp, so the
            // two points can differ.
            internal Point3D StressPoint => stiffener.HullGirderLcp;
            // The point lateral and sloshing pressures are taken at.
            internal Point3D LoadPoint => stiffener.Lcp;
            // A new StiffenerPosition per read, holding the load point x at that moment.
            internal StiffenerPosition Position => new StiffenerPosition(stiffener);
            // A new attribute from comparing the frame type, so writing to it does not change the
            // stiffener.
            internal DataAttribute<bool> IsLongitudinal => new DataAttribute<bool>(stiffener.StiffenerFrameType.Value == FrameType.Longitudinal);
            // The stiffener's own frame type attribute.
            internal DataAttribute<FrameType> Orientation => stiffener.StiffenerFrameType;
            // Maps to Lbdg.
            internal DataAttribute<double> Span => stiffener.Lbdg;
            // The stiffener's own StiffenerZ attribute.
            internal DataAttribute<double> ElevationZ => stiffener.StiffenerZ;
            // The stiffener's own display id attribute.
            internal DataAttribute<string> DisplayID => stiffener.StiffDisplayID;
            /// <summary>The stiffener's ends: the primary supporting members it ends on (PSM at its bottom, PSM2 at its top).</summary>
            internal DataAttribute<int?> StartFixity => stiffener.ExtentTypeBottomOfStiffener;
            internal DataAttribute<int?> EndFixity => stiffener.ExtentTypeTopOfStiffener;
        }

        extension(DataAttribute<int?> end)
        {
            /// <summary>An end as the bending moment factor counts it (ns): 1 where it ends on a primary supporting member, else 0.</summary>
            internal double ToDouble() => end.Value != null && end.Value != -1 ? 1 : 0;
        }

        /// <summary>
        /// MaterialModel members under the calculator's names.
        /// </summary>
        extension(MaterialModel material)
        {
            // ReH as the material holds it.
            internal NDataAttribute<double> MinimumYieldStress => material.YieldStrength;
            // taueH, the divisor in CalculateRequiredShearArea.
            internal DataAttribute<double> ShearYieldStress => material.TaueH;
        }

        /// <summary>
        /// CompartmentInformation members under the calculator's names.
        /// </summary>
        extension(CompartmentInformation compartment)
        {
            // Both directions go to the compartment's ContentType.
            internal NDataAttribute<ContentType> CompartmentContentType { get => compartment.ContentType; set => compartment.ContentType = value; }
            // Both directions go to ApplicableLoadSets, so the list of load set ids the calculator
            // works out is kept on the compartment.
            internal List<EnumLoadSetId> LoadSetIDList { get => compartment.ApplicableLoadSets; set => compartment.ApplicableLoadSets = value; }
            // The compartment's own id attribute.
            internal DataAttribute<int> ObjectID => compartment.CompartmentID;
            // The largest HFill over the compartment's filling levels; a null collection is
            // treated as empty, and an empty one gives 0. Held keeps it on the compartment under
            // its key.
            internal DataAttribute<double> MaximumFillingHeight => Held(compartment, "MaximumFillingHeight", () => new DataAttribute<double>((compartment.OpenRatio ?? new Csrs.Common.StructuralObjects.ObservableCollectionExtention<OpenRatio>()).Select(p => p.HFill.Value).DefaultIfEmpty(0).Max(), "Maximum filling height, hmax", "m"));
            internal DataAttribute<double> FillingHeight => compartment.MaximumFillingHeight;
            // The compartment's Volume attribute.
            internal DataAttribute<double> TankVolume => compartment.Volume;
            // The compartment's count of longitudinal wash bulkheads.
            internal DataAttribute<int> NumberOfLongitudinalWashBulkheads => compartment.NoOfLongWashBHD;
            // The compartment's count of transverse wash bulkheads.
            internal DataAttribute<int> NumberOfTransverseWashBulkheads => compartment.NoOfTransWashBHD;
            // Maps to OpenRatioFlag.
            internal DataAttribute<bool> IsTankFillingHeightRestricted => compartment.OpenRatioFlag;
            // Runs the calculator through the compartment's Accept, the same visitor entry as
            // LoadSet.Report.
            internal void Calculate(ADataModelRuleCalculator calculator) => compartment.Accept(calculator);
        }

        /// <summary>
        /// The intermediate record's members, most of them readable and writable so the calculator
        /// can copy compartment values into it.
        /// </summary>
        extension(IntermediateCompartmentInformation intermediate)
        {
            // Both directions go to CompartmentID.
            internal DataAttribute<int> CompartmentInformationObjectID { get => intermediate.CompartmentID; set => intermediate.CompartmentID = value; }
            // MaximumFillingHeight and FillingLevel both map to HMax, so a write through either
            // shows in both.
            internal DataAttribute<double> MaximumFillingHeight { get => intermediate.HMax; set => intermediate.HMax = value; }
            // The intermediate has no volume property, so the value goes through Held and Hold
            // under the key TankVolume and starts at 0.
            internal DataAttribute<double> TankVolume { get => Held(intermediate, "TankVolume", () => new DataAttribute<double>(0)); set => Hold(intermediate, "TankVolume", value); }
            // Both directions go to ContentType.
            internal NDataAttribute<ContentType> CompartmentContentType { get => intermediate.ContentType; set => intermediate.ContentType = value; }
            // Both directions go to NoOfLongWashBHD.
            internal DataAttribute<int> NumberOfLongitudinalWashBulkheads { get => intermediate.NoOfLongWashBHD; set => intermediate.NoOfLongWashBHD = value; }
            // Both directions go to NoOfTransWashBHD.
            internal DataAttribute<int> NumberOfTransverseWashBulkheads { get => intermediate.NoOfTransWashBHD; set => intermediate.NoOfTransWashBHD = value; }
            // The largest longitudinal sloshing pressure the intermediate records.
            internal DataAttribute<double> LongitudinalSloshingPressure => intermediate.PslhLngMax;
            // The largest transverse sloshing pressure the intermediate records.
            internal DataAttribute<double> TransverseSloshingPressure => intermediate.PslhTMax;
            // Maps to MinimumSloshingPressure.
            internal DataAttribute<double> UnrestrictedSloshingPressure => intermediate.MinimumSloshingPressure;
            // Starts at 0 with its description, under its own key.
            internal DataAttribute<double> FillingLevelCoefficient => Held(intermediate, "FillingLevelCoefficient", () => new DataAttribute<double>(0, "Filling level coefficient", "-"));
            // Maps to Hpart.
            internal DataAttribute<double> PartialFillingLimit => intermediate.Hpart;
            // Maps to RhoPart.
            internal DataAttribute<double> MaximumPermissibleCargoDensity => intermediate.RhoPart;
            // Same attribute as MaximumFillingHeight.
            internal DataAttribute<double> FillingLevel => intermediate.HMax;
            // Starts at 0 in kN/m2 under its own key.
            internal DataAttribute<double> IntermediateMemberSlashPressure => Held(intermediate, "IntermediateMemberSlashPressure", () => new DataAttribute<double>(0, "Sloshing pressure, Pslh", "kN/m2"));
        }

        /// <summary>
        /// The stiffener intermediate's compartment records under the name Items.
        /// </summary>
        extension(StiffenerIntermediate intermediate)
        {
            // A null list is replaced by a new one that is stored back on the intermediate before
            // it is returned, so records added to Items stay on it.
            internal List<IntermediateCompartmentInformation> Items => intermediate.CompartmentInfo ?? (intermediate.CompartmentInfo = new List<IntermediateCompartmentInformation>());
        }

        /// <summary>The filling level data of a sloshing check (CSR Pt 1 Ch 4 Sec 6 [6]).</summary>
        extension(OpenRatio openRatio)
        {
            // Each member below maps straight to an OpenRatio property, with nothing worked out.
            internal DataAttribute<double> LongitudinalSloshingPressure => openRatio.PslhLng;
            internal DataAttribute<double> TransverseSloshingPressure => openRatio.PslhT;
            // The sloshing pressures with the high-density (part) content.
            internal DataAttribute<double> LongitudinalSloshingPressureHighDensity => openRatio.PslhLngPart;
            internal DataAttribute<double> TransverseSloshingPressureHighDensity => openRatio.PslhTPart;
            // Maps to Lslh.
            internal DataAttribute<double> SloshingLength => openRatio.Lslh;
            internal DataAttribute<double> SloshingBreadth => openRatio.Bslh;
            // The length and breadth taken between wash bulkheads.
            internal DataAttribute<double> LengthBetweenWashBulkheads => openRatio.LslhWash;
            internal DataAttribute<double> BreadthBetweenWashBulkheads => openRatio.BslhWash;
            // Maps to FillingLevel.
            internal DataAttribute<double> FillingRatio => openRatio.FillingLevel;
            // Fslh as a plain value.
            internal double FslhValue => openRatio.Fslh;
            // Fslh with the high-density content.
            internal double HighDensityFslh => openRatio.FslhPart;
            // The transverse and longitudinal wash bulkhead opening ratios.
            internal NDataAttribute<double> WashBulkheadOpeningRatio => openRatio.Alpha_wt;
            internal NDataAttribute<double> LongitudinalWashOpeningRatio => openRatio.Alpha_wl;
            // Maps to HFill, the filling height MaximumFillingHeight takes its largest value from.
            internal DataAttribute<double> WashBulkheadHeight => openRatio.HFill;
            // Maps to LslhWaterTight.
            internal DataAttribute<double> WashBulkheadDistance => openRatio.LslhWaterTight;
            // Maps to Btkh.
            internal DataAttribute<double> FillingLevelBreadth => openRatio.Btkh;
        }

        /// <summary>The stiffener's lateral pressure requirements (CSR Pt 1 Ch 6 Sec 5 [1.1]) kept on the internal pressure as their largest.</summary>
        extension(InternalPressure pressure)
        {
            // Each of these starts as a zero attribute with its description and unit, kept under
            // its own key on the internal pressure.
            internal DataAttribute<double> RequiredSectionModulus => Held(pressure, "RequiredSectionModulus", () => new DataAttribute<double>(0, "Required net section modulus, Z", "cm3"));
            // Required shear area, cm2.
            internal DataAttribute<double> RequiredShearArea => Held(pressure, "RequiredShearArea", () => new DataAttribute<double>(0, "Required net shear area, Ashr", "cm2"));
            // Sloshing pressure, kN/m2.
            internal DataAttribute<double> SloshingPressure => Held(pressure, "SloshingPressure", () => new DataAttribute<double>(0, "Sloshing pressure, Pslh", "kN/m2"));
            // Bending span, m.
            internal DataAttribute<double> BendingSpan => Held(pressure, "BendingSpan", () => new DataAttribute<double>(0, "Effective bending span, lbdg", "m"));
            // Shear span, m.
            internal DataAttribute<double> ShearSpan => Held(pressure, "ShearSpan", () => new DataAttribute<double>(0, "Effective shear span, lshr", "m"));
            // Web height, mm.
            internal DataAttribute<double> WebHeight => Held(pressure, "WebHeight", () => new DataAttribute<double>(0, "Web height, hw", "mm"));
        }

        /// <summary>
        /// BendingMomentInfo under the calculator's names.
        /// </summary>
        extension(BendingMomentInfo bendingMoment)
        {
            // Passes z, the neutral axis height, Iyy and y straight to GetHullGirderStress in that
            // order.
            internal DataAttribute<double> CalculateHullGirderStress(double z, double zNA, double iyy, double y) => bendingMoment.GetHullGirderStress(z, zNA, iyy, y);
        }

        /// <summary>The stiffener's sloshing and lateral pressure steps on the local scantling.</summary>
        extension(LocalScantling localScantling)
        {
            // The hull girder stress attribute the sloshing check reads and writes.
            internal DataAttribute<double> SigmaHG { get => localScantling.SigmaHgSloshing; set => localScantling.SigmaHgSloshing = value; }
            // Holds the result of CalculatePermissibleBendingCoefficient.
            internal DataAttribute<double> PermissibleBendingCoefficient => localScantling.PerBendingStressCoeffSloshing;
            // Maps to SloshingAlpha.
            internal DataAttribute<double> AlphaS => localScantling.SloshingAlpha;
            // Maps to SloshingBeta.
            internal DataAttribute<double> BetaS => localScantling.SloshingBeta;
            // Maps to PerBendingStressCoeffMaxSloshing.
            internal DataAttribute<double> MaximumPermissibleBendingCoefficient => localScantling.PerBendingStressCoeffMaxSloshing;
            // The coefficient comes from CsCalcSloshing on the given hull girder stress and ReH.
            internal void CalculatePermissibleBendingCoefficient(double sigmaHg, double reh) => localScantling.CsCalcSloshing(sigmaHg, reh);

            // Hands every argument and out value to SectionModulus_sloshing in the same order and
            // returns its result.
            internal double CalculateSloshingPressure(FrameType frame, BulkheadType bulkheadType, CompartmentInformation compartment, StrakeTypes memberType, EnumLoadingCondition loadingCondition, int sectionId, double s, double reh, Point3D loadPoint, double lbdg,
                out double pslhLongitudinal, out double pslhTransverse, out double fillingLevelCoefficient, out double pslhUnrestricted, out double partialFillingLimit, out double maxCargoDensity, out double pslhEffective)
                => localScantling.SectionModulus_sloshing(frame, bulkheadType, compartment, memberType, loadingCondition, sectionId, s, reh, loadPoint, lbdg,
                    out pslhLongitudinal, out pslhTransverse, out fillingLevelCoefficient, out pslhUnrestricted, out partialFillingLimit, out maxCargoDensity, out pslhEffective);

            /// <summary>The lateral pressure at the load point: the compartment's static liquid pressure rho g (ztop - z) (CSR Pt 1 Ch 4 Sec 6 [1.2]).</summary>
            internal DataAttribute<double> CalculateLateralPressure(double y, double z, int sectionId, double offsetX, double offsetY, CompartmentInformation compartment, StrakeTypes memberType)
            {
                // A null density attribute or an unset value falls back to the sea density.
                double density = compartment.Density?.NullableValue ?? CGD.sm_seaDensity;
                // A load point above the tank top gives a negative head, clamped to 0; a null ZTop
                // is taken as 0. With density 1.025 and g as 9.81, a tank top at 20 m and z 15 m
                // give 1.025 x 9.81 x 5, about 50.3 kN/m2.
                return new DataAttribute<double>(Math.Max(0, density * CGD.sm_g * ((compartment.ZTop?.Value ?? 0) - z)), "Lateral pressure, P", "kN/m2");
            }

            /// <summary>Required net shear area (CSR Pt 1 Ch 6 Sec 5 [1.1.3]): Ashr = fshr P s lshr / (Ct taueH), fshr 0.5, Ct 0.9; cm2.</summary>
            internal double CalculateRequiredShearArea(double p, double s, double lshr, double taueH)
                => taueH > 0 ? 0.5 * Math.Abs(p) * s * lshr / (0.9 * taueH) / 100 : 0;

            /// <summary>
            /// Required net section modulus (CSR Pt 1 Ch 6 Sec 5 [1.1.2]): Z = P s l^2 / (fbdg Cs ReH), fbdg = 8 (1 + ns / 2) by the
            /// number of fixed ends ns, Cs 0.9; cm3.
            /// </summary>
            internal double CalculateRequiredSectionModulus(double p, double s, double lbdg, double reh, double startFixity, double endFixity, out double bendingMomentFactor, out double endFixationFactor)
            {
                // Each end adds 1 when it ends on a primary supporting member.
                endFixationFactor = startFixity + endFixity;
                // Two such ends give ns 2 and fbdg 8 x (1 + 1) = 16; no such ends give 8.
                bendingMomentFactor = 8 * (1 + endFixationFactor / 2);
                // The sign of P is ignored, and ReH at 0 or less gives 0. For example, P 100
                // kN/m2, s 800 mm, lbdg 3 m, both ends fixed, ReH 315: 100 x 800 x 9 / (16 x 0.9 x
                // 315) is about 158.7 cm3.
                return reh > 0 ? Math.Abs(p) * s * lbdg * lbdg / (bendingMomentFactor * 0.9 * reh) : 0;
            }
        }
    }

    /// <summary>A stiffener's longitudinal position (its load point x).</summary>
    internal sealed class StiffenerPosition
    {
        /// <summary>
        /// A stiffener without a load point gets position 0.
        /// </summary>
        internal StiffenerPosition(StiffenerProperty stiffener) { LongitudinalPosition = stiffener.Lcp?.X.Value ?? 0; }
        /// <summary>
        /// Set once at construction, from the load point's x at that moment.
        /// </summary>
        internal double LongitudinalPosition { get; }
    }
}
