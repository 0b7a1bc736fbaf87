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

        /// <summary>The error of the task taskID under no rule section (the project set-up view's form).</summary>
        public static CsrsValidationError Create(string key, string displayName, string errorMessage, string model, bool allowNavigation,
            EnumErrorType errTyp, EnumErrorCategory errCategory, string msgFormat, string taskID, string className, int? modelId)
        {
            return CreateValidationError(key, displayName, errorMessage, model, null, allowNavigation, errTyp, errCategory, msgFormat, taskID, className, modelId ?? 0, 0);
        }

        /// <summary>
        /// The error errorMessage of the property key in the section (task) ruleSection.
        /// </summary>
        public static CsrsValidationError CreateValidationError(string key, string displayName, string errorMessage, string model, string ruleSection,
            bool allowNavigation, EnumErrorType errTyp, EnumErrorCategory errCategory, string msgFormat, string taskID, string className, int modelId, int iWorkFlowID)
        {
            return new CsrsValidationError(key, displayName, errorMessage, model, ruleSection, allowNavigation, errTyp, errCategory, msgFormat, taskID, className, modelId, iWorkFlowID);
        }

        /// <summary>
        /// The error of a business rule (ruleSection), shown in the error list at once.
        /// </summary>
        public static CsrsValidationError CreateAndLogError(string key, string displayName, string errorMessage, string model, string ruleSection,
            bool allowNavigation, EnumErrorType errTyp, EnumErrorCategory errCategory, string msgFormat, string taskID, string className, int modelId, int iWorkFlowID)
        {
            var error = new CsrsValidationError(key, displayName, errorMessage, model, ruleSection, allowNavigation, errTyp, errCategory, msgFormat, taskID, className, modelId, iWorkFlowID);
            ValidationManager.AddError(error);
            return error;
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
