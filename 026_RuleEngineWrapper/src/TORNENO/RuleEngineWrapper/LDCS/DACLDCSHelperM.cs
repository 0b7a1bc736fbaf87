using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace TORNENO.RuleEngineWrapper.LDCS
{
    using Csrs.DataModelEntities.Model;

    public unsafe partial class DACLDCSHelperM : IDisposable
    {
        private unsafe TORNENO.RuleEngine.LDCS.DACLDCSHelper* m_DACLDCSHelper;
        #region Public Members

        public PatternFilterM PFilterM;    // pattern filter to use
        public Dictionary<int, LDCSTankDefM> TankDefMapM;
        /// <summary>
        /// Shared by reference with the data model's symbol map once converted, not copied.
        /// </summary>
        public Dictionary<string, double> SymbolMapM;  // Symbol Name to value mapper after correcting for Draft
        /// <summary>
        /// Left empty unless the ship type is Barge, in which case it is the data model's own
        /// dictionary.
        /// </summary>
        public Dictionary<int, List<float>> MblkMapM;// {if nonSolid: Cblk.v[] values else Tank.v[] values}
        public Dictionary<string, int> UserPNameIdMapM; // {UserPatternId, Pattern name friendly version (Used in combination with UserPatternId)} 

        public Dictionary<int, ModelPatternsM> modelPatternDataMapM; // {AnalysisType, Model Pattern Data}
        public Dictionary<int, ModelPatternsM> userModelPatternDataMapM; // {AnalysisType, Model Pattern Data}

        public Dictionary<string, float> updateDraughtMapM; // {Patternname, Draught} (Used to update existing Pattern Names' Draught)
        public Dictionary<string, float> updateKrMapM; // {Patternname, Kr} (Used to update existing Pattern Names' Kr)
        public Dictionary<string, float> updateGmMapM; // {Patternname, Gm} (Used to update existing Pattern Names' Gm)
        public Dictionary<int, float> updateSwbmMapM; // {Patternid, SWBM} (Used to update existing Pattern Ids' SWBM)
        public Dictionary<string, Dictionary<int, int>> updateTankPatternMapM; // {Patternname, {TankId, MTId}} (Used to update existing Pattern Names)
        public Dictionary<string, string> deleteSysPatternsM; // {Patternname, Patternname}
        public Dictionary<string, Dictionary<int, TankPatternM>> updateSysTankPatternMapM; // {Patternname, {TankId, Pattern}} (Used to update existing Pattern Names)

        public int MaxLoadCaseIdM = 0;
        public int MaxPatternIdM = 0;
        public int LastAnalysisTypeM = 0;
        public int ModelAnalysisTypeM = 0;
        public int UserMaxLoadCaseIdM = 0;
        public int UserMaxPatternIdM = 0;
        public Dictionary<string, Dictionary<string, string>> MasterLcfMapM; // {LoadCase, {DesignType, Lcf}}

        #endregion

        /// <summary>
        /// No allocation is shown for this pointer here, so callers should be prepared for null.
        /// </summary>
        public unsafe TORNENO.RuleEngine.LDCS.DACLDCSHelper* GetNative()
        {
            return m_DACLDCSHelper;
		}
		public unsafe void SetNative(TORNENO.RuleEngine.LDCS.DACLDCSHelper* dac)
		{
            // Copies dac into the owned native helper; the caller keeps ownership of dac.
            Module1.AssignDACLDCSHelper(m_DACLDCSHelper, dac);
			GC.KeepAlive(this);
		}

        private Csrs.DataModelEntities.Model.LDCSHelper m_LDCSHelper;

		/// <summary>
		/// Only the data-model-to-wrapper direction exists here. m_LDCSHelper must be set, and its
		/// PFilter, rFilter and maps must be non-null, or this throws.
		/// </summary>
		public Int32 ConvertFromDataModel()
        {
            // The filter is converted first; the ship type read below comes from the data model,
            // not from this wrapper.
            PFilterM = new PatternFilterM();
            PFilterM.SetDataModel(this.m_LDCSHelper.PFilter);
			PFilterM.ConvertFromDataModel();

            TankDefMapM = new Dictionary<int, LDCSTankDefM>();
            foreach (KeyValuePair<int, LDCSTankDef> iter in this.m_LDCSHelper.tankDefMap)
            {
                LDCSTankDefM ldcsTD = new LDCSTankDefM();
                ldcsTD.SetDataModel(iter.Value);
                ldcsTD.ConvertFromDataModel();
                TankDefMapM.Add(iter.Key, ldcsTD);
            }

            SymbolMapM = this.m_LDCSHelper.LuaSymbolMap;

            MblkMapM = new Dictionary<int, List<float>>();
            LDCSHelper l = m_LDCSHelper;
            // Other ship types keep the empty map assigned above, never null.
            if (l.PFilter.rFilter.shipType == Csrs.DataModelEntities.Model.ModelEnum.ShipType.Barge)
                MblkMapM = l.MblkMap;

            UserPNameIdMapM = l.UserPNameIdMap;

            modelPatternDataMapM = new Dictionary<int, ModelPatternsM>();
            foreach (var iter in m_LDCSHelper.modelPatternDataMap)
            {
                // Analysis type enum keys are stored as their integer values, so callers look them
                // up by int.
                int ty = (int)iter.Key;
                ModelPatterns patterns = iter.Value;
                ModelPatternsM m2 = new ModelPatternsM();
                m2.SetDataModel(patterns);
                m2.ConvertFromDataModel();
                modelPatternDataMapM.Add(ty, m2);
            }

            userModelPatternDataMapM = new Dictionary<int, ModelPatternsM>();
            foreach (var iter in m_LDCSHelper.userModelPatternDataMap)
            {
                int ty = (int)iter.Key;
                ModelPatterns patterns = iter.Value;
                ModelPatternsM m2 = new ModelPatternsM();
                m2.SetDataModel(patterns);
                m2.ConvertFromDataModel();
                userModelPatternDataMapM.Add(ty, m2);
            }

            // Only the system tank pattern updates are wrapped per entry; the other update maps
            // below are shared references, so edits through either side are seen by both.
            updateSysTankPatternMapM = new Dictionary<string, Dictionary<int, TankPatternM>>();
            foreach (KeyValuePair<string, Dictionary<int, TankPattern>> ustp in m_LDCSHelper.updateSysTankPatternMap)
            {
                string patName = ustp.Key;
                Dictionary<int, TankPattern> tpMap = ustp.Value;
                Dictionary<int, TankPatternM> tpmap2 = new Dictionary<int, TankPatternM>();
                foreach (KeyValuePair<int, TankPattern> iter in tpMap)
                {
                    int tankId = iter.Key;
                    TankPattern tp = iter.Value;
                    TankPatternM tpm = new TankPatternM();
                    tpm.SetDataModel(tp);
                    tpm.ConvertFromDataModel();
                    tpmap2.Add(tankId, tpm);
                }
                updateSysTankPatternMapM.Add(patName, tpmap2);
            }

            updateDraughtMapM = l.updateDraughtMap;
            updateKrMapM = l.updateKrMap;
            updateGmMapM = l.updateGmMap;
            updateTankPatternMapM = l.updateTankPatternMap;
            updateSwbmMapM = l.updateSwbmMap;
            deleteSysPatternsM = l.deleteSysPatterns;
            MasterLcfMapM = l.masterLCFMap;

            // Counters and analysis types are copied by value and do not follow later data-model
            // changes.
            MaxLoadCaseIdM = l.MaxLoadCaseId;
            MaxPatternIdM = l.MaxPatternId;
            UserMaxLoadCaseIdM = l.UserMaxLoadCaseId;
            UserMaxPatternIdM = l.UserMaxPatternId;
            LastAnalysisTypeM = (int)l.LastAnalysisType;
            ModelAnalysisTypeM = (int)l.ModelAnalysisType;

            return 0;
        }
        public Csrs.DataModelEntities.Model.LDCSHelper GetDataModel()
        {
            return m_LDCSHelper;
        }
        public void SetDataModel(Csrs.DataModelEntities.Model.LDCSHelper dac)
        {
            m_LDCSHelper = dac;
        }

        #region Dispose Methods
        /// <summary>
        /// <para>Determines if the entity is to dispose of all of its handles, or just its internally allocated handles.</para>
        /// <para>When true, all disposables are disposed in addition to freeing the internal allocations</para>
        /// </summary>
        /// <param name="disposeAll">When true, releases all of the disposable members of this type</param>
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposeAll)
        {
            if (disposeAll)
            {
                OnDisposing();
            }
            else
            {
                OnDisposingDestructor();
            }
        }

        /// <summary>
        /// <para>Determines if the entity is to dispose of all of its handles, or just its internally allocated handles.</para>
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }
}
