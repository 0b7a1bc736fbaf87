/*
 * Stringer counts 0 to 5; each member's value equals its count, and its Localize key is that
 * digit.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumNoOfStringers
    {
        [Localize("0")]
        Zero,
        [Localize("1")]
        One,
        [Localize("2")]
        Two,
        [Localize("3")]
        Three,
        [Localize("4")]
        Four,
        [Localize("5")]
        Five
    }
}
