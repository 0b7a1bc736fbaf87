/*
 * Drives the native LDCS engine. Execute copies the command's scalars into the native LDCSCommand
 * and builds an LDCSIO from the wrapper lists through the ToEngine overloads. It runs
 * LDCSEngine.Execute, then FromEngine reads the counters back from the native command and replaces
 * the cached patterns and load cases from the LDCSIO. The remaining public methods act on the
 * engine's global state (Init, Reset, ClearRuleData, Helper) instead of this command. Execute
 * needs m_LDCSCommand to be set, so it must not run after OnDispose or OnFinalize has released it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TORNENO.RuleEngine.LDCS;
using TORNENO.RuleEngineWrapper.LDCS;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    public partial class LDCSCommandM
    {
        /// <summary>
        /// Sends the command (m_commandType for analysis type m_atype) to the engine: the scalars go
        /// into the native command, the lists alongside it. Afterwards the id counters, the current
        /// load patterns and load cases of the analysis type and the values of draught/Kr/GM updates
        /// are read back. Returns the engine status (0 = success), also kept as the error code.
        /// </summary>
        public override unsafe int Execute()
        {
            // c points into native memory this object owns; every write below goes straight into
            // the engine's command.
            LDCSCommand* c = m_LDCSCommand;
            c->commandType = m_commandType;
            c->analysisType = m_atype;
            c->ruleYear = ruleYear;
            c->stFrmLoc = stFrmLoc;
            c->endFrmLoc = endFrmLoc;
            // Without DAC input the four counters keep whatever the native command already holds,
            // for example the values left by the previous Execute.
            if (m_DacInputM != null)
            {
                c->maxLid = m_DacInputM.maxLid;
                c->maxPid = m_DacInputM.maxPid;
                c->userMaxLid = m_DacInputM.userMaxLid;
                c->userMaxPid = m_DacInputM.userMaxPid;
            }
            // These scalars are written on every call, so values set for an earlier command carry
            // over unless they are reset.
            c->loadCaseId = m_loadCaseIdM;
            c->tankId = m_tankIdM;
            c->ballastValue = m_ballastValueM;
            c->swbm = m_swbmM;

            // The I/O object is built fresh on each call; nothing from a previous Execute is
            // reused.
            LDCSIO io = ToEngine();
            errCode = LDCSEngine.Execute(c, io);
            // A message is set only on failure; success sets it to null, which clears any earlier
            // text.
            strAddErrMsg = errCode != 0 ? LDCSStatus.Text(errCode) : null;
            // Read-back runs even when the engine failed, so the cached lists are replaced by
            // whatever the engine left in io, possibly empty.
            FromEngine(c, io);
            // Keeps this object reachable until after the native command has been read back
            // through c.
            GC.KeepAlive(this);
            return errCode;
        }

        private LDCSIO ToEngine()
        {
            LDCSIO io = new LDCSIO { PatternName = m_patternNameM, Condition = m_conditionM };
            // Only five columns are sent; parm_id, parm_grp_name and parm_sub_grp_name stay on
            // this side.
            if (m_DacInputM?.masterFilteredPatternTableM != null)
                io.MasterRows = m_DacInputM.masterFilteredPatternTableM.Select(r => new LDCSMasterRow
                {
                    PatternId = r.pattern_id, PatternGroup = r.pattern_grp_name, PatternName = r.pattern_name,
                    ParmName = r.parm_name, ParmValue = r.parm_value,
                }).ToList();
            // The indexer assigns by key, so each tank of the map lands once under its own id.
            if (m_ldcsShipProjectM?.TankDefMap != null)
                foreach (KeyValuePair<int, LDCSTankDefM> t in m_ldcsShipProjectM.TankDefMap)
                    io.TankDefs[t.Key] = new LDCSTank { Id = t.Value.tankID, Name = t.Value.tankName, Content = t.Value.tankContentType, Design = t.Value.tankDesignType };
            if (m_ldcsShipProjectM?.SymbolMap != null)
                io.Symbols = m_ldcsShipProjectM.SymbolMap;
            // The case list goes in first and the single case is appended after it; both go into
            // the same UserCases.
            if (m_userLoadPatternM != null)
                io.UserPattern = ToEngine(m_userLoadPatternM);
            if (m_userLoadCasesM != null)
                io.UserCases.AddRange(m_userLoadCasesM.Select(ToEngine));
            if (m_userLoadCaseM != null)
                io.UserCases.Add(ToEngine(m_userLoadCaseM));
            if (m_tankPatternMapM != null)
                io.TankPattern = m_tankPatternMapM.ToDictionary(t => t.Key, t => ToEngine(t.Value));
            if (m_tankInfoM != null)
                io.Tank = ToEngine(m_tankInfoM);
            // A null wrapper list stays null here, because the ?. in ToEngine passes it through
            // instead of sending an empty list.
            io.Draughts = ToEngine(m_vDraughtM);
            io.Krs = ToEngine(m_vKrM);
            io.Gms = ToEngine(m_vGmM);
            return io;
        }

        private static List<KeyValuePair<string, float>> ToEngine(List<UpdateKrGmDraughtM> list)
        {
            return list?.Select(u => new KeyValuePair<string, float>(u.patternName, u.updateValue)).ToList();
        }

        private static LDCSTank ToEngine(TankInfoM t)
        {
            return new LDCSTank { Id = t.tankId, Name = t.tankName, Content = t.tankContent, Design = t.tankDesign, LoadStatus = t.loadStatus };
        }

        private static LDCSPattern ToEngine(GUILoadPatternM g)
        {
            LDCSPattern p = new LDCSPattern
            {
                Name = g.patternName, Condition = g.condition,
                DraughtDefault = g.draughtDefault, DraughtLMD = g.draughtLMD, DraughtActual = g.draughtActual, DraughtFormula = g.draughtFormula,
                GmDefault = g.gmDefault, GmLMD = g.gmLMD, GmActual = g.gmActual, GmFormula = g.gmFormula,
                KrDefault = g.krDefault, KrLMD = g.krLMD, KrActual = g.krActual, KrFormula = g.krFormula,
                DraughtEditable = g.draughtEditable, GmEditable = g.gmEditable, KrEditable = g.krEditable,
                IsLMP = g.isLMP, IsNoRule = g.isNoRule, IsUserDefined = g.isUserDefined, IsSysDefined = g.isSysDefined,
            };
            if (g.tankInfoMap != null)
                foreach (KeyValuePair<int, TankInfoM> t in g.tankInfoMap)
                    p.Tanks[t.Key] = ToEngine(t.Value);
            return p;
        }

        /// <summary>
        /// The double draught, GM and Kr values are narrowed to float, for example 12.3456789
        /// becomes 12.34568f.
        /// </summary>
        private static LDCSCase ToEngine(GUILoadCaseM g)
        {
            return new LDCSCase
            {
                Id = g.load_case_id, PatternId = g.pattern_id, PatternName = g.pattern_name, Name = g.loadcase_name,
                Condition = g.condition, Edw = g.edw_name, Draught = (float)g.draught, Gm = (float)g.gm, Kr = (float)g.kr,
                SwbmAdj = g.swbm_adj, SwbmSign = g.swbm_sign, Swbm = g.swbm_cbmlc, Swsf = g.swsf_csflc, SwsfAdj = g.swsf_adj,
                MaxCflc = g.max_cflc, SwsfLocation = g.swsf_location, SwsfOption = g.swsf_option,
                SwbmEditable = g.swbm_editable, IsUserDefined = g.is_user_defined, IsSysDefined = g.is_sys_defined,
            };
        }

        private unsafe void FromEngine(LDCSCommand* c, LDCSIO io)
        {
            m_maxLid = c->maxLid;
            m_maxPid = c->maxPid;
            m_userMaxLid = c->userMaxLid;
            m_userMaxPid = c->userMaxPid;

            // The caches are replaced wholesale from the engine's output, not merged with earlier
            // contents.
            m_GuiLoadPatternsM = io.Patterns.Select(FromEngine).ToList();
            m_GuiLoadCasesM = io.Cases.Select(FromEngineGui).ToList();
            // The data list and the GUI list come from the same io.Cases, so they match one for
            // one; each data row is tagged with m_atype.
            m_ldcsListM = io.Cases.Select(lc => FromEngineData(lc, m_atype)).ToList();
            // Load case ids in io.Cases must be unique, because ToDictionary throws
            // ArgumentException on a duplicate key.
            m_ldcsMapM = m_ldcsListM.ToDictionary(lc => lc.load_case_id);

            // Only the draught-update commands read Kr and GM back; for other commands m_vKrM and
            // m_vGmM keep what was sent. Draughts are never read back.
            if (m_commandType == (int)Command.UPDATE_DRAUGHT || m_commandType == (int)Command.UPDATE_DRAUGHT_NORULE
                || m_commandType == (int)Command.UPDATE_DRAUGHT_RULE)
            {
                m_vKrM = FromEngine(io.Krs);
                m_vGmM = FromEngine(io.Gms);
            }

            if (m_commandType == (int)Command.SAVE_LDCS)
            {
                // If the engine's helper is not a DACLDCSHelperM, a new one is made around an
                // empty LDCSHelper so the counters below always have a target.
                m_DacLDCSHelperM = io.Helper as DACLDCSHelperM;
                if (m_DacLDCSHelperM == null)
                {
                    m_DacLDCSHelperM = new DACLDCSHelperM();
                    m_DacLDCSHelperM.SetDataModel(new Csrs.DataModelEntities.Model.LDCSHelper());
                }
                // Stamps the counters just read from the native command and this command's
                // analysis type onto the saved helper.
                m_DacLDCSHelperM.MaxLoadCaseIdM = m_maxLid;
                m_DacLDCSHelperM.MaxPatternIdM = m_maxPid;
                m_DacLDCSHelperM.UserMaxLoadCaseIdM = m_userMaxLid;
                m_DacLDCSHelperM.UserMaxPatternIdM = m_userMaxPid;
                m_DacLDCSHelperM.LastAnalysisTypeM = m_atype;
            }
        }

        private static List<UpdateKrGmDraughtM> FromEngine(List<KeyValuePair<string, float>> list)
        {
            // Unlike ToEngine, a null list comes back as an empty list, so m_vKrM and m_vGmM are
            // never null after a draught update.
            return (list ?? new List<KeyValuePair<string, float>>())
                .Select(u => new UpdateKrGmDraughtM { patternName = u.Key, updateValue = u.Value }).ToList();
        }

        private static TankInfoM FromEngine(LDCSTank t)
        {
            return new TankInfoM { tankId = t.Id, tankName = t.Name, tankContent = t.Content, tankDesign = t.Design, loadStatus = t.LoadStatus };
        }

        private static GUILoadPatternM FromEngine(LDCSPattern p)
        {
            return new GUILoadPatternM
            {
                patternName = p.Name, condition = p.Condition,
                draughtDefault = p.DraughtDefault, draughtLMD = p.DraughtLMD, draughtActual = p.DraughtActual, draughtFormula = p.DraughtFormula,
                gmDefault = p.GmDefault, gmLMD = p.GmLMD, gmActual = p.GmActual, gmFormula = p.GmFormula,
                krDefault = p.KrDefault, krLMD = p.KrLMD, krActual = p.KrActual, krFormula = p.KrFormula,
                draughtEditable = p.DraughtEditable, gmEditable = p.GmEditable, krEditable = p.KrEditable,
                isLMP = p.IsLMP, isNoRule = p.IsNoRule, isUserDefined = p.IsUserDefined, isSysDefined = p.IsSysDefined,
                tankInfoMap = p.Tanks.ToDictionary(t => t.Key, t => FromEngine(t.Value)),
            };
        }

        private static GUILoadCaseM FromEngineGui(LDCSCase lc)
        {
            return new GUILoadCaseM
            {
                load_case_id = lc.Id, pattern_id = lc.PatternId, pattern_name = lc.PatternName, loadcase_name = lc.Name,
                condition = lc.Condition, edw_name = lc.Edw, draught = lc.Draught, gm = lc.Gm, kr = lc.Kr,
                swbm_adj = lc.SwbmAdj, swbm_sign = lc.SwbmSign, swbm_cbmlc = lc.Swbm, swsf_csflc = lc.Swsf, swsf_adj = lc.SwsfAdj,
                max_cflc = lc.MaxCflc, swsf_location = lc.SwsfLocation, swsf_option = lc.SwsfOption,
                swbm_editable = lc.SwbmEditable, is_user_defined = lc.IsUserDefined, is_sys_defined = lc.IsSysDefined,
            };
        }

        private static LoadCaseDataM FromEngineData(LDCSCase lc, int atype)
        {
            // The tank data and LCF maps start empty; the engine's LDCSCase supplies only the
            // scalar fields.
            return new LoadCaseDataM
            {
                analysis_type = atype, load_case_id = lc.Id, pattern_name = lc.PatternName, edw_name = lc.Edw,
                draught = lc.Draught, gm = lc.Gm, kr = lc.Kr, swbmCbmlc = lc.Swbm, swsfCsflc = lc.Swsf,
                swbm_adj = lc.SwbmAdj, swsf_adj = lc.SwsfAdj, swsf_targetLoc = lc.SwsfLocation, swbm_type = lc.SwbmType,
                ldcsTankDataMap = new Dictionary<int, LdcsTankDataM>(), lcfValueMap = new Dictionary<string, float>(),
            };
        }

        /// <summary>Hands the saved helper (m_DacLDCSHelperM) and its id counters to the engine.</summary>
        public void dacInitLDCS()
        {
            DACLDCSHelperM h = m_DacLDCSHelperM;
            // Each counter falls back to 0 when no helper has been saved, and a null helper is
            // passed to Init as it is.
            LDCSEngine.Init(h, h?.MaxLoadCaseIdM ?? 0, h?.MaxPatternIdM ?? 0, h?.UserMaxLoadCaseIdM ?? 0, h?.UserMaxPatternIdM ?? 0);
        }

        /// <summary>Drops all LDCS data of the engine.</summary>
        public int deleteLDCS()
        {
            // Always returns 0; the reset itself reports no status.
            LDCSEngine.Reset();
            return 0;
        }

        public void resetLDCS()
        {
            LDCSEngine.Reset();
        }

        /// <summary>Drops the rule patterns and load cases of every analysis type; user ones stay.</summary>
        public void clearRuleData()
        {
            // Null selects every analysis type.
            LDCSEngine.ClearRuleData(null);
        }

        /// <summary>Drops the rule patterns and load cases of the fatigue analysis.</summary>
        public void clearFatRuleData()
        {
            LDCSEngine.ClearRuleData((int)Csrs.DataModelEntities.Model.ModelEnum.AnalysisType.FATIGUE);
        }

        /// <summary>Empties the update maps (draught, Kr, GM, SWBM, tank patterns) of the engine's helper.</summary>
        public void clearUpdates()
        {
            // Does nothing unless the engine's helper is a DACLDCSHelperM; null maps are skipped
            // and the others are emptied in place.
            DACLDCSHelperM h = LDCSEngine.Helper as DACLDCSHelperM;
            if (h == null) return;
            h.updateDraughtMapM?.Clear();
            h.updateKrMapM?.Clear();
            h.updateGmMapM?.Clear();
            h.updateSwbmMapM?.Clear();
            h.updateTankPatternMapM?.Clear();
            h.updateSysTankPatternMapM?.Clear();
        }

        /// <summary>
        /// Disposal and finalization both release through OnFinalize.
        /// </summary>
        private unsafe void OnDispose()
        {
            OnFinalize();
        }

        private unsafe void OnFinalize()
        {
            // The native command is released and the pointer nulled, so a later Execute would
            // dereference null.
            Module1.delete(m_LDCSCommand, 1728ul);
            m_LDCSCommand = null;
        }

        /// <summary>The command codes this side reads back specially (values of the engine's table).</summary>
        private enum Command
        {
            UPDATE_DRAUGHT = 5,
            UPDATE_DRAUGHT_NORULE = 6,
            UPDATE_DRAUGHT_RULE = 32,
            SAVE_LDCS = 37,
        }
    }
}
