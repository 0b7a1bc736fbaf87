/*
 * Pairs a native ship project, allocated and constructed in the constructor, with managed settings
 * that callers attach through the Set methods: a pattern filter, tank definitions, symbol values
 * and per-key float lists. Each Set method stores the caller's reference as is and returns 0. No
 * conversion between these maps and the native project happens in this code.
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
public partial class LDCSShipProjectM : IDisposable 
{
	public PatternFilterM PFilter;
	
	public Dictionary<int, LDCSTankDefM> TankDefMap;
	
	public Dictionary<string, double> SymbolMap;
	
	public Dictionary<int, List<float>> MblkMap;

	/// <summary>
	/// Owned native project. It stays null if the raw allocation returned null.
	/// </summary>
	private unsafe TORNENO.RuleEngine.LDCS.LDCSShipProject * m_shipProject;
	
	// Methods
	public int SetTankDefMap(Dictionary<int, LDCSTankDefM> tmap){
		this.TankDefMap = tmap;
		return 0;}
	


	public int SetSymbolMap(Dictionary<string, double> A_0){
		this.SymbolMap = A_0;
	    return 0;}
	


	public int SetPFilter(PatternFilterM pfilter){
		this.PFilter = pfilter;
	    return 0;}
	


	public int SetMblkMap(Dictionary<int, List<float>> mblkmap){
		this.MblkMap = mblkmap;
	    return 0;}
	


	public unsafe TORNENO.RuleEngine.LDCS.LDCSShipProject * GetNative(){
		return this.m_shipProject;}
	

	public unsafe void SetNative(TORNENO.RuleEngine.LDCS.LDCSShipProject * shipProject) {
		// Hands the owned pointer and shipProject to the assign routine without replacing the
		// owned pointer. KeepAlive keeps this wrapper reachable until the call ends.
		Module1.AssignLDCSShipProject(this.m_shipProject, shipProject);
		GC.KeepAlive(this);
        }
		
	// Constructors and Destructor
	public unsafe LDCSShipProjectM(){
		// If in-place construction throws, the block is deleted with the same size it was
		// allocated with, and the exception is rethrown.
		TORNENO.RuleEngine.LDCS.LDCSShipProject * m_s = (TORNENO.RuleEngine.LDCS.LDCSShipProject *)Module1.@new(128ul);
		try
		{
		    if (m_s != null)
		    {
		        this.m_shipProject = Module1.ConstructLDCSShipProject(m_s);
		    }
		    else
		    {
		        this.m_shipProject = null;
		    }
		}
		catch
		{
		    Module1.delete((void *)m_s, 128ul);
		    throw;
		}	
		GC.KeepAlive(this);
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

	}
};
