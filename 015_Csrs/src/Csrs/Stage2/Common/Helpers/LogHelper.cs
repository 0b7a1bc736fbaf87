using Csrs.Common;

namespace Csrs.Stage2.Common.Helpers
{
    /// <summary>
    /// Log lines written by the report option views.
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// Logs that the named view of the given screen is being opened.
        /// </summary>
        public static void LogEntering(string viewName, string screenTitle)
        {
            Logger.LogMessage("Entering " + viewName + " (" + screenTitle + ")");
        }
    }
}
