/*
 * Six cutout profile kinds, numbered 0 (Type1) to 5 (Type6).
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum CutoutProfileType
    {
        Type1,
        Type2,
        Type3,
        Type4,
        Type5,
        Type6
    }
}
