namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// None is last (5), so default(EnumCompartmentRegion) is Aft.
    /// </summary>
    public enum EnumCompartmentRegion
    {
        Aft,

        Fore,

        Machinery,

        Cargo,

        Other,

        None,
        // Members the data-model entities use.
        Center,
        Peak,
        Side,
        Wing,
        Undefined,
        // Members the rule formulas use.
        CARGO,
        Amidships,
        FullLength,
        EndRegion,
        AmidshipsButnotEmpty,
        DoubleSide,
        CSRM,
        // Members the modeler reads.
        AimCompartment = 18,
        BHD = 19,
        EmrCompartment = 20,
        EtrCompartment = 21,
        MHParallel = 22,
        PD = 23,
        SD = 24,
        // Members the ModelManager pieces use.
        MEM, AF, C, A, Mid, Starboard, REGION_NOT_ASSIGNED, Port, Outside, REGION_MID, REGION_FWD, REGION_AFT
    }
}
