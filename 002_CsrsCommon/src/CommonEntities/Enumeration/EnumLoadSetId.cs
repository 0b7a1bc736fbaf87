namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// The ordinals follow declaration order: SEA_1 = 0 and SEA_2 = 1, then WB_1 to WB_6 = 2 to 7,
    /// OT_1 to OT_5 = 8 to 12, BC_1 to BC_10 = 13 to 22, TK_1 and TK_2 = 23 and 24, FD_1 and FD_2 =
    /// 25 and 26, DL_1 and DL_2 = 27 and 28, and None = 29. Adding a set anywhere but before None
    /// shifts later integers, so append new sets just ahead of None. Because None is last rather
    /// than 0, default(EnumLoadSetId) is SEA_1, and an unset field cannot be told apart from a real
    /// SEA_1 by its value alone.
    /// </summary>
    public enum EnumLoadSetId
    {
        /// <summary>
        /// The sea 1
        /// </summary>
        SEA_1,

        /// <summary>
        /// The sea 2
        /// </summary>
        SEA_2,

        /// <summary>
        /// The wb 1
        /// </summary>
        WB_1,

        /// <summary>
        /// The wb 2
        /// </summary>
        WB_2,

        /// <summary>
        /// The WB 3
        /// </summary>
        WB_3,

        /// <summary>
        /// The wb 4
        /// </summary>
        WB_4,

        /// <summary>
        /// The WB 5
        /// </summary>
        WB_5,

        /// <summary>
        /// The wb 6
        /// </summary>
        WB_6,

        /// <summary>
        /// The ot 1
        /// </summary>
        OT_1,

        /// <summary>
        /// The ot 2
        /// </summary>
        OT_2,

        /// <summary>
        /// The ot 3
        /// </summary>
        OT_3,

        /// <summary>
        /// The ot 4
        /// </summary>
        OT_4,

        /// <summary>
        /// The ot 5
        /// </summary>
        OT_5,

        /// <summary>
        /// The BC_1
        /// </summary>
        BC_1,

        /// <summary>
        /// The BC_2
        /// </summary>
        BC_2,

        /// <summary>
        /// The BC_3
        /// </summary>
        BC_3,

        /// <summary>
        /// The BC_4
        /// </summary>
        BC_4,

        /// <summary>
        /// The BC_5
        /// </summary>
        BC_5,

        /// <summary>
        /// The BC_6
        /// </summary>
        BC_6,

        /// <summary>
        /// The BC_7
        /// </summary>
        BC_7,

        /// <summary>
        /// The BC_8
        /// </summary>
        BC_8,

        /// <summary>
        /// The BC_9
        /// </summary>
        BC_9,

        /// <summary>
        /// The BC_10
        /// </summary>
        BC_10,

        /// <summary>
        /// The TK_1
        /// </summary>
        TK_1,

        /// <summary>
        /// The TK_2
        /// </summary>
        TK_2,

        /// <summary>
        /// The FD_1
        /// </summary>
        FD_1,

        /// <summary>
        /// The FD_2
        /// </summary>
        FD_2,

        /// <summary>
        /// The DL_1
        /// </summary>
        DL_1,

        /// <summary>
        /// The DL_2
        /// </summary>
        DL_2,

        /// <summary>
        /// No Load Set (Sentinel Value)
        /// </summary>
        None,
        // Members the data-model entities use.
        HomLC02,
        NULL,
        // Members the rule engine uses.
        BD,
        BT,
        BilgeEffective,
        CDLC,
        CargoSteelCoil,
        DG,
        DesignLoadSet,
        Dry,
        ENEX_11_FHL,
        ERC1_Full_Homo,
        ERC2_Full_Homo,
        ERC3_Full_Dense,
        ERC4_Full_Dense,
        ERC5_Full_Dense,
        ERC6_Full_Dense,
        ERC7_Full_Dense,
        ERC8_Full_Dense,
        ExtremeScantling,
        ExtremeScantlingAllDepthsGTTo15MetersGTTo0_05DPlusPointEightyGT,
        FD1 = FD_1,
        FD2 = FD_2,
        FloodedPartInPlayLC3,
        HO,
        LC1or2AxialP1,
        LC1or2AxialP2,
        LC1or2AxialPb,
        LC1or2AxialPbFormerlyPa,
        LC1or2AxialPbFormerlyPd,
        LC1or2AxialPcFormerlyPexp1,
        LC1or2AxialPcFormerlyPexp2,
        LC1or2AxialPdFormerlyPc,
        LC1or2FdBottomBarrier,
        LC1or2FdTopBarrier,
        LCB_ESS_IntactStn,
        LCB_FPSO_IntactStn,
        LL_Full_Homo,
        LS5,
        LS7,
        Loadcase1,
        Loadcase18,
        Loadcase19,
        Loadcase2,
        Loadcase3,
        Loadcase4,
        Loadcase5,
        Loading_bending_max_deflection_sag_and_hog,
        Maximum_Dynamic,
        Maximum_Dynamic_Load,
        SIGNAL_STRESS,
        SLOSH_14,
        SLS_CB,
        SLS_CC,
        StaticOnly,
        TankFloorPlatingFilled,
        TankFuelHeelFuel,
        TankSideAtFloorPlatingFilled,
        TankSideAtFuelHeel,
        Tropical,
        VacuumDeckFuel,
        seDAMAGED,
        seOPERATING
    }
}
