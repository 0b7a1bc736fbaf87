/*
 * Finds the activated FE data model under the container's "Root" object and maintains its group
 * tree. It rebuilds the "Compartments" folder's children from compartment or tank data, produces
 * unused "NewFolder"/"NewGroup" names, deletes folders and groups, and checks for name clashes.
 * Group deletions made while rebuilding the tree are sent to the Stage 2 service as pipe-separated
 * command strings through ISocketServices. Several methods call GetActivatedFEModel again on each
 * use, so each call resolves the root and collects the models afresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.DataModelEntities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.DataModel.Entities;
using System.Data.Entity;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Unity;
using Csrs.Common.CommonEntities;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// Model Manager
    /// </summary>
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Get activated FE model.
        /// </summary>
        /// <returns>FE Model</returns>
        public static Csrs.DataModel.Entities.FEDataModel GetActivatedFEModel()
        {
            var root = Container.Resolve<Csrs.DataModel.Entities.Root>("Root");
            var feModels = new List<Csrs.DataModel.Entities.FEDataModel>();
            // GetAllFEDataModels fills the list starting from root.FEModel, so if more than one
            // model is activated, the one it adds first is returned.
            GetAllFEDataModels(root.FEModel, feModels);
            // Returns the first activated model, or null when there is none.
            return feModels.FirstOrDefault(fe => fe.IsActivated.Value);
        }

        /// <summary>
        /// Get all Model information from FE models
        /// </summary>
        /// <returns></returns>
        public static ObservableCollection<Csrs.DataModel.Entities.FEDataModel> GetAllModels()
        {
            var root = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Csrs.DataModel.Entities.Root>("Root");
            var feModels = new List<Csrs.DataModel.Entities.FEDataModel>();
            GetAllFEDataModels(root.FEModel, feModels);
            // The result is a new collection built from the list, so adding or removing items in
            // it does not change the list the models came from.
            return new ObservableCollection<Csrs.DataModel.Entities.FEDataModel>(feModels);
        }

         /// <summary>
        /// Put in active FEM information in tree and update the model
        /// </summary>
        public static void PutInActiveDataInTree()
        {
            var stage2Service = Container.Resolve<ISocketServices>();
            // Requires an activated model, a top-level item whose DisplayText is exactly
            // "Compartments", and that item being a FolderModel; otherwise the following
            // dereferences throw.
            Csrs.DataModel.Entities.FEDataModel feModel = GetActivatedFEModel();
            ObservableCollection<GroupNodeModel> groupTreeData = feModel.GroupDataInfo.GroupTreeItems;
            GroupNodeModel compFolder = groupTreeData.Where(item => item.DisplayText == "Compartments").FirstOrDefault();
            FolderModel folderModel = compFolder as FolderModel;
            // Makes Children non-null so that the Count, Where, Remove and Clear calls below can
            // run on a folder that has never had children.
            folderModel.Children = folderModel.Children ?? new ObservableCollection<GroupNodeModel>();
            List<CompartmentInformation> finalGridData = new List<CompartmentInformation>();
            // Non-Fine models take the compartment records whose IDs are in the model's
            // CompartmentIds; Fine models take one record per tank definition belonging to this
            // model, looked up by the tank's CompId.
            if (GetActivatedFEModel().FEModelType.Value != Csrs.Common.CommonEntities.Enumeration.ModelType.Fine)
            {
                finalGridData = GetCompartmentInformationModel().CompInfoColl.Where(comp =>
                  GetActivatedFEModel().CompartmentIds.Contains(comp.CompartmentID.Value)).ToList();
            }
            else
            {
                var groupTanks = from tank in TankDetectionModel.Instance.TankDefinitions where tank.ModelId == GetActivatedFEModel().ModelId.Value
                                 select tank;
                foreach (TankDefinition grTank in groupTanks)
                {
                    finalGridData.Add(GetLongMemberInformation(grTank.CompId));
                }
            }

            // Collects the folder's new children; at the end they replace the whole Children
            // collection.
            List<GroupModel> finalGroupNodes = new List<GroupModel>();

            // On a non-Fine model with an empty folder, an "ExternalShell" group with ID 1 is
            // created; when the folder already has children, the existing child with ID 1 is
            // reused instead, and First throws if no such child exists.
            if (folderModel.Children.Count == 0 && GetActivatedFEModel().FEModelType.Value != Csrs.Common.CommonEntities.Enumeration.ModelType.Fine)
            {

                GroupModel externalShellGroup = new GroupModel();
                externalShellGroup.DisplayText = "ExternalShell";
                externalShellGroup.ID = 1;

                finalGroupNodes.Add(externalShellGroup);
            }
            else
            {
                if (GetActivatedFEModel().FEModelType.Value != Csrs.Common.CommonEntities.Enumeration.ModelType.Fine)
                {
                    finalGroupNodes.Add(folderModel.Children.First(c => c.ID.Equals(1)) as GroupModel);
                }

                // Selects children with IDs from 1001 to 9999, plus non-folder children with IDs
                // above 80000 (for example a group with ID 85000). ToList is needed because these
                // children are removed from the same collection inside the loop.
                var removableFolders = folderModel.Children.Where(groups => (groups.ID > 1000 && groups.ID < 10000) || (!(groups is FolderModel) && groups.ID > 80000)).ToList();
                foreach (var rf in removableFolders)
                {
                    folderModel.Children.Remove(rf);
                    // Each removed child produces a command such as "csrs_group.delete|Name|".
                    // Other children that are not re-added are dropped later by Clear, and no
                    // command is sent for them.
                    var messege = new StringBuilder("csrs_group.delete");
                    messege.AppendFormat("|{0}|", rf.DisplayText);
                    stage2Service.SendCommand(messege.ToString());
                }
            }
            // Compartments go in first, then tanks, then cross trees, so the children end up
            // ordered by type and, within a type, in finalGridData order; records of any other
            // type get no node.
            finalGridData.Where(a => a.CompartmentTankType.Value == Csrs.Common.CommonEntities.Enumeration.CompartmentTankType.Compartment).ToList().ForEach(comp => CreateUpdateCompGroupNode(folderModel, comp, finalGroupNodes));
            finalGridData.Where(a => a.CompartmentTankType.Value == Csrs.Common.CommonEntities.Enumeration.CompartmentTankType.Tank).ToList().ForEach(comp => CreateUpdateCompGroupNode(folderModel, comp, finalGroupNodes));
            finalGridData.Where(a => a.CompartmentTankType.Value == Csrs.Common.CommonEntities.Enumeration.CompartmentTankType.CrossTrees).ToList().ForEach(comp => CreateUpdateCompGroupNode(folderModel, comp, finalGroupNodes));
            // Children becomes exactly ExternalShell (non-Fine models only) followed by the nodes
            // built above.
            folderModel.Children.Clear();
            folderModel.Children.AddRange(finalGroupNodes);
        }

        private static void CreateUpdateCompGroupNode(FolderModel compFolder, Csrs.DataModel.Entities.CompartmentInformation comp, List<GroupModel> finalGroupNodes)
        {
            var stage2Service = Container.Resolve<ISocketServices>();
            // Finds an existing child whose DisplayText equals the compartment name, using a
            // case-sensitive comparison; an existing node keeps its old ID.
            var node = compFolder.Children.FirstOrDefault(c => c.DisplayText.Equals(comp.CompartmentName.Value)) as GroupModel;
            if (node != null)
            {
                // Clears any pending status on the reused node.
                node.NodeStatus = GroupTreeNodeStatus.None;
                if (!(comp.CompartmentName.Value.Equals(node.DisplayText)))
                {
                    var oldName = node.DisplayText;
                    node.DisplayText = comp.CompartmentName.Value;
                    var newName = node.DisplayText;
                    var messege = new StringBuilder("csrs_group.rename");
                    messege.AppendFormat("|{0}|{1}", oldName, newName);
                    stage2Service.SendCommand(messege.ToString());
                }
            }
            else
            {
                // A new node uses the compartment name as its text and the compartment ID as its
                // group ID.
                node = new GroupModel();
                node.DisplayText = comp.CompartmentName.Value;
                // The compartment id becomes the group id.
                node.ID = comp.CompartmentID.Value;
            }
            // The node is added whether it was reused or created, so two records with the same
            // name add the same node twice.
            finalGroupNodes.Add(node);
        }

        /// <summary>
        /// New folder id.
        /// </summary>
        /// <returns>Id of folder</returns>
        public static int GetNewFolderId()
        {
            return 0;
        }

        /// <summary>
        /// New group id.
        /// </summary>
        /// <returns>Id of group</returns>
        public static int GetNewGroupId()
        {
            return 0;
        }

        /// <summary>
        /// New folder name
        /// </summary>
        /// <returns>Returns a new folder name</returns>
        public static string GetNewFolderName()
        {
            var activeFEM = GetActivatedFEModel();
            var sequence = 0;
            string checkName;
            // Tries "NewFolder", then "NewFolder1", "NewFolder2" and so on. For example, if
            // NewFolder and NewFolder1 already exist anywhere under the top-level items, the
            // result is "NewFolder2". The loop stops at the first free name and has no upper
            // bound.
            while (true)
            {
                checkName = "NewFolder";
                if (sequence > 0)
                    checkName += sequence.ToString();
                if (!activeFEM.GroupDataInfo.GroupTreeItems.Any(node => node.CheckNameExistsInTreeNode(checkName)))
                    break;
                sequence++;
            }

            return checkName;
        }

        /// <summary>
        /// New group name with root tree node validation
        /// </summary>
        /// <param name="rootNode"></param>
        /// <param name="checkName"></param>
        /// <returns></returns>
        public static string GetNewGroupName(GroupNodeModel rootNode, string checkName = "NewGroup")
        {
            // groupName keeps the base text because checkName is overwritten with base plus
            // number. With "Deck", the candidates are Deck, Deck1, Deck2 and so on, checked only
            // within rootNode.
            var groupName = checkName;
            var sequence = 0;
            while (true)
            {
                if (sequence > 0)
                    checkName = groupName + sequence.ToString();
                if (!rootNode.CheckNameExistsInTreeNode(checkName))
                    break;
                sequence++;
            }
            return checkName;
        }

        /// <summary>
        /// New folder name with root tree node validation
        /// </summary>
        /// <param name="rootNode"></param>
        /// <returns></returns>
        public static string GetNewFolderName(GroupNodeModel rootNode)
        {
            var sequence = 0;
            string checkName;
            while (true)
            {
                // Follows the same numbering as the parameterless overload, but checks only the
                // given node instead of every top-level item of the activated model.
                checkName = "NewFolder";
                if (sequence > 0)
                    checkName = "NewFolder" + sequence.ToString();
                if (!rootNode.CheckNameExistsInTreeNode(checkName))
                    break;
                sequence++;
            }
            return checkName;
        }

        /// <summary>
        /// Delete folder
        /// </summary>
        public static bool DeleteFolder(FolderModel folder)
        {
            var fEDataModel = GetActivatedFEModel();
            // Returns false if no model is activated.
            if (fEDataModel == null)
                return false;
            // A folder at the top level is removed directly and Remove's result is returned; a
            // nested folder is looked up through DeleteFolderFromFolders.
            if (fEDataModel.GroupDataInfo.GroupTreeItems.Any(item => item == folder))
                return fEDataModel.GroupDataInfo.GroupTreeItems.Remove(folder);
            else
#pragma warning disable CS0618 // Type or member is obsolete
                return DeleteFolderFromFolders(fEDataModel.GroupDataInfo.GroupTreeItems, folder);
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>
        /// Delete group
        /// </summary>
        /// <param name="group">GroupModel instance</param>
        /// <returns>status as a boolean</returns>
        public static bool DeleteGroup(GroupModel group)
        {
            var fEDataModel = GetActivatedFEModel();
            // Returns false if no model is activated.
            if (fEDataModel == null)
                return false;
            // Contains and Remove work on the top-level collection only; groups inside folders are
            // handled by DeleteGroupFromFolders.
            if (fEDataModel
                .GroupDataInfo.GroupTreeItems.Contains(group))
                return fEDataModel
                  .GroupDataInfo.GroupTreeItems.Remove(group);
            else
#pragma warning disable CS0618 // Type or member is obsolete
                return DeleteGroupFromFolders(fEDataModel.GroupDataInfo.GroupTreeItems, group);
#pragma warning restore CS0618 // Type or member is obsolete
        }

        /// <summary>
        /// Check given folder name is present in folders
        /// </summary>
        /// <param name="folderName">folderName</param>
        /// <param name="groupTreeData">Group tree data</param>
        /// <returns>true / false</returns>
        public static bool CheckNewFolderNameExists(string folderName, ObservableCollection<GroupNodeModel> groupTreeData)
        {
            // Only top-level FolderModel items are considered, and the query is enumerated again
            // by Any and then by foreach. Top-level groups are never compared.
            var folders = groupTreeData.Where(x => x is FolderModel);
            // First checks top-level folder names for an exact, case-sensitive match, then lets
            // each folder search its own subtree.
            if (folders.Any(MatchesFolderName))
            {
                return true;
            }
            foreach (var folderNode in folders)
            {
                if (folderNode.CheckNameExistsInTreeNode(folderName))
                {
                    return true;
                }
            }
            return false;

            #region Local Methods 

            // Captures folderName from the enclosing method.
            bool MatchesFolderName(GroupNodeModel x)
            {
                return x.DisplayText.Equals(folderName);
            }

            #endregion
        }

        /// <summary>
        /// Check given group name is present in folders
        /// </summary>
        /// <param name="groupName">GroupName</param>
        /// <param name="folder">Folder</param>
        /// <returns></returns>
        public static bool CheckNewGroupNameExists(string groupName, FolderModel folder)
        {
            // Checks only the folder's direct children, so a name used deeper in the subtree does
            // not count; Children must be non-null.
            return folder.Children.Any(MatchesGroupNameIgnoreCase);

            #region Local Methods 

            // Ignores case, so "Deck" matches "DECK"; this differs from the case-sensitive
            // comparison in the folder check.
            bool MatchesGroupNameIgnoreCase(GroupNodeModel x)
            {
                return x.DisplayText.Equals(groupName, StringComparison.OrdinalIgnoreCase);
            }

            #endregion
        }
    }
}
