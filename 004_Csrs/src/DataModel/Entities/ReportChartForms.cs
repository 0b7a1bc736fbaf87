using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>The forms the report charts read the moment and force tables through (written from their calls).</summary>
    public static class ReportChartForms
    {
        /// <summary>The total moments of the input type (none when it has no table).</summary>
        public static ObservableCollectionExtention<TotalBMOutput> Where(this ObservableDictionary<BMInputType, ObservableCollectionExtention<TotalBMOutput>> outputs, BMInputType inputType)
        {
            return outputs != null && outputs.ContainsKey(inputType) ? outputs[inputType] : new ObservableCollectionExtention<TotalBMOutput>();
        }

        /// <summary>The item of the scenario (null when there is none).</summary>
        public static T GetValueBasedOn<T>(this ObservableDictionary<EnumDesignLoadScenario, T> items, EnumDesignLoadScenario scenario) where T : class
        {
            return items != null && items.ContainsKey(scenario) ? items[scenario] : null;
        }
    }
}
