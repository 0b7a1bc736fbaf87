using System.Collections.Generic;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.Stage2.Common.SelectionInterfaces
{
    /// <summary>
    /// The names under which the tank detection screen drives the group tree sync: the tree
    /// selects the tanks' groups, the grid follows the tree, the grid is joined to the sync.
    /// </summary>
    public static class GroupsTreeSyncForms
    {
        public static void UpdateTreeSelection(this IGroupsTreeSync sync, List<int> groupIds) => sync.SelectGroups(groupIds);

        public static void SyncGroupTreeWithGrid(this IGroupsTreeSync sync) => sync.SelectGridBasedonGroupTree();

        public static void SetGridSync(this IGroupsTreeSync sync, IGridSync grid, GroupTreeContext context) => sync.InitializeGrid(grid, context);

        /// <summary>The local model tank detection's names of the three above.</summary>
        public static void SetNavigationSelectedItems(this IGroupsTreeSync sync, List<int> groupIds) => sync.SelectGroups(groupIds);

        public static void SelectRowBasedonGroupTree(this IGroupsTreeSync sync) => sync.SelectGridBasedonGroupTree();

        public static void SetSyncDataContext(this IGroupsTreeSync sync, IGridSync grid, GroupTreeContext context) => sync.InitializeGrid(grid, context);

        /// <summary>
        /// The tree's nodes of a model after a tank search: the tree shows them from the model itself,
        /// so nothing is kept to refresh.
        /// </summary>
        public static void UpdateNode(this IGroupTreeService tree, int projectId, int modelSetId, int modelId, bool tanksChanged)
        {
        }
    }
}
