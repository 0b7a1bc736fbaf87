namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Kind of structure a section geometry models; Others are left out of the navigation tree.
    /// None (0) is a geometry not yet classified.
    /// </summary>
    public enum EnumStructureType
    {
        None,
        Others
    }
}
