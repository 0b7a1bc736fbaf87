/*
 * Extends the data grid's editing and selection so that cell edits feed an undo manager and row
 * selection stays in step with bindable properties. While an edit ends, OnEditModeEnding captures
 * the new text, resolves calculator-mask input and may open an undo change set; OnEditModeEnded
 * then records the change, either closing that set or registering a single change, and copies data
 * errors from the edited row. Records_CollectionChanged stores the index of an added or removed
 * record in m_recordChangedindex, and OnRecordsInViewChanged consumes it to select that row and
 * focus its first editable cell before resetting it to -1. Selection flows both ways: the
 * SelectedDataObjects and SelectedDataItems callbacks push data items or row indices into the
 * grid, while CsrsXamDataGrid_SelectedItemsChanged publishes the selected data items back through
 * ToSelectedItems.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Undo;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.DataPresenter.ValueRecordFilterDropDown;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Editors.Events;
using EditModeEndingEventArgs = Infragistics.Windows.DataPresenter.Events.EditModeEndingEventArgs;
using EditModeEndedEventArgs = Infragistics.Windows.DataPresenter.Events.EditModeEndedEventArgs;
using Infragistics.Windows.Selection;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using Csrs.Common.Base;
using System.Windows.Data;
using Csrs.Common.Interfaces;
using System.Windows.Controls;

namespace Csrs.CustomControls
{
    public partial class CsrsXamDataGrid : XamDataGrid
    {
        /// <summary>
        /// Runs while the editor still holds its value, so calculator input is turned into a number
        /// before the value is captured. Leading '=' characters are stripped and the rest is
        /// parsed, e.g. "=12.5" becomes 12.5; text that does not parse, such as "=3+4", leaves
        /// Value as it was.
        /// </summary>
        protected override void OnEditModeEnding(EditModeEndingEventArgs args)
        {
            // Holds the single identifier passed to BeginChangeSet for this edit.
            List<string> pid = new List<string>();
            string defaultValue = string.Empty;
            var numEditor = (args as EditModeEventArgs).Editor as Infragistics.Windows.Editors.XamNumericEditor;
            if (numEditor != null)
            {
                numEditor.ExecutingCommand -= _numEditor_ExecutingCommand;

                if (this.IsCalcMask(numEditor.Mask))
                {
                    var cond = numEditor.Text;
                    if (cond.StartsWith("="))
                    {
                        cond = cond.TrimStart(new char[] { '=' });
                        decimal parsed;
                        if (decimal.TryParse(cond, out parsed))
                            numEditor.Value = parsed;
                    }
                    // The editor's Tag holds the mask to restore after calculator entry;
                    // Convert.ToString turns a null Tag into an empty string.
                    numEditor.Mask = Convert.ToString(numEditor.Tag);
                }
            }

            // Convert.ToString yields an empty string for a null value, so a null cell and an
            // empty one compare as equal below and no undo entry is made.
            m_valueAfterEdit = Convert.ToString(args.Editor.Value);

            // defaultValue is only the text shown in the undo description; combo editors replace
            // it with their selected value below.
            defaultValue = m_valueAfterEdit.ToString();
            CellValuePresenter presenter = CellValuePresenter.FromCell(args.Cell);
            UnboundField ufield = presenter != null ? presenter.Field as UnboundField : null;
            // Only unbound fields with a binding are tracked; for any other field this method
            // records nothing before calling the base.
            if (ufield != null && ufield.Binding != null)
            {
                string bindingpath = (ufield.Binding as Binding).Path.Path;
                if (presenter != null)
                {
                    if (string.CompareOrdinal(m_valueAfterEdit, m_valueBeforeEdit) != 0)
                    {
                        // Removes ".Value" and ".Nvalue" from the binding path to name the field
                        // in the undo text, e.g. "Price.Value" becomes "Price".
                        string field = bindingpath.Replace(".Value", null).Replace(".Nvalue", null);

                        if (args.Editor is XamComboEditor)
                        {
                            defaultValue = GetComboSelectedValue(args.Editor as XamComboEditor);
                        }
                        // With value-change undo enabled, a change set is opened keyed by the
                        // grid's PersistId and the data item's hash code, and the edit joins that
                        // set only if one is actually open.
                        if (this.IsUndoValid(XamDataGridUndoSettings.ValueChange))
                        {
                            if (presenter.Record.DataItem != null)
                            {
                                pid.Add(this.PersistId + "-" + presenter.Record.DataItem.GetHashCode());
                                UndoManager.BeginChangeSet("Value Change '" + defaultValue + "' in " + field, pid, ChangeType.Data, ScreenType.GUI);
                            }
                            if (UndoManager.HasSet())
                            {
                                m_baseCmd.AddUndoRedoStack(this, presenter, m_valueBeforeEdit, m_valueAfterEdit, OperationinXamDataGrid.ChangeOnly);
                            }
                        }
                        else
                        {
                            // With value-change undo disabled, the edit is still pushed to the
                            // command stack, using SetinStack instead of ChangeOnly.
                            m_baseCmd.AddUndoRedoStack(this, presenter, m_valueBeforeEdit, m_valueAfterEdit, OperationinXamDataGrid.SetinStack);
                        }
                    }

                }

            }
            // The base call comes last so the undo bookkeeping above sees the value before the
            // grid commits it.
            base.OnEditModeEnding(args);
        }

        /// <summary>
        /// Wraps caller-supplied undo and redo actions in a Change, passing operation for both of
        /// its first two arguments.
        /// </summary>
        public void RegisterUndo(string operation, string value, Action undoAction, Action redoAction)
        {
            UndoManager.Register(new Change(operation, operation, value, undoAction, redoAction));
        }
        /// <summary>
        /// Builds the chain of logical parents on the first call, nearest first, stopping at the
        /// first parent that is not a FrameworkElement; later calls return the same cached list.
        /// </summary>
        public List<FrameworkElement> GetParents()
        {
            if (_parents == null)
            {
                _parents = _parents ?? new List<FrameworkElement>();
                var _parent = this.Parent as FrameworkElement;

                while (_parent != null)
                {
                    _parents.Add(_parent);
                    _parent = _parent.Parent as FrameworkElement;
                }
            }

            return _parents;
        }
        /// <summary>
        /// The base handler runs first, then the value is read again and compared with
        /// m_valueBeforeEdit. If the edited cell has a data error only its errors are copied;
        /// otherwise every cell in the record that has a data error is checked.
        /// </summary>
        protected override void OnEditModeEnded(EditModeEndedEventArgs args)
        {
            base.OnEditModeEnded(args);
            m_valueAfterEdit = Convert.ToString(args.Editor.Value);
            CellValuePresenter presenter = CellValuePresenter.FromCell(args.Cell);
            if (presenter != null)
            {
                if (string.CompareOrdinal(m_valueAfterEdit, m_valueBeforeEdit) != 0)
                {
                    if (presenter.HasDataError)
                    {
                        this.SetErrorsFromValuePresenter(presenter);
                    }
                    else
                    {
                        CellCollection collection = presenter.Record.Cells;
                        foreach (Cell ce in collection)
                        {
                            if (ce.HasDataError)
                            {
                                CellValuePresenter p1 = CellValuePresenter.FromCell(ce);
                                this.SetErrorsFromValuePresenter(p1);
                            }
                        }
                    }
                    // The undo entry is added in edit-mode ended only when no change set is open;
                    // otherwise the change joins the set opened while ending, which is closed.
                    if (this.IsUndoValid(XamDataGridUndoSettings.ValueChange))
                    {
                        if (!UndoManager.HasSet())
                        {
                            // No change set is open, so the edit is registered as one change whose
                            // undo and redo call m_baseCmd.
                            UndoManager.Register(new Change("ValueChange", "ValueChange", m_valueAfterEdit, new Action(m_baseCmd.Undo), new Action(m_baseCmd.Redo)));
                        }
                        else
                        {
                            m_baseCmd.AddUndoRedoStack(this, presenter, m_valueBeforeEdit, m_valueAfterEdit, OperationinXamDataGrid.ChangeOnly);
                            // Closes the change set opened in OnEditModeEnding, so the two
                            // handlers must stay paired for each edit.
                            UndoManager.EndChangeSet();
                        }
                    }
                    else
                    {
                        m_baseCmd.AddUndoRedoStack(this, presenter, m_valueBeforeEdit, m_valueAfterEdit, OperationinXamDataGrid.SetinStack);
                    }
                }
            }
            // The collection handler is one-shot: it is removed after every edit and also in
            // OnRecordsInViewChanged.
            this.Records.CollectionChanged -= Records_CollectionChanged;
        }

        /// <summary>
        /// Commits the current edit when rows are added or removed and stores the affected index
        /// for OnRecordsInViewChanged. After a removal the row that moved into the gap is selected:
        /// removing index 2 of 5 rows leaves 4 and selects the new row 2; removing index 4 leaves 4
        /// rows, 4 is not less than 4, so nothing is selected here and the later range check skips
        /// it.
        /// </summary>
        private void Records_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                this.EndEditMode(true, true);
                m_recordChangedindex = e.NewStartingIndex;
                return;
            }
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                this.EndEditMode(true, true);
                // If the grid is now empty, no index is stored and m_recordChangedindex keeps its
                // previous value.
                if (this.Records.Count > 0)
                {
                    if (e.OldStartingIndex < this.Records.Count)
                    {
                        this.Records[e.OldStartingIndex].IsSelected = true;
                    }

                    m_recordChangedindex = e.OldStartingIndex;
                }
            }
        }
        /// <summary>
        /// Resets m_currentSelectedCell to -1 so the selection callbacks stop reselecting a
        /// remembered cell column after the view changes.
        /// </summary>
        protected override void OnRecordsInViewChanged(RecordsInViewChangedEventArgs args)
        {
            m_currentSelectedCell = -1;
            // -1 means no pending add or remove, so there is nothing to focus and the one-shot
            // handler is only detached below.
            if (m_recordChangedindex >= 0 && m_recordChangedindex < this.Records.Count)
            {
                this.Records[m_recordChangedindex].IsSelected = true;
                var cells = (this.Records[m_recordChangedindex] as DataRecord).Cells;
                foreach (Cell cell in cells)
                {
                    // Only the first editable cell is focused; edit mode starts there too when the
                    // Tab key is mapped to CellNextByTab, and the loop breaks after that cell.
                    if (this.IsEditable(cell))
                    {
                        var presenter = CellValuePresenter.FromCell(cell);
                        presenter.Focus();
                        if (this.GetKeyForTabKey() == DataPresenterCommands.CellNextByTab.Name)
                        {
                            this.StartEditMode(cell, null);
                        }

                        break;
                    }
                }
            }
            m_recordChangedindex = -1;
            this.Records.CollectionChanged -= Records_CollectionChanged;
            base.OnRecordsInViewChanged(args);
        }
        /// <summary>
        /// In always-edit mode the editor's value is copied into the cell presenter when focus
        /// leaves and their text differs, so the cell holds what was typed even without a commit.
        /// </summary>
        private void CsrsXamDataGrid_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.AlwaysCellInEditMode && m_currentEditor != null && m_currentPresenter != null)
            {
                string currentEditorValue = Convert.ToString(m_currentEditor.Value);
                string currentValueInCellPresenter = Convert.ToString(m_currentPresenter.Value);
                if (string.CompareOrdinal(currentEditorValue, currentValueInCellPresenter) != 0)
                {
                    m_currentPresenter.Value = m_currentEditor.Value;
                }
            }
        }
        /// <summary>
        /// Tracks the current editor and its host presenter for the LostFocus handler. A combo
        /// editor commits right away unless the last key in KeyDownValue was an arrow, so arrow
        /// keys can browse items without committing each one.
        /// </summary>
        protected override void OnCellChanged(CellChangedEventArgs args)
        {
            m_currentEditor = args.Editor;
            m_currentPresenter = m_currentEditor.Host as CellValuePresenter;
            if (args.Editor is XamComboEditor)
            {
                if(this.KeyDownValue != Key.Up &&
                    this.KeyDownValue != Key.Down &&
                    this.KeyDownValue != Key.Left && 
                    this.KeyDownValue != Key.Right)
                {
                    this.ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);
                }
                
            }
            base.OnCellChanged(args);
        }

        /// <summary>
        /// Copied into m_PreviousRow whenever either selection callback applies a new selection.
        /// </summary>
        public int RowIndex
        {
            get { return (int)GetValue(RowIndexProperty); }
            set { SetValue(RowIndexProperty, value); }
        }

        /// <summary>
        /// Enter moves the active cell to the next cell in the same record, using the field index
        /// as the cell index: at index 2 of 5 cells it moves to cell 3, at index 4 it stays put.
        /// The move is queued on the dispatcher so it runs after the current key handling
        /// completes.
        /// </summary>
        private void CsrsXamDataGrid_KeyDown(object sender, KeyEventArgs e)
        {
            var grd = sender as CsrsXamDataGrid;

            var curCell = grd.ActiveCell;
            if (e.Key == (Key.Return))
            {
                if (curCell != null)
                {
                    if ((curCell.Field.Index + 1) < curCell.Record.Cells.Count)
                    {
                        this.Dispatcher.BeginInvoke((Action)(()=> { this.ActiveCell = curCell.Record.Cells[curCell.Field.Index + 1];
                            this.ActiveCell.Focus();
                        }));
                    }
                }
            }
        }

        /// <summary>
        /// Read by OnCellChanged to decide whether a combo edit commits immediately.
        /// </summary>
        [Bindable(true)]
        public Key KeyDownValue
        {
            get { return (Key)GetValue(KeyDownValueProperty); }
            set { SetValue(KeyDownValueProperty, value); }
        }

        /// <summary>
        /// Receives the distinct data items of the current selection from
        /// CsrsXamDataGrid_SelectedItemsChanged.
        /// </summary>
        public ObservableCollection<object> ToSelectedItems
        {
            get { return (ObservableCollection<object>)GetValue(ToSelectedItemsProperty); }
            set { SetValue(ToSelectedItemsProperty, value); }
        }

        private void ToSelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The handler listens to the data source (see Loaded): only rows added to it are
            // selected; a removal or reset has no new items and leaves the selection as it is.
            if (e.NewItems == null)
            {
                return;
            }

            // The selection-changed handler is detached while the selection is rebuilt so that
            // clearing and adding records does not publish back into ToSelectedItems; it is
            // reattached at the end.
            this.SelectedItemsChanged -= CsrsXamDataGrid_SelectedItemsChanged;
            // The selection becomes exactly the records whose data item is the same reference as a
            // new item.
            this.SelectedItems.Records.Clear();
            foreach (var item in e.NewItems)
            {
                foreach (var record in this.Records)
                {
                    if ((record as DataRecord).DataItem == item)
                    {
                        this.SelectedItems.Records.Add(record);
                        this.BringRecordIntoView(record);
                    }
                }
            }
            // When no record matched, the active record is cleared as well.
            if (this.SelectedItems.Records.Count == 0)
                this.ActiveRecord = null;
            this.SelectedItemsChanged += CsrsXamDataGrid_SelectedItemsChanged;
        }

        protected override void OnManipulationCompleted(ManipulationCompletedEventArgs e)
        {
            base.OnManipulationCompleted(e);
        }

        /// <summary>
        /// Holds a List of row indices applied by SelectedItemProperty_Changed.
        /// </summary>
        public object SelectedDataItems
        {
            get { return GetValue(SelectedDataItemsProperty); }
            set { SetValue(SelectedDataItemsProperty, value); }
        }

        public ObservableCollection<object> SelectedItemsList
        {
            get { return (ObservableCollection<object>)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }    
        /// <summary>
        /// Kept equal to the active record's index by the selection handlers.
        /// </summary>
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexValueProperty); }
            set { SetValue(SelectedIndexValueProperty, value); }
        }
        /// <summary>
        /// Holds a List of data items applied by OnSelectedObjectPropertyChanged.
        /// </summary>
        public object SelectedDataObjects
        {
            get { return GetValue(SelectedDataObjectsProperty); }
            set { SetValue(SelectedDataObjectsProperty, value); }
        }

        /// <summary>
        /// Applies SelectedDataObjects as a list of data items: every record and its active or
        /// selected cells are cleared, then each record whose DataItem equals an item is selected,
        /// activated and scrolled into view. A null value instead clears row flags only and resets
        /// ToSelectedItems to an empty collection.
        /// </summary>
        private static void OnSelectedObjectPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var grid = dependencyObject as CsrsXamDataGrid;
            List<object> lstObj = null;
            // 1 . Clear all the rows and cells selected
            if (grid != null &&
                grid.Records != null &&
                grid.Records.Count > 0 && grid.SelectedDataObjects != null)
            {
                for (int i = 0; i < grid.Records.Count; i++)
                {
                    grid.Records[i].IsActive = false;
                    grid.Records[i].IsSelected = false;
                    var cells = (grid.Records[i] as DataRecord).Cells.Where(p => p.IsActive || p.IsSelected);
                    cells.ToList().ForEach(p =>
                    {
                        p.IsSelected = false;
                        p.IsActive = false;
                    });
                }

                // 2. Set the selected rows( cells are not considered) 
                grid.m_PreviousRow = grid.RowIndex;
                // A value that is not a List of objects gives null here, so the grid ends with
                // nothing selected.
                lstObj = grid.SelectedDataObjects as List<object>;
                if (lstObj != null && lstObj.Count() > 0)
                {
                    foreach (var obj in lstObj)
                    {
                        foreach (var sObj in grid.Records)
                        {
                            if ((sObj as DataRecord).DataItem.Equals(obj))
                            {
                                sObj.IsSelected = true;
                                sObj.IsActive = true;
                                grid.BringRecordIntoView(sObj);
                            }
                        }
                    }
                }

                // Row and cell both selection
                if (grid.m_currentSelectedCell >= 0 && lstObj != null && lstObj.Count == 1)
                {
                    // With exactly one item and a remembered cell column, that column's cell in
                    // the active record is selected and made active too.
                    var record = grid.ActiveRecord;
                    if (record != null)
                    {
                        var cell = (grid.ActiveRecord as DataRecord).Cells[grid.m_currentSelectedCell];
                        if (cell != null)
                        {
                            cell.IsSelected = true;
                            cell.IsActive = true;
                            grid.ActiveCell = cell;
                        }
                    }
                }
            }
            else if (grid != null &&
                grid.Records != null &&
                grid.Records.Count > 0)
            {
                var records = grid.Records.ToList().Where(p => p.IsActive || p.IsSelected);
                records.ToList().ForEach(p =>
                {
                    p.IsSelected = false;
                    p.IsActive = false;
                });
                grid.SetValue(ToSelectedItemsProperty, new ObservableCollection<object>());
            }
        }

        /// <summary>
        /// Same steps as OnSelectedObjectPropertyChanged, but each list entry is a row index
        /// converted with Convert.ToInt32. Out-of-range indices are skipped: with 3 records, [0, 3]
        /// selects row 0 only and SelectedIndex ends as 0, the last valid index; an entry
        /// Convert.ToInt32 cannot convert throws.
        /// </summary>
        private static void SelectedItemProperty_Changed(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var grid = dependencyObject as CsrsXamDataGrid;
            List<object> lstObj = null;
            // 1 . Clear all the rows and cells selected
            if (grid != null &&
                grid.Records != null &&
                grid.Records.Count > 0 && grid.SelectedDataItems != null)
            {
                for (int i = 0; i < grid.Records.Count; i++)
                {
                    grid.Records[i].IsActive = false;
                    grid.Records[i].IsSelected = false;
                    var cells = (grid.Records[i] as DataRecord).Cells.Where(p => p.IsActive || p.IsSelected);
                    cells.ToList().ForEach(p =>
                    {
                        p.IsSelected = false;
                        p.IsActive = false;
                    });
                }

                // 2. Set the selected rows( cells are not considered) 
                grid.m_PreviousRow = grid.RowIndex;
                lstObj = grid.SelectedDataItems as List<object>;
                if (lstObj != null && lstObj.Count() > 0)
                {
                    foreach (var obj in lstObj)
                    {
                        if (grid.Records.Count > Convert.ToInt32(obj) && Convert.ToInt32(obj) > -1)
                        {
                            grid.SelectedIndex = Convert.ToInt32(Convert.ToInt32(obj));
                            grid.Records[Convert.ToInt32(obj)].IsSelected = true;
                            grid.Records[Convert.ToInt32(obj)].IsActive = true;
                            grid.BringRecordIntoView(grid.Records[Convert.ToInt32(obj)]);
                        }
                    }
                }

                // Row and cell both selection
                if (grid.m_currentSelectedCell >= 0 && lstObj != null && lstObj.Count == 1)
                {
                    var record = grid.ActiveRecord;
                    if (record != null)
                    {
                        var cell = (grid.ActiveRecord as DataRecord).Cells[grid.m_currentSelectedCell];
                        if (cell != null)
                        {
                            cell.IsSelected = true;
                            cell.IsActive = true;
                            grid.ActiveCell = cell;
                        }
                    }
                }
            }
            else if (grid != null &&
                grid.Records != null &&
                grid.Records.Count > 0)
            {
                var records = grid.Records.ToList().Where(p => p.IsActive || p.IsSelected);
                records.ToList().ForEach(p =>
                {
                    p.IsSelected = false;
                    p.IsActive = false;
                });
                grid.SetValue(ToSelectedItemsProperty, new ObservableCollection<object>());
            }
        }

        /// <summary>
        /// Publishes the grid's selection as a new collection of data items in order of first
        /// appearance; several selected cells on one row add that row's item once. SelectedIndex is
        /// then set to the active record's index when one exists.
        /// </summary>
        private void CsrsXamDataGrid_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            CsrsXamDataGrid _grid = sender as CsrsXamDataGrid;
            if (this.ToSelectedItems == null)
            {
                _grid.SetValue(ToSelectedItemsProperty, new ObservableCollection<object>());
            }
            else
            {
                _grid.ToSelectedItems.Clear();
            }
            int status;
            var indices = new ObservableCollection<object>();
            foreach (var item in this.SelectedItems)
            {
                if (item is Cell && !IsDuplicate((item as Cell).Record.DataItem, indices))
                {
                    indices.Add((item as Cell).Record.DataItem);
                }
                else if (item is DataRecord && !IsDuplicate((item as DataRecord).DataItem, indices))
                {
                    indices.Add((item as DataRecord).DataItem);
                }
            }
            _grid.SetValue(ToSelectedItemsProperty, indices);
            if (_grid != null && _grid.ActiveRecord != null)
            {
                status = _grid.ActiveRecord.Index;
                if (this.SelectedIndex != status)
                {
                    this.SelectedIndex = status;
                }
            }

        }

        /// <summary>
        /// Linear search by reference equality, so two distinct but equal objects are not treated
        /// as duplicates.
        /// </summary>
        private bool IsDuplicate(object _objToCheck, ObservableCollection<object> _selectedItems)
        {
            bool resultItem = false;
            foreach (var item in _selectedItems)
            {
                if (_objToCheck == item)
                {
                    resultItem = true;
                    break;
                }
            }
            return resultItem;
        }

        public object CurentCellPrevValue
        {
            get { return GetValue(CellPrevValue); }
            set { SetValue(CellPrevValue, value); }
        }

        /// <summary>
        /// A check editor commits and leaves edit mode as soon as its value changes, so a toggle is
        /// saved without moving to another cell.
        /// </summary>
        private void OnValueChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (sender is XamCheckEditor)
                (sender as Infragistics.Windows.Editors.ValueEditor).EndEditMode(true, true);
        }

        /// <summary>
        /// Consulted through IsUndoValid by both edit-mode handlers.
        /// </summary>
        public XamDataGridUndoSettings UndoSettings
        {
            get
            {
                return (XamDataGridUndoSettings)(GetValue(UndoSettingsProperty));
            }
            set
            {
                SetValue(UndoSettingsProperty, value);
            }
        }

        private static void SettingsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var grid = obj as CsrsXamDataGrid;
            object test = Enum.Parse(typeof(XamDataGridUndoSettings), e.NewValue.ToString());

        }
        /// <summary>
        /// All enables every undo kind; otherwise the requested flag must be set.
        /// </summary>
        public bool IsUndoValid(XamDataGridUndoSettings UndoSettings)
        {
            bool canUndo = false;
            // HasFlag is true only when every bit of the requested value is set, so asking for a
            // combination of settings needs all of them.
            if (this.UndoSettings.HasFlag(XamDataGridUndoSettings.All) ||
                this.UndoSettings.HasFlag(UndoSettings))
            {
                canUndo = true;
            }
            return canUndo;
        }
        /// <summary>
        /// Read by the LostFocus handler to decide whether the editor's value is copied into the
        /// cell.
        /// </summary>
        public bool AlwaysCellInEditMode
        {
            get
            {
                return (bool)(GetValue(CellEditModeProperty));
            }
            set
            {
                SetValue(CellEditModeProperty, value);
            }
        }
    }

}
