/*
 * Applies a '|'-delimited selection message from Patran to the panel attribute view, and writes
 * EPP panel rows to an Excel workbook. UpdatePatranSelections splits the message and feeds fields
 * 2 to 5 to their setters. It pairs field 6 ids with field 7 values, then picks the panel type
 * from the pair keyed "1" through SelectPanelType. m_IsValueChangedByUser stays false for the
 * whole update, so the changes are treated as programmatic rather than user edits.
 * ExportAttribTo_EPPExcel_2021 either starts from a template workbook or builds its own headers,
 * dropdown validation and header notes, then fills 38 columns per row.
 */
using System;
using Csrs.DataModelModule;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Common.StructuralObjects;
using Microsoft.Practices.Unity;
using Csrs.Common;
using Csrs.DataModelEntities;
using System.IO;
using System.Reflection;
using System.Windows;
using Infragistics.Documents.Excel;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using Infragistics.Windows.DataPresenter;
using System.Windows.Media;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// OpeningViewModel
    /// </summary>
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        private void UpdatePatranSelections(string message)
        {
            try
            {
                // Cleared first and set back to true only after the update succeeds; the catch
                // block leaves it false.
                m_IsValueChangedByUser = false;

                RefreshPanelState();
                ClearViewTemplateItems();
                ResetSelections();
                // Expected layout: fields 0 and 1 are not read here, 2 to 5 are single selections,
                // and 6 and 7 are comma lists; a message with fewer than 8 fields throws and ends
                // in the catch.
                string[] value_ids = message.Split('|');
                OpeningWithDeckHouseExistData(value_ids[2]);
                SelectionPanelTypeData(value_ids[3]);
                SelectionCorrugationDirectionData(value_ids[4]);
                Set_INCLINATION_ANGLEData(value_ids[5]);
                m_IdsToValuesPair = new List<KeyValuePair<string, string>>();
                string[] Ids = value_ids[6].Split(',');
                string[] Values = value_ids[7].Split(',');
                // Ids and values are matched by position, so a values list shorter than the ids
                // list throws IndexOutOfRangeException, which lands in the catch; pairs with an
                // empty id or value are dropped.
                for (int i = 0; i < Ids.Length; i++)
                {
                    if (!string.IsNullOrEmpty(Ids[i]) && !string.IsNullOrEmpty(Values[i]))
                    {
                        m_IdsToValuesPair.Add(new KeyValuePair<string, string>(Ids[i], Values[i]));
                    }
                }
                ResetSelections();
                RefreshPanelState();
                m_UpdatedAttributesList.Clear();


                // If no pair has key "1", FirstOrDefault yields a default pair whose Value is
                // null; Convert.ToInt16 turns null into 0, so SelectPanelType takes the default
                // branch.
                var panelType = m_IdsToValuesPair.FirstOrDefault(x => x.Key == "1");
                SelectPanelType(panelType);
                // Runs after the panel type is chosen, and the template is rebuilt only when panel
                // types are available.
                ApplySetter();
                if (HasItemsPanelType)
                {
                    SetViewItemTemplate();
                }

                NotifyPropertyChanged("IsAttributeValuesEnabled");
                IsAttributeValuesEnabled = false;

                m_IsValueChangedByUser = true;
                RefreshView();
            }
            catch (Exception)
            {
                // Any failure while parsing or applying the message skips the remaining steps, and
                // only the view refresh is still done.
                RefreshView();
            }
        }
        private void SelectPanelType(KeyValuePair<string, string> pair)
        {
            // Removing "Panel with Opening" first means it is present in Group only while type 16
            // is selected, because case 16 adds it back.
            if (Group.Any(x => x.GetName() == "Panel with Opening"))
            {
                Group.Remove(p => p.GetName().Equals("Panel with Opening"));
            }
            // A non-numeric value throws FormatException here, which the caller's try block
            // catches.
            int panelType = Convert.ToInt16(pair.Value);
            switch (panelType)
            {
                case 1:
                    SelectedPanelTypeAttribute = Group.FirstOrDefault(x => x.GetName() == "EPP");
                    IsOpeningWithDeckHouseEnabled = true;
                    break;
                case 2:
                    SelectedPanelTypeAttribute = Group.FirstOrDefault(x => x.GetName() == "Corrugated BHD");
                    IsOpeningWithDeckHouseEnabled = true;
                    break;
                case 4:
                    SelectedPanelTypeAttribute = Group.FirstOrDefault(x => x.GetName() == "Vert. Stiff. Sideshell");
                    IsOpeningWithDeckHouseEnabled = true;
                    break;
                case 8:
                    SelectedPanelTypeAttribute = Group.FirstOrDefault(x => x.GetName() == "Side Frame");
                    IsOpeningWithDeckHouseEnabled = true;
                    break;
                case 16:
                    Group.Add(new Attribute("Panel with Opening"));
                    SelectedPanelTypeAttribute = Group.FirstOrDefault(x => x.GetName() == "Panel with Opening");
                    IsOpeningWithDeckHouseEnabled = false;
                    break;
                // Unmatched codes split on 16: for example 3 or 0 keep deck-house input enabled,
                // while 24 or 32 disable it; both clear the selected panel type.
                default:
                    if (panelType > 16)
                    {
                        IsOpeningWithDeckHouseEnabled = false;
                        SelectedPanelTypeAttribute = null;
                    }
                    else
                    {
                        IsOpeningWithDeckHouseEnabled = true;
                        SelectedPanelTypeAttribute = null;
                    }
                    break;
            }
        }

        
        private void ClearValues()
        {
            // After this call m_IdsToValuesPair is null until UpdatePatranSelections builds a new
            // list.
            SelectedOpeningWithDeckHouseExistAttribute = SelectedCorrugationDirectionAttribute = SelectedInclinationAngleAttribute = string.Empty;
            m_IdsToValuesPair = null;
        }

        private bool CheckDuplicateSend(string message)
        {
            // patran sends twice for each click because of this  sometimes invalid message is created
            if(!message.Equals(m_LastPatranMessage))
            {
                // Only the most recent message is remembered, so the sequence A, B, A sends all
                // three; message must not be null, since Equals is called on it.
                m_socketServices.SendMessage(message);
                m_LastPatranMessage = message;
                return true;

            }
            return false;
        }

        /// <summary>
        /// In subscriber after invoking Update method we return to invoking event and then do SelectedIndexChanged again 
        /// which is inappropriate so to avoid this call from event 
        /// </summary>
        /// <param name="iSelectedIndex"></param>
        private void CallFromSelectedIndexChanged(int iSelectedIndex)
        {
            string[] navigatingStatus = new string[2];
            navigatingStatus[0] = "ViewNavigating";

            // bool.ToString gives "False" for index 0 and "True" for index 1; any other index
            // leaves the second slot null.
            if (iSelectedIndex == 0)
            {
                navigatingStatus[1] = false.ToString();
            }
            if (iSelectedIndex == 1)
            {
                navigatingStatus[1] = true.ToString();

                // ExecuteCreate runs before the status is published, so subscribers are notified
                // only after the create has finished.
                ExecuteCreate();
            }
            
            if (PublishViewIsNavigating != null)
            {
                PublishViewIsNavigating.Invoke(navigatingStatus);
            }
        }
        private string GetModelName()
        {
            // Takes the last backslash-separated segment; "C:\Projects\ShipA" gives "ShipA", while
            // a path with no backslash, or one ending in a backslash, gives an empty name.
            string[] path = ModelManager.GetProjectModel().ProjectFolder.Value.Split('\\');
            string modelname = "";
            if (path.Length > 1)
            {
                modelname = path[path.Length - 1];
            }
            return modelname;
        }
        private void ExportAttribTo_EPPExcel_2021(List<string> EppRows)
        {
            var modelname = GetModelName();
            //save the attribute to Excel

            string fileName = m_TBFloderName + "\\TB_" + modelname + "_EPP.xlsx";
            // The existing file is deleted first because File.Copy without overwrite throws when
            // the destination exists, and the non-template path would otherwise write over an
            // older, longer file.
            if (System.IO.File.Exists(fileName))
            {
                System.IO.File.Delete(fileName);
            }
            Workbook loBook;
            Worksheet loSheet;
            string _template_name = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Images\\TEMPLATE_EPP_2021.xlsx";
            // More than 5500 rows switches to the larger template; a template is used only for
            // more than 100 rows and only if that template file exists, otherwise the workbook is
            // built from scratch.
            if (EppRows.Count > 5500)
            {
                _template_name = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Images\\TEMPLATE_EPP_17000_2021.xlsx";
            }
            bool template_used = false;
            if (EppRows.Count > 100 && File.Exists(_template_name))
            {
                File.Copy(_template_name, fileName);
                loBook = Workbook.Load(fileName);
                template_used = true;
                // The template must contain a sheet named "EPP" with the same three header rows,
                // since data still starts at row 3.
                loSheet = loBook.Worksheets["EPP"];
            }
            else
            {
                loBook = new Workbook();
                loBook.SetCurrentFormat(WorkbookFormat.Excel2007);
                loSheet = loBook.Worksheets.Add("EPP");
            }

            //creating new header
            Stream stream;
            var Headers = new string[] { "Panel Definition" };
            // iRow advances past each header row even when a template is used, so data always
            // begins at row 3 (rows 0 title, 1 groups, 2 column names).
            int iRow = 0;
            if (!template_used)
            {
                for (var i = 0; i < Headers.Length; i++)
                {
                    // Row 0 title spans columns 0 to 37, the full 38-column width of Headers2.
                    WorksheetMergedCellsRegion regions = loSheet.MergedCellsRegions.Add(iRow, 0, iRow, 37);
                    regions.CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.RoyalBlue);
                    regions.Value = Headers[i];
                    regions.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                    regions.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                    regions.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                    regions.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                }
            }
            iRow++;

            if (!template_used)
            {
                var Headers1 = new string[] { "", "Common Attributes", "Stiffener 1 Attributes", "Stiffener 2 Attributes", "EPP" };

                // Consecutive entries bound each group: columns 0–3 blank, 4–20 Common, 21–28
                // Stiffener 1, 29–36 Stiffener 2, 37 EPP.
                var endREgions = new int[] { -1, 3, 20, 28, 36, 37 };
                for (var i = 0; i < Headers1.Length; i++)
                {
                    WorksheetMergedCellsRegion regions = loSheet.MergedCellsRegions.Add(iRow, endREgions[i] + 1, iRow, endREgions[i + 1]);
                    regions.CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightBlue);
                    regions.Value = Headers1[i];
                    regions.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                    regions.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                    regions.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                    regions.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.Black);
                }
            }
            iRow++;

            var Headers2 = new string[] { "Panel Type",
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
"Elem List",
"Stiffener Profile",
"Stiffener Side",
"Corrosion Addition",
"Material Type",
"End Sniped",
"End boundary",
"S",
"Elem List",
"Stiffener Profile",
"Stiffener Side",
"Corrosion Addition",
"Material Type",
"End Sniped",
"End boundary",
"S",
"Radius"
};
            if (!template_used)
            {
                for (var i = 0; i < Headers2.Length; i++)
                {
                    // Column names go in row 2, which is also where the notes are attached later.
                    SetCellValue(loSheet.Rows[iRow].Cells[i], Headers2[i]);
                    loSheet.Rows[iRow].Cells[i].CellFormat.Fill = CellFill.CreateSolidFill(System.Drawing.Color.LightYellow);
                }
            }
            iRow++;

            int iRowStart = iRow;
            char[] delimiter = new char[] { '|' };
            // Each row string must split into at least 45 '|' fields; a shorter row throws
            // IndexOutOfRangeException, which is not caught here.
            for (int ij = 0; ij < EppRows.Count; ij++)
            {
                string[] dataVals = EppRows[ij].Split(delimiter);
                int iColCounter = 0;
                // Fields 0–20 go straight to columns 0–20, so iColCounter equals ii in this loop.
                for (int ii = 0; ii <= 20; ii++, iColCounter++)
                {
                    SetCellValue(loSheet.Rows[iRowStart + ij].Cells[iColCounter], dataVals[ii]);

                    if (!template_used)
                    {
                        var CellDataValid = new ListDataValidationRule();
                        // The switch casts the column index to ExcelEPP_2021, so each case matches
                        // only when that member's numeric value equals the column position.
                        switch ((ExcelEPP_2021)iColCounter)
                        {
                            case ExcelEPP_2021.PanelType:
                                //add valid values to column
                                CellDataValid.SetValues(new string[] { "EPP" });
                                loSheet.Rows[iRowStart + ij].Cells[iColCounter].DataValidationRule = CellDataValid;
                                break;
                            case ExcelEPP_2021.PanelGeometry:
                                //add valid values to column
                                CellDataValid.SetValues(new string[] { "DELETE", "" });
                                loSheet.Rows[iRowStart + ij].Cells[iColCounter].DataValidationRule = CellDataValid;
                                break;
                            case ExcelEPP_2021.AssessmentMethod:
                                CellDataValid.SetValues(new string[] { "SP-A", "SP-B", "UP-A", "UP-B" });
                                loSheet.Rows[iRowStart + ij].Cells[iColCounter].DataValidationRule = CellDataValid;
                                break;
                            case ExcelEPP_2021.MaterialType:
                                CellDataValid.SetValues(new string[] { "MILD", "HT27", "HT32", "HT34", "HT36", "HT40" });
                                loSheet.Rows[iRowStart + ij].Cells[iColCounter].DataValidationRule = CellDataValid;
                                break;
                        }
                    }
                }
                // Fields 29–44 are packed into columns 21–36, skipping fields 22–28; iColCounter
                // continues from 21 and finishes at 37.
                for (int ii = 29; ii <= 44; iColCounter++, ii++)
                {
                    SetCellValue(loSheet.Rows[iRowStart + ij].Cells[iColCounter], dataVals[ii]);

                    if (!template_used)
                    {
                        var CellDataValid = new ListDataValidationRule();
                        switch ((ExcelEPP_2021)iColCounter)
                        {
                            case ExcelEPP_2021.Stiff1MaterialType:
                            case ExcelEPP_2021.Stiff2MaterialType:
                                //add valid values to column
                                CellDataValid.SetValues(new string[] { "MILD", "HT27", "HT32", "HT34", "HT36", "HT40" });
                                loSheet.Rows[iRowStart + ij].Cells[iColCounter].DataValidationRule = CellDataValid;
                                break;
                            case ExcelEPP_2021.Stiff1Endboundary:
                            case ExcelEPP_2021.Stiff2Endboundary:
                                //add valid values to column
                                CellDataValid.SetValues(new string[] { "Both Ends Fixed", "Both ends simply supported", "One end fixed and one end simply supported" });
                                loSheet.Rows[iRowStart + ij].Cells[iColCounter].DataValidationRule = CellDataValid;
                                break;
                            case ExcelEPP_2021.Stiff1EndSniped:
                            case ExcelEPP_2021.Stiff2EndSniped:
                                // Projects on the July 2018 rule version or later get the extra
                                // "Sniped at one end" option.
                                if (ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2018)
                                {
                                    CellDataValid.SetValues(new string[] { "Continuous", "Sniped at both ends", "Sniped at one end" });
                                }
                                else if (ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2018)
                                {
                                    CellDataValid.SetValues(new string[] { "Continuous", "Sniped at both ends" });
                                }
                                loSheet.Rows[iRowStart + ij].Cells[iColCounter].DataValidationRule = CellDataValid;
                                break;
                            case ExcelEPP_2021.Stiff1StiffenerSide:
                            case ExcelEPP_2021.Stiff2StiffenerSide:
                                //add valid values to column
                                CellDataValid.SetValues(new string[] { "1", "-1" });
                                loSheet.Rows[iRowStart + ij].Cells[iColCounter].DataValidationRule = CellDataValid;
                                break;
                        }
                    }
                }
                //radius string
                SetCellValue(loSheet.Rows[iRowStart + ij].Cells[iColCounter], dataVals[21]);

            }

            //add the notes
            if (!template_used)
            {
                // Notes are indexed by column, so this array must stay the same length and order
                // as Headers2.
                var Notes = new string[] { "Panel Type: EPP",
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
                for (var i = 0; i < Headers2.Length; i++)
                {
                    var comment = new WorksheetCellComment();
                    var formattedString = new FormattedString(Notes[i]);
                    // Indices 23 and 31 are the two Stiffener Side notes, whose multi-line text
                    // gets a larger box.
                    if (i == 23 || i == 31)
                    {
                        comment.SetBoundsInTwips(loSheet, new System.Windows.Rect(0, 0, 5000, 2000));
                    }
                    else
                    {
                        comment.SetBoundsInTwips(loSheet, new System.Windows.Rect(0, 0, 4000, 1000));
                    }
                    comment.Text = formattedString;
                    loSheet.Rows[2].Cells[i].Comment = comment;
                }
            }

            // The template copy is already at fileName, so Save overwrites it in place; the built
            // workbook is streamed to a new file because the old one was deleted above.
            if (template_used)
            {
                loBook.Save(fileName);
            }
            else
            {
                // OpenOrCreate creates the file, since any earlier copy was deleted at the start
                // of the export.
                stream = new FileStream(fileName, FileMode.OpenOrCreate, FileAccess.Write);
                loBook.Save(stream);
                stream.Flush();
                stream.Close();
            }
        }
    }
}
