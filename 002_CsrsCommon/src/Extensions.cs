using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.Interfaces;

namespace Csrs.Common
{
    /// <summary>
    /// Helpers methods and classes.
    /// </summary>
    public static partial class Extensions
    {
        /// <summary>The first element with the greatest key.</summary>
        public static T MaxBy<T, TKey>(this IEnumerable<T> source, Func<T, TKey> key) where TKey : IComparable<TKey>
        {
            return source.Aggregate((best, next) => key(next).CompareTo(key(best)) > 0 ? next : best);
        }

        #region AddRange

        /// <summary>
        /// Adds the elements of the specified collection to the end of the System.Collections.ObjectModel.ObservableCollection{T}.
        /// </summary>
        /// <typeparam name="T">The type of elements in the collection.</typeparam>
        /// <param name="oc">The System.Collections.ObjectModel.ObservableCollection{T} to add the elements to. The collection itself cannot be null, but it can contain elements that are null</param>
        /// <param name="collection">The collection whose elements should be added to the end of the System.Collections.ObjectModel.Collection{T}. The collection itself cannot be null, but it can contain elements that are null</param>
        /// <exception cref="ArgumentNullException">collection is null.</exception>        
        public static void AddRange<T>(this ObservableCollection<T> oc, IEnumerable<T> collection)
        {
            // Only the source is checked; a null oc fails on the first Add with a
            // NullReferenceException, and an empty source leaves oc unchanged.
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            // Adds one at a time, so observers receive one CollectionChanged event per item.
            foreach (T item in collection)
            {
                oc.Add(item);
            }
        }

        #endregion

        /// <summary>The text of an enum value's Description attribute, else its name.</summary>
        public static string GetDescription(this Enum value)
        {
            // Every name of the value is looked at, so an alias finds its member's description.
            var description = value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => Equals(f.GetValue(null), value))
                .Select(f => (System.ComponentModel.DescriptionAttribute)Attribute.GetCustomAttribute(f, typeof(System.ComponentModel.DescriptionAttribute)))
                .FirstOrDefault(d => d != null);
            return description != null ? description.Description : value.ToString();
        }

        /// <summary>The number a text ends with ("Opening 12" gives 12), or null when it ends with none.</summary>
        public static int? GetIndexFromString(this string text)
        {
            System.Text.RegularExpressions.Match match = System.Text.RegularExpressions.Regex.Match(text ?? string.Empty, @"(\d+)\s*$");
            return match.Success ? int.Parse(match.Groups[1].Value) : (int?)null;
        }

        #region Sort

        /// <summary>
        /// Sort the observable collection.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="observable"></param>
        public static void Sort<T>(this ObservableCollection<T> observable) where T:IComparable<T>, IEquatable<T>
        {
            // Snapshot of the target order; the loop below moves items inside the live collection
            // so each move raises one change notification instead of replacing the whole
            // collection.
            List<T> sorted = observable.OrderBy(x => x).ToList();
            int ptr = 0;
            // Terminates because an item is only ever inserted at its sorted index, so each pass
            // either advances ptr or places one element where the snapshot wants it.
            while (ptr < sorted.Count)
            {
                // Uses IEquatable rather than CompareTo, so two distinct items that compare equal
                // but are not Equal are still moved.
                if (!observable[ptr].Equals(sorted[ptr]))
                {
                    T t = observable[ptr];
                    observable.RemoveAt(ptr);
                    // IndexOf returns the first match, so duplicates that are Equal all resolve to
                    // the first slot of their run; the loop still ends because equal neighbours
                    // then satisfy the else branch.
                    observable.Insert(sorted.IndexOf(t), t);
                }
                else
                {
                    ptr++;
                }
            }
        }

        #endregion

        /// <summary>
        /// The items as an observable collection (the data models hold their lists in this form).
        /// </summary>
        public static Csrs.Common.StructuralObjects.ObservableCollectionExtention<T> ToObservableCollectionExtn<T>(this IEnumerable<T> items) where T : class, System.ComponentModel.INotifyPropertyChanged
        {
            return new Csrs.Common.StructuralObjects.ObservableCollectionExtention<T>(items);
        }

