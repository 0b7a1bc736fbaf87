namespace Csrs.Common.Interfaces
{
    /// <summary>
    /// Strings and objects of one resource set (e.g. "Csrs.Resources.Errors") of the resource
    /// assembly.
    /// </summary>
    public interface IResourceProvider
    {
        /// <summary>
        /// Base name of the resource set read.
        /// </summary>
        string ResourceName { get; set; }

        /// <summary>
        /// Name of the assembly holding the resource set.
        /// </summary>
        string Assembly { get; set; }

        /// <summary>
        /// The resource under key, or null.
        /// </summary>
        object this[string key] { get; }

        /// <summary>
        /// Same as ResourceName.
        /// </summary>
        string Dictionary { get; set; }

        /// <summary>
        /// Selects the resource set (sets ResourceName).
        /// </summary>
        void Initialize(string resourceName);

        /// <summary>
        /// Same as the indexer.
        /// </summary>
        object Get(string key);

        /// <summary>
        /// Same as the indexer.
        /// </summary>
        object Resolve(string key);

        /// <summary>
        /// The resource under key as text, or null.
        /// </summary>
        string GetString(string key);
    }

    /// <summary>
    /// The names under which the screens load an enumeration resource set and read its texts.
    /// </summary>
    public static class ResourceProviderForms
    {
        public static void LoadEnumerationsResources(this IResourceProvider provider, string resourceName) => provider.Initialize(resourceName);

        public static object GetEnumerationResources(this IResourceProvider provider, string key) => provider.Resolve(key);

        // The forms the report charts call.
        public static void SetResource(this IResourceProvider provider, string resourceName) => provider.Initialize(resourceName);

        public static object GetResourceValue(this IResourceProvider provider, string key) => provider.Resolve(key) ?? key;

        // The forms the compartment information screen calls.
        public static void SetEnumFile(this IResourceProvider provider, string resourceName) => provider.Initialize(resourceName);

        public static object GetLocalizeEnumDescription(this IResourceProvider provider, string key) => provider.Resolve(key);

        // The forms the web frame table calls.
        public static void LoadLocalizeResource(this IResourceProvider provider, string resourceName) => provider.Initialize(resourceName);

        public static object GetResourceValueString(this IResourceProvider provider, string key) => provider.Resolve(key) ?? key;
    }

    /// <summary>
    /// The localized texts of enumeration values, read through a resource provider.
    /// </summary>
    public class LocalizeDictionary
    {
        public static LocalizeDictionary Instance { get; } = new LocalizeDictionary();

        public void SetResourceFile(IResourceProvider provider, string resourceName) => provider.Initialize(resourceName);

        public object GetLocalizedObject(IResourceProvider provider, string key) => provider.Resolve(key);
    }
}
