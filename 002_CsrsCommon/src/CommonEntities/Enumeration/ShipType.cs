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
        /// Other kinds of ship the data-model entities compare the ship type with; no project of
        /// this program is one. Not offered in lists.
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
        [Localize("None")]
        Standard,
        [Localize("None")]
        NULL
    }
}
