/*
 * Holds one set of intermediate buckling figures as a bag of double-valued DataAttribute objects,
 * one public field per quantity, with a property wrapping most of them. The class computes nothing
 * itself: other code writes results into the fields or properties and reads them back later. The
 * constructor gives every field a fresh zero-initialised attribute except the three eta fields,
 * which start as null. Clone produces a field-by-field copy of the whole set. Because each field
 * and its property name the same storage, writing through either one changes what the other
 * returns.
 */
using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Class containing the values for intermediate buckling
    /// </summary>
    [Serializable]
    public class IntermediateBuckling
    {
        /// <summary>
        /// The three eta fields are never assigned in the constructor, so they are null on a new
        /// instance until some caller stores an attribute in them. Their wrapping properties are
        /// private, so code outside the class can only reach these values through the public
        /// fields.
        /// </summary>
        public DataAttribute<double> m_etaAct;
        public DataAttribute<double> m_etaAll;
        public DataAttribute<double> m_etaShear;
        /// <summary>
        /// Every field from here down is given its own attribute by the constructor, so none of
        /// them is null right after construction. They stay non-null unless a caller later assigns
        /// null through the field or its property.
        /// </summary>
        public DataAttribute<double> m_sigmaHG;
        public DataAttribute<double> m_partialSafetyFactor;
        public DataAttribute<double> m_si;
        public DataAttribute<double> m_sigmaE;
        public DataAttribute<double> m_sigmaX;
        public DataAttribute<double> m_sigmaAx;
        public DataAttribute<double> m_sigmaY;
        public DataAttribute<double> m_sigmaCx;
        public DataAttribute<double> m_sigmaCy;
        public DataAttribute<double> m_flong;
        public DataAttribute<double> m_ftran;
        public DataAttribute<double> m_tauHG;
        public DataAttribute<double> m_tau;
        public DataAttribute<double> m_tauC;
        public DataAttribute<double> m_alpha;
        public DataAttribute<double> m_cx;
        public DataAttribute<double> m_cax;
        public DataAttribute<double> m_cy;
        public DataAttribute<double> m_ctau;
        public DataAttribute<double> m_catau;
        public DataAttribute<double> m_kx;
        public DataAttribute<double> m_kax;
        public DataAttribute<double> m_katau;
        public DataAttribute<double> m_ky;
        public DataAttribute<double> m_ktau;
        public DataAttribute<double> m_lambda;
        public DataAttribute<double> m_tau_bhd;
        public DataAttribute<double> m_buckfact_k;
        public DataAttribute<double> m_reH_p;
        public DataAttribute<double> m_hcrgtd;
        /// <summary>
        /// Young's modulus and Poisson's ratio are stored like any other entry. The class checks no
        /// range and no relation between these or any other values, so the code that fills them
        /// must keep them consistent.
        /// </summary>
        public DataAttribute<double> m_youngsModulus;
        public DataAttribute<double> m_poissonRatio;
        public DataAttribute<double> m_qvi;
        public DataAttribute<double> m_tin50;
        public DataAttribute<double> m_qsw;
        public DataAttribute<double> m_qwvlc;
        /// <summary>
        /// This field is exposed through the property QTotatX3, not through a property named after
        /// it.
        /// </summary>
        public DataAttribute<double> m_qtot;
        public DataAttribute<double> m_leff;
        public DataAttribute<double> m_chis;
        public DataAttribute<double> m_c;
        public DataAttribute<double> m_stressRatio;
        public DataAttribute<double> m_lambdaC;
        public DataAttribute<double> m_beff1;
        public DataAttribute<double> m_beff;
        public DataAttribute<double> m_cx1;
        public DataAttribute<double> m_cx2;
        public DataAttribute<double> m_bplt1;
        public DataAttribute<double> m_bplt2;
        public DataAttribute<double> m_sigmaa;
        public DataAttribute<double> m_cxa;
        public DataAttribute<double> m_cp;
        public DataAttribute<double> m_fe;
        public DataAttribute<double> m_cf;
        /// <summary>
        /// The bending moment attribute is the one returned by the property M1. The separate m_m1
        /// field further down is exposed as Coefficient_m1, so the two do not share storage despite
        /// the similar names.
        /// </summary>
        public DataAttribute<double> m_bendingmoment;
        public DataAttribute<double> m_w0;
        public DataAttribute<double> m_w1;
        public DataAttribute<double> m_w;
        public DataAttribute<double> m_ci;
        public DataAttribute<double> m_ip;
        public DataAttribute<double> m_iw;
        public DataAttribute<double> m_it;
        public DataAttribute<double> m_yw;
        public DataAttribute<double> m_ef;
        public DataAttribute<double> m_epsilon;
        public DataAttribute<double> m_sigmaET;
        public DataAttribute<double> m_phi0;
        public DataAttribute<double> m_sigmaw;
        /// <summary>
        /// These two coefficients are reached through Coefficient_m1 and Coefficient_m2. Writing M1
        /// does not touch m_m1.
        /// </summary>
        public DataAttribute<double> m_m1;
        public DataAttribute<double> m_m2;
        public DataAttribute<double> m_twred;
        public DataAttribute<double> m_tp;

        #region Constructor
        /// <summary>
        /// Creates a separate attribute object for each field, so no two fields share an instance.
        /// The order of assignments has no effect because no attribute is built from another.
        /// </summary>
        public IntermediateBuckling()
        {
            // Every attribute gets zero as its first argument and two empty strings for the
            // others. A quantity that has not been computed yet therefore reads as zero, and by
            // its value alone it cannot be told apart from one that was computed as zero.
            m_sigmaHG = new DataAttribute<double>(0, "", "");
            m_partialSafetyFactor = new DataAttribute<double>(0, "", "");
            m_si = new DataAttribute<double>(0, "", "");
            m_sigmaE = new DataAttribute<double>(0, "", "");
            m_sigmaX = new DataAttribute<double>(0, "", "");
            m_sigmaAx = new DataAttribute<double>(0, "", "");
            m_sigmaY = new DataAttribute<double>(0, "", "");
            m_sigmaCx = new DataAttribute<double>(0, "", "");
            m_sigmaCy = new DataAttribute<double>(0, "", "");
            m_flong = new DataAttribute<double>(0, "", "");
            m_ftran = new DataAttribute<double>(0, "", "");
            m_tauHG = new DataAttribute<double>(0, "", "");
            m_tau = new DataAttribute<double>(0, "", "");
            m_tauC = new DataAttribute<double>(0, "", "");
            m_alpha = new DataAttribute<double>(0, "", "");
            m_cx = new DataAttribute<double>(0, "", "");
            m_cax = new DataAttribute<double>(0, "", "");
            m_cy = new DataAttribute<double>(0, "", "");
            m_ctau = new DataAttribute<double>(0, "", "");
            m_catau = new DataAttribute<double>(0, "", "");
            m_kx = new DataAttribute<double>(0, "", "");
            m_kax = new DataAttribute<double>(0, "", "");
            m_katau = new DataAttribute<double>(0, "", "");
            m_ky = new DataAttribute<double>(0, "", "");
            m_ktau = new DataAttribute<double>(0, "", "");
            m_lambda = new DataAttribute<double>(0, "", "");
            m_tau_bhd = new DataAttribute<double>(0, "", "");
            m_buckfact_k = new DataAttribute<double>(0, "", "");
            m_reH_p = new DataAttribute<double>(0, "", "");
            m_hcrgtd = new DataAttribute<double>(0, "", "");
            m_youngsModulus = new DataAttribute<double>(0, "", "");
            m_poissonRatio = new DataAttribute<double>(0, "", "");
            m_qvi = new DataAttribute<double>(0, "", "");
            m_tin50 = new DataAttribute<double>(0, "", "");
            m_qsw = new DataAttribute<double>(0, "", "");
            m_qwvlc = new DataAttribute<double>(0, "", "");
            m_qtot = new DataAttribute<double>(0, "", "");
            m_leff = new DataAttribute<double>(0, "", "");
            m_chis = new DataAttribute<double>(0, "", "");
            m_c = new DataAttribute<double>(0, "", "");
            m_stressRatio = new DataAttribute<double>(0, "", "");
            m_lambdaC = new DataAttribute<double>(0, "", "");
            m_beff1 = new DataAttribute<double>(0, "", "");
            m_beff = new DataAttribute<double>(0, "", "");
            m_cx1 = new DataAttribute<double>(0, "", "");
            m_cx2 = new DataAttribute<double>(0, "", "");
            m_bplt1 = new DataAttribute<double>(0, "", "");
            m_bplt2 = new DataAttribute<double>(0, "", "");
            m_sigmaa = new DataAttribute<double>(0, "", "");
            m_cxa = new DataAttribute<double>(0, "", "");
            m_cp = new DataAttribute<double>(0, "", "");
            m_fe = new DataAttribute<double>(0, "", "");
            m_cf = new DataAttribute<double>(0, "", "");
            m_bendingmoment = new DataAttribute<double>(0, "", "");
            m_w0 = new DataAttribute<double>(0, "", "");
            m_w1 = new DataAttribute<double>(0, "", "");
            m_w = new DataAttribute<double>(0, "", "");
            m_ci = new DataAttribute<double>(0, "", "");
            m_ip = new DataAttribute<double>(0, "", "");
            m_iw = new DataAttribute<double>(0, "", "");
            m_it = new DataAttribute<double>(0, "", "");
            m_yw = new DataAttribute<double>(0, "", "");
            m_ef = new DataAttribute<double>(0, "", "");
            m_epsilon = new DataAttribute<double>(0, "", "");
            m_sigmaET = new DataAttribute<double>(0, "", "");
            m_phi0 = new DataAttribute<double>(0, "", "");
            m_sigmaw = new DataAttribute<double>(0, "", ""); // resultant stress
            m_m1 = new DataAttribute<double>(0, "", "");
            m_m2 = new DataAttribute<double>(0, "", "");
            m_twred = new DataAttribute<double>(0, "", "");
            // This is the last initialised field. A new field added to the class must also be
            // assigned here, or it stays null like the eta fields and a read of its value will
            // throw.
            m_tp = new DataAttribute<double>(0, "", "");

        }
        #endregion
        /// <summary>
        /// These private wrappers read and write the same eta fields that are public above. If the
        /// field is still null, the getter returns null.
        /// </summary>
        private DataAttribute<double> EtaActual { get { return m_etaAct; } set { m_etaAct = value; } }
        private DataAttribute<double> EtaAll { get { return m_etaAll; } set { m_etaAll = value; } }
        private DataAttribute<double> EtaShear { get { return m_etaShear; } set { m_etaShear = value; } }
        /// <summary>
        /// Each public property passes straight through to its backing field. The setter replaces
        /// the whole attribute object rather than changing the value inside it. It does no null
        /// check, so assigning null makes the field null for both access paths.
        /// </summary>
        public DataAttribute<double> SigmaHG { get { return m_sigmaHG; } set { m_sigmaHG = value; } }
        public DataAttribute<double> SigmaX { get { return m_sigmaX; } set { m_sigmaX = value; } }
        public DataAttribute<double> SigmaAx { get { return m_sigmaAx; } set { m_sigmaAx = value; } }
        public DataAttribute<double> SigmaY { get { return m_sigmaY; } set { m_sigmaY = value; } }
        public DataAttribute<double> SigmaCx { get { return m_sigmaCx; } set { m_sigmaCx = value; } }
        public DataAttribute<double> SigmaCy { get { return m_sigmaCy; } set { m_sigmaCy = value; } }
        public DataAttribute<double> Cx { get { return m_cx; } set { m_cx = value; } }
        public DataAttribute<double> Cax { get { return m_cax; } set { m_cax = value; } }
        public DataAttribute<double> Cy { get { return m_cy; } set { m_cy = value; } }
        public DataAttribute<double> Ctau { get { return m_ctau; } set { m_ctau = value; } }
        public DataAttribute<double> CaTau { get { return m_catau; } set { m_catau = value; } }
        public DataAttribute<double> Kx { get { return m_kx; } set { m_kx = value; } }
        public DataAttribute<double> Ky { get { return m_ky; } set { m_ky = value; } }
        public DataAttribute<double> Ktau { get { return m_ktau; } set { m_ktau = value; } }
        public DataAttribute<double> Kax { get { return m_kax; } set { m_kax = value; } }
        public DataAttribute<double> KaTau { get { return m_katau; } set { m_katau = value; } }
        public DataAttribute<double> Tau { get { return m_tau; } set { m_tau = value; } }
        public DataAttribute<double> TauC { get { return m_tauC; } set { m_tauC = value; } }
        /// <summary>
        /// Si and PartialSafetyFactor wrap m_si and m_partialSafetyFactor. The property order here
        /// does not follow the field order, so match a property to its field by the getter, not by
        /// its position.
        /// </summary>
        public DataAttribute<double> Si { get { return m_si; } set { m_si = value; } }
        public DataAttribute<double> PartialSafetyFactor { get { return m_partialSafetyFactor; } set { m_partialSafetyFactor = value; } }
        public DataAttribute<double> SigmaE { get { return m_sigmaE; } set { m_sigmaE = value; } }
        public DataAttribute<double> Flong { get { return m_flong; } set { m_flong = value; } }
        public DataAttribute<double> Ftran { get { return m_ftran; } set { m_ftran = value; } }
        public DataAttribute<double> TauHG { get { return m_tauHG; } set { m_tauHG = value; } }
        public DataAttribute<double> Alpha { get { return m_alpha; } set { m_alpha = value; } }
        public DataAttribute<double> Lambda { get { return m_lambda; } set { m_lambda = value; } }
        public DataAttribute<double> Tau_bhd { get { return m_tau_bhd; } set { m_tau_bhd = value; } }
        public DataAttribute<double> BuckFact_k { get { return m_buckfact_k; } set { m_buckfact_k = value; } }
        public DataAttribute<double> ReH_p { get { return m_reH_p; } set { m_reH_p = value; } }
        public DataAttribute<double> Hcrgtd { get { return m_hcrgtd; } set { m_hcrgtd = value; } }
        public DataAttribute<double> YoungsModulus { get { return m_youngsModulus; } set { m_youngsModulus = value; } }
        public DataAttribute<double> PoissonRatio { get { return m_poissonRatio; } set { m_poissonRatio = value; } }
        public DataAttribute<double> Qvi { get { return m_qvi; } set { m_qvi = value; } }
        public DataAttribute<double> Tin50 { get { return m_tin50; } set { m_tin50 = value; } }
        public DataAttribute<double> Qsw { get { return m_qsw; } set { m_qsw = value; } }
        public DataAttribute<double> QwvLc { get { return m_qwvlc; } set { m_qwvlc = value; } }
        /// <summary>
        /// The name differs from its field: this reads and writes m_qtot.
        /// </summary>
        public DataAttribute<double> QTotatX3 { get { return m_qtot; } set { m_qtot = value; } }
        public DataAttribute<double> Leff { get { return m_leff; } set { m_leff = value; } }
        public DataAttribute<double> ChiS { get { return m_chis; } set { m_chis = value; } }
        public DataAttribute<double> C { get { return m_c; } set { m_c = value; } }
        public DataAttribute<double> StressRatio { get { return m_stressRatio; } set { m_stressRatio = value; } }
        public DataAttribute<double> LambdaC { get { return m_lambdaC; } set { m_lambdaC = value; } }
        public DataAttribute<double> Beff1 { get { return m_beff1; } set { m_beff1 = value; } }
        public DataAttribute<double> Beff { get { return m_beff; } set { m_beff = value; } }
        public DataAttribute<double> Cx1 { get { return m_cx1; } set { m_cx1 = value; } }
        public DataAttribute<double> Cx2 { get { return m_cx2; } set { m_cx2 = value; } }
        public DataAttribute<double> Bplt1 { get { return m_bplt1; } set { m_bplt1 = value; } }
        public DataAttribute<double> Bplt2 { get { return m_bplt2; } set { m_bplt2 = value; } }
        public DataAttribute<double> SigmaA { get { return m_sigmaa; } set { m_sigmaa = value; } }
        public DataAttribute<double> Cxa { get { return m_cxa; } set { m_cxa = value; } }
        public DataAttribute<double> Cp { get { return m_cp; } set { m_cp = value; } }
        public DataAttribute<double> Fe { get { return m_fe; } set { m_fe = value; } }
        public DataAttribute<double> Cf { get { return m_cf; } set { m_cf = value; } }
        /// <summary>
        /// M1 returns the bending moment attribute, m_bendingmoment, and not m_m1. Code that wants
        /// the coefficient must use Coefficient_m1.
        /// </summary>
        public DataAttribute<double> M1 { get { return m_bendingmoment; } set { m_bendingmoment = value; } }
        public DataAttribute<double> W0 { get { return m_w0; } set { m_w0 = value; } }
        public DataAttribute<double> W1 { get { return m_w1; } set { m_w1 = value; } }
        public DataAttribute<double> W { get { return m_w; } set { m_w = value; } }
        public DataAttribute<double> Ci { get { return m_ci; } set { m_ci = value; } }
        public DataAttribute<double> Ip { get { return m_ip; } set { m_ip = value; } }
        public DataAttribute<double> Iw { get { return m_iw; } set { m_iw = value; } }
        public DataAttribute<double> It { get { return m_it; } set { m_it = value; } }
        public DataAttribute<double> Yw { get { return m_yw; } set { m_yw = value; } }
        public DataAttribute<double> Ef { get { return m_ef; } set { m_ef = value; } }
        public DataAttribute<double> Epsilon { get { return m_epsilon; } set { m_epsilon = value; } }
        public DataAttribute<double> SigmaET { get { return m_sigmaET; } set { m_sigmaET = value; } }
        public DataAttribute<double> Phi0 { get { return m_phi0; } set { m_phi0 = value; } }
        /// <summary>
        /// SigmaW wraps m_sigmaw, which the constructor marks as the resultant stress.
        /// </summary>
        public DataAttribute<double> SigmaW { get { return m_sigmaw; } set { m_sigmaw = value; } }
        /// <summary>
        /// These two wrap m_m1 and m_m2. They are separate from M1, which maps to the bending
        /// moment.
        /// </summary>
        public DataAttribute<double> Coefficient_m1 { get { return m_m1; } set { m_m1 = value; } }
        public DataAttribute<double> Coefficient_m2 { get { return m_m2; } set { m_m2 = value; } }
        public DataAttribute<double> TwRed { get { return m_twred; } set { m_twred = value; } }
        public DataAttribute<double> Tp { get { return m_tp; } set { m_tp = value; } }
        /// <summary>
        /// Usefull clone method. Used to clone only strings and value types;
        /// </summary>
        /// <returns></returns>
        public IntermediateBuckling Clone()
        {
            // MemberwiseClone copies each field exactly as stored, including any that are null,
            // such as unset eta fields. If DataAttribute is a reference type, the copy and the
            // original hold the same attribute objects. A value changed inside an attribute of one
            // then shows through the other, while assigning a new attribute to a field of the copy
            // leaves the original unchanged.
            return (IntermediateBuckling)this.MemberwiseClone();
        }
    }
}
