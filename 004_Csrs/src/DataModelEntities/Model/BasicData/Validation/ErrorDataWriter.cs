using Csrs.Common.Base;
using Csrs.Common.Validation;

namespace Csrs.DataModelEntities.Model.BasicData.Validation
{
    /// <summary>
    /// Writes the errors the bulkhead frame checks find into the error list (the validation
    /// error store): an error itself, or the errors an item holds.
    /// </summary>
    internal static class ErrorDataWriter
    {
        public static void WriteErrors(object source)
        {
            if (source is CsrsValidationError error)
            {
                ValidationManager.AddError(error);
            }
            else if (source is BaseItem item)
            {
                item.GetValidationErrors().ForEach(ValidationManager.AddError);
            }
        }
    }
}
