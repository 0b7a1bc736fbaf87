/*
 * Wraps a native SolutionCommand. The setters forward the max property ID, the net-model and
 * local-model flags and the fixed node to it. A delegate type lets native code request stiffener
 * section properties through pointer outputs. Execute does no work here and returns 0. Disposal
 * frees the native command, then runs the base disposal, then disposes the exception command.
 */
using System;
using TORNENO.RuleEngine.RuleEngineCommand;
using Csrs.DataModelModule;
using TORNENO.RuleEngineWrapper.Exception;
using Csrs.DataModel.Entities;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    public partial class ManagedSolution : ManagedRuleCommand
    {
        /// <summary>
        /// The section geometry and corrections go in by value, and the four results come back
        /// through the pointers, which the caller must point at writable doubles.
        /// </summary>
        public unsafe delegate void StiffenerPropertiesDelegate(
        double hw
        , double tw
        , double bf
        , double tf
        , string ProfileName
        , float stfcorr
        , float pltcorr
        , double* yc
        , double* zc
        , double* yoff
        , double* zoff);

        /// <summary>
        /// Starts as null, so it has to be assigned before anything invokes it.
        /// </summary>
        public StiffenerPropertiesDelegate stfcallback = null;

        /// <summary>
        /// Halves both corrections before the calculation, so stfcorr 2.0 is passed as 1.0. It then
        /// writes Yc to yc, Xc to zc, Xc − Yoffset to zoff and Yc − Zoffset to yoff. With Xc = 50
        /// and Yoffset = 10, for example, zoff is 40.
        /// </summary>
        unsafe public void CalculateStiffenerProperties_Solutionmapped(double hw, double tw, double bf, double tf, string ProfileName, float stfcorr, float pltcorr, double* yc, double* zc, double* yoff, double* zoff)
        {
            StiffenerNetProperties jres = StiffenerNetPropertyCalculator.GetStiffenerNetPropertiesForOffset(
                hw, tw, bf, tf, ProfileName, stfcorr * 0.5f, pltcorr * 0.5f);

            *yc = jres.Yc;
            *zc = jres.Xc;
            *zoff = jres.Xc - jres.Yoffset;
            *yoff = jres.Yc - jres.Zoffset;
            GC.KeepAlive(this);
        }

        unsafe private SolutionCommand* SolutionCmd;
        readonly RuleEngineException exceptionCmd;
        private float AEToAPDist;
        private int errCode;
        private string strPrefix;
        private string strAddErrMsg;

        /// <summary>
        /// Returns success without calling the native command.
        /// </summary>
        public override int Execute()
        {
            return 0;
        }

        /// <summary>
        /// This setter and the three after it dereference SolutionCmd directly, so they may only be
        /// called while the native command exists.
        /// </summary>
        public unsafe void setMaxpropID(int MaxpropID)
        {
            SolutionCmd->setMaxPropID(MaxpropID);
            GC.KeepAlive(this);
        }
        public unsafe void setbNetModel(bool bNetModel)
        {
            SolutionCmd->setbNetModel(bNetModel);
            GC.KeepAlive(this);
        }
        public unsafe void setFixNode(int fixnodeid)
        {
            SolutionCmd->settfixnode(fixnodeid);
            GC.KeepAlive(this);
        }
        public unsafe void setbLocalModel(bool bLocalModel)
        {
            SolutionCmd->setbLocalModel(bLocalModel);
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

        /// <summary>Frees the native solution command, once.</summary>
        unsafe private void destroyNative()
        {
            // Module1.delete gets the struct size with the pointer. Setting the pointer to null
            // afterwards turns a repeat call into a no-op.
            if (SolutionCmd != null)
            {
                Module1.delete(SolutionCmd, (ulong)sizeof(SolutionCommand));
                SolutionCmd = null;
            }
        }

        protected override void Dispose(bool _doingDispose_)
        {
            if (_doingDispose_)
            {
                // Each step sits in a finally, so the base disposal and then exceptionCmd.Dispose
                // still run when an earlier step throws.
                try
                {
                    destroyNative();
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
                base.Dispose(false);
            }
        }
    }
}
