/*
 * Handles the grid's mouse and clipboard behaviour: right-click selection, a small fill handle at
 * a cell's bottom-right corner that copies one value down a column, edit commands that carry
 * metadata about the edited bound property, and custom Copy and Cut that write tab-separated text.
 * Clipboard commands go through OverrideClipBoardOperations, which narrows the fields to copy into
 * _filteredFlds and dispatches on whether cells, records or neither are selected. Cell paths first
 * check that the selection is rectangular. Drag state lives in m_dragElement: the cell hover
 * handler sets it, the grid's mouse-move clears it off the handle, and
 * SetValuesForSelectedCellsOnDrag consumes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Csrs.Common.Base;

using Infragistics.Windows;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using OperationinXamDataGrid = Csrs.Common.CommonEntities.Enumeration.OperationinXamDataGrid;

namespace Csrs.CustomControls
{
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Shapes;
    using Common;
    using Common.CommonEntities;
   
    using Interfaces;


    public partial class CsrsXamDataGrid : XamDataGrid
    {      

        /// <summary>
        /// On right-click, moves focus and selection to what is under the pointer unless it is
        /// already selected, so an existing multi-selection survives for context-menu actions. The
        /// record, cell and label presenters are found by walking up from the original source
        /// element.
        /// </summary>
        protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
        {
            DataRecordPresenter _rp = Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(DataRecordPresenter), false) as DataRecordPresenter;
            CellValuePresenter _cp = Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(CellValuePresenter), false) as CellValuePresenter;

            LabelPresenter _lp = Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(LabelPresenter), true) as LabelPresenter;
            // A click outside any record presenter returns before base.OnMouseRightButtonDown, so
            // the base class never sees it.
            if (_rp == null)
            {
                return;
            }          
           
             Focus();
            _rp.IsActive = true;

            // A cell click changes the selection only when the cell is not in edit mode and
            // neither the cell, its record nor its field is already selected. Clearing first makes
            // the clicked cell the only selection.
            if (_cp != null && !_cp.IsInEditMode && !_cp.IsSelected && !_rp.IsSelected && !_cp.Field.IsSelected)
            {
               _cp.Focus();
                ClearSelections();
                _cp.IsSelected = true;            
                             
            }
            else if (_cp == null && _rp != null && _rp.DataRecord.RecordType == RecordType.DataRecord && !_rp.IsSelected)
            {
                // Reached when the pointer is on an unselected data record but not on a cell. The
                // record is focused in either orientation, but it is selected only when the layout
                // is vertical.
                ClearSelections();
                _rp.Focus();
              if (ViewSettings.Orientation == Orientation.Vertical)
                {
                    _rp.IsSelected = true;
                }
                   
            }
               else if (_rp != null && _rp.DataRecord.RecordType == RecordType.HeaderRecord && _lp != null && !_lp.Field.IsSelected)
                {
                    // A header click on a label whose field is unselected focuses the label. As
                    // with records, the field itself is selected only in vertical orientation.
                    ClearSelections();
                    _lp.Focus();
                    if (ViewSettings.Orientation == Orientation.Vertical)
                    {
                        _lp.Field.IsSelected = true;
                    }

                }
            base.OnMouseRightButtonDown(e);
        }

        /// <summary>
        /// Empties all three selection collections, so the next selection replaces any records,
        /// cells or fields rather than adding to them.
        /// </summary>
        private void ClearSelections()
        {
            SelectedItems.Records.Clear();
            SelectedItems.Cells.Clear();
            SelectedItems.Fields.Clear();
        }


        /// <summary>
        /// Ends a pending drag-fill when the pointer moves off the handle rectangle with the button
        /// up. The cross cursor set by CellValuePresenter_MouseMove is removed and m_dragElement is
        /// cleared. Base handling runs in every case.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (IsEnabled)
            {
                // Only hovering counts here. While the left button is down, m_dragElement is kept
                // so the drag can complete.
                if (m_dragElement != null && e.LeftButton == MouseButtonState.Released)
                {
                    Rectangle source = e.OriginalSource as Rectangle;
                    if (source == null)
                    {
                        if (e.MouseDevice.OverrideCursor != null)
                        {
                            e.MouseDevice.OverrideCursor = null;
                        }
                        m_dragElement = null;
                    }
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Hover handler on a cell presenter that detects the fill handle. The handle is a 5 by 5
        /// pixel square at the bottom-right of the Rectangle under the pointer, measured in grid
        /// coordinates.
        /// </summary>
        private void CellValuePresenter_MouseMove(object sender, MouseEventArgs e)
        {

            if (IsEnabled)
            {
                if (e.LeftButton == MouseButtonState.Released)
                {
                    Rectangle source = e.OriginalSource as Rectangle;
                    if (source != null)
                    {
                        // Example: a rectangle at grid offset (100, 40) sized 80 by 20 gives a
                        // handle from (175, 55) to (180, 60). The mouse must fall inside these
                        // bounds, edges included.
                        Point elementOffset = source.TranslatePoint(new Point(0, 0), this);
                        Point mousePos = e.GetPosition(this);

                        Point handleTopLeft = new Point(Math.Round(elementOffset.X + source.ActualWidth - 5), Math.Round(elementOffset.Y + source.ActualHeight - 5));
                        Point handleBottomRight = new Point(Math.Round(elementOffset.X + source.ActualWidth), Math.Round(elementOffset.Y + source.ActualHeight));

                        CellValuePresenter cellValue = e.Source as CellValuePresenter;

                        // Only an editable cell that is not in edit mode can start a fill. Any
                        // other case resets the cursor and drops the drag element.
                        if (!cellValue.IsInEditMode && cellValue.IsEditingAllowed)
                        {
                            if (mousePos.X >= handleTopLeft.X &&
                                   mousePos.X <= handleBottomRight.X &&
                                   mousePos.Y >= handleTopLeft.Y &&
                                   mousePos.Y <= handleBottomRight.Y)
                            {
                                e.MouseDevice.OverrideCursor = Cursors.Cross;
                                // The fill source is the active cell of the hovered record, found
                                // by scanning its cells. It is null if no cell is active.
                                m_dragElement = cellValue.Record.Cells.FirstOrDefault(C => C.IsActive);
                            }
                            else
                            {
                                if (e.MouseDevice.OverrideCursor != null)
                                {
                                    e.MouseDevice.OverrideCursor = null;
                                }
                                m_dragElement = null;
                            }
                        }
                        else
                        {
                            if (e.MouseDevice.OverrideCursor != null)
                            {
                                e.MouseDevice.OverrideCursor = null;
                            }
                            m_dragElement = null;
                        }
                    }
                }
               
            }
        }

        /// <summary>
        /// Raises OnEditEndingCommand with a MessageMetaData describing the edit. This happens only
        /// when the cell's field is an UnboundField with a binding and the row's data item is a
        /// BaseItem.
        /// </summary>
        private void TriggerEditEndingCommand(CellValuePresenter _cp, object oldvalue, object newValue, OperationinXamDataGrid mOperation = OperationinXamDataGrid.Edit)
        {
           
                UnboundField _UField = _cp.Field as UnboundField;
                if (_UField.Binding != null)
                {
                    string BindingPropname = ((System.Windows.Data.Binding)_UField.Binding).Path.Path;
                    if (_cp != null && _cp.Record.DataItem is BaseItem)
                    {
                        BaseItem _item = _cp.Record.DataItem as BaseItem;
                        // The property name is the binding path with every ".Value" and ".Nvalue"
                        // removed, so "Amount.Value" becomes "Amount". That name is then looked up
                        // on the item's runtime type by reflection.
                        string _Propertyname = BindingPropname.Replace(".Value", null).Replace(".Nvalue", null);
                        List<IDataAttribute> attribut = _item.GetType().GetProperty(_Propertyname).GetCustomAttributes(typeof(IDataAttribute), false).Cast<IDataAttribute>().ToList();
                if (this.OnEditEndingCommand != null)
                {
                    // Field.Index and Record.DataItemIndex locate the edit in the grid and in the
                    // source list. The operation defaults to Edit.
                    this.OnEditEndingCommand.Execute(new MessageMetaData(_item, _cp.Field.Index, _cp.Record.DataItemIndex, _Propertyname, BindingPropname, oldvalue, newValue, mOperation));
                }
            }                
            }
        }

        /// <summary>
        /// Follows the same steps as TriggerEditEndingCommand, but sends the metadata to
        /// OnEditEndedCommand.
        /// </summary>
        private void TriggerEditEndedCommand(CellValuePresenter _cp, object oldvalue, object newValue, OperationinXamDataGrid mOperation = OperationinXamDataGrid.Edit)
        {
          
                UnboundField _UField = _cp.Field as UnboundField;
                if (_UField.Binding != null)
                {
                    string BindingPropname = ((System.Windows.Data.Binding)_UField.Binding).Path.Path;
                    if (_cp != null && _cp.Record.DataItem is BaseItem)
                    {
                        BaseItem _item = _cp.Record.DataItem as BaseItem;
                        string _Propertyname = BindingPropname.Replace(".Value", null).Replace(".Nvalue", null);
                        List<IDataAttribute> attribut = _item.GetType().GetProperty(_Propertyname).GetCustomAttributes(typeof(IDataAttribute), false).Cast<IDataAttribute>().ToList();
                if (this.OnEditEndedCommand != null)
                {
                    this.OnEditEndedCommand.Execute(new MessageMetaData(_item, _cp.Field.Index, _cp.Record.DataItemIndex, _Propertyname, BindingPropname, oldvalue, newValue, mOperation));
                }
            }                
            }
        }
            /// <summary>
            /// Detaches the fill-handle hover handler from the cell being left, so that cell stops
            /// tracking the handle. It also resets m_currentSelectedCell to -1 before base
            /// handling.
            /// </summary>
            protected override void OnCellDeactivating(CellDeactivatingEventArgs args)
            {
                if (IsEnabled)
                {
                    CellValuePresenter cellValue = CellValuePresenter.FromCell(args.Cell);
                    if (cellValue != null)
                    {
                        // The handler is removed only while the grid is enabled, whereas
                        // m_currentSelectedCell is reset either way.
                        cellValue.MouseMove -= CellValuePresenter_MouseMove;
                    }
                }
                m_currentSelectedCell = -1;
                base.OnCellDeactivating(args);
            }

        /// <summary>
        /// Completes a drag-fill by copying the drag element's value into every selected cell that
        /// shares its Field.Column. Fields whose AllowEdit is explicitly false are skipped.
        /// m_dragElement is cleared afterwards even if no cells were selected, so each fill applies
        /// once.
        /// </summary>
        private void SetValuesForSelectedCellsOnDrag()
        {
            if (m_dragElement != null)
            {
                if (SelectedItems.Cells.Count > 0)
                {
                    // Filtering on Column keeps the fill within the source's column; selected
                    // cells in other columns are left alone.
                    IEnumerable<Cell> selectedCells = from C in SelectedItems.Cells.Cast<Cell>() where C.IsSelected && C.Field.Column == m_dragElement.Field.Column select C;

                    foreach (Cell selectedcell in selectedCells)
                    {
                        if (selectedcell.Field.Settings.AllowEdit == false)
                            continue;

                        selectedcell.Value = m_dragElement.Value;
                    }
                }
                m_dragElement = null;
            }

        }

        /// <summary>
        /// Builds _filteredFlds, the fields whose values go to the clipboard. When labels are
        /// shown, judged by the first field layout only, all fields are kept. When labels are
        /// hidden, multi-row layouts are narrowed down.
        /// </summary>
        private void FilterFields()
        {
            if (this.FieldLayouts[0].Settings.LabelLocation == LabelLocation.Hidden)
            {

                // _flds holds fields one column wide and _drows holds fields one row tall.
                // Comparing their counts with m_fields shows whether any field spans columns or
                // rows.
                List<Field> _flds = m_fields.Where(F => F.ColumnSpan == 1).ToList();
                List<Field> _drows = m_fields.Where(F => F.RowSpan == 1).ToList();
                _filteredFlds = _flds;
                // When some field spans columns, those fields are dropped, and for each Column
                // only the single-span field with the highest Row is kept. Example: A (column 0,
                // row 0), B (column 0, row 1) and C (column 1, span 2) yield [B].
                if (_flds.Count != m_fields.Count)
                {
                    _filteredFlds = new List<Field>();
                    for (int _fldCnt = 0; _fldCnt < _flds.Count; _fldCnt++)
                    {
                        Field _fp = _filteredFlds.Find(fl => fl.Column.Equals(_flds[_fldCnt].Column));

                        if (_fp == null)
                        {
                            _filteredFlds.Add(_flds[_fldCnt]);
                            continue;
                        }
                        else
                        {
                            if (_fp != null && _fp.Row < _flds[_fldCnt].Row)
                            {
                                _filteredFlds.Remove(_fp);
                                _filteredFlds.Add(_flds[_fldCnt]);

                            }
                        }
                    }
                }
                else if (_drows.Count != m_fields.Count)
                {
                    // When only rows are spanned, the fields spanning rows are kept along with the
                    // fields in the last row. Example: A (row 0, span 2), B (row 0) and C (row 1)
                    // give Max 1 and [A, C].
                    _filteredFlds = new List<Field>();
                    // Max never meets an empty sequence here, because unequal counts mean m_fields
                    // has at least one field.
                    int Max = m_fields.Cast<Field>().Max(F => F.Row);
                    foreach (Field _fld in m_fields)
                    {
                       
                        if (_fld.RowSpan != 1)
                        {
                            _filteredFlds.Add(_fld);
                            continue;
                        }
                        else if (_fld.Row == Max)
                        {
                            _filteredFlds.Add(_fld);
                            continue;
                        }
                    }
                }
            }
            else
            {
                _filteredFlds = m_fields.ToList();
            }

            // In every branch, fields whose runtime type is exactly CsrsField are removed by full
            // type name. Subclasses have a different FullName, so they stay.
            _filteredFlds.RemoveAll(p => p.GetType().FullName == "Csrs.CustomControls.CsrsField");
        }

        /// <summary>
        /// Entry point for Copy and Cut. Selected cells take precedence over selected records, and
        /// with neither selected the field handlers run. Any other command does nothing.
        /// </summary>
        private void OverrideClipBoardOperations(RoutedCommand cmd)
        {
            // _filteredFlds is rebuilt only in horizontal orientation. In vertical orientation the
            // list from an earlier FilterFields call is used.
            if (ViewSettings.Orientation == Orientation.Horizontal)
            {
                FilterFields();
            }
            // m_fieldInfo holds per-field lookup data used by GetCellValue and is created here on
            // first use.
            m_fieldInfo = m_fieldInfo ?? new Dictionary<string, Tuple<string, object>>();
            if (this.SelectedItems.Cells.Count > 0)
            {
                if (cmd == DataPresenterCommands.Copy)
                {
                    OnExecutingCopyCellsOverride();
                    return;
                }
                else if (cmd == DataPresenterCommands.Cut)
                {
                    OnExecutingCutCellsOverride();
                    return;
                }
            }
            else if (this.SelectedItems.Records.Count > 0)
            {
                if (cmd == DataPresenterCommands.Copy)
                {
                    OnExecutingCopyRecordsOverride();
                    return;
                }
                else if (cmd == DataPresenterCommands.Cut)
                {
                    OnExecutingCutRecordsOverride();
                    return;
                }
            }

            else
            {
                if (cmd == DataPresenterCommands.Copy)
                {
                    OnExecutingCopyFieldsOverride();
                    return;
                }
                else if (cmd == DataPresenterCommands.Cut)
                {
                    OnExecutingCutFieldsOverride();
                    return;
                }
            }

        }

        /// <summary>
        /// Checks that the selected cells in filtered fields form a rectangle, meaning each record
        /// contributes as many cells as the first. On failure it shows the G00107 warning and
        /// returns false. Callers must ensure at least one cell is selected, because
        /// selectedCells[0] is read.
        /// </summary>
        private bool CellSelectionValidation()
        {
            bool result = false;
            int currentRecordIndex = 0;
            int currentCellCount = 0;
            int currentrecordselected = 0;
            SelectedCellCollection selectedCells = this.SelectedItems.Cells;
            // The first record comes from the selection collection in its own order. Each record's
            // cells are expected to arrive together, because counting restarts at every change of
            // record.
            int firstDataRecordsIndex = selectedCells[0].Record.DataItemIndex;

            foreach (Cell selectedcell in selectedCells)
            {
                int selectedcellrecordindex = selectedcell.Record.DataItemIndex;
                if (_filteredFlds.Contains(selectedcell.Field))
                {
                    // currentCellCount counts the cells of the first record, while
                    // currentrecordselected counts the cells of the later record currently being
                    // scanned.
                    if (currentCellCount == 0)
                    {
                        currentRecordIndex = selectedcellrecordindex;
                        currentCellCount++;
                    }
                    else if (selectedcellrecordindex == currentRecordIndex)
                    {
                        if (currentRecordIndex == firstDataRecordsIndex)
                        {
                            currentCellCount++;
                        }
                        else
                        {
                            currentrecordselected++;
                        }
                    }
                    else
                    {
                        currentRecordIndex = selectedcellrecordindex;
                        // Leaving a later record compares its count with the first record's. The
                        // first switch away from the first record has nothing to compare yet, so
                        // it just starts the count at 1.
                        if (currentRecordIndex != firstDataRecordsIndex && currentrecordselected != 0)
                        {
                            if (currentCellCount != currentrecordselected)
                            {
                                this.m_dialogService.Show("Copy error", CsrsFrameworkHelper.GetErrorMessage("G00107"), MessageBoxButton.OK, MessageBoxImage.Warning);
                                return result;
                            }
                            else
                                currentrecordselected = 1;
                        }
                        else
                            currentrecordselected = 1;
                    }
                }
            }

            // The last record is checked only here. Example: records with 3 and 3 cells pass,
            // while 3 and 2 fail. With no cell in a filtered field both counters stay 0, so the
            // second test passes.
            if ((currentrecordselected == 0 && currentCellCount > 0) || (currentrecordselected == currentCellCount))
                result = true;
            else
            {
                this.m_dialogService.Show("Copy error", CsrsFrameworkHelper.GetErrorMessage("G00107"), MessageBoxButton.OK, MessageBoxImage.Warning);
                return result;
            }
            return result;
        }

        /// <summary>
        /// Copies the selected cells as tab-separated text, one line per record, once
        /// CellSelectionValidation passes; a failed validation empties the clipboard. Values come
        /// from GetCellValue, so combo codes become display text and HTML tags are stripped.
        /// </summary>
        private void OnExecutingCopyCellsOverride()
        {
            StringBuilder clipboardString = new StringBuilder();

            bool _fstval = true;
            int _rId = 0;

            //Floating Fields issue with Copy and Paste. Ordering by Record.DataItemIndex before applying Linq to ensure we pick cells in Cartesian order
            Cell[] selectedCells = this.SelectedItems.Cells.Cast<Cell>().OrderBy(items => items.Record.DataItemIndex).ToArray();
            if (selectedCells.Length == 0)
            {
                return;
            }
            if (CellSelectionValidation())
            {
                foreach (Cell _cell in selectedCells)
                {
                    
                    if (_filteredFlds.Contains(_cell.Field))
                    {
                        StringBuilder _line = new StringBuilder();                       
                        _line.Append(this.GetCellValue(_cell) ?? string.Empty);
                                                

                        // _rId holds the record of the previous cell and decides between a tab and
                        // a line break. Example: cells a and b in record 3 and c and d in record 5
                        // give a, tab, b, CRLF, c, tab, d.
                        if (clipboardString.Length == 0 && _fstval != false)
                        {
                            _rId = _cell.Record.DataItemIndex;
                            clipboardString.Append(_line);
                            _fstval = false;
                        }
                        else if (_cell.Record.DataItemIndex == _rId)
                        {
                            clipboardString.Append("\t" + _line);
                        }
                        else
                        {
                            _rId = _cell.Record.DataItemIndex;
                            clipboardString.Append("\r\n" + _line);
                        }
                    }
                }

                    Clipboard.Clear();
                    Clipboard.SetText(clipboardString.ToString());
            }
            else
            {
                Clipboard.Clear();
            }
        }

        /// <summary>
        /// Cut writes the same layout as copy but takes each cell's raw Value as text without
        /// GetCellValue, then sets editable cells to null. Nothing is cleared when validation
        /// fails.
        /// </summary>
        private void OnExecutingCutCellsOverride()
        {
            StringBuilder clipboardString = new StringBuilder();
            int _rId = 0;
            bool _fstval = true;
            //Floating Fields issue with Copy and Paste. Ordering by Record.DataItemIndex before applying Linq to ensure we pick cells in Cartesian order
            Cell[] selectedCells = this.SelectedItems.Cells.Cast<Cell>().OrderBy(items => items.Record.DataItemIndex).ToArray();
            if (selectedCells.Length == 0)
            {
                return;
            }
            if (CellSelectionValidation())
            {
                foreach (Cell cell in selectedCells)
                {
                    Field field = cell.Field;
                    if (_filteredFlds.Contains(field))
                    {
                        string _line = null;
                        _line = ((((cell.Value) != null) ? (((cell.Value).ToString())) : String.Empty));
                        if (_fstval)
                        {
                            _rId = cell.Record.DataItemIndex;
                            clipboardString.Append(_line);
                            _fstval = false;
                        }
                        else if (cell.Record.DataItemIndex == _rId)
                        {
                            clipboardString.Append("\t" + _line);
                        }
                        else
                        {
                            _rId = cell.Record.DataItemIndex;
                            clipboardString.Append("\r\n" + _line);
                        }

                        // Cells are cleared while the text is being built. Fields with AllowEdit
                        // explicitly false keep their value but still appear in the clipboard
                        // text.
                        if (field.Settings.AllowEdit != false && _line != null)
                        {
                            cell.Value = null;
                        }

                    }
                }

                Clipboard.Clear();
                Clipboard.SetText(clipboardString.ToString());
            }
            else
            {
                Clipboard.Clear();
            }
        }

        /// <summary>
        /// Copies whole selected records, ordered by Index, one line per record with a line break
        /// after each one, including the last. Only visible fields in _filteredFlds are written,
        /// separated by tabs.
        /// </summary>
        private void OnExecutingCopyRecordsOverride()
        {
            StringBuilder clipboardString = new StringBuilder();
            bool _fstval = true;
            Record[] selectedRecords = this.SelectedItems.Records.Cast<Record>().OrderBy(items => items.Index).ToArray();

            if (selectedRecords.Length == 0)
            {
                return;
            }

            DataRecord _firstRecord = (DataRecord)selectedRecords[0];

            // A header line from GetFieldHeaderText of the first record is added first, but only
            // when CopyFieldLabelsToClipboard on the first field layout is true.
            if (this.FieldLayouts[0].Settings.CopyFieldLabelsToClipboard == true)
            {
                clipboardString.Append(this.GetFieldHeaderText(_firstRecord) + "\r\n");
            }

            foreach (DataRecord _record in selectedRecords)
            {
                CellCollection _cells = _record.Cells;

                foreach (Field _field in _filteredFlds)
                {
                    StringBuilder _line = new StringBuilder();
                    if (_field.Visibility != Visibility.Collapsed)
                    {
                       
                        _line.Append(this.GetCellValue(_cells[_field]) ?? string.Empty);

                        if (clipboardString == null || _fstval == true)
                        {
                            clipboardString.Append(_line);
                            _fstval = false;
                        }
                        else
                        {
                            clipboardString.Append("\t" + _line);
                        }
                    }
                }
                // Resetting _fstval for each record keeps a leading tab off the first value of
                // every line.
                _fstval = true;
                clipboardString.Append("\r\n");
            }
            Clipboard.Clear();
            Clipboard.SetText(clipboardString.ToString());
        }

        /// <summary>
        /// Turns a cell value into clipboard text, keyed in m_fieldInfo by the field's Index as a
        /// string and read after SetFieldInformation for that key. A XamComboEditor entry maps a
        /// stored value to its combo display Value, a field with HTML has its tags stripped, and
        /// anything else returns the raw value.
        /// </summary>
        private object GetCellValue(Cell _cell)
        {
            string _key = _cell.Field.Index.ToString();
            this.SetFieldInformation(_cell, _key, false);

            if (m_fieldInfo.ContainsKey(_key) && string.CompareOrdinal(m_fieldInfo[_key].Item1, typeof(XamComboEditor).Name) == 0)
            {
                string _val = Convert.ToString(_cell.Value);
                List<ComboValues> _cmbitems = m_fieldInfo[_key].Item2 as List<ComboValues>;
                if (!string.IsNullOrEmpty(_val))
                {
                    // The first lookup matches by Key, so a value of "2" with an item whose Key is
                    // "2" and Value is "Open" yields "Open".
                    ComboValues _val_code = _cmbitems.Find(cmb => cmb.Key.Equals(_val));
                    if (_val_code == null)
                    {
                        // When no Key matches, the combo data is refreshed with the true flag and
                        // the value is searched as a display Value. If it is still not found, the
                        // raw cell value is returned.
                        this.SetFieldInformation(_cell, _key, true);
                        _cmbitems = m_fieldInfo[_key].Item2 as List<ComboValues>;
                        ComboValues _val_value = _cmbitems.Find(cmb => cmb.Value.Equals(_val));
                        if (_val_value == null)
                        {
                            return _cell.Value;
                        }
                        else
                        {
                            return _val_value.Value;
                        }
                    }
                    else
                    {
                        return _val_code.Value;
                    }
                }
                else
                {
                    return _cell.Value;
                }
            }

            else if (HasHTML(_cell.Field))
            {
                // The lazy pattern removes each tag separately, so "<b>Hi</b> there" becomes "Hi
                // there".
                return Regex.Replace(Convert.ToString(_cell.Value), "<.*?>", String.Empty);
            }
            else
            {
                return _cell.Value;
            }
        }
    }
}
