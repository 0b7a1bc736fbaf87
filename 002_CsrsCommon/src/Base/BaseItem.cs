using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Csrs.Interfaces;
using Newtonsoft.Json;

namespace Csrs.Common.Base
{
    /// <summary>
    /// Base of the data-model entities. It owns the entity's data attributes (registered by
    /// property name), their validation rules, and the change notification they send back to it.
    /// </summary>
    [Serializable]
    public abstract partial class BaseItem : INotifyPropertyChanged
    {
        /// <summary>
        /// True while the item is serialised or deserialised; attribute values set meanwhile are
        /// loaded data, not user changes, so they neither notify nor validate.
        /// </summary>
        [NonSerialized]
        protected internal bool _onSerializingorDeserializing;

        [NonSerialized]
        private Dictionary<string, IDataAttribute> m_attributes = new Dictionary<string, IDataAttribute>();
        [NonSerialized]
        private Dictionary<string, List<Rule>> m_rules = new Dictionary<string, List<Rule>>();

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The item that holds this one (set through SetParent), or null for a root item.
        /// </summary>
        [JsonIgnore]
        public BaseItem Parent { get; set; }

        /// <summary>
        /// True when the item has changes that the views showing it have not taken in.
        /// </summary>
        [JsonIgnore]
        public bool IsDirty { get; set; }

        /// <summary>
        /// True once the item may validate across properties; set false to hold validation back.
        /// </summary>
        [JsonIgnore]
        public bool IsLoaded { get; set; } = true;

        /// <summary>
        /// True when the model is stored in a versioned form that a file-version upgrade reads
        /// back into the previous root (ConversionManager.FillOldRoot).
        /// </summary>
        [JsonIgnore]
        public bool IsDataModelVersioned { get; set; }

        /// <summary>
        /// Time of the last value change made through an attribute.
        /// </summary>
        [JsonIgnore]
        public DateTime LastTouchedAt { get; internal set; }

        /// <summary>
        /// The registered attributes by property name.
        /// </summary>
        [JsonIgnore]
        public IReadOnlyDictionary<string, IDataAttribute> Attributes
        {
            get { return m_attributes ?? (m_attributes = new Dictionary<string, IDataAttribute>()); }
        }

        /// <summary>
        /// Registers a data attribute for propName. The attribute notifies this item when its value
        /// changes and is validated with the rules that validate returns.
        /// </summary>
        protected DataAttribute<T> RegisterNewProperty<T>(string propName, Func<string, ReadOnlyCollection<Rule>> validate = null,
            string displayName = null, bool isMandatory = true, string unit = null, EnumInputType inputType = default(EnumInputType), T defaultvalue = default(T))
        {
            var attribute = new DataAttribute<T>(this, propName, OnPropertyChanged, validate, isMandatory, displayName);
            return Register(attribute, unit, inputType, defaultvalue);
        }

        protected DataAttribute<T> RegisterNewProperty<T>(string propName, Func<string, ReadOnlyCollection<Rule>> validate, string displayName, string unit, EnumInputType inputType = default(EnumInputType))
        {
            return RegisterNewProperty<T>(propName, validate, displayName, true, unit, inputType);
        }

        protected DataAttribute<T> RegisterNewProperty<T>(string propName, Func<string, ReadOnlyCollection<Rule>> validate, bool isMandatory, string unit = null, EnumInputType inputType = default(EnumInputType), T defaultvalue = default(T))
        {
            return RegisterNewProperty<T>(propName, validate, null, isMandatory, unit, inputType, defaultvalue);
        }

        /// <summary>
        /// Registers a nullable data attribute for propName; its Nvalue stays null until set.
        /// </summary>
        protected NDataAttribute<T> RegisterNewNullProperty<T>(string propName, Func<string, ReadOnlyCollection<Rule>> validate = null,
            string displayName = null, bool isMandatory = true, string unit = null, EnumInputType inputType = default(EnumInputType), T? defaultvalue = null) where T : struct
        {
            var attribute = new NDataAttribute<T>(this, propName, OnPropertyChanged, validate, isMandatory, displayName);
            Register(attribute, unit, inputType, default(T));
            if (defaultvalue.HasValue)
            {
                SetLoaded(() => attribute.Nvalue = defaultvalue);
            }
            return attribute;
        }

