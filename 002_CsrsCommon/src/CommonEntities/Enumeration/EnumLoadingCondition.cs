/*
 * Loading condition flags on a ulong base: the thirteen localized members from
 * HomogeneousFullyFilled (1) to Flooding (4096) each own one of bits 0 to 12. The later members
 * are sequential codes in three runs (4097 to 4099, 2^32 to 2^32 + 37, and 4138 to 4184), so
 * combining them with | or testing them with HasFlag mixes their numbers with those bits.
 */
using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    [Flags]
    public enum EnumLoadingCondition : ulong
    {
        /// <summary>
        /// HasFlag(None) is true for any value; compare with == None instead.
        /// </summary>
        None = 0,
        [Localize("HomogeneousFullyFilled")]
        HomogeneousFullyFilled = 1,
        [Localize("HomogeneousPartiallyFilled")]
        HomogeneousPartiallyFilled = 2,
        [Localize("AlternateFullyFilled")]
        AlternateFullyFilled = 4,
        [Localize("AlternatePartiallyFilled")]
        AlternatePartiallyFilled = 8,
        [Localize("SteelCoilLoading")]
        SteelCoilLoading = 16,
        [Localize("NormalBallast")]
        NormalBallast = 32,
        [Localize("HeavyBallast")]
        HeavyBallast = 64,
        [Localize("HarbourTesting")]
        HarbourTesting = 128,
        [Localize("FullLoad")]
        FullLoad = 256,
        [Localize("PartialLoad")]
        PartialLoad = 512,
        [Localize("Ballast")]
        Ballast = 1024,
        [Localize("Harbour")]
        Harbour = 2048,
        [Localize("Flooding")]
        Flooding = 4096,
        // Members the data-model entities use.
        Homogeneous,
        /// <summary>
        /// Homogeneous (4097) and Homogenous (4098) are separate values; 4098 is Flooding |
        /// HomogeneousPartiallyFilled, so Homogenous.HasFlag(HomogeneousPartiallyFilled) is true.
        /// </summary>
        Homogenous,
        Hou,
        // Members the rule formulas use.
        [Localize("None")]
        LightShip = 1UL << 32,
        /// <summary>
        /// LightShip above is 1UL &lt;&lt; 32 and carries no low bit, but the members after it add
        /// 1 to 37 to it, e.g. DepartureConditionConsumables100 is 2^32 + 2 and so carries
        /// HomogeneousPartiallyFilled's bit.
        /// </summary>
        [Localize("None")]
        SeagoingConditionAt90ConsumablesFullManning,
        [Localize("None")]
        DepartureConditionConsumables100,
        [Localize("None")]
        LightShipHeeledAngleAScenario1,
        [Localize("None")]
        LightShipHeeledAngleAScenario2,
        [Localize("None")]
        DepartureConditionHeeledAngleAScenario1,
        [Localize("None")]
        DepartureConditionHeeledAngleAScenario2,
        [Localize("None")]
        SeagoingConditionHeeledAngleAScenario1,
        [Localize("None")]
        SeagoingConditionHeeledAngleAScenario2,
        [Localize("None")]
        ArrivalConditionHeeledAngleAScenario1,
        [Localize("None")]
        HeavyDisplacementCraft,
        [Localize("None")]
        Dummy,
        [Localize("None")]
        DisplacementCraft,
        [Localize("None")]
        FullLoadCondition,
        [Localize("None")]
        EmptyCondition,
        [Localize("None")]
        ScantlingDraughtCondition,
        [Localize("None")]
        MinimumDraughtCondition,
        [Localize("None")]
        FloodedCondition,
        [Localize("None")]
        BallastCondition,
        [Localize("None")]
        PartialLoadCondition,
        [Localize("None")]
        ExtremeCondition,
        [Localize("None")]
        SeagoingFullLoadCondition,
        [Localize("None")]
        SlackLoadCondition,
        [Localize("None")]
        AlternateLoadCondition,
        [Localize("None")]
        HomogeneousLoadCondition,
        [Localize("None")]
        HeavyBallastCondition,
        /// <summary>
        /// Condition2 is 2^32 + 26, not 2; the numbers in Condition256, Condition512, Condition128,
        /// Condition64 and Condition1 are likewise not their values.
        /// </summary>
        [Localize("None")]
        Condition2,
        [Localize("None")]
        Condition256,
        [Localize("None")]
        Condition512,
        [Localize("None")]
        Condition128,
        [Localize("None")]
        Condition64,
        [Localize("None")]
        Condition1,
        [Localize("None")]
        HoldFullHeavyCargo,
        [Localize("None")]
        HoldEmptyHeavyCargo,
        [Localize("None")]
        HoldFullBallast,
        [Localize("None")]
        HoldEmptyBallast,
        [Localize("None")]
        RightHalf,
        [Localize("None")]
        DryDock,
        // Members the rule engine uses.
        AC_LE_03L = 4138,
        /// <summary>
        /// AC_LE_03L above is 4138 = 4096 + 42, the same number as Flooding | NormalBallast |
        /// AlternatePartiallyFilled | HomogeneousPartiallyFilled, so combining those four flags
        /// yields AC_LE_03L.
        /// </summary>
        ALL_FULL = 4139,
        ANY_ONE_TANK = 4140,
        AdditionalLoadCondition = 4141,
        BD = 4142,
        BT = 4143,
        BulkCarrierLiquidSloshing = 4144,
        /// <summary>
        /// C1 is 4145, not 1: its bits 4096 + 32 + 16 + 1 make C1.HasFlag(HomogeneousFullyFilled)
        /// true, along with NormalBallast, SteelCoilLoading and Flooding.
        /// </summary>
        C1 = 4145,
        C1024 = 4146,
        C16 = 4147,
        C2 = 4148,
        C32 = 4149,
        C4 = 4150,
        C512 = 4151,
        C8 = 4152,
        CargoHoldCondition = 4153,
        CorrosionAftBHD = 4154,
        DG = 4155,
        Design = 4156,
        DryBulkCargo_Harbour_FullLoad = 4157,
        ERCCondition1 = 4158,
        ERCCondition3 = 4159,
        Full = 4160,
        FullLoad_Harbour = 4161,
        HALF_LOAD = 4162,
        HIGH_DENSITY_CARGO = 4163,
        HO = 4164,
        Heavy = 4165,
        HeavyLoad = 4166,
        HoldFlood = 4167,
        HomogeneousHeavy = 4168,
        LoadLineCondition = 4169,
        MaxDraught3 = 4170,
        NoCargo = 4171,
        PartBallast = 4172,
        PartCargo = 4173,
        Partial = 4174,
        PartialHeavy = 4175,
        Seagoing = 4176,
        TankerCargoSloshing = 4177,
        TankerLiquidSloshing = 4178,
        a = 4179,
        b = 4180,
        c = 4181,
        d = 4182,
        // The load set EPP calculator's report tree (017 LoadSetEppCalculator.TreeStructure).
        FullLoadDraftModerate,
        /// <summary>
        /// FullLoadDraftModerate continues from d (4182) as 4183, and this one is 4184.
        /// </summary>
        FullLoadDraftAlternate
    }
}
