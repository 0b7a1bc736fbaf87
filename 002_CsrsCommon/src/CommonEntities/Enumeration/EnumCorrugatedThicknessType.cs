/*
 * Corrugated thickness taken at the flange build-up (0) or the web (1).
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumCorrugatedThicknessType
    {
        FlangeBuildUp,
        Web

    }
}
