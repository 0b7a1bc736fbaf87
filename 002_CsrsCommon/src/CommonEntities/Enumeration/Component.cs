/*
 * Result components numbered 1 to 9, with no member at 0; every name on the later lines is only an
 * alias of one of these nine values.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum Component
    {
        Ratio = 1,

        Vonmisesstress,

        AxialStress,

        YieldFactor,

        Platex,

        Platey,

        ShearStress,

        WorstLCVM = 8,

        WorstLCRatio = 9,
        // The yielding screen's names of the same components.
        LambdaYNor = Ratio, NormalisedYieldUtilisationFactor = Ratio, SigmaVm = Vonmisesstress, VonMisesStress = Vonmisesstress,
        /// <summary>
        /// An aliased value has several names, so ToString on Platex (5) may give Platex, SigmaX,
        /// PlateSigmaX or PsignX.
        /// </summary>
        SigmaAxial = AxialStress, LambdaY = YieldFactor, YieldUtilisationFactor = YieldFactor, SigmaX = Platex, PlateSigmaX = Platex,
        PsignX = Platex, SigmaY = Platey, PlateSigmaY = Platey, TauXY = ShearStress, WorstLCBasedOnSigmaVm = WorstLCVM,
        WorstLCBasedOnLambdaYNor = WorstLCRatio

    }
}
