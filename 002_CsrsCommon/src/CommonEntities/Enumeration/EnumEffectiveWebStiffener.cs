/*
 * Three web stiffener states, 0 to 2, with None last.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumEffectiveWebStiffener
    {
        EffectiveWebStiffener,

        Snipped_WebStiffener,

        None
    }
}
