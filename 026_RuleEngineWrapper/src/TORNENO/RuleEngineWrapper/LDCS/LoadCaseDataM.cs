/*
 * Holds one load case both as a native rule-engine object and as a managed data-model object, with
 * public fields in between. The constructor allocates and constructs the native case and creates
 * an empty data model. ConvertToDataModel writes the fields and each tank entry into the model.
 * ConvertFromDataModel reads the fields back and rebuilds the tank wrappers, each bound to the
 * model's own tank object. SetNative and GetNative reach the native side, which the conversions
 * leave untouched.
 */
using System;
using System.Collections.Generic;

using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using TORNENO.RuleEngine.LDCS;



using TORNENO.RuleEngine;

using Csrs.DataModelEntities.Model;


namespace TORNENO.RuleEngineWrapper.LDCS{
public partial class LoadCaseDataM : IDisposable 
{
	public int analysis_type;
	public int load_case_id;
	/// <summary>
	/// Per-tank data keyed by integer id. It is rebuilt from the model on every
	/// ConvertFromDataModel.
	/// </summary>
	public Dictionary<int, LdcsTankDataM> ldcsTankDataMap;
	public string pattern_name;
	public int condition;
	public int otCondition;
	public string edw_name;
	public float draught;
	public float gm;
	public float kr;
	public float fps;
	public float swbmCbmlc;
	public float swsfCsflc;

	public string swbm_adj;
	public string swsf_adj;
	public string swsf_targetLoc;
	public string swbm_type;
	public bool isHarbor;
	
	/// <summary>
	/// Passed by reference to and from the data model rather than copied, so edits through either
	/// side are seen by both.
	/// </summary>
	public Dictionary<string, float> lcfValueMap;
	private unsafe TORNENO.RuleEngine.LDCS.LoadCaseData * m_loadCaseData;
	/// <summary>
	/// Managed model used by both conversions. SetDataModel swaps it by reference.
	/// </summary>
	private Csrs.DataModelEntities.Model.LoadCaseData m_LDCSData;
	// Constructors and Destructor
	public unsafe LoadCaseDataM(){
		// The native case is allocated and then constructed in place. On a throw, the block is
		// deleted with the same size before rethrowing. A null block leaves the pointer null.
		TORNENO.RuleEngine.LDCS.LoadCaseData * ns = (TORNENO.RuleEngine.LDCS.LoadCaseData *)Module1.@new(320ul);
		try
		{
		  if (ns != null)
		  {
		      this.m_loadCaseData = Module1.ConstructLoadCaseData(ns);
		  }
		  else
		  {
		      this.m_loadCaseData = null;
		  }
		}
		catch
		{
		    Module1.delete((void *)ns, 320ul);
		    throw;
		}

        // Created only after native setup succeeds.
        m_LDCSData = new Csrs.DataModelEntities.Model.LoadCaseData();

	}
	
	public unsafe void SetNative(TORNENO.RuleEngine.LDCS.LoadCaseData * lp) {
		// Hands the owned pointer and lp to the assign routine; the owned pointer is not replaced.
		Module1.AssignLoadCaseData(this.m_loadCaseData, lp);
		GC.KeepAlive(this);
    }
	
	public unsafe TORNENO.RuleEngine.LDCS.LoadCaseData * GetNative() {
		return this.m_loadCaseData;
	}

