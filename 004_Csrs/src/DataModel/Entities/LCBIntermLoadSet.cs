using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Csrs.DataModel.Entities
{
    /// <summary> Intermediate data for Load set panel </summary>
    [DataContract] public class LCBIntermLoadSet
    {
        /// <summary>
        /// The suffixes _l, _m and _u mean lower end, middle and upper end, matching the labels.
        /// </summary>
        private DataAttribute<double> m_mcg_l;
        private DataAttribute<double> m_mcg_m;
        private DataAttribute<double> m_mcg_u;
        private DataAttribute<double> m_max_Pavg;
        private DataAttribute<double> m_max_Pmax;
        private DataAttribute<double> m_qcg;
        private DataAttribute<double> m_tw_shr;
        private DataAttribute<double> m_zcg_l;
        private DataAttribute<double> m_zcg_u;
        private DataAttribute<double> m_zcg_m;
        private DataAttribute<double> m_max_Pi;
        private DataAttribute<double> m_ccb;
        private DataAttribute<double> m_cs_cg_m;
        private DataAttribute<double> m_cs_cg_l;
        private DataAttribute<double> m_cs_cg_u;
        private DataAttribute<double> m_ct_cg;
        private DataAttribute<double> m_Ri;
        private List<LCBIntermLoadCase> m_lcbIntermLoadCase;
        private LoadSet m_loadset;

        public LCBIntermLoadSet()
        {
            // Moments are in kNm, shear force in kN, thickness in mm and section modulus in cm3;
            // convert units before comparing values across these fields.
            m_mcg_l = new DataAttribute<double>(0.0, "Vertical bending moment at lower end for design load set ", "kNm");
            m_mcg_m = new DataAttribute<double>(0.0, "Vertical bending moment at middle end for design load set ", "kNm");
            m_mcg_u = new DataAttribute<double>(0.0, "Vertical Bending momemt at upper end, Mcg-u ", "kNm");
            m_max_Pavg = new DataAttribute<double>(0.0, "Maximum pressure value for the considered load set, Pavg", "kN/m2");
            m_max_Pmax = new DataAttribute<double>(0.0, "Maximum pressure value for the considered load set", "kN/m2");
            m_qcg = new DataAttribute<double>(0.0, "Design shear force, Qcg", "kN");
            m_tw_shr = new DataAttribute<double>(0.0, "Required shear thickness for design load set ", "mm");
            // The three section modulus fields share one label, so reports cannot tell the ends
            // apart by their label alone.
            m_zcg_l = new DataAttribute<double>(0.0, "Section modulus for design load set ", "cm3");
            m_zcg_u = new DataAttribute<double>(0.0, "Section modulus for design load set ", "cm3");
            m_zcg_m = new DataAttribute<double>(0.0, "Section modulus for design load set ", "cm3");
            m_max_Pi = new DataAttribute<double>(0.0, "Maximum pressure, Pi", "kN/m2");
            m_ccb = new DataAttribute<double>(0.0, "Permissible bending stress coefficient for corrugated bulkhead plating, Ccb", "-");
            m_cs_cg_l = new DataAttribute<double>(0.0, "Permissible bending stress coefficient at lower end, Cs-cg-l", "-");
            m_cs_cg_u = new DataAttribute<double>(0.0, "Permissible bending stress coefficient at upper end, Cs-cg-u", "-");
            m_cs_cg_m = new DataAttribute<double>(0.0, "Permissible bending stress coefficient at mid, Cs-cg-m", "-");
            m_ct_cg = new DataAttribute<double>(0.0, "Permissible shear stress coefficient, Ct-cg", "-");
            m_Ri = new DataAttribute<double>(0.0, "Ratio Ri for design load set ", "-");
            // Load case list and load set are created empty rather than null, so callers can add
            // items without a null check.
            m_lcbIntermLoadCase = new List<LCBIntermLoadCase>();
            m_loadset = new LoadSet();
        }

        /// <summary>	  Vertical bending moment at lower end for design load set </summary>
        public DataAttribute<double> Mcg_l
        {
            get { return m_mcg_l; }
            set { m_mcg_l = value; }
        }

        /// <summary>	  Vertical bending moment at middle end for design load set </summary>
        public DataAttribute<double> Mcg_m
        {
            get { return m_mcg_m; }
            set { m_mcg_m = value; }
        }
        /// <summary>	  Vertical Bending momemt at upper end, Mcg-u </summary>
        public DataAttribute<double> Mcg_u
        {
            get { return m_mcg_u; }
            set { m_mcg_u = value; }
        }
        /// <summary>	  Maximum pressure value for the considered load set, Pavg </summary>
        public DataAttribute<double> Max_Pavg
        {
            get { return m_max_Pavg; }
            set { m_max_Pavg = value; }
        }
        /// <summary>	  Maximum pressure value for the considered load set </summary>
        public DataAttribute<double> Max_Pmax
        {
            get { return m_max_Pmax; }
            set { m_max_Pmax = value; }
        }
        /// <summary>	  Design shear force, Qcg (kN) </summary>
        public DataAttribute<double> Qcg
        {
            get { return m_qcg; }
            set { m_qcg = value; }
        }
        /// <summary>	  Required shear thickness for design load set </summary>
        public DataAttribute<double> Tw_shr
        {
            get { return m_tw_shr; }
            set { m_tw_shr = value; }
        }
        /// <summary>	  Section modulus for design load set </summary>
        public DataAttribute<double> Zcg_l
        {
            get { return m_zcg_l; }
            set { m_zcg_l = value; }
        }
        /// <summary>	  Section modulus for design load set </summary>
        public DataAttribute<double> Zcg_m
        {
            get { return m_zcg_m; }
            set { m_zcg_m = value; }
        }        
        /// <summary>	  Section modulus for design load set </summary>
        public DataAttribute<double> Zcg_u
        {
            get { return m_zcg_u; }
            set { m_zcg_u = value; }
        }        
        /// <summary>	  Maximum pressure, Pi </summary>
        public DataAttribute<double> Max_Pi
        {
            get { return m_max_Pi; }
            set { m_max_Pi = value; }
        }
        /// <summary>	  Permissible bending stress coefficient for corrugated bulkhead plating, Ccb </summary>
        public DataAttribute<double> Ccb
        {
            get { return m_ccb; }
            set { m_ccb = value; }
        }        
        /// <summary>	  Permissible bending stress coefficient at lower end, Cs-cg-l </summary>
        public DataAttribute<double> Cs_cg_l
        {
            get { return m_cs_cg_l; }
            set { m_cs_cg_l = value; }
        }        
        /// <summary>	  Permissible bending stress coefficient at upper end, Cs-cg-u </summary>
        public DataAttribute<double> Cs_cg_u
        {
            get { return m_cs_cg_u; }
            set { m_cs_cg_u = value; }
        }    
        /// <summary>	  Permissible bending stress coefficient at mid, Cs-cg-m </summary>
        public DataAttribute<double> Cs_cg_m
        {
            get { return m_cs_cg_m; }
            set { m_cs_cg_m = value; }
        }        
        /// <summary>	  Permissible shear stress coefficient, Ct-cg </summary>
        public DataAttribute<double> Ct_cg
        {
            get { return m_ct_cg; }
            set { m_ct_cg = value; }
        }
        /// <summary>	  Ratio Ri for design load set </summary>
        public DataAttribute<double> Ri
        {
            get { return m_Ri; }
            set { m_Ri = value; }
        }
        /// <summary>
        /// The setter replaces the whole list; callers still holding the old list no longer see it.
        /// </summary>
        public List<LCBIntermLoadCase> LcbIntermLoadCase
        {
            get { return m_lcbIntermLoadCase; }
            set { m_lcbIntermLoadCase = value; }
        }
        /// <summary>
        /// Holds the LoadSet this intermediate data belongs to; replacing it does not update
        /// LcbIntermLoadCase.
        /// </summary>
        public LoadSet Loadset
        {
            get { return m_loadset; }
            set { m_loadset = value; }
        }

        /// <summary>The load set's own coefficients (Ccb, Cs-cg, Ct-cg) as the scantling's input.</summary>
        public LCBIntermLoadSet Input => this;

        // The names the load set's scantling step (LCBLocalScantling.LoadSetSpecificCalc) reads them under.
        public List<LCBIntermLoadCase> BLC => LcbIntermLoadCase;
        public LoadSet SelectedLCBs => Loadset;
        public DataAttribute<double> Pi_S_max => Max_Pi;
        public DataAttribute<double> Ri_ratio => Ri;
        public DataAttribute<double> LS_Ps_R_ratio => Ccb;
        public DataAttribute<double> maxPavg => Max_Pavg;
        public DataAttribute<double> maxPmax => Max_Pmax;
        public DataAttribute<double> Mcg_i_lower => Mcg_l;
        public DataAttribute<double> Mcg_i_middle => Mcg_m;
        public DataAttribute<double> Mcg_i_upper => Mcg_u;
        public DataAttribute<double> Zcg_i_lower => Zcg_l;
        public DataAttribute<double> Zcg_i_upper => Zcg_u;
        public DataAttribute<double> Qcg_i => Qcg;
        public DataAttribute<double> Cz => Cs_cg_u;
        public DataAttribute<double> Cq_shr => Ct_cg;

        // The load set's simultaneity as the flange section modulus reads it: its load type and load set.
        public LCBIntermLoadSet LoadSimultaneity => this;
        public LoadType LoadType => Loadset.LoadType;
        public EnumLoadSetId LoadSet => Loadset.Id.Value;

        // The load set calculator's names: its load cases and load set, and the report nodes of its pressures.
        public List<LCBIntermLoadCase> LCBIntLoadCase => LcbIntermLoadCase;
        public LoadSet LoadSetLCB { get => Loadset; set => Loadset = value; }
        public DataAttribute<double> InternalLoadSet { get; set; } = new DataAttribute<double>(0.0, "Internal pressure", "kN/m2");
        public DataAttribute<double> ExternalLoadSet { get; set; } = new DataAttribute<double>(0.0, "External pressure", "kN/m2");
        public DataAttribute<double> DynamicLoadSet { get; set; } = new DataAttribute<double>(0.0, "Dynamic pressure", "kN/m2");
        public DataAttribute<double> IntactInternalLoadSet { get; set; } = new DataAttribute<double>(0.0, "Intact internal pressure", "kN/m2");
        public DataAttribute<double> IntactDynamicLoadSet { get; set; } = new DataAttribute<double>(0.0, "Intact dynamic pressure", "kN/m2");
        public DataAttribute<double> PressureTree1 { get; } = new DataAttribute<double>(0.0, "Internal Pressure ", "kN/m2");
        public DataAttribute<double> PressureTree2 { get; } = new DataAttribute<double>(0.0, "Maximum pressure ", "kN/m2");
        public DataAttribute<double> PressureTree3 { get; } = new DataAttribute<double>(0.0, "Average internal pressure ", "kN/m2");
    }
}
