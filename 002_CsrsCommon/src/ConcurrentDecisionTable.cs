using System.Collections.Concurrent;

namespace Csrs.Common
{
    /// <summary>
    /// Thread-safe lookup table that can compare the values stored under two keys.
    /// </summary>
    /// <typeparam name="Tkey">The key type.</typeparam>
    /// <typeparam name="Tvalue">The value type.</typeparam>
    internal class ConcurrentDecisionTable<Tkey, Tvalue> : ConcurrentDictionary<Tkey, Tvalue>
    {
        /// <summary>
        /// Determines whether both keys are present and hold equal values.
        /// </summary>
        /// <param name="keyA">The first key.</param>
        /// <param name="keyB">The second key.</param>
        /// <returns>True if both keys exist and their values are equal.</returns>
        public bool Compare(Tkey keyA, Tkey keyB)
        {
            // Both keys must be present; a missing key means false, never equal.
            Tvalue valueA;
            if (!TryGetValue(keyA, out valueA))
            {
                return false;
            }

            Tvalue valueB;
            if (!TryGetValue(keyB, out valueB))
            {
                return false;
            }

            // Uses the value's own Equals, so a null value stored under keyA throws here.
            return valueA.Equals(valueB);
        }
    }
}
