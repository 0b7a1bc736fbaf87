/*
 * Two states, NoMP (0), the default, and MP (1), each localized.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumMP
    {
        [Localize("NoMP")]
        NoMP,
        [Localize("MP")]
        MP
    }
}
