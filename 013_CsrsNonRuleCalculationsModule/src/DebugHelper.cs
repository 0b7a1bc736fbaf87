using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// Trace output of the span formulas, written to the program log.
    /// </summary>
    public static class DebugHelper
    {
        public static void Write(string message, EnumCategory category, EnumPriority priority)
        {
            CsrsFrameworkHelper.Log(message, category, priority);
        }

        /// <summary>
        /// Logs a result that is zero or negative (named by item) and returns it unchanged.
        /// </summary>
        public static double LogIfValueZeroOrLess(this double value, string item)
        {
            if (value <= 0.0)
            {
                CsrsFrameworkHelper.Log(string.Format("{0}: value {1} is zero or less", item, value), EnumCategory.Warn, EnumPriority.Low);
            }
            return value;
        }
    }
}
