/*
 * Deletes the folders and groups selected in the model tree, after asking the user to confirm.
 * DeleteCommand_Execute sorts the current SelectedItems into deletable and system-defined items
 * and shows one of four dialogs. Once the user confirms, it passes each item type to its own
 * delete routine. Plain groups have their search group removed and a delete command sent over the
 * socket connection. The tree selection is cleared only after a confirmed delete.
 */
#region NameSpace

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.EventAggregator;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Csrs.Stage2.Common.SelectionInterfaces;
using Point = System.Windows.Point;
using EntityCommon = Csrs.DataModelEntities;

#endregion


namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// This ViewModel handles Treeview's interactions of View(s) for Liner & CSR FEA 
    /// </summary>
    public partial class ModelTreeViewModel : BaseViewModel, IGroupTreeService, IGroupTreeSync
    {
        #region Delete

        /// <summary>
        /// Command handler. The param only guards against null; the items deleted come from
        /// SelectedItems.
        /// </summary>
        private void DeleteCommand_Execute(GroupNodeModel param)
        {
            if (param == null)
            {
                return;
            }

            var folders = this.SelectedItems.OfType<FolderModel>().ToList();
            var groups = this.SelectedItems.OfType<GroupModel>().ToList();
            // Holds children of non-system-defined folders only. It is evaluated lazily, so the
            // Contains check below re-enumerates the folder children for each group.
            var allChidlren = folders.Where(f => !f.IsSystemDefined.Value).SelectMany(fold => fold.Children);
            // Drops groups that will go with their selected parent folder. Example: selecting
            // folder F (children G1, G2) plus G1 and G3 leaves groups = [G3], so deleteItems
            // becomes [F, G3].
            groups.RemoveAll(g => allChidlren.Contains(g));

            List<GroupNodeModel> deleteItems = new List<GroupNodeModel>();
            // Folders come first, then groups; only items with IsSystemDefined false are kept.
            deleteItems.AddRange(from g in folders where !g.IsSystemDefined.Value select g);
            deleteItems.AddRange(from g in groups where !g.IsSystemDefined.Value select g);

            List<GroupNodeModel> notDelteableGroups = new List<GroupNodeModel>();
            // Only system-defined groups are listed as not deletable; system-defined folders do
            // not appear in any message.
            notDelteableGroups.AddRange(from g in groups where g.IsSystemDefined.Value select g);

            // Both headers are looked up by message code, so their wording is not in this code.
            string CSR_HEADER = CsrsFrameworkHelper.GetExceptionErrorMessage("GMT0010");
            string LR_HEADER = CsrsFrameworkHelper.GetExceptionErrorMessage("GMT0011");

            // Builds the header, a line break, a line of "    - " followed by the item names
            // joined by commas, then a blank line.
            Func<List<GroupNodeModel>, string, string> GetMessage = (grps, header) =>
             {
                 StringBuilder result = new StringBuilder(header);
                 result.AppendLine();
                 result.AppendLine("    - " + string.Join(",", grps.Select(g => g.Name)));
                 result.AppendLine();
                 return result.ToString();
             };

            // Chooses one of four outcomes. Only undeletable items gives a warning and stops. A
            // mix gives a Yes/No prompt listing both. Only deletable items gives a Yes/No prompt.
            // Nothing selected gives the "No group to delete" warning. Any answer other than Yes
            // returns before anything is deleted.
            if (!deleteItems.Any() && notDelteableGroups.Any())
            {
                var message = GetMessage(notDelteableGroups, LR_HEADER);
                m_dialogService.Show("LR CSR FEA", message, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return;
            }
            else if (deleteItems.Any() && notDelteableGroups.Any())
            {
                var csrMessage = GetMessage(deleteItems, CSR_HEADER);
                var comMessage = GetMessage(notDelteableGroups, LR_HEADER) + Environment.NewLine + "Do you want to continue?";

                if (m_dialogService.Show("LR CSR FEA", csrMessage + comMessage, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                {
                    return;
                }
            }
            else if (deleteItems.Any() && !notDelteableGroups.Any())
            {
                var csrMessage = GetMessage(deleteItems, CSR_HEADER) + Environment.NewLine + "Do you want to continue?";
                if (m_dialogService.Show("LR CSR FEA", csrMessage, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                {
                    return;
                }
            }
            else
            {
                var warningMessage = "No group to delete";
                m_dialogService.Show("LR CSR FEA", warningMessage, System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Warning);
                return;
            }

            // FatigueAssessmentFolderDefinition items are excluded here because they are handled
            // by AddNotExistTypesToSearchGroup below.
            var deleteFolders = deleteItems.OfType<FolderModel>().Except(deleteItems.OfType<FatigueAssessmentFolderDefinition>());
            if (deleteFolders.Any())
            {
                this.DeleteFolders(deleteFolders);
            }
            if (deleteItems.OfType<FatigueAssessmentFolderDefinition>().Any() || deleteItems.OfType<FatigueHotSpotDefinition>().Any())
            {
                this.AddNotExistTypesToSearchGroup(deleteItems);
            }
            if (deleteItems.OfType<ScreeningNodeModel>().Any())
            {
                this.DeleteFineMeshStructure(deleteItems.OfType<ScreeningNodeModel>());
            }
            if (deleteItems.OfType<FrameGroupNodeModel>().Any())
            {
                deleteItems.OfType<FrameGroupNodeModel>().ToList()
                    .ForEach(g => g.BusinessObjectMediator.ExecuteOperation(GroupTreeCommand.DeleteNode));
            }
            if (deleteItems.OfType<ColumnBucklingNodeModel>().Any())
            {
                deleteItems.OfType<ColumnBucklingNodeModel>().ToList()
                    .ForEach(g => g.BusinessObjectMediator.ExecuteOperation(GroupTreeCommand.DeleteNode));
            }
            if (deleteItems.OfType<FatigueFMSubStructure>().Any())
            {
                this.DeleteFatigueScrnStructure(deleteItems.OfType<FatigueFMSubStructure>());
            }
            if (deleteItems.OfType<RelDispGroup>().Any())
            {
                this.DeleteTankRelDisp(deleteItems.OfType<RelDispGroup>());
            }


            // Every type in this list was already dispatched to a dedicated handler above. The
            // loop below therefore handles only items matching none of them, using
            // IsInstanceOfType so derived types are excluded too.
            var types = new List<Type>()
            {
                typeof(FolderModel),
                typeof(FatigueAssessmentFolderDefinition),
                typeof(FatigueHotSpotDefinition),
                typeof(ScreeningNodeModel),
                typeof(FatigueFMSubStructure),
                typeof(FrameGroupNodeModel),
                typeof(ColumnBucklingNodeModel),
                typeof(RelDispGroup),
        };

            foreach (var item in deleteItems.Where(i => !types.Any(t => t.IsInstanceOfType(i))).ToList())
            {
                // The item is cast to GroupModel and IsSystemDefined is read from it.
                var group = item as GroupModel;
                if (!group.IsSystemDefined.Value)
                {
                    // Takes the search-group list keyed by the current model's id; First throws if
                    // the model has no entry.
                    var searchGroups = TankDetectionModel.Instance.SearchGroups
                                            .Where(a => a.Key == CurrentModel.ModelId.Value).First().Value;

                    // Matches by name. Single then requires exactly one search group with that
                    // name.
                    if (searchGroups.Any(a => a.Name == group.Name))
                    {
                        SearchGroup cg = searchGroups.Single(a => a.Name == group.Name);
                        searchGroups.Remove(cg);
                        // Clears the SearchGroup reference on this model's tank definitions that
                        // pointed at the removed search group.
                        TankDetectionModel.Instance.TankDefinitions.Where(a => a.ModelId == CurrentModel.ModelId.Value && a.SearchGroup == cg).ToList()
                            .ForEach(a => a.SearchGroup = null);
                    }
                    m_eventAggregator.GetEvent<DeleteSectionEvent>().Publish(1);

                    // The message has the form "csrs_group.delete|<ItemIDName>|", with a trailing
                    // separator.
                    StringBuilder sb = new StringBuilder("csrs_group.delete");
                    sb.AppendFormat("|{0}|", group.ItemIDName);
                    m_SocketComm.Send(sb.ToString());
                }
                else
                {
                    ExceptionHandler.ProcessExceptions(new CsrsException(string.Empty, "Unable to process Delete Group " + item.Name));
                }
            }

            //Clear Treeview SelectedItems
            this.SelectedItems.Clear();

            //Reset SelectedNode to null
            this.SelectedItem = null;
        }

        /// <summary>
        /// Sends one socket delete per folder. A folder qualifies only if it is not system-defined,
        /// has a Children collection, and contains at least one GroupModel. Any other folder is
        /// reported through ExceptionHandler instead.
        /// </summary>
        private void DeleteFolders(IEnumerable<FolderModel> folders)
        {
            foreach (var folder in folders)
            {
                try
                {
                    if (!folder.IsSystemDefined.Value && folder.Children != null)
                    {
                        if (folder.Children.Any(x => x is GroupModel))
                        {
                            var id = folder.ItemIDName;

                            var sb = new StringBuilder("csrs_group.delete");
                            // Unlike the group message, this one has no trailing separator after
                            // the id.
                            sb.AppendFormat("|{0}", id);

                            m_SocketComm.Send(sb.ToString());

                            // Skips the error report at the end of the loop body for a folder that
                            // was sent.
                            continue;
                        }
                    }

                    ExceptionHandler.ProcessExceptions(new CsrsException(string.Empty, "Unable to process delete Folder " + folder.Name));
                }
                catch (Exception ex)
                {
                    // Exceptions are caught per folder, so one failing folder does not stop the
                    // others.
                    ExceptionHandler.ProcessExceptions(new CsrsException(ex, "Unable to process delete Folder " + folder.Name, "GGT0001"));
                }
            }
        }

        /// <summary>
        /// The delete command is enabled only when the passed node is not system-defined.
        /// </summary>
        private bool DeleteCommand_CanExecute(GroupNodeModel param)
        {
            return !param.IsSystemDefined.Value;
        }

        #endregion
    }
}
