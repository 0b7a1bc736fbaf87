using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's BendingMomentModel, as a model of Root and as BendingMomentValidator and PermissibleBM read it (the rows of
    /// BendingMomentModel.cs). (BendingMomentModel.cs belongs to another version of the program: it rests on CsrsAppProduct,
    /// DependentPropertyManager, ValidationDependencyGraph, FrameTableService, Vessel and on PermissibleBM.DesignCriteria, DC,
    /// Percentage, Zv, Sv, DWBM, Position, SetDefaultValues, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class BendingMomentModel : BaseItem
    {
        /// <summary>
        /// The permissible still water bending moment rows by input type.
        /// </summary>
        public ObservableDictionary<BMInputType, ObservableCollectionExtention<PermissibleBM>> PSWBM { get; set; }

        /// <summary>
        /// The maximum still water bending moment rows (US).
        /// </summary>
        public ObservableCollectionExtention<MaxSWBMForUS> SWBMForUS { get; set; }

        /// <summary>
        /// The input type whose rows are in use.
        /// </summary>
        public BMInputType InputType { get; set; }

        /// <summary>
        /// The validator of the rows of this model.
        /// </summary>
        public BendingMomentValidator GetBMvalidatorInstance()
        {
            return new BendingMomentValidator(this);
        }
    }
}
