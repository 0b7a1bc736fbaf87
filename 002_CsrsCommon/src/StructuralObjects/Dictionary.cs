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
        /// <summary>
        /// Runs the delegate held under key with the given arguments and gives its result.
        /// </summary>
        public object Execute(TKey key, params object[] args)
        {
            return ((System.Delegate)(object)this[key]).DynamicInvoke(args);
        }
    }

   
}
