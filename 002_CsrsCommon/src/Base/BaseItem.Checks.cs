using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.Interfaces;
using Newtonsoft.Json;

namespace Csrs.Common.Base
{
    /// <summary>
    /// The forms in which the basic-data entities (frame tables, bulkheads, compartments ...) log
    /// their model errors, register their field rules and their rows, written from their calls.
    /// </summary>
    public abstract partial class BaseItem
    {
        protected BaseItem()
        {
        }

        /// <summary>
        /// An item held by parent from its creation.
        /// </summary>
        protected BaseItem(BaseItem parent)
        {
            Parent = parent;
        }

        /// <summary>
        /// Takes child (an item, or a collection of items, whose own properties are registered)
        /// into this item: it becomes their parent, so that their changes reach it (see SetParent).
        /// </summary>
        protected void RegisterProperties(object child)
        {
            SetParent(child);
        }

        /// <summary>
        /// The value an attribute given to a property setter carries (the type's default for none),
        /// which the item's own attribute then takes.
        /// </summary>
        protected T ValidateSetValue<T>(DataAttribute<T> attribute)
        {
            return attribute == null ? default(T) : attribute.Value;
        }

        /// <summary>
        /// The named properties carry the units they were registered with: the views are told to
        /// show them again.
        /// </summary>
        protected void SetPropertyUnit(string[] propertyNames)
        {
            RaisePropertyChanged(propertyNames);
        }

