/*
 * Runs the panel buckling rule engine on the current panel, stiffener and load case selection and,
 * when the CrossCheck app setting is positive, adds a cross-check pass driven by CC\CCInput.xlsx
 * in the working directory. The invocation method collects and deduplicates ids from m_Panels,
 * m_Stiffeners and TotalLoadCases. It merges in the load cases named by the spreadsheet, executes
 * the command and, only on success, records what was evaluated. The remaining helpers find result
 * rows by load case, panel and buckling type, write their fields into worksheet cells, append to
 * the log path set while reading inputs, and turn the project's rule version into text.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Csrs.DataModelEntities.Model;
using System.Collections.Generic;
using Csrs.DataModelModule;
using Csrs.Common.CommonEntities.Enumeration;
using Infragistics.Documents.Excel;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelBucklingViewModel : BaseViewModel
    {
        /// <summary>
        /// Keeps the panels just evaluated (the first id of each panel group Patran wrote) and
        /// the load cases evaluated on the activated model's panel buckling item: its results
        /// can be read back from the rule engine.
        /// </summary>
        private void StoreEvaluationRange()
        {
            // Empty panel groups are skipped because list[0] would throw on them; Distinct keeps a
            // panel that heads several groups from being stored twice.
            PrimeDataItem.EvaluatedPanels = m_Panels.Where(list => list.Count > 0).Select(list => list[0]).Distinct().ToList();
            ProcessLoadsInGUI();
            PrimeDataItem.HasResults = true;
            // Runs after HasResults is set, so the saved data carries the results flag and the
            // evaluated ranges together.
            Root.PanelBucklingModel.SerializePanelBucklingData();
        }

        /// <summary>
        /// Returns the engine's Execute code, where 0 means success; any other value has already
        /// been shown to the user through DisplayMessage.
        /// </summary>
        private int BucklingEvaluationRuleEngineInvocation()
        {
            ManagedPanelBuckling multiPanelRuleCmd = new ManagedPanelBuckling();

            List<int> panelData = new List<int>();
            // Panel groups can overlap, so all of them are flattened into one list and
            // deduplicated before the engine sees them.
            m_Panels.ForEach(list => panelData.AddRange(list));
            panelData = panelData.Distinct().ToList();
            multiPanelRuleCmd.setPanelListData(panelData);

            multiPanelRuleCmd.SetExportIntermediatePanelBucklingVerificationfiles(true);

            List<int> stiffenerData = new List<int>();
            m_Stiffeners.ForEach(list => stiffenerData.AddRange(list));
            stiffenerData = stiffenerData.Distinct().ToList();
            multiPanelRuleCmd.setStiffListData(stiffenerData);            


            multiPanelRuleCmd.setProjStiffeners(ModelManager.GetProjectStiffeners());

            ObservableCollection<LoadCase> loadCases = new ObservableCollection<LoadCase>();
            // The user's selected load cases come first; cross-check load cases are appended after
            // them below.
            loadCases.AddRange(ModelManager.GetLoadCases(TotalLoadCases));

            //CC Inputs
            int CrossCheck = 0;
            if (System.Configuration.ConfigurationManager.AppSettings["CrossCheck"] != null)
            {
                // int.Parse throws on a value that is not an integer; a missing key leaves
                // CrossCheck at 0 and skips every cross-check step.
                CrossCheck = int.Parse(System.Configuration.ConfigurationManager.AppSettings["CrossCheck"]);
            }
            if (CrossCheck > 0)
            {
                List<int> lcIds = new List<int>();
                List<int> panelIds = new List<int>();
                List<int> sLcIds = new List<int>();
                List<int> sPanelIds = new List<int>();
                List<int> cbhdLcIds = new List<int>();
                List<int> cbhdPanelIds = new List<int>();
                List<int> vssLcIds = new List<int>();
                List<int> vssPanelIds = new List<int>();
                // If CCInput.xlsx is missing, this returns with all eight lists empty, so the
                // loops below add nothing and SetCCInputs gets empty lists.
                ProcessCrossCheckInputs(ref lcIds, ref panelIds, ref sLcIds, ref sPanelIds, ref cbhdLcIds, ref cbhdPanelIds, ref vssLcIds, ref vssPanelIds);

                List<int> loadcaseList = new List<int>();
                for (int i = 0; i < lcIds.Count; ++i)
                {
                    // Only load cases not already selected are fetched, so a case the user chose
                    // is not added a second time to loadCases.
                    if (!TotalLoadCases.Contains(lcIds[i]))
                    {
                        loadcaseList.Add(lcIds[i]);
                    }
                }
                loadCases.AddRange(ModelManager.GetLoadCases(loadcaseList));
                loadcaseList.Clear();
                for (int i = 0; i < sLcIds.Count; ++i)
                {
                    if (!TotalLoadCases.Contains(sLcIds[i]))
                    {
                        loadcaseList.Add(sLcIds[i]);
                    }
                }
                loadCases.AddRange(ModelManager.GetLoadCases(loadcaseList));
                loadcaseList.Clear();
                for (int i = 0; i < cbhdLcIds.Count; ++i)
                {
                    if (!TotalLoadCases.Contains(cbhdLcIds[i]))
                    {
                        loadcaseList.Add(cbhdLcIds[i]);
                    }
                }
                loadCases.AddRange(ModelManager.GetLoadCases(loadcaseList));
                loadcaseList.Clear();
                for (int i = 0; i < vssLcIds.Count; ++i)
                {
                    if (!TotalLoadCases.Contains(vssLcIds[i]))
                    {
                        loadcaseList.Add(vssLcIds[i]);
                    }
                }
                loadCases.AddRange(ModelManager.GetLoadCases(loadcaseList));

                multiPanelRuleCmd.SetCCInputs(lcIds, panelIds, sLcIds, sPanelIds, cbhdLcIds, cbhdPanelIds, vssLcIds, vssPanelIds);
            }
            //CC Inputs

            multiPanelRuleCmd.setloadcase(loadCases);
            int returnVal = multiPanelRuleCmd.Execute();
            // A nonzero result leaves EvaluatedPanels and HasResults unchanged, so earlier results
            // stay as they were.
            if (returnVal != 0) 
            {
                multiPanelRuleCmd.DisplayMessage();
            }
            else 
            {
                StoreEvaluationRange();
            }
            // Runs whether or not Execute succeeded, so the grid is refreshed in both cases.
            UpdateBucklingDataGrid();            

            //CC Outputs
            if (CrossCheck > 0)
            {
                List<string> ccrows = new List<string>();
                List<string> ccsbrows = new List<string>();
                // The command fills both lists: plain cross-check rows go to ccrows and the
                // per-profile rows used by GetCCSBRow go to ccsbrows. They are read even after a
                // failed Execute.
                multiPanelRuleCmd.GetCCRows(ccrows, ccsbrows);
                ProcessCrossCheckResults(ccrows, ccsbrows);
            }
            //CC Outputs

            multiPanelRuleCmd.Dispose();
            return returnVal;
        }

        private void ProcessCrossCheckInputs(ref List<int> LCIDs, ref List<int> PanelIDs, ref List<int> SLCIDs, 
            ref List<int> SPanelIDs, ref List<int> CBHDLCIDs, ref List<int> CBHDPanelIDs,
            ref List<int> VSSLCIDs, ref List<int> VSSPanelIDs)
        {  
            // Set before the file check so that WriteCCLog has a path even when the input workbook
            // is missing.
            m_CCLogFileName = getWorkingDirectory() + "\\CC\\CC.log";
            string excelFileName = getWorkingDirectory() + "\\CC\\CCInput.xlsx";
            if (!System.IO.File.Exists(excelFileName))
            {
                DisplayMessage("CCInput.xlsx file is missing");
                return;
            }
            try{
                var xlLoadOps = new WorkbookLoadOptions();
                // Only the first worksheet is read. Row 0 is treated as a header, since the loop
                // below starts at j = 1.
                Workbook wbcc = Workbook.Load(excelFileName, xlLoadOps);
                Worksheet wscc = wbcc.Worksheets[0];
                int cc_rows = wscc.Rows.Count();
                int numColumns = 1;
                for (int j = 1; j < cc_rows; ++j)
                {
                    // Rows without a buckling type in column 0 are skipped, so blank lines inside
                    // the sheet do not end the scan.
                    if (wscc.Rows[j] ==null || wscc.Rows[j].Cells[0] == null || wscc.Rows[j].Cells[0].Value == null)
                    {
                        continue;
                    }
                    // numColumns is 1, so this inner loop runs once per row.
                    for (int k = 0; k < numColumns; ++k)
                    {
                        var cc_value = wscc.Rows[j].Cells[0].Value;
                        if (cc_value == null)
                        {
                            break;
                        }
                        string text = wscc.Rows[j].Cells[1].Value.ToString();
                        // Column 1 names a file that must exist in the CC folder; a row whose file
                        // is absent contributes no load case or panels.
                        if (!System.IO.File.Exists(getWorkingDirectory() + "\\CC\\" + text))
                        {
                            continue;
                        }
                        
                        string BType = cc_value.ToString();
                        // Column 4 holds panel ids separated by single spaces, for example "101
                        // 102 103"; column 3 holds the load case id.
                        string[] s = wscc.Rows[j].Cells[4].Value.ToString().Split(' ');
                        int LCID = int.Parse(wscc.Rows[j].Cells[3].Value.ToString());

                        // "Plate", "CBHD" and "VSS" each have their own lists; any other type text
                        // goes to the S lists. Load case ids are added once per list, while panel
                        // ids are appended every time they appear.
                        if (BType == "Plate")
                        {
                            if (!LCIDs.Contains(LCID)) { LCIDs.Add(LCID); }
                            for (int i = 0; i < s.Count(); ++i) { PanelIDs.Add(int.Parse(s[i])); }
                        }
                        else if (BType == "CBHD")
                        {
                            if (!CBHDLCIDs.Contains(LCID)) { CBHDLCIDs.Add(LCID); }
                            for (int i = 0; i < s.Count(); ++i) { CBHDPanelIDs.Add(int.Parse(s[i])); }
                        }
                        else if (BType == "VSS")
                        {
                            if (!VSSLCIDs.Contains(LCID)) { VSSLCIDs.Add(LCID); }
                            for (int i = 0; i < s.Count(); ++i) { VSSPanelIDs.Add(int.Parse(s[i])); }
                        }
                        else
                        {
                            if (!SLCIDs.Contains(LCID)) { SLCIDs.Add(LCID); }
                            for (int i = 0; i < s.Count(); ++i) { SPanelIDs.Add(int.Parse(s[i])); }
                        }
                    }
                }
            }
            catch (Exception ex) {
                        // A parse failure on any row ends the scan at that row; ids gathered from
                        // earlier rows stay in the ref lists and are still sent to the engine.
                        DisplayMessage("CC Exception - " + ex.Message);
            }
        }        

        /// <summary>
        /// Writes one result row across a single worksheet row. Field i goes to column scol + i, so
        /// columns scol to scol + 2 are left for the caller.
        /// </summary>
        private void SaveCCRow(Worksheet wscc, string ccrow, int srow, int scol)
        {
            // An empty row string writes nothing, which is the case when GetCCRow found no match
            // and ccrow kept an empty value.
            if (ccrow == "")
            {
                return;
            }
            string[] fields = ccrow.Split('|');
            for (int i = 0; i < fields.Count(); ++i)
            {
                // Fields 0 to 2 are the load case id, panel id and buckling type that GetCCRow
                // matched on, so they are not written here.
                if (i <= 2 || fields[i] == null || fields[i] == "")
                {
                    continue;
                }
                try
                {
                    float value = 0;
                    // TryParse does not throw, so text that is not a number is stored as 0. For
                    // example "7|12|Plate|0.85|n/a" puts 0.85 in column scol + 3 and 0 in scol +
                    // 4.
                    float.TryParse(fields[i], out value); 
                    wscc.Rows[srow].Cells[scol + i].Value = value;                   
                }
                catch (Exception ex)
                {
                    DisplayMessage("CC Exception - " + ex.Message + " " + ccrow + " " + i.ToString());
                    wscc.Rows[srow].Cells[scol + i].Value = fields[i];
                }
            }
        }

        /// <summary>
        /// Writes one per-profile result down a column: field i goes to row srow + i at column
        /// scol, and ExcelSBRow names the meaning of each position.
        /// </summary>
        private void SaveCCSBRow(Worksheet wscc, string ccrow, int srow, int scol)
        {
            if (ccrow == "")
            {
                return;
            }
            string[] fields = ccrow.Split('|');
            // The loop bound casts the field count to ExcelSBRow, so a row with fewer fields than
            // the enum simply stops early.
            for (ExcelSBRow i = 0; i < (ExcelSBRow)fields.Count(); ++i)
            {
                switch (i)
                {
                    // The key fields and the three spacer positions get no value, which leaves
                    // their rows empty in the sheet.
                    case ExcelSBRow.LCID:
                        break;
                    case ExcelSBRow.PanelID:
                        break;
                    case ExcelSBRow.BucklingType:
                        break;
                    case ExcelSBRow.Space1:
                        break;
                    case ExcelSBRow.Space2:
                        break;
                    case ExcelSBRow.Space3:
                        break;
                    case ExcelSBRow.Profile:
                        wscc.Rows[srow + (int)i].Cells[scol].Value = fields[(int)i];
                        break;
                    case ExcelSBRow.StressRatioZero:
                    case ExcelSBRow.SectionWidth:
                    case ExcelSBRow.DeflectionOne:
                    case ExcelSBRow.StressLongitudinal:
                    case ExcelSBRow.PressureZ:
                    case ExcelSBRow.ThicknessOne:
                    case ExcelSBRow.MomentZero:
                    case ExcelSBRow.StressBending:
                    case ExcelSBRow.WarpingStress:
                    case ExcelSBRow.ShearModulus:
                    case ExcelSBRow.hStiff:
                    case ExcelSBRow.hall:
                    case ExcelSBRow.ufactor:
                        if (fields[(int)i] == null || fields[(int)i] == "")
                        {
                            wscc.Rows[srow + (int)i].Cells[scol].Value = "";
                            wscc.Rows[srow + (int)i].Cells[scol + 1].Value = "";
                        }
                        else
                        {
                            // These quantities can hold two values joined by '-', such as
                            // "1.2-3.4", giving "1.2" in column scol and "3.4" in scol + 1. They
                            // are stored as text, not numbers, and the second cell is written only
                            // when the split yields exactly two parts.
                            string[] s = fields[(int)i].Split('-');
                            wscc.Rows[srow + (int)i].Cells[scol].Value = s[0];
                            if (s.Count() == 2)
                            {
                                wscc.Rows[srow + (int)i].Cells[scol + 1].Value = s[1];
                            }
                        }
                        break;
                    case ExcelSBRow.ProfileType:
                        wscc.Rows[srow + (int)i].Cells[scol].Value = fields[(int)i];
                        break;
                    default:
                        float value = 0;
                        if (fields[(int)i] == null || fields[(int)i] == "")
                        {
                            wscc.Rows[srow + (int)i].Cells[scol].Value = "";
                        }
                        else if (fields[(int)i] == "TBD")
                        {
                            wscc.Rows[srow + (int)i].Cells[scol].Value = "TBD";
                        }
                        else
                        {
                            try
                            {
                                // As in SaveCCRow, a field that does not parse is stored as 0,
                                // since TryParse does not throw.
                                float.TryParse(fields[(int)i], out value);
                                wscc.Rows[srow + (int)i].Cells[scol].Value = value;
                            }
                            catch (Exception ex)
                            {
                                DisplayMessage("CC Exception - " + ex.Message + " " + ccrow + " "+ ((int)i).ToString());
                                wscc.Rows[srow + (int)i].Cells[scol].Value = fields[(int)i];
                            }
                        }                        
                        break;
                }
            }
        }

        /// <summary>
        /// Linear search over all rows; the first row whose load case id, panel id and buckling
        /// type all match is returned through ccrow.
        /// </summary>
        private void GetCCRow(List<string> ccrows, int LCID, int PanelID, string BType, ref string ccrow)
        {
            for (int i = 0; i < ccrows.Count(); ++i)
            {
                string[] fields = ccrows[i].Split('|');
                // Every row is parsed up to its match, so each row needs integers in its first two
                // '|' fields or int.Parse throws.
                int rlcid = int.Parse(fields[0]);
                int rpanelid = int.Parse(fields[1]);
                string rbtype = fields[2];
                if (rlcid == LCID && rpanelid == PanelID && BType == rbtype)
                {
                    ccrow = ccrows[i];
                    return;
                }
            }
            // When nothing matches, ccrow keeps whatever value the caller passed in and the user
            // is told which load case and panel had no result.
            DisplayMessage("Result not found for "+ LCID.ToString()+ " "+PanelID.ToString());
        }

        /// <summary>
        /// Same search as GetCCRow, with the extra condition that field 3 equals the given profile,
        /// since one panel can have a row for each profile.
        /// </summary>
        private void GetCCSBRow(List<string> ccrows, int LCID, int PanelID, string BType, string profile, ref string ccrow)
        {
            for (int i = 0; i < ccrows.Count(); ++i)
            {
                string[] fields = ccrows[i].Split('|');
                int rlcid = int.Parse(fields[0]);
                int rpanelid = int.Parse(fields[1]);
                string rbtype = fields[2];
                if (rlcid == LCID && rpanelid == PanelID && BType == rbtype && profile == fields[3])
                {
                    ccrow = ccrows[i];
                    return;
                }
            }
            DisplayMessage("Result not found for " + LCID.ToString() + " " + PanelID.ToString() + " " + profile);
        }

        private void WriteCCLog(string LogString)
        {
            // Creates the CC folder if needed. The path comes from m_CCLogFileName, which
            // ProcessCrossCheckInputs sets.
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(m_CCLogFileName));
            // Opened in append mode, so each call adds one timestamped line and keeps earlier
            // entries.
            System.IO.StreamWriter file = new System.IO.StreamWriter(m_CCLogFileName, true);
            file.WriteLine(DateTime.Now.ToString()+": "+LogString);
            file.Close();
        }

        private string RuleVersionString()
        {
            ProjectModel pm = ModelManager.GetProjectModel();
            // This default is used when there is no project model.
            EnumRuleVersions rulever = EnumRuleVersions.July_2015;
            if (pm != null)
            {
                rulever = pm.RuleVersionApplied.Value;
            } 

            switch (rulever)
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
                // Any version not listed above is reported as "July_2015", the same text used when
                // there is no project.
                default:
                    return "July_2015";
            }
        }

    }
}
