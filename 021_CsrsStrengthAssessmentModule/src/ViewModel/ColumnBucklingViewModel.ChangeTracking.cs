/*
 * Tracks, confirms and undoes edits to the current column and its cross-section in the column
 * buckling screen. Property-change handlers on the column, the section and the section's
 * dimensions send edits made after an evaluation exists to ObserveColumnChangeForReset. A rejected
 * change is rolled back by UndoColumnChanges, which queues its work on the WPF dispatcher behind a
 * flag that makes those handlers ignore the changes the rollback itself causes. The file also
 * handles the OK and Cancel actions, the load case popup, the choice of cross-section control, and
 * the grid of member element IDs.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using Csrs.StrengthAssessmentModule.Views;
using Csrs.StrengthAssessmentModule.Views.CrossSections;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Csrs.DataModelEntities.Model;
using System.Windows.Threading;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class ColumnBucklingViewModel : BaseViewModel
    {

        #region UndoHandling
        /// <summary>
        /// Maps the undo context to one reset action and returns without doing anything when no
        /// case matches, for example for UndoContext.None. The action runs later on the dispatcher
        /// and receives resetVal as its argument.
        /// </summary>
        private void UndoColumnChanges(UndoContext context, object resetVal)
        {
            // These two actions bracket the reset so that m_IsResetInProgress is true while it
            // runs, which makes both PropertyChanged handlers return early.
            Action<object> resetInProgress = (o) => m_IsResetInProgress = true;
            Action<object> resetInProgressComplete = (o) => m_IsResetInProgress = false;

            Action<object> resetAction = null;

            switch (context)
            {
                case UndoContext.ColumnName:
                    resetAction = (o) => this.ResetCurrentColumn();
                    break;
                case UndoContext.ColumnDefinition:
                    resetAction = (o) => this.ObserveColumnPropertiesAndReset(o as string);
                    break;
                case UndoContext.SectionName:
                    resetAction = (o) => this.ResetCurrentSection();
                    break;
                case UndoContext.SectionDefinition:
                case UndoContext.SectionProperties:
                    resetAction = (o) => this.ObserveSectionPropertiesAndReset(o as string);
                    break;
                case UndoContext.SectionType:
                    // resetVal is read here and captured by the lambda, so the section type to
                    // restore is fixed when the undo is requested.
                    string section_Type = resetVal as string;
                    resetAction = (o) =>
                    {
                        // The old column type entry is deselected and stored as the last selected
                        // type. The view is then asked to reset only when a column exists and its
                        // section values are filled in.
                        var reset = true;
                        if (!string.IsNullOrEmpty(section_Type))
                        {
                            var typeModel = ColumnType_List.Where(e => e.ColumnSectionType.ToString() == section_Type).FirstOrDefault();
                            if (typeModel != null)
                            {
                                typeModel.IsColumnTypeSelected = false;
                                CurrentObservableClass.m_LastSelectedColumnType = typeModel;
                            }
                        }
                        //if some of the dimensions are not fill then opening dialog on change is not required
                        if (m_CurrentColumn == null)
                        {
                            // With no current column there is nothing to reopen the dialog for.
                            reset = false;
                        }
                        else if ((ColumnType != (int)ColumnSectionTypes.Other_Shape && m_CurrentColumn.ActualSection1_Area == 0) ||
                          (ColumnType == (int)ColumnSectionTypes.Other_Shape && m_CurrentColumn.ActualSection1_ZAxis == 0 ||
                          m_CurrentColumn.ActualSection1_ZWeak == 0 || m_CurrentColumn.ActualSection1_PAxis == 0 || m_CurrentColumn.ActualSection1_PWeak == 0))
                        {
                            // A zero section value means the dimensions are incomplete. For
                            // example, a non-Other type with ActualSection1_Area == 0 ends here
                            // with no view reset.
                            reset = false;
                        }
                        else
                        {
                            reset = true;
                        }

                        if (reset)
                        {
                            // The view is resolved from the container at the time the action runs,
                            // not when the undo is requested.
                            IColumnBucklingView columnBucklingView = m_Container.Resolve<IColumnBucklingView>();
                            columnBucklingView.OnReset(new PropertyChangedEventArgs("ColumnSectionType"));
                        }
                    };
                    break;
            }

            if (resetAction == null)
                return;
            // All three actions are queued at the same ContextIdle priority, so the dispatcher
            // runs them in the order they are queued: the flag is set, then the reset runs, then
            // the flag is cleared.
            this.DispatchAction(resetInProgress, null);
            this.DispatchAction(resetAction, resetVal);
            this.DispatchAction(resetInProgressComplete, null);
        }

        // After commit and before the reset, the UI needs to reload layouts. Hence adding Dispatch Idle Time action for reset
        private void DispatchAction(Action<object> action, object args)
        {
            Application.Current.Dispatcher.BeginInvoke(action, DispatcherPriority.ContextIdle, args);
        }
        #endregion

        /// <summary>
        /// Restores the remembered column by reselecting it. If nothing is remembered, it raises
        /// NotifyReset with "column" instead.
        /// </summary>
        private void ResetCurrentColumn()
        {
            if (m_LastSelectedColumn != null)
            {
                var column = m_LastSelectedColumn;
                // The field is emptied before the reselect call, so SelectedListViewColumn starts
                // with no remembered column.
                m_LastSelectedColumn = null;
                SelectedListViewColumn(column as object);
                return;
            }
            if (NotifyReset != null)
                NotifyReset(this, new PropertyChangedEventArgs("column"));
        }

        /// <summary>
        /// Works like ResetCurrentColumn for the section list, raising NotifyReset with "section"
        /// when nothing is remembered.
        /// </summary>
        private void ResetCurrentSection()
        {
            if (m_LastSelectedSection != null)
            {
                var section = m_LastSelectedSection;
                m_LastSelectedSection = null;
                this.SelectedListViewColumnSection(section);
                return;
            }
            if (NotifyReset != null)
                NotifyReset(this, new PropertyChangedEventArgs("section"));
        }

        private void OnCancel(object args)
        {
            m_AddNewName = string.Empty;
            // With no active undo context the context stays None, so UndoColumnChanges finds no
            // action and nothing is rolled back.
            UndoContext context = UndoContext == UndoContext.None ? UndoContext.None : UndoContext.ColumnDefinition;
            // Cancelling a pending tab switch only clears the flag; no edits are undone in that
            // case.
            if (IsMultiTabSelectionInProgress)
            {
                this.IsMultiTabSelectionInProgress = false;
                return;
            }
            this.UndoColumnChanges(context, null);
        }

        /// <summary>
        /// With no undo context, OK either commits and switches to the pending name or saves and
        /// evaluates. Otherwise the edit goes through CommitOrUndo. In every branch the switch flag
        /// and the pending name are cleared afterwards.
        /// </summary>
        private void OnOk(object args)
        {
            if (UndoContext == UndoContext.None)
            {
                if (IsMultiTabSelectionInProgress)
                {
                    CommitAndSwitch(Column, m_AddNewName);
                }
                else
                {
                    this.SaveGeometricParametersAndEvaluate();
                }
            }
            else
            {
                CommitOrUndo();
            }
            IsMultiTabSelectionInProgress = false;
            m_AddNewName = string.Empty;
        }

        #region Load Data Evaluation

        /// <summary>
        /// When the column's load case ID list is empty but selected load cases exist, the selected
        /// IDs are copied into the list without duplicates before the popup opens. For example,
        /// selected cases with IDs 3, 3 and 8 give the list [3, 8]. When the ID list already has
        /// entries, the selection is cleared instead.
        /// </summary>
        private void OpenLoadCaseDetails_Execute(object args)
        {
            var loadCase = CsrsFrameworkHelper.ResolveContainerObject<ILoadCaseView>("LoadCaseDetailsView");

            if (Get_LoadCase_List(GetColumnLoadCase(Column)).Count == 0 && GetSelectedLoadCases(GetColumnLoadCase(Column)).Count > 0)
            {
                foreach (LoadCase selectedLoadCase in GetSelectedLoadCases(GetColumnLoadCase(Column)))
                {
                    // Null entries in the selection are skipped; LoadCaseID.Value is read without
                    // a HasValue check.
                    if (selectedLoadCase == null)
                        continue;
                    if (!Get_LoadCase_List(GetColumnLoadCase(Column)).Contains(selectedLoadCase.LoadCaseID.Value))
                        Get_LoadCase_List(GetColumnLoadCase(Column)).Add(selectedLoadCase.LoadCaseID.Value);
                }
            }
            else
            {
                GetSelectedLoadCases(GetColumnLoadCase(Column)).Clear();
            }
            DisplayPopupMessageBox(loadCase, Get_LoadCase_List(GetColumnLoadCase(Column)), true, false, m_loadCaseDetailsCallBack, isCancelVisible: false, isSelectionEnable: true);
            // Refreshes the column's view data once the popup call returns.
            RefreshViewData(Column);
        }

        private void GetSelectedLoadCaseIDs(object param)
        {
            // Expects a List<int>. The ObservableCollection copies its elements, so later changes
            // to the list do not reach SelectedLoadCaseIDs.
            if (param != null)
                SelectedLoadCaseIDs = new ObservableCollection<int>(param as List<int>);
        }
        #endregion

        /// <summary>
        /// Picks the cross-section drawing control for the section type, resolving each control
        /// from the Unity container. A missing section or type clears the control. A type value
        /// without a case leaves the previous control in place.
        /// </summary>
        private void ResolveUserControl()
        {
            if (Section == null || !Section.ColumnSectionType.HasValue)
            {
                CrossSectionUserControl = null;
                return;
            }

            switch ((Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionType)(Section.ColumnSectionType))
            {
                case Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionType.Section1:
                    CrossSectionUserControl = m_Container.Resolve<T_Inverted_Section_2>();
                    break;
                case Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionType.Section2:
                    CrossSectionUserControl = m_Container.Resolve<T_Inverted_Section>();
                    break;
                case Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionType.Section3:
                    CrossSectionUserControl = m_Container.Resolve<L_Double_Section>();
                    break;
                case Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionType.Section4:
                    CrossSectionUserControl = m_Container.Resolve<I_Section>();
                    break;
                case Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionType.Other:
                    CrossSectionUserControl = m_Container.Resolve<OtherSection>();
                    break;
            }
        }
        /// <summary>
        /// Returns true without doing anything unless the given column is the current Column.
        /// Otherwise it writes the non-blank element IDs from the grid back to the column and
        /// returns the editor result when they changed.
        /// </summary>
        private bool SaveElementsForColumn(ColumnDefinition column)
        {
            if (column == null || column != Column)
                return true;
            var elementIds = Column_Elements.Where(e => e.ElementID.HasValue).Select(e => e.ElementID.Value).ToList();

            // Deferred query: it is evaluated by Any and again by string.Join, and both times it
            // yields each ID that appears more than once.
            var duplicateElements =
                from elm in elementIds
                group elm by elm into @group
                where @group.Count() > 1
                select @group.Key;
            var msg = new StringBuilder();
            if (duplicateElements.Any())
            {
                msg.AppendFormat("Duplicate Element Ids for column {0} - {1}.", column.ColumnId, string.Join(",", duplicateElements));
                msg.AppendLine();
                msg.Append("These duplicate elements are replaced with single element respectively.");
                m_dialogService.Show("Column Buckling", msg.ToString(), MessageBoxButton.OK, MessageBoxImage.Hand);
                // For grid IDs 5, 7, 5 the user is told about 5, and the grid is rebuilt as 5, 7,
                // keeping first occurrences. The rebuilt grid holds no blank rows.
                Column_Elements.Clear();
                Column_Elements.AddRange(elementIds.Distinct().Select(e => new ColumnElementViewModel(e)));
            }
            // SequenceEqual compares order as well as content, so a reordered list counts as a
            // change.
            if (column.Member_Elements.SequenceEqual(elementIds.Distinct()))
                return true;
            column.Member_Elements.Clear();
            column.Member_Elements.AddRange(elementIds.Distinct());

            // Completion image and status are refreshed whatever the editor returns, and its
            // result becomes the return value.
            bool result = DisplayColumnEditor(column);
            SetColumnCompletionImageStatus(column);
            RefreshColumnStatus(column);
            return result;
        }

        /// <summary>
        /// Fills the grid with the column's elements and pads it with blank rows up to 16. For
        /// example, 3 elements give 13 blank rows, and 20 elements give no blank rows.
        /// </summary>
        private void RefreshElements()
        {
            int max = 16;
            Column_Elements.Clear();
            int count = 0;
            if (m_CurrentColumn != null)
            {
                Column_Elements.AddRange(Column.Member_Elements.Select(e => new ColumnElementViewModel(e)));
                count = m_CurrentColumn.Member_Elements.Count;
            }
            for (int index = count; index < max; ++index)
            {
                Column_Elements.Add(new ColumnElementViewModel());
            }
        }

        /// <summary>
        /// Returns the CommitOrUndo result. On true the column state and completion image are
        /// updated. On false the edits for the given context are rolled back through the
        /// dispatcher.
        /// </summary>
        private bool ConfirmCommitOrUndo(UndoContext context, object undoObject)
        {
            var result = CommitOrUndo(Column);
            if (result)
            {
                this.UpdateColumnState(Column);
                this.SetColumnCompletionImageStatus(Column);
                return result;
            }

            this.UndoColumnChanges(context, undoObject);
            return result;

        }

        private void ObserveColumnChange()
        {
            // The flag prevents a second subscription to the same column. Subscribing happens only
            // once evaluation results exist.
            if (m_IsColumnObserved)
            {
                return;
            }
            if (Column == null || !Column.ColumnBucklingEvaluationResults.Any())
                return;
            m_IsColumnObserved = true;
            Column.PropertyChanged += new PropertyChangedEventHandler(CurrentColumn_PropertyChanged);
        }

        /// <summary>
        /// Has no guard flag, so every call adds another pair of handlers. Each call should be
        /// matched by UnobserveSectionChange on the same Section before Section changes.
        /// </summary>
        private void ObserveSectionChange()
        {
            if (Section != null)
            {
                Section.PropertyChanged += new PropertyChangedEventHandler(CurrentSection_PropertyChanged);
                Section.Dimensions.PropertyChanged += new PropertyChangedEventHandler(CurrentSection_PropertyChanged);
            }
        }

        /// <summary>
        /// Should run while Column still refers to the observed object, or the handler stays
        /// attached to it. Removing a new delegate works because delegates with the same target and
        /// method compare equal.
        /// </summary>
        private void UnobserveColumnChange()
        {
            m_IsColumnObserved = false;
            if (Column != null)
                Column.PropertyChanged -= new PropertyChangedEventHandler(CurrentColumn_PropertyChanged);
        }

        private void UnobserveSectionChange()
        {
            if (Section != null)
            {
                Section.PropertyChanged -= new PropertyChangedEventHandler(CurrentSection_PropertyChanged);
                Section.Dimensions.PropertyChanged -= new PropertyChangedEventHandler(CurrentSection_PropertyChanged);
            }
        }

        #region Change Event Callbacks

        /// <summary>
        /// Ignores changes made during a reset, name changes and columns without evaluation
        /// results. Every other change is passed to ObserveColumnChangeForReset before the type
        /// check.
        /// </summary>
        private void CurrentColumn_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var propName = e.PropertyName;
            if (m_IsResetInProgress)
                return;

            if (propName.Equals(nameof(Column.ColumnName)))
                return;

            if (!Column.ColumnBucklingEvaluationResults.Any())
                return;

            if (ObserveColumnChangeForReset(UndoContext.ColumnDefinition, propName) && propName.Equals(nameof(Column.ColumnDefinitionType)) &&
            Column.ColumnDefinitionType.HasValue && Column.ColumnDefinitionType == Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnStructureType.Geometric_Parameters)
            {
                // Switching the definition to Geometric_Parameters after a confirmed change
                // refreshes load cases, clears end constraints and resets the column image status.
                UpdateLoadCases();
                Column.EndConstraints = null;
                ResetColumnImageStatus();
            }
        }

        private void CurrentSection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var propName = e.PropertyName;
            // A change on the section definition itself is SectionDefinition. Any other sender,
            // such as the Dimensions object subscribed alongside it, is SectionProperties.
            UndoContext context = UndoContext.SectionDefinition;
            if (sender is ColumnSectionDefinition)
                context = UndoContext.SectionDefinition;
            else
                context = UndoContext.SectionProperties;
            if (m_IsResetInProgress)
                return;

            // Before any evaluation exists there is nothing to undo. Only dimension edits on the
            // definition reset the section image, without confirmation.
            if (Column == null || !Column.ColumnBucklingEvaluationResults.Any())
            {
                if (context.Equals(UndoContext.SectionDefinition) && IsDimensionChanged(propName))
                    this.ResetSectionImageStatus();
                return;
            }

            // Section type changes are excluded here; they are undone through the SectionType
            // context.
            if (propName.Equals(nameof(Section.ColumnSectionType)))
                return;

            if (ObserveColumnChangeForReset(context, propName) && context == UndoContext.SectionDefinition)
                this.ResetSectionImageStatus();
        }

        /// <summary>
        /// Returns true when the property name belongs to any of the four dimension sets, compared
        /// as strings. The combined list is rebuilt on every call.
        /// </summary>
        private bool IsDimensionChanged(string propName)
        {
            List<string> dimensions = ColumnSectionDefinition.Section1_Dimensions.Concat(ColumnSectionDefinition.Section2_Dimensions)
                .Concat(ColumnSectionDefinition.Section3_Dimensions)
                .Concat(ColumnSectionDefinition.Section4_Dimensions).Distinct().Select(d => d.ToString()).ToList();

            return dimensions.Contains(propName);
        }
        #endregion

    }
}
