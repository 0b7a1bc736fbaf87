/*
 * Fills cross-check workbooks with computed panel buckling values and reacts to messages from a
 * socket service that drives an external panel model. ProcessCrossCheckResults reads a control
 * sheet in which each row names a target kind, a workbook, a sheet, a set number and lists of rows
 * and columns. It fills that sheet through the parameter helpers, stamps version and date text,
 * and saves a copy. Excel then pastes the copy back over the original. The socket handlers move
 * their work onto the UI thread and branch on message prefixes to read panels, update selection
 * state, start quick buckling or send a replot command.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.StrengthAssessmentModule.Views;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Excel = Microsoft.Office.Interop.Excel;
using Infragistics.Documents.Excel;
using System.Configuration;
using Csrs.Stage2.Common.ViewInterfaces;
using System.Reflection;
using System.Windows.Controls;
using Microsoft.Practices.Unity;
using Csrs.Stage2.Common;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// ViewModel for panel buckling evaluation
    /// </summary>
    public partial class PanelBucklingViewModel : BaseViewModel
    {
        #region << Private methods >>
        
        /// <summary>
        /// CCPBRows feeds the Plate, CBHD and VSS targets and CCSBRows feeds Stiffener targets; any
        /// other target text also takes the stiffener branch, with an empty key.
        /// </summary>
        private void ProcessCrossCheckResults(List<string> CCPBRows, List<string> CCSBRows)
        {
            // One try covers the whole run, so an exception in any row stops all later rows and is
            // only reported to the process view; workbooks finished in earlier rows stay written.
            try
            {
                string CCpFileName = getWorkingDirectory() + "\\CC\\CCInput.xlsx";

                // Without the control workbook the method returns at once, with no progress
                // message.
                if (!File.Exists(CCpFileName))
                    return;

                WorkbookLoadOptions options = new WorkbookLoadOptions();
                Infragistics.Documents.Excel.Workbook wb_main = Infragistics.Documents.Excel.Workbook.Load(CCpFileName, options);

                //Read Master sheet
                Worksheet main_ws = wb_main.Worksheets[0];
                int iRowMaster = main_ws.Rows.Count;

                // Row 0 of the control sheet is treated as a header and skipped.
                int row = 1;
                UpdateProcessView("Processing CrossCheck Results");

                for (row = 1; row < iRowMaster; row++)
                {
                    if (main_ws.Rows[row] == null)
                        continue;

                    if (main_ws.Rows[row].Cells[0] == null)
                        continue;

                    // A row with an empty first column is skipped, so blank lines may separate
                    // entries.
                    if (main_ws.Rows[row].Cells[0].Value == null)
                        continue;

                    // Control columns: 0 is the target kind, 1 the workbook file name under the CC
                    // folder, 2 the sheet name, 3 the set number, 4 to 6 space-separated lists,
                    // and 7 an optional target name that only the stiffener branch uses.
                    string target = main_ws.Rows[row].Cells[0].Value.ToString();
                    string ccfilepath = getWorkingDirectory() + "\\CC\\" + main_ws.Rows[row].Cells[1].Value.ToString();

                    // A missing cross-check workbook skips only this row.
                    if (!File.Exists(ccfilepath))
                        continue;

                    string ccworksheet_name = main_ws.Rows[row].Cells[2].Value.ToString();

                    WorkbookLoadOptions workbookLoadOptions = new WorkbookLoadOptions();
                    Infragistics.Documents.Excel.Workbook cc_wb = Infragistics.Documents.Excel.Workbook.Load(ccfilepath, workbookLoadOptions);

                    Worksheet cc_ws = cc_wb.Worksheets[ccworksheet_name];

                    // csrs input file writing rows, cols
                    string[] cc_rows = main_ws.Rows[row].Cells[4].Value.ToString().Split(' ');
                    // The lists in columns 4, 5 and 6 are read index by index, so columns 5 and 6
                    // need at least as many entries as column 4, each separated by a single space,
                    // because an empty entry fails int.Parse and ends the run. Example: "3 4", "20
                    // 21", "5 5" gives two writes, the first using index 3 and sheet row 20,
                    // column 5.
                    string[] cs_data_rows = main_ws.Rows[row].Cells[5].Value.ToString().Split(' ');
                    string[] cc_cols = main_ws.Rows[row].Cells[6].Value.ToString().Split(' ');
                    string targetName = "";
                    if (main_ws.Rows[row].Cells[7] != null && main_ws.Rows[row].Cells[7].Value != null)
                        targetName = main_ws.Rows[row].Cells[7].Value.ToString();
                    
                    int set_num = int.Parse(main_ws.Rows[row].Cells[3].Value.ToString());
                    string TargetKey = "";

                    // Only the four known kinds get a key, and it always equals the target text;
                    // for any other text it stays empty.
                    if (target.CompareTo("Plate") == 0)
                    {
                        TargetKey = "Plate";
                    }
                    else if (target.CompareTo("CBHD") == 0)
                    {
                        TargetKey = "CBHD";
                    }
                    else if (target.CompareTo("Stiffener") == 0)
                    {
                        TargetKey = "Stiffener";
                    }
                    else if (target.CompareTo("VSS") == 0)
                    {
                        TargetKey = "VSS";
                    }

                    for (int condindex = 0; condindex < cc_rows.Count(); condindex++)
                    {
                        int cc_writerow = int.Parse(cc_rows[condindex]);
                        int cs_writerow = int.Parse(cs_data_rows[condindex]);
                        int cc_writecol = int.Parse(cc_cols[condindex]);
                        string cs_coltext = "";

                        if (target == "Plate" || target == "CBHD" || target == "VSS")
                        {
                            // cs_coltext comes back through ref and is then handed, with the
                            // sheet, data row and column, to the writer.
                            MasterCCParameters(CCPBRows, set_num, cc_writerow, TargetKey,ref cs_coltext);
                            
                            PlateStiffenerCCParameters(cc_ws, cs_coltext, cs_writerow, cc_writecol);
                        }
                        else
                        {
                            // The stiffener overload also takes targetName, which is empty when
                            // column 7 is blank.
                            MasterCCParameters(CCSBRows, set_num, cc_writerow, TargetKey,targetName, ref cs_coltext);
                            StiffenerCCParameters(cc_ws, cs_coltext, cs_writerow, cc_writecol);
                        }                        
                    }

                    // The version is read from a file named LRCSRFEA.exe resolved against the
                    // application base directory; if that file is missing, GetVersionInfo throws
                    // and the catch below ends processing of all remaining rows.
                    string version = string.Format("{0}", FileVersionInfo.GetVersionInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LRCSRFEA.exe")).FileVersion);
                    var time = System.DateTime.Now;
                    // The date uses the current culture's short date format.
                    string exportdate = time.ToShortDateString();

                    // The stamp positions are offsets from the first listed data row and column.
                    // With data row 20 and column 5, a CBHD or VSS stamp lands at row 16, column
                    // 8. The first data row must be at least 4 (5 for T1 plate files) for the
                    // offsets to stay in range.
                    int writecol1 = int.Parse(cc_cols[0]);
                    int writerow1 = int.Parse(cs_data_rows[0]);

                    switch (target)
                    {
                        case "CBHD":
                            cc_ws.Rows[writerow1 - 4].Cells[writecol1 + 3].Value = "CSR FEA v" + version + "   Date:" + exportdate;
                            break;

                        case "VSS":
                            cc_ws.Rows[writerow1 - 4].Cells[writecol1 + 3].Value = "CSR FEA v" + version + "   Date:" + exportdate;
                            break;
                            
                        case "Plate":
                            // Plate workbooks whose path contains _T1_ take the version one row
                            // higher: with data row 20 it goes to row 15 instead of 16, while the
                            // rule version and date line stays at row 17.
                            int addrow = 4;
                            if(ccfilepath.Contains("_T1_"))
                                addrow = 5;
                               
                            if (cc_ws.Rows[writerow1 - addrow].Cells[writecol1 + 3] != null)
                                cc_ws.Rows[writerow1 - addrow].Cells[writecol1 + 3].Value = "CSR FEA v" + version;

                            if (cc_ws.Rows[writerow1 - 3].Cells[writecol1 + 3] != null)
                                cc_ws.Rows[writerow1 - 3].Cells[writecol1 + 3].Value = "Rule Version: " + RuleVersionString() + "                       Date:" + exportdate;
                            break;

                        case "Stiffener":
                            // With data row 20 and column 5, the stiffener stamps go to row 18
                            // column 5, row 19 column 6 and row 20 column 6.
                            cc_ws.Rows[writerow1 - 2].Cells[writecol1].Value = "CSR FEA v" + version; // note different row to CBHD and Plate
                            cc_ws.Rows[writerow1 - 1].Cells[writecol1 + 1].Value = exportdate;
                            cc_ws.Rows[writerow1].Cells[writecol1 + 1].Value = RuleVersionString();
                            break;
                        
                        default:
                            break;
                    }                    
                    // For C:\w\CC\A.xlsx the copy is C:\w\CC\A_new.xlsx, beside the original.
                    string outfile = Path.GetDirectoryName(ccfilepath) + "\\" + Path.GetFileNameWithoutExtension(ccfilepath) + "_new" + Path.GetExtension(ccfilepath);

                    // The original file is changed only through Excel below, which pastes the used
                    // range of this copy's sheet into the same-named sheet.
                    cc_wb.Save(outfile);

                    // The class ID resolves to a COM type whose instance is cast to
                    // Excel.Application; a new instance is created for each control row.
                    Type type = Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046"));

                    Excel.Application excel = null;
                    try
                    {
                        excel = (Excel.Application)Activator.CreateInstance(type);
                        excel.Visible = false;

                        var source = excel.Workbooks.Open(outfile, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        source.Activate();

                        var source_sheet = source.Sheets[ccworksheet_name];

                        // The original opens with ReadOnly set to false so that it can be saved in
                        // place.
                        var target_wb = excel.Workbooks.Open(ccfilepath, Type.Missing, false, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                        Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                        target_wb.Activate();

                        var target_sheet = target_wb.Sheets[ccworksheet_name];

                        // The copy goes through the clipboard, and the paste brings both values
                        // and formats into the original sheet's used range.
                        source_sheet.UsedRange.Copy();
                        target_sheet.UsedRange.PasteSpecial(Excel.XlPasteType.xlPasteAll);

                        // The target is saved before the source is closed and Excel quits.
                        target_wb.Save();
                        source.Close();
                        target_wb.Close(Type.Missing, Type.Missing, Type.Missing);
                    }
                    finally
                    {
                        // Also when a step above throws: Excel quits without asking to save, and
                        // the _new file is deleted.
                        if (excel != null)
                        {
                            excel.DisplayAlerts = false;
                            excel.Quit();
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(excel);
                        }
                        File.Delete(outfile);
                    }
                }
            }
            catch (Exception e)
            {
                // Only the exception message is shown; the stack and the failing row are not kept.
                UpdateProcessView("CC Exception - " + e.Message);
            }
        }

        /// <summary>
        /// The dialog is resolved from the container by name, kept in m_rangeDialog and shown
        /// modally, so this call blocks until the dialog closes.
        /// </summary>
        private void ExecuteEvaluationRange()
        {
            Logger.LogMessage("Panel Buckling: evaluation range");
            m_rangeDialog = CsrsContainer.Resolve<EvaluationRangeDialog>("EvaluationRangeDialog");
            m_rangeDialog.ShowInTaskbar = false;
            m_rangeDialog.Topmost = true;
            // The owner must be set before Top and Left, because both are computed from it.
            m_rangeDialog.Owner = System.Windows.Application.Current.MainWindow;
            m_rangeDialog.WindowStartupLocation = WindowStartupLocation.Manual;
            m_rangeDialog.Top = (m_rangeDialog.Owner.Top + m_rangeDialog.Owner.Height) - m_rangeDialog.Height;
            // Left is the owner's right edge halved minus half the dialog width: an owner at 100
            // with width 1000 and a dialog of width 400 gives 550 - 200 = 350. Top places the
            // dialog's bottom edge on the owner's bottom edge.
            m_rangeDialog.Left = ((m_rangeDialog.Owner.Left + m_rangeDialog.Owner.Width) / 2) - (m_rangeDialog.Width / 2);
            m_rangeDialog.ShowDialog();
        }
        #endregion

        #region Event Handlers

        void m_SocketService_ErrorDetected(object sender, MessageEventArgs e)
        {
            // Socket events arrive off the UI thread, so the handling is marshalled onto the
            // dispatcher (run at once where no application runs).
            UiThread.Run(() => HandleErrorFromPatron(e));
        }
        private void HandleErrorFromPatron(MessageEventArgs args)
        {
            // The trimmed message text is shown as an error box.
            m_dialogService.ShowMessage("Panel Buckling", args.Message.Trim(), MessageBoxButton.OK, MessageBoxImage.Error);
        }
        /// <summary>
        /// Received messages are marshalled to the dispatcher the same way as errors.
        /// </summary>
        void socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            UiThread.Run(() => HandleMessageFromPatron(e));
        }


        /// <summary>
        /// The first three prefix checks are independent ifs, and each queues its work through
        /// UiThread.Run. Only the QbPanelIDs_Filtered codes form one chain, which sets
        /// PanelsSelected at once to the digit after the prefix. UpdatePatranSelections later reads
        /// that value.
        /// </summary>
        private void HandleMessageFromPatron(MessageEventArgs args)
        {
            if (args.Message.StartsWith("csrs_panels|PanelIDs_written|"))
            {
                UiThread.Run(() => processPanelsWritten(args));
            }
            if (args.Message.StartsWith("csrs_panels|Constructed|"))
            {
                // A Constructed message only clears the busy state and does not replot.
                UiThread.Run(SetPatranFree);
            }
            if (args.Message.StartsWith("csrs_panels|PanelsSelected|"))
            {
                UiThread.Run(() => UpdatePatranSelections(args.Message), true);
            }
            if (args.Message.StartsWith("csrs_pbuck|QbPanelIDs_Filtered|0"))
            {
                PanelsSelected = "0";
            }
            else if (args.Message.StartsWith("csrs_pbuck|QbPanelIDs_Filtered|1"))
            {
                PanelsSelected = "1";
            }
            else if (args.Message.StartsWith("csrs_pbuck|QbPanelIDs_Filtered|2"))
            {
                PanelsSelected = "2";
            }
        }

        private void HandlePanelsConstructed()
        {
            // The view is replotted first, and then the busy state is cleared.
            UpdatePatranView();
            SetPatranFree();
        }

        private void UpdatePatranView(bool checkNotDuplicate = true)
        {
            // The same fixed plot command text is sent over the socket service on every call.
            m_SocketService.SendCommand("csrs_panels.plot_panels|103.1|132|31|True|True|False|False|False|False|0|Default|");
        }

        private void UpdatePatranSelections(string message)
        {
            // The message is split on '|'. Fields 2 to 5 carry the display type, selected state,
            // stiffener direction and panel type, and fields 6 and 7 hold comma lists of ids and
            // values paired by position, so field 7 needs at least as many entries as field 6.
            string[] splitParams = message.Split('|');
            SetPanelDisplayType(splitParams[2]);
            UpdateSelectedState(splitParams[3]);
            SetStiffenerDirection(splitParams[4]);
            SetPanelType(splitParams[5]);

            // The list is rebuilt on every message. Example: ids "1,2," and values "A,B," give the
            // pairs (1,A) and (2,B); the trailing empty entries are dropped.
            m_IdsToValuesPair = new List<KeyValuePair<string, string>>();
            var ids = splitParams[6].Split(',');
            var values = splitParams[7].Split(',');

            for (int i = 0; i < ids.Length; i++)
                if (!String.IsNullOrEmpty(ids[i]) && !String.IsNullOrEmpty(values[i]))
                    m_IdsToValuesPair.Add(new KeyValuePair<string, string>(ids[i], values[i]));

            // When no pair has key "1", FirstOrDefault gives a pair whose key and value are null.
            KeyValuePair<string, string> pair = m_IdsToValuesPair.FirstOrDefault(x => (x.Key == "1"));
            SetSelectionTypeText(pair);

            // The QuickBucklingOption setting must be present. A value of 0 asks the user or shows
            // the quick buckling view, and 1 evaluates at once; any other value skips both and
            // only replots.
            if (ConfigurationManager.AppSettings["QuickBucklingOption"].ToLower().Equals("0"))
            {
                if (blIsQuickBuckling == true)
                {
                    // The pending request is cleared before any dialog, so one selection message
                    // acts on it only once.
                    blIsQuickBuckling = false;

                    if (!string.IsNullOrEmpty(PanelsSelected))
                    {
                        // Code 1 asks first; code 0 with a non-empty custom type opens the view at
                        // once; code 2, or code 0 without a type, only informs the user.
                        if (PanelsSelected == "1")
                        {
                            if (m_dialogService.ShowMessageBox("DALDELIO CSR FEA - Quick Buckling", "Quick Buckling is not available for Panel types other than EPP type. Press Ok to proceed or Cancel to select Panels. ", System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Asterisk) == System.Windows.MessageBoxResult.Cancel)
                            {
                                // Cancel returns here, before the replot at the end of the method.
                                return;
                            }
                            ShowQuickBuckling();
                        }
                        else if (PanelsSelected == "0" && !string.IsNullOrEmpty(GetCustomType()))
                        {
                            ShowQuickBuckling();
                        }
                        else
                        {
                            m_dialogService.ShowMessageBox("DALDELIO CSR FEA - Quick Buckling", "Quick Buckling is not available for Panel types other than EPP type. Press Ok to select Panels. ", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                        }
                    }
                }
            }
            else if (ConfigurationManager.AppSettings["QuickBucklingOption"].ToLower().Equals("1"))
            {
                // Option 1 acts only on a pending request with a non-empty custom type other than
                // the over-2500 text. The request is cleared afterwards in every case, so a failed
                // check drops it.
                if (blIsQuickBuckling == true && GetCustomType().Trim().Length > 0 && GetCustomType().ToString().Trim() != "Greater than 2500 selected")
                {
                    blIsQuickBuckling = false;
                    if (PanelsSelected == "0")
                    {
                        EvaluateQuickBuckling();
                    }
                    else if (PanelsSelected == "1")
                    {
                        // Yes evaluates, and No does nothing more beyond the final replot.
                        if (m_dialogService.ShowMessageBox("Panel Buckling", "Quick Buckling evaluation is not available for panel types other than EPP type. Press OK to proceed or CANCEL to select EPP panels only", System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                        {
                            EvaluateQuickBuckling();
                        }
                    }
                    else if (PanelsSelected == "2")
                    {
                        m_dialogService.ShowMessageBox("Panel Buckling- No EPP panels Selected", "Quick Buckling evaluation is not available for panel types other than EPP type. Select EPP panels only", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                    }
                }
                blIsQuickBuckling = false;
            }
            UpdatePatranView();
        }

        private void CallSinglePanelBuckling()
        {
            ShowQuickBuckling();
        }
        /// <summary>
        /// The mode set before the request picks the follow-up. Evaluation prints the setup input,
        /// and Excel export runs ExcelExportPostPatran under an indeterminate progress bar. The
        /// mode is then reset to None, so a later panels-written message only reads the panels.
        /// </summary>
        private void processPanelsWritten(MessageEventArgs obj)
        {
            // Patran wrote the panels asked for (the selected ones, each a group of the block 16):
            // both follow-ups work on them.
            ReadPanels();
            if (m_ReadMode == BucklingReadPanelMode.EvaluationMode)
            {
                PrintSetupInputData();
            }
            else if (m_ReadMode == BucklingReadPanelMode.ExcelExportMode)
            {
                
                var progressbar = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
                
                progressbar.SetIndeterminateProgress(new Action(this.ExcelExportPostPatran), null, null, "Exporting to Excel...");
            }
            else
            {
                m_ReadMode = BucklingReadPanelMode.None;
            }
            m_ReadMode = BucklingReadPanelMode.None;
        }

        #endregion
    }
}
