using System.Collections.Generic;

namespace Csrs.Common
{
    /// <summary>
    /// Written from its callers (015 report screens): the texts of UI string and message keys.
    /// </summary>
    public static class LocalizationHelper
    {
        private static readonly Dictionary<string, string> m_uiStrings = new Dictionary<string, string>();

        /// <summary>
        /// Gives a UI string key its text; a later entry for the key replaces the earlier one.
        /// </summary>
        public static void CreateUiStringEntry(string key, string text)
        {
            lock (m_uiStrings)
            {
                m_uiStrings[key] = text;
            }
        }

        /// <summary>
        /// The text of a key: its UI string entry, else the message the error resources hold for
        /// it.
        /// </summary>
        public static string GetLocalizedString(string key)
        {
            lock (m_uiStrings)
            {
                if (m_uiStrings.TryGetValue(key, out string text))
                {
                    return text;
                }
            }
            return CsrsFrameworkHelper.GetErrorMessage(key);
        }
    }

    /// <summary>
    /// Written from its callers: keys of the framework's UI strings.
    /// </summary>
    public static class CsrsFrameworkService
    {
        public static class InformationErrorMessages
        {
            /// <summary>
            /// Name of the basic data node of the report task tree.
            /// </summary>
            public const string UI00157 = "UI00157";
        }
    }
}
