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
        EmptyDryCargo,
        [Localize("None")]
        ContentTypeClean,
        [Localize("None")]
        ContentTypeDirty,
        [Localize("None")]
        ContentTypeFreshWater,
        [Localize("None")]
        ContentTypeLiquid,
        [Localize("None")]
        ContentTypeDryBulk,
        [Localize("None")]
        ContentTypeWaterBallast,
        [Localize("None")]
        ContentTypeFoam,
        [Localize("None")]
        ContentTypeEmpty,
        [Localize("None")]
        Liquid,
        [Localize("None")]
        Water,
        [Localize("None")]
        CofferDam,
        // Members the rule engine uses.
        B = 73,
        BALLAST_TANK_AFTER_PEAK = 75,
        BALLAST_TANK_FORE_PEAK = 76,
        Bilge = 77,
        BilgeSlopTank = 78,
        CWB = 79,
        CargoAndProcessHFO = 80,
        CargoHFO = 81,
        CargoOil = 82,
        CargoTank = 83,
        ChemicalCargo = 84,
        Crudeoil = 86,
        Default = 88,
        DryBulk = 89,
        DryBulkCargo = 90,
        E = 91,
        Empty = 92,
        EmptyBallastTank = 93,
        FLT = 94,
        FORESEA = 95,
        FW = 97,
        FullBallastTank = 98,
        HFO = 99,
        HeavyCargo = 100,
        IOil = 101,
        LIQUIDMUD = 102,
        LightCargo = 103,
        LiquidContaining = 104,
        LiquidContainingFuel = 105,
        MACHINERY_SPACES = 106,
        OilCargo = 107,
        OreCargo = 108,
        PartFilled = 109,
        ProductCargo = 110,
        SEAWATER = 111,
        SEA_WATER = 112,
        Sea = 114,
        Supersturcture = 115,
        TANK = 116,
        TIGHT_TOW_COMPARTMENT = 117,
        ToppSide = 118,
        WB = 120,
        Weather = 121,
        WetCoating = 122,
        lngNoSloshingMidTankPresent = 123,
        lpg = 124,
        // Member the 022 converter shows as empty.
        [Localize("None")]
        NotApplicable = 125,
        // Members the ModelManager pieces use.
        [Localize("None")] Cargo_Fluid, [Localize("None")] LoadingLimits, [Localize("None")] Scantlings, [Localize("None")] SOLBallast, [Localize("None")] Other, [Localize("None")] FSPWT, [Localize("None")] FPBallast, [Localize("None")] DBTBallast, [Localize("None")] APBallast, [Localize("None")] NOT_DEFINED, [Localize("None")] LRTank,
        // Members the rule engine's pressure formulas use.
        [Localize("None")] LiquidLngMembrane,
        // Contents the compartment screen's specific gravity defaults name.
        [Localize("None")] Vapour, [Localize("None")] GasesInert,
        // A paste cargo, as the compartment information screen's content step names it.
        [Localize("None")] Paste,
        // A compartment that caters for a content of its own (the compartment screen sets its normal height).
        [Localize("None")] Content,
        // A cargo of the suggested (default) kind, as the compartment information screen names it.
        [Localize("None")] SUG_CARGO,
        // Vegetable oil, as the rule engine's tank pressure formulas name it.
        [Localize("None")] VEG_OIL,
        // The rule engine's tank pressure formulas' names.
        DRY_BULK = DryBulk, CARGO_HOLD = Cargo_Hold
    }
}
