using System;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's panel opening model of the strength assessment; its callers use it only as a model
    /// of Root. (PanelOpeningModel.cs itself rests on obfuscated holders and is not built.)
    /// </summary>
    [Serializable]
    public class PanelOpeningModel : BaseItem
    {
        public ObservableCollectionExtention<PanelDefinitionItem> PanelDefinitionItems { get; set; } = new ObservableCollectionExtention<PanelDefinitionItem>();
    }

    /// <summary>
    /// PanelDefinitionItem as ModelManager and panel definition use it (the panel definition of one
    /// FE model; the class stands in PanelOpeningModel.cs, which rests on obfuscated holders).
    /// </summary>
    [Serializable]
    public class PanelDefinitionItem : BaseItem
    {
        public PanelDefinitionItem()
        {
            Tolerance = RegisterNewProperty<float>("Tolerance", null, "Tolerance");
            ToleranceUsedForGeneration = RegisterNewProperty<float>("ToleranceUsedForGeneration", null, "Tolerance Used For Panels Generation", false);
            ArePanelsGenerated = RegisterNewProperty<bool?>("ArePanelsGenerated", null, "ArePanelsGenerated");
            IsDefault = RegisterNewProperty<bool>("IsDefault", null, "IsDefault");
            PartialSafetyFactorStiffner1 = RegisterNewProperty<string>("PartialSafetyFactorStiffner1", null, "Partial Safety Factor1");
            PartialSafetyFactorStiffner2 = RegisterNewProperty<string>("PartialSafetyFactorStiffner2", null, "Partial Safety Factor2");
        }

        public DataAttribute<int> ModelId { get; set; } = new DataAttribute<int>(0);
        /// <summary>The smallest panel sent to Patran's panel construction (none set: 0), and the tolerance and generated state under the batch re-run's names.</summary>
        public double MinimumPanelWidth { get; set; }
        public double MinimumPanelHeight { get; set; }
        public DataAttribute<float> PanelTolerance => Tolerance;
        public bool IsPanelGenerated { get => ArePanelsGenerated.Value == true; set => ArePanelsGenerated.Value = value; }
        public DataAttribute<float> GeneratedPanelTolerance { get => ToleranceUsedForGeneration; set => ToleranceUsedForGeneration.Value = value.Value; }
        /// <summary>The tolerance panels are generated with, and the one the current panels were generated with.</summary>
        public DataAttribute<float> Tolerance { get; set; }
        public DataAttribute<float> ToleranceUsedForGeneration { get; set; }
        /// <summary>Null until panels are first generated.</summary>
        public DataAttribute<bool?> ArePanelsGenerated { get; set; }
        public DataAttribute<bool> IsDefault { get; set; }
        public DataAttribute<string> PartialSafetyFactorStiffner1 { get; set; }
        public DataAttribute<string> PartialSafetyFactorStiffner2 { get; set; }
    }
}
