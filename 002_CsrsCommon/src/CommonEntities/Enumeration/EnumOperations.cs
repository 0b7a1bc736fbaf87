/*
 * Three operation kinds, numbered 0 to 2 in declared order.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumOperations
    {
        PropertyEditing,
        CancelDelete,
        StiffenerNameSetting
    }
}
