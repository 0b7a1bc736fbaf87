// Enumerations of the data model that the entities of this part and the rule modules use in
// this namespace; members are the ones the callers name.
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum AssessmentType
    {
        None,
        Initial,
        ULS,
        Global,
        OpenHatch,
        Construction,
        Final,
        MELVENIX_PART3_CH2,
        _2006_1,
        _2006_2,
        _2012_1,
        Strength,
        Transverse,
        Longitudinal,
        Ultimate,
        Research,
        Still,
        YieldPreliminaryFinal,
        YieldCSRTankers,
        At,
        Avt,
        CSRBC,
        Permissible,
        Tanker,
        DryBulk,
        BucklingResistance,
        AsBuiltAdequacy,
        Stiff,
        Fatigue,
        Plt,
        YieldStrength,
        Design,
        Yielding,
        AllFilled,
        PartialFilled,
        Security,
        Buckling,
        ConcentratedForce,
        NormalStress,
        Standard,
        // Members the rule formulas use.
        Oct2011,
        Oct2004,
        // Members the rule engine uses.
        Normal = 42
    }

    public enum CargoType
    {
        None,
        DryBulk,
        Container,
        Other,
        Ballast,
        DryCargo,
        VOIDSPACE
    }

    public enum BMInputType
    {
        FnS,
        CalculatedMode,
        MIDSHIP,
        ARRIVAL,
        FractionInput1,
        FractionInput3,
        MANUALINPUT,
        SlackTank,
        UnderWater,
        Bending_Moment,
        M,
        pms,
        // Members the 022 converters map.
        MS,
        EC,
        // The bending moment checks' names for the two inputs the screen sets: the envelope curve and midship.
        Excel = SlackTank,
        Single = MIDSHIP
    }

    public enum AxisOrientation
    {
        X,
        MinusX,
        Y,
        MinusY,
        Z,
        MinusZ
    }

    public enum CompartmentType
    {
        None,
        FloodAble,
        MainCargoSpaceFOREnd_Type,
        Tank,
        Other,
        BallastTank,
        FuelOilTank,
        FreshWaterTank,
        HoldingTank,
        BCarbo,
        DryCargo,
        LowerCargoHold,
        UpperCargoHold,
        BALLAST_WATER_TANK,
        FLT,
        SideTank,
        CompartmentTypeAccommodation,
        CompartmentTypeService,
        CompartmentTypeControl,
        CompartmentTypeMachinery,
        CompartmentTypeTrunk,
        CompartmentTypeDeepTank,
        CompartmentTypePipeDuct,
        CompartmentTypeWaterBallast,
        CompartmentTypePumproom,
        CompartmentTypeCofferdam,
        CompartmentTypeVoid,
        TopsideTank,
        Void,
        CargoHold,
        Tanktop,
        Cpt2,
        Cpt6,
        Cpt3,
        Cpt4,
        Cpt8,
        Cpt7,
        Cpt9,
        Cpt11,
        Cargo,
        Slop_Tank,
        Boundary,
        VIRTUAL,
        BallastWaterTank,
        CargoOilTank,
        Cargo_HoldCompartment,
        DoubleHullVoidSpace,
        DoubleSide,
        FreeFloodingWatertightSpace,
        HullVoidSpace,
        OilTankSlopWing,
        Cargo_HoldDoubleSideCompartment,
        BallastTankWing,
        Ext_Bilge_Tank,
        Sideshell,
        CARGOHOLD,
        P1,
        NONE,
        B,
        SIDE_TANK,
        DEFAULT,
        Ballast,
        CargoTank,
        Hold,
        AftrePeak,
        Cofferdam,
        ConnectedTank,
        DoubleBottomTank,
        DoubleSideTank,
        DuctKeel,
        ForeAftPeak,
        HopperSideTank,
        IndependentTank,
        Others,
        // Members the data-model entities use.
        NSHELL,
        // Member the 022 converter shows as no selection.
        Mid,
        // The class a new compartment row of the compartment screen is given.
        Private
    }

    public enum BulkHeadType
    {
        BottomShell,
        Stringer,
        TopShell,
        TransverseTop,
        CentreTank,
        DoubleBulkhead,
        StarBoardSide,
        PortSide,
        fore,
        TWEENDECK_BHD,
        Cargo_Tank,
        EngineRoom,
        PumpRoom,
        SlopTank,
        Corrugated,
        AfterPeak_Tank,
        Collision,
        PlaneBHD,
        CorrugatedBHD,
        UpToBhd2,
        // Members the ModelManager pieces use.
        InlineOptional, TransitionToWing, TransitionToShell, Stern, Normal, Bow,
        // Members the LDCS input derivation (009) uses.
        ENG_AFT_PEAK, PS_FWD, PS_AFT, PS_INLINE,
        // A longitudinal bulkhead on the centreline (its hold's compartments are centre tanks).
        CenterlineLongitudinalBulkhead
    }

    /// <summary>
    /// The bulkhead a frame location stands for, where the compartment regions end (ModelManager.GetCurrentRegionForFrameNo).
    /// </summary>
    /// <summary>
    /// Where an element lies in a built-up stiffener; PAS is the part at the attached plate side.
    /// </summary>
    public enum StiffenerType
    {
        None,
        PAS
    }

    public enum BHDType
    {
        None,
        BHD_Min,
        BHD_Aft,
        BHD_MEM,
        BHD_CargoAftCompartment,
        BHD_CargoAFTOfMachinary,
        BHD_CargoFWDOfMachinary
    }

    public enum BHDFrameType
    {
        None,
        FrameBasis,
        Framereference,
        NoTopHopper_Hopper_NoBottomHopper,
        TYPE_1,
        TYPE_3,
        HALL_PIPE_TUNNEL,
        BHDFRAME_7_Cmpt,
        Both,
        OnlyLeft,
        OnlyRight,
        Centreline,
        Horizontal,
        Combined,
        Vertical,
        LBD_NA,
        NA_NA,
        LBD_LBT,
        LBT_LBT,
        TransverseWithVerticalStiffeners,
        TransverseWithStructuralVerticalStiffeners,
        TTB,
        AsymmetricFloors,
        LBHD,
        Transverse,
        Longitudinal,
        FWD_Fr_MID_FWD_ATT_CHF,
        FWD_MID_FR_FWD_ATT_CHF,
        FWD_MID_FR_CH_ATT_CHF_INT,
        FWD_FR_CH_ATT_CHF_INT,
        FrameTypes,
        HoldGroupTypes,
        AtEvery,
        FromSchedule,
        FromTankInformationSheet,
        TANKER_TRANSVERSE,
        TANKER_OBLIQUE,
        BTK,
        SBH_1,
        SBH_2,
        Std,
        CTL,
        LightshipMidship,
        DHOTCL,
        DHOTTNIR,
        DHOTTIR,
        Girder,
        DesignFrame,
        Frames,
        Stiffener,
        THREE_FRAMES,
        FIVE_FRAMES,
        LegacyIACS2003_1998,
        CentreTank,
        WingTank,
        TwoLongitIcon,
        LongitudinallyFramed,
        DoubleHOTTopWise,
        DoubleHOTBrackets,
        DoubleHOTWithSlopeTank,
        ColonShaped,
        Trapezoidal,
        MidshipSpace,
        Standard,
        NonWallSide,
        CenterLineBulkhead,
        // Members the data-model entities use.
        NotApplicable,
        // Members the rule engine uses.
        CenterCorrugatedBhd = 67,
        // Members the 022 converter maps.
        CL = 68,
        Inline = 69,
        NotInline = 70,
        // Members the ModelManager pieces use.
        K3BHDFrames,
        // Members the cargo tank screen compares with.
        K,
        ThreeBHD,
        // A double hull whose port and starboard tanks a partition bulkhead divides (the hold list names them so).
        PandSPartitionBHD
    }

    public enum ConstraintType
    {
        AFT,
        SingleConstraint,
        MultipleConstraint
    }

    public enum ModelFileFormat
    {
    }

    public enum MassUnits
    {
    }

    public enum LengthUnits
    {
    }

    public enum ForceUnits
    {
    }

    public enum FEDataModelState
    {
        Complete,
        Unmodified,
        Imported,
        NotImported,
        Open,
        NotOpen,
        Loaded
    }

    public enum ConventionType
    {
    }

    public enum CompartmentTankType
    {
        GasFree,
        Normal,
        P,
        Void,
        Cargo,
        Ballast,
        Other,
        WATER_TANK_SIDE_8C,
        INNERBOUNDARY,
        ONEROW,
        ANY,
        OUTERBOUNDARY,
        Tank,
        Spaces,
        CargoTank,
        SlopTank,
        Compartment,
        BallastTank,
        Dry,
        Cargo_Tank,
        Pipe_Tank,
        Double_Bottom_Tank,
        Fuel_Tank,
        InternalTank,
        Default,
        CARGO,
        BALLAST_CARGO,
        UpperLower,
        Orderable,
        Ordered,
        // Members the data-model entities use.
        CUBICAL,
        CYLINDRICAL,
        HEXAGONAL,
        // Members the selection synchronizer orders the tank definitions by.
        Cabin,
        Village,
        Frame,
        Tanks,
        // Members the ModelManager pieces use.
        CrossTrees
    }

    /// <summary>The role a frame is marked with: the deck and base frames of the compartments.</summary>
    public enum FingerPrintPosition
    {
        None,
        DECK,
        BASE
    }

    public enum CompartmentPosition
    {
        Other,
        PORT,
        STARBOARD,
        CENTRE,
        Port,
        Starboard,
        Center,
        // Member the 022 converter shows as empty.
        NotApplicable
    }

    public enum BracketProfileType
    {
        SymmetricalFace,
        AsymmetricalFace,
        SymmetricalFlange,
        AsymmetricalFlange,
        // Members the 022 converter maps.
        A,
        B,
        C,
        D,
        // Profiles of the bracket's free edge the resource view draws (ResourceViewport.SetBracketData).
        T,
        L,
        B_Straight,
        B_Cranked
    }

    public enum BWEMethodType
    {
        None,
        Method3_Type,
        F,
        WATER_BALLAST,
        Sequential,
        FlowThrough,
        Dilution,
        ByManual,
        USE_BULK_FORMULAS,
        TriAngular,
        PLATING_NEWMIST,
        // Member the 022 converter shows as empty.
        NoneIndex,
        // The simplified ballast water exchange calculation, a new compartment row's method.
        Simplified
    }

    public enum BCLoadingManual
    {
        None,
        FWD,
        AFT,
        BOTH,
        Seagoing,
        BCLCM_Default,
        JBC_BCLCM_Default,
        OBO_BCLCM_Default,
        BC_A,
        BLOCK_LOADING_MANUAL,
        // Members the data-model entities use.
        BLOCKA,
        // The BC loading-manual codes (as ModelEnum.BcLoadingManual) the loads screens compare with.
        BLA,
        BLF,
        BLAF,
        // Members the LDCS input derivation (009) uses.
        Mod1, BW_FS_WF_SW_TanSW_IBA, BW_FS_IBA, DOUBLE_BOTTOM, USER_SELECT, NO_BASIC_WTS_FS_WF_SW_TanSW_IBA, I_SERIES,
        // The seagoing manuals of the hold models with all holds defined (two or three hold spaces).
        Seagoing1HST, Seagoing3HSTs
    }

    /// <summary>The seagoing loading manual of the two hold space model: the BCLoadingManual member.</summary>
    public enum BCLoadingManual1HST
    {
        Seagoing1HST = BCLoadingManual.Seagoing1HST
    }

    /// <summary>The seagoing loading manual of the three hold space model: the BCLoadingManual member.</summary>
    public enum BCLoadingManual3HSTs
    {
        Seagoing3HSTs = BCLoadingManual.Seagoing3HSTs
    }

    public enum BCLoadingCondtn
    {
        USER_DEFINED
    }

    public enum FaceType
    {
    }

    public enum BoundaryConditionType
    {
        SimplySupported,
        Minimum,
        Typical,
        Clamped
    }

    /// <summary>
    /// Kind of an FE model (and where a boundary constraint sits along the ship).
    /// </summary>
    public enum ModelType
    {
        NA_MODEL,
        LOCAL_MODEL,
        LOAD_MODEL,
        FullShipModel,
        WingTankModel,
        BC_GlobalCargoHold,
        FOREMOST,
        // The stage-4 model the solution check looks for results of under its own folder.
        Stage4Model,
        // Members the ModelManager pieces use.
        TUF,
        Fine,
        SubPanel_dpModel, BlockModel_dpModel,
        // Members panel definition compares with (the butt joint options, the mid-hold range).
        CRSF, CSR_BC, ESC_Deck,
        // A tank fatigue model (its group tree holds the fatigue folders only).
        TankFatigue,
        // A portion of the ship (the strength fine-mesh screening lists fewer details for it).
        PORTION,
        // A study case of a tanking study (its reference points are not checked against the grid).
        StudyCase,
        // The tank kinds the load case control's Patran calls code as 2 and 3 (DACWrapperInstance).
        DFoodJuice, LiquidCargoTank,
        // The bulk carrier hold models whose holds are all defined (two or three hold spaces).
        BC_2HSTsAlldefined, BC_3HSTsAlldefined,
        // The jumbo bulk carrier and ore/bulk/oil hold models (their own default BC loading manual).
        JumboBulkCarrier, Jumboti
    }

    /// <summary>The hold models the BC load case screens tell apart by id: the ModelType members.</summary>
    public enum ModelTypeID
    {
        BC_2HSTsAlldefined = ModelType.BC_2HSTsAlldefined,
        BC_3HSTsAlldefined = ModelType.BC_3HSTsAlldefined
    }
}

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The stage a tank definition belongs to (CreateNewStage: made in the current stage).
    /// </summary>
    public enum StageModelType
    {
        CreateNewStage
    }
}
