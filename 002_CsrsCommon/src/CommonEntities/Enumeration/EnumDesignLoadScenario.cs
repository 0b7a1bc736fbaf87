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
        [Localize("None")]
        DesignLoadScenario3,
        [Localize("None")]
        DesignLoadScenario2,
        [Localize("None")]
        DesignLoadScenario1
    }
}
