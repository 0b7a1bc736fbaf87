using System.Collections.Generic;
using System.IO;
using System.Linq;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using TORNENO.RuleEngineWrapper.DAC;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    /// <summary>
    /// The inputs of the hull girder design targets (written from their caller, the hull girder
    /// targets screen) and the run over the engine's target command: the load cases, the frames
    /// and transverse bulkheads, the permissible moments and shear forces; the targets computed are
    /// read back from the target database.
    /// </summary>
    public partial class ManagedHGDTarget
    {
        private List<int> m_loadCases = new List<int>();
        private List<int> m_frames = new List<int>();
        private List<int> m_bulkheads = new List<int>();
        private List<(int From, int To, double Hog)> m_moments = new List<(int, int, double)>();
        private List<(int Frame, double Positive, double Negative)> m_shear = new List<(int, double, double)>();
        private string m_modelPath;

        /// <summary>The ship (its AE to AP distance) and the kind of model.</summary>
        public void setShipData(PrincipleParticularsModel pp, ProjectModel project, int modelType)
        {
            AEToAPDist = (float)pp.AEToAPDist.Value;
        }

        public void setloadcase(IEnumerable<LoadCase> loadCases, int selectedLoadCase)
        {
            m_loadCases = loadCases.Select(l => l.LoadCaseID.Value).ToList();
        }

        /// <summary>The tanks counted in the bending moment (their loads are the engine's).</summary>
        public void setCompartment(List<TankDefinition> tanks)
        {
        }

        public void setFrames(List<int> frames)
        {
            m_frames = new List<int>(frames);
        }

        public void setBhdFrames(List<int> bulkheadFrames)
        {
            m_bulkheads = new List<int>(bulkheadFrames);
        }

        public void setBhdFramesDHOT(List<int> bulkheadFrames)
        {
            setBhdFrames(bulkheadFrames);
        }

        public void SetPermissibleData(ObservableCollectionExtention<PermissibleBM> moments, ObservableCollectionExtention<PermissibleSF> shear)
        {
            m_moments = (moments ?? new ObservableCollectionExtention<PermissibleBM>()).Where(m => m.FrameNo.HasValue && m.MswHog.HasValue)
                .Select(m => (m.FrameNo.Value, m.ToFrameNo.HasValue ? m.ToFrameNo.Value : m.FrameNo.Value, m.MswHog.Value)).ToList();
            m_shear = (shear ?? new ObservableCollectionExtention<PermissibleSF>()).Where(s => s.FrameNo.HasValue)
                .Select(s => (s.FrameNo.Value, s.QswPos.HasValue ? s.QswPos.Value : 0, s.QswNeg.HasValue ? s.QswNeg.Value : 0)).ToList();
        }

        /// <summary>The permissible moments with the project's permissible shear forces (the batch passes the model's kind).</summary>
        public void SetPermissibleData(ObservableCollectionExtention<PermissibleBM> moments, Csrs.Common.CommonEntities.ModelType modelType) =>
            SetPermissibleData(moments, Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.ShearForceModel?.PSWSF);

        /// <summary>The model's extent along the ship (the engine takes the frames inside it).</summary>
        public void setModelXMinXMax(double xMin, double xMax)
        {
        }

        /// <summary>The frames' section properties (the targets need none of them).</summary>
        public void setFrmProp(IEnumerable<FramePropertyDataModel> frameProperties)
        {
        }

        public void SetModelPath(string modelPath)
        {
            m_modelPath = modelPath;
        }

        public override int Execute()
        {
            errCode = RuleEngine.Target.TargetCommand.Run(m_loadCases, m_bulkheads, m_frames, m_moments, m_shear);
            return errCode;
        }

        /// <summary>Adds a record for each load case the target database holds targets for.</summary>
        public void PopulateTGTData(List<RuleEngineHGT> targets)
        {
            var db = new DataAccess();
            db.openTgtDB();
            foreach (int loadCase in m_loadCases)
            {
                var target = new RuleEngineHGT { LC_ID = loadCase, id = loadCase, LC_Desc = "LC" + loadCase };
                if (db.getTgtDef(target) == 0)
                    targets.Add(target);
            }
            db.closeTgtDB();
        }

        /// <summary>Writes the targets, a line each, to HGT_Targets.txt in the folder.</summary>
        public void PrintTgtData(string folder, List<RuleEngineHGT> targets)
        {
            File.WriteAllLines(Path.Combine(folder ?? string.Empty, "HGT_Targets.txt"), targets.Where(t => t != null).Select(t =>
                string.Join(",", t.LC_ID, t.targetVBMDefault, t.targetHBMDefault, t.vsfTargetAft, t.vsfTargetFwd, t.tmTarget, t.tlTarget, t.bmAdjustmentCondition, t.vsfAdjustment, t.vsfAdjustMethod)));
        }
    }
}
