using System;

namespace Csrs.DataModel.Entities.Enums
{
    #region Fatigue Enums
    /// <summary>
    /// Enum for BurrGrinding.
    /// </summary>
    public enum BurrGrinding
    {
        /// <summary>
        /// Numbering starts at 1, so default(BurrGrinding) is zero and matches no named member.
        /// </summary>
        Yes = 1,
        No = 2,
        // Members the fatigue assessment view model uses.
        As_Welded,
        NonApplicable
    }
    /// <summary>
    /// Enum for CuttingProcess.
    /// </summary>
    public enum CuttingProcess
    {
        /// <summary>
        /// Zero is not a member; NA is an explicit choice at 3, not the default.
        /// </summary>
        ManuallyThermalCut = 1,
        MachineCutting = 2,
        NA = 3,
        // Members the fatigue assessment view model uses.
        Mechanized
    }
    /// <summary>
    /// Enum for EdgeTreatment.
    /// </summary>
    public enum EdgeTreatment
    {
        SmoothEdge = 1,
        RoundedBrokenEdge = 2,
        // Members the fatigue assessment view model uses.
        PAndNL
    }

    /// <summary>
    /// Enum for FatigueEnvironment.
    /// </summary>
    public enum FatigueEnvironment
    {
        /// <summary>
        /// None is zero, so an unset environment reads as None.
        /// </summary>
        None = 0,
        WaterBallastTank = 1,
        LowerPartOfBulkCargoHoldWaterBallastTank = 2,
        BulkCargoHoldWaterBallastHoldExceptLowerPart = 3,
        OilCargoTank = 4,
        VoidSpacesOtherAreas = 5,
        // Members the fatigue assessment view model uses.
        BallastTank,
        Bulk,
        CargoTank,
        InAir,
        InnerBottomOrBhd,
        InnerHull,
        Ncn,
        Tankers
    }
    /// <summary>
    /// Enum for hotspot location.
    /// </summary>
    public enum FatigueHotSpotLocation
    {
        /// <summary>
        /// Member names follow their values, 1 to 12; zero is not a member.
        /// </summary>
        HotSpot1 = 1,
        HotSpot2 = 2,
        HotSpot3 = 3,
        HotSpot4 = 4,
        HotSpot5 = 5,
        HotSpot6 = 6,
        HotSpot7 = 7,
        HotSpot8 = 8,
        HotSpot9 = 9,
        HotSpot10 = 10,
        HotSpot11 = 11,
        HotSpot12 = 12,
        // Members the fatigue assessment view model uses.
        AbovePSWeldTop = 13,
        AreaAwayFromLiner,
        AtIntersection1,
        AtIntersection2,
        Back,
        Bolthole,
        BracketToe,
        Bulkheadside,
        EdgePlateLongitudinalGirder,
        EdgePlateTransverseBulkhead,
        FilletWeldAtEnd,
        FilletWeldAtToe,
        FlangePlateToflangePlateWeldsFlangeFlange,
        FlangePlateToflangePlateWeldsWebFlange,
        FlangePlatetoFlangeFilletFlange,
        FlangePlatetoFlangeFilletWeb,
        FreeEdge,
        HardSpot,
        LinerAdjacent,
        LongitudinalButtWeld,
        LongitudinalButtWeldLinerAdjacent,
        MaterialTransitionArea,
        NearAreaLocalStiffness,
        Point1,
        Point2,
        Point3,
        Point4,
        Point6,
        Point8,
        StiffenerHeel,
        StiffenerToWebWeld,
        TransverseButtWeld,
        TransverseButtWeldLinerAdjacent,
        WebToFlangeFilletWeld
    }
    /// <summary>
    /// Enum for  Joint type.
    /// </summary>
    public enum FatigueJointType
    {
        /// <summary>
        /// Values are fixed rather than ordered: Bent is 3 and NonWelded is 2, so code must go by
        /// value, not by position.
        /// </summary>
        Default = 0,
        Welded = 1,
        Bent = 3,
        NonWelded = 2,
        // Members the fatigue assessment view model uses.
        Both_Subdiv_Stringer = 4,
        Butt = 5,
        Flange = 6,
        Free = 7,
        Longitudinal = 8,
        TankBent = 9,
        Transverse = 10,
        Type1 = 11
    }

