namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum PressureAnalysisType
    {
        /// <summary>
        /// Numbering starts at 1, so Fatigue is 2.
        /// </summary>
        Strength = 1,

        Fatigue,
        // Members the enforced boundary conditions use: the pressure the load cases come from
        // (hydrostatic, Kpc or maximum pressure) and the analysis the nodes are taken for.
        Hydrostatic,
        Kpc,
        MaxPressure,
        Full,
        Structure,
        // The best practices the hull girder local loads take their load cases for.
        BallastExchange,
        InboardProfile,
        DeckLine
    }
}
