/*
 * Numbers rule identifiers: RuleID1 to RuleID32 carry 1 to 32 explicitly, and every later member
 * is implicit, counting on from 33 in declaration order up to LugWelded at 124.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// default(EnumRuleID) is 0, which no member names, so an unset field prints as "0" rather than
    /// a name.
    /// </summary>
    public enum EnumRuleID
    {
        RuleID1 = 1,

        RuleID2 = 2,

        RuleID3 = 3,

        RuleID4 = 4,

        RuleID5 = 5,

        RuleID6 = 6,

        RuleID7 = 7,

        RuleID8 = 8,

        RuleID9 = 9,

        RuleID10 = 10,

        RuleID11 = 11,

        RuleID12 = 12,

        RuleID13 = 13,

        RuleID14 = 14,

        RuleID15 = 15,

        RuleID16 = 16,

        RuleID17 = 17,

        RuleID18 = 18,

        RuleID19 = 19,

        RuleID20 = 20,

        RuleID21 = 21,

        RuleID22 = 22,

        RuleID23 = 23,

        RuleID24 = 24,

        RuleID25 = 25,

        RuleID26 = 26,

        RuleID27 = 27,

        RuleID28 = 28,

        RuleID29 = 29,

        RuleID30 = 30,

        RuleID31 = 31,

        RuleID32 = 32,
        // Members the data-model entities use.
        Conditionrulesfortheglasswallside,
        Conditionrulesfortheshipsideends,
        FEFF,
        FEFFFCFD,
        RestrainedAfterAfterBefore,
        RestrainedAfterBack,
        RestrainedAfterBefore2,
        RestrainedAfterBeforeGlassWallSide,
        RestrainedAfterBeforeShellSide,
        RestrainedAfterFront,
        RestrainedAfterL3,
        RestrainedAftertAfterBefore2,
        RestrainedBeforeAfter,
        RestrainedBeforeBack,
        RestrainedBeforeBackGlassWallSide,
        RestrainedBeforeBackShellSide,
        RestrainedBeforeBeforeAfter2,
        RestrainedBeforeD1,
        RestrainedBeforeD1F1,
        RestrainedBeforeD1F2,
        RestrainedBeforeD1GlassWallSide,
        RestrainedBeforeD1ShellSide,
        RestrainedBeforeFront,
        RuleAFBF,
        RuleAFBFdoubleS,
        RuleAFBFsingleS,
        RuleFAFBFCFD,
        RuleFAFBFCFDGLASSRULE,
        RuleFAFBFdoubleS,
        RuleFAFBFsingleS,
        // Members RuleIDtoIndexConverter (022) maps to the list indexes 1 to 32.
        none,
        deckFramesites,
        websTwinSkin,
        webDistance,
        webHeightDepth,
        cargoHoldWebs,
        webFrames,
        cparScantling,
        cparStability,
        cparFreeboard,
        cparHullWebFrame,
        cparMainDeckProductionRequirement,
        cparWeldingProcess,
        cparCertificateConfirmation,
        cparMaterialInspection,
        cparProductionFacility,
        implementationComposition,
        workingProgramme,
        confirmationOfDocuments,
        sampleInspection,
        EntireSurface,
        thicknessMeasurement,
        trialHull,
        ultrasonicFlawDetection,
        majorCracksPositionFrequency,
        welds,
        fatigueOfTwinHull,
        reconfirmationOfEntireHull,
        additionalInspection,
        repairedCpar,
        summaryOfInspectionResults,
        others,
        // End connection rules the resource view draws (ResourceViewport.SetEndConnectionData).
        TeeEnd1,
        TeeEnd2,
        TeeEnd3,
        TeeEnd4,
        TeeEnd5,
        TeeEnd6,
        TeeEnd7,
        TeeEnd8,
        TeeEnd9,
        TeeEnd10,
        TeeEnd11,
        TeeEnd12,
        Pillar00,
        Pillar01,
        Pillar10,
        Pillar11,
        Pillar12,
        PillarTee,
        SingleShear,
        SingleBolt,
        SinglePerLand,
        LShape,
        EdgeWelded,
        DoubleShear,
        DoubleBolt,
        DoublePerLand,
        DoubleLShape,
        DoubleEdgeWelded,
        LugShear,
        /// <summary>
        /// LugWelded (124) is the highest value; a member appended after it takes 125 without
        /// shifting any other.
        /// </summary>
        LugWelded
    }
}
