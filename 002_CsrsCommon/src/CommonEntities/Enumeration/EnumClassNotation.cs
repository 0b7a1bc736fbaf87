namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumClassNotation
    {
        /// <summary>
        /// BC_A to BC_C are tied to ShipType.BulkCarrier in Localize. BC_No and None carry no ship
        /// type.
        /// </summary>
        [Localize("BC_A", ShipType.BulkCarrier)]
        BC_A,
        [Localize("BC_B", ShipType.BulkCarrier)]
        BC_B,
        [Localize("BC_C", ShipType.BulkCarrier)]
        BC_C,
        [Localize("BC_No")]
        BC_No,
        [Localize("None")]
        None,
        // Members the data-model entities use.
        Hull,
        HullAndMachinery,
        // Members the rule engine uses.
        Classed,
        LR,
        Lloyd,
        Oil
    }
}
