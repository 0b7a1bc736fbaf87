using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The section's longitudinal corrugated bulkhead model (stools, bulkheads, load points), as the
    /// non-rule LCB calculation builds it for the section.
    /// </summary>
    internal static class SectionModelLcbExtensions
    {
        public static LCBModel GetLCBModel(this SectionModel section) => new NonRuleManager().LCBCalculation.GetLCBModel(section.SectionID.Value);
    }
}
