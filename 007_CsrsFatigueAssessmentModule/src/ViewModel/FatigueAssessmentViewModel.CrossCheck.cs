/*
 * Copies fatigue assessment results from per-hotspot CSV reports into Excel cross-check workbooks.
 * ProcessCrossCheckInputs reads the "FatigueCCInput" control sheet of CCInput.xlsx and collects
 * the matching hotspot definitions into a caller's list. ProcessCrossCheckOutputs walks the same
 * control sheet and classifies each hotspot from that list into the shared type flags. It then
 * finds the result block in the rule-version FA_<hotspot>.csv report whose total damage matches,
 * and writes each labelled section into consecutive columns of a target sheet. SaveFatigueRows and
 * SaveFatigue1and2Rows share a line cursor passed by ref, so each call leaves it just past the
 * lines it consumed and the next heading search continues from there. Problems are reported
 * through ShowLogMessage, and exceptions inside the two process methods are caught and logged.
 */
using System;
using System.Diagnostics;
using Csrs.Common.Base;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Common;
using System.Collections.ObjectModel;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities;
using Csrs.Stage2.Common;
using Csrs.Common.CommonEntities.Enumeration;
using System.Linq;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.ServiceLocation;
using System.IO;
using Infragistics.Documents.Excel;
using Csrs.DataModel.Entities.Enums;
using LogCategory = Csrs.Common.CommonEntities.Enumeration.EnumCategory;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// Copies one block of per-loading-condition rows into a single worksheet column. The
        /// expected layout is a "LoadingCondition" line, then a FullLoad row, then either a
        /// NormalBallast row or an ALTLoadFull row followed by NormalBallast and HvBallast rows.
        /// Fields 1 to 8 of each data row go down eight consecutive cells, while field 0 is the row
        /// label. The blocks therefore land at outputrow, outputrow+8, outputrow+16 and
        /// outputrow+24. Curline ends just past the last line read.
        /// </summary>
        private void SaveFatigueRows(string[] ilines, ref int Curline, int Endline, ref Worksheet ows, int outputrow, int outputcol)
        {
            // The first line is taken, and the cursor advanced, before the range check, so the
            // header line is consumed even when the method returns at once.
            string iline = ilines[Curline++];
            bool bALT = false;

            // Endline is compared after each increment, so reading stops once the cursor has moved
            // beyond the caller's block bound.
            if (Curline > Endline)
                return;

            if (iline == "" || iline == null)
            {
                ShowLogMessage(LogCategory.Error, "LoadingCondition row not found");
                return;
            }
            // Only the first comma field is compared, so any text after "LoadingCondition," is
            // accepted.
            if (iline.Split(',')[0] != "LoadingCondition")
            {
                ShowLogMessage(LogCategory.Error, "LoadingCondition row not found");
                return;
            }

            if (Curline > Endline)
                return;
            // The line right after the header is taken as the FullLoad row, without checking its
            // label.
            iline = ilines[Curline++];
            if (iline == "" || iline == null)
            {
                ShowLogMessage(LogCategory.Error, "FullLoad row not found");
                return;
            }
            // Example: "FullLoad,a,b,c,d,e,f,g,h" puts a in row outputrow and h in row
            // outputrow+7, all in column outputcol.
            var fields = iline.Split(',');
            for (int i = 0; i < 8 && i < fields.Count(); i++)
            {
                ows.Rows[outputrow + i].Cells[outputcol].Value = fields[i + 1];
            }

            if (Curline > Endline)
                return;
            // The second data row is either the NormalBallast row or the first of the four-row
            // alternate set.
            iline = ilines[Curline++];
            if (iline == "" || iline == null)
            {
                ShowLogMessage(LogCategory.Error, "ALTLoadFull/NormalBallast row not found");
                return;
            }
            // A row containing "ALTLoadFull" switches on the two extra reads below.
            if (iline.Contains("ALTLoadFull"))
                bALT = true;

            fields = iline.Split(',');
            for (int i = 0; i < 8 && i < fields.Count(); i++)
            {
                ows.Rows[outputrow + 8 + i].Cells[outputcol].Value = fields[i + 1];
            }
            // Without the alternate row, only rows outputrow to outputrow+15 are written, and the
            // cursor stays just after the second data row.
            if (bALT)
            {
                if (Curline > Endline)
                    return;
                iline = ilines[Curline++];
                if (iline == "" || iline == null)
                {
                    ShowLogMessage(LogCategory.Error, "NormalBallast row not found");
                    return;
                }
                fields = iline.Split(',');
                for (int i = 0; i < 8 && i < fields.Count(); i++)
                {
                    ows.Rows[outputrow + 16 + i].Cells[outputcol].Value = fields[i + 1];
                }

                if (Curline > Endline)
                    return;
                iline = ilines[Curline++];
                if (iline == "" || iline == null)
                {
                    ShowLogMessage(LogCategory.Error, "HvBallast row not found");
                    return;
                }
                fields = iline.Split(',');
                for (int i = 0; i < 8 && i < fields.Count(); i++)
                {
                    ows.Rows[outputrow + 24 + i].Cells[outputcol].Value = fields[i + 1];
                }
            }
        }
        /// <summary>
        /// Walks the same line layout as SaveFatigueRows, but each data row carries sixteen values.
        /// Fields 1 to 8 go into column outputcol and fields 9 to 16 into column outputcol+1, and
        /// both columns use the same eight output rows per loading condition. The caller uses it
        /// for sections that report two quantities side by side, and advances its column by two
        /// afterwards.
        /// </summary>
        private void SaveFatigue1and2Rows(string[] ilines, ref int Curline, int Endline, ref Worksheet ows, int outputrow, int outputcol)
        {
            string iline = ilines[Curline++];
            bool bALT = false;

            if (Curline > Endline)
                return;

            if (iline == "" || iline == null)
            {
                ShowLogMessage(LogCategory.Error, "LoadingCondition row not found");
                return;
            }
            if (iline.Split(',')[0] != "LoadingCondition")
            {
                ShowLogMessage(LogCategory.Error, "LoadingCondition row not found");
                return;
            }

            if (Curline > Endline)
                return;
            iline = ilines[Curline++];
            if (iline == "" || iline == null)
            {
                ShowLogMessage(LogCategory.Error, "FullLoad row not found");
                return;
            }
            // Fields 1 to 8 fill column outputcol, rows outputrow to outputrow+7, exactly as in
            // SaveFatigueRows.
            var fields = iline.Split(',');
            for (int i = 0; i < 8 && i < fields.Count(); i++)
            {
                ows.Rows[outputrow + i].Cells[outputcol].Value = fields[i + 1];
            }
            // Here i runs from 8 to 15, so fields[i + 1] reads fields 9 to 16, and outputrow + i -
            // 8 maps them back to rows outputrow to outputrow+7 of the next column.
            for (int i = 8; i < 16 && i < fields.Count(); i++)
            {
                ows.Rows[outputrow + i - 8].Cells[outputcol+1].Value = fields[i + 1];
            }

            if (Curline > Endline)
                return;
            iline = ilines[Curline++];
            if (iline == "" || iline == null)
            {
                ShowLogMessage(LogCategory.Error, "ALTLoadFull/NormalBallast row not found");
                return;
            }
            // As in SaveFatigueRows, this label decides whether two more condition rows follow.
            if (iline.Contains("ALTLoadFull"))
                bALT = true;

            fields = iline.Split(',');
            for (int i = 0; i < 8 && i < fields.Count(); i++)
            {
                ows.Rows[outputrow + 8 + i].Cells[outputcol].Value = fields[i + 1];
            }
            // The row offset is folded into i: for i = 8 to 15 the rows are outputrow+8 to
            // outputrow+15, matching the first-column cells written just above.
            for (int i = 8; i < 16 && i < fields.Count(); i++)
            {
                ows.Rows[outputrow + i].Cells[outputcol + 1].Value = fields[i + 1];
            }
            // NormalBallast and HvBallast rows follow only in the alternate four-row layout.
            if (bALT)
            {
                if (Curline > Endline)
                    return;
                iline = ilines[Curline++];
                if (iline == "" || iline == null)
                {
                    ShowLogMessage(LogCategory.Error, "NormalBallast row not found");
                    return;
                }
                fields = iline.Split(',');
                for (int i = 0; i < 8 && i < fields.Count(); i++)
                {
                    ows.Rows[outputrow + 16 + i].Cells[outputcol].Value = fields[i + 1];
                }
                // Here outputrow+8+i for i = 8 to 15 gives rows outputrow+16 to outputrow+23, the
                // same rows as the first-column loop above.
                for (int i = 8; i < 16 && i < fields.Count(); i++)
                {
                    ows.Rows[outputrow + 8 + i].Cells[outputcol + 1].Value = fields[i + 1];
                }

                if (Curline > Endline)
                    return;
                iline = ilines[Curline++];
                if (iline == "" || iline == null)
                {
                    ShowLogMessage(LogCategory.Error, "HvBallast row not found");
                    return;
                }
                // This is the HvBallast row. Its first column uses rows outputrow+24 to
                // outputrow+31. In the loop below, outputrow+16+i for i = 8 to 15 gives the same
                // range in the second column.
                fields = iline.Split(',');
                for (int i = 0; i < 8 && i < fields.Count(); i++)
                {
                    ows.Rows[outputrow + 24 + i].Cells[outputcol].Value = fields[i + 1];
                }
                for (int i = 8; i < 16 && i < fields.Count(); i++)
                {
                    ows.Rows[outputrow + 16 + i].Cells[outputcol + 1].Value = fields[i + 1];
                }
            }
        }

        /// <summary>
        /// For each row of the control sheet whose target workbook exists, adds every
        /// HotSpotLocation entry carrying that hotspot name to lstHotSpotLocation, skipping entries
        /// already present. A missing target file or an unknown hotspot is logged and the loop
        /// moves on. An exception is logged and ends the loop, and the entries added so far stay in
        /// the list.
        /// </summary>
        private void ProcessCrossCheckInputs(ref ObservableCollection<FatigueHotSpotDefinition> lstHotSpotLocation)
        {
             // The field is assigned before the existence check, so it is set even when
             // CCInput.xlsx is missing.
             m_CCLogFileName=PathResource.Instance.CSRFEAFolder + "\\CC\\CC.log";

            string strCCInputsFile = PathResource.Instance.CSRFEAFolder + "\\CC\\CCInput.xlsx";
            if (!File.Exists(strCCInputsFile))
            {
                ShowLogMessage(LogCategory.Error, "CCInput.xlsx file is missing");
                return;
            }

            try
            {
                Workbook ccinput = Workbook.Load(strCCInputsFile, new WorkbookLoadOptions());
                // Sheet lookup is by name, so the control workbook must contain a sheet called
                // "FatigueCCInput".
                Worksheet wso = ccinput.Worksheets["FatigueCCInput"];

                int iRows = wso.Rows.Count();
                // Row 0 holds headings, so data starts at row 1. Column 0 is the hotspot name and
                // column 1 is the target workbook name, relative to the CC folder.
                for (int i = 1; i < iRows; i++)
                {
                    // A row whose first cell is empty is skipped, so blank rows between entries do
                    // no harm.
                    if (wso.Rows[i] == null || wso.Rows[i].Cells[0] == null || wso.Rows[i].Cells[0].Value == null)
                        continue;
                    string strhs = wso.Rows[i].Cells[0].Value.ToString();
                    // Column 1 is read without a null check, so a row with a name but no file name
                    // throws and ends the loop through the catch below.
                    string strFileName = PathResource.Instance.CSRFEAFolder + "\\CC\\" + wso.Rows[i].Cells[1].Value.ToString();
                    if (!File.Exists(strFileName))
                    {
                        ShowLogMessage(LogCategory.Error, "File not found " + strFileName);
                        continue;
                    }
                    bool bFoundTheSheet = false;
                    // Every entry with the name is considered, not just the first, so several
                    // definitions sharing one name are all collected.
                    for (int t = 0; t < HotSpotLocation.Count; t++)
                    {
                        if (HotSpotLocation[t].strFatigueHotSpot == strhs)
                        {
                            bFoundTheSheet = true;
                            // The Contains check makes repeated control rows for the same hotspot
                            // harmless.
                            if (!lstHotSpotLocation.Contains(HotSpotLocation[t]))
                            {
                                lstHotSpotLocation.Add(HotSpotLocation[t]);
                            }
                        }
                    }
                    // The hotspot is reported only when no entry matched at all.
                    if (!bFoundTheSheet)
                    {
                        ShowLogMessage(LogCategory.Error, "Hotspot " + strhs + " not found ");
                    }
                }
            }
            catch (Exception e)
            {
                ShowLogMessage(LogCategory.Error, "CC Exception - " + e.Message);
            }
        }

        /// <summary>
        /// Maps the current project's applied rule version to text. ProcessCrossCheckOutputs uses
        /// this text both as the top folder of the FA_*.csv report path and as a label written into
        /// the output sheet.
        /// </summary>
        private string RuleVersionString()
        {
            // Used when there is no current project.
            EnumRuleVersions en = EnumRuleVersions.July_2015;
            ProjectModel prjInfo = CurrentProject();
            if (prjInfo != null)
                en = prjInfo.RuleVersionApplied.Value;

            switch (en)
            {
                case EnumRuleVersions.July_2012: return "July_2012";
                case EnumRuleVersions.February_2013: return "February_2013";
                case EnumRuleVersions.April_2013: return "April_2013";
                case EnumRuleVersions.July_2015: return "July_2015";
                case EnumRuleVersions.July_2017: return "July_2017";
                case EnumRuleVersions.July_2018: return "July_2018";
                case EnumRuleVersions.July_2019: return "July_2019";
                case EnumRuleVersions.July_2020: return "July_2020";
                // Enum values without their own case fall back to the same text as the no-project
                // default.
                default:
                    return "July_2015";
            }
        }

        /// <summary>
        /// Main cross-check writer. For each control row it classifies the hotspot, picks the
        /// matching result block from the report, and writes that block section by section starting
        /// at the cell named in the row. It then saves the target workbook. Control columns: 0
        /// hotspot, 1 workbook file, 2 sheet name, 3 and 4 output row and column, 5 and 6 row and
        /// column for the "Fatigue Parameter" sheet, 7 expected total damage. The whole loop sits
        /// inside one try, so an exception on any row stops all later rows.
        /// </summary>
        private void ProcessCrossCheckOutputs(ref ObservableCollection<FatigueHotSpotDefinition> lstHotSpotLocation)
        {
            try
            {
                // The same control workbook as in ProcessCrossCheckInputs is read again, with the
                // same header-skipping rule.
                string strCCInputsFile = PathResource.Instance.CSRFEAFolder + "\\CC\\CCInput.xlsx";
                if (!File.Exists(strCCInputsFile))
                {
                    ShowLogMessage(LogCategory.Error, "CCInput.xlsx file is missing");
                    return;
                }

                Workbook ccinput = Workbook.Load(strCCInputsFile, new WorkbookLoadOptions());
                Worksheet wso = ccinput.Worksheets["FatigueCCInput"];
                int iRows = wso.Rows.Count();
                int iStart = 1; // header starts at 0
                // The executable is named by a relative path, so the lookup depends on the process
                // working directory. Its file version becomes part of the label written beside
                // each output block.
                FileVersionInfo fvi = FileVersionInfo.GetVersionInfo("CSRFEANALYSIS.exe");
                string ver = string.Format("{0}", fvi.FileVersion);
                // Current date
                string curdate = DateTime.Now.ToShortDateString();
                // The version text and the date are computed once, before the loop, so every block
                // written in one run carries the same label.
                for (int i = iStart; i < iRows; i++)
                {
                    if (wso.Rows[i] == null || wso.Rows[i].Cells[0] == null || wso.Rows[i].Cells[0].Value == null)
                        continue;
                    string strhs = wso.Rows[i].Cells[0].Value.ToString();

                    // These flags are view-model fields. They are reset for each control row so
                    // one hotspot's classification never carries over to the next, and this method
                    // only sets them.
                    typebase = false;
                    typeweb = false;
                    typeweb2 = false;
                    isBracketToeType = false;
                    typerhopperknuckle = false;
                    typeflange = false;
                    // Only the first definition with the matching name is classified. The break at
                    // the end of the match leaves the loop even when no flag was set.
                    foreach (FatigueHotSpotDefinition obj in lstHotSpotLocation)
                    {
                        if (strhs == obj.strFatigueHotSpot)
                        {
                            // Structure type and weld class are compared as the decimal text of
                            // their enum values; for example, a weld class whose value is 12
                            // becomes "12".
                            string strtype = ((int)obj.eStructureType).ToString();
                            FatigueJointType et = obj.jointclassType;
                            string strJunc = ((int)obj.EnumWeldClass).ToString();
                            // For this joint class the tests run in a fixed order, and the first
                            // that matches sets its flag and ends the search. Example: structure
                            // type 11 with weld class 2 fails the bracket-toe test, which excludes
                            // "2", and ends in typeweb2. Type 11 with weld class 3 passes that
                            // test.
                            if (et == FatigueJointType.Both_Subdiv_Stringer)
                            {
                                if (strtype == "1" && strJunc == "6" ||
                                    strtype == "5" && strJunc == "2" ||
                                    strtype == "6" && strJunc == "4" ||
                                    strtype == "8" && strJunc == "2" ||
                                    (strtype == "9") && (strJunc == "2" || strJunc == "3") ||
                                    (strtype == "16") && strJunc == "2" ||
                                    (strtype == "17") && strJunc == "2" ||
                                    (strtype == "19") && strJunc == "5"
                                    )
                                {
                                    typeweb = true;
                                    break;
                                }
                                else if (strtype == "5" && strJunc == "1" ||
                                        strtype == "6" && strJunc == "2" ||
                                        strtype == "8" && strJunc == "1" ||
                                        (strtype == "10") && (strJunc == "1" || strJunc == "2") ||
                                        (strtype == "13") && (strJunc == "1" || strJunc == "2" || strJunc == "3") ||
                                        (strtype == "14") && strJunc == "4" ||
                                        (strtype == "12") && (strJunc == "12") ||
                                        (strtype == "15") && (strJunc == "1" || strJunc == "2" || strJunc == "3" || strJunc == "4" ) ||
                                        (strtype == "11") && ((int)obj.EnumWeldClass < 12 && strJunc != "2") ||
                                        (strtype == "16") && strJunc == "1" ||
                                        (strtype == "17") && strJunc == "1" ||
                                        (strtype == "19") && (strJunc == "2" || strJunc == "3" || strJunc == "6" || strJunc == "7" )
                                        )
                                {
                                    // Example: structure type 6 with weld class 2 fails the first
                                    // test, which needs class 4 for type 6, and is marked as a
                                    // bracket toe here.
                                    isBracketToeType = true;
                                    break;
                                }
                                else if (strtype=="2" && (strJunc == "1" || strJunc == "2" || strJunc == "3") ||
                                        strtype == "7" && (strJunc == "1" || strJunc == "2"))
                                {
                                    // Structure types 2 and 7 with their low weld classes go here.
                                    // Their higher classes fall through to the last test.
                                    typerhopperknuckle = true;
                                    break;
                                }
                                else if ((strtype == "1") && (strJunc == "1" || strJunc == "2") ||
                                    (strtype == "3") && (strJunc == "1" || strJunc == "2") ||
                                    (strtype == "4") && (strJunc == "1" || strJunc == "2") ||
                                    (strtype == "18") && (strJunc == "1" || strJunc == "2")
                                    )
                                {
                                    // Types 1, 3, 4 and 18 with weld classes 1 or 2 are flange
                                    // joints. Classes 3 to 5 of the same types reach the typeweb2
                                    // test below.
                                    typeflange = true;
                                    break;
                                }
                                else if ((strtype == "1") && (strJunc == "3" || strJunc == "4" || strJunc=="5") ||
                                    (strtype == "3") && (strJunc == "3" || strJunc == "4" || strJunc == "5") ||
                                    (strtype == "4") && (strJunc == "3" || strJunc == "4" || strJunc == "5") ||
                                    (strtype == "2" ) && (strJunc == "4" || strJunc == "5" || strJunc == "6") ||
                                    (strtype == "11" && strJunc=="2") ||
                                    (strtype=="7") && (strJunc == "3" || strJunc == "4" || strJunc == "5" )||
                                    (strtype == "18") && (strJunc == "3" || strJunc == "4" || strJunc == "5")
                                    )
                                {
                                    // Last group. A pair that matches no test leaves every flag
                                    // false.
                                    typeweb2 = true;
                                    break;
                                }
                            }
                            else
                            {
                                // Bottom TYPE
                                if ((strtype=="6"&& (strJunc=="1"|| strJunc=="3")) ||
                                    strtype=="9" && (strJunc=="1") ||
                                    (strtype=="11") && (strJunc=="5") ||
                                    (strtype=="19") && (strJunc=="1"|| strJunc=="4")
                                    )
                                {
                                    // Other joint classes can only be marked as base type; any
                                    // other pair leaves all flags false.
                                    typebase = true;
                                    break;
                                }
                            }
                            // Ends the search after the first definition with this name, whether
                            // or not a flag was set.
                            break;
                        }
                    }
                    // The target file is checked after classification, so the flags are set even
                    // when the row is then skipped.
                    string strFileName = PathResource.Instance.CSRFEAFolder + "\\CC\\" + wso.Rows[i].Cells[1].Value.ToString();
                    if (!File.Exists(strFileName))
                    {
                        ShowLogMessage(LogCategory.Error, "File not found " + strFileName);
                        continue;
                    }

                    // The target workbook is loaded fresh for each control row and saved only at
                    // the very end of a row. Any earlier continue therefore discards what this row
                    // wrote.
                    Workbook wbon = Workbook.Load(strFileName, new WorkbookLoadOptions());
                    string strSheetName = wso.Rows[i].Cells[2].Value.ToString();
                    // Column 2 names the sheet that receives the result sections. The "Fatigue
                    // Parameter" sheet of the same workbook receives the group line.
                    Worksheet ws = wbon.Worksheets[strSheetName];
                    Worksheet fp = wbon.Worksheets["Fatigue Parameter"];
                    
                    string tc5 = "";
                    if (wso.Rows[i].Cells[7].Value != null)
                        tc5 = wso.Rows[i].Cells[7].Value.ToString();

                    // An empty column 7 leaves the expected damage at 0, which makes the scan
                    // below take the first result block in the report.
                    float total_damage = 0;
                    if (tc5 != null && tc5 != "" )
                        total_damage = float.Parse(tc5);

                    // The path is relative to the working directory, with the rule version text as
                    // its top folder, e.g. <version>\FatigueAssessment\FA_<hotspot>.csv.
                    string strFile = RuleVersionString() + "\\FatigueAssessment\\FA_" + strhs + ".csv";
                    if (!File.Exists(strFile))
                    {
                        ShowLogMessage(LogCategory.Error, "File not found " + strFile);
                        continue;
                    }
                    string[] ilines = File.ReadAllLines(strFile);
                    int iCurline = 0;
                    int iEnd = ilines.Length;
                    int iStrt = 0;
                    bool foundatype = false;
                    int iFoundTCAt = 0;
                    // Scans for the result block to copy. A "Group Name" line marks a block start,
                    // and iStrt becomes the index of the line after it. A "Total Fatigue Damage"
                    // line is followed by a value line whose field 1 is the block's total. The
                    // block is accepted when no total was expected or when the two totals differ
                    // by less than 0.01. iFoundTCAt is then set just past that value line and
                    // bounds every later search.
                    while (iCurline < iEnd)
                    {
                        if (ilines[iCurline] == null || ilines[iCurline] == "")
                        {
                            iCurline++; continue;
                        }

                        string[] fiel = ilines[iCurline++].Split(',');
                        if (fiel[0] == "Group Name")
                        {
                            iStrt = iCurline;
                        }
                        else if (fiel[0] == "Total Fatigue Damage")
                        {
                            // Example: expected 0.25 with report totals 0.40 and then 0.253. The
                            // first block is passed over, the second is accepted since |0.253 -
                            // 0.25| = 0.003, and iStrt by then points at the second group's first
                            // line.
                            fiel = ilines[iCurline++].Split(',');
                            float curtotaldamage = float.Parse(fiel[1]);
                            // float.Parse runs before this test, so an unparsable total throws
                            // even when no total was expected, and the catch ends the whole run.
                            if (total_damage ==0)
                            {
                                iFoundTCAt = iCurline;
                                foundatype = true;
                                break;
                            }
                            else if ( Math.Abs( curtotaldamage- total_damage) < 0.01f )
                            {
                                iFoundTCAt = iCurline;
                                foundatype = true;
                                break;
                            }
                        }
                    }
                    // Without a matching block the row is skipped and its workbook is left
                    // unchanged.
                    if (!foundatype)
                        continue;

                    // Columns 5 and 6 give the position in the "Fatigue Parameter" sheet. A failed
                    // parse leaves row or column 0.
                    string lr = wso.Rows[i].Cells[5].Value.ToString();
                    int iRow= 0;
                    int.TryParse(lr, out iRow);
                    string lc = wso.Rows[i].Cells[6].Value.ToString();
                    int iCol = 0;
                    int.TryParse(lc, out iCol);
                    SaveFatigueParameterRow(ilines[iStrt], ref fp, iRow, iCol);
                    // Searches only inside the chosen block. On a match the cursor sits just after
                    // the HS1 heading, where SaveFatigueRows expects the LoadingCondition line.
                    iCurline = iStrt + 1;
                    while (iCurline < iFoundTCAt)
                    {
                        string line = ilines[iCurline++];
                        if (line == null || line == "")
                        {
                            continue;
                        }
                        else if (line.Split(',')[0] != "Principal Hot Spot Stress Range DeltaSigma HS1 in N/mm2")
                        {
                            continue;
                        }
                        else
                        {
                            foundatype = true;
                            break;
                        }
                    }
                    if (!foundatype)
                        continue;
                   
                    // Columns 3 and 4 give the top-left data cell of the output. The three cells
                    // five to three columns to its left receive the program version, the rule
                    // version and the date, so the column must be at least 5.
                    string lr1 = wso.Rows[i].Cells[3].Value.ToString();
                    int iRow1 = 0;
                    int.TryParse(lr1, out iRow1);
                    string lc1 = wso.Rows[i].Cells[4].Value.ToString();
                    int iCol1 = 0;
                    int.TryParse(lc1, out iCol1);
                    ws.Rows[iRow1].Cells[iCol1 - 5].Value = "CSR FEA v" + ver;
                    ws.Rows[iRow1].Cells[iCol1 - 4].Value = RuleVersionString();
                    ws.Rows[iRow1].Cells[iCol1 - 3].Value = curdate;
                    // HS1 values go into column iCol1, and each later section moves one or two
                    // columns to the right. With a start column of 10: HS2 goes to 11, Sigmamean1
                    // to 12, Sigmamean2 to 13, Fmean to 14-15, DeltaSigmaFS1/FS2 to 16-17,
                    // DeltaSigma FS to 18, the damage pair to 19-20 and the totals to 21-23.
                    SaveFatigueRows(ilines, ref iCurline, iFoundTCAt, ref ws, iRow1, iCol1);

                    foundatype = false;
                    // Each heading search continues from where the previous write stopped, so the
                    // sections must appear in this order. If the HS2 heading is absent, nothing
                    // more is written and the row's earlier writes are not saved.
                    while (iCurline < iFoundTCAt)
                    {
                        string line = ilines[iCurline++];
                        if (line == null || line == "")
                        {
                            continue;
                        }
                        else if (line.Split(',')[0] != "Principal Hot Spot Stress Range DeltaSigma HS2 in N/mm2")
                        {
                            continue;
                        }
                        else
                        {
                            foundatype = true;
                            break;
                        }
                    }
                    if (foundatype)
                    {
                        // One column right of HS1.
                        iCol1 += 1;
                        SaveFatigueRows(ilines, ref iCurline, iFoundTCAt, ref ws, iRow1, iCol1);

                        foundatype = false;
                        while (iCurline < iFoundTCAt)
                        {
                            string line = ilines[iCurline++];
                            if (line == null || line == "")
                            {
                                continue;
                            }
                            else if (line.Split(',')[0] != "Mean Stresses Components Sigmamean1 i(j) in N/mm2")
                            {
                                continue;
                            }
                            else
                            {
                                foundatype = true;
                                break;
                            }
                        }
                        if (foundatype)
                        {
                            // Sigmamean1 goes one column right of HS2.
                            iCol1 += 1;
                            SaveFatigueRows(ilines, ref iCurline, iFoundTCAt, ref ws, iRow1, iCol1);

                            foundatype = false;
                            while (iCurline < iFoundTCAt)
                            {
                                string line = ilines[iCurline++];
                                if (line == null || line == "")
                                {
                                    continue;
                                }
                                else if (line.Split(',')[0] != "Mean Stresses Components Sigmamean2 i(j) in N/mm2")
                                {
                                    continue;
                                }
                                else
                                {
                                    foundatype = true;
                                    break;
                                }
                            }
                            if (foundatype)
                            {
                                // Sigmamean2 goes one column right of Sigmamean1.
                                iCol1 += 1;
                                SaveFatigueRows(ilines, ref iCurline, iFoundTCAt, ref ws, iRow1, iCol1);

                                foundatype = false;
                                // Unlike the other headings, this one is matched with Contains, so
                                // extra text in the first field still counts.
                                while (iCurline < iFoundTCAt)
                                {
                                    string line = ilines[iCurline++];
                                    if (line == null || line == "")
                                    {
                                        continue;
                                    }
                                    else if (line.Split(',')[0].Contains("Fmean in N/mm2- using DeltaSigma HS1 i(j) and DeltaSigma HS2 i(j)"))
                                    {
                                        foundatype = true;
                                        break;
                                    }
                                    else
                                    {
                                        continue;
                                    }
                                }
                                iCol1 += 1;
                                // The two Fmean values per condition go into iCol1 and iCol1+1,
                                // which is why the next section moves two columns.
                                SaveFatigue1and2Rows(ilines, ref iCurline, iFoundTCAt, ref ws, iRow1, iCol1);

                                foundatype = false;
                                while (iCurline < iFoundTCAt)
                                {
                                    string line = ilines[iCurline++];
                                    if (line == null || line == "")
                                    {
                                        continue;
                                    }
                                    else if (line.Split(',')[0] != "DeltaSigmaFS1 i(j) and DeltaSigmaFS2  i(j) in N/mm2")
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        foundatype = true;
                                        break;
                                    }
                                }
                                if (foundatype)
                                {
                                    // Another two-column section, starting two columns right of
                                    // the Fmean start.
                                    iCol1 += 2;
                                    SaveFatigue1and2Rows(ilines, ref iCurline, iFoundTCAt, ref ws, iRow1, iCol1);

                                    foundatype = false;
                                    while (iCurline < iFoundTCAt)
                                    {
                                        string line = ilines[iCurline++];
                                        if (line == null || line == "")
                                        {
                                            continue;
                                        }
                                        else if (line.Split(',')[0] != "DeltaSigma FS i(j) in N/mm2")
                                        {
                                            continue;
                                        }
                                        else
                                        {
                                            foundatype = true;
                                            break;
                                        }
                                    }
                                    if (foundatype)
                                    {
                                        // A single-column section, starting after the two columns
                                        // of the previous section.
                                        iCol1 += 2;
                                        SaveFatigueRows(ilines, ref iCurline, iFoundTCAt, ref ws, iRow1, iCol1);

                                        foundatype = false;
                                        // The damage table that follows is read by fixed field
                                        // positions rather than through the row helpers.
                                        while (iCurline < iFoundTCAt)
                                        {
                                            string line = ilines[iCurline++];
                                            if (line == null || line == "")
                                            {
                                                continue;
                                            }
                                            else if (line.Split(',')[0].Contains("Elementry D_E(j) and Combined Fatigue Damage D(j)"))
                                            {
                                                foundatype = true;
                                                break;
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }
                                        // Without this heading the row ends here, and the workbook
                                        // is not saved.
                                        if (!foundatype)
                                            continue;

                                        // output Cells 19 and 20
                                        string nln="";
                                        string nln2="";
                                        // The loop runs at most once. It skips the column-header
                                        // line after the heading, then takes the FullLoad row and
                                        // the second condition row.
                                        while (iCurline < iFoundTCAt)
                                        {
                                            iCurline++;
                                            nln = ilines[iCurline++];
                                            nln2 = ilines[iCurline++];
                                            break;
                                        }
                                        // An empty row ends processing of this control row without
                                        // saving.
                                        if (nln == null || nln == "")
                                            continue;
                                        string[] clamp_line_v1 = nln.Split(',');
                                        if (nln2 == null || nln2 == "")
                                            continue;
                                        string[] clamp_line_v2 = nln2.Split(',');
                                        // As in SaveFatigueRows, an ALTLoadFull second row means
                                        // two more condition rows follow.
                                        bool bALT = false;
                                        if (nln2.Contains("ALTLoadFull"))
                                            bALT = true;

                                        // Field 18 goes to the first damage column and field 19 to
                                        // the next, at rows iRow1 and iRow1+8 like the other
                                        // sections.
                                        iCol1 += 1;
                                        ws.Rows[iRow1].Cells[iCol1].Value = clamp_line_v1[18];
                                        ws.Rows[iRow1+ 8].Cells[iCol1].Value = clamp_line_v2[18];
                                        iCol1 += 1;
                                        ws.Rows[iRow1].Cells[iCol1].Value = clamp_line_v1[19];
                                        ws.Rows[iRow1 + 8].Cells[iCol1].Value = clamp_line_v2[19];
                                        if (bALT)
                                        {
                                            string nlm="", nlmalt="";
                                            // The two following rows fill rows iRow1+16 and
                                            // iRow1+24 of the same two columns. They are read only
                                            // while the cursor is still inside the block.
                                            while (iCurline < iFoundTCAt)
                                            {
                                                nlm = ilines[iCurline++];
                                                nlmalt = ilines[iCurline++];
                                                break;
                                            }
                                            if (nlm == null || nlm == "")
                                                continue;
                                            string[] clamp_linem = nlm.Split(',');
                                            if (nlmalt == null || nlmalt == "")
                                                continue;
                                            string[] clamp_lineALT = nlmalt.Split(',');

                                            ws.Rows[iRow1+ 16].Cells[iCol1].Value = clamp_linem[19];
                                            ws.Rows[iRow1 + 24].Cells[iCol1].Value = clamp_lineALT[19];

                                            ws.Rows[iRow1+ 16].Cells[iCol1-1].Value = clamp_linem[18];
                                            ws.Rows[iRow1 + 24].Cells[iCol1-1].Value = clamp_lineALT[18];
                                        }


                                        // Looks for the block's own "Total Fatigue Damage"
                                        // heading. It lies before iFoundTCAt, because that bound
                                        // was set just past its value line.
                                        bool foundtot = false;
                                        while (iCurline < iFoundTCAt)
                                        {
                                            string line = ilines[iCurline++];
                                            if (line == null || line == "")
                                            {
                                                continue;
                                            }
                                            else if (line.Split(',')[0] != "Total Fatigue Damage")
                                            {
                                                continue;
                                            }
                                            else
                                            {
                                                foundtot = true;
                                                break;
                                            }
                                        }
                                        if (foundtot)
                                        {
                                            //output total damage CS
                                            while (iCurline < iFoundTCAt)
                                            {
                                                // The value line after the heading is taken, and the
                                                // cursor ends at or before iFoundTCAt.
                                                nln2 = ilines[iCurline++];
                                                break;
                                            }
                                            if (nln2 != null && nln2 != "")
                                            {
                                                clamp_line_v1 = nln2.Split(',');
                                                iCol1 += 1;
                                                // Fields 3, 4 and 1 of the total line go into the
                                                // three cells right of the damage pair.
                                                ws.Rows[iRow1].Cells[iCol1].Value = clamp_line_v1[3];
                                                ws.Rows[iRow1].Cells[iCol1+1].Value = clamp_line_v1[4];
                                                ws.Rows[iRow1].Cells[iCol1 + 2].Value = clamp_line_v1[1];

                                                // Overwrites the target workbook in place. The rest
                                                // of this row's output reaches disk only on this
                                                // path.
                                                wbon.Save(strFileName);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Logged once, and rows after the failing one are not processed.
                ShowLogMessage(LogCategory.Error, "CC Exception - " + e.Message);
            }
        }
    }
}
