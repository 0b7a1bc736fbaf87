/*
 * Six bracket kinds, 0 to 5, with None last (5).
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumBracketType
    {
        EffectiveWebStiffener,

        Normal,

        Tripping,

        Snipped_WebStiffener,

        Welded,

        None
    }
}
