using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Services;
using Microsoft.Practices.Unity;
using Csrs.Common.Interfaces;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace Csrs.Common.StructuralObjects
{
    /// <summary>
    /// Helpers that turn enum values into combo-box entries, localise enum values and remove
    /// matching items from observable collections.
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// The enum's named fields in value order (declaration order among equal values). Each name
        /// is read with its own attributes, so a value with two names (an alias such as
        /// StiffenerProfileType.Flat = FLAT) no longer takes whichever name the runtime picks.
        /// </summary>
        private static IEnumerable<FieldInfo> EnumFields<T>()
        {
            return typeof(T).GetFields(BindingFlags.Public | BindingFlags.Static).OrderBy(f => Convert.ToInt64(f.GetValue(null)));
        }

        /// <summary>
        /// To Get the list of enum value's from Enumeration Class for Type T.
        /// GetValue will check corresponding Value for Description attribute to get the Description(Name) which needs to be Displayed in Combo
        /// </summary>
        /// <param name="theEnum"></param>
        /// <returns>List<KeyValuePair<T, string>></returns>
        public static List<KeyValuePair<T, string>> GetValuesForComboBox<T>(this Enum theEnum)
        {
            List<KeyValuePair<T, string>> item = null;

            if (item == null)
            {
                item = new List<KeyValuePair<T, string>>();
                foreach (var fieldInfo in EnumFields<T>())
                {
                    string description = string.Empty;
                    T cur = (T)fieldInfo.GetValue(null);
                    // Only attributes declared directly on the enum field are read, because
                    // inherit is false.
                    var descriptionAttributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    var localizeAttributes = (LocalizeAttribute[])fieldInfo.GetCustomAttributes(typeof(LocalizeAttribute), false);

                    if (descriptionAttributes != null && descriptionAttributes.Length > 0)
                    {
                        description = descriptionAttributes.FirstOrDefault().Description;
                    }

                    if (localizeAttributes != null && localizeAttributes.Length > 0)
                    {
                        // When the Localize value is empty or "None", the value is left out of
                        // the list. Otherwise the Localize text replaces the Description label.
                        if (string.IsNullOrEmpty(localizeAttributes.FirstOrDefault().Description) || localizeAttributes.FirstOrDefault().Description.Equals("None"))
                        {
                            //Hide this enumaration in the data grid.
                            continue;
                        }
                        else
                        {
                            description = localizeAttributes.FirstOrDefault().Description;
                        }
                    }

                    // Values without a Description or Localize attribute are still listed, with an
                    // empty label.
                    KeyValuePair<T, string> lstItem = new KeyValuePair<T, string>(cur, description);
                    item.Add(lstItem);
                }
            }
            return item;
        }

        /// <summary>
        /// To Get the list of enum value's from Enumeration Class for Type T.
        /// GetValue will check corresponding Value for Description attribute to get the Description(Name) which needs to be Displayed in Combo
        /// </summary>
        /// <param name="theEnum"></param>
        /// <returns>List<KeyValuePair<T, string>></returns>
        public static List<KeyValuePair<T, string>> GetValuesForComboBoxBasedonCondition<T>(this Enum theEnum, ShipType strType)
        {
            List<KeyValuePair<T, string>> item = null;

            if (item == null)
            {
                item = new List<KeyValuePair<T, string>>();
                foreach (var fieldInfo in EnumFields<T>())
                {
                    string description = string.Empty;
                    T cur = (T)fieldInfo.GetValue(null);
                    var localizeAttributes = (LocalizeAttribute[])fieldInfo.GetCustomAttributes(typeof(LocalizeAttribute), false);

                    if (localizeAttributes != null && localizeAttributes.Length > 0)
                    {
                        // Because && binds tighter than ||, a value is skipped when its label is
                        // "None". It is also skipped when the label is non-empty, differs from
                        // strType's name, and the label and strType's name do not both contain
                        // "DHOT". For example, a label containing "DHOT" is kept for any ship type
                        // whose name also contains "DHOT".
                        if (!string.IsNullOrEmpty(localizeAttributes.FirstOrDefault().Description) &&
                            !strType.ToString().Equals(localizeAttributes.FirstOrDefault().Description) &&
                            (!localizeAttributes.FirstOrDefault().Description.Contains("DHOT") || !strType.ToString().Contains("DHOT")) ||
                            localizeAttributes.FirstOrDefault().Description.Equals("None"))
                        {
                            //As for DB priority is overrided with Server Maintainace Interval as priority , by adding DHOT priority as well for the muilti status updated
                            continue;
                        }
                        else
                        {
                            description = localizeAttributes.FirstOrDefault().Description;
                        }
                    }

                    KeyValuePair<T, string> lstItem = new KeyValuePair<T, string>(cur, description);
                    item.Add(lstItem);
                }
            }
            return item;
        }

        /// <summary>
        /// The combo list of T (as GetValuesForComboBox gives it) up to the value numbered condition.
        /// </summary>
        public static List<KeyValuePair<T, string>> GetValuesForComboBoxBasedonCondition<T>(this Enum theEnum, int condition)
        {
            return GetValuesForComboBox<T>(theEnum).Where(p => Convert.ToInt32(p.Key) <= condition).ToList();
        }

        /// <summary>
        /// To Get the list of enum value's from Enumeration Class for Type T for ComboBoxControl Observable.
        /// </summary>
        /// <param name="theEnum"></param>
        /// <returns>List<KeyValuePair<T, string>></returns>
        public static ObservableCollection<KeyValuePair<T, string>> GetValuesForComboBoxBasedonConditionObs<T>(this Enum theEnum, ShipType strType)
        {
            ObservableCollection<KeyValuePair<T, string>> item = null;

            if (item == null)
            {
                item = new ObservableCollection<KeyValuePair<T, string>>();
                foreach (var fieldInfo in EnumFields<T>())
                {
                    string description = string.Empty;
                    T cur = (T)fieldInfo.GetValue(null);
                    var localizeAttributes = (LocalizeAttribute[])fieldInfo.GetCustomAttributes(typeof(LocalizeAttribute), false);

                    if (localizeAttributes != null && localizeAttributes.Length > 0)
                    {
                        // Same precedence as the list version: a "None" label always skips, and a
                        // DHOT label matches any DHOT ship type.
                        if (!string.IsNullOrEmpty(localizeAttributes.FirstOrDefault().Description) &&
                            !strType.ToString().Equals(localizeAttributes.FirstOrDefault().Description) &&
                            (!localizeAttributes.FirstOrDefault().Description.Contains("DHOT") || !strType.ToString().Contains("DHOT")) ||
                            localizeAttributes.FirstOrDefault().Description.Equals("None"))
                        {
                            //As for DB priority is overrided with Server Maintainace Interval as priority , by adding DHOT priority as well for the muilti status updated
                            continue;
                        }
                        else
                        {
                            description = localizeAttributes.FirstOrDefault().Description;
                        }
                    }

                    KeyValuePair<T, string> lstItem = new KeyValuePair<T, string>(cur, description);
                    item.Add(lstItem);
                }
            }
            return item;
        }

        /// <summary>
        /// Gets the localized value.
        /// </summary>
        /// <param name="enuValue">The enu value.</param>
        /// <returns></returns>
        public static string ToLocalize(this Enum enuValue)
        {
            string localizedString = null;
            // The provider is resolved from the container once and then cached for all later
            // calls.
            m_resourceProvider = m_resourceProvider ?? Bootstrapper.Container.Resolve<IResourceProvider>();
            // Set on every call because the cached provider is shared, and other code may have
            // switched it to another dictionary.
            m_resourceProvider.Dictionary = "Csrs.Resources.Enumerations";
            var fieldInfo = enuValue.GetType().GetField(enuValue.ToString());
            var localizeAttributes = (LocalizeAttribute[])fieldInfo.GetCustomAttributes(typeof(LocalizeAttribute), false);
            if (localizeAttributes != null && localizeAttributes.Length > 0)
            {
                localizedString = localizeAttributes.FirstOrDefault().Description;
            }

            if (string.IsNullOrEmpty(localizedString))
            {
                localizedString = enuValue.ToString();
            }

            return m_resourceProvider[localizedString] as string;
        }

        private static IResourceProvider m_resourceProvider;

        /// <summary>
        /// Removes every item matching condition and returns how many were removed; returns 0 when
        /// none match.
        /// </summary>
        /// <summary>Runs the action (the batch re-run's reports).</summary>
        public static void Run(Action action) => action();

        public static int Remove<T>(this ObservableCollection<T> coll, Func<T, bool> condition)
        {
            // Matches are copied to a list first, because removing from the collection while
            // enumerating it would throw.
            var itemsToRemove = coll.Where(condition).ToList();

            foreach (var itemToRemove in itemsToRemove)
            {
                coll.Remove(itemToRemove);
            }

            return itemsToRemove.Count;
        }


    }
}
