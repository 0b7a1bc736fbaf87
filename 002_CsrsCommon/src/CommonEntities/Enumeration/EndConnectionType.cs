/*
 * Single skin (0) or double skin (1), each localized under its own name.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EndConnectionType
    {
        [Localize("SingleSkin")]
        SingleSkin,
        [Localize("DoubleSkin")]
        DoubleSkin,
    }
}
