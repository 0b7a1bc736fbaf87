using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// These are ulong bit flags, so conditions combine. For example, HomogeneousFullyFilled |
    /// NormalBallast = 33. None = 0 means no condition is set. FullLoad through Flooding (256 to
    /// 4096) use separate bits from the first seven, so a value can hold members from both ranges
    /// at once.
    /// </summary>
    [Flags]
    public enum EnumLoadingCondition : ulong
    {
        None = 0,
        /// <summary>
        /// Each Localize key equals its member name.
        /// </summary>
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
        Homogenous,
        Hou,
        // Members the rule engine uses.
        AC_LE_03L,
        ALL_FULL,
        ANY_ONE_TANK,
        AdditionalLoadCondition,
        BD,
        BT,
        BallastCondition,
        BulkCarrierLiquidSloshing,
        C1,
        C1024,
        C16,
        C2,
        C32,
        C4,
        C512,
        C8,
        CargoHoldCondition,
        CorrosionAftBHD,
        DG,
        Design,
        DryBulkCargo_Harbour_FullLoad,
        ERCCondition1,
        ERCCondition3,
        Full,
        FullLoadCondition,
        FullLoad_Harbour,
        HALF_LOAD,
        HIGH_DENSITY_CARGO,
        HO,
        Heavy,
        HeavyLoad,
        HoldFlood,
        HomogeneousHeavy,
        LoadLineCondition,
        MaxDraught3,
        NoCargo,
        PartBallast,
        PartCargo,
        Partial,
        PartialHeavy,
        Seagoing,
        TankerCargoSloshing,
        TankerLiquidSloshing,
        a,
        b,
        c,
        d
    }
}
