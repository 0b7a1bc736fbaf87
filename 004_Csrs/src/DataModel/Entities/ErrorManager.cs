using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Where the modelling entities ask for the message of a field (see ModelingValidation): the
    /// message comes from the item's own validator, so the owner they name is not needed. The
    /// fatigue element rows add and remove their errors of the error list through it.
    /// </summary>
    public static class ErrorManager
    {
        public static void SetCur(BaseItem owner)
        {
        }

        public static string GetMsg(BaseItem owner, string key, BaseItem item)
        {
            return owner.GetValidationErrorID(key, item);
        }

        /// <summary>
        /// Shows error in the error list (the validation error store).
        /// </summary>
        public static void addError(Csrs.Common.Validation.CsrsValidationError error)
        {
            Csrs.Common.Validation.ValidationManager.AddError(error);
        }

        /// <summary>
        /// Takes the error of key out of the error list.
        /// </summary>
        public static void RemoveError(string key)
        {
            Csrs.Common.Validation.ValidationManager.RemoveError(key);
        }
    }
}
