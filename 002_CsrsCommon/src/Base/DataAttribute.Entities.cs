using System;
using Csrs.Interfaces;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Services;

namespace Csrs.Common.Base
{
    /// <summary>
    /// The names and forms the data-model entities read and set an attribute by.
    /// </summary>
    public partial class DataAttribute<T>
    {
        /// <summary>The value (the type's default when none was set).</summary>
        public T GetValueOrDefault() => Value;

        /// <summary>
        /// Name of the property the attribute holds in its item.
        /// </summary>
        public string PropertyName
        {
            get { return _propName; }
        }

        /// <summary>The property name; a report node's label is set through it (DisplayName).</summary>
        public string Name
        {
            get { return _propName; }
            set { DisplayName = value; }
        }

        public string ColumnName
        {
            get { return _propName; }
        }

        public string DisplayFieldName
        {
            get { return DisplayName; }
        }

        public string NameForErrorDisplay
        {
            get { return string.IsNullOrEmpty(DisplayName) ? _propName : DisplayName; }
        }

        /// <summary>
        /// How the value was worked out (rule reference and input attributes); null for a value
        /// that was entered or set directly.
        /// </summary>
        public DataFormula Formula { get; private set; }

        /// <summary>
        /// Takes over the formula of another attribute (a copied load set keeps its formulas).
        /// </summary>
        public void SetFormula(DataFormula formula)
        {
            Formula = formula;
        }

        /// <summary>
        /// Records an input of the formula of this value and the rule reference it comes from.
        /// </summary>
        public void AddVariable(IDataAttribute variable, string reference)
        {
            if (Formula == null)
                Formula = new DataFormula();
            Formula.Reference = reference;
            Formula.Variables.Add(variable);
        }

        /// <summary>
        /// AddVariable as the rule formulas call it; their third argument (a note) is always empty.
        /// </summary>
        public void AddInput(IDataAttribute variable, string reference, string note)
        {
            AddVariable(variable, reference);
        }

        object IDataAttribute.Value
        {
            get { return Value; }
        }

        /// <summary>
        /// False once a check has found the value invalid.
        /// </summary>
        public bool IsValid { get; set; } = true;

        /// <summary>
        /// Gives the attribute the value it starts with: set as loaded data (no old value kept,
        /// no notification or validation), as RegisterNewProperty does with a default value.
        /// </summary>
        public void InitializeDefaultValue(T value)
        {
            _old = value;
            _value = value;
        }

        /// <summary>
        /// Marks the value invalid (IsValid false). The message is the one the entity's error
        /// for the field carries, so the field itself keeps only the state.
        /// </summary>
        public void SetInvalid(string message)
        {
            IsValid = false;
        }

        /// <summary>
        /// The validation key of the property ("Type-Property"), which errors on it are kept under.
        /// </summary>
        public string ItemName()
        {
            return GetKey();
        }

        public string GetPropertyName()
        {
            return _propName;
        }

        public string DataAttributeName()
        {
            return _propName;
        }

        /// <summary>
        /// True for a field that only shows its value.
        /// </summary>
        public bool IsReadOnly
        {
            get { return InputType == Csrs.Common.CommonEntities.Enumeration.EnumInputType.ReadOnly; }
        }

        /// <summary>
        /// Sets the value back to its type's default.
        /// </summary>
        public void Clear()
        {
            Value = default(T);
        }

        /// <summary>
        /// True while the field is enabled for input (see IsApplicable).
        /// </summary>
        public bool IsEnabled
        {
            get { return IsApplicable; }
            set { IsApplicable = value; }
        }

        /// <summary>
        /// True when the attribute holds a value (see HasValue).
        /// </summary>
        public bool IsDefined()
        {
            return HasValue;
        }

        public T GetPropertyValue()
        {
            return Value;
        }

        public T Get()
        {
            return Value;
        }

        public void Set(T value)
        {
            Value = value;
        }

        // The names the rule formulas use for Set, Get and AddVariable.
        public void setVal(T value)
        {
            Value = value;
        }

        public T getVal()
        {
            return Value;
        }

