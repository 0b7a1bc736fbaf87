/*
 * Draught kinds numbered 0 to 7; None is last (7), so default(DraughtType) is FullLoadDraught.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum DraughtType
    {
        FullLoadDraught,
        PartLoadDraught,
        BallastDraught,
        HarbourTestingDraught,
        HomoLoadDraught,
        AltLoadDraught,
        HeavyBallastLoadDraught,
        None
    }
}
