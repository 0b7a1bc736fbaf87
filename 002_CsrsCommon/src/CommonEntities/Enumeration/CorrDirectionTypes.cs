/*
 * Corrugation directions: Fore, Aft and Middle take 0 to 2, and the explicit 3 to 6 continue that
 * run without gaps or repeats.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum CorrDirectionTypes
    {
        [Localize("Fore")]
        Fore,

        [Localize("Aft")]
        Aft,

        [Localize("Middle")]
        Middle,
        // Members the rule engine uses; not offered in lists.
        [Localize("None")]
        Both = 3,
        [Localize("None")]
        Compartment1 = 4,
        [Localize("None")]
        Compartment2 = 5,
        [Localize("None")]
        VERTICAL_CORRUGATION = 6
    }
}