	// Methods
	public int ConvertToDataModel()
	{


 	    // Names differ between the two sides; for example, condition maps to LoadCondition and
 	    // isHarbor to IsHarbour. ConvertFromDataModel must keep the same pairing.
 	    m_LDCSData.AnalysisType =  analysis_type;
        m_LDCSData.LoadCaseID = load_case_id;
        m_LDCSData.PatternName = pattern_name;
        m_LDCSData.LoadCondition = condition;
        m_LDCSData.OTLoadCondition = otCondition;
        m_LDCSData.EDW= edw_name ;
        m_LDCSData.Draught = draught;
        m_LDCSData.GM= gm;
        m_LDCSData.KR = kr;
        m_LDCSData.Fps= fps;
        m_LDCSData.SWBM= swbmCbmlc;
        m_LDCSData.SWSF= swsfCsflc;
        m_LDCSData.SwbmAdj = swbm_adj;
        m_LDCSData.SwsfAdj = swsf_adj;
        m_LDCSData.SwbmType = swbm_type;
        m_LDCSData.SwsfTargetLoc = swsf_targetLoc;
        m_LDCSData.IsHarbour = isHarbor;

        // Only the reference is handed over, so a null map stays null in the model.
        m_LDCSData.lcfValueMap = this.lcfValueMap;


        int key;
        Csrs.DataModelEntities.Model.LdcsTankData dm;
        LdcsTankDataM m;

        // ldcsTankDataMap must be non-null. Entries are written into the model's map, replacing
        // any entry already stored under the same key, so a second conversion succeeds.
        foreach (KeyValuePair<int, LdcsTankDataM> kvp in this.ldcsTankDataMap)
        {
           key = kvp.Key;
           m = kvp.Value;
           // Each tank writes into its own model object before that object is stored. Every entry
           // therefore needs its data model set beforehand, or this call throws.
           m.ConvertToDataModel();
           dm = m.GetDataModel();
           m_LDCSData.ldcsTankDataMap[key] = dm;
           

         }

   
        GC.KeepAlive(this);

        // Returns 0 on every path that completes; errors surface as exceptions.
        return 0;
	}

		public int ConvertFromDataModel()
        {

            analysis_type = m_LDCSData.AnalysisType;
            load_case_id = m_LDCSData.LoadCaseID;
            pattern_name = m_LDCSData.PatternName;
            condition = m_LDCSData.LoadCondition; 
            otCondition = m_LDCSData.OTLoadCondition;
            edw_name = m_LDCSData.EDW;
            
            swbm_adj = m_LDCSData.SwbmAdj;
            swsf_adj = m_LDCSData.SwsfAdj;
            swbm_type = m_LDCSData.SwbmType;
            swsf_targetLoc = m_LDCSData.SwsfTargetLoc;

            draught = m_LDCSData.Draught;
            gm = m_LDCSData.GM;
            kr = m_LDCSData.KR;
            fps = m_LDCSData.Fps;
            swbmCbmlc = m_LDCSData.SWBM;
            swsfCsflc = m_LDCSData.SWSF;
            isHarbor = m_LDCSData.IsHarbour;


            Csrs.DataModelEntities.Model.LoadCaseData dm = m_LDCSData;
            // Takes the model's map by reference, mirroring ConvertToDataModel.
            lcfValueMap = dm.lcfValueMap;


            Csrs.DataModelEntities.Model.LdcsTankData dm2;
            LdcsTankDataM m;
            int key;

         
                // The wrapper map is rebuilt from the model entries on each call.
                ldcsTankDataMap = new Dictionary<int, LdcsTankDataM>();
                foreach (KeyValuePair<int, Csrs.DataModelEntities.Model.LdcsTankData> kvp in dm.ldcsTankDataMap)
                {
                   key = kvp.Key;
                 
                   dm2 = kvp.Value;
                  
                   // Each new wrapper is pointed at the model's tank object before it reads from
                   // it, so a later ConvertToDataModel writes back into those same objects.
                   m = new LdcsTankDataM();
                  
                   m.SetDataModel(dm2);

                   m.ConvertFromDataModel();
                   
                   // Add throws if an enumerated key repeats.
                   ldcsTankDataMap.Add(key, m);

                 }


                GC.KeepAlive(this);
            
            return 0;
        }


        public void SetDataModel(Csrs.DataModelEntities.Model.LoadCaseData lp)
        {
            m_LDCSData = lp;

        }

        public Csrs.DataModelEntities.Model.LoadCaseData GetDataModel()
        {
            return m_LDCSData;

        }

        // Destructor
		[HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
			if (disposing) 
			{
				OnDispose();
			} else {
				OnFinalize();
			}
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
			GC.KeepAlive(this);
        }

	}}
