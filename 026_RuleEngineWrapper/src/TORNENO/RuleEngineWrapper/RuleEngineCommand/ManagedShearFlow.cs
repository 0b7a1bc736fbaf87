/*
 * Wraps a native ShearFlowCommand. It keeps the list of shear flow models and an output path for
 * the command, and the overrides give its error code, extra message and prefix to the base
 * command. Float helpers compare values against zero with a 1e-09 tolerance. Dispose(true) frees
 * the native side before the base disposal.
 */
using TORNENO.RuleEngine.RuleEngineCommand;
using TORNENO.RuleEngineWrapper.Exception;
using System;
using System.Collections.Generic;
using Csrs.DataModelModule;
using Csrs.Common;
using Csrs.RuleEngine.ShearFlow;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    public partial class ManagedShearFlow : ManagedRuleCommand
    {
        unsafe ShearFlowCommand* m_ShearFlowCmd;
        int errCode;
        string strPrefix;
        string strAddErrMsg;

        //Collections of ShearFlow Model is saved
        List<ShearFlowModel> m_LstShearFlowModel;
        bool HalfShip;
        int IsSFCalculated;
        bool IsSFExecuted;

        string m_path;
        int loopCount = 0;
        /// <summary>
        /// Forwards to the native command and always returns 0, whatever the native call did.
        /// </summary>
        public unsafe int Close2DFrames()
        {
            m_ShearFlowCmd->close2dframes();
            GC.KeepAlive(this);
            return 0;
        }

        /// <summary>
        /// Returns the stored list itself, not a copy, so changes made by the caller show up here.
        /// </summary>
        public List<ShearFlowModel> GetShearFlowModel()
        {
            return m_LstShearFlowModel;
        }

        public void SetShearFlowModel(List<ShearFlowModel> sfmodel)
        {
            m_LstShearFlowModel = sfmodel;
        }

        public void SetPath(string sPath)
        {
            this.m_path = sPath;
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

        /// <summary>
        /// The three helpers split the real line into bands at ±1e-09. For example, -5e-10 counts
        /// as zero and not as negative, and -2e-09 counts as negative. NaN fails all three tests.
        /// </summary>
        private bool EqualToZero(float y)
        {

            if (System.Math.Abs(y) <= 1e-09) return true;
            else return false;
        }

        private bool LessThanZero(float y)
        {
            if (y < 0.0 && Math.Abs(y) > 1e-09) return true;
            else return false;
        }
        private bool GTThanZero(float y)
        {
            if (y > 0.0 && Math.Abs(y) > 1e-09) return true;
            else return false;
        }

        protected override void Dispose(bool _doingDispose_)
        {
            // The finally lets the base disposal run even when destroyNative throws.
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
    }
}
