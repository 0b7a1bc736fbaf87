/*
 * Three contexts, 0 to 2; Tank and TankView alias TankDetection (0).
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum GroupTreeContext
    {
        TankDetection,

        TankVolume,

        FrameProperties,
        Tank = TankDetection,
        TankView = TankDetection
    }
}
