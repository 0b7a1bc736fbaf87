/*
 * Girth (0), HorizontalFromCL (1) and VerticalFromBL (2); the last two use the keys SHorizontal
 * and SVertical.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum StiffInputMethod
    {
        [Localize("Girth")]
        Girth,
        [Localize("SHorizontal")]
        HorizontalFromCL,
        [Localize("SVertical")]
        VerticalFromBL
    }
}
