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
        // Members the rule formulas use.
        TSC,
        TBAL,
        BAL1_H,
        LoadSet8,
        TSC_B,
        CENTER,
        BAL5_NP,
        LoadSet23,
        LoadSet1,
        LoadSet11,
        BAL2_H,
        BAL3_N,
        BAL4_N,
        LoadSet13,
        LoadSet14,
        LoadSet15,
        LoadSet16,
        LoadSet17,
        LoadSet18,
        LoadSet19,
        LoadSet20,
        LoadSet21,
        LoadSet22,
        LoadSet4,
        LoadSet24,
        LoadSet25,
        LoadSet26,
        LoadSet28,
        Bending_Hogging_FullLoadCondition,
        Bending_Sagging_EmptyLoadCondition,
        Bending_Hogging_EmptyLoadCondition_IElemPlateAndLongl,
        Bending_Sagging_TargetBeamCondition_AElemPlateAndLongl,
        Bending_Sagging_EmptyLoadCondition_AElemPlateAndLongl,
        Bending_Sagging_FulLoadCondition,
        Bending_Sagging_EmptyLoadCondition_TMP_LOADSETawa,
        Bending_Hogging_TargetBeamCondition,
        Bending_Sagging_HogingCondition,
        ThrustImplosion_EmptyLoad_AftThrustDecks,
        Compress_Thrust_EmptyLoad_AftThrustDecks,
        Bending_Sagging_TargetBeamCondition,
        Bending_Hogging_EmptyLoadCondition,
        Bending_Sagging_FullLoadCondition,
        Bending_Hogging_InBallastCondition,
        Bending_Hogging_AllLoadingConditions,
        Bending_Hogging_FullLoadCondition_IElemPlateAndLongl,
        Shear_EmptyLoad_DoubleSide_HoldWtrTightDivisions,
        Shear_Empty_HoldWtrTightDivisions,
        Shear_PartialLoad_HoldWtrTightDivisions,
        Shear_FullLoad_DoubleSide_Holds_Englargement,
        Shear_EmptyLoad_DoubleSide_Holds_Englargement,
        Shear_Ballast_AftofPeakBulkHead,
        Bending_Up_Torsion,
        Bending_Down_Torsion,
        Bending_Hogging_FulLoadCondition,
        Bending_Hogging_EmptyLoadCondition_TMP_LOADSETawa,
        id_47v1_42v2F1A,
        id_47v1_42F2A,
        id_47v3_44v3_HULLIHATCHF1A,
        id_47v3_44v3_HULLIHATCHF2A,
        id_47v3_44v3_HULLIHATCHF1A_F2A,
        id_47v1_42v2F1A_F2A,
        id_47v3_44v3_HULLIHATCHF1B,
        id_47v5_44_IDUNIT_DETAILSF0,
        id_47v5A_44_IDUNIT_DETAILSF0,
        id_47v5_44v5_HULLOUTERBOTTOM_DETAILSF1A,
        id_47v5_44_IDUNIT_DETAILSF0_F0A,
        id_47v5_44v5_HULLOUTERBOTTOM_DETAILSF1B,
        id_47v5C_44V5_HULLOUTERBOTTOM_DETAILSF1C,
        id_47v5_44v5_HULLOUTERBOTTOM_DETAILSF1A_F1C,
        id_47v3_44v3_HULLIHATCHF1B_F2A,
        id_47v4_44v4_HULLOUTERBOTTOM_DETAILSA,
        id_47v1_42v2F2A,
        id_47v3_44v3_HULLIHATCHF1C_F2C,
        id_47v3_44v3_HULLIHATCHF1C,
        id_47v3_44v3_HULLIHATCHF2C,
        id_47v2_44v2_SBASEF2C,
        id_47v2A_44v2A_SBASEF2A,
        id_47v2C_44v2C_SBASEF2C,
        ER102WDD,
        SolidShipFreeFloating,
        SolidShipGrounding,
        ER063EXT004MAX15,
        LiveLoadDisplacement,
        ER063EXT004MIN05,
        EmptyDisplacement,
        ER103FD_W02,
        LoadSet15_75p,
        LoadSet15_25,
        FrameLs24LastModulz,
        FrameLs23FirstModulZ,
        // Members the rule engine uses.
        BD = 122,
        BT = 123,
        BilgeEffective = 124,
        CDLC = 125,
        CargoSteelCoil = 126,
        DG = 127,
        DesignLoadSet = 128,
        Dry = 129,
        ENEX_11_FHL = 130,
        ERC1_Full_Homo = 131,
        ERC2_Full_Homo = 132,
        ERC3_Full_Dense = 133,
        ERC4_Full_Dense = 134,
        ERC5_Full_Dense = 135,
        ERC6_Full_Dense = 136,
        ERC7_Full_Dense = 137,
        ERC8_Full_Dense = 138,
        ExtremeScantling = 139,
        ExtremeScantlingAllDepthsGTTo15MetersGTTo0_05DPlusPointEightyGT = 140,
        FD1 = FD_1,
        FD2 = FD_2,
        FloodedPartInPlayLC3 = 141,
        HO = 142,
        LC1or2AxialP1 = 143,
        LC1or2AxialP2 = 144,
        LC1or2AxialPb = 145,
        LC1or2AxialPbFormerlyPa = 146,
        LC1or2AxialPbFormerlyPd = 147,
        LC1or2AxialPcFormerlyPexp1 = 148,
        LC1or2AxialPcFormerlyPexp2 = 149,
        LC1or2AxialPdFormerlyPc = 150,
        LC1or2FdBottomBarrier = 151,
        LC1or2FdTopBarrier = 152,
        LCB_ESS_IntactStn = 153,
        LCB_FPSO_IntactStn = 154,
        LL_Full_Homo = 155,
        LS5 = 156,
        LS7 = 157,
        Loadcase1 = 158,
        Loadcase18 = 159,
        Loadcase19 = 160,
        Loadcase2 = 161,
        Loadcase3 = 162,
        Loadcase4 = 163,
        Loadcase5 = 164,
        Loading_bending_max_deflection_sag_and_hog = 165,
        Maximum_Dynamic = 166,
        Maximum_Dynamic_Load = 167,
        SIGNAL_STRESS = 168,
        SLOSH_14 = 169,
        SLS_CB = 170,
        SLS_CC = 171,
        StaticOnly = 172,
        TankFloorPlatingFilled = 173,
        TankFuelHeelFuel = 174,
        TankSideAtFloorPlatingFilled = 175,
        TankSideAtFuelHeel = 176,
        Tropical = 177,
        VacuumDeckFuel = 178,
        seDAMAGED = 179,
        seOPERATING = 180,
        // Load sets LoadSetStiffenerCalculator's pressure tree names.
        WATW,
        WATF,
        WATS,
        WATB
    }
}
