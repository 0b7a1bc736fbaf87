using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The permissible stress coefficients of corrugated bulkheads by the load set's acceptance
    /// criteria set: AC-S for static load sets (and the design load sets checked with static
    /// pressures only), AC-SD for static plus dynamic ones.
    /// </summary>
    public partial class LCBLocalScantling
    {
        private static bool IsAcceptanceCriteriaS(LoadType loadType) => loadType == LoadType.Static || loadType == LoadType.S || loadType == LoadType.Design;

        // CSR Pt 1 Ch 6 Sec 4 [1.2] corrugated bulkhead plating: Ccb = 0.75 for AC-S, 0.90 for AC-SD.
        private static double CalculateCcb(LoadType loadType) => IsAcceptanceCriteriaS(loadType) ? 0.75 : 0.90;

        // CSR Pt 1 Ch 6 Sec 5 corrugations, permissible bending stress coefficient Cs-cg: 0.75 for AC-S, 0.90 for AC-SD.
        internal static double CalculateCs_cg_u(LoadType loadType) => IsAcceptanceCriteriaS(loadType) ? 0.75 : 0.90;

        // CSR Pt 1 Ch 6 Sec 5 corrugations, permissible shear stress coefficient Ct-cg: 0.75 for AC-S, 0.90 for AC-SD.
        private static double CalculateCt_cg(LoadType loadType) => IsAcceptanceCriteriaS(loadType) ? 0.75 : 0.90;
    }
}
