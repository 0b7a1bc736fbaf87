/*
 * Two conditions, Seagoing (0) and Harbour (1), localized by name.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum OTLoadingCondtn
    {
        [Localize("Seagoing")]
        Seagoing,
        [Localize("Harbour")]
        Harbour
    }
}
