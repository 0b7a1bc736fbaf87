/*
 * Writes two single-sheet .xlsx workbooks for the current vessel: one for panels of type "Vert.
 * Stiff. Sideshell" (sheet VSS) and one for "Side Frame" panels (sheet SF). Each method takes
 * pipe-delimited rows and lays out three heading rows: a banner, column-group captions and column
 * headers. It then writes one sheet row per input string, adds list validations on the choice
 * columns and attaches an explanatory comment to every header cell. Finally it saves over any
 * earlier file of the same name. The two methods share only m_TBFloderName and the value from
 * DMCommonFunctions.GetCurrVesselLruNo, so they can run in either order. Each method's fixed
 * field-to-column mapping must stay in step with its header array, its group ranges and the
 * ExcelVSS or ExcelSF_2021 enumeration.
 */
using Csrs.Common.Base;
using Csrs.DataModelEntities;
using Holders;
using Infragistics.Documents.Excel;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        #region ExportAttribTo_VSSExcel
        /// <summary>
        /// Takes one pipe-delimited string per panel and writes them from sheet row 3 onward into a
        /// 37-column sheet (columns 0–36). Each string needs at least 45 fields, because indices up
        /// to 44 are read. A shorter string throws IndexOutOfRangeException partway through, before
        /// the save, and leaves no file, since the old one has already been deleted. An empty list
        /// still produces a file with just the three heading rows.
        /// </summary>
        private void ExportAttribTo_VSSExcel(List<string> VSSRows)
        {
            // Trimmed so that surrounding spaces in the returned value do not end up in the file
            // name.
            string strlruno = DMCommonFunctions.GetCurrVesselLruNo().Trim();
            // Example: folder F and value 1234 give F\TB_1234_VSS.xlsx. The folder is joined with
            // a literal backslash, so a folder that already ends in one gives a doubled separator.
            string strFilename = m_TBFloderName + "\\TB_" + strlruno + "_VSS.xlsx";
            // The old file is removed first because the save below opens with
            // FileMode.OpenOrCreate, which does not truncate. Without the delete, a shorter new
            // workbook would leave trailing bytes of the old one in the .xlsx.
            if (File.Exists(strFilename))
            {
                File.Delete(strFilename);
            }

            // Excel2007 format is set so that Save writes the Open XML layout that matches the
            // .xlsx extension.
            Workbook book = new Workbook();
            book.SetCurrentFormat(WorkbookFormat.Excel2007);
            Worksheet sheet1 = book.Worksheets.Add("VSS");
            Stream stream;
            // GlobalTopRow tracks the next heading row: 0 for the banner, 1 for the column groups
            // and 2 for the column headers. Data rows then start at 3.
            int GlobalTopRow = 0;
            
            // A one-element array, so the loop below draws a single royal-blue banner.
            string[] GlobalData = new string[] { "Panel Definition" };

            for (int i = 0; i < GlobalData.Length; i++)
            {
                // Arguments are first row, first column, last row, last column: a single-row
                // region over columns 0–36, the full width of the header row.
                WorksheetMergedCellsRegion mergedRegion =
                                      sheet1.MergedCellsRegions.Add(GlobalTopRow, 0, GlobalTopRow, 36);
                mergedRegion.CellFormat.Fill =
                   CellFill.CreateSolidFill(System.Drawing.Color.RoyalBlue);
                mergedRegion.SetValue(GlobalData[i]);
                mergedRegion.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                mergedRegion.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                mergedRegion.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                mergedRegion.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }

            GlobalTopRow++;

            // Column-group captions: caption j covers columns TopRowLengths[j]+1 through
            // TopRowLengths[j+1].
            string[] TopRowData = new string[] { "", "Common Attributes", "Stiffener 1 Attributes", "Stiffener 2 Attributes", "VSS" };
            // These boundaries give ranges 0–3 (blank), 4–19 Common Attributes, 20–27 Stiffener 1,
            // 28–35 Stiffener 2 and 36–36 VSS. The array has one more entry than TopRowData
            // because each range reads both j and j+1, and the leading -1 makes the first range
            // start at column 0.
            int[] TopRowLengths = new int[] { -1, 3, 19, 27, 35, 36 };

            for (int j = 0; j < TopRowData.Length; j++)
            {
                // Formatting is set on the merged region, so each group gets its own fill and
                // black border as one block.
                WorksheetMergedCellsRegion mergedRegion1 =
                                     sheet1.MergedCellsRegions.Add(0 + GlobalTopRow, TopRowLengths[j] + 1, 0 + GlobalTopRow, TopRowLengths[j + 1]);
                mergedRegion1.CellFormat.Fill =
                   CellFill.CreateSolidFill(System.Drawing.Color.LightBlue);
                mergedRegion1.SetValue(TopRowData[j]);
                mergedRegion1.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                mergedRegion1.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                mergedRegion1.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                mergedRegion1.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }

            GlobalTopRow++;


            // 37 headers, one per column 0–36. Index i here must describe column i, in step with
            // the msg texts further down and with the data columns written per row.
            string[] HeaderData = new string[] { "Panel Type", "Panel ID", "Panel Delete", "Elem List", "a   ", "b   ", "Dir-X", "Dir-Y", "Dir-Z",
               "Normal-X", "Normal-Y", "Normal-Z", "Assessment Method", "ηall(S)", "ηall(S + D)", "tnet", "Corrosion Addition",
               "Material Type", "Flong", "S", "Elem List", "Stiffener Profile", "Stiffener Side", "Corrosion Addition",
               "Material Type", "End Sniped", "End boundary", "S",

               "Elem List", "Stiffener Profile", "Stiffener Side", "Corrosion Addition",
               "Material Type", "End Sniped", "End boundary", "S",
               "ftran" };

            // Header cells are not merged: cell j of row 2 receives HeaderData[j] and a
            // light-yellow fill.
            for (int j = 0; j < HeaderData.Length; j++)
            {
                ((IWorksheetCell)sheet1.Rows[(GlobalTopRow + 0)].Cells[j]).SetValue(HeaderData[j]);
                sheet1.Rows[(GlobalTopRow + 0)].Cells[j].CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightYellow);
            }

            GlobalTopRow++;

            // TopRow1 fixes the first data row at 3, so input row i goes to sheet row 3 + i.
            int TopRow1 = GlobalTopRow;
            char[] delimiterChar = { '|' };

            // Each input string fills one sheet row. Fields 0–19 go to columns 0–19, fields 29–44
            // to columns 20–35, and field 25 goes to the last column, 36, after the second loop.
            // Fields 20–24 and 26–28 are not written to this sheet.
            for (int i = 0; i < VSSRows.Count; i++)
            {
                // Split without options keeps empty fields, so consecutive pipes still hold a
                // position and the field indices stay aligned.
                string[] DataRow = VSSRows[i].Split(delimiterChar);

                // j is the destination column and keeps counting across both loops, while xcnt is
                // the source field index. After both loops j is 36.
                int j = 0;

                for (int xcnt = 0; xcnt <= 19; xcnt++, j++)
                {             
                    ((IWorksheetCell)sheet1.Rows[(TopRow1 + i)].Cells[j]).SetValue(DataRow[xcnt]);

                    // A fresh rule is built for each cell but attached only when the column
                    // matches a case below, so the other columns accept free input.
                    ListDataValidationRule validation = new ListDataValidationRule();
                    // The column index j is cast to ExcelVSS, so these cases fire only where the
                    // enumeration values equal the column positions laid out in HeaderData.
                    switch ((ExcelVSS)j)
                    {
                        case ExcelVSS.PanelType:
                            validation.SetValues("Vert. Stiff. Sideshell");
                            sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation;
                            break;
                        case ExcelVSS.PanelGeometry:
                            validation.SetValues("DELETE", "");
                            sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation;
                            break;
                        case ExcelVSS.AssessmentMethod:
                            validation.SetValues("VSHL");
                            sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation;
                            break;
                        case ExcelVSS.MaterialType:
                            validation.SetValues("MILD", "HT27", "HT32", "HT34", "HT36", "HT40");
                            sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation;
                            break;
                    }
                }

                // Fields 29–44 fill columns 20–35, the two stiffener groups. The switch again keys
                // on the column index j, not on the field index xcnt.
                for (int xcnt = 29; xcnt <= 44; xcnt++, j++)
                {
                    ((IWorksheetCell)sheet1.Rows[(TopRow1 + i)].Cells[j]).SetValue(DataRow[xcnt]);

                    ListDataValidationRule validation = new ListDataValidationRule();
                    switch ((ExcelVSS)j)
                    {
                        case ExcelVSS.Stiff1MaterialType:
                        case ExcelVSS.Stiff2MaterialType:
                            validation.SetValues("MILD", "HT27", "HT32", "HT34", "HT36", "HT40");
                            sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation;
                            break;
                        case ExcelVSS.Stiff1Endboundary:
                        case ExcelVSS.Stiff2Endboundary:
                            validation.SetValues("Both Ends Fixed", "Both ends simply supported", "One end fixed and one end simply supported");
                            sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation;
                            break;
                        case ExcelVSS.Stiff1EndSniped:
                        case ExcelVSS.Stiff2EndSniped:
                            // The End Sniped list depends on an integer read through the holder
                            // calls from the project path. At 5 or more, "Sniped at one end" is
                            // offered as well; below 5, only "Continuous" and "Sniped at both
                            // ends" are offered. The value is fetched again in the else branch
                            // rather than reused.
                            if ((int)InstanceHolder0132.GetValue(InstanceHolder0053.GetValue(SingletonHolder123.GetProjectPath())) >= 5)
                            {
                                validation.SetValues("Continuous", "Sniped at both ends", "Sniped at one end");
                            }
                            else if ((int)InstanceHolder0132.GetValue(InstanceHolder0053.GetValue(SingletonHolder123.GetProjectPath())) < 5)
                            {
                                validation.SetValues("Continuous", "Sniped at both ends");
                            }
                            // Assigned after the if/else, so both list variants share one
                            // assignment.
                            sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation;
                            break;
                        case ExcelVSS.Stiff1StiffenerSide:
                        case ExcelVSS.Stiff2StiffenerSide:
                            // Stiffener side is limited to the text values 1 and -1, the two
                            // directions explained in that column's header comment.
                            validation.SetValues("1", "-1");
                            sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation;
                            break;
                    }
                }

                ((IWorksheetCell)sheet1.Rows[(TopRow1 + i)].Cells[j]).SetValue(DataRow[25]);
            }

            // One explanatory text per header, indexed like HeaderData. It needs at least
            // HeaderData.Length entries, or the comment loop below throws.
            string[] msg = new string[] { "Panel Type: Vert. Stiff. Sideshell",
                "Panel ID: ID of the Panel",
                "Panel Delete: Allowed commands are DELETE.\n" + 
                "      DELETE - Will delete panel\n",
                "Panel Element List",
                "Panel Length", "Panel Breadth",
                "Panel Direction Unit Vector in X Direction",
                "Panel Direction Unit Vector in Y Direction",
                "Panel Direction Unit Vector in Z Direction",
                "Panel Normal Unit Vector in X Direction",
                "Panel Normal Unit Vector in Y Direction",
                "Panel Normal Unit Vector in Z Direction",
                "Buckling Assessment Method: It can be SP-A, SP-B, UP-A and UP-B",
                "Allowable Buckling Utilization Factor(S)", "Allowable Buckling Utilization Factor(S+D)",
                "Average Plate Thickness", "Corrosion Addition", "Material Type: It can be MILD, HT27, HT32, HT34, HT36, HT40",
                "Correction Factor(Flong)", "Partial Safety Factor",
                "Stiffener1-Element List",
                "Stiffener1 Profile - ID Value from \"Project Stiffener\" sheet",
                "Stiffener1 Side \n" +
                "When stiffener side is same as the attached plating normal direction, user should select \"1\" \n" +
                "And When stiffener side is opposite to the attached plating normal direction, user should select \"-1\" ",
                "Stiffener1 Corrosion Addition", "Stiffener1 Material Type", "Stiffener1 - End Sniped", 
                "Stiffener1 - End Boundary", "Stiffener1 - Partial Safety Factor",
                "Stiffener2-Element List",
                "Stiffener2 Profile - ID Value from \"Project Stiffener Library \" sheet",
                "Stiffener2 Side \n" +
                "When stiffener side is same as the attached plating normal direction, user should select \"1\" \n" +
                "And When stiffener side is opposite to the attached plating normal direction, user should select \"-1\" ",
                "Stiffener2 Corrosion Addition",
                "Stiffener2 Material Type", "Stiffener2 - End Sniped", "Stiffener2 - End Boundary",
                "Stiffener2 - Partial Safety Factor", "VSS-Ftran"};

            ///// WorksheetCellComment
            for (int i = 0; i < HeaderData.Length; i++)
            {
                // Each header cell gets its own comment object holding msg[i].
                WorksheetCellComment comment = new WorksheetCellComment();
                FormattedString formattedString = new FormattedString(msg[i]);
                comment.Text = formattedString;
                // Indices 22 and 30 are the two Stiffener Side columns, whose three-line texts get
                // a larger box of 5000 by 2000 twips. All other columns use 4000 by 1000 twips.
                if (i == 22 || i == 30)
                {
                    comment.SetBoundsInTwips(sheet1, new Rect(0, 0, 5000, 2000));
                }
                else
                {
                    comment.SetBoundsInTwips(sheet1, new Rect(0, 0, 4000, 1000));
                }
                // Row 2 is hard-coded. It equals the header row only while exactly two heading
                // rows precede it, so adding another heading row would put the comments on the
                // wrong row.
                sheet1.Rows[2].Cells[i].Comment = comment;
            }

            // The stream is opened only after the whole workbook is built, so an exception during
            // layout writes no new file.
            stream = new FileStream(@strFilename, FileMode.OpenOrCreate,
           FileAccess.Write);

            /////Save the workbook to the stream as .xlsx
            book.Save(@stream, null);
            // Flush and then Close push the written bytes to the file and release the handle, so
            // the workbook can be reopened.
            stream.Flush();
            stream.Close();
        }
        #endregion ExportAttribTo_VSSExcel

        #region ExportAttribTo_SFExcel_2021
        /// <summary>
        /// Follows the same steps as the VSS export, but for Side Frame panels with 40 columns
        /// (0–39). An extra ltor column at 20 shifts both stiffener groups one place right, and
        /// three side-frame columns follow them. Each input string still needs at least 45
        /// pipe-delimited fields.
        /// </summary>
        private void ExportAttribTo_SFExcel_2021(List<string> SFRows)
        {
            string strlruno = DMCommonFunctions.GetCurrVesselLruNo().Trim();
            // Produces TB_<value>_SF.xlsx in the same folder, next to the VSS file, which has a
            // different suffix.
            string strFilename = m_TBFloderName + "\\TB_" + strlruno + "_SF.xlsx";
            // Deleted for the same OpenOrCreate reason as in the VSS export.
            if (File.Exists(strFilename))
            {
                File.Delete(strFilename);
            }

            Workbook book = new Workbook();
            book.SetCurrentFormat(WorkbookFormat.Excel2007);
            Worksheet sheet1 = book.Worksheets.Add("SF");
            Stream stream;
            int GlobalTopRow = 0;
            
            string[] GlobalData = new string[] { "Panel Definition" };

            for (int i = 0; i < GlobalData.Length; i++)
            {
                WorksheetMergedCellsRegion mergedRegion =
                                      sheet1.MergedCellsRegions.Add(GlobalTopRow, 0, GlobalTopRow, 38);
                mergedRegion.CellFormat.Fill =
                   CellFill.CreateSolidFill(System.Drawing.Color.RoyalBlue);
                mergedRegion.SetValue(GlobalData[i]);
                mergedRegion.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                mergedRegion.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                mergedRegion.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                mergedRegion.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }

            GlobalTopRow++;

            string[] TopRowData = new string[] { "", "Common Attributes", "Stiffener 1 Attributes", "Stiffener 2 Attributes", "Side Frame" };
            // Ranges here are 0–3, 4–19 Common Attributes, 20–28 Stiffener 1, 29–36 Stiffener 2
            // and 37–39 Side Frame. Stiffener 1 spans nine columns because ltor at column 20 falls
            // inside it.
            int[] TopRowLengths = new int[] { -1, 3, 19, 28, 36, 39 };

            for (int j = 0; j < TopRowData.Length; j++)
            {
                WorksheetMergedCellsRegion mergedRegion1 =
                                     sheet1.MergedCellsRegions.Add(0 + GlobalTopRow, TopRowLengths[j] + 1, 0 + GlobalTopRow, TopRowLengths[j + 1]);
                mergedRegion1.CellFormat.Fill =
                   CellFill.CreateSolidFill(System.Drawing.Color.LightBlue);
                mergedRegion1.SetValue(TopRowData[j]);
                mergedRegion1.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                mergedRegion1.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                mergedRegion1.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                mergedRegion1.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }

            GlobalTopRow++;

            // 40 headers: columns 0–19 match the VSS sheet and ltor is 20. The two stiffener
            // groups occupy 21–28 and 29–36, and 37–39 hold the side-frame profile, end boundary
            // and end sniped.
            string[] HeaderData = new string[] { "Panel Type", "Panel ID", "Panel Delete", "Elem List", "a   ", "b   ", "Dir-X", "Dir-Y", "Dir-Z",
               "Normal-X", "Normal-Y", "Normal-Z", "Assessment Method", "ηall(S)", "ηall(S + D)", "tnet", "Corrosion Addition",
               "Material Type", "Flong", "S", "ltor", "Elem List", "Stiffener Profile", "Stiffener Side", "Corrosion Addition",
               "Material Type", "End Sniped", "End boundary", "S",

               "Elem List", "Stiffener Profile", "Stiffener Side", "Corrosion Addition",
               "Material Type", "End Sniped", "End boundary", "S",
               "Stiffener Profile", "End Boundary", "End Sniped" };

            for (int j = 0; j < HeaderData.Length; j++)
            {
                ((IWorksheetCell)sheet1.Rows[(GlobalTopRow + 0)].Cells[j]).SetValue(HeaderData[j]);
                sheet1.Rows[(GlobalTopRow + 0)].Cells[j].CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightYellow);
            }

            GlobalTopRow++;

            // Data rows start at sheet row 3 here too.
            int TopRow1 = GlobalTopRow;
            char[] delimiterChar = { '|' };

            // Mapping per row: fields 0–20 go to columns 0–20 and fields 29–44 to columns 21–36.
            // Fields 26, 27 and 28 then go to columns 37, 38 and 39.
            for (int i = 0; i < SFRows.Count; i++)
            {
                string[] DataRow = SFRows[i].Split(delimiterChar);

                int j = 0;

                // Field and column indices run together here (both 0–20), so casting xcnt to
                // ExcelSF_2021 selects the same column as j would.
                for (int xcnt = 0; xcnt <= 20; xcnt++, j++)
                {
                    ListDataValidationRule validation = new ListDataValidationRule();
                    ((IWorksheetCell)sheet1.Rows[(TopRow1 + i)].Cells[j]).SetValue(DataRow[xcnt]);
                    switch ((ExcelSF_2021)xcnt)
                    {
                        case ExcelSF_2021.PanelType:
                            validation.SetValues("Side Frame");
                            sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation;
                            break;
                        case ExcelSF_2021.PanelGeometry:
                            validation.SetValues("DELETE", "");
                            sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation;
                            break;
                        case ExcelSF_2021.AssessmentMethod:
                            validation.SetValues("SIDE FRAME");
                            sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation;
                            break;
                        case ExcelSF_2021.MaterialType:
                            validation.SetValues("MILD", "HT27", "HT32", "HT34", "HT36", "HT40");
                            sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation;
                            break;
                    }
                }

                // In this loop j runs 21–36 while xcnt runs 29–44, so the switch must key on j to
                // match the enumeration to the sheet column.
                for (int xcnt = 29; xcnt <= 44; xcnt++, j++)
                {
                    ListDataValidationRule validation = new ListDataValidationRule();
                    ((IWorksheetCell)sheet1.Rows[(TopRow1 + i)].Cells[j]).SetValue(DataRow[xcnt]);
                    switch ((ExcelSF_2021)j)
                    {
                        case ExcelSF_2021.Stiff1MaterialType:
                        case ExcelSF_2021.Stiff2MaterialType:
                            validation.SetValues("MILD", "HT27", "HT32", "HT34", "HT36", "HT40");
                            sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation;
                            break;
                        case ExcelSF_2021.Stiff1Endboundary:
                        case ExcelSF_2021.Stiff2Endboundary:
                            validation.SetValues("Both Ends Fixed", "Both ends simply supported", "One end fixed and one end simply supported");
                            sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation;
                            break;
                        case ExcelSF_2021.Stiff1EndSniped:
                        case ExcelSF_2021.Stiff2EndSniped:
                            // Uses the same integer and the same threshold of 5 as the VSS export:
                            // at 5 or more, "Sniped at one end" is offered as well.
                            if ((int)InstanceHolder0132.GetValue(InstanceHolder0053.GetValue(SingletonHolder123.GetProjectPath())) >= 5)
                            {
                                validation.SetValues("Continuous", "Sniped at both ends", "Sniped at one end");
                            }
                            else if ((int)InstanceHolder0132.GetValue(InstanceHolder0053.GetValue(SingletonHolder123.GetProjectPath())) < 5)
                            {
                                validation.SetValues("Continuous", "Sniped at both ends");
                            }
                           
                            sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation;
                            break;
                        case ExcelSF_2021.Stiff1StiffenerSide:
                        case ExcelSF_2021.Stiff2StiffenerSide:
                            validation.SetValues("1", "-1");
                            sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation;
                            break;
                       
                    }
                }

                ((IWorksheetCell)sheet1.Rows[(TopRow1 + i)].Cells[j++]).SetValue(DataRow[26]);
                ((IWorksheetCell)sheet1.Rows[(TopRow1 + i)].Cells[j]).SetValue(DataRow[27]);

                // The post-increment above wrote field 26 to column 37 and left j at 38, so this
                // end-boundary list lands on column 38 together with field 27.
                ListDataValidationRule validation1 = new ListDataValidationRule();
                validation1.SetValues("Both Ends Fixed", "Both ends simply supported", "One end fixed and one end simply supported");
                sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation1;
                // Moves to column 39, which takes field 28, the side-frame end sniped value.
                j++;
                ((IWorksheetCell)sheet1.Rows[(TopRow1 + i)].Cells[j]).SetValue(DataRow[28]);

                // A separate rule is created for column 39, so its list stays distinct from the
                // end-boundary list set on column 38.
                validation1 = new ListDataValidationRule();

                // The same threshold of 5 as for the stiffener End Sniped columns decides whether
                // "Sniped at one end" is offered.
                if ((int)InstanceHolder0132.GetValue(InstanceHolder0053.GetValue(SingletonHolder123.GetProjectPath())) >= 5)
                {
                    validation1.SetValues("Continuous", "Sniped at both ends", "Sniped at one end");
                }
                else if ((int)InstanceHolder0132.GetValue(InstanceHolder0053.GetValue(SingletonHolder123.GetProjectPath())) < 5)
                {
                    validation1.SetValues("Continuous", "Sniped at both ends");
                }
                sheet1.Rows[(TopRow1 + i)].Cells[j].DataValidationRule = validation1;
                // Leaves j at 40, one past the last column. It is reset to 0 at the start of the
                // next row.
                j++;
            }

            // Indexed like HeaderData, with 40 entries: entry 20 explains ltor, and entries 37–39
            // describe the side-frame columns.
            string[] msg = new string[] { "Panel Type: Side Frame",
                "Panel ID: ID of the Panel",
                "Panel Delete: Allowed commands are DELETE.\n" +
                "      DELETE - Will delete panel\n",
                "Panel Element List",
                "Panel Length", "Panel Breadth", "Panel Direction Unit Vector in X Direction",
                "Panel Direction Unit Vector in Y Direction",
                "Panel Direction Unit Vector in Z Direction",
                "Panel Normal Unit Vector in X Direction",
                "Panel Normal Unit Vector in Y Direction",
                "Panel Normal Unit Vector in Z Direction",
                "Buckling Assessment Method: It can be SP-A, SP-B, UP-A and UP-B",
                "Allowable Buckling Utilization Factor(S)", "Allowable Buckling Utilization Factor(S+D)",
                "Average Plate Thickness", "Corrosion Addition", "Material Type: It can be MILD, HT27, HT32, HT34, HT36, HT40",
                "Correction Factor(Flong)", "Partial Safety Factor", "Stiffener Span, distance equal to spacing between primary supporting members",
                "Stiffener1-Element List",
                "Stiffener1 Profile - ID Value from \"Project Stiffener Library\" sheet",
                "Stiffener1 Side \n" +
              "When stiffener side is same as the attached plating normal direction, user should select \"1\" \n" +
              "And when stiffener side is opposite to the attached plating normal direction, user should select \"-1\" ",
                "Stiffener1 Corrosion Addition", "Stiffener1 Material Type", "Stiffener1 - End Sniped",
                "Stiffener1 - End Boundary", "Stiffener1 - Partial Safety Factor", "Stiffener2-Element List",
                "Stiffener2 Profile - ID Value from \"Project Stiffener Library\" sheet",
                "Stiffener2 Side \n" +
                "When stiffener side is same as the attached plating normal direction, user should select \"1\" \n" +
                "And when stiffener side is opposite to the attached plating normal direction, user should select \"-1\" ",
                "Stiffener2 Corrosion Addition",
                "Stiffener2 Material Type", "Stiffener2 - End Sniped", "Stiffener2 - End Boundary",
                "Stiffener2 - Partial Safety Factor", "SideFrame-Stiffener Profile - ID Value from \"Project Stiffener Library\" sheet",
                "SideFrame-End Boundary", "SideFrame-End Sniped"
            };

            ///// WorksheetCellComment
            for (int i = 0; i < HeaderData.Length; i++)
            {
                WorksheetCellComment comment = new WorksheetCellComment();
                FormattedString formattedString = new FormattedString(msg[i]);
                comment.Text = formattedString;
                // Indices 23 and 31 are the Stiffener Side columns in this layout, one place
                // further right than in the VSS sheet because of ltor, so they get the larger box.
                if (i == 23 || i == 31)
                {
                    comment.SetBoundsInTwips(sheet1, new Rect(0, 0, 5000, 2000));
                }
                else
                {
                    comment.SetBoundsInTwips(sheet1, new Rect(0, 0, 4000, 1000));
                }
                // Uses the same fixed header row 2 as the VSS export.
                sheet1.Rows[2].Cells[i].Comment = comment;
            }
            // Saved only after the sheet is complete. The earlier delete ensures that OpenOrCreate
            // starts from an empty file.
            stream = new FileStream(@strFilename, FileMode.OpenOrCreate,
           FileAccess.Write);

            /////Save the workbook to the stream as .xlsx
            book.Save(@stream, null);
            stream.Flush();
            stream.Close();
        }
        #endregion ExportAttribTo_SFExcel_2021
    }
}
