/*
 * Fills the per-load-set coefficient inputs of an intermediate load set from the load set's load
 * type, then logs them under that load set's id.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System.Data;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    public partial class LCBLocalScantling
    {
        /// <summary>
        /// All three coefficients depend only on loadSet.LoadType.
        /// </summary>
        public void PreLoadSetCalculation(LoadSet loadSet, LCBIntermLoadSet lCBIntermLdSets)
        {
            // calculate Ccb
            lCBIntermLdSets.Input.Ccb.SetValue(CalculateCcb(loadSet.LoadType));

            var Cs_cg_u = lCBIntermLdSets.Input.Cs_cg_u;
            double value;
            // Cs_cg_l and Cs_cg_u get one shared value, computed once by CalculateCs_cg_u and
            // stored in the lower coefficient before being reused for the upper.
            lCBIntermLdSets.Input.Cs_cg_l.SetValue(value = CalculateCs_cg_u(loadSet.LoadType));
            Cs_cg_u.SetValue(value);

            var Ct_cg = lCBIntermLdSets.Input.Ct_cg;
            Ct_cg.SetValue(CalculateCt_cg(loadSet.LoadType));

			// Runs after all three setters, so the trace reads back the stored values.
			LogService.Trace($"\r\nLOADSET : {lCBIntermLdSets.Loadset.Id.Value}", category: EnumCategory.Rank, pri: EnumPriority.Info);
			LogService.Trace($"\r\nCoefficient Ccb : {lCBIntermLdSets.Input.Ccb.Value}, Cs_cg_u : {lCBIntermLdSets.Input.Cs_cg_u.Value}, Ct_cg : {lCBIntermLdSets.Input.Ct_cg.Value} ", category: EnumCategory.Rank, pri: EnumPriority.Info);
		}
    }
}
