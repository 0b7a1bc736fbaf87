/*
 * Holds one process-wide DACProcessMasterData, created against the folder of the running assembly,
 * and offers it through a lazily shared singleton. Save requests from the load screens go to
 * HighLevelDriver or to the master's rule engine tank update. The two Construct methods ask the
 * master's ldcsDataIntegration for tank groupings and turn them into pipe-delimited
 * csrs_lc_control.construct command strings. Every field in those strings ends with "|" and
 * defaults to "NULL|". The activated FE model type and the project's ship and hull type decide
 * which fields are filled.
 */
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Constants;
using Csrs.DataModel.Entities;
using Csrs.LDCSDataAccessWrapper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using Csrs.DataModelModule;
using ModelType = Csrs.Common.CommonEntities.Enumeration.ModelType;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Sealed class with a private constructor, so the static _instance is the only object ever
    /// built; Instance, Current and GetInstance all return it.
    /// </summary>
    public sealed class DACWrapperInstance
    {
        #region class level field declatation
        /// <summary>
        /// Created by the static initializer when the type is first used, so the constructor, and
        /// with it the DACProcessMasterData setup, runs once per application domain.
        /// </summary>
        private static readonly DACWrapperInstance _instance = new DACWrapperInstance();

        /// <summary>
        /// Shared data-access master; the Construct methods reach it through Instance rather than
        /// this, which is the same object because only one instance exists.
        /// </summary>
        public DACProcessMasterData processMaster;
        /// <summary>
        /// Starts true and is set true again in the constructor; the shown code never clears it, so
        /// callers that read it own resetting it.
        /// </summary>
        public bool isFirstTymToLoads = true;
        /// <summary>
        /// Static, yet assigned in the instance constructor; it holds the directory of the
        /// executing assembly once _instance has been created.
        /// </summary>
        public static string MasterDBLocation;
        /// <summary>The load case control screen the loads frame shows (the last one made active, GoToActiveView).</summary>
        public static LoadCaseViewModel MainViewModel { get; set; }
        /// <summary>The hull the modeler builds (the OT Patran call names it).</summary>
        public string SelectedHullNumber { get; set; }
        #endregion class level field declatation

        #region constructor
        private DACWrapperInstance()
        {
            MasterDBLocation = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // MasterDBLocation is passed by ref, so the DACProcessMasterData constructor can
            // reassign the static field, and any such change is what later readers see.
            processMaster = new DACProcessMasterData(ref DACWrapperInstance.MasterDBLocation);
            isFirstTymToLoads = true;
        }
        #endregion constructor

        #region public properties
        public static DACWrapperInstance Instance
        {
            get { return _instance; }
        }

        #endregion public properties

        /// <summary>The instance, as the OT screen's navigation names it (GlobalData.Current).</summary>
        public static DACWrapperInstance Current
        {
            get { return Instance; }
        }

        /// <summary>
        /// Third accessor to the same singleton, kept alongside Instance and Current for callers
        /// that use method syntax.
        /// </summary>
        public static DACWrapperInstance GetInstance()
        {
            return Instance;
        }

        /// <summary>Saves the LDCS data (HighLevelDriver), as the OT view's pattern save names it.</summary>
        public void SaveLDCS(DACProcessMasterData master, ref Csrs.DataModelEntities.Model.LDCSHelper helper, ref List<Csrs.DataModelEntities.Model.LoadCaseData> loadCaseData)
        {
            // helper and loadCaseData are passed by ref, so whatever HighLevelDriver assigns to
            // them is visible to the caller afterwards.
            HighLevelDriver.ProcessWriteLdcsData(master, ref helper, ref loadCaseData);
        }

        /// <summary>Sends a pattern's changed tanks to the engine (its tank pattern update).</summary>
        public void SaveLDCSTank(DACProcessMasterData master, Csrs.DataModelEntities.Model.ModelEnum.AnalysisType aType, string patternName, ref Dictionary<int, Csrs.DataModelEntities.Model.TankInfo> tanks)
        {
            // The tank dictionary is keyed by int and passed by ref, so the rule engine may
            // replace or refill the caller's dictionary for this analysis type and pattern.
            master.CallRuleEngineUpdateTankPattern(aType, patternName, ref tanks);
        }
        /// <summary>
        /// This function is used to Construct the BC for E.g Gravity BCPatran Call
        /// </summary>
        /// <returns></returns>
        public string ConstructBCPatranCall()
        {
            List<Dictionary<string, string>> TanksInSegments = new List<Dictionary<string, string>>();
            // Only element 0 of the result is read below. Each dictionary in it may hold any of
            // the keys "FWD", "MID" and "AFT", each mapped to a tank ID. The empty list passed in
            // is not used again here.
            List<List<Dictionary<string, string>>> lstLstTanksInSegments = DACWrapperInstance.Instance.processMaster.ldcsDataIntegration.DetermineBCTanksForPatron(TanksInSegments);
            // Each of the thirteen fields starts as "NULL|". The nine aft, batch and extra fields
            // are never changed in this method, so they always go out as "NULL|".
            string strFWDBoundTnkID = "NULL|";
            string strMIDBoundTnkID = "NULL|";
            string strAFTBoundTnkID = "NULL|";
            string strAftEngineNoDamageTnkID = "NULL|";
            string strAftEngineDamageTnkID = "NULL|";
            string strAftTankbackTnkID = "NULL|";
            string strAftRemainingTnkID = "NULL|";
            string strBatchSequence = "NULL|";
            string strAftExtraTnkID1 = "NULL|";
            string strAftExtraTnkID2 = "NULL|";
            string strAftExtraTnkID3 = "NULL|";
            string strAftExtraTnkID4 = "NULL|";
            string strMidEngineRoomBoundTnkID = "NULL|";

            // Both flags compare the same FEModelType value, so at most one can be true. If no FE
            // model is activated, the null-conditional makes both false and the ordinary layout is
            // used.
            bool isDFoodJuiceTank = false;
            if (ModelManager.GetActivatedFEModel()?.FEModelType.Value == ModelType.DFoodJuice)
            {
                isDFoodJuiceTank = true;
            }

            bool isLiquidCargoTank = false;
            if (ModelManager.GetActivatedFEModel()?.FEModelType.Value == ModelType.LiquidCargoTank)
            {
                isLiquidCargoTank = true;
            }

            StringBuilder StrBCPatranCall;

            // With no groups returned, every bound stays "NULL|" and only the type code and fixed
            // fields vary.
            if (lstLstTanksInSegments.Count > 0)
            {
                List<Dictionary<string, string>> lstTanksInSegment = lstLstTanksInSegments[0];
                // Entries are scanned in order and a later entry overwrites an earlier one. For
                // [{FWD:"T1"},{FWD:"T4",MID:"T2"}] the FWD field becomes "T4|" and MID becomes
                // "T2|".
                for (int i = 0; i < lstTanksInSegment.Count; i++)
                {
                    if (!isDFoodJuiceTank)
                    {
                        if(lstTanksInSegment[i].ContainsKey("FWD"))
                        {
                            strFWDBoundTnkID = lstTanksInSegment[i]["FWD"] + "|";
                        }                        
                    }
                    else
                    {
                        // The FOREPEAK value is set only inside the loop. A DFoodJuice model with
                        // an empty first group therefore still sends "NULL|" in the forward slot.
                        strMidEngineRoomBoundTnkID = "FOREPEAK|";
                    }
                    if (lstTanksInSegment[i].ContainsKey("MID"))
                    {
                        strMIDBoundTnkID = lstTanksInSegment[i]["MID"] + "|";
                    }
                    // For liquid cargo the AFT key is ignored, because the aft slot is later
                    // filled with the literal "Engine Room|".
                    if (!isLiquidCargoTank)
                    {
                        if (lstTanksInSegment[i].ContainsKey("AFT"))
                        {
                            strAFTBoundTnkID = lstTanksInSegment[i]["AFT"] + "|";
                        }
                    }
                }
            }

            // Layout is construct|1|type|forward|mid|aft| followed by nine "NULL|" fields. An
            // ordinary model with bounds T1, T2 and T3 gives
            // "csrs_lc_control.construct|1|1|T1|T2|T3|NULL|NULL|NULL|NULL|NULL|NULL|NULL|NULL|NULL|".
            StrBCPatranCall = new StringBuilder("csrs_lc_control.construct|");
            StrBCPatranCall.Append("1|");
            // Type code: 2 for DFoodJuice, 3 for LiquidCargoTank, and 1 for any other model or
            // when none is activated. ConstructOTPatranCall uses the same codes.
            if (isDFoodJuiceTank)
            {
                StrBCPatranCall.Append("2|");
            }
            else if (isLiquidCargoTank)
            {
                StrBCPatranCall.Append("3|");
            }
            else
            {
                StrBCPatranCall.Append("1|");
            }
            // The forward slot carries either the DFoodJuice marker or the FWD tank ID, never
            // both.
            if (isDFoodJuiceTank)
            {
                StrBCPatranCall.Append(strMidEngineRoomBoundTnkID);
            }
            else
            {
                StrBCPatranCall.Append(strFWDBoundTnkID);
            }
            StrBCPatranCall.Append(strMIDBoundTnkID);
            if (isLiquidCargoTank)
            {
                StrBCPatranCall.Append("Engine Room|");
            }
            else
            {
                StrBCPatranCall.Append(strAFTBoundTnkID);
            }
            // These nine values are still at their "NULL|" defaults, so the string always ends
            // with nine NULL fields.
            StrBCPatranCall.Append(strAftEngineNoDamageTnkID +
                            strAftEngineDamageTnkID +
                            strAftTankbackTnkID +
                            strAftRemainingTnkID +
                            strBatchSequence +
                            strAftExtraTnkID1 +
                            strAftExtraTnkID2 +
                            strAftExtraTnkID3 +
                            strAftExtraTnkID4);

            return StrBCPatranCall.ToString();
        }
        /// <summary>
        /// Builds the OT construct string as construct|layout|type| followed by the tank fields.
        /// Layout "3|" gives fifteen fields from up to five groups, and layout "4|" gives twelve
        /// fields from up to four groups.
        /// </summary>
        public string ConstructOTPatranCall()
        {
            string strAftEngine = string.Empty;
            ProjectModel PrjModelData = ModelManager.GetProjectModel();
            // Only a double-hull tanker gets layout "3|"; every other ship and hull combination
            // gets "4|". Because strAftEngine is always one of these two, one of the branches
            // below always runs.
            if (PrjModelData.GetShipType().ToShipType() == ShipType.Tanker && PrjModelData.GetHullType() == HullType.DoubleHull)
            {
                strAftEngine = "3|";
            }
            else
            {
                strAftEngine = "4|";
            }
            StringBuilder StrBCPatranCall = new StringBuilder("csrs_lc_control.construct|");
            StrBCPatranCall.Append(strAftEngine);

            List<Dictionary<string, string>> lstSharedTanksData = new List<Dictionary<string, string>>();
            List<Dictionary<string, string>> lstPMSharedTanksData = new List<Dictionary<string, string>>();

            // Both lists are passed in to be filled by the call. The liquid cargo and DFoodJuice
            // cases below index into them ([0] and [1]), so those cases need the call to have
            // filled them to that length, or the indexer throws.
            List<List<Dictionary<string, string>>> SegmentInEachTank = DACWrapperInstance.Instance.processMaster.ldcsDataIntegration.DetermineOTTanksForPatron(lstSharedTanksData, lstPMSharedTanksData);

            string strPS1 = "NULL|";
            string strPK = "NULL|";
            string strSb = "NULL|";
            string smse_me = "NULL|";
            string smse_pse = "NULL|";
            string smse_sse = "NULL|";
            string smsa_me = "NULL|";
            string smsa_pse = "NULL|";
            string smsa_sse = "NULL|";
            string smfe_me = "NULL|";
            string smfe_pse = "NULL|";
            string smfe_sse = "NULL|";
            string swb_me = "NULL|";
            string swb_pse = "NULL|";
            string swb_sse = "NULL|";
            string strSBTrimOT = "NULL|";

            bool isDFoodJuiceTank = false;
            if (ModelManager.GetActivatedFEModel()?.FEModelType.Value == ModelType.DFoodJuice)
            {
                isDFoodJuiceTank = true;
            }

            bool isLiquidCargoTank = false;
            if (ModelManager.GetActivatedFEModel()?.FEModelType.Value == ModelType.LiquidCargoTank)
            {
                isLiquidCargoTank = true;
            }

            // In this branch, group index 0 fills the first three fields, 1 the "smse" trio, 2
            // "smsa", 3 "smfe" and 4 "swb". Each group is read only if the returned list is long
            // enough, so missing groups leave their trio as "NULL|".
            if (strAftEngine == "3|")
            {
                if (isDFoodJuiceTank)
                {
                    StrBCPatranCall.Append("2|");
                }
                else if (isLiquidCargoTank)
                {
                    StrBCPatranCall.Append("3|");
                }
                else
                {
                    StrBCPatranCall.Append("1|");
                }

                // As in the BC call, the last entry holding a key wins. For DFoodJuice the forward
                // field is reset to "NULL|" on every pass, so any FWD entries are ignored.
                if (SegmentInEachTank.Count > 0)
                {
                    List<Dictionary<string, string>> singleGroup = SegmentInEachTank[0];
                    for (int sg = 0; sg < singleGroup.Count; sg++)
                    {
                        if (isDFoodJuiceTank)
                        {
                            strPS1 = "NULL|";
                        }
                        else if (singleGroup[sg].ContainsKey("FWD"))
                        {
                            strPS1 = singleGroup[sg]["FWD"] + "|";
                        }
                        if (singleGroup[sg].ContainsKey("MID"))
                        {
                            strPK = singleGroup[sg]["MID"] + "|";
                        }
                        // For liquid cargo the third field comes from the "SB" value of the second
                        // shared-tank entry. It is reassigned on each pass, and only when group 0
                        // has at least one entry.
                        if (isLiquidCargoTank)
                        {
                            strSb = lstSharedTanksData[1]["SB"] + "|";
                        }
                        else if (singleGroup[sg].ContainsKey("AFT"))
                        {
                            strSb = singleGroup[sg]["AFT"] + "|";
                        }
                    }
                }
                // Group 1 feeds the smse fields. For DFoodJuice its first field is taken from the
                // "PS" entry of the first PM shared-tank dictionary instead of the group's FWD
                // key.
                if (SegmentInEachTank.Count > 1)
                {
                    List<Dictionary<string, string>> PMGroup = SegmentInEachTank[1];
                    for (int pg = 0; pg < PMGroup.Count; pg++)
                    {
                        if (isDFoodJuiceTank)
                        {
                            // Indexed directly with no ContainsKey check, so the first PM
                            // shared-tank dictionary must hold a "PS" key when this runs.
                            smse_me = lstPMSharedTanksData[0]["PS"] + "|";
                        }
                        else if (PMGroup[pg].ContainsKey("FWD"))
                        {
                            smse_me = PMGroup[pg]["FWD"] + "|";
                        }
                        if (PMGroup[pg].ContainsKey("MID"))
                        {
                            smse_pse = PMGroup[pg]["MID"] + "|";
                        }
                        if (isLiquidCargoTank)
                        {
                            smse_sse = "NULL|";
                        }
                        else if (PMGroup[pg].ContainsKey("AFT"))
                        {
                            smse_sse = PMGroup[pg]["AFT"] + "|";
                        }
                    }
                }
                // Group 2 feeds the smsa fields. Here liquid cargo takes the aft field from the
                // first shared-tank entry's "PS" value, and DFoodJuice forces the forward field to
                // "NULL|".
                if (SegmentInEachTank.Count > 2)
                {
                    List<Dictionary<string, string>> grp = SegmentInEachTank[2];
                    for (int g = 0; g < grp.Count; g++)
                    {
                        if (isDFoodJuiceTank)
                        {
                            smsa_me = "NULL|";
                        }
                        else if (grp[g].ContainsKey("FWD"))
                        {
                            smsa_me = grp[g]["FWD"] + "|";
                        }
                        if (grp[g].ContainsKey("MID"))
                        {
                            smsa_pse = grp[g]["MID"] + "|";
                        }
                        if (isLiquidCargoTank)
                        {
                            smsa_sse = lstSharedTanksData[0]["PS"] + "|";
                        }
                        else if (grp[g].ContainsKey("AFT"))
                        {
                            smsa_sse = grp[g]["AFT"] + "|";
                        }
                    }
                }
                // Group 3 feeds the smfe fields. For DFoodJuice the forward field reads "SB"
                // straight from each group entry without a key check, so every entry needs that
                // key.
                if (SegmentInEachTank.Count > 3)
                {
                    List<Dictionary<string, string>> PMGP = SegmentInEachTank[3];
                    for (int pm = 0; pm < PMGP.Count; pm++)
                    {
                        if (isDFoodJuiceTank)
                        {
                            smfe_me = PMGP[pm]["SB"] + "|";
                        }
                        else if (PMGP[pm].ContainsKey("FWD"))
                        {
                            smfe_me = PMGP[pm]["FWD"] + "|";
                        }
                        if (PMGP[pm].ContainsKey("MID"))
                        {
                            smfe_pse = PMGP[pm]["MID"] + "|";
                        }
                        if (isLiquidCargoTank)
                        {
                            smfe_sse = "NULL|";
                        }
                        else if (PMGP[pm].ContainsKey("AFT"))
                        {
                            smfe_sse = PMGP[pm]["AFT"] + "|";
                        }
                    }
                }
                // Group 4, the last one this layout reads, feeds the swb fields. Any sixth or
                // later group is ignored.
                if (SegmentInEachTank.Count > 4)
                {
                    List<Dictionary<string, string>> wbGroup = SegmentInEachTank[4];
                    for (int wb = 0; wb < wbGroup.Count; wb++)
                    {
                        if (isDFoodJuiceTank)
                        {
                            swb_me = "NULL|";
                        }
                        else if (wbGroup[wb].ContainsKey("FWD"))
                        {
                            swb_me = wbGroup[wb]["FWD"] + "|";
                        }
                        if (wbGroup[wb].ContainsKey("MID"))
                        {
                            swb_pse = wbGroup[wb]["MID"] + "|";
                        }
                        if (isLiquidCargoTank)
                        {
                            swb_sse = "NULL|";
                        }
                        else if (wbGroup[wb].ContainsKey("AFT"))
                        {
                            swb_sse = wbGroup[wb]["AFT"] + "|";
                        }
                    }
                }
                // Fifteen fields in fixed order: single group, then the smse, smsa, smfe and swb
                // trios. With no groups at all, the tail is fifteen "NULL|" fields after
                // construct|3|type|.
                strSBTrimOT = strPS1 +
                              strPK +
                              strSb +
                              smse_me +
                              smse_pse +
                              smse_sse +
                              smsa_me +
                              smsa_pse +
                              smsa_sse +
                              smfe_me +
                              smfe_pse +
                              smfe_sse +
                              swb_me +
                              swb_pse +
                              swb_sse;
            }
            else if (strAftEngine == "4|")
            {
                // The type code is chosen the same way as in the "3|" branch. This layout has no
                // smsa trio, so those fields stay unused and are left out of the string.
                if (isDFoodJuiceTank)
                {
                    StrBCPatranCall.Append("2|");
                }
                else if (isLiquidCargoTank)
                {
                    StrBCPatranCall.Append("3|");
                }
                else
                {
                    StrBCPatranCall.Append("1|");
                }
                if (SegmentInEachTank.Count > 0)
                {
                    List<Dictionary<string, string>> singleGroup = SegmentInEachTank[0];
                    for (int sg = 0; sg < singleGroup.Count; sg++)
                    {
                        if (isDFoodJuiceTank)
                        {
                            strPS1 = "NULL|";
                        }
                        else if (singleGroup[sg].ContainsKey("FWD"))
                        {
                            strPS1 = singleGroup[sg]["FWD"] + "|";
                        }
                        if (singleGroup[sg].ContainsKey("MID"))
                        {
                            strPK = singleGroup[sg]["MID"] + "|";
                        }
                        if (isLiquidCargoTank)
                        {
                            strSb = lstSharedTanksData[1]["SB"] + "|";
                        }
                        else if (singleGroup[sg].ContainsKey("AFT"))
                        {

                            strSb = singleGroup[sg]["AFT"] + "|";
                        }
                    }
                }
                if (SegmentInEachTank.Count > 1)
                {
                    List<Dictionary<string, string>> PMGroup = SegmentInEachTank[1];
                    for (int pg = 0; pg < PMGroup.Count; pg++)
                    {
                        if (isDFoodJuiceTank)
                        {
                            // As in layout 3, DFoodJuice takes this field from the first PM
                            // shared-tank dictionary's "PS" key. Unlike layout 3, liquid cargo
                            // here also fills smse_sse from the first shared-tank entry's "PS".
                            smse_me = lstPMSharedTanksData[0]["PS"] + "|";
                        }
                        else if (PMGroup[pg].ContainsKey("FWD"))
                        {
                            smse_me = PMGroup[pg]["FWD"] + "|";
                        }
                        if (PMGroup[pg].ContainsKey("MID"))
                        {
                            smse_pse = PMGroup[pg]["MID"] + "|";
                        }
                        if (isLiquidCargoTank)
                        {
                            smse_sse = lstSharedTanksData[0]["PS"] + "|";
                        }
                        else if (PMGroup[pg].ContainsKey("AFT"))
                        {
                            smse_sse = PMGroup[pg]["AFT"] + "|";
                        }
                    }
                }
                // In this layout group 2 fills the smfe fields, not smsa, and no DFoodJuice
                // override applies, so its FWD key is used as is.
                if (SegmentInEachTank.Count > 2)
                {
                    List<Dictionary<string, string>> grp = SegmentInEachTank[2];
                    for (int g = 0; g < grp.Count; g++)
                    {
                        if (grp[g].ContainsKey("FWD"))
                        {
                            smfe_me = grp[g]["FWD"] + "|";
                        }
                        if (grp[g].ContainsKey("MID"))
                        {
                            smfe_pse = grp[g]["MID"] + "|";
                        }
                        if (isLiquidCargoTank)
                        {
                            smfe_sse = "NULL|";
                        }
                        else if (grp[g].ContainsKey("AFT"))
                        {
                            smfe_sse = grp[g]["AFT"] + "|";
                        }
                    }
                }
                // Group 3 fills the swb fields, and the list is not read past index 3. For
                // DFoodJuice the FWD key is used as is, as with group 2.
                if (SegmentInEachTank.Count > 3)
                {
                    List<Dictionary<string, string>> pmGP = SegmentInEachTank[3];
                    for (int pm = 0; pm < pmGP.Count; pm++)
                    {
                        if (pmGP[pm].ContainsKey("FWD"))
                        {
                            swb_me = pmGP[pm]["FWD"] + "|";
                        }
                        if (pmGP[pm].ContainsKey("MID"))
                        {
                            swb_pse = pmGP[pm]["MID"] + "|";
                        }
                        if (isLiquidCargoTank)
                        {
                            swb_sse = "NULL|";
                        }
                        else if (pmGP[pm].ContainsKey("AFT"))
                        {
                            swb_sse = pmGP[pm]["AFT"] + "|";
                        }
                    }
                }
                // Twelve fields: single group, smse, smfe and swb. An ordinary model with only
                // group 0 {FWD:"A",MID:"B",AFT:"C"} gives "csrs_lc_control.construct|4|1|A|B|C|"
                // followed by nine "NULL|".
                strSBTrimOT = strPS1 +
                              strPK +
                              strSb +
                              smse_me +
                              smse_pse +
                              smse_sse +
                              smfe_me +
                              smfe_pse +
                              smfe_sse +
                              swb_me +
                              swb_pse +
                              swb_sse;
            }
            // strSBTrimOT keeps its "NULL|" default only if neither branch ran, which cannot
            // happen since strAftEngine is always "3|" or "4|".
            StrBCPatranCall.Append(strSBTrimOT);
            return StrBCPatranCall.ToString();
        }
    }
}
