namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// A row of cargo mass already loaded (written from its caller, the loads module's cargo mass
    /// cell template selector): a read-only row shows its mass, the others pick it.
    /// </summary>
    public class PreLoadedCargoLoad
    {
        public bool IsReadOnly { get; set; }
    }
}
