using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    public partial class PanelDefinitionItem
    {
        /// <summary>The smallest panel sent to Patran's panel construction (none set: 0), and the tolerance and generated state under the batch re-run's names.</summary>
        public double MinimumPanelWidth { get; set; }
        public double MinimumPanelHeight { get; set; }
        public DataAttribute<float> PanelTolerance => Tolerance;
        public bool IsPanelGenerated { get => ArePanelsGenerated.Value == true; set => ArePanelsGenerated.Value = value; }
        public DataAttribute<float> GeneratedPanelTolerance { get => ToleranceUsedForGeneration; set => ToleranceUsedForGeneration.Value = value.Value; }
    }
}