        public void setDependencies(IDataAttribute variable, string reference)
        {
            AddVariable(variable, reference);
        }

        public void SetValue(T value)
        {
            Value = value;
        }

        /// <summary>
        /// The value before the last change (PrevValue), to which an edit that is not kept goes
        /// back.
        /// </summary>
        public T OriginalValue
        {
            get { return PrevValue; }
        }

        public void SetStatusValue(EnumInputType inputType)
        {
            InputType = inputType;
        }

        public void AssignValue(T value) => Value = value;

        /// <summary>Other names of Value and of InputType (whether the value was typed or calculated).</summary>
        public T DataValue { get => Value; set => Value = value; }
        public EnumInputType IsCalculated { get => InputType; set => InputType = value; }
        public EnumInputType UserInput { get => InputType; set => InputType = value; }
        public EnumInputType Expression { get => InputType; set => InputType = value; }
        public EnumInputType SystemValue { get => InputType; set => InputType = value; }
        public EnumInputType statustype { get => InputType; set => InputType = value; }
        public EnumInputType IsInputPopulated { get => InputType; set => InputType = value; }
        /// <summary>Bound cells read the value again.</summary>
        public void Refresh() => NotifyPropertyChanged("Value");
        public T ModuleValue { get => Value; set => Value = value; }
        /// <summary>The value's text in capitals, as callers compare a name with it.</summary>
        public string ToUpper() => Convert.ToString(Value)?.ToUpper();
        /// <summary>Whether the cell takes input (the attribute's input kind), as the compartment information screen sets it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public EnumInputType ReadOnly { get => InputType; set => InputType = value; }

        public void AssignValue(EnumInputType inputType) => InputType = inputType;

        public void SetInputType(EnumInputType inputType) => InputType = inputType;

        /// <summary>The value as a whole number (null when none is set), as the web frame table reads and sets a row number.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int? IntegerValue
        {
            get { return Value == null ? (int?)null : Convert.ToInt32(Value); }
            set { Value = (T)Convert.ChangeType(value ?? 0, typeof(T)); }
        }

        /// <summary>Nobody listens to the value's changes any more (a row that left its table).</summary>
        public void RemoveSubscription() => PropertyChanged = null;

        /// <summary>Tells the value's listeners that it changed.</summary>
        public void NotifyPropertyChanged() => NotifyPropertyChanged("Value");

        /// <summary>
        /// Removes the attribute's error.
        /// </summary>
        public void ClearError()
        {
            RemoveError();
        }

        public void ClearValidationError()
        {
            RemoveError();
        }

        /// <summary>The stiffener grids' names: the attribute's error shown, and removed.</summary>
        public void SetErrorMessage(string message) => SetError(message);

        /// <summary>How the value is entered, under the bulkhead frame table's name.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public EnumInputType EnumInputType { get => InputType; set => InputType = value; }

        /// <summary>The compartment grid's names: the value chosen in the cell's list, and how it was entered.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public T SelectedValue { get => Value; set => Value = value; }

        [Newtonsoft.Json.JsonIgnore]
        public EnumInputType InputDataType { get => InputType; set => InputType = value; }

        public void ClearErrorMessage() => RemoveError();

        /// <summary>The attribute's error (setting it shows it).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string ErrorMessage { get => m_error; set => SetError(value); }

        /// <summary>
        /// Runs the attribute's own rules on its value (as a change of the value does), its error
        /// shown under displayName.
        /// </summary>
        public void DefaultValidate(string displayName)
        {
            if (_parent != null && !_parent._onSerializingorDeserializing && _propName != null)
            {
                ValidationService.ValidateResults(_parent, _propName, _value, displayName, this);
            }
        }

        public void OnPropertyChanged(string propertyName)
        {
            NotifyPropertyChanged(propertyName);
        }

        /// <summary>
        /// Tells the views that the value changed, so that they read and check it again.
        /// </summary>
        public void OnPropertyChanged()
        {
            NotifyPropertyChanged("Value");
        }

