using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Ties an intermediate-results object to the entity it belongs to.
    /// </summary>
    public static class IntermediateBinder
    {
        /// <summary>
        /// Makes entity the parent of intermediate, so the intermediate results reach their entity.
        /// </summary>
        public static void Bind(BaseItem intermediate, BaseItem entity)
        {
            entity.SetParent(intermediate);
        }
    }
}
