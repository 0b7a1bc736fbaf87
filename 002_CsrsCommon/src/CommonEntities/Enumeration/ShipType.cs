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
        NULL,
        [Localize("None")]
        CarFerry,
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
        // Members the rule engine uses; not offered in lists.
        [Localize("None")]
        BULKCARRIERWITHHOPPERTANK,
        [Localize("None")]
        CSR_BC,
        [Localize("None")]
        CSR_OT,
        [Localize("None")]
        Chemical,
        [Localize("None")]
        CombinationCarrier,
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
        Proposed_IACS_Common_Structural_Rules_for_Bulk_Carriers,
        [Localize("None")]
        TANKER,
        [Localize("None")]
        Tanker,
        [Localize("None")]
        SingleCargo,
        // Members the 022 converters map.
        [Localize("None")]
        LPGCarrier,
        // Members the modeler reads.
        [Localize("None")]
        General,
        // Members the ModelManager pieces use.
        [Localize("None")] TwinSkin, [Localize("None")] SINGLE, [Localize("None")] CATAMARAN, [Localize("None")] Default, [Localize("None")] TankerFSPSO, [Localize("None")] SWATH, [Localize("None")] D_2C, [Localize("None")] DOUBLE_SIDE, [Localize("None")] B_1CFDHAC, [Localize("None")] B_1C, [Localize("None")] WIG, [Localize("None")] US, [Localize("None")] TankerVersion1, [Localize("None")] TankerINT, [Localize("None")] Surface, [Localize("None")] RORO, [Localize("None")] OTHER, [Localize("None")] ORE, [Localize("None")] OIL_WAYBARGE, [Localize("None")] Non_Prismatic, [Localize("None")] GT, [Localize("None")] CombinationCarrierVersion1, [Localize("None")] CARRIER, [Localize("None")] BulkCarrierVersion1,
        [Localize("None")] ProductCarrier, [Localize("None")] ORECarrier,
        // Members the bulkhead frame table view compares with.
        [Localize("None")] BulkCarrierJumboized,
        // Member the compartment type converter compares with.
        [Localize("None")] ChemicalTanker,
        // Members the fatigue assessment uses.
        [Localize("None")]
        Forward,
        [Localize("None")]
        ShuttleTankerSingle,
        [Localize("None")]
        HOMOGENEOUS,
        // Members the LDCS input derivation (009) uses.
        [Localize("None")] LNG, [Localize("None")] LPG, [Localize("None")] CPP,
        // Member the DHOT bulkhead principal particulars view compares with.
        [Localize("None")] Rectangular,
        // Member the draught view hands the loads drawing.
        [Localize("None")] TruckShip,
        // Members the hull girder loads screen compares with (side shell ships).
        [Localize("None")] Single_Side, [Localize("None")] Double_Side,
        // The structure types the hull girder targets screen compares with (double hull, single hull).
        [Localize("None")] DH, [Localize("None")] SH,
        // The ocean-going ship the BC local load case screen reloads its model for.
        [Localize("None")] Ocean,
        // Another ship type than the above (its column buckling offers no hull structures).
        [Localize("None")] Others,
        // The tanker size class the BC load case control reloads a part-ship model's LDCS state for.
        [Localize("None")] Aframax,
        // The gas carriers, barges and tankers the cargo tank screen compares with.
        [Localize("None")] ConventionalGas, [Localize("None")] ModenGas, [Localize("None")] TBarge, [Localize("None")] BargeDeck, [Localize("None")] Crude, [Localize("None")] ProductLPG,
        // The ship types the frame viewport compares with.
        [Localize("None")] AST, [Localize("None")] ASTBulk, [Localize("None")] Bbk, [Localize("None")] CargoTank, [Localize("None")] Tank, [Localize("None")] MPSV,
        // The ship type the web frame table shows its bulkhead tables for, as a tanker's.
        [Localize("None")] PaxRoRo,
        // The kinds of ship the compartment information screen sets content defaults for: one carrying potable water, one carrying oil and potable water.
        [Localize("None")] Potable, [Localize("None")] Both,
        // The ore/bulk/oil carrier, whose single-hull cargo tabs list centre compartments.
        [Localize("None")] OBO,
        // The kinds of project the compartment screen adds rows for: a newbuild, a conversion, a dry-to-dry conversion.
        [Localize("None")] Newbuild, [Localize("None")] Conversion, [Localize("None")] ConvDryDry,
        // A clean (product) oil tanker, as the compartment screen's hold list names it.
        [Localize("None")] TankerCleanTanker
    }

    public static class ShipTypeExtensions
    {
        /// <summary>The kind of ship a ship type is, as the tanker branches test it: the oil tanker kinds (the project's
        /// DHOTWithCorr / DHOTWithoutCorr, the rule engine's DHOT, DoubleSkinOilTank) are the tanker.</summary>
        public static ShipType ToShipType(this ShipType shipType) =>
            shipType == ShipType.DHOT || shipType == ShipType.DHOTWithCorr || shipType == ShipType.DHOTWithoutCorr || shipType == ShipType.DoubleSkinOilTank ? ShipType.Tanker : shipType;
    }
}
