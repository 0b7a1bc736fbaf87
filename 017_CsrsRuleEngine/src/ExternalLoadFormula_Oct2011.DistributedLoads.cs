/*
 * Computes pdld by scaling pdls by fBeta and by az over CGD.sm_g, only for the Loaded, Ballast and
 * Harbour scenarios.
 */
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.NonRuleCalculationsModule;
using Csrs.RuleEngine;


namespace Csrs.RuleEngine
{
    public partial class ExternalLoadFormula_Oct2011
    {
        public static double DistributedLoads_Pdld(EnumDesignLoadScenario loadScenario, double az, double pdls, double fBeta)
        {
            double pdld = 0.0;
            // Any other scenario leaves pdld at 0.0.
            if (loadScenario == EnumDesignLoadScenario.Loaded || EnumDesignLoadScenario.Ballast == loadScenario || EnumDesignLoadScenario.Harbour == loadScenario)
            {
                // For example, fBeta 1 and az equal to CGD.sm_g give pdls back unchanged.
                pdld = fBeta * (az / CGD.sm_g) * pdls;
            }
            return pdld;
        }
    }
}
