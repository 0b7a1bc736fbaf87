/*
 * Reads a project stiffener spreadsheet into pipe-delimited row strings, sorts rows into new and
 * modified lists by their action column, and tracks the next free stiffener id.
 * BuildProjectStiffenerRows appends to the lists the caller passes in, but resets the
 * lstnewStiffeners and newProjStiffeners fields on every run, so those fields only hold the latest
 * file's rows. ImportFromExcel runs ValidateImportRows and reports any exception in a message box.
 * WriteTBLog appends one line per call to the file named by m_TbLogFileName.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.Constants;
using System.Windows;
using Csrs.Stage2.Common;
using Csrs.Common.Helpers;
using Infragistics.Documents.Excel;
namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        #region Local/Static Methods

        /// <summary>
        /// Returns 0 without reading or changing any of its arguments.
        /// </summary>
        int EvaluateStiffenerRows(List<string> dbStiffRows, List<string> excelStiffRows, ref List<string> outStiffRows, ref List<string> updStiffRows)
        {
            return 0;
        }
        /// <summary>
        /// read the excel rows for Project Stiffener and prepare the stiffId collection and map the new stiffeners
        /// </summary>
        /// <param name="dbStiffRows">existing stiffener table rows as strings</param>
        /// <param name="excelStiffRows">excel stiffener rows as strings</param>
        /// <returns>success, fail</returns>
        int BuildProjectStiffenerRows(List<string> dbStiffRows, ref List<string> excelStiffRows, ref int StiffMaxId, ref List<string> newStiffRows, ref List<string> updStiffRows)
        {
            string strXMLFileLocation = ProjStiffFilePath;
            // A missing file returns the same 0 as success, leaving every list and StiffMaxId
            // unchanged.
            if(!File.Exists(strXMLFileLocation))
            {
                // File doesn't exists.
                return 0;
            }
            Infragistics.Documents.Excel.WorkbookLoadOptions WbookOptions = new Infragistics.Documents.Excel.WorkbookLoadOptions();
            Infragistics.Documents.Excel.Workbook wBook = Infragistics.Documents.Excel.Workbook.Load(strXMLFileLocation, WbookOptions);

            Infragistics.Documents.Excel.Worksheet worksheet = wBook.Worksheets[0];
            int rowCount = (worksheet.Rows.Count());
            int ColumnCount = 15;


            // The header row must have exactly 15 cells (count minus one equals 14); a sheet with
            // only a header row skips this check and yields no rows.
            if (worksheet.Rows.Count() > 1 && worksheet.Rows[0].Cells.Count() - 1 != 14)
            {
                MessageBox.Show("Invalid Project Stiffeners file selected!", "Panel & Opening Definition", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
                return -1;
            }
            List<int> lstStiffIds = new List<int>();
            lstnewStiffeners = new List<string>();
            int StiffId = 0;
            // StiffMaxId starts at 1 and ends one above the largest distinct id read; for ids 3,
            // 7, 3 it becomes 8.
            StiffMaxId = StiffId + 1;
            // Incremented before each data row, so it holds the 1-based sheet row number: loop
            // index 1 gives 2.
            intProjStiffRowIndex = 1;

            newProjStiffeners = new List<KeyValuePair<int, string>>();
            for (int i = 1; i < rowCount; i++)
            {
                bool isNew = false;
                bool isMod = false;
                bool skipInsert = false;
                intProjStiffRowIndex += 1;

                string sContent = "";
                // Rows whose first cell is empty are skipped entirely and added to no list.
                if (worksheet.Rows[0] != null && worksheet.Rows[i].Cells[0] != null && worksheet.Rows[i].Cells[0].Value != null)
                {
                    // Each of the 15 columns appends exactly one pipe, so a row string always has
                    // 15 separators, e.g. 5|Add New|200||...; blank cells become empty fields.
                    for (int j = 0; j < ColumnCount; j++)
                    {
                        if (worksheet.Rows[i] == null || worksheet.Rows[i].Cells[j] == null)
                        {
                            sContent = (sContent ?? "");
                            sContent += "|";
                        }
                        else
                        {
                            object objValue = worksheet.Rows[i].Cells[j].Value;
                            if (objValue == null || objValue == null)
                            {
                                sContent = (sContent ?? "");
                                sContent += "|";
                            }
                            else
                            {
                                string str = worksheet.Rows[i].Cells[j].Value.ToString();
                                if (str == null || str == "")
                                {
                                    sContent = (sContent ?? "");
                                    sContent += "|";
                                }
                                else
                                {
                                    if (j == 0)
                                    {
                                        // A non-numeric id becomes an empty field while the row is
                                        // still kept; TryParse then sets StiffId to 0 and
                                        // StiffMaxId is not touched.
                                        bool bSucces = int.TryParse(str, out StiffId);
                                        if (bSucces == false)
                                        {
                                            sContent = (sContent ?? "");
                                            sContent += "|";
                                            continue;
                                        }
                                        else
                                        {
                                            if (!lstStiffIds.Exists(a => a == StiffId))
                                            {
                                                lstStiffIds.Add(StiffId);
                                                if (StiffMaxId <= StiffId)
                                                    StiffMaxId = StiffId + 1;
                                            }
                                            else
                                            {
                                                // A repeated id keeps the row out of excelStiffRows
                                                // only; it can still reach the new or modified lists
                                                // below.
                                                skipInsert = true;
                                            }
                                        }
                                    }
                                    else if (j == 1)
                                    {
                                        // Exact, case-sensitive match; any other text makes the
                                        // row neither new nor modified.
                                        if (str == "Add New")
                                            isNew = true;
                                        else if (str == "Modify")
                                            isMod = true;
                                    }
                                    sContent += str;
                                    sContent += "|";
                                }
                            }
                        }
                    } //inner loop
                    if (!skipInsert)
                        excelStiffRows.Add(sContent);
                    if (isNew)
                    {
                        newStiffRows.Add(sContent);
                        lstnewStiffeners.Add(sContent);
                        // Pairs the row string with its sheet row number taken from
                        // intProjStiffRowIndex.
                        newProjStiffeners.Add(new KeyValuePair<int, string>(intProjStiffRowIndex, sContent));
                    }
                    else if (isMod)
                    {
                        updStiffRows.Add(sContent);
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Import from excel method
        /// </summary>
        void ImportFromExcel()
        {
            try
            {
                // Any exception from validation is caught here: blShowMessage is set false and the
                // exception message is shown, so nothing propagates to the caller.
                ValidateImportRows();
            }
            catch (Exception ex)
            {
                blShowMessage = false;
                MessageBox.Show(ex.Message, "Panel & Opening Definition", MessageBoxButton.OK, MessageBoxImage.Asterisk, MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
            }
        }

        /// <summary>
        /// Method to Write TB logs in file created
        /// </summary>
        /// <param name="LogString"></param>
        void WriteTBLog(string LogString)
        {
            // Opens in append mode, creating the file if absent, and closes after the single line
            // so each entry is written out before returning.
            StreamWriter writeLog = new StreamWriter(m_TbLogFileName, true);
            writeLog.WriteLine(LogString);
            writeLog.Close();
        }
        #endregion
    }
}
