using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using TORNENO.RuleEngine.RuleEngineCommand;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    /// <summary>
    /// The frame property command (its caller: the batch re-run's frame properties): given the frame table, the
    /// permissible moments, the ship's depth and ends and the frames, Execute has the engine cut the FE model at each
    /// frame and writes the section's properties into the frame; the first pass also keeps them as the frame's
    /// initial values. Error 1: the 2D frames are not open. Errors are reported under the RFP prefix.
    /// </summary>
    public class ManagedFrameProperty : ManagedRuleCommand
    {
        private unsafe FramePropCommand* framePropCmd;
        private List<FrameLocation> frameLocations_ = new List<FrameLocation>();
        private ObservableCollection<FramePropertyDataModel> frames_ = new ObservableCollection<FramePropertyDataModel>();
        private string sharedMemoryName_;
        private int errCode_;

        public ManagedFrameProperty()
        {
            unsafe { framePropCmd = (FramePropCommand*)Module1.@new((ulong)sizeof(FramePropCommand)); }
        }

        public unsafe void GetFrameLocation(List<FrameLocation> frameLocations)
        {
            frameLocations_ = frameLocations;
            framePropCmd->frameCount = frameLocations.Count;
            GC.KeepAlive(this);
        }

        public unsafe void GetPermissibleBM(List<PermissibleBM> permissibleBM)
        {
            framePropCmd->permissibleCount = permissibleBM.Count;
            GC.KeepAlive(this);
        }

        /// <summary>The ship's depth and its fore and aft ends (m from AP).</summary>
        public unsafe void ShipDepthTSC(float depth, float fwdEnd, float aftEnd)
        {
            framePropCmd->depth = depth;
            framePropCmd->fwdEnd = fwdEnd;
            framePropCmd->aftEnd = aftEnd;
            GC.KeepAlive(this);
        }

        /// <summary>The frames to calculate; the first pass (isInitial) keeps the results as their initial values.</summary>
        public unsafe void FramePropertyData(ObservableCollection<FramePropertyDataModel> frames, bool isInitial)
        {
            frames_ = frames;
            framePropCmd->initialPass = (byte)(isInitial ? 1 : 0);
            GC.KeepAlive(this);
        }

        /// <summary>The shared memory Patran wrote the frame sections to.</summary>
        public void SharedMemoryName(string name)
        {
            sharedMemoryName_ = name;
        }

        public unsafe void Open2DFrames()
        {
            framePropCmd->framesOpen++;
            GC.KeepAlive(this);
        }

        public override unsafe int Execute()
        {
            if (framePropCmd->framesOpen == 0)
                return errCode_ = 1;
            foreach (FramePropertyDataModel frame in frames_)
            {
                FrameLocation location = frameLocations_.FirstOrDefault(f => f.FrameNumber.Value == frame.FrameNumber);
                double x = frame.FrameDistance != 0 || location == null ? frame.FrameDistance : location.DistanceFromAP.Value;
                double[] p = FramePropInterface.FramePropCommand_Section(framePropCmd, x);
                if (p == null)
                    continue;
                DataAttribute<double>[] current = { frame.SectionModulusAtDeck, frame.SectionModulusAtBottom, frame.MomentInertiaYNeutral, frame.MomentInertiaZNeutral, frame.NeutralAxisY, frame.NeutralAxisZ, frame.TotalStiffenerSectionArea, frame.TotalPlateSectionArea, frame.TotalSectionArea };
                DataAttribute<double>[] initial = { frame.InitialSectionModulusAtDeck, frame.InitialSectionModulusAtBottom, frame.InitialMomentInertiaYNeutral, frame.InitialMomentInertiaZNeutral, frame.InitialNeutralAxisY, frame.InitialNeutralAxisZ, frame.InitialTotalStiffenerSectionArea, frame.InitialTotalPlateSectionArea, frame.InitialTotalSectionArea };
                for (int i = 0; i < p.Length; i++)
                {
                    current[i].Value = p[i];
                    if (framePropCmd->initialPass != 0)
                        initial[i].Value = p[i];
                }
                frame.Is2DDSectionCalculated = frame.Is2DDSectionCalculationsDone = true;
            }
            GC.KeepAlive(this);
            return errCode_ = 0;
        }

        protected override int getErrCode()
        {
            return errCode_;
        }

        protected override string getAddErrMsg()
        {
            return sharedMemoryName_ ?? string.Empty;
        }

        protected override string getErrPrefix()
        {
            return "RFP";
        }

        protected override void Dispose(bool disposing)
        {
            unsafe
            {
                if (framePropCmd != null)
                {
                    Module1.delete(framePropCmd, (ulong)sizeof(FramePropCommand));
                    framePropCmd = null;
                }
            }
            base.Dispose(disposing);
        }
    }
}
