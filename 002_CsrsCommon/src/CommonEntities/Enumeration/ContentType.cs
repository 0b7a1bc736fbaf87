using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// This is a separate type from Contenttype, which differs only in letter case. Its ordinals
    /// differ too (Ballast is 3 here and 2 there), so convert between the two by name, never by
    /// integer.
    /// </summary>
    public enum ContentType
    {
        [Localize("Cargo")]
        Cargo,
        [Localize("CargoAndBallast")]
        CargoAndBallast,
        [Localize("HeatedCargo")]
        HeatedCargo,
        [Localize("Ballast")]
        Ballast,
        [Localize("Dry")]
        Dry,
        [Localize("Void")]
        Void,
        [Localize("FuelOil")]
        FuelOil,
        [Localize("HeatedOil")]
        HeatedOil,
        [Localize("FreshWater")]
        FreshWater,
        [Localize("ExposedToSeawater")]
        ExposedToSeawater,
        [Localize("ExposedToAtmosphere")]
        ExposedToAtmosphere,
        /// <summary>
        /// None is last with ordinal 11, not 0, so default(ContentType) is Cargo.
        /// </summary>
        [Localize("None")]
        None,
        // Members the data-model entities use.
        COFFERDAM,
        FOAM,
        NULL,
        SBALLEST,
        WATER,
        // Members the ModelManager pieces use.
        [Localize("None")] Cargo_Fluid, [Localize("None")] LoadingLimits, [Localize("None")] Scantlings, [Localize("None")] SOLBallast, [Localize("None")] Other, [Localize("None")] FSPWT, [Localize("None")] FPBallast, [Localize("None")] DBTBallast, [Localize("None")] APBallast, [Localize("None")] WATER_BALLAST, [Localize("None")] NOT_DEFINED, [Localize("None")] LRTank
    }
}
