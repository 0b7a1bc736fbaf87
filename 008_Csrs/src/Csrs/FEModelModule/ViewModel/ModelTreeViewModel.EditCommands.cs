/*
 * Handles the group tree's edit and context commands: inline renaming of groups, folders and FE
 * models, modifier-key multi-selection, section creation and opening the import dialogs.
 * nameBeforeEdit is the state the edit handlers share. The model entering-edit handler records it,
 * and the exit handlers compare the new value against it and restore it when they reject a name.
 * An accepted group rename updates the node, then any matching search group and tank definitions,
 * and finally either calls the business-object mediator or sends a "csrs_group.rename" socket
 * command. Most CanExecute handlers require CurrentModel to be loaded and in the Open state.
 */
using Infragistics.Controls.Menus;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.EventAggregator;
using Csrs.Common.HelperUtil;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.FEModelModule.Views;
using Csrs.LoadsModule.Views;
using Csrs.Stage2.Common.SelectionInterfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Controls.Editors;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelModule;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using static Csrs.DataModelEntities.Model.Stage2Model.SolutionModel.SolutionModel;

namespace Csrs.FEModelModule.ViewModel
{
    public partial class ModelTreeViewModel : BaseViewModel, IGroupTreeService, IGroupTreeSync
    {
        /// <summary>
        /// Validates a finished inline edit on a group or folder node. A rejected name cancels the
        /// edit, puts nameBeforeEdit back, refocuses the editor and selects its text so the user
        /// can retype at once.
        /// </summary>
        private void ExitingEditModeCommand_Execute(object param)
        {
            if (param == null)
            {
                return;
            }
            TreeExitEditingEventArgs args = param as Infragistics.Controls.Menus.TreeExitEditingEventArgs;
            string newValue= (string)args.NewValue;

            GroupModel Group = ((CancellableNodeEventArgs)args).Node.Data as GroupModel;

            if (string.IsNullOrEmpty(newValue) || string.IsNullOrWhiteSpace(newValue)) //do not check for nameBeforeEdit as it will disable additional saves
            {
                ((Infragistics.CancellableEventArgs)args).Cancel = true;
                args.Editor.Focus();
                MessageBox.Show(CsrsFrameworkHelper.GetExceptionErrorMessage("GMT0012"));
                // Both the tree text and the node's DisplayText are reset to nameBeforeEdit so
                // view and model agree after the cancel.
                this.SetTreeNodeText(this.nameBeforeEdit);
                Group.DisplayText = (this.nameBeforeEdit);
                if (args.Editor is TextBoxBase)
                {
                    ((TextBoxBase)args.Editor).SelectAll();
                }

                return;
            }

            // An unchanged name needs no duplicate check and sends no command, so the handler
            // exits here.
            if (nameBeforeEdit.Equals(args.NewValue.ToString())) return;

            // Holds the rename verb; the '|'-separated arguments are appended only when the group
            // has no mediator.
            StringBuilder s4SARGs = new StringBuilder("csrs_group.rename");
            if (Group != null)
            {

                GroupModel group = Group;

                // Excludes the renamed node itself, so its own name never counts as a clash;
                // GroupName is compared with ordinal, case-sensitive string equality.
                Func<GroupNodeModel, bool> hasNewName = node => node != group && node.GroupName == args.NewValue.ToString();
                // The root-level check applies only when the group is a direct child of the first
                // RawDataList entry; nested groups are checked through their immediate parent
                // folder below.
                bool existsAtRoot = this.RawDataList.First().Children.Contains(group)
                    && this.RawDataList.First().Children.Any(hasNewName);

                // Child selector passed to FindImmediateParent. Only FolderModel nodes yield
                // children, and a folder with null Children yields an empty sequence, so the
                // search never sees null.
                Func<GroupNodeModel, IEnumerable<GroupNodeModel>> getChildNodes = node =>
                {
                    FolderModel childFolder = node as FolderModel;
                    if (childFolder == null)
                    {
                        return Enumerable.Empty<GroupNodeModel>();
                    }
                    IEnumerable<GroupNodeModel> childNodes = childFolder.Children;
                    return childNodes ?? Enumerable.Empty<GroupNodeModel>();
                };
                // The as cast gives null when the parent found is not a FolderModel, and
                // existsInParentFolder then reports false.
                FolderModel parfolder = FindImmediateParent(this.RawDataList.FirstOrDefault().Children, group, getChildNodes) as FolderModel;
                Func<bool> existsInParentFolder = () => parfolder != null && parfolder.Children != null && parfolder.Children.Any(hasNewName);

                if (existsAtRoot || existsInParentFolder())
                {
                    MessageBox.Show(string.Format(CsrsFrameworkHelper.GetExceptionErrorMessage("GMT0013"), args.NewValue.ToString()));
                    GroupModel group1 = Group;
                    this.SetTreeNodeText(nameBeforeEdit);
                    group1.DisplayText = (this.nameBeforeEdit);
                    ((Infragistics.CancellableEventArgs)args).Cancel = true;
                    args.Editor.Focus();
                    if (args.Editor is TextBoxBase)
                    {
                        ((TextBoxBase)args.Editor).SelectAll();

                    }
                    return;
                }
                else
                {
                    // The new name is applied first; the search-group match below still uses
                    // nameBeforeEdit and the group Id, so it finds the entry under its old name.
                    group.DisplayText = (args.NewValue.ToString());
                    ObservableCollection<SearchGroup> groups = TankDetectionModel.Instance.SearchGroups[CurrentModel.ModelId.Value];
                    // For example, renaming group Id 7 from "A" to "B" renames the search group
                    // ("A", 7) from group.Name. It also sets SearchGroup.Name to "B" on every tank
                    // definition of the current model whose SearchGroupId is 7.
                    if(groups.Any(x => x.Name.Equals(this.nameBeforeEdit) && x.Id.Equals(group.Id)))
                    {
                        groups.Single(x => x.Name.Equals(this.nameBeforeEdit) && x.Id.Equals(group.Id)).Name = group.Name;
                        TankDetectionModel.Instance.TankDefinitions.Where(x => x.ModelId == CurrentModel.ModelId.Value)
                            .ToList().Where(x => x.SearchGroupId.Equals(group.Id)).ToList().ForEach(a => { a.SearchGroup.Name = (args.NewValue.ToString()); });
                    }    
                    
                    // With a mediator attached, the mediator performs the rename and the socket
                    // command below is skipped.
                    if (group.BusinessObjectMediator != null)
                    {
                        group.BusinessObjectMediator.ExecuteOperation(GroupTreeCommand.RenameNode);
                        return;
                    }

                    //Send command
                    s4SARGs.AppendFormat("|{0}|{1}", group.ID.ToString("0000") + "-" + nameBeforeEdit, group.ItemIDName);
                    m_SocketComm.SendCommand(s4SARGs.ToString());
                }

            }
            else
            {
                // A node that is not a GroupModel is tried as a folder. The folder duplicate check
                // compares DisplayText against root-level folders only.
                FolderModel folder = ((Infragistics.Controls.Menus.CancellableNodeEventArgs)args).Node.Data as FolderModel;
                if (folder != null)
                {
                    //if folder name already exists
                    if (this.RawDataList.First().Children.OfType<FolderModel>().Any(f => f.DisplayText == args.NewValue.ToString()))
                    {
                        MessageBox.Show(string.Format(CsrsFrameworkHelper.GetExceptionErrorMessage("GMT0014"), args.NewValue.ToString()));
                        this.SetTreeNodeText(nameBeforeEdit);
                        folder.DisplayText = (this.nameBeforeEdit);
                        ((Infragistics.CancellableEventArgs)args).Cancel = true;
                        args.Editor.Focus();
                        if (args.Editor is TextBoxBase)
                        {
                            ((TextBoxBase)args.Editor).SelectAll();

                        }
                    }
                    else //rename 
                    {
                        // A folder rename changes only DisplayText; no command is sent and no
                        // mediator is involved.
                        folder.DisplayText = (args.NewValue.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Always enabled; all validation happens in the execute handler.
        /// </summary>
        private bool ExitingEditModeCommand_CanExecute(object param)
        {
            return true;
        }


        /// <summary>
        /// Records the model's current name when editing starts on an FE model node and shows it in
        /// the tree editor; other node types leave nameBeforeEdit unchanged.
        /// </summary>
        private void ModelEnteringEditModeCommand_Execute(object param)
        {
            if (param == null) return;
            BeginEditingNodeEventArgs args = param as BeginEditingNodeEventArgs;
            FEDataModel femodel = ((CancellableNodeEventArgs)args).Node.Data as FEDataModel;

            if (femodel != null)
            {
                this.SetTreeNodeText(femodel.ModelName);
                this.nameBeforeEdit = femodel.ModelName;
            }
        }

        private bool ModelEnteringEditModeCommand_CanExecute(object param)
        {
            return true;
        }

        private void ModelExitingEditModeCommand_Execute(object param)
        {
            if (param == null) return;
            TreeExitEditingEventArgs args = param as TreeExitEditingEventArgs;
            // A cancelled edit or an unchanged name ends here without a duplicate check.
            if (args.EditingCanceled || nameBeforeEdit.Equals(args.NewValue.ToString())) return;
            FEDataModel feModelToRename = ((CancellableNodeEventArgs)args).Node.Data as FEDataModel;
            // The duplicate test receives the model being renamed along with the candidate name.
            bool result = IsFEModelNameExists(args.NewValue.ToString(), feModelToRename);
            if (result)
            {
                MessageBox.Show(CsrsFrameworkHelper.GetExceptionErrorMessage("GMT0015"), "Cannot process Rename model", MessageBoxButton.OK, MessageBoxImage.Hand);
                args.Cancel = true;
                this.SetTreeNodeText(nameBeforeEdit);
                if (args.Editor is TextBoxBase)
                {
                    ((TextBoxBase)args.Editor).SelectAll();
                }
                args.Editor.Focus();
                return;
            }
            // Only a unique new name reaches the rename, and the tree is rebuilt afterwards so
            // every node reflects it.
            ModelManager.RenameFeModel(feModelToRename, args.NewValue.ToString());
            RefreshTreeModel();
        }

        /// <summary>
        /// Builds a Yes/No confirmation listing what a rename touches. PrepareRenameModel, called
        /// with the model's current name, fills both dictionaries; their keys are file paths. The
        /// text lists the data folder and the mapping file names, then the import-history folder
        /// and its file names when there are any. Returns true only when the user chooses Yes.
        /// </summary>
        private bool ConfirmModelRename(FEDataModel femodel)
        {
            Dictionary<string, string> mappingFiles = new Dictionary<string, string>();
            Dictionary<string, string> importHistoryMappingFiles = new Dictionary<string, string>();

            ModelManager.PrepareRenameModel(femodel, femodel.ModelName.Value, mappingFiles, importHistoryMappingFiles);

            var dataFolder = femodel.GetDataModelFolder();

            StringBuilder renameAction = new StringBuilder();
            renameAction.AppendLine("Renaming a model would result in renaming following folders and files -");

            renameAction.AppendFormat(" - {0}", dataFolder);

            renameAction.AppendLine();
            renameAction.AppendLine();

            foreach (var file in mappingFiles.Keys)
            {
                renameAction.AppendFormat("     - {0}", Path.GetFileName(file));
                renameAction.AppendLine();
            }

            //Import History files
            if (importHistoryMappingFiles.Keys.Any())
            {
                renameAction.AppendLine();
                // Only the directory of the first import-history key is printed; the entries below
                // show bare file names.
                renameAction.AppendFormat(" - {0}", Path.GetDirectoryName(importHistoryMappingFiles.Keys.First()));
                renameAction.AppendLine();
                renameAction.AppendLine();

                foreach (var file in importHistoryMappingFiles.Keys)
                {
                    renameAction.AppendFormat("     - {0}", Path.GetFileName(file));
                    renameAction.AppendLine();
                }
            }

            renameAction.AppendLine();
            renameAction.Append("Do you wish you continue?");

            return CsrsFrameworkHelper.ResolveContainerObject<IDialogService>()
                .Show(StringTable.CSRSFEA, renameAction.ToString(), MessageBoxButton.YesNo) == MessageBoxResult.Yes;

        }

        private bool ModelExitingEditModeCommand_CanExecute(object param)
        {
            return true;
        }

        /// <summary>
        /// A Shift or Ctrl press sets isMultiSelection; any other key leaves it as it was.
        /// </summary>
        private void MultiSelectKeyDownCommand_Execute(object param)
        {
            var keyArg = param as KeyEventArgs;
            if (keyArg.Key == Key.LeftShift || keyArg.Key == Key.RightShift || keyArg.Key == Key.LeftCtrl || keyArg.Key == Key.RightCtrl)
                isMultiSelection = true;
        }

        private bool MultiSelectKeyDownCommand_CanExecute(object param)
        {
            return true;
        }


        /// <summary>
        /// The first key release after a modifier press clears the flag and syncs the group tree
        /// selection once. Any key release does this, not only the modifier's.
        /// </summary>
        private void MultiSelectKeyUpCommand_Execute(object param)
        {
            if (!isMultiSelection)
                return;
            isMultiSelection = false;
            this.SyncGroupTreeSelection();
        }

        private bool MultiSelectKeyUpCommand_CanExecute(object param)
        {
            return true;
        }


        /// <summary>
        /// Resolves the named ImportGroupsView from the container and configures its view model for
        /// group import. It selects the target node and sets GroupType to Root or General depending
        /// on the node, then shows the dialog modally.
        /// </summary>
        private void ImportGroupsCommand_Execute(GroupNodeModel group)
        {
            var importGroupsView = m_UnityContainer.Resolve<ImportGroupsView>("ImportGroupsView");
            var vm = importGroupsView.DataContext as ImportGroupsViewModel;
            vm.CurrentGroup = group;
            vm.Context = ImportContext.ImportGroups;
            vm.Header = "Import Groups";

            this.SetSelectedNode(group);
            if (group.IsRootNode)
                vm.GroupType = GroupType.Root;
            else
                vm.GroupType = GroupType.General;

            importGroupsView.ShowDialog();


        }

        private bool ImportGroupsCommand_CanExecute(GroupNodeModel group)
        {
            // Import is offered only while a model is loaded and open.
            return CurrentModel != null && CurrentModel.ModelState.Value == FEDataModelState.Open;
        }

        private bool RenameCommand_CanExecute(GroupNodeModel node)
        {
            // The root node can never be renamed.
            return !node.IsRootNode;
        }

        private void RenameCommand_Execute(GroupNodeModel node)
        {
            // Raises TriggerGroupRename with the node as sender; when no handler is subscribed,
            // nothing happens.
            this.TriggerGroupRename?.Invoke(node, EventArgs.Empty);
        }

        private void RenameModelCommand_Execute(FEDataModel femodelToRename)
        {
            // Shows the duplicate-name message when IsFEModelNameExists reports true; no rename is
            // performed in this handler.
            if (IsFEModelNameExists(femodelToRename))
            {
                MessageBox.Show(CsrsFrameworkHelper.GetExceptionErrorMessage("GMT0016"), "Cannot process Rename model", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
        }

        private bool RenameModelCommand_CanExecute(FEDataModel femodelToRename)
        {
            return true;
        }


        private bool CreateSectionCommand_CanExecute(FolderModel folder)
        {
            return CurrentModel != null && CurrentModel.ModelState.Value == FEDataModelState.Open;
        }

        /// <summary>
        /// Creates a group whose name comes from FindCompatibleName applied to "Section" across the
        /// whole tree, making sure the folder has a Children collection. It sends the creation
        /// command before adding the section to the folder, then publishes CreateSectionEvent with
        /// 1.
        /// </summary>
        private void CreateSectionCommand_Execute(FolderModel folder)
        {
            var section = CreateGroup();
            section.DisplayText = ("Section");
            section.DisplayText = (FindCompatibleName(RawDataList.First(), "Section"));
            folder.Children = folder.Children ?? new ObservableCollection<GroupNodeModel>();
            StringBuilder s4SARGs = new StringBuilder("csrs_group.creategroups_sections");
            // Wraps the ID in pipes; for example, ItemIDName X gives
            // "csrs_group.creategroups_sections|X|".
            s4SARGs.AppendFormat("|{0}|", section.ItemIDName);
            m_SocketComm.SendCommand(s4SARGs.ToString());
            folder.Children.Add(section);
            ((CompositePresentationEvent<int>)m_eventAggregator.GetEvent<CreateSectionEvent>()).Publish(1);
        }

        /// <summary>
        /// Uses the same dialog in the ImportElements context; unlike group import, GroupType is
        /// not set here.
        /// </summary>
        private void ImportElementsCommand_Execute(GroupModel group)
        {

            ImportGroupsView obgImportview = m_UnityContainer.Resolve<ImportGroupsView>("ImportGroupsView");
            (obgImportview.DataContext as ImportGroupsViewModel).CurrentGroup = group;
            (obgImportview.DataContext as ImportGroupsViewModel).Context = ImportContext.ImportElements;
            (obgImportview.DataContext as ImportGroupsViewModel).Header = "Import Group";
            this.SetSelectedNode(group);

            obgImportview.ShowDialog();
        }

        private bool ImportElementsCommand_CanExecute(GroupModel arg)
        {
            return CurrentModel != null && CurrentModel.ModelState.Value == FEDataModelState.Open;
        }

        /// <summary>
        /// Imports into a folder in the ImportSections context, with GroupType fixed to
        /// StructureSection.
        /// </summary>
        private void ImportSectionsCommand_Execute(FolderModel group)
        {

            ImportGroupsView obgImportview = m_UnityContainer.Resolve<ImportGroupsView>("ImportGroupsView");
            (obgImportview.DataContext as ImportGroupsViewModel).CurrentGroup = group;
            (obgImportview.DataContext as ImportGroupsViewModel).Context = ImportContext.ImportSections;
            (obgImportview.DataContext as ImportGroupsViewModel).Header = "Import Sections";
            this.SetSelectedNode(group);
            (obgImportview.DataContext as ImportGroupsViewModel).GroupType = GroupType.StructureSection;
            obgImportview.ShowDialog();
        }

        private bool ImportSectionsCommand_CanExecute(FolderModel arg)
        {
            return CurrentModel != null && CurrentModel.ModelState.Value == FEDataModelState.Open;
        }

        /// <summary>
        /// Uses the same open-model condition as the import commands.
        /// </summary>
        private bool CreateDefaultSectionsCommand_CanExecute(FolderModel arg)
        {
            return CurrentModel != null && CurrentModel.ModelState.Value == FEDataModelState.Open;
        }
    }
}
