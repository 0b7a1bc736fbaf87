/*
 * Lists five basic-data views covering frames, bulkheads and web frames.
 */
namespace Csrs.Modeler
{
    public enum EnumBasicDataViews
    {
        Framespacing,
        Framelocation,
        BulkheadProfile,
        BulkheadPlane,
        WebFramespacing
    }
}
