using System.Collections.Generic;
using CSRS.DAC;

namespace TORNENO.RuleEngineWrapper.DAC
{
    /// <summary>
    /// Queries of the engine's result store, written from their callers.
    /// </summary>
    public class DataAccessHelper
    {
        /// <summary>Whether tank pressures (local loads) were calculated for the load case.</summary>
        public bool existLocalLoad(int loadCaseId)
        {
            Dictionary<int, Dictionary<string, List<double>>> results;
            return ResultDb.Series.TryGetValue("pressure", out results) && results.ContainsKey(loadCaseId);
        }
    }
}
