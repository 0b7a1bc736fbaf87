/*
 * Longitudinal (0), Transverse (1), or both together (2).
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum ModelingType
    {
        Longitudinal,

        Transverse,

        LogitudinalAndTransverse
    }
}
