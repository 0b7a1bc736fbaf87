/*
 * Defines LoadSet, a serializable record of one design load case. It holds the case's id,
 * scenario, loading condition, pressure and force type flags, and the static, dynamic, internal,
 * external and total pressure values, most wrapped as named DataAttribute values with units. Rule
 * calculators reach it through Accept, read and write its public members, and record report text
 * in IntermediateValueList and PressureCalculationRecord. Two copy paths exist: the copy
 * constructor rebuilds most attributes but shares some references, while Clone copies every field
 * shallowly. The helper classes hold wave pressure coefficients, grid display values and the
 * report's intermediate values.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    ///     load set
    /// </summary>
    [Serializable]
    public class LoadSet
    {
        /// <summary>
        /// The four calculation delegates are JsonIgnore'd, so Newtonsoft never writes them and
        /// they are null after deserialisation until a caller assigns them again; the copy
        /// constructor carries the same delegate instances over.
        /// </summary>
        [JsonIgnore]
        public DraughtDelegate m_draughtDelegate;

        [JsonIgnore]
        public PTotalDelegate m_totalPressureDelegate;

        [JsonIgnore]
        public PExtDelegate m_externalPressureDelegate;

        [JsonIgnore]
        public PIntDelegate m_internalPressureDelegate;

        /// <summary>
        /// Starts every value at zero or None with its report name and unit, so rules that read a
        /// member before writing it get 0.0 rather than a null attribute.
        /// </summary>
        public LoadSet()
        {
            Id = new DataAttribute<EnumLoadSetId>(EnumLoadSetId.NULL, "LoadSetID", "-");
            LoadSetIdRecord = new DataAttribute<EnumLoadSetId>(EnumLoadSetId.NULL, "LoadSetID", "-");
            LoadType = LoadType.StaticLoad;
            LoadScenario = new DataAttribute<EnumDesignLoadScenario>(EnumDesignLoadScenario.AALC);
            LoadCondition = new DataAttribute<EnumLoadingCondition>(EnumLoadingCondition.Hou, "LoadingCondition", "-");
            LoadCondition1 = new DataAttribute<EnumLoadingCondition>(EnumLoadingCondition.Hou, "LoadingCondition", "-");
            IntPressureFlag = InternalPressureType.None;
            ExtPressureFlag = ExternalPressureType.None;
            IntPressureFlag1 = new DataAttribute<InternalStaticPressureType>(InternalStaticPressureType.None,
                "Internal static pressure component", "-");
            IntPressureFlag2 = new DataAttribute<InternalDynamicPressureType>(InternalDynamicPressureType.None,
                "Internal dynamic pressure component", "-");
            ExtPressureFlag1 = new DataAttribute<ExternalPressureType>(ExternalPressureType.None,
                "External static pressure component", "-");
            ExtPressureFlag2 = new DataAttribute<ExternalPressureType>(ExternalPressureType.None,
                "External dynamic pressure component", "-");
            ForceFlag = ForceType.StaticForce;
            // Both force components start as StaticForce; only the attribute labels tell the
            // static and dynamic slots apart.
            ForceFlag1 = new DataAttribute<ForceType>(ForceType.StaticForce, "Static load", "-");
            ForceFlag2 = new DataAttribute<ForceType>(ForceType.StaticForce, "Dynamic load", "-");
            Draught = new DataAttribute<double>(0.0, "Midship draught for loading condition, Tlc", "m");
            IntPressure1 = new DataAttribute<double>(0.0, "Internal static pressure", "kN/m2");
            ExtPressure1 = new DataAttribute<double>(0.0, "External static pressure value", "kN/m2");
            InternalPressure = new DataAttribute<double>(0.0, " Internal pressure, P_in", "kN/m2");
            TotalPressure = new DataAttribute<double>(0.0, "Pressure, P", "kN/m2");
            ExternalPressure = new DataAttribute<double>(0.0, "External pressure, P_ex", "kN/m2");
            TotalForce = new DataAttribute<double>(0.0, "Total load", "kN");
            VjList = new List<VjPoint>();
            Force1 = new DataAttribute<double>(0.0, "Static load", "kN");
            Force2 = new DataAttribute<double>(0.0, "Dynamic load", "kN");
            m_vjMax = new DataAttribute<double>(0.0, "-");
            AdditionalLoadingCondId = 0;

            IntPressure2 = new DataAttribute<double>(0.0, "Internal dynamic pressure", "kN/m2");
            ExtPressure2 = new DataAttribute<double>(0.0, "External dynamic pressure value", "kN/m2");

            Fulll = new DataAttribute<double>(0.0, "Full-l", "-");
            Fullt = new DataAttribute<double>(0.0, "Full-t", "-");
            Fcd = new DataAttribute<double>(0.0,
                "Factor for joint probability of occurrence of liquid cargo density, fcd", "-");

            // SteelCoil and DryBulkCargo stay null here, so the indexer and SetStandardLoad fail
            // on a fresh load set until DryBulkCargo is assigned.
            CurrentDynamicExternalPressure = new IntermediateExternalPressure();
            m_steelCoil = null;
            m_dryBulkCargo = null;
        }

        /// <summary>
        /// Builds new attributes from the source's values, so writing Value on most of the copy's
        /// attributes leaves the source alone; VjList and VjMax are the exceptions, since the same
        /// objects are assigned. SteelCoil, DryBulkCargo, the index fields, the coefficient and
        /// grid objects, the report records and the JsonIgnore'd text members are not taken from
        /// the source: they get their field defaults or initializers.
        /// </summary>
        public LoadSet(LoadSet loadSet)
        {
            Id = new DataAttribute<EnumLoadSetId>(loadSet.Id.Value, "LoadSetID", "-");
            // The record id is filled from the source's Id, not from the source's LoadSetIdRecord.
            LoadSetIdRecord = new DataAttribute<EnumLoadSetId>(loadSet.Id.Value, "LoadSetID", "-");
            LoadType = loadSet.LoadType;
            LoadScenario = new DataAttribute<EnumDesignLoadScenario>(loadSet.LoadScenario.Value);
            LoadCondition = new DataAttribute<EnumLoadingCondition>(loadSet.LoadCondition.Value, "LoadingCondition", "-");
            // LoadCondition1 takes its value from the source's LoadCondition.
            LoadCondition1 =
                new DataAttribute<EnumLoadingCondition>(loadSet.LoadCondition.Value, "LoadingCondition", "-");
            IntPressureFlag = loadSet.IntPressureFlag;
            ExtPressureFlag = loadSet.ExtPressureFlag;
            IntPressureFlag1 = new DataAttribute<InternalStaticPressureType>(loadSet.IntPressureFlag1.Value,
                "Internal static pressure component", "-");
            IntPressureFlag2 = new DataAttribute<InternalDynamicPressureType>(loadSet.IntPressureFlag2.Value,
                "Internal dynamic pressure component", "-");
            ExtPressureFlag1 = new DataAttribute<ExternalPressureType>(loadSet.ExtPressureFlag1.Value,
                "External static pressure component", "-");
            ExtPressureFlag2 = new DataAttribute<ExternalPressureType>(loadSet.ExtPressureFlag2.Value,
                "External dynamic pressure component", "-");
            ForceFlag = loadSet.ForceFlag;
            ForceFlag1 = new DataAttribute<ForceType>(loadSet.ForceFlag1.Value, "Static load", "-");
            ForceFlag2 = new DataAttribute<ForceType>(loadSet.ForceFlag2.Value, "Dynamic load", "-");
            Draught = new DataAttribute<double>(loadSet.Draught.Value, "Midship draught for loading condition, Tlc", "m");
            // Only IntPressure1, IntPressure2 and TotalPressure carry the source's formula over;
            // the other pressures copy the value alone. IntPressure1 also keeps the source's name,
            // while the others get fixed labels.
            IntPressure1 = new DataAttribute<double>(loadSet.IntPressure1.Value, loadSet.IntPressure1.Name, "kN/m2");
            IntPressure1.SetFormula(loadSet.IntPressure1.Formula);
            IntPressure2 = new DataAttribute<double>(loadSet.IntPressure2.Value, "Internal dynamic pressure", "kN/m2");
            IntPressure2.SetFormula(loadSet.IntPressure2.Formula);
            InternalPressure = new DataAttribute<double>(loadSet.InternalPressure.Value, "Internal pressure, P_in", "kN/m2");
            TotalPressure = new DataAttribute<double>(loadSet.TotalPressure.Value, "Pressure, P", "kN/m2");
            TotalPressure.SetFormula(loadSet.TotalPressure.Formula);
            // Same List instance as the source, so adding or removing a VjPoint through either
            // load set changes both.
            VjList = loadSet.VjList;
            ExtPressure1 = new DataAttribute<double>(loadSet.ExtPressure1.Value, "External Static pressure value", "kN/m2");
            ExtPressure2 = new DataAttribute<double>(loadSet.ExtPressure2.Value, "External dynamic pressure value", "kN/m2");
            ExternalPressure = new DataAttribute<double>(loadSet.ExternalPressure.Value, "External pressure, P_ex", "kN/m2");
            TotalForce = new DataAttribute<double>(loadSet.TotalForce.Value, " Total load due to steel coil cargo", "kN");
            Force1 = new DataAttribute<double>(loadSet.Force1.Value, "Static load", "kN");
            Force2 = new DataAttribute<double>(loadSet.Force2.Value, "Dynamic load", "kN");
            // Assigns the source's DataAttribute object itself, so a later VjMax.Value write shows
            // in both load sets.
            VjMax = loadSet.VjMax;
            // Reset rather than copied, so the copy starts with no additional loading condition
            // id.
            AdditionalLoadingCondId = 0;

            Fulll = new DataAttribute<double>(loadSet.Fulll.Value, "Full-l", "-");
            Fullt = new DataAttribute<double>(loadSet.Fullt.Value, "Full-t", "-");
            Fcd = new DataAttribute<double>(loadSet.Fcd.Value,
                "Factor for joint probability of occurrence of liquid cargo density, fcd", "-");

            // Assigned directly, not rebuilt like the pressure attributes.
            CurrentDynamicExternalPressure = loadSet.CurrentDynamicExternalPressure;

            m_draughtDelegate = loadSet.m_draughtDelegate;
            m_totalPressureDelegate = loadSet.m_totalPressureDelegate;
            m_externalPressureDelegate = loadSet.m_externalPressureDelegate;
            m_internalPressureDelegate = loadSet.m_internalPressureDelegate;
        }

        public DataAttribute<EnumLoadSetId> Id { get; set; }
        /// <summary>
        /// Alias of Id: both read and replace the same backing attribute.
        /// </summary>
        public DataAttribute<EnumLoadSetId> LoadSetId { get => Id; set => Id = value; }
        public DataAttribute<EnumLoadSetId> LoadSetIdRecord { get; set; }
        public LoadType LoadType { get; set; }
        public DataAttribute<EnumDesignLoadScenario> LoadScenario { get; set; }
        public DataAttribute<EnumLoadingCondition> LoadCondition { get; set; }
        public DataAttribute<EnumLoadingCondition> LoadCondition1 { get; set; }
        public InternalPressureType IntPressureFlag { get; set; }
        public ExternalPressureType ExtPressureFlag { get; set; }

        public DataAttribute<double> Draught { get; set; }

        public DataAttribute<InternalStaticPressureType> IntPressureFlag1 { get; set; }
        public DataAttribute<InternalDynamicPressureType> IntPressureFlag2 { get; set; }
        public DataAttribute<double> IntPressure1 { get; set; }
        public DataAttribute<double> IntPressure2 { get; set; }
        public DataAttribute<double> InternalPressure { get; set; }
        public DataAttribute<double> Fulll { get; set; }
        public DataAttribute<double> Fullt { get; set; }
        public DataAttribute<double> Fcd { get; set; }

        public DataAttribute<ExternalPressureType> ExtPressureFlag1 { get; set; }
        public DataAttribute<ExternalPressureType> ExtPressureFlag2 { get; set; }
        public DataAttribute<double> ExtPressure1 { get; set; }
        public DataAttribute<double> ExtPressure2 { get; set; }
        public DataAttribute<double> ExternalPressure { get; set; }
        public DataAttribute<double> TotalPressure { get; set; }
        public int AdditionalLoadingCondId { get; set; }
        public DataAttribute<double> Force1 { get; set; }
        public DataAttribute<double> Force2 { get; set; }
        public DataAttribute<double> TotalForce { get; set; }
        public ForceType ForceFlag { get; set; }
        public DataAttribute<ForceType> ForceFlag1 { get; set; }
        public DataAttribute<ForceType> ForceFlag2 { get; set; }

        //the dynamic external pressure for obtaining p0 
        public IntermediateExternalPressure CurrentDynamicExternalPressure { get; set; }
        private DataAttribute<double> m_vjMax;

        public SteelCoilIntermediate SteelCoil
        {
            get => m_steelCoil;
            set => m_steelCoil = value;
        }

        private DryBulkCargoPressureIntermediate m_dryBulkCargo;

        public DryBulkCargoPressureIntermediate DryBulkCargo
        {
            get => m_dryBulkCargo;
            set => m_dryBulkCargo = value;
        }

        /// <summary>The fully filled hold's dry bulk cargo values under the keys the hold height step (017 InternalPressure.FullyFilledHeight) keeps them.</summary>
        public DataAttribute<double> this[ResultKeys key] => DryBulkCargo[key];

        /// <summary>
        /// Writes into the DryBulkCargo entry under key through the indexer, so DryBulkCargo must
        /// be set first; a null one throws NullReferenceException.
        /// </summary>
        public void SetStandardLoad(ResultKeys key, double value) => this[key].Value = value;

        private SteelCoilIntermediate m_steelCoil;

        public DataAttribute<double> VjMax
        {
            get => m_vjMax;
            set => m_vjMax = value;
        }

        public List<VjPoint> VjList { get; set; }

        /// <summary>
        /// Position of the load set in its list, and the tank, compartment and structure line it
        /// was worked out for (IntermediateLoadSet copies them).
        /// </summary>
        public int LoadSetIndex { get; set; }
        /// <summary>
        /// Neither constructor sets these, so a CloneNewObject copy starts at 0, while Clone keeps
        /// the source's values.
        /// </summary>
        public int TankIndex { get; set; }
        public int CompartmentId { get; set; }
        public int Structureline { get; set; }

        /// <summary>A copy with its own pressures (the copy constructor).</summary>
        public LoadSet CloneNewObject() => new LoadSet(this);

        /// <summary>The pressure report nodes of the load set, and its info: the design pressure's report inputs (null until given) and its id.</summary>
        public DataAttribute<double> OverallMaxPressurePoint { get; } = new DataAttribute<double>(0.0, "Maximum internal pressure", "kN/m2");
        public DataAttribute<double> MaxExternalPressurePoint { get; } = new DataAttribute<double>(0.0, "Maximum external pressure", "kN/m2");
        public DataAttribute<double> DesignPressure { get; } = new DataAttribute<double>(0.0, "Design pressure", "kN/m2");
        /// <summary>
        /// Builds a new node on every read from DesignPressure.BaseValue and Id.Value, so a node
        /// kept by a caller is not replaced when either attribute is later replaced.
        /// </summary>
        public LoadSetInfoNode LoadSetInfo => new LoadSetInfoNode(DesignPressure.BaseValue, Id.Value);

        public LoadSet Clone()
        {
            // MemberwiseClone is shallow: the clone refers to the very same DataAttribute, list
            // and intermediate objects, so writing a pressure Value through the clone changes the
            // original too. Use CloneNewObject when the copy's pressures must be independent.
            return (LoadSet) MemberwiseClone();
        }

        public void Accept(ADataModelRuleCalculator calculator)
        {
            // Double dispatch: the calculator's VisitLoadSet runs its rule against this load set.
            calculator.VisitLoadSet(this);
        }

        /// <summary>
        /// The delegate types that m_draughtDelegate, m_externalPressureDelegate,
        /// m_internalPressureDelegate and m_totalPressureDelegate hold: each combines its inputs
        /// into one double result.
        /// </summary>
        public delegate double DraughtDelegate(Draught draught);

        public delegate double PExtDelegate(double extPressure1, double extPressure2);

        public delegate double PIntDelegate(double intPressure1, double intPressure2, double d0);

        public delegate double PTotalDelegate(double internalPressure, double externalPressure);

        /// <summary>
        /// The filling level of the external pressure: the draught of the load set.
        /// </summary>
        public DataAttribute<double> FillLevel => Draught;

        /// <summary>
        /// The static part of the distributed deck pressure (Pdl-s) and the deck pressure
        /// coefficients of the load set, which the external pressure records.
        /// </summary>
        public DataAttribute<double> PdStatic { get; set; } = new DataAttribute<double>(0.0, "Static pressure, Pdl-s", "kN/m2");
        public DataAttribute<double> ExternalDeckPressureCoefficients { get; set; } = new DataAttribute<double>(0.0, "Deck pressure coefficients", "-");

        /// <summary>
        /// The coefficients of the hydrodynamic wave pressure worked out for this load set.
        /// </summary>
        public WavePressureCoefficients Coefficients { get; set; } = new WavePressureCoefficients();

        /// <summary>
        /// The dynamic pressure components of the load set as the results grid shows them.
        /// </summary>
        public LoadSetGridElementData GridElementData { get; set; } = new LoadSetGridElementData();

        /// <summary>
        /// Wraps the current LoadType in a new attribute on each read; setting Value on the
        /// returned attribute does not change LoadType.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<LoadType> LoadSetType => new DataAttribute<LoadType>(LoadType);
        // The members the internal pressure rules (017 InternalPressure.PressureTable) read and write: the rule
        // clause of the pressure taken, the adjusted k-factor note, the fullness factors under the
        // rules' names, the calculation text of the dynamic pressure and the intermediate values.
        [JsonIgnore] public string PlsCalcMethod { get; set; }
        [JsonIgnore] public string KAPLS { get; set; }
        /// <summary>
        /// Read-only views of Fulll and Fullt that follow their current values; being JsonIgnore'd,
        /// they add nothing to the serialised form.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double FullnessLongitudinalBulkhead => Fulll.Value;
        [Newtonsoft.Json.JsonIgnore] public double FullnessTransverseBulkhead => Fullt.Value;
        [JsonIgnore] public string PressCalculationSentence { get; set; }
        [JsonIgnore] public List<double> Data_Z_List_For_InternalDynamicPressureType { get; set; }
        [JsonIgnore] public IntermediateValueList DataQueried_ConstantList { get; } = new IntermediateValueList();
        /// <summary>The load case the filling was switched to (dry bulk cargo pressures run on the empty filling).</summary>
        [JsonIgnore] public string FillingLoadCase { get; private set; }
        /// <summary>The levelling load of the local dynamic pressure (kN/m2).</summary>
        [JsonIgnore] public double LocalPressureLevelling { get; private set; }
        /// <summary>
        /// Only records the load case name; the filling itself is not changed here.
        /// </summary>
        public void SetLoadCaseToEmptyFilling(string loadCase) => FillingLoadCase = loadCase;
        public void SetKAPLSAdjusted(string note) => KAPLS = note;
        public void SetLocalPressureLevelling(double pressure) => LocalPressureLevelling = pressure;
        /// <summary>
        /// Writes the same property as SetLocalPressureLevelling, so whichever runs last wins.
        /// </summary>
        public void SetDataLocalPressureLevelling(double pressure) => LocalPressureLevelling = pressure;
        /// <summary>Records the slamming symbols of 1-4-6 Table 6 under the method taken.</summary>
        public void SetTable6SlammingLoad() => DataQueried_ConstantList.Set(PlsCalcMethod, Id, "1-4-6/Table 6", "");
        /// <summary>
        /// Looks the section up by sectionId.Value in the LongModelinglModel singleton, so the
        /// model must be loaded before a rule calls this.
        /// </summary>
        public SectionModel GetSectionModel(DataAttribute<int> sectionId) => LongModelinglModel.Instance.GetSection(sectionId.Value);
        /// <summary>The static and dynamic pressure types a tank testing or dry bulk rule took, its calculation record and method.</summary>
        [JsonIgnore] public DataAttribute<InternalStaticPressureType> LoadReference { get; } = new DataAttribute<InternalStaticPressureType>(InternalStaticPressureType.None);
        [JsonIgnore] public DataAttribute<InternalDynamicPressureType> DynamicLoadReference { get; } = new DataAttribute<InternalDynamicPressureType>(InternalDynamicPressureType.None);
        /// <summary>The static pressure in flooded condition, P_fs, as InternalPressure.FloodedPressure records it: the load set's internal static pressure.</summary>
        [JsonIgnore] public DataAttribute<double> Pfs => IntPressure1;
        /// <summary>
        /// A new record per load set. Neither copy path rebuilds it: CloneNewObject gives the copy
        /// an empty record, while Clone shares this one.
        /// </summary>
        [JsonIgnore] public PressureCalculationRecord Calculation { get; } = new PressureCalculationRecord();
        [JsonIgnore] public object PressureCalcType { get; private set; }
        /// <summary>
        /// Stored as object, so readers must cast it back to the type the caller set.
        /// </summary>
        public void SetPressureCalcType(object method) => PressureCalcType = method;
    }
}

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The coefficients of the hydrodynamic wave pressure Pw of a load set (1-4-5/1.3).
    /// </summary>
    [Serializable]
    public class WavePressureCoefficients
    {
        /// <summary>
        /// All coefficients start at 0.0 and each load set gets its own instance. CloneNewObject
        /// does not copy them, and Clone shares them.
        /// </summary>
        public DataAttribute<double> Fnl { get; set; } = new DataAttribute<double>(0.0, "Coefficient, fnl", "-");
        public DataAttribute<double> Fh { get; set; } = new DataAttribute<double>(0.0, "Coefficient, fh", "-");
        public DataAttribute<double> Ka { get; set; } = new DataAttribute<double>(0.0, "Coefficient, ka", "-");
        public DataAttribute<double> Kp { get; set; } = new DataAttribute<double>(0.0, "Coefficient, kp", "-");
        public DataAttribute<double> Lambda { get; set; } = new DataAttribute<double>(0.0, "Coefficient, lambda", "-");
        public DataAttribute<double> Fyz { get; set; } = new DataAttribute<double>(0.0, "Coefficient, fyz", "-");
        public DataAttribute<double> Yb { get; set; } = new DataAttribute<double>(0.0, "Y-coordinate of the load point, y", "m");
    }

    /// <summary>
    /// The dynamic pressure components of a load set as the results grid shows them.
    /// </summary>
    [Serializable]
    public class LoadSetGridElementData
    {
        /// <summary>
        /// Each starts at 0.0 with its report name. A CloneNewObject copy starts from a fresh,
        /// zeroed instance.
        /// </summary>
        public DataAttribute<double> Pr { get; set; } = new DataAttribute<double>(0.0, "Roll pendulum pressure, Pr", "kN/m2");
        public DataAttribute<double> Px { get; set; } = new DataAttribute<double>(0.0, "Surge pendulum pressure, Px", "kN/m2");
        public DataAttribute<double> Pt { get; set; } = new DataAttribute<double>(0.0, "Yaw pendulum pressure, Pt", "kN/m2");
        public DataAttribute<double> Pw1Crest { get; set; } = new DataAttribute<double>(0.0, "Wave crest pressure, Pw1", "kN/m2");
        public DataAttribute<double> Pw2Crest { get; set; } = new DataAttribute<double>(0.0, "Wave crest pressure, Pw2", "kN/m2");
        /// <summary>
        /// Defaults to false.
        /// </summary>
        public bool ActiveCrestPW1 { get; set; }
        public DataAttribute<double> ExternalLpf1 { get; set; } = new DataAttribute<double>(0.0, "Load point factor 1", "-");
        public DataAttribute<double> ExternalLpf2 { get; set; } = new DataAttribute<double>(0.0, "Load point factor 2", "-");
        public DataAttribute<double> AdditionalPw { get; set; } = new DataAttribute<double>(0.0, "Additional wave pressure", "kN/m2");
    }

    /// <summary>
    /// The intermediate values a pressure rule records for the report: each entry is the rule
    /// quantity (or its symbol) with its value, unit and the rule reference it comes from.
    /// </summary>
    [Serializable]
    public class IntermediateValueList : List<Tuple<string, object, string>>
    {
        /// <summary>
        /// The key is the enum name joined to the symbol by a space, e.g. pressure None with symbol
        /// "h" gives "None h". The value is boxed, and the unit is kept as the third item.
        /// </summary>
        public void Set(LoadSet loadSet, InternalPressureType pressure, string symbol, double value, string unit) => Add(Tuple.Create(pressure + " " + symbol, (object)value, unit));
        /// <summary>
        /// Stores the intermediate pressure's Lcp under "pressure name" with an empty unit.
        /// </summary>
        public void Set(LoadSet loadSet, InternalPressureType pressure, IntermediatePressure intermediatePressure, string name) => Add(Tuple.Create(pressure + " " + name, (object)intermediatePressure.Lcp, ""));
        /// <summary>
        /// The tuple holds method, value and reference in that order. With SetTable6SlammingLoad
        /// the method is PlsCalcMethod, which is null until a rule sets it, and the value is the Id
        /// attribute object itself.
        /// </summary>
        public void Set(string method, object value, string reference, string note) => Add(Tuple.Create(method, value, reference));
    }

    /// <summary>
    /// The calculation record of a pressure rule: its rule references, description, symbols and
    /// expression, as the report shows them.
    /// </summary>
    [Serializable]
    public class PressureCalculationRecord
    {
        /// <summary>
        /// Created with the record, so AddReference never meets a null list.
        /// </summary>
        public List<string> References { get; } = new List<string>();
        public string Description { get; set; } = string.Empty;
        /// <summary>
        /// Null until the first AddSymbol, so readers must check for null before looping.
        /// </summary>
        public List<Tuple<object, string, string>> Symbols { get; private set; }
        public string Expression { get; set; }
        public void AddReference(string reference) => References.Add(reference);
        /// <summary>
        /// Creates the Symbols list on first use and then appends the (symbol, reference, name)
        /// tuple; later calls append to the same list.
        /// </summary>
        public void AddSymbol(object symbol, string reference, string name) => (Symbols ?? (Symbols = new List<Tuple<object, string, string>>())).Add(Tuple.Create(symbol, reference, name));
    }

    public class LoadSetInfoNode
    {
        /// <summary>
        /// Immutable pair: both values are fixed at construction and exposed through get-only
        /// properties.
        /// </summary>
        public LoadSetInfoNode(object value, EnumLoadSetId loadSetId)
        {
            Value = value;
            LoadSetID = loadSetId;
        }

        public object Value { get; }
        public EnumLoadSetId LoadSetID { get; }
    }
}
