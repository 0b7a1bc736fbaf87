namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum PressureAnalysisType
    {
        /// <summary>
        /// Numbering starts at 1, so Fatigue is 2.
        /// </summary>
        Strength = 1,

        Fatigue
    }
}
