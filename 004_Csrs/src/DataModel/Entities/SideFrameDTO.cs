/*
 * Holds one result row for a PanelID and LCID pair: SigmaA, SigmaB, SigmaW, P, three efficiencies,
 * a mode and remarks, all as plain settable properties with no checks.
 */
namespace Csrs.DataModel.Entities
{
    public class SideFrameDTO
    {
        public SideFrameDTO()
        {
        }
        public int PanelID { get; set; }
        public int LCID { get; set; }
        public double SigmaA { get; set; }
        public double SigmaB { get; set; }
        public double SigmaW { get; set; }
        public double P { get; set; }
        public double StiffenerEfficiency { get; set; }
        public double OverallEfficiency { get; set; }
        public double SFEfficiency { get; set; }
        public string Mode { get; set; }
        public string Remarks { get; set; }
    }
}
