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
        // Members the rule formulas use.
        [Localize("None")]
        Baltic,
        [Localize("None")]
        NK,
        [Localize("None")]
        Despatch_Vessel,
        [Localize("None")]
        BC,
        [Localize("None")]
        AMHull_BC_A,
        [Localize("None")]
        AMHull_BC_B,
        [Localize("None")]
        AMHull_BC_C,
        [Localize("None")]
        AMHull_HightenSide,
        [Localize("None")]
        AMHull,
        [Localize("None")]
        Ordinary,
        [Localize("None")]
        Ice1A,
        [Localize("None")]
        Ice1A_Super,
        [Localize("None")]
        LL,
        [Localize("None")]
        PolarClass,
        [Localize("None")]
        DSIL,
        [Localize("None")]
        DSIL_C,
        [Localize("None")]
        NotApplicable,
        [Localize("None")]
        CSR_BC_III,
        [Localize("None")]
        CSR_BC_II_I,
        [Localize("None")]
        CSR_ESP,
        [Localize("None")]
        AB,
        [Localize("None")]
        Other,
        [Localize("None")]
        LRRec,
        [Localize("None")]
        LR,
        [Localize("None")]
        GRAB,
        [Localize("None")]
        GRAB_X,
        // Members the rule engine uses.
        Classed = 33,
        Lloyd = 34,
        Oil = 35,
        [Localize("None")]
        BulkCarrierESP,
        [Localize("None")]
        BulkCarrierESPlusGrabLoad,
        // Members the 022 converters map.
        [Localize("None")]
        B,
        [Localize("None")]
        BP,
        [Localize("None")]
        BT,
        // Members the fatigue assessment uses.
        [Localize("None")]
        A,
        // Member the fatigue assessment reads.
        [Localize("None")]
        ESP,
        // Members the LDCS input derivation (009) uses.
        [Localize("None")] SEMIPRESSURIZED, [Localize("None")] SEMIREFRIGERATED, [Localize("None")] FULLREFRIGERATED,
        // The rule sets a global model is set up for (the BC local load case screen enables block loading for STLANCS only).
        [Localize("None")] STLANCS, [Localize("None")] DNVGL_STH, [Localize("None")] DNVGL_CSR,
        // The chemical tanker notations the compartment screen's specific gravity defaults name.
        [Localize("None")] HedDza, [Localize("None")] HhdSaDzaAm, [Localize("None")] HedMcHead01LlHss, [Localize("None")] HdhMch01HedMsHss,
        // The oil tanker notation the compartment screen offers only the light cargo kinds for.
        [Localize("None")] OT,
        // The passenger and general cargo ship notations (and their 1926 forms) the compartment information screen sets potable water density for.
        [Localize("None")] PassengerShip, [Localize("None")] PassengerShipIn1926, [Localize("None")] GeneralCargoShip, [Localize("None")] GeneralCargoShipIn1926,
        // The class notations the compartment screen gives a normal height for: class I, no class, non-class (and its first form).
        [Localize("None")] Class_I, [Localize("None")] NoClass, [Localize("None")] NonClass, [Localize("None")] NonClass_1,
        // The ore/bulk/oil carrier notations (the first and second form) the compartment information screen gives a cargo hold height for.
        [Localize("None")] OBO_1, [Localize("None")] OBO_2
    }
}
