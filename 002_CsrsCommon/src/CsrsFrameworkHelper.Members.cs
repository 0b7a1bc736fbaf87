using System;
using System.ComponentModel;
using System.Reflection;

namespace Csrs.Common
{
    public partial class CsrsFrameworkHelper
    {
        /// <summary>The open file as the stiffener library screen reads it: the stiffener model it carries.</summary>
        public static CurrentFile CurrentFileInfo { get; } = new CurrentFile();

        public class CurrentFile
        {
            public object StiffenersModel { get; set; }
        }

        /// <summary>
        /// The number without the noise of binary floating point (48.180000000000014 gives 48.18).
        /// </summary>
        public static double CleanFloatingNumber(double value)
        {
            return Math.Round(value, 10);
        }

        /// <summary>
        /// The application's container (same as UnityContainer).
        /// </summary>
        public static IUnityContainer Container
        {
            get { return UnityContainer; }
        }

        /// <summary>
        /// Other names the views use for GetActiveViewInRegion (the view shown in a region).
        /// </summary>
        public static object GetContainerView(string regionName)
        {
            return GetActiveViewInRegion(regionName);
        }

        public static object ResolveObjectBasedOnString(string regionName)
        {
            return GetActiveViewInRegion(regionName);
        }

        /// <summary>
        /// True while the screens only show data (no edits are taken).
        /// </summary>
        public static bool IsReadOnly { get; set; }

        /// <summary>
        /// False while the program changes many values at once and the change events are held
        /// back.
        /// </summary>
        public static bool EventRaiseEnabled { get; set; } = true;

        private static readonly System.Collections.Generic.Dictionary<string, object> s_CachedApplicationParameters = new System.Collections.Generic.Dictionary<string, object>();

        /// <summary>
        /// Application state kept under a name while the program runs (e.g. the panel
        /// definitions); null when nothing is kept under the name.
        /// </summary>
        public static object GetCachedApplicationParameter(string name)
        {
            s_CachedApplicationParameters.TryGetValue(name, out object value);
            return value;
        }

        public static void SetCachedApplicationParameter(string name, object value)
        {
            s_CachedApplicationParameters[name] = value;
        }

        /// <summary>
        /// The name of the property of type that propertyName names, or null when the type has
        /// no such property.
        /// </summary>
        public static string GetPropertyName(Type type, string propertyName)
        {
            PropertyInfo property = type?.GetProperty(propertyName);
            return property?.Name;
        }

        /// <summary>
        /// The display name of a property: its DisplayName attribute, else the display text of
        /// the name from the DisplayProperties resources, else the name itself.
        /// </summary>
        public static string GetPropertyDisplayName(Type type, string propertyName)
        {
            PropertyInfo property = type?.GetProperty(propertyName);
            var attribute = property?.GetCustomAttribute<DisplayNameAttribute>();
            if (attribute != null)
            {
                return attribute.DisplayName;
            }
            string displayName = GetDisplayName(propertyName);
            return string.IsNullOrEmpty(displayName) ? propertyName : displayName;
        }

        /// <summary>Runs the work with the progress bar shown, then continueWith.</summary>
        public static void ExecuteAsync(Interfaces.IProgressbar progressbar, Action work, Action continueWith)
        {
            progressbar.SetIndeterminateProgress(work, null, continueWith);
        }

        /// <summary>The application's resource of the key, or null.</summary>
        public static object FindResource(string key)
        {
            return System.Windows.Application.Current?.TryFindResource(key);
        }

        /// <summary>Drops the application's resource of the key, so that it is made again.</summary>
        public static void RefreshElementStatus(string key)
        {
            System.Windows.Application.Current?.Resources.Remove(key);
        }
    }
}
