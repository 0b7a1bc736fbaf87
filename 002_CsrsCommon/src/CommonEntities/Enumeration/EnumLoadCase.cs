using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Enum for identifying the LoadCase
    /// </summary>
    [Flags]
    public enum EnumLoadCase : ulong
    {
        /// <summary>
        /// Each case ORs a group bit (see EnumLoadCaseGroup) with its own lower bit. For example,
        /// HSM_1 = 8 | 1 = 9 and HSM_2 = 8 | 2 = 10, so (value &amp; HSM) != 0 tests group
        /// membership. The *_2S cases reuse the *_1P and *_1S bits: BSR_2S = 32768 | 16384 | 4096.
        /// HasFlag(BSR_1P) and HasFlag(BSR_1S) are therefore also true for BSR_2S, so test those
        /// with ==. The shifts use int literals, and the highest bit, 1 &lt;&lt; 27, still fits
        /// before widening to ulong.
        /// </summary>
        None = 0,

        /// <summary>
        /// Homogenous Fully filled,
        /// Seagoing Balast Max
        /// </summary>
        HSM_1 = 1 << 3 | 1 << 0,

        /// <summary>
        /// Homogenous Fully filled,
        /// Seagoing Balast Min
        /// </summary>
        HSM_2 = 1 << 3 | 1 << 1,

        /// <summary>
        /// Homogenous Fully filled,
        /// Alternate Balast Max
        /// </summary>
        HSA_1 = 1 << 7 | 1 << 4,

        /// <summary>
        /// Homogenous Fully filled,
        /// Accidental Balast Min
        /// </summary>
        HSA_2 = 1 << 7 | 1 << 5,

        /// <summary>
        /// Homogenous Partially filled,
        /// Seagoing Balast Max
        /// </summary>
        FSM_1 = 1 << 11 | 1 << 8,

        /// <summary>
        /// Homogenous Partially filled,
        /// Seagoing Balast Min
        /// </summary>
        FSM_2 = 1 << 11 | 1 << 9,

        /// <summary>
        /// Normal Ballast,
        /// Ballast Max,
        /// Port Side
        /// </summary>
        BSR_1P = 1 << 15 | 1 << 12,

        /// <summary>
        /// Normal Ballast,
        /// Ballast Min,
        /// Port Side
        /// </summary>
        BSR_2P = 1 << 15 | 1 << 13,

        /// <summary>
        /// Normal Ballast,
        /// Ballast Max,
        /// Stbd Side
        /// </summary>
        BSR_1S = 1 << 15 | 1 << 14,

        /// <summary>
        /// Normal Ballast,
        /// Ballast Min,
        /// Stbd Side
        /// </summary>
        BSR_2S = 1 << 15 | 1 << 14 | 1 << 12,

        /// <summary>
        /// Heavy Ballast,
        /// Ballast Max,
        /// Port Side
        /// </summary>
        BSP_1P = 1 << 19 | 1 << 16,

        /// <summary>
        /// Heavy Ballast,
        /// Ballast Min,
        /// Port Side
        /// </summary>
        BSP_2P = 1 << 19 | 1 << 17,

        /// <summary>
        /// Heavy Ballast,
        /// Ballast Max,
        /// Stbd Side
        /// </summary>
        BSP_1S = 1 << 19 | 1 << 18,

        /// <summary>
        /// Heavy Ballast,
        /// Ballast Min,
        /// Stbd Side
        /// </summary>
        BSP_2S = 1 << 19 | 1 << 18 | 1 << 16,

        /// <summary>
        /// Harbour,
        /// Ballast Max,
        /// Port Side
        /// </summary>
        OST_1P = 1 << 23 | 1 << 20,

        /// <summary>
        /// Harbour,
        /// Ballast Min,
        /// Port Side
        /// </summary>
        OST_2P = 1 << 23 | 1 << 21,

        /// <summary>
        /// Harbour,
        /// Ballast Max,
        /// Stbd Side
        /// </summary>
        OST_1S = 1 << 23 | 1 << 22,

        /// <summary>
        /// Harbour,
        /// Ballast Min,
        /// Stbd Side
        /// </summary>
        OST_2S = 1 << 23 | 1 << 22 | 1 << 20,

        /// <summary>
        /// Flooded - Seagoing,
        /// Ballast Max,
        /// Port Side
        /// </summary>
        OSA_1P = 1 << 27 | 1 << 24,

        /// <summary>
        /// Flooded - Seagoing,
        /// Ballast Min,
        /// Port Side
        /// </summary>
        OSA_2P = 1 << 27 | 1 << 25,

        /// <summary>
        /// Flooded - Seagoing,
        /// Ballast Max,
        /// Stbd Side
        /// </summary>
        OSA_1S = 1 << 27 | 1 << 26,

        /// <summary>
        /// Flooded - Seagoing,
        /// Ballast Min,
        /// Stbd Side
        /// </summary>
        OSA_2S = 1 << 27 | 1 << 26 | 1 << 24,
        // Members the data-model entities use.
        LC2,
        LC3,
        Unknown,
        // Members the rule engine uses.
        Default,
        Intact,
        KC,
        KC_BS,
        KC_OS,
        KD,
        KD_OP,
        KD_OS,
        KE,
        KE_BP,
        KE_BS,
        KF_BOP,
        KF_BOS,
        KF_OOP,
        KF_OOS,
        KG_BOP,
        KG_BOS,
        KG_OOP,
        KG_OOS,
        KH_BP,
        KH_BS,
        KH_OP,
        KH_OS,
        KJ_BOP,
        KJ_BOS,
        KJ_OOP,
        KJ_OOS,
        LL10,
        LL12,
        LL13,
        LL20,
        LL23,
        LL24,
        LL9,
        Laden,
        Normal,
        SEA_1,
        eLoadCaseUnknown
    }

    /// <summary>
    /// The group bits are the same bits set in every EnumLoadCase member of that group. Casting
    /// both to ulong and ANDing with a case selects its group. For example, 9 &amp; 8 = 8, which is
    /// HSM.
    /// </summary>
    [Flags]
    public enum EnumLoadCaseGroup : ulong
    {
        /// <summary>
        /// Groups are four bits apart, leaving three lower bits for the cases within each group.
        /// </summary>
        HSM = 1 << 3,
        HSA = 1 << 7,
        FSM = 1 << 11,
        BSR = 1 << 15,
        BSP = 1 << 19,
        OST = 1 << 23,
        OSA = 1 << 27
    }
}
