/*
 * Two kinds, Web (0), the default, and Flange (1).
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum LCBType
    {
        Web,
        Flange
    }
}
