using System.Windows;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Common
{
    /// <summary>
    /// Writes to the log which control of which view took or lost the keyboard focus.
    /// </summary>
    public static class ShowLogScriptMessages
    {
        public static void WriteFocusGotLogMessage(string viewName, FrameworkElement element)
        {
            CsrsFrameworkHelper.Log(string.Format("{0}: {1} got focus", viewName, element?.Name), EnumCategory.Trace, EnumPriority.Low);
        }

        public static void WriteFocusLostLogMessage(string viewName, FrameworkElement element)
        {
            CsrsFrameworkHelper.Log(string.Format("{0}: {1} lost focus", viewName, element?.Name), EnumCategory.Trace, EnumPriority.Low);
        }
    }
}
