namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum DisplayRange
    {
        /// <summary>
        /// Numbering starts at 1, so 0 is not a valid range.
        /// </summary>
        Default = 1,
        ByFrNo = 2,
        ByXLocation = 3,
        // Members the data-model entities use.
        DCR_VERSUS_RATIO,
        DCR_VERSUS_USER_DEFINED,
        // The yielding screen's range of the members picked in the pre-processor, and its names of
        // the whole model, the frame range and the x range.
        SelectedMembers,
        // The yield utilisation factor the batch re-run's yielding evaluation selects.
        Yield_Utilization_Factor,
        ModelLevel = Default, Active = Default, File = Default, Curve = Default,
        FrameRange = ByFrNo, MemberRange = ByFrNo, ElementLevel = ByFrNo, Range = ByFrNo,
        UserInput = ByXLocation, SectionRange = ByXLocation, FrameElement = ByXLocation, Location = ByXLocation
    }
}
