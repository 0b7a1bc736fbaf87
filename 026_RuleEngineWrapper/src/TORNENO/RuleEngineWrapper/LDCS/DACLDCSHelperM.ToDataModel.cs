/*
 * Copies the wrapper-side LDCS state back into the data-model LDCSHelper, which is created on
 * first use and then kept in m_LDCSHelper. Filter and tank definitions are converted member by
 * member before their data models are taken. The pattern maps are rebuilt as new dictionaries
 * around the data models their wrappers hold. Plain maps are assigned by reference, and the id
 * counters and analysis types are copied as scalars.
 */
using System;
using System.Collections.Generic;
using Csrs.DataModelEntities.Model;

namespace TORNENO.RuleEngineWrapper.LDCS
{
    public unsafe partial class DACLDCSHelperM
    {
        /// <summary>
        /// Writes the wrapper side back into the data-model helper (made here when none is set).
        /// Maps that ConvertFromDataModel shared by reference go back as they are; the pattern data
        /// goes back as the data models its wrappers carry. Null wrapper members leave the helper's
        /// value.
        /// </summary>
        public Int32 ConvertToDataModel()
        {
            // Storing the new helper in the field means later calls write into the same object
            // instead of creating another.
            LDCSHelper l = m_LDCSHelper ?? (m_LDCSHelper = new LDCSHelper());

            if (PFilterM != null)
            {
                // The filter is converted first so its data model carries the wrapper's current
                // int values before it is stored on the helper.
                PFilterM.ConvertToDataModel();
                l.PFilter = PFilterM.GetDataModel();
            }
            if (TankDefMapM != null)
            {
                // The helper gets a fresh dictionary, so a tank dropped on the wrapper side
                // disappears from the helper instead of lingering from an earlier conversion.
                l.tankDefMap = new Dictionary<int, LDCSTankDef>();
                foreach (KeyValuePair<int, LDCSTankDefM> iter in TankDefMapM)
                {
                    iter.Value.ConvertToDataModel();
                    l.tankDefMap.Add(iter.Key, iter.Value.GetDataModel());
                }
            }
            if (modelPatternDataMapM != null)
            {
                // Wrapper keys are ints and are cast back to AnalysisType; the ModelPatterns
                // objects are the ones the wrappers already hold, not copies.
                l.modelPatternDataMap = new Dictionary<ModelEnum.AnalysisType, ModelPatterns>();
                foreach (KeyValuePair<int, ModelPatternsM> iter in modelPatternDataMapM)
                    l.modelPatternDataMap.Add((ModelEnum.AnalysisType)iter.Key, iter.Value.GetDataModel());
            }
            if (userModelPatternDataMapM != null)
            {
                l.userModelPatternDataMap = new Dictionary<ModelEnum.AnalysisType, ModelPatterns>();
                foreach (KeyValuePair<int, ModelPatternsM> iter in userModelPatternDataMapM)
                    l.userModelPatternDataMap.Add((ModelEnum.AnalysisType)iter.Key, iter.Value.GetDataModel());
            }
            if (updateSysTankPatternMapM != null)
            {
                // Both levels are rebuilt: a new outer map keyed by string and a new inner map for
                // each entry.
                l.updateSysTankPatternMap = new Dictionary<string, Dictionary<int, TankPattern>>();
                foreach (KeyValuePair<string, Dictionary<int, TankPatternM>> ustp in updateSysTankPatternMapM)
                {
                    Dictionary<int, TankPattern> tpMap = new Dictionary<int, TankPattern>();
                    foreach (KeyValuePair<int, TankPatternM> iter in ustp.Value)
                        tpMap.Add(iter.Key, iter.Value.GetDataModel());
                    l.updateSysTankPatternMap.Add(ustp.Key, tpMap);
                }
            }

            // These are plain reference assignments, so the helper and the wrapper share each map;
            // clearing a wrapper map in place, as clearUpdates does, also empties the helper's
            // map.
            l.LuaSymbolMap = SymbolMapM ?? l.LuaSymbolMap;
            l.MblkMap = MblkMapM ?? l.MblkMap;
            l.UserPNameIdMap = UserPNameIdMapM ?? l.UserPNameIdMap;
            l.updateDraughtMap = updateDraughtMapM ?? l.updateDraughtMap;
            l.updateKrMap = updateKrMapM ?? l.updateKrMap;
            l.updateGmMap = updateGmMapM ?? l.updateGmMap;
            l.updateTankPatternMap = updateTankPatternMapM ?? l.updateTankPatternMap;
            l.updateSwbmMap = updateSwbmMapM ?? l.updateSwbmMap;
            l.deleteSysPatterns = deleteSysPatternsM ?? l.deleteSysPatterns;
            l.masterLCFMap = MasterLcfMapM ?? l.masterLCFMap;

            // The scalars are copied on every call, whether or not they changed.
            l.MaxLoadCaseId = MaxLoadCaseIdM;
            l.MaxPatternId = MaxPatternIdM;
            l.UserMaxLoadCaseId = UserMaxLoadCaseIdM;
            l.UserMaxPatternId = UserMaxPatternIdM;
            // The enum cast does not validate the value: an int outside the enum's range is stored
            // as that number.
            l.LastAnalysisType = (ModelEnum.AnalysisType)LastAnalysisTypeM;
            l.ModelAnalysisType = (ModelEnum.AnalysisType)ModelAnalysisTypeM;

            return 0;
        }
    }
}
