using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.CommonEntities.Enumeration.ColumnBuckling;
using Csrs.Common.Constants;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.DataModelModule;
using Csrs.Stage2.Common;

using TORNENO.RuleEngineWrapper.DAC;

using Microsoft.Practices.Prism.Commands;
using MaterialType = Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.MaterialType;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class ColumnBucklingViewModel : BaseViewModel
    {
        #region Private Methods

        /// <summary>
        /// Add a new column with the given name
        /// </summary>
        private void AddColumnConfirmed()
        {
            // Add new element group

            ColumnBucklingNodeModel groupNode = ColumnBucklingNodeModel.CreateNew();
            groupNode.Name = m_AddNewName;
            groupNode.Checked = false;

            m_ColumnBucklingFolder.Children.Add(groupNode);

            ColumnDefinition column = ColumnDefinition.CreateNew();
            column.ColumnName = m_AddNewName;
            column.GroupNodeID = groupNode.ID;

            // Assign all load cases to new column
            var loadCases = Root.GetCurrent().LoadCases;
            // A null or empty load case list leaves the new column with no load cases and no
            // selection.
            if (loadCases != null && loadCases.Any())
            {
                column.ColumnBucklingResults.LoadCaseIDs.AddRange(loadCases);
                // Every assigned load case starts out selected, so the selected id list matches
                // the full list.
                column.ColumnBucklingResults.SelectedLoadCaseIDs = loadCases.Select(tmp => tmp.ID).ToList();
            }

            // The flag is raised only around adding the column and selecting its group node, so
            // handlers triggered by the collection change can tell an add is in progress; it is
            // lowered before the section and active column are set.
            m_IsAddNewInProgress = true;
            ColumnDefinitions.Add(column);
            SelectedGroupNode = groupNode;
            m_IsAddNewInProgress = false;

            //Select The section Associated with the active column.
            ColumnSectionDefinition section = GetSelectedSection();
            // The section is read before the active column changes, so the new column takes the
            // section that was selected before it was added.
            ActiveColumn = column;
            ActiveColumn.SectionDefinition = section;
            SelectedSection = section;
            column.ColumnBucklingData.MaterialType = MaterialType.Mild;

            // The pending name is cleared so a later add does not reuse it.
            m_AddNewName = string.Empty;
        }

        /// <summary>
        /// Add new section with the given name to the current column
        /// </summary>
        private void AddSectionConfirmed()
        {
            var section = CreateNewSection(m_AddNewName);
            string message;

            m_IsAddNewInProgress = true;
            SectionDefinitions.Add(section);
            m_IsAddNewInProgress = false;

            //Reset the evaluation results.
            if (ActiveColumn != null && ActiveColumn.ColumnBucklingResults.EvaluationResults.Any())
            {
                ResetEvaluation(ActiveColumn);
                ResetResults(ActiveColumn);
                message = string.Format("Evaluation results are cleared after new section {0} is assigned to column {1}", section.SectionName, ActiveColumn.ColumnName);
                Action<object> action = (param) =>
                {
                    this.ShowMessage(message);
                };

                // The message is shown through the UI thread dispatcher, and it is built before
                // the action is queued so the text is fixed when it runs.
                NotifyUIThread(action, null);
            }

            // Select the new section
            SelectedSection = section;
        }

        /// <summary>
        /// Check for the validity of the section
        /// </summary>
        /// <returns></returns>
        private bool CheckSectionValidity()
        {

            var sectionResult = GetSelectedSection().SectionResult;

            //check for definition
            if (sectionResult.IsDefined.HasValue)
            {
                // Any defined state is overwritten with false here, so this method returns true
                // whenever IsDefined had a value and false when it was null.
                sectionResult.IsDefined = false;

                return !(sectionResult.IsDefined.Value);
            }
            return false;
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Initialize the column buckling view model
        /// </summary>
        private void Initialize()
        {
            InitCommands();
            m_ColumnBucklingModel = m_root.ColumnBucklingModel ?? ColumnBucklingModel.CreateNew();
            // Only the entry whose GroupNodeID matches the current root's beam column group node
            // is used; other entries in the model are left untouched.
            m_ColumnBucklingData = m_ColumnBucklingModel.Items.FirstOrDefault(modelData => modelData.GroupNodeID.Equals(Root.GetCurrent().BeamColumnGroupNodeID));

            //if this is the first time of column buckling
            if (m_ColumnBucklingData == null)
            {
                m_ColumnBucklingData = ColumnBucklingData.CreateNew();
                m_ColumnBucklingData.GroupNodeID = Root.GetCurrent().BeamColumnGroupNodeID;
                m_ColumnBucklingModel.Items.Add(m_ColumnBucklingData);
            }
            // The model is written back to the root even when it already existed, so a newly
            // created model is kept.
            m_root.ColumnBucklingModel = m_ColumnBucklingModel;
            if (ProjectObject != null)
            {
                ItemHeader = "Column Buckling";
            }
            IEnumerable<GroupNodeModel> groupNodes = Root.GetCurrent().FEModel.GroupNodes;
            // First throws when no group node has this display text, and the cast yields null when
            // the node is not a ColumnBucklingFolderModel.
            m_ColumnBucklingFolder = groupNodes.First(node => node.Name == "Beam Column Group") as ColumnBucklingFolderModel;
            IsCurrent = m_ColumnBucklingData.IsCurrent;
            IsConfigurationRequired = ColumnBucklingUtilities.GetIsConfigurationRequired(m_root.ColumnBucklingModel);
            if (ActiveColumn != null)
            {
                // This runs only when an active column is already set; it then moves the selection
                // to the first column, or clears it when the list is empty.
                ActiveColumn = ColumnDefinitions.Any() ? ColumnDefinitions.First() : null;
            }
        }

        /// <summary>
        /// Subscribe to events defined in this view model
        /// </summary>
        internal void SubscribeEvents()
        {
            m_SocketServices.MessageReceived += m_SocketServices_MessageReceived;
            m_SocketServices.ErrorDetected += m_SocketServices_ErrorDetected;
        }

        /// <summary>
        /// Checks if the existing elements in the column can be changed.
        /// It will reset the evaluation data if any of the elements are changed.
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        internal bool AllowElementsChange(ColumnDefinition column)
        {
            //Check Evaluation has been done for the current column
            if (column.ColumnBucklingResults.EvaluationResults.Any())
            {
                //Check for user prompt
                if (!PromptForResetConfirmation(column))
                {
                    return false;
                }
                // Evaluation data and results are both cleared before the change is allowed, so no
                // result outlives the elements it was computed from.
                ResetEvaluation(column);
                ResetResults(column);
            }
            return true;
        }

        #endregion



        #region Commands

        /// <summary>
        /// Initialize commands used within this view model
        /// </summary>
        private void InitCommands()
        {
            OkCommand = new DelegateCommand<object>(this.OnOk);

            CancelCommand = new DelegateCommand<object>(this.OnCancel);

            OpenLoadCaseDetailsCmd = new DelegateCommand<object>(this.OpenLoadCaseDetails_Execute);

            DeleteColumnCmd = new DelegateCommand<object>(this.DeleteColumnCmd_Execute, this.DeleteColumnCmd_CanExecute);

            RenameColumnCmd = new DelegateCommand<object>(this.RenameColumnCmd_Execute, this.RenameColumnCmd_CanExecute);

            DeleteSectionCmd = new DelegateCommand<object>(this.DeleteSectionCmd_Execute, this.DeleteSectionCmd_CanExecute);

            CalculateSectionCmd = new DelegateCommand(this.CalculateSectionCmd_Execute, this.CalculateSectionCmd_CanExecute);

            EvaluateCmd = new DelegateCommand<object>(this.EvaluateCmd_Execute, this.EvaluateCmd_CanExecute);

            PickCmd = new DelegateCommand<object>(this.OnPick);

            m_loadCaseDetailsCallBack = GetSelectedLoadCaseIDs;

        }

        /// <summary>
        /// Checks if any load cases exist in the current model.
        /// </summary>
        /// <returns></returns>
        private bool CheckIfLoadCasesExist()
        {
            var loadCases = Root.GetCurrent().LoadCases;
            if (loadCases == null || !loadCases.Any())
            {
                // The user is told when no load cases exist, and false is returned so the caller
                // can stop.
                m_dialogService.ShowMessageBox("Column Buckling", LocalizedResources.Instance.Resources.GetString("GCB0012"), MessageBoxButton.OK, MessageBoxImage.Hand, null);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validate if delete is possible for the current column.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private bool DeleteColumnCmd_CanExecute(object args)
        {
            //Should be anycolumn definition exists to allow delete.
            return ActiveColumn != null;
        }

        /// <summary>
        /// Checks if rename is possible for the active column.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private bool RenameColumnCmd_CanExecute(object args)
        {
            // Rename is blocked while an add is running, since the add sets the selected node and
            // the active column in several steps.
            return ActiveColumn != null && !IsAddNewInProgress;
        }

        /// <summary>
        /// Checks if rename is possible for the selected section.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private bool RenameSectionCmd_CanExecute(object args)
        {
            return GetSelectedSection() != null;
        }

        /// <summary>
        /// Checks if any section is selected to enable delete command.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private bool DeleteSectionCmd_CanExecute(object args)
        {
            return GetSelectedSection() != null;
        }

        /// <summary>
        /// Checks if section calculator can be enabled.
        /// </summary>
        /// <returns></returns>
        private bool CalculateSectionCmd_CanExecute()
        {
            // The calculator stays disabled when no section type is set and for built up sections.
            if (!string.IsNullOrEmpty(ActiveSectionType))
                return !ActiveSectionType.Equals(ColumnSectionType.Other.ToString());
            else
                return false;
        }

        /// <summary>
        /// Checks if evaluation is possible for the current view model.
        /// Evaluation is possible if any column is define and any section is selected.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        private bool EvaluateCmd_CanExecute(object args)
        {
            return ActiveColumn != null && GetSelectedSection() != null && !string.IsNullOrEmpty(ActiveSectionType);
        }
        #endregion



        #region Pick Elements

        /// <summary>
        /// Pick action performed from UI
        /// </summary>
        /// <param name="args"></param>
        private void OnPick(object args)
        {
            // While picking, this sends the picked elements to the viewer; otherwise it finishes
            // editing the active column.
            Action pickAction = IsPicking ? (Action)DonePick : DoneEdit;
            pickAction();
        }

        /// <summary>
        /// Notify FE to enter pick mode
        /// </summary>
        private void StartPick()
        {
            var msg = new StringBuilder("csrs_select.picking");
            // The message fields are separated by a vertical bar, after the command name.
            msg.AppendFormat("|{0}", "true");
            msg.AppendFormat("|{0}", "element");

            m_SocketServices.SendMessage(msg.ToString());
        }

        /// <summary>
        /// Notify FE that we are done with current pick.
        /// </summary>
        private void DonePick()
        {
            // Nothing is sent when the active column cannot be evaluated.
            if (!CanUserEvaluateColumn(ActiveColumn))
                return;

            // The column's group node is found by its ID; if it is missing, node is null and the
            // next call throws.
            GroupNodeModel node = m_ColumnBucklingFolder.Children.FirstOrDefault(item => item.ID.Equals(ActiveColumn.GroupNodeID));
            var msg = new StringBuilder("csrs_colbuck.done_picking_elements");
            msg.AppendFormat("|{0}", 8);
            msg.AppendFormat("|{0}", node.GetIDsToSelect());

            m_SocketServices.SendMessage(msg.ToString());
        }

        /// <summary>
        /// Cancel the current pick.
        /// </summary>
        private void CancelPick()
        {

        }

        /// <summary>
        /// Finish editing the active column.
        /// </summary>
        private void DoneEdit()
        {
            DoneEditColumn(ActiveColumn);
        }

        #endregion

        #region Validate Elements

        /// <summary>
        /// Remove elements that fail validation from the column.
        /// If any elements are removed, then confirm with user and update the view model.
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        private bool ValidateElements(ColumnDefinition column)
        {
            DataAccess dac = new DataAccess();
            var ids = column.SelectedElementIDs;
            // Each selected element id is paired with its validation result; a result of zero
            // marks the element as invalid.
            var idValidations = ids.Select(e => new KeyValuePair<int, int>(e, dac.ValidateElementByType(e, ValidationType.Empty))).ToList();
            var invalids = idValidations.Where(elm => elm.Value.Equals(0)).ToList();
            // Except compares the id and result pairs by value, so the valid list keeps every pair
            // whose result is not zero, in the original order.
            var valids = idValidations.Except(invalids).ToList();
            if (invalids.Any())
            {
                string ids1 = string.Join(",", invalids.Select(elm => elm.Key));
                var result = m_dialogService.ShowMessageBox("Contoso CSR FEA", string.Format(LocalizedResources.Instance.Resources.GetString("GCB0013"), column.ColumnName, ids1), MessageBoxButton.YesNo);
                // Declining the prompt leaves the column's element list unchanged and reports
                // failure to the caller.
                if (!result.Value)
                {
                    return false;
                }
                else
                {
                    // The list is rebuilt in place rather than replaced, so the remaining ids keep
                    // their original order with the invalid ones dropped.
                    column.SelectedElementIDs.Clear();
                    column.SelectedElementIDs.AddRange(valids.Select(e => e.Key));
                    // Only the active column is shown in the view, so the displayed elements are
                    // refreshed only when it is the column being validated.
                    if (column == ActiveColumn)
                    {
                        UpdateColumnElements();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Posts the new column definition to FE.
        /// </summary>
        /// <param name="newGroup"></param>
        private void PostNewColumn(GroupNodeModel newGroup)
        {
            var msg = new StringBuilder("csrs_group.creategroups");
            // The trailing separator after the ids is part of the message as sent.
            msg.AppendFormat("|{0}|", newGroup.GetIDsToSelect());

            m_SocketServices.SendMessage(msg.ToString());
        }

        #endregion
    }
}
