namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumYesNo
    {
        /// <summary>
        /// Yes is 0, so default(EnumYesNo) is Yes, not No.
        /// </summary>
        [Localize("Yes")]
        Yes,

        [Localize("No")]
        No,
        // A result that is not complete (the yielding screen's status).
        Incomplete,
        // Members the data-model entities use.
        YES = Yes, y = Yes, n = No
    }
}