        /// <summary>
        /// The value before the last change (PrevValue).
        /// </summary>
        public T OldValue
        {
            get { return PrevValue; }
        }

        public T PreviousData => PrevValue;

        /// <summary>
        /// The attribute stands for its value in expressions.
        /// </summary>
        /// <summary>The value as text (a description's text); a text sets only a text value.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Text
        {
            get => Value?.ToString();
            set { if (typeof(T) == typeof(string)) Value = (T)(object)value; }
        }

        public static implicit operator T(DataAttribute<T> attribute)
        {
            return attribute == null ? default(T) : attribute.Value;
        }

        /// <summary>The value before the last change, as the column buckling screen's undo reads it.</summary>
        public object LastValue => PrevValue;

        /// <summary>Takes the value as the one to go back to (the undo's value).</summary>
        public void CommitChanges() => PrevValue = Value;
        /// <summary>An edit not yet accepted: the value differs from the one last committed.</summary>
        public bool IsDirty => !Equals(Value, PrevValue);
        public void AcceptChanges() => CommitChanges();

        /// <summary>
        /// The attribute stands for its value in text too (e.g. "HOMOGENEOUS" + 5).
        /// </summary>
        public override string ToString()
        {
            return Convert.ToString(GetValue);
        }
    }

    /// <summary>
    /// The nullable forms of the value the data-model entities read.
    /// </summary>
    public partial class NDataAttribute<T>
    {
        /// <summary>
        /// The value the user typed over the calculated one, or null when the user gave none.
        /// </summary>
        public T? UserValue { get; set; }

        /// <summary>The value, or null when none is set (the compartment points' name).</summary>
        public new T? ModuleValue { get => Nvalue; set => Nvalue = value; }

        /// <summary>Takes the value as it is.</summary>
        public void AssignRawValue(T value) => Nvalue = value;

        /// <summary>The value in the unit it is shown in (the stiffener library's end profile reads it).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public T UnitValue => Value;

        /// <summary>How a compartment's frame cell is given: 0 by the hold list, else by a frame of the frame table.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int FrameType { get; set; }

        /// <summary>A frame cell as the web frame table reads it: its number, or null when none is set.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public T? FrameNum => Nvalue;

        [Newtonsoft.Json.JsonIgnore]
        public T FrameNumber => Value;

        /// <summary>The value a table copies into the attribute (the bulkhead frame table's frames into a compartment's).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public T? DefaultValue { get => Nvalue; set => Nvalue = value; }

        /// <summary>Puts back the value the attribute held before its last change.</summary>
        public void ResetEditableValue()
        {
            Nvalue = GetOldValue is T old ? old : (T?)null;
        }

        /// <summary>
        /// The value, or null when none is set.
        /// </summary>
        public new T? GetPropertyValue()
        {
            return Nvalue;
        }

        /// <summary>
        /// The value, or null when none is set (same as Nvalue).
        /// </summary>
        public T? NullableValue
        {
            get { return Nvalue; }
            set { Nvalue = value; }
        }

        public new int? IntegerValue
        {
            get { return Nvalue.HasValue ? Convert.ToInt32(Nvalue.Value) : (int?)null; }
        }

        public double? DoubleValue
        {
            get { return Nvalue.HasValue ? Convert.ToDouble(Nvalue.Value) : (double?)null; }
        }

        /// <summary>
        /// Sets the value back to none.
        /// </summary>
        public new void Clear()
        {
            Nvalue = null;
        }

        /// <summary>
        /// Sets the value back to none.
        /// </summary>
        public void ClearValue()
        {
            Nvalue = null;
        }

        /// <summary>
        /// The value as text; empty when none is set.
        /// </summary>
        public override string ToString()
        {
            return Convert.ToString(Nvalue);
        }
    }

    /// <summary>
    /// The inputs and rule reference of a computed attribute value.
    /// </summary>
    [Serializable]
    public class DataFormula
    {
        public string Reference { get; set; }

        public System.Collections.Generic.List<IDataAttribute> Variables { get; } = new System.Collections.Generic.List<IDataAttribute>();
    }
}
