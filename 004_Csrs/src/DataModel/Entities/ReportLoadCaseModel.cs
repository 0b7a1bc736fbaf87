/*
 * Load case report options: flags for ship motions and for fatigue and strength analysis, plus
 * results per load case. ReportLoadCases has no initializer, so it starts null.
 */
using System;
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ReportLoadCaseModel : ReportBaseModel
    {
        public bool IncludeShipMotions { get; set; }

        public bool SelectedFatigueAnalysis { get; set; }

        public bool SelectedStrengthAnalysis { get; set; }

        public List<ReportLoadCaseResults> ReportLoadCases { get; set; }
    }
}
