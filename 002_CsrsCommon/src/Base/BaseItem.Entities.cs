using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Services;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.Interfaces;
using Newtonsoft.Json;

namespace Csrs.Common.Base
{
    /// <summary>
    /// The members the data-model entities override and call: validation of an item's registered
    /// properties, its error list, identity, time stamp and the change-notification forms.
    /// </summary>
    public abstract partial class BaseItem
    {
        private static int s_instanceCount;

        [NonSerialized]
        private readonly int m_instanceNumber = Interlocked.Increment(ref s_instanceCount);

        [NonSerialized]
        private Dictionary<string, List<CsrsValidationError>> m_errors;

        private DateTime m_lastUpdateTS;

        /// <summary>
        /// Raised by FireModelChangeNotification / FireModelChanged: a value of the model changed
        /// (sender, property name or new value).
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ModelChangedEventArgs> ModelChanged;

        /// <summary>The item takes part in the model (the modeler builds only active stiffeners and groups).</summary>
        [JsonIgnore]
        public bool IsActive { get; set; } = true;

        #region Identity and time stamp

        /// <summary>
        /// Date of the last change of the model's content as its owner records it (a modelling
        /// model takes the newest date of its sections); compared before and after a save.
        /// </summary>
        public DateTime LastModifiedDate { get; set; }

        /// <summary>
        /// While true, value changes do not move the item's time stamp (set around the setting of
        /// starting values).
        /// </summary>
        [JsonIgnore]
        public bool IgnoreLastModified { get; set; }

        /// <summary>
        /// Kind of the model: user input, system output, section data ... (set by the entity's constructor).
        /// </summary>
        public Csrs.Common.CommonEntities.Enumeration.EnumModelType ModelType { get; set; }

        /// <summary>
        /// Identity of the item in error keys; by default its type name and instance number.
        /// </summary>
        [JsonIgnore]
        public virtual string UniqueID
        {
            get { return GetType().Name + m_instanceNumber; }
        }

        /// <summary>
        /// Time of the last change of the model: the stamp set on it, or the last value change made
        /// through one of its attributes when that is later.
        /// </summary>
        public virtual DateTime LastUpdateTS
        {
            get { return m_lastUpdateTS > LastTouchedAt ? m_lastUpdateTS : LastTouchedAt; }
            set { m_lastUpdateTS = value; }
        }

        /// <summary>
        /// The model whose validity this item depends on (null when none).
        /// </summary>
        public virtual BaseItem GetDependentModel()
        {
            return null;
        }

        #endregion

        #region Validation

        /// <summary>
        /// Validates the property key: ErrorInfo, when an entity's own check built one, is the
        /// property's error; the rules registered for key (and those CreateRules gives) add theirs.
        /// The errors are kept as the item's errors for key and shown in the error list. Returns
        /// true when the property has no error.
        /// </summary>
        protected virtual bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            return RecordValidation(key, ErrorInfo);
        }

        /// <summary>
        /// The work of BaseItem.ValidateObject: keeps ErrorInfo and the broken rules of key as the
        /// item's errors for key.
        /// </summary>
        private bool RecordValidation(string key, CsrsValidationError ErrorInfo)
        {
            if (string.IsNullOrEmpty(key))
            {
                return ErrorInfo == null;
            }
            ClearErrors(key);
            var errors = new List<CsrsValidationError>();
            if (ErrorInfo != null)
            {
                errors.Add(ErrorInfo);
            }
            Attributes.TryGetValue(key, out IDataAttribute attribute);
            string errorKey = BaseItemService.CreateKey(this, key);
            List<string> broken = ValidateData(key).Concat(CreateRules().Where(r => r.PropertyName == key)).Distinct()
                .Where(rule => !rule.ValidateRule(this)).Select(rule => rule.Description).ToList();
            if (broken.Count > 0)
            {
                errors.Add(new CsrsValidationError(errorKey, attribute?.DisplayName ?? key, broken));
            }
            if (errors.Count > 0)
            {
                Errors[key] = errors;
                errors.ForEach(ValidationManager.AddError);
            }
            RaiseError(key);
            return errors.Count == 0;
        }

        /// <summary>
        /// Validates the property key (see ValidateObject).
        /// </summary>
        public bool ValidateData(string key, CsrsValidationError ErrorInfo)
        {
            return ValidateObject(key, ErrorInfo);
        }

