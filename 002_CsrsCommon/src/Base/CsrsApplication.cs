/*
 * Sets up the application's look at startup and switches it at run time by swapping WPF resource
 * dictionaries. The constructor asks the plugin service for a style sheet location based on the
 * user's preferences and hands it to the ThemeManager. ApplyTheme maps a theme name to up to two
 * XAML dictionaries and a resource set name. It then rebuilds the application's merged
 * dictionaries in a fixed order. ConvertStringToNumeric is a standalone helper that parses text as
 * a double using the invariant culture.
 */
using System;
using System.Windows;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Services;
using Infragistics.Windows.Themes;

namespace Csrs.Common.Base
{
    /// <summary>
    /// CSRSApplication
    /// </summary>
    public class CsrsApplication : System.Windows.Application
    {
        public CsrsApplication()
        {
            // A failure to find or apply the plugin style sheet is only logged at low priority, so
            // construction of the application always completes even when no theme could be
            // applied.
            try //Initializing theme stylesheet
            {

	            var plugInStyleSheet = BusinessRuleProviderPluginsService.StyleSheetPlugInLocation(UserPreferenceService.UserPreferences);

                ThemeManager.ApplicationTheme(this,plugInStyleSheet);
            }
            catch (Exception ex)
            {
                Global.Log(ex.Message, EnumCategory.Exception, EnumPriority.Low);
            }
        }

