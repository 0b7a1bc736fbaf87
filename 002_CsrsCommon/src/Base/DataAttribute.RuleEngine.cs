/*
 * Gives DataAttribute<T> many other names for four parts of itself: Value, DisplayName, Unit and
 * Formula. Value, label and unit names read or write those members directly. The rule reference
 * and the input list live on Formula; some names create that formula when first written or read,
 * while others return null until one exists. List setters copy the given inputs through SetInputs.
 * The Add-style methods record one input through AddVariable, and the static methods below build
 * new attributes.
 */
using System;
using System.Collections.Generic;
using Csrs.Interfaces;

namespace Csrs.Common.Base
{
    /// <summary>
    /// The other names the rule-engine files (017) give the value, label, unit and formula of an
    /// attribute. The value is Value, the label DisplayName, the unit Unit, and the inputs of a
    /// computed value with their rule reference are its Formula (see AddVariable).
    /// </summary>
    public partial class DataAttribute<T>
    {
        public T Data { get { return Value; } set { Value = value; } }
        public T MyValue { get { return Value; } set { Value = value; } }
        public T EntityValue { get { return Value; } set { Value = value; } }
        public T DisplayValue { get { return Value; } set { Value = value; } }
        public T n_Value { get { return Value; } set { Value = value; } }
        /// <summary>
        /// Read-only alias: DesignValue and Measure can only read Value; set it through
        /// SetDesignValue or Value.
        /// </summary>
        public T DesignValue { get { return Value; } }
        public T Measure { get { return Value; } }
        public T GetModifiedValue() { return Value; }
        public T GetValueAndDiscardUnit() { return Value; }
        public T GetEnumValue() { return Value; }
        public string EnumName { get { return Convert.ToString(Value); } }
        public double AsDouble() { return Convert.ToDouble(Value); }
        public void SetData(T value) { Value = value; }
        public void Assign(T value) { Value = value; }
        public void SetDataValue(T value) { Value = value; }
        public void SetBaseValue(T value) { Value = value; }
        /// <summary>The report inputs of the value (its formula); null clears them.</summary>
        public DataFormula BaseValue { get { return Formula; } }
        /// <summary>
        /// Chosen over SetBaseValue(T) when the argument is a DataFormula. The formula replaces the
        /// inputs through SetFormula rather than setting Value.
        /// </summary>
        public void SetBaseValue(DataFormula formula) { SetFormula(formula); }
        public void SetDesignValue(T value) { Value = value; }
        public void SetWithDiscardUnit(T value) { Value = value; }
        public void setValue(T value) { Value = value; }

        public string Description { get { return DisplayName; } set { DisplayName = value; } }
        public string IntermediateDescription { get { return DisplayName; } set { DisplayName = value; } }
        public string LongDescription { get { return DisplayName; } set { DisplayName = value; } }
        public string Symbol { get { return DisplayName; } set { DisplayName = value; } }
        public void SetDescription(string description) { DisplayName = description; }
        public void SetVerificationProperty(string description) { DisplayName = description; }
        public void SetActivity(string description) { DisplayName = description; }
        public string Units { get { return Unit; } set { Unit = value; } }
        public string IntermediateUnit { get { return Unit; } set { Unit = value; } }
        public string DisplayUnit { get { return Unit; } set { Unit = value; } }
        /// <summary>
        /// result is written only when TryGetValueAs succeeds. If result comes in as 0 and the
        /// conversion fails, it stays 0, so callers should preset a fallback.
        /// </summary>
        public void GetValueIn(string unit, ref double result) { double converted; if (TryGetValueAs(unit, out converted)) result = converted; }
        public void AddUnit(string unit) { Unit = unit; }

        /// <summary>
        /// The rule reference of the formula of the value.
        /// </summary>
        public string Reference
        {
            // Without a formula there is no reference, so this reads null and creates nothing.
            get { return Formula?.Reference; }
            // Writing any reference, null included, first creates an empty formula if there is
            // none. After this, References and the other input lists return an empty list instead
            // of null.
            set { (Formula ?? (Formula = new DataFormula())).Reference = value; }
        }
        public void SetReference(string reference) { Reference = reference; }
        public string Code { get { return Reference; } set { Reference = value; } }
        /// <summary>
        /// Nothing happens without a formula. List.Remove takes out only the first matching entry,
        /// so an input added twice stays once.
        /// </summary>
        public void RemoveTag(IDataAttribute input) { Formula?.Variables.Remove(input); }
        public void SetMetaData(string reference) { Reference = reference; }
        public void Source(string reference) { Reference = reference; }
        public void Document(string reference) { Reference = reference; }

        public DataFormula Explain { get { return Formula; } set { Formula = value; } }
        public DataFormula Body { get { return Formula; } set { Formula = value; } }
        /// <summary>
        /// Despite the name, Comments reads and writes the rule reference, not DisplayName.
        /// </summary>
        public string Comments { get { return Reference; } set { Reference = value; } }
        public DataFormula GetCompositeAttribute() { return Formula; }
        public DataFormula GetIntermediates() { return Formula; }
        public void SetIntermediates(DataFormula formula) { Formula = formula; }

        /// <summary>
        /// The inputs of the formula of the value; null until the first input is recorded.
        /// </summary>
        public List<IDataAttribute> References { get { return Formula?.Variables; } }
        /// <summary>
        /// Reading gives null until a formula exists. Setting goes through SetInputs, which creates
        /// the formula first.
        /// </summary>
        public List<IDataAttribute> Children { get { return Formula?.Variables; } set { SetInputs(value); } }

