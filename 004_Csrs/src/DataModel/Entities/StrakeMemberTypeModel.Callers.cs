using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The member StrakeMemberTypeModel.cs uses and does not declare.
    /// </summary>
    public partial class StrakeMemberTypeModel
    {
        /// <summary>
        /// Whether the member-type row is new; SetDefaultValues marks a new row so.
        /// </summary>
        private DataAttribute<bool> isNew = new DataAttribute<bool>(false);
    }
}
