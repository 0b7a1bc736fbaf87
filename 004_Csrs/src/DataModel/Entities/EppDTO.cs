/*
 * Carries one result row for a PanelID and LCID pair as a plain settable container with no checks.
 * It holds PsiX and PsiY, the CX, CY and CTau values with their SigmaX, SigmaY and Tau, then
 * SigmaA, SigmaB, SigmaW and P, plus plate, stiffener, overall and panel efficiencies, a mode and
 * remarks.
 */
namespace Csrs.DataModel.Entities
{
    public class EppDTO
    {
        public EppDTO()
        {
        }
        public int PanelID { get; set; }
        public int LCID { get; set; }
        public double PsiX { get; set; }
        public double PsiY { get; set; }
        public double CX { get; set; }
        public double CY { get; set; }
        public double CTau { get; set; }
        public double SigmaX { get; set; }
        public double SigmaY { get; set; }
        public double Tau { get; set; }
        public double PlateEfficiency { get; set; }
        public double SigmaA { get; set; }
        public double SigmaB { get; set; }
        public double SigmaW { get; set; }
        public double P { get; set; }
        public string Mode { get; set; }
        public double StiffenerEfficiency { get; set; }
        public double OverallEfficiency { get; set; }
        public double PanelEfficiency { get; set; }
        public string Remarks { get; set; }
    }
}
