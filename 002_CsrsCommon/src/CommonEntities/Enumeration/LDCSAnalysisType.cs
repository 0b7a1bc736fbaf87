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
        // Case types the enforced boundary conditions set their analyses from.
        CSRS,
        WARPSFracture,
        WARPSLeak,
        // Members the LDCS input derivation (009) uses.
        Hull, EngineRoom, BothHullAndEngineRoom, Ignore,
        // The best practices of the hull girder local loads (ballast exchange, inboard profile,
        // deck line).
        BallastExchange,
        InboardProfile,
        DeckLine,
        // The hull girder loads screen's analyses: across bulkheads (direct), within them
        // (simplified) or both, and primary member options (no hull girder loads).
        ACROSS_BHD, WITHIN_BHD, BOTH_BHD, PrimaryMemberOptions,
        // The hull girder targets screen's analyses: local loads, global loads or both.
        LocalLoads, GlobalLoads, BothGlobalLocal,
        // The cargo block analyses, with and without the rule limits (the emergency ballast
        // draught prompt of the load case control).
        CBA_WithRuleLimits,
        CBA_NoLimits,
        // Load case analyses showing the accepted results with the proposed ones (of one or of both stages).
        AcceptedAndProposed, AcceptedAndBothProposed,
        // The OT acceptance and OT manual analyses (the OT load case control hides the 2020 uneven loading option for them).
        OTAcceptance, OTManual,
        // The redundancy analysis after a member's failure (the OT load case control's analysis check boxes ask for it).
        PostFailure,
        // The extended analysis: its patterns and cases are kept as additional ones (the OT pattern generation).
        ExtendedAnalysis,
        // The modified analysis: the batch re-run keeps its regenerated patterns and cases beside the original ones.
        Modified,
        // The bulk carrier's block loading (ballast) condition the batch re-run regenerates its patterns for.
        BalasCondition,
        // The preliminary analysis: the batch re-run keeps its regenerated cases ahead of the others.
        PRELIMINARY,
        // The OT screen's analysis kinds: loading manual patterns (LM), rule patterns (CSR) and the OT manual's rule patterns (OTM).
        LM, CSR, OTM
    }
}
