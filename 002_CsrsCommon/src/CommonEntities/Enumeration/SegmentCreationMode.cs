/*
 * FromLongitudinal (0) or FromTransverse (1), each localized by name.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum SegmentCreationMode
    {
        [Localize("FromLongitudinal")]
        FromLongitudinal,
        [Localize("FromTransverse")]
        FromTransverse
    }
}
