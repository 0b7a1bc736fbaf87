/*
 * Holds one row of results for a PanelID and LCID pair as a plain settable container with no
 * logic. The values fall into four suffix groups. The _PVS group has only CX, SigmaX and an
 * efficiency, while _MVSLASS, _MSSLASS and _DLSVASS each repeat the full seven values: CX, CY,
 * CTau, SigmaX, SigmaY, Tau and Efficiency. A mode string, a panel efficiency and remarks close
 * the row.
 */
namespace Csrs.DataModel.Entities
{
    public class VshlDTO
    {
        public VshlDTO()
        {
        }
        public int PanelID { get; set; }
        public int LCID { get; set; }
        public double CX_PVS { get; set; }
        public double SigmaX_PVS { get; set; }
        public double Efficiency_PVS { get; set; }
        public double CX_MVSLASS { get; set; }
        public double CY_MVSLASS { get; set; }
        public double CTau_MVSLASS { get; set; }
        public double SigmaX_MVSLASS { get; set; }
        public double SigmaY_MVSLASS { get; set; }
        public double Tau_MVSLASS { get; set; }
        public double Efficiency_MVSLASS { get; set; }
        public double CX_MSSLASS { get; set; }
        public double CY_MSSLASS { get; set; }
        public double CTau_MSSLASS { get; set; }
        public double SigmaX_MSSLASS { get; set; }
        public double SigmaY_MSSLASS { get; set; }
        public double Tau_MSSLASS { get; set; }
        public double Efficiency_MSSLASS { get; set; }
        public double CX_DLSVASS { get; set; }
        public double CY_DLSVASS { get; set; }
        public double CTau_DLSVASS { get; set; }
        public double SigmaX_DLSVASS { get; set; }
        public double SigmaY_DLSVASS { get; set; }
        public double Tau_DLSVASS { get; set; }
        public double Efficiency_DLSVASS { get; set; }
        public string Mode { get; set; }
        public double PanelEfficiency { get; set; }
        public string Remarks { get; set; }
    }
}