        #region AddUniqueItem

        /// <summary>
        /// Extension method to extend generic List and add value if it does not exists.
        /// </summary>
        /// <typeparam name="T">The item type.</typeparam>
        /// <param name="oc">The list.</param>
        /// <param name="value">The value.</param>
        public static void AddUniqueItem<T>(this ICollection<T> oc, T value)
        {
            // ignore duplicate items
            if (!oc.Contains(value))
            {
                // Contains uses the default equality comparer and is a linear scan, so adding n
                // items this way costs O(n²).
                oc.Add(value);
            }
        }
        #endregion AddUniqueItem

        #region IsSorted

        /// <summary>
        /// This extension method checks if an IEnumerable is sorted according to the passed in key selector.
        /// </summary>
        /// <typeparam name="T">The type of the enumerable.</typeparam>
        /// <typeparam name="Tkey">The type of the key on which to sort.</typeparam>
        /// <param name="this">The enumerable object.</param>
        /// <param name="keySelector">The delegate to select the key.</param>
        /// <param name="comparison">The comparison method, default is Comparer.</param>
        public static bool IsSorted<T, Tkey>(this IEnumerable<T> @this, Func<T, Tkey> keySelector, Comparison<Tkey> comparison = null)
        {
            // The default comparer orders by IComparable<Tkey>, so keys without a natural order
            // fail at the first comparison.
            if (comparison == null) comparison = Comparer<Tkey>.Default.Compare;
            using (IEnumerator<T> e = @this.GetEnumerator())
            {
                // An empty sequence and a single-item sequence are both reported as sorted.
                if (!e.MoveNext()) return true;// empty list is sorted
                var prev = keySelector(e.Current);
                while (e.MoveNext())
                {
                    var current = keySelector(e.Current);
                    // Treats equal adjacent keys as unsorted, so this checks strictly ascending
                    // order; [1, 1, 2] returns false.
                    if (comparison(prev, current) >= 0) return false;
                    prev = current;
                }
            }
            return true;
        }
        #endregion IsSorted

        #region GetDisplayName

        /// <summary>
        /// Gets the disaply name of the specified dep[endency property binding expression.
        /// </summary>
        /// <param name="expression">The expression.</param>
        /// <param name="dataItem">The data item, which must be a view model for the relevant data object.</param>
        /// <returns></returns>
        public static string? GetDisplayName(this BindingExpression expression, object dataItem)
        {
            if (expression == null || dataItem == null)
            {
                return null;
            }

            var path = expression.ParentBinding.Path.Path;
            // Removing the wrapper segments makes the walk stop at the data attribute object
            // itself rather than at its raw value.
            path = path.Replace(".Value", null).Replace(".Nvalue", null);

            var properties = path.Split('.');

            object? obj = dataItem;
            Type? t = null;
            for (var index = 0; index < properties.Length; index++)
            {
                // Safe to dereference here because the loop breaks as soon as a step yields null.
                t = obj!.GetType();
                // Looks up public instance properties by exact name; a missing property along the
                // path yields null instead of throwing.
                var propInfo = t.GetProperty(properties[index]);
                if (propInfo == null)
                {
                    obj = null;
                    break;
                }

                obj = propInfo.GetValue(obj, null);
                if (obj == null)
                {
                    break;
                }
            }
             
            // Returns null when the path ends on anything that is not an IDataAttribute.
            return obj is IDataAttribute? (obj as IDataAttribute)!.DisplayName : null;
        }
        #endregion GetDisplayName

        #region To ObservableCollection
        /// <summary>
        ///  Helper method to convert a IEnumerable list to an observable collection
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="enumerableList"></param>
        /// <returns></returns>
        public static ObservableCollection<T> ToObservableCollection<T>(this IEnumerable<T> enumerableList)
        {
            // A null source gives null, not an empty collection, so callers must check the result.
            if (enumerableList != null)
            {
                ObservableCollection<T> oc = new ObservableCollection<T>();
                foreach (T item in enumerableList)
                {
                    oc.Add(item);
                }
                return oc;
            }
            return null;
        }
        #endregion
    }
}
