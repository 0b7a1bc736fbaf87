namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Angle of repose of the dry cargo, as the principal particulars screen lists it.
    /// </summary>
    public enum AngleOfRepose
    {
        [Localize("LowAngle")]
        LowAngle
    }
}
