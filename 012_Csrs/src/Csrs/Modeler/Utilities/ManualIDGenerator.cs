using System.Runtime.CompilerServices;

namespace Csrs.Modeler.Utilities
{
    /// <summary>
    /// Ids the operations give the entities they report (written from the operations, which ask
    /// it for the id of a picked stiffener, strake, stringer or bracket): each entity gets a number
    /// of its own the first time it is asked for, and keeps it.
    /// </summary>
    internal static class ManualIDGenerator
    {
        private static readonly ConditionalWeakTable<object, object> s_ids = new ConditionalWeakTable<object, object>();
        private static int s_lastId;

        /// <summary>The entity's id; -1 for no entity.</summary>
        internal static int GetID(object entity)
        {
            if (entity == null)
                return -1;
            lock (s_ids)
                return (int)s_ids.GetValue(entity, e => ++s_lastId);
        }
    }
}
