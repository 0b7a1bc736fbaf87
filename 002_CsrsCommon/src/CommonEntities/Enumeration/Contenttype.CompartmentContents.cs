using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// This is distinct from ContentType. It adds HeatedFuelOil, LubeOil and Other and has no
    /// CargoAndBallast, so not every member has a counterpart.
    /// </summary>
    public enum Contenttype
    {
        [Localize("Cargo")]
        Cargo,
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
        [Localize("HeatedFuelOil")]
        HeatedFuelOil,
        [Localize("HeatedOil")]
        HeatedOil,
        [Localize("FreshWater")]
        FreshWater,
        [Localize("LubeOil")]
        LubeOil,
        [Localize("Other")]
        Other,
        /// <summary>
        /// None is 11 here as well, but the members before it do not line up with ContentType.
        /// </summary>
        [Localize("None")]
        None,
        // Members the data-model entities use.
        WATER,
        // Member the 022 converter shows as empty.
        NotApplicable,
        // Members the ModelManager pieces use.
        [Localize("None")] Empty, [Localize("None")] WaterFilled, [Localize("None")] WaterBallast, [Localize("None")] WATER_BALLAST, [Localize("None")] Sea, [Localize("None")] Others, [Localize("None")] FuelBallast, [Localize("None")] Fresh, [Localize("None")] Filled,
        // Members the LDCS input derivation (009) uses.
        [Localize("None")] DIESEL_OIL, [Localize("None")] FRESH_WATER_FULL, [Localize("None")] SEWAGE_WATER,
        // A homogeneous (liquid) load of a ballast compartment, which takes a homogeneous density.
        [Localize("None")] HomogenousLP
    }
}
