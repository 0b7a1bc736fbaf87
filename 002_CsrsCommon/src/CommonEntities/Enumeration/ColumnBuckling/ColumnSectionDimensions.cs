/*
 * Numbers the column section dimensions 0 to 10 without gaps, so each value matches the member's
 * position.
 */
namespace Csrs.Common.CommonEntities.Enumeration.ColumnBuckling
{
    /// <summary>
    /// Enum for ColumnBuckling section dimensions
    /// </summary>
    public enum ColumnSectionDimensions
    {
        Dwt = 0,
        Tw = 1,
        Bf = 2,
        Bfu = 3,
        Bf1 = 4,
        Bf2 = 5,
        Bf3 = 6,
        Tf = 7,
        Tf1 = 8,
        Tf2 = 9,
        Tf3 = 10
    }
}
