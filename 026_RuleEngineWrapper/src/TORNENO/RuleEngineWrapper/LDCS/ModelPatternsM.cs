/*
 * Holds the load patterns, load cases and named tank patterns for one analysis type, pairing a
 * Csrs data-model ModelPatterns with a native rule-engine ModelPatterns pointer.
 * ConvertFromDataModel rebuilds the three public maps from the data model: it wraps each entry in
 * its own M wrapper and runs that wrapper's ConvertFromDataModel. ConvertToDataModel walks the
 * public maps, converts each wrapper back and stores the results in the data model.
 * ConvertFromDataModel has to run first, because the public maps stay null until it does and
 * ConvertToDataModel iterates them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace TORNENO.RuleEngineWrapper.LDCS
{
    using Csrs.DataModelEntities.Model;

    public partial class ModelPatternsM : IDisposable
    {
        /// <summary>
        /// The native object built by the constructor, and null if the allocation returned null.
        /// </summary>
        private unsafe TORNENO.RuleEngine.LDCS.ModelPatterns* m_modelPatterns;
        #region Public Members
        public Dictionary<string, LoadPatternM> loadPatternMap;
        public Dictionary<int, LDCSLoadCaseM> loadCaseMap;
        // {Tank/Compartment/Kick ID, Tank Patterns}
        public Dictionary<string, Dictionary<int, TankPatternM>> tankPatternMap;
        #endregion

		/// <summary>
		/// The data model that both conversion methods read and write. The constructor sets an
		/// empty one, so neither method meets null before SetDataModel.
		/// </summary>
		private Csrs.DataModelEntities.Model.ModelPatterns m_MPatterns;
		
        #region Constructor/Destructor
        public unsafe ModelPatternsM()
        {
            // This byte count must match the one passed to Module1.delete below.
            TORNENO.RuleEngine.LDCS.ModelPatterns* allocated = (TORNENO.RuleEngine.LDCS.ModelPatterns*)Module1.@new(48ul);
            TORNENO.RuleEngine.LDCS.ModelPatterns* created;
            bool constructed = false;
            try
            {
                // If ConstructModelPatterns throws, constructed is still false, so the finally
                // block frees the allocation and the exception propagates. A null allocation skips
                // construction and leaves m_modelPatterns null.
                created = allocated != null ? Module1.ConstructModelPatterns(allocated) : null;
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete(allocated, 48ul);
                }
            }
            m_modelPatterns = created;
            m_MPatterns = new Csrs.DataModelEntities.Model.ModelPatterns();
        }	
        #endregion

        public unsafe void SetNative(TORNENO.RuleEngine.LDCS.ModelPatterns* lp)
        {
            // The field is passed by value, so m_modelPatterns points at the same native object
            // after the call.
            Module1.AssignModelPatterns(m_modelPatterns, lp);
            GC.KeepAlive(this);
        }
        public unsafe TORNENO.RuleEngine.LDCS.ModelPatterns* GetNative()
        {
            return m_modelPatterns;
        }

        #region Conversion Methods
        /// <summary>
        /// Writes into the existing data-model maps, replacing any entry already stored under the
        /// same key, so calling this twice on the same data model succeeds. All three member maps
        /// must be non-null, which ConvertFromDataModel guarantees.
        /// </summary>
        public Int32 ConvertToDataModel()
        {
            foreach (KeyValuePair<string, LoadPatternM> lpm in loadPatternMap)
            {
                string lpName = lpm.Key;
                LoadPatternM lp = lpm.Value;

                // Converts the nested general data first, so the GeneralPatternData read back on
                // the next line is current.
                lp.generalPatternData.ConvertToDataModel();
                GeneralPatternData gpd = lp.generalPatternData.GetDataModel();
                // Overwrites whatever isUserDefined the general-data conversion left, so the flag
                // on the LoadPatternM wins.
                gpd.isUserDefined = lp.isUserDefined;

                // The indexer adds or replaces entries but never removes them. Example: the data
                // model holds A and B and the managed map holds only A; after the call the data
                // model holds the updated A and the old B.
                m_MPatterns.loadPatternMap[lpName] = gpd;
            }

            foreach (KeyValuePair<int, LDCSLoadCaseM> lcm in loadCaseMap)
            {
                int lcId = lcm.Key;
                LDCSLoadCaseM ldcslCase = lcm.Value;

                ldcslCase.ConvertToDataModel();
                // Load cases follow the same add-or-replace rule, so ids missing from loadCaseMap
                // keep their old data-model entries.
                m_MPatterns.loadCaseMap[lcId] = ldcslCase.GetDataModel();
            }

            foreach (KeyValuePair<string, Dictionary<int, TankPatternM>> tpm in tankPatternMap)
            {
                string tankName = tpm.Key;
                Dictionary<int, TankPatternM> tpMap = tpm.Value;
                // Each inner map is built fresh and replaces the stored one, so tank patterns
                // removed on the managed side vanish for that name. A name removed entirely still
                // keeps its old inner map.
                Dictionary<int, TankPattern> tankPatternMap2 = new Dictionary<int, TankPattern>();

                foreach (KeyValuePair<int, TankPatternM> topIter in tpMap)
                {
                    int patternId = topIter.Key;
                    TankPatternM tap = topIter.Value;

                    tap.ConvertToDataModel();
                    TankPattern tp = tap.GetDataModel();
                    // A duplicate key cannot occur here, because patternId comes from the keys of
                    // a Dictionary.
                    tankPatternMap2.Add(patternId, tp);
                }
                m_MPatterns.tankPatternMap[tankName] = tankPatternMap2;
            }

            GC.KeepAlive(this);

            return 0;
        }
        public Int32 ConvertFromDataModel()
        {
            // Each call throws away the previous wrappers and builds new ones, so wrappers handed
            // out earlier no longer belong to these maps.
            loadPatternMap = new Dictionary<string, LoadPatternM>();
            foreach (KeyValuePair<string, GeneralPatternData> lpm in m_MPatterns.loadPatternMap)
            {
                string lpName = lpm.Key;
                GeneralPatternData lp = lpm.Value;
                LoadPatternM lpm2 = new LoadPatternM();
                // Set before the LoadPatternM conversion because ConvertToDataModel later calls
                // lp.generalPatternData.ConvertToDataModel, which would throw on null.
                lpm2.generalPatternData = new GeneralPatternDataM();
                lpm2.SetDataModel(lp);
                lpm2.ConvertFromDataModel();
                loadPatternMap.Add(lpName, lpm2);
            }

            loadCaseMap = new Dictionary<int, LDCSLoadCaseM>();
            foreach (KeyValuePair<int, LDCSLoadCase> lcm in m_MPatterns.loadCaseMap)
            {
                int lcId = lcm.Key;
                LDCSLoadCase ldcslCase = lcm.Value;
                LDCSLoadCaseM ldcslCase2 = new LDCSLoadCaseM();
                ldcslCase2.SetDataModel(ldcslCase);
                ldcslCase2.ConvertFromDataModel();
                loadCaseMap.Add(lcId, ldcslCase2);
            }

            // A null inner map in the data model throws here, and an empty one gives an empty
            // inner map.
            tankPatternMap = new Dictionary<string, Dictionary<int, TankPatternM>>();
            foreach (KeyValuePair<string, Dictionary<int, TankPattern>> tpm in m_MPatterns.tankPatternMap)
            {
                string tankName = tpm.Key;
                Dictionary<int, TankPattern> tpMap = tpm.Value;
                Dictionary<int, TankPatternM> tankPatternMap2 = new Dictionary<int, TankPatternM>();

                foreach (KeyValuePair<int, TankPattern> topIter in tpMap)
                {
                    int patternId = topIter.Key;
                    TankPattern tap = topIter.Value;

                    TankPatternM tp = new TankPatternM();
                    tp.SetDataModel(tap);
                    tp.ConvertFromDataModel();
                    tankPatternMap2.Add(patternId, tp);
                }
                tankPatternMap.Add(tankName, tankPatternMap2);
            }

            GC.KeepAlive(this);

            return 0;
        }
        /// <summary>
        /// Replaces the data model without refreshing the public maps, so call ConvertFromDataModel
        /// afterwards.
        /// </summary>
        public void SetDataModel(Csrs.DataModelEntities.Model.ModelPatterns lp)
        {
            m_MPatterns = lp;
        }
        public Csrs.DataModelEntities.Model.ModelPatterns GetDataModel()
        {
            return m_MPatterns;
        }
        #endregion

        #region Dispose and Finalize Methods
        /// <summary>
        /// <para>Determines if the entity is to dispose of all of its handles, or just its internally allocated handles.</para>
        /// <para>When true, all disposables are disposed in addition to freeing the internal allocations</para>
        /// </summary>
        /// <param name="disposeAll">When true, releases all of the disposable members of this type</param>
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposeAll)
        {
            // Dispose() passes true, which goes to OnDisposing; false goes to
            // OnDisposingDestructor.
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
            // Stops a finalizer from repeating the cleanup, and KeepAlive then holds the wrapper
            // reachable until Dispose returns.
            GC.SuppressFinalize(this);
            GC.KeepAlive(this);
        }
        #endregion
    }
}
