/*
 * Holds two validation enums whose names overlap but whose numbers do not: ValueRange and
 * Threshold are 22 and 23 in EnumInputValidation but 4 and 5 in EnumInputValidationType, so a
 * value must not be cast from one to the other.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumInputValidation
    {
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
        /// <summary>
        /// IsMasterSheetDisabled is 19, one below the explicit TemplateValue = 20; a member added
        /// above it would take 20 and alias TemplateValue.
        /// </summary>
        IsMasterSheetDisabled,
        // Members the modeler reads.
        TemplateValue = 20,
        Constants = 21,
        ValueRange = 22,
        Threshold = 23,
        ExactValue = 24,
        EPL_Angel = 25,
        EPL_Thickness = 26,
        EPL_Thickness_OP = 27,
        EPL_o = 28,
        HCS_Ix = 29,
        HCS_Ix_Thickness = 30,
        HCS_Thickness = 31,
        ILFNonPont = 32,
        ILF_o_715mm = 33,
        S235E608_E534 = 34,
        ULSENonPont = 35,
        ULSE_o_715mm = 36,
        ULSE_plt_t = 37
    }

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
