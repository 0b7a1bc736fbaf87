namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum ShearDistributionType
    {
        /// <summary>
        /// ShearStress is 0 and is the default.
        /// </summary>
        ShearStress,

        ShearFlow,
        // Members the rule engine uses.
        DIST_WITHOUT_OPENING = 2,
        EPPContinuity = 3,
        Golden = 4,
        Maximum = 5,
        // Members the modeler reads.
        PositiveShear = 6
    }
}
