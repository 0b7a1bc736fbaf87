/*
 * Builds two Excel workbooks from lists of pipe-delimited text rows: a "CBHD" sheet and a "VSS"
 * sheet, one row per input string. Each method first deletes any earlier file of the same name in
 * the m_TBFloderName folder. It then builds the whole workbook in memory: a merged title row, a
 * row of merged group captions, a row of column names with a hover comment on each, and then the
 * data rows. Each data row gets its cells through SetCellValue, and some cells get drop-down list
 * validation. Both methods read the project name and, for VSS, the applied rule version from
 * ModelManager's project model, and only open the output file stream after the sheet is complete.
 */
using Csrs.Common.Base;
using System;
using Csrs.DataModelModule;
using System.IO;
using Infragistics.Documents.Excel;
using System.Collections.Generic;
using System.Windows;
using Csrs.DataModelEntities;
using Csrs.Common.Services;
using Csrs.Common.Helpers;
using Csrs.Stage2.Common;
using Csrs.CustomControls;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;


namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        /// <summary>
        /// Needs each string in CBHDRows to split on '|' into at least 25 fields. Fields 0–19 go to
        /// columns 0–19 and fields 22–24 go to columns 20–22, so fields 20 and 21 are never
        /// written. A shorter string throws IndexOutOfRangeException, and by then any earlier file
        /// at the path is already deleted. An empty list still produces a file with the three
        /// header rows and their comments.
        /// </summary>
        private void ExportAttribTo_CBHDExcel(List<string> CBHDRows)
        {
            // The project name becomes part of the file name; for example project "P1" in folder
            // "C:\Out" gives "C:\Out\TB_P1_CBHD.xlsx".
            String Projectname = ModelManager.GetProjectModel().ProjectName.Value;

            //workbook
            String fName = m_TBFloderName + "\\TB_" + Projectname + "_CBHD.xlsx";
            // The old file is deleted because FileMode.OpenOrCreate below does not truncate.
            // Without this, a shorter new workbook would leave trailing bytes of the old file
            // after it.
            if (File.Exists(fName))
            {
                File.Delete(fName);
            }

            Workbook book = new Workbook();
            // The Excel2007 format matches the .xlsx extension used in fName.
            book.SetCurrentFormat(WorkbookFormat.Excel2007);

            //sheet
            Worksheet sheet = book.Worksheets.Add("CBHD");

            // The stream is only opened at the end, after the whole sheet is built in memory.
            Stream strean;

            //PAnel definition Colume Hearder 
            string _panelDefinitionHdrName = "Panel Definition";

            // This row counter moves down one row after each header row: row 0 holds the title,
            // row 1 the group captions, row 2 the column names, and data starts at row 3.
            int _panelDefinitionHdrRow = 0;
            //_panelDefinitionHdrRow 0 index nap value
            for (int i = 0; i < (new List<string> { _panelDefinitionHdrName }).Count; i++)
            {
                // The loop runs exactly once, because its list has one entry. The merge spans
                // columns 0–22, the full width of the 23 column names.
                WorksheetMergedCellsRegion _panelDefinitionHdrRange = sheet.MergedCellsRegions.Add(_panelDefinitionHdrRow, 0, _panelDefinitionHdrRow, 22);
                _panelDefinitionHdrRange.CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.RoyalBlue);
                _panelDefinitionHdrRange.Value = new List<string> { _panelDefinitionHdrName }[i];
                _panelDefinitionHdrRange.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _panelDefinitionHdrRange.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _panelDefinitionHdrRange.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _panelDefinitionHdrRange.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }

            //row
            _panelDefinitionHdrRow = _panelDefinitionHdrRow + 1;

            ////PAnel definition Colume Hearder 
            string[] _genCompEnHdrEnvName = new String[] { "", "Common Attributes", "Corrugated BHD" };
            // Each group spans from the previous boundary plus one to the next boundary, and the
            // leading -1 makes the first group start at column 0. Traced: "" covers 0–3, "Common
            // Attributes" covers 4–19, and "Corrugated BHD" covers 20–22.
            int[] _attributesHdrCols = new int[] { -1, 3, 19, 22 };//1 cell extra at init 0-indexing nap value

            // There is one fewer caption than boundaries, so _attributesHdrCols[i + 1] stays in
            // range.
            for (int i = 0; i < _genCompEnHdrEnvName.Length; i++)
            {
                WorksheetMergedCellsRegion _genCompEnHdrRange = sheet.MergedCellsRegions.Add(_panelDefinitionHdrRow, _attributesHdrCols[i] + 1, _panelDefinitionHdrRow, _attributesHdrCols[i + 1]);
                _genCompEnHdrRange.CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightBlue);
                _genCompEnHdrRange.Value = _genCompEnHdrEnvName[i];
                _genCompEnHdrRange.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _genCompEnHdrRange.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _genCompEnHdrRange.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _genCompEnHdrRange.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }

            //row
            _panelDefinitionHdrRow = _panelDefinitionHdrRow + 1;

            ////PAnel definition Colume Hearder 
            string[] _headerCommn = new string[]{"Panel Type",
                                    "Panel ID",
                                    "Panel Delete",
                                    "Elem List",
                                    "a   ",
                                    "b   ",
                                    "Dir-X",
                                    "Dir-Y",
                                    "Dir-Z",
                                    "Normal-X",
                                    "Normal-Y",
                                    "Normal-Z",
                                    "Assessment Method",
                                    "ηall(S)",
                                    "ηall(S + D)",
                                    "tnet",
                                    "Corrosion Addition",
                                    "Material Type",
                                    "Flong",
                                    "S",
                                    "Web or Flange",
                                    "fend_top",
                                    "fend_btm"
        };

            // Header row for CBHD attributes
            for (int j = 0; j < _headerCommn.Length; j++)
            {
                // Header j goes to column j of row 2. This order must match the data column order
                // below and the comment array, which is matched to it by index.
                SetCellValue(sheet.Rows[_panelDefinitionHdrRow].Cells[j], _headerCommn[j]);
                sheet.Rows[_panelDefinitionHdrRow].Cells[j].CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightYellow);
            }

            _panelDefinitionHdrRow = _panelDefinitionHdrRow + 1;
            // Input row rCnt lands on sheet row 3 + rCnt.
            int _noOfRowsAtStart = _panelDefinitionHdrRow;

            //Row Datas
            char[] cbhdDelimit = { '|' };
            for (int rCnt = 0; rCnt < CBHDRows.Count; rCnt++)
            {
                // Split without options keeps empty fields, so "x||y" gives three parts and every
                // field keeps its fixed position.
                string[] parts = CBHDRows[rCnt].Split(cbhdDelimit);

                int colId = 0;
                // colId and cCnt advance together, so field cCnt goes to column cCnt. colId ends
                // at 20, and the steps after the loop continue from there.
                for (int cCnt = 0; cCnt <= 19; cCnt++, colId++)
                {
                    SetCellValue(sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId], parts[cCnt]);

                    // A fresh rule is made for every cell, but it is only attached when the switch
                    // matches a listed column.
                    ListDataValidationRule PanelGeometry = new ListDataValidationRule();
                    // The field index is cast to ExcelCBHD, so the numeric values of those enum
                    // members must equal the column positions 0–19.
                    switch ((ExcelCBHD)cCnt)
                    {
                        case ExcelCBHD.PanelType:
                            PanelGeometry.SetValues("Corrugated BHD");
                            sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId].DataValidationRule = PanelGeometry;
                            break;
                        case ExcelCBHD.PanelGeometry:
                            // Allows either DELETE or an empty cell.
                            PanelGeometry.SetValues("DELETE", "");
                            sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId].DataValidationRule = PanelGeometry;
                            break;
                        case ExcelCBHD.AssessmentMethod:
                            PanelGeometry.SetValues("CBHD");
                            sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId].DataValidationRule = PanelGeometry;
                            break;
                        case ExcelCBHD.MaterialType:
                            // These grades are the same list given in the Material Type header
                            // comment.
                            PanelGeometry.SetValues("MILD", "HT27", "HT32", "HT34", "HT36", "HT40");
                            sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId].DataValidationRule = PanelGeometry;
                            break;
                        default:
                            break;
                    }
                }

                // At this point colId is 20. The rule is attached first, then colId++ inside the
                // indexer writes field 22 into column 20 and moves colId to 21.
                ListDataValidationRule UXB = new ListDataValidationRule();
                UXB.SetValues("Web", "Flange");
                sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId].DataValidationRule = UXB;
                SetCellValue(sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId++], parts[22]);

                // Column 21 takes field 23 and is limited to Fix or Pin.
                ListDataValidationRule FionTp = new ListDataValidationRule();
                FionTp.SetValues("Fix", "Pin");
                sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId].DataValidationRule = FionTp;
                SetCellValue(sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId++], parts[23]);

                // Column 22 takes field 24, also limited to Fix or Pin. colId ends at 23.
                ListDataValidationRule FionBtm = new ListDataValidationRule();
                FionBtm.SetValues("Fix", "Pin");
                sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId].DataValidationRule = FionBtm;
                SetCellValue(sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId++], parts[24]);
            }

            //Attribute comments
            string[] _headerCommnCmmt = new string[] { "Panel Type: Corrugated BHD",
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
                                                        "CBHD-Web Or Flange",
                                                        "CBHD-Fend Top",
                                                        "CBHD-Fend Bottom",
                                                    };

            // The bound comes from _headerCommn, so _headerCommnCmmt needs at least as many
            // entries; both hold 23. Row 2 is hard-coded and must stay equal to the column-name
            // row index.
            for (int i = 0; i < _headerCommn.Length; i++)
            {
                WorksheetCellComment _commCmmnt = new WorksheetCellComment();
                FormattedString _attLineCmmts = new FormattedString(_headerCommnCmmt[i]);
                _commCmmnt.Text = _attLineCmmts;
                // The box is 4000 by 1000 twips; at 1440 twips per inch that is about 2.8 by 0.7
                // inches.
                _commCmmnt.SetBoundsInTwips(sheet, new Rect(0, 0, 4000, 1000));
                sheet.Rows[2].Cells[i].Comment = _commCmmnt;
            }

            //save
            strean = new FileStream(fName, FileMode.OpenOrCreate, FileAccess.Write);
            // The whole in-memory workbook is written to the stream in one call.
            book.Save(strean, null);
            strean.Flush();
            // Closing releases the file handle so the file can be opened elsewhere.
            strean.Close();
        }

        /// <summary>
        /// Needs each string in VSSRows to split on '|' into at least 45 fields. Fields 0–20 go to
        /// columns 0–20, fields 29–44 go to columns 21–36, and field 25 goes to column 37. The
        /// other fields (21–24 and 26–28) are not written. A shorter string throws
        /// IndexOutOfRangeException after the old file has already been deleted.
        /// </summary>
        private void ExportAttribTo_VSSExcel_2021(List<string> VSSRows)
        {
            String Projectname = ModelManager.GetProjectModel().ProjectName.Value;

            //workbook
            String fName = m_TBFloderName + "\\TB_" + Projectname + "_VSS.xlsx";
            // Deleted for the same reason as in the CBHD export: OpenOrCreate would otherwise
            // leave old trailing bytes.
            if (File.Exists(fName))
            {
                File.Delete(fName);
            }

            Workbook book = new Workbook();
            book.SetCurrentFormat(WorkbookFormat.Excel2007);

            //sheet
            Worksheet sheet = book.Worksheets.Add("VSS");

            Stream strean;

            //PAnel definition Colume Hearder 
            string _panelDefinitionHdrName = "Panel Definition";

            // Same three header rows as the CBHD sheet: title at 0, groups at 1, column names at
            // 2, and data from 3.
            int _panelDefinitionHdrRow = 0;
            //_panelDefinitionHdrRow 0 index nap value
            for (int i = 0; i < (new List<string> { _panelDefinitionHdrName }).Count; i++)
            {
                // The merge spans columns 0–37, matching the 38 column names below.
                WorksheetMergedCellsRegion _panelDefinitionHdrRange = sheet.MergedCellsRegions.Add(_panelDefinitionHdrRow, 0, _panelDefinitionHdrRow, 37);
                _panelDefinitionHdrRange.CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.RoyalBlue);
                _panelDefinitionHdrRange.Value = new List<string> { _panelDefinitionHdrName }[i];
                _panelDefinitionHdrRange.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _panelDefinitionHdrRange.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _panelDefinitionHdrRange.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _panelDefinitionHdrRange.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }

            //row
            _panelDefinitionHdrRow = _panelDefinitionHdrRow + 1;

            ////PAnel definition Colume Hearder 
            string[] _genCompEnHdrEnvName = new String[] { "", "Common Attributes", "Stiffener 1 Attributes", "Stiffener 2 Attributes", "VSS" };
            // Traced: "" covers 0–3, "Common Attributes" 4–20, "Stiffener 1 Attributes" 21–28,
            // "Stiffener 2 Attributes" 29–36, and "VSS" covers only column 37.
            int[] _attributesHdrCols = new int[] { -1, 3, 20, 28, 36, 37 };//1 cell extra at init 0-indexing nap value

            for (int i = 0; i < _genCompEnHdrEnvName.Length; i++)
            {
                WorksheetMergedCellsRegion _genCompEnHdrRange = sheet.MergedCellsRegions.Add(_panelDefinitionHdrRow, _attributesHdrCols[i] + 1, _panelDefinitionHdrRow, _attributesHdrCols[i + 1]);
                _genCompEnHdrRange.CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightBlue);
                _genCompEnHdrRange.Value = _genCompEnHdrEnvName[i];
                _genCompEnHdrRange.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _genCompEnHdrRange.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _genCompEnHdrRange.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                _genCompEnHdrRange.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
            }

            //row
            _panelDefinitionHdrRow = _panelDefinitionHdrRow + 1;

            ////PAnel definition Colume Hearder 
            string[] _headerCommn = new string[]{"Panel Type",
                                    "Panel ID",
                                    "Panel Delete",
                                    "Elem List",
                                    "a   ",
                                    "b   ",
                                    "Dir-X",
                                    "Dir-Y",
                                    "Dir-Z",
                                    "Normal-X",
                                    "Normal-Y",
                                    "Normal-Z",
                                    "Assessment Method",
                                    "ηall(S)",
                                    "ηall(S + D)",
                                    "tnet",
                                    "Corrosion Addition",
                                    "Material Type",
                                    "Flong",
                                    "S",
                                    "ltor",

                                    //Stif1
                                    "Elem List",
                                    "Stiffener Profile",
                                    "Stiffener Side",
                                    "Corrosion Addition",
                                    "Material Type",
                                    "End Sniped",
                                    "End boundary",
                                    "S",

                                    //Stif2
                                    "Elem List",
                                    "Stiffener Profile",
                                    "Stiffener Side",
                                    "Corrosion Addition",
                                    "Material Type",
                                    "End Sniped",
                                    "End boundary",
                                    "S",

                                    "ftran"
        };

            // Header row for VSS Sideshell attributes
            for (int j = 0; j < _headerCommn.Length; j++)
            {
                // There are 38 names (21 common, 8 per stiffener and ftran), so column j matches
                // both data column j and comment j.
                SetCellValue(sheet.Rows[_panelDefinitionHdrRow].Cells[j], _headerCommn[j]);
                sheet.Rows[_panelDefinitionHdrRow].Cells[j].CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightYellow);
            }

            _panelDefinitionHdrRow = _panelDefinitionHdrRow + 1;
            int _noOfRowsAtStart = _panelDefinitionHdrRow;

            //Row Datas
            char[] cbhdDelimit = { '|' };
            for (int rCnt = 0; rCnt < VSSRows.Count; rCnt++)
            {
                // Empty fields are kept, so field positions stay fixed even when values are blank.
                string[] parts = VSSRows[rCnt].Split(cbhdDelimit);

                int colId = 0;
                // These are 21 fields, 0–20, each written to the same column number.
                for (int cCnt = 0; cCnt <= 20; cCnt++, colId++)
                {
                    SetCellValue(sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId], parts[cCnt]);

                    ListDataValidationRule PanelGeometry = new ListDataValidationRule();
                    // The switch uses colId, which equals cCnt in this loop, so the enum values
                    // are sheet column numbers.
                    switch ((ExcelVSS_2021)colId)
                    {
                        case ExcelVSS_2021.PanelType:
                            PanelGeometry.SetValues("Vert. Stiff. Sideshell");
                            sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId].DataValidationRule = PanelGeometry;
                            break;
                        case ExcelVSS_2021.PanelGeometry:
                            PanelGeometry.SetValues("DELETE", "");
                            sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId].DataValidationRule = PanelGeometry;
                            break;
                        case ExcelVSS_2021.AssessmentMethod:
                            PanelGeometry.SetValues("VSHL");
                            sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId].DataValidationRule = PanelGeometry;
                            break;
                        case ExcelVSS_2021.MaterialType:
                            PanelGeometry.SetValues("MILD", "HT27", "HT32", "HT34", "HT36", "HT40");
                            sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId].DataValidationRule = PanelGeometry;
                            break;
                        default:
                            break;
                    }
                }
                // The source index restarts at 29 while colId carries on from 21. Traced: field 29
                // goes to column 21, field 37 to column 29, and field 44 to column 36. The switch
                // uses colId, so the enum values here must match sheet columns, not field
                // positions.
                for (int cCnt = 29; cCnt <= 44; cCnt++, colId++)
                {
                    SetCellValue(sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId], parts[cCnt]);

                    ListDataValidationRule PanelGeometry = new ListDataValidationRule();
                    switch ((ExcelVSS_2021)colId)
                    {
                        case ExcelVSS_2021.Stiff1MaterialType:
                        case ExcelVSS_2021.Stiff2MaterialType:
                            PanelGeometry.SetValues("MILD", "HT27", "HT32", "HT34", "HT36", "HT40");
                            sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId].DataValidationRule = PanelGeometry;
                            break;
                        // Both stiffener groups share the same three boundary choices.
                        case ExcelVSS_2021.Stiff1Endboundary:
                        case ExcelVSS_2021.Stiff2Endboundary:
                            PanelGeometry.SetValues("Both Ends Fixed", "Both ends simply supported", "One end fixed and one end simply supported");
                            sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId].DataValidationRule = PanelGeometry;
                            break;
                        case ExcelVSS_2021.Stiff1EndSniped:
                        case ExcelVSS_2021.Stiff2EndSniped:
                            // The choice list depends on the project's applied rule version: three
                            // options from July_2018 on, two before it. The else-if tests the
                            // opposite condition, so one branch always fills the list before it is
                            // attached.
                            if (ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2018)
                            {
                                PanelGeometry.SetValues("Continuous", "Sniped at both ends", "Sniped at one end");
                            }
                            else if (ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2018)
                            {
                                PanelGeometry.SetValues("Continuous", "Sniped at both ends");
                            }
                            sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId].DataValidationRule = PanelGeometry;
                            break;
                        case ExcelVSS_2021.Stiff1StiffenerSide:
                        case ExcelVSS_2021.Stiff2StiffenerSide:
                            // Kept as the text values "1" and "-1", matching the meaning given in
                            // the Stiffener Side comments.
                            PanelGeometry.SetValues("1", "-1");
                            sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId].DataValidationRule = PanelGeometry;
                            break;
                        default:
                            break;
                    }
                }
                // After the second loop colId is 37, the ftran column, which takes field 25.
                SetCellValue(sheet.Rows[_noOfRowsAtStart + rCnt].Cells[colId], parts[25]);
            }


            //Attribute comments
            string[] _headerCommnCmmt = new string[]
            {
                                                        "Panel Type: Vert. Stiff. Sideshell",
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


                                                        //stiffener 1
                                                        "Stiffener1-Element List",
                                                        "Stiffener1 Profile - ID Value from \"Project Stiffener\" sheet",
                                                        "Stiffener1 Side \nWhen stiffener side is same as the attached plating normal direction, user should select \"1\" " +
                                                        "\nAnd When stiffener side is opposite to the attached plating normal direction, user should select \"-1\" ",
                                                        "Stiffener1 Corrosion Addition",
                                                        "Stiffener1 Material Type",
                                                        "Stiffener1 - End Sniped",
                                                        "Stiffener1 - End Boundary",
                                                        "Stiffener1 - Partial Safety Factor",

                                                        //stiffener 2
                                                        "Stiffener2-Element List",
                                                        "Stiffener2 Profile - ID Value from \"Project Stiffener Library \" sheet",
                                                        "Stiffener2 Side \nWhen stiffener side is same as the attached plating normal direction, user should select \"1\" " +
                                                        "\nAnd When stiffener side is opposite to the attached plating normal direction, user should select \"-1\" ",
                                                        "Stiffener2 Corrosion Addition",
                                                        "Stiffener2 Material Type",
                                                        "Stiffener2 - End Sniped",
                                                        "Stiffener2 - End Boundary",
                                                        "Stiffener2 - Partial Safety Factor",

                                                        "VSS-Ftran"
            };

            // Loops over all 38 columns, and each comment goes on the matching name cell in row 2.
            for (int i = 0; i < _headerCommn.Length; i++)
            {
                WorksheetCellComment _commCmmnt = new WorksheetCellComment();
                FormattedString _attLineCmmts = new FormattedString(_headerCommnCmmt[i]);
                _commCmmnt.Text = _attLineCmmts;

                // Index 23 is the Stiffener1 Side column and index 31 is Stiffener2 Side. Their
                // comments span several lines, so they get a 5000 by 2000 twip box instead of the
                // default 4000 by 1000.
                if (i == 23 || i == 31)
                {
                    _commCmmnt.SetBoundsInTwips(sheet, new Rect(0, 0, 5000, 2000));
                }
                else
                {
                    _commCmmnt.SetBoundsInTwips(sheet, new Rect(0, 0, 4000, 1000));
                }
                sheet.Rows[2].Cells[i].Comment = _commCmmnt;
            }

            //save
            strean = new FileStream(fName, FileMode.OpenOrCreate, FileAccess.Write);
            // The finished workbook is written to the stream in a single call.
            book.Save(strean, null);
            strean.Flush();
            // Closing releases the file handle for the written .xlsx file.
            strean.Close();
        }
    }
}