        /// <summary>
        /// Validates every registered property of the item (only those of RegisterValidatableList
        /// when it was called), after dropping the errors the item held; true when none has an error.
        /// </summary>
        public bool ValidateData()
        {
            // The model's own errors (the ones its checks logged) are found again from scratch.
            ClearAllBrokenRules();
            bool valid = true;
            foreach (string key in Attributes.Keys.Where(k => (m_validatable == null || m_validatable.Contains(k)) && (m_notValidatable == null || !m_notValidatable.Contains(k))).ToList())
            {
                valid &= ValidateObject(key, null);
            }
            return valid;
        }

        /// <summary>
        /// True when the item's input is valid: every registered property passes its validation.
        /// </summary>
        public virtual bool IsValid()
        {
            return ValidateData();
        }

        /// <summary>
        /// True when the item holds validation errors.
        /// </summary>
        public virtual bool HasModelError()
        {
            return GetValidationErrors().Count > 0;
        }

        /// <summary>
        /// The messages of the item's validation errors, one per line; empty when it has none.
        /// </summary>
        public string GetErrorDescription()
        {
            return string.Join(System.Environment.NewLine, GetValidationErrors().Select(e => e.ErrorMessage));
        }

        /// <summary>
        /// The item's current validation errors.
        /// </summary>
        public List<CsrsValidationError> GetValidationErrors()
        {
            return m_errors == null ? new List<CsrsValidationError>() : m_errors.Values.SelectMany(e => e).ToList();
        }

        /// <summary>
        /// Rules the item adds to those registered with AddRule; a derived item adds its own to
        /// the base list.
        /// </summary>
        protected virtual List<Rule> CreateRules()
        {
            return m_rules == null ? new List<Rule>() : m_rules.Values.SelectMany(r => r).ToList();
        }

        /// <summary>
        /// Place where an item registers the properties of other models its validation depends on.
        /// </summary>
        protected virtual void AddDependentValidations()
        {
        }

        /// <summary>
        /// Re-validates key whenever one of the properties ("Type-Property") it depends on changes.
        /// </summary>
        protected void AddDependentValidation(string key, params string[] dependsOn)
        {
            foreach (string source in dependsOn)
            {
                BattService.AddValidationRule(source, key);
            }
        }

        /// <summary>
        /// Removes the item's errors for key (a property name or any key an error was kept under).
        /// </summary>
        public void ClearSharedError(string key)
        {
            ClearErrors(key);
            RaiseError(key);
        }

        /// <summary>
        /// Removes the errors raised by the field key (see ClearSharedError).
        /// </summary>
        public void RemoveByTriggeringField(string key)
        {
            ClearSharedError(key);
        }

        /// <summary>
        /// Shows the error state of propertyname again: the attribute's error and the item's
        /// notification for the property.
        /// </summary>
        public virtual void RaiseError(string propertyname)
        {
            if (propertyname != null && Attributes.TryGetValue(propertyname, out IDataAttribute attribute))
            {
                attribute.RaiseError();
            }
            else
            {
                OnPropertyChanged(propertyname);
            }
        }

        /// <summary>
        /// The field validator (IValidator) that checks the item's input, if one is registered.
        /// </summary>
        [JsonIgnore]
        public IValidator Validator { get; set; }

        /// <summary>
        /// Registers the field validator of the item.
        /// </summary>
        public void RegisterValidator(IValidator validator)
        {
            Validator = validator;
        }

        /// <summary>
        /// Removes every error the item holds.
        /// </summary>
        public void ClearAllBrokenRules()
        {
            foreach (string key in m_errors == null ? new List<string>() : m_errors.Keys.ToList())
            {
                ClearSharedError(key);
            }
        }

        /// <summary>
        /// The items (or collection of items) this item holds: setting it makes this item their
        /// parent (see SetParent).
        /// </summary>
        protected object ParentList
        {
            set { SetParent(value); }
        }

        /// <summary>
        /// Makes this item the parent of every item of children (see SetParent).
        /// </summary>
        public void SetParent<T>(IEnumerable<T> children)
        {
            SetParent((object)children);
        }

        /// <summary>
        /// The items held in this item's own properties whose parent it is.
        /// </summary>
        [JsonIgnore]
        public BaseItem[] Children
        {
            get
            {
                return GetType().GetProperties().Where(p => typeof(BaseItem).IsAssignableFrom(p.PropertyType) && p.GetIndexParameters().Length == 0)
                    .Select(p => p.GetValue(this, null) as BaseItem).Where(child => child != null && child.Parent == this).ToArray();
            }
        }

        /// <summary>
        /// The registered attribute of the property key, or null (same as GetItem).
        /// </summary>
        public IDataAttribute GetProperty(string key)
        {
            return GetItem(key);
        }

