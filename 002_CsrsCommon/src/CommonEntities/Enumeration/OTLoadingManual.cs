/*
 * Loading manual options numbered from 1, with no member at 0; the later members count on
 * implicitly after AECOTLMD (9), from CARGO_INERTER (10) to CARGO_INERTER_BALLAST_RULE3 (16).
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum OTLoadingManual
    {
        [Localize("None")]
        NAOTLMD = 1,
        [Localize("Ballast Water Filled in Cargo Tankcase A8 included")]
        EOTLMD = 2,
        [Localize("Cross tie in wing cargo tanks")]
        COTLMD = 3,
        [Localize("Uneven Loading Patten A7 including in Loading Manual")]
        AOTLMD = 4,
        /// <summary>
        /// Shares its display text key with AOTLMD.
        /// </summary>
        [Localize("Uneven Loading Patten A7 including in Loading Manual")]
        AOTLMD2020 = 5,
        /// <summary>
        /// ACOTLMD (7) is declared before AEOTLMD (6), so declaration order is not value order.
        /// </summary>
        ACOTLMD = 7,
        AEOTLMD = 6,
        ECOTLMD = 8,
        AECOTLMD = 9,
        // Members the LDCS input derivation (009) uses.
        [Localize("None")] CARGO_INERTER, [Localize("None")] BALLAST, [Localize("None")] CARGO_INERTER_BALLAST, [Localize("None")] CARGO_INERTER_BALLAST_NO_RULE, [Localize("None")] CARGO_INERTER_BALLAST_RULE1, [Localize("None")] CARGO_INERTER_BALLAST_RULE2, [Localize("None")] CARGO_INERTER_BALLAST_RULE3
    }
}
