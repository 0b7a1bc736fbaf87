/*
 * Header rows One (1) and Two (2); no member equals 0.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumHeaderRowNo
    {
        One = 1,
        Two = 2
    }
}
