namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// The base type is ulong but there is no Flags attribute, so the values are single choices.
    /// ExtremeSeaLoad is displayed as "Seagoing". None (5) has no Localize key.
    /// </summary>
    public enum EnumDesignLoadScenario : ulong
    {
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
        
        None = 5,
        // Members the data-model entities use.
        AALC,
        // Members the rule engine uses.
        Accidental,
        BallastWater,
        DesignFloodSeagoing,
        DesignHarbourTesting,
        DesignLoadScenarioNotSet,
        DesignSeagoing,
        DomainPeak,
        EmptyNAV1Cond,
        FDFC,
        FloodingAtSea,
        FloodingInHarbour,
        HOGGING_HOMOGENOUS_ALL_DRY,
        HSID,
        HSIDSW,
        HarbourCdm,
        HarbourSheltered,
        HogCdm,
        HogMaxPartialSpCdm,
        Hogging,
        HomogeniousCond,
        LadenBC1Cond,
        Loading,
        LpsBallast,
        LpsLoaded,
        MassDistribution,
        Max,
        MinMaxCdm,
        OPERATION,
        SSD,
        SagCdm,
        SagMaxPartialSpCdm,
        Sagging,
        ScenarioB,
        Scenario_S,
        Seagoing,
        Sloshing,
        SurveyDamageControlCondition,
        SurveyFloodingConditionSeagoing,
        Uls313Flooding,
        Uls313Loaded,
        UlsOperating,
        WBEmpty
    }
}
