using Infragistics.Windows;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;

using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using C = Csrs.Common;
using CC = Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Undo;

namespace Csrs.CustomControls
{
    /// <summary>
    /// XamDataGrid for Torneno
    /// </summary>
    public partial class CsrsXamDataGrid : XamDataGrid
    {
        #region Private Methods

        /// <summary>
        /// Method to check if the cell is editable
        /// </summary>
        /// <param name="cell">Cell</param>
        /// <returns>True is cell is editable else false</returns>
        private bool IsEditable(Cell cell)
        {
            if (cell != null)
            {
                CellValuePresenter cellPresenter = CellValuePresenter.FromCell(cell);
                // A null AllowEdit counts as allowed. The presenter must also allow editing, be
                // enabled, and have an enabled editor that is not read-only.
                if ((cell.Field.Settings.AllowEdit == null || cell.Field.Settings.AllowEdit != false)
                     && cellPresenter != null && cellPresenter.IsEditingAllowed
                     && cellPresenter.IsEnabled && cellPresenter.Editor != null && !cellPresenter.Editor.IsReadOnly
                     && cellPresenter.Editor.IsEnabled)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// On pressing any key we are checking if editing command
        /// is initiated, if not then start editing the cell if it is editable
        /// and record the key
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            SetValue(KeyDownValueProperty, e.Key);

            if (ActiveCell != null)
            {
                if (e.Key == System.Windows.Input.Key.Up || e.Key == System.Windows.Input.Key.Down)
                {
                    if (!GetEnableMultiColumnSort(this))
                    {
                        return;
                    }

                    // The custom Up and Down handling below runs only when multi-column sort is
                    // enabled. Otherwise the method returns before base.OnPreviewKeyDown, so the
                    // grid's own key handling is skipped too.
                    if (e.Key == System.Windows.Input.Key.Up)
                    {
                        // Commit the pending edit before moving, so the value typed in the cell
                        // being left is accepted, not lost.
                        ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);

                        Cell preCell = null;
                        Cell post = null;

                        // The loop keeps moving up while the field's AllowEdit is explicitly
                        // false. A null AllowEdit counts as editable. It stops when CellAbove
                        // leaves the active cell unchanged, which happens at the first row, so a
                        // column of read-only cells cannot loop forever.
                        do
                        {
                            post = ActiveCell;
                            ExecuteCommand(DataPresenterCommands.CellAbove);
                            preCell = ActiveCell;
                            if (post == preCell)
                            {
                                break;
                            }
                        }
                        while (ActiveCell.Field.Settings.AllowEdit == false);

                        // Editing starts on the cell the loop stopped on. At the grid's edge that
                        // can still be a read-only cell.
                        ExecuteCommand(DataPresenterCommands.StartEditMode);
                        CellValuePresenter presenter = CellValuePresenter.FromCell(ActiveCell);
                        if (presenter != null && presenter.Editor != null && presenter.Editor is Infragistics.Windows.Editors.XamComboEditor)
                        {
                            // For a combo editor the key is marked handled, so later handlers see
                            // it as already consumed.
                            e.Handled = true;
                        }
                    }
                    else if (e.Key == System.Windows.Input.Key.Down)
                    {
                        Cell nw = null;
                        Cell prev = null;

                        ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);

                        // This mirrors the Up loop. It stops at the last row, where CellBelow
                        // leaves the active cell unchanged.
                        do
                        {
                            prev = ActiveCell;
                            ExecuteCommand(DataPresenterCommands.CellBelow);
                            nw = ActiveCell;
                            if (prev == nw)
                            {
                                break;
                            }
                        }
                        while (ActiveCell.Field.Settings.AllowEdit == false);

                        ExecuteCommand(DataPresenterCommands.StartEditMode);
                        CellValuePresenter presenter = CellValuePresenter.FromCell(ActiveCell);
                        if (presenter != null && presenter.Editor != null && presenter.Editor is Infragistics.Windows.Editors.XamComboEditor)
                        {
                            e.Handled = true;
                        }
                    }
                }
                else if (!ActiveCell.IsInEditMode && ActiveCell.Field.Settings.AllowEdit != false)
                {
                    CellValuePresenter cellPresenter = CellValuePresenter.FromCell(ActiveCell);
                    if (cellPresenter != null && cellPresenter.Editor != null)
                    {
                        var name = cellPresenter.Editor.GetType().Name;
                        if (string.Compare(name, "XamNumericEditor", true) == 0)
                        {
                            //If alt + 'num key', '-' and '.' keys are pressed, then ingnore.
                            if (!GetIsCellPlusAllowed(this))
                            {
                                // When plus is not allowed, digits, minus and decimal keys start
                                // editing. The return also skips the generic letter check and
                                // base.OnPreviewKeyDown.
                                if (e.Key >= Key.D0 && e.Key <= Key.D9
                                  || e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9
                                  || e.Key == Key.OemMinus
                                  || e.Key == Key.Subtract
                                   || e.Key == Key.Decimal
                                   || e.Key == Key.OemPeriod)
                                {
                                    SetEditActiveCell();
                                    return;
                                }
                            }

                            //If 'shift' and ('plus' or 'minus') keys are pressed, ingnore.
                            if ((GetIsCellPlusAllowed(this) && (e.Key >= Key.D0 && e.Key <= Key.D9
                                  || e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9
                                   || e.Key == Key.OemPlus
                                   || e.Key == Key.OemMinus
                                    || e.Key == Key.Subtract
                                     || e.Key == Key.Decimal
                                      || e.Key == Key.OemPeriod)))
                            {
                                SetEditActiveCell();
                            }
                        }
                        else if (string.Compare(name, "XamCheckEditor", true) == 0)
                        {
                            // Space or Return starts editing the check editor cell
                            if (e.Key == Key.Space || e.Key == Key.Return)
                            {
                                SetEditActiveCell();
                                return;
                            }
                        }

                        // Letters run from B to Z, so A is excluded. Modifiers are compared for
                        // equality, so only Ctrl, Alt or Windows pressed alone blocks editing.
                        // Ctrl+Shift (Control|Shift) is not equal to Control, so it passes.
                        // Function keys F1 to F24 also start editing.
                        if ((Keyboard.Modifiers != ModifierKeys.Control && Keyboard.Modifiers != ModifierKeys.Alt && Keyboard.Modifiers != ModifierKeys.Windows)
                            && (e.Key >= Key.B && e.Key <= Key.Z || (e.Key >= Key.D0 && e.Key <= Key.D9)
                            || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || (e.Key >= Key.F1 && e.Key <= Key.F24)))
                        {
                            SetEditActiveCell();
                        }
                        else if (Keyboard.Modifiers == ModifierKeys.Shift
                        && (e.Key >= Key.B && e.Key <= Key.Z))
                        {
                            SetEditActiveCell();
                        }
                    }
                }
            }
            base.OnPreviewKeyDown(e);
        }

