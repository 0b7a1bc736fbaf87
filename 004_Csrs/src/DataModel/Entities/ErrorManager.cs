using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Where the modelling entities ask for the message of a field (see ModelingValidation): the
    /// message comes from the item's own validator, so the owner they name is not needed.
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
    }
}
