namespace Csrs.Stage2.Common.Enums
{
    /// <summary>
    /// The order of the fatigue structure details: the details from the cruciform standard detail
    /// on (FatigueStructureDetails values at or above it) are the cruciform-type details, whose
    /// joint type and detail type follow the hot spot location (written from the location
    /// handler of the fatigue assessment screen).
    /// </summary>
    public enum FatigueStructureDetailsOrder
    {
        Cruciform = Csrs.DataModel.Entities.Enums.FatigueStructureDetails.CruciformStandardDetail
    }
}