        /// <summary>
        ///On Editing ActiveCell
        /// </summary>
        private void SetEditActiveCell()
        {
            if (ActiveCell != null && ActiveCell.Field.Settings.AllowEdit != false)
            {
                try
                {
                    // This flag lets OnExecutingCommand accept StartEditMode even right after a
                    // Tab move. It is reset in both paths so a failed start does not leave it set.
                    m_onEditingCell = true;
                    ExecuteCommand(DataPresenterCommands.StartEditMode);
                    m_onEditingCell = false;
                }
                catch (Exception ex)
                {
                    C.CsrsFrameworkHelper.Log(ex.Message, EnumCategory.General, EnumPriority.High);
                    m_onEditingCell = false;
                }
            }
        }

        /// <summary>
        /// When Executing a command checking what how to perform the command
        /// </summary>
        /// <param name="args">eventArgs</param>

        #region Xam DataGrid onExecutingCommand methods



        protected override void OnExecutingCommand(Infragistics.Windows.Controls.Events.ExecutingCommandEventArgs args)
        {
            base.OnExecutingCommand(args);

            if (!m_onEditingCell)
            {
                // After a Tab or Shift+Tab move, a StartEditMode not issued by SetEditActiveCell
                // is cancelled, so tabbing moves between cells without opening editors.
                if (GetCommand(this) == DataPresenterCommands.CellNextByTab.Name
                || GetCommand(this) == DataPresenterCommands.CellPreviousByTab.Name)
                {
                    if (args.Command.Name == DataPresenterCommands.StartEditMode.Name)
                    {
                        args.Cancel = true;
                        return;
                    }
                }
            }

            // The command name is stored until OnExecutedCommand clears it. The Tab check above
            // compares against the previous command.
            SetCommand(this, args.Command.Name);

            // Field labels are copied to the clipboard only when at least one field is selected.
            this.FieldLayouts[0].Settings.CopyFieldLabelsToClipboard = m_fields.Any(F => F.IsSelected) ? true : false;
            // Commands registered in m_CommandTable run their own handler. The executed
            // notification is then raised directly, and the method returns without reaching the
            // clipboard handling below.
            if (!args.Cancel && m_CommandTable != null && m_CommandTable.ContainsKey(GetCommand(this)))
            {
                m_CommandTable[GetCommand(this)]();

                var a = new Infragistics.Windows.Controls.Events.ExecutedCommandEventArgs(args.Command);
                a.RoutedEvent = DataPresenterBase.ExecutedCommandEvent;
                base.OnExecutedCommand(a);
                return;
            }

            // check if the grid view orientation is vertical or the command is copy, 
            // paste or cut because to improve the execution performance
            if (this.ViewSettings.Orientation == System.Windows.Controls.Orientation.Vertical
            && (args.Command == DataPresenterCommands.Copy
            || args.Command == DataPresenterCommands.Paste
            || args.Command == DataPresenterCommands.Cut))
            {
                // Copy and Paste are excluded here, so in the vertical layout this branch handles
                // only Cut for multi-column fields.
                if (GetIsMultiColumnField(this) && args.Command != DataPresenterCommands.Paste
                    && args.Command != DataPresenterCommands.Copy)
                {
                    // this is override the default copy, paste or cut operation
                    // when the fields are multi columns or multi rows
                    args.Cancel = true;
                    // The original command is cancelled, executed again, and then reported as
                    // executed.
                    this.ExecuteCommand(args.Command);
                    var a = new Infragistics.Windows.Controls.Events.ExecutedCommandEventArgs(args.Command);
                    a.RoutedEvent = DataPresenterBase.ExecutedCommandEvent;
                    base.OnExecutedCommand(a);
                    return;
                }
                else if (args.Command == DataPresenterCommands.Paste)
                {
                    // for undo operation add Paste command into undo collection
                    if (this.ContainsUndoFlag(XamDataGridUndoSettings.Paste))
                    {
                        // A paste entry is added only while the undo manager is not replaying, so
                        // undo or redo of a paste does not record a new entry.
                        if (!(UndoManager.InUndo || UndoManager.InRedo))
                        {
                            // get command display name from the command Buton name
                            string headerText = DataPresenterCommands.Paste.Name;
                            UndoManager.BeginChangeSet(headerText, null, ChangeType.Data, ScreenType.GUI);
                        }
                    }
                    else
                    {
                        // Without object-level undo, the collections are purged instead of
                        // recorded.
                        UndoManager.RemoveChangeSet();
                    }

                    // this is override default paste operation when fields are multi columns
                    if (GetIsMultiColumnField(this))
                    {
                        // With multi-column fields the paste runs through base.ExecuteCommand.
                        // Otherwise the default paste is cancelled.
                        base.ExecuteCommand(args.Command);
                        return;
                    }
                    else
                    {
                        args.Cancel = true;
                    }

                    return;
                }
            }
            else if (this.ViewSettings.Orientation == System.Windows.Controls.Orientation.Horizontal
            && args.Command == DataPresenterCommands.Paste)
            {
                // The horizontal layout only records undo for Paste and leaves the paste itself to
                // the grid.
                if (this.ContainsUndoFlag(XamDataGridUndoSettings.Paste))
                {
                    if (!(UndoManager.InUndo || UndoManager.InRedo))
                    {
                        // get command display name from the command Buton name
                        string headerText = DataPresenterCommands.Paste.Name;
                        UndoManager.BeginChangeSet(headerText, null, ChangeType.Data, ScreenType.GUI);
                    }
                }
                else
                {
                    UndoManager.RemoveChangeSet();
                }
            }
        }

