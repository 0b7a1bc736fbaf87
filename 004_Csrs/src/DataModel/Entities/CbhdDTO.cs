/*
 * Holds one row of results for a PanelID and LCID pair as a plain settable container with no logic
 * or checks. It has seven values (CX, CY, CTau, SigmaX, SigmaY, Tau, Efficiency) under each of the
 * _MNS and _MSS suffixes, then an overall efficiency, a mode, a panel efficiency and remarks.
 */
namespace Csrs.DataModel.Entities
{
    public class CbhdDTO
    {
        public CbhdDTO()
        {
        }
        public int PanelID { get; set; }
        public int LCID { get; set; }
        public double CX_MNS { get; set; }
        public double CY_MNS { get; set; }
        public double CTau_MNS { get; set; }
        public double SigmaX_MNS { get; set; }
        public double SigmaY_MNS { get; set; }
        public double Tau_MNS { get; set; }
        public double Efficiency_MNS { get; set; }
        public double CX_MSS { get; set; }
        public double CY_MSS { get; set; }
        public double CTau_MSS { get; set; }
        public double SigmaX_MSS { get; set; }
        public double SigmaY_MSS { get; set; }
        public double Tau_MSS { get; set; }
        public double Efficiency_MSS { get; set; }
        public double EfficiencyOverAll { get; set; }
        public string Mode { get; set; }
        public double PanelEfficiency { get; set; }
        public string Remarks { get; set; }
    }
}
