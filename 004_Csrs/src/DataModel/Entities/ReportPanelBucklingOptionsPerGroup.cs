/*
 * One group's output flags for the panel buckling report, as plain bool fields that start false,
 * so a new instance selects no output.
 */
using System;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ReportPanelBucklingOptionsPerGroup
    {
        public bool MaxUtilizationFactor;
        public bool OverallUtilizationFactor;
        public bool PlateUtilizationFactor;
        public bool StiffenerUtilizationFactor1;
        public bool StiffenerUtilizationFactor2;
        public bool SigmaX;
        public bool SigmaY;
        public bool Tau;
    }
}