        /// <summary>
        /// Applies the selected theme.
        /// </summary>
        /// <param name="selectedTheme">The selected theme.</param>
        public void ApplyTheme(string selectedTheme)
        {
            // ngTheme starts as the selected name. Aero, Royale, Luna and unknown names reach
            // GetResourceSet unchanged, while the Office cases rename it. For example, both "Blue"
            // and "Office2007Blue" become "Office2k7Blue". An unknown name such as "blue" matches
            // no case, because the switch compares case-sensitively, so both dictionaries stay
            // null.
            string ngTheme = selectedTheme ;
            ResourceDictionary skinResourceDictionary = null;
            ResourceDictionary navigationSkinResourceDictionary = null;
            switch (selectedTheme)
            {
                case "Aero":
                    // LoadComponent throws if the resource cannot be loaded, and nothing here
                    // catches it. Because the throw happens before the merged dictionaries are
                    // cleared, the current theme stays in place and the exception reaches the
                    // caller.
                    skinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/PresentationFramework.Aero;component/themes/Aero.NormalColor.xaml", UriKind.RelativeOrAbsolute));
                    break;
                case "Blue":
                    skinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/CSRS.Themes;component/Themes/Blue/CSRSBlueTheme.xaml", UriKind.RelativeOrAbsolute));
                    navigationSkinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/NavigationPane;Component/Themes/NavigationPane/Office2007/Blue.xaml", UriKind.RelativeOrAbsolute));
                    ngTheme = "Office2k7Blue";
                    break;
                case "Royale":
                    skinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/PresentationFramework.Royale;component/themes/Royale.NormalColor.xaml", UriKind.RelativeOrAbsolute));
                    break;
                case "LunaNormal":
                    skinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/PresentationFramework.Luna;component/themes/Luna.NormalColor.xaml", UriKind.RelativeOrAbsolute));
                    break;
                case "LunaHomestead":
                    skinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/PresentationFramework.Luna;component/themes/Luna.Homestead.xaml", UriKind.RelativeOrAbsolute));
                    break;
                case "LunaMetallic":
                    skinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/PresentationFramework.Luna;component/themes/Luna.Metallic.xaml", UriKind.RelativeOrAbsolute));
                    break;
                // Every Office case loads the same skin dictionary. Only the navigation pane
                // dictionary and the resource set name differ between them.
                case "Office2007Blue":
                    skinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/CSRS.Themes;component/Themes/Blue/CSRSBlueTheme.xaml", UriKind.RelativeOrAbsolute));
                    navigationSkinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/NavigationPane;Component/Themes/NavigationPane/Office2007/Blue.xaml", UriKind.RelativeOrAbsolute));
                    ngTheme = "Office2k7Blue";
                    break;
                case "Office2007Black":
                    skinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/CSRS.Themes;component/Themes/Blue/CSRSBlueTheme.xaml", UriKind.RelativeOrAbsolute));
                    navigationSkinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/NavigationPane;Component/Themes/NavigationPane/Office2007/Black.xaml", UriKind.RelativeOrAbsolute));
                    ngTheme = "Office2k7Black";
                    break;
                case "Office2007Silver":
                    skinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/CSRS.Themes;component/Themes/Blue/CSRSBlueTheme.xaml", UriKind.RelativeOrAbsolute));
                    navigationSkinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/NavigationPane;Component/Themes/NavigationPane/Office2007/Silver.xaml", UriKind.RelativeOrAbsolute));
                    ngTheme = "Office2k7Silver";
                    break;
                case "Office2010Blue":
                    skinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/CSRS.Themes;component/Themes/Blue/CSRSBlueTheme.xaml", UriKind.RelativeOrAbsolute));
                    navigationSkinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/NavigationPane;Component/Themes/NavigationPane/Office2010/Blue.xaml", UriKind.RelativeOrAbsolute));
                    ngTheme = "Office2010Blue";
                    break;
                case "Office2010Black":
                    skinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/CSRS.Themes;component/Themes/Blue/CSRSBlueTheme.xaml", UriKind.RelativeOrAbsolute));
                    navigationSkinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/NavigationPane;Component/Themes/NavigationPane/Office2010/Black.xaml", UriKind.RelativeOrAbsolute));
                    ngTheme = "Office2010Black";
                    break;
                case "Office2010Silver":
                    skinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/CSRS.Themes;component/Themes/Blue/CSRSBlueTheme.xaml", UriKind.RelativeOrAbsolute));
                    navigationSkinResourceDictionary = (ResourceDictionary)Application.LoadComponent(new Uri("/NavigationPane;Component/Themes/NavigationPane/Office2010/Silver.xaml", UriKind.RelativeOrAbsolute));
                    ngTheme = "Office2010Silver";
                    break;

            }

            //*****Load resource dictionary for DataPresenter******** 
            Application.Current.Resources.MergedDictionaries.Clear();
            //Add theme for Navigational Pane
            if (navigationSkinResourceDictionary != null)
            {
                // Order matters here. WPF searches merged dictionaries from the last added to the
                // first, so the skin dictionary added last overrides any key that the resource set
                // or the navigation dictionary also define.
                Application.Current.Resources.MergedDictionaries.Add(navigationSkinResourceDictionary);
            }
            //DataPresenter
            ResourceDictionary dictDatagridTheme = ThemeManager.GetResourceSet(ngTheme, "*");
            // A null resource set is skipped, so a name the ThemeManager does not know still
            // leaves the navigation and skin dictionaries applied.
            if (dictDatagridTheme != null)
                Application.Current.Resources.MergedDictionaries.Add(dictDatagridTheme);
            //Appearance Resource dictionary
            if (skinResourceDictionary != null)
            {
                Application.Current.Resources.MergedDictionaries.Add(skinResourceDictionary);
            }

        }

        /// <summary>
        /// Reads a text (a grid header) as a number: true, with the number, when the whole text is
        /// one (invariant culture); false, with null, otherwise.
        /// </summary>
        public bool ConvertStringToNumeric(string text, out object value)
        {
            // NumberStyles.Float accepts surrounding whitespace, a leading sign, a decimal point
            // and an exponent, but not thousands separators. For example, " -1.5e3 " gives -1500,
            // while "1,500" and null give false.
            double number;
            bool isNumeric = double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number);
            // The parsed double is boxed into the object out parameter. On failure the out value
            // is null rather than 0, so callers can tell "not numeric" apart from zero.
            value = isNumeric ? (object)number : null;
            return isNumeric;
        }

    }
}
