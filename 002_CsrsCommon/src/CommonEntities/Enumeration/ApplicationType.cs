namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// The thickness a load case's data applies to: net plates for the fatigue cases, gross plates
    /// for the strength cases (the BC local load case screen takes its load case data by it).
    /// </summary>
    public enum ApplicationType
    {
        PLATE_NET,
        PLATE_GROSS
    }
}
