/*
 * Acts as a managed rule command for load-case work. It owns a native LDCS command and exposes
 * public fields that carry inputs and results: load patterns, load cases, tank maps, id counters
 * and value lists. The constructor allocates the native command, and SetNative and GetNative reach
 * it. Error details go to the base class through overrides that return the stored code, the extra
 * message and a fixed prefix. Disposal runs this class's own cleanup and then always the base
 * disposal, even if that cleanup throws.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using TORNENO.RuleEngine.LDCS;


using TORNENO.RuleEngineWrapper.LDCS;
using TORNENO.RuleEngine.RuleEngineCommand;


using TORNENO.RuleEngine;


namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    public partial class LDCSCommandM : ManagedRuleCommand
    {
        public int m_atype;
        public int m_commandType;

	    public DACDataInputM m_DacInputM;
        public LDCSShipProjectM m_ldcsShipProjectM;
        public List<GUILoadPatternM> m_GuiLoadPatternsM;
        public List<GUILoadCaseM> m_GuiLoadCasesM;
	    public Dictionary<int, LoadCaseDataM> m_ldcsMapM;
	    public List<LoadCaseDataM> m_ldcsListM;
	    public DACLDCSHelperM m_DacLDCSHelperM;

        public GUILoadPatternM m_userLoadPatternM;
        public List<GUILoadCaseM> m_userLoadCasesM; 
        public GUILoadCaseM m_userLoadCaseM; 
     
        public List<UpdateKrGmDraughtM> m_vKrM;
	    public List<UpdateKrGmDraughtM> m_vGmM;
	    public List<UpdateKrGmDraughtM> m_vDraughtM;
        

        public float m_swbmM;
	    public int m_loadCaseIdM;        
        public string m_patternNameM;

	    public Dictionary<int,TankInfoM> m_tankPatternMapM;      

        public TankInfoM m_tankInfoM;
        public int  m_ballastValueM;
        public int m_tankIdM;

        public string m_conditionM;

        public Dictionary<int, string> m_tankMapM;
        public int m_maxLid;
        public int m_maxPid;
        public int m_userMaxLid;
        public int m_userMaxPid;

        public float m_draught;
        public float m_kr;
        public float m_gm;
        public int m_patternId;

        public int m_addPid;
        public string m_addPatternName;

        public Dictionary<int, float> m_cargoDensityMap;
        public List<LDCSLoadCaseM> m_vLoadCase; 
        
        
        public List<int> m_vLids;
        public List<string> m_vLoadPattern;
        public List<int> m_vLoadCasdIds;

        public Dictionary<int, int> m_tankPatterns;   
        
        public List<float> m_vDraughtValuesM;
        public List<float> m_vKrValuesM;
        public List<float> m_vGmValuesM;
        public List<float> m_vSWBMValuesM;

        public int ruleYear;
        public double stFrmLoc;
        public double endFrmLoc;
        
       /// <summary>
       /// Owned native command. It stays null if the raw allocation returned null.
       /// </summary>
       private unsafe LDCSCommand * m_LDCSCommand;
	   /// <summary>
	   /// Returned by getErrCode; resetErrCode sets it back to 0.
	   /// </summary>
	   private int errCode;
 
        private string strPrefix ;
        /// <summary>
        /// Returned as is by getAddErrMsg, and null until it is assigned.
        /// </summary>
        private string strAddErrMsg;
    
        // Constructors and Destructor
        
        public unsafe LDCSCommandM()
        {
            // If anything in construction throws, the outer catch runs base disposal with true and
            // then rethrows, so base cleanup happens before the exception leaves the constructor.
            try
            {
                strPrefix = "RLC";
                // If in-place construction throws, the inner catch frees the raw block with the
                // same size; its rethrow then reaches the outer catch.
                LDCSCommand * ns = (LDCSCommand *)Module1.@new(1728ul);
                try
                {
                  if (ns != null)
                  {
		              this.m_LDCSCommand = Module1.ConstructLDCSCommand(ns);
                  }
                  else
                  {
                      this.m_LDCSCommand = null;
                  }
                }
                catch
                {
                    Module1.delete((void *)ns, 1728ul);
                    throw;
                }
		
                GC.KeepAlive(this);
            }
            catch
            {
                base.Dispose(true);
		        throw;
            }
		}

        public unsafe void SetNative(LDCSCommand * vc) {
		    Module1.AssignLDCSCommand(this.m_LDCSCommand, vc);
		    GC.KeepAlive(this);
        }
	
	    public unsafe LDCSCommand * GetNative() {
		    return this.m_LDCSCommand;
	    }
        

        public void resetErrCode()
        {
            errCode = 0;            
        }

     
        protected override int getErrCode()
        {        
            return errCode;             
        }

        protected override string getAddErrMsg()
        {
            return strAddErrMsg;           
        }

        /// <summary>
        /// Returns the prefix fixed in the constructor.
        /// </summary>
        protected override string getErrPrefix()
        {
            return strPrefix;             
        }

      
        // Destructor
		[HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
			// Own cleanup runs first, and base disposal runs in a finally with the same disposing
			// value, so the base part is released even if OnDispose or OnFinalize throws.
			if (disposing) 
			{
				try {
				    OnDispose();
                } finally {
                    base.Dispose(true);
				}
			} else {
			    try {
				    OnFinalize();
                } finally {
                    base.Dispose(false);
				}
			}
        }

	}
}
