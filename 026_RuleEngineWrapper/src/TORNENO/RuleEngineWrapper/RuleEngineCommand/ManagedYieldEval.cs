/*
 * Wraps a native yield-evaluation command held as a raw pointer. setModelXMinXMax passes the X
 * range straight to native code, the three getters return the stored error code, prefix and extra
 * message through the base class's overrides, and Dispose tears down in a fixed order.
 */
using System;
using System.Runtime.ExceptionServices;

using TORNENO.RuleEngineWrapper.Exception;
using TORNENO.RuleEngine.RuleEngineCommand;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    public partial class ManagedYieldEval : RuleEngineWrapper.RuleEngineCommand.ManagedRuleCommand
    {
        private unsafe RuleEngine.RuleEngineCommand.YieldEvalCommand* YieldEvalCmd;
        private readonly RuleEngineWrapper.Exception.RuleEngineException exceptionCmd;
        private int errCode;
        private string strPrefix;
        private string strAddErrMsg;

        /// <summary>
        /// Model의 X축 범위 설정 함수
        /// </summary>
        /// <param name="XMin">X축 최소값</param>
        /// <param name="XMax">X축 최대값</param>
        public unsafe void setModelXMinXMax(float XMin, float XMax)
        {
            // Both bounds go to native code exactly as given; nothing here compares XMin with
            // XMax.
            CppImplements.cayl(YieldEvalCmd, XMin, XMax);
            // Keeps this wrapper reachable until the native call returns, so it cannot be
            // finalized while YieldEvalCmd is still in use.
            GC.KeepAlive(this);
        }


        protected override int getErrCode()
        {
            return errCode;
        }

        protected override string getAddErrMsg()
        {
            return strAddErrMsg;
        }

        protected override string getErrPrefix()
        {
            return strPrefix;
        }


        //----------------------- IDisposable Codes -----------------------
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Nested finally blocks make base and exceptionCmd disposal run even if ReleaseCommand or the
            // base disposal throws.
            if (disposing)
            {
                try
                {
                    ReleaseCommand();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        exceptionCmd.Dispose();
                    }
                }
            }
            else
            {
                // On the finalizer path only the base cleanup runs; ReleaseCommand and
                // exceptionCmd are not touched.
                base.Dispose(false);
            }
        }
    }
}
