using System;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's BoundaryConditionsModel, as a model of Root. (BoundaryConditionsModel.cs belongs to another version of the program: it rests
    /// on BigInteger, ObjectCloneComponent, Root.BoundaryConditionsDataModel, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class BoundaryConditionsModel : BaseItem
    {
        public ObservableCollectionExtention<BoundaryConditionsDataModel> BoundaryConditionsDataModel { get; set; } = new ObservableCollectionExtention<BoundaryConditionsDataModel>();
    }
}
