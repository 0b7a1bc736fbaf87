using System.Collections.Generic;

namespace Csrs.Stage2.Common
{
    /// <summary>
    /// Load case data kept while a load-case screen is open, by load case id; the screen clears
    /// it when the user leaves.
    /// </summary>
    public static class LoadCaseCache
    {
        private static readonly Dictionary<int, object> m_cache = new Dictionary<int, object>();

        public static void ClearCacheData()
        {
            m_cache.Clear();
        }
    }
}