    /// <summary>
    /// Enum for FatigueStructureDetails.
    /// </summary>
    public enum FatigueStructureDetails
    {
        /// <summary>
        /// Values 1 to 19 are fixed and may be stored, so new details must take new numbers.
        /// </summary>
        WeldedLowerHopperKnuckle = 1,
        RadiusedLowerHopperKnuckle = 2,
        WeldedUpperKnuckleConnection = 3,
        TransBHDLowerStoolsToInnerBottom = 4,
        UpperSideFRameBrackerToeCaseFlatBottomTopWingTank = 5,
        DeckPlatingLogitudinalHatchCoamingEndBracketToe = 6,
        RadiusedUpperHopperKnuckle = 7,
        LowerSdeFrameBracketToe = 8,
        CutOutLongitudinalStiffenersWebFrame = 9,
        ScallopsIWOBlockJointsStrengthDeck = 10,
        CorrugatedTransverseBHDToLowerStool = 11,
        CorrugatedTransverseBHDToLowerStoolIntersectingShedderPlates = 12,
        CorrugatedTransverseBHDToLowerStoolSingleShedderPlateWithoutBrackets = 13,
        CorrugatedTransverseBHDToLowerStoolSingleShedderPlateWithBrackets = 14,
        CorrugatedTransverseBHDToLowerStoolOrInnerBottom = 15,
        BracketToeOfTransverseWebFrame = 16,
        ToeOfHorizontalStringer = 17,
        HeelOfHorizontalStringerWithoutBackingBracket = 18,
        HeelOfHorizontalStringerWithBackingBracket = 19,
        // Members the fatigue assessment view model uses.
        AttachmentWeldSwingsWithTubesEndOfButtWeldOrFilletWelds,
        Bent,
        BilgeRadius,
        BottomLongitudinal,
        COT_Longitudinal,
        CenterGirder,
        Connection3D,
        CrossTieToLongBkhdConnection,
        CruciformStandardDetail,
        CruciformWeb,
        CurvedWebFrameLTFWebDeckPlateJunction,
        CurvedWebFrameToCrossTieTransition,
        CurvedWebFrameWebBracketToBhd,
        CurvedWebFrameWebBracketToBkt,
        Flange,
        HopperKnuckle,
        HopperKnuckleWelded,
        HopperKnuckleWithBrackets,
        ManufacturedRadius,
        NonLoadCarryingFilletWeldedIndividually,
        NonLoadCarryingFilletWeldedWithPlateAngle,
        REC,
        Reinforcement,
        SideLongitudinal,
        Straight,
        StraightWebDeepTankWebToBhd,
        StraightWebToBhd,
        StraightWebToBkt,
        StraightWebToDeck,
        Structual2DBuckling,
        Through,
        TransitionCurvedWebFrameLTFToStraightWebNotOmittedIn200mTank,
        TransitionCurvedWebFrameToStraightWebOmittedIn200mTank,
        TypeB,
        TypeL,
        WaterWayBkt,
        Welded
    }
    /// <summary>
    /// Enum for Loading conditions.
    /// </summary>
    public enum LoadingCondition
    {
        /// <summary>
        /// Zero is not a member, so an unset condition matches no named value.
        /// </summary>
        Homogeneous = 1,
        Alternate = 2,
        NormalBallast = 3,
        HeavyBallast = 4,
        FullLoad = 5,
        // Members the fatigue assessment view model uses.
        AllPossibleFatigueStressBlocks,
        HoggingStaticBending,
        HoggingStaticBendingSeaPressure,
        ImposedAtPoint,
        PeakStress,
        SaggingStaticBending,
        ShipSag
    }

    /// <summary>
    /// Enum for Post weld treated.
    /// </summary>
    public enum PostWeldTreated
    {
        Yes = 1,
        No = 2,
        // Members the fatigue assessment view model uses.
        NonApplicable
    }

    /// <summary>
    /// Enum for result type.
    /// </summary>
    public enum ResultType
    {
        /// <summary>
        /// Zero is not a member, so a result kind must be set explicitly.
        /// </summary>
        DamageRatio = 1,
        FatigueLife = 2,
        // Members the fatigue assessment view model uses.
        Both,
        Calculated,
        LRFD
    }
    /// <summary>
    /// Enum for Stress location.
    /// </summary>
    public enum StressLocation
    {
        EndA = 1,
        Mid = 2,
        EndB = 3
    }
    /// <summary>
    /// Enum for Surface Type.
    /// </summary>
    public enum SurfaceType
    {
        Top = 1,
        Bottom = 2,
        TopUpper = 3,
        TopLower = 4,
        BottomUpper = 5,
        BottomLower = 6,
        /// <summary>
        /// MaximumDamage follows the surface positions and selects a result rather than naming a
        /// surface.
        /// </summary>
        MaximumDamage = 7,
        // Members the fatigue assessment view model uses.
        Compression,
        Ground,
        ReadoutAtHotSpot,
        Select,
        Tension,
        UNKNOWN
    }
    /// <summary>
    /// Enum for Weld Joint category.
    /// </summary>
    public enum WeldJointCategory
    {
        /// <summary>
        /// None is zero, so an unset category reads as None.
        /// </summary>
        None = 0,
        Cruciform = 1,
        TJoint = 2,
        TransAttachment = 3,
        ButtWelds = 4,
        LogitudinalWelds = 5,
        LogitudinalAttachmentsOnFlatBarOrBulbProfile = 6,
        LogitudinalAttachmentsAndDoublingPlates = 7,
        LogitudinalAttachmentsAndDoublingPlatesSupportedLongitudinally = 8,
        // Members the fatigue assessment view model uses.
        Attachment = 9,
        BTWelds,
        Butt,
        Connection,
        DoubleSidedSingle,
        FabricatedBket,
        FabricatedBut,
        FilletWeldToeNotTreated,
        FilletWeldToeTreated,
        HotSpotMediumFatigue,
        LongAttachments,
        LongAttachmentsBulb,
        LongAttachmentsSupport,
        LongWelds,
        MaterialMedium,
        MediumFatigue,
        SingleSidedSupported,
        TransverseAttachment,
        TransverseButtWelds,
        TubeGusset,
        TubeWeldedIndividualPlate
    }
    /// <summary>
    /// How a fatigue screening axis is given: by a node or by a vector.
    /// </summary>
    public enum AxisDefinition
    {
        Node,
        Vector
    }
    #endregion
}
