using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Common.Validation
{
    /// <summary>
    /// The factory forms the data-model entities build a property's error with.
    /// </summary>
    public partial class CsrsValidationError
    {
        /// <summary>
        /// The error errorMessage on the property key (shown as displayName) of the model model.
        /// </summary>
        public static CsrsValidationError CreateErrorInfo(string key, string displayName, string errorMessage, string model,
            bool allowNavigation = true, EnumErrorType errTyp = EnumErrorType.DataError, EnumErrorCategory errCategory = EnumErrorCategory.Error)
        {
            return new CsrsValidationError(key, displayName, errorMessage, model, allowNavigation, errTyp, errCategory);
        }

        public static CsrsValidationError CreateError(string key, string displayName, string errorMessage, string model,
            bool allowNavigation, EnumErrorType errTyp, EnumErrorCategory errCategory, string msgFormat, string className)
        {
            return CreateCSRSValidationErrorInfo(key, displayName, errorMessage, model, allowNavigation, errTyp, errCategory, msgFormat, className);
        }

        /// <summary>
        /// CreateErrorInfo with the message format and the class the error is raised by.
        /// </summary>
        public static CsrsValidationError CreateCSRSValidationErrorInfo(string key, string displayName, string errorMessage, string model,
            bool allowNavigation, EnumErrorType errTyp, EnumErrorCategory errCategory, string msgFormat, string className)
        {
            return new CsrsValidationError(key, displayName, errorMessage, model, allowNavigation, errTyp, errCategory, msgFormat, className);
        }
    }
}