        /// <summary>
        /// Notifies a change of propertyName of this item (the sender is the item itself).
        /// </summary>
        public void OnPropertyChanged(object sender, string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// The registered attribute of the property key, or null.
        /// </summary>
        public IDataAttribute GetItem(string key)
        {
            IDataAttribute attribute = null;
            if (key != null)
            {
                Attributes.TryGetValue(key, out attribute);
            }
            return attribute;
        }

        /// <summary>
        /// Marks the named registered properties mandatory, so an unset value fails their check.
        /// </summary>
        protected void AddMandatoryCheckRules(string[] propertyNames)
        {
            foreach (string name in propertyNames)
            {
                IDataAttribute attribute = GetItem(name);
                if (attribute != null)
                {
                    attribute.IsMandatory = true;
                }
            }
        }

        [NonSerialized]
        private HashSet<string> m_validatable;

        /// <summary>
        /// Names the properties that ValidateData() checks; the other registered properties are left out.
        /// </summary>
        protected void RegisterValidatableList(string[] propertyNames)
        {
            m_validatable = new HashSet<string>(propertyNames);
        }

        /// <summary>
        /// Names the properties whose rules ValidateData() checks (see RegisterValidatableList).
        /// </summary>
        protected void AddRules(params string[] propertyNames)
        {
            RegisterValidatableList(propertyNames);
        }

        /// <summary>
        /// Makes the named properties one group: a change of any of them validates the others again.
        /// </summary>
        protected void AddGroupOfDependents(string[] propertyNames)
        {
            foreach (string name in propertyNames)
            {
                AddDependentValidation(BaseItemService.CreateKey(this, name),
                    propertyNames.Where(other => other != name).Select(other => BaseItemService.CreateKey(this, other)).ToArray());
            }
        }

        private Dictionary<string, List<CsrsValidationError>> Errors
        {
            get { return m_errors ?? (m_errors = new Dictionary<string, List<CsrsValidationError>>()); }
        }

        private void ClearErrors(string key)
        {
            if (m_errors != null && key != null && m_errors.TryGetValue(key, out List<CsrsValidationError> old))
            {
                m_errors.Remove(key);
                ValidationManager.RemoveError(old);
            }
        }

        #endregion

        #region Parent

        /// <summary>
        /// Called once the item has been given its parent.
        /// </summary>
        protected virtual void OnParentSet()
        {
        }

        #endregion

        #region Change notification

        /// <summary>
        /// Tells the listeners of the model that a property changed: PropertyChanged for the
        /// property and ModelChanged with the sender.
        /// </summary>
        public void FireModelChangeNotification(object sender, string propertyName)
        {
            OnPropertyChanged(propertyName);
            ModelChanged?.Invoke(this, new ModelChangedEventArgs(sender, propertyName, null));
        }

        /// <summary>
        /// FireModelChangeNotification with a value: a property name when it is text.
        /// </summary>
        public void FireModelChanged(object sender, object value)
        {
            string propertyName = value as string;
            if (propertyName != null)
            {
                OnPropertyChanged(propertyName);
            }
            ModelChanged?.Invoke(this, new ModelChangedEventArgs(sender, propertyName, value));
        }

        public void RaisePropertyChange(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        public void RaisePropertyChanged(params string[] propertyNames)
        {
            foreach (string propertyName in propertyNames)
            {
                OnPropertyChanged(propertyName);
            }
        }

        public void SignalPropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        public void Notify(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        public void FirePropertyChanged(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Notifies propertyName; the value given with it is the new value the property holds.
        /// </summary>
        public void NotifyPropertyChange(string propertyName, object value = null)
        {
            OnPropertyChanged(propertyName);
        }

        #endregion

        /// <summary>
        /// The configured text for key from the resource collection collectionName (a resource
        /// class of Csrs.Resources, e.g. "Csrs.Resources.PrincipleParticulars"); the key itself when
        /// none is configured.
        /// </summary>
        public string GetConfigurationValue(string key, string collectionName)
        {
            return CsrsFrameworkHelper.GetResourceText(key, collectionName);
        }
    }

    /// <summary>
    /// A change of a model value: who changed it, the property and the value given.
    /// </summary>
    public class ModelChangedEventArgs : EventArgs
    {
        public ModelChangedEventArgs(object sender, string propertyName, object value)
        {
            Sender = sender;
            PropertyName = propertyName;
            Value = value;
        }

        public object Sender { get; }

        public string PropertyName { get; }

        public object Value { get; }
    }
}