        /// <summary>
        /// Tells the listeners that the value of propertyName was set.
        /// </summary>
        protected void SetValue(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Makes every registered attribute of item known to the validation service, so that the
        /// checks of the properties depending on them find them.
        /// </summary>
        protected void PopulateDataDictionaryAttributes(BaseItem item)
        {
            foreach (IDataAttribute attribute in item.Attributes.Values)
            {
                Csrs.Common.Services.ValidationService.Track(item, attribute);
            }
        }

        /// <summary>
        /// The item's place in the list of its parent that holds it (-1 when none does).
        /// </summary>
        public int GetIndex()
        {
            foreach (var property in Parent?.GetType().GetProperties() ?? new System.Reflection.PropertyInfo[0])
            {
                if (property.GetIndexParameters().Length == 0 && typeof(System.Collections.IList).IsAssignableFrom(property.PropertyType)
                    && property.GetValue(Parent) is System.Collections.IList list && list.Contains(this))
                {
                    return list.IndexOf(this);
                }
            }
            return -1;
        }

        /// <summary>The row forms the load screens call: one property checked, the errors dropped, all checked, the place in its list.</summary>
        public bool ValidateProperty(string key) => ValidateData(key, null);
        public void ClearValidationErrors() => ClearAllBrokenRules();
        public bool EnableValidationAndRaiseErrors(bool raiseNow) => ValidateData();
        [Newtonsoft.Json.JsonIgnore]
        public int RowIndex => GetIndex();

        /// <summary>
        /// Puts the attribute among the item's attributes: in place of the one registered under its
        /// property name, else of the one with its label, else added under its label.
        /// </summary>
        public void AddOrUpdateProperty(IDataAttribute attribute)
        {
            string key = attribute.PropName ?? Attributes.FirstOrDefault(a => a.Value.DisplayName == attribute.DisplayName).Key ?? attribute.DisplayName;
            ((Dictionary<string, IDataAttribute>)Attributes)[key] = attribute;
        }

        /// <summary>
        /// The item that holds this one (Parent).
        /// </summary>
        [JsonIgnore]
        protected BaseItem ItemParent
        {
            get { return Parent; }
        }

        /// <summary>
        /// The properties that ValidateData() leaves out (the item checks them its own way).
        /// </summary>
        [JsonIgnore]
        protected List<string> NotValidatable
        {
            get { return m_notValidatable ?? (m_notValidatable = new List<string>()); }
        }

        [NonSerialized]
        private List<string> m_notValidatable;

        /// <summary>
        /// Told (with the item and the property) when the errors of a property are shown again.
        /// </summary>
        [JsonIgnore]
        public Action<object, string> ErrorsChanged { get; set; }

        /// <summary>
        /// The error message on the field key (shown as displayName) of the model model.
        /// </summary>
        protected CsrsValidationError LogError(string key, string displayName, string message, string model)
        {
            return CsrsValidationError.CreateErrorInfo(key, displayName, message, model);
        }

        /// <summary>
        /// Keeps error as the item's error for its key and shows it in the error list.
        /// </summary>
        protected void LogError(CsrsValidationError error)
        {
            ClearErrors(error.ItemPath);
            Errors[error.ItemPath] = new List<CsrsValidationError> { error };
            ValidationManager.AddError(error);
        }

        /// <summary>
        /// Validates every registered property, logging the errors found (see ValidateData()).
        /// </summary>
        public bool ValidateAndLogError()
        {
            return ValidateData();
        }

        /// <summary>
        /// True when the item holds validation errors (see HasModelError).
        /// </summary>
        public bool HaveErrors()
        {
            return HasModelError();
        }

        /// <summary>
        /// Records that the model holds data to be saved: its time stamp becomes now, which the
        /// unsaved-changes check compares with the file's.
        /// </summary>
        public void SaveIntermediateData()
        {
            LastUpdateTS = DateTime.Now;
        }

        /// <summary>
        /// SaveIntermediateData for the model modelName when its calculated data changed.
        /// </summary>
        protected void SaveCalculatedData(string modelName)
        {
            SaveIntermediateData();
        }

        /// <summary>
        /// A collection of the item was replaced: the item becomes the parent of its rows and its
        /// listeners are told (ModelChanged with the new collection).
        /// </summary>
        protected void OnCollectionChanged(object sender, object collection)
        {
            SetParent(collection);
            FireModelChanged(sender, collection);
        }

        /// <summary>
        /// Makes the item the parent of the rows of collection (see SetParent).
        /// </summary>
        protected void WireEvents(object collection)
        {
            SetParent(collection);
        }

        public void RaisePropertyChangedEvent(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Tells the views that the input availability of propName may have changed.
        /// </summary>
        protected void SetInputAvailability(string propName)
        {
            OnPropertyChanged(propName);
        }

        /// <summary>
        /// True when the item's validity is to be checked (it is loaded; see EnableValidationState).
        /// </summary>
        public bool IsValidStateChanged()
        {
            return IsLoaded;
        }

        /// <summary>
        /// Marks the item as one whose validity is to be checked again.
        /// </summary>
        public void EnableValidationState()
        {
            IsLoaded = true;
        }

        /// <summary>
        /// True when the item's errors are listed in the error summary (it holds errors).
        /// </summary>
        public bool IsSummaryNodeEnabled()
        {
            return HasModelError();
        }

        /// <summary>
        /// The item the model's errors are filed under: the item that holds it, or the item itself
        /// when it is held by none.
        /// </summary>
        [JsonIgnore]
        public BaseItem CsrsParentItem
        {
            get { return Parent ?? this; }
        }

        /// <summary>
        /// The registered attribute named key, either by its property name or by its validation
        /// key ("Type-Property"); null when there is none.
        /// </summary>
        protected IDataAttribute GetDataAttributeobject(string key)
        {
            return GetItem(key) ?? Attributes.Values.FirstOrDefault(attribute => attribute.ItemName() == key);
        }

        /// <summary>
        /// Ends a check of key (a property name or validation key): ErrorInfo, or none, becomes the
        /// error of the property (see ValidateObject). True when there is no error.
        /// </summary>
        protected bool RaiseErrorEvents(string key, CsrsValidationError ErrorInfo)
        {
            return RecordValidation(GetDataAttributeobject(key)?.PropName ?? key, ErrorInfo);
        }

        /// <summary>
        /// Keeps error, which several fields share, as the item's error under its key (see
        /// ClearSharedError).
        /// </summary>
        protected void RaiseSharedError(CsrsValidationError error)
        {
            LogError(error);
        }

        /// <summary>
        /// AddRule for the property of the validation key itemKey ("Type-Property").
        /// </summary>
        protected void AddSharedRule(string itemKey, Func<object, string> fieldValidator, bool validateOnChange)
        {
            AddRule(GetDataAttributeobject(itemKey)?.PropName ?? itemKey, fieldValidator, validateOnChange);
        }

        /// <summary>
        /// AddGroupOfDependents for the properties of the validation keys itemKeys.
        /// </summary>
        protected void AddDependentRule(string[] itemKeys)
        {
            AddGroupOfDependents(itemKeys.Select(itemKey => GetDataAttributeobject(itemKey)?.PropName ?? itemKey).ToArray());
        }

        /// <summary>AddGroupOfDependents for the properties propNames of item (PanelDefinitionItem).</summary>
        protected void AddDependentProps(BaseItem item, string[] propNames) => item.AddGroupOfDependents(propNames);

        /// <summary>
        /// The message of the error code key (the Errors table); the key itself when it has none.
        /// </summary>
        protected string GetConfigurationValue(string key)
        {
            return GetConfigurationValue(key, "Csrs.Resources.Errors");
        }

        /// <summary>
        /// True when propName is one of the properties the item's checks are asked for (see
        /// RegisterValidatableList; all of them when none were named).
        /// </summary>
        protected bool IsRequestedProperty(string propName)
        {
            return m_validatable == null || m_validatable.Contains(propName);
        }

        /// <summary>
        /// Names the properties whose rules ValidateData() runs; with no names, all registered ones.
        /// </summary>
        protected void LoadValidationRules(string[] propertyNames = null)
        {
            m_validatable = propertyNames == null ? null : new HashSet<string>(propertyNames);
        }

        /// <summary>
        /// The properties shown expanded in the item's grid row.
        /// </summary>
        [JsonIgnore]
        public IReadOnlyList<string> ExpandedProperties { get; private set; } = new List<string>();

        protected void ExpandProperites(string[] propertyNames)
        {
            ExpandedProperties = new List<string>(propertyNames);
        }

        /// <summary>
        /// Adds a rule on propName given by a field validator, which returns "N0000" for a valid
        /// value. The validator is given the property's value, or for a key that is no registered
        /// property (a dependent key "Type-Property"), the key itself.
        /// </summary>
        protected void AddRule(string propName, Func<object, string> fieldValidator, bool validateOnChange)
        {
            AddRule(new FieldValidatorRule(propName, fieldValidator));
        }

        /// <summary>
        /// A rule from a field validator: broken when the validator gives a message other than "N0000".
        /// </summary>
        private class FieldValidatorRule : Rule
        {
            private readonly Func<object, string> m_validate;

            public FieldValidatorRule(string propName, Func<object, string> validate)
                : base(propName, propName, null)
            {
                m_validate = validate;
            }

            public override bool ValidateRule(BaseItem item)
            {
                IDataAttribute attribute = item.GetItem(PropertyName);
                string result = m_validate(attribute == null ? PropertyName : attribute.Value);
                Description = result;
                return string.IsNullOrEmpty(result) || result == "N0000";
            }

            public override ValidationResult Validate(object value, CultureInfo cultureInfo)
            {
                string result = m_validate(value);
                return string.IsNullOrEmpty(result) || result == "N0000" ? ValidationResult.ValidResult : new ValidationResult(false, result);
            }
        }
    }
}
