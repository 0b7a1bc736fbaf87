/*
 * Names content kinds under several spellings, each tagged with a Localize key: the first twelve
 * members carry keys of their own and every later one carries "None". Values run implicitly from
 * Cargo (0) to CofferDam (64), explicitly from B (73) to NotApplicable (125), and implicitly again
 * up to VEG_OIL (143).
 */
using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Within the explicit block the numbers skip 74, 85, 87, 96, 113 and 119, and no member uses
    /// 65 to 72.
    /// </summary>
    public enum ContentType
    {
        /// <summary>
        /// Here the Localize key matches the member name; from COFFERDAM on, every member is looked
        /// up under the same key "None" as the None member.
        /// </summary>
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
        /// None is 11, not 0, so an unassigned field of this type holds Cargo.
        /// </summary>
        [Localize("None")]
        None,
        // Members the data-model entities use.
        [Localize("None")] COFFERDAM,
        [Localize("None")] FOAM,
        /// <summary>
        /// NULL is an ordinary member (14), unrelated to a null reference.
        /// </summary>
        [Localize("None")] NULL,
        /// <summary>
        /// WATER (15) and Water (63) are distinct values that differ only in case; a
        /// case-insensitive parse of "water" matches both names.
        /// </summary>
        [Localize("None")] WATER,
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
        /// <summary>
        /// Dry_Cargo (30) is a different value from DryCargo (47) and from Dry (4).
        /// </summary>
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
        /// <summary>
        /// CofferDam (64) is separate from COFFERDAM (12) and ends the implicit run; B is fixed at
        /// 73, so up to eight members can be inserted above without a clash, but a ninth would make
        /// CofferDam equal B, which C# accepts without error.
        /// </summary>
        [Localize("None")]
        CofferDam,
        // Members the rule engine uses.
        [Localize("None")] B = 73,
        [Localize("None")] BALLAST_TANK_AFTER_PEAK = 75,
        [Localize("None")] BALLAST_TANK_FORE_PEAK = 76,
        [Localize("None")] Bilge = 77,
        [Localize("None")] BilgeSlopTank = 78,
        [Localize("None")] CWB = 79,
        [Localize("None")] CargoAndProcessHFO = 80,
        [Localize("None")] CargoHFO = 81,
        [Localize("None")] CargoOil = 82,
        [Localize("None")] CargoTank = 83,
        [Localize("None")] ChemicalCargo = 84,
        [Localize("None")] Crudeoil = 86,
        /// <summary>
        /// Default is the member 88, not default(ContentType), which is Cargo (0).
        /// </summary>
        [Localize("None")] Default = 88,
        [Localize("None")] DRY_BULK = 89,
        [Localize("None")] DryBulkCargo = 90,
        [Localize("None")] E = 91,
        [Localize("None")] Empty = 92,
        [Localize("None")] EmptyBallastTank = 93,
        [Localize("None")] FLT = 94,
        [Localize("None")] FORESEA = 95,
        /// <summary>
        /// FW (97) is separate from FreshWater (8) and ContentTypeFreshWater (56).
        /// </summary>
        [Localize("None")] FW = 97,
        [Localize("None")] FullBallastTank = 98,
        [Localize("None")] HFO = 99,
        [Localize("None")] HeavyCargo = 100,
        [Localize("None")] IOil = 101,
        [Localize("None")] LIQUIDMUD = 102,
        [Localize("None")] LightCargo = 103,
        [Localize("None")] LiquidContaining = 104,
        [Localize("None")] LiquidContainingFuel = 105,
        [Localize("None")] MACHINERY_SPACES = 106,
        /// <summary>
        /// OilCargo (107) and CargoOil (82) are different values.
        /// </summary>
        [Localize("None")] OilCargo = 107,
        [Localize("None")] OreCargo = 108,
        [Localize("None")] PartFilled = 109,
        [Localize("None")] ProductCargo = 110,
        /// <summary>
        /// SEAWATER (111), SEA_WATER (112) and Sea (114) are three separate values.
        /// </summary>
        [Localize("None")] SEAWATER = 111,
        [Localize("None")] SEA_WATER = 112,
        [Localize("None")] Sea = 114,
        [Localize("None")] Supersturcture = 115,
        [Localize("None")] TANK = 116,
        [Localize("None")] TIGHT_TOW_COMPARTMENT = 117,
        [Localize("None")] ToppSide = 118,
        [Localize("None")] WB = 120,
        [Localize("None")] Weather = 121,
        [Localize("None")] WetCoating = 122,
        [Localize("None")] lngNoSloshingMidTankPresent = 123,
        /// <summary>
        /// NotApplicable follows at 125, and the members after it are implicit again, from
        /// Cargo_Fluid (126) to VEG_OIL (143), so inserting one among them renumbers the rest.
        /// </summary>
        [Localize("None")] lpg = 124,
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
    }
}
