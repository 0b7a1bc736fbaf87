using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's SteelCoilModel, as a model of Root. (SteelCoilModel.cs belongs to another version of the program: it rests
    /// on Hold.CHLC, Hold.Realised_CHLC, ValidationResultManager, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class SteelCoilModel : BaseItem
    {
        /// <summary>
        /// The SteelCoilModel of the open project's Root.
        /// </summary>
        public static SteelCoilModel Instance => Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").SteelCoilModel;

        /// <summary>
        /// The holds of the model.
        /// </summary>
        public Common.StructuralObjects.ObservableCollectionExtention<Hold> HoldColl { get; set; }

    }
}
