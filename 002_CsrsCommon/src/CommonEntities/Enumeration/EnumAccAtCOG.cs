/*
 * Acceleration components: Asurge to None take 0 to 5, and the later motion names count on from 6
 * to 14.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumAccAtCOG
    {
        Asurge,
        Asway,
        Aheave,
        Aroll,
        Apitch,
        None,
        // Members the rule formulas use.
        Surge,
        Sway,
        Heave,
        Pitch,
        SurgeMotion,
        SwayMotion,
        HeaveMotion,
        RollMotion,
        PitchMotion
    }
}
