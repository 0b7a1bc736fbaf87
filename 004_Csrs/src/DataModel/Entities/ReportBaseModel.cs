using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Base of the report option models; each report screen marks whether its part goes into the report.
    /// </summary>
    [Serializable]
    public class ReportBaseModel
    {
        public bool IsSelectedForReport { get; set; }
    }
}
