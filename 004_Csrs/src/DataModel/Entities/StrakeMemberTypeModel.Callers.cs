using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The members StrakeMemberTypeModel.cs uses and does not declare, and those the LCB
    /// calculations read.
    /// </summary>
    public partial class StrakeMemberTypeModel
    {
        /// <summary>
        /// Thickness (mm) of the bulkhead plate.
        /// </summary>
        public DataAttribute<double> Thickness { get; set; } = new DataAttribute<double>();

        /// <summary>
        /// Whether the member-type row is new; SetDefaultValues marks a new row so.
        /// </summary>
        private DataAttribute<bool> isNew = new DataAttribute<bool>(false);
    }
}
