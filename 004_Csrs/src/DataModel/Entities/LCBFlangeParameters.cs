using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.DataModel.Entities
{

    /// <summary>
    /// This class defines the properties required for LCB ModalMethod Calculation
    /// </summary>
    public class LCBFlangeParameters : BaseItem
    {

        /// <summary>
        ///  Required net thickness of flange, tf-off (excluding sloshing pressure)
        /// </summary>
        private NDataAttribute<double> m_tf_off;
        /// <summary>
        ///  Vertical bending stress, Sigma-bdg-l
        /// </summary>
        private NDataAttribute<double> m_sigma_bdg_l;
        /// <summary>
        ///  Vertical bending stress, Sigma-bdg-m
        /// </summary>
        private NDataAttribute<double> m_sigma_bdg_m;
        /// <summary>
        /// Coefficient, Cf
        /// </summary>
        private NDataAttribute<double> m_cf;
        /// <summary>
        ///  Coefficient, Ce
        /// </summary>
        private NDataAttribute<double> m_ce;
        /// <summary>
        /// Required net thickness, tf
        /// </summary>
        private NDataAttribute<double> m_tf;
        /// <summary>
        /// Required net thickness in midlength of corrugation, tf-bk 
        /// </summary>
        private NDataAttribute<double> m_tf_bk;
        /// <summary>
        /// Maximum Net section modulus, Zcg-l at flange corresponding to maximum moment at the lower end
        /// </summary>
        private LCBIntermLoadSet m_zcg_l_max;
        /// <summary>
        /// Maximum Net section modulus, Zcg-m at flange corresponding to maximum moment at middle of corrugation
        /// </summary>
        private LCBIntermLoadSet m_zcg_m_max;
        /// <summary>
        /// Maximum net section modulus for flange
        /// </summary>
        private NDataAttribute<double> m_zcg_b;
        /// <summary>
        /// Coefficient beta
        /// </summary>
        private NDataAttribute<double> m_beta;
        /// <summary>
        /// Required net thickness based on sloshing pressure, tn-req-slh
        /// </summary>
        private NDataAttribute<double> m_tf_slh;
        /// <summary>
        /// Maximum vertical bending stress
        /// </summary>
        private NDataAttribute<double> m_sigma_bdg_max;
        /// <summary>
        /// Zcg_l offered
        /// </summary>
        private NDataAttribute<double> m_zcg_l_off;
        /// <summary>
        /// Zcg_m offered
        /// </summary>
        private NDataAttribute<double> m_zcg_m_off;
        /// <summary>
        /// Flange breadth
        /// </summary>
        private NDataAttribute<double> m_bf;
        /// <summary>
        /// Required net thickness determined based on lateral pressure without considering sloshing pressure 
        /// </summary>
        private NDataAttribute<double> m_tf_p;
        /// <summary>
        /// LCBFlangeParameters
        /// </summary>
        public LCBFlangeParameters()
        {
            // The field comment says this excludes sloshing pressure, but the label shown to the
            // user reads as the offered thickness.
            m_tf_off = RegisterNewNullProperty<double>(nameof(Tf_off), ValidateData, "Offered net thickness of flange, tf-off", "mm");
            m_sigma_bdg_l = RegisterNewNullProperty<double>(nameof(Sigma_bdg_l), ValidateData, "Vertical bending stress, Sigma-bdg-l", "N/mm2");
            m_sigma_bdg_m = RegisterNewNullProperty<double>(nameof(Sigma_bdg_m), ValidateData, "Vertical bending stress, Sigma-bdg-m", "N/mm2");
            m_cf = RegisterNewNullProperty<double>(nameof(Cf), ValidateData, "Coefficient, Cf", "-");
            m_ce = RegisterNewNullProperty<double>(nameof(Ce), ValidateData, "Coefficient, Ce", "-");
            // Tf is stored separately from Tf_p and Tf_slh, so each component that goes into the
            // flange requirement can be shown on its own.
            m_tf = RegisterNewNullProperty<double>(nameof(Tf), ValidateData, "Required net flange thickness", "mm");
            // The label places tf-bk within the lower two-thirds of the corrugation length, while
            // the property comment speaks of midlength; the label is what the result window will
            // show.
            m_tf_bk = RegisterNewNullProperty<double>(nameof(Tf_bk), ValidateData, "Required net thickness within two-third of the corrugation length, tfbk", "mm");

            // Section moduli are in cm3 while thicknesses are in mm, so any formula that mixes the
            // two has to convert between them.
            m_zcg_b = RegisterNewNullProperty<double>(nameof(Zcg_b), ValidateData, "Maximum net section modulus for flange", "cm3");
            m_beta = RegisterNewNullProperty<double>(nameof(Beta), ValidateData, "Coefficient beta", "-");
            m_tf_slh = RegisterNewNullProperty<double>(nameof(Tf_slh), ValidateData, "Required net flange thickness, tf due to sloshing pressure", "mm");
            // The Sigma_bdg_l and Sigma_bdg_m stresses are kept alongside this maximum so that
            // both end-region values stay visible next to the governing one.
            m_sigma_bdg_max = RegisterNewNullProperty<double>(nameof(Sigma_bdg_max), ValidateData, "Vertical bending stress, Sigma-bdg-max", "N/mm2");
            // The offered moduli are the values actually provided and are compared against the
            // required ones.
            m_zcg_l_off = RegisterNewNullProperty<double>(nameof(Zcg_l_off), ValidateData, "Offered section modulus at lower end , Zcg-act-l", "cm3");
            m_zcg_m_off = RegisterNewNullProperty<double>(nameof(Zcg_m_off), ValidateData, "Offered section modulus at middle end , Zcg-act-m", "cm3");
            m_bf = RegisterNewNullProperty<double>(nameof(Bf), ValidateData, "Breadth of flange", "mm");
            m_tf_p = RegisterNewNullProperty<double>(nameof(Tf_p), ValidateData, "Required net flange thickness, tf-p (based on lateral pressure)", "mm");
            // The two maximum-modulus entries hold a whole loadset rather than a single number, so
            // the load case that produced each maximum is kept with it.
            m_zcg_l_max = new LCBIntermLoadSet();
            m_zcg_m_max = new LCBIntermLoadSet();
        }
        
        /// <summary>
        /// Offered net thickness of flange, tf-off 
        /// </summary>
        public NDataAttribute<double> Tf_off
        {
            get { return m_tf_off; }
            set { m_tf_off = value; }
        }
        /// <summary>
        /// Vertical bending stress at lower end, sigma_bdg_l
        /// </summary>
        public NDataAttribute<double> Sigma_bdg_l
        {
            get { return m_sigma_bdg_l; }
            set { m_sigma_bdg_l = value; }
        }
        /// <summary>
        /// Vertical bending stress at middle of corrugation, sigma_bdg_m 
        /// </summary>
        public NDataAttribute<double> Sigma_bdg_m
        {
            get { return m_sigma_bdg_m; }
            set { m_sigma_bdg_m = value; }
        }
        /// <summary>
        /// Coefficient, Cf
        /// </summary>
        public NDataAttribute<double> Cf
        {
            get { return m_cf; }
            set { m_cf = value; }
        }
        /// <summary>
        /// Coefficient, Ce
        /// </summary>
        public NDataAttribute<double> Ce
        {
            get { return m_ce; }
            set { m_ce = value; }
        }
        /// <summary>
        /// Required net thickness of flange, tf
        /// </summary>
        public NDataAttribute<double> Tf
        {
            get { return m_tf; }
            set { m_tf = value; }
        }
        /// <summary>
        /// Required net thickness in midlength fo corrugation, tf-bk 
        /// </summary>
        public NDataAttribute<double> Tf_bk
        {
            get { return m_tf_bk; }
            set { m_tf_bk = value; }
        }
        /// <summary>
        /// Maximum Net section modulus, Zcg-l at flange corresponding to maximum moment at the lower end
        /// </summary>
        public LCBIntermLoadSet GoverningLoadSet_l { get => Zcg_l_max; set => Zcg_l_max = value; }
        public LCBIntermLoadSet GoverningLoadSet_m { get => Zcg_m_max; set => Zcg_m_max = value; }

        public LCBIntermLoadSet Zcg_l_max
        {
            get { return m_zcg_l_max; }
            set { m_zcg_l_max = value; }
        }
        /// <summary>
        /// Maximum Net section modulus, Zcg-l at flange corresponding to maximum moment at middle of corrugation
        /// </summary>
        public LCBIntermLoadSet Zcg_m_max
        {
            get { return m_zcg_m_max; }
            set { m_zcg_m_max = value; }
        }
        /// <summary>
        /// Maximum net section modulus for flange
        /// </summary>
        public NDataAttribute<double> Zcg_b
        {
            get { return m_zcg_b; }
            set { m_zcg_b = value; }
        }
        /// <summary>
        /// Coefficient beta
        /// </summary>
        public NDataAttribute<double> Beta
        {
            get { return m_beta; }
            set { m_beta = value; }
        }
        /// <summary>
        /// Required flange net thickness, tf-slh, as applicable
        /// </summary>
        public NDataAttribute<double> Tf_slh
        {
            get { return m_tf_slh; }
            set { m_tf_slh = value; }
        }
        /// <summary>
        ///  Vertical bending stress, sigma_bdg_max
        /// </summary>
        public NDataAttribute<double> Sigma_bdg_max
        {
            get { return m_sigma_bdg_max; }
            set { m_sigma_bdg_max = value; }
        }
        /// <summary>
        /// Section modulus at lower end of corrugation connection as provided, Zcg-act-l
        /// </summary>
        public NDataAttribute<double> Zcg_l_off
        {
            get { return m_zcg_l_off; }
            set { m_zcg_l_off = value; }
        }
        /// <summary>
        /// Section modulus at middle end of corrugation connection as provided, Zcg-act-l
        /// </summary>
        public NDataAttribute<double> Zcg_m_off
        {
            get { return m_zcg_m_off; }
            set { m_zcg_m_off = value; }
        }
        /// <summary>
        /// Breadth of flange
        /// </summary>
        public NDataAttribute<double> Bf
        {
            get { return m_bf; }
            set { m_bf = value; }
        }
        /// <summary>
        /// Required net thickness determined based on lateral pressure without considering sloshing pressure 
        /// </summary>
        public NDataAttribute<double> Tf_p
        {
            get { return m_tf_p; }
            set { m_tf_p = value; }
        }

        /// <summary>
        /// Required net thickness of the flange within two-thirds of the corrugation length based on
        /// the required section modulus, tn-z (mm), as the LCB section modulus step stores it.
        /// </summary>
        public NDataAttribute<double> Tn_z { get; } = new NDataAttribute<double>(0, "mm") { DisplayName = "Required net thickness within two-third of the corrugation length based on required section modulus, tn-z" };
    }
}
