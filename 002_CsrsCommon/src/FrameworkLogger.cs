using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Framework
{
    /// <summary>
    /// The framework logger the transverse operations report to (written from their calls): each
    /// work item is written to the program's log.
    /// </summary>
    public static class Logger
    {
        public static class Reporting
        {
            /// <summary>Logs a work item: its key, title and message (the flag and the two counts are part of the item, not of the log line).</summary>
            public static void VerboseWorkItem_Log(string key, string title, string message, bool isVerbose, int current, int total) =>
                CsrsFrameworkHelper.Log(string.Format("{0}: {1} {2}", key, title, message), EnumCategory.Info, EnumPriority.Low);
        }
    }
}
