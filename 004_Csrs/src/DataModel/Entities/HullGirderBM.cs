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

        /// <summary>The still water and vertical wave bending moments of the scenario, hogging and sagging.</summary>
        [Newtonsoft.Json.JsonIgnore] public BendingMomentGroup this[EnumDesignLoadScenario scenario] =>
            TotalBMCollection != null && TotalBMCollection.TryGetValue(scenario, out var item) ? new BendingMomentGroup(item) : new BendingMomentGroup(new TotalBMItem());

        public class BendingMomentGroup
        {
            public BendingMomentGroup(TotalBMItem item)
            {
                Msw = new HogSag { Hogging = item.MswHog.Value, Sagging = item.MswSag.Value };
                Mwv = new HogSag { Hogging = item.MwvHog.Value, Sagging = item.MwvSag.Value };
            }
            public HogSag Msw { get; }
            public HogSag Mwv { get; }
        }

        public class HogSag
        {
            public double Hogging { get; set; }
            public double Sagging { get; set; }
        }
    }
}
