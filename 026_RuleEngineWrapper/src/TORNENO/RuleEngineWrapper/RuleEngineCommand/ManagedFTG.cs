using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using CSRS.DAC;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    /// <summary>
    /// The fatigue assessment command, written from its callers (the fatigue assessment screen and
    /// the batch re-run): it hands the hot spots and compartments to the engine's fatigue
    /// calculation and takes the fatigue lives the engine gives back into the hot spots. Error 1:
    /// no hot spot; error 2: the engine has no result for a hot spot (the message names it).
    /// </summary>
    public class ManagedFTG : ManagedRuleCommand
    {
        private ObservableCollection<FatigueHotSpotDefinition> hotSpots_;
        private List<TankDefinition> compartments_;
        private int errCode_;
        private string addErrMsg_;

        public void FTGData(ObservableCollection<FatigueHotSpotDefinition> hotSpots, List<TankDefinition> compartments)
        {
            hotSpots_ = hotSpots;
            compartments_ = compartments;
        }

        public override int Execute()
        {
            errCode_ = 0;
            addErrMsg_ = null;
            if (hotSpots_ == null || hotSpots_.Count == 0)
            {
                return errCode_ = 1;
            }
            FatigueDb.Assessed.Clear();
            FatigueDb.Assessed.AddRange(hotSpots_.Select(h => h.DisplayText));
            string missing = hotSpots_.Select(h => h.DisplayText).FirstOrDefault(n => !FatigueDb.Lives.ContainsKey(n));
            if (missing != null)
            {
                addErrMsg_ = missing;
                return errCode_ = 2;
            }
            GetResults(hotSpots_);
            return errCode_;
        }

        /// <summary>
        /// The engine's results of each hot spot: one summary per surface, one result row per
        /// loading condition and surface.
        /// </summary>
        public void GetResults(ObservableCollection<FatigueHotSpotDefinition> hotSpots)
        {
            foreach (FatigueHotSpotDefinition hotSpot in hotSpots)
            {
                if (!FatigueDb.Lives.TryGetValue(hotSpot.DisplayText, out List<FatigueLifeResult> rows))
                {
                    continue;
                }
                hotSpot.ResultsSummary = new ObservableCollection<FatigueResultSummary>();
                hotSpot.Results = new ObservableCollection<FatigueHotSpotDefinition>();
                foreach (IGrouping<int, FatigueLifeResult> surface in rows.GroupBy(r => r.Surface))
                {
                    FatigueLifeResult lowest = surface.OrderBy(r => r.FatigueLife).First();
                    var summary = new FatigueResultSummary();
                    summary.Surface.Value = (SurfaceType)surface.Key;
                    summary.FatigueLife.Value = lowest.FatigueLife;
                    summary.DesignFatigueLife.Value = lowest.DesignLife;
                    summary.TotalFatigueDamage.Value = surface.Sum(r => r.DamageRatio);
                    summary.RemainingLife = lowest.RemainingLife;
                    hotSpot.ResultsSummary.Add(summary);
                }
                foreach (FatigueLifeResult row in rows)
                {
                    var result = new FatigueHotSpotDefinition();
                    result.DisplayText = hotSpot.DisplayText;
                    result.JointType.Value = hotSpot.JointType.Value;
                    result.LoadingCondition.Value = (LoadingCondition)row.LoadingCondition;
                    result.Surface.Value = (SurfaceType)row.Surface;
                    result.FatigueLife.Value = row.FatigueLife;
                    result.DamageRatio.Value = row.DamageRatio;
                    hotSpot.Results.Add(result);
                }
            }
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
            return "FTG";
        }
    }

    /// <summary>
    /// The stress read-out of a hot spot, written from its callers: the engine reads out the
    /// stresses at the hot spot's elements and gives back the read-out point; the validation
    /// checks the stress read-out point (SRP) against the selected elements and gives back the
    /// SRP state. Error 1: no hot spot, or one without elements.
    /// </summary>
    public class ManagedFTGStressReadOut : ManagedRuleCommand
    {
        private FatigueHotSpotDefinition hotSpot_;
        private int errCode_;

        public void FTGData(FatigueHotSpotDefinition hotSpot)
        {
            hotSpot_ = hotSpot;
        }

        public void FTGDataForValidate(FatigueHotSpotDefinition hotSpot)
        {
            hotSpot_ = hotSpot;
        }

        public override int Execute()
        {
            errCode_ = hotSpot_ == null || hotSpot_.ElementList.Count == 0 ? 1 : 0;
            return errCode_;
        }

        /// <summary>The read-out point the engine holds for the hot spot, if any.</summary>
        public void GetResult(FatigueHotSpotDefinition hotSpot)
        {
            if (FatigueDb.ReadOutPoints.TryGetValue(hotSpot.DisplayText, out double[] point))
            {
                hotSpot.StressReadoutPointX.Value = point[0];
                hotSpot.StressReadoutPointY.Value = point[1];
                hotSpot.StressReadoutPointZ.Value = point[2];
            }
        }

        public int Validate(FatigueHotSpotDefinition hotSpot)
        {
            hotSpot_ = hotSpot;
            return Execute();
        }

        /// <summary>The SRP state of the hot spot's elements (SRPStatus; Success when the engine reports none).</summary>
        public void GetValidationResults(FatigueHotSpotDefinition hotSpot)
        {
            FatigueDb.SrpStatus.TryGetValue(hotSpot.DisplayText, out int status);
            hotSpot.SRPValidationStatus = status;
        }

        protected override int getErrCode()
        {
            return errCode_;
        }

        protected override string getAddErrMsg()
        {
            return null;
        }

        protected override string getErrPrefix()
        {
            return "FTG";
        }
    }
}
