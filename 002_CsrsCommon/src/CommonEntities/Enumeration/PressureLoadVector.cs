/*
 * Three kinds numbered from 1; no member is 0, the default.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum PressureLoadVector
    {
        Pressure = 1,

        ShearLoad,

        HatchCover
    }

}
