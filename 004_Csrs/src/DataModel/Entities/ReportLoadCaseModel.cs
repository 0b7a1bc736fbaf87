using System;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ReportLoadCaseModel : ReportBaseModel
    {
        public bool IncludeShipMotions { get; set; }

        public bool SelectedFatigueAnalysis { get; set; }

        public bool SelectedStrengthAnalysis { get; set; }
    }
}
