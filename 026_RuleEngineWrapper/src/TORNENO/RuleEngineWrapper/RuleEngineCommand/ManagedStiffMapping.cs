/*
 * Minimal STM rule command: the constructor sets only the error prefix, and Execute returns 0
 * without touching any state. The error code, extra message and prefix fields feed the base class
 * through the protected overrides.
 */
using TORNENO.RuleEngine.RuleEngineCommand;
using TORNENO.RuleEngineWrapper.Exception;
using TORNENO.RuleEngine;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    public class ManagedStiffMapping : ManagedRuleCommand
    {
        public ManagedStiffMapping()
        {
            errPrefix_ = null;
            addErrMsg_ = null;
            errCode_ = 0;

            try
            {
                // If setting the prefix throws, the base is disposed before the exception is
                // rethrown.
                errPrefix_ = "STM";

            }
            catch
            {
                base.Dispose(true);
                throw;
            }


        }

        string errPrefix_;
        string addErrMsg_;

        int errCode_;


        public override int Execute()
        {
            
            return 0;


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
            // The try block is empty, so the disposing path comes down to base.Dispose(true) in
            // its finally; otherwise base.Dispose(false) runs.
            if (A_0)
            {
                try
                {
                  
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
                base.Dispose(false);
        }
    }   
}
