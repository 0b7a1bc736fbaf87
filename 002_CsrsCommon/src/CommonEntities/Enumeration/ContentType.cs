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
        // Members the rule formulas use.
        [Localize("None")]
        OilHCUHorizontal,
        [Localize("None")]
        OilHCUVertical,
        [Localize("None")]
        DryVariableLoad,
        [Localize("None")]
        DryUniformLoad,
        [Localize("None")]
        LiquidUniformHeadPoint,
        [Localize("None")]
        LiquidUniformHeadMargin,
        [Localize("None")]
        LiquidVariableHeadPoint,
        [Localize("None")]
        LiquidVariableHeadMargin,
        [Localize("None")]
        Severe_Corrosion_Cargo,
        [Localize("None")]
        CHTWallSpaces,
        [Localize("None")]
        Slop_Tank,
        [Localize("None")]
        Boundary,
        [Localize("None")]
        Cargo_Hold,
        [Localize("None")]
        Liquid_Cargo,
        [Localize("None")]
        Dry_Cargo,
        [Localize("None")]
        Daily_Storage,
        [Localize("None")]
        Heated_Cargo,
        [Localize("None")]
        Coal,
        [Localize("None")]
        Grain,
        [Localize("None")]
        Cement,
        [Localize("None")]
        General__Cargo,
        [Localize("None")]
        Ore,
        [Localize("None")]
        Container,
        [Localize("None")]
        Timber,
        [Localize("None")]
        Logs,
        [Localize("None")]
        Steel__Products,
        [Localize("None")]
        Refrigerated,
        [Localize("None")]
        Tanks,
        [Localize("None")]
        Open__Top,
        [Localize("None")]
        Complete,
        [Localize("None")]
        Partial,
        [Localize("None")]
        Foam_Rigid_Isocyanate,
        [Localize("None")]
        DryCargo,
        [Localize("None")]
        OreSolidCargo,
        [Localize("None")]
        EmptyHold,
        [Localize("None")]
        LiquidMudOther,
        [Localize("None")]
        UpToFourCompartments,
        [Localize("None")]
        Stegbarm,
        [Localize("None")]
        Stegbarm_Cofferdam,
        [Localize("None")]
        DBRC,
        [Localize("None")]
        OIL,
        [Localize("None")]
        DBC,
        [Localize("None")]
        Ballast_Water,
        [Localize("None")]
        EmptyDryCargo
    }
}