        /// <summary>Makes the inputs of the formula of the value those given.</summary>
        private void SetInputs(List<IDataAttribute> inputs)
        {
            // The formula is created here, so even setting an empty or null list leaves a formula
            // with no inputs.
            var variables = (Formula ?? (Formula = new DataFormula())).Variables;
            // Passing back the list the getter returned must be a no-op. Without this check, Clear
            // would empty that very list and AddRange would then copy nothing, losing every input.
            if (ReferenceEquals(inputs, variables)) return;
            variables.Clear();
            // The entries are copied in, not the list itself, so later changes to the caller's
            // list do not reach the formula. A null list just leaves the inputs cleared;
            // duplicates are kept.
            if (inputs != null) variables.AddRange(inputs);
        }
        public List<IDataAttribute> Dependencies { get { return Formula?.Variables; } set { SetInputs(value); } }
        public List<IDataAttribute> CalculationCheckPoints { get { return Formula?.Variables; } set { SetInputs(value); } }
        /// <summary>
        /// Read-only alias; to replace the inputs use Dependencies, Tags or another settable name.
        /// </summary>
        public List<IDataAttribute> Intermediates { get { return Formula?.Variables; } }
        public List<IDataAttribute> Tags { get { return Formula?.Variables; } set { SetInputs(value); } }
        public List<IDataAttribute> Trail { get { return Formula?.Variables; } set { SetInputs(value); } }
        public List<IDataAttribute> X1 { get { return Formula?.Variables; } }
        public List<IDataAttribute> TreeChild { get { return Formula?.Variables; } }
        public List<IDataAttribute> Composites { get { return Formula?.Variables; } }
        public List<IDataAttribute> IntermediateCalculations { get { return Formula?.Variables; } }
        public List<IDataAttribute> ReferenceNodes { get { return Formula?.Variables; } set { SetInputs(value); } }
        public List<IDataAttribute> RuleReferenceSection { get { return Formula?.Variables; } }

        /// <summary>
        /// The inputs of the formula of the value, started when there is none yet.
        /// </summary>
        public List<IDataAttribute> Calculations { get { return (Formula ?? (Formula = new DataFormula())).Variables; } }

        /// <summary>
        /// Each Add-style overload here records input, with its rule reference, through
        /// AddVariable.
        /// </summary>
        public void AddReference(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void AddChild(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void AddTreeChild(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void AddTreeNode(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void AddChildNode(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        /// <summary>The report node this one hangs under, where a report keeps it; cleared to hang it again.</summary>
        public IDataAttribute Parent { get; set; }
        public void AddReferenceNode(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void AddDependency(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void AddSubEquation(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void AddIntermediate(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void AddDescription(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void AddCalculation(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void AddIntermediateCalc(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void AddIntermediateValue(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void AddOutput(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void AddCalculationCheckPoint(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void AddX1(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void AddTag(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void Add(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void Evaluate(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void TagToFollow(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void CreateBySetupCalc(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        public void SetCalculationProperties(IDataAttribute input, string reference = null, string note = null) { AddVariable(input, reference); }
        /// <summary>
        /// This three-argument Update records an input; the one-argument Update(T) below sets the
        /// value instead.
        /// </summary>
        public void Update(IDataAttribute input, string reference, string note) { AddVariable(input, reference); }
        public void Update(T value) { Value = value; }
        /// <summary>
        /// Replaces Value rather than combining: with Value 3, Add(5) leaves 5.
        /// </summary>
        public void Add(T value) { Value = value; }
        /// <summary>
        /// Records input as a formula input through AddVariable; it does not set Value.
        /// </summary>
        public void SetValue(IDataAttribute input, string reference, string note) { AddVariable(input, reference); }
        /// <summary>
        /// All three arguments go to AddInput, the note included.
        /// </summary>
        public void AddInputs(IDataAttribute input, string reference, string note) { AddInput(input, reference, note); }
        // The recorded inputs (null while nothing is recorded), as the rule engine's tank pressures ask.
        public List<IDataAttribute> IntermediateValues { get { return Formula?.Variables; } }

        /// <summary>
        /// Same as Create(value, displayname, unit): both call the three-argument constructor.
        /// </summary>
        public static DataAttribute<T> NewDataAttribute(T value, string displayname, string unit) { return new DataAttribute<T>(value, displayname, unit); }
        public static DataAttribute<T> Create(T value, string displayname, string unit) { return new DataAttribute<T>(value, displayname, unit); }
        /// <summary>
        /// Uses the parameterless constructor, so value, label and unit are whatever it sets.
        /// </summary>
        public static DataAttribute<T> Create() { return new DataAttribute<T>(); }
    }

    public partial class NDataAttribute<T>
    {
        /// <summary>
        /// Same as Nvalue under another name; null reads and writes pass through unchanged.
        /// </summary>
        public T? NullableEntityValue { get { return Nvalue; } set { Nvalue = value; } }
    }

    /// <summary>
    /// Creates a data attribute holding a value, as the rule engine's cargo density formulas ask.
    /// </summary>
    public static class DataAttributeFactory
    {
        /// <summary>
        /// T comes from the argument, so Create(2.5) gives a DataAttribute&lt;double&gt;. Label and
        /// unit are left to the one-argument constructor.
        /// </summary>
        public static DataAttribute<T> Create<T>(T value) { return new DataAttribute<T>(value); }
    }
}

namespace Csrs.Common
{
    /// <summary>A measured value as a labelled input of an intermediate calculation, as the LCB steps record it.</summary>
    public static class Converter
    {
        /// <summary>
        /// Returns a DataAttribute&lt;double&gt; holding the value, with description as its
        /// DisplayName and the unit; no text is produced.
        /// </summary>
        public static Base.DataAttribute<double> MeasureToString(double value, string description, string unit) { return new Base.DataAttribute<double>(value, description, unit); }
    }
}
