/*
 * Six edge kinds, numbered 0 (Offset) to 5 (Spline) in declared order.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EdgeTypeEnum
    {
        Offset,
        Line,
        Arc,
        Fillet,
        Bracket,
        Spline,
    }
}
