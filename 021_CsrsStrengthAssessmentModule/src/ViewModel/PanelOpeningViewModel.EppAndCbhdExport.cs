/*
 * Writes two Excel workbooks from lists of '|'-delimited panel records: one for EPP panels and one
 * for corrugated bulkhead (CBHD) panels. Both go into the folder held in m_TBFloderName, and each
 * file is named after the project folder. Each method builds three header rows (a title band, a
 * band of merged group cells, and per-column labels). It then writes one worksheet row per record
 * starting at row index 3, mapping selected fields of the split record to consecutive columns and
 * attaching list validation to some columns, then adds a note to each label cell and saves. The
 * EPP export can instead start from a preformatted template file beside the assembly, and then it
 * only fills values.
 */
using Csrs.Common.Base;
using Csrs.DataModelEntities;
using Csrs.DataModelModule;
using Infragistics.Documents.Excel;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors.Events;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using Csrs.Common.CommonEntities.Enumeration;
using Window = System.Windows.Window;
using WorkbookExcel = Infragistics.Documents.Excel.Workbook;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        /// <summary>
        /// Each entry of EppRows must split into at least 45 '|' fields, because field indices up
        /// to 44 are read; a shorter record makes the array index throw IndexOutOfRangeException
        /// part way through. An empty list still produces a workbook with headers only.
        /// </summary>
        private void ExportAttribTo_EPPExcel(List<string> EppRows)
        {
            #region Create Excel Workbook Template
            // For a ProjectFolder value ending in "Ship01.prj", projectID becomes "Ship01" and the
            // output file becomes "<m_TBFloderName>\TB_Ship01_EPP.xlsx".
            string projectID = Path.GetFileNameWithoutExtension(ModelManager.GetProjectModel().ProjectFolder.Value);
            string excelFile = m_TBFloderName + @"\" + @"TB_" + projectID + "_EPP.xlsx";
            // Deleting first matters for both save paths. File.Copy below has no overwrite flag
            // and throws if the target exists. FileMode.OpenOrCreate at the end does not truncate,
            // so a longer old file would otherwise keep trailing bytes.
            if (File.Exists(excelFile))
                File.Delete(excelFile);
            WorkbookExcel workbook;
            Worksheet worksheet;
            string filepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Images\TEMPLATE_EPP.xlsx";
            // More than 5500 rows selects the larger template. For example, 6000 rows picks
            // TEMPLATE_EPP_17000.xlsx, while 3000 rows keeps TEMPLATE_EPP.xlsx.
            if (EppRows.Count > 5500)
                filepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + @"\Images\TEMPLATE_EPP_17000.xlsx";
            bool isExcelStyleLoaded = false;
            // The template is used only when there are more than 100 rows and the chosen file
            // exists. With 100 rows or fewer, or no template on disk, the workbook is built from
            // scratch with all formatting, validation and notes.
            if (EppRows.Count > 100 && File.Exists(filepath))
            {
                File.Copy(filepath, excelFile);
                workbook = WorkbookExcel.Load(excelFile);
                isExcelStyleLoaded = true;
                // The template must contain a sheet named "EPP"; the lookup is by name.
                worksheet = workbook.Worksheets["EPP"];
            }
            else
            {
                // Excel2007 format is set so the stream save at the end writes the .xlsx layout
                // the file name promises.
                workbook = new WorkbookExcel();
                workbook.SetCurrentFormat(WorkbookFormat.Excel2007);
                worksheet = workbook.Worksheets.Add("EPP");
            }
            Stream fileStream;
            #endregion
            #region Creating Headers in Excel file

            string[] HeaderRow1 = { "Panel Definition" };
            int row1Cnt = 0;
            // Header bands, validation rules and notes are written only for the built-from-scratch
            // workbook; with a template, rows 0–2 are left as loaded.
            if (!isExcelStyleLoaded)
            {
                for (int i = 0; i < HeaderRow1.Length; i++)
                {
                    WorksheetMergedCellsRegion wR1 = worksheet.MergedCellsRegions.Add(row1Cnt, 0, row1Cnt, 36);
                    wR1.CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.RoyalBlue);
                    SetCellValue(wR1, HeaderRow1[i]);
                    wR1.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                    wR1.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                    wR1.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                    wR1.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                }
            }
            // row1Cnt advances even when the template is loaded, so data rows start at row index 3
            // in both cases.
            row1Cnt++;
            if (!isExcelStyleLoaded)
            {
                string[] HeaderRow2 = { "", "Common Attributes",
                "Stiffener 1 Attributes", "Stiffener 2 Attributes", "EPP" };


                // Region i spans columns mergeCol2[i]+1 to mergeCol2[i+1], so the array needs one
                // more entry than HeaderRow2. This gives columns 0–3 blank, 4–19 "Common
                // Attributes", 20–27 "Stiffener 1 Attributes", 28–35 "Stiffener 2 Attributes" and
                // 36 alone "EPP".
                int[] mergeCol2 = { -1, 3, 19, 27, 35, 36 };
                for (int i = 0; i < HeaderRow2.Length; i++)
                {
                    WorksheetMergedCellsRegion wR2 = worksheet.MergedCellsRegions.Add(row1Cnt, mergeCol2[i] + 1, row1Cnt, mergeCol2[i + 1]);
                    wR2.CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightBlue);
                    SetCellValue(wR2, HeaderRow2[i]);
                    wR2.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                    wR2.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                    wR2.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                    wR2.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                }
            }
            row1Cnt++;
            // These 37 labels fill columns 0–36 and must stay aligned with the 37 note texts used
            // further down, which are indexed by the same position.
            string[] HeaderRow3 = {  "Panel Type",     "Panel ID",
            "Panel Delete",     "Elem List",     "a   ",
            "b   ",     "Dir-X",     "Dir-Y",
            "Dir-Z",     "Normal-X",    "Normal-Y",
            "Normal-Z",    "Assessment Method",    "ηall(S)",
            "ηall(S + D)",    "tnet",    "Corrosion Addition",
            "Material Type",    "Flong",    "S",
            "Elem List",    "Stiffener Profile",    "Stiffener Side",
            "Corrosion Addition",    "Material Type",    "End Sniped",
            "End boundary",    "S",    "Elem List",
            "Stiffener Profile",    "Stiffener Side",    "Corrosion Addition",
            "Material Type",    "End Sniped",    "End boundary",
            "S",    "Radius"};

            if (!isExcelStyleLoaded)
            {
                for (int i = 0; i < HeaderRow3.Length; i++)
                {
                    SetCellValue(worksheet.Rows[row1Cnt].Cells[i], HeaderRow3[i]);
                    worksheet.Rows[row1Cnt].Cells[i].CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightYellow);
                }
            }
            row1Cnt++;
            #endregion
            #region Update Cell Values
            // Record index is added to rowCnt, so record 0 lands in row 3, record 1 in row 4, and
            // so on.
            int rowCnt = row1Cnt;
            char[] splitter = { '|' };
            for (int index = 0; index < EppRows.Count; index++)
            {
                string[] eppAttributes = EppRows[index].Split(splitter);
                int cnt = 0;
                // cnt counts output columns separately from the field index i because the record
                // fields are not copied contiguously. Fields 0–19 go to columns 0–19 here.
                for (int i = 0; i <= 19; i++, cnt++)
                {
                    SetCellValue(worksheet.Rows[rowCnt + index].Cells[cnt], eppAttributes[i]);
                    if (!isExcelStyleLoaded)
                    {
                        ListDataValidationRule listRule;
                        // The column index is cast to ExcelEPP to choose a validation list. Only
                        // columns whose index equals one of the listed members get a rule; other
                        // columns get values only.
                        switch ((ExcelEPP)cnt)
                        {
                            case ExcelEPP.PanelType:
                                listRule = new ListDataValidationRule();
                                listRule.SetValues(new[] { "EPP" });
                                worksheet.Rows[rowCnt + index].Cells[cnt].DataValidationRule = listRule;
                                break;
                            case ExcelEPP.PanelGeometry:
                                listRule = new ListDataValidationRule();
                                listRule.SetValues(new[] { "DELETE", "" });
                                worksheet.Rows[rowCnt + index].Cells[cnt].DataValidationRule = listRule;
                                break;
                            case ExcelEPP.AssessmentMethod:
                                listRule = new ListDataValidationRule();
                                listRule.SetValues(new[] { "SP-A", "SP-B", "UP-A", "UP-B" });
                                worksheet.Rows[rowCnt + index].Cells[cnt].DataValidationRule = listRule;
                                break;
                            case ExcelEPP.MaterialType:
                                listRule = new ListDataValidationRule();
                                listRule.SetValues(new[] { "MILD", "HT27", "HT32",
                        "HT34", "HT36", "HT40" });
                                worksheet.Rows[rowCnt + index].Cells[cnt].DataValidationRule = listRule;
                                break;
                        }
                    }
                }
                // Fields 29–44 (16 values) go to columns 20–35. Fields 20 and 22–28 are never
                // written. When this loop ends, cnt is 36.
                for (int i = 29; i <= 44; cnt++, i++)
                {
                    SetCellValue(worksheet.Rows[rowCnt + index].Cells[cnt], eppAttributes[i]);

                    if (!isExcelStyleLoaded)
                    {
                        ListDataValidationRule listRule;
                        switch ((ExcelEPP)cnt)
                        {
                            case ExcelEPP.Stiff1MaterialType:
                            case ExcelEPP.Stiff2MaterialType:
                                listRule = new ListDataValidationRule();
                                listRule.SetValues(new[] { "MILD", "HT27", "HT32",
                            "HT34", "HT36", "HT40" });
                                worksheet.Rows[rowCnt + index].Cells[cnt].DataValidationRule = listRule;
                                break;
                            case ExcelEPP.Stiff1Endboundary:
                            case ExcelEPP.Stiff2Endboundary:
                                listRule = new ListDataValidationRule();
                                listRule.SetValues(new[] { "Both Ends Fixed", "Both ends simply supported", "One end fixed and one end simply supported" });
                                worksheet.Rows[rowCnt + index].Cells[cnt].DataValidationRule = listRule;
                                break;
                            case ExcelEPP.Stiff1EndSniped:
                            case ExcelEPP.Stiff2EndSniped:
                                listRule = new ListDataValidationRule();
                                // The project's rule version is read again for every such cell.
                                // July_2018 or later offers three snipe choices; earlier versions
                                // offer only the first two.
                                if (ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2018)
                                    listRule.SetValues(new[] { "Continuous", "Sniped at both ends", "Sniped at one end" });
                                else if (ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2018)
                                    listRule.SetValues(new[] { "Continuous", "Sniped at both ends" });
                                worksheet.Rows[rowCnt + index].Cells[cnt].DataValidationRule = listRule;
                                break;
                            case ExcelEPP.Stiff1StiffenerSide:
                            case ExcelEPP.Stiff2StiffenerSide:
                                listRule = new ListDataValidationRule();
                                listRule.SetValues(new[] { "1", "-1" });
                                worksheet.Rows[rowCnt + index].Cells[cnt].DataValidationRule = listRule;
                                break;
                        }
                    }
                }

                // Field 21 is placed last, in column 36 ("Radius"), so the record's field order
                // differs from the sheet's column order for this value.
                SetCellValue(worksheet.Rows[rowCnt + index].Cells[cnt], eppAttributes[21]);

            }
            #endregion
            #region Adding cell comments
            if (!isExcelStyleLoaded)
            {
                string[] strCommentBody = {
                "Panel Type: EPP",
                "Panel ID: ID of the Panel",
                "Panel Delete: Allowed commands are DELETE.\n      DELETE - Will delete panel\n",
                "Panel Element List",
                "Panel Length",
                "Panel Breadth",
                "Panel Direction Unit Vector in X Direction",
                "Panel Direction Unit Vector in Y Direction",
                "Panel Direction Unit Vector in Z Direction",
                "Panel Normal Unit Vector in X Direction",
                "Panel Normal Unit Vector in Y Direction",
                "Panel Normal Unit Vector in Z Direction",
                "Buckling Assessment Method: It can be SP-A, SP-B, UP-A and UP-B",
                "Allowable Buckling Utilization Factor(S)",
                "Allowable Buckling Utilization Factor(S+D)",
                "Average Plate Thickness",
                "Corrosion Addition",
                "Material Type: It can be MILD, HT27, HT32, HT34, HT36, HT40",
                "Correction Factor(Flong)",
                "Partial Safety Factor",
                "Stiffener1-Element List",
                "Stiffener1 Profile - ID Value from \"Project Stiffener Library\" sheet",
                "Stiffener1 Side \nWhen stiffener side is same as the attached plating normal direction, user should select \"1\" \nAnd when stiffener side is opposite to the attached plating normal direction, user should select \"-1\" ",
                "Stiffener1 Corrosion Addition",
                "Stiffener1 Material Type",
                "Stiffener1 - End Sniped",
                "Stiffener1 - End Boundary",
                "Stiffener1 - Partial Safety Factor",
                "Stiffener2-Element List",
                "Stiffener2 Profile - ID Value from \"Project Stiffener Library\" sheet",
                "Stiffener2 Side \nWhen stiffener side is same as the attached plating normal direction, user should select \"1\" \nAnd when stiffener side is opposite to the attached plating normal direction, user should select \"-1\" ",
                "Stiffener2 Corrosion Addition",
                "Stiffener2 Material Type",
                "Stiffener2 - End Sniped",
                "Stiffener2 - End Boundary",
                "Stiffener2 - Partial Safety Factor",
                "EPP-Radius"};

                // One note is attached per label column. strCommentBody[i] must describe column i,
                // and both arrays hold 37 entries.
                for (int i = 0; i < HeaderRow3.Length; i++)
                {
                    WorksheetCellComment comment = new WorksheetCellComment();
                    FormattedString fs = new FormattedString(strCommentBody[i]);
                    // Indices 22 and 30 are the two "Stiffener Side" notes, whose text spans
                    // several lines. They get a 5000×2000 twip box instead of the default
                    // 4000×1000.
                    if (i == 22 || i == 30)
                        comment.SetBoundsInTwips(worksheet, new System.Windows.Rect(0, 0, 5000, 2000));
                    else
                        comment.SetBoundsInTwips(worksheet, new System.Windows.Rect(0, 0, 4000, 1000));
                    comment.Text = fs;

                    // Row 2 is the label row written above; the value equals row1Cnt − 1 at this
                    // point.
                    worksheet.Rows[2].Cells[i].Comment = comment;
                }
            }
            #endregion
            // The template workbook was loaded from a copy already at excelFile, so saving by path
            // rewrites that copy. The new workbook is written through a stream, which creates the
            // file because it was deleted at the start.
            if (isExcelStyleLoaded)
                workbook.Save(excelFile);
            else
            {
                fileStream = new FileStream(excelFile, FileMode.OpenOrCreate, FileAccess.Write);
                workbook.Save(fileStream);
                fileStream.Flush();
                fileStream.Close();
            }
        }

        /// <summary>
        /// Always builds the workbook from scratch, with 24 columns. Each entry of CBHDRows must
        /// split into at least 25 '|' fields, since index 24 is read; fewer fields throw
        /// IndexOutOfRangeException.
        /// </summary>
        private void ExportAttribTo_CBHDExcel_2021(List<string> CBHDRows)
        {
            #region Create Excel Workbook Template
            string projectID = Path.GetFileNameWithoutExtension(ModelManager.GetProjectModel().ProjectFolder.Value);
            string excelFile = m_TBFloderName + @"\" + @"TB_" + projectID + "_CBHD.xlsx";
            if (File.Exists(excelFile))
                File.Delete(excelFile);
            // There is no template branch here, so headers, validation and notes are always
            // written.
            WorkbookExcel workbook = new WorkbookExcel();
            workbook.SetCurrentFormat(WorkbookFormat.Excel2007);
            Worksheet worksheet = workbook.Worksheets.Add("CBHD");
            Stream fileStream;
            #endregion
            #region Creating Headers in Excel file

            string[] HeaderRow1 = { "Panel Definition" };
            int row1Cnt = 0;
            for (int i = 0; i < HeaderRow1.Length; i++)
            {
                // The title band merges columns 0–23, one per label column below.
                WorksheetMergedCellsRegion wR1 = worksheet.MergedCellsRegions.Add(row1Cnt, 0, row1Cnt, 23);
                wR1.CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.RoyalBlue);
                SetCellValue(wR1, HeaderRow1[i]);
                wR1.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                wR1.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                wR1.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                wR1.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }
            row1Cnt++;
            string[] HeaderRow2 = { "", "Common Attributes",
                "Corrugated BHD" };

            // Same boundary scheme as the EPP sheet: columns 0–3 blank, 4–20 "Common Attributes"
            // and 21–23 "Corrugated BHD".
            int[] mergeCol2 = new int[] { -1, 3, 20, 23 };
            for (int i = 0; i < HeaderRow2.Length; i++)
            {
                WorksheetMergedCellsRegion wR2 = worksheet.MergedCellsRegions.Add(row1Cnt, mergeCol2[i] + 1, row1Cnt, mergeCol2[i + 1]);
                wR2.CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightBlue);
                SetCellValue(wR2, HeaderRow2[i]);
                wR2.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                wR2.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                wR2.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                wR2.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }
            row1Cnt++;
            // These 24 labels cover columns 0–23 and align by position with the 24 note texts
            // further down.
            string[] HeaderRow3 = {  "Panel Type",      "Panel ID",
            "Panel Delete",     "Elem List",     "a   ",
            "b   ",     "Dir-X",     "Dir-Y",
            "Dir-Z",     "Normal-X",    "Normal-Y",
            "Normal-Z",    "Assessment Method",    "ηall(S)",
            "ηall(S + D)",    "tnet",    "Corrosion Addition",
            "Material Type",    "Flong",    "S",
            "ltor",    "Web or Flange",    "fend_top",
            "fend_btm"};

            for (int i = 0; i < HeaderRow3.Length; i++)
            {
                SetCellValue(worksheet.Rows[row1Cnt].Cells[i], HeaderRow3[i]);
                worksheet.Rows[row1Cnt].Cells[i].CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightYellow);
            }

            row1Cnt++;
            #endregion
            #region Update Cell Values
            int rowCnt = row1Cnt;
            char[] splitter = { '|' };


            for (int index = 0; index < CBHDRows.Count; index++)
            {
                string[] cbhdAttributes = CBHDRows[index].Split(splitter);
                int cnt = 0;
                // Fields 0–20 go straight to columns 0–20. The column index, cast to
                // ExcelCBHD_2021, selects any list validation for that cell.
                for (int i = 0; i <= 20; i++, cnt++)
                {
                    SetCellValue(worksheet.Rows[rowCnt + index].Cells[cnt], cbhdAttributes[i]);
                    ListDataValidationRule listRule;
                    switch ((ExcelCBHD_2021)cnt)
                    {
                        case ExcelCBHD_2021.PanelType:
                            listRule = new ListDataValidationRule();
                            listRule.SetValues(new[] { "Corrugated BHD" });
                            worksheet.Rows[rowCnt + index].Cells[cnt].DataValidationRule = listRule;
                            break;
                        case ExcelCBHD_2021.PanelGeometry:
                            listRule = new ListDataValidationRule();
                            listRule.SetValues(new[] { "DELETE", "" });
                            worksheet.Rows[rowCnt + index].Cells[cnt].DataValidationRule = listRule;
                            break;
                        case ExcelCBHD_2021.AssessmentMethod:
                            listRule = new ListDataValidationRule();
                            listRule.SetValues(new[] { "CBHD" });
                            worksheet.Rows[rowCnt + index].Cells[cnt].DataValidationRule = listRule;
                            break;
                        case ExcelCBHD_2021.MaterialType:
                            listRule = new ListDataValidationRule();
                            listRule.SetValues(new[] { "MILD", "HT27", "HT32",
                        "HT34", "HT36", "HT40"});
                            worksheet.Rows[rowCnt + index].Cells[cnt].DataValidationRule = listRule;
                            break;
                    }
                }

                // After the loop cnt is 21, and field 21 is skipped. Fields 22, 23 and 24 go to
                // columns 21, 22 and 23. Each rule is assigned before the value, and the
                // post-increment inside Cells[cnt++] indexes the same cell before moving on. This
                // keeps the rule and the value on one column.
                ListDataValidationRule listRule1 = new ListDataValidationRule();
                listRule1.SetValues(new[] { "Web", "Flange" });
                worksheet.Rows[rowCnt + index].Cells[cnt].DataValidationRule = listRule1;
                SetCellValue(worksheet.Rows[rowCnt + index].Cells[cnt++], cbhdAttributes[22]);

                listRule1 = new ListDataValidationRule();
                // The same two-choice list is built again for each of the last two columns of
                // every row.
                listRule1.SetValues(new[] { "Fix", "Pin" });
                worksheet.Rows[rowCnt + index].Cells[cnt].DataValidationRule = listRule1;
                SetCellValue(worksheet.Rows[rowCnt + index].Cells[cnt++], cbhdAttributes[23]);

                listRule1 = new ListDataValidationRule();
                listRule1.SetValues(new[] { "Fix", "Pin" });
                worksheet.Rows[rowCnt + index].Cells[cnt].DataValidationRule = listRule1;
                SetCellValue(worksheet.Rows[rowCnt + index].Cells[cnt++], cbhdAttributes[24]);

            }
            #endregion
            #region Adding cell comments
            // Entry order must match HeaderRow3: entry i becomes the note on label column i.
            string[] strCommentBody = {
                "Panel Type: Corrugated BHD",
                "Panel ID: ID of the Panel",
                "Panel Delete: Allowed commands are DELETE.\n      DELETE - Will delete panel\n",
                "Panel Element List",
                "Panel Length",
                "Panel Breadth",
                "Panel Direction Unit Vector in X Direction",
                "Panel Direction Unit Vector in Y Direction",
                "Panel Direction Unit Vector in Z Direction",
                "Panel Normal Unit Vector in X Direction",
                "Panel Normal Unit Vector in Y Direction",
                "Panel Normal Unit Vector in Z Direction",
                "Buckling Assessment Method: It can be SP-A, SP-B, UP-A and UP-B",
                "Allowable Buckling Utilization Factor(S)",
                "Allowable Buckling Utilization Factor(S+D)",
                "Average Plate Thickness",
                "Corrosion Addition",
                "Material Type: It can be MILD, HT27, HT32, HT34, HT36, HT40",
                "Correction Factor(Flong)",
                "Partial Safety Factor",
                "Stiffener Span, distance equal to spacing between primary supporting members",
                "CBHD-Web Or Flange",
                "CBHD-Fend Top",
                "CBHD-Fend Bottom",};

            // All 24 notes here use one box size, 4000×1000 twips.
            for (int i = 0; i < HeaderRow3.Length; i++)
            {
                WorksheetCellComment comment = new WorksheetCellComment();
                FormattedString fs = new FormattedString(strCommentBody[i]);
                comment.SetBoundsInTwips(worksheet, new System.Windows.Rect(0, 0, 4000, 1000));
                comment.Text = fs;

                // Notes go on row 2, the label row, as in the EPP export.
                worksheet.Rows[2].Cells[i].Comment = comment;
            }

            #endregion
            // The file was deleted at the start, so OpenOrCreate creates a new file and no stale
            // bytes remain past the saved content.
            fileStream = new FileStream(excelFile, FileMode.OpenOrCreate, FileAccess.Write);
            workbook.Save(fileStream);
            fileStream.Flush();
            fileStream.Close();
        }
    }
}
