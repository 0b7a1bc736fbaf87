using System;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's ElementAttributesModel, as a model of Root. (ElementAttributesModel.cs belongs to another version of the program: it rests
    /// on FEDataModel.Id, CsrsValidationHelper, Root.CsrsData, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class ElementAttributesModel : BaseItem
    {
        public ObservableCollectionExtention<ElementAttributesDataModel> ElemAttrDataModels { get; set; } = new ObservableCollectionExtention<ElementAttributesDataModel>();
    }
}
