/*
 * Bow impact input as a waterline plan (0) or a body plan (1).
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumBowImpactInputType
    {
        [Localize("Waterline Plan")]
        WaterlinePlan = 0,
        [Localize("Body Plan")]
        BodyPlan = 1
    }
}
