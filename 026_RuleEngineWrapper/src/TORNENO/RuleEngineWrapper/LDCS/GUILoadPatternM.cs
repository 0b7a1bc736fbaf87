/*
 * Holds one load pattern in two forms at once: a native rule-engine object reached through a
 * pointer, and a managed data-model object. Its public fields act as the working copy between the
 * two. The constructor allocates and constructs the native object and creates an empty data model.
 * SetNative and GetNative reach the native side. ConvertToDataModel pushes the fields (rounded
 * floats, int flags and per-tank entries) into the data model, and ConvertFromDataModel pulls them
 * back, so callers set either the fields or the data model first and then convert in the needed
 * direction.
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
public partial class GUILoadPatternM : IDisposable 
{
	public string patternName;
	public string condition;
	public float draughtDefault;
	public float draughtLMD;
	public float draughtActual;
	public string draughtFormula;
	public float gmDefault;
	public float gmLMD;
	public float gmActual;
	public string gmFormula;
	public float krDefault;
	public float krLMD;
	public float krActual;
	public string krFormula;
	/// <summary>
	/// Per-tank entries keyed by integer id. Each value converts itself when the pattern converts,
	/// and ConvertFromDataModel replaces the whole dictionary with a fresh one.
	/// </summary>
	public Dictionary<int,TankInfoM> tankInfoMap;
	public int draughtEditable;
	public int gmEditable;
	public int krEditable;
	public int isLMP;
	public int isNoRule;
	public int isUserDefined;
	public int isSysDefined;
	/// <summary>
	/// Native pattern owned by this wrapper. It stays null if the raw allocation returned null.
	/// </summary>
	private unsafe TORNENO.RuleEngine.LDCS.GUILoadPattern * m_GUILoadPattern;
	/// <summary>
	/// Managed counterpart that both conversions read or write. SetDataModel swaps it by reference,
	/// so later conversions act on the caller's object.
	/// </summary>
	private Csrs.DataModelEntities.Model.GUILoadPattern m_guiLoadPattern;	

// Constructors and Destructor
	public unsafe GUILoadPatternM()
	{	
		// Raw memory is obtained first and then constructed in place. If construction throws, the
		// same byte count is passed to delete so the block is released before the exception is
		// rethrown.
		TORNENO.RuleEngine.LDCS.GUILoadPattern * ns = (TORNENO.RuleEngine.LDCS.GUILoadPattern *)Module1.@new(256ul);
		try
		{
		  if (ns != null)
		  {
		      this.m_GUILoadPattern = Module1.ConstructGUILoadPattern(ns);
		  }
		  else
		  {
		      this.m_GUILoadPattern = null;
		  }
		}
		catch
		{
		    Module1.delete((void *)ns, 256ul);
		    throw;
		}
		// Created only after native setup succeeds, so a throw above leaves the data model unset.
		this.m_guiLoadPattern = new Csrs.DataModelEntities.Model.GUILoadPattern();
	}

	public unsafe void SetNative(TORNENO.RuleEngine.LDCS.GUILoadPattern * glp) {
		// Hands both the owned pointer and glp to the assign routine; the owned pointer itself is
		// not replaced. KeepAlive keeps this wrapper reachable until the native call returns.
		Module1.AssignGUILoadPattern(this.m_GUILoadPattern, glp);
		GC.KeepAlive(this);
    }
	
	public unsafe TORNENO.RuleEngine.LDCS.GUILoadPattern * GetNative() {
		return this.m_GUILoadPattern;
	}

	// Methods
	public int ConvertToDataModel()
       {

        m_guiLoadPattern.patternName = this.patternName;
        m_guiLoadPattern.condition= this.condition;
        // Each float is rounded to three decimals before it is stored; for example, 12.34567
        // becomes 12.346. ConvertFromDataModel copies values back without rounding, so a round
        // trip yields the rounded values.
        m_guiLoadPattern.draughtDefault = (float)Math.Round(this.draughtDefault, 3);
        m_guiLoadPattern.draughtLMD  = (float)Math.Round(this.draughtLMD,3);
        m_guiLoadPattern.draughtActual  = (float)Math.Round(this.draughtActual,3);
        m_guiLoadPattern.draughtFormula  = this.draughtFormula;
        m_guiLoadPattern.gmDefault  = (float)Math.Round(this.gmDefault,3);
        m_guiLoadPattern.gmLMD = (float)Math.Round(this.gmLMD,3);
        m_guiLoadPattern.gmActual = (float)Math.Round(this.gmActual,3);
        m_guiLoadPattern.gmFormula = this.gmFormula;
        m_guiLoadPattern.krDefault = (float)Math.Round(this.krDefault,3);
        m_guiLoadPattern.krLMD = (float)Math.Round(this.krLMD,3);
        m_guiLoadPattern.krActual = (float)Math.Round(this.krActual,3);
        m_guiLoadPattern.krFormula = this.krFormula;


        TankInfoM ti;
        Csrs.DataModelEntities.Model.TankInfo tankInfoModel;
        int key;

        // tankInfoMap must be non-null here. Entries are written into the data model's existing map,
        // replacing any entry already stored under the same key.
        foreach (KeyValuePair<int, TankInfoM> kvp in this.tankInfoMap)
        {
            ti = kvp.Value;
            key = kvp.Key;
            // Each tank converts itself first, so its data model is current when it is fetched and
            // stored. Indexer assignment overwrites an entry already stored under the same key.
            ti.ConvertToDataModel();
            tankInfoModel = ti.GetDataModel();
            m_guiLoadPattern.tankInfoMap[key] = tankInfoModel;
        }


        m_guiLoadPattern.draughtEditable = this.draughtEditable;
        m_guiLoadPattern.gmEditable = this.gmEditable;
        m_guiLoadPattern.krEditable = this.krEditable;
        m_guiLoadPattern.isLMP = this.isLMP;
        m_guiLoadPattern.isNoRule = this.isNoRule;
        m_guiLoadPattern.isUserDefined = this.isUserDefined;

        // Always returns 0. Failures show up only as exceptions, such as a null tankInfoMap or a
        // null data model.
        return 0;
       }

	public int ConvertFromDataModel()
       {
       Csrs.DataModelEntities.Model.GUILoadPattern dm = m_guiLoadPattern;
 
        this.patternName = dm.patternName;
        this.condition = dm.condition;
        this.draughtDefault = dm.draughtDefault;
        this.draughtLMD  = dm.draughtLMD;
        this.draughtActual  = dm.draughtActual;
        this.draughtFormula  = dm.draughtFormula;
        this.gmDefault  = dm.gmDefault;
        this.gmLMD = dm.gmLMD;
        this.gmActual = dm.gmActual;
        this.gmFormula = dm.gmFormula;
        this.krDefault = dm.krDefault;
        this.krLMD = dm.krLMD;
        this.krActual = dm.krActual;
        this.krFormula = dm.krFormula ;

        // A new dictionary is built on every call, so wrappers from earlier calls are dropped. Add
        // throws if an enumerated key repeats.
        this.tankInfoMap = new Dictionary<int, TankInfoM>();

        TankInfoM ti;
        int key;

        foreach (KeyValuePair<int, Csrs.DataModelEntities.Model.TankInfo> kvp in m_guiLoadPattern.tankInfoMap)
        {
           // Each new wrapper is pointed at the model's own TankInfo before it reads from it, so
           // later conversions write back into those same objects.
           ti = new TankInfoM();
           ti.SetDataModel(kvp.Value);
           ti.ConvertFromDataModel();
           key = kvp.Key;
           this.tankInfoMap.Add(key, ti);

        }


        Csrs.DataModelEntities.Model.GUILoadPattern dm2 = m_guiLoadPattern;

        this.draughtEditable = dm2.draughtEditable;
        this.gmEditable = dm2.gmEditable;
        this.krEditable = dm2.krEditable;
        this.isLMP = dm2.isLMP;
        this.isNoRule = dm2.isNoRule;
        this.isUserDefined = dm2.isUserDefined;

        
	    return 0;

       }

   public void SetDataModel(  Csrs.DataModelEntities.Model.GUILoadPattern glp)
    {
        // Stores the reference as given, not a copy. A null here makes both conversions throw.
        m_guiLoadPattern = glp;

    }

    public Csrs.DataModelEntities.Model.GUILoadPattern GetDataModel()
    {
        return m_guiLoadPattern;

    }
        // Destructor
		[HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
			// Explicit Dispose passes true and routes to OnDispose; the finalizer path passes
			// false and routes to OnFinalize.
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
            // SuppressFinalize stops the finalizer path from running after an explicit dispose.
            GC.SuppressFinalize(this);
			GC.KeepAlive(this);
        }

	}}
