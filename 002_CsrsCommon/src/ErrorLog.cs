/*
 * Builds validation errors for calculation failures and adds them to ValidationManager's error
 * store. CreatePropertyErrorLog only constructs the error. It reaches the list only once
 * LogToDatabaseOnCategory is called with it. AssertionHelper.NotNull throws on a null service.
 */
using System;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;

namespace Csrs.Common
{
    /// <summary>Calculation failures written to the program's error list (the rule calculators' error log).</summary>
    public static class ErrorLog
    {
        public static CsrsValidationError CreatePropertyErrorLog(string key, string displayName, string errorMessage, string model, string section, bool allowNavigation,
            EnumErrorType errorType, EnumErrorCategory errorCategory, string messageFormat, string taskId, string className, int modelId, int workflowId)
            => new CsrsValidationError(key, displayName, errorMessage, model, section, allowNavigation, errorType, errorCategory, messageFormat, taskId, className, modelId, workflowId);

        public static void LogToDatabaseOnCategory(CsrsValidationError error) => ValidationManager.AddError(error);
    }
}

namespace Csrs.Common.CommonEntities
{
    /// <summary>Guards a calculator's resolved services.</summary>
    public static class AssertionHelper
    {
        /// <summary>
        /// The exception always names the parameter "value", not the caller's own argument, so the
        /// caller must be found from the stack trace.
        /// </summary>
        public static void NotNull(object value)
        {
            if (value == null) throw new ArgumentNullException(nameof(value));
        }
    }
}
