namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum MaterialGrade
    {
        /// <summary>
        /// Not Applicable
        /// </summary>
        NA,

        /// <summary>
        /// NA is 0, so an unset grade reads as Not Applicable.
        /// </summary>
        A,

        B,

        C,

        D,

        E,

        AH,

        BH,

        DH,

        EH,
        // Members the rule formulas use.
        GradeA,
        GradeAH,
        GradeE,
        GradeEH,
        GradeD,
        GradeDH,
        GradeB
    }
}
