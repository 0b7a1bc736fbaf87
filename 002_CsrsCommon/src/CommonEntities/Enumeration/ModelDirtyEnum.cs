/*
 * Three states 0 to 2; None is last, so default is DirtyGeometry.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum ModelDirtyEnum
    {
        DirtyGeometry,
        DirtyCompartment,
        None
    }
}
