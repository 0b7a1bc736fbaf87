/*
 * Wraps a native IntgObj for load integration. Execute runs ExecImpl and stores its result as the
 * error code that the base command reads. SetLoggingParams records the load case, frame range,
 * station limit, a weight setting and a copied station list. Dispose(true) cleans up and frees the
 * native object before the base disposal.
 */
using System;
using System.Runtime.InteropServices;
using TORNENO.RuleEngine.Balance;
using TORNENO.RuleEngine.RuleEngineCommand;
using TORNENO.RuleEngineWrapper.Exception;
using System.Collections.Generic;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    public partial class MgLoadIntegration : ManagedRuleCommand
    {
        public List<int> stlist;
        private int lcid_log;
        private int start_frm;
        private int end_frm;
        private int max_stations;
        private int li_with_lsf_w;
        private string errPrefix_;
        private string addErrMsg_;
        private int errCode_;

        unsafe private IntgObj* pIntg_;
        /// <summary>
        /// Calls cleanup on the native object, then frees its unmanaged block. The null check and
        /// reset stop the block from being freed twice.
        /// </summary>
        unsafe void destroyNative()
        {
            if (pIntg_ != null)
            {
                pIntg_->cleanup();
                Marshal.FreeHGlobal((IntPtr)pIntg_);
                pIntg_ = null;
            }
        }
        /// <summary>
        /// Storing the return value makes getErrCode report the result of the latest run.
        /// </summary>
        public override int Execute()
        {
            var rval = ExecImpl();

            errCode_ = rval;
            return rval;
        }

        /// <summary>
        /// Always returns 0. A null CMStList throws when its Count is read.
        /// </summary>
        public virtual int SetLoggingParams(int lcid, int start_frm,
                                             int end_frm, int max_stations,
                                             List<int> CMStList, int li_with_lsf_w)
        {
            lcid_log = lcid;
            this.start_frm = start_frm;
            this.end_frm = end_frm;
            this.max_stations = max_stations;
            this.li_with_lsf_w = li_with_lsf_w;

            // Builds a fresh list and copies each entry into it, so later edits to CMStList do not
            // change stlist.
            stlist = new List<int>();

            for (int i = 0; i < CMStList.Count; ++i)
            {
                stlist.Add(CMStList[i]);
            }

            return 0;
        }


        #region --- ManagedRuleCommand overrides ---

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

        #endregion

        protected override
        void Dispose(bool _doingDispose_)
        {
            // The finally lets the base disposal run even when the native cleanup throws.
            if (_doingDispose_)
            {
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
    } //  End of class definition
}
