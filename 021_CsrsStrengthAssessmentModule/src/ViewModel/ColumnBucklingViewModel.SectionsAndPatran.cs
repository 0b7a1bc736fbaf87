/*
 * Keeps a column-buckling view model's column and section edits in step with its UI and with an
 * external application that talks over a socket. Undo, confirm, reset and add-new helpers restore
 * or create columns and sections, and pick names through a popup that is opened later on the
 * dispatcher. Socket messages are moved onto the UI thread, then matched by substring to request
 * an element-list write, read group element ids back through DataAccess, or reselect the column.
 * Reading element ids replaces the column's ElemIds, rejects more than 1500 elements, and
 * refreshes edit state. AllSectionProp is rebuilt from SelectedSection in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration.ColumnBuckling;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Interfaces;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using TORNENO.RuleEngineWrapper.DAC;
using ColumnDefinition = Csrs.DataModel.Entities.ColumnDefinition;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class ColumnBucklingViewModel : BaseViewModel
    {
        #region Methods

        /// <summary>
        /// After RevertPropertyChanges, copies each known property's LastValue back into its
        /// Nvalue, cast to that property's nullable type; other names get only the revert.
        /// </summary>
        private void UndoColumnDefChange(string propName)
        {
            SelectedColumn.RevertPropertyChanges(propName);
            switch (propName)
            {
                case ("StructureType"):
                    SelectedColumn.StructureType.Nvalue = (ColumnStructureType?)SelectedColumn.StructureType.LastValue;
                    break;
                case ("Direction"):
                    SelectedColumn.Direction.Nvalue = (AxialDirection?)SelectedColumn.Direction.LastValue;
                    break;
                case ("MemberLength"):
                    SelectedColumn.MemberLength.Nvalue = (double?)SelectedColumn.MemberLength.LastValue;
                    break;
                case ("EndConstraints"):
                    SelectedColumn.EndConstraints.Nvalue = (EndConstraints?)SelectedColumn.EndConstraints.LastValue;
                    break;
                case ("MatType"):
                    SelectedColumn.MatType.Nvalue = (MaterialType?)SelectedColumn.MatType.LastValue;
                    break;
            }
        }

        private void UndoSectionChange(string propName)
        {
            // The name is looked up first in the section's own Attributes, then in
            // SProp.Attributes; First throws if neither has it, and the attribute must be an
            // NDataAttribute<double> with a non-null LastValue.
            var attribute = SelectedSectionProp.Attributes.FirstOrDefault(mt => mt.Name == propName) ?? SelectedSectionProp.SProp.Attributes.First(mu => mu.Name == propName);
            (attribute as NDataAttribute<double>).Value = (double)(attribute as NDataAttribute<double>).LastValue;
            (attribute as NDataAttribute<double>).CommitChanges();
        }

       private bool ConfirmColumnChange(ColumnDefinition column)
        {
            // Returns true only for a Yes answer to the warning dialog naming the column.
            var result = m_dialogService.ShowMessage("Acme CSR FEA", string.Format(ResourceWrapper.GetResource("GCB0014"), column.Name.ToString()), MessageBoxButton.YesNo, MessageBoxImage.Warning, null);
            if(result.Equals(MessageBoxResult.Yes))
            {
                return true;
            }
            return false;
        }

        private void ClearEvalResult(ColumnDefinition column)
        {
            column.ClearEvalResults();
            // Once results are cleared, SelectedActionValue moves to the first of the column's
            // ActionValue values, or to the default when there are none, before the summary and
            // HasEvalResult binding are refreshed.
            SelectedActionValue = column.ActionValue.Values.FirstOrDefault();
            UpdateResultSummary();
            RaisePropertyChanged("HasEvalResult");
        }

        private void ResetSectionProperties()
        {
            RaiseSectionChanged();
            // The flag is true only while ResetChanges runs, so code reading it can tell property
            // changes raised by the reset from ordinary edits.
            m_IsResetInProgress = true;
            SelectedSectionProp.SProp.ResetChanges();
            m_IsResetInProgress = false;
            OnSectionPropertiesReset();
        }

        /// <summary>
        /// Header, label and name rule come from AddNewContext; the section branch shows "Add New
        /// Section" even in rename mode, while the rename popup starts with the current column
        /// name.
        /// </summary>
        private void TriggerAddNew()
        {
            ValidationRule validationRule = null;
            // First throws if no group named "Beam Column Group" exists.
            var beamColumnGroupNode = BeamColumnGroupViewModel.Current.GroupModel.AllGroupsInModel.First(node => node.Name == "Beam Column Group");            
            string oldName = IsAddNewInRenameMode ? ((ColumnDefinition)SelectedColumn).Name.ToString() : string.Empty;

            if(this.AddNewContext == AddNewContext.Column)
            {
                m_AddNewHeader = IsAddNewInRenameMode ? "Rename Column" : "Add New Column";
                m_AddNewLabel = "Column Name";
                validationRule = GetColumnNameValidationRule(beamColumnGroupNode);
            }
            else
            {
                m_AddNewHeader = "Add New Section";
                m_AddNewLabel = "Section Name";
                validationRule = GetSectionNameValidationRule();
            }

            IAddGroupView addGroupView = CsrsFrameworkHelper.ResolveContainerObject<IAddGroupView>("AddGroupTreeNodeView");
            addGroupView.InitializeAddNewPopUp(oldName,
                                                m_AddNewHeader,
                                                m_AddNewLabel,
                                                this.m_RegExForName,
                                                validationRule);
            this.m_AddNewName = addGroupView.AddNewName;

            // Adding needs a non-empty name; renaming needs one that differs ignoring case, so
            // "Col1" to "COL1" cancels, and m_AddNewName must be non-null there.
            bool newSectionCondition = !IsAddNewInRenameMode && !string.IsNullOrEmpty(m_AddNewName);
            bool renameSectionCondition = IsAddNewInRenameMode && ((ColumnDefinition)SelectedColumn).Name.ToString().ToLower() != m_AddNewName.ToLower();

            if (newSectionCondition || renameSectionCondition)
            {
                AddNewFinishedCmd_Execute(null);
            }
            else
            {
                AddNewCancelCmd_Execute(null);
            }
        }

        private void AddSectionCmd_Execute(object param)
        {
            AddNewContext = AddNewContext.Section;
            // Queued at ContextIdle, so the popup opens only after the current command and pending
            // higher-priority dispatcher work finish.
            Application.Current.Dispatcher.BeginInvoke(new Action(TriggerAddNew), DispatcherPriority.ContextIdle);
        }

        /// <summary>
        /// Creates a new section
        /// </summary>
        private ColumnSectionDefinition AddNewSection(string name)
        {
            // The section starts with the given name and a new ColumnSectionProperties object.
            var section = new ColumnSectionDefinition();
            section.Name.Value = name;
            var columnSectionProperties = new ColumnSectionProperties();
            section.SProp = columnSectionProperties;

            return section;
        }

        private void ReFormatSectionProp()
        {
            // Clears and refills the same collection, so bound views keep their instance;
            // ReFormatSectionProp_Batchrerun swaps in a new one instead.
            this.AllSectionProp.Clear();

            if (SelectedSection == null)
                return;

            AllSectionProp.Add(SelectedSection.Length);
            AllSectionProp.Add(SelectedSection.Thickness);
            AllSectionProp.Add(SelectedSection.Area);
            AllSectionProp.Add(SelectedSection.MomentOfInertiaY);
            AllSectionProp.Add(SelectedSection.MomentOfInertiaZ);
            AllSectionProp.Add(SelectedSection.RadiusOfGyrationY);
            AllSectionProp.Add(SelectedSection.RadiusOfGyrationZ);
            AllSectionProp.Add(SelectedSection.ZshearToCenterline);
        }

        public void ReFormatSectionProp_Batchrerun()
        {
            // Unlike ReFormatSectionProp, this replaces the collection object, so anything holding
            // the old instance stops seeing updates.
            AllSectionProp = null;
            AllSectionProp = new ObservableCollection<NDataAttribute<double>>();

            if (SelectedSection == null)
                return;

            AllSectionProp.Add(SelectedSection.Length);
            AllSectionProp.Add(SelectedSection.Thickness);
            AllSectionProp.Add(SelectedSection.Area);
            AllSectionProp.Add(SelectedSection.MomentOfInertiaY);
            AllSectionProp.Add(SelectedSection.MomentOfInertiaZ);
            AllSectionProp.Add(SelectedSection.RadiusOfGyrationY);
            AllSectionProp.Add(SelectedSection.RadiusOfGyrationZ);
            AllSectionProp.Add(SelectedSection.ZshearToCenterline);
        }

        private void RaiseSectionChanged()
        {
            // Raises notifications for the section-dependent bindings and re-queries CanExecute on
            // the add and clone commands.
            RaisePropertyChanged("SelectedSectionType");
            RaisePropertyChanged("AreSectionPropertiesEditable");
            RaisePropertyChanged("IsCrossSectionEnabled");
            RaisePropertyChanged("IsSectionInUse");
            ((DelegateCommandBase)this.AddSectionCmd).RaiseCanExecuteChanged();
            ((DelegateCommandBase)this.CloneSectionCmd).RaiseCanExecuteChanged();
        }        
        
        void m_SocketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            // Invoke runs the handler synchronously on the UI thread; nothing happens when there
            // is no WPF Application.
            if (Application.Current != null)
                Application.Current.Dispatcher.Invoke(new Action<string>(HandleMessageFromPatran), e.Message);
        }

        /// <summary>
        /// Prefixes are tested in order and only the first match acts; txtMessage holds every
        /// message, matched or not.
        /// </summary>
        private void HandleMessageFromPatran(string Message)
        {
            txtMessage = Message;
            if (Message.Contains("Group|Modified|") && m_ActiveGroupTreeNode != null)
            {
                // Builds the pipe-delimited command with the value 8 and the active group's name.
                var query = new StringBuilder("csrs_group.write_elist");
                query.AppendFormat("|{0}", 8);
                query.AppendFormat("|{0}", m_ActiveGroupTreeNode.Name);

                m_SocketServices.SendMessage(query.ToString());
            }
            else if (Message.Contains("Group|SHM|Modified|"))
            {
                m_Dac.CloseGroup();
                if (SelectedColumn != null)
                    CopyElementsFromSHM(SelectedColumn);
            }
            else if (Message.Contains("Group|Elem_ids_written|") && m_ActiveGroupTreeNode != null)
            {
                // First throws if no column has the active group node's name.
                var column = this.AllColumns.First(c => c.Name.Equals(m_ActiveGroupTreeNode.Name));

                SelectedColumn = column;
                UpdateHighestColumnMessage();
                // Clearing the node makes later "Group|Modified|" and "Group|Elem_ids_written|"
                // messages do nothing until it is set again.
                m_ActiveGroupTreeNode = null;
            }
            else if (Message.Contains("ColBuck|ElementsWritten|"))
            {
                // Assigning the column to itself goes through the property setter again with the
                // same value.
                SelectedColumn = SelectedColumn;
                UpdateHighestColumnMessage();
                if (SelectedColumn != null)
                    CopyElementsFromSHM(SelectedColumn);
            }
        }        
        
        private void SendCommandForSHMClose()
        {
            // Uses the same value 8 as the write_elist command and the ReadGroup call.
            var query = new StringBuilder("csrs_group.close_shm");
            query.AppendFormat("|{0}", 8);

            m_SocketServices.SendMessage(query.ToString());
        }

        private void CopyElementsFromSHM(ColumnDefinition column)
        {
            // ElemIds is cleared before reading, so an empty read or one over the limit leaves the
            // column with no elements.
            var  elemIds = column.ElemIds;
            elemIds.Clear();            
            List<string> names = new List<string>();
            List<List<int>> ids = new List<List<int>>();
            List<List<int>> coincontids = new List<List<int>>();
            // Each call replaces m_Dac with a new DataAccess, and the group is closed right after
            // it is read.
            m_Dac = new DataAccess();
            m_Dac.ReadGroup(8.ToString(), names, ids, coincontids);
            m_Dac.CloseGroup();
            // Counting takes a result with no lists as zero, so a read that returns no group at
            // all is treated as empty.
            int count = (ids.Any() ? ids.First().Count : 0) + (coincontids.Any() ? coincontids.First().Count : 0);

            if (count > 0)
            {
                // The limit counts undeduplicated ids; for example, 1000 ids plus 600 coincident
                // ids gives 1600, so the message is shown and the method returns before the
                // edit-state refresh or the LastEditedColumn update.
                if (count > 1500)
                {
                    m_dialogService.ShowMessage("Column Buckling",
                                                string.Format(ResourceWrapper.GetResource("GCB0015"), count, 1500),
                                                MessageBoxButton.OK, MessageBoxImage.Hand, null);
                    return;
                }

                // Distinct removes duplicates only within each list, so an id present in both
                // lists is added twice.
                elemIds.AddRange(ids.First().Distinct());
                elemIds.AddRange(coincontids.First().Distinct());

                // Results are confirmed and cleared only when some elements were read.
                ConfirmAndClearEvalResult(column);
            }

            // Edit state is refreshed only for the selected column, but LastEditedColumn is
            // recorded even when nothing was read.
            if(column == SelectedColumn)
                RefreshColumnEditState();

            LastEditedColumn = column;
        }

        #endregion
    }
}
