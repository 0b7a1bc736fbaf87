/*
 * Names design load scenarios and related conditions as plain sequential numbers on a ulong base.
 * The five localized scenarios take 0 to 4 and None is 5; the implicit run after None reaches
 * DesignLoadScenario1 at 60, the explicit block runs 61 to 101 without gaps, and the members after
 * it count on from 102 to CYNotIntermediate at 115. Only the first five carry display keys of
 * their own; the rest use "None".
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Not marked [Flags], so values must not be combined: BWE | HarbourAndTesting is 1 | 2 = 3,
    /// which reads as AccFloodedAtHarbour.
    /// </summary>
    public enum EnumDesignLoadScenario : ulong
    {
        /// <summary>
        /// The display key "Seagoing" differs from the member name, and ExtremeSeaLoad (0) is not
        /// the same value as the members SeaGoing (16) and Seagoing (104).
        /// </summary>
        [Localize("Seagoing")]
        ExtremeSeaLoad = 0,

        [Localize("Ballast Water Exchange")]
        BWE = 1,

        [Localize("Harbour And Testing")]
        HarbourAndTesting = 2,

        [Localize("Flooded At Harbour")]
        AccFloodedAtHarbour = 3,

        [Localize("Flooded At Sea")]
        AccFloodedAtSea = 4,
        
        /// <summary>
        /// None is 5, so an unassigned field of this type holds ExtremeSeaLoad (0).
        /// </summary>
        None = 5,
        // Members the data-model entities use.
        AALC,
        // Members the rule formulas use.
        [Localize("None")]
        HarborCondition,
        [Localize("None")]
        SeagoingConditionAt90ConsumablesFullManning,
        [Localize("None")]
        DepartureConsumables100,
        [Localize("None")]
        ArrivalConsumables10,
        [Localize("None")]
        HeeledAngle_MINUSA,
        [Localize("None")]
        TargetBeamCondition,
        [Localize("None")]
        EmptyCondition,
        [Localize("None")]
        FullLoadCondition,
        [Localize("None")]
        FloodedCondition,
        [Localize("None")]
        SeaGoing,
        [Localize("None")]
        HarbourAndTankTesting,
        /// <summary>
        /// Harbour (18), HarborCondition (7), HarbourAndTankTesting (17) and HarbourAndTesting (2)
        /// are all separate values.
        /// </summary>
        [Localize("None")]
        Harbour,
        [Localize("None")]
        Loaded,
        [Localize("None")]
        Ballast,
        [Localize("None")]
        PlateBucklingPrebuckling,
        [Localize("None")]
        PlateBucklingPostbuckling,
        [Localize("None")]
        LocalBuckling,
        [Localize("None")]
        UnstiffenedCompression,
        [Localize("None")]
        StiffenedInitialBuckling,
        [Localize("None")]
        Normal,
        [Localize("None")]
        Severe,
        [Localize("None")]
        AlsHogging,
        [Localize("None")]
        AlsSagging,
        [Localize("None")]
        AccidentalSt4,
        [Localize("None")]
        FlsHogging,
        [Localize("None")]
        BunkerHoldingTest,
        [Localize("None")]
        DryDocking,
        [Localize("None")]
        HoggingStillWater,
        [Localize("None")]
        SaggingStillWater,
        [Localize("None")]
        FullLoad3,
        [Localize("None")]
        NormalBallast,
        [Localize("None")]
        Homogenous,
        [Localize("None")]
        AccidentalEnvironmentalCondition,
        [Localize("None")]
        JettyLimitConditionEnvironmentalCondition,
        [Localize("None")]
        ExtremeEnvironmentalCondition,
        [Localize("None")]
        FatigueEnvironmentalCondition,
        [Localize("None")]
        HSA_FD1_PEAK,
        [Localize("None")]
        HSA_FD2_SQUARE,
        [Localize("None")]
        HSA_HUNGING_QD3,
        [Localize("None")]
        HSA_HOGGING_QD4,
        [Localize("None")]
        Scenario8R2,
        [Localize("None")]
        Scenario8R2_2,
        [Localize("None")]
        Scenario5,
        [Localize("None")]
        Scenario2,
        [Localize("None")]
        Scenario4,
        /// <summary>
        /// The numbers in these names do not follow their values: Scenario1 is 52, Scenario2 50,
        /// Scenario3 53, Scenario4 51 and Scenario5 49.
        /// </summary>
        [Localize("None")]
        Scenario1,
        [Localize("None")]
        Scenario3,
        [Localize("None")]
        ExtremeTradeC,
        [Localize("None")]
        ExtremeTradingConditionForResultantBendingStress,
        [Localize("None")]
        OperationalConditionForStiffeners,
        [Localize("None")]
        ExtremeTradingConditionForStiffeners,
        /// <summary>
        /// DesignLoadScenario3, 2 and 1 take 58, 59 and 60, in reverse order of their names.
        /// </summary>
        [Localize("None")]
        DesignLoadScenario3,
        [Localize("None")]
        DesignLoadScenario2,
        /// <summary>
        /// DesignLoadScenario1 is 60, one below the explicit Accidental = 61; adding any member
        /// above this line would move it to 61 and make it an alias of Accidental, which C# accepts
        /// without error.
        /// </summary>
        [Localize("None")]
        DesignLoadScenario1,
        // Members the rule engine uses.
        Accidental = 61,
        BallastWater = 62,
        DesignFloodSeagoing = 63,
        DesignHarbourTesting = 64,
        DesignLoadScenarioNotSet = 65,
        DesignSeagoing = 66,
        DomainPeak = 67,
        EmptyNAV1Cond = 68,
        FDFC = 69,
        FloodingAtSea = 70,
        FloodingInHarbour = 71,
        HOGGING_HOMOGENOUS_ALL_DRY = 72,
        HSID = 73,
        HSIDSW = 74,
        HarbourCdm = 75,
        HarbourSheltered = 76,
        HogCdm = 77,
        HogMaxPartialSpCdm = 78,
        Hogging = 79,
        HomogeniousCond = 80,
        LadenBC1Cond = 81,
        Loading = 82,
        LpsBallast = 83,
        LpsLoaded = 84,
        MassDistribution = 85,
        Max = 86,
        MinMaxCdm = 87,
        OPERATION = 88,
        SSD = 89,
        SagCdm = 90,
        SagMaxPartialSpCdm = 91,
        Sagging = 92,
        ScenarioB = 93,
        Scenario_S = 94,
        Sloshing = 95,
        SurveyDamageControlCondition = 96,
        SurveyFloodingConditionSeagoing = 97,
        Uls313Flooding = 98,
        Uls313Loaded = 99,
        UlsOperating = 100,
        WBEmpty = 101,
        /// <summary>
        /// FullLoad follows WBEmpty (101) as 102, and every member from here counts on by one, so
        /// inserting a member renumbers all that follow.
        /// </summary>
        [Localize("None")]
        FullLoad,
        [Localize("None")]
        HX_R2,
        // Members the 022 radio-button converter maps.
        [Localize("None")]
        Seagoing,
        [Localize("None")]
        HAT,
        [Localize("None")]
        FAS,
        [Localize("None")]
        FAH,
        // Members the rule engine's concentrated load formula names.
        [Localize("None")]
        CargoHoldStructure1_Homogeneous,
        [Localize("None")]
        CargoHoldStructure2_Condition1,
        [Localize("None")]
        CargoHoldStructure3_Condition2,
        // The load conditions the plate buckling check gives its allowable utilisation by.
        [Localize("None")]
        CustomLoadCondition,
        [Localize("None")]
        ReducedLoadCondition,
        [Localize("None")]
        InspectionLoadCondition,
        [Localize("None")]
        MaximumLoadCondition,
        // The load set EPP calculator's report tree (017 LoadSetEppCalculator.TreeStructure).
        [Localize("None")]
        CYNotIntermediate
    }
}
