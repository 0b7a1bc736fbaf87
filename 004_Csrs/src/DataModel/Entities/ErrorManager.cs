using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The owner whose field errors the modelling entities ask for: set before a field is
    /// validated, then asked for the message of the field (see ModelingValidation).
    /// </summary>
    public static class ErrorManager
    {
        private static BaseItem s_current;

        public static void SetCur(BaseItem owner)
        {
            s_current = owner;
        }

        public static string GetMsg(BaseItem owner, string key, BaseItem item)
        {
            return (owner ?? s_current).GetValidationErrorID(key, item);
        }
    }
}
