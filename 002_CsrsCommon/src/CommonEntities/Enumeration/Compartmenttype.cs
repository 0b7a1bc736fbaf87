namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Ordinals follow declaration order from Light = 0 to None = 21. Inserting a member shifts
    /// every later value, so stored or serialized integers would then map to other compartment
    /// types.
    /// </summary>
    public enum Compartmenttype
    {
        /// <summary>
        /// Each Localize key matches its member name. Renaming a member without its key separates
        /// it from its display text.
        /// </summary>
        [Localize("Light")]
        Light,
        [Localize("LightandBallast")]
        LightandBallast,
        [Localize("Heavy")]
        Heavy,
        [Localize("HeavyandBallast")]
        HeavyandBallast,
        [Localize("DoubleBottomTanks")]
        DoubleBottomTanks,
        [Localize("HopperSideTanks")]
        HopperSideTanks,
        [Localize("TopSideTanks")]
        TopSideTanks,
        [Localize("JShapeTanks")]
        JShapeTanks,
        [Localize("DoubleSideTanks")]
        DoubleSideTanks,
        [Localize("DuctKeel")]
        DuctKeel,
        [Localize("ForeAftPeakTank")]
        ForeAftPeakTank,
        [Localize("Cofferdams")]
        Cofferdams,
        [Localize("IndependentTanks")]
        IndependentTanks,
        [Localize("Others")]
        Others,
        [Localize("ConnectedTanks")]
        ConnectedTanks,
        [Localize("Slop")]
        Slop,
        [Localize("UShapeTanks")]
        UShapeTanks,
        [Localize("PipeTunnel")]
        PipeTunnel,
        [Localize("ChainLocker")]
        ChainLocker,
        /// <summary>
        /// CargoTanks, ExternalTank and None come last, so they keep the highest ordinals.
        /// </summary>
        [Localize("CargoTanks")]
        CargoTanks,
        [Localize("ExternalTank")]
        ExternalTank,
        [Localize("None")]
        None,
        // Members the data-model entities use.
        STOP_END_TANK,
        UPPER_DECK,
        VOID,
        VOID_SPACE,
        WATER,
        WFD_EMPTY_TANK,
        Frame,
        // Member the 022 converter shows as empty.
        Undefined,
        // Members the ModelManager pieces use.
        [Localize("None")] WaterBallastTank, [Localize("None")] WaterBalast, [Localize("None")] WBT_Adjacent, [Localize("None")] WATER_TANKS, [Localize("None")] UpperBallastTank, [Localize("None")] Other, [Localize("None")] OTHER, [Localize("None")] LowerBallastTank, [Localize("None")] FuelTank, [Localize("None")] FuelOilTank, [Localize("None")] DryCargoEsp, [Localize("None")] CargoTank, [Localize("None")] CargoHold,
        // Members the compartment type converter compares with.
        [Localize("None")] POO, [Localize("None")] PLBT,
        // Members the LDCS input derivation (009) uses.
        [Localize("None")] SLOP_CARGO, [Localize("None")] K_TANK_CARGO, [Localize("None")] CENTER_TANK, [Localize("None")] DHOC, [Localize("None")] DOUBLE_BOTOM_PORT, [Localize("None")] DHOC_PORT, [Localize("None")] SIDE_TANK_PORT, [Localize("None")] WING_TANK_PORT, [Localize("None")] HOPPER_TANK_PORT, [Localize("None")] DOUBLE_BOTOM_STBD, [Localize("None")] DHOC_STBD, [Localize("None")] DIRTY_BALLAST,
        // The oil cargo tanks the local model's tank detection lists first.
        [Localize("None")] OilCargo,
        // A compartment only estimated (no volume row in the batch re-run's tank volume).
        [Localize("None")] Estimated,
        // A ballast compartment, as the compartment screen's item check names it.
        [Localize("None")] Ballast,
        // The kinds the compartment screen gives a new cargo row of a dry-to-dry conversion, and a new ballast or spaces row.
        [Localize("None")] GB3C, [Localize("None")] WingTank12,
        // The tank detection's name of the external tank (the shell, compartment 1).
        ExternalShell = ExternalTank
    }
}
