namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumInputValidation
    {
        /// <summary>
        /// Thickness is 0 and FrameSystem is 12. Inserting members shifts the later ordinals.
        /// </summary>
        Thickness,
        StiffenerProfile,
        Material,
        TotalSpan,
        BendingSpan,
        ShearSpan,
        Corrosion,
        MemberType,
        BendingEfficiency,
        ShearEfficiency,
        EndConnectionPSM,
        EndConnectionPSMPlus1,
        FrameSystem,
        // Members the 022 validation converter lists.
        NotApplicable,
        IsLessThanOne,
        IsLessThanZero,
        IsGreaterThanZero,
        IsGreaterThanOne,
        IsAlphabet,
        IsMasterSheetDisabled
    }

    /// <summary>
    /// This second enum in the same file picks the kind of item being validated. Strake is 0.
    /// </summary>
    public enum EnumInputValidationType
    {
        Strake,
        Stiffener,
        Epp
    }
}
