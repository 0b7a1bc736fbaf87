using System.Collections.Generic;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The hull girder target record of one load case as the rule engine and its target database
    /// exchange it. Written from its callers (the hull girder target and load screens, DataAccess).
    /// </summary>
    public class RuleEngineHGT
    {
        public RuleEngineHGT()
        {
        }

        /// <summary>The record of a target as the user keeps it.</summary>
        public RuleEngineHGT(HullGirderTarget target)
        {
            id = LC_ID = target.ID;
            LC_Desc = target.LoadingCase;
            IsMidshipModel = target.IsMidshipModel;
            targetVBMDefault = target.ActualMBMidVBM;
            targetHBMDefault = target.ActualMBMidHBM;
            VBMAft = target.BMs_V_Aft?.Select(b => new KeyValuePair<int, double>(b.FrameNumber, b.Value)).ToList();
            VBMFwd = target.BMs_V_Fwd?.Select(b => new KeyValuePair<int, double>(b.FrameNumber, b.Value)).ToList();
            bmAdjustmentCondition = target.AdjustmentVBM;
            hBMAdjustmentCondition = target.AdjustmentHBM;
            vsfTargetAft = target.VSFTargetAft;
            vsfTargetFwd = target.VSFTargetFwd;
            tmTarget = target.TMTarget;
            tlTarget = target.TL;
            vsfAdjustment = target.VSFAdjustment;
            vsfAdjustMethod = target.VSFAdjustMethod;
            vsfAdjustmentPosition = target.VSFAdjustmentPosition;
            tmAdjust = target.TMAdjust;
        }

        /// <summary>The load case (its LS id) and the target's id.</summary>
        public int LC_ID { get; set; }
        /// <summary>The study (the activated model) the target's definition is read for.</summary>
        public int StudyCaseId { get; set; }
        public int id { get; set; }
        public string LC_Desc { get; set; }
        public bool IsMidshipModel { get; set; }

        /// <summary>Midship vertical and horizontal target moments.</summary>
        public double targetVBMDefault { get; set; }
        public double targetHBMDefault { get; set; }

        /// <summary>Frame-wise vertical target moments (frame, value) aft and forward of the mid hold.</summary>
        public List<KeyValuePair<int, double>> VBMAft { get; set; }
        public List<KeyValuePair<int, double>> VBMFwd { get; set; }

        public string bmAdjustmentCondition { get; set; }
        public string hBMAdjustmentCondition { get; set; }
        public double vsfTargetAft { get; set; }
        public double vsfTargetFwd { get; set; }
        public double tmTarget { get; set; }
        public double tlTarget { get; set; }
        public string vsfAdjustment { get; set; }
        public string vsfAdjustMethod { get; set; }
        public string vsfAdjustmentPosition { get; set; }
        public string tmAdjust { get; set; }
    
        // The forms the hull girder loads screen writes (written from its calls).
        public int LoadCaseId { get => LC_ID; set => LC_ID = value; }
        public int Idx { get => id; set => id = value; }
        /// <summary>The target's name ("Method 1" ...), the mid hold end it is set at ("FWD", "AFT") and the position of its double bottom moment.</summary>
        public string TargetName { get; set; }
        public string Location { get; set; }
        public double DBMPosition { get; set; }

        /// <summary>The midship shear and moment targets of balancing (total, largest hogging and sagging), and the positions of shear and of the largest vertical shear, each frame's (key: its index) or one for all when port and starboard are the same.</summary>
        public double? BMShear { get; set; }
        public double? BMShearMaxPositive { get; set; }
        public double? BMShearMaxNegative { get; set; }
        public bool IsPandSTheSame { get; set; }
        public double? BMShearPositionMid { get; set; }
        public double? HSMaxVerticalPositionMid { get; set; }
        public List<KeyValuePair<int, double>> BMShearPosition { get; set; } = new List<KeyValuePair<int, double>>();
        public List<KeyValuePair<int, double>> HSMaxVerticalPosition { get; set; } = new List<KeyValuePair<int, double>>();

        /// <summary>The ballast of balancing: the method, the unballasted weight and its centre above the neutral axis, a custom point, the load factor, the option flags (A, C, D, H), and the ballast levels and volumes by tank.</summary>
        public string BallastCalculation { get; set; }
        public double UnballastWeight { get; set; }
        public double UnballastCgNA { get; set; }
        public double CustomPointNA { get; set; }
        public float HgtLdcfA { get; set; }
        public string A { get; set; }
        public string C { get; set; }
        public string D { get; set; }
        public string H { get; set; }
        public bool ZeroGirderBallast { get; set; }
        public List<KeyValuePair<int, double>> BalladstLevelList { get; set; }
        public List<KeyValuePair<int, double>> BalladstVolumeList { get; set; }

        /// <summary>The frame-wise targets of the batch (the record's id, its frame, the midship and frame-wise still water and wave moments, shear forces, horizontal moments, deflection, sequential shear and their combinations).</summary>
        public int HGTID { get => id; set => id = value; }
        public int frame { get; set; }
        public double MidshipBendingMomentSW { get; set; }
        public double MidshipBendingMomentWV { get; set; }
        public List<KeyValuePair<int, double>> StillWaterBendingMoment { get; set; }
        public List<KeyValuePair<int, double>> SwbdBendingMomentWV { get; set; }
        public double StillWaterShearForce { get; set; }
        public double SwbdShearForceWV { get; set; }
        public double HbmAIT { get; set; }
        public double HbmAIW { get; set; }
        public double Deflection { get; set; }
        public double SequentialShear { get; set; }
        public double SW_TSWC { get; set; }
        public double WV_TSWC { get; set; }
        public double SW_BSWC { get; set; }
        public double WV_BSWC { get; set; }
}
}
