using Csrs.Common;
using Csrs.Common.Base;

namespace Csrs.DataModelEntities.Model.Resources.Validation
{
    /// <summary>
    /// Records or clears the error of a checked resource field.
    /// </summary>
    internal static class Validate_
    {
        /// <summary>
        /// Marks the field invalid with message.
        /// </summary>
        public static void To<T>(DataAttribute<T> field, string message)
        {
            field.SetError(message);
        }

        /// <summary>
        /// Removes the error of the field.
        /// </summary>
        public static void Clear<T>(DataAttribute<T> field)
        {
            field.RemoveError();
        }
    }

    /// <summary>
    /// The error texts of the resource checks, by message code (Csrs.Resources' Errors table).
    /// </summary>
    internal static class Message
    {
        /// <summary>
        /// The text of the message code, or the code itself when the table has no such text.
        /// </summary>
        public static string Localise(string code)
        {
            return ResourceProvider.Instance.ResourceManager.GetString(code) ?? code;
        }
    }
}
