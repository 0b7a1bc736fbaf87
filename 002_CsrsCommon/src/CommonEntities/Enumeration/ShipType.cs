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
        // Members the ModelManager pieces use.
        [Localize("None")] TwinSkin, [Localize("None")] SINGLE, [Localize("None")] CATAMARAN, [Localize("None")] Default, [Localize("None")] TankerFSPSO, [Localize("None")] SWATH, [Localize("None")] D_2C, [Localize("None")] DOUBLE_SIDE, [Localize("None")] CombinationCarrier, [Localize("None")] B_1CFDHAC, [Localize("None")] B_1C, [Localize("None")] WIG, [Localize("None")] US, [Localize("None")] TankerVersion1, [Localize("None")] TankerINT, [Localize("None")] Surface, [Localize("None")] RORO, [Localize("None")] OTHER, [Localize("None")] ORE, [Localize("None")] OIL_WAYBARGE, [Localize("None")] Non_Prismatic, [Localize("None")] GT, [Localize("None")] CombinationCarrierVersion1, [Localize("None")] CARRIER, [Localize("None")] BulkCarrierVersion1
    }
}
