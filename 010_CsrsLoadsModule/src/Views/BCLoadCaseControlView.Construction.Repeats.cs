/*
 * Code-behind for the bulk carrier load case screen. Most handlers cast DataContext to
 * BCLoadCaseViewModel and pass the grid cell, row data or combo value to one of its methods. The
 * grid Loaded handlers and the block loading check box do more: they select a grid's active
 * record, raise Enter key presses and run cell commands through the keyboard's active source, and
 * then clear the selection again. Some of these replays depend on, and reset, the main window's
 * MainViewModel state (History, IsDirty, SelectedLeftView). The two filter drop-down handlers
 * build the load case number choices from the view model's loadCaseList.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Windows.Behaviors;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Csrs.UserinterfaceUtil;
using Csrs.LoadsModule.ViewModels;
using System.Collections.Generic;
using DataModelEntities = Csrs.DataModelEntities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities;
using Csrs.CustomControls;
using Infragistics.Windows.Editors;
using Base = Csrs.Common.Base;
using Infragistics.Collections;
using System.Windows.Automation.Peers;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for BCLoadCaseControlView.xaml
    /// </summary>
    public partial class BCLoadCaseControlView : Base.BaseView
    {
        /// <summary>
        /// Handler for LDCS tab change click to show selcted tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void LDCS_TabChanged(object sender, SelectionChangedEventArgs e)
        {
            // The first added item is taken to be the newly chosen tab, and its LabelName becomes
            // the view model's selected label name; nothing happens before a DataContext is set.
            if (DataContext != null)
            {
                (DataContext as BCLoadCaseViewModel).SelectedLebelName = ((CsrsTabItem)e.AddedItems[0]).LabelName;
            }
        }
        /// <summary>
        /// Event handler for strength pattern row selection change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _xdg_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            (DataContext as BCLoadCaseViewModel).SelectedRowId = (e.NewSelectedItems.Records.Count >= 1) ? ((LoadPattern)e.NewSelectedItems.Records[0].Data).LoadPatternID.ToString() : 0.ToString();
        }

        /// <summary>
        /// save strngth load pattern on click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_StrengthSaveLoadPattern_Click(object sender, RoutedEventArgs e)
        {
            (DataContext as BCLoadCaseViewModel).StrengthSaveLoadPattern();
        }
        /// <summary>
        /// event handler for strength  load pattern cell updation.
        /// Updates the yield margin and psuedo yield margin to corresponding  LoadPatterns
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void xdg_BulkStrengthLoadPattern_CellUpdated(object sender, CellUpdatedEventArgs args)
        {
            CsrsNumericTextBox ct = new CsrsNumericTextBox();
            // Stays false, so nothing is forwarded, when the row has no record or when the cell
            // value and the text value are both null.
            bool conditionBoundary = false;
            if (args.Cell.OwnerRow.Record != null && (args.Cell.Value != null || ct.TextValue != null))
            {
                LoadPattern l = args.Cell.OwnerRow.Data as LoadPattern;
                // A pattern with LoadPatternID 0 forwards an edit in any column; one with an id
                // above 0 forwards only SRPattern, RampLoadingRate or RampDischargeRate edits (the
                // key is trimmed first); a negative id forwards nothing. Example: id 4, column
                // "RampLoadingRate" gives true, and column "Name" gives false.
                conditionBoundary = (l.LoadPatternID > 0 && 
                    (args.Cell.Column.Key.ToString().Trim() == "SRPattern" || args.Cell.Column.Key.ToString().Trim() == "RampLoadingRate" || args.Cell.Column.Key.ToString().Trim() == "RampDischargeRate")) || l.LoadPatternID == 0;
            }
            // Only qualifying edits reach the view model, which updates the pattern from the
            // edited cell.
            if (conditionBoundary)
            {
                (DataContext as BCLoadCaseViewModel).UpdateStrCellValue(args.Cell);
            }
        }
        /// <summary>
        /// A left click on a record that is already selected clears every selected row and cell of
        /// the strength pattern grid, so the click does not leave that record selected.
        /// </summary>
        private void xdg_OilTankerStrengthLoadPattern_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //Disable onfocus selection of records on left clicking records in dataGrid
            var dependencyObject = e.OriginalSource as System.Windows.DependencyObject;
            // Walks up from the clicked element to its record presenter; the result is null for
            // clicks outside a record, and then the selection is kept.
            var row = DataPresenterCommands.FindAncestorDataRecordPresenter(dependencyObject);
            if (row != null && row.DataRecord.IsSelected)
            {
                xdg_BulkCStrengthLoadPatterns.ClearSelectedRows();
                xdg_BulkCStrengthLoadPatterns.ClearSelectedCells();
            }
        }
        /// <summary>
        /// Same clearing as the left click handler, for a double click on an already selected
        /// record.
        /// </summary>
        private void xdg_BulkCStrengthLoadPattern_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            //Disable onfocus selection of records on mousedoubleclick selecting records in dataGrid
            DependencyObject dependencyObject = (DependencyObject)e.OriginalSource;
            // Null when the double click is not inside a record, and then nothing is cleared.
            DataRecordPresenter row = DataPresenterCommands.FindAncestorDataRecordPresenter(dependencyObject);
            if (row != null && row.DataRecord.IsSelected)
            {
                xdg_BulkCStrengthLoadPatterns.ClearSelectedRows();
                xdg_BulkCStrengthLoadPatterns.ClearSelectedCells();
            }
        }
        /// <summary>
        /// event handler for txt FSA-SSA value change to update in Load  Pattern
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BC_CargoHoldMassCondition_Changed(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The combo sits inside a grid row, so the nearest record presenter's DataContext is
            // the LoadPattern being edited; it goes to the view model with the chosen value.
            XamComboEditor hmc = sender as XamComboEditor;
            (DataContext as BCLoadCaseViewModel).BC_CargoHoldMassCondition_Changed(hmc.FindAncestor<CsrsDataRecordPresenter>().DataContext as LoadPattern, e.NewValue);
            _gridStrLoadPattern.RefreshEditors();//For Yield condition to update dipsplay values of YLDwhenFlodandwater value changed
        }
        /// <summary>
        /// Event Handler for Analisys type change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AnalysisType_Changed(object sender, RoutedEventArgs e)
        {
            // A direct cast, so a DataContext of another type throws here rather than being
            // skipped.
            BCLoadCaseViewModel viewModel = (BCLoadCaseViewModel)DataContext;
            // Filters for the current load case are cleared before columns are shown or hidden for
            // the new analysis type.
            viewModel.StrengthClearFilters(viewModel.LdcsLoadCase.LoadCaseID);
            viewModel.ShowHideColumns();
        }
        /// <summary>
        /// Reset Load Patterns
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_ResetBCloadpatterns(object sender, RoutedEventArgs e)
        {
            (DataContext as BCLoadCaseViewModel).StrengthResetLoadPattern();            
        }
        /// <summary>
        /// LoadPattern configuration changed for strength loadcase
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadPattern_Changed(object sender, RoutedPropertyChangedEventArgs<object> e)
        {

            // A cleared combo (null new value) or a sender of another type changes nothing.
            if (!(sender is XamComboEditor cmb) || e.NewValue==null)
            {
                return;
            }

          var dataRecordPresenter= cmb.FindAncestor<CsrsDataRecordPresenter>();
          // A strength load case in the ancestor row is handled as strength, any other load case
          // there as fatigue; without such a row nothing is done.
          if (dataRecordPresenter!=null && dataRecordPresenter.DataContext is LoadCase strLdCase && strLdCase.IsStrength)
            {
              (DataContext as BCLoadCaseViewModel).StrengthLoadpattern_Changed(strLdCase);
            }
            else if (dataRecordPresenter?.DataContext is LoadCase fltLdCase)
            {
                (DataContext as BCLoadCaseViewModel).FatigueLoadpattern_Changed(fltLdCase);
            }
        }
       

       

        /// <summary>
        /// Strength Load Case grid loaded
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BulkCStrengthLoadCaseGrid_Loaded(object sender, RoutedEventArgs e)
        {
            BCLoadCaseViewModel viewModel = (BCLoadCaseViewModel)DataContext;
            // Taken when the flag is 3 or -3, the selected pattern has fewer than 7 load cases and
            // no load case is selected; otherwise the later branches are tried in order.
            if (Math.Abs(viewModel.VesselGroup.ASBulkCarrierContinuousFlage) == 3 && viewModel.BCLoadCasesForSelectedLP.Count < 7  && viewModel.SelectedLoadCase == null)
            {
                // The key replay runs only when no load case is being added and the main window's
                // history is empty; otherwise only focus moves.
                if (!viewModel.IsAddLoadCase && ((MainViewModel)Application.Current.MainWindow.DataContext).History.Count == 0)
                {
                    // Selects the active record of the grid that holds gDBlockLoading, so the
                    // simulated keys below act on that record.
                    DataPresenterCommands.FindAncestorDataRecordPresenter((System.Windows.DependencyObject)gDBlockLoading).Selector.SetRecordIsSelected(DataPresenterCommands.FindAncestorDataRecordPresenter((System.Windows.DependencyObject)gDBlockLoading).Selector.ActiveRecord, true);
                    // Sends a KeyDown of Enter through the keyboard's active source, as if the
                    // user pressed it.
                    var caretEvent = Keyboard.KeyDownEvent;
                    var eventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Enter) { RoutedEvent = caretEvent };
                    Keyboard.PrimaryDevice.ActiveSource.RaiseEvent(eventArgs);
                    // Moves to the next cell, and a second Enter follows.
                    DataPresenterCommands.FindAncestorDataRecordPresenter((System.Windows.DependencyObject)gDBlockLoading).Selector.ExecuteCommand(DataPresenterCommands.NextCell);
                    eventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Enter) { RoutedEvent = caretEvent };
                    Keyboard.PrimaryDevice.ActiveSource.RaiseEvent(eventArgs);
                    // Focus moves to the forward text box before the third Enter is raised.
                    this.txtMBLKFWD.Focus();
                    eventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Enter) { RoutedEvent = caretEvent };
                    // After this last Enter the main window's IsDirty is set back to false, so the
                    // simulated keys alone do not leave the screen marked as changed.
                    Keyboard.PrimaryDevice.ActiveSource.RaiseEvent(eventArgs);
                    ((MainViewModel)Application.Current.MainWindow.DataContext).IsDirty = false;
                    // Deselects the same active record, undoing the selection made at the start.
                    DataPresenterCommands.FindAncestorDataRecordPresenter((System.Windows.DependencyObject)gDBlockLoading).Selector.SetRecordIsSelected(DataPresenterCommands.FindAncestorDataRecordPresenter((System.Windows.DependencyObject)gDBlockLoading).Selector.ActiveRecord, false);
                }
                else
                {
                    // Both boxes are focused in turn, so the middle box ends up with focus.
                    this.txtMBLKFWD.Focus();
                    this.txtMBLKMID.Focus();
                }
            }
            else if (viewModel.BCLoadCaseScenarioList.Count < 17)
            {
                // Reached when the first branch did not apply and there are fewer than 17
                // scenarios; focus moves only if no hold mass condition is set and the history is
                // empty.
                if (viewModel.HoldMassCondition == null && ((MainViewModel)Application.Current.MainWindow.DataContext).History.Count == 0)
                {
                    this.txtMBLKFWD.Focus();
                }
            }
            else if (((MainViewModel)System.Windows.Application.Current.MainWindow.DataContext).SelectedLeftView == "BC_StrengthLoadCase")
            {
                // Runs only when the main window's left view is BC_StrengthLoadCase. It replays on
                // the strength load case grid: select the active record, go to the first cell,
                // Enter, next cell, Enter, leave edit mode to the next cell, then deselect.
                var caretEvent = Keyboard.KeyDownEvent;
                DataPresenterCommands.FindAncestorDataRecordPresenter((DependencyObject)xdg_BulkCStrengthLoadCase).Selector.SetRecordIsSelected(DataPresenterCommands.FindAncestorDataRecordPresenter((DependencyObject)xdg_BulkCStrengthLoadCase).Selector.ActiveRecord, true);
                DataPresenterCommands.FindAncestorDataRecordPresenter((DependencyObject)xdg_BulkCStrengthLoadCase).Selector.ExecuteCommand(DataPresenterCommands.FirstCell);
                var eventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Enter) { RoutedEvent = caretEvent };
                Keyboard.PrimaryDevice.ActiveSource.RaiseEvent(eventArgs);
                DataPresenterCommands.FindAncestorDataRecordPresenter((DependencyObject)xdg_BulkCStrengthLoadCase).Selector.ExecuteCommand(DataPresenterCommands.NextCell);
                eventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Enter) { RoutedEvent = caretEvent };
                Keyboard.PrimaryDevice.ActiveSource.RaiseEvent(eventArgs);
                DataPresenterCommands.FindAncestorDataRecordPresenter((DependencyObject)xdg_BulkCStrengthLoadCase).Selector.ExecuteCommand(DataPresenterCommands.ExitEditModeAndMoveToNextCell);
                DataPresenterCommands.FindAncestorDataRecordPresenter((DependencyObject)xdg_BulkCStrengthLoadCase).Selector.SetRecordIsSelected(DataPresenterCommands.FindAncestorDataRecordPresenter((DependencyObject)xdg_BulkCStrengthLoadCase).Selector.ActiveRecord, false);
                // The left view is cleared after this, so the replay does not run again on the
                // next load until the main window sets that view again.
                this.txtMBLKFWD.Focus();
                ((MainViewModel)System.Windows.Application.Current.MainWindow.DataContext).SelectedLeftView = "";

            }
            else
            {
                // Fallback when no earlier branch matched.
                txtMBLKFWD.Focus();
            }
        }

        /// <summary>
        /// add load case for strength load cases
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_BC_AddLoadCaseClick(object sender, RoutedEventArgs e)
        {
            (DataContext as BCLoadCaseViewModel).StrengthAddLoadCase();
        }
        /// <summary>
        /// save/undo strength load case save/undo clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_StrengthSaveLoadCase(object sender, RoutedEventArgs e)
        {
            (DataContext as BCLoadCaseViewModel).StrengthLoadCaseUndo(true);            
        }
        /// <summary>
        /// event handler for condition cell updation. 
        /// Updates the selected loadcase parameterslike Loadpattern to other required fields
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void xdg_BCStrengthLoadCase_CellUpdated(object sender, CellUpdatedEventArgs args)
        {
            // Forwarded when the value differs from either the value before editing or the value
            // after editing. Example: before 3, after 3, value 3 is skipped, and before 3, after
            // 5, value 5 is forwarded.
            if (args.Cell.OwnerRow.Record != null && (!Equals(args.Cell.Value, args.Cell.EditingValueBeforeEdit) || !Equals(args.Cell.Value, args.Cell.EditingValueAfterEdit)))
            {
                (DataContext as BCLoadCaseViewModel).UpdateStrLoadCaseValue(args.Cell);
            }            
        }
        /// <summary>
        /// Event handler for B/C Lodcase mass condition changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BC_LoadCondition_Changed(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The LoadCase of the enclosing row and the chosen condition go to the view model.
            XamComboEditor condition = sender as XamComboEditor;

            (DataContext as BCLoadCaseViewModel).UpdateBCmasscondition(condition.FindAncestor<CsrsDataRecordPresenter>().DataContext as LoadCase,e.NewValue);
        }

        #region FatigueLoad
        /// <summary>
        /// load grid load event sets default pattern to first cell and fires keypress event to focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BulkCFatigueLoadCasesGrid_Loaded(object sender, RoutedEventArgs e)
        {
            BCLoadCaseViewModel viewModel = DataContext as BCLoadCaseViewModel;
            // When there is at most one fatigue lookup entry, or a load case is selected, the
            // fatigue patterns are rebuilt. They are the project's strength patterns with a
            // non-blank dead weight pattern, IsSinkingLoadPattern not true (null counts as not
            // sinking) and a name not in LstHidePattern, ordered by name. Otherwise the list is
            // left unchanged.
            if (viewModel.LoadCaseLookUpFatigue.Count <= 1 || viewModel.SelectedLoadCase != null)
            {
                ((BCLoadCaseViewModel)DataContext).BCFatigueLoadpattern = ((MainViewModel)Application.Current.MainWindow.DataContext).ProjectData.LoadPattern
               .Where(p => p.IsStrength && !string.IsNullOrWhiteSpace(p.DeadWeightPattern) && p.IsSinkingLoadPattern != true && !((BCLoadCaseViewModel)DataContext).LstHidePattern.Contains(p.LoadPatternName))
               .OrderBy(p => p.LoadPatternName).ToList();
            }
        }

        /// <summary>
        /// fatigue load pattern load 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void xdg_BulkCFatigueLoadPattern_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            // Redraws the fatigue pattern grid's editors after a selection change.
            _gridFatLoadPatterns.RefreshEditors();
        }
        #endregion




        private void BC_BlockLoadingChckClick(object sender, RoutedEventArgs e)
        {
            BCLoadCaseViewModel vm = (BCLoadCaseViewModel)DataContext;
            // Checked and unchecked run different replays on the gDBlockLoading grid; this handler
            // reads the view model's IsDirty and History, not the main window's.
            if (vm.BCBlockLoadingChck)
            {
                // With unsaved changes or history, only focus moves, so no simulated keys are
                // sent.
                if (!vm.IsDirty && vm.History.Count == 0)
                {
                    // Same sequence as the strength grid Loaded handler: select, Enter, next cell,
                    // Enter, focus, Enter.
                    DataPresenterCommands.FindAncestorDataRecordPresenter((System.Windows.DependencyObject)gDBlockLoading).Selector.SetRecordIsSelected(DataPresenterCommands.FindAncestorDataRecordPresenter((System.Windows.DependencyObject)gDBlockLoading).Selector.ActiveRecord, true);
                    var caretEvent = Keyboard.KeyDownEvent;
                    var eventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Enter) { RoutedEvent = caretEvent };
                    Keyboard.PrimaryDevice.ActiveSource.RaiseEvent(eventArgs);
                    DataPresenterCommands.FindAncestorDataRecordPresenter((System.Windows.DependencyObject)gDBlockLoading).Selector.ExecuteCommand(DataPresenterCommands.NextCell);
                    eventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Enter) { RoutedEvent = caretEvent };
                    Keyboard.PrimaryDevice.ActiveSource.RaiseEvent(eventArgs);
                    this.txtMBLKFWD.Focus();
                    eventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Enter) { RoutedEvent = caretEvent };
                    Keyboard.PrimaryDevice.ActiveSource.RaiseEvent(eventArgs);
                    // Resets the view model's dirty flag after the simulated keys.
                    vm.IsDirty = false;
                    // Deselects the record selected at the start.
                    DataPresenterCommands.FindAncestorDataRecordPresenter((System.Windows.DependencyObject)gDBlockLoading).Selector.SetRecordIsSelected(DataPresenterCommands.FindAncestorDataRecordPresenter((System.Windows.DependencyObject)gDBlockLoading).Selector.ActiveRecord, false);
                }
                else
                {
                    this.txtMBLKFWD.Focus();
                }
            }
            else
            {
                // On unchecking, the replay runs whatever the dirty state is: select, first cell,
                // Enter, next cell, Enter, leave edit mode to the next cell, deselect.
                var caretEvent = Keyboard.KeyDownEvent;
                DataPresenterCommands.FindAncestorDataRecordPresenter((DependencyObject)gDBlockLoading).Selector.SetRecordIsSelected(DataPresenterCommands.FindAncestorDataRecordPresenter((DependencyObject)gDBlockLoading).Selector.ActiveRecord, true);
                DataPresenterCommands.FindAncestorDataRecordPresenter((DependencyObject)gDBlockLoading).Selector.ExecuteCommand(DataPresenterCommands.FirstCell);
                var eventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Enter) { RoutedEvent = caretEvent };
                Keyboard.PrimaryDevice.ActiveSource.RaiseEvent(eventArgs);
                DataPresenterCommands.FindAncestorDataRecordPresenter((DependencyObject)gDBlockLoading).Selector.ExecuteCommand(DataPresenterCommands.NextCell);
                eventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.Enter) { RoutedEvent = caretEvent };
                Keyboard.PrimaryDevice.ActiveSource.RaiseEvent(eventArgs);
                DataPresenterCommands.FindAncestorDataRecordPresenter((DependencyObject)gDBlockLoading).Selector.ExecuteCommand(DataPresenterCommands.ExitEditModeAndMoveToNextCell);
                DataPresenterCommands.FindAncestorDataRecordPresenter((DependencyObject)gDBlockLoading).Selector.SetRecordIsSelected(DataPresenterCommands.FindAncestorDataRecordPresenter((DependencyObject)gDBlockLoading).Selector.ActiveRecord, false);
                // Focus ends on the forward text box in both outcomes.
                this.txtMBLKFWD.Focus();
            }
        }

        private void xdg_BulkCFatigueLoadCases_RecordFilterDropDownPopulating(object sender, RecordFilterDropDownPopulatingEventArgs e)
        {
            BCLoadCaseViewModel viewModel = (BCLoadCaseViewModel)DataContext;
            var field = e.Field;
            // The grid adds no values from its own data; only the items appended below, plus the
            // action items it already has, are offered.
            e.PopulateValues = false;
            switch (e.Field.Name)
            {
                case "LoadCaseNumber":
                    // Values are appended only while exactly two action items are present.
                    if ((e.RecordFilterDropDownItems.Where(x => x.HasAction).ToList() ?? new List<RecordFilterDropDownItem>()).Count == 2)
                    {
                        foreach (LoadCase lc in viewModel.loadCaseList)
                        {
                            // One item per load case in loadCaseList, shown as its number and
                            // filtering on equality. Example: numbers 1, 2 and 5 give the entries
                            // "1", "2" and "5".
                            RecordFilterDropDownItem[] recorddropdown = { new RecordFilterDropDownItem(lc.LoadCaseNumber.ToString(), lc.LoadCaseNumber, new Infragistics.Windows.DataPresenter.FieldComparisonCondition(field, ComparisonOperator.Equals, lc.LoadCaseNumber)) };
                            e.RecordFilterDropDownItems.AddRange(recorddropdown);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Keeps the whole event argument, so the view model can read the newly selected items.
        /// </summary>
        private void xdg_BulkCFatigueLoadCases_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            ((BCLoadCaseViewModel)DataContext).SelectedRow = (SelectedItemsChangedEventArgs)e;           
        }

        private void xdg_BulkCStrengthLoadCase_RecordFilterDropDownPopulating(object sender, RecordFilterDropDownPopulatingEventArgs e)
        {
            BCLoadCaseViewModel viewModel = (BCLoadCaseViewModel)DataContext;
            // Same filling as the fatigue grid's handler, written as one if: only the
            // LoadCaseNumber field gets values, and only when two action items exist.
            e.PopulateValues = false;
            if (e.Field.Name == "LoadCaseNumber" && (e.RecordFilterDropDownItems.Where(x => x.HasAction).ToList() ?? new List<RecordFilterDropDownItem>()).Count == 2)
            {
                foreach (LoadCase lc in viewModel.loadCaseList)
                {
                    // Each load case number becomes its own equality filter entry on the strength
                    // grid.
                    RecordFilterDropDownItem[] recorddropdown = { new RecordFilterDropDownItem(lc.LoadCaseNumber.ToString(), lc.LoadCaseNumber, new Infragistics.Windows.DataPresenter.FieldComparisonCondition(e.Field, ComparisonOperator.Equals, lc.LoadCaseNumber)) };
                    e.RecordFilterDropDownItems.AddRange(recorddropdown);
                }
            }
        }
    }
}
