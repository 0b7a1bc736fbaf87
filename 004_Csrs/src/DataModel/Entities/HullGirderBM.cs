using Csrs.Common.CommonEntities.Enumeration;
using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Hull girder bending assessment of a section, visited by the hull girder bending calculator.
    /// </summary>
    [Serializable]
    public class HullGirderBM : BaseItem
    {
        public void Accept(ADataModelRuleCalculator calculator)
        {
            calculator.Calculate(this);
        }

        /// <summary>The section's total (still water + wave) bending moments per design load scenario.</summary>
        public System.Collections.Generic.Dictionary<EnumDesignLoadScenario, TotalBMItem> TotalBMCollection { get; set; }
        [Newtonsoft.Json.JsonIgnore] public System.Collections.Generic.ICollection<TotalBMItem> TotalBM => TotalBMCollection?.Values;
    }
}
