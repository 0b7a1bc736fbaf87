using System;
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The results of one load case that the load case report lists: the series the rule engine's
    /// loading database holds for it, by name (e.g. "VBM" per station).
    /// </summary>
    [Serializable]
    public class ReportLoadCaseResults
    {
        public int LoadCaseId;
        public Dictionary<string, List<double>> Series = new Dictionary<string, List<double>>();
    }
}
