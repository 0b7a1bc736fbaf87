/*
 * Builds the fixed assessment and screening folders at the top level of the group tree and keeps
 * existing nodes in step with model data. Each Create method looks for a top-level node with a
 * given GroupName and adds a new folder only when none is found. ProjectShipType decides some
 * child labels: DHOT projects get different screening entries from other ship types. The Enable
 * and Sync methods change IsEdit and NodeStatus on nodes that already exist. The import and save
 * handlers pass tree contents to RaiseAddGroupEvent or call RefreshTreeModel.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.SelectionInterfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// TreeView ViewModel
    /// </summary>
    public partial class ModelTreeViewModel : BaseViewModel, IGroupTreeService, IGroupTreeSync
    {
        /// <summary>
        /// Creates the fatigue assessment folder.
        /// </summary>
        /// <param name="grpTree">The GRP tree.</param>
        private void CreateFatigueAssessmentFolder(ObservableCollection<GroupNodeModel> grpTree)
        {
            // Only top-level nodes are checked, so a node with this GroupName nested deeper does
            // not stop a second folder from being added.
            if (grpTree.Any(node => node.GroupName == "Fatigue Assessment") == false)
            {
                //Outer node for "Fatigue Assessment" folder
                var fatigueAssessmentRootFolder = new FatigueAssessmentRootFolderDefinition();
                fatigueAssessmentRootFolder.DisplayText = "Fatigue Assessment";
                fatigueAssessmentRootFolder.IsSelected = false;
                fatigueAssessmentRootFolder.IsEdit = false;
                // The folder starts with an empty child collection rather than none.
                fatigueAssessmentRootFolder.ChildNodes = new ObservableCollection<GroupNodeModel>();
                grpTree.Add(fatigueAssessmentRootFolder);
            }
        }

        /// <summary>
        /// Creates the relative disp folder.
        /// </summary>
        /// <param name="grpTree">The GRP tree.</param>
        private void CreateRelativeDispFolder(ObservableCollection<GroupNodeModel> grpTree)
        {
            // Unlike the fatigue assessment folder, IsEdit is not set here, so it keeps whatever
            // value the new folder has by default.
            if (grpTree.Any(node => node.GroupName == "Relative Displacement") == false)
            {
                //Outer node for "Relative Displacement" folder type[Relative Displacement]
                var relDispRootFolder = new RelDispRootFolderDefinition();
                relDispRootFolder.DisplayText = "Relative Displacement";
                relDispRootFolder.IsSelected = false;
                relDispRootFolder.ChildNodes = new ObservableCollection<GroupNodeModel>();
                grpTree.Add(relDispRootFolder);
            }
        }

        /// <summary>
        /// Creates the fine mesh screening folder.
        /// </summary>
        /// <param name="grpTree">The GRP tree.</param>
        private void CreateFineMeshScreeningFolder(ObservableCollection<GroupNodeModel> grpTree)
        {
            // The creation block runs once, but the ship-type cleanup after it runs on every call,
            // whether the folder is new or already there.
            if (grpTree.Any(node => node.GroupName == "Fine Mesh Screening") == false)
            {
                //Outer node for "Fine Mesh Screening" folder
                ScreeningFolderModel ftgOuterFolder1 = new ScreeningFolderModel();
                ftgOuterFolder1.DisplayText = "Fine Mesh Screening";
                ftgOuterFolder1.IsSelected = false;
                ftgOuterFolder1.IsDraggable = false;
                // Screening folders hold their children in GroupTreeItems, not ChildNodes.
                ftgOuterFolder1.GroupTreeItems = new ObservableCollection<GroupNodeModel>();

                //Create Child node[Small Opening]
                var ftgFolder1 = new ScreeningFolderModel();
                ftgFolder1.DisplayText = "Small Opening";
                ftgFolder1.IsSelected = false;
                ftgOuterFolder1.GroupTreeItems.Add(ftgFolder1);

                //Create Child node[Bracket Toe]
                var ftgFolder2 = new ScreeningFolderModel();
                ftgFolder2.DisplayText = "Bracket Toe";
                ftgFolder2.IsSelected = false;
                ftgOuterFolder1.GroupTreeItems.Add(ftgFolder2);

                //Create Child node[Hatch Corner]
                if (ProjectShipType != ShipType.DHOT)
                {
                    // The third child depends on ship type, giving the order Small Opening,
                    // Bracket Toe, then Hatch Corner for non-DHOT or H. Stringer Heel for DHOT,
                    // then Other Details.
                    var ftgFolder3 = new ScreeningFolderModel();
                    ftgFolder3.DisplayText = "Hatch Corner";
                    ftgFolder3.IsSelected = false;

                    ftgOuterFolder1.GroupTreeItems.Add(ftgFolder3);
                }
                else
                {
                    var ftgFolder3 = new ScreeningFolderModel();
                    ftgFolder3.DisplayText = "H. Stringer Heel";
                    ftgFolder3.IsSelected = false;

                    ftgOuterFolder1.GroupTreeItems.Add(ftgFolder3);
                }

                var ftgFolder4 = new ScreeningFolderModel();
                ftgFolder4.DisplayText = "Other Details";
                ftgFolder4.IsSelected = false;
                ftgOuterFolder1.GroupTreeItems.Add(ftgFolder4);

                grpTree.Add(ftgOuterFolder1);
            }

            // First needs a top-level node whose GroupName is "Fine Mesh Screening" and throws
            // InvalidOperationException if there is none.
            var fineMeshScreeningFolder = grpTree.First(grp => grp.GroupName.Equals("Fine Mesh Screening"));
            var hatchCorner = fineMeshScreeningFolder.GroupTreeItems.FirstOrDefault(grp => grp.GroupName.Equals("Hatch Corner"));
            var heleLeer = fineMeshScreeningFolder.GroupTreeItems.FirstOrDefault(grp => grp.GroupName.Equals("H. Stringer Heel"));

            // Example: a tree built for a non-DHOT project holds Hatch Corner, and if the project
            // is now DHOT that child is removed. This pass only removes the label that does not
            // fit the current ship type.
            if (hatchCorner != null && ProjectShipType == ShipType.DHOT)
            {
                fineMeshScreeningFolder.GroupTreeItems.Remove(hatchCorner);
            }

            if (heleLeer != null && ProjectShipType != ShipType.DHOT)
            {
                fineMeshScreeningFolder.GroupTreeItems.Remove(heleLeer);
            }
        }

        /// <summary>
        /// Creates the fatigue screening folder.
        /// </summary>
        /// <param name="grpTree">The GRP tree.</param>
        private void CreateFatigueScreeningFolder(ObservableCollection<GroupNodeModel> grpTree)
        {
            if (grpTree.Any(node => node.GroupName == "Fatigue Screening") == false)
            {
                //Outer node for "Fatigue Screening" folder
                var ftgOuterFolder = new ScreeningFolderModel();
                ftgOuterFolder.DisplayText = "Fatigue Screening";
                ftgOuterFolder.IsSelected = false;
                ftgOuterFolder.IsDraggable = false;
                ftgOuterFolder.GroupTreeItems = new ObservableCollection<GroupNodeModel>();

                //Create Child node[Toe of Stringer]
                var ftgFolderOne1 = new ScreeningFolderModel();
                // Non-DHOT projects get "Lower Hopper Welded Knuckle" and DHOT projects get "Toe
                // of Stringer". No later pass adjusts these labels, so an existing folder keeps
                // the labels chosen when it was built.
                ftgFolderOne1.DisplayText = (ProjectShipType != ShipType.DHOT) ? "Lower Hopper Welded Knuckle" : "Toe of Stringer";
                ftgFolderOne1.IsSelected = false;
                ftgOuterFolder.GroupTreeItems.Add(ftgFolderOne1);

                //Create Child node[Bracket Toe of Trans. Web Frame]
                var ftgFolderOne2 = new ScreeningFolderModel();
                // Non-DHOT projects get "Lower Stool-Inner Bottom" and DHOT projects get "Bracket
                // Toe of Trans. Web Frame".
                ftgFolderOne2.DisplayText =  (ProjectShipType != ShipType.DHOT)  ? "Lower Stool-Inner Bottom" : "Bracket Toe of Trans. Web Frame";
                ftgFolderOne2.IsSelected = false;
                ftgOuterFolder.GroupTreeItems.Add(ftgFolderOne2);

                grpTree.Add(ftgOuterFolder);
            }
        }

        /// <summary>
        /// Enables the innerbottom hopper slant lower stool plate.
        /// </summary>
        /// <param name="grpTree">The GRP tree.</param>
        private void EnableInnerbottomHopperSlantLowerStoolPlate(ObservableCollection<GroupNodeModel> grpTree)
        {
            // Only top-level nodes are searched, and nothing happens if the group is absent.
            if (grpTree.Any(checkLong => checkLong.GroupName == "INB & HSP/Lower STP"))
            {
                // The as cast gives null when the matching node is not a GroupModel, and the
                // method then returns without changes.
                var inb_C001_CD_Group = grpTree.First(node => node.GroupName == "INB & HSP/Lower STP") as GroupModel;

                if (inb_C001_CD_Group == null)
                {
                    return;
                }

                inb_C001_CD_Group.IsEdit = true;
                // Enabling goes through the Value of IsNodeEnabled rather than a plain property.
                inb_C001_CD_Group.IsNodeEnabled.Value = true;
                inb_C001_CD_Group.NodeStatus = GroupTreeNodeStatus.Normal;
            }
        }

        /// <summary>
        /// Synchronization Frame Group Node Data 
        /// </summary>
        /// <param name="grpTree">The grp tree.</param>
        private void SyncFrameGroupNodeStatus(ObservableCollection<GroupNodeModel> grpTree)
        {
            // First needs a top-level node named "2D Frame Sections" and throws if it is missing.
            var folder = grpTree.First(node => node.GroupName == "2D Frame Sections") as FolderModel;

            if(folder.Children == null)
            {
                return;
            }

            // Status comes from the frame property data in Root, not from the tree itself.
            var FrameLibraryData = Root.FramePropertyModel.FramePropertyDataModels;

            if (FrameLibraryData.Any() == false)
            {
                return;
            }

            // Children that are not FrameGroupNodeModel are skipped.
            foreach (var child in folder.Children)
            {
                var frmNode = child as FrameGroupNodeModel;

                if (frmNode != null)
                {
                    // Nodes are matched by comparing the frame number as text with the node's
                    // GroupName, so frame 12 matches a node named "12". Only the first match is
                    // used, and nodes with no match keep their status.
                    var frameProperties = FrameLibraryData.FirstOrDefault(x => x.FrameNumber.ToString() == frmNode.GroupName);

                    if (frameProperties != null)
                    {
                        frmNode.IsEdit = true;
                        // Normal marks a frame whose 2D section calculations are done, and
                        // EmptyGroup marks one whose calculations are not.
                        frmNode.NodeStatus = frameProperties.Is2DDSectionCalculationsDone ? GroupTreeNodeStatus.Normal : GroupTreeNodeStatus.EmptyGroup;
                    }
                }
            }
        }


        /// <summary>
        /// Clears the group tree selection.
        /// </summary>
        /// <param name="activeGroup">The active group.</param>
        private void ClearGroupTreeSelection(int activeGroup)
        {
            //Clear College Tree 
            SelectedItems = null;
            // First throws if no top-level group has DefaultActiveGroup set.
            var grpModel = GroupTreeData.First(x => x.DefaultActiveGroup);

            // SelectedItems is replaced with a new collection rather than edited in place, so the
            // selection ends with exactly one item, the default active group.
            var selectedItems = new ObservableCollection<object>();
            selectedItems.Add(grpModel);
            SelectedItems = selectedItems;
        }

        /// <summary>
        /// Models the imported.
        /// </summary>
        /// <param name="importedModel">The imported model.</param>
        private void ModelImported(ModelImportedEventArgs importedModel)
        {
            var rootNode = (GroupTreeData.ToList());
            // Flattens the tree into every descendant from RecurseCollection, followed by the root
            // nodes, so both nested and top-level GroupModel entries are passed on.
            var inputDataList = rootNode.SelectMany(n => n.RecurseCollection()).Concat(rootNode).ToList();

            // Do not remove this code : Used to reset existing group on new FWT import
            RaiseAddGroupEvent(inputDataList.OfType<GroupModel>());
        }

        /// <summary>
        /// Groupses the imported.
        /// </summary>
        /// <param name="importedGroups">The imported groups.</param>
        private void GroupsImported(GroupsImportedEventArgs importedGroups)
        {
            // Cast throws InvalidCastException if any imported group is not a GroupNodeModel.
            RaiseAddGroupEvent(importedGroups.ImportedGroups.Cast<GroupNodeModel>());
        }

        /// <summary>
        /// Called when the project is saved.
        /// </summary>
        /// <param name="param">The parameter.</param>
        private void OnProjectSaved(int param)
        {
            // Saving the project rebuilds the tree through RefreshTreeModel.
            RefreshTreeModel();
        }
    }
}
