/*
 * Bridges the application's loading-case data and an external rule engine: it reads master pattern
 * and LCF rows from an SQLite database, copies the filter, tank, symbol and id-counter state into
 * a managed LDCSCommandM, runs it, and turns the engine's results back into sorted GUI
 * load-pattern and load-case lists. The instance fields hold that shared state: PFilter,
 * SymbolInfoMap, TankDefMap, the Lid/Pid counters and LDCSErrorCode. Every public operation writes
 * these fields and later operations read them. The connection string and table list must be set by
 * the ref constructor or init before any database read. GetALLInputs or DACInitialize fill the
 * filter before a load-pattern run. Edit and delete commands then adjust that loaded state, and
 * SaveLDCS copies it back into the caller's model and writes CSV files under the project folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data;
using System.IO;

using System.Data.SQLite;

using Csrs.DataModel.Entities;
using TORNENO.RuleEngineWrapper;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using TORNENO.RuleEngineWrapper.LDCS;

using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model;

namespace Csrs.LDCSDataAccessWrapper
{
    public partial class DACProcessMasterData
    {

        /// <summary>
        /// Commands are sent to the engine as (int)value in m_commandType, so each member's number
        /// matters. The explicit assignments leave gaps: ADD_RULE_PATTERNS is 28 and
        /// CREATE_GUI_LOAD_PATTERN is forced to 30, so 29 is unused. GUI_UPDATE_GM is 35 and
        /// SAVE_LDCS is forced to 37, leaving 36 unused. UPDATE_USER_LOAD_CASE is 41 and
        /// DELETE_SYS_PATTERN is forced to 43, leaving 42 unused. Inserting a member before an
        /// explicit value shifts every later implicit number.
        /// </summary>
        public enum CommandType
        {
            NA = -1,
            REFRESH,
            LOAD_PATTERNS,
            LOAD_CASES,
            SAVE_GUI_UPDATED_LOAD_PATTERN,
            SAVE_GUI_UPDATED_LOAD_CASE,
            UPDATE_DRAUGHT,
            UPDATE_DRAUGHT_NORULE,
            ADD_USER_PATTERN,
            ADD_USER_LOAD_CASE,
            DELETE_USER_PATTERN,
            DELETE_USER_LOAD_CASE,
            DELETE_USER_LOAD_CASE_ID,
            UPDATE_KR,
            UPDATE_GM,
            UPDATE_SWBM,
            UPDATE_KRGM,
            UPDATE_CARGO_PATTERN,
            CREATE_MASTER_PATTERN,
            DAC_RESTORE_PATTERN,
            DAC_ADD_USER_PATTERN,
            DAC_ADD_USER_LOAD_CASE,
            DAC_DELETE_USER_PATTERN,
            DAC_DELETE_USER_LOAD_CASE,
            DAC_DELETE_USER_LOAD_CASE_ID,
            DAC_UPDATE_DRAUGHT,
            DAC_UPDATE_KRGM,
            DAC_UPDATE_CARGO_PATTERN,
            DAC_UPDATE_SWBM,
            ADD_RULE_PATTERNS,
            /// <summary>
            /// The explicit 30 restarts counting, so CREATE_GUI_LOAD_CASE becomes 31,
            /// UPDATE_DRAUGHT_RULE 32, and so on up to GUI_UPDATE_GM at 35.
            /// </summary>
            CREATE_GUI_LOAD_PATTERN = 30,
            CREATE_GUI_LOAD_CASE,
            UPDATE_DRAUGHT_RULE,
            GUI_UPDATE_SWBM,
            GUI_UPDATE_KR,
            GUI_UPDATE_GM,
            /// <summary>
            /// SAVE_LDCS = 37 makes RESET_LDCS 38, DELETE_ANALYSIS_TYPE_PATTERNS 39,
            /// UPDATE_USER_PATTERN 40 and UPDATE_USER_LOAD_CASE 41.
            /// </summary>
            SAVE_LDCS = 37,
            RESET_LDCS,
            DELETE_ANALYSIS_TYPE_PATTERNS,
            UPDATE_USER_PATTERN,
            UPDATE_USER_LOAD_CASE,
            /// <summary>
            /// DELETE_SYS_PATTERN = 43 makes the three BC user updates 44, 45 and 46, and
            /// ADD_EXTRA_LOADCASES 47.
            /// </summary>
            DELETE_SYS_PATTERN = 43,
            UPDATE_USER_BC_CARGO_MASS,
            UPDATE_USER_BC_CONDITION,
            UPDATE_USER_BC_BALLAST_VALUE,
            ADD_EXTRA_LOADCASES
        };

        /// <summary>
        /// Most engine calls set this to 0 just before or just after Execute and store the engine's
        /// nonzero return on failure. The two CSV writers set it to OPEN_FILE when the output file
        /// cannot be written. The void methods report failure only through this field, so callers
        /// must read it after each call.
        /// </summary>
        public int LDCSErrorCode = 0;

        /// <summary>
        /// Source of ship-project inputs, loading-case inputs, tank definitions and frame
        /// locations; created by both constructors with a different boolean argument.
        /// </summary>
        public LDCSDataIntegration ldcsDataIntegration;

        /// <summary>
        /// Id counters that are sent to the engine with each load-pattern run and replaced by the
        /// engine's returned m_maxLid, m_maxPid, m_userMaxLid and m_userMaxPid after successful
        /// commands. SMaxLid keeps the last fatigue MaxLid and FMaxLid the last strength MaxLid.
        /// </summary>
        public int MaxLid = 1, MaxPid = 967, UserMaxLid = 1001, UserMaxPid = 1001, FMaxLid = 501, SMaxLid = 1;

        public List<MasterFilteredPattern> MasterFilteredPatterns = new List<MasterFilteredPattern>();

        /// <summary>
        /// Keyed by analysis-type string plus pattern name, each value mapping an LCF column name
        /// to its text value. GetMasterLCF fills it from DACInitialize and reset() clears it.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> masterLCFMap = new Dictionary<string, Dictionary<string, string>>();

        /// <summary>
        /// Both lists are cleared and rebuilt by ConvertLPandLDCS after each engine command that
        /// returns patterns and cases.
        /// </summary>
        public List<GUILoadPattern> LstGuiLoadPatterns = new List<GUILoadPattern>();
        public List<GUILoadCase> LstGuiLoadCases = new List<GUILoadCase>();
        /// <summary>
        /// Current pattern filter. Queries and engine commands read it, and
        /// CallRuleEngineLoadPattern overwrites its analysis type, loading manual and crosstie from
        /// the input before each run.
        /// </summary>
        public PatternFilter PFilter = new PatternFilter();
        public Dictionary<string, double> SymbolInfoMap = new Dictionary<string, double>();
        public LoadingCaseInput LdcsInput = new LoadingCaseInput();
        public Dictionary<int, LDCSTankDef> TankDefMap = new Dictionary<int, LDCSTankDef>();
        /// <summary>
        /// Set to true by NavigatedToCheck when the model's symbol values differ from the current
        /// ones; nothing in this class sets it back to false.
        /// </summary>
        public bool IsSymbolDirty;
        /// <summary>
        /// Snapshot built by SetPreviousFilter and compared with PFilter by the parameterless
        /// CompareFilters; null until the first snapshot.
        /// </summary>
        public PatternFilter PreviousFilter;

        /// <summary>
        /// GetFilteredPatterns and GetMasterLCF open this connection and create sql_cmd on it. The
        /// private GetFilterData overloads reuse sql_cmd, so they run only inside
        /// GetFilteredPatterns.
        /// </summary>
        private SQLiteConnection sql_con;
        private SQLiteCommand sql_cmd;

        /// <summary>
        /// Points at LdcsInit.db under MasterDbDir; assigned only by the ref constructor and init,
        /// so the parameterless constructor leaves it null until init runs.
        /// </summary>
        private string sessionConnectStr;

        /// <summary>
        /// The SQL is built with fixed indexes into this list: 0 loading pattern, 1 loading
        /// parameter, 2 pattern parameter, 3 the LCF table chosen by rule year, 4 rule version. The
        /// Add calls must keep that order.
        /// </summary>
        private List<String> MasterTableNames = new List<String>();

        /// <summary>
        /// Pattern names that SaveLDCS leaves out of the pressure results when the ship is BC and
        /// the loading manual is NOTALLOW; NavigatedToCheck copies it from the model.
        /// </summary>
        public List<string> LstHidePattern = new List<string>();
        /// <summary>
        /// Default directory that both the ref constructor and init overwrite before the connection
        /// string is built from it.
        /// </summary>
        public string MasterDbDir = "C:/LDCS_BA_TEST/MasterDB/db/LdcsInitDb";
        public string ruleVersionStr = "5/14/2013";

        /// <summary>
        /// Creates only the data-integration object. MasterTableNames and sessionConnectStr stay
        /// empty, so init must run before GetFilteredPatterns, GetMasterLCF or
        /// GetMasterColumnNames.
        /// </summary>
        public DACProcessMasterData()
        {
            ldcsDataIntegration = new LDCSDataIntegration(true);
        }

        public DACProcessMasterData(ref string materDbDir)
        {
            ldcsDataIntegration = new LDCSDataIntegration(false);
            MasterDbDir = materDbDir;
            MasterTableNames.Add("master_loading_pattern");
            MasterTableNames.Add("master_loading_parameter");
            MasterTableNames.Add("master_pattern_parameter");
            // The rule year comes from the rule-engine factory singleton. Cast to int, a value of
            // 4 or more selects the 2017 LCF table and any lower value the older one; either way
            // it sits at index 3.
            if ((int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear() >= 4)
            {
                MasterTableNames.Add("master_edw_lcf_2017");
            }
            else
            {
                MasterTableNames.Add("master_edw_lcf");
            }
            MasterTableNames.Add("rule_version");

            // The SQLite connection string uses Version=3 and the database file LdcsInit.db inside
            // the chosen directory.
            sessionConnectStr = "Data Source=" + MasterDbDir + "/LdcsInit.db;Version=3;";
        }

        /// <summary>
        /// Repeats the ref constructor's setup without creating a new data-integration object. It
        /// appends to MasterTableNames rather than replacing it, so calling it after the ref
        /// constructor leaves ten names, and the indexed lookups still read the first five.
        /// </summary>
        public void init(ref string materDbDir)
        {
            MasterDbDir = materDbDir;
            MasterTableNames.Add("master_loading_pattern");
            MasterTableNames.Add("master_loading_parameter");
            MasterTableNames.Add("master_pattern_parameter");
            if ((int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear() >= 4)
            {
                MasterTableNames.Add("master_edw_lcf_2017");
            }
            else
            {
                MasterTableNames.Add("master_edw_lcf");
            }
            MasterTableNames.Add("rule_version");
            sessionConnectStr = "Data Source=" + MasterDbDir + "/LdcsInit.db;Version=3;";

        }

        public void ClearMaps()
        {
        }

        /// <summary>
        /// The two Get...Props calls must run first, because the assignments below read the ship
        /// project those calls fill. The filter, tank map, symbol map and MBLK map are then taken
        /// from that project.
        /// </summary>
        public void GetALLInputs()
        {
            ldcsDataIntegration.GetShipProjectInputProps();
            ldcsDataIntegration.GetLoadingCaseInputProps();

            PFilter = ldcsDataIntegration.LDCSshipProject.PFilter;
            TankDefMap = ldcsDataIntegration.LDCSshipProject.TankDefMap;
            SymbolInfoMap = ldcsDataIntegration.LDCSshipProject.SymbolMap;
            LdcsInput.MBLKMap = ldcsDataIntegration.LDCSshipProject.mblkMap;

            // Only the loading manual for the filter's ship type is copied into LdcsInput; for any
            // other ship type both manuals stay as they were.
            if (PFilter.rFilter.shipType == ModelEnum.ShipType.BC)
            {
                LdcsInput.LoadingManual.bcLoadingManual = PFilter.oFilter.bcOptionalRuleFilter.loadingManual;
            }
            else if (PFilter.rFilter.shipType == ModelEnum.ShipType.OT)
            {
                LdcsInput.LoadingManual.otLoadingManual = PFilter.oFilter.otOptionalRuleFilter.loadingManual;
            }

            // Stamps this instance's rule version onto the freshly taken filter, so the next
            // pattern query binds this version rather than whatever the project held.
            PFilter.ruleVersionStr = ruleVersionStr;
        }

        /// <summary>
        /// Returns true if either map is null. Otherwise it checks every key of symbolMap1 against
        /// symbolMap2 with exact double equality. Keys found only in symbolMap2 are never examined.
        /// For example, {a:1} against {a:1,b:2} gives true, while {a:1,b:2} against {a:1} gives
        /// false because b is missing.
        /// </summary>
        public bool CompareSymbolMap(ref Dictionary<string, double> symbolMap1, ref Dictionary<string, double> symbolMap2)
        {
            bool comaprison = true;
            if (symbolMap1 != null && symbolMap2 != null)
            {
                foreach (KeyValuePair<string, double> symbolElement in symbolMap1)
                {
                    string key = symbolElement.Key;
                    if (symbolMap2.ContainsKey(key))
                    {
                        if (symbolElement.Value != symbolMap2[key])
                        {
                            comaprison = false;
                        }
                    }
                    else
                    {
                        comaprison = false;
                    }
                }
            }

            return comaprison;
        }

        /// <summary>
        /// Two null filters compare equal, and exactly one null compares unequal. Otherwise ship
        /// type, model type, notation and option must match. For BC ships, mid-hold status, hold
        /// location and Mp must also match. Analysis type and loading manual are never compared.
        /// </summary>
        public bool CompareFilters(ref PatternFilter pFilter1, ref PatternFilter pFilter2)
        {
            bool reqFilterComparison = false;
            bool optFilterComparison = false;
            bool totalcomparison = false;

            if (null != pFilter1 && null != pFilter2)
            {
                if (pFilter1.rFilter.shipType == pFilter2.rFilter.shipType &&
                    pFilter1.rFilter.modelType == pFilter2.rFilter.modelType &&
                    pFilter1.rFilter.notation == pFilter2.rFilter.notation &&
                    pFilter1.rFilter.option == pFilter2.rFilter.option
                    )
                {
                    reqFilterComparison = true;
                }
                else
                {
                    reqFilterComparison = false;
                }

                if (pFilter1.rFilter.shipType == ModelEnum.ShipType.BC)
                {
                    if (pFilter1.rFilter.midHoldStatus == pFilter2.rFilter.midHoldStatus &&
                        pFilter1.oFilter.bcOptionalRuleFilter.bHoldLocation == pFilter2.oFilter.bcOptionalRuleFilter.bHoldLocation &&
                        pFilter1.oFilter.bcOptionalRuleFilter.Mp == pFilter2.oFilter.bcOptionalRuleFilter.Mp
                        )
                    {
                        optFilterComparison = true;
                    }
                    else
                    {
                        optFilterComparison = false;
                    }
                    totalcomparison = reqFilterComparison && optFilterComparison;
                }
                else
                {
                    totalcomparison = reqFilterComparison;
                }
            }
            else if (null == pFilter1 && null == pFilter2)
            {
                totalcomparison = true;
            }
            else
            {
                totalcomparison = false;
            }

            return totalcomparison;
        }

        /// <summary>
        /// Compares the live PFilter with the PreviousFilter snapshot. A null snapshot gives false.
        /// BC adds the mid-hold, hold-location and Mp checks, and OT adds the crosstie check. For
        /// any other ship type totalcomparison stays false even when all required fields match.
        /// </summary>
        public bool CompareFilters()
        {
            bool reqFilterComparison = false, mhsFlag = false, crosstieFlag = false;
            bool totalcomparison = false;

            if (null != PreviousFilter)
            {
                if (PFilter.rFilter.shipType == PreviousFilter.rFilter.shipType &&
                    PFilter.rFilter.modelType == PreviousFilter.rFilter.modelType &&
                    PFilter.rFilter.notation == PreviousFilter.rFilter.notation &&
                    PFilter.rFilter.option == PreviousFilter.rFilter.option
                    )
                {
                    reqFilterComparison = true;
                }
                else
                {
                    reqFilterComparison = false;
                }

                if (PFilter.rFilter.shipType == ModelEnum.ShipType.BC)
                {
                    if (PFilter.rFilter.midHoldStatus == PreviousFilter.rFilter.midHoldStatus &&
                        PFilter.oFilter.bcOptionalRuleFilter.bHoldLocation == PreviousFilter.oFilter.bcOptionalRuleFilter.bHoldLocation &&
                        PFilter.oFilter.bcOptionalRuleFilter.Mp == PreviousFilter.oFilter.bcOptionalRuleFilter.Mp
                        )
                    {
                        mhsFlag = true;
                    }
                    else
                    {
                        mhsFlag = false;
                    }
                    totalcomparison = reqFilterComparison && mhsFlag;
                }
                else if (PFilter.rFilter.shipType == ModelEnum.ShipType.OT)
                {
                    if (PFilter.oFilter.otOptionalRuleFilter.crosstie == PreviousFilter.oFilter.otOptionalRuleFilter.crosstie)
                    {
                        crosstieFlag = true;
                    }
                    else
                    {
                        crosstieFlag = false;
                    }
                    totalcomparison = reqFilterComparison && crosstieFlag;
                }
            }
            else
            {
                totalcomparison = false;
            }

            return totalcomparison;
        }

        /// <summary>
        /// Allocates new filter, required and optional objects and copies each field one by one.
        /// Later writes to PFilter's nested objects therefore do not change the snapshot.
        /// </summary>
        public void SetPreviousFilter()
        {
            PreviousFilter = new PatternFilter();
            PreviousFilter.ruleVersionStr = PFilter.ruleVersionStr;
            PreviousFilter.rFilter = new RequiredFilter();
            PreviousFilter.rFilter.analysisType = PFilter.rFilter.analysisType;
            PreviousFilter.rFilter.midHoldStatus = PFilter.rFilter.midHoldStatus;
            PreviousFilter.rFilter.modelType = PFilter.rFilter.modelType;
            PreviousFilter.rFilter.notation = PFilter.rFilter.notation;
            PreviousFilter.rFilter.option = PFilter.rFilter.option;
            PreviousFilter.rFilter.shipType = PFilter.rFilter.shipType;

            PreviousFilter.oFilter = new OptionalFilter();
            PreviousFilter.oFilter.bcOptionalRuleFilter = new BCOptionalFilter();
            PreviousFilter.oFilter.otOptionalRuleFilter = new OTOptionalFilter();

            PreviousFilter.oFilter.bcOptionalRuleFilter.bHoldLocation = PFilter.oFilter.bcOptionalRuleFilter.bHoldLocation;
            PreviousFilter.oFilter.bcOptionalRuleFilter.loadingManual = PFilter.oFilter.bcOptionalRuleFilter.loadingManual;
            PreviousFilter.oFilter.bcOptionalRuleFilter.Mp = PFilter.oFilter.bcOptionalRuleFilter.Mp;
            PreviousFilter.oFilter.otOptionalRuleFilter.crosstie = PFilter.oFilter.otOptionalRuleFilter.crosstie;
            PreviousFilter.oFilter.otOptionalRuleFilter.loadingManual = PFilter.oFilter.otOptionalRuleFilter.loadingManual;
        }

        /// <summary>
        /// Replaces the caller's variable with a newly allocated copy of PFilter, built the same
        /// way as SetPreviousFilter. NavigatedToCheck uses it to overwrite the model's stored
        /// filter.
        /// </summary>
        public void SetFilter(ref PatternFilter CurrentFilter)
        {
            CurrentFilter = new PatternFilter();
            CurrentFilter.ruleVersionStr = PFilter.ruleVersionStr;

            CurrentFilter.rFilter = new RequiredFilter();
            CurrentFilter.rFilter.analysisType = PFilter.rFilter.analysisType;
            CurrentFilter.rFilter.midHoldStatus = PFilter.rFilter.midHoldStatus;
            CurrentFilter.rFilter.modelType = PFilter.rFilter.modelType;
            CurrentFilter.rFilter.notation = PFilter.rFilter.notation;
            CurrentFilter.rFilter.option = PFilter.rFilter.option;
            CurrentFilter.rFilter.shipType = PFilter.rFilter.shipType;

            CurrentFilter.oFilter = new OptionalFilter();
            CurrentFilter.oFilter.bcOptionalRuleFilter = new BCOptionalFilter();
            CurrentFilter.oFilter.otOptionalRuleFilter = new OTOptionalFilter();

            CurrentFilter.oFilter.bcOptionalRuleFilter.bHoldLocation = PFilter.oFilter.bcOptionalRuleFilter.bHoldLocation;
            CurrentFilter.oFilter.bcOptionalRuleFilter.loadingManual = PFilter.oFilter.bcOptionalRuleFilter.loadingManual;
            CurrentFilter.oFilter.bcOptionalRuleFilter.Mp = PFilter.oFilter.bcOptionalRuleFilter.Mp;
            CurrentFilter.oFilter.otOptionalRuleFilter.crosstie = PFilter.oFilter.otOptionalRuleFilter.crosstie;
            CurrentFilter.oFilter.otOptionalRuleFilter.loadingManual = PFilter.oFilter.otOptionalRuleFilter.loadingManual;
        }

        /// <summary>
        /// Gives the caller a new dictionary filled entry by entry from SymbolInfoMap; the
        /// dictionary the caller held before is left unchanged.
        /// </summary>
        public void SetSymbolMap(ref Dictionary<string, double> CurrentSmap)
        {
            CurrentSmap = new Dictionary<string, double>();

            foreach (KeyValuePair<string, double> item in SymbolInfoMap)
            {
                CurrentSmap.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// The ship type comes from PFilter, not from either input. Any ship type other than BC or
        /// OT returns false.
        /// </summary>
        public bool CompareLdcsInput(LoadingCaseInput curLdcsInput, LoadingCaseInput prevLdcsInput)
        {
            bool totalComparison = false;
            bool bulkComparison = false;
            bool bulkMblkComparison = true;
            bool tankerComparison = false;

            LoadingManual curLdcsInputManual = curLdcsInput.LoadingManual;
            Dictionary<ModelEnum.BcLoadingManual, List<float>> curLdcsInputMBKMap
                = curLdcsInput.MBLKMap;
            ModelEnum.OtCrosstie curOtCrosstie = curLdcsInput.OtCrosstie;

            if (PFilter.rFilter.shipType == ModelEnum.ShipType.BC)
            {
                // For BC a loading-manual mismatch returns false at once, before the MBLK lists
                // are examined.
                if (curLdcsInputManual.bcLoadingManual == prevLdcsInput.LoadingManual.bcLoadingManual)
                {
                    bulkComparison = true;
                }
                else
                {
                    bulkComparison = false;
                    return false;
                }
                List<float> cMaxAbove = new List<float>();
                List<float> pMaxAbove = new List<float>();
                List<float> cMaxBelow = new List<float>();
                List<float> pMaxBelow = new List<float>();

                // Picks the BLA list as cMaxAbove and the BLF list as cMaxBelow. A key absent from
                // the map leaves an empty list, so two maps both lacking BLA still match on that
                // side.
                foreach (KeyValuePair<ModelEnum.BcLoadingManual, List<float>> bc_mblk in curLdcsInputMBKMap)
                {
                    ModelEnum.BcLoadingManual key = bc_mblk.Key;
                    if (key == ModelEnum.BcLoadingManual.BLA)
                    {
                        cMaxAbove = bc_mblk.Value;
                    }
                    else if (key == ModelEnum.BcLoadingManual.BLF)
                    {
                        cMaxBelow = bc_mblk.Value;
                    }
                }

                foreach (KeyValuePair<ModelEnum.BcLoadingManual, List<float>> bc_mblk in prevLdcsInput.MBLKMap)
                {
                    ModelEnum.BcLoadingManual key = bc_mblk.Key;
                    if (key == ModelEnum.BcLoadingManual.BLA)
                    {
                        pMaxAbove = bc_mblk.Value;
                    }
                    else if (key == ModelEnum.BcLoadingManual.BLF)
                    {
                        pMaxBelow = bc_mblk.Value;
                    }
                }


                // Lists are compared by count first, then element by element with exact float
                // equality. For example, BLA [1,2] against [1,3] fails on index 1, and [1,2]
                // against [1,2,3] fails on count.
                if (cMaxAbove.Count != pMaxAbove.Count || cMaxBelow.Count != pMaxBelow.Count)
                {
                    bulkMblkComparison = false;
                }
                else
                {
                    for (int i = 0; i < cMaxAbove.Count; i++)
                    {
                        if (cMaxAbove[i] != pMaxAbove[i])
                        {
                            bulkMblkComparison = false;
                        }
                    }

                    for (int i = 0; i < cMaxBelow.Count; i++)
                    {
                        if (cMaxBelow[i] != pMaxBelow[i])
                        {
                            bulkMblkComparison = false;
                        }
                    }
                }

                totalComparison = bulkComparison && bulkMblkComparison;
            }
            else if (PFilter.rFilter.shipType == ModelEnum.ShipType.OT)
            {
                // For OT both the crosstie and the OT loading manual must match; the MBLK map is
                // not compared.
                if (curOtCrosstie == prevLdcsInput.OtCrosstie)
                {
                    tankerComparison = true;
                }
                else
                {
                    tankerComparison = false;
                }

                if (curLdcsInputManual.otLoadingManual == prevLdcsInput.LoadingManual.otLoadingManual)
                {
                    bulkComparison = true;
                }
                else
                {
                    bulkComparison = false;
                }

                totalComparison = bulkComparison && tankerComparison;
            }

            return totalComparison;
        }

        /// <summary>
        /// Copies manuals and crosstie, then rebuilds prevLdcsInput.MBLKMap with new lists, so
        /// later edits to the current lists do not reach the copy. prevLdcsInput's LoadingManual
        /// and MBLKMap must already be non-null.
        /// </summary>
        private void copyLdcsInput(LoadingCaseInput curLdcsInput, ref LoadingCaseInput prevLdcsInput)
        {
            prevLdcsInput.LoadingManual.bcLoadingManual = curLdcsInput.LoadingManual.bcLoadingManual;
            prevLdcsInput.LoadingManual.otLoadingManual = curLdcsInput.LoadingManual.otLoadingManual;
            prevLdcsInput.OtCrosstie = curLdcsInput.OtCrosstie;

            prevLdcsInput.MBLKMap.Clear();

            foreach (KeyValuePair<ModelEnum.BcLoadingManual, List<float>> item in curLdcsInput.MBLKMap)
            {
                List<float> tempList = new List<float>();

                for (int i = 0; i < item.Value.Count; i++)
                {
                    tempList.Add(item.Value[i]);
                }
                prevLdcsInput.MBLKMap.Add(item.Key, tempList);
            }
        }

        /// <summary>
        /// Unlike SetFilter, this allocates nothing. It writes into prevPFilter's existing rFilter
        /// and oFilter sub-objects, so they must already exist, and then copies the rule version
        /// string.
        /// </summary>
        private void copyFilter(PatternFilter curPFilter, ref PatternFilter prevPFilter)
        {
            prevPFilter.oFilter.bcOptionalRuleFilter.bHoldLocation = curPFilter.oFilter.bcOptionalRuleFilter.bHoldLocation;
            prevPFilter.oFilter.bcOptionalRuleFilter.loadingManual = curPFilter.oFilter.bcOptionalRuleFilter.loadingManual;
            prevPFilter.oFilter.bcOptionalRuleFilter.Mp = curPFilter.oFilter.bcOptionalRuleFilter.Mp;
            prevPFilter.oFilter.otOptionalRuleFilter.crosstie = curPFilter.oFilter.otOptionalRuleFilter.crosstie;
            prevPFilter.oFilter.otOptionalRuleFilter.loadingManual = curPFilter.oFilter.otOptionalRuleFilter.loadingManual;
            prevPFilter.rFilter.analysisType = curPFilter.rFilter.analysisType;
            prevPFilter.rFilter.midHoldStatus = curPFilter.rFilter.midHoldStatus;
            prevPFilter.rFilter.modelType = curPFilter.rFilter.modelType;
            prevPFilter.rFilter.notation = curPFilter.rFilter.notation;
            prevPFilter.rFilter.option = curPFilter.rFilter.option;
            prevPFilter.rFilter.shipType = curPFilter.rFilter.shipType;
            prevPFilter.ruleVersionStr = curPFilter.ruleVersionStr;
        }

        #region NEW_CSRR_INTERFACE
        /// <summary>
        /// Returns true in every case. Failure of either engine step shows only in LDCSErrorCode.
        /// Analysis types other than strength first clear the fatigue rule data in the engine.
        /// </summary>
        public bool CallRuleEngine(ModelEnum.AnalysisType aType, LoadCaseControlModel ldcsControlModel)
        {
            if (aType != ModelEnum.AnalysisType.STRENGTH)
            {
                ClearFatRuleData();
            }

            // Refreshes ldcsDataIntegration.LdcsInput from the model, because the next line passes
            // that same object to the load-pattern run.
            ldcsDataIntegration.GetLoadingCaseInputProps(ldcsControlModel);
            CallRuleEngineLoadPattern(aType, ref ldcsDataIntegration.LdcsInput);

            LDCSHelper modelLdcsHelper = ldcsControlModel.LdcsHelper;

            List<LoadCaseData> pressureResults = ldcsControlModel.LstPressureLoadCase;

            // Runs after the load-pattern step even if that step failed. SaveLDCS may replace the
            // helper and refill the list, so the results are written back onto the model through
            // the locals.
            SaveLDCS(ref modelLdcsHelper, ref pressureResults);

            ldcsControlModel.LdcsHelper = modelLdcsHelper;
            ldcsControlModel.LstPressureLoadCase = pressureResults;

            return true;
        }

        /// <summary>
        /// Runs only the load-pattern step. Unlike the model overload it does not save, so the
        /// model's helper and pressure list are untouched; it also returns true in every case.
        /// </summary>
        public bool CallRuleEngine(ModelEnum.AnalysisType aType,
            LoadingCaseInput curLdcsInput, ref LoadingCaseInput prevLdcsInput)
        {
            if (aType != ModelEnum.AnalysisType.STRENGTH)
            {
                ClearFatRuleData();
            }

            CallRuleEngineLoadPattern(aType, ref curLdcsInput);

            return true;
        }

        public void CallRuleEngineLoadPattern(ModelEnum.AnalysisType aType,
            ref LoadingCaseInput ldcsInput)
        {
            // Sets the starting load-case id per analysis type: fatigue restarts MaxLid and
            // SMaxLid at 1, strength restarts MaxLid and FMaxLid at 501. Any other type keeps the
            // current MaxLid. MaxPid is reset whatever the type.
            if (aType == ModelEnum.AnalysisType.FATIGUE)
            {
                MaxLid = 1;
                SMaxLid = 1;
            }
            else if (aType == ModelEnum.AnalysisType.STRENGTH)
            {
                MaxLid = 501;
                FMaxLid = 501;
            }
            MaxPid = 967;

            DACDataInput dacData = new DACDataInput();
            // Writing the analysis type, loading manual and crosstie into the shared PFilter makes
            // the queries below use them, and they stay in PFilter after the call.
            PFilter.rFilter.analysisType = aType;

            if (PFilter.rFilter.shipType == ModelEnum.ShipType.BC)
            {
                PFilter.oFilter.bcOptionalRuleFilter.loadingManual = ldcsInput.LoadingManual.bcLoadingManual;
            }
            else if (PFilter.rFilter.shipType == ModelEnum.ShipType.OT)
            {
                PFilter.oFilter.otOptionalRuleFilter.loadingManual = ldcsInput.LoadingManual.otLoadingManual;
                PFilter.oFilter.otOptionalRuleFilter.crosstie = ldcsInput.OtCrosstie;
            }

            // Both reads need sessionConnectStr. They fill the fresh DACDataInput, which is later
            // flattened into the command.
            GetFilteredPatterns(ref PFilter, ref dacData.masterFilteredPatternTable);
            GetMasterLCF(ref PFilter, ref dacData.masterLCFMap);

            #region ComputeFrameNumber
            // Finds the longitudinal span of the cargo tanks: the start frame of the last cargo
            // compartment and the end frame of the first, each turned into a distance from AP
            // through frameLocations.
            CompartmentInformationModel compartmentInformationModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").CompartmentInformationModel;

            double StartFrameNumber = 0;
            double EndFrameNumber = 0;

            if ((null != compartmentInformationModel)
                 && (null != compartmentInformationModel.CompInfoColl))
            {
                // Enumerable.Last and First throw InvalidOperationException when no compartment is
                // a cargo tank, so the collection must hold at least one.
                var cargoCompartInfoData = compartmentInformationModel.CompInfoColl
                                               .Where(x => x.CompartmentTankType.Value == CompartmentTankType.CargoTank);

                // Convert.ToInt32 returns a plain int, so these nullables always have a value. The
                // Any match against frameLocations decides whether a distance is looked up.
                int? startFrame =
                    Convert.ToInt32(cargoCompartInfoData.Last().
                                    StartFrame.Value);
                int? endFrame =
                    Convert.ToInt32(cargoCompartInfoData.First().
                                    EndFrame.Value);

                if (startFrame.HasValue && ldcsDataIntegration.frameLocations
                    .Any(x => x.FrameNumber.Value == startFrame.Value))
                {
                    // The distance is rounded to three decimals through decimal, for example
                    // 123.45678 becomes 123.457. If no frame matches, the location stays 0.
                    StartFrameNumber = Convert.ToDouble(Math.Round(
                        Convert.ToDecimal(ldcsDataIntegration.frameLocations.First(
                                        x => x.FrameNumber.Value == startFrame.Value).DistanceFromAP.Value), 3));
                }
                if (endFrame.HasValue && ldcsDataIntegration.frameLocations
                    .Any(x => x.FrameNumber.Value == endFrame.Value))
                {
                    EndFrameNumber = Convert.ToDouble(Math.Round(
                        Convert.ToDecimal(ldcsDataIntegration.frameLocations.First(
                                        x => x.FrameNumber.Value == endFrame.Value).DistanceFromAP.Value), 3));
                }
            }
            #endregion

            //send to rule engine
            var ldcsCommand = new LDCSCommandM();

            // The managed command mirrors the filter with int fields, so each enum is cast to int
            // below.
            ldcsCommand.ruleYear = (int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear();
            ldcsCommand.stFrmLoc = StartFrameNumber;
            ldcsCommand.endFrmLoc = EndFrameNumber;
            ldcsCommand.m_DacInputM = new DACDataInputM();
            ldcsCommand.m_ldcsShipProjectM = new LDCSShipProjectM();
            ldcsCommand.m_ldcsShipProjectM.PFilter = new PatternFilterM();
            ldcsCommand.m_ldcsShipProjectM.PFilter.oFilter = new OptionalFilterM();
            ldcsCommand.m_ldcsShipProjectM.PFilter.rFilter = new RequiredFilterM();

            ldcsCommand.m_ldcsShipProjectM.PFilter.rFilter.analysisType = (int)PFilter.rFilter.analysisType;
            ldcsCommand.m_ldcsShipProjectM.PFilter.rFilter.notation = (int)PFilter.rFilter.notation;
            ldcsCommand.m_ldcsShipProjectM.PFilter.rFilter.shipType = (int)PFilter.rFilter.shipType;
            ldcsCommand.m_ldcsShipProjectM.PFilter.rFilter.modelType = (int)PFilter.rFilter.modelType;
            ldcsCommand.m_ldcsShipProjectM.PFilter.rFilter.option = (int)PFilter.rFilter.option;
            ldcsCommand.m_ldcsShipProjectM.PFilter.rFilter.midHoldStatus = (int)PFilter.rFilter.midHoldStatus;

            ldcsCommand.m_ldcsShipProjectM.PFilter.oFilter.bcOptionalRuleFilter = new BCOptionalFilterM();
            ldcsCommand.m_ldcsShipProjectM.PFilter.oFilter.otOptionalRuleFilter = new OTOptionalFilterM();

            // Only the optional filter of the current ship type is filled. The other one is sent
            // as a new, default-constructed object.
            if (PFilter.rFilter.shipType == ModelEnum.ShipType.BC)
            {
                ldcsCommand.m_ldcsShipProjectM.PFilter.oFilter.bcOptionalRuleFilter.Mp = (int)PFilter.oFilter.bcOptionalRuleFilter.Mp;
                ldcsCommand.m_ldcsShipProjectM.PFilter.oFilter.bcOptionalRuleFilter.loadingManual = (int)PFilter.oFilter.bcOptionalRuleFilter.loadingManual;

                ldcsCommand.m_ldcsShipProjectM.PFilter.oFilter.bcOptionalRuleFilter.bHoldLocation = (int)PFilter.oFilter.bcOptionalRuleFilter.bHoldLocation;
            }
            else if (PFilter.rFilter.shipType == ModelEnum.ShipType.OT)
            {
                ldcsCommand.m_ldcsShipProjectM.PFilter.oFilter.otOptionalRuleFilter.crosstie = (int)PFilter.oFilter.otOptionalRuleFilter.crosstie;
                ldcsCommand.m_ldcsShipProjectM.PFilter.oFilter.otOptionalRuleFilter.loadingManual = (int)PFilter.oFilter.otOptionalRuleFilter.loadingManual;

            }

            ldcsCommand.m_ldcsShipProjectM.TankDefMap = new Dictionary<int, LDCSTankDefM>();
            // TankDefMap is replaced by the integration's map before the copy. tankID is the key,
            // so two definitions sharing an id make Dictionary.Add throw.
            TankDefMap = ldcsDataIntegration.TankDefMap;
            foreach (KeyValuePair<int, LDCSTankDef> item in TankDefMap)
            {
                LDCSTankDefM tankDefElement = new LDCSTankDefM();
                tankDefElement.lmax = item.Value.lmax;
                tankDefElement.lmin = item.Value.lmin;
                tankDefElement.tankContentType = item.Value.tankContentType;
                tankDefElement.tankDesignType = item.Value.tankDesignType;
                tankDefElement.tankID = item.Value.tankID;
                tankDefElement.tankName = item.Value.tankName;
                tankDefElement.otFrameXlocEngRm = item.Value.otFrameXlocEngRm;
                tankDefElement.tankLocation = item.Value.tankLocation;
                tankDefElement.tankPosition = item.Value.tankPosition;
                tankDefElement.isConnected = item.Value.isConnected;
                tankDefElement.connectedTankId = item.Value.connectedTankId;
                tankDefElement.isConnectDuplicated = item.Value.isConnectDuplicated;

                ldcsCommand.m_ldcsShipProjectM.TankDefMap.Add(tankDefElement.tankID, tankDefElement);
            }

            ldcsCommand.m_ldcsShipProjectM.MblkMap = new Dictionary<int, List<float>>();

            // Each BcLoadingManual key is sent as its int value with its float list.
            foreach (KeyValuePair<ModelEnum.BcLoadingManual, List<float>> mblk in ldcsInput.MBLKMap)
            {
                ldcsCommand.m_ldcsShipProjectM.MblkMap.Add((int)mblk.Key, mblk.Value);
            }

            ldcsCommand.m_ldcsShipProjectM.SymbolMap = new Dictionary<string, double>();

            foreach (KeyValuePair<string, double> item in SymbolInfoMap)
            {
                ldcsCommand.m_ldcsShipProjectM.SymbolMap.Add(item.Key, item.Value);
            }

            // Counters set by the id logic above travel through dacData into the command's DAC
            // input.
            dacData.MaxLid = MaxLid;
            dacData.MaxPid = MaxPid;
            dacData.UserMaxLid = UserMaxLid;
            dacData.UserMaxPid = UserMaxPid;

            ldcsCommand.m_DacInputM.maxLid = dacData.MaxLid;
            ldcsCommand.m_DacInputM.maxPid = dacData.MaxPid;
            ldcsCommand.m_DacInputM.userMaxLid = dacData.UserMaxLid;
            ldcsCommand.m_DacInputM.userMaxPid = dacData.UserMaxPid;

            // Each master pattern row is copied field by field into its managed mirror, in query
            // order.
            ldcsCommand.m_DacInputM.masterFilteredPatternTableM = new List<MasterFilteredPatternM>();
            for (int i = 0; i < dacData.masterFilteredPatternTable.Count(); i++)
            {
                MasterFilteredPatternM mptmi = new MasterFilteredPatternM();
                mptmi.pattern_id = dacData.masterFilteredPatternTable[i].pattern_id;
                mptmi.pattern_grp_name = dacData.masterFilteredPatternTable[i].pattern_grp_name;
                mptmi.pattern_name = dacData.masterFilteredPatternTable[i].pattern_name;
                mptmi.parm_id = dacData.masterFilteredPatternTable[i].parm_id;
                mptmi.parm_grp_name = dacData.masterFilteredPatternTable[i].parm_grp_name;
                mptmi.parm_sub_grp_name = dacData.masterFilteredPatternTable[i].parm_sub_grp_name;
                mptmi.parm_name = dacData.masterFilteredPatternTable[i].parm_name;
                mptmi.parm_value = dacData.masterFilteredPatternTable[i].parm_value;
                ldcsCommand.m_DacInputM.masterFilteredPatternTableM.Add(mptmi);
            }


            // The two-level LCF map is rebuilt with new dictionaries at both levels.
            ldcsCommand.m_DacInputM.masterLCFMapM = new Dictionary<string, Dictionary<string, string>>();
            foreach (KeyValuePair<String, Dictionary<string, string>> keyValue in dacData.masterLCFMap)
            {
                Dictionary<string, string> childDic = new Dictionary<string, string>();
                foreach (KeyValuePair<String, string> keyValue1 in keyValue.Value)
                {
                    childDic.Add(keyValue1.Key, keyValue1.Value);
                }
                ldcsCommand.m_DacInputM.masterLCFMapM.Add(keyValue.Key, childDic);
            }
            // The command's analysis type is the int already placed in the mirrored filter, so
            // both always agree.
            ldcsCommand.m_commandType = (int)CommandType.LOAD_PATTERNS;
            ldcsCommand.m_atype = ldcsCommand.m_ldcsShipProjectM.PFilter.rFilter.analysisType;

            LDCSErrorCode = 0;
            int ret = ldcsCommand.Execute();
            // On failure the code is recorded, the engine's message is shown and its error code is
            // reset. The method then returns before the GUI lists or id counters change.
            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }

            // Rebuilds and sorts the GUI pattern and case lists from what the engine returned.
            ConvertLPandLDCS(ref ldcsCommand);

            // The engine's counters become current. The type-specific copy then records fatigue
            // MaxLid in SMaxLid and strength MaxLid in FMaxLid.
            MaxLid = ldcsCommand.m_maxLid;
            MaxPid = ldcsCommand.m_maxPid;
            if (aType == ModelEnum.AnalysisType.FATIGUE)
            {
                SMaxLid = MaxLid;
            }
            else if (aType == ModelEnum.AnalysisType.STRENGTH)
            {
                FMaxLid = MaxLid;
            }

            UserMaxLid = ldcsCommand.m_userMaxLid;
            UserMaxPid = ldcsCommand.m_userMaxPid;

            List<LoadCaseData> pressureResults = new List<LoadCaseData>();
            foreach (LoadCaseDataM ldcsCase in ldcsCommand.m_ldcsListM)
            {
                ldcsCase.ConvertToDataModel();
                pressureResults.Add(ldcsCase.GetDataModel());
            }
        }

        /// <summary>
        /// patternNames[i] is paired with values[i], so values must be at least as long as
        /// patternNames. Only UPDATE_KR and UPDATE_GM fill a list; any other cType executes with
        /// neither list set.
        /// </summary>
        public void CallRuleEngineUpdateKrGm(ModelEnum.AnalysisType aType,
            ref List<string> patternNames, ref List<float> values,
            CommandType cType)
        {
            var ldcsCommand = new LDCSCommandM();

            if (cType == CommandType.UPDATE_KR)
            {
                ldcsCommand.m_vKrM = new List<UpdateKrGmDraughtM>();

                for (int i = 0; i < patternNames.Count; i++)
                {
                    UpdateKrGmDraughtM updateKr = new UpdateKrGmDraughtM();
                    updateKr.patternName = patternNames[i];
                    updateKr.updateValue = values[i];
                    ldcsCommand.m_vKrM.Add(updateKr);
                }
            }
            else if (cType == CommandType.UPDATE_GM)
            {
                ldcsCommand.m_vGmM = new List<UpdateKrGmDraughtM>();

                for (int i = 0; i < patternNames.Count; i++)
                {
                    UpdateKrGmDraughtM updateGm = new UpdateKrGmDraughtM();
                    updateGm.patternName = patternNames[i];
                    updateGm.updateValue = values[i];
                    ldcsCommand.m_vGmM.Add(updateGm);
                }
            }

            // The caller's cType is sent as is, so the same method serves both the KR and the GM
            // update.
            ldcsCommand.m_commandType = (int)cType;
            ldcsCommand.m_atype = (int)(aType);

            LDCSErrorCode = 0;
            int ret = ldcsCommand.Execute();
            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }

            ConvertLPandLDCS(ref ldcsCommand);
        }
        #endregion
        /// <summary>
        /// Appends to gp.lstTankInfo every tank whose definition position is AFT or AFT_PEAK. Each
        /// key of gp.tankInfoMap must exist in TankDefMap, or the indexer throws
        /// KeyNotFoundException.
        /// </summary>
        public void AddAft(ref GUILoadPattern gp)
        {
            foreach (KeyValuePair<int, TankInfo> item in gp.tankInfoMap)
            {
                if (TankDefMap[item.Key].tankPosition == ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.AFT]
                    || TankDefMap[item.Key].tankPosition == ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.AFT_PEAK])
                {
                    gp.lstTankInfo.Add(item.Value);
                }
            }
        }

        /// <summary>
        /// Same selection as AddAft for MID and MIDSHIP_PEAK positions.
        /// </summary>
        public void AddMid(ref GUILoadPattern gp)
        {
            foreach (KeyValuePair<int, TankInfo> item in gp.tankInfoMap)
            {
                if (TankDefMap[item.Key].tankPosition == ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.MID]
                    || TankDefMap[item.Key].tankPosition == ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.MIDSHIP_PEAK])
                {
                    gp.lstTankInfo.Add(item.Value);
                }
            }
        }
        /// <summary>
        /// Same selection for FWD and FWD_PEAK positions.
        /// </summary>
        public void AddFwd(ref GUILoadPattern gp)
        {
            foreach (KeyValuePair<int, TankInfo> item in gp.tankInfoMap)
            {
                if (TankDefMap[item.Key].tankPosition == ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.FWD]
                        || TankDefMap[item.Key].tankPosition == ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.FWD_PEAK])
                {
                    gp.lstTankInfo.Add(item.Value);
                }

            }
        }
        /// <summary>
        /// Same selection for FOREPEAK alone.
        /// </summary>
        public void AddFP(ref GUILoadPattern gp)
        {
            foreach (KeyValuePair<int, TankInfo> item in gp.tankInfoMap)
            {
                if (TankDefMap[item.Key].tankPosition == ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.FOREPEAK])
                {
                    gp.lstTankInfo.Add(item.Value);
                }
            }
        }
        /// <summary>
        /// Same selection for SLOP alone. Tanks whose position matches none of the five groups
        /// never enter lstTankInfo.
        /// </summary>
        public void AddSLOP(ref GUILoadPattern gp)
        {
            foreach (KeyValuePair<int, TankInfo> item in gp.tankInfoMap)
            {
                if (TankDefMap[item.Key].tankPosition == ModelEnum.PositionTypeStrings[(int)ModelEnum.Position.SLOP])
                {
                    gp.lstTankInfo.Add(item.Value);
                }
            }
        }

        /// <summary>
        /// Builds each pattern's lstTankInfo in group order aft, mid, fwd, forepeak, slop; within a
        /// group, tanks follow tankInfoMap's enumeration order. The list is appended to, not
        /// cleared, so a second call on the same patterns adds every tank again.
        /// </summary>
        public void OrderLoadPattern()
        {

            ///// Load Pattern
            int lpSize = LstGuiLoadPatterns.Count();
            for (int i = 0; i < lpSize; i++)
            {
                GUILoadPattern gp = LstGuiLoadPatterns[i];
                AddAft(ref gp);
                AddMid(ref gp);
                AddFwd(ref gp);
                AddFP(ref gp);
                AddSLOP(ref gp);
            }
        }

        /// <summary>
        /// Clears both GUI lists, converts the engine's managed cases directly into LstGuiLoadCases
        /// and the patterns into a temporary list. It then sorts the patterns by patternName with
        /// NaturalOrderComparer into a new list and rebuilds each pattern's tank order. The Clear
        /// call empties the old pattern list object itself, so any other holder of that list sees
        /// it empty.
        /// </summary>
        private void ConvertLPandLDCS(ref LDCSCommandM ldcsCommand)
        {
            LstGuiLoadPatterns.Clear();
            LstGuiLoadCases.Clear();

            List<GUILoadPattern> tempGuiLoadPatterns = new List<GUILoadPattern>();

            for (int i = 0; i < ldcsCommand.m_GuiLoadPatternsM.Count; i++)
            {
                GUILoadPatternM tempGp = ldcsCommand.m_GuiLoadPatternsM[i];
                tempGp.ConvertToDataModel();
                tempGuiLoadPatterns.Add(tempGp.GetDataModel());
            }

            for (int j = 0; j < ldcsCommand.m_GuiLoadCasesM.Count; j++)
            {
                GUILoadCaseM gui = ldcsCommand.m_GuiLoadCasesM[j];
                gui.ConvertToDataModel();
                LstGuiLoadCases.Add(gui.GetDataModel());
            }

            ////sort load pattern
            LstGuiLoadPatterns = tempGuiLoadPatterns
                .OrderBy(n => n.patternName, new NaturalOrderComparer())
                .ToList();

            ///// Load Pattern
            OrderLoadPattern();
        }

        #region NEW_CSRR_INTERFACE

        /// <summary>
        /// Reuses one command and executes it once per Lids[i] and values[i] pair, so values must
        /// be at least as long as Lids. The first failing Execute stops the loop, and no conversion
        /// happens.
        /// </summary>
        public void CallRuleEngineUpdateSwbm(ModelEnum.AnalysisType aType, ref List<int> Lids, ref List<float> values)
        {
            int ret = 0;
            LDCSCommandM ldcsCommand = new LDCSCommandM();

            for (int i = 0; i < Lids.Count; i++)
            {
                ldcsCommand.m_swbmM = values[i];
                ldcsCommand.m_loadCaseIdM = Lids[i];

                ldcsCommand.m_commandType = (int)CommandType.UPDATE_SWBM;
                ldcsCommand.m_atype = (int)(aType);

                LDCSErrorCode = 0;
                ret = ldcsCommand.Execute();
                if (ret != 0) // ERROR
                {
                    LDCSErrorCode = ret;
                    ldcsCommand.DisplayMessage();
                    ldcsCommand.resetErrCode();
                    return;
                }
            }

            // Reaching here means every Execute returned 0, or none ran because Lids was empty.
            // The GUI lists are then rebuilt from the last command state.
            if (ret == 0)
            {
                ConvertLPandLDCS(ref ldcsCommand);
            }
        }

        /// <summary>
        /// Sends each pattern's draught and reads back the KR and GM values the engine computed.
        /// krs and gms are appended to, not cleared. The loop runs over m_vKrM's count and indexes
        /// m_vGmM with the same i, so the GM list must be at least as long.
        /// </summary>
        public void CallRuleEngineUpdateDraughtNoRule(ModelEnum.AnalysisType aType,
            ref List<string> patternNames, ref List<float> draughts,
            ref List<float> krs, ref List<float> gms)
        {
            var ldcsCommand = new LDCSCommandM();

            ldcsCommand.m_vDraughtM = new List<UpdateKrGmDraughtM>();
            for (int i = 0; i < patternNames.Count; i++)
            {
                UpdateKrGmDraughtM updateDraught = new UpdateKrGmDraughtM();
                updateDraught.patternName = patternNames[i];
                updateDraught.updateValue = draughts[i];
                ldcsCommand.m_vDraughtM.Add(updateDraught);
            }

            ldcsCommand.m_commandType = (int)CommandType.UPDATE_DRAUGHT_NORULE;
            ldcsCommand.m_atype = (int)(aType);

            LDCSErrorCode = 0;
            int ret = ldcsCommand.Execute();
            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }

            for (int i = 0; i < ldcsCommand.m_vKrM.Count; i++)
            {
                // A negative engine value is skipped, and any other value is rounded to three
                // decimals, for example 1.23456 becomes 1.235. Skipping means krs and gms can end
                // up shorter than patternNames and no longer line up with it by position.
                if (ldcsCommand.m_vKrM[i].updateValue >= 0)
                {
                    double tempKr = Math.Round(ldcsCommand.m_vKrM[i].updateValue, 3);
                    krs.Add((float)tempKr);
                }

                if (ldcsCommand.m_vGmM[i].updateValue >= 0)
                {
                    double tempGm = Math.Round(ldcsCommand.m_vGmM[i].updateValue, 3);
                    gms.Add((float)tempGm);
                }
            }
        }

        /// <summary>
        /// Like the no-rule variant, but it also sends the rule year and reads back new draughts.
        /// KR, GM and draught each get their own loop over their own list, so the three lists may
        /// differ in length.
        /// </summary>
        public void CallRuleEngineUpdateDraughtRule(ModelEnum.AnalysisType aType,
            ref List<string> patternNames, ref List<float> draughts,
            ref List<float> newDraughts, ref List<float> krs, ref List<float> gms)
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.ruleYear = (int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear();

            ldcsCommand.m_vDraughtM = new List<UpdateKrGmDraughtM>();
            for (int i = 0; i < patternNames.Count; i++)
            {
                UpdateKrGmDraughtM updateDraught = new UpdateKrGmDraughtM();
                updateDraught.patternName = patternNames[i];
                updateDraught.updateValue = draughts[i];
                ldcsCommand.m_vDraughtM.Add(updateDraught);
            }

            ldcsCommand.m_commandType = (int)CommandType.UPDATE_DRAUGHT_RULE;
            ldcsCommand.m_atype = (int)(aType);

            LDCSErrorCode = 0;
            int ret = ldcsCommand.Execute();
            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }

            // The same rule as the no-rule variant applies to each of the three lists: negative
            // values are dropped, and the rest are rounded to three decimals before being
            // appended.
            for (int i = 0; i < ldcsCommand.m_vKrM.Count; i++)
            {
                if (ldcsCommand.m_vKrM[i].updateValue >= 0)
                {
                    double tempKr = Math.Round(ldcsCommand.m_vKrM[i].updateValue, 3);
                    krs.Add((float)tempKr);
                }
            }

            for (int i = 0; i < ldcsCommand.m_vGmM.Count; i++)
            {
                if (ldcsCommand.m_vGmM[i].updateValue >= 0)
                {
                    double tempGm = Math.Round(ldcsCommand.m_vGmM[i].updateValue, 3);
                    gms.Add((float)tempGm);
                }
            }

            for (int i = 0; i < ldcsCommand.m_vDraughtM.Count; i++)
            {
                if (ldcsCommand.m_vDraughtM[i].updateValue >= 0)
                {
                    double tempDraught = Math.Round(ldcsCommand.m_vDraughtM[i].updateValue, 3);
                    newDraughts.Add((float)tempDraught);
                }
            }
        }

        /// <summary>
        /// Sends one pattern's complete tank map. tankId comes from the dictionary key rather than
        /// from the TankInfo value. The GUI lists and counters are not refreshed afterwards.
        /// </summary>
        public void CallRuleEngineUpdateTankPattern(
            ModelEnum.AnalysisType aType,
            string patternName,
            ref Dictionary<int, TankInfo> tankPatternMap)
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.ruleYear = (int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear();

            ldcsCommand.m_patternNameM = patternName;
            ldcsCommand.m_tankPatternMapM = new Dictionary<int, TankInfoM>();

            foreach (KeyValuePair<int, TankInfo> tcm in tankPatternMap)
            {
                int key = tcm.Key;
                TankInfoM tankInfoM = new TankInfoM();
                tankInfoM.tankContent = tcm.Value.tankContent;
                tankInfoM.tankDesign = tcm.Value.tankDesign;
                tankInfoM.tankId = key;
                tankInfoM.tankName = tcm.Value.tankName;

                ldcsCommand.m_tankPatternMapM.Add(key, tankInfoM);
            }

            ldcsCommand.m_commandType = (int)CommandType.UPDATE_CARGO_PATTERN;
            ldcsCommand.m_atype = (int)(aType);

            LDCSErrorCode = 0;
            int ret = ldcsCommand.Execute();
            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }
        }

        /// <summary>
        /// Sends a single tank's content, design, id, name and load status (as int) for the named
        /// pattern; nothing is read back on success.
        /// </summary>
        public void CallRuleEngineUpdateBCCargoMass(
            ModelEnum.AnalysisType aType,
            string patternName,
            TankInfo tankInfo)
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.ruleYear = (int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear();

            ldcsCommand.m_patternNameM = patternName;

            TankInfoM tankInfoM = new TankInfoM();
            tankInfoM.tankContent = tankInfo.tankContent;
            tankInfoM.tankDesign = tankInfo.tankDesign;
            tankInfoM.tankId = tankInfo.tankId;
            tankInfoM.tankName = tankInfo.tankName;
            tankInfoM.loadStatus = (int)tankInfo.loadStatus;

            ldcsCommand.m_tankInfoM = tankInfoM;

            ldcsCommand.m_commandType = (int)CommandType.UPDATE_USER_BC_CARGO_MASS;
            ldcsCommand.m_atype = (int)(aType);

            LDCSErrorCode = 0;
            int ret = ldcsCommand.Execute();
            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }
        }

        /// <summary>
        /// Sends only the pattern name and the condition string; nothing is read back on success.
        /// </summary>
        public void CallRuleEngineUpdateBCCondition(
            ModelEnum.AnalysisType aType,
            string patternName,
            string condition)
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.ruleYear = (int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear();

            ldcsCommand.m_patternNameM = patternName;
            ldcsCommand.m_conditionM = condition;

            ldcsCommand.m_commandType = (int)CommandType.UPDATE_USER_BC_CONDITION;
            ldcsCommand.m_atype = (int)(aType);

            LDCSErrorCode = 0;
            int ret = ldcsCommand.Execute();
            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }
        }

        /// <summary>
        /// Sends pattern name, tank id and ballast value. Unlike the neighbouring calls it sets no
        /// rule year on the command.
        /// </summary>
        public void CallRuleEngineUpdateBCBallastValue(
            ModelEnum.AnalysisType aType,
            string patternName,
            int tankId,
            int ballastValue)
        {
            var ldcsCommand = new LDCSCommandM();

            ldcsCommand.m_patternNameM = patternName;
            ldcsCommand.m_ballastValueM = ballastValue;
            ldcsCommand.m_tankIdM = tankId;

            ldcsCommand.m_commandType = (int)CommandType.UPDATE_USER_BC_BALLAST_VALUE;
            ldcsCommand.m_atype = (int)(aType);

            LDCSErrorCode = 0;
            int ret = ldcsCommand.Execute();
            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }
        }

        public void LDCS_AddUserPattern(
            ModelEnum.AnalysisType aType,
            LoadPattern tobeAddedLoadPattern)
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.ruleYear = (int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear();

            GUILoadPatternM gui = new GUILoadPatternM();

            gui.patternName = tobeAddedLoadPattern.LoadPatternID.Value.ToUpper();
            gui.condition = tobeAddedLoadPattern.SelLoadCondition.Value.ToUpper();

            gui.draughtActual = (float)Convert.ToDouble(tobeAddedLoadPattern.Draught.FEM.Value);
            gui.draughtDefault = (float)Convert.ToDouble(tobeAddedLoadPattern.Draught.Default.Value);
            gui.draughtLMD = (float)Convert.ToDouble(tobeAddedLoadPattern.Draught.LM.Value);
            gui.draughtFormula = "";

            gui.krActual = (float)Convert.ToDouble(tobeAddedLoadPattern.Kr.FEM.Value);
            gui.krDefault = (float)Convert.ToDouble(tobeAddedLoadPattern.Kr.Default.Value);
            gui.krLMD = (float)Convert.ToDouble(tobeAddedLoadPattern.Kr.LM.Value);
            gui.krFormula = "";

            gui.gmActual = (float)Convert.ToDouble(tobeAddedLoadPattern.GM.FEM.Value);
            gui.gmDefault = (float)Convert.ToDouble(tobeAddedLoadPattern.GM.Default.Value);
            gui.gmLMD = (float)Convert.ToDouble(tobeAddedLoadPattern.GM.LM.Value);
            gui.gmFormula = "";

            gui.isLMP = 1;
            gui.isUserDefined = 1;
            gui.isNoRule = 0;

            gui.tankInfoMap = new Dictionary<int, TankInfoM>();

            // All three tank lists add into one map keyed by TankId, so a tank id repeated within
            // or across the lists makes Dictionary.Add throw ArgumentException.
            if (tobeAddedLoadPattern.LstCargoHolds != null)
            {
                foreach (LDCSCargoHolds cHold in tobeAddedLoadPattern.LstCargoHolds)
                {
                    TankInfoM tankInfoM = new TankInfoM();

                    tankInfoM.tankId = cHold.TankId;
                    tankInfoM.tankName = cHold.HoldName.Value.ToUpper();

                    // The content text "(MHD+0.1*MH)P" becomes content "MHD+0.1*MH" with partial
                    // cargo status, and the "…F" form becomes the same content with full status.
                    // Any other text is sent uppercased with the default load status.
                    if (cHold.MassContent.Value.ToUpper() == "(MHD+0.1*MH)P")
                    {
                        tankInfoM.tankContent = "MHD+0.1*MH";
                        tankInfoM.loadStatus = (int)ModelEnum.LOADSTATUS.CARGOPARTIAL;
                    }
                    else if (cHold.MassContent.Value.ToUpper() == "(MHD+0.1*MH)F")
                    {
                        tankInfoM.tankContent = "MHD+0.1*MH";
                        tankInfoM.loadStatus = (int)ModelEnum.LOADSTATUS.CARGOFULL;
                    }
                    else
                    {
                        tankInfoM.tankContent = cHold.MassContent.Value.ToUpper();
                    }

                    tankInfoM.tankDesign = "Cargo";

                    gui.tankInfoMap.Add(tankInfoM.tankId, tankInfoM);
                }
            }

            if (tobeAddedLoadPattern.LstBallastTanks != null)
            {
                foreach (LDCSBallastTanks bTank in tobeAddedLoadPattern.LstBallastTanks)
                {
                    TankInfoM tankInfoM = new TankInfoM();

                    tankInfoM.tankId = bTank.TankId;
                    tankInfoM.tankName = bTank.TankName.Value.ToUpper();

                    // Ballast and cargo tanks send their filled state as the text "1" or "0"
                    // instead of a mass expression.
                    tankInfoM.tankContent = (bTank.IsFilled.Value == true) ? "1" : "0";

                    tankInfoM.tankDesign = "Ballast";

                    gui.tankInfoMap.Add(tankInfoM.tankId, tankInfoM);
                }
            }

            if (tobeAddedLoadPattern.LstCargoTanks != null)
            {
                foreach (LDCSCargoTanks cTank in tobeAddedLoadPattern.LstCargoTanks)
                {
                    TankInfoM tankInfoM = new TankInfoM();

                    tankInfoM.tankId = cTank.TankId;
                    tankInfoM.tankName = cTank.TankName.Value.ToUpper();

                    tankInfoM.tankContent = (cTank.IsFilled.Value == true) ? "1" : "0";

                    tankInfoM.tankDesign = "Cargo";

                    gui.tankInfoMap.Add(tankInfoM.tankId, tankInfoM);
                }
            }

            ldcsCommand.m_userLoadPatternM = gui;

            ldcsCommand.m_commandType = (int)CommandType.ADD_USER_PATTERN;
            ldcsCommand.m_atype = (int)(aType);

            LDCSErrorCode = 0;
            int ret = ldcsCommand.Execute();
            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }

            // Counters and GUI lists are refreshed only after a successful add, because the error
            // branch returns first.
            MaxLid = ldcsCommand.m_maxLid;
            MaxPid = ldcsCommand.m_maxPid;
            UserMaxLid = ldcsCommand.m_userMaxLid;
            UserMaxPid = ldcsCommand.m_userMaxPid;

            ConvertLPandLDCS(ref ldcsCommand);

            //add tank information to output;
            if (tobeAddedLoadPattern.LstCargoHolds != null)
            {
                // Copies the load status the engine assigned back onto each hold of the pattern
                // the caller passed in. The pattern is found by uppercased name, and every hold's
                // TankId must appear in that pattern's tankInfoMap, or the indexer throws
                // KeyNotFoundException.
                for (int i = 0; i < LstGuiLoadPatterns.Count; i++)
                {
                    if (LstGuiLoadPatterns[i].patternName == tobeAddedLoadPattern.LoadPatternID.Value.ToUpper())
                    {
                        for (int j = 0; j < tobeAddedLoadPattern.LstCargoHolds.Count; j++)
                        {
                            int tId = tobeAddedLoadPattern.LstCargoHolds[j].TankId;
                            tobeAddedLoadPattern.LstCargoHolds[j].FilledStatus =
                            Convert.ToInt32(LstGuiLoadPatterns[i].tankInfoMap[tId].loadStatus);
                        }
                    }
                }
            }

            // Does the same status copy for cargo tanks. Ballast tanks receive no status back.
            if (tobeAddedLoadPattern.LstCargoTanks != null)
            {
                for (int i = 0; i < LstGuiLoadPatterns.Count; i++)
                {
                    if (LstGuiLoadPatterns[i].patternName == tobeAddedLoadPattern.LoadPatternID.Value.ToUpper())
                    {

                        for (int j = 0; j < tobeAddedLoadPattern.LstCargoTanks.Count; j++)
                        {
                            int tId = tobeAddedLoadPattern.LstCargoTanks[j].TankId;
                            tobeAddedLoadPattern.LstCargoTanks[j].FilledStatus =
                            Convert.ToInt32(LstGuiLoadPatterns[i].tankInfoMap[tId].loadStatus);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the same managed pattern as LDCS_AddUserPattern but sends UPDATE_USER_PATTERN.
        /// The engine then matches the pattern by its uppercased name.
        /// </summary>
        public void LDCS_UpdateUserPattern(
           ModelEnum.AnalysisType aType,
           LoadPattern tobeAddedLoadPattern)
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.ruleYear = (int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear();

            GUILoadPatternM gui = new GUILoadPatternM();

            gui.patternName = tobeAddedLoadPattern.LoadPatternID.Value.ToUpper();
            gui.condition = tobeAddedLoadPattern.SelLoadCondition.Value.ToUpper();

            gui.draughtActual = (float)Convert.ToDouble(tobeAddedLoadPattern.Draught.FEM.Value);
            gui.draughtDefault = (float)Convert.ToDouble(tobeAddedLoadPattern.Draught.Default.Value);
            gui.draughtLMD = (float)Convert.ToDouble(tobeAddedLoadPattern.Draught.LM.Value);
            gui.draughtFormula = "";

            gui.krActual = (float)Convert.ToDouble(tobeAddedLoadPattern.Kr.FEM.Value);
            gui.krDefault = (float)Convert.ToDouble(tobeAddedLoadPattern.Kr.Default.Value);
            gui.krLMD = (float)Convert.ToDouble(tobeAddedLoadPattern.Kr.LM.Value);
            gui.krFormula = "";

            gui.gmActual = (float)Convert.ToDouble(tobeAddedLoadPattern.GM.FEM.Value);
            gui.gmDefault = (float)Convert.ToDouble(tobeAddedLoadPattern.GM.Default.Value);
            gui.gmLMD = (float)Convert.ToDouble(tobeAddedLoadPattern.GM.LM.Value);
            gui.gmFormula = "";

            gui.isLMP = 1;
            gui.isUserDefined = 1;
            gui.isNoRule = 0;

            gui.tankInfoMap = new Dictionary<int, TankInfoM>();

            if (tobeAddedLoadPattern.LstCargoHolds != null)
            {
                foreach (LDCSCargoHolds cHold in tobeAddedLoadPattern.LstCargoHolds)
                {
                    TankInfoM tankInfoM = new TankInfoM();

                    tankInfoM.tankId = cHold.TankId;
                    tankInfoM.tankName = cHold.HoldName.Value.ToUpper();

                    // Content is first set to the uppercased text and then overwritten below for
                    // the two "(MHD+0.1*MH)" forms, which also set partial or full status.
                    tankInfoM.tankContent = cHold.MassContent.Value.ToUpper();

                    tankInfoM.tankDesign = "Cargo";

                    gui.tankInfoMap.Add(tankInfoM.tankId, tankInfoM);

                    if (cHold.MassContent.Value.ToUpper() == "(MHD+0.1*MH)P")
                    {
                        tankInfoM.tankContent = "MHD+0.1*MH";
                        tankInfoM.loadStatus = (int)ModelEnum.LOADSTATUS.CARGOPARTIAL;
                    }
                    else if (cHold.MassContent.Value.ToUpper() == "(MHD+0.1*MH)F")
                    {
                        tankInfoM.tankContent = "MHD+0.1*MH";
                        tankInfoM.loadStatus = (int)ModelEnum.LOADSTATUS.CARGOFULL;
                    }
                }
            }

            if (tobeAddedLoadPattern.LstBallastTanks != null)
            {
                foreach (LDCSBallastTanks bTank in tobeAddedLoadPattern.LstBallastTanks)
                {
                    TankInfoM tankInfoM = new TankInfoM();

                    tankInfoM.tankId = bTank.TankId;
                    tankInfoM.tankName = bTank.TankName.Value.ToUpper();

                    tankInfoM.tankContent = (bTank.IsFilled.Value == true) ? "1" : "0";

                    tankInfoM.tankDesign = "Ballast";

                    gui.tankInfoMap.Add(tankInfoM.tankId, tankInfoM);
                }
            }

            if (tobeAddedLoadPattern.LstCargoTanks != null)
            {
                foreach (LDCSCargoTanks cTank in tobeAddedLoadPattern.LstCargoTanks)
                {
                    TankInfoM tankInfoM = new TankInfoM();

                    tankInfoM.tankId = cTank.TankId;
                    tankInfoM.tankName = cTank.TankName.Value.ToUpper();

                    tankInfoM.tankContent = (cTank.IsFilled.Value == true) ? "1" : "0";

                    tankInfoM.tankDesign = "Cargo";

                    gui.tankInfoMap.Add(tankInfoM.tankId, tankInfoM);
                }
            }

            ldcsCommand.m_userLoadPatternM = gui;

            ldcsCommand.m_commandType = (int)CommandType.UPDATE_USER_PATTERN;
            ldcsCommand.m_atype = (int)(aType);

            LDCSErrorCode = 0;
            int ret = ldcsCommand.Execute();
            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }

            // As in the add path, counters, GUI lists and the FilledStatus copy-back change only
            // when Execute succeeds.
            MaxLid = ldcsCommand.m_maxLid;
            MaxPid = ldcsCommand.m_maxPid;
            UserMaxLid = ldcsCommand.m_userMaxLid;
            UserMaxPid = ldcsCommand.m_userMaxPid;

            ConvertLPandLDCS(ref ldcsCommand);

            //add tank information to output;
            if (tobeAddedLoadPattern.LstCargoHolds != null)
            {
                for (int i = 0; i < LstGuiLoadPatterns.Count; i++)
                {
                    if (LstGuiLoadPatterns[i].patternName == tobeAddedLoadPattern.LoadPatternID.Value.ToUpper())
                    {
                        for (int j = 0; j < tobeAddedLoadPattern.LstCargoHolds.Count; j++)
                        {
                            int tId = tobeAddedLoadPattern.LstCargoHolds[j].TankId;
                            tobeAddedLoadPattern.LstCargoHolds[j].FilledStatus =
                            Convert.ToInt32(LstGuiLoadPatterns[i].tankInfoMap[tId].loadStatus);
                        }
                    }
                }
            }

            if (tobeAddedLoadPattern.LstCargoTanks != null)
            {
                for (int i = 0; i < LstGuiLoadPatterns.Count; i++)
                {
                    if (LstGuiLoadPatterns[i].patternName == tobeAddedLoadPattern.LoadPatternID.Value.ToUpper())
                    {
                        for (int j = 0; j < tobeAddedLoadPattern.LstCargoTanks.Count; j++)
                        {
                            int tId = tobeAddedLoadPattern.LstCargoTanks[j].TankId;
                            tobeAddedLoadPattern.LstCargoTanks[j].FilledStatus =
                            Convert.ToInt32(LstGuiLoadPatterns[i].tankInfoMap[tId].loadStatus);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes by name and, on success, takes the engine's counters; the GUI lists are not
        /// rebuilt here.
        /// </summary>
        public void LDCS_DeleteUserPattern(
            ModelEnum.AnalysisType aType,
            ref string patternName)
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.ruleYear = (int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear();

            ldcsCommand.m_patternNameM = patternName;

            ldcsCommand.m_commandType = (int)CommandType.DELETE_USER_PATTERN;
            ldcsCommand.m_atype = (int)(aType);

            LDCSErrorCode = 0;
            int ret = ldcsCommand.Execute();
            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }

            MaxLid = ldcsCommand.m_maxLid;
            MaxPid = ldcsCommand.m_maxPid;
            UserMaxLid = ldcsCommand.m_userMaxLid;
            UserMaxPid = ldcsCommand.m_userMaxPid;
        }

        /// <summary>
        /// UserMaxLid is set from the case's own id before the command runs, and it is not read
        /// back afterwards. Only MaxLid, MaxPid and UserMaxPid come from the engine.
        /// </summary>
        public void LDCS_AddUserLoadCase(
            ModelEnum.AnalysisType aType, ref LoadCase tobeAddedLoadCase)
        {
            UserMaxLid = Convert.ToInt32(tobeAddedLoadCase.LoadCaseID.Value);

            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.ruleYear = (int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear();

            List<GUILoadCaseM> lstUserGuiLcM = new List<GUILoadCaseM>();
            GUILoadCaseM gui = new GUILoadCaseM();

            gui.gm = Convert.ToDouble(tobeAddedLoadCase.GM.Value);
            gui.kr = Convert.ToDouble(tobeAddedLoadCase.KR.Value);
            gui.draught = Convert.ToDouble(tobeAddedLoadCase.Draught.Value);
            gui.load_case_id = Convert.ToInt32(tobeAddedLoadCase.LoadCaseID.Value);
            gui.pattern_id = Convert.ToInt32(tobeAddedLoadCase.LPID.Value);
            gui.pattern_name = tobeAddedLoadCase.LoadPatternID.Value.ToUpper();
            gui.edw_name = tobeAddedLoadCase.EDW.Value.ToUpper();
            gui.condition = tobeAddedLoadCase.LoadCondition.Value.ToUpper();

            // The load-case name joins pattern and EDW names, for example P1 and E1 give P1E1.
            gui.loadcase_name = gui.pattern_name + gui.edw_name;
            // A calculated value of exactly -1 is sent as 0, and any other value is divided by
            // 100, for example 250 becomes 2.5. The SWSF value below follows the same rule.
            gui.swbm_cbmlc = (Convert.ToDouble(tobeAddedLoadCase.SWBM.Calculated.Value).Equals(-1)) ? (float)0 :
                             (float)(Convert.ToDouble(tobeAddedLoadCase.SWBM.Calculated.Value) / 100);
            gui.swbm_adj = tobeAddedLoadCase.SWBM.ADJ.Value.ToUpper();
            gui.swbm_editable = (int)EditableValue.YES; // yes

            gui.max_cflc = tobeAddedLoadCase.SWSF.MaxSFLC.Value.ToUpper();
            gui.swbm_sign = tobeAddedLoadCase.SWBM.Sign.Value.ToUpper();

            gui.swsf_csflc = (Convert.ToDouble(tobeAddedLoadCase.SWSF.Calculated.Value).Equals(-1)) ? 0 :
                              (float)(Convert.ToDouble(tobeAddedLoadCase.SWSF.Calculated.Value) / 100);
            gui.swsf_adj = tobeAddedLoadCase.SWBM.ADJ.Value.ToUpper(); // N/A
            gui.swsf_option = ModelEnum.SWOptionStrings[(int)ModelEnum.SWOption.NULLOPTION]; // N/A

            gui.swsf_location = tobeAddedLoadCase.SWSF.TargetLoaction.Value.ToUpper();
            gui.is_user_defined = (int)UserDefinedValue.YES; // yes
            lstUserGuiLcM.Add(gui);

            // The add command takes a one-element list, while the update command below takes the
            // single object in m_userLoadCaseM.
            ldcsCommand.m_userLoadCasesM = lstUserGuiLcM;

            ldcsCommand.m_commandType = (int)CommandType.ADD_USER_LOAD_CASE;
            ldcsCommand.m_atype = (int)(aType);

            LDCSErrorCode = 0;
            int ret = ldcsCommand.Execute();
            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }

            MaxLid = ldcsCommand.m_maxLid;
            MaxPid = ldcsCommand.m_maxPid;
            UserMaxPid = ldcsCommand.m_userMaxPid;
        }

        /// <summary>
        /// Builds the same fields as LDCS_AddUserLoadCase from the edited case. Unlike the add, it
        /// reads all four counters back from the engine.
        /// </summary>
        public void LDCS_UpdateUserLoadCase(
            ModelEnum.AnalysisType aType, ref LoadCase tobeAddedLoadCase)
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.ruleYear = (int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear();

            GUILoadCaseM gui = new GUILoadCaseM();

            gui.gm = Convert.ToDouble(tobeAddedLoadCase.GM.Value);
            gui.kr = Convert.ToDouble(tobeAddedLoadCase.KR.Value);
            gui.draught = Convert.ToDouble(tobeAddedLoadCase.Draught.Value);
            gui.load_case_id = Convert.ToInt32(tobeAddedLoadCase.LoadCaseID.Value);
            gui.pattern_id = Convert.ToInt32(tobeAddedLoadCase.LPID.Value);
            gui.pattern_name = tobeAddedLoadCase.LoadPatternID.Value.ToUpper();
            gui.edw_name = tobeAddedLoadCase.EDW.Value.ToUpper();
            gui.condition = tobeAddedLoadCase.LoadCondition.Value.ToUpper();

            gui.loadcase_name = gui.pattern_name + gui.edw_name;
            gui.swbm_cbmlc = (Convert.ToDouble(tobeAddedLoadCase.SWBM.Calculated.Value).Equals(-1)) ? (float)0 :
                             (float)(Convert.ToDouble(tobeAddedLoadCase.SWBM.Calculated.Value) / 100);
            gui.swbm_adj = tobeAddedLoadCase.SWBM.ADJ.Value.ToUpper();
            gui.swbm_editable = (int)EditableValue.YES; // yes

            gui.max_cflc = tobeAddedLoadCase.SWSF.MaxSFLC.Value.ToUpper();
            gui.swbm_sign = tobeAddedLoadCase.SWBM.Sign.Value.ToUpper();

            gui.swsf_csflc = (Convert.ToDouble(tobeAddedLoadCase.SWSF.Calculated.Value).Equals(-1)) ? 0 :
                              (float)(Convert.ToDouble(tobeAddedLoadCase.SWSF.Calculated.Value) / 100);
            gui.swsf_adj = tobeAddedLoadCase.SWBM.ADJ.Value.ToUpper(); // N/A
            gui.swsf_option = ModelEnum.SWOptionStrings[(int)ModelEnum.SWOption.NULLOPTION]; // N/A

            gui.swsf_location = tobeAddedLoadCase.SWSF.TargetLoaction.Value.ToUpper();
            gui.is_user_defined = (int)UserDefinedValue.YES; // yes

            ldcsCommand.m_userLoadCaseM = gui;

            ldcsCommand.m_commandType = (int)CommandType.UPDATE_USER_LOAD_CASE;
            ldcsCommand.m_atype = (int)(aType);

            LDCSErrorCode = 0;
            int ret = ldcsCommand.Execute();
            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }

            MaxLid = ldcsCommand.m_maxLid;
            MaxPid = ldcsCommand.m_maxPid;
            UserMaxLid = ldcsCommand.m_userMaxLid;
            UserMaxPid = ldcsCommand.m_userMaxPid;
        }

        /// <summary>
        /// Uses DELETE_USER_LOAD_CASE_ID, so the engine receives only the numeric id; on success
        /// all four counters are taken back.
        /// </summary>
        public void LDCS_DeleteUserLoadCase(
            ModelEnum.AnalysisType aType, int loadCaseId)
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.ruleYear = (int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear();

            ldcsCommand.m_loadCaseIdM = loadCaseId;
            ldcsCommand.m_commandType = (int)CommandType.DELETE_USER_LOAD_CASE_ID;
            ldcsCommand.m_atype = (int)(aType);

            LDCSErrorCode = 0;
            int ret = ldcsCommand.Execute();
            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }

            MaxLid = ldcsCommand.m_maxLid;
            MaxPid = ldcsCommand.m_maxPid;
            UserMaxLid = ldcsCommand.m_userMaxLid;
            UserMaxPid = ldcsCommand.m_userMaxPid;
        }

        /// <summary>
        /// Deletes a system pattern by name with DELETE_SYS_PATTERN; on success the counters are
        /// refreshed and the GUI lists are left as they are.
        /// </summary>
        public void LDCS_DeleteSysPattern(
            ModelEnum.AnalysisType aType,
            ref string patternName)
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.ruleYear = (int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear();

            ldcsCommand.m_patternNameM = patternName;

            ldcsCommand.m_commandType = (int)CommandType.DELETE_SYS_PATTERN;
            ldcsCommand.m_atype = (int)(aType);

            LDCSErrorCode = 0;
            int ret = ldcsCommand.Execute();
            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }

            MaxLid = ldcsCommand.m_maxLid;
            MaxPid = ldcsCommand.m_maxPid;
            UserMaxLid = ldcsCommand.m_userMaxLid;
            UserMaxPid = ldcsCommand.m_userMaxPid;
        }
        #endregion

        #region SAVED_LDCS

        /// <summary>
        /// Asks the engine to save. Clearing the caller's helper maps empties that helper object
        /// itself, so any other holder of the same helper also sees it empty. The caller's variable
        /// then receives the helper converted from the engine.
        /// </summary>
        public void SaveLDCS(
            ref LDCSHelper modelLdcsHelper,
            ref List<LoadCaseData> pressureResults)
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.ruleYear = (int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear();

            ldcsCommand.m_commandType = (int)CommandType.SAVE_LDCS;
            // The command carries no analysis type; only the rule year and command type are set.
            LDCSErrorCode = 0;
            int ret = ldcsCommand.Execute();
            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }

            // Only once the engine has saved is every cache in the caller's helper cleared, then the
            // helper is replaced by the one the engine returns; a failed save leaves them as they were.
            pressureResults.Clear();
            modelLdcsHelper.LuaSymbolMap.Clear();
            modelLdcsHelper.MblkMap.Clear();
            modelLdcsHelper.tankDefMap.Clear();
            modelLdcsHelper.modelPatternDataMap.Clear();
            modelLdcsHelper.updateDraughtMap.Clear();
            modelLdcsHelper.updateGmMap.Clear();
            modelLdcsHelper.updateKrMap.Clear();
            modelLdcsHelper.updateTankPatternMap.Clear();
            modelLdcsHelper.userModelPatternDataMap.Clear();
            modelLdcsHelper.UserPNameIdMap.Clear();

            modelLdcsHelper.masterLCFMap.Clear();
            modelLdcsHelper.userModelPatternDataMap.Clear();

            ldcsCommand.m_DacLDCSHelperM.ConvertToDataModel();
            modelLdcsHelper = ldcsCommand.m_DacLDCSHelperM.GetDataModel();

            // Adopts the saved helper's tank map only while the class has none, and the file
            // writer needs that map to look up every tank id.
            if (TankDefMap.Count == 0)
                TankDefMap = modelLdcsHelper.tankDefMap;

            for (int i = 0; i < ldcsCommand.m_ldcsListM.Count; i++)
            {
                LoadCaseDataM ldcsCase = ldcsCommand.m_ldcsListM[i];
                ldcsCase.ConvertToDataModel();
                LoadCaseData m_ldcsCase = ldcsCase.GetDataModel();

                // && binds tighter than ||. OT keeps every case. BC keeps a case when the loading
                // manual is not NOTALLOW, or when it is NOTALLOW and the pattern is not in
                // LstHidePattern. Any other ship type keeps none.
                if (PFilter.rFilter.shipType == ModelEnum.ShipType.OT ||
                      (PFilter.rFilter.shipType == ModelEnum.ShipType.BC &&
                        (PFilter.oFilter.bcOptionalRuleFilter.loadingManual == ModelEnum.BcLoadingManual.NOTALLOW
                            && !LstHidePattern.Contains(m_ldcsCase.PatternName)  //When LM is N/A, need to filter out lightship pattern
                            || PFilter.oFilter.bcOptionalRuleFilter.loadingManual != ModelEnum.BcLoadingManual.NOTALLOW)))
                {
                    // Rewrites the tank map in ascending tank-id order, so the per-tank rows
                    // written later follow that order.
                    m_ldcsCase.ldcsTankDataMap = m_ldcsCase.ldcsTankDataMap
                                                        .OrderBy(x => x.Key)
                                                            .ToDictionary(x => x.Key, x => x.Value);

                    pressureResults.Add(m_ldcsCase);
                }
            }

            // The no-tanks file is written first. It turns "Harbour" EDW values into empty strings
            // on the shared LoadCaseData objects, and the second writer then finds them already
            // empty.
            WritePressureResultNoTanks(ref pressureResults);

            WritePressureResult(ref pressureResults);
        }

        /// <summary>
        /// Writes one comma-separated row per load case to LdcsResultsNoTanks.csv, replacing any
        /// earlier file. Every field ends with a comma, so each line ends with one too.
        /// </summary>
        public void WritePressureResultNoTanks(
            ref List<LoadCaseData> pressureResults)
        {
            List<string> lcs = new List<string>();

            string colNames = "atype,ldcs_id,pattern_name,edw,condition,swbm,swbm_adj,swbm_type,swsf,swsf_adj,swsf_targetLoc,draught,gm,kr,fps,is_harbour,";

            bool firstColFlag = false;

            // A strength case is written only if its id is below 1000, while other analysis types
            // are always written. For example, strength id 1001 is skipped and fatigue id 1001 is
            // kept.
            for (int i = 0; i < pressureResults.Count; i++)
            {
                if (pressureResults[i].AnalysisType != (int)ModelEnum.AnalysisType.STRENGTH ||
                    pressureResults[i].LoadCaseID < 1000)
                {
                    string colValues = "";
                    if (pressureResults[i].EDW == "Harbour")
                    {
                        pressureResults[i].EDW = "";
                    }

                    // The first five columns depend on the ship type. For a ship type other than
                    // BC or OT, colValues stays empty and the row begins at the SWBM column.
                    if (PFilter.rFilter.shipType == ModelEnum.ShipType.BC)
                    {
                        colValues = Csrs.DataModelEntities.Model.ModelEnum.analysisTypeStrings[pressureResults[i].AnalysisType] + ","
                                + pressureResults[i].LoadCaseID.ToString() + ","
                                + pressureResults[i].PatternName + ","
                                + pressureResults[i].EDW + ","
                                + Csrs.DataModelEntities.Model.ModelEnum.LoadingConditionStr[pressureResults[i].LoadCondition] + ",";
                    }
                    else if (PFilter.rFilter.shipType == ModelEnum.ShipType.OT)
                    {
                        colValues = Csrs.DataModelEntities.Model.ModelEnum.analysisTypeStrings[pressureResults[i].AnalysisType] + ","
                                     + pressureResults[i].LoadCaseID.ToString() + ","
                                     + pressureResults[i].PatternName + ","
                                     + pressureResults[i].EDW + ","
                                     + Csrs.DataModelEntities.Model.ModelEnum.OTLoadingConditionStr[pressureResults[i].OTLoadCondition] + ",";
                    }

                    // Numbers are rounded to five places and printed with exactly five decimals,
                    // for example 2.5 becomes 2.50000.
                    string clc_swbm = String.Format("{0:0.00000}", Math.Round(pressureResults[i].SWBM, 5)) + ",";
                    string clc_swbmAdj = pressureResults[i].SwbmAdj + ",";
                    string clc_swbmType = pressureResults[i].SwbmType + ",";
                    string clc_swsf = String.Format("{0:0.00000}", Math.Round(pressureResults[i].SWSF, 5)) + ",";
                    string clc_swsfAdj = pressureResults[i].SwsfAdj + ",";
                    string clc_swsfTargetLoc = pressureResults[i].SwsfTargetLoc + ",";

                    string clc_draught = String.Format("{0:0.00000}", Math.Round(pressureResults[i].Draught, 5)) + ",";
                    string clc_gm = String.Format("{0:0.00000}", Math.Round(pressureResults[i].GM, 5)) + ",";
                    string clc_kr = String.Format("{0:0.00000}", Math.Round(pressureResults[i].KR, 5)) + ",";
                    string clc_fps = String.Format("{0:0.00000}", Math.Round(pressureResults[i].Fps, 5)) + ",";

                    colValues = colValues + clc_swbm + clc_swbmAdj + clc_swbmType + clc_swsf + clc_swsfAdj + clc_swsfTargetLoc
                                  + clc_draught + clc_gm + clc_kr + clc_fps;

                    if (pressureResults[i].IsHarbour)
                    {
                        colValues = colValues + "true,";
                    }
                    else if (!pressureResults[i].IsHarbour)
                    {
                        colValues = colValues + "false,";
                    }

                    string csvLCFValue = "";
                    // LCF column names are added to the header from the first written row only.
                    // Later rows are assumed to list their LCF values in the same key order. If
                    // the first row's map is empty, the header gets no LCF names, because the flag
                    // is still set.
                    foreach (KeyValuePair<string, float> lcfColValue in pressureResults[i].lcfValueMap)
                    {
                        if (!firstColFlag)
                        {
                            colNames += lcfColValue.Key + ",";
                        }
                        csvLCFValue += String.Format("{0:0.00000}", lcfColValue.Value) + ",";
                    }

                    firstColFlag = true;
                    lcs.Add(colValues + csvLCFValue);
                }
            }

            // The result folder is created if it does not already exist; Directory.CreateDirectory
            // does nothing for an existing one.
            string filePath = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ProjectFolder.Value + "//LoadCaseControl//";
            Directory.CreateDirectory(filePath);

            string FileName = filePath + "//LdcsResultsNoTanks.csv";

            try
            {
                using (StreamWriter writer = new StreamWriter(FileName, false))
                {
                    writer.WriteLine(colNames);

                    foreach (string t in lcs)
                    {
                        writer.WriteLine(t);
                    }

                    writer.Close();
                }
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show("Please close the LdcsResultsNoTanks.csv file, it is open");
                LDCSErrorCode = (int)Csrs.Common.CommonEntities.Enumeration.LDCSReturnCode.OPEN_FILE;
            }
        }

        /// <summary>
        /// Writes one row per tank of each written load case to LdcsResults.txt. The row repeats
        /// the case columns, adds the tank's id, location, position, status and flags, then the
        /// case's LCF values. A case with no tank data produces no row.
        /// </summary>
        public void WritePressureResult(
            ref List<LoadCaseData> pressureResults)
        {
            List<string> lcs = new List<string>();

            string colNames = "atype,ldcs_id,pattern_name,edw,condition,swbm,swbm_adj,swbm_type,swsf,swsf_adj,swsf_targetLoc,draught,gm,kr,fps,is_harbour,tank_id,tank_loc, tank_pos,load_status,is_cargo,is_cargo_ballast,cargo_mass, cargo_density, is_ballast, is_ballast_empty, is_slop, is_fp,";

            bool firstColFlag = false;

            for (int i = 0; i < pressureResults.Count; i++)
            {
                // Applies the same selection as the no-tanks file: strength cases need an id below
                // 1000.
                if (pressureResults[i].AnalysisType != (int)ModelEnum.AnalysisType.STRENGTH ||
                    pressureResults[i].LoadCaseID < 1000)
                {
                    string colValues = "";
                    if (pressureResults[i].EDW == "Harbour")
                    {
                        pressureResults[i].EDW = "";
                    }

                    if (PFilter.rFilter.shipType == ModelEnum.ShipType.BC)
                    {
                        colValues = Csrs.DataModelEntities.Model.ModelEnum.analysisTypeStrings[pressureResults[i].AnalysisType] + ","
                                + pressureResults[i].LoadCaseID.ToString() + ","
                                + pressureResults[i].PatternName + ","
                                + pressureResults[i].EDW + ","
                                + Csrs.DataModelEntities.Model.ModelEnum.LoadingConditionStr[pressureResults[i].LoadCondition] + ",";
                    }
                    else if (PFilter.rFilter.shipType == ModelEnum.ShipType.OT)
                    {
                        colValues = Csrs.DataModelEntities.Model.ModelEnum.analysisTypeStrings[pressureResults[i].AnalysisType] + ","
                                     + pressureResults[i].LoadCaseID.ToString() + ","
                                     + pressureResults[i].PatternName + ","
                                     + pressureResults[i].EDW + ","
                                     + Csrs.DataModelEntities.Model.ModelEnum.OTLoadingConditionStr[pressureResults[i].OTLoadCondition] + ",";
                    }

                    string clc_swbm = String.Format("{0:0.00000}", Math.Round(pressureResults[i].SWBM, 5)) + ",";
                    string clc_swbmAdj = pressureResults[i].SwbmAdj + ",";
                    string clc_swbmType = pressureResults[i].SwbmType + ",";
                    string clc_swsf = String.Format("{0:0.00000}", Math.Round(pressureResults[i].SWSF, 5)) + ",";
                    string clc_swsfAdj = pressureResults[i].SwsfAdj + ",";
                    string clc_swsfTargetLoc = pressureResults[i].SwsfTargetLoc + ",";

                    string clc_draught = String.Format("{0:0.00000}", Math.Round(pressureResults[i].Draught, 5)) + ",";
                    string clc_gm = String.Format("{0:0.00000}", Math.Round(pressureResults[i].GM, 5)) + ",";
                    string clc_kr = String.Format("{0:0.00000}", Math.Round(pressureResults[i].KR, 5)) + ",";
                    string clc_fps = String.Format("{0:0.00000}", Math.Round(pressureResults[i].Fps, 5)) + ",";

                    colValues = colValues + clc_swbm + clc_swbmAdj + clc_swbmType + clc_swsf + clc_swsfAdj + clc_swsfTargetLoc
                                  + clc_draught + clc_gm + clc_kr + clc_fps;

                    if (pressureResults[i].IsHarbour)
                    {
                        colValues = colValues + "true,";
                    }
                    else if (!pressureResults[i].IsHarbour)
                    {
                        colValues = colValues + "false,";
                    }

                    string tankValues = "";
                    foreach (KeyValuePair<int, LdcsTankData> ld in pressureResults[i].ldcsTankDataMap)
                    {
                        // Location and position are read from TankDefMap, so every tank id in a
                        // case must exist there, or the indexer throws KeyNotFoundException.
                        string col12_tId = ld.Key + ",";
                        tankValues = col12_tId + TankDefMap[ld.Key].tankLocation + ","
                            + TankDefMap[ld.Key].tankPosition + ","
                            + Csrs.DataModelEntities.Model.ModelEnum.ldstatusStrings[(int)ld.Value.CargoLoadStatus] + ",";

                        if (ld.Value.IsCargo)
                        {
                            tankValues += "Cargo,";
                        }
                        else if (!ld.Value.IsCargo)
                        {
                            tankValues += "Ballast,";
                        }

                        if (ld.Value.IsCargoBallast)
                        {
                            tankValues += "CargoBallast,";
                        }
                        else if (!ld.Value.IsCargoBallast)
                        {
                            tankValues += "---,";
                        }

                        string col2_2_csvCargoMass = String.Format("{0:0.00000}", Math.Round(ld.Value.CargoMass, 5)) + ",";
                        string col2_3_csvCargoDensity = String.Format("{0:0.00000}", Math.Round(ld.Value.CargoDensity, 5)) + ",";
                        tankValues = tankValues + col2_2_csvCargoMass + col2_3_csvCargoDensity;

                        if (ld.Value.IsBallast)
                        {
                            tankValues += "Ballast,";
                        }
                        else if (!ld.Value.IsBallast)
                        {
                            tankValues += "----,";
                        }

                        // A tank that is not ballast gets "----," in both ballast columns. Only
                        // ballast tanks report empty or full.
                        if (ld.Value.IsBallast)
                        {
                            if (ld.Value.IsBallastEmpty)
                            {
                                tankValues += "BallastEmpty,";
                            }
                            else if (!ld.Value.IsBallastEmpty)
                            {
                                tankValues += "BallastFull,";
                            }
                        }
                        else
                        {
                            tankValues += "----,";
                        }

                        if (ld.Value.IsSlop)
                        {
                            tankValues += "Slop,";
                        }
                        else if (!ld.Value.IsSlop)
                        {
                            tankValues += "----,";
                        }

                        if (ld.Value.IsForePeak)
                        {
                            tankValues += "ForPeak,";
                        }
                        else if (!ld.Value.IsForePeak)
                        {
                            tankValues += "----,";
                        }

                        // LCF values are repeated on every tank row of a case. The header gains
                        // their names from the first tank row written.
                        string csvLCFValue = "";
                        foreach (KeyValuePair<string, float> lcfColValue in pressureResults[i].lcfValueMap)
                        {
                            if (!firstColFlag)
                            {
                                colNames = colNames + lcfColValue.Key + ",";
                            }
                            csvLCFValue = csvLCFValue + String.Format("{0:0.00000}", Math.Round(lcfColValue.Value, 5)) + ",";
                        }
                        if (!firstColFlag)
                        {
                            firstColFlag = true;
                        }

                        lcs.Add(colValues + tankValues + csvLCFValue);
                    }
                }
            }

            string filePath = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ProjectFolder.Value + "//LoadCaseControl//";
            Directory.CreateDirectory(filePath);

            string FileName = filePath + "//LdcsResults.txt";
            try
            {
                using (StreamWriter writer = new StreamWriter(FileName, false))
                {
                    writer.WriteLine(colNames);

                    foreach (string t in lcs)
                    {
                        writer.WriteLine(t);
                    }

                    writer.Close();
                }
            }
            catch (System.IO.IOException)
            {
                MessageBox.Show("Please close the LdcsResults.txt file, it is open");
                LDCSErrorCode = (int)Csrs.Common.CommonEntities.Enumeration.LDCSReturnCode.OPEN_FILE;
            }
        }
        #endregion
        #region SAVED_HELPER_RESET
        /// <summary>
        /// Each of these helpers makes a new command and calls a single engine-wide operation, so
        /// the state they clear is not held in this object.
        /// </summary>
        public void ClearRuleEngine()
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.resetLDCS();
        }

        public void ClearRuleData()
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.clearRuleData();
        }

        public void ClearFatRuleData()
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.clearFatRuleData();
        }

        /// <summary>
        /// Resets the engine, then reloads patterns for the given type with the given input.
        /// </summary>
        public void ResetLDCS(ModelEnum.AnalysisType aType,
            ref LoadingCaseInput ldcsInput)
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.resetLDCS();

            CallRuleEngineLoadPattern(aType, ref ldcsInput);
        }

        /// <summary>
        /// Error handling differs from the other commands: Execute runs first and LDCSErrorCode is
        /// zeroed afterwards. On success, the type's starting id is restored to the same value
        /// CallRuleEngineLoadPattern uses.
        /// </summary>
        public void DeleteAnalysisTypePatterns(ModelEnum.AnalysisType aType,
            LoadCaseControlModel ldcsControlModel)
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.ruleYear = (int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear();

            ldcsCommand.m_atype = (int)aType;
            ldcsCommand.m_commandType = (int)CommandType.DELETE_ANALYSIS_TYPE_PATTERNS;
            int ret = ldcsCommand.Execute();
            LDCSErrorCode = 0;

            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }

            if (aType == ModelEnum.AnalysisType.FATIGUE)
            {
                SMaxLid = 1;
            }
            else if (aType == ModelEnum.AnalysisType.STRENGTH)
            {
                FMaxLid = 501;
            }

            // With a model given, SaveLDCS refreshes its helper and pressure list; with null, only
            // the engine and counters change.
            if (null != ldcsControlModel)
            {
                LDCSHelper modelLdcsHelper = ldcsControlModel.LdcsHelper;

                List<LoadCaseData> pressureResults = ldcsControlModel.LstPressureLoadCase;

                SaveLDCS(ref modelLdcsHelper, ref pressureResults);

                ldcsControlModel.LdcsHelper = modelLdcsHelper;
                ldcsControlModel.LstPressureLoadCase = pressureResults;
            }
        }

        /// <summary>
        /// The analysis type read before dacInitilaize is written back after it, and the later
        /// CallRuleEngine overload does not touch pLdcsInput. The field therefore leaves the method
        /// as it came in.
        /// </summary>
        public bool ResetALL(ModelEnum.AnalysisType aType,
            LoadingCaseInput cLdcsInput, ref LoadingCaseInput pLdcsInput)
        {
            ModelEnum.AnalysisType curAnalysisType = pLdcsInput.Analysistype;
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.clearUpdates();

            dacInitilaize(aType, null);

            pLdcsInput.Analysistype = curAnalysisType;

            return CallRuleEngine(aType, cLdcsInput, ref pLdcsInput);
        }

        /// <summary>
        /// Clears the engine's pending updates, then recalculates and saves through the model
        /// overload of CallRuleEngine.
        /// </summary>
        public bool ResetALL(ModelEnum.AnalysisType aType, LoadCaseControlModel ldcsControlModel)
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.clearUpdates();

            dacInitilaize(aType, ldcsControlModel);

            return CallRuleEngine(aType, ldcsControlModel);
        }

        /// <summary>
        /// Restores this object's state from a saved helper and then passes the helper to the
        /// engine. copyFilter writes into PFilter's existing nested objects, so those must be
        /// non-null.
        /// </summary>
        public void DACInitialize(ref LDCSHelper modelLdcsHelper, bool dirtyflag = false)
        {
            MaxLid = modelLdcsHelper.MaxLoadCaseId;
            MaxPid = modelLdcsHelper.MaxPatternId;
            UserMaxLid = modelLdcsHelper.UserMaxLoadCaseId;
            UserMaxPid = modelLdcsHelper.UserMaxPatternId;

            copyFilter(modelLdcsHelper.PFilter, ref PFilter);

            // With dirtyflag true, the current SymbolInfoMap is kept instead of the saved symbols.
            // NavigatedToCheck passes true after it has just taken new symbol values.
            if (!dirtyflag)
            {
                SymbolInfoMap.Clear();

                foreach (KeyValuePair<string, double> item in modelLdcsHelper.LuaSymbolMap)
                {
                    SymbolInfoMap.Add(item.Key, item.Value);
                }
            }

            // An empty saved MBLK map is filled from LdcsInput, with each loading-manual key
            // stored as its int value.
            if (modelLdcsHelper.MblkMap.Count == 0)
            {
                foreach (KeyValuePair<ModelEnum.BcLoadingManual, List<float>> mblk in LdcsInput.MBLKMap)
                {
                    modelLdcsHelper.MblkMap.Add((int)mblk.Key, mblk.Value);
                }
            }

            TankDefMap = modelLdcsHelper.tankDefMap;

            // A helper holding fewer than 38 LCF entries, for example a new one with 0, is
            // refilled from the database. GetMasterLCF uses Dictionary.Add into masterLCFMap, so
            // keys left from an earlier fill raise ArgumentException unless reset() cleared it
            // first.
            if (modelLdcsHelper.masterLCFMap.Count < 38)
            {
                GetMasterLCF(ref PFilter, ref masterLCFMap);
                modelLdcsHelper.masterLCFMap = new Dictionary<string, Dictionary<string, string>>(masterLCFMap);
            }

            DACProcessMasterDataFromLDCS();

            // The helper is converted to its managed form and handed to dacInitLDCS. This runs
            // after the local state above is rebuilt.
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.m_DacLDCSHelperM = new DACLDCSHelperM();
            ldcsCommand.m_DacLDCSHelperM.SetDataModel(modelLdcsHelper);
            ldcsCommand.m_DacLDCSHelperM.ConvertFromDataModel();

            ldcsCommand.dacInitLDCS();
        }

        /// <summary>
        /// Clears only the four collections; counters, filter, symbols and tank map keep their
        /// values.
        /// </summary>
        public void reset()
        {
            MasterFilteredPatterns.Clear();
            masterLCFMap.Clear();
            LstGuiLoadPatterns.Clear();
            LstGuiLoadCases.Clear();
        }

        /// <summary>
        /// LDCSErrorCode is set only on failure; on success it keeps whatever value it had before.
        /// </summary>
        public void DeleteLDCS()
        {
            var ldcsCommand = new LDCSCommandM();
            int ret = ldcsCommand.deleteLDCS();

            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }
        }

        #endregion
        #region GET_DATABASE_INFO
        /// <summary>
        /// Maps each filter enum to its database string by indexing the ModelEnum string arrays
        /// with the enum's int value. It then runs the BC or OT query on sql_cmd and appends the
        /// rows to filter_data. For any other ship type no query runs and filter_data is unchanged.
        /// </summary>
        public void GetFilteredPatterns(ref PatternFilter filter, ref List<MasterFilteredPattern> filter_data)
        {
            #region SEESION_DB_SQLITE
            sql_con = new SQLiteConnection(sessionConnectStr);
            sql_con.Open();
            sql_cmd = sql_con.CreateCommand();
            #endregion
            RequiredFilter reqFilter = filter.rFilter;
            OptionalFilter optFilter = filter.oFilter;
            string ruleVersionDate = filter.ruleVersionStr;

            string aString = ModelEnum.analysisTypeStrings[(int)reqFilter.analysisType];
            string mString = ModelEnum.modelTypeStrings[(int)reqFilter.modelType];
            string nString = ModelEnum.notationStrings[(int)reqFilter.notation];
            string shipTypeStr = ModelEnum.shipTypeStrings[(int)reqFilter.shipType];
            string optionStr = ModelEnum.SWOptionStrings[(int)reqFilter.option];

            // The replacement text is pasted inside the quoted condition in GetFilterData, so
            // (t.analysis_type='BOTH') becomes (t.analysis_type='STR' or analysis_type='FAT').
            if (aString == "BOTH")
            {
                //fetch both analysis
                aString = "STR' or analysis_type='FAT";
            }

            if (reqFilter.shipType == ModelEnum.ShipType.BC)
            {
                string mhsString = ModelEnum.mhsStrings[(int)reqFilter.midHoldStatus];
                bool notationAFlag = (reqFilter.notation == ModelEnum.Notation.A && reqFilter.shipType == ModelEnum.ShipType.BC);
                string mpStr = ModelEnum.MPstrings[(int)optFilter.bcOptionalRuleFilter.Mp];
                string bhl = ModelEnum.bhlStrings[(int)optFilter.bcOptionalRuleFilter.bHoldLocation];
                // A hold location whose string is "NULL" adds no b_hold_location alternative to
                // the query.
                bool bhlFlag = bhl != "NULL";
                // The loading manual is read as bit flags: 1 selects BLA, 2 BLF and 4 BTE. For
                // example, a value of 3 enables BLA and BLF but not BTE.
                bool lmBLAFlag = ((int)optFilter.bcOptionalRuleFilter.loadingManual & 1) != 0;
                string bcLmdBLAString = ModelEnum.bcLMDStrings[1];
                bool lmBLFFlag = ((int)optFilter.bcOptionalRuleFilter.loadingManual & 2) != 0;
                string bcLmdBLFString = ModelEnum.bcLMDStrings[2];
                bool lmBTEFlag = ((int)optFilter.bcOptionalRuleFilter.loadingManual & 4) != 0;
                string bcLmdBTEString = ModelEnum.bcLMDStrings[4];

                DACPatternFilterBC queryFilter = new DACPatternFilterBC();
                queryFilter.aTypeString = aString;
                queryFilter.bcLmdBLAString = bcLmdBLAString;
                queryFilter.bcLmdBLFString = bcLmdBLFString;
                queryFilter.bcLmdBTEString = bcLmdBTEString;
                queryFilter.bhl = bhl;
                queryFilter.bhlFlag = bhlFlag;
                queryFilter.lmBLAFlag = lmBLAFlag;
                queryFilter.lmBLFFlag = lmBLFFlag;
                queryFilter.lmBTEFlag = lmBTEFlag;
                queryFilter.mhsString = mhsString;
                queryFilter.mpStr = mpStr;
                queryFilter.mTypeString = mString;
                queryFilter.notationAFlag = notationAFlag;
                queryFilter.nString = nString;
                queryFilter.shipTypeStr = shipTypeStr;
                queryFilter.versionStr = ruleVersionDate;
                queryFilter.optionStr = optionStr;

                GetFilterData(ref queryFilter, ref  filter_data);
            }
            else if (reqFilter.shipType == ModelEnum.ShipType.OT)
            {
                // For OT, crosstie bit 1 enables cross-tie A patterns, and loading-manual bits 1
                // and 2 enable manuals A and E.
                bool crossTieFlag = ((int)optFilter.otOptionalRuleFilter.crosstie & 1) != 0;
                bool lmAFlag = ((int)optFilter.otOptionalRuleFilter.loadingManual & 1) != 0;
                bool lmEFlag = ((int)optFilter.otOptionalRuleFilter.loadingManual & 2) != 0;


                DACPatternFilterOT queryFilter = new DACPatternFilterOT();
                queryFilter.aTypeString = aString;
                queryFilter.mTypeString = mString;
                queryFilter.nString = nString;
                queryFilter.shipTypeStr = shipTypeStr;
                queryFilter.versionStr = ruleVersionDate;
                queryFilter.crossTieFlag = crossTieFlag;
                queryFilter.lmAFlag = lmAFlag;
                queryFilter.lmEFlag = lmEFlag;
                queryFilter.optionStr = optionStr;

                GetFilterData(ref queryFilter, ref filter_data);
            }
            #region SEESION_DB_SQLITE
            sql_con.Close();
            #endregion
        }

        public List<string> GetMasterColumnNames(string tableName)
        {
            using (SQLiteConnection conn = new SQLiteConnection(sessionConnectStr))
            {
                using (SQLiteCommand cmd = new SQLiteCommand("PRAGMA table_info(" + tableName + ");"))
                {
                    System.Data.DataTable schemaTable = new System.Data.DataTable();
                    cmd.Connection = conn;
                    cmd.Connection.Open();
                    try
                    {
                        SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd);
                        adapter.Fill(schemaTable);

                        conn.Close();
                        List<string> columnNames = new List<string>();
                        for (int j = 0; j < schemaTable.Rows.Count; j++)
                        {
                            columnNames.Add(schemaTable.Rows[j]["name"].ToString());
                        }
                        return columnNames;
                    }
                    catch (Exception)
                    {

                        return null;
                    }
                }
            }
        }


        /// <summary>
        /// Reads every row of the LCF table (index 3) for both STR and FAT, whatever analysis type
        /// the filter holds, and adds one entry per row to the given map. If GetMasterColumnNames
        /// returned null, the Count call throws.
        /// </summary>
        public void GetMasterLCF(ref PatternFilter filter, ref Dictionary<String, Dictionary<string, string>> masterLCFMap)
        {

            #region SEESION_DB_SQLITE
            sql_con = new SQLiteConnection(sessionConnectStr);
            sql_con.Open();
            sql_cmd = sql_con.CreateCommand();
            #endregion
            List<string> lcf_columns = GetMasterColumnNames(MasterTableNames[3]);

            RequiredFilter reqFilter = filter.rFilter;

            string aString = ModelEnum.analysisTypeStrings[(int)reqFilter.analysisType];

            string cmd_string = "select * from " + MasterTableNames[3] + " where analysis_type='" + "STR' or analysis_type='FAT" + "'";


            sql_cmd.CommandText = cmd_string;
            SQLiteDataReader rdr = sql_cmd.ExecuteReader();


            // Column 0 is the analysis type and column 2 the pattern name. LCF values are taken
            // from column 3 up to but excluding the last four columns; with 12 columns, for
            // example, indexes 3 to 7 are read.
            while (rdr.Read())
            {
                string a_type = rdr[0].ToString();
                int lcf_set = Convert.ToInt32(rdr[1]);
                string pName = rdr[2].ToString();
                Dictionary<string, string> lcfSubMap = new Dictionary<string, string>();
                for (int i = 3; i < lcf_columns.Count() - 4; ++i)
                {
                    string lcf = rdr[i].ToString();
                    lcfSubMap.Add(lcf_columns[i], lcf);
                }
                // The key joins analysis type and pattern name, for example STR and P1 give STRP1.
                // A repeated pair makes Dictionary.Add throw.
                masterLCFMap.Add(a_type + pName, lcfSubMap);
            }

            #region SEESION_DB_SQLITE
            sql_con.Close();
            #endregion
        }

        /// <summary>
        /// Needs sql_cmd already created on an open connection by GetFilteredPatterns. The
        /// parameters are cleared first, because the same command object is reused on every query.
        /// </summary>
        private void GetFilterData(ref DACPatternFilterOT queryFilter, ref List<MasterFilteredPattern> filter_data)
        {
            sql_cmd.Parameters.Clear();

            // Joins parameters, pattern parameters, patterns and rule versions, on matching ids,
            // ship type and a rule date equal to @versionStr.
            string cmd_string = "select r.pattern_id, r.parm_id, c.grp_name, c.sub_grp_name, c.parm_name,r.parm_value, t.pattern_name,t.pattern_grp_name  from " + MasterTableNames[1] + " c," + MasterTableNames[2] + " r," + MasterTableNames[0] + " t, " + MasterTableNames[4] + " v where r.parm_id=c.parm_id and t.pattern_id=r.pattern_id and t.rule_version_id = r.rule_version_id and r.rule_version_id = v.id and v.rule_date= @versionStr and r.ship_type =c.ship_type and r.ship_type = t.ship_type and ";
            sql_cmd.Parameters.AddWithValue("@versionStr", queryFilter.versionStr);

            string strCommandString = " t.ship_type=@shipTypeStr" +
                            " and t.notation=@nString and t.model_type=@mTypeString" +
                            " and (t.analysis_type='" + queryFilter.aTypeString + "')";
            sql_cmd.Parameters.AddWithValue("@shipTypeStr", queryFilter.shipTypeStr);
            sql_cmd.Parameters.AddWithValue("@nString", queryFilter.nString);
            sql_cmd.Parameters.AddWithValue("@mTypeString", queryFilter.mTypeString);

            // A pattern is selected if it is Mandatory, or if it is Conditional and passes the
            // cross-tie and loading-manual tests built below. The open brackets here are closed by
            // the "))))" at the end of the loading-manual text.
            strCommandString += " and (t.applicability='Mandatory' or (t.applicability='Conditional' and ";

            string strCommandString_crossTieA = " ((t.cross_tie = 'NULL' ";
            string strCommandString_lmString = " and (t.loading_manual = 'NULL' ";
            // From rule year 7, cross-tie A patterns are always included, whatever the caller's
            // flag was.
            if ((int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear() >= 7)
            {
                queryFilter.crossTieFlag = true;
            }

            if (queryFilter.crossTieFlag)
            {
                strCommandString_crossTieA += " or t.cross_tie = 'A'";
            }
            strCommandString_crossTieA += ") ";

            // For example, with A set and E clear, this yields (t.loading_manual = 'NULL' or
            // t.loading_manual = 'A' )))) and closes the applicability group.
            if (queryFilter.lmAFlag)
            {
                strCommandString_lmString += " or t.loading_manual = 'A' ";
            }
            if (queryFilter.lmEFlag)
            {
                strCommandString_lmString += " or t.loading_manual = 'E'";
            }
            strCommandString_lmString += ")))) ";

            strCommandString += strCommandString_crossTieA + strCommandString_lmString;

            // Midship models accept their selected option or 'NULL'. Other model types accept only
            // patterns whose option is 'NULL'.
            if (queryFilter.mTypeString == "Midship")
            {
                strCommandString += " and (t.option=@optionStr or t.option= 'NULL' ) ";
                sql_cmd.Parameters.AddWithValue("@optionStr", queryFilter.optionStr);
            }
            else
            {
                strCommandString += " and  t.option= 'NULL' ";
            }

            cmd_string = cmd_string + strCommandString + " order by r.pattern_id, c.grp_name";
            sql_cmd.CommandText = cmd_string;

            SQLiteDataReader rdr = sql_cmd.ExecuteReader();
            int index = 0;

            // Fields are read by position in the select order. Rows arrive sorted by pattern id
            // and then group name, and they are appended to filter_data without clearing it.
            while (rdr.Read())
            {
                index = 0;
                MasterFilteredPattern pattern = new MasterFilteredPattern();
                pattern.pattern_id = Convert.ToInt32(rdr[index++]);
                pattern.parm_id = Convert.ToInt32(rdr[index++]);
                pattern.parm_grp_name = rdr[index++].ToString();
                pattern.parm_sub_grp_name = rdr[index++].ToString();
                pattern.parm_name = rdr[index++].ToString();
                pattern.parm_value = rdr[index++].ToString();
                pattern.pattern_name = rdr[index++].ToString();
                pattern.pattern_grp_name = rdr[index++].ToString();
                filter_data.Add(pattern);
            }
        }

        /// <summary>
        /// The BC version of the query. It adds a mid_status test for notation A and multiport,
        /// hold-location and loading-manual alternatives, each of which also accepts 'NULL'.
        /// </summary>
        private void GetFilterData(ref DACPatternFilterBC queryFilter, ref List<MasterFilteredPattern> filter_data)
        {
            sql_cmd.Parameters.Clear();

            string cmd_string = "select  r.pattern_id, r.parm_id, c.grp_name, c.sub_grp_name, c.parm_name,r.parm_value, t.pattern_name,t.pattern_grp_name  from " + MasterTableNames[1] + " c," + MasterTableNames[2] + " r," + MasterTableNames[0] + " t," + MasterTableNames[4] + " v where r.parm_id=c.parm_id and t.pattern_id=r.pattern_id and t.rule_version_id = r.rule_version_id and r.rule_version_id = v.id and v.rule_date = @versionStr and r.ship_type =c.ship_type and r.ship_type = t.ship_type and ";
            sql_cmd.Parameters.AddWithValue("@versionStr", queryFilter.versionStr);

            string strCommandString = " t.ship_type=@shipTypeStr" +
                            " and t.notation=@nString and t.model_type=@mTypeString" +
                            " and (t.analysis_type='" + queryFilter.aTypeString + "')";
            sql_cmd.Parameters.AddWithValue("@shipTypeStr", queryFilter.shipTypeStr);
            sql_cmd.Parameters.AddWithValue("@nString", queryFilter.nString);
            sql_cmd.Parameters.AddWithValue("@mTypeString", queryFilter.mTypeString);

            if (queryFilter.notationAFlag)
            {
                strCommandString = strCommandString + " and t.mid_status=@mhsString";
                sql_cmd.Parameters.AddWithValue("@mhsString", queryFilter.mhsString);
            }

            strCommandString += " and (t.applicability='Mandatory' or (t.applicability='Conditional' and ";

            // The loading-manual text is built before the hold-location text but appended last, so
            // its closing "))))" ends the whole applicability group.
            string strCommandString_multiportString = " ((t.multiport = 'NULL' ";
            string strCommandString_lmString = " and (t.loading_manual = 'NULL' ";
            string strCommandString_bholdString = " and (t.b_hold_location = 'NULL' ";

            // A multiport string of "NULL" adds no alternative, so only patterns whose multiport
            // is 'NULL' pass.
            if (queryFilter.mpStr != "NULL")
            {
                strCommandString_multiportString += " or t.multiport=@mpStr ";
                sql_cmd.Parameters.AddWithValue("@mpStr", queryFilter.mpStr);
            }
            strCommandString_multiportString += ") ";

            if (queryFilter.lmBLAFlag)
            {
                strCommandString_lmString += " or t.loading_manual =@bcLmdBLAString";
                sql_cmd.Parameters.AddWithValue("@bcLmdBLAString", queryFilter.bcLmdBLAString);
            }
            if (queryFilter.lmBLFFlag)
            {
                strCommandString_lmString += " or t.loading_manual =@bcLmdBLFString ";
                sql_cmd.Parameters.AddWithValue("@bcLmdBLFString", queryFilter.bcLmdBLFString);
            }
            if (queryFilter.lmBTEFlag)
            {
                strCommandString_lmString += " or t.loading_manual =@bcLmdBTEString ";
                sql_cmd.Parameters.AddWithValue("@bcLmdBTEString", queryFilter.bcLmdBTEString);
            }
            strCommandString_lmString += "))))";

            if (queryFilter.bhlFlag)
            {
                strCommandString_bholdString += " or t.b_hold_location=@bhl ";
                sql_cmd.Parameters.AddWithValue("@bhl", queryFilter.bhl);
            }
            strCommandString_bholdString += ")";

            // Brackets balance as two opened by the applicability text, two opened and one closed
            // by multiport, one each by hold location, and one opened and four closed by loading
            // manual.
            strCommandString += strCommandString_multiportString + strCommandString_bholdString + strCommandString_lmString;

            if (queryFilter.mTypeString == "Midship")
            {
                strCommandString += " and (t.option=@optionStr or t.option= 'NULL' ) ";
                sql_cmd.Parameters.AddWithValue("@optionStr", queryFilter.optionStr);
            }
            else
            {
                strCommandString += " and  t.option= 'NULL' ";
            }

            cmd_string = cmd_string + strCommandString + " order by r.pattern_id, c.grp_name";
            sql_cmd.CommandText = cmd_string;

            SQLiteDataReader rdr = sql_cmd.ExecuteReader();
            int index = 0;

            while (rdr.Read())
            {
                index = 0;
                MasterFilteredPattern pattern = new MasterFilteredPattern();
                pattern.pattern_id = Convert.ToInt32(rdr[index++]);
                pattern.parm_id = Convert.ToInt32(rdr[index++]);
                pattern.parm_grp_name = rdr[index++].ToString();
                pattern.parm_sub_grp_name = rdr[index++].ToString();
                pattern.parm_name = rdr[index++].ToString();
                pattern.parm_value = rdr[index++].ToString();
                pattern.pattern_name = rdr[index++].ToString();
                pattern.pattern_grp_name = rdr[index++].ToString();
                filter_data.Add(pattern);
            }
        }
        #endregion

        #region FILTER_SETTINGS
        /// <summary>
        /// Returns true when the model's filter or symbol values differ from the freshly read
        /// project inputs, which means the loading cases need recalculating. emBallastChanged
        /// reports a change in the CONST_TBALE symbol.
        /// </summary>
        public bool NavigatedToCheck(
            LoadCaseControlModel ldcsControlModel,
            ref bool emBallastChanged)
        {
            emBallastChanged = false;
            PatternFilter NavigatedToPFilter = ldcsControlModel.PFilter;
            // Reloads PFilter, symbols and tank definitions from the project before any
            // comparison.
            GetALLInputs();
            LstHidePattern = new List<string>(ldcsControlModel.LstHidePattern);

            ldcsDataIntegration.GetLoadingCaseInputProps(ldcsControlModel);

            bool ret = false;

            // A filter change resets the model completely. The hide list, helper and previous
            // input are replaced, the filter and symbols are copied in, and a BC ship also gets
            // its loading-case input recomputed.
            if (!CompareFilters(ref NavigatedToPFilter, ref PFilter))
            {
                ldcsControlModel.LstHidePattern = new List<string>();

                SetFilter(ref ldcsControlModel.PFilter);
                if (ldcsControlModel.PFilter.rFilter.shipType == ModelEnum.ShipType.BC)
                {
                    ldcsDataIntegration.DetermineLoadingCaseInput(ldcsControlModel);
                }

                ldcsControlModel.LdcsHelper = new LDCSHelper();
                ldcsControlModel.PrevLdcsInput = new LoadingCaseInput();

                SetSymbolMap(ref ldcsControlModel.SymbolMap);

                ret = true;
            }

            else if (!CompareSymbolMap(ref SymbolInfoMap, ref ldcsControlModel.SymbolMap))
            {
                string CONST_TBALE = Csrs.DataModelEntities.Model.LDCSConstants.CONST_TBALE;
                if (ldcsControlModel.SymbolMap[CONST_TBALE] != SymbolInfoMap[CONST_TBALE])
                {
                    emBallastChanged = true;
                }
                SetSymbolMap(ref ldcsControlModel.SymbolMap);

                IsSymbolDirty = true;

                // A model holding saved results is re-initialised with dirtyflag true, which keeps
                // the new symbols, and then its pressure list is emptied. A model without results
                // gets a new helper.
                if (ldcsControlModel.LdcsHelper != null && // non-empty model.
                    ldcsControlModel.LstPressureLoadCase != null && ldcsControlModel.LstPressureLoadCase.Count > 0)
                {
                    if (ldcsControlModel.LdcsHelper.LastAnalysisType != ModelEnum.AnalysisType.ANULL)
                    {
                        DACInitialize(ref ldcsControlModel.LdcsHelper, true);
                    }

                }
                else
                {
                    ldcsControlModel.LdcsHelper = new LDCSHelper();
                }

                if (null != ldcsControlModel.LstPressureLoadCase)
                {
                    ldcsControlModel.LstPressureLoadCase.Clear();
                }

                ret = true;
            }

            else if (ldcsControlModel.LdcsHelper != null)
            {
                if (ldcsControlModel.LdcsHelper.LastAnalysisType != ModelEnum.AnalysisType.ANULL &&
                    null != ldcsControlModel.LstPressureLoadCase && ldcsControlModel.LstPressureLoadCase.Count > 0)
                {
                    DACInitialize(ref ldcsControlModel.LdcsHelper, false);
                }
            }

            else if (ldcsControlModel.LdcsHelper == null)
            {
                ldcsControlModel.LdcsHelper = new LDCSHelper();
            }

            // Re-reads the loading-case inputs after any of the branches may have replaced the
            // model's helper, filter or symbols.
            ldcsDataIntegration.GetLoadingCaseInputProps(ldcsControlModel);

            return ret;
        }
        #endregion

        #region ADD_EXTRA_LOAD_CASES
        /// <summary>
        /// Asks the engine to add extra load cases for the named pattern. On success the GUI lists
        /// and counters are refreshed, and SaveLDCS rewrites the model's helper, pressure list and
        /// result files.
        /// </summary>
        public void AddExtraLoadCases(ModelEnum.AnalysisType aType, LoadCaseControlModel ldcsControlModel, string patternName)
        {
            var ldcsCommand = new LDCSCommandM();
            ldcsCommand.ruleYear = (int)ManagedRuleEngineCommandFactory.GetInstance().GetRuleYear();

            ldcsCommand.m_atype = (int)aType;
            ldcsCommand.m_commandType = (int)CommandType.ADD_EXTRA_LOADCASES;
            ldcsCommand.m_patternNameM = patternName;
            // As in DeleteAnalysisTypePatterns, LDCSErrorCode is zeroed after Execute, so a
            // failure still ends with the engine's code stored.
            int ret = ldcsCommand.Execute();
            LDCSErrorCode = 0;

            if (ret != 0) // ERROR
            {
                LDCSErrorCode = ret;
                ldcsCommand.DisplayMessage();
                ldcsCommand.resetErrCode();
                return;
            }

            ConvertLPandLDCS(ref ldcsCommand);

            MaxLid = ldcsCommand.m_maxLid;
            MaxPid = ldcsCommand.m_maxPid;

            // The engine's MaxLid is recorded as the fatigue or strength high-water mark, as in
            // CallRuleEngineLoadPattern.
            if (aType == ModelEnum.AnalysisType.FATIGUE)
            {
                SMaxLid = MaxLid;
            }
            else if (aType == ModelEnum.AnalysisType.STRENGTH)
            {
                FMaxLid = MaxLid;
            }

            UserMaxLid = ldcsCommand.m_userMaxLid;
            UserMaxPid = ldcsCommand.m_userMaxPid;

            List<LoadCaseData> pressureResults = new List<LoadCaseData>();
            foreach (LoadCaseDataM ldcsCase in ldcsCommand.m_ldcsListM)
            {
                ldcsCase.ConvertToDataModel();
                pressureResults.Add(ldcsCase.GetDataModel());
            }

            LDCSHelper modelLdcsHelper = ldcsControlModel.LdcsHelper;
            List<LoadCaseData> modelPressureResults = ldcsControlModel.LstPressureLoadCase;

            SaveLDCS(ref modelLdcsHelper, ref modelPressureResults);
            ldcsControlModel.LdcsHelper = modelLdcsHelper;
            ldcsControlModel.LstPressureLoadCase = modelPressureResults;
        }
        #endregion
    }
}
