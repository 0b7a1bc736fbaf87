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
    /// PanelDefinitionItem as ModelManager uses it (the panel definition of one FE model; the class
    /// stands in PanelOpeningModel.cs, which rests on obfuscated holders).
    /// </summary>
    [Serializable]
    public class PanelDefinitionItem : BaseItem
    {
        public DataAttribute<int> ModelId { get; set; } = new DataAttribute<int>(0);
    }
}
