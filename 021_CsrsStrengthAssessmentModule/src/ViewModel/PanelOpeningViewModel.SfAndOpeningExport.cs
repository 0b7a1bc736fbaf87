/*
 * Writes two Excel workbooks through the Infragistics library. One covers side-frame panels and
 * the other covers panels with openings. Each method takes a list of pipe-separated records, one
 * per panel, and builds three header rows: a title band, coloured group bands and a row of column
 * names. It then writes selected fields of each record into a data row and adds drop-down list
 * validation to chosen columns. Explanatory comments go on the column-name cells. Both methods
 * read the shared output folder m_TBFloderName, the model name from GetModelName and the project's
 * applied rule version from ModelManager; neither depends on the other.
 */
using Csrs.Common.Base;
using Csrs.DataModelEntities;
using Infragistics.Documents.Excel;
using System;
using Csrs.DataModelModule;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows;
using Csrs.Common.CommonEntities.Enumeration;
using Path = System.IO.Path;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        /// <summary>
        /// Writes the SF sheet to TB_&lt;model&gt;_SF.xlsx. Each entry of SFRows becomes one data
        /// row, starting at zero-based row 3. A record must have at least 45 fields because field
        /// 44 is read; a shorter one throws IndexOutOfRangeException when Split's array is indexed.
        /// Fields 0–19 go to columns 0–19, fields 29–44 to columns 20–35 and fields 26–28 to
        /// columns 36–38; fields 20–25 are not written. An empty list gives a workbook with only
        /// the three header rows.
        /// </summary>
        private void ExportAttribTo_SFExcel(List<string> SFRows)
        {
            string FileName = GetModelName();
            // The path is plain concatenation with a backslash, so folder C:\Out and model M give
            // C:\Out\TB_M_SF.xlsx.
            string TargetFileName = m_TBFloderName + @"\TB_" + FileName + "_SF.xlsx";
            // The delete matters because the FileStream at the end opens with
            // FileMode.OpenOrCreate, which does not truncate. Saving over a longer existing file
            // would otherwise leave its trailing bytes behind.
            if (File.Exists(TargetFileName))
            {
                File.Delete(TargetFileName);
            }
            Workbook workbook = new Workbook();
            // The Excel2007 format matches the .xlsx extension used in TargetFileName.
            workbook.SetCurrentFormat(WorkbookFormat.Excel2007);

            Worksheet worksheet = workbook.Worksheets.Add("SF");
                Stream stream;
            int row = 0;
            string[] arr_1 = { "Panel Definition" };
            for (int i = 0; i < arr_1.Length; i++)
            {
                // The title spans columns 0 to 38, the same 39 columns as the column-name row
                // written below.
                WorksheetMergedCellsRegion _header = worksheet.MergedCellsRegions.Add(row, 0, row, 38);
                _header.CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.RoyalBlue);
                SetCellValue(_header, arr_1[i]);
                _header.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _header.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _header.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _header.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }
            row++;
            string[] arr_2 = { "", "Common Attributes", "Stiffener 1 Attributes", "Stiffener 2 Attributes", "Side Frame" };
            // Each consecutive pair gives an inclusive band from columnlines[i]+1 to
            // columnlines[i+1]: 0–3 blank, 4–19 common, 20–27 stiffener 1, 28–35 stiffener 2 and
            // 36–38 side frame. The array needs one more entry than arr_2 for the i+1 lookup.
            int[] columnlines = { -1, 3,19,27, 35, 38 };
            for (int i = 0; i < arr_2.Length; i++)
            {
                WorksheetMergedCellsRegion _header = worksheet.MergedCellsRegions.Add(row, columnlines[i] + 1, row, columnlines[i + 1]);
                _header.CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightBlue);
                SetCellValue(_header, arr_2[i]);
                _header.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _header.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _header.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _header.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }
            row++;
            
            // There are 39 names, and each name's index is its column. The count must match
            // SF_Comments and the 20 + 16 + 3 columns written per record.
            string[] SF = { "Panel Type","Panel ID","Panel Delete","Elem List","a   ", "b   ","Dir-X","Dir-Y","Dir-Z","Normal-X","Normal-Y","Normal-Z","Assessment Method","ηall(S)", "ηall(S + D)"
            ,"tnet","Corrosion Addition","Material Type","Flong",  "S","Elem List","Stiffener Profile","Stiffener Side","Corrosion Addition","Material Type","End Sniped","End boundary","S","Elem List","Stiffener Profile","Stiffener Side",
            "Corrosion Addition","Material Type","End Sniped","End boundary","S",
                "Stiffener Profile","End Boundary","End Sniped"};
            for (int j = 0; j < SF.Length; j++)
            {
                SetCellValue(worksheet.Rows[row].Cells[j], SF[j]);
                worksheet.Rows[row].Cells[j].CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightYellow);
            }
            row++;
            // headerNames is the first data row (3), so record i lands on row 3 + i.
            int headerNames = row;
            char[] tmpspearator = { '|' };
            for (int i = 0; i < SFRows.Count; i++)
            {
                string[] strArr = SFRows[i].Split(tmpspearator);
                int col = 0;
                // j and col advance together here, so col equals j and the ExcelSF cases are
                // compared with j directly. A new rule object is made for every cell, but it is
                // attached only when the index matches a case.
                for (int j = 0; j <= 19; j++, col++)
                {
                    ListDataValidationRule  ruleList = new ListDataValidationRule();
                    SetCellValue(worksheet.Rows[headerNames + i].Cells[col], strArr[j]);                    
                    switch (j)
                    {
                        case (int)ExcelSF.PanelType:
                            ruleList.SetValues(new object[] { "Side Frame" });
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList;
                            break;
                        case (int)ExcelSF.PanelGeometry:
                            // The geometry column accepts only "DELETE" or an empty value.
                            ruleList.SetValues(new object[] { "DELETE", "" });
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList;
                            break;
                        case (int)ExcelSF.AssessmentMethod:
                            ruleList.SetValues(new object[] { "SIDE FRAME" });
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList;
                            break;
                        case (int)ExcelSF.MaterialType:
                            ruleList.SetValues(new object[] { "MILD", "HT27", "HT32", "HT34", "HT36", "HT40" });
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList;
                            break;
                          
                        default:
                            break;
                    }
                }
                // After the first loop col is 20. This loop reads fields 29–44 into columns 20–35,
                // so the switch uses col and the stiffener cases of ExcelSF must equal those
                // column positions.
                for (int j = 29; j <= 44; j++, col++)
                {
                    ListDataValidationRule ruleList2 = new ListDataValidationRule();
                    SetCellValue(worksheet.Rows[headerNames + i].Cells[col], strArr[j]);
                    switch (col)
                    {
                        case (int)ExcelSF.Stiff1MaterialType:
                        case (int)ExcelSF.Stiff2MaterialType:
                            ruleList2.SetValues(new object[] { "MILD", "HT27", "HT32", "HT34", "HT36", "HT40" });
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList2;
                            break;
                        case (int)ExcelSF.Stiff1Endboundary:
                        case (int)ExcelSF.Stiff2Endboundary:
                            ruleList2.SetValues(new object[] { "Both Ends Fixed", "Both ends simply supported", "One end fixed and one end simply supported" });
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList2;
                            break;
                        case (int)ExcelSF.Stiff1EndSniped:
                        case (int)ExcelSF.Stiff2EndSniped:
                            // The rule version is read from the project model for each cell. From
                            // July_2018 on, a third option, "Sniped at one end", is offered;
                            // earlier versions get two. The two branches cover every comparison
                            // result, so a list is always set once Value is read.
                            if (ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2018)
                            {
                                ruleList2.SetValues(new object[] { "Continuous", "Sniped at both ends", "Sniped at one end" });
                            }
                            else if (ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2018)
                            {
                                ruleList2.SetValues(new object[] { "Continuous", "Sniped at both ends" });
                            }
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList2;
                            break;
                        case (int)ExcelSF.Stiff1StiffenerSide:
                        case (int)ExcelSF.Stiff2StiffenerSide:
                            ruleList2.SetValues(new object[] { "1", "-1" });
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList2;
                           break;                       
                        default:
                            break;
                    }

                }

                // SideFrame
                SetCellValue(worksheet.Rows[headerNames + i].Cells[col++], strArr[26]);
                SetCellValue(worksheet.Rows[headerNames + i].Cells[col], strArr[27]);
                // Column 37 gets the same three end-boundary choices as the stiffener columns.
                ListDataValidationRule ruleList3 = new ListDataValidationRule();
                ruleList3.SetValues(new object[] { "Both Ends Fixed", "Both ends simply supported", "One end fixed and one end simply supported" });
                worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList3;
                col++;
                SetCellValue(worksheet.Rows[headerNames + i].Cells[col], strArr[28]);

                ListDataValidationRule ruleList4 = new ListDataValidationRule();
                // Column 38's end-sniped list follows the same rule-version split as the stiffener
                // columns.
                if (ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2018)
                {
                    ruleList4.SetValues(new object[] { "Continuous", "Sniped at both ends", "Sniped at one end" });
                }
                else if (ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2018)
                {
                    ruleList4.SetValues(new object[] { "Continuous", "Sniped at both ends" });
                }
                worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList4;
                col++;
            }

            // Holds one comment text per column name. The loop below indexes this array by
            // SF.Length, so it must have at least 39 entries. The #region lines inside the
            // initializer are preprocessor markers and add no entries.
            string[] SF_Comments = {"Panel Type: Side Frame","Panel ID: ID of the Panel","Panel Delete: Allowed commands are DELETE.\n"+
                "      DELETE - Will delete panel\n","Panel Element List","Panel Length","Panel Breadth","Panel Direction Unit Vector in X Direction",
                "Panel Direction Unit Vector in Y Direction","Panel Direction Unit Vector in Z Direction",
                "Panel Normal Unit Vector in X Direction", "Panel Normal Unit Vector in Y Direction",
                "Panel Normal Unit Vector in Z Direction",
               "Buckling Assessment Method: It can be SP-A, SP-B, UP-A and UP-B",
                "Allowable Buckling Utilization Factor(S)",
                "Allowable Buckling Utilization Factor(S+D)", "Average Plate Thickness", "Corrosion Addition",
                "Material Type: It can be MILD, HT27, HT32, HT34, HT36, HT40","Correction Factor(Flong)",
                "Partial Safety Factor",
                "Stiffener1-Element List",
                    #region
                    "Stiffener1 Profile - ID Value from \"Project Stiffener Library\" sheet",
                     "Stiffener1 Side \nWhen stiffener side is same as the attached plating normal direction, user should select \"1\" \n"+
                     "And when stiffener side is opposite to the attached plating normal direction, user should select \"-1\" ","Stiffener1 Corrosion Addition",
                     "Stiffener1 Material Type" ,"Stiffener1 - End Sniped","Stiffener1 - End Boundary","Stiffener1 - Partial Safety Factor",
                     #endregion
                     "Stiffener2-Element List",
                     #region
                      "Stiffener2 Profile - ID Value from \"Project Stiffener Library\" sheet",
                       "Stiffener2 Side \nWhen stiffener side is same as the attached plating normal direction, user should select \"1\" \n"+
                     "And when stiffener side is opposite to the attached plating normal direction, user should select \"-1\" ",
                       "Stiffener2 Corrosion Addition", "Stiffener2 Material Type" ,"Stiffener2 - End Sniped","Stiffener2 - End Boundary",
                       "Stiffener2 - Partial Safety Factor",
                       #endregion
                                           "SideFrame-Stiffener Profile - ID Value from \"Project Stiffener Library\" sheet","SideFrame-End Boundary","SideFrame-End Sniped"
                };

            for (int j = 0; j < SF.Length; j++)
            {
                WorksheetCellComment unsizedComment = new WorksheetCellComment();

                FormattedString comment = new FormattedString(SF_Comments[j]);
                unsizedComment.Text = comment;

                // Indices 22 and 30 hold the long stiffener-side texts with line breaks, so they
                // get a box of 5000 × 2000 twips, about 3.5 × 1.4 inches at 1440 twips per inch.
                // All other comments get 4000 × 1000, about 2.8 × 0.7 inches.
                if (j == 22 || j == 30)
                {
                    unsizedComment.SetBoundsInTwips(worksheet, new System.Windows.Rect(0, 0, 5000, 2000));
                }
                else
                {
                    unsizedComment.SetBoundsInTwips(worksheet, new System.Windows.Rect(0, 0, 4000, 1000));
                }

                // Comments go on row 2, the column-name row. This hard-coded index equals the
                // value row had when the names were written.
                worksheet.Rows[2].Cells[j].Comment = unsizedComment;
            }
            // Since the file was deleted above, OpenOrCreate creates it new. Close releases the
            // handle so the file can be opened elsewhere.
            stream = new FileStream(TargetFileName, FileMode.OpenOrCreate, FileAccess.Write);
            workbook.Save(stream);
            stream.Flush();
            stream.Close();
        }

        /// <summary>
        /// Writes the PWO sheet to TB_&lt;model&gt;_PWO.xlsx using the same layout steps as the SF
        /// export, but across 53 columns. Records need at least 61 fields because field 60 is read.
        /// Fields 0–20 go to columns 0–20, fields 29–44 to columns 21–36 and fields 45–60 to
        /// columns 37–52; fields 21–28 are not written.
        /// </summary>
        private void ExportAttribTo_OpeningExcel_2021(List<string> OpeningRows)
        {
            string FileName = GetModelName();
            string TargetFileName = m_TBFloderName + @"\TB_" + FileName + "_PWO.xlsx";
            if (File.Exists(TargetFileName))
            {
                File.Delete(TargetFileName);
            }
            // The delete above matters here for the same reason as in the SF export: OpenOrCreate
            // at the end does not truncate an existing file.
            Workbook workbook = new Workbook();
            workbook.SetCurrentFormat(WorkbookFormat.Excel2007);
            Worksheet worksheet = workbook.Worksheets.Add("PWO");

            Stream stream;
            int row = 0;
            string[] arr_1 = { "Opening Definition" };
            for (int i = 0; i < arr_1.Length; i++)
            {
                // The title spans columns 0 to 52, matching the 53 column names.
                WorksheetMergedCellsRegion _header = worksheet.MergedCellsRegions.Add(row, 0, row, 52);                
                _header.CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.RoyalBlue);
                SetCellValue(_header, arr_1[i]);
                _header.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _header.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _header.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _header.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }
            row++;
            string[] arr_2 = { "", "Common Attributes", "Stiffener 1 Attributes", "Stiffener 2 Attributes", "Opening Attributes" };
            // The bands are 0–3 blank, 4–20 common, 21–28 stiffener 1, 29–36 stiffener 2 and 37–52
            // opening attributes. Each stiffener band starts one column later than in the SF
            // export because of the extra ltor column at 20.
            int[] columnlines = { -1, 3, 20, 28,36, 52 };
            for (int i = 0; i < arr_2.Length; i++)
            {
                WorksheetMergedCellsRegion _header = worksheet.MergedCellsRegions.Add(row, columnlines[i] + 1, row, columnlines[i + 1]);
                _header.CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightBlue);
                SetCellValue(_header, arr_2[i]);
                _header.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _header.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _header.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _header.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }
            row++;

            // There are 53 names, and each index is a column. "ltor" at column 20 has no
            // counterpart in the SF export and shifts every later stiffener column one place to
            // the right.
            string[] SF = { "Panel Type","Panel ID","Panel Delelte","Elem List","a   ", "b   ","Dir-X","Dir-Y","Dir-Z","Normal-X","Normal-Y","Normal-Z","Assessment Method","ηall(S)", "ηall(S + D)","tnet",
                "Corrosion Addition","Material Type","Flong", "S","ltor","Elem List","Stiffener Profile","Stiffener Side","Corrosion Addition","Material Type","End Sniped","End boundary","S","Elem List",
                "Stiffener Profile","Stiffener Side","Corrosion Addition","Material Type","End Sniped","End boundary","S",
                "Opening ID","Opening Configuration","Web Height","Opening Height","Opening Length","D1",
                "D2","P1 Reinforced","P2 Reinforced","Opening Modeled","Sequential Opening","Distance Between Openings", "NodeID1","NodeID2","NodeID3","NodeID4"};
            for (int j = 0; j < SF.Length; j++)
            {
                SetCellValue(worksheet.Rows[row].Cells[j], SF[j]);
                worksheet.Rows[row].Cells[j].CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightYellow);
            }
            row++;
            int headerNames = row;
            char[] tmpspearator = { '|' };
            for (int i = 0; i < OpeningRows.Count; i++)
            {
                string[] strArr = OpeningRows[i].Split(tmpspearator);
                int col = 0;
                // col equals j in this loop. Validation is chosen by casting col to
                // ExcelOpening_2021, so that enum's values are treated as column indices.
                for (int j = 0; j <= 20; j++, col++)
                {
                    SetCellValue(worksheet.Rows[headerNames + i].Cells[col], strArr[j]);
                    ListDataValidationRule ruleList = new ListDataValidationRule();
                    ExcelOpening_2021 item = (ExcelOpening_2021)col;

                    switch (item)
                    {
                        case ExcelOpening_2021.PanelType:
                            ruleList.SetValues(new object[] { "Panel with Opening" });                            
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList;
                            break;
                        case ExcelOpening_2021.PanelGeometry:
                            ruleList.SetValues(new object[] { "DELETE", "" });                            
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList;
                            break;
                        case ExcelOpening_2021.AssessmentMethod:
                            // This sheet offers the four buckling methods, where the SF export
                            // allows only "SIDE FRAME".
                            ruleList.SetValues(new object[] { "SP-A", "SP-B", "UP-A", "UP-B" });                            
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList;
                            break;
                        case ExcelOpening_2021.MaterialType:
                            ruleList.SetValues(new object[] { "MILD", "HT27", "HT32", "HT34", "HT36", "HT40" });                            
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList;
                            break;
                        default:
                            break;
                    }
                }

                // stiffener
                for (int j = 29; j <= 44; j++, col++)
                {
                    SetCellValue(worksheet.Rows[headerNames + i].Cells[col], strArr[j]);
                    ListDataValidationRule ruleList = new ListDataValidationRule();
                      
                    ExcelOpening_2021 item = (ExcelOpening_2021)col;

                    switch (item)
                    {
                        case ExcelOpening_2021.Stiff1MaterialType:
                        case ExcelOpening_2021.Stiff2MaterialType:
                            ruleList.SetValues(new object[] { "MILD", "HT27", "HT32", "HT34", "HT36", "HT40" });
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList;
                            break;
                        case ExcelOpening_2021.Stiff1Endboundary:
                        case ExcelOpening_2021.Stiff2Endboundary:
                            ruleList.SetValues(new object[] { "Both Ends Fixed", "Both ends simply supported", "One end fixed and one end simply supported" });
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList;
                            break;
                        case ExcelOpening_2021.Stiff1EndSniped:
                        case ExcelOpening_2021.Stiff2EndSniped:
                            if (ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2018)
                            {
                                ruleList.SetValues(new object[] { "Continuous", "Sniped at both ends", "Sniped at one end" });
                            }
                            else if (ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2018)
                            {
                                ruleList.SetValues(new object[] { "Continuous", "Sniped at both ends" });
                            }
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList;
                            break;
                        case ExcelOpening_2021.Stiff1StiffenerSide:
                        case ExcelOpening_2021.Stiff2StiffenerSide:
                            ruleList.SetValues(new object[] { "1", "-1" });
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList;
                            break;
                        default:
                            break;
                    }
                }

                // Opening
                for (int j = 45; j <= 60; j++)
                {
                    SetCellValue(worksheet.Rows[headerNames + i].Cells[col++], strArr[j]);
                    ListDataValidationRule ruleList = new ListDataValidationRule();

                    ExcelOpening_2021 item = (ExcelOpening_2021)col;

                    switch (item)
                    {
                        case ExcelOpening_2021.OpeningConfiguration:
                            // The opening configuration list offers only "Type-1" and "Type-2".
                            ruleList.SetValues(new object[] { "Type-1", "Type-2" });
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList;
                            break;
                        case ExcelOpening_2021.P1Reinforced:
                        case ExcelOpening_2021.P2Reinforced:
                        case ExcelOpening_2021.OpeningModeled:
                        case ExcelOpening_2021.SequentialOpening:
                            // The four flag columns share one Yes/No list.
                            ruleList.SetValues(new object[] { "Yes", "No" });
                            worksheet.Rows[headerNames + i].Cells[col].DataValidationRule = ruleList;
                            break;

                        default:
                            break;
                    }
                }



            }

           

            #region Comments sheet
            // Holds 53 texts, one per column name. Entry 20 describes the ltor span column, so
            // every later entry is one place further on than in the SF export's array.
            string[] SF_Comments = {"Panel Type: Panel with Opening","Panel ID: ID of the Panel",
                "Panel Delete: Allowed commands are DELETE.\n"+
                "      DELETE - Will delete panel\n","Panel Element List","Panel Length","Panel Breadth",
                "Panel Direction Unit Vector in X Direction",
                "Panel Direction Unit Vector in Y Direction","Panel Direction Unit Vector in Z Direction",
                "Panel Normal Unit Vector in X Direction", "Panel Normal Unit Vector in Y Direction",
                "Panel Normal Unit Vector in Z Direction",
               "Buckling Assessment Method: It can be SP-A, SP-B, UP-A and UP-B",
                "Allowable Buckling Utilization Factor(S)",
                "Allowable Buckling Utilization Factor(S+D)", "Average Plate Thickness", "Corrosion Addition",
                "Material Type: It can be MILD, HT27, HT32, HT34, HT36, HT40","Correction Factor(Flong)",
                "Partial Safety Factor",
                "Stiffener Span, distance equal to spacing between primary supporting members",
                "Stiffener1-Element List",
                #region
                "Stiffener1 Profile - ID Value from \"Project Stiffener Library\" sheet",
                 "Stiffener1 Side \nWhen stiffener side is same as the attached plating normal direction, user should select \"1\" \n"+
                 "And when stiffener side is opposite to the attached plating normal direction, user should select \"-1\" ","Stiffener1 Corrosion Addition",
                 "Stiffener1 Material Type" ,"Stiffener1 - End Sniped","Stiffener1 - End Boundary","Stiffener1 - Partial Safety Factor",
                    #endregion
                 "Stiffener2-Element List",
                    #region
                  "Stiffener2 Profile - ID Value from \"Project Stiffener Library\" Spreadsheet",
                   "Stiffener2 Side \nWhen stiffener side is same as the attached plating normal direction, user should select \"1\" \n"+
                 "And when stiffener side is opposite to the attached plating normal direction, user should select \"-1\" ",
                   "Stiffener2 Corrosion Addition", "Stiffener2 Material Type" ,"Stiffener2 - End Sniped","Stiffener2 - End Boundary",
                   "Stiffener2 - Partial Safety Factor",
                   #endregion
                   "Panel Opening - Opening ID","Panel Opening - Opening Configuration","Panel Opening - Web Height","Panel Opening - Opening Height","Panel Opening - Opening Length","Panel Opening - D1",
                         "Panel Opening - D2","Panel Opening - P1 Reinforced","Panel Opening - P2 Reinforced","Panel Opening - Opening Model Id","Panel Opening - Sequential Opening","Panel Opening - Distance Between Openings",
                     "Panel Opening - NodeID1","Panel Opening - NodeID2","Panel Opening - NodeID3","Panel Opening - NodeID4"
};

            for (int j = 0; j < SF.Length; j++)
            {
                WorksheetCellComment unsizedComment = new WorksheetCellComment();
                FormattedString comment = new FormattedString(SF_Comments[j]);
                unsizedComment.Text = comment;

                // In this layout the stiffener-side texts are at 23 and 31, one place later than
                // in the SF export, so those two get the larger 5000 × 2000 twip box.
                if (j == 23 || j == 31)
                {
                    unsizedComment.SetBoundsInTwips(worksheet, new System.Windows.Rect(0, 0, 5000, 2000));
                }
                else
                {
                    unsizedComment.SetBoundsInTwips(worksheet, new System.Windows.Rect(0, 0, 4000, 1000));
                }

                // Comments go on row 2, the column-name row written earlier in this method.
                worksheet.Rows[2].Cells[j].Comment = unsizedComment;

            }
            #endregion

            // The file was removed at the start, so OpenOrCreate makes a fresh file for Save.
            // Close releases it afterwards.
            stream = new FileStream(TargetFileName, FileMode.OpenOrCreate, FileAccess.Write);
            workbook.Save(stream);
            stream.Flush();
            stream.Close();              
        }
       
    }

}
