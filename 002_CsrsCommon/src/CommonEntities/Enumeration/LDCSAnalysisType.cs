namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum LDCSAnalysisType
    {
        /// <summary>
        /// None is 0. Both is a separate value, not Strength | Fatigue.
        /// </summary>
        None,

        Strength,

        Fatigue,

        Both,
        // Members the data-model entities use.
        Pressure,
        // Members the fatigue assessment uses.
        LD2D,
        Redistribution
    }
}
