using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Infragistics.Windows.DataPresenter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Csrs.CustomControls
{
    /// <summary>
    /// A change of a grid cell value reported to listeners: the grid, the cell's presenter, the old
    /// and new value and the operation that made it.
    /// </summary>
    public delegate void GridCellChangedHandler(CsrsXamDataGrid grid, CellValuePresenter presenter, object oldValue, object newValue, OperationinXamDataGrid operation);

    /// <summary>
    /// The members of the grid that its other pieces call: grid state, the attached settings the
    /// pieces read and write, and helpers for edit mode, records and the undo settings.
    /// </summary>
    public partial class CsrsXamDataGrid
    {
        #region Attached settings

        public static readonly DependencyProperty EnableMultiColumnSortProperty = DependencyProperty.RegisterAttached("EnableMultiColumnSort", typeof(bool), typeof(CsrsXamDataGrid), new PropertyMetadata(false));
        public static readonly DependencyProperty IsCellPlusAllowedProperty = DependencyProperty.RegisterAttached("IsCellPlusAllowed", typeof(bool), typeof(CsrsXamDataGrid), new PropertyMetadata(false));
        public static readonly DependencyProperty IsMultiColumnFieldProperty = DependencyProperty.RegisterAttached("IsMultiColumnField", typeof(bool), typeof(CsrsXamDataGrid), new PropertyMetadata(false));
        public static readonly DependencyProperty IsDraggableFieldProperty = DependencyProperty.RegisterAttached("IsDraggableField", typeof(bool), typeof(CsrsXamDataGrid), new PropertyMetadata(false));
        public static readonly DependencyProperty RowPastingCommandProperty = DependencyProperty.RegisterAttached("RowPastingCommand", typeof(ICommand), typeof(CsrsXamDataGrid), new PropertyMetadata(null));
        public static readonly DependencyProperty StartRecordingForXamCheckUndoProperty = DependencyProperty.RegisterAttached("StartRecordingForXamCheckUndo", typeof(GridCellChangedHandler), typeof(CsrsXamDataGrid), new PropertyMetadata(null));
        public static readonly DependencyProperty StopRecordingForXamCheckRedoProperty = DependencyProperty.RegisterAttached("StopRecordingForXamCheckRedo", typeof(GridCellChangedHandler), typeof(CsrsXamDataGrid), new PropertyMetadata(null));
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(string), typeof(CsrsXamDataGrid), new PropertyMetadata(null));
        public static readonly DependencyProperty MouseIsDownProperty = DependencyProperty.RegisterAttached("MouseIsDown", typeof(bool), typeof(CsrsXamDataGrid), new PropertyMetadata(false));
        public static readonly DependencyProperty IsMovingProperty = DependencyProperty.RegisterAttached("IsMoving", typeof(bool), typeof(CsrsXamDataGrid), new PropertyMetadata(false));
        public static readonly DependencyProperty ActivatedCellProperty = DependencyProperty.RegisterAttached("ActivatedCell", typeof(Cell), typeof(CsrsXamDataGrid), new PropertyMetadata(null));

        /// <summary>Whether the grid sorts by several columns (otherwise a label click sorts by one).</summary>
        public static bool GetEnableMultiColumnSort(DependencyObject obj) { return (bool)obj.GetValue(EnableMultiColumnSortProperty); }

        /// <summary>Whether "+" typed in a cell starts a calculation.</summary>
        public static bool GetIsCellPlusAllowed(DependencyObject obj) { return (bool)obj.GetValue(IsCellPlusAllowedProperty); }

        /// <summary>Whether the grid's fields span several columns or rows, so the grid's own clipboard handling runs.</summary>
        public static bool GetIsMultiColumnField(DependencyObject obj) { return (bool)obj.GetValue(IsMultiColumnFieldProperty); }

        /// <summary>Whether a cell value can be dragged (filled) over the cells below it.</summary>
        public static bool GetIsDraggableField(DependencyObject obj) { return (bool)obj.GetValue(IsDraggableFieldProperty); }

        /// <summary>The command asked whether a block of rows may be pasted.</summary>
        public static ICommand GetRowPastingCommand(DependencyObject obj) { return (ICommand)obj.GetValue(RowPastingCommandProperty); }

        /// <summary>Called before a check cell toggles, with its old value.</summary>
        public static GridCellChangedHandler GetStartRecordingForXamCheckUndo(DependencyObject obj) { return (GridCellChangedHandler)obj.GetValue(StartRecordingForXamCheckUndoProperty); }

        /// <summary>Called after a check cell toggled, with its old and new value.</summary>
        public static GridCellChangedHandler GetStopRecordingForXamCheckRedo(DependencyObject obj) { return (GridCellChangedHandler)obj.GetValue(StopRecordingForXamCheckRedoProperty); }

        /// <summary>The name of the command the grid is executing (null between commands).</summary>
        public static string GetCommand(DependencyObject obj) { return (string)obj.GetValue(CommandProperty); }

        public static void SetCommand(DependencyObject obj, string value) { obj.SetValue(CommandProperty, value); }

        /// <summary>Whether a mouse button is down over the grid.</summary>
        public static void SetMouseIsDown(DependencyObject obj, bool value) { obj.SetValue(MouseIsDownProperty, value); }

        /// <summary>Whether a cell value is being dragged.</summary>
        public static void SetIsMoving(DependencyObject obj, bool value) { obj.SetValue(IsMovingProperty, value); }

        /// <summary>The cell activated last.</summary>
        public static void SetActiveCell(DependencyObject obj, Cell value) { obj.SetValue(ActivatedCellProperty, value); }

        #endregion

        #region Events and state

        /// <summary>Raised before a cleared cell loses its value.</summary>
        public event GridCellChangedHandler N3GridDataChanged;

        /// <summary>Raised after a cleared cell lost its value.</summary>
        public event GridCellChangedHandler HistoryListChanged;

        /// <summary>The row operation (Insert, Paste) the grid is running.</summary>
        public string ActiveOperation { get; set; }

        /// <summary>Index of the active record, or -1 when no record is active.</summary>
        public int ActiveRecordIndex
        {
            get { return ActiveRecord == null ? -1 : ActiveRecord.Index; }
        }

        /// <summary>Index of the active record, or -1 (the form the compartment information view calls).</summary>
        public int GetActiveDataRecord()
        {
            return ActiveRecordIndex;
        }

        #endregion

        #region Helpers

        /// <summary>
        /// The grid records its own undo entries, so it uses the program's command objects rather
        /// than the grid's built-in undo (CsrsXamDataGridDefaultCommand).
        /// </summary>
        private static bool IsTornenoXamDataCommand()
        {
            return true;
        }

        /// <summary>Gives the grid a context menu with the given entries.</summary>
        public void EnableGridContextMenu(GridContextMenu menu)
        {
            this.ShowContextMenu = menu;
        }

        /// <summary>Takes the given entries off the grid's context menu.</summary>
        public void DisableContextMenu(GridContextMenu menu)
        {
            this.ShowContextMenu &= ~menu;
        }

        /// <summary>Opens the grid's context menu with the given entries.</summary>
        public void DisplayGridContextMenu(GridContextMenu menu)
        {
            this.ShowContextMenu = menu;
            if (this.ContextMenu != null)
            {
                this.ContextMenu.IsOpen = true;
            }
        }

        /// <summary>The context menu for the given entries, or none when no entry is asked for.</summary>
        private static CsrsXamDataGridContextMenu CreateContextMenu(GridContextMenu showContextMenu, CsrsXamDataGrid grid)
        {
            return showContextMenu == GridContextMenu.None ? null : new CsrsXamDataGridContextMenu(showContextMenu, grid);
        }

        /// <summary>Whether the undo settings hold the flag.</summary>
        public bool ContainsUndoFlag(XamDataGridUndoSettings flag)
        {
            return this.UndoSettings.HasFlag(flag);
        }

        /// <summary>A cell whose clearing is recorded for undo: one the user may edit.</summary>
        private bool IsCellUndoEnabled(Cell cell)
        {
            return this.CanEditCell(cell);
        }

        /// <summary>Keeps the index of the row being updated in RowIndex.</summary>
        private void SetIndexToProperty(object cellValue)
        {
            this.RowIndex = this.ActiveRecord != null ? this.ActiveRecord.Index : -1;
        }

        /// <summary>The data items of the grid's records.</summary>
        public List<object> GetVisibleDataItems()
        {
            return this.Records.Select(r => r.DataItem).Where(d => d != null).ToList();
        }

        /// <summary>After a row was added or removed at index, makes the row now at that place active and shows it.</summary>
        internal void AddToViewAck(int index)
        {
            if (this.Records.Count == 0)
            {
                return;
            }

            Record record = this.Records[Math.Max(0, Math.Min(index, this.Records.Count - 1))];
            this.ActiveRecord = record;
            this.BringRecordIntoView(record);
        }

        /// <summary>Ends the cell edit, keeping the edited value.</summary>
        private void EndEditMode(bool acceptChanges, bool force)
        {
            if (this.CellInEditMode != null)
            {
                this.ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);
            }
        }

        /// <summary>Makes the cell active and starts editing it.</summary>
        private void StartEditMode(Cell cell, object editor)
        {
            this.ActiveCell = cell;
            this.ExecuteCommand(DataPresenterCommands.StartEditMode);
        }

        /// <summary>The command the Tab key runs in the grid.</summary>
        private string GetKeyForTabKey()
        {
            return DataPresenterCommands.CellNextByTab.Name;
        }

        /// <summary>Commits a cell still in edit before the records are refreshed.</summary>
        private void OnBeforeFixedRecordCollectionRefreshed(CsrsXamDataGrid grid)
        {
            grid.EndEditMode(true, true);
        }

        /// <summary>Refreshes the records, so fixed rows are laid out again.</summary>
        private void RefreshFixedRecords()
        {
            this.RefreshRecords();
        }

        /// <summary>Whether the mask is the calculation mask.</summary>
        private bool IsCalcMask(string mask)
        {
            return string.CompareOrdinal(mask, CalcMask) == 0;
        }

        /// <summary>The numeric mask for the data type behind the cell (none when unknown).</summary>
        private string GetMask(Cell cell)
        {
            Type type = this.GetDataType(cell);
            return type != null ? this.GetMask(type) : null;
        }

        /// <summary>Whether the field shows markup text (a CsrsUnboundField with a Script).</summary>
        private static bool HasHTML(Field field)
        {
            CsrsUnboundField scriptField = field as CsrsUnboundField;
            return scriptField != null && !string.IsNullOrEmpty(scriptField.Script);
        }

        /// <summary>Whether the grid shows images.</summary>
        internal bool IsImageControl()
        {
            return this.Records.OfType<DataRecord>().Any(r => r.Cells.Any(c => c.Value is ImageSource));
        }

        /// <summary>The row-pasting arguments: the clipboard's column count and the columns from the selected field on.</summary>
        private CsrsRowPastingEventArgs GetTornenoRowPastingArgs(int endRecordIndex, int endFieldIndex)
        {
            int destColCount = m_fields == null ? 0 : m_fields.Count(f => f.Index >= endFieldIndex && f.Visibility == Visibility.Visible);
            return new CsrsRowPastingEventArgs(this.GetClipboardColumnCount(), destColCount);
        }

        /// <summary>The index of the last selected record.</summary>
        private static int GetSelectedRow(CsrsXamDataGrid grid)
        {
            return grid.SelectedItems.Records.Max(r => r.Index);
        }

        /// <summary>The field index of the active cell (0 without one).</summary>
        private static int GetSelectedFld(CsrsXamDataGrid grid)
        {
            return grid.ActiveCell != null ? grid.ActiveCell.Field.Index : 0;
        }

        /// <summary>The elements below the grid in the visual tree.</summary>
        public List<FrameworkElement> FindDescendants()
        {
            var found = new List<FrameworkElement>();
            var pending = new Stack<DependencyObject>();
            pending.Push(this);
            while (pending.Count > 0)
            {
                DependencyObject current = pending.Pop();
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(current); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(current, i);
                    if (child is FrameworkElement)
                    {
                        found.Add((FrameworkElement)child);
                    }

                    pending.Push(child);
                }
            }

            return found;
        }

        /// <summary>Logs an error of a grid command and shows its message.</summary>
        private void ShowAndLogMessage(Exception ex)
        {
            CsrsFrameworkHelper.Log(ex, EnumCategory.Exception, EnumPriority.High);
            if (m_dialogService != null)
            {
                m_dialogService.ShowMessage(null, ex.Message, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        #endregion
    }
}
