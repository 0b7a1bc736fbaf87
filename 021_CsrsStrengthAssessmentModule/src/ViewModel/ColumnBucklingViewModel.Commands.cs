/*
 * Runs the Column Buckling page's navigation lifecycle and its command handlers. On arrival it
 * sends a construct message and restores the column and section selection. It then restarts the
 * process run and recalculates the current section. On leaving it resets both pages, sends a
 * destruct message and clears the per-visit state. Column, section and group commands change
 * AllColumns, DesignSections and the Column Buckling folder tree. Each change is reported to the
 * socket service as a synchronous pipe-delimited message, for example "csrs_group.delete|…" or
 * "csrs_group.modify|…|ADD|". Section properties come from a ManagedSectionProperty rule node, and
 * evaluation runs on one column, every column or the current column, depending on the command
 * parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Regions;
using System.Windows;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Infragistics.Windows.DataPresenter;
using Csrs.Common.Base;
using Csrs.Stage2.Common.ViewInterfaces;
using System.Text;
using Microsoft.Practices.Prism;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using System.Windows.Threading;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// ViewModel for Column Buckling viewmodel
    /// </summary>
    public partial class ColumnBucklingViewModel : BaseViewModel
    {
        #region Public Methods

        /// <summary>
        /// The construct message goes out before any selection work. The current column is recorded
        /// as last selected, its section is selected and the process run starts before the section
        /// is recalculated. The base call comes last.
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            this.SetDefaultStatusBarText("Column Buckling");

            m_SocketServices.SendSyncMessage("csrs_colbuck.construct|");

            m_IsNavigated = true;
            ShowSectionAnalysis = true;

            if (CurrentColumn != null)
            {
                LastSelectedColumn = CurrentColumn;
                SelectCurrentSection();
                StartProcessRun();
            }

            // This is checked after the column branch, so it sees whichever section that branch
            // left current.
            if (CurrentSection != null)
            {
                CalculateSectionCmd_Execute();
            }

            base.OnNavigatedTo(navigationContext);
        }

        /// <summary>
        /// Both pages are reset and the current column is recorded before the destruct message.
        /// Only after that are the navigation flag and the last-selection fields cleared.
        /// </summary>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            ResetColumnPage();
            ResetSectionPage();
            LastSelectedColumn = CurrentColumn;

            RaiseUndoRedoStackChanged();

            m_SocketServices.SendSyncMessage("csrs_colbuck.destruct|");

            m_IsNavigated = false;

            // Clear these vars as this instance could be reused and can cause undesirable behavior
            m_LastSelectedColumn = null;
            m_LastSelectedSection = null;
            m_IsAddNewInProgress = false;

            base.OnNavigatedFrom(navigationContext);
        }

        /// <summary>
        /// The backing field is cleared directly, so no CurrentColumn change notification is raised
        /// here. Only TempColumn is announced.
        /// </summary>
        internal void AddColumnCmd_Execute(object param)
        {
            AddNewContext = AddNewContext.Column;
            m_CurrentColumn = null;
            ColumnElements.Clear();
            OnPropertyChanged("TempColumn");
            // ContextIdle queues TriggerAddNew behind higher-priority dispatcher work, such as
            // binding updates and rendering, so it runs after the cleared column state has reached
            // the UI.
            Application.Current.Dispatcher.BeginInvoke(new Action(TriggerAddNew), DispatcherPriority.ContextIdle, null);
        }

        internal void DeleteSectionCmd_Execute(Object param)
        {
            // Deletion is refused while any other column still uses this section. If columns A and
            // B share it and A is current, B makes Any true and the method stops. If only A uses
            // it, deletion continues.
            if (AllColumns.Any(c => c.Section == CurrentSection && !c.Equals(CurrentColumn)))
            {
                m_dialogService.ShowMessageBox("Column Buckling", string.Format(Csrs.Common.RESX.AppMessages.GetString("GCB0002"), CurrentSection.Parent.Name), MessageBoxButton.OK, MessageBoxImage.Warning, null);
                return;
            }

            // When the current column already has evaluation results, the deletion goes through
            // the SectionDelete undo/redo path, and a false result cancels it. Otherwise the user
            // gets a plain Yes/No confirmation.
            if (CurrentColumn != null && CurrentColumn.Evaluation.GetEvaluationResults().Any())
            {
                if (!OutputUndoRedo(UndoContext.SectionDelete, null))
                {
                    return;
                }
            }
            else if (m_dialogService.ShowMessageBox("Column Buckling", string.Format(Csrs.Common.RESX.AppMessages.GetString("GCB0003"), CurrentSection.Parent.Name), MessageBoxButton.YesNo, MessageBoxImage.Warning, null).Equals(MessageBoxResult.No))
            {
                return;
            }

            ResetSectionPage();
            // The shape and its section are each marked deleted.
            CurrentSection.Shape.MarkDeleted();
            CurrentSection.MarkDeleted();

            if (CurrentColumn != null)
            {
                // Column properties viewmodel observe NotifyPropertyChangedOnChildren only.
                // Notify Column Properties viewmodel about change e.g. count, name etc..
                CurrentColumn.OnChildPropertyChanged(null);
            }
            // Remove current section from tree
            DesignSections.Remove(CurrentSection);
            
            // Select first section after removing current section. This will be shown in column properties
            LastSelectedSection = DesignSections.FirstOrDefault();

            // When the removed section was the last one, FirstOrDefault gives null. The backing
            // field is then cleared as well.
            if (CurrentSection == null)
            {
                m_LastSelectedSection = null;
            }
        }

        // Used by column and group
        internal void DeleteColumnCmd_Execute(object param)
        {
            // A tree node selects its column by reference from AllColumns, and First throws if the
            // node's column is absent. Any other parameter falls back to CurrentColumn.
            var node = param as ColumnBucklingNodeModel;
            var columnToBeDeleted = node != null ? AllColumns.First(c => c == node.Column) : CurrentColumn;

            // Only deletions that don't come from a tree node ask the user to confirm.
            if (node == null)
            {
                if (m_dialogService.ShowMessageBox("Column Buckling", string.Format(Csrs.Common.RESX.AppMessages.GetString("GCB0017"), columnToBeDeleted.Group.Name), MessageBoxButton.YesNo, MessageBoxImage.Question, null) == MessageBoxResult.No)
                {
                    return;
                }
            }

            // The column page is reset only when the column being deleted is the one on display.
            if (columnToBeDeleted == CurrentColumn)
            {
                ResetColumnPage();
                CurrentColumn = null;
            }

            columnToBeDeleted.MarkDeleted();
            AllColumns.Remove(columnToBeDeleted);

            // Get inventory tree node to be updated once group is removed from cache and DB.
            GroupNodeModel folderNodeModel = m_ColumnBucklingFolder.Children.FirstOrDefault(g => g.GroupOID == columnToBeDeleted.GroupOID);
            // The group's tree node is removed only if one matches the column's GroupOID.
            if (folderNodeModel != null)
            {
                m_ColumnBucklingFolder.Children.Remove(folderNodeModel);
            }

            // The message has the form "csrs_group.delete|<element>", where the element is built
            // from the folder node found above.
            var sb = new StringBuilder("csrs_group.delete");
            sb.AppendFormat("|{0}", XElement(folderNodeModel));
            m_SocketServices.SendSyncMessage(sb.ToString());

            // After deletion the first remaining column becomes current. If none remain, the
            // status bar, the last selection and the section selection are all reset.
            CurrentColumn = AllColumns.FirstOrDefault();

            if (CurrentColumn == null)
            {
                ResetDefaultStatusBarText();
                m_LastSelectedColumn = null;
                SelectCurrentSection();
                ResetSectionSelection();
            }
        }

        /// <summary>
        /// Renaming reuses the add-new path: the flag is set and TriggerAddNew is queued at
        /// ContextIdle. RenameColumn then applies the name that is entered.
        /// </summary>
        internal void RenameColumnCmd_Execute(Object param)
        {
            AddNewContext = AddNewContext.Column;
            
            IsRenaming = true; 

            Application.Current.Dispatcher.BeginInvoke(new Action(TriggerAddNew), DispatcherPriority.ContextIdle, null);
        }

        /// <summary>
        /// The parameter is either a tree node or a ColumnDefinition. The old full name is captured
        /// before the group name changes. With prefix "C_", group "G1" renamed to "G2" gives
        /// "csrs_group.rename|C_G1|C_G2".
        /// </summary>
        internal void RenameColumn(object param, string newName)
        {
            var node = param as ColumnBucklingNodeModel;
            ColumnDefinition columntToBeRenamed = null;
            string oldColumnName;

            if (node != null)
            {
                // Get original name
                columntToBeRenamed = AllColumns.First(c => c == node.Column);
                oldColumnName = string.Concat(columntToBeRenamed.NamePrefix, columntToBeRenamed.Group.Name);
                columntToBeRenamed.Group.Name = newName;
            }
            else
            {
                // Get original name
                columntToBeRenamed = param as ColumnDefinition;
                oldColumnName = string.Concat(columntToBeRenamed.NamePrefix, columntToBeRenamed.Group.Name);
                columntToBeRenamed.Group.Name = newName;

                // Update design
                m_ColumnBucklingFolder.Children.First(g => g.GroupOID == columntToBeRenamed.GroupOID).Name = columntToBeRenamed.Group.Name;

                // Update current column definition name
                CurrentColumn = columntToBeRenamed;
            }

            string newColumnName = string.Concat(columntToBeRenamed.NamePrefix, newName);
            var sb = new StringBuilder("csrs_group.rename");
            sb.AppendFormat("|{0}|{1}", oldColumnName, newColumnName);
            m_SocketServices.SendSyncMessage(sb.ToString());
        }

        internal void CalculateSectionCmd_Execute()
        {
            // The flag is cleared first, so every early return below leaves the section marked as
            // not calculated.
            CurrentSection.IsCalculated = false;


            // An empty section shape gets an error message, and the rule engine is not run.
            if (StringUtil.IsSectionShapeEmpty(CurrentSection))
            {
                m_dialogService.ShowMessageBox("Column Buckling", Csrs.Common.RESX.AppMessages.GetString("GCB0004"), MessageBoxButton.OK, MessageBoxImage.Error, null);
                return;
            }

            ManagedSectionProperty ruleNode = new ManagedSectionProperty();
            ruleNode.setSection(CurrentSection);
            // A non-zero return from Execute counts as failure. The user is shown an error and the
            // material validation status is not updated.
            if (ruleNode.Execute() != 0)
            {
                m_dialogService.ShowMessageBox("Column Buckling", Csrs.Common.RESX.AppMessages.GetString("GCB0005"), MessageBoxButton.OK, MessageBoxImage.Error, null);
                return;
            }

            //PartialDataSave
            UpdateMaterialValidationStatus();

            ruleNode.Dispose();
        }

        /// <summary>
        /// The steps match CalculateSectionCmd_Execute, except that success calls the batch-rerun
        /// variant of the material validation update.
        /// </summary>
        internal void CalculateSectionCmd_BatchRerun()
        {
            CurrentSection.IsCalculated = false;


            if (StringUtil.IsSectionShapeEmpty(CurrentSection))
            {
                m_dialogService.ShowMessageBox("Column Buckling", Csrs.Common.RESX.AppMessages.GetString("GCB0004"), MessageBoxButton.OK, MessageBoxImage.Error, null);
                return;
            }

            ManagedSectionProperty ruleNode = new ManagedSectionProperty();
            ruleNode.setSection(CurrentSection);
            if (ruleNode.Execute() != 0)
            {
                m_dialogService.ShowMessageBox("Column Buckling", Csrs.Common.RESX.AppMessages.GetString("GCB0005"), MessageBoxButton.OK, MessageBoxImage.Error, null);
                return;
            }

            //PartialDataSave
            UpdateMaterialValidationStatus_BatchReRun();

            ruleNode.Dispose();
        }

        public void EvaluateCmd_Execute_Batchrerun(object param)
        {
            // Any pending grid edit is committed before validation, so the values just typed are
            // part of the check and the run.
            CommitPendingEdit();

            if (!ValidateUI())
            {
                return;
            }

            List<ColumnDefinition> listSelectedColumns = new List<ColumnDefinition>();
            // A column node selects that one column. A folder node selects every column in
            // AllColumns. Any other parameter, null included, selects CurrentColumn.
            if (param is ColumnBucklingNodeModel)
            {
                ColumnBucklingNodeModel node = param as ColumnBucklingNodeModel;
                ColumnDefinition currentColumn = AllColumns.First(c => c == node.Column);
                listSelectedColumns.Add(currentColumn);
            }
            else if (param is ColumnBucklingFolderModel)
            {
                foreach (var columnDef in AllColumns)
                {
                    listSelectedColumns.Add(columnDef);
                }
            }
            else
            {
                listSelectedColumns.Add(CurrentColumn);
            }


            if (listSelectedColumns != null && listSelectedColumns.Count > 0)
            {
                //Run Engine
                CheckSectionStatusAndRunEngine_BatchReRun(listSelectedColumns);
            }
        }

        //Run Engine
        internal void EvaluateCmd_Execute(object param)
        {
            // The column selection follows the same rules as the batch rerun, but no pending edit
            // is committed first.
            if (!ValidateUI())
            {
                return;
            }

            List<ColumnDefinition> listSelectedColumns = new List<ColumnDefinition>();
            if (param is ColumnBucklingNodeModel)
            {
                ColumnBucklingNodeModel node = param as ColumnBucklingNodeModel;
                ColumnDefinition currentColumn = AllColumns.First(c => c == node.Column);
                listSelectedColumns.Add(currentColumn);
            }
            else if (param is ColumnBucklingFolderModel)
            {
                foreach (var columnDef in AllColumns)
                {
                    listSelectedColumns.Add(columnDef);
                }
            }
            else
            {
                listSelectedColumns.Add(CurrentColumn);
            }
            CheckSectionStatusAndRunEngine(listSelectedColumns);
        }

        /// <summary>
        /// The column is recorded as last selected. The process runs again only while
        /// IsProcessRunning is set.
        /// </summary>
        internal void SelectColumnCmd_Execute(ColumnDefinition column)
        {
            LastSelectedColumn = column;

            // Run the process every time a column is selected, so that column 2 is back-filled
            // after column 1 is deleted.
            if (IsProcessRunning)
            {
                ProcessRun();
            }
        }

        // Adding selected column to an existing group
        internal void AddToExistingGroupCmd_Execute(object param)
        {
            // The parameter must be a ColumnBucklingNodeModel whose column is in AllColumns;
            // otherwise node.Column or First fails.
            var node = param as ColumnBucklingNodeModel;
            ColumnDefinition currentColumn = AllColumns.
                                            First(c => c == node.Column);

            if (!ValidateGroupSelection(currentColumn))
            {
                return;
            }

            // The node is recorded as the active group tree node before the modify request is
            // sent. If validation fails, it is left as it was.
            m_ActiveGroupTreeNode = node;
            var sb = new StringBuilder("csrs_group.modify");
            // The request has the form "csrs_group.modify|<element>|ADD|", with a trailing
            // separator.
            sb.AppendFormat("|{0}|{1}|", XElement(node), "ADD");
            m_SocketServices.SendSyncMessage(sb.ToString());
        }

        // Remove selected column to an existing group.
        internal void RemoveFromExistingGroupCmd_Execute(object param)
        {
            var node = param as ColumnBucklingNodeModel;
            ColumnDefinition currentColumn = AllColumns.
                                            First(c => c == node.Column);

            if (!ValidateGroupSelection(currentColumn))
            {
                return;
            }

            m_ActiveGroupTreeNode = node;
            var sb = new StringBuilder("csrs_group.modify");
            // This uses the same request shape as the add command, with the "REM" operation code.
            sb.AppendFormat("|{0}|{1}|", XElement(node), "REM");
            m_SocketServices.SendSyncMessage(sb.ToString());
        }

        // Replace selected column to an existing group
        // If element/column selected in main view is not present in target group, user will be notified. If user chooses yes, group membership is removed from elements that are not present in target group.
        // Elwments/column selected in main view can be spread across multiple groups. All affected groups will be updated.
        internal void ReplaceExistingGroupCmd_Execute(object param)
        {
            var node = param as ColumnBucklingNodeModel;
            ColumnDefinition currentColumn = AllColumns.
                                            First(c => c == node.Column);

            if (!ValidateGroupSelection(currentColumn))
            {
                return;
            }

            m_ActiveGroupTreeNode = node;
            var sb = new StringBuilder("csrs_group.modify");
            // This uses the same request shape, with the "REP" operation code.
            sb.AppendFormat("|{0}|{1}|", XElement(node), "REP");
            m_SocketServices.SendSyncMessage(sb.ToString());
        }

        #region Proeprties 

        /// <summary>
        /// Set to Column by the add and rename commands before TriggerAddNew is queued.
        /// </summary>
        private AddNewContext AddNewContext { get; set; }

        #endregion
        #endregion
    }
}
