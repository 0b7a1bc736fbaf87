using System;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Base;

namespace Csrs.DataModelEntities.Model.Stage2Model.SolutionModel
{
    /// <summary>
    /// Root's SolutionModel, as a model of Root. (SolutionModel.cs belongs to another version of the program: it rests
    /// on ModelDefinition, CSRSModels, ValidationManager.Instance, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class SolutionModel : BaseItem
    {
        public ObservableCollectionExtention<SolutionDataModel> SolutionDataModels { get; set; } = new ObservableCollectionExtention<SolutionDataModel>();
    }
}
