/*
 * Keeps the selection in a group tree and in a data grid in step, in both directions, under a
 * context chosen when the grid is initialized. From tree to grid, SelectGridBasedonGroupTree
 * collects business object IDs from the tree's selection, and SelectTanks turns them into grid
 * selections. Those selections are either row indices into the list that GetOrderedTanks builds or
 * frame property objects. From grid to tree, SelectGroups finds matching nodes under a named
 * folder of the tree's first root and makes them the tree selection; in two contexts it also sends
 * a group list string through the socket service. Two flags are set while one direction is being
 * pushed, and the other direction's methods return early while they are set.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common.SelectionInterfaces;
using Csrs.Stage2.Common.Stage2Constants;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.FEModelModule.SharedServices
{
    public class SelectionSynchronizer : IGroupsTreeSync
    {
        #region private member variables

        /// <summary>
        /// Tree view model read by SelectGridBasedonGroupTree and written by the three grid-to-tree
        /// methods; those methods dereference it without a null check, so InitializeGroupTree must
        /// run first.
        /// </summary>
        private IGroupTreeSync m_modelTreeVM;
        /// <summary>
        /// Grid view model written by the tree-to-grid methods; while it is null those methods do
        /// nothing.
        /// </summary>
        private IGridSync m_gridVM;
        /// <summary>
        /// True only while a grid selection is being assigned; the three grid-to-tree methods skip
        /// their work while it is set.
        /// </summary>
        private bool m_SelectingTanks;
        /// <summary>
        /// Checked by the three tree-to-grid methods, which skip their work while it is true; it is
        /// set only around adding a node to a local collection.
        /// </summary>
        private bool m_selectingGroups;
        /// <summary>
        /// Chooses which pair of private methods SelectTanks and SelectGroups dispatch to; a value
        /// outside the three handled cases makes both do nothing.
        /// </summary>
        private GroupTreeContext m_context;
        private ISocketServices m_SocketService;

        #endregion private member variables

        /// <summary>
        /// The socket service receives the group list strings built by SelectFromTankVolume and
        /// SelectFramePropertiesInGroupTree.
        /// </summary>
        public SelectionSynchronizer(ISocketServices _SocketComm)
        {
            m_SocketService = _SocketComm;
        }

        public void InitializeGroupTree(IGroupTreeSync _modelTreeVM)
        {
            m_modelTreeVM = _modelTreeVM;
        }

        /// <summary>
        /// The context is stored together with the grid, so the dispatch mode is fixed by whichever
        /// grid was initialized last.
        /// </summary>
        public void InitializeGrid(IGridSync _gridVM, GroupTreeContext _context)
        {
            m_gridVM = _gridVM;
            this.m_context = _context;
        }

        public void SelectGridBasedonGroupTree()
        {
            if (m_modelTreeVM != null && m_modelTreeVM.SelectedItems != null)
            {
                var selectedIcons = new List<int>();
                // When nothing is multi-selected, SelectedItem is used only if it is itself a
                // collection; a single selected node casts to null and the method returns without
                // touching the grid.
                dynamic nodes = (m_modelTreeVM.SelectedItems.Count == 0) ? m_modelTreeVM.SelectedItem as ObservableCollection<Object> : m_modelTreeVM.SelectedItems;

                if (nodes == null)
                    return;

                foreach (var node in nodes)
                {
                    if (node != null)
                    {
                        // BusinessObjectID is bound at run time through dynamic, so a node type
                        // lacking that member throws a binder exception here.
                        selectedIcons.Add(node.BusinessObjectID);
                    }
                }

                this.SelectTanks(selectedIcons);
            }
        }

        /// <summary>
        /// Tree-to-grid entry point; each ID list is matched against tanks or frame properties
        /// depending on the context.
        /// </summary>
        public void SelectTanks(List<int> tanksGroups)
        {
            switch (this.m_context)
            {
                case GroupTreeContext.TankVolume:
                    {
                        SelectTankVolumeFromGroupTree(tanksGroups);
                        break;
                    }

                case GroupTreeContext.TankDetection:
                    {
                        SelectTanksFromGroupTree(tanksGroups);
                        break;
                    }

                case GroupTreeContext.FrameProperties:
                    {
                        SelectFrameProperties(tanksGroups);
                        break;
                    }
            }
        }

        /// <summary>
        /// Selects grid rows by position in the full ordered tank list, frames included.
        /// </summary>
        private void SelectTanksFromGroupTree(List<int> tanksGroups)
        {
            if (!m_selectingGroups && m_gridVM != null)
            {
                List<object> selectedItems = new List<object>();
                var root = CsrsFrameworkHelper.ResolveContainerObject<Root>
                       ("Root");

                //Select items in the grid specified by tanksGroup
                var tanks = (from p in root.ProjectPrimaryKey.TankDefinitions
                             where p.Item == StageModelType.CreateNewStage
                             select p).ToList();
                ObservableCollectionExtention<TankDefinition> tds = GetOrderedTanks(tanks);
                // Indices follow the order of the ID list rather than grid order, and an ID given
                // twice yields its index twice.
                foreach (var id in tanksGroups)
                {
                    foreach (var item in tds)
                    {
                        if (item.BusinessObjectID.Equals(id))
                        {
                            // The grid takes row indices here rather than the tank objects;
                            // IndexOf returns the first position of the item.
                            selectedItems.Add(tds.IndexOf(item));
                        }
                    }
                }

                // The flag stays raised across both assignments, so any grid-to-tree call
                // triggered synchronously by the grid returns early.
                m_SelectingTanks = true;
                m_gridVM.IsFromGroupTree = true;
                // The selection is cleared first, then the new list is assigned, while
                // IsFromGroupTree is true.
                m_gridVM.SelectedDataItems = null;
                m_gridVM.SelectedDataItems = selectedItems;
                m_gridVM.IsFromGroupTree = false;
                m_SelectingTanks = false;
            }
        }

        /// <summary>
        /// Same as SelectTanksFromGroupTree, but indices count only non-frame tanks. For example,
        /// an ordered list [F1, C1, C2] with F1 a frame becomes [C1, C2], so the ID of C2 maps to
        /// index 1.
        /// </summary>
        private void SelectTankVolumeFromGroupTree(List<int> tanksGroups)
        {
            if (!this.m_selectingGroups && m_gridVM != null)
            {
                List<object> selectedItems = new List<object>();
                ObservableCollectionExtention<TankDefinition> tds = new ObservableCollectionExtention<TankDefinition>();
                var root = CsrsFrameworkHelper.ResolveContainerObject<Root>
                       ("Root");

                //Select items in the compartment tree grid specified by tanksGroup
                var selectedCTItem = (from p in root.ProjectPrimaryKey.TankDefinitions
                                      where p.Item == StageModelType.CreateNewStage
                                      select p).ToList();
                ObservableCollectionExtention<TankDefinition> cts = GetOrderedTanks(selectedCTItem.ToList());

                tds.AddRange((from p in cts
                              where p.CompartmentType != Compartmenttype.Frame
                              select p).ToList());

                foreach (var id in tanksGroups)
                {
                    foreach (var item in tds)
                    {
                        if (item.BusinessObjectID.Equals(id))
                        {
                            selectedItems.Add(tds.IndexOf(item));
                        }
                    }
                }

                m_SelectingTanks = true;
                m_gridVM.IsFromGroupTree = true;
                m_gridVM.SelectedDataItems = null;
                m_gridVM.SelectedDataItems = selectedItems;
                m_gridVM.IsFromGroupTree = false;
                m_SelectingTanks = false;
            }
        }

        /// <summary>
        /// Returns the tanks in display order: frame items first, then the compartments in the order of the compartment list.
        /// </summary>
        /// <param name="tditems">The tanks to order.</param>
        /// <returns>The ordered tanks.</returns>
        public ObservableCollectionExtention<TankDefinition> GetOrderedTanks(List<TankDefinition> tditems)
        {
            // Cabins rank first, villages second and frames third; any other type ranks
            // int.MaxValue. The rank only decides which tank FirstOrDefault picks when several
            // share an ID.
            Dictionary<CompartmentTankType, int> rank = new Dictionary<CompartmentTankType, int>
                           {
                               { CompartmentTankType.Cabin, 1 },
                               { CompartmentTankType.Village, 2 },
                               { CompartmentTankType.Frame, 3 }
                           };
            ObservableCollectionExtention<TankDefinition> tds = new ObservableCollectionExtention<TankDefinition>();
            // Frame-type items keep their input order and come before everything else.
            tds.AddRange(tditems.Where(item => item.CompartmentType == Compartmenttype.Frame));
            // Frame-type items are excluded here because they were already added above.
            // The query is lazy and is evaluated on each use below.
            var tanks = tditems.OrderBy(x => rank.ContainsKey(x.CompartmentTankType) ? rank[x.CompartmentTankType] : int.MaxValue).
                ThenBy(item => Compartmenttype.Frame).
                Where(item => item.CompartmentTankType != CompartmentTankType.Tanks &&
                    item.CompartmentType != Compartmenttype.Frame);
            if (tanks != null)
            {
                var root = CsrsFrameworkHelper.ResolveContainerObject<Root>
                     ("Root");

                // Cabins are placed before all other compartments, each group in
                // CompartmentInformations order. For example, with tanks F (frame), A (village, ID
                // 5), B (cabin, ID 7) and T (Tanks type, ID 9), and information order 5, 7, 9, the
                // result is F, B, A.
                var cabinInfos = (from p in root.ProjectPrimaryKey.CompartmentInformations
                                where p.CompartmentTankType == CompartmentTankType.Cabin
                                select p);

                var cabinTanks = tanks.Where(p => p.CompartmentTankType == CompartmentTankType.Cabin);
                if (cabinTanks != null && cabinTanks.Count() > 0)
                {
                    if (cabinInfos != null && cabinInfos.Count() > 0)
                    {
                        foreach (var itemComp in cabinInfos)
                        {
                            // A tank whose ID has no matching compartment information entry is
                            // never added, so it drops out of the result.
                            var item = cabinTanks.FirstOrDefault(p => p.BusinessObjectID == itemComp.BusinessObjectID);
                            if (item != null)
                            {
                                tds.Add(item);
                            }
                        }
                    }
                }

                var otherInfos = (from p in root.ProjectPrimaryKey.CompartmentInformations
                              where p.CompartmentTankType != CompartmentTankType.Cabin
                              select p);

                if (otherInfos != null && otherInfos.Count() > 0)
                {
                    foreach (var itemComp in otherInfos)
                    {
                        // This lookup searches all filtered tanks, not only non-cabins, so the
                        // match depends on IDs alone.
                        var item = tanks.FirstOrDefault(p => p.BusinessObjectID == itemComp.BusinessObjectID);
                        if (item != null)
                        {
                            tds.Add(item);
                        }
                    }
                }


            }
            return tds;
        }

        /// <summary>
        /// Unlike the tank paths, this selects the frame property objects themselves, in ID-list
        /// order; IDs with no definition are skipped.
        /// </summary>
        private void SelectFrameProperties(List<int> tanksGroups)
        {
            if (!m_selectingGroups && m_gridVM != null)
            {
                List<object> selectedItems = new List<object>();
                var root = CsrsFrameworkHelper.ResolveContainerObject<Root>
                       ("Root");

                //Select items in the grid specified by tanksGroup
                var frames = root.ProjectPrimaryKey.FramePropertyDefinitions;
                foreach (var item in tanksGroups)
                {
                    var frameProperty = frames.FirstOrDefault(f => f.BusinessObjectID.Equals(item));

                    if (frameProperty != null)
                    {
                        selectedItems.Add(frameProperty);
                    }
                }

                m_SelectingTanks = true;
                m_gridVM.IsFromGroupTree = true;
                m_gridVM.SelectedDataItems = null;
                m_gridVM.SelectedDataItems = selectedItems;
                m_gridVM.IsFromGroupTree = false;
                m_SelectingTanks = false;
            }
        }

        /// <summary>
        /// Grid-to-tree entry point, dispatching on the same context as SelectTanks.
        /// </summary>
        public void SelectGroups(List<int> tanksGroups)
        {
            switch (this.m_context)
            {
                case GroupTreeContext.TankVolume:
                    {
                        SelectFromTankVolume(tanksGroups);
                        break;
                    }

                case GroupTreeContext.TankDetection:
                    {
                        SelectTankDetection(tanksGroups);
                        break;
                    }

                case GroupTreeContext.FrameProperties:
                    {
                        SelectFramePropertiesInGroupTree(tanksGroups);
                        break;
                    }
            }
        }

        /// <summary>
        /// Selects nodes in the 2D frame sections folder, in folder order. Only nodes that have
        /// children and whose ID is listed are selected.
        /// </summary>
        private void SelectFramePropertiesInGroupTree(List<int> frames)
        {
            if (!m_SelectingTanks)
            {
                ObservableCollection<object> selectedItems = new ObservableCollection<object>();
                // The post string starts with this prefix and gets a "|name" segment per selected
                // node. Nodes A and B give "csrs_group.post|A|B"; with no match the bare prefix is
                // still sent.
                StringBuilder groupRowList = new StringBuilder("csrs_group.post");

                // First throws if RawDataList is empty or the first root has no folder with this
                // description.
                var frameSectionsFolder = m_modelTreeVM.RawDataList.First().
                    Children.First(x => x.Description == DefaultNamesForGroupTree.FolderName_2dFrameSections) as FolderModel;

                foreach (var item in frameSectionsFolder.Children)
                {
                    if (item.HasChildren && frames.Contains(item.BusinessObjectID))
                    {

                        this.m_selectingGroups = true;
                        selectedItems.Add(item);
                        this.m_selectingGroups = false;
                        groupRowList.AppendFormat("|{0}", item.ItemIDName);

                    }
                }

                // The whole selection is replaced by assigning a new collection, so nodes not
                // listed become unselected.
                this.m_modelTreeVM.SelectedItems = selectedItems;
                m_SocketService.GetAllAttributes(groupRowList.ToString());
            }
        }

        /// <summary>
        /// Selects compartment nodes without a children check and without a socket message; an
        /// empty or null RawDataList leaves the tree unchanged.
        /// </summary>
        private void SelectTankDetection(List<int> tanksGroups)
        {
            if (!m_SelectingTanks && m_modelTreeVM.RawDataList != null && m_modelTreeVM.RawDataList.Count > 0)
            {
                ObservableCollection<object> selectedItems = new ObservableCollection<object>();
                var compartmentsFolder = m_modelTreeVM.RawDataList.First().
                    Children.First(x => x.Description == DefaultNamesForGroupTree.FolderName_Compartments) as FolderModel;

                foreach (var item in compartmentsFolder.Children)
                {
                    // Selection order is folder order, whatever the order of the ID list.
                    if (tanksGroups.Contains(item.BusinessObjectID))
                    {
                        this.m_selectingGroups = true;
                        selectedItems.Add(item);
                        this.m_selectingGroups = false;
                    }
                }
                this.m_modelTreeVM.SelectedItems = selectedItems;
            }
        }

        /// <summary>
        /// Like SelectTankDetection, but it also posts the selected names; it has no RawDataList
        /// guard, so an empty tree list makes First throw.
        /// </summary>
        private void SelectFromTankVolume(List<int> tanksGroups)
        {
            if (!m_SelectingTanks)
            {
                ObservableCollection<object> selectedItems = new ObservableCollection<object>();
                StringBuilder groupRowList = new StringBuilder("csrs_group.post");
                var compartmentsFolder = m_modelTreeVM.RawDataList.First().
                    Children.First(x => x.Description == DefaultNamesForGroupTree.FolderName_Compartments) as FolderModel;

                foreach (var item in compartmentsFolder.Children)
                {
                    if (tanksGroups.Contains(item.BusinessObjectID))
                    {
                        this.m_selectingGroups = true;
                        selectedItems.Add(item);
                        this.m_selectingGroups = false;
                        groupRowList.AppendFormat("|{0}", item.ItemIDName);
                    }
                }
                this.m_modelTreeVM.SelectedItems = selectedItems;

                // The message is sent after the tree selection is assigned, and it is sent even
                // when no compartment matched.
                m_SocketService.GetAllAttributes(groupRowList.ToString());
            }

        }
    }
}
