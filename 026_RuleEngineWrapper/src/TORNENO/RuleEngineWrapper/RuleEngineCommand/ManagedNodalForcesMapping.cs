/*
 * Wraps a native LMNodalForcesMapping object that lives in unmanaged memory. The constructor
 * allocates a block the size of the struct and builds a fresh instance in it, and the three
 * overrides give the base command its error code, extra message and prefix. Dispose(true) tears
 * the native object down before the base disposal runs, while Dispose(false) leaves the block
 * alone.
 */
using System;
using System.Runtime.InteropServices;
using TORNENO.RuleEngineWrapper.Exception;
using TORNENO.RuleEngine.LMNodeForce;
using TORNENO.RuleEngine.RuleEngineCommand;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    public class ManagedNodalForcesMapping : ManagedRuleCommand
    {
        private int errCode_;
        private string addErrMsg_;
        private string errPrefix_;

        unsafe private LMNodalForcesMapping* pLMnodeForces = null;

        public unsafe ManagedNodalForcesMapping()
        {
            errCode_ = 0;
            addErrMsg_ = null;
            errPrefix_ = null;

            // The fixed prefix replaces the null set just above, so getErrPrefix never returns
            // null for this command.
            errPrefix_ = "LMA_nodalMap";

            //  Create a c++ instance
            pLMnodeForces = (LMNodalForcesMapping*)Marshal.AllocHGlobal(sizeof(LMNodalForcesMapping));
            *pLMnodeForces = new LMNodalForcesMapping();
            // Keeps this wrapper reachable until the native instance has been written into the
            // block.
            GC.KeepAlive(this);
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

        /// <summary>
        /// The null check and the reset after freeing make a second call do nothing, so the block
        /// is never freed twice.
        /// </summary>
        unsafe private void destroyNative()
        {
            if (pLMnodeForces != null)
            {
                pLMnodeForces->freeMemory();
                Marshal.FreeHGlobal((IntPtr)pLMnodeForces);
                pLMnodeForces = null;
            }
        }


        protected override
        void Dispose(bool _doingDispose_)
        {

            if (_doingDispose_)
            {
                // The finally lets the base disposal run even when freeMemory throws.
                try
                {
                    destroyNative();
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
}
