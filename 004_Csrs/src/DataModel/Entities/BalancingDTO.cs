using System.Collections.Generic;
using System.Linq;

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
    
        // The forms the hull girder loads screen writes (written from its calls).
        /// <summary>The positions along the ship (the frame distances), the still water moment and shear under their names.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<double> X_Positions { get => FrameDist; set => FrameDist = value; }
        [Newtonsoft.Json.JsonIgnore]
        public List<double> StillWaterBendingMoment { get => VBM; set => VBM = value; }
        [Newtonsoft.Json.JsonIgnore]
        public List<double> StillWaterShear { get => VSF1; set => VSF1 = value; }
        /// <summary>The frames of the positions.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public List<int> Frames { get => FrameNo; set => FrameNo = value; }

        /// <summary>The wave and envelope series (sagging, hogging) at the positions.</summary>
        public List<double> WaveShearSag { get; set; }
        public List<double> WaveBendingMomentSag { get; set; }
        public List<double> WaveBendingMomentHog { get; set; }
        public List<double> EnvelopeShearSag { get; set; }
        public List<double> EnvelopeBendingMomentSag { get; set; }
        public List<double> EnvelopeBendingMomentHog { get; set; }

        /// <summary>The adjustment at each position (a position with a positive one is left out of the plots).</summary>
        public List<double> Adjustments { get; set; }

        /// <summary>The frames whose loads balancing changed (dirty), and the value left at each.</summary>
        public List<int> DirtyCases { get; set; } = new List<int>();
        public List<double> DirtyCaseValues { get; set; } = new List<double>();

        /// <summary>The largest still water shear force and bending moment (absolute) along the ship.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public double MaximumShearForce => VSF1 == null || VSF1.Count == 0 ? 0 : VSF1.Max(v => System.Math.Abs(v));
        [Newtonsoft.Json.JsonIgnore]
        public double MaximumBendingMoment => VBM == null || VBM.Count == 0 ? 0 : VBM.Max(v => System.Math.Abs(v));

        /// <summary>Which end of the mid hold is unrestricted ("AFT", "FWD", or "SLOP" for a slop tank end) and the frames of its ends.</summary>
        public string AftOrFwdEndUnlimited { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public int AftFrameNo { get => MidAftFrNo; set => MidAftFrNo = value; }
        [Newtonsoft.Json.JsonIgnore]
        public int FwdFrameNo { get => MidFwdFrNo; set => MidFwdFrNo = value; }

        /// <summary>The result class of the case ("SLP", "C3" ...), and the location of its total VBM target.</summary>
        public string ResultType { get; set; }
        public float TotalVBMTargetLocation { get; set; }

        /// <summary>The moment about the neutral axis and the engine's temperature series at the reference frames.</summary>
        public List<double> MfNA { get; set; }
        public List<double> TempL { get; set; }
        public List<double> TempR { get; set; }
        public List<double> TempDiffLa { get; set; }
        public List<double> TempDiffRa { get; set; }
        public List<double> TempDiffPa { get; set; }
        public List<double> TempDiffLb { get; set; }
        public List<double> TempDiffRb { get; set; }
        public List<int> TempRef { get; set; }
        public List<double> TempEffLa { get; set; }
        public List<double> TempEffRa { get; set; }
        public List<double> TempEffPa { get; set; }
        public List<double> TempEffLb { get; set; }
}
}
