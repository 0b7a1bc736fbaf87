using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;

namespace Csrs.Common
{
    /// <summary>
    /// The forms in which the basic-data entities build, log and name their model errors.
    /// </summary>
    public partial class CsrsFrameworkHelper
    {
        /// <summary>
        /// The configured text for key from the resource collection collectionName (a resource
        /// class of Csrs.Resources); the key itself when none is configured. Needs no container.
        /// </summary>
        public static string GetResourceText(string key, string collectionName)
        {
            try
            {
                var provider = new CsrsResourceProvider { ResourceName = collectionName };
                return provider.GetString(key) ?? key;
            }
            catch (System.Exception)
            {
                return key;
            }
        }

        /// <summary>
        /// Shows error in the error list (the validation error store).
        /// </summary>
        public static void AddValidationError(CsrsValidationError error)
        {
            ValidationManager.AddError(error);
        }

        /// <summary>
        /// The message of the error code errorCode (see GetErrorMessage).
        /// </summary>
        public static string GetErrCodeNumber(string errorCode)
        {
            return GetErrorMessage(errorCode);
        }

        public static CsrsValidationError CreateValidationError(string key, string displayName, string errorMessage, string model, bool allowNavigation,
            EnumErrorType errTyp, EnumErrorCategory errCategory, string msgFormat, string className, int modelId, int iWorkFlowID)
        {
            return new CsrsValidationError(key, displayName, errorMessage, model, allowNavigation, errTyp, errCategory, msgFormat, className, modelId, iWorkFlowID);
        }

        /// <summary>
        /// The display name of the model (or property) name, or the name itself when none is configured.
        /// </summary>
        public static string GetLocalizedDisplayNameForModel(string name)
        {
            string displayName = GetDisplayName(name);
            return string.IsNullOrEmpty(displayName) ? name : displayName;
        }

        /// <summary>
        /// The ship the application works on (its type, as selected for the project).
        /// </summary>
        /// <summary>The open project's context (its ship type), as the column buckling screen reads it.</summary>
        public static AppContext GetModelType() => GetCurrentShip();

        public static AppContext GetCurrentShip()
        {
            return AppContext.Current;
        }

        /// <summary>
        /// The kind of ship the loading condition data are for, as a number of ShipType (the
        /// ship type selected for the project).
        /// </summary>
        public static int LoadingContionDataID
        {
            get { return (int)AppContext.Current.ShipType; }
        }

        /// <summary>
        /// The attributes locked against use; reading one through CheckAndRaiseExceptionIfLocked
        /// raises an exception.
        /// </summary>
        public static System.Collections.Generic.HashSet<object> LockedAttributes { get; } = new System.Collections.Generic.HashSet<object>();

        public static void CheckAndRaiseExceptionIfLocked(object attribute, string name)
        {
            if (attribute != null && LockedAttributes.Contains(attribute))
            {
                throw new CsrsException("Locked", name + " is locked");
            }
        }

        /// <summary>
        /// The models found without their bulkhead table when they were checked.
        /// </summary>
        public static System.Collections.Generic.HashSet<string> BulkheadNonBulkheadInstances { get; } = new System.Collections.Generic.HashSet<string>();

        public static void TrackBulkheadNonBulkheadInstance(string modelName)
        {
            BulkheadNonBulkheadInstances.Add(modelName);
        }

        public static string GetLocalisedDisplayNameForProperty(string name)
        {
            return GetLocalizedDisplayNameForModel(name);
        }
    }
}
