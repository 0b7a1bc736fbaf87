/*
 * Reads the first worksheet of a corrugated BHD, VSS or side-frame Excel workbook and turns each
 * data row into one pipe-delimited string for the Panel & Opening Definition, with an older-layout
 * and a 2021-layout builder for each sheet kind. Each builder loads the file named by
 * CBHDFilePath, VSSFilePath or SFFilePath. When the sheet has more than one row, it rejects the
 * file with a message box if row 1's last cell index does not match the layout. It then walks the
 * data rows from index 3 and skips any row whose first cell is empty. A source-cell index and an
 * output-column index move separately: fixed blank columns are written without reading a cell, and
 * the trailing replacement-patch cells are later spliced into earlier blank columns at string
 * offsets saved during the build. The builders also update view-model state as they go:
 * tb_paneldbids gets row ids, rows without an id draw a tb_createpaneldbs value, and tb_bcreate or
 * tb_bdelete are set for created or deleted rows.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModelEntities;
using Infragistics.Documents.Excel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        /// <summary>
        /// Builds the 2021 corrugated BHD layout, which has 24 source cells (indices 0–23), and
        /// appends one string per kept row to panelrow; nothing already in the list is removed.
        /// Cells 0–20 land in output columns 0–20, and columns 21–28 start blank. Cells 21, 22 and
        /// 23 are read during passes 29–31 and spliced into columns 22, 23 and 24, so columns 29–60
        /// end up empty. A missing file returns silently. A non-integer id makes int.Parse throw,
        /// which abandons the remaining rows.
        /// </summary>
        private void BuildAllRow_FromCBHD_2021(ref List<string> panelrow)
        {
            var _fileName = CBHDFilePath;

            // A missing file leaves panelrow and all shared state untouched and shows no message;
            // only a wrong layout is reported to the user.
            if (!System.IO.File.Exists(_fileName)) return;
            Infragistics.Documents.Excel.WorkbookLoadOptions _oOption = new Infragistics.Documents.Excel.WorkbookLoadOptions();
            // Only the first worksheet is used. Exceptions from loading are not caught here and
            // reach the caller before any row is built.
            Infragistics.Documents.Excel.Worksheet _worksheet = Infragistics.Documents.Excel.Workbook.Load(_fileName, _oOption).Worksheets[0];
            int _maxrow = _worksheet.Rows.Count;
            // _maxCol fixes the output width. Every pass of the column loop appends exactly one
            // '|', so each row string gets 61 separators however many cells the sheet row has.
            int _maxCol = 61;
            // Data starts at row index 3; row 1 also serves as the layout probe below.
            int _counter2021 = 3;
            // Row 1 must report 24 cells (last index 23) for this layout; the older BHD builder
            // expects 23. With one row or none the check is skipped, but the row loop then reads
            // nothing because it starts at index 3.
            if (_worksheet.Rows.Count() > 1 && _worksheet.Rows[1].Cells.Count() - 1 != 23)
            {
                // The method returns without adding any row, so the caller's list is left as it
                // was.
                MessageBox.Show("Invalid Corrugated BHD file selected!", "Panel & Opening Definition", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                return;
            }

            for (int i = _counter2021; i < _maxrow; i++)
            {
                // All per-row state is reset here. j is the source cell index and advances only in
                // branches that consume a cell; c in the loop below is the output column. The two
                // patch indexes and x are character offsets into _summary that are used for the
                // later splices.
                string _summary = "";
                int _paneldbid = -1;
                int j = 0;
                int _nStructReplacement1PatchLocationIndex = 0;
                int _nStructReplacement2PatchLocationIndex = 0;
                int x = 0;
                bool _IsPanelLoaded = false;
                // A row whose first cell is missing or has no value produces no string and changes
                // no shared state, so panelrow can end up shorter than the number of data rows.
                if (_worksheet.Rows[i] != null && _worksheet.Rows[i].Cells[0] != null && _worksheet.Rows[i].Cells[0].Value != null)
                {
                    // For c 0–20 each pass consumes the source cell with j == c. Passes 21–28
                    // write blank columns without consuming a cell. Passes 29–31 consume cells
                    // 21–23 and splice them back into columns 22–24.
                    for (int c = 0; c < _maxCol; c++)
                    {
                        // j first exceeds 23 at c = 32, after the last splice; every remaining
                        // column is emitted empty.
                        if (j > 23)
                        {
                            _summary = _summary ?? "";
                            _summary += '|';
                        }
                        else if (_worksheet.Rows[i] == null || _worksheet.Rows[i].Cells[j] == null)
                        {
                            // A null cell object is handled like an empty one. This test comes
                            // before the blank-column range, so a null cell at the current j is
                            // consumed here even on passes 21–28.
                            if (j == 1)
                            {
                                // A null id cell sets _IsPanelLoaded so that a null action cell in
                                // column 2 becomes CREATE. Unlike the empty-value branch further
                                // down, this path takes no tb_createpaneldbs value.
                                _IsPanelLoaded = true;
                                _summary = _summary ?? "";
                                _summary += '|';
                            }
                            else if (j == 2 && _IsPanelLoaded)
                            {
                                // CREATE is written to the action column only when column 1 of the
                                // same row was found null. tb_bcreate then stays set for the rest
                                // of the build, because nothing here clears it.
                                tb_bcreate = true;
                                _summary += "CREATE";
                                _summary += '|';
                            }
                            else
                            {
                                _summary = _summary ?? "";
                                _summary += '|';
                            }
                            j++;
                        }

                        else if ( c>20 && c< 29)
                        {
                            // At c == 22, _summary holds columns 0–21 and their 22 separators, so
                            // its length is the offset where column 22's still-empty text begins.
                            // For example, if columns 0–21 hold 40 characters in total, the offset
                            // is 62.
                            if (c == 22) _nStructReplacement1PatchLocationIndex = _summary.Length;
                            _summary = _summary ?? "";
                            _summary += '|';
                        }
                        else
                        {
                            if (j == 21)
                            {
                                // x becomes the start of column 23: the saved offset, plus column
                                // 22's separator, plus any text inserted below. With offset 62 and
                                // an inserted "AB", x = 63 + 2 = 65. With nothing inserted, x =
                                // 63.
                                x = _nStructReplacement1PatchLocationIndex + 1;
                                // Cell 21 goes into column 22, not onto the end of the string. The
                                // pipe appended in either branch closes column 29.
                                if (_worksheet.Rows[i].Cells[j].Value == null)
                                {
                                    _summary = _summary ?? "";
                                    _summary += '|';
                                }
                                else
                                {
                                    var _replaceSummary1Patch = _worksheet.Rows[i].Cells[j].Value.ToString();
                                    // Insert puts the text just before column 22's separator and
                                    // pushes every later character right. That is why x is
                                    // increased by the inserted length, so it still points at
                                    // column 23.
                                    var _temSum = _summary.Insert(_nStructReplacement1PatchLocationIndex, _replaceSummary1Patch);
                                    x += _replaceSummary1Patch.Length;
                                    _summary = _temSum;
                                    _summary += '|';
                                }
                                j++;
                            }
                            else if (j == 22)
                            {
                                // The next offset is one past x, the start of column 24. In the
                                // example, x = 65 gives 66, and inserting "C" into column 23 moves
                                // it to 67.
                                _nStructReplacement2PatchLocationIndex = x + 1;
                                if (_worksheet.Rows[i].Cells[j].Value != null)
                                {
                                    var _replaceSummary2Patch = _worksheet.Rows[i].Cells[j].Value.ToString();
                                    // Cell 22 is inserted at x, the start of column 23; the pipe
                                    // appended here closes column 30.
                                    _summary = _summary.Insert(x, _replaceSummary2Patch);
                                    _nStructReplacement2PatchLocationIndex += _replaceSummary2Patch.Length;
                                    _summary += '|';
                                }
                                else
                                {
                                    _summary = _summary ?? "";
                                    _summary += '|';
                                }
                                j++;
                            }
                            else if (j == 23)
                            {
                                // Cell 23 is spliced into column 24 at the second offset, and the
                                // pipe closes column 31. No offset is needed after this, because
                                // it is the last splice.
                                if (_worksheet.Rows[i].Cells[j].Value != null)
                                {
                                    var _replaceSummary3Patch = _worksheet.Rows[i].Cells[j].Value.ToString();
                                    _summary = _summary.Insert(_nStructReplacement2PatchLocationIndex, _replaceSummary3Patch);
                                    _summary += '|';
                                }
                                else
                                {
                                    _summary = _summary ?? "";
                                    _summary += '|';
                                }
                                j++;
                            }
                            else if (c >= 29 && c < 44)
                            {
                                _summary = _summary ?? "";
                                _summary += '|';
                            }
                            else if (_worksheet.Rows[i].Cells[j].Value == null)
                            {
                                // An existing cell with no value. For column 1 this means the row
                                // has no panel id, so the current tb_createpaneldbs value is
                                // recorded for it. The counter is then decremented so that the
                                // next such row gets a different value. Column 1 itself stays
                                // empty in the string.
                                string _temp = "";
                                if (j == 1)
                                {
                                    _IsPanelLoaded = true;
                                    tb_bcreate = true;
                                    tb_paneldbids.Add(tb_createpaneldbs);
                                    tb_createpaneldbs--;
                                }
                                else if (j == 2)
                                {
                                    // The action column becomes CREATE only when this row's id
                                    // cell was empty; otherwise it stays empty.
                                    if (_IsPanelLoaded)
                                        _temp = "CREATE";

                                }
                                _summary += _temp;
                                _summary += '|';
                                j++;
                            }

                            else
                            {

                                // The cell's ToString text is copied as is; the switch only
                                // changes the text or shared state for the id and action columns.
                                var _result = _worksheet.Rows[i].Cells[j].Value.ToString();
                                switch (j)
                                {
                                    case 1:
                                        // Ids are added to tb_paneldbids in row order, interleaved
                                        // with the values handed out to rows without an id.
                                        // int.Parse throws on text that is not an integer, which
                                        // ends the build with the earlier rows already added.
                                        _paneldbid = int.Parse(_result);
                                        tb_paneldbids.Add(_paneldbid);
                                        break;
                                    case 2:
                                        // An empty action becomes CREATE only for a row without an
                                        // id. DELETE stays in the string and also sets tb_bdelete,
                                        // and any other text passes through unchanged.
                                        if (_result == "" || _result == null)
                                        {
                                            if (_IsPanelLoaded) _result = "CREATE";
                                        }
                                        else if (_result == "DELETE") tb_bdelete = true;
                                        break;
                                }
                                j++;
                                _summary += _result;
                                _summary += '|';

                            }
                        }
                    }
                    // The string is added even when every column after column 0 is empty.
                    panelrow.Add(_summary);
                }
            }
        }

        /// <summary>
        /// Builds the older corrugated BHD layout, which has 23 source cells (indices 0–22), using
        /// the same per-cell rules as the 2021 builder. Cells 0–19 fill columns 0–19, column 20
        /// repeats the text of cell 4, and columns 21–28 are blank. Cells 20, 21 and 22 are read
        /// during passes 29–31 and spliced into columns 22, 23 and 24.
        /// </summary>
        private void BuildAllRow_FromCBHD(ref List<string> panelrow)
        {
            // A missing file returns without a message and leaves panelrow unchanged.
            string s_fileName = CBHDFilePath;

            if (!System.IO.File.Exists(s_fileName)) return;
            Infragistics.Documents.Excel.WorkbookLoadOptions objOption = new Infragistics.Documents.Excel.WorkbookLoadOptions();
            Infragistics.Documents.Excel.Worksheet _worksheet = Infragistics.Documents.Excel.Workbook.Load(s_fileName, objOption).Worksheets[0];
            int _maxrow = _worksheet.Rows.Count;
            int _maxCol = 61;
            // The layout check below expects 23 cells in row 1 (last index 22), one fewer than the
            // 2021 BHD layout.
            int _counter = 3;
            //Row 3+ is the spreadsheet rows, 0 to 2 is the header and title
            if (_worksheet.Rows.Count() > 1 && _worksheet.Rows[1].Cells.Count() - 1 != 22)
            {
                // The method returns without adding rows when the layout does not match.
                MessageBox.Show("Invalid Corrugated BHD file selected!", "Panel & Opening Definition", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                return;
            }

            for (int i = _counter; i < _maxrow; i++)
            {
                string _s = "";
                int _paneldbid = -1;
                int j = 0;
                int _nStructReplacement1PatchLocationIndex = 0;
                int _nStructReplacement2PatchLocationIndex = 0;
                int x = 0;
                bool _IsPanelLoaded = false;
                // _replaceType carries cell 4's text forward to output column 20. Only the value
                // branch's case 4 sets it, so it stays empty when cell 4 has no value.
                string _replaceType = "";
                if (_worksheet.Rows[i] != null && _worksheet.Rows[i].Cells[0] != null && _worksheet.Rows[i].Cells[0].Value != null)
                {
                    // Cell j is consumed on passes 0–19 and 29–31; passes 20–28 write the cell-4
                    // copy and blank columns.
                    for (int c = 0; c < _maxCol; c++)
                    {
                        // j passes 22 at c = 32, right after cell 22 has been spliced into column
                        // 24.
                        if (j > 22)
                        {
                            _s = _s ?? "";
                            _s += '|';
                        }
                        else if (_worksheet.Rows[i] == null || _worksheet.Rows[i].Cells[j] == null)
                        {
                            // A null id cell marks the row so that a null action cell becomes
                            // CREATE; no tb_createpaneldbs value is used on this path.
                            if (j == 1)
                            {
                                _IsPanelLoaded = true;
                                _s = _s ?? "";
                                _s += '|';
                            }
                            else if (j == 2 && _IsPanelLoaded)
                            {
                                // tb_bcreate is only ever set here, never cleared, so it reports
                                // whether any row got CREATE.
                                tb_bcreate = true;
                                _s += "CREATE";
                                _s += '|';
                            }
                            else
                            {
                                _s = _s ?? "";
                                _s += '|';
                            }

                            j++;
                        }
                        else if (c > 19 && c < 29)
                        {
                            // Passes 20–28 consume no source cell. Column 20 can use _replaceType
                            // because cell 4 was already read on pass 4.
                            if (c == 22)
                            {
                                // The length here is the start offset of column 22: the text of
                                // columns 0–21 plus their 22 separators.
                                _nStructReplacement1PatchLocationIndex = _s.Length;
                                _s = _s ?? "";
                                _s += '|';
                            }
                            else if (c == 20)
                            {
                                // If cell 4 had no value, _replaceType is still empty and column
                                // 20 is left blank.
                                _s += _replaceType;
                                _s += '|';
                            }
                            else
                            {
                                _s = _s ?? "";
                                _s += '|';
                            }
                        }
                        else
                        {
                            // Cells 20–22 take the roles of cells 21–23 in the 2021 layout and
                            // follow the same splice arithmetic. x starts one past the saved
                            // offset, which skips column 22's separator.
                            if (j == 20)
                            {
                                x = _nStructReplacement1PatchLocationIndex + 1;
                                if (_worksheet.Rows[i].Cells[j].Value == null)
                                {
                                    _s = _s ?? "";
                                    _s += '|';
                                }
                                else
                                {
                                    var _replaceSummary1Patch = _worksheet.Rows[i].Cells[j].Value.ToString();
                                    // The text is inserted ahead of column 22's separator, so x
                                    // grows by its length to keep pointing at column 23.
                                    _s = _s.Insert(_nStructReplacement1PatchLocationIndex, _replaceSummary1Patch);
                                    x += _replaceSummary1Patch.Length;
                                    _s += '|';
                                }
                                j++;
                            }
                            else if (j == 21)
                            {
                                // The second offset is the start of column 24: x plus one
                                // separator, plus whatever is inserted into column 23.
                                _nStructReplacement2PatchLocationIndex = x + 1;
                                if (_worksheet.Rows[i].Cells[j].Value != null)
                                {
                                    var _replaceSummary2Patch = _worksheet.Rows[i].Cells[j].Value.ToString();
                                    // This insert shifts every later character, including the
                                    // separators of columns 24–29.
                                    _s = _s.Insert(x, _replaceSummary2Patch);
                                    _nStructReplacement2PatchLocationIndex += _replaceSummary2Patch.Length;
                                    _s += '|';
                                }
                                else
                                {
                                    _s = _s ?? "";
                                    _s += '|';
                                }
                                j++;
                            }
                            else if (j == 22)
                            {
                                // Cell 22 lands in column 24; the pipe appended here closes column
                                // 31.
                                if (_worksheet.Rows[i].Cells[j].Value != null)
                                {
                                    var _replaceSummary3Patch = _worksheet.Rows[i].Cells[j].Value.ToString();
                                    _s = _s.Insert(_nStructReplacement2PatchLocationIndex, _replaceSummary3Patch);
                                    _s += '|';
                                }
                                else
                                {
                                    _s = _s ?? "";
                                    _s += '|';
                                }
                                j++;
                            }
                            else if (c >= 29 && c < 44)
                            {
                                _s = _s ?? "";
                                _s += '|';
                            }
                            else if (_worksheet.Rows[i].Cells[j].Value == null)
                            {
                                // An empty id cell gives the row the current tb_createpaneldbs
                                // value and then decrements it, so each such row draws a different
                                // value. Column 1 stays empty in the string.
                                string _temp = "";
                                if (j == 1)
                                {
                                    _IsPanelLoaded = true;
                                    tb_bcreate = true;
                                    tb_paneldbids.Add(tb_createpaneldbs);
                                    tb_createpaneldbs--;
                                }
                                else if (j == 2)
                                {
                                    // CREATE goes into the action column only for a row that was
                                    // given a drawn id.
                                    if (_IsPanelLoaded)
                                        _temp = "CREATE";

                                }
                                _s += _temp;
                                _s += '|';
                                j++;
                            }
                            else
                            {
                                // The text is written unchanged to its own column; the cases below
                                // only add side effects or substitutions.
                                var _result = _worksheet.Rows[i].Cells[j].Value.ToString();

                                switch (j)
                                {
                                    case 1:
                                        // A non-integer id throws, and rows added before it remain
                                        // in panelrow.
                                        _paneldbid = int.Parse(_result);
                                        tb_paneldbids.Add(_paneldbid);
                                        break;
                                    case 2:
                                        // An empty action becomes CREATE only when this row's id
                                        // was missing; a DELETE action also sets tb_bdelete.
                                        if (_result == "" || _result == null)
                                        {
                                            if (_IsPanelLoaded) _result = "CREATE";
                                        }
                                        else if (_result == "DELETE") tb_bdelete = true;
                                        break;
                                    case 4:
                                        // Cell 4 is written to column 4 and also saved for the
                                        // copy in column 20.
                                        _replaceType = _result;
                                        break;

                                }
                                j++;
                                _s += _result;
                                _s += '|';

                            }
                        }
                    }
                    // One string is added per row whose first cell has a value.
                    panelrow.Add(_s);
                }
            }
        }

        /// <summary>
        /// Builds the 2021 VSS layout, which has 38 source cells (indices 0–37). Cells 0–20 fill
        /// columns 0–20, columns 21–28 are blank, and cells 21–36 fill columns 29–44 (cell index =
        /// column − 8). The last cell, 37, is read on pass 45 and spliced into column 25, so
        /// columns 45–60 stay empty. Only one splice is made, so only one offset is tracked.
        /// </summary>
        private void BuildAllRow_FromVSS_2021(ref List<string> panelrow)
        {
            var _fileName = VSSFilePath;

            // A missing file returns silently and leaves panelrow unchanged.
            if (!System.IO.File.Exists(_fileName)) return;
            
            WorkbookLoadOptions _oOption = new Infragistics.Documents.Excel.WorkbookLoadOptions();
            // Only the first worksheet is read; load failures are not caught here.
            Worksheet _worksheet = Infragistics.Documents.Excel.Workbook.Load(_fileName, _oOption).Worksheets[0];
            int _maxrow = _worksheet.Rows.Count;
            int _maxCol = 61;
            int _counter2021 = 3;
            //Row 3+ is the spreadsheet rows, 0 to 2 is the header and title
            if (_worksheet.Rows.Count() > 1 && _worksheet.Rows[1].Cells.Count() - 1 != 37)
            {
                // A layout mismatch is reported and nothing is added to panelrow.
                MessageBox.Show("Invalid VSS file selected!", "Panel & Opening Definition", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                return;
            }

            for (int i = _counter2021; i < _maxrow; i++)
            {
                string _s = "";
                int _paneldbid = -1;
                // The saved offset is reset for each row; it is captured at pass 25 and used at
                // pass 45.
                int _nStructReplacement1PatchLocationIndex = 0;
                int j = 0;
                bool _IsPanelLoaded = false;
                // Rows without a value in the first cell are skipped entirely, including their
                // effect on tb_paneldbids.
                if (_worksheet.Rows[i] != null && _worksheet.Rows[i].Cells[0] != null && _worksheet.Rows[i].Cells[0].Value != null)
                {
                    // For c 0–20 the pass reads cell c, passes 21–28 write blanks, and passes
                    // 29–45 read cell c − 8. The cell read at pass 45 is spliced back rather than
                    // appended.
                    for (int c = 0; c < _maxCol; c++)
                    {
                        // j reaches 38 at c = 46, so the last 15 columns are empty separators.
                        if (j > 37)
                        {
                            _s = _s ?? "";
                            _s += '|';
                        }
                        else if (_worksheet.Rows[i] == null || _worksheet.Rows[i].Cells[j] == null)
                        {
                            // A null id cell lets a null action cell become CREATE in the next
                            // column; no tb_createpaneldbs value is drawn here.
                            if (j == 1)
                            {
                                _IsPanelLoaded = true;
                                _s = _s ?? "";
                                _s += '|';
                            }
                            else if (j == 2 && _IsPanelLoaded)
                            {
                                _s += "CREATE";
                                _s += '|';
                                tb_bcreate = true;
                            }
                            else
                            {
                                _s = _s ?? "";
                                _s += '|';
                            }
                            j++;
                        }
                        else if (c > 20 && c < 29)
                        {
                            // At c == 25 the length is the start of column 25: the text of columns
                            // 0–20 plus 25 separators, since columns 21–24 are empty.
                            if (c == 25) _nStructReplacement1PatchLocationIndex = _s.Length;
                            _s = _s ?? "";
                            _s += '|';
                        }
                        else
                        {
                            if (j == 37)
                            {
                                // By pass 45 the string has reached column 44. Inserting cell 37
                                // at the saved offset fills column 25 and shifts columns 25–44
                                // right, and this pass's pipe closes column 45.
                                if (_worksheet.Rows[i].Cells[j].Value != null)
                                {
                                    var _replaceSummary1Patch = _worksheet.Rows[i].Cells[j].Value.ToString();
                                    _s = _s.Insert(_nStructReplacement1PatchLocationIndex, _replaceSummary1Patch);
                                    _s += '|';
                                }
                                else
                                {
                                    _s = _s ?? "";
                                    _s += '|';
                                }
                                j++;
                            }

                            else if (_worksheet.Rows[i].Cells[j].Value == null)
                            {
                                // An empty id cell gives the row the current tb_createpaneldbs
                                // value and decrements the counter for the next row without an id.
                                string _temp = "";
                                if (j == 1)
                                {
                                    _IsPanelLoaded = true;
                                    tb_bcreate = true;
                                    tb_paneldbids.Add(tb_createpaneldbs);
                                    tb_createpaneldbs--;
                                }
                                else if (j == 2)
                                {
                                    // CREATE appears only when this row's id was missing.
                                    if (_IsPanelLoaded)
                                        _temp = "CREATE";

                                }
                                _s += _temp;
                                _s += '|';
                                j++;
                            }
                            else
                            {
                                // Text is copied as is apart from the id and action handling
                                // below.
                                var _result = _worksheet.Rows[i].Cells[j].Value.ToString();
                                switch (j)
                                {
                                    case 1:
                                        // A non-integer id throws out of the whole build, and rows
                                        // added earlier stay in panelrow.
                                        _paneldbid = int.Parse(_result);
                                        tb_paneldbids.Add(_paneldbid);
                                        break;
                                    case 2:
                                        // An empty action becomes CREATE only for a row without an
                                        // id; DELETE also sets tb_bdelete.
                                        if (_result == "" || _result == null)
                                        {
                                            if (_IsPanelLoaded) _result = "CREATE";
                                        }
                                        else if (_result == "DELETE") tb_bdelete = true;
                                        break;
                                }
                                j++;
                                _s += _result;
                                _s += '|';

                            }
                        }
                    }
                    // Appended even when most columns are empty.
                    panelrow.Add(_s);
                }
            }
        }

        /// <summary>
        /// Builds the older VSS layout, which has 37 source cells (indices 0–36). Cells 0–19 fill
        /// columns 0–19, column 20 repeats cell 4, and columns 21–28 are blank. Cells 20–35 fill
        /// columns 29–44 (cell index = column − 9). Cell 36 is read on pass 45 and spliced into
        /// column 25.
        /// </summary>
        private void BuildAllRow_FromVSS(ref List<string> panelrow)
        {
            string s_fileName = VSSFilePath;

            // A missing file returns without a message and leaves panelrow unchanged.
            if (!System.IO.File.Exists(s_fileName)) return;

            WorkbookLoadOptions objOption = new Infragistics.Documents.Excel.WorkbookLoadOptions();
            Worksheet _worksheet = Infragistics.Documents.Excel.Workbook.Load(s_fileName, objOption).Worksheets[0];
            int _maxrow = _worksheet.Rows.Count;
            int _maxCol = 61;
            int _counter = 3;
            //Row 3+ is the spreadsheet rows, 0 to 2 is the header and title
            if (_worksheet.Rows.Count() > 1 && _worksheet.Rows[1].Cells.Count() - 1 != 36)
            {
                // Row 1 must report 37 cells (last index 36); otherwise nothing is added.
                MessageBox.Show("Invalid VSS file selected!", "Panel & Opening Definition", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                return;
            }

            for (int i = _counter; i < _maxrow; i++)
            {
                string _s = "";
                int _paneldbid = -1;
                int j = 0;
                int _nStructReplacement1PatchLocationIndex = 0;
                bool _IsPanelLoaded = false;
                // Filled only when cell 4 has a value; it is written to column 20 on pass 20.
                string _replaceType = "";
                if (_worksheet.Rows[i] != null && _worksheet.Rows[i].Cells[0] != null && _worksheet.Rows[i].Cells[0].Value != null)
                {
                    // Passes 0–19 read cell c, passes 20–28 read nothing, and passes 29–45 read
                    // cell c − 9.
                    for (int c = 0; c < _maxCol; c++)
                    {
                        // j passes 36 at c = 46, leaving columns 46–60 empty.
                        if (j > 36)
                        {
                            _s = _s ?? "";
                            _s += '|';
                        }
                        else if (_worksheet.Rows[i] == null || _worksheet.Rows[i].Cells[j] == null)
                        {
                            // A null id cell only marks the row so a null action cell can become
                            // CREATE.
                            if (j == 1)
                            {
                                _IsPanelLoaded = true;
                                _s = _s ?? "";
                                _s += '|';
                            }
                            else if (j == 2 && _IsPanelLoaded)
                            {
                                _s += "CREATE";
                                _s += '|';
                                tb_bcreate = true;
                            }
                            else
                            {
                                _s = _s ?? "";
                                _s += '|';
                            }
                            j++;
                        }
                        else if (c > 19 && c < 29)
                        {
                            // The length here is the start of column 25, the splice target for
                            // cell 36.
                            if (c == 25)
                            {
                                _nStructReplacement1PatchLocationIndex = _s.Length;
                                _s = _s ?? "";
                                _s += '|';
                            }
                            else if (c == 20)
                            {
                                // Cell 4 has already been read on pass 4, so its text is available
                                // here.
                                _s += _replaceType;
                                _s += '|';
                            }
                            else
                            {
                                _s = _s ?? "";
                                _s += '|';
                            }
                        }
                        else
                        {
                            // Cell 36 is read on pass 45 and inserted into column 25. The pipe
                            // appended here closes column 45, which stays empty.
                            if (j == 36)
                            {
                                if (_worksheet.Rows[i].Cells[j].Value != null)
                                {
                                    var _replaceSummary1Patch = _worksheet.Rows[i].Cells[j].Value.ToString();
                                    _s = _s.Insert(_nStructReplacement1PatchLocationIndex, _replaceSummary1Patch);
                                    _s += '|';
                                }
                                else
                                {
                                    _s = _s ?? "";
                                    _s += '|';
                                }
                                j++;
                            }

                            else if (_worksheet.Rows[i].Cells[j].Value == null)
                            {
                                // An empty id cell draws the current tb_createpaneldbs value and
                                // decrements it for the next row without an id.
                                string _temp = "";
                                if (j == 1)
                                {
                                    _IsPanelLoaded = true;
                                    tb_bcreate = true;
                                    tb_paneldbids.Add(tb_createpaneldbs);
                                    tb_createpaneldbs--;
                                }
                                else if (j == 2)
                                {
                                    // The action becomes CREATE only when the id was drawn from
                                    // the counter.
                                    if (_IsPanelLoaded)
                                        _temp = "CREATE";

                                }
                                _s += _temp;
                                _s += '|';
                                j++;
                            }
                            else
                            {
                                // The cell's text goes into its column unchanged unless a case
                                // below substitutes it.
                                var _result = _worksheet.Rows[i].Cells[j].Value.ToString();
                                switch (j)
                                {
                                    case 1:
                                        // int.Parse throws on a non-integer id, stopping the build
                                        // after the rows already added.
                                        _paneldbid = int.Parse(_result);
                                        tb_paneldbids.Add(_paneldbid);
                                        break;
                                    case 2:
                                        // An empty action becomes CREATE only for a row without an
                                        // id; DELETE also sets tb_bdelete.
                                        if (_result == "" || _result == null)
                                        {
                                            if (_IsPanelLoaded) _result = "CREATE";
                                        }
                                        else if (_result == "DELETE") tb_bdelete = true;
                                        break;
                                    case 4:
                                        // Saved for column 20 as well as written to column 4.
                                        _replaceType = _result;
                                        break;

                                }
                                j++;
                                _s += _result;
                                _s += '|';

                            }
                        }
                    }
                    // One string per row whose first cell has a value.
                    panelrow.Add(_s);
                }
            }
        }

        /// <summary>
        /// Builds the older side-frame layout, which has 39 source cells (indices 0–38). Cells 0–19
        /// fill columns 0–19, column 20 repeats cell 4, and columns 21–28 are blank. Cells 20–35
        /// fill columns 29–44. Cells 36, 37 and 38 are read on passes 45–47 and spliced into
        /// columns 26, 27 and 28, so columns 45–60 end up empty.
        /// </summary>
        private void BuildAllRow_FromSF(ref List<string> panelrow)
        {
            string s_fileName = SFFilePath;

            // A missing file returns silently and leaves panelrow unchanged.
            if (!System.IO.File.Exists(s_fileName)) return;
            Infragistics.Documents.Excel.WorkbookLoadOptions objOption = new Infragistics.Documents.Excel.WorkbookLoadOptions();
            Infragistics.Documents.Excel.Worksheet _worksheet = Infragistics.Documents.Excel.Workbook.Load(s_fileName, objOption).Worksheets[0];
            int _maxrow = _worksheet.Rows.Count;
            int _maxCol = 61;
            int _counter = 3;
            // Row 1 must report 39 cells (last index 38); the 2021 side-frame layout expects 40.
            if (_worksheet.Rows.Count() > 1 && _worksheet.Rows[1].Cells.Count() - 1 != 38)
            {
                MessageBox.Show("Invalid Side Frame file selected!", "Panel & Opening Definition", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                return;
            }

            for (int i = _counter; i < _maxrow; i++)
            {
                string _s = "";
                int _paneldbid = -1;
                int j = 0;
                int _nStructReplacement1PatchLocationIndex = 0;
                int _nStructReplacement2PatchLocationIndex = 0;
                int x = 0;
                bool _IsPanelLoaded = false;
                // Holds cell 4's text for column 20, or stays empty when cell 4 has no value.
                string _replaceType = "";
                if (_worksheet.Rows[i] != null && _worksheet.Rows[i].Cells[0] != null && _worksheet.Rows[i].Cells[0].Value != null)
                {
                    // Passes 0–19 read cell c, passes 20–28 read nothing, passes 29–44 read cell c
                    // − 9, and passes 45–47 read cells 36–38 for splicing.
                    for (int c = 0; c < _maxCol; c++)
                    {
                        // j passes 38 at c = 48, after the third splice.
                        if (j > 38)
                        {
                            _s = _s ?? "";
                            _s += '|';
                        }
                        else if (_worksheet.Rows[i] == null || _worksheet.Rows[i].Cells[j] == null)
                        {
                            // A null id cell only marks the row so that a null action cell becomes
                            // CREATE; no counter value is drawn.
                            if (j == 1)
                            {
                                _IsPanelLoaded = true;
                                _s = _s ?? "";
                                _s += '|';
                            }
                            else if (j == 2 && _IsPanelLoaded)
                            {
                                _s += "CREATE";
                                _s += '|';
                                tb_bcreate = true;
                            }
                            else
                            {
                                _s = _s ?? "";
                                _s += '|';
                            }
                            j++;
                        }

                        else if (c > 19 && c < 29)
                        {
                            // The length here is the start of column 26: the text of columns 0–20
                            // plus 26 separators.
                            if (c == 26)
                            {
                                _nStructReplacement1PatchLocationIndex = _s.Length;
                                _s = _s ?? "";
                                _s += '|';
                            }
                            else if (c == 20)
                            {
                                // Cell 4 was read on pass 4, so _replaceType is already set when
                                // column 20 is written.
                                _s += _replaceType;
                                _s += '|';
                            }
                            else
                            {
                                _s = _s ?? "";
                                _s += '|';
                            }
                        }
                        else
                        {
                            // x starts at column 27, one past the saved offset. If the offset is
                            // 70 and cell 36 is "P1", then "P1" fills column 26 and x = 71 + 2 =
                            // 73.
                            if (j == 36)
                            {
                                x = _nStructReplacement1PatchLocationIndex + 1;
                                if (_worksheet.Rows[i].Cells[j].Value != null)
                                {
                                    var _replaceSummary1Patch = _worksheet.Rows[i].Cells[j].Value.ToString();
                                    // The insert shifts every later character, which is why x is
                                    // advanced by the inserted length.
                                    _s = _s.Insert(_nStructReplacement1PatchLocationIndex, _replaceSummary1Patch);
                                    x += _replaceSummary1Patch.Length;
                                    _s += '|';
                                }
                                else
                                {
                                    _s = _s ?? "";
                                    _s += '|';
                                }
                                j++;
                            }
                            else if (j == 37)
                            {
                                // The second offset is the start of column 28. In the example, x =
                                // 73 gives 74, and inserting "Q" into column 27 moves it to 75.
                                _nStructReplacement2PatchLocationIndex = x + 1;
                                if (_worksheet.Rows[i].Cells[j].Value != null)
                                {
                                    var _replaceSummary2Patch = _worksheet.Rows[i].Cells[j].Value.ToString();
                                    var _temSum = _s.Insert(x, _replaceSummary2Patch);
                                    _nStructReplacement2PatchLocationIndex += _replaceSummary2Patch.Length;
                                    _s = _temSum;
                                }
                                else
                                {
                                    _s = _s ?? "";
                                }
                                // The pipe is appended after the if/else here, which produces the
                                // same string as appending it in each branch; it closes column 46.
                                _s += '|';
                                j++;
                            }
                            else if (j == 38)
                            {
                                // Cell 38 fills column 28 at the second offset; the pipe closes
                                // column 47.
                                if (_worksheet.Rows[i].Cells[j].Value != null)
                                {
                                    var _replaceSummary3Patch = _worksheet.Rows[i].Cells[j].Value.ToString();
                                    _s = _s.Insert(_nStructReplacement2PatchLocationIndex, _replaceSummary3Patch);
                                }
                                else
                                {
                                    _s = _s ?? "";
                                }
                                _s += '|';
                                j++;
                            }
                            else if (_worksheet.Rows[i].Cells[j].Value == null)
                            {
                                // An empty id cell draws the current tb_createpaneldbs value and
                                // decrements it, so rows without ids get different values.
                                string _temp = "";
                                if (j == 1)
                                {
                                    _IsPanelLoaded = true;
                                    tb_bcreate = true;
                                    tb_paneldbids.Add(tb_createpaneldbs);
                                    tb_createpaneldbs--;
                                }
                                else if (j == 2)
                                {
                                    // CREATE is written only for rows whose id was drawn from the
                                    // counter.
                                    if (_IsPanelLoaded)
                                        _temp = "CREATE";

                                }
                                _s += _temp;
                                _s += '|';
                                j++;
                            }
                            else
                            {
                                // Copied unchanged except for the id and action handling and the
                                // cell-4 capture below.
                                var _result = _worksheet.Rows[i].Cells[j].Value.ToString();

                                switch (j)
                                {
                                    case 1:
                                        // A non-integer id throws, ending the build after the rows
                                        // already added.
                                        _paneldbid = int.Parse(_result);
                                        tb_paneldbids.Add(_paneldbid);
                                        break;
                                    case 2:
                                        // An empty action becomes CREATE only for a row without an
                                        // id; DELETE also sets tb_bdelete.
                                        if (_result == "" || _result == null)
                                        {
                                            if (_IsPanelLoaded) _result = "CREATE";
                                        }
                                        else if (_result == "DELETE") tb_bdelete = true;
                                        break;
                                    case 4:
                                        // Cell 4 is written to column 4 and saved for column 20.
                                        _replaceType = _result;
                                        break;
                                }
                                j++;
                                _s += _result;
                                _s += '|';

                            }
                        }
                    }
                    // One string per row whose first cell has a value.
                    panelrow.Add(_s);
                }
            }
        }

        /// <summary>
        /// Builds the 2021 side-frame layout, which has 40 source cells (indices 0–39). Cells 0–20
        /// fill columns 0–20, columns 21–28 are blank, and cells 21–36 fill columns 29–44 (cell
        /// index = column − 8). Cells 37, 38 and 39 are read on passes 45–47 and spliced into
        /// columns 26–28. Unlike the older side-frame builder, column 20 holds source cell 20
        /// rather than a copy of cell 4.
        /// </summary>
        private void BuildAllRow_FromSF_2021(ref List<string> panelrow)
        {
            var _fileName = SFFilePath;

            // A missing file returns without a message and leaves panelrow unchanged.
            if (!System.IO.File.Exists(_fileName)) return;
            Infragistics.Documents.Excel.WorkbookLoadOptions _oOption = new Infragistics.Documents.Excel.WorkbookLoadOptions();
            Infragistics.Documents.Excel.Worksheet _worksheet = Infragistics.Documents.Excel.Workbook.Load(_fileName, _oOption).Worksheets[0];
            int _maxrow = _worksheet.Rows.Count;
            int _maxCol = 61;
            int _counter2021 = 3;
            // Row 1 must report 40 cells (last index 39); otherwise nothing is added.
            if (_worksheet.Rows.Count() > 1 && _worksheet.Rows[1].Cells.Count() - 1 != 39)
            {
                MessageBox.Show("Invalid Side Frame file selected!", "Panel & Opening Definition", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                return;
            }

            for (int i = _counter2021; i < _maxrow; i++)
            {
                // These are reset for each row. The first offset is captured at pass 26, x is
                // derived from it at pass 45, and the second offset is derived at pass 46.
                string _s = "";
                int _paneldbid = -1;
                int _nStructReplacement1PatchLocationIndex = 0;
                int _nStructReplacement2PatchLocationIndex = 0;
                int j = 0;
                int x = 0;
                bool _IsPanelLoaded = false;
                // Rows with an empty first cell are skipped without touching tb_paneldbids or the
                // flags.
                if (_worksheet.Rows[i] != null && _worksheet.Rows[i].Cells[0] != null && _worksheet.Rows[i].Cells[0].Value != null)
                {
                    // Passes 0–20 read cell c, passes 21–28 read nothing, passes 29–44 read cell c
                    // − 8, and passes 45–47 read cells 37–39 for splicing.
                    for (int c = 0; c < _maxCol; c++)
                    {
                        // j passes 39 at c = 48, leaving columns 48–60 as empty separators.
                        if (j > 39)
                        {
                            _s = _s ?? "";
                            _s += '|';
                        }
                        else if (_worksheet.Rows[i] == null || _worksheet.Rows[i].Cells[j] == null)
                        {
                            // A null id cell marks the row so that a null action cell becomes
                            // CREATE; no tb_createpaneldbs value is used.
                            if (j == 1)
                            {
                                _IsPanelLoaded = true;
                                _s = _s ?? "";
                                _s += '|';
                            }
                            else if (j == 2 && _IsPanelLoaded)
                            {
                                _s += "CREATE";
                                _s += '|';
                                tb_bcreate = true;
                            }
                            else
                            {
                                _s = _s ?? "";
                                _s += '|';
                            }
                            j++;
                        }
                        else if (c > 20 && c < 29)
                        {
                            // At c == 26 the length is the start of column 26, the target for cell
                            // 37.
                            if (c == 26) _nStructReplacement1PatchLocationIndex = _s.Length;
                            _s = _s ?? "";
                            _s += '|';
                        }
                        else
                        {
                            // x is the start of column 27: the saved offset plus column 26's
                            // separator plus the length of any inserted text. The pipe appended
                            // here closes column 45.
                            if (j == 37)
                            {
                                x = _nStructReplacement1PatchLocationIndex + 1;
                                if (_worksheet.Rows[i].Cells[j].Value != null)
                                {
                                    var _replaceSummary1Patch = _worksheet.Rows[i].Cells[j].Value.ToString();
                                    _s = _s.Insert(_nStructReplacement1PatchLocationIndex, _replaceSummary1Patch);
                                    x += _replaceSummary1Patch.Length;
                                    _s += '|';
                                }
                                else
                                {
                                    _s = _s ?? "";
                                    _s += '|';
                                }
                                j++;
                            }
                            else if (j == 38)
                            {
                                // The second offset is the start of column 28: x plus column 27's
                                // separator plus whatever is inserted at x.
                                _nStructReplacement2PatchLocationIndex = x + 1;
                                if (_worksheet.Rows[i].Cells[j].Value != null)
                                {
                                    var _replaceSummary2Patch = _worksheet.Rows[i].Cells[j].Value.ToString();
                                    // The insert goes ahead of column 27's separator, so
                                    // everything after it moves right by the inserted length.
                                    var _temSum = _s.Insert(x, _replaceSummary2Patch);
                                    _nStructReplacement2PatchLocationIndex += _replaceSummary2Patch.Length;
                                    _s = _temSum;
                                }
                                else
                                {
                                    _s = _s ?? "";
                                }
                                _s += '|';
                                j++;
                            }
                            else if (j == 39)
                            {
                                // Cell 39 fills column 28; the pipe appended after the if/else
                                // closes column 47.
                                if (_worksheet.Rows[i].Cells[j].Value != null)
                                {
                                    var _replaceSummary3Patch = _worksheet.Rows[i].Cells[j].Value.ToString();
                                    _s = _s.Insert(_nStructReplacement2PatchLocationIndex, _replaceSummary3Patch);
                                }
                                else
                                {
                                    _s = _s ?? "";
                                }
                                _s += '|';
                                j++;
                            }
                            else if (_worksheet.Rows[i].Cells[j].Value == null)
                            {
                                // An empty id cell draws the current tb_createpaneldbs value and
                                // decrements it for the next row without an id; column 1 stays
                                // empty.
                                string _temp = "";
                                if (j == 1)
                                {
                                    _IsPanelLoaded = true;
                                    tb_bcreate = true;
                                    tb_paneldbids.Add(tb_createpaneldbs);
                                    tb_createpaneldbs--;
                                }
                                else if (j == 2)
                                {
                                    // CREATE goes into the action column only when this row's id
                                    // was drawn.
                                    if (_IsPanelLoaded)
                                        _temp = "CREATE";

                                }
                                _s += _temp;
                                _s += '|';
                                j++;
                            }
                            else
                            {
                                // The cell's text is copied unchanged unless the id or action case
                                // below applies.
                                var _result = _worksheet.Rows[i].Cells[j].Value.ToString();
                                switch (j)
                                {
                                    case 1:
                                        // A non-integer id throws, and rows added before it stay
                                        // in panelrow.
                                        _paneldbid = int.Parse(_result);
                                        tb_paneldbids.Add(_paneldbid);
                                        break;
                                    case 2:
                                        // An empty action becomes CREATE only for a row without an
                                        // id; DELETE also sets tb_bdelete.
                                        if (_result == "" || _result == null)
                                        {
                                            if (_IsPanelLoaded) _result = "CREATE";
                                        }
                                        else if (_result == "DELETE") tb_bdelete = true;
                                        break;
                                }
                                j++;
                                _s += _result;
                                _s += '|';

                            }
                        }
                    }
                    // One string is added per row whose first cell has a value.
                    panelrow.Add(_s);
                }
            }
        }
    }
}
