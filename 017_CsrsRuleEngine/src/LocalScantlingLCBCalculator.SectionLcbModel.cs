using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The section's longitudinal corrugated bulkhead model (stools, bulkheads, load points), as the
    /// non-rule LCB calculation builds it for the section; kept as the section's LCB model, which the
    /// section modulus step (StiffenerSectionModulusInfo) fills with the offered section moduli.
    /// </summary>
    internal static class SectionModelLcbExtensions
    {
        public static LCBModel GetLCBModel(this SectionModel section) => section.LCBModel ??= new NonRuleManager().LCBCalculation.GetLCBModel(section.SectionID.Value);
    }
}
