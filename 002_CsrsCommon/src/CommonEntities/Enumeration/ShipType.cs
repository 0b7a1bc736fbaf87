namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum ShipType
    {
        /// <summary>
        /// The ShipType values here are used as Localize filters by other enums. None is last (3),
        /// so default(ShipType) is BulkCarrier.
        /// </summary>
        [Localize("BulkCarrier")]
        BulkCarrier,
        [Localize("DHOTWithCorr")]
        DHOTWithCorr,
        [Localize("DHOTWithoutCorr")]
        DHOTWithoutCorr,
        [Localize("None")]
        None,
        /// <summary>
        /// Rule-engine type shared by both DHOT variants (AppContext.RuleEngineShipType); not
        /// offered in lists.
        /// </summary>
        [Localize("None")]
        DHOT,
        /// <summary>
        /// Container carrier, as the section checks name it; no project of this program is one.
        /// Not offered in lists.
        /// </summary>
        [Localize("None")]
        CCarrier,
        /// <summary>
        /// Other names the data-model entities compare the ship type with: a double hull oil
        /// tanker is the DHOT of the rule engine; the other kinds are no project of this program.
        /// Not offered in lists.
        /// </summary>
        [Localize("None")]
        SingleSkin,
        [Localize("None")]
        DoubleSkinOilTank,
        [Localize("None")]
        CARGO_SHIP,
        [Localize("None")]
        NonSelfPropelled,
        [Localize("None")]
        SelfPropelled,
        [Localize("None")]
        BargeCarrier,
        [Localize("None")]
        Commercial,
        [Localize("None")]
        Naval,
        // Members the rule formulas use.
        [Localize("None")]
        Monohull,
        [Localize("None")]
        Bulk_Carrier,
        [Localize("None")]
        Oil_Carrier,
        [Localize("None")]
        Wooden_Ship,
        [Localize("None")]
        OPEN_STEEL_VESSEL,
        [Localize("None")]
        SSC,
        [Localize("None")]
        BULKCARRIER,
        [Localize("None")]
        Bulk__Carrier,
        [Localize("None")]
        Container,
        [Localize("None")]
        Ro_ro,
        [Localize("None")]
        Type0,
        [Localize("None")]
        Type1,
        [Localize("None")]
        Type2,
        [Localize("None")]
        BULK_CARRIER,
        [Localize("None")]
        OrePlusOilCarrier,
        [Localize("None")]
        BULK,
        [Localize("None")]
        Bulk,
        [Localize("None")]
        OilTanker,
        [Localize("None")]
        OreCarrier,
        // Last, so that it takes no number from the members after it.
        DoubleHullOilTanker = DHOT
    }
}
