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
        IsMasterSheetDisabled,
        // Members the modeler reads.
        TemplateValue = 20,
        Constants = 21,
        ValueRange = 22,
        Threshold = 23,
        ExactValue = 24
    }

    /// <summary>
    /// This second enum in the same file picks the kind of item being validated. Strake is 0.
    /// </summary>
    public enum EnumInputValidationType
    {
        Strake,
        Stiffener,
        Epp,
        // Members the modeler reads.
        Value = 3,
        ValueRange = 4,
        Threshold = 5
    }
}
