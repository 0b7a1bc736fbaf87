using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.Interfaces;

namespace Csrs.Common.Services
{
    /// <summary>
    /// Keys and state of the items that own data attributes.
    /// </summary>
    public static class BaseItemService
    {
        /// <summary>
        /// Validation key of a property: the owner's type name and the property name, e.g.
        /// "Pipe-Length".
        /// </summary>
        public static string CreateKey(BaseItem parent, string propName)
        {
            return parent == null ? propName : parent.GetType().Name + "-" + propName;
        }

        /// <summary>
        /// True when the item does not validate now: there is none, or it is being loaded.
        /// </summary>
        public static bool ObjDID(BaseItem parent)
        {
            return parent == null || parent._onSerializingorDeserializing;
        }

        public static void SetTimer(BaseItem parent, DateTime time)
        {
            if (parent != null && !parent.IgnoreLastModified)
            {
                parent.LastTouchedAt = time;
            }
        }

        public static bool IsLoaded(BaseItem parent)
        {
            return parent != null && parent.IsLoaded;
        }

        /// <summary>
        /// The item whose type names the validation rules of its properties.
        /// </summary>
        public static BaseItem GetParentName(BaseItem parent)
        {
            return parent;
        }
    }

    /// <summary>
    /// Validation results of the data attributes, by validation key.
    /// </summary>
    public static class ValidationService
    {
        /// <summary>
        /// The current results; an attribute shows the first message of the entry whose
        /// PropertyName holds its key.
        /// </summary>
        public static ObservableCollection<CsrsValidationError> ValidationMessages { get; } = new ObservableCollection<CsrsValidationError>();

        /// <summary>
        /// Runs the owner's rules for propName. Broken rules are stored under the attribute's key
        /// and shown on it. Returns true when the value passed every rule.
        /// </summary>
        public static bool ValidateResults(BaseItem parent, string propName, object value, string displayName, IDataAttribute attribute)
        {
            string key = attribute.GetKey();
            Track(parent, attribute);
            bool hadError = RemoveEntries(key);
            List<string> messages = parent.ValidateData(propName).Where(rule => !rule.ValidateRule(parent)).Select(rule => rule.Description).ToList();
            if (messages.Count > 0)
            {
                ValidationMessages.Add(new CsrsValidationError(key, displayName, messages));
            }
            if (hadError || messages.Count > 0)
            {
                attribute.RaiseError();
            }
            return messages.Count == 0;
        }

        /// <summary>
        /// Validates again the attributes named by the keys ("Type-Property") of items that were
        /// validated before, because a property they depend on changed.
        /// </summary>
        public static void TriggerXvalidation(IEnumerable<string> propkeys)
        {
            foreach (string propkey in propkeys ?? Enumerable.Empty<string>())
            {
                if (m_validated.TryGetValue(propkey, out WeakReference reference) && reference.Target is IDataAttribute attribute && attribute.PropName != null)
                {
                    BaseItem owner = m_owners.TryGetValue(propkey, out WeakReference ownerRef) ? ownerRef.Target as BaseItem : null;
                    if (owner != null)
                    {
                        ValidateResults(owner, attribute.PropName, attribute.GetValue, attribute.DisplayName, attribute);
                    }
                }
            }
        }

        /// <summary>
        /// Remembers an attribute so that cross-validation can find it by key.
        /// </summary>
        public static void Track(BaseItem owner, IDataAttribute attribute)
        {
            m_validated[attribute.GetKey()] = new WeakReference(attribute);
            m_owners[attribute.GetKey()] = new WeakReference(owner);
        }

        public static void RemoveValidationResult(string key)
        {
            RemoveEntries(key);
        }

        private static bool RemoveEntries(string key)
        {
            var entries = ValidationMessages.Where(e => e.PropertyName == key).ToList();
            entries.ForEach(e => ValidationMessages.Remove(e));
            return entries.Count > 0;
        }

        private static readonly Dictionary<string, WeakReference> m_validated = new Dictionary<string, WeakReference>();
        private static readonly Dictionary<string, WeakReference> m_owners = new Dictionary<string, WeakReference>();
    }

    /// <summary>
    /// Cross-validation table: which properties ("Type-Property") must be validated again when a
    /// property changes.
    /// </summary>
    public static class BattService
    {
        private static readonly Dictionary<string, List<string>> m_rules = new Dictionary<string, List<string>>();

        public static void AddValidationRule(string key, params string[] dependentKeys)
        {
            if (!m_rules.TryGetValue(key, out List<string> keys))
            {
                m_rules[key] = keys = new List<string>();
            }
            keys.AddRange(dependentKeys.Where(k => !keys.Contains(k)));
        }

        public static IEnumerable<string> GetValidationRule(string key)
        {
            return m_rules.TryGetValue(key, out List<string> keys) ? keys.ToList() : new List<string>();
        }
    }

    /// <summary>
    /// Probes watching attribute errors: the item's own error-state notification.
    /// </summary>
    public static class BaseProbeService
    {
        /// <summary>
        /// The items whose property is being notified: a listener that sets or clears that very
        /// property's error (principal particulars' grab weight) is not notified again.
        /// </summary>
        [ThreadStatic]
        private static HashSet<Tuple<BaseItem, string>> m_notifying;

        public static void NotifyXProbes(BaseItem parent, string propName)
        {
            Tuple<BaseItem, string> key = Tuple.Create(parent, propName);
            m_notifying = m_notifying ?? new HashSet<Tuple<BaseItem, string>>();
            if (parent == null || !m_notifying.Add(key))
            {
                return;
            }
            try
            {
                parent.OnPropertyChanged(propName);
            }
            finally
            {
                m_notifying.Remove(key);
            }
        }
    }

    /// <summary>
    /// Rounding switch and binary copies of objects.
    /// </summary>
    public static class CommonService
    {
        /// <summary>
        /// True while values are being rounded for display; attribute changes then stay silent.
        /// </summary>
        public static bool IsRoundIng { get; set; }

        /// <summary>
        /// Case details and current draft of the session (022 FreeBoardTypeToIndex reads them).
        /// </summary>
        public static Csrs.AutoLoadingWD.AutoLoadingJsonModels.CaseDetailJsonModel _caseDetailJsonModel = new Csrs.AutoLoadingWD.AutoLoadingJsonModels.CaseDetailJsonModel();

        public static Csrs.AutoLoadingWD.AutoLoadingJsonModels.DraftData _draftData = new Csrs.AutoLoadingWD.AutoLoadingJsonModels.DraftData();

        public static byte[] SerializeToBinary(object value)
        {
            using (var stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, value);
                return stream.ToArray();
            }
        }

        public static object DeserializeToObject(byte[] bytes, Type objectType)
        {
            using (var stream = new MemoryStream(bytes))
            {
                object value = new BinaryFormatter().Deserialize(stream);
                return objectType == null || objectType.IsInstanceOfType(value) ? value : null;
            }
        }
    }

    /// <summary>
    /// Unit conversion for data attributes.
    /// </summary>
    public static class UnitConversionService
    {
        /// <summary>
        /// Converts value from sourceUnit to destUnit.
        /// </summary>
        public static bool Conv(double value, string destUnit, string sourceUnit, out double result)
        {
            return UnitsConverter.TryConvert(value, destUnit, sourceUnit, out result);
        }
    }
}
