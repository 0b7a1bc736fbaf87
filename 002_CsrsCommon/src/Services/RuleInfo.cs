using System;

namespace Csrs.DataLayer.Model
{
    /// <summary>
    /// One rule of the rule list: its id, the date it was submitted, and whether it is implemented
    /// and applied to the project.
    /// </summary>
    public class RuleInfo
    {
        public string RuleID { get; set; }

        public DateTime SubmitDt { get; set; }

        public string Implemented { get; set; }

        public string Applied { get; set; }
    }
}
