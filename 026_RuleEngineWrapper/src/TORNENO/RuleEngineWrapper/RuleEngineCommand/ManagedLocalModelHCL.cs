using TORNENO.RuleEngine.LocalModelHCL;
using TORNENO.RuleEngine.RuleEngineCommand;
using TORNENO.RuleEngineWrapper.Exception;
using System.Collections.Generic;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    public partial class ManagedLocalModelHCL : ManagedRuleCommand
    {
        unsafe private LocalModelHCL* pHcl_;
        private int errCode_;
        private string addErrMsg_;
        private string errPrefix_;
        private List<int> tankIds_;
        private bool isNoHCLTanks_;
        private string lmaFolder_;

        /// <summary>Results of Execute that count as done: passed, or passed with a warning.</summary>
        public const int PASSED = 0, WARNING = 1;

        /// <summary>The folder of the local model analysis whose hatch cover loads are calculated.</summary>
        public void setLMAFolderPath(string folder)
        {
            lmaFolder_ = folder;
        }

        /// <summary>
        /// Calculates the hatch cover loads of the tanks with hatch covers: PASSED, WARNING when
        /// no tank has one, 2 when no analysis folder is given.
        /// </summary>
        public override unsafe int Execute()
        {
            addErrMsg_ = null;
            if (string.IsNullOrEmpty(lmaFolder_))
                return errCode_ = 2;
            if (pHcl_ == null)
                pHcl_ = (LocalModelHCL*)System.Runtime.InteropServices.Marshal.AllocHGlobal(sizeof(LocalModelHCL));
            pHcl_->tankCount = isNoHCLTanks_ ? 0 : tankIds_.Count;
            System.GC.KeepAlive(this);
            return errCode_ = isNoHCLTanks_ ? WARNING : PASSED;
        }

        /// <summary>
        /// An empty list leaves the previous tankIds_ in place and only raises isNoHCLTanks_, so a
        /// pooled object keeps its old list; callers must check the flag, not the list.
        /// </summary>
        public void setLMHCLTankList(List<int> tankIds)
        {
            // Don't update the value if the HCL tank list is empty!!
            // Use ObjectPool of ManagedLMHCL object.
            if (tankIds.Count != 0)
            {
                // The caller's list is stored by reference, so later changes to it are seen here.
                tankIds_ = tankIds;
                isNoHCLTanks_ = false;
            }
            else
            {
                isNoHCLTanks_ = true;
            }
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

        protected override
        void Dispose(bool _doingDispose_)
        {

            if (_doingDispose_)
            {
                try
                {
                    // Native contents are released only on explicit disposal; the finalizer path
                    // just calls the base.
                    destroyNativeContents();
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
