namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum ShearDistributionType
    {
        /// <summary>
        /// ShearStress is 0 and is the default.
        /// </summary>
        ShearStress,

        ShearFlow,
        // The names the rule engine's pieces and the modeler give the panels' shear flows, which the shear flow
        // procedure fills (one distribution: the section under a vertical shear force).
        DIST_WITHOUT_OPENING = ShearFlow,
        EPPContinuity = ShearFlow,
        Golden = ShearFlow,
        Maximum = ShearFlow,
        PositiveShear = ShearFlow
    }
}
