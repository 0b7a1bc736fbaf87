using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.Stage2.Common.SelectionInterfaces
{
    /// <summary>
    /// Represents Interface that implements GroupTreeSync.
    /// </summary>
    /// 

    public interface IGroupTreeSync
    {
        /// <summary>
        /// Unsubscribe from tree selection while the selection is set through code, then subscribe
        /// again, so no feedback loop occurs.
        /// </summary>
        void UnsubcribeGroupSelection();
        void SubcribeGroupSelection();
        /// <summary>
        /// Typed as object; it holds the nodes to select in the tree, and their actual type depends
        /// on the implementer.
        /// </summary>
        object ToTreeSelectedNodes {
            get;
            set;
        }

        ObservableCollection<GroupNodeModel> GroupTreeData
        {
            get;
            set;
        }

        ObservableCollection<GroupNodeModel> SelectedGroupTreeData
        {
            // Has only a getter, so callers cannot replace the collection and can only observe it.
            get;            
        }

        /// <summary>
        /// Controls whether the group tree applies its selection.
        /// </summary>
        bool SelectGroupTree
        {
            get;
            set;
        }

        /// <summary>
        /// The tree's selected nodes; setting it selects those nodes.
        /// </summary>
        ObservableCollection<object> SelectedItems { get; set; }

        /// <summary>
        /// The single selected item, read when SelectedItems is empty.
        /// </summary>
        object SelectedItem { get; }

        /// <summary>
        /// The tree's top folders, whose children are the named folders such as "Compartments".
        /// </summary>
        ObservableCollection<FolderModel> RawDataList { get; }
    }

    /// <summary>
    /// Represents Interface that implements Group Tree Sync.
    /// </summary>
    public interface IGroupsTreeSync
    {
        /// <summary>
        /// The grid has to be initialised before the Select calls, because they act on the grid
        /// given here.
        /// </summary>
        void InitializeGrid(IGridSync _tdVm, GroupTreeContext _context);
        /// <summary>
        /// SelectGroups and SelectTanks take the same list of integer ids.
        /// </summary>
        void SelectGroups(List<int> _tanksGroups);
        void SelectTanks(List<int> _tanksGroups);
        void InitializeGroupTree(IGroupTreeSync _modelTreeVM);
        /// <summary>
        /// Copies the current group-tree selection into the grid; needs both InitializeGrid and
        /// InitializeGroupTree to have run first.
        /// </summary>
        void SelectGridBasedonGroupTree();
    }
}
