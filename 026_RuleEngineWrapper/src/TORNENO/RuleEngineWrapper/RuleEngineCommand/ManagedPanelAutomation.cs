/*
 * Wraps a native PanelAutomationCommand. It passes the active imported FE model's gross or net
 * choice to that command, and the overrides give its error code, extra message and prefix to the
 * base command. Disposal runs the base disposal first and then disposes the exception command.
 */
using System;
using TORNENO.RuleEngine.RuleEngineCommand;
using Csrs.DataModel.Entities;
using TORNENO.RuleEngineWrapper.Exception;
using Csrs.DataModelModule;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    public partial class ManagedPanelAutomation : ManagedRuleCommand
    {
        int errCode;
        string strPrefix;
        string strAddErrMsg;
        readonly RuleEngineException exceptionCmd;
        
        unsafe PanelAutomationCommand* PnlAutoCmd;

        private void SetAppSetttings()
        {
        }

        private unsafe void  SetModelType()
        {
            // Gross models map to 1 and all others to 0. Calling .Value on a null IsGrossModel
            // throws before the native call is made.
            int modelType =(ModelManager.GetActive_ImportFEModelInfoModel().IsGrossModel.Value)? 1 : 0;
                      
           PnlAutoCmd->setModelType(modelType);
           // Keeps this wrapper, and so the pointer it holds, reachable until the native call
           // returns.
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

        protected override void Dispose(bool _doingDispose_)
        {
            if (_doingDispose_)
            {
                try
                {
                }
                finally
                {
                    // The nested finally blocks dispose exceptionCmd even when the base disposal
                    // throws.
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
                base.Dispose(false);
            }
        }
    }
}