        /// <summary>
        /// Check if paste command can be executed
        /// </summary>
        /// <returns>Returns true if the paste can be executed else returns false</returns>
        private bool CanExecutePaste()
        {
            bool result = true;

            // With no selected records, the method returns true without raising the row-pasting
            // command.
            if (this.SelectedItems.Records.Count > 0)
            {
                int endRecordIndex = GetSelectedRow(this);
                int endFieldIndex = GetSelectedFld(this);

                C.CsrsRowPastingEventArgs args = GetTornenoRowPastingArgs(endRecordIndex, endFieldIndex);
                if (GetRowPastingCommand(this) != null)
                {
                    GetRowPastingCommand(this).Execute(args);
                }

                // The result is the CanPaste value set by the row-pasting command handler.
                result = args.CanPaste;
            }

            return result;
        }

        /// <summary>
        /// Determines whether the cell is editable if yes then returns true else false 
        /// </summary>
        /// <param name="cell">Cell</param>
        /// <returns>Bool</returns>
        public bool CanEditCell(Cell cell)
        {
            if (cell != null)
            {
                CellValuePresenter cellPresenter = CellValuePresenter.FromCell(cell);
                // Only selected cells are reported as editable here.
                if (cell.IsSelected)
                {
                    if ((cell.Field.Settings.AllowEdit == null || cell.Field.Settings.AllowEdit != false) && cellPresenter != null && cellPresenter.IsEditingAllowed
                          && cellPresenter.IsEnabled && !cellPresenter.Editor.IsReadOnly
                          && cellPresenter.Editor.IsEnabled)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the number of columns in the clipboard.
        /// </summary>
        /// <returns>
        /// number of columns
        /// </returns>
        private int GetClipboardColumnCount()
        {
            string strClipboard = Clipboard.GetData(DataFormats.Text) as string;
            char[] rowSplitter = new char[] { '\r', '\n' };
            char[] columnSplitter = new char[] { '\t' };
            string[] clipboardLines = null;

            // Split clipboard into lines
            var clipboardRows = (strClipboard ?? string.Empty).Split(rowSplitter, StringSplitOptions.RemoveEmptyEntries);
            if (clipboardRows.Length > 0)
            {
                clipboardLines = clipboardRows[0].Split(columnSplitter);
            }

            // Get column count
            return clipboardLines == null ? 0 : clipboardLines.Length;
        }

        /// <summary>
        /// Gets the selected records field count.
        /// </summary>
        /// <returns>Number of fileds currently selected</returns>
        private int GetSelectedRecordsFieldCount()
        {
            int colCnt = 0;
            if (this.SelectedItems.Records.Count > 0)
            {
                DataRecord record = this.SelectedItems.Records[0] as DataRecord;

                if (record != null)
                {
                    var fields = record.FieldLayout.Fields;

                    foreach (var fld in fields)
                    {
                        Field fieldLocal = fld;
                        // A field is counted only if _filteredFlds holds a field with the same
                        // Index.
                        if (_filteredFlds.FirstOrDefault(P => P.Index == fieldLocal.Index) != null)
                        {
                            colCnt++;
                        }
                    }
                }
            }
            return colCnt;
        }

        /// <summary>
        /// Determines whether this instance [can override clipboard operation] the specified Multi Column Field.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can override clipboard operation] the specified Multi Column Field; otherwise, <c>false</c>.
        /// </returns>
        private bool CanOverrideClipboardOperation()
        {
            // True only when some field spans two or more columns or rows and at least one field
            // with a different name exists. A grid holding only the spanning field returns false.
            Field fld = m_fields.FirstOrDefault(F => F.ColumnSpan >= 2 || F.RowSpan >= 2);

            if (fld != null && m_fields.Any(F => F.Name != fld.Name))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// When Executed Command
        /// </summary>
        /// <param name="args">event Args</param>
        protected override void OnExecutedCommand(Infragistics.Windows.Controls.Events.ExecutedCommandEventArgs args)
        {
            try
            {
                if (args.Command == DataPresenterCommands.Paste)
                {
                    // When the paste inserted new records, two undo entries are pushed: the base
                    // command first, then the paste command, so undo reverses them in the opposite
                    // order. The undo collection is cleared afterwards.
                    if (m_PastingNewRecs != null && m_pastcmd.m_insertedList != null && m_pastcmd.m_insertedList.Count > 0)
                    {
                        if (this.ContainsUndoFlag(XamDataGridUndoSettings.Paste) &&
                        !(UndoManager.InUndo || UndoManager.InRedo))
                        {
                            UndoManager.Register(new Change(args.Command.Name, args.Command.Name, null, m_baseCmd.Undo, m_baseCmd.Redo));
                            UndoManager.Register(new Change(args.Command.Name, args.Command.Name, null, m_pastcmd.Undo, m_pastcmd.Execute));
                        }
                        // The paste command is dropped after use, so the next paste starts from a
                        // fresh command.
                        m_pastcmd = null;
                    }
                    else if (this.ContainsUndoFlag(XamDataGridUndoSettings.Paste) &&
                        !(UndoManager.InUndo || UndoManager.InRedo))
                    {
                        UndoManager.Register(new Change(args.Command.Name, args.Command.Name, null, m_baseCmd.Undo, m_baseCmd.Redo));
                    }

                    m_PastingNewRecs = null;
                    m_PastingValue = null;

                    if (this.ContainsUndoFlag(XamDataGridUndoSettings.Paste) &&
                        !(UndoManager.InUndo || UndoManager.InRedo))
                    {
                        // The entries gathered for this paste are committed as one undo step.
                        UndoManager.EndChangeSet();
                    }
                }

                // Clearing the command name means a later StartEditMode is not treated as
                // following a Tab.
                SetCommand(this, null);

                base.OnExecutedCommand(args);
            }
            catch (Exception ex)
            { C.CsrsFrameworkHelper.Log(ex.Message, EnumCategory.General, EnumPriority.Medium); }
        }

        #endregion

        #endregion

        #region Override Methods



        #region Public Properties

        /// <summary>
        /// Get Value of IsNumericCellDefaultZeroProperty
        /// </summary>
        public bool IsNumericCellDefaultZero
        {
            get
            {
                return (bool)this.GetValue(IsNumericCellDefaultZeroProperty);
            }
            set
            {
                this.SetValue(IsNumericCellDefaultZeroProperty, value);
            }
        }



        /// <summary>
        /// Method to be called when a cell is updated
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Argument</param>
        private void CsrsXamDataGrid_CellUpdated(object sender, CellUpdatedEventArgs e)
        {
            // When IsNumericCellDefaultZero is set, a cell cleared to DBNull is stored as 0.
            if (IsNumericCellDefaultZero && e.Cell.Value is DBNull)
            {
                e.Cell.Value = 0;
            }
        }

        #region Overriden methods

        /// <summary>
        /// Called when a cell is activated.
        /// </summary>
        /// <param name="args">The data for the CellActivatedEvent event.</param>
        protected override void OnCellActivated(CellActivatedEventArgs args)
        {
            // Activating a cell clears the recorded key, so the key value never belongs to a
            // previous cell.
            SetValue(KeyDownValueProperty, Key.Clear);

            // verify that the current cell is draggable
            if (GetIsDraggableField(this))
            {
                // subscribe to the mouse move of the current cell for the field dragging operation
                CellValuePresenter cp = CellValuePresenter.FromCell(args.Cell);
                if (cp != null && this.m_dragElement == null)
                {
                    // Unsubscribe before subscribing, so a cell activated more than once gets a
                    // single MouseMove handler. Nothing subscribes while a drag element exists.
                    cp.MouseMove -= CellValuePresenter_MouseMove;
                    cp.MouseMove += CellValuePresenter_MouseMove;
                }
            }

            if (args.Cell.Field != null)
            {
                m_currentSelectedCell = args.Cell.Field.Index;
            }

            base.OnCellActivated(args);

            // The active cell is recorded after base.OnCellActivated has run.
            SetActiveCell(this, args.Cell);
        }

        /// <summary>
        /// Called before the MouseDown event occurs.
        /// </summary>
        /// <param name="e">The event data for the MouseDown event.</param>
        protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            // A mouse press clears the recorded key in the same way cell activation does.
            SetValue(KeyDownValueProperty, Key.Clear);

            // record the condition that the mouse button is down
            SetMouseIsDown(this, true);
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Called before the MouseUp event occurs.
        /// </summary>
        /// <param name="e">The event data for the MouseUp event.</param>
        protected override void OnMouseUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            // record the condition that the mouse button is up
            SetMouseIsDown(this, false);
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Called before the KeyDown event occurs.
        /// </summary>
        /// <param name="e">The event data for the KeyDown event.</param>
        protected override void OnKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.LeftShift || e.Key == Key.RightShift || e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
            {
                // Holding Shift or Ctrl is recorded the same way as a mouse press. Releasing any
                // key clears it in OnKeyUp.
                SetMouseIsDown(this, true);
            }

            base.OnKeyDown(e);
        }

        /// <summary>
        /// Called before the KeyUp event occurs.
        /// </summary>
        /// <param name="e">The event data for the KeyUp event.</param>
        protected override void OnKeyUp(System.Windows.Input.KeyEventArgs e)
        {
            // record the condition that the mouse button is up
            SetMouseIsDown(this, false);
            if (e.Key == Key.Delete)
            {
                // Delete is acted on when the key is released, running DeleteCells on the grid.
                this.ExecuteCommand(DataPresenterCommands.DeleteCells);
            }

            base.OnKeyUp(e);
        }

        /// <summary>
        /// Gets or sets a value indicating whether a selection is in progress
        /// </summary>
        public bool InSelection
        {
            get
            {
                return (bool)this.GetValue(InSelectionProperty);
            }
            set
            {
                this.SetValue(InSelectionProperty, value);
            }
        }

        /// <summary>
        /// Called when the left mouse button is pressed (down).
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnMouseLeftButtonDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);

            // The click may land on a child element, so the nearest CellValuePresenter ancestor is
            // looked up.
            CellValuePresenter cp = Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(CellValuePresenter), false) as CellValuePresenter;

            EditXamCheckEditorOnSingleClick(cp);
        }

