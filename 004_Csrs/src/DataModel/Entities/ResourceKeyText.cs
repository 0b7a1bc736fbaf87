using Csrs.Common;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The text of a resource key, as the compartment checks read their labels and messages:
    /// from the resource collection resourceName, by default the messages (Errors); the key
    /// itself when the collection has none.
    /// </summary>
    internal static class ResourceKeyText
    {
        public static string Get(this string key, string resourceName = "Csrs.Resources.Errors")
        {
            return CsrsFrameworkHelper.GetResourceText(key, resourceName);
        }
    }
}
