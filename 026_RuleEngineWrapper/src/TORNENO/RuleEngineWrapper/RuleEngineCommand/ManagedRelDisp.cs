/*
 * Wraps a native RelDisp object and keeps the error code, extra message and prefix that the base
 * command reads through the three overrides. Dispose(true) destroys the native object before the
 * base disposal.
 */
using TORNENO.RuleEngine.RDisp;
using TORNENO.RuleEngine.RuleEngineCommand;
using TORNENO.RuleEngineWrapper.Exception;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    public partial class ManagedRelDisp : ManagedRuleCommand
    {
        unsafe private RelDisp* pRelDisp_;
        private int errCode_;
        private string addErrMsg_;
        private string errPrefix_;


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
                // The finally lets the base disposal run even when the native teardown throws, so
                // a failure there does not leave the command half disposed.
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
