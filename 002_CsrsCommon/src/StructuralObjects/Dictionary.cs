using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.Common.StructuralObjects
{
    /// <summary>
    /// Derives from Dictionary. Used to implement
    /// Decision tablbe.
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public class DecisionTable<TKey, TValue> : Dictionary<TKey, TValue>
    {
    }

    /// <summary>
    /// Derives from ConcurrentDictionary. Used to implement
    /// Decision tablbe.
    /// </summary>
    /// <typeparam name="TKey"></typeparam>
    /// <typeparam name="TValue"></typeparam>
    public class ConcurrentDecisionTable<TKey, TValue> : ConcurrentDictionary<TKey, TValue>
    {
        public ConcurrentDecisionTable()
        {
        }

        /// <summary>
        /// The name only labels the table where it is declared.
        /// </summary>
        public ConcurrentDecisionTable(string name)
        {
        }

        /// <summary>
        /// The date (month, day, year) of the rule edition the table comes from; it only labels
        /// the table.
        /// </summary>
        public ConcurrentDecisionTable(int month, int day, int year)
        {
        }

        /// <summary>
        /// Adds a row, as a collection initializer does; a key added twice throws.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            ((IDictionary<TKey, TValue>)this).Add(key, value);
        }

        /// <summary>
        /// Runs the delegate held under key with the given arguments and gives its result.
        /// </summary>
        public object Execute(TKey key, params object[] args)
        {
            return ((System.Delegate)(object)this[key]).DynamicInvoke(args);
        }
    }

   
}
