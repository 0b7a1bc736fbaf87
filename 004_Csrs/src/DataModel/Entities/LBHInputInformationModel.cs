/*
 * Holds the inputs of a longitudinal bulkhead calculation as 29 attributes on a BaseItem: 28
 * NDataAttribute<double> values and one DataAttribute<double?>. The constructor creates every
 * attribute by a registration call to the base and stores the returned object in a private field.
 * Each call passes a string name, the shared ValidateData callback, a display label, a unit and
 * EnumInputType.Input. Each public property hands out that field as it is, so callers work with
 * the attribute object itself rather than a bare double. No value is computed or checked against
 * another here; the class only carries the inputs.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    ///     Input Model For Longitudinal Bulkhead
    /// </summary>
    public class LBHInputInformationModel : BaseItem
    {
        /// <summary>
        /// Each field is assigned once in the constructor and afterwards changes only through its
        /// property setter; the declaration order is not the registration order (R is registered
        /// after F3, and RatioR after Gamma).
        /// </summary>
        private NDataAttribute<double> m_wCt;
        private NDataAttribute<double> m_wCwBt;
        private NDataAttribute<double> m_b2;
        private NDataAttribute<double> m_tMean;
        private NDataAttribute<double> m_hdb;
        private NDataAttribute<double> m_b80;
        private NDataAttribute<double> m_atN50;
        private NDataAttribute<double> m_ns;
        private NDataAttribute<double> m_aqN50;
        private NDataAttribute<double> m_iPsm;
        private NDataAttribute<double> m_rhoL;
        private NDataAttribute<double> m_ltk;
        private NDataAttribute<double> m_hBlk;
        private NDataAttribute<double> m_xBlk;
        private NDataAttribute<double> m_k3; // Correction Factor
        private NDataAttribute<double> m_n;
        private NDataAttribute<double> m_f3;
        private NDataAttribute<double> m_fdb;
        private NDataAttribute<double> m_deltaQ3;
        private NDataAttribute<double> m_a1N50;
        private NDataAttribute<double> m_a2N50;
        private NDataAttribute<double> m_a3N50;
        private NDataAttribute<double> m_fdbP;
        private NDataAttribute<double> m_fdbN;
        private NDataAttribute<double> m_r;
        /// <summary>
        /// This is the only field typed DataAttribute&lt;double?&gt; rather than
        /// NDataAttribute&lt;double&gt;, so it can hold null; it is the one input created through
        /// RegisterNewProperty instead of RegisterNewNullProperty.
        /// </summary>
        private DataAttribute<double?> m_ratioR;
        private NDataAttribute<double> m_gamma;
        /// <summary>
        /// Density and Vct are declared last and are also the last two registered; Density carries
        /// a label close to RhoL's but is a separate attribute under its own name.
        /// </summary>
        private NDataAttribute<double> m_density;
        private NDataAttribute<double> m_vct;
        /// <summary>
        ///     Constructor
        /// </summary>
        public LBHInputInformationModel()
        {
            // The first string is the registered name and is a literal, separate from the C#
            // property name, so renaming a property leaves the registered name "WCt" and its peers
            // unchanged.
            m_wCt = RegisterNewNullProperty<double>("WCt", ValidateData, "Weight of cargo, WCT-Upward", isMandatory: true, unit: "kN", inputType: EnumInputType.Input);
            m_wCwBt = RegisterNewNullProperty<double>("WCwBt", ValidateData, "Weight of ballast, WCWBT-Upward", isMandatory: true, unit: "kN", inputType: EnumInputType.Input);
            m_b2 = RegisterNewNullProperty<double>("B2", ValidateData, "Breadth, b2", isMandatory: true, unit: "mm", inputType: EnumInputType.Input);
            m_tMean = RegisterNewNullProperty<double>("TMean", ValidateData, "Draught at the mid length of the tank, Tmean-Upward", isMandatory: true, unit: "m", inputType: EnumInputType.Input);
            m_hdb = RegisterNewNullProperty<double>("Hdb", ValidateData, "Height of double bottom, hdb", isMandatory: true, unit: "m", inputType: EnumInputType.Input);
            m_b80 = RegisterNewNullProperty<double>("B80", ValidateData, "80% fo the distance from longitudinal bulkhead to the inner hull longitudinal bulkhead, b80", isMandatory: true, unit: "mm", inputType: EnumInputType.Input);
            m_atN50 = RegisterNewNullProperty<double>("AtN50", ValidateData, "Net shear area of the transverse wash bulkhead, AT-n50", isMandatory: true, unit: "mm", inputType: EnumInputType.Input);
            m_ns = RegisterNewNullProperty<double>("Ns", ValidateData, "Number of wash bulkheads in the side cargo tank, ns", isMandatory: true, unit: "mm", inputType: EnumInputType.Input);
            m_aqN50 = RegisterNewNullProperty<double>("AqN50", ValidateData, "Net shear area, AQ-n50", isMandatory: true, unit: "mm", inputType: EnumInputType.Input);
            m_iPsm = RegisterNewNullProperty<double>("IPsm", ValidateData, "Net moment of inertia for transverse primary supporting members, Ipsm-n50", isMandatory: true, unit: "mm", inputType: EnumInputType.Input);
            m_rhoL = RegisterNewNullProperty<double>("RhoL", ValidateData, "Density of the liquid, ρL", isMandatory: true, unit: "t/m3", inputType: EnumInputType.Input);
            m_ltk = RegisterNewNullProperty<double>("Ltk", ValidateData, "Length of cargo tank, Ltk", isMandatory: true, unit: "m", inputType: EnumInputType.Input);
            m_hBlk = RegisterNewNullProperty<double>("HBlk", ValidateData, "Height of bulkhead, hblk", isMandatory: true, unit: "mm", inputType: EnumInputType.Input);
            m_xBlk = RegisterNewNullProperty<double>("XBlk", ValidateData, "Minimum longitudinal distance from section considered to the nearest cargo tank transverse bulkhead, Xblk", isMandatory: true, unit: "mm", inputType: EnumInputType.Input);
            m_k3 = RegisterNewNullProperty<double>("K3", ValidateData, "Correcton factor, K3", isMandatory: true, unit: "-", inputType: EnumInputType.Input);
            m_n = RegisterNewNullProperty<double>("N", ValidateData, "Number of floors between transverse bulkheads, n", isMandatory: true, unit: "-", inputType: EnumInputType.Input);
            m_f3 = RegisterNewNullProperty<double>("F3", ValidateData, "Shear force distribution factor, f3", isMandatory: true, unit: "-", inputType: EnumInputType.Input);
            // R (unit "cm") and RatioR (unit "-") are two distinct inputs: R is a non-nullable
            // double attribute registered here, and RatioR is the nullable one registered after
            // Gamma.
            m_r = RegisterNewNullProperty<double>("R", ValidateData, "Total efficiency of the transverse primary support members in the side tank, R", isMandatory: true, unit: "cm", inputType: EnumInputType.Input);
            m_fdb = RegisterNewNullProperty<double>("Fdb", ValidateData, "Maximum resulting force on the double bottom in a tank, Fdb", isMandatory: true, unit: "kN", inputType: EnumInputType.Input);
            m_deltaQ3 = RegisterNewNullProperty<double>("DeltaQ3", ValidateData, "Shear force correction for longitudinal bulkhead, δQ3", isMandatory: true, unit: "kN", inputType: EnumInputType.Input);
            m_a1N50 = RegisterNewNullProperty<double>("A1N50", ValidateData, "Net plating area of the side shell, including the bilge, A1-n50", isMandatory: true, unit: "mm", inputType: EnumInputType.Input);
            m_a2N50 = RegisterNewNullProperty<double>("A2N50", ValidateData, "Net plating area of the inner hull, including the hopper side and the outboard girder under, A2-n50", isMandatory: true, unit: "mm", inputType: EnumInputType.Input);
            m_a3N50 = RegisterNewNullProperty<double>("A3N50", ValidateData, "Net plating area of the longitudinal bulkheads, including the double bottom girders in line,A3-n50", isMandatory: true, unit: "mm", inputType: EnumInputType.Input);
            m_gamma = RegisterNewNullProperty<double>("Gamma", ValidateData, "Gamma,γ", isMandatory: true, unit: "-", inputType: EnumInputType.Input);
            // The null-capable value comes from the type argument double? given to
            // RegisterNewProperty, whereas every other input in this constructor is created by
            // RegisterNewNullProperty<double>.
            m_ratioR = RegisterNewProperty<double?>("RatioR", ValidateData, "Ratio of part load carried by wash bulkheads and floors from longitudinal bulkheads to the double side, r", isMandatory: true, unit: "-", inputType: EnumInputType.Input);
            // FdbN and FdbP are registered beside the single Fdb, which gives three separate force
            // attributes; none of the three is derived from the others in this class.
            m_fdbN = RegisterNewNullProperty<double>("FdbN", ValidateData, "Maximum downward resulting force on the double bottom in a tank, Fdb-n", isMandatory: true, unit: "kN", inputType: EnumInputType.Input);
            m_fdbP = RegisterNewNullProperty<double>("FdbP", ValidateData, "Maximum upward resulting force on the double bottom in a tank, Fdb-p", isMandatory: true, unit: "kN", inputType: EnumInputType.Input);
            // Density and Vct are the only two calls that omit isMandatory, so they take the
            // registration method's default for that flag, while the other 27 pass true.
            m_density = RegisterNewNullProperty<double>("Density", ValidateData, "Density of the liquid in cargo tank, ρL", unit: "t/m3", inputType: EnumInputType.Input);
            m_vct = RegisterNewNullProperty<double>("Vct", ValidateData, "Volume of centre cargo tank , VCT", unit: "m3", inputType: EnumInputType.Input);
        }
        #region Properties
        /// <summary>
        /// Each setter replaces the whole attribute object, not its value, so code that kept a
        /// reference to the object the constructor registered keeps seeing that old object after an
        /// assignment here.
        /// </summary>
        public NDataAttribute<double> RhoL
        {
            get { return m_rhoL; }
            set { m_rhoL = value; }
        }

        public NDataAttribute<double> IPsm
        {
            get { return m_iPsm; }
            set { m_iPsm = value; }
        }

        public NDataAttribute<double> AqN50
        {
            get { return m_aqN50; }
            set { m_aqN50 = value; }
        }

        public NDataAttribute<double> Ns
        {
            get { return m_ns; }
            set { m_ns = value; }
        }

        public NDataAttribute<double> AtN50
        {
            get { return m_atN50; }
            set { m_atN50 = value; }
        }

        public NDataAttribute<double> B80
        {
            get { return m_b80; }
            set { m_b80 = value; }
        }

        public NDataAttribute<double> Hdb
        {
            get { return m_hdb; }
            set { m_hdb = value; }
        }

        public NDataAttribute<double> TMean
        {
            get { return m_tMean; }
            set { m_tMean = value; }
        }

        public NDataAttribute<double> B2
        {
            get { return m_b2; }
            set { m_b2 = value; }
        }

        public NDataAttribute<double> WCwBt
        {
            get { return m_wCwBt; }
            set { m_wCwBt = value; }
        }

        public NDataAttribute<double> WCt
        {
            get { return m_wCt; }
            set { m_wCt = value; }
        }

        public NDataAttribute<double> XBlk
        {
            get { return m_xBlk; }
            set { m_xBlk = value; }
        }

        public NDataAttribute<double> HBlk
        {
            get { return m_hBlk; }
            set { m_hBlk = value; }
        }

        public NDataAttribute<double> Ltk
        {
            get { return m_ltk; }
            set { m_ltk = value; }
        }

        public NDataAttribute<double> F3
        {
            get { return m_f3; }
            set { m_f3 = value; }
        }

        public NDataAttribute<double> N
        {
            get { return m_n; }
            set { m_n = value; }
        }

        public NDataAttribute<double> K3
        {
            get { return m_k3; }
            set { m_k3 = value; }
        }

        public NDataAttribute<double> R
        {
            get { return m_r; }
            set { m_r = value; }
        }

        public NDataAttribute<double> Fdb
        {
            get { return m_fdb; }
            set { m_fdb = value; }
        }

        public NDataAttribute<double> DeltaQ3
        {
            get { return m_deltaQ3; }
            set { m_deltaQ3 = value; }
        }

        public NDataAttribute<double> A1N50
        {
            get { return m_a1N50; }
            set { m_a1N50 = value; }
        }

        public NDataAttribute<double> A2N50
        {
            get { return m_a2N50; }
            set { m_a2N50 = value; }
        }

        public NDataAttribute<double> A3N50
        {
            get { return m_a3N50; }
            set { m_a3N50 = value; }
        }

        public NDataAttribute<double> FdbP
        {
            get { return m_fdbP; }
            set { m_fdbP = value; }
        }

        public NDataAttribute<double> FdbN
        {
            get { return m_fdbN; }
            set { m_fdbN = value; }
        }

        /// <summary>
        /// RatioR is the only property typed DataAttribute&lt;double?&gt;, so a reader has to allow
        /// for a null value instead of assuming a double is present.
        /// </summary>
        public DataAttribute<double?> RatioR
        {
            get { return m_ratioR; }
            set { m_ratioR = value; }
        }

        public NDataAttribute<double> Gamma
        {
            get { return m_gamma; }
            set { m_gamma = value; }
        }

        /// <summary>
        /// Density and RhoL are separate attributes, so a value assigned through one is not visible
        /// through the other.
        /// </summary>
        public NDataAttribute<double> Density
        {
            get { return m_density; }
            set { m_density = value; }
        }

        /// <summary>
        /// This is the last of 29 properties, one for each backing field declared above, and each
        /// property has the same type as its field.
        /// </summary>
        public NDataAttribute<double> Vct
        {
            get { return m_vct; }
            set { m_vct = value; }
        }

        #endregion
    }
}
