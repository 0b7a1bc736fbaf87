using System.Collections.Generic;

namespace Csrs.Common
{
    /// <summary>
    /// The state kept for a view between visits (written from its callers: a screen resets it
    /// when left without errors, so it opens afresh next time).
    /// </summary>
    public static class ViewStateManager
    {
        private static readonly Dictionary<string, object> s_states = new Dictionary<string, object>();

        /// <summary>Sets the kept state of the view; null forgets it.</summary>
        public static void ResetViewState(string viewName, object state)
        {
            if (state == null)
                s_states.Remove(viewName);
            else
                s_states[viewName] = state;
        }
    }
}
