/*
 * One group's yielding output flags as plain bool fields, all false on a new instance, so none is
 * selected until set.
 */
using System;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ReportYieldOptionsPerGroup
    {
        public bool YieldFactor;
        public bool VonMisesStress;
        public bool NormalStressX;
        public bool NormalStressY;
        public bool ShearStressXY;
        public bool AxialStress;
        public bool WorstVonMisesStress;
        public bool WorstYieldFactor;
        public bool Ratio;
    }
}
