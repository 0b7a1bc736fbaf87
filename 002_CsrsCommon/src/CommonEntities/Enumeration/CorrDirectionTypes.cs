namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Fore is 0 and is the default for an unset field.
    /// </summary>
    public enum CorrDirectionTypes
    {
        [Localize("Fore")]
        Fore,

        [Localize("Aft")]
        Aft,

        [Localize("Middle")]
        Middle
    }
}
