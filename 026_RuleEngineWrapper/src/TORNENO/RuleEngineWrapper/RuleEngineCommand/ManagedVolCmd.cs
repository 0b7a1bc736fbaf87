/*
 * Holds an unmanaged TankVolObj pointer and the settings a rule command reads: a TG flag that
 * defaults to true, a run mode, and an error code, extra message and prefix that the base class's
 * error overrides return. Nothing here allocates pObj_. releaseObj frees it during dispose.
 */
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

using TORNENO.RuleEngine;
using TORNENO.RuleEngine.RuleEngineCommand;
using TORNENO.RuleEngineWrapper;

using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand;

public partial class ManagedVolCmd : ManagedRuleCommand
{
    
    private ObservableCollectionExtention<TankDefinition> compList_;

    /// <summary>
    /// Owned native object; null means there is nothing to release.
    /// </summary>
    private unsafe TankVolObj* pObj_;

    private bool isBc_;

    private bool tgEnabled_;

    private int runMode_;

    private int errCode_;

    private string addErrMsg_;

    private string errPrefix_;

    public unsafe ManagedVolCmd()
    {
        compList_ = null;
        pObj_ = null;
        isBc_ = true;
        tgEnabled_ = true;
        runMode_ = 0;
        errCode_ = 0;
        addErrMsg_ = null;
        errPrefix_ = null;
        // constructed stays false only if setting the prefix throws, so the finally disposes the
        // base before the exception leaves the constructor.
        bool constructed = false;
        try
        {
            errPrefix_ = "RTV";
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                base.Dispose(true);
            }
        }
    }

    private unsafe void releaseObj()
    {
        TankVolObj* ptr = pObj_;
        if (ptr != null)
        {
            // Module1.cavl receives the object before its 16-byte block is deleted.
            Module1.cavl((void*)ptr);
            Module1.delete(ptr, 16uL);
        }
        // Cleared even when already null, so a second call does nothing.
        pObj_ = null;
    }

    public void enableTG([MarshalAs(UnmanagedType.U1)] bool flag)
    {
        tgEnabled_ = flag;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public bool tgEnabled()
    {
        return tgEnabled_;
    }

    public int runMode()
    {
        return runMode_;
    }

    public void runMode(int mode)
    {
        runMode_ = mode;
    }

    protected override int getErrCode()
    {
        return errCode_;
    }

    protected override string getAddErrMsg()
    {
        return addErrMsg_;
    }

    protected override string getErrPrefix()
    {
        return errPrefix_;
    }

    [HandleProcessCorruptedStateExceptions]
    protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
    {
        // Only an explicit dispose frees the native object, and the finally still runs
        // base.Dispose(true) if releasing throws.
        if (A_0)
        {
            try
            {
                releaseObj();
            }
            finally
            {
                base.Dispose(true);
            }
        }
        else
        {
            base.Dispose(false);
        }
    }
}
