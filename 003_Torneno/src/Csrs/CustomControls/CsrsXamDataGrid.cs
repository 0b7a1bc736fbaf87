/*
 * Extends the Infragistics XamDataGrid with context-menu commands that pin the selected columns or
 * rows, and with hooks that change how the grid copies and pastes through the clipboard.
 * OnFieldLayoutInitializing stores the layout's fields in m_fields, which the fix-column commands
 * read later, and turns the ShowContextMenu flags into clipboard permissions;
 * OnFieldLayoutInitialized turns the same flags into cell and label click actions. During a paste,
 * OnClipboardPasting stores the pasted values in m_PastingValue and truncates numbers for some
 * fields. OnClipboardOperationError reads those values to build its messages and refreshes fixed
 * records whenever a paste error continues or cancels. The Execute and CanExecute handlers both
 * set the checked state of the matching context-menu item.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Windows.Controls.Events;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Editors = Infragistics.Windows.Editors;
using System.Text.RegularExpressions;
using System.Reflection;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.CustomControls
{
    public partial class CsrsXamDataGrid : XamDataGrid
    {
        /// <summary>
        /// Toggles pinning for the selected fields as a group. If any selected field is unpinned,
        /// every unpinned one is pinned to the near edge and the menu item is checked; the selected
        /// fields are unpinned only when all of them are already pinned. For example, with three
        /// selected fields of which one is pinned, the other two get pinned and nothing is
        /// unpinned. Errors are logged, not rethrown.
        /// </summary>
        private void ExecuteFixColumn()
        {
            try
            {
                // Toggle column(s) fix status
                var selectedFlds = m_fields.Where(F => F.IsSelected == true);
                var menuItem = this.m_gridContextMenu.GetMenuItem(GridContextMenu.FIX_COLUMNS);
                if (selectedFlds.Any(F => F.IsFixed == false))
                {
                    var unFixed = selectedFlds.Where(F => F.IsFixed == false);
                    if (unFixed != null && unFixed.Count() > 0)
                    {
                        // The list holds a fixed set of the matching fields, taken before any of
                        // their pinning changes.
                        IList<Field> flds = new List<Field>(unFixed);
                        foreach (var sf in flds)
                        {
                            sf.FixedLocation = FixedFieldLocation.FixedToNearEdge;
                        }
                    }
                    menuItem.IsChecked = true;
                }
                else
                {
                    var fixedFlds = selectedFlds.Where(F => F.IsFixed);
                    if (fixedFlds != null && fixedFlds.Count() > 0)
                    {
                        IList<Field> flds = new List<Field>(fixedFlds);
                        foreach (var sf in flds)
                        {
                            sf.FixedLocation = FixedFieldLocation.NotFixed;
                            // Besides being unpinned, each field gets AllowFixing set to No, and
                            // the pinning branch above does not set it back.
                            sf.Settings.AllowFixing = AllowFieldFixing.No;
                        }
                    }
                    // This branch also runs when no field is selected; nothing is changed then,
                    // but the menu item is still unchecked.
                    menuItem.IsChecked = false;
                }
            }
            catch (Exception ex)
            {
                Logger.LogMessage(ex.Message, EnumCategory.Exception, EnumPriority.High);
            }
        }

        /// <summary>
        /// Enables Fix Columns only when at least one field is selected and either a selected field
        /// is already pinned or the horizontal scroll bar is showing. For example, two selected
        /// unpinned fields in a grid that fits without horizontal scrolling leave the command
        /// disabled. The sender is cast to CsrsXamDataGrid to reach its fields and menu.
        /// </summary>
        private static void CanExecuteFixColumn(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            var context = sender as CsrsXamDataGrid;
            var selectedFlds = context.m_fields.Where(F => F.IsSelected == true);
            var menuItem = context.m_gridContextMenu.GetMenuItem(GridContextMenu.FIX_COLUMNS);
            if (selectedFlds != null && selectedFlds.Count() > 0)
            {
                var result = selectedFlds.Any(F => F.IsFixed);
                if (result)
                {
                    // One pinned field in the selection is enough to check the item, even if
                    // others are unpinned; in that mixed case Execute pins the rest.
                    menuItem.IsChecked = true;
                    e.CanExecute = true;
                }
                else if (!result && context.ScrollInfo.ScrollOwner.ComputedHorizontalScrollBarVisibility == System.Windows.Visibility.Visible)
                {
                    e.CanExecute = true;
                    menuItem.IsChecked = false;
                }
                else if (!result && context.ScrollInfo.ScrollOwner.ComputedHorizontalScrollBarVisibility != System.Windows.Visibility.Visible)
                {
                    // The menu item's checked state is left unchanged here.
                    e.CanExecute = false;
                }
                else
                {
                    e.CanExecute = true;
                }
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// The same group toggle as ExecuteFixColumn, applied to the grid's Records by setting
        /// IsFixed directly; rows have no AllowFixing step. For example, selected records 2 and 5
        /// with only 5 fixed leave both fixed and the item checked.
        /// </summary>
        private void ExecuteFixRow()
        {
            try
            {
                // Toggle row(s) fix status
                var selectedRecs = Records.Where(R => R.IsSelected == true);
                var menuItem = this.m_gridContextMenu.GetMenuItem(GridContextMenu.FIX_ROWS);
                if (selectedRecs.Any(F => F.IsFixed == false))
                {
                    var unFixed = selectedRecs.Where(F => F.IsFixed == false);
                    if (unFixed != null && unFixed.Count() > 0)
                    {
                        IList<Record> flds = new List<Record>(unFixed);
                        foreach (var sf in flds)
                        {
                            sf.IsFixed = true;
                        }
                    }
                    menuItem.IsChecked = true;
                }
                else
                {
                    var fixedFlds = selectedRecs.Where(F => F.IsFixed);
                    if (fixedFlds != null && fixedFlds.Count() > 0)
                    {
                        IList<Record> flds = new List<Record>(fixedFlds);
                        foreach (var sf in flds)
                        {
                            sf.IsFixed = false;
                        }
                    }
                    menuItem.IsChecked = false;
                }
            }
            catch (Exception ex)
            {
                Logger.LogMessage(ex.Message, EnumCategory.Exception, EnumPriority.High);
            }
        }

        /// <summary>
        /// Mirrors CanExecuteFixColumn for records but checks the vertical scroll bar. With no
        /// pinned record selected, the command is enabled only while the grid scrolls vertically.
        /// </summary>
        private static void CanExecuteFixRow(object sender, System.Windows.Input.CanExecuteRoutedEventArgs e)
        {
            var context = sender as CsrsXamDataGrid;
            var selectedRecs = context.Records.Where(R => R.IsSelected == true);
            var menuItem = context.m_gridContextMenu.GetMenuItem(GridContextMenu.FIX_ROWS);
            if (selectedRecs != null && selectedRecs.Count() > 0)
            {
                var result = selectedRecs.Any(F => F.IsFixed);
                if (result)
                {
                    menuItem.IsChecked = true;
                    e.CanExecute = true;
                }
                else if (!result && context.ScrollInfo.ScrollOwner.ComputedVerticalScrollBarVisibility == System.Windows.Visibility.Visible)
                {
                    e.CanExecute = true;
                    menuItem.IsChecked = false;
                }
                else if (!result && context.ScrollInfo.ScrollOwner.ComputedVerticalScrollBarVisibility != System.Windows.Visibility.Visible)
                {
                    e.CanExecute = false;
                }
                else
                {
                    e.CanExecute = true;
                }
            }
            else
            {
                e.CanExecute = false;
            }
        }
        /// <summary>
        /// Returns false when the active cell is not in edit mode, or when its editor is a
        /// XamComboEditor whose drop-down is open; it returns true otherwise.
        /// </summary>
        private bool CanNavigateKey()
        {
            if (this.ActiveCell.IsInEditMode == false)
            {
                return false;
            }
            var cellView = CellValuePresenter.FromCell(this.ActiveCell);
            var editor = cellView.Editor as Editors.XamComboEditor;
            if (editor != null && editor.IsDropDownOpen == true)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Each paste error type is checked in its own if, so the refresh check further down sees
        /// whatever Action the earlier blocks set. Inaccessible columns or rows and uneditable
        /// cells only have their built-in message suppressed.
        /// </summary>
        protected override void OnClipboardOperationError(ClipboardOperationErrorEventArgs args)
        {
            if (args.Operation == ClipboardOperation.Paste && (args.Error == ClipboardError.InaccessibleColumns || args.Error == ClipboardError.InaccessibleRows || args.Error == ClipboardError.UneditableCell))
            {
                args.DisplayErrorMessage = false;
            }
            if (args.Operation == ClipboardOperation.Paste && args.Error == ClipboardError.EditCancelled)
            {
                args.DisplayErrorMessage = false;
                // CSRSC-3337 End User Submission 199612 - Event - Unable to enter data-BUG
                // If error occurs for more than one field, we don't want to prompt the user
                // for each and every field. Rather we want to provide allow the user to cancel all for once.
                args.Action = this.m_cellPastingArgs != null && this.m_cellPastingArgs.PastingAction == CellValuePastingEnum.Stop ? 
                            ClipboardErrorAction.Cancel : ClipboardErrorAction.Continue;                
            }
            if (args.Operation == ClipboardOperation.Paste && args.Error == ClipboardError.ParseCell)
            {
                // Trims periods from both ends of the exception text and removes every markup tag
                // from the label with the non-greedy "<.*?>" pattern. For example, "Input string
                // was not in a correct format." on the label "<b>Qty</b>" becomes "Input string
                // was not in a correct format for the field 'Qty'". The grid's own message is then
                // suppressed and the paste continues.
                string errMsg = string.Format("{0} for the field '{1}'", args.Exception.Message.Trim(new char[] { '.' }),
                Regex.Replace(args.Field.Label.ToString(), "<.*?>", string.Empty));
                this.m_dialogService.ShowMessageBox(null, errMsg, MessageBoxButton.OK, MessageBoxImage.Error, null);
                args.DisplayErrorMessage = false;
                args.Action = ClipboardErrorAction.Continue;
            }
            if (args.Operation == ClipboardOperation.Paste && args.Error == ClipboardError.EditingCalc)
            {
                // The calculation error text is used as a format string. Its {0} receives the
                // value being pasted into the failing cell, taken from the values stored in
                // OnClipboardPasting; with none stored, the value is null and string.Format
                // renders it as empty.
                var pastingVal = this.m_PastingValue != null ? this.m_PastingValue[args.Cell].Value : null;
                string errMsg = string.Format("{0} for the field '{1}'", string.Format(args.Exception.Message.Trim(new char[] { '.' }), pastingVal),
                Regex.Replace(args.Field.Label.ToString(), "<.*?>", string.Empty));
                this.m_dialogService.ShowMessageBox(null, errMsg, MessageBoxButton.OK, MessageBoxImage.Error, null);
                args.DisplayErrorMessage = false;
                args.Action = ClipboardErrorAction.Continue;
            }
            // Whenever a paste error ends with Continue or Cancel, listeners are notified and
            // fixed records are refreshed before the base handler runs. Action here is either set
            // by a block above or left as the args arrived.
            if (args.Operation == ClipboardOperation.Paste && (args.Action == ClipboardErrorAction.Continue || args.Action == ClipboardErrorAction.Cancel))
            {
                this.OnBeforeFixedRecordCollectionRefreshed(this);
                this.RefreshFixedRecords();
            }
            base.OnClipboardOperationError(args);
        }
        /// <summary>
        /// Acts only for the Copy command; for any other command, neither this code nor the base
        /// handler runs. Each copied header gets its label with markup tags stripped. The built-in
        /// copy is then cancelled, OverrideClipBoardOperations is called with Copy, the base
        /// handler still runs, and an ExecutedCommand event for Copy is raised by hand.
        /// </summary>
        protected override void OnClipboardCopying(ClipboardCopyingEventArgs args)
        {
            if (GetCommand(this) == DataPresenterCommands.Copy.Name)
            {
                for (int cnt = 0; cnt < args.FieldCount; cnt++)
                {
                    Field fld = args.GetSourceField(cnt);
                    var label = Regex.Replace(fld.Label.ToString(), "<.*?>", string.Empty);
                    CellValueHolder val = args.GetLabelValueHolder(cnt);
                    // Columns without a label value holder are skipped.
                    if (val != null)
                    {
                        val.Value = label;
                    }
                }
                args.Cancel = true;
                this.OverrideClipBoardOperations(DataPresenterCommands.Copy);
                base.OnClipboardCopying(args);
                ExecutedCommandEventArgs executedEvent = new ExecutedCommandEventArgs(DataPresenterCommands.Copy);
                executedEvent.RoutedEvent = DataPresenterBase.ExecutedCommandEvent;
                this.OnExecutedCommand(executedEvent);
            }
        }
        protected override void OnClipboardPasting(ClipboardPastingEventArgs args)
        {
            // Takes the layout fields whose AllowLocking is true; the next line keeps only those
            // that receive a pasted value at their own layout index.
            var fieldNotAllowed = base.DefaultFieldLayout.Fields.Where(f => f.Settings.AllowLocking == true);
            this.m_PastingValue = args.Values;
            var _fields = fieldNotAllowed.ToList<Field>().Where(f => m_PastingValue.GetFieldValueHolder(f.Index) != null).ToList();
            // When the grid has records, every field that owns a cell in the first record is
            // removed. Only fields missing from that record's cells go on to truncation.
            if (this.Records.Count > 0)
            {
                var dataRec = this.Records[0] as DataRecord;
                var cells = dataRec.Cells.ToList<Cell>();
                cells.ForEach(c => _fields.Remove(c.Field));
            }
            // CSRSC-3337 End User Submission 199612 - Event - Unable to enter data-BUG
            // Handling locked columns before paste event.
            if (_fields.Count > 0)
            {
                this.TryTruncateForInteger(args, _fields);
            }
            base.OnClipboardPasting(args);
        }
        /// <summary>
        /// True for the signed and unsigned 16-, 32- and 64-bit integer types; byte, sbyte and
        /// nullable integers give false.
        /// </summary>
        private bool IsIntType(Type _type)
        {
            if (_type == typeof(Int16) || _type == typeof(Int32) || _type == typeof(Int64) || _type == typeof(UInt16) || _type == typeof(UInt32) || _type == typeof(UInt64))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// True for float, decimal, double and nullable double; nullable float and nullable decimal
        /// give false.
        /// </summary>
        private bool IsDecimalType(Type _type)
        {
            if (_type == typeof(float) || _type == typeof(decimal) || _type == typeof(double) || _type == typeof(double?))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// For each field that maps to a target column (a non-negative index), every pasted value
        /// whose text parses as a decimal is replaced by that decimal with its fraction dropped
        /// toward zero. For example, "12.75" becomes 12 and "-3.9" becomes -3. Text that does not
        /// parse is left as it is, and replaced values are stored as decimal.
        /// </summary>
        private void TryTruncateForInteger(ClipboardPastingEventArgs args, List<Field> _fields)
        {
            for (int fldCnt = 0; fldCnt < _fields.Count; fldCnt++)
            {
                // IIn paste case target field is different than argumentative field, so getting the index based on whether its an integer.
                int fld_Index = args.GetTargetFieldIndex(_fields[fldCnt]);
                if (fld_Index >= 0)
                {
                    for (int recCnt = 0; recCnt < args.RecordCount; recCnt++)
                    {
                        var cellVal = m_PastingValue[recCnt, fld_Index];
                        decimal value;
                        if (cellVal != null && decimal.TryParse(cellVal.Value.ToString(), out value))
                        {
                            cellVal.Value = Decimal.Truncate(value);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Before a paste, adds records when the clipboard holds more rows than the selected range
        /// can hold. The available count is measured from the first selected index. With one row
        /// selected, it runs to the end of the grid. With several, it is the inclusive span from
        /// the first to the last selected row, extended to the end of the grid only if that span is
        /// too short.
        /// </summary>
        private void OnExecutingPaste()
        {
            // Don't do anything if there are no records or nothing is selected.
            int selRecCount = 0;

            int totSelectedRecs = this.SelectedItems.Cast<object>().Count();

            SelectedRecordCollection selRecords = this.SelectedItems.Records;
            if (this.ActiveRecord == null || totSelectedRecs <= 0 || selRecords.Count <= 0) { return; }


            int index = this.ActiveRecord.Index;
            int count = this.Records.Count - index;

            DataRecord parentRecord = (DataRecord)selRecords[0];
            // The header text of the first selected record is passed in so that a copied header
            // line is not counted as data.
            int srcRecCount = RecorodsInClipboard(this.GetFieldHeaderText(parentRecord)); // Records in clipboard

            // No records are needed when the clipboard rows match the selection count. An empty
            // clipboard also gets past this check, but creates nothing, because srcRecCount must
            // be positive below.
            if (srcRecCount > 0 && totSelectedRecs == srcRecCount) { return; }
            // Indexes are taken in Records order, so the first entry is the lowest selected index
            // and the last is the highest.
            List<int> selRecIndexes = this.Records.Where(p => p.IsSelected == true).Select(p => p.Index).ToList();
            var minStartIndex = selRecIndexes[0];
            if (totSelectedRecs == 1)
            {
                count = this.Records.Count - minStartIndex;
            }
            else
            {
                count = selRecIndexes[selRecIndexes.Count - 1] - minStartIndex + 1;
            }

            // Example: with 10 records and only index 7 selected, a 5-row clipboard gives count 3
            // (rows 7 to 9) and selRecCount 2, so two records are requested at position 9. With
            // indexes 7 and 8 selected, count starts at 2, then adds the one row after index 8 to
            // reach 3, and again two are requested.
            if (srcRecCount > 0 && totSelectedRecs < srcRecCount) // If more records inside the clipboard than copied then only create records.
            {
                if (count < srcRecCount && totSelectedRecs > 1)
                {
                    count += this.Records.Count - 1 - selRecIndexes[selRecIndexes.Count - 1];
                }

                selRecCount = srcRecCount - count;
                IList dataSource = this.DataSource as IList;
                if (index >= 0 && count < srcRecCount)
                {
                    // m_PastingNewRecs is cleared before CreateRecordForPaste runs.
                    m_PastingNewRecs = null;
                    this.CreateRecordForPaste(minStartIndex + count - 1, selRecCount, dataSource);
                }

            }
        }
        /// <summary>
        /// Counts the data rows in the text clipboard and returns 0 when there is no text. Lines
        /// are split on CR and LF with empty entries dropped, so blank lines do not count. The
        /// first line is not counted when it equals the header text, or when each of its
        /// tab-separated values appears among the header names, ignoring order and duplicates. For
        /// example, header "Name\tQty" and clipboard "Qty\tName\r\nA\t1\r\nB\t2\r\n" give 3 lines,
        /// less the header, so 2.
        /// </summary>
        private int RecorodsInClipboard(string fieldHeader)
        {
            string formattedData = Clipboard.GetData(DataFormats.Text) as string;
            int recCount = 0;
            if (formattedData == null)
            {
                return recCount;
            }
            char[] trimRows = { '\r', '\n' };
            char[] trimDelim = { '\t' };
            string[] recData = formattedData.Split(trimRows, StringSplitOptions.RemoveEmptyEntries);
            recCount = recData.Count();
            if (recCount > 0)
            {
                var firstRow = recData[0].Split(trimDelim);
                var fieldHdrs = fieldHeader.Split(trimDelim);
                var diff = firstRow.Except(fieldHdrs).Count();
                if (recData[0].Equals(fieldHeader) || diff == 0)
                {
                    recCount--;
                }
            }
            return recCount;
        }

        /// <summary>
        /// Returns the first generic argument of a generic source type (Customer for
        /// List&lt;Customer&gt;) or the element type of an array. Anything else gives null,
        /// including a non-generic class that derives from a generic list.
        /// </summary>
        private static Type GetElementType(IEnumerable datasource)
        {
            Type tsource = datasource.GetType();
            if (tsource.IsGenericType)
            {
                // List<>; ObservableCollection<>
                return tsource.GetGenericArguments().FirstOrDefault();
            }

            if (tsource.IsArray)
            {
                return tsource.GetElementType();
            }

            return null;

        }
        /// <summary>
        /// OnFieldLayoutInitializing
        /// </summary>
        /// <param name="args">FieldLayoutInitializingEventArgs</param>
        protected override void OnFieldLayoutInitializing(FieldLayoutInitializingEventArgs args)
        {
            // The fix-column commands read m_fields, taken here. Clipboard permissions are set
            // before the base handler runs.
            m_fields = this.DefaultFieldLayout.Fields;
            this.SetClipBoardOperations();
           
           
            base.OnFieldLayoutInitializing(args);
        }
     
        /// <summary>
        /// SetClipBoardOperations
        /// </summary>
        private void SetClipBoardOperations()
        {
            // Does nothing when the flags are None. All grants every operation and label copying,
            // then returns early. Otherwise Cut is assigned outright, while Copy, Paste and Delete
            // (as ClearContents) are OR-ed into whatever value is present, and a null value is
            // simply replaced. For example, Cut|Paste yields Cut|Paste. Without Cut, Copy and
            // Paste combine with any value already set on the layout.
            if (this.ShowContextMenu != GridContextMenu.None)
                {
                //Resetting to "All"
                if (this.ShowContextMenu.HasFlag(GridContextMenu.All))
                {
                    this.FieldLayoutSettings.AllowClipboardOperations = AllowClipboardOperations.All;
                    this.FieldLayoutSettings.CopyFieldLabelsToClipboard = true;
                    return;
                }
                //Cut(shows menu)Setting to enable only cut
                if (this.ShowContextMenu.HasFlag(GridContextMenu.Cut))
                {
                    this.FieldLayoutSettings.AllowClipboardOperations = AllowClipboardOperations.Cut;
                }
                if (this.ShowContextMenu.HasFlag(GridContextMenu.Copy))
                {
                    this.FieldLayoutSettings.CopyFieldLabelsToClipboard = true;
                    if (this.FieldLayoutSettings.AllowClipboardOperations != null)
                    {
                        this.FieldLayoutSettings.AllowClipboardOperations = this.FieldLayoutSettings.AllowClipboardOperations | AllowClipboardOperations.Copy;
                    }
                    else
                    {
                        this.FieldLayoutSettings.AllowClipboardOperations = AllowClipboardOperations.Copy;
                    }
                }
                if (this.ShowContextMenu.HasFlag(GridContextMenu.Paste))
                {
                    if (this.FieldLayoutSettings.AllowClipboardOperations != null)
                    {
                        this.FieldLayoutSettings.AllowClipboardOperations = this.FieldLayoutSettings.AllowClipboardOperations | AllowClipboardOperations.Paste;
                    }
                    else
                    {
                        this.FieldLayoutSettings.AllowClipboardOperations = AllowClipboardOperations.Paste;
                    }
                }
                if (this.ShowContextMenu.HasFlag(GridContextMenu.Delete))
                {
                    if (this.FieldLayoutSettings.AllowClipboardOperations != null)
                    {
                        this.FieldLayoutSettings.AllowClipboardOperations = this.FieldLayoutSettings.AllowClipboardOperations | AllowClipboardOperations.ClearContents;
                    }
                    else
                    {
                        this.FieldLayoutSettings.AllowClipboardOperations = AllowClipboardOperations.ClearContents;
                    }
                }
            }
        }
        /// <summary>
        /// After FilterFields, goes through _filteredFlds and changes click actions only where they
        /// are still Default, or Select for labels. Cells get SelectCell when any clipboard flag or
        /// All is set. Labels change only in vertical orientation: ToggleColumns or All turns a
        /// Default into ToggleColumnHeight. The second block does the same for All or Copy and also
        /// replaces an explicit Select. For example, with Copy only in a vertical grid, a Select
        /// label becomes ToggleColumnHeight; in a horizontal grid it is left as it is.
        /// </summary>
        protected override void OnFieldLayoutInitialized(FieldLayoutInitializedEventArgs args)
        {
            this.FilterFields();
            foreach (Field f in _filteredFlds)
            {
                if (f.Settings.CellClickAction == CellClickAction.Default)
                {

                    if (this.ShowContextMenu.HasFlag(GridContextMenu.Copy) || this.ShowContextMenu.HasFlag(GridContextMenu.Cut)
                        || this.ShowContextMenu.HasFlag(GridContextMenu.Paste) || this.ShowContextMenu.HasFlag(GridContextMenu.Delete) || this.ShowContextMenu.HasFlag(GridContextMenu.All))
                    {
                        f.Settings.CellClickAction = CellClickAction.SelectCell;
                    }
                }
                if (this.ViewSettings.Orientation == Orientation.Vertical)
                {
                    if (f.Settings.LabelClickAction == LabelClickAction.Default)
                    {
                        if (this.ShowContextMenu.HasFlag(GridContextMenu.ToggleColumns) || this.ShowContextMenu.HasFlag(GridContextMenu.All))
                        {
                            f.Settings.LabelClickAction = LabelClickAction.ToggleColumnHeight;
                        }
                    }
                }
                if (this.ViewSettings.Orientation == Orientation.Vertical)
                {
                    if (f.Settings.LabelClickAction == LabelClickAction.Default || f.Settings.LabelClickAction == LabelClickAction.Select)
                    {
                        if (this.ShowContextMenu.HasFlag(GridContextMenu.All) || this.ShowContextMenu.HasFlag(GridContextMenu.Copy))
                        {
                            f.Settings.LabelClickAction = LabelClickAction.ToggleColumnHeight;
                        }
                    }
                }
            }
            base.OnFieldLayoutInitialized(args);
        }
    }
}
