/*
 * Drives a native pressure command. The setters copy ship particulars, counts of tanks, frames and
 * load cases, the forward and aft extremes and the model's X range into the struct behind
 * pressureCmd. Execute or CalLocalPressure then runs it with the load case IDs collected by
 * setloadcase. The two runs make the same call and differ only in the local flag, and both store
 * the returned code in errCode, which the base class reads through getErrCode. So the setters must
 * come before either run, above all setloadcase, since loadCaseIds stays empty until it is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;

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

        /// <summary>
        /// Kept on the managed side only; setShipData stores it but never writes it into
        /// pressureCmd.
        /// </summary>
        protected float AEToAPDist;

        protected int errCode = 0;
        protected string strPrefix;
        protected string strAddErrMsg;

        protected float ModelXMin = 0;
        protected float ModelXMax = 0;

        protected string ModelPath;

        /// <summary>
        /// Starts empty, so a run made before setloadcase passes no load case IDs.
        /// </summary>
        private List<int> loadCaseIds = new List<int>();

        /// <summary>Hands the engine the ship: rule length, breadth, depth, scantling draught and ship type.</summary>
        public unsafe void setShipData(PrincipleParticularsModel pp, ProjectModel proj)
        {
            AEToAPDist = (float)pp.AEToAPDist.Value;
            pressureCmd->ruleLength = (float)pp.RuleLength.Value;
            pressureCmd->breadth = (float)pp.MouldedBreadth.Value;
            pressureCmd->depth = (float)pp.MouldedDepth.Value;
            pressureCmd->draught = (float)pp.ScantlingDraught.Value;
            // shipType is also written by setCompartment and setloadcase, and whichever of the
            // three runs last decides the value the engine sees.
            pressureCmd->shipType = (int)proj.GetShipType();
            GC.KeepAlive(this);
        }

        /// <summary>Hands the engine the tanks whose pressures are calculated.</summary>
        public unsafe void setCompartment(int shipType, List<TankDefinition> tanks)
        {
            pressureCmd->shipType = shipType;
            // Only tanks.Count is written here; an empty list gives a tank count of 0.
            pressureCmd->tankCount = tanks.Count;
            GC.KeepAlive(this);
        }

        /// <summary>Hands the engine the load cases and the ship's forward and aft extremes.</summary>
        public unsafe void setloadcase(int shipType, float fwdExtreme, float aftExtreme, IEnumerable<LoadCase> loadCases)
        {
            // Replaces any earlier IDs; e.g. load cases with IDs 4, 7 and 9 give loadCaseIds [4,
            // 7, 9] and a loadCaseCount of 3.
            loadCaseIds = loadCases.Select(l => l.LoadCaseID.Value).ToList();
            pressureCmd->shipType = shipType;
            pressureCmd->fwdExtreme = fwdExtreme;
            pressureCmd->aftExtreme = aftExtreme;
            pressureCmd->loadCaseCount = loadCaseIds.Count;
            GC.KeepAlive(this);
        }

        public unsafe void setFrames(List<int> frames)
        {
            pressureCmd->frameCount = frames.Count;
            GC.KeepAlive(this);
        }

        public void SetModelPath(string modelPath)
        {
            ModelPath = modelPath;
        }

        /// <summary>Calculates the tank pressures of the load cases; 0 on success, else the error code.</summary>
        public override unsafe int Execute()
        {
            errCode = RuleEngine.RuleEngineCommand.impl.PressureCommand.Run(pressureCmd, loadCaseIds, false);
            GC.KeepAlive(this);
            return errCode;
        }

        /// <summary>Calculates the tank pressures of a local model from its parent model's pressures.</summary>
        public unsafe int CalLocalPressure()
        {
            errCode = RuleEngine.RuleEngineCommand.impl.PressureCommand.Run(pressureCmd, loadCaseIds, true);
            GC.KeepAlive(this);
            return errCode;
        }

        public unsafe void setModelXMinXMax(float XMin, float XMax)
        {
            // Both bounds are cached in the fields before being sent, so the ModelXMax passed
            // below equals XMax; nothing checks that XMin is below XMax.
            ModelXMax = XMax;
            ModelXMin = XMin;
            
            RuleEngine.RuleEngineCommand.impl.PressureCommand.DsetModelXMin(pressureCmd, XMin);
            RuleEngine.RuleEngineCommand.impl.PressureCommand.DsetModelXMax(pressureCmd, ModelXMax);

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
            // Destroys the native command, then disposes the base, then exceptionCmd; the nested
            // finally blocks let each later step run even if an earlier one throws.
            if(A_0)
            {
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
