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
        // Members the rule engine uses; not offered in lists.
        [Localize("None")]
        BULKCARRIERWITHHOPPERTANK,
        [Localize("None")]
        BULKER,
        [Localize("None")]
        Bulk,
        [Localize("None")]
        Bulker,
        [Localize("None")]
        CSR_BC,
        [Localize("None")]
        CSR_OT,
        [Localize("None")]
        Chemical,
        [Localize("None")]
        CombinationCarrier,
        [Localize("None")]
        Container,
        [Localize("None")]
        Craft,
        [Localize("None")]
        Floating_installation,
        [Localize("None")]
        GeneralCargo,
        [Localize("None")]
        IACS_Common_Structural_Rules_for_Oil_Tankers,
        [Localize("None")]
        LiquefiedGasCarrier,
        [Localize("None")]
        MPP,
        [Localize("None")]
        Mineral,
        [Localize("None")]
        OilTanker,
        [Localize("None")]
        OreCarrier,
        [Localize("None")]
        Proposed_IACS_Common_Structural_Rules_for_Bulk_Carriers,
        [Localize("None")]
        TANKER,
        [Localize("None")]
        Tanker
    }
}
