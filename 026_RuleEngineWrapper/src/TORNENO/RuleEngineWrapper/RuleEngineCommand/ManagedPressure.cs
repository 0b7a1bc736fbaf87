using System;
 
using TORNENO.RuleEngine.RuleEngineCommand;
using TORNENO.RuleEngineWrapper.Exception;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    public partial class ManagedPressure : ManagedRuleCommand
    {
        protected unsafe RuleEngine.RuleEngineCommand.PressureCommand* pressureCmd;
        protected readonly RuleEngineException exceptionCmd = null;

        protected float AEToAPDist;

        protected int errCode = 0;
        protected string strPrefix;
        protected string strAddErrMsg;

        protected float ModelXMin = 0;
        protected float ModelXMax = 0;

        protected string ModelPath;

        /// <summary>
        /// Both values are cached and forwarded as given; nothing here makes XMin be no greater
        /// than XMax.
        /// </summary>
        public unsafe void setModelXMinXMax(float XMin, float XMax)
        {
            ModelXMax = XMax;
            ModelXMin = XMin;
            
            RuleEngine.RuleEngineCommand.impl.PressureCommand.DsetModelXMin(pressureCmd, XMin);
            // ModelXMax was just set from XMax, so both calls pass the arguments.
            RuleEngine.RuleEngineCommand.impl.PressureCommand.DsetModelXMax(pressureCmd, ModelXMax);

            // Keeps the wrapper alive until both native calls return, so pressureCmd cannot be
            // freed mid-call.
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

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
        {
            if(A_0)
            {
                // The base is disposed even if DestroyPressureCommand throws, and exceptionCmd
                // even if the base throws.
                try
                {
                    DestroyPressureCommand();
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
                base.Dispose(false);
        }
    }
}
