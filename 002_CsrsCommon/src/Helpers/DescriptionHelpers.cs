using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Common.Helpers
{
    /// <summary>
    /// Display texts of enum members and model names for error sources.
    /// </summary>
    public static class DescriptionExtensions
    {
        /// <summary>
        /// The Localize or Description text of an enum member, else its name.
        /// </summary>
        public static string ToDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            string text = field?.GetCustomAttributes(typeof(LocalizeAttribute), false).Cast<LocalizeAttribute>().FirstOrDefault()
                ?? field?.GetCustomAttributes(typeof(DescriptionAttribute), false).Cast<DescriptionAttribute>().FirstOrDefault()?.Description;
            return string.IsNullOrEmpty(text) ? value.ToString() : text;
        }

        /// <summary>
        /// A model name as readable text: "ShearForceModel" gives "Shear Force".
        /// </summary>
        public static string ToDescription(this string modelName)
        {
            if (string.IsNullOrEmpty(modelName))
            {
                return modelName;
            }
            string name = modelName.EndsWith("Model") && modelName.Length > 5 ? modelName.Substring(0, modelName.Length - 5) : modelName;
            return System.Text.RegularExpressions.Regex.Replace(name, "(?<=[a-z])(?=[A-Z])", " ");
        }
    }

    /// <summary>
    /// Names of the modules that own each model, used as the source of validation errors.
    /// </summary>
    public static class GlobalDictionary
    {
        private static readonly Dictionary<string, string> m_items = new Dictionary<string, string>();

        public static void Add(string key, string value)
        {
            m_items[key] = value;
        }

        /// <summary>
        /// The entry for key, or the module that CsrsManageDependency gives for the model.
        /// </summary>
        public static string Item(string key)
        {
            if (key != null && m_items.TryGetValue(key, out string value))
            {
                return value;
            }
            return key == null ? null : CsrsManageDependency.GetModuleKey(key);
        }
    }
}
