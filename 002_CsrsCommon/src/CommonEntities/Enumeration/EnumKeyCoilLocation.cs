namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumKeyCoilLocation
    {
        /// <summary>
        /// The label "2nd Or 3rd" differs from the member name SecondOrThird.
        /// </summary>
        [Localize("2nd Or 3rd")]
        SecondOrThird,
        [Localize("Others")]
        Others,
        // Members the rule engine uses; not offered in lists.
        [Localize("None")]
        AA1 = 2
    }
}
