using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Csrs.DataModel.Entities;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    /// <summary>
    /// The global boundary constraints command: writes the model's constraint file
    /// (&lt;data path&gt;\&lt;model&gt;_FIX.nas), one SPC1 card per constrained end node with the degrees of
    /// freedom it fixes, and checks an existing file against the constraints. Errors (prefix RGC):
    /// 1 the data folder does not exist, 2 a constraint has no node or frame, 3 the file cannot be
    /// written.
    /// </summary>
    public class ManagedGlobalConstrain : ManagedRuleCommand
    {
        private const int SpcSetId = 1;
        private string modelName_ = string.Empty;
        private string dataPath_ = string.Empty;
        private List<BoundaryConstraints> constraints_ = new List<BoundaryConstraints>();
        private int errCode_;
        private string addErrMsg_;

        /// <summary>The model the file is named after, and the shared memory Patran wrote the end sections into.</summary>
        public void SharedMemoryName(string modelName, string sharedMemoryName)
        {
            modelName_ = modelName ?? string.Empty;
        }

        public void FrameNumbers(int fwdFrame, int aftFrame, double aftNeutralAxis, double fwdNeutralAxis)
        {
        }

        /// <summary>The batch re-run's form: the ends' frames with whether their neutral axes lie forward of the centreline.</summary>
        public void FrameNumbers(int fwdFrame, int aftFrame, bool aftForwardOfCentreline, bool fwdForwardOfCentreline)
        {
        }

        /// <summary>The batch re-run's form: the largest node, fin and panel ids; the file goes to the activated model's folder.</summary>
        public int MaxIDs(int maxNodeId, int maxFinId, int maxPanelId) =>
            MaxIDs(Csrs.DataModelModule.ModelManager.GetActivatedFEModel()?.GetDataModelFolder(), maxNodeId, Math.Max(maxFinId, maxPanelId));

        /// <summary>The folder the file is written to, and the model's largest node and element ids.</summary>
        public int MaxIDs(string dataPath, int maxNodeId, int maxElementId)
        {
            dataPath_ = dataPath ?? string.Empty;
            errCode_ = Directory.Exists(dataPath_) ? 0 : 1;
            addErrMsg_ = errCode_ == 0 ? null : dataPath_;
            return errCode_;
        }

        public int GlobalConstrainData(ObservableCollection<BoundaryConstraints> constraints)
        {
            constraints_ = constraints.Where(c => c != null).ToList();
            errCode_ = constraints_.Count == 0 || constraints_.Any(c => !c.NodeId.Value.HasValue || !c.FrameNumber.Nvalue.HasValue) ? 2 : 0;
            addErrMsg_ = null;
            return errCode_;
        }

        public override int Execute()
        {
            string file = Path.Combine(dataPath_, modelName_ + "_FIX.nas");
            try
            {
                File.WriteAllLines(file, new[] { "$ Boundary constraints of " + modelName_ }.Concat(constraints_.Select(Card)));
                errCode_ = 0;
                addErrMsg_ = null;
            }
            catch (IOException e)
            {
                errCode_ = 3;
                addErrMsg_ = file + ": " + e.Message;
            }
            catch (UnauthorizedAccessException e)
            {
                errCode_ = 3;
                addErrMsg_ = file + ": " + e.Message;
            }
            return errCode_;
        }

        /// <summary>0 when the file holds the card of every constraint, 1 when there is no file, 2 when a card is missing.</summary>
        public int IsConstraintsFileValid(ObservableCollection<BoundaryConstraints> constraints, string fixFile)
        {
            if (!File.Exists(fixFile))
                return 1;
            var cards = new HashSet<string>(File.ReadAllLines(fixFile));
            return constraints.Where(c => c != null).All(c => cards.Contains(Card(c))) ? 0 : 2;
        }

        /// <summary>SPC1 in fixed 8-character fields: set, degrees of freedom (1-6, those flagged in LstDOF) and node.</summary>
        private static string Card(BoundaryConstraints constraint)
        {
            List<int> dof = constraint.LstDOF ?? new List<int>();
            string components = string.Concat(Enumerable.Range(0, dof.Count).Where(i => dof[i] != 0).Select(i => (i + 1).ToString()));
            return string.Format("{0,-8}{1,-8}{2,-8}{3,-8}", "SPC1", SpcSetId, components, constraint.NodeId.Value);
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
            return "RGC";
        }
    }
}
