namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum OrientationType
    {
        /// <summary>
        /// The values are explicit (1 and 2). 0 is not a case.
        /// </summary>
        CaseA = 1,
        CaseB = 2,
        // Members the data-model entities use.
        OnPanel,
        // Members the section modulus calculation uses.
        Portside,
        Down,
        // Members the modeler reads.
        Forward = 6,
        Reverse = 7,
        // Members the ModelManager pieces use.
        Longitudinal
    }
}
