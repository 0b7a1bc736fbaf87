// Stand-in for Infragistics.Windows.Themes ThemeManager: applies style sheets; the stand-in controls have no theme of their own.
using System;
using System.Windows;

namespace Infragistics.Windows.Themes
{
    public static class ThemeManager
    {
        /// <summary>Merges the style sheet at the given location (file path or URI) into the application's resources; no location, no change.</summary>
        public static void ApplicationTheme(Application application, string styleSheetLocation)
        {
            if (application == null) throw new ArgumentNullException("application");
            if (string.IsNullOrEmpty(styleSheetLocation)) return;
            var dictionary = new ResourceDictionary { Source = new Uri(styleSheetLocation, UriKind.RelativeOrAbsolute) };
            application.Resources.MergedDictionaries.Add(dictionary);
        }

        /// <summary>The resources of a theme for a control grouping ("*" = all); the stand-in controls keep the default WPF look, so the set is empty.</summary>
        public static ResourceDictionary GetResourceSet(string theme, string grouping)
        {
            return new ResourceDictionary();
        }
    }
}