        /// <summary>
        /// Mark the XamCheckEditor as Checked/UnChecked without needing to first make it editable
        /// </summary>
        /// <param name="_cp">CellValuePresenter</param>
        private void EditXamCheckEditorOnSingleClick(CellValuePresenter _cp)
        {
            // Only the already active cell toggles. The first click on an inactive check cell just
            // activates it.
            if (_cp != null && _cp.IsActive && _cp.Editor is XamCheckEditor)
            {
                var chkEditor = _cp.Editor as XamCheckEditor;
                var oldValue = chkEditor.IsChecked;
                // Undo
                if (GetStartRecordingForXamCheckUndo(this) != null)
                {
                    // Before the toggle the editor still holds the old value, so both value
                    // arguments equal oldValue here.
                    GetStartRecordingForXamCheckUndo(this)(this,
                       _cp, oldValue,
                        chkEditor.IsChecked, OperationinXamDataGrid.Edit);
                }

                // Set the current state first. Issue: UI checkbox state will set before XamCheckEditor ValueChanged set call
                chkEditor.IsChecked = oldValue == true ? false : true;

                // Redo
                if (GetStopRecordingForXamCheckRedo(this) != null)
                {
                    // The redo recording receives the old value and the toggled state.
                    GetStopRecordingForXamCheckRedo(this)(this,
                        _cp, oldValue,
                        chkEditor.IsChecked, OperationinXamDataGrid.Edit);
                }
            }
        }

        /// <summary>
        /// Performs the event handling when the MouseLeftButton is Up.
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnMouseLeftButtonUp(System.Windows.Input.MouseButtonEventArgs e)
        {
            if (GetIsDraggableField(this))
            {
                SetIsMoving(this, false);

                // The cursor override is cleared only if one was set during dragging.
                if (e.MouseDevice.OverrideCursor != null)
                {
                    // reset the cursor to its initial state
                    e.MouseDevice.OverrideCursor = null;
                }
            }

            base.OnMouseLeftButtonUp(e);
        }

        #endregion

        #endregion

        #endregion
    }
}
