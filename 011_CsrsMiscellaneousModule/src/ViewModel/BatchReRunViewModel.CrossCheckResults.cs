/*
 * Runs panel and stiffener buckling through a managed rule-engine wrapper and, when the CrossCheck
 * app setting is above zero, writes the engine's cross-check rows into Excel result workbooks that
 * are listed in CCInput.xlsx in the CC subfolder of the project save folder.
 * BucklingEvaluationRuleEngineInvocation configures the wrapper, executes it, collects output into
 * this view model and then hands the pipe-delimited cross-check rows to ProcessCrossCheckResults.
 * That method reads each row of the control sheet and finds matching rows by key with GetCCRow or
 * GetCCSBRow. It writes the values through SaveCCRow or SaveCCSBRow and stamps a version and date.
 * It then pastes the edited sheet back into the original file through Excel interop. The wrapper
 * must receive all inputs before Execute, and GetCCRows is read after Execute and before Dispose.
 */
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using Infragistics.Documents.Excel;
using Csrs.Common;
using Csrs.Common.Base;
using System.Reflection;
using Excel = Microsoft.Office.Interop.Excel;
using Csrs.DataModelEntities.Model;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelModule;
using ExcelBRow = Csrs.StrengthAssessmentModule.ViewModel.PanelBucklingViewModel.ExcelBRow;
using ExcelSBRow = Csrs.StrengthAssessmentModule.ViewModel.PanelBucklingViewModel.ExcelSBRow;

