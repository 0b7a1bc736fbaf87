using System;
using System.IO;
using Csrs.DataLayer.Model;

namespace Csrs.Common.Services
{
    /// <summary>
    /// Style sheets supplied next to the program.
    /// </summary>
    public static class BusinessRuleProviderPluginsService
    {
        /// <summary>
        /// The style sheet of the user's theme, Themes\&lt;ApplicationTheme&gt;.xaml under the program
        /// folder, or null when there is none.
        /// </summary>
        public static string StyleSheetPlugInLocation(UserPreferences preferences)
        {
            if (preferences == null || string.IsNullOrEmpty(preferences.ApplicationTheme))
            {
                return null;
            }
            string location = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Themes", preferences.ApplicationTheme + ".xaml");
            return File.Exists(location) ? location : null;
        }
    }
}
