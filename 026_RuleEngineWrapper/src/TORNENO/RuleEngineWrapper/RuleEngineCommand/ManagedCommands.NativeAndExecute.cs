using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using TORNENO.RuleEngine.RuleEngineCommand;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    // Native object release and Execute of the commands, over the rule engine stand-in. A native
    // command is made on first use and freed on Dispose; release clears the pointer, so a second
    // Dispose does nothing.

    public partial class ManagedHGDTarget
    {
        public ManagedHGDTarget()
        {
            strPrefix = "RTG";
            exceptionCmd = new TORNENO.RuleEngineWrapper.Exception.RuleEngineException();
            unsafe { HGDTargetCmd = (HGDTargetCommand*)Module1.@new((ulong)sizeof(HGDTargetCommand)); }
        }

        private unsafe void ReleaseCommand()
        {
            Module1.delete(HGDTargetCmd, (ulong)sizeof(HGDTargetCommand));
            HGDTargetCmd = null;
        }
    }

    public partial class ManagedPressure
    {
        public ManagedPressure()
        {
            strPrefix = "RPR";
            exceptionCmd = new TORNENO.RuleEngineWrapper.Exception.RuleEngineException();
            unsafe { pressureCmd = (RuleEngine.RuleEngineCommand.PressureCommand*)Module1.@new((ulong)sizeof(RuleEngine.RuleEngineCommand.PressureCommand)); }
        }

        /// <summary>The frames of the frame table, by number.</summary>
        public void setFrames(IEnumerable<FrameLocation> frames) => setFrames(frames.Select(f => f.FrameNumber.Value).ToList());

        private unsafe void DestroyPressureCommand()
        {
            Module1.delete(pressureCmd, (ulong)sizeof(RuleEngine.RuleEngineCommand.PressureCommand));
            pressureCmd = null;
        }
    }

    public partial class ManagedLocalModelHCL
    {
        public ManagedLocalModelHCL()
        {
            errPrefix_ = "LMA_HCL";
            tankIds_ = new List<int>();
            isNoHCLTanks_ = true;
        }

        private unsafe void destroyNativeContents()
        {
            if (pHcl_ != null)
            {
                Marshal.FreeHGlobal((IntPtr)pHcl_);
                pHcl_ = null;
            }
        }
    }

    public partial class ManagedRelDisp
    {
        private string outputFile_;

        public ManagedRelDisp()
        {
            errPrefix_ = "RRD";
        }

        public void SetOutputFilename(string fileName)
        {
            outputFile_ = fileName;
        }

        /// <summary>
        /// Writes the relative displacements the engine holds to the output CSV. Error 1: no
        /// output file name; error 2: the file cannot be written (the message names the file).
        /// </summary>
        public override unsafe int Execute()
        {
            errCode_ = 0;
            addErrMsg_ = null;
            if (string.IsNullOrEmpty(outputFile_))
                return errCode_ = 1;
            if (pRelDisp_ == null)
                pRelDisp_ = (RuleEngine.RDisp.RelDisp*)Marshal.AllocHGlobal(sizeof(RuleEngine.RDisp.RelDisp));
            *pRelDisp_ = new RuleEngine.RDisp.RelDisp();
            try
            {
                RuleEngine.RDisp.RelDispWriter.Write(pRelDisp_, outputFile_);
            }
            catch (System.IO.IOException e)
            {
                addErrMsg_ = outputFile_ + ": " + e.Message;
                errCode_ = 2;
            }
            catch (UnauthorizedAccessException e)
            {
                addErrMsg_ = outputFile_ + ": " + e.Message;
                errCode_ = 2;
            }
            GC.KeepAlive(this);
            return errCode_;
        }

        private unsafe void destroyNative()
        {
            if (pRelDisp_ != null)
            {
                Marshal.FreeHGlobal((IntPtr)pRelDisp_);
                pRelDisp_ = null;
            }
        }
    }

    public partial class ManagedMqcCmd
    {
        /// <summary>
        /// Checks the inputs: 1 when the model (.nas) file is not given or not found, 2 when the
        /// report location is not given; 0 when both are usable.
        /// </summary>
        public int check()
        {
            if (string.IsNullOrEmpty(nasFileName_) || !System.IO.File.Exists(nasFileName_))
                return 1;
            if (string.IsNullOrEmpty(rptPath_))
                return 2;
            return 0;
        }

        /// <summary>
        /// Runs the mesh quality check of the model file (coincident nodes within coinNodeDist)
        /// and writes its report into the report location, which is made when missing; rptFile()
        /// then names the report.
        /// </summary>
        public override int Execute()
        {
            errCode_ = check();
            addErrMsg_ = null;
            if (errCode_ != 0)
            {
                addErrMsg_ = Module1.BuildRmqErrorMessage(errCode_);
                return errCode_;
            }
            System.IO.Directory.CreateDirectory(rptPath_);
            rptFileName_ = System.IO.Path.Combine(rptPath_, System.IO.Path.GetFileNameWithoutExtension(nasFileName_) + "_MeshQuality.txt");
            RuleEngine.MeshQuality.MeshQualityCheck.Run(nasFileName_, coinNodeDist_, rptFileName_);
            return 0;
        }
    }

    public partial class MgLoadIntegration
    {
        public MgLoadIntegration()
        {
            errPrefix_ = "RLI";
            stlist = new List<int>();
        }

        /// <summary>Makes the native integration object on first use and hands it the logging stations.</summary>
        private unsafe int ExecImpl()
        {
            if (pIntg_ == null)
            {
                pIntg_ = (RuleEngine.Balance.IntgObj*)Marshal.AllocHGlobal(sizeof(RuleEngine.Balance.IntgObj));
                *pIntg_ = new RuleEngine.Balance.IntgObj();
            }
            pIntg_->stations = stlist.Count;
            GC.KeepAlive(this);
            return 0;
        }
    }

    public partial class ManagedYieldEval
    {
        public ManagedYieldEval()
        {
            strPrefix = "RYE";
            exceptionCmd = new TORNENO.RuleEngineWrapper.Exception.RuleEngineException();
            unsafe { YieldEvalCmd = (YieldEvalCommand*)Module1.@new((ulong)sizeof(YieldEvalCommand)); }
        }

        private unsafe void ReleaseCommand()
        {
            Module1.delete(YieldEvalCmd, (ulong)sizeof(YieldEvalCommand));
            YieldEvalCmd = null;
        }
    }

    public partial class ManagedVolCmd
    {
        /// <summary>The compartments whose volumes the engine works out, and the ship type.</summary>
        public void setCompartments(ObservableCollectionExtention<TankDefinition> compartments, ShipType shipType)
        {
            compList_ = compartments;
            isBc_ = shipType == ShipType.BulkCarrier;
        }

        /// <summary>The same, for compartments the batch re-run lists in a plain collection.</summary>
        public void setCompartments(System.Collections.Generic.IEnumerable<TankDefinition> compartments, ShipType shipType)
        {
            setCompartments(new ObservableCollectionExtention<TankDefinition>(compartments), shipType);
        }

        /// <summary>Hands the compartments and run settings to the engine's tank volume command, made on first use.</summary>
        public override unsafe int Execute()
        {
            errCode_ = 0;
            if (pObj_ == null)
                pObj_ = (TankVolObj*)Module1.@new(16uL);
            pObj_->compartments = compList_ == null ? 0 : compList_.Count;
            pObj_->isBc = (byte)(isBc_ ? 1 : 0);
            pObj_->tgEnabled = (byte)(tgEnabled_ ? 1 : 0);
            pObj_->runMode = runMode_;
            GC.KeepAlive(this);
            return errCode_;
        }
    }

    public partial class ManagedPanelAutomation
    {
        public ManagedPanelAutomation()
        {
            strPrefix = "RPA";
            exceptionCmd = new TORNENO.RuleEngineWrapper.Exception.RuleEngineException();
            unsafe { PnlAutoCmd = (PanelAutomationCommand*)Module1.@new((ulong)sizeof(PanelAutomationCommand)); }
        }

        /// <summary>Generates the panels of the active FE model: the engine's command takes the model type and the tolerance.</summary>
        public unsafe int GeneratePanels(double tolerance)
        {
            errCode = 0;
            SetAppSetttings();
            SetModelType();
            PnlAutoCmd->setTolerance(tolerance);
            errCode = PnlAutoCmd->generatePanels();
            GC.KeepAlive(this);
            return errCode;
        }
    }

    public partial class ManagedPanelBuckling
    {
        public ManagedPanelBuckling()
        {
            strPrefix = "RPB";
            exceptionCmd = new TORNENO.RuleEngineWrapper.Exception.RuleEngineException();
            unsafe { BuckCmd = (BucklingCommand*)Module1.@new((ulong)sizeof(BucklingCommand)); }
        }

        /// <summary>Hands the engine's buckling command the data it needs (tanks, ship, frames, model type).</summary>
        public override int Execute()
        {
            errCode = setData();
            return errCode;
        }

        private unsafe void DestroyBucklingCommand()
        {
            Module1.delete(BuckCmd, (ulong)sizeof(BucklingCommand));
            BuckCmd = null;
        }

        /// <summary>The tanks the tank detection found.</summary>
        private unsafe void GetTankBoundary()
        {
            BuckCmd->tankCount = ModelManager.GetTankDetectionModel()?.TankDefinitions?.Count ?? 0;
            GC.KeepAlive(this);
        }

        /// <summary>The ship's principal particulars: rule length, moulded breadth and depth, scantling draught.</summary>
        private unsafe void setShipData()
        {
            PrincipleParticularsModel pp = ModelManager.GetPrincipleParticularsModel();
            BuckCmd->ruleLength = (float)pp.RuleLength.Value;
            BuckCmd->breadth = (float)pp.MouldedBreadth.Value;
            BuckCmd->depth = (float)pp.MouldedDepth.Value;
            BuckCmd->draught = (float)pp.ScantlingDraught.Value;
            GC.KeepAlive(this);
        }

        /// <summary>The frame locations of the frame table.</summary>
        private unsafe void setFrames()
        {
            BuckCmd->frameCount = ModelManager.GetFrameTableModel().FrameLocation.Count;
            GC.KeepAlive(this);
        }
    }

    public partial class ManagedShearFlow
    {
        public ManagedShearFlow()
        {
            strPrefix = "RSF";
            unsafe { m_ShearFlowCmd = (ShearFlowCommand*)Module1.@new((ulong)sizeof(ShearFlowCommand)); }
        }

        private unsafe void destroyNative()
        {
            Module1.delete(m_ShearFlowCmd, (ulong)sizeof(ShearFlowCommand));
            m_ShearFlowCmd = null;
        }
    }

    public partial class ManagedSolution
    {
        public ManagedSolution()
        {
            strPrefix = "RSO";
            exceptionCmd = new TORNENO.RuleEngineWrapper.Exception.RuleEngineException();
            unsafe { SolutionCmd = (SolutionCommand*)Module1.@new((ulong)sizeof(SolutionCommand)); }
        }
    }
}
