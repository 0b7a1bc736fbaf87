/*
 * Two cases of a corrugated E value: Zero (0) and NonZero (1).
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumCorrugatedEValues
    {
        Zero,
        NonZero
    }
}
