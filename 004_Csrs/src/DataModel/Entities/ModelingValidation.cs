using System.Linq;
using System.Xml;
using Csrs.Common.Base;
using Csrs.Common.Validation;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// How the modelling entities ask for the error of one of their fields: the field validator
    /// (IValidator) registered on the item is given { field name, item } and answers with the
    /// message, "" or "N0000" when the field is valid.
    /// </summary>
    public static class ModelingValidation
    {
        /// <summary>
        /// The message of validator for the field key of item ("" when there is no validator).
        /// </summary>
        public static string GetErrorMessage(this IValidator validator, string key, BaseItem item)
        {
            return validator == null ? string.Empty : validator.Validate(new object[] { key, item }) ?? string.Empty;
        }

        /// <summary>
        /// The message for the field key of item, a child of owner, from item's validator.
        /// </summary>
        public static string GetValidationErrorID(this BaseItem owner, string key, BaseItem item)
        {
            return item.Validator.GetErrorMessage(key, item);
        }

        /// <summary>
        /// Drops from the text of attribute the characters XML cannot hold, so the name can be saved.
        /// </summary>
        public static void RemoveInvalidXMLCharactersInString(this DataAttribute<string> attribute, string fieldName)
        {
            string text = attribute.Value;
            if (!string.IsNullOrEmpty(text) && !text.All(XmlConvert.IsXmlChar))
            {
                attribute.Value = new string(text.Where(XmlConvert.IsXmlChar).ToArray());
            }
        }
    }
}
