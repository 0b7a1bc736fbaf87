namespace Csrs.Common.CommonEntities
{
    /// <summary>
    /// The tabs of the work flow by number. Written from its one caller (the enforced boundary
    /// conditions model); the number is the work flow step of EnforceBoundaryConditionsView in
    /// the dependency table (CsrsManageDependency).
    /// </summary>
    public enum CurrentTabItems
    {
        EnforceBoundaryConditions = 73
    }
}