namespace Csrs.MiscellaneousModule.ViewModel
{
    public partial class BatchReRunViewModel : BaseViewModel
    {
        /// <summary>
        /// Returns the status code from Execute. Every setter on the wrapper is called before
        /// Execute, and the cross-check rows are fetched before Dispose releases the wrapper.
        /// </summary>
        private int BucklingEvaluationRuleEngineInvocation()
        {
            var managedPanelBuckling = new ManagedPanelBuckling();
            List<int> panelArg = new List<int>();
            // m_Panels holds lists of ids, which are flattened and deduplicated, so {1,2} and
            // {2,3} give 1,2,3.
            m_Panels.ForEach(p => panelArg.AddRange(p));
            panelArg = panelArg.Distinct().ToList();
            managedPanelBuckling.setPanelListData(panelArg);
            managedPanelBuckling.SetExportIntermediatePanelBucklingVerificationfiles(true);

            List<int> stiffnerArg = new List<int>();
            m_Stiffeners.ForEach(s => stiffnerArg.AddRange(s));
            stiffnerArg = stiffnerArg.Distinct().ToList();
            managedPanelBuckling.setStiffListData(stiffnerArg);

            managedPanelBuckling.setProjStiffeners(ModelManager.GetProjectStiffeners());

            ObservableCollection<LoadCase> loadcaselist = new ObservableCollection<LoadCase>();
            // The load case list starts from the project's filtered load cases, reduced by
            // FilterHighDetailLoadCases.
            loadcaselist.AddRange(FilterHighDetailLoadCases(CurrentProjectModel.FilteredLoadCases));
            int iscrosscheck = 0;
            // A missing CrossCheck key leaves the flag at 0, so the cross-check branch is skipped.
            // A value that is not an integer makes Int32.Parse throw out of this method.
            if (System.Configuration.ConfigurationManager.AppSettings["CrossCheck"] != null)
            {
                iscrosscheck = Int32.Parse(ConfigurationManager.AppSettings["CrossCheck"]);
            }
            if (iscrosscheck > 0)
            {
                List<int> panelids = new List<int>();
                List<int> lcids = new List<int>();
                List<int> stiffpanelids = new List<int>();
                List<int> stiffstiffids = new List<int>();
                List<int> CBHDpanelids = new List<int>();
                List<int> CBHDstiffids = new List<int>();
                List<int> VSSpanelids = new List<int>();
                List<int> VSSstiffids = new List<int>();
                // GetCCInputs fills all eight lists through ref parameters. Only the four panel
                // lists feed the extra load cases below, while all eight are passed to
                // SetCCInputs.
                InputDataCollector.GetCCInputs(this, ref panelids, ref lcids, ref stiffpanelids, ref stiffstiffids, ref CBHDpanelids, ref CBHDstiffids, ref VSSpanelids, ref VSSstiffids);
                List<int> filterids = new List<int>();
                // Ids that are not already among the filtered load cases are collected, so cases
                // requested only by the cross check are also run.
                for (int i = 0; i < panelids.Count; i++)
                {
                    if (!CurrentProjectModel.FilteredLoadCases.Contains(panelids[i])) filterids.Add(panelids[i]);
                }
                loadcaselist.AddRange(FilterHighDetailLoadCases(filterids));
                // The buffer is cleared between passes so that each AddRange adds only the ids
                // from its own list.
                filterids.Clear();
                for (int i = 0; i < stiffpanelids.Count; i++)
                {
                    if (!CurrentProjectModel.FilteredLoadCases.Contains(stiffpanelids[i])) filterids.Add(stiffpanelids[i]);
                }
                loadcaselist.AddRange(FilterHighDetailLoadCases(filterids));
                filterids.Clear();
                for (int i = 0; i < CBHDpanelids.Count; i++)
                {
                    if (!CurrentProjectModel.FilteredLoadCases.Contains(CBHDpanelids[i])) filterids.Add(CBHDpanelids[i]);
                }
                loadcaselist.AddRange(FilterHighDetailLoadCases(filterids));
                filterids.Clear();
                for (int i = 0; i < VSSpanelids.Count; i++)
                {
                    if (!CurrentProjectModel.FilteredLoadCases.Contains(VSSpanelids[i])) filterids.Add(VSSpanelids[i]);
                }
                loadcaselist.AddRange(FilterHighDetailLoadCases(filterids));
                managedPanelBuckling.SetCCInputs(panelids, lcids, stiffpanelids, stiffstiffids, CBHDpanelids, CBHDstiffids, VSSpanelids, VSSstiffids);

            }
            managedPanelBuckling.setloadcase(loadcaselist);
            int result = managedPanelBuckling.Execute();
            // Output is collected before the cross-check rows are read, so the normal results are
            // in place even if cross-check processing stops early.
            LoadCaseRuleEngineResultCollector.CollectOutputData(this);
            if (iscrosscheck > 0)
            {
                List<string> CCPBRows = new List<string>();
                List<string> CCSBRows = new List<string>();
                // The first list receives panel rows (Plate, CBHD, VSS) and the second receives
                // stiffener rows, each as pipe-delimited text.
                managedPanelBuckling.GetCCRows(CCPBRows, CCSBRows);
                ProcessCrossCheckResults(CCPBRows, CCSBRows);
            }
            managedPanelBuckling.Dispose();
            return result;

        }

        /// <summary>
        /// Scans linearly and keeps the first row whose first three pipe fields equal LCID, PanelID
        /// and BType, for example "12|305|Plate|..." for (12, 305, "Plate"). If nothing matches,
        /// ccrow keeps the caller's "", which SaveCCRow treats as no data. A row with fewer than
        /// three fields or a non-integer key throws, and the throw is caught in
        /// ProcessCrossCheckResults.
        /// </summary>
        private void GetCCRow(List<string> ccrows, int LCID, int PanelID, string BType, ref string ccrow)
        {
            for (int i = 0; i < ccrows.Count(); i++)
            {
                string[] tokes = ccrows[i].Split('|');
                int clcid = int.Parse(tokes[0]);
                int cpanelid = int.Parse(tokes[1]);
                string ctype = tokes[2];
                if (clcid == LCID && cpanelid == PanelID && BType == ctype)
                {
                    ccrow = ccrows[i];
                    break;
                }
            }
        }

