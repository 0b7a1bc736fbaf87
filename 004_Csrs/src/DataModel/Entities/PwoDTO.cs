/*
 * Holds one row of results for a PanelID and LCID pair. The same seven values (CX, CY, CTau,
 * SigmaX, SigmaY, Tau, Efficiency) repeat under the _P1 and _P2 suffixes, followed by a panel
 * efficiency and remarks. It is a plain settable container with no logic.
 */
namespace Csrs.DataModel.Entities
{
    public class PwoDTO
    {
        public PwoDTO()
        {
        }
        public int PanelID { get; set; }
        public int LCID { get; set; }
        public double CX_P1 { get; set; }
        public double CY_P1 { get; set; }
        public double CTau_P1 { get; set; }
        public double SigmaX_P1 { get; set; }
        public double SigmaY_P1 { get; set; }
        public double Tau_P1 { get; set; }
        public double Efficiency_P1 { get; set; }
        public double CX_P2 { get; set; }
        public double CY_P2 { get; set; }
        public double CTau_P2 { get; set; }
        public double SigmaX_P2 { get; set; }
        public double SigmaY_P2 { get; set; }
        public double Tau_P2 { get; set; }
        public double Efficiency_P2 { get; set; }
        public double PanelEfficiency { get; set; }
        public string Remarks { get; set; }
    }
}