        protected NDataAttribute<T> RegisterNewNullProperty<T>(string propName, Func<string, ReadOnlyCollection<Rule>> validate, string displayName, string unit, EnumInputType inputType = default(EnumInputType)) where T : struct
        {
            return RegisterNewNullProperty<T>(propName, validate, displayName, true, unit, inputType);
        }

        protected NDataAttribute<T> RegisterNewNullProperty<T>(string propName, Func<string, ReadOnlyCollection<Rule>> validate, string displayName, string displayNameScript, string unit) where T : struct
        {
            var attribute = new NDataAttribute<T>(this, propName, OnPropertyChanged, validate, displayName, displayNameScript);
            return Register(attribute, unit, default(EnumInputType), default(T));
        }

        protected NDataAttribute<T> RegisterNewNullProperty<T>(string propName, Func<string, ReadOnlyCollection<Rule>> validate, bool isMandatory, string unit, EnumInputType inputType, T? defaultvalue = null) where T : struct
        {
            return RegisterNewNullProperty<T>(propName, validate, null, isMandatory, unit, inputType, defaultvalue);
        }

        private TAttr Register<TAttr, T>(TAttr attribute, string unit, EnumInputType inputType, T defaultvalue) where TAttr : DataAttribute<T>
        {
            attribute.Unit = unit;
            attribute.InputType = inputType;
            if (!EqualityComparer<T>.Default.Equals(defaultvalue, default(T)))
            {
                SetLoaded(() => attribute.Value = defaultvalue);
            }
            ((Dictionary<string, IDataAttribute>)Attributes)[attribute.PropName] = attribute;
            return attribute;
        }

        /// <summary>
        /// Runs a change as loaded data: no notification, validation or HasValue.
        /// </summary>
        private void SetLoaded(Action set)
        {
            bool loading = _onSerializingorDeserializing;
            _onSerializingorDeserializing = true;
            try { set(); }
            finally { _onSerializingorDeserializing = loading; }
        }

        /// <summary>
        /// Adds a rule that the property's validation runs.
        /// </summary>
        public void AddRule(Rule rule)
        {
            m_rules = m_rules ?? new Dictionary<string, List<Rule>>();
            if (!m_rules.TryGetValue(rule.PropertyName, out List<Rule> rules))
            {
                m_rules[rule.PropertyName] = rules = new List<Rule>();
            }
            if (!rules.Contains(rule))
            {
                rules.Add(rule);
            }
        }

        /// <summary>
        /// The rules registered for propName (empty when there are none).
        /// </summary>
        public virtual ReadOnlyCollection<Rule> ValidateData(string propName)
        {
            if (m_rules != null && propName != null && m_rules.TryGetValue(propName, out List<Rule> rules))
            {
                return rules.AsReadOnly();
            }
            return new List<Rule>().AsReadOnly();
        }

        /// <summary>
        /// True when propName is a registered attribute without a validation error.
        /// </summary>
        public bool HasPropertyCheck(string propName)
        {
            return Attributes.TryGetValue(propName, out IDataAttribute attribute) && !attribute.HasError;
        }

        /// <summary>
        /// Makes this item the parent of child, or of every item in child when it is a collection
        /// (for a dictionary: of the items of its values), and lets each child know (OnParentSet).
        /// </summary>
        public void SetParent(object child)
        {
            if (child is BaseItem item)
            {
                item.Parent = this;
                item.OnParentSet();
            }
            else if (child is IDictionary dictionary)
            {
                foreach (object value in dictionary.Values)
                {
                    SetParent(value);
                }
            }
            else if (child is IEnumerable items && !(child is string))
            {
                foreach (BaseItem element in items.OfType<BaseItem>())
                {
                    SetParent(element);
                }
            }
        }

        public BaseItem GetParent()
        {
            return Parent;
        }

        /// <summary>
        /// Raises PropertyChanged for propertyName; the registered attributes call it when their
        /// value changes.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void NotifyPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        public void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        // Json.NET takes one callback attribute per method, so each event has its own method.
        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            _onSerializingorDeserializing = true;
        }

        [OnDeserializing]
        private void OnDeserializing(StreamingContext context)
        {
            _onSerializingorDeserializing = true;
        }

        [OnSerialized]
        private void OnSerialized(StreamingContext context)
        {
            _onSerializingorDeserializing = false;
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            _onSerializingorDeserializing = false;
        }
    }
}
