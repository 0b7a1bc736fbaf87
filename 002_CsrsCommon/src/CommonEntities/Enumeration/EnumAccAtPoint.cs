/*
 * Apitch_x to None take 0 to 4; the later named components continue from 5 to 8.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumAccAtPoint
    {
        Apitch_x,
        Apitch_z,
        Aroll_y,
        Aroll_z,
        None,
        // Members the rule formulas use.
        LongAccInPitch,
        VertAccInPitch,
        TransAccInRoll,
        VertAccInRoll
    }
}