        /// <summary>
        /// Works like GetCCRow but also requires the fourth field to equal profile. The caller
        /// passes the LCID cell text of the control row as profile.
        /// </summary>
        private void GetCCSBRow(List<string> ccrows, int LCID, int PanelID, string BType, string profile, ref string ccrow)
        {
            for (int i = 0; i < ccrows.Count(); i++)
            {
                string[] tokes = ccrows[i].Split('|');
                int clcid = int.Parse(tokes[0]);
                int cpanelid = int.Parse(tokes[1]);
                string ctype = tokes[2];
                if (clcid == LCID && cpanelid == PanelID && BType == ctype && profile == tokes[3])
                {
                    ccrow = ccrows[i];
                    break;
                }
            }
        }
       

        /// <summary>
        /// Turns the project's applied rule version into the text written on result sheets. With no
        /// project, or with an enum value not listed here, the result is "July_2015". A project
        /// whose RuleVersionApplied is null makes .Value throw.
        /// </summary>
        private string RuleVersionString()
        {
            var project = CurrentProject();
            EnumRuleVersions ruleversion = EnumRuleVersions.July_2015;
            if(project !=null) ruleversion = project.RuleVersionApplied.Value;
            switch (ruleversion)
            {
                case EnumRuleVersions.July_2012:
                    return "July_2012";
                case EnumRuleVersions.February_2013:
                    return "February_2013";
                case EnumRuleVersions.April_2013:
                    return "April_2013";
                case EnumRuleVersions.July_2015:
                    return "July_2015";
                case EnumRuleVersions.July_2017:
                    return "July_2017";
                case EnumRuleVersions.July_2018:
                    return "July_2018";
                case EnumRuleVersions.July_2019:
                    return "July_2019";
                case EnumRuleVersions.July_2020:
                    return "July_2020";
            }
            return "July_2015";
        }

