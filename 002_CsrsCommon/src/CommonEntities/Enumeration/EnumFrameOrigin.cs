/*
 * Two frame origins: AP (0), the default, and AE (1).
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumFrameOrigin
    {
        AP,

        AE
    }
}
