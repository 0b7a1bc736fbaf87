/*
 * Builds the default group tree for a finite-element model and backs the tree's screening and
 * evaluation commands. PopulateDefaultModelInformation replaces the model's tree items with a
 * fixed set of groups and folders and records open-def screening groups once per model id. It then
 * makes the new tree the view-model's list, runs update and send steps over it, and ends with one
 * socket message listing the created groups. The other methods serve open-def OK and cancel,
 * evaluate-all and single evaluation with their enable checks, replacing the column buckling
 * folder, and tab selection. Evaluation branches on whether an ancestor screening folder's name
 * contains "Fine Mesh Screening".
 */
#region Includes

using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.SelectionInterfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

#endregion Includes

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// This class is the main module for group tree services like delete,create new groups
    /// </summary>
    public partial class ModelTreeViewModel : BaseViewModel, IGroupTreeService, IGroupTreeSync
    {
        /// <summary>
        /// Populates the default model information.
        /// </summary>
        /// <param name="Model">The model.</param>
        private void PopulateDefaultModelInformation(FEDataModel Model)
        {
            // Any earlier tree items on the model are dropped, and the whole default tree is
            // rebuilt in this fresh collection.
            Model.GroupDataInfo.GroupTreeItems = new ObservableCollection<GroupNodeModel>();

            // First() throws if LstSubStructureGroups is empty. The first node keeps its SubGroups
            // when they are already set, and only gets the new collection when they are null.
            LstSubStructureGroups.First().SubGroups = LstSubStructureGroups.First().SubGroups ?? Model.GroupDataInfo.GroupTreeItems;

            // Each created group appends "|" and its ItemIDName to the fixed prefix; folders are
            // not appended. For example, on a non-bulk-carrier ship the string ends up with four
            // entries: External Shell, Water Tight Elements, Longitudinals and Default.
            var targetString = new StringBuilder("csrs_group.creategroups");

            GroupModel defExternalShellGroup = new GroupModel
            {
                Name = "External Shell",
                Permissions = new NodePermissions(true),
                NodeStatus = GroupTreeNodeStatus.Normal
            };
            targetString.AppendFormat(@"|{0}", defExternalShellGroup.ItemIDName);
            Model.GroupDataInfo.GroupTreeItems.Add(defExternalShellGroup);

            GroupModel waterTightGroup = new GroupModel
            {
                Name = "Water Tight Elements",
                Permissions = new NodePermissions(true),
                NodeStatus = GroupTreeNodeStatus.Normal
            };
            targetString.AppendFormat(@"|{0}", waterTightGroup.ItemIDName);
            Model.GroupDataInfo.GroupTreeItems.Add(waterTightGroup);

            #region Open Def Group Screening

            // The screening dictionary is keyed by model id, so only the first call for a model
            // adds an entry; later calls leave the stored list as it is.
            if (OpenDefScreeningInfo.Ins.FilteredOpenDefGroupModelInfo.All(a => a.Key != Model.ModelId.Value)) // Do not create the groups again for the current scenario
            {
                var allGroupsToCreate = new ObservableCollection<SearchGroup>();
                // A placeholder with Id -1 and a name of spaces goes first, ahead of the two real
                // groups.
                var blankGroup = new SearchGroup();
                blankGroup.Id = -1;
                blankGroup.Name = "        ";
                allGroupsToCreate.Add(blankGroup);

                var externalShellSearchGroup = new SearchGroup();
                // The Ids come from the GroupModels just built, so the screening list points at
                // the same groups that sit in the tree.
                externalShellSearchGroup.Id = defExternalShellGroup.Id;
                externalShellSearchGroup.Name = defExternalShellGroup.Name;
                allGroupsToCreate.Add(externalShellSearchGroup);

                var waterTightSearchGroup = new SearchGroup();
                waterTightSearchGroup.Id = waterTightGroup.Id;
                waterTightSearchGroup.Name = waterTightGroup.Name;
                allGroupsToCreate.Add(waterTightSearchGroup);

                OpenDefScreeningInfo.Ins.FilteredOpenDefGroupModelInfo.Add(Model.ModelId.Value, allGroupsToCreate);
            }
            #endregion Open Def Group Screening

            #region Longitudinals 

            GroupModel longitudinalGroup = new GroupModel
            {
                Name = "Longitudinals",
                Permissions = new NodePermissions(true),
                NodeStatus = GroupTreeNodeStatus.Normal
            };
            targetString.AppendFormat(@"|{0}", longitudinalGroup.ItemIDName);
            Model.GroupDataInfo.GroupTreeItems.Add(longitudinalGroup);
            #endregion

            #region INB & HSP / STP 

            // Only bulk carriers get this extra group, and its rename permission is switched off
            // after the permissive NodePermissions(true).
            if (ProjectShipType == ShipType.BulkCarrier)
            {
                GroupModel inbGroup = new GroupModel
                {
                    Name = "INB & HSP/Lower STP",
                    Permissions = new NodePermissions(true),
                    NodeStatus = GroupTreeNodeStatus.Normal
                };
                inbGroup.Permissions.CanRename = false;
                targetString.AppendFormat(@"|{0}", inbGroup.ItemIDName);
                Model.GroupDataInfo.GroupTreeItems.Add(inbGroup);
            }

            #endregion

            #region Compartments

            // Folders are added to the tree but never to targetString, so the socket message only
            // names groups.
            var folderModel = new FolderModel
            {
                Name = "Compartments",
                Permissions = new NodePermissions(true)
            };
            folderModel.Permissions.CanRename = false;
            Model.GroupDataInfo.GroupTreeItems.Add(folderModel);

            #endregion Compartments

            #region Structure Sections

            // The folderModel variable is reused; Structure Sections stays renamable, unlike
            // Compartments and 2D Frame Sections.
            folderModel = new FolderModel
            {
                Name = "Structure Sections",
                Permissions = new NodePermissions(true)
            };
            Model.GroupDataInfo.GroupTreeItems.Add(folderModel);

            #endregion Structure Sections

            #region Default Group
            // Default is the only group marked DefaultActiveGroup. It is nested inside Structure
            // Sections rather than placed at the top level, but its id still goes into the socket
            // string.
            GroupModel defaultGroup = new GroupModel
            {
                Name = "Default",
                Permissions = new NodePermissions(true),
                DefaultActiveGroup = true
            };

            // A newly built folder may have null Children, so a collection is made before the
            // Default group is added.
            folderModel.Children = folderModel.Children ?? new ObservableCollection<GroupNodeModel>();
            folderModel.Children.Add(defaultGroup);

            targetString.AppendFormat(@"|{0}", defaultGroup.ItemIDName);

            #endregion Default Group

            #region 2D Frame Sections

            // Reassigning folderModel here does not affect Structure Sections, which is already in
            // the tree together with its Default child.
            folderModel = new FolderModel
            {
                Name = "2D Frame Sections",
                Permissions = new NodePermissions(true)
            };
            folderModel.Permissions.CanRename = false;
            Model.GroupDataInfo.GroupTreeItems.Add(folderModel);

            #endregion 2D Frame Sections

            // The list is handed over only after the full tree is built, so the following steps
            // and the view see every default node.
            LstSubStructureGroups = Model.GroupDataInfo.GroupTreeItems;

            LstSubStructureGroups = Model.GroupDataInfo.GroupTreeItems;

            UpdateCoatedTankGroup(Model.GroupDataInfo.GroupTreeItems);

            UpdateLongFrameGroup(Model.GroupDataInfo.GroupTreeItems);

            SendAllGroupsToPostLoads(Model.GroupDataInfo.GroupTreeItems);

            // The message goes out last, in one call, after all local updates to the tree are
            // done.
            m_SocketComm.SendGroupDataToSocket(targetString.ToString());
        }

        /// <summary>
        /// Create Column buckling folder for bulk carrier ships and related ships
        /// </summary>
        /// <param name="grpTree"></param>
        private void CreateColumnBucklingFolder(ObservableCollection<GroupNodeModel> grpTree)
        {
            // Only top-level names are checked, so calling this again does not add a second Beam
            // Column Group.
            if (!grpTree.Any(node => node.Name == "Beam Column Group"))
            {
                var colmnBckling = new ColumnBucklingFolderModel()
                {
                    Name = "Beam Column Group",
                    Permissions = { CanRename = true }
                };
                grpTree.Add(colmnBckling);
            }

            // After the new folder is ensured, the first top-level node named exactly "Column
            // Buckling" is removed, if there is one.
            var columnBuckling = grpTree.FirstOrDefault(grp => grp.Name.Equals("Column Buckling"));
            if (columnBuckling != null)
            {
                grpTree.Remove(columnBuckling);
            }
        }

        /// <summary>
        /// Can Ok Open Def Button
        /// </summary>
        /// <param name="Obj"></param>
        /// <returns></returns>
        private bool CanOkOpenDef(object Obj)
        {
            // OK is enabled only when the folder name has non-whitespace text, a screening type is
            // selected and ShowNavigatePreventionPopup is true.
            return !string.IsNullOrEmpty(FolderName) && !string.IsNullOrWhiteSpace(FolderName)
               && SelectedScreeningType != null && ShowNavigatePreventionPopup;
        }

        /// <summary>
        /// On Ok Open Def Click
        /// </summary>
        /// <param name="Obj"></param>
        private void OnOkOpenDef(object Obj)
        {
            ScreeningFolderModel screnningModel = Obj as ScreeningFolderModel;
            // The selected screening type is renamed and retagged as a screening folder before it
            // is passed on, so the structure that gets created uses the typed name.
            SelectedScreeningType.Name = FolderName;
            SelectedScreeningType.OpenDefScreeningType = OpeningDefType.OpenDefScreeningFolder;
            // The fine-mesh service is resolved from the Unity container by its registration name
            // on each click.
            var grpServices = m_UnityContainer.Resolve<IGTFineMeshServices>("GroupTreeFMServices");
            grpServices.CreateFMStructure(screnningModel, SelectedScreeningType);
            // Resetting these flags and clearing the selection closes the add panel and keeps
            // CanOkOpenDef false until a new type is picked.
            screnningModel.AddOpenDefs = false;
            EditingName = string.Empty;
            screnningModel.IsAddNewOpen = false;
            SelectedScreeningType = null;
        }

        /// <summary>
        /// On Cancel Open Def Click
        /// </summary>
        /// <param name="Obj"></param>
        private void OnCancelOpenDef(ScreeningFolderModel Obj)
        {
            // Cancel only closes the add panel and clears the selection; no structure is created.
            Obj.IsAddNewOpen = false;
            SelectedScreeningType = null;
        }

        /// <summary>
        /// On Evaluate All OpenDef Clcik
        /// </summary>
        /// <param name="Obj"></param>
        private void OnEvaluateAll(ScreeningFolderModel Obj)
        {
            try
            {
                // A parent named as fine mesh screening runs evaluation through the folder's own
                // mediator. Any other parent goes to bulk open-def evaluation over the subgroups.
                if (((ScreeningFolderModel)Obj.Parent).Name.Contains("Fine Mesh Screening"))
                {
                    Obj.BusinessObjectMediator.ExecuteOperation(GroupTreeCommand.RunEvaluation);
                }
                else
                {
                    BulkEvaluateOpenDefSubgrpsScreening(Obj);
                }
            }
            catch (Exception)
            {
                // Any exception here is caught and reported with the not-enough-memory message,
                // and nothing is rethrown.
                m_dialogService.ShowMessage(StringTable.CSRSFEA, Csrs.Resources.Views_Strings.FEModel_Message_NotEnoughMemory, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Can Evaluate All OpenDef check
        /// </summary>
        /// <param name="fineMeshObj"></param>
        /// <returns></returns>
        private bool CanEvaluateAll(ScreeningFolderModel fineMeshObj)
        {
            // Returns false when SubGroups is null or empty. Otherwise it returns true as soon as
            // one subgroup's mediator allows evaluation.
            return fineMeshObj.SubGroups?.Any(n => n.BusinessObjectMediator.CanExecuteOperation(GroupTreeCommand.RunEvaluation)) ?? false;
        }

        /// <summary>
        /// On Evaluate Screening Click
        /// </summary>
        /// <param name="SubStructure"></param>
        private void OnEvaluateScreening(GroupNodeModel SubStructure)
        {
            try
            {
                // The grandparent is checked here because a single screening node sits one level
                // below the folder that OnEvaluateAll inspects.
                if (((ScreeningFolderModel)SubStructure.Parent.Parent).Name.Contains("Fine Mesh Screening"))
                {
                    SubStructure.BusinessObjectMediator.ExecuteOperation(GroupTreeCommand.RunEvaluation);
                }
                else
                {
                    EvaluateOpenDefSubgrpsScreening(SubStructure);
                }
            }
            catch (Exception)
            {
                m_dialogService.ShowMessage(StringTable.CSRSFEA, Csrs.Resources.Views_Strings.FEModel_Message_NotEnoughMemory, MessageBoxButton.OK, MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Can Eva;uate check
        /// </summary>
        /// <param name="Obj"></param>
        /// <returns></returns>
        private bool CanEvaluateScreening(GroupNodeModel Obj)
        {
            // The enabled state depends entirely on the node's mediator.
            return Obj.BusinessObjectMediator.CanExecuteOperation(GroupTreeCommand.RunEvaluation);
        }

        /// <summary>
        /// Sets the Active Tab index
        /// </summary>
        /// <param name="activeTabIndex"></param>
        private void SetActiveTab(int activeTabIndex)
        {
            // The index is only stored here; any view update depends on the ActiveTabIndex setter.
            ActiveTabIndex = activeTabIndex;
        }
    }
}
