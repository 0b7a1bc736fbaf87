using System.Collections.Generic;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.Stage2.Common.Helper
{
    /// <summary>
    /// Written from its callers (015 report screens): walking the FE model's group tree.
    /// </summary>
    public static class GroupTreeUtils
    {
        /// <summary>
        /// The groups directly under a group.
        /// </summary>
        public static IEnumerable<GroupNodeModel> GetImmediateChildren(GroupNodeModel node)
        {
            return node.GroupTreeItems;
        }
    }
}
