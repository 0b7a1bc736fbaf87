/*
 * Load case flags on a ulong base. Each named rule case from HSM_1 to OSA_2S combines a group bit
 * (3, 7, 11, 15, 19, 23 or 27, as in EnumLoadCaseGroup) with one or two case bits just below it,
 * e.g. HSM_1 = 8 | 1 = 9 and BSR_1S = 32768 | 16384 = 49152. Every other member is a sequential
 * code rather than a bit, so HasFlag on it can report case or group bits it was not built from.
 */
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
        /// HasFlag(None) is true for every value, so test for no case with == None. BSR_2S sets the
        /// case bits of both BSR_1P (12) and BSR_1S (14): 53248 &amp; 36864 = 36864, so
        /// BSR_2S.HasFlag(BSR_1P) is true, and likewise for BSP_2S, OST_2S and OSA_2S.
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
        /// <summary>
        /// LC2, LC3 and Unknown count on from OSA_2S (218103808) as 218103809 to 218103811, so each
        /// keeps bits 24, 26 and 27: LC3 is OSA_2S | 2 and LC3.HasFlag(OSA_2S) is true.
        /// </summary>
        LC3,
        /// <summary>
        /// Unknown (218103811) is one below the explicit Default (218103812) further down; a member
        /// added after it, before HSM, would take that value and alias Default.
        /// </summary>
        Unknown,
        // The groups of EnumLoadCaseGroup, as the rule formulas test them with HasFlag.
        HSM = 1 << 3,
        /// <summary>
        /// HSM, HSA and FSM repeat the first three group bits of EnumLoadCaseGroup here, so HSA_1
        /// (144) &amp; HSA (128) is 128 and HSA_1.HasFlag(HSA) is true; BSR to OSA have no bare
        /// group member in this type.
        /// </summary>
        HSA = 1 << 7,
        FSM = 1 << 11,
        // Members the rule formulas use.
        X12 = 1UL << 32,
        XA,
        XA0,
        XC,
        XD0,
        XE,
        XE0,
        XF,
        /// <summary>
        /// XF0 is X12 + 8, so it carries bit 3 and XF0.HasFlag(HSM) is true, though it is not one
        /// of the HSM cases.
        /// </summary>
        XF0,
        X90,
        X90R,
        XC0,
        XC0R,
        X1,
        X2,
        X4,
        X5,
        X8,
        XG,
        XG0,
        XH,
        XH0,
        LoadCase9,
        LoadCase9Dmg1,
        LoadCase9Dmg2,
        LoadCase222,
        LoadCase222Tension,
        LoadCase222c,
        LoadCaseASPMCompStation1,
        LoadCase18Uc,
        LoadCaseASPMCompStation2,
        LoadCaseASPMCompStation3,
        LoadCaseASPMCompStation4,
        LoadCaseASPMCompStation5,
        LoadCase1,
        LoadCase2Tension,
        LoadCase2Compression,
        LoadCase2Bending,
        LoadCase7EModulus,
        LoadCase7Dmg1,
        LoadCase7Dmg2,
        LoadCase8EModulus,
        LoadCase8Dmg1,
        LoadCase8Dmg2,
        Sagging,
        SaggingOffRack,
        Hogging,
        HoggingOffRack,
        Hogging25,
        Hogging25OffRack,
        SheerSplice,
        SheerSpliceOffRack,
        MidshipSplice,
        MidshipSpliceOffRack,
        FatigueMidshipLQ,
        FatigueMidshipHQ,
        FatigueQuarterLQ,
        FatigueQuarterHQ,
        FatigueEndLQ,
        FatigueEndHQ,
        FatigueAmidshipsLQ,
        FatigueAmidshipsHQ,
        uniform_zigzag_normal,
        golden_golden_normal,
        golden_silver_normal,
        uniform_uniform_normal,
        zigzag_uniform_normal,
        zigzag_zigzag_normal,
        thermalx_1case_thermalx_1case_normal,
        thermalx_2case_1increase_thermalx_2case_1increase_normal,
        thermalx_2case_1decrease_thermalx_2case_1decrease_normal,
        thermalx_2case_1increase_thermalx_2case_1decrease_normal,
        thermalx_2case_1decrease_thermalx_2case_1increase_normal,
        golden_golden_thermaly_1case_normal,
        golden_silver_thermaly_1case_normal,
        golden_golden_thermaly_2case_1increase_normal,
        golden_silver_thermaly_2case_1increase_normal,
        sagging_normal,
        sagging_uniform_normal,
        sagging_zigzag_normal,
        sagging_golden_normal,
        hogging_normal,
        hogging_uniform_normal,
        hogging_zigzag_normal,
        hogging_golden_normal,
        YieldTransShellEO_NTTBEO_E_EO,
        YieldTransShellEO_NTTBEO_E_EO_VirtualMass,
        YieldTransShellNTTBHeelEO_E_EO,
        YieldTransShellNTTBHeelEO_E_EO_VirtualMass,
        YieldLongFrameBottomBearingEO_G,
        YieldLongFrameBottomBearingEO_H,
        YieldLongFrameBottomBearingFO_G,
        YieldLongFrameBottomBearingFO_H,
        YieldTransShellFO_TTBFO_E_FO,
        YieldTransShellFO_TTBFO_E_FO_VirtualMass,
        YieldTransShellFO_NTTBFO_E_FO,
        YieldTransShellFO_NTTBFO_E_FO_VirtualMass,
        YieldTransShellBottomBearingEO_E,
        YieldTransShellBottomBearingEO_F,
        YieldTransShellBottomBearingHeelEO_E,
        YieldTransShellBottomBearingHeelEO_F,
        YieldTransShellBottomBearingLPEO_E,
        YieldTransShellBottomBearingLPEO_F,
        YieldTransShellTankSideWomen,
        YieldTransShellTankSideWomen_VirtualMass,
        YieldTransShellTankSideMen,
        YieldTransShellTankSideMen_VirtualMass,
        PdMid,
        PdFwd,
        PdAft,
        SagLevel,
        FlexureLevel,
        Ballast,
        TankingTestBallastCondition,
        LegacySecondaryLiquidInCargoTankNotBallast,
        FormerBallastInCargoTank,
        PrimaryCargoPortTank,
        PrimaryPhaseDryCargoWaterInterface,
        SecondaryGeneral,
        SecondaryCargoInCargoTank,
        TransferConditionBetweenAnyTwoArrivalLoadConditions,
        SecondaryPhaseCargoLiquidInterface,
        TransferConditionBetweenArrivalAndReducedInternalTankPressures,
        LiquidLoadingCondition,
        LiquidUnloadingCondition,
        TankingTestCargoCondition,
        TransferConditionBetweenArrivalLoadConditionAndDryCargoInAllCargoHolds,
        HoldingAtSeaCondition,
        PrimaryDryCargoCargo,
        PrimaryCargoCargo,
        VehicleFire,
        ContainerLashingFailure,
        SystemFailure,
        Dry,
        /// <summary>
        /// Bsr1P to Hsm2 are distinct from BSR_1P to HSM_2 despite the similar names: each is a
        /// code above 2^32 carrying no group bit.
        /// </summary>
        Bsr1P,
        Bsr2P,
        Bsr1S,
        Bsr2S,
        Bsp1P,
        Bsp2P,
        Bsp1S,
        Bsp2S,
        Fsm1,
        Fsm2,
        Hsm1,
        Hsm2,
        BeachingCondition,
        GroundingCondition,
        LaunchingSliping,
        DockCondition,
        BottomSlammingForward,
        BottomSlammingAmidships,
        BottomSlammingAft,
        NormalSlamming,
        BowImpact,
        SternImmersion,
        SternEmersion,
        SternSlamming,
        BeamSeaStaticOperationalCondition,
        BeamSeaDynamicOperationalCondition,
        HeadSeaStaticOperationalCondition,
        HeadSeaDynamicOperationalCondition,
        FollowingSeaStaticOperationalCondition,
        FollowingSeaDynamicOperationalCondition,
        SpinningManoeuvring,
        UnderDocking,
        TestConditionHeeled,
        TestConditionUpright,
        ESTG,
        ESTG1,
        ESTG2,
        ESTG3,
        GL2,
        SL1,
        SL2,
        SL3,
        ED1,
        ED2,
        UQF,
        QF,
        LS,
        US1,
        US2,
        FG,
        RF1,
        LSTG1,
        LSTG2,
        USTG,
        QSTG1,
        QSTG2,
        SingleTensionNotDefined,
        SingleTensionDecrease,
        SingleTensionNoChange,
        SingleTensionIncrease,
        PairCompressionNotDefined,
        PairCompressionDecrease,
        PairCompressionNoChange,
        PairCompressionIncrease,
        PairTensionNotDefined,
        PairTensionDecrease,
        PairTensionNoChange,
        PairTensionIncrease,
        LongTension,
        LongCompression,
        ShearTension,
        ShearCompression,
        SingleCompressionNotDefined,
        SingleCompressionDecrease,
        SingleCompressionNoChange,
        SingleCompressionIncrease,
        TransverseTension,
        /// <summary>
        /// TransverseTension is 4294967507, one below the explicit LSEXAA = 4294967508; adding a
        /// member anywhere from X12 to here would push it onto LSEXAA and make it an alias.
        /// </summary>
        TransverseCompression,
        // Members the rule engine uses.
        Default = 218103812,
        /// <summary>
        /// Default above (218103812) and the codes through SEA_1 (218103848) continue the LC2 run:
        /// each is OSA_2S plus a small number, so every one reports HasFlag(OSA_2S) as true.
        /// </summary>
        Intact = 218103813,
        KC = 218103814,
        KC_BS = 218103815,
        /// <summary>
        /// KC_OS is OSA_2S | 8, so it also carries bit 3 and KC_OS.HasFlag(HSM) is true; the same
        /// holds for each code from KC_OS to KF_BOP (offsets 8 to 15) and for SEA_1 (offset 40).
        /// </summary>
        KC_OS = 218103816,
        KD = 218103817,
        KD_OP = 218103818,
        KD_OS = 218103819,
        KE = 218103820,
        KE_BP = 218103821,
        KE_BS = 218103822,
        KF_BOP = 218103823,
        KF_BOS = 218103824,
        KF_OOP = 218103825,
        KF_OOS = 218103826,
        KG_BOP = 218103827,
        KG_BOS = 218103828,
        KG_OOP = 218103829,
        KG_OOS = 218103830,
        KH_BP = 218103831,
        KH_BS = 218103832,
        KH_OP = 218103833,
        KH_OS = 218103834,
        KJ_BOP = 218103835,
        KJ_BOS = 218103836,
        KJ_OOP = 218103837,
        KJ_OOS = 218103838,
        LL10 = 218103839,
        LL12 = 218103840,
        LL13 = 218103841,
        LL20 = 218103842,
        LL23 = 218103843,
        LL24 = 218103844,
        LL9 = 218103845,
        Laden = 218103846,
        Normal = 218103847,
        SEA_1 = 218103848,
        /// <summary>
        /// LSEXAA restarts above bit 32 at X12 + 212 = 4294967508; its low bits 212 = 128 | 64 | 16
        /// | 4 include those of HSA_1 (144), so LSEXAA.HasFlag(HSA_1) is true.
        /// </summary>
        LSEXAA = 4294967508,
        LSEXAB,
        LSEXAE,
        LSEXAF,
        LSFLBB,
        LSFLBC,
        LSFLBD,
        LSFLBE,
        LSHLGA,
        LSHLGB,
        LSHLGC,
        LSHLGD,
        /// <summary>
        /// LSEXAC and LSEXAD are declared after LSHLGD, so they take 4294967520 and 4294967521,
        /// above LSEXAE (4294967510); the values do not follow the order of the names.
        /// </summary>
        LSEXAC,
        LSEXAD,
        LSFLAA,
        LSFLAB,
        LSFLAC,
        LSFLAD,
        LSEXBA,
        LSEXBB,
        LSEXBC,
        LSEXBD,
        // Members the rule engine's pressure formulas use.
        Construction_External_ALCondition,
        Construction_External_BWLCondition,
        Construction_External_ExternalPlatingWLConditionSlammingLoadA,
        Construction_External_ExternalPlatingWLConditionSlammingLoadB,
        Construction_External_ExternalPlatingWLConditionSlammingLoadC,
        Construction_External_ExternalPlatingWLConditionSlammingLoadD,
        Construction_External_GeneralFraming,
        Construction_External_SIERASLongitudinalStiffeners,
        Construction_Internal_GeneralFraming,
        Construction_Internal_SIERASLongitudinalStiffeners,
        Construction_Internal_TankALCondition,
        Construction_Internal_TankBWLCondition,
        Construction_Internal_TransverseBulkheadLowerSpaceLevel1,
        Construction_Internal_TransverseBulkheadLowerSpaceLevel2,
        Construction_Internal_TransverseBulkheadWLCondition
    }

    /// <summary>
    /// Group bits on their own: a named rule case's group is found with (value &amp; (ulong)group)
    /// != 0, e.g. OST_1S (12582912) &amp; OST (8388608) = 8388608.
    /// </summary>
    [Flags]
    public enum EnumLoadCaseGroup : ulong
    {
        /// <summary>
        /// The gaps between the shifts (3, 7, 11 ... 27) leave three bits below each group bit for
        /// its cases, and no two groups share a bit, so a named rule case matches only its own
        /// group.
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
