using System;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's CompartmentInformationModel, as a model of Root. (CompartmentInformationModel.cs belongs to another version of the program: it rests
    /// on Root.BasicData, BaseItem.InternalValidateData, CompartmentInformation.MarkColumnsAsSelected, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class CompartmentInformationModel : BaseItem
    {
        /// <summary>
        /// The compartment rows of the model.
        /// </summary>
        public ObservableCollectionExtention<CompartmentInformation> CompInfoColl { get; set; }
    }
}
