/*
 * Copies and cuts grid cells to the clipboard as tab-separated text, undoes a failed paste, shows
 * validation errors as cell tooltips, and sets up numeric editors when a cell enters edit mode.
 * The copy and cut methods build one text row per record, with a tab between visible cell values
 * and CRLF after each row. When the first field layout allows it, a header row comes first, made
 * of field labels with angle-bracket markup removed. Both cut methods clear each editable cell
 * after reading its text. CreateRecordForPaste keeps the inserted items in m_PastingNewRecs so
 * that RemoveRecordonPastFails can take them out again. OnEditModeStarting attaches
 * Records_CollectionChanged and the numeric-editor command handler, which blocks spin commands and
 * rewrites pasted numbers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Data;
using Csrs.Interfaces;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Controls.Events;

namespace Csrs.CustomControls
{
  public partial class CsrsXamDataGrid : XamDataGrid
  {
    #region for XamDataGridMenuItem
    /// <summary>
    /// Copies the selected fields of every data record in Records, whether or not the record is
    /// selected. It returns without touching the clipboard when no field in _filteredFlds is
    /// selected. Values come from GetCellValue, while the two cut methods read Cell.Value directly.
    /// </summary>
    private void OnExecutingCopyFieldsOverride()
    {
      StringBuilder sbcell = new StringBuilder();
      bool first = true;

      if (_filteredFlds.Where(F => F.IsSelected).Count() <= 0)
      {
        return;
      }

      // Records[0] is read before the loop; rcd is null when there is no record or the first
      // record is not a DataRecord.
      DataRecord rcd = this.Records.Count > 0 ? this.Records[0] as DataRecord : null;
      // The header row is written only when CopyFieldLabelsToClipboard on FieldLayouts[0] is true,
      // so the grid must have at least one field layout.
      if (this.FieldLayouts[0].Settings.CopyFieldLabelsToClipboard == true)
      {
        sbcell.Append(GetFieldHeaderText(rcd) + "\r\n");
      }

      // OfType skips any entry in Records that is not a DataRecord.
      foreach (DataRecord rec in Records.OfType<DataRecord>())
      {
        CellCollection cells = rec.Cells;
        // The selected-field list is rebuilt for each record, and columns keep the order of
        // _filteredFlds.
        List<Field> selectedFlds = _filteredFlds.Where(F => F.IsSelected).ToList();
        foreach (Field fld in selectedFlds)
        {
          StringBuilder rpt = new StringBuilder();
          if (fld.Visibility != Visibility.Collapsed)
          {
            object value = this.GetCellValue(cells[fld]);
            // A null value becomes an empty string, so the tabs that follow keep later columns
            // aligned.
            rpt.Append(value != null ? value : string.Empty);

            // first is true only for the first visible value of a row, so tabs go between values
            // and never before them. For example, values A, B and C give "A\tB\tC".
            if (sbcell == null || first == true)
            {
              sbcell.Append(rpt);
              first = false;
            }
            else
            {
              sbcell.Append("\t" + rpt);
            }
          }
        }
        // first is reset for the next record. Every row, the last one included, ends with CRLF,
        // and a record with no visible selected field still writes an empty line.
        first = true;
        sbcell.Append("\r\n");
      }
      // Clearing before SetText replaces whatever the clipboard held with this text only.
      System.Windows.Clipboard.Clear();
      System.Windows.Clipboard.SetText(sbcell.ToString());
    }

    /// <summary>
    /// Cuts the selected records across every visible field in _filteredFlds, selected or not.
    /// Sorting by Index makes the rows follow record order, not the order in which records were
    /// selected.
    /// </summary>
    private void OnExecutingCutRecordsOverride()
    {
      StringBuilder sbcell = new StringBuilder();
      bool first = true;

      Record[] result = this.SelectedItems.Records.Cast<Record>().OrderBy(items => items.Index).ToArray();
      if (result.Length == 0)
      {
        return;
      }

      // Every selected record is expected to be a DataRecord; this cast and the foreach cast throw
      // otherwise.
      DataRecord rcd = (DataRecord)result[0];
      if (this.FieldLayouts[0].Settings.CopyFieldLabelsToClipboard == true)
      {
        sbcell.Append(GetRecordHeaderText(rcd) + "\r\n");
      }

      foreach (DataRecord rec in result)
      {
        CellCollection cells = rec.Cells;

        foreach (Field fld in _filteredFlds)
        {
          StringBuilder rpt = new StringBuilder();
          if (fld.Visibility != Visibility.Collapsed)
          {
            // The raw Cell.Value is read here, and it is captured into rpt before the cell is
            // cleared below.
            rpt.Append(cells[fld].Value != null ? cells[fld].Value : string.Empty);

            if (sbcell == null || first == true)
            {
              sbcell.Append(rpt);
              // AllowEdit is a nullable setting, so a cell is cleared when the setting is true or
              // unset, and kept only when it is explicitly false.
              if (cells[fld].Field.Settings.AllowEdit != false)
              {
                if (rpt != null)
                {
                  cells[fld].Value = null;
                }
              }
              first = false;
            }
            else
            {
              sbcell.Append("\t" + rpt);
              if (cells[fld].Field.Settings.AllowEdit != false)
              {
                if (rpt != null)
                {
                  cells[fld].Value = null;
                }
              }
            }
          }
        }
        first = true;
        sbcell.Append("\r\n");
      }
      System.Windows.Clipboard.Clear();
      System.Windows.Clipboard.SetText(sbcell.ToString());
    }

    /// <summary>
    /// Works like the copy of selected fields, but reads Cell.Value and then clears each editable
    /// cell. It covers every data record, not only the selected ones.
    /// </summary>
    private void OnExecutingCutFieldsOverride()
    {
      StringBuilder sbcell = new StringBuilder();
      bool first = true;

      if (_filteredFlds.Where(F => F.IsSelected).Count() <= 0) // NO columns SELECTED
      {
        return;
      }

      DataRecord rcd = this.Records.Count > 0 ? this.Records[0] as DataRecord : null;
      if (this.FieldLayouts[0].Settings.CopyFieldLabelsToClipboard == true)
      {
        sbcell.Append(GetFieldHeaderText(rcd) + "\r\n");
      }

      foreach (DataRecord rec in Records.OfType<DataRecord>())
      {
        CellCollection cells = rec.Cells;
        List<Field> selectedFlds = _filteredFlds.Where(F => F.IsSelected).ToList();
        foreach (Field fld in selectedFlds)
        {
          StringBuilder rpt = new StringBuilder();
          if (fld.Visibility != Visibility.Collapsed)
          {
            rpt.Append(cells[fld].Value != null ? cells[fld].Value : string.Empty);

            if (sbcell == null || first == true)
            {
              sbcell.Append(rpt);
              if (cells[fld].Field.Settings.AllowEdit != false)
              {
                if (rpt != null)
                {
                  cells[fld].Value = null;
                }
              }
              first = false;
            }
            else
            {
              sbcell.Append("\t" + rpt);
              if (cells[fld].Field.Settings.AllowEdit != false)
              {
                if (rpt != null)
                {
                  cells[fld].Value = null;
                }
              }
            }
          }
        }
        first = true;
        sbcell.Append("\r\n");
      }
      System.Windows.Clipboard.Clear();
      System.Windows.Clipboard.SetText(sbcell.ToString());
    }


    /// <summary>
    /// Returns the labels of the visible selected fields joined by tabs, matching the columns of
    /// the field copy and cut. The lazy pattern "&lt;.*?&gt;" removes each tag separately, so
    /// "&lt;b&gt;Qty&lt;/b&gt;" becomes "Qty".
    /// </summary>
    private string GetFieldHeaderText(DataRecord record)
    {
      string headertext = string.Empty;
      StringBuilder rpts = new StringBuilder();

      List<Field> selectedFlds = this._filteredFlds.Where(F => F.IsSelected).ToList();

      foreach (Field fld in selectedFlds)
      {
        if (fld.Visibility != Visibility.Collapsed)
        {
          rpts.Append(Regex.Replace(fld.Label.ToString(), "<.*?>", string.Empty));
          rpts.Append("\t");
        }
      }

      headertext = rpts.ToString();
      if (!string.IsNullOrEmpty(headertext))
      {
        // This drops the trailing tab, so "A\tB\t" becomes "A\tB". The empty check avoids
        // Substring(0, -1) when no field is visible.
        headertext = headertext.Substring(0, rpts.Length - 1);
      }
      return headertext;
    }

    /// <summary>
    /// Builds the same tab-joined label row, but over every visible field in _filteredFlds,
    /// matching the columns written by OnExecutingCutRecordsOverride.
    /// </summary>
    private string GetRecordHeaderText(DataRecord record)
    {
      string headertext = string.Empty;
      StringBuilder rpts = new StringBuilder();

      foreach (Field fld in _filteredFlds)
      {
        if (fld.Visibility != Visibility.Collapsed)
        {
          rpts.Append(Regex.Replace(fld.Label.ToString(), "<.*?>", string.Empty));
          rpts.Append("\t");
        }
      }

      headertext = rpts.ToString();
      if (!string.IsNullOrEmpty(headertext))
      {
        headertext = headertext.Substring(0, rpts.Length - 1);
      }
      return headertext;
    }

    #endregion for XamDataGridMenuItem

    #region For Item Paste

    /// <summary>
    /// Creates recordsToCreate new items and passes them, with the pasted source, to a
    /// CsrsXamDataGridPasteCommand that inserts after index. The item type is the first generic
    /// argument of DataSource's type, so DataSource must be a generic collection whose item type
    /// has a parameterless constructor.
    /// </summary>
    private void CreateRecordForPaste(int index, int recordsToCreate, IList source)
    {
      EnumInsert recordLocation = EnumInsert.After;
      // The list is reset first, so an exception thrown by Execute leaves an empty list rather
      // than items from an earlier paste.
      m_PastingNewRecs = new List<object>();
      Type targetRecType = this.DataSource.GetType().GetGenericArguments().FirstOrDefault();

      List<object> BusObjList = new List<object>();
      for (int i = 0; i < recordsToCreate; i++)
      {
        object bt = Activator.CreateInstance(targetRecType);
        BusObjList.Add(bt);
      }
      this.m_pastcmd = new CsrsXamDataGridPasteCommand(this, source, BusObjList, recordLocation, index, "Paste");
      this.m_pastcmd.Execute();
      // The command's m_insertedList is what RemoveRecordonPastFails later removes from
      // DataSource.
      m_PastingNewRecs = m_pastcmd.m_insertedList;
    }

    /// <summary>
    /// Undoes a failed paste by removing the items recorded by CreateRecordForPaste.
    /// </summary>
    private void RemoveRecordonPastFails()
    {
      IList ilist = this.DataSource as IList;
      if (this.m_PastingNewRecs != null)
      {
        for (int i = 0; i < this.m_PastingNewRecs.Count; i++)
        {
          // IList.Remove takes out the first element equal to each recorded item.
          ilist.Remove(m_PastingNewRecs[i]);
        }
      }
    }
    #endregion For Item Paste

    #region fdss data validation
    /// <summary>
    /// Sets the presenter's tooltip to the first validation error on its BaseItem whose key equals
    /// the key of the bound property. For example, a binding path of "Amount.Value" looks up the
    /// property "Amount". Nothing changes unless the field is an UnboundField whose Binding is a
    /// Binding, the cell has a data error, and a matching error exists.
    /// </summary>
    private void SetErrorsFromValuePresenter(CellValuePresenter _cp)
    {
      if (_cp != null)
      {
        //Get the binding of the cells Field
        //We assume that the grid is bound vi dataPresenterSource. So we look at the binding and try to locate
        //a error in the collection of errors.
        UnboundField fld = _cp.Field as UnboundField;
        if (fld != null && fld.Binding != null)
        {
          string path = (fld.Binding as Binding).Path.Path;
          if (!string.IsNullOrWhiteSpace(path))
          {
            if (_cp != null)
            {
              if (_cp.Record.DataItem is BaseItem)
              {
                if (_cp.HasDataError)
                {
                  BaseItem item = _cp.Record.DataItem as BaseItem;
                  IDataAttribute attr = item.GetProperty(this.GetPropertyName(path));

                  if (attr != null)
                  {
                    string propUniqueKey = attr.GetKey();

                    // The Any check guards First, which would throw if no key matched.
                    if (item.GetValidationErrors().Where(E => E.Key.Equals(propUniqueKey)).Any())
                    {
                      _cp.ToolTip = item.GetValidationErrors().First(E => E.Key.Equals(propUniqueKey)).ErrorMessage;
                    }
                  }
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Gets the name of the property with extra Value or Nvalue removed
    /// </summary>
    /// <param name="_path"></param>
    /// <returns></returns>
    private string GetPropertyName(string _path)
    {
      // The null-conditional operator makes a null path return null. Both replacements remove
      // every occurrence, not just a suffix: "Price.Value" becomes "Price", and "A.Value.B"
      // becomes "A.B".
      string propName = _path?.Replace(".Value", null).Replace(".Nvalue",null);

      return propName;
    }

    /// <summary>
    /// Takes the field and data item from the cell and passes them to GetAttribute(UnboundField,
    /// object). It returns null for a null cell, a non-UnboundField field, or a field without a
    /// binding.
    /// </summary>
    private IDataAttribute GetAttribute(Cell _cell)
    {
      IDataAttribute attr = null;
      if (_cell != null)
      {
        UnboundField fld = _cell.Field as UnboundField;
        if (fld != null && fld.Binding != null)
        {
          attr = this.GetAttribute(fld, _cell.Record.DataItem);
        }
      }
      return attr;
    }

    /// <summary>
    /// Same as the Cell overload, but reads the field and record through the CellValuePresenter.
    /// </summary>
    private IDataAttribute GetAttribute(CellValuePresenter _cp )
    {
      IDataAttribute attr = null;
      if (_cp != null)
      {
        UnboundField fld = _cp.Field as UnboundField;
        if (fld != null && fld.Binding != null)
        {
          attr = this.GetAttribute(fld, _cp.Record.DataItem);
        }
      }
      return attr;
    }

    /// <summary>
    /// Returns null when no attribute resolves, for example when the data item is not a BaseItem.
    /// </summary>
    private Type GetDataType(Cell _cell)
    {
      Type type = null;
      IDataAttribute attr = GetAttribute(_cell);
      if (attr != null)
      {
        type = attr.GetDataType();
      }
      return type;
    }

    /// <summary>
    /// Resolves the property named by the binding path, with the Value/Nvalue parts removed, on a
    /// BaseItem data item. The binding must be a Binding, because the as-cast result is
    /// dereferenced without a check.
    /// </summary>
    private IDataAttribute GetAttribute(UnboundField _fld, object dataItem)
    {
      IDataAttribute attr = null;
      if (_fld != null && _fld.Binding != null)
      {
        string path = (_fld.Binding as Binding).Path.Path;
        if (!string.IsNullOrWhiteSpace(path) && dataItem is BaseItem)
        {
          BaseItem item = dataItem as BaseItem;
          attr = item.GetProperty(this.GetPropertyName(path));
        }
      }
      return attr;
    }
    #endregion

    /// <summary>
    /// Attaches ToSelectedItems_CollectionChanged when DataSource raises collection notifications.
    /// It then sets tooltips for cells that already hold data errors when the grid loads. Cells
    /// without a CellValuePresenter are skipped.
    /// </summary>
    private void CsrsXamDataGrid_Loaded(object sender, RoutedEventArgs e)
    {
      INotifyCollectionChanged dataSource = this.DataSource as INotifyCollectionChanged;
      if (dataSource != null)
      {
        dataSource.CollectionChanged += ToSelectedItems_CollectionChanged;
      }

      IEnumerable<Record> recs = this.Records.Where(R => R is DataRecord && ((DataRecord)R).Cells.Where(C => C.HasDataError).Count() > 0);
      if (recs != null && recs.Count() > 0)
      {
        foreach (DataRecord rec in recs)
        {
          for (int i = 0; i < rec.Cells.Count; i++)
          {
            if (rec.Cells[i].HasDataError)
            {
              CellValuePresenter cp = CellValuePresenter.FromCell(rec.Cells[i]);
              if (cp != null)
              {
                this.SetErrorsFromValuePresenter(cp);
              }
            }
          }
        }
      }
    }

    private void CsrsXamDataGrid_Unloaded(object sender, RoutedEventArgs e)
    {
      //Unregister event 
      this.Records.CollectionChanged -= Records_CollectionChanged;
    }

    /// <summary>
    /// Stores the editor's value as a string in m_valueBeforeEdit; Convert.ToString turns null into
    /// an empty string. It then prepares numeric or combo editors, and calls base last so these
    /// settings are in place before the base edit-start logic runs.
    /// </summary>
    protected override void OnEditModeStarting(EditModeStartingEventArgs args)
    {
      #region EditMode Initialization
      CellValuePresenter cp = CellValuePresenter.FromCell(args.Cell);
      // Any earlier subscription is removed first so Records_CollectionChanged stays attached
      // once; Unloaded removes it.
      this.Records.CollectionChanged -= Records_CollectionChanged;
      this.Records.CollectionChanged += Records_CollectionChanged;
      this.m_valueBeforeEdit = Convert.ToString(args.Editor.Value);
      
      if (args.Editor is XamNumericEditor)
      {
        XamNumericEditor numEditor = args.Editor as XamNumericEditor;
        // The handler cancels spin commands and rewrites pasted numbers; see
        // _numEditor_ExecutingCommand.
        numEditor.ExecutingCommand += _numEditor_ExecutingCommand;
        numEditor.PromptChar = '\0';

        // For the active cell, the editor's current mask is saved in its Tag and CalcMask takes
        // its place.
        if (args.Cell.IsActive) //logic to allow calc to be entered
        {
          numEditor.Tag = numEditor.Mask;
          numEditor.Mask = CalcMask;
        }
        else
        {
          // An existing mask is kept. Otherwise Field.Tag supplies the mask, and then the
          // attribute's data type does.
          if (string.IsNullOrEmpty(numEditor.Mask))
          {
            if (args.Cell.Field.Tag != null)
            {
              numEditor.Mask = args.Cell.Field.Tag.ToString();
            }
            else
            {
              IDataAttribute attr = GetAttribute(cp);

              // With no attribute, double is assumed, which gives NumericMaskDouble.
              Type type = (attr != null) ? attr.GetDataType() : typeof(double);
              numEditor.Mask = GetMask(type);
            }
          }
        }
      }
      else if (args.Editor is XamComboEditor)
      {
        if (!args.Cell.IsSelected)
          args.Cell.IsSelected = true;
      }

      #endregion EditMode Initialization
      base.OnEditModeStarting(args);
    }

    /// <summary>
    /// Maps a CLR type name to a numeric mask. Unsigned types reuse the signed mask with any
    /// leading '-' characters trimmed. Single, Double and Decimal share NumericMaskDouble, and any
    /// other type returns null. _type must not be null.
    /// </summary>
    private string GetMask(Type _type)
    {
      string mask = null;
      switch (_type.Name)
      {
        case "Int16":
          mask = NumericMaskInt16;
          break;
        case "UInt16":
          mask = NumericMaskInt16.TrimStart('-');
          break;
        case "Int32":
          mask = NumericMaskInt32;
          break;
        case "UInt32":
          mask = NumericMaskInt32.TrimStart('-');
          break;
        case "Int64":
          mask = NumericMaskInt64;
          break;
        case "UInt64":
          mask = NumericMaskInt64.TrimStart('-');
          break;
        case "Single":
        case "Double":
        case "Decimal":
          mask = NumericMaskDouble;
          break;

      }
      return mask;
    }

    #region CsrsNum Keyboard
    /// <summary>
    /// Cancels spin up and spin down so the arrow commands cannot change the value. A paste uses
    /// the active cell, not necessarily the editor's own cell, and clipboard text that does not
    /// parse as a decimal falls through to the default paste.
    /// </summary>
    private void _numEditor_ExecutingCommand(object sender, ExecutingCommandEventArgs args)
    {
      XamNumericEditor numEditor = sender as XamNumericEditor;

      //Prevents changes to the cell due to Spin up/down commands
      if (args.Command == MaskedEditorCommands.SpinDown ||
        args.Command == MaskedEditorCommands.SpinUp)
      {
        args.Cancel = true;
      }
      else if (args.Command == MaskedEditorCommands.Paste)
      {
        string text = System.Windows.Clipboard.GetText();

        Cell cell = ActiveCell;
        CsrsUnboundField fld = cell.Field as CsrsUnboundField;

        // && binds tighter than ||, so Field.Tag is checked only when the cell's own mask is not a
        // calc mask.
        if (this.IsCalcMask(this.GetMask(cell)) ||
          cell.Field.Tag != null &&
          this.IsCalcMask(cell.Field.Tag.ToString()))
        {
          decimal resultD;

          if (decimal.TryParse(text, out resultD))
          {
            args.Cancel = true;
            // decimal.TryParse uses the current culture, and Truncate drops the fraction toward
            // zero: "12.9" gives "12" and "-3.7" gives "-3".
            numEditor.Value = decimal.Truncate(resultD).ToString();
          }
        }
        else
        {
          decimal resultD;
          if (this.IsCalcMask(numEditor.Mask))
          {
            if (fld != null)
            {
              if (fld.CanRoundOff && decimal.TryParse(text, out resultD))
              {
                args.Cancel = true;
                // Only a CsrsUnboundField with CanRoundOff rounds. Math.Round on a decimal rounds
                // halves to even, so 2.5 gives "2" and 3.5 gives "4".
                numEditor.Value = Math.Round(resultD).ToString();
              }
            }
          }
        }
      }
    }

    #endregion CsrsNum Keyboard
  }
}
