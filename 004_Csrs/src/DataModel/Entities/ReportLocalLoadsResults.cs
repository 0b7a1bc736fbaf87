/*
 * A plain record of public fields for one compartment's local loads under one load case and
 * analysis type; numbers start at zero, loadingcondition at null, and nothing raises change
 * notifications.
 */
namespace Csrs.DataModel.Entities
{
    public class ReportLocalLoadsResults
    {
        #region Public Members
        public int CompartmentId;
        public int LoadCaseId;
        public int AnalysisType;
        public string loadingcondition;
        public double Xg;
        public double Yg;
        public double Zg;
        public double CargoVolume;
        public double Effectivedensity;
        public double hccl;
        public double AngleofRepose;
        public double Ax;
        public double Ay;
        public double Az;
        public double X0;
        public double Y0;
        public double Z0;
        public double zTop;
        #endregion Public Members        
    }
}
