using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Data transfer object for Balancing task's data and diagram presentation
    /// </summary>
    public class BalancingDTO
    {
        /// <summary>
        /// Parameterless constructor keeps the type creatable by serializers; no list is
        /// initialised, so every list property starts as null.
        /// </summary>
        public BalancingDTO() { }

        /// <summary>
        /// Gets or sets the load case id to identify for which load case the matrix is going to be updated
        /// </summary>
        public int LoadCaseId;

        /// <summary>
        /// Gets or sets the VBM
        /// </summary>
        public List<double> VBM { get; set; }

        /// <summary>
        /// Gets or sets the frame no.
        /// </summary>
        public List<int> FrameNo { get; set; }

        /// <summary>
        /// Gets or sets the framedist.
        /// </summary>
        public List<double> FrameDist { get; set; }

        /// <summary>
        /// Gets or sets the midship frame no. afterwards
        /// </summary>
        public int MidAftFrNo { get; set; }

        /// <summary>
        /// Gets or sets the midship frame no. forwards.
        /// </summary>
        public int MidFwdFrNo { get; set; }

        /// <summary>
        /// Gets or sets the Midship distance afterwards.
        /// </summary>
        public double MidAftDist { get; set; }

        /// <summary>
        /// Gets or sets the Midship distance forwards.
        /// </summary>
        public double MidFwdDist { get; set; }

        /// <summary>
        /// Gets or sets weight 1 data
        /// </summary>
        public double W1 { get; set; }

        /// <summary>
        /// Gets or sets weight 2 data
        /// </summary>
        public double W2 { get; set; }

        /// <summary>
        /// Gets or sets weight 3 data
        /// </summary>
        public double W3 { get; set; }

        /// <summary>
        /// Gets or sets TargetLocation
        /// </summary>
        public string TargetLocation { get; set; }

        /// <summary>
        /// Gets or sets AFX
        /// </summary>
        public double AFX { get; set; }

        /// <summary>
        /// Gets or sets TOR
        /// </summary>
        public double TOR { get; set; }

        /// <summary>
        /// Gets or sets HBM
        /// </summary>
        public List<double> HBM { get; set; }

        /// <summary>
        /// Gets or sets VSF1
        /// </summary>
        public List<double> VSF1 { get; set; }

        /// <summary>
        /// Gets or sets VSF2
        /// </summary>
        public List<double> VSF2 { get; set; }

        /// <summary>
        /// Gets or sets VL
        /// </summary>
        public List<double> VL { get; set; }

        /// <summary>
        /// Gets or sets HSF1
        /// </summary>
        public List<double> HSF1 { get; set; }

        /// <summary>
        /// Gets or sets HSF2
        /// </summary>
        public List<double> HSF2 { get; set; }

        /// <summary>
        /// Gets or sets HL
        /// </summary>
        public List<double> HL { get; set; }

        /// <summary>
        /// Gets or sets TM1
        /// </summary>
        public List<double> TM1 { get; set; }

        /// <summary>
        /// Gets or sets TM2
        /// </summary>
        public List<double> TM2 { get; set; }

        /// <summary>
        /// Gets or sets AF1
        /// </summary>
        public List<double> AF1 { get; set; }

        /// <summary>
        /// Gets or sets AF2
        /// </summary>
        public List<double> AF2 { get; set; }

        /// <summary>
        /// Gets or sets PeakDistance
        /// </summary>
        public List<double> PeakDistance { get; set; }

        /// <summary>
        /// Gets or sets VL_IC_S_NP
        /// </summary>
        public List<double> VL_IC_S_NP { get; set; }

        /// <summary>
        /// Gets or sets VL_IC_S_SP
        /// </summary>
        public List<double> VL_IC_S_SP { get; set; }

        /// <summary>
        /// Gets or sets VL_IC_D_NP
        /// </summary>
        public List<double> VL_IC_D_NP { get; set; }

        /// <summary>
        /// Gets or sets VL_IC_D_SP
        /// </summary>
        public List<double> VL_IC_D_SP { get; set; }

        /// <summary>
        /// Gets or sets VL_BL_DP
        /// </summary>
        public List<double> VL_BL_DP { get; set; }

        /// <summary>
        /// Gets or sets VL_BL_SP
        /// </summary>
        public List<double> VL_BL_SP { get; set; }

        /// <summary>
        /// Gets or sets VL_E_DP
        /// </summary>
        public List<double> VL_E_DP { get; set; }

        /// <summary>
        /// Gets or sets VL_E_SP
        /// </summary>
        public List<double> VL_E_SP { get; set; }

        /// <summary>
        /// Gets or sets VL_GS
        /// </summary>
        public List<double> VL_GS { get; set; }

        /// <summary>
        /// Gets or sets VL_HC
        /// </summary>
        public List<double> VL_HC { get; set; }

        /// <summary>
        /// Gets or sets VL_G
        /// </summary>
        public List<double> VL_G { get; set; }

        /// <summary>
        /// Gets or sets VBM_IC_S_NP
        /// </summary>
        public List<double> VBM_IC_S_NP { get; set; }

        /// <summary>
        /// Gets or sets VBM_IC_S_SP
        /// </summary>
        public List<double> VBM_IC_S_SP { get; set; }

        /// <summary>
        /// Gets or sets VBM_IC_D_NP
        /// </summary>
        public List<double> VBM_IC_D_NP { get; set; }

        /// <summary>
        /// Gets or sets VBM_IC_D_SP
        /// </summary>
        public List<double> VBM_IC_D_SP { get; set; }

        /// <summary>
        /// Gets or sets VBM_BL_DP
        /// </summary>
        public List<double> VBM_BL_DP { get; set; }

        /// <summary>
        /// Gets or sets VBM_BL_SP
        /// </summary>
        public List<double> VBM_BL_SP { get; set; }

        /// <summary>
        /// Gets or sets VBM_E_DP
        /// </summary>
        public List<double> VBM_E_DP { get; set; }

        /// <summary>
        /// Gets or sets VBM_E_SP
        /// </summary>
        public List<double> VBM_E_SP { get; set; }

        /// <summary>
        /// Gets or sets VBM_GS
        /// </summary>
        public List<double> VBM_GS { get; set; }

        /// <summary>
        /// Gets or sets VBM_HC
        /// </summary>
        public List<double> VBM_HC { get; set; }

        /// <summary>
        /// Gets or sets VBM_G
        /// </summary>
        public List<double> VBM_G { get; set; }

        /// <summary>
        /// Gets or sets VSH_IC_S_NP
        /// </summary>
        public List<double> VSH_IC_S_NP { get; set; }

        /// <summary>
        /// Gets or sets VSH_IC_S_SP
        /// </summary>
        public List<double> VSH_IC_S_SP { get; set; }

        /// <summary>
        /// Gets or sets VSH_IC_D_NP
        /// </summary>
        public List<double> VSH_IC_D_NP { get; set; }

        /// <summary>
        /// Gets or sets VSH_IC_D_SP
        /// </summary>
        public List<double> VSH_IC_D_SP { get; set; }

        /// <summary>
        /// Gets or sets VSH_BL_DP
        /// </summary>
        public List<double> VSH_BL_DP { get; set; }

        /// <summary>
        /// Gets or sets VSH_BL_SP
        /// </summary>
        public List<double> VSH_BL_SP { get; set; }

        /// <summary>
        /// Gets or sets VSH_E_DP
        /// </summary>
        public List<double> VSH_E_DP { get; set; }

        /// <summary>
        /// Gets or sets VSH_E_SP
        /// </summary>
        public List<double> VSH_E_SP { get; set; }

        /// <summary>
        /// Gets or sets VSH_GS
        /// </summary>
        public List<double> VSH_GS { get; set; }

        /// <summary>
        /// Gets or sets VSH_HC
        /// </summary>
        public List<double> VSH_HC { get; set; }

        /// <summary>
        /// Gets or sets VSH_G
        /// </summary>
        public List<double> VSH_G { get; set; }

        /// <summary>
        /// Gets or sets HL_IC_S_NP
        /// </summary>
        public List<double> HL_IC_S_NP { get; set; }

        /// <summary>
        /// Gets or sets HL_IC_S_SP
        /// </summary>
        public List<double> HL_IC_S_SP { get; set; }

        /// <summary>
        /// Gets or sets HL_IC_D_NP
        /// </summary>
        public List<double> HL_IC_D_NP { get; set; }

        /// <summary>
        /// Gets or sets HL_IC_D_SP
        /// </summary>
        public List<double> HL_IC_D_SP { get; set; }

        /// <summary>
        /// Gets or sets HL_BL_DP
        /// </summary>
        public List<double> HL_BL_DP { get; set; }

        /// <summary>
        /// Gets or sets HL_BL_SP
        /// </summary>
        public List<double> HL_BL_SP { get; set; }

        /// <summary>
        /// Gets or sets HL_E_DP
        /// </summary>
        public List<double> HL_E_DP { get; set; }

        /// <summary>
        /// Gets or sets HL_E_SP
        /// </summary>
        public List<double> HL_E_SP { get; set; }

        /// <summary>
        /// Gets or sets HL_GS
        /// </summary>
        public List<double> HL_GS { get; set; }

        /// <summary>
        /// Gets or sets HL_HC
        /// </summary>
        public List<double> HL_HC { get; set; }

        /// <summary>
        /// Gets or sets HBM_IC_S_NP
        /// </summary>
        public List<double> HBM_IC_S_NP { get; set; }

        /// <summary>
        /// Gets or sets HBM_IC_S_SP
        /// </summary>
        public List<double> HBM_IC_S_SP { get; set; }

        /// <summary>
        /// Gets or sets HBM_IC_D_NP
        /// </summary>
        public List<double> HBM_IC_D_NP { get; set; }

        /// <summary>
        /// Gets or sets HBM_IC_D_SP
        /// </summary>
        public List<double> HBM_IC_D_SP { get; set; }

        /// <summary>
        /// Gets or sets HBM_BL_DP
        /// </summary>
        public List<double> HBM_BL_DP { get; set; }

        /// <summary>
        /// Gets or sets HBM_BL_SP
        /// </summary>
        public List<double> HBM_BL_SP { get; set; }

        /// <summary>
        /// Gets or sets HBM_E_DP
        /// </summary>
        public List<double> HBM_E_DP { get; set; }

        /// <summary>
        /// Gets or sets HBM_E_SP
        /// </summary>
        public List<double> HBM_E_SP { get; set; }

        /// <summary>
        /// Gets or sets HBM_GS
        /// </summary>
        public List<double> HBM_GS { get; set; }

        /// <summary>
        /// Gets or sets HBM_HC
        /// </summary>
        public List<double> HBM_HC { get; set; }

        /// <summary>
        /// Gets or sets HSH_IC_S_NP
        /// </summary>
        public List<double> HSH_IC_S_NP { get; set; }

        /// <summary>
        /// Gets or sets HSH_IC_S_SP
        /// </summary>
        public List<double> HSH_IC_S_SP { get; set; }

        /// <summary>
        /// Gets or sets HSH_IC_D_NP
        /// </summary>
        public List<double> HSH_IC_D_NP { get; set; }

        /// <summary>
        /// Gets or sets HSH_IC_D_SP
        /// </summary>
        public List<double> HSH_IC_D_SP { get; set; }

        /// <summary>
        /// Gets or sets HSH_BL_DP
        /// </summary>
        public List<double> HSH_BL_DP { get; set; }

        /// <summary>
        /// Gets or sets HSH_BL_SP
        /// </summary>
        public List<double> HSH_BL_SP { get; set; }

        /// <summary>
        /// Gets or sets HSH_E_DP
        /// </summary>
        public List<double> HSH_E_DP { get; set; }

        /// <summary>
        /// Gets or sets HSH_E_SP
        /// </summary>
        public List<double> HSH_E_SP { get; set; }

        /// <summary>
        /// Gets or sets HSH_GS
        /// </summary>
        public List<double> HSH_GS { get; set; }

        /// <summary>
        /// Gets or sets HSH_HC
        /// </summary>
        public List<double> HSH_HC { get; set; }
    }
}
