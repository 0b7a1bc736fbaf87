/*
 * Loads the project's stiffener profiles into a selectable list, maps a numeric panel-type key to
 * the matching option and panel flags, sets up the rule-engine socket on navigation, and exports
 * EPP panel attributes to a spreadsheet. ExcelDump turns PanelIds into numbers, has
 * ManagedPanelAutomation fill raw pipe-separated rows and StiffenerRows, keeps the EPP rows in
 * EppRows and passes them to ExportAttribTo_EPPExcel_2021. That method writes TB_<project
 * name>_EPP.xlsx under TBLogFolder, either from a template or into a freshly formatted workbook,
 * then reloads the result into Workbook and FileNameWithoutExtension, the same state BindExcelData
 * later reloads from the same path.
 */
using Microsoft.Practices.Prism.Commands;
using Infragistics.Documents.Excel;
using System;
using System.Collections.Generic;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Common.Base;
using Csrs.DataModelModule;
using ExcelEPP_2021 = Csrs.StrengthAssessmentModule.ViewModel.PanelOpeningViewModel.ExcelEPP_2021;
using Csrs.DataModel.Entities;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common;
using System.IO;
using System.Windows.Documents;
using System.Drawing;
using System.Linq;
using Csrs.Stage2.Common;
using System.Reflection;
using Csrs.Common.StructuralObjects;
using System.Windows;
using Microsoft.Practices.Prism.Regions;
using System.Windows.Forms;
using Microsoft.Practices.Prism.Mvvm;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class QuickBucklingViewModel : BaseViewModel
    {
        #region Excel

        /// <summary>
        /// Rebuilds both stiffener collections from the project model on each call, so repeated
        /// calls do not pile up entries; every dropdown entry uses the stiffener description string
        /// as both its key and its shown value.
        /// </summary>
        private void GetProjectStiffeners()
        {
            if (stiffenerProfileItemsSource.Count() > 0)
                stiffenerProfileItemsSource.Clear();

            lstStiffeners.Clear();
            // lstStiffeners is emptied first so it holds only the stiffeners returned now, and the
            // dropdown list is then rebuilt from it in the same order.
            lstStiffeners.AddRange(ModelManager.GetProjectStiffeners());
            foreach (StiffenersModel stiffenerData in lstStiffeners)
            {
                stiffenerProfileItemsSource.Add(new KeyValuePair<string, string>(Convert.ToString(stiffenerData.Description.Value), Convert.ToString(stiffenerData.Description.Value)));
            }
        }

        /// <summary>
        /// Keys are powers of two: 1, 2, 4 and 8 select "EPP", "Corrugated BHD", "Vert. Stiff.
        /// Sideshell" and "Side Frame" and leave exactly one of the four Is...Panel flags true,
        /// while 16 selects "Panel with Opening" and leaves the flags as they were. Any other
        /// number, such as 3, clears SelectedPanelType and also leaves the flags untouched. A
        /// non-numeric pair.Value makes Convert.ToInt16 throw.
        /// </summary>
        private void SelectPanelType(KeyValuePair<string, string> pair)
        {
            // The "Panel with Opening" option is dropped before every selection and added back
            // only by key 16, so it is in the list once right after key 16 and gone again after
            // any other choice.
            if (currentMessageTypeOptionsFormVersion.Any(x => x.Name == "Panel with Opening"))
                currentMessageTypeOptionsFormVersion.Remove(p => p.Name.Equals("Panel with Opening"));

            int panelType = Convert.ToInt16(pair.Value);

            switch (panelType)
            {
                case 1:
                    // FirstOrDefault gives null when the named option is not in
                    // currentMessageTypeOptionsFormVersion, so SelectedPanelType can be null even
                    // for a known key.
                    SelectedPanelType = currentMessageTypeOptionsFormVersion.FirstOrDefault(x => x.Name == "EPP");
                    IsEPPPanel = true;
                    IsCBHDPanel = false;
                    IsVSSPanel = false;
                    IsSFPanel = false;
                    break;
                case 2:
                    SelectedPanelType = currentMessageTypeOptionsFormVersion.FirstOrDefault(x => x.Name == "Corrugated BHD");
                    IsEPPPanel = false;
                    IsCBHDPanel = true;
                    IsVSSPanel = false;
                    IsSFPanel = false;
                    break;
                case 4:
                    SelectedPanelType = currentMessageTypeOptionsFormVersion.FirstOrDefault(x => x.Name == "Vert. Stiff. Sideshell");
                    IsEPPPanel = false;
                    IsCBHDPanel = false;
                    IsVSSPanel = true;
                    IsSFPanel = false;
                    break;
                case 8:
                    SelectedPanelType = currentMessageTypeOptionsFormVersion.FirstOrDefault(x => x.Name == "Side Frame");
                    IsEPPPanel = false;
                    IsCBHDPanel = false;
                    IsVSSPanel = false;
                    IsSFPanel = true;
                    break;
                case 16:
                    currentMessageTypeOptionsFormVersion.Add(new Attribute("Panel with Opening"));
                    SelectedPanelType = currentMessageTypeOptionsFormVersion.FirstOrDefault(x => x.Name == "Panel with Opening");
                    break;
                default:
                    SelectedPanelType = null; 
                    break;

            }
        }

        /// <summary>
        /// Tells the rule engine which rule set to apply before panels are built: projects on
        /// July_2018 or a later rule version send TRUE, older ones send FALSE.
        /// </summary>
        public override void OnNavigatedTo(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
            if (Csrs.DataModelModule.ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2018)
            {
                m_socketServices.SendCommand("csrs_panels.set_2018_rule_ver|TRUE|");
            }
            else
            {
                m_socketServices.SendCommand("csrs_panels.set_2018_rule_ver|FALSE|");
            }

            // The handlers are attached after the version command but before the construct
            // command, so messages and errors raised from that point on reach
            // m_socketServices_MessageReceived and m_socketServices_ErrorDetected.
            m_socketServices.MessageReceived += m_socketServices_MessageReceived;
            m_socketServices.ErrorDetected += m_socketServices_ErrorDetected;
            m_socketServices.SendCommand("csrs_panels.construct|");

            base.OnNavigatedTo(navigationContext);
        }

        

        //Export Attributes from RuleEngine
        public void ExcelDump()
        {
            // ExportAttributes returns its rows as pipe-separated strings whose first field names
            // the panel kind.
            List<string> data = new List<string>();
            ManagedPanelAutomation panelAutomation = new ManagedPanelAutomation();
            // PanelIds is a comma-separated list, e.g. "3,7,12" becomes [3, 7, 12]; int.Parse
            // accepts spaces around a number but throws on an empty entry, so an empty PanelIds or
            // a trailing comma stops the export before anything is written.
            string[] panelIdTexts = PanelIds.Split(',');
            List<int> panelIdNumbers = new List<int>();
            for (int i = 0; i < panelIdTexts.Length; i++)
            {
                panelIdNumbers.Add(int.Parse(panelIdTexts[i]));
            }

            // StiffenerRows is emptied so that it starts this export with no rows before
            // ExportAttributes fills it alongside data.
            StiffenerRows.Clear();
            panelAutomation.ExportAttributes(panelIdNumbers, ModelManager.GetProjectModel().ProjectFolder.Value, data, StiffenerRows); //data is the EPP Excel, stiffenerRows is the stiffener Excel

            if ((panelAutomation != null))
            {
                panelAutomation.Dispose();
            }

            //Segregate by EPP
            char[] delim = { '|' };
            // EppRows is emptied and refilled here, keeping only rows whose first field is "EPP"
            // (e.g. "EPP|12|..." is kept, other kinds are dropped), in their original order.
            EppRows.Clear();

            for (int i = 0; i < data.Count; i++)
            {
                if (data[i].Split(delim)[0] == "EPP")
                {
                    EppRows.Add(data[i]);
                }
            }

            ExportAttribTo_EPPExcel_2021(EppRows);
        }
        /// <summary>
        /// Writes the EPP sheet in a fixed layout: row 0 is a title band over columns 0 to 37, row
        /// 1 holds group headers, row 2 the 38 column titles with their cell comments, and panel
        /// data starts at row 3. With a template, those first rows, the dropdowns and the comments
        /// are left as the template has them and only data is written. Exceptions are passed on to
        /// the caller.
        /// </summary>
        private void ExportAttribTo_EPPExcel_2021(List<string> EppRows)
        {
            try
            {
                string logPath = TBLogFolder;

                if (!(Directory.Exists(logPath)))
                {
                    Directory.CreateDirectory(logPath);
                }

                string id = Csrs.DataModelModule.ModelManager.GetProjectModel().ProjectName.Value;
                string xlsPath = Path.Combine(logPath, "TB_" + id + "_EPP.xlsx");

                // The old export is removed first: File.Copy without an overwrite flag throws if
                // the target exists, and the FileStream opened with OpenOrCreate further down
                // would not shorten an older, longer file.
                if (File.Exists(xlsPath))
                {
                    File.Delete(xlsPath);
                }

                Worksheet worksheet;
                string templateFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                                         + "\\Images\\TEMPLATE_EPP_2021.xlsx";

                // The template depends on the row count: 6,000 rows pick TEMPLATE_EPP_17000_2021,
                // while 3,000 rows keep TEMPLATE_EPP_2021.
                if (EppRows.Count > 5500)
                {
                    templateFilePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)
                        + "\\Images\\TEMPLATE_EPP_17000_2021.xlsx";
                }

                // fileAlreadyOpened marks the template path and gates every header, dropdown and
                // comment step below, so those are produced only for a fresh workbook.
                bool fileAlreadyOpened = false;

                // A template is used only above 100 rows and only if the chosen template exists;
                // e.g. 6,000 rows with the larger template missing build a fresh workbook rather
                // than falling back to the smaller template.
                if (EppRows.Count > 100 && System.IO.File.Exists(templateFilePath))
                {
                    File.Copy(templateFilePath, xlsPath);
                    Workbook = Workbook.Load(xlsPath);

                    FileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(xlsPath);

                    fileAlreadyOpened = true;
                    // The template must contain a sheet named "EPP", since the sheet is looked up
                    // by that name.
                    worksheet = Workbook.Worksheets["EPP"];
                }
                else
                {
                    Workbook = new Workbook();
                    Workbook.SetCurrentFormat(WorkbookFormat.Excel2007MacroEnabled);
                    worksheet = Workbook.Worksheets.Add("EPP");
                }

                string[] eppCountRow = { "Panel Definition" };
                int rowCount = 0;
                if (!fileAlreadyOpened)
                {
                    for (int i = 0; i < eppCountRow.Length; i++)
                    {
                        // Row 0 becomes one merged blue title band over columns 0 to 37, the full
                        // width of the 38 data columns; the loop runs once because eppCountRow has
                        // a single entry.
                        WorksheetMergedCellsRegion groupHeaderRegion = worksheet.MergedCellsRegions.Add(rowCount, 0, rowCount, 37);

                        groupHeaderRegion.CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.RoyalBlue);
                        SetCellValue(groupHeaderRegion, eppCountRow[i]);
                        groupHeaderRegion.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                        groupHeaderRegion.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                        groupHeaderRegion.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                        groupHeaderRegion.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                    }
                }
                // rowCount advances whether or not the headers were written, so data always starts
                // at row 3, the row the template layout uses too.
                rowCount = rowCount + 1;

                if (!fileAlreadyOpened)
                {
                    string[] EPPRegion = { "", "Common Attributes", "Stiffener 1 Attributes", "Stiffener 2 Attributes", "EPP" };
                    // Region i covers columns EPPRegionCount[i] + 1 to EPPRegionCount[i + 1]: 0 to
                    // 3 unlabelled, 4 to 20 common, 21 to 28 stiffener 1, 29 to 36 stiffener 2 and
                    // 37 alone for EPP. The array has one entry more than EPPRegion so i + 1 stays
                    // in range.
                    int[] EPPRegionCount = { -1, 3, 20, 28, 36, 37 };

                    for (int i = 0; i < EPPRegion.Length; i++)
                    {
                        WorksheetMergedCellsRegion groupHeaderRegion = worksheet.MergedCellsRegions.Add(rowCount, EPPRegionCount[i] + 1, rowCount, EPPRegionCount[i + 1]);

                        groupHeaderRegion.CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightBlue);
                        SetCellValue(groupHeaderRegion, EPPRegion[i]);
                        groupHeaderRegion.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                        groupHeaderRegion.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                        groupHeaderRegion.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                        groupHeaderRegion.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                    }
                }
                rowCount = rowCount + 1;

                // 38 titles, one per column 0 to 37; the comments array further down is read with
                // this array's length, so both must keep the same count and order.
                string[] eppColumns = { "Panel Type", "Panel ID", "Panel Delete", "Elem List", "a   ", "b   ", "Dir-X", "Dir-Y", "Dir-Z", "Normal-X", "Normal-Y", "Normal-Z", "Assessment Method", "ηall(S)", "ηall(S + D)", "tnet", "Corrosion Addition", "Material Type", "Flong", "S", "ltor",

                                       "Elem List", "Stiffener Profile", "Stiffener Side","Corrosion Addition","Material Type","End Sniped","End boundary","S",
                                       "Elem List", "Stiffener Profile", "Stiffener Side", "Corrosion Addition", "Material Type", "End Sniped", "End boundary", "S",
                                       "Radius"
                                     };


                if (!fileAlreadyOpened)
                {
                    for (int i = 0; i < eppColumns.Length; i++)
                    {
                        SetCellValue(worksheet.Rows[rowCount].Cells[i], eppColumns[i]);
                        worksheet.Rows[rowCount].Cells[i].CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightYellow);
                    }
                }
                rowCount = rowCount + 1;

                int startRow = rowCount;

                char[] split = { '|' };
                for (int i = 0; i < EppRows.Count; i++)
                {
                    // Each row needs at least 45 fields, since indexes up to 44 are read; a
                    // shorter row throws IndexOutOfRangeException and the whole export fails.
                    string[] cells = EppRows[i].Split(split);

                    int cellVariable = 0;
                    // Source fields 0 to 20 go to columns 0 to 20 unchanged; cellVariable advances
                    // with cellIndex, so it is 21 when the next loop starts.
                    for (int cellIndex = 0; cellIndex <= 20; cellVariable++, cellIndex++)
                    {
                        SetCellValue(worksheet.Rows[startRow + i].Cells[cellVariable], cells[cellIndex]);

                        if (!(fileAlreadyOpened))
                        {
                            ListDataValidationRule excelDropdown = new ListDataValidationRule();
                            // Column indexes are cast to ExcelEPP_2021, so the members tested here
                            // are matched by numeric value against column positions. A new
                            // ListDataValidationRule is made for every cell but attached only
                            // where a case sets its values.
                            switch ((ExcelEPP_2021)cellVariable)
                            {
                                case ExcelEPP_2021.PanelType:
                                    excelDropdown.SetValues(new object[] { "EPP" });
                                    break;
                                case ExcelEPP_2021.PanelGeometry:
                                    excelDropdown.SetValues(new object[] { "DELETE", "" });
                                    break;
                                case ExcelEPP_2021.AssessmentMethod:
                                    excelDropdown.SetValues(new object[] { "SP-A", "SP-B", "UP-A", "UP-B" });
                                    break;
                                case ExcelEPP_2021.MaterialType:
                                    excelDropdown.SetValues(new object[] { "MILD", "HT27", "HT32", "HT34", "HT36", "HT40" });
                                    break;
                                default:
                                    // continue moves on to the next column of the enclosing for
                                    // loop, so columns without a case get no validation rule.
                                    continue;
                            }

                            worksheet.Rows[startRow + i].Cells[cellVariable].DataValidationRule = excelDropdown;
                        }
                    }

                    // Source fields 29 to 44 fill columns 21 to 36, e.g. field 29 goes to column
                    // 21 (stiffener 1 element list) and field 44 to column 36; source fields 22 to
                    // 28 are not written anywhere.
                    for (int cellIndex = 29; cellIndex <= 44;cellVariable++, cellIndex++)
                    {
                        SetCellValue(worksheet.Rows[startRow + i].Cells[cellVariable], cells[cellIndex]);

                        if (!(fileAlreadyOpened))
                        {
                            ListDataValidationRule excelDropdown = new ListDataValidationRule();
                            switch ((ExcelEPP_2021)cellVariable)
                            {
                                case ExcelEPP_2021.Stiff1MaterialType:
                                case ExcelEPP_2021.Stiff2MaterialType:
                                    excelDropdown.SetValues(new object[] { "MILD", "HT27", "HT32", "HT34", "HT36", "HT40" });
                                    break;
                                case ExcelEPP_2021.Stiff1Endboundary:
                                case ExcelEPP_2021.Stiff2Endboundary:
                                    excelDropdown.SetValues(new object[] { "Both Ends Fixed", "Both ends simply supported", "One end fixed and one end simply supported" });
                                    break;
                                case ExcelEPP_2021.Stiff1EndSniped:
                                case ExcelEPP_2021.Stiff2EndSniped:
                                    // End-sniped choices follow the project's rule version: from
                                    // July_2018 on, "Sniped at one end" is offered as a third
                                    // choice.
                                    if (Csrs.DataModelModule.ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2018)
                                    {
                                        excelDropdown.SetValues(new object[] { "Continuous", "Sniped at both ends", "Sniped at one end" });
                                    }
                                    else if(Csrs.DataModelModule.ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2018)
                                    {
                                        excelDropdown.SetValues(new object[] { "Continuous", "Sniped at both ends" });
                                    }
                                    break;
                                case ExcelEPP_2021.Stiff1StiffenerSide:
                                case ExcelEPP_2021.Stiff2StiffenerSide:
                                    // Side values are the strings "1" and "-1", matching the help
                                    // text on those columns.
                                    excelDropdown.SetValues(new object[] { "1", "-1" });
                                    break;
                                default:
                                    continue;
                            }

                            worksheet.Rows[startRow + i].Cells[cellVariable].DataValidationRule = excelDropdown;
                        }
                    }
                    // Source field 21 lands in the last column, 37 (Radius), after both stiffener
                    // blocks. All row values are strings, so the three-decimal format in
                    // SetCellValue does not apply to them.
                    SetCellValue(worksheet.Rows[startRow + i].Cells[cellVariable], cells[21]);
                }


                if (!(fileAlreadyOpened))
                {
                    string[] comments = {"Panel Type: EPP", "Panel ID: ID of the Panel", "Panel Delete: Allowed commands are DELETE.\n      DELETE - Will delete panel\n",

                                      "Panel Element List", "Panel Length", "Panel Breadth", "Panel Direction Unit Vector in X Direction", "Panel Direction Unit Vector in Y Direction", "Panel Direction Unit Vector in Z Direction",
                                      "Panel Normal Unit Vector in X Direction", "Panel Normal Unit Vector in Y Direction", "Panel Normal Unit Vector in Z Direction", "Buckling Assessment Method: It can be SP-A, SP-B, UP-A and UP-B",
                                      "Allowable Buckling Utilization Factor(S)","Allowable Buckling Utilization Factor(S+D)", "Average Plate Thickness", "Corrosion Addition",
                                      "Material Type: It can be MILD, HT27, HT32, HT34, HT36, HT40", "Correction Factor(Flong)", "Partial Safety Factor","Stiffener Span, distance equal to spacing between primary supporting members",

                                      "Stiffener1-Element List","Stiffener1 Profile - ID Value from \"Project Stiffener Library\" sheet", "Stiffener1 Side \nWhen stiffener side is same as the attached plating normal direction, user should select \"1\" \nAnd when stiffener side is opposite to the attached plating normal direction, user should select \"-1\" ",
                                      "Stiffener1 Corrosion Addition", "Stiffener1 Material Type", "Stiffener1 - End Sniped", "Stiffener1 - End Boundary", "Stiffener1 - Partial Safety Factor",

                                      "Stiffener2-Element List","Stiffener2 Profile - ID Value from \"Project Stiffener Library\" sheet", "Stiffener2 Side \nWhen stiffener side is same as the attached plating normal direction, user should select \"1\" \nAnd when stiffener side is opposite to the attached plating normal direction, user should select \"-1\" ",
                                      "Stiffener2 Corrosion Addition", "Stiffener2 Material Type", "Stiffener2 - End Sniped", "Stiffener2 - End Boundary", "Stiffener2 - Partial Safety Factor",
                                      "EPP-Radius"
                                     };

                    for (int i = 0; i < eppColumns.Length; i++)
                    {
                        WorksheetCellComment comment = new WorksheetCellComment();
                        FormattedString text = new FormattedString(comments[i]);
                        // Indexes 23 and 31 are the two stiffener side columns, whose multi-line
                        // help text gets a 5000 by 2000 twip box instead of 4000 by 1000.
                        if (i == 23 || i == 31)
                            comment.SetBoundsInTwips(worksheet, new Rect(0.0, 0.0, 5000, 2000));
                        else
                            comment.SetBoundsInTwips(worksheet, new Rect(0.0, 0.0, 4000, 1000));
                        comment.Text = text;
                        // Comments are attached to row 2, the column title row.
                        worksheet.Rows[2].Cells[i].Comment = comment;
                    }

                }

                // A template workbook is saved back to its own path; a new workbook is written
                // through a stream into the file deleted earlier.
                if (fileAlreadyOpened)
                {
                    Workbook.Save(xlsPath);
                }
                else
                {
                    Stream xlsStream = new FileStream(xlsPath, FileMode.OpenOrCreate, FileAccess.Write);
                    Workbook.Save(xlsStream);
                    xlsStream.Flush();
                    xlsStream.Close();
                }

                string filePath = xlsPath;
                string fileExtension = Path.GetExtension(filePath);

                // The saved file is reloaded so Workbook holds what was written to disk; if the
                // file reports as encrypted, the reload is skipped and Workbook stays the
                // in-memory one.
                if (!Workbook.IsWorkbookEncrypted(filePath))
                {
                    Workbook = Workbook.Load(filePath);
                    FileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(xlsPath);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Reopens the export for the current project without regenerating it: the path is built
        /// the same way as in ExportAttribTo_EPPExcel_2021 and kept in FileName. Only the folder is
        /// created here, not the workbook, so it reads whatever that export last wrote.
        /// </summary>
        private void BindExcelData()
        {

            string logPath = TBLogFolder;

            if (!(Directory.Exists(logPath)))
            {
                Directory.CreateDirectory(logPath);
            }

            string id = Csrs.DataModelModule.ModelManager.GetProjectModel().ProjectName.Value;
            FileName = Path.Combine(logPath, "TB_" + id + "_EPP.xlsx");

            string filePath = FileName;
            string fileExtension = Path.GetExtension(filePath);

            if (!Workbook.IsWorkbookEncrypted(filePath))
            {
                Workbook = Workbook.Load(FileName);
                FileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(FileName);
            }


        }

        /// <summary>
        /// Set cell value and apply formatting
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="value"></param>

        private void SetCellValue(WorksheetCell cell, object value)
        {
            // A null value leaves the cell's current content but still applies the formatting. Any
            // exception from setting the value or the format is caught and dropped, so one failing
            // cell does not stop the caller.
            try
            {
                if (value != null)
                {
                    cell.Value = value;
                }
                cell.CellFormat.ShrinkToFit = Infragistics.Documents.Excel.ExcelDefaultableBoolean.False;
                cell.CellFormat.VerticalAlignment = Infragistics.Documents.Excel.VerticalCellAlignment.Center;
                cell.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                cell.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                cell.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                cell.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                // Only double and float values get three decimals, e.g. 1.23456 shows as 1.235;
                // strings, integers and other types keep the default format.
                if (value is double || value is float)
                {
                    cell.CellFormat.FormatString = "0.000";
                }
            }
            catch (Exception ex)
            {
            }
        }

        #endregion
    }
}
