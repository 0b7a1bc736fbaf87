/*
 * Application property keys: ShipType (0) and ProjectName (1).
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumCsrsAppProperty
    {
        ShipType,
        ProjectName
    }
}
