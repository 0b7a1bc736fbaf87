/*
 * Carries a pattern name and one float update value next to a native update object exposed through
 * GetNative. Disposal routes to OnDispose or OnFinalize depending on whether it is explicit.
 */
using System;

using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using TORNENO.RuleEngine.LDCS;


using TORNENO.RuleEngine;

namespace TORNENO.RuleEngineWrapper.LDCS{
public partial class UpdateKrGmDraughtM : IDisposable 
{
	public string patternName;
	public float updateValue;
	private unsafe TORNENO.RuleEngine.LDCS.UpdateKrGmDraught * m_updateKrGmDraught;

    // Methods
    public unsafe TORNENO.RuleEngine.LDCS.UpdateKrGmDraught * GetNative()
    {
        return this.m_updateKrGmDraught;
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
            // Suppressing finalization after an explicit dispose keeps OnFinalize from running
            // later.
            GC.SuppressFinalize(this);
			GC.KeepAlive(this);
        }

	}
};
