using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.ReportUIModule
{
    /// <summary>
    /// Log lines written by the report screens.
    /// </summary>
    public static class Logger
    {
        /// <summary>
        /// Logs that a report option screen was opened from the named method.
        /// </summary>
        public static void LogHandler(string methodName, string screenName)
        {
            CsrsFrameworkHelper.Log(methodName + ": " + screenName, EnumCategory.Info, EnumPriority.Low);
        }

        public static void LogHandler(string message, EnumCategory category, EnumPriority priority)
        {
            CsrsFrameworkHelper.Log(message, category, priority);
        }
    }
}
