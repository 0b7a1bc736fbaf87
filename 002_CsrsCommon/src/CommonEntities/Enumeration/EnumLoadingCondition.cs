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
        Hou
    }
}