        /// <summary>
        /// Any exception inside is swallowed by the outer catch. This ends the loop, so later
        /// control rows are not processed, but workbooks already saved stay saved.
        /// </summary>
        private void ProcessCrossCheckResults(List<string> CCPBRows, List<string> CCSBRows)
        {
            try
            {
                // Without the control workbook there is nothing to cross-check, and the method
                // returns quietly.
                string ccfilename = ModelUtility.ProjectSaveFolder(CurrentProject()) + "\\CC\\CCInput.xlsx";
                if (!File.Exists(ccfilename))
                {
                    return;
                }
                var wbcc = Workbook.Load(ccfilename, new WorkbookLoadOptions());
                var wscc = wbcc.Worksheets[0];
                int rows = wscc.Rows.Count();
                // Row 0 of the control sheet is skipped as a header.
                for (int j = 1; j < rows; j++)
                {
                    // Rows with no test type are skipped. The other cells read below are
                    // dereferenced without null checks.
                    if (wscc.Rows[j] == null || wscc.Rows[j].Cells[(int)ExcelIndex.TestType] == null || wscc.Rows[j].Cells[(int)ExcelIndex.TestType].Value == null) continue;
                    string checktype = wscc.Rows[j].Cells[(int)ExcelIndex.TestType].Value.ToString();
                    // The result file name is relative to the CC folder, and a missing file skips
                    // only this control row.
                    string filename = ModelUtility.ProjectSaveFolder(CurrentProject()) + "\\CC\\" + wscc.Rows[j].Cells[(int)ExcelIndex.ResultFile].Value.ToString();
                    if (!File.Exists(filename)) continue;
                    string sheetname = wscc.Rows[j].Cells[(int)ExcelIndex.SheetName].Value.ToString();
                    var wb = Workbook.Load(filename, new WorkbookLoadOptions());
                    var ws = wb.Worksheets[sheetname];
                    // StartRow, StartCol and EndCol each hold space-separated lists read in
                    // parallel by index k. StartCol and EndCol must have at least as many entries
                    // as StartRow.
                    string srow = wscc.Rows[j].Cells[(int)ExcelIndex.StartRow].Value.ToString();
                    string scol = wscc.Rows[j].Cells[(int)ExcelIndex.StartCol].Value.ToString();
                    string ecol = wscc.Rows[j].Cells[(int)ExcelIndex.EndCol].Value.ToString();
                    string lcid = "";
                    if (wscc.Rows[j].Cells[(int)ExcelIndex.LCID] != null && wscc.Rows[j].Cells[(int)ExcelIndex.LCID].Value != null)
                    {
                        lcid = wscc.Rows[j].Cells[(int)ExcelIndex.LCID].Value.ToString(); ;

                    }
                    // This number is matched against the first field of each engine row, and each
                    // entry of the StartRow list is matched against the second field.
                    int panelcolpos = int.Parse(wscc.Rows[j].Cells[(int)ExcelIndex.PanelID].Value.ToString());
                    string type = "";
                    // A test type other than these four leaves type as "". The loop then takes the
                    // stiffener lookup path, and the stamping switch below writes nothing.
                    if (checktype.CompareTo("Plate") == 0) type = "Plate";
                    else if (checktype.CompareTo("CBHD") == 0) type = "CBHD";
                    else if (checktype.CompareTo("Stiffener") == 0) type = "Stiffener";
                    else if (checktype.CompareTo("VSS") == 0) type = "VSS";
                    string[] srows = srow.Split(' ');
                    string[] scols = scol.Split(' ');
                    string[] ecols = ecol.Split(' ');
                    for (int k = 0; k < srows.Count(); k++)
                    {
                        // Example: StartRow "305 306", StartCol "10 20", EndCol "3 3". At k=0 the
                        // lookup uses 305 as the second key, and the values are written at sheet
                        // row 10 starting at column 3.
                        int iscol = int.Parse(srows[k]);
                        int isrow = int.Parse(scols[k]);
                        int iecol = int.Parse(ecols[k]);
                        string ccrow = "";
                        if ((type == "Plate") ||
                           (type == "CBHD") ||
                           (type == "VSS"))
                        {
                            GetCCRow(CCPBRows, panelcolpos, iscol, type, ref ccrow);

                            SaveCCRow(ws, ccrow, isrow, iecol);
                        }
                        else
                        {
                            GetCCSBRow(CCSBRows, panelcolpos, iscol, type, lcid, ref ccrow);
                            SaveCCSBRow(ws, ccrow, isrow, iecol);
                        }
                    }

                    // save strength version
                    var fvf = System.Diagnostics.FileVersionInfo.GetVersionInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LRCSRFEA.exe"));
                    string FEAVer = string.Format("{0}", fvf.FileVersion);
                    DateTime ToDay = DateTime.Now;
                    string Date = ToDay.ToShortDateString();

                    // Stamps are placed relative to the first entry of the StartCol and EndCol
                    // lists.
                    int startrow = int.Parse(scols[0]);
                    int startcol = int.Parse(ecols[0]);
                    switch (type)
                    {
                        case "Plate":
                            {
                                // For Plate, the version line sits 4 rows above the start row, or
                                // 5 rows above when the file name contains "_T1_". The rule
                                // version and date go 3 rows above, always three columns right of
                                // the start column.
                                int foffset = 4;
                                if (filename.Contains("_T1_"))
                                {
                                    foffset = 5;
                                }
                                // Cells are checked for null before writing only in the Plate
                                // case.
                                if(ws.Rows[startrow - foffset].Cells[startcol+3] != null)
                                {
                                    ws.Rows[startrow - foffset].Cells[startcol + 3].Value = "CSR FEA v" + FEAVer;
                                }
                                if (ws.Rows[startrow - 3].Cells[startcol + 3] != null)
                                {
                                    ws.Rows[startrow - 3].Cells[startcol + 3].Value = "Rule Version: " + RuleVersionString() + "                       Date:" + Date;
                                }
                                break;
                            }
                        case "Stiffener":
                            {
                                // For Stiffener, the version goes 2 rows above the start, the date
                                // 1 row above and the rule version on the start row itself. The
                                // date and rule version sit one column right of the version.
                                ws.Rows[startrow - 2].Cells[startcol].Value = "CSR FEA v" + FEAVer;
                                ws.Rows[startrow - 1].Cells[startcol + 1].Value = Date;
                                ws.Rows[startrow].Cells[startcol + 1].Value = RuleVersionString(); ;
                                break;
                            }
                        case "CBHD":
                            {
                                // CBHD and VSS use the same layout: a single line with version and
                                // date, 4 rows above the start and three columns right.
                                ws.Rows[startrow - 4].Cells[startcol + 3].Value = "CSR FEA v" + FEAVer + "   Date:" + Date;
                                break;
                            }
                        case "VSS":
                            {
                                ws.Rows[startrow - 4].Cells[startcol + 3].Value = "CSR FEA v" + FEAVer + "   Date:" + Date;
                                break;
                            }
                    }

                    // The edited workbook is saved next to the original with "_new" added, so
                    // R.xlsx becomes R_new.xlsx.
                    string newfile = Path.GetDirectoryName(filename) + "\\" + Path.GetFileNameWithoutExtension(filename) + "_new" + Path.GetExtension(filename);
                    wb.Save(newfile);

                    Excel.Application app = null;
                    try
                    {
                        // Excel itself copies the edited sheet's used range into the original
                        // file's sheet of the same name, then saves the original. Range.Copy
                        // without a destination goes through the clipboard.
                        app = new Excel.Application();
                        app.Visible = false;
                        var excelappworkbookoriginal = app.Workbooks.Open(newfile);
                        excelappworkbookoriginal.Visible = false;
                        var sheetoriginal = excelappworkbookoriginal.Worksheets[sheetname];
                        //open the source excel
                        Microsoft.Office.Interop.Excel.Workbook excelworkBook1 = app.Workbooks.Open(filename, Missing.Value, false, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                        excelworkBook1.Visible = false;
                        var excelSheet1 = excelworkBook1.Worksheets[sheetname];

                        //Get the used range and copy
                        sheetoriginal.UsedRange.Copy();

                        //Get the used range and paste
                        excelSheet1.UsedRange.PasteSpecial(Microsoft.Office.Interop.Excel.XlPasteType.xlPasteAll);
                        excelworkBook1.Save();
                        //exit from current excel
                        excelappworkbookoriginal.Close();
                        excelworkBook1.Close();
                    }
                    finally
                    {
                        // Cleanup runs even if the copy fails. Alerts are turned off so Quit does
                        // not prompt, the COM object is released, and the temporary _new file is
                        // deleted.
                        if (app != null)
                        {
                            app.DisplayAlerts = false;
                            app.Quit();
                            Marshal.ReleaseComObject(app);
                        }
                        File.Delete(newfile);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Writes one panel row across a single sheet row, putting field i at column scol+i. For
        /// example, with scol 3, field 5 lands in column 8. An empty ccrow writes nothing.
        /// </summary>
        private void SaveCCRow(Worksheet wscc, string ccrow, int srow, int scol)
        {
            if (ccrow == "")
            {
                return;
            }
            string[] tokes = ccrow.Split('|');
            for (int i = 0; i < tokes.Count(); i++)
            {
                ExcelBRow ev = (ExcelBRow)i;
                // Fields up to and including BucklingType are key fields and leave their cells
                // untouched.
                if (ev > ExcelBRow.BucklingType)
                {
                    // Empty fields leave the existing cell value as it is.
                    if (tokes[i] != null && tokes[i]!="")
                    {
                        try
                        {
                            float ncrosscheckval = (float)0.0;
                            // If parsing fails, TryParse leaves 0, so text that is not a number is
                            // written as 0 rather than kept as text.
                            float.TryParse(tokes[i], out ncrosscheckval);
                            wscc.Rows[srow].Cells[scol + i].Value = ncrosscheckval;
                        }
                        catch(Exception ex)
                        {
                            wscc.Rows[srow].Cells[scol + i].Value = tokes[i];                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes one stiffener row down a column, putting field i at sheet row srow+i in column
        /// scol. An empty ccrow writes nothing.
        /// </summary>
        private void SaveCCSBRow(Worksheet wscc, string ccrow, int srow, int scol)
        {
            if (ccrow == "")
            {
                return;
            }
            string[] tokes = ccrow.Split('|');
            for (int i = 0; i < tokes.Count(); i++)
            {
                ExcelSBRow ev = (ExcelSBRow)i;
                switch (ev)
                {
                    // Key and spacer fields are skipped, but they still use up their row offset.
                    case ExcelSBRow.LCID:
                    case ExcelSBRow.PanelID:
                    case ExcelSBRow.BucklingType:
                    case ExcelSBRow.Space1:
                    case ExcelSBRow.Space2:
                    case ExcelSBRow.Space3:
                        break;
                    // Profile and ProfileType are copied as text.
                    case ExcelSBRow.Profile:
                        wscc.Rows[srow + i].Cells[scol].Value = tokes[i];
                        break;
                    case ExcelSBRow.f0:
                    case ExcelSBRow.W:
                    case ExcelSBRow.W1:
                    case ExcelSBRow.Sxl:
                    case ExcelSBRow.Pz:
                    case ExcelSBRow.t1:
                    case ExcelSBRow.M0:
                    case ExcelSBRow.Sb:
                    case ExcelSBRow.WarpingStress:
                    case ExcelSBRow.Gc:
                    case ExcelSBRow.hStiff:
                    case ExcelSBRow.hall:
                    case ExcelSBRow.ufactor:
                        {
                            // An empty paired field clears both cells so that stale values do not
                            // remain.
                            if (tokes[i] == null || tokes[i] == "")
                            {
                                wscc.Rows[srow + i].Cells[scol].Value = "";
                                wscc.Rows[srow + i].Cells[scol + 1].Value = "";
                            }
                            else
                            {
                                // Paired fields are split on '-'. For example, "1.2-3.4" puts 1.2
                                // in scol and 3.4 in scol+1, both as text. The second cell is
                                // written only when there are exactly two parts.
                                string[] wdatas = tokes[i].Split('-');
                                wscc.Rows[srow + i].Cells[scol].Value = wdatas[0];
                                if (wdatas.Count() == 2)
                                {
                                    wscc.Rows[srow + i].Cells[scol + 1].Value = wdatas[1];
                                }
                            }
                            break;
                        }
                    case ExcelSBRow.ProfileType:
                        wscc.Rows[srow + i].Cells[scol].Value = tokes[i];
                        break;
                    default:
                        {
                            // Any other field is written as a number, except that an empty field
                            // clears the cell and "TBD" is kept as text. Text that fails to parse
                            // is written as 0.
                            float crosscheckval = (float)0.0;
                            if (tokes[i] == null || tokes[i] == "")
                            {
                                wscc.Rows[srow + i].Cells[scol].Value = "";
                            }
                            else if (tokes[i] == "TBD")
                            {
                                wscc.Rows[srow + i].Cells[scol].Value = "TBD";
                            }
                            else
                            {
                                try

                                {
                                    float.TryParse(tokes[i], out crosscheckval);
                                    wscc.Rows[srow + i].Cells[scol].Value = crosscheckval;
                                }
                                catch(Exception ex)
                                {
                                    wscc.Rows[srow + i].Cells[scol].Value = tokes[i];
                                }
                            }
                            break;
                        }
                }
            }
        }
    }
}
