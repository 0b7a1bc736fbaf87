/*
 * Holds the inputs and results of plate-thickness checks for longitudinal bulkheads and deck and
 * bilge panels, as NDataAttribute<double> values on a BaseItem entity. The fourteen properties
 * backed by private fields are created in the constructor through RegisterNewNullProperty. Each
 * gets its name, the base ValidateData validator, a description and a unit, so it starts out
 * registered with the base class. The shear-buckling and shear-flow properties are instead
 * auto-properties given a fresh NDataAttribute<double> at construction, without that registration.
 * Three JSON-ignored aliases expose existing registered attributes under the shear flow report's
 * names rather than holding values of their own.
 */
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    public class LBDEppThicknessInfo : BaseItem
    {
        #region for N1 15.1.5 E.2 minimum thickness of bulkhead plate(i)
        private NDataAttribute<double> m_lstk;
        /// <summary>
        /// Each setter of this form only swaps the backing field. It does not call
        /// RegisterNewNullProperty, so a replacement instance is not registered the way the
        /// constructor's instance is.
        /// </summary>
        public NDataAttribute<double> Lstk
        {
            get { return m_lstk; }
            set { m_lstk = value; }
        }

        private NDataAttribute<double> m_hk;        
        public NDataAttribute<double> Hk
        {
            get { return m_hk; }
            set { m_hk = value; }
        }
        private NDataAttribute<double> m_hk1;     
        public NDataAttribute<double> Hk1
        {
            get { return m_hk1; }
            set { m_hk1 = value; }
        }
        private NDataAttribute<double> m_tsiN50;
        public NDataAttribute<double> TsiN50
        {
            get { return m_tsiN50; }
            set { m_tsiN50 = value; }
        }
        private NDataAttribute<double> m_pStk;
        public NDataAttribute<double> PStk
        {
            get { return m_pStk; }
            set { m_pStk = value; }
        }
        private NDataAttribute<double> m_fStk;

        public NDataAttribute<double> FStk
        {
            get { return m_fStk; }
            set { m_fStk = value; }
        }
        private NDataAttribute<double> m_qStk;        
        public NDataAttribute<double> QStk
        {
            get { return m_qStk; }
            set { m_qStk = value; }
        }
        private NDataAttribute<double> m_tauhStik;
        
        public NDataAttribute<double> TauhStik
        {
            get { return m_tauhStik; }
            set { m_tauhStik = value; }
        }
        private NDataAttribute<double> m_zp;        
        public NDataAttribute<double> Zp
        {
            get { return m_zp; }
            set { m_zp = value; }
        }
        private NDataAttribute<double> m_deltaT;
      
        public NDataAttribute<double> DeltaT
        {
            get { return m_deltaT; }
            set { m_deltaT = value; }
        }
        private NDataAttribute<double> m_tSfi;

        public NDataAttribute<double> TSfi
        {
            get { return m_tSfi; }
            set { m_tSfi = value; }
        }
        #endregion

        #region for minimum longitudinal plate thickness Eq. N4.1.3 E.11 E.12
        private NDataAttribute<double> m_zStk;
        public NDataAttribute<double> ZStk
        {
            get { return m_zStk; }
            set { m_zStk = value; }
        }

        private NDataAttribute<double> m_bStk;
        public NDataAttribute<double> BStk
        {
            get { return m_bStk; }
            set { m_bStk = value; }
        }

        private NDataAttribute<double> m_httk;
        public NDataAttribute<double> Httk
        {
            get { return m_httk; }
            set { m_httk = value; }
        }
        #endregion      

        #region shear buckling of deck and bilge panels (hull girder shear assessment)
        /// <summary>
        /// These are initialised inline, so they are not null after construction unless a caller
        /// assigns null. Unlike the field-backed properties above, they get no name, description,
        /// unit or ValidateData hookup from this class.
        /// </summary>
        public NDataAttribute<double> RequiredThickness { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> OfferedThickness { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> GrossThickness { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> NetThickness { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> CorrosionAddition { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> PlateLength { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> PlateBreadth { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> AspectRatio { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> BucklingFactor { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> ReductionFactor { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> ShearBucklingCapacity { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> DeckStrakeLength { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> BilgeKeelStrakeLength { get; set; } = new NDataAttribute<double>();
        #endregion

        #region thickness criteria as the shear flow calculator's report names them (CSR Pt 1 Ch 5 Sec 1 [3.4]-[3.5])
        /// <summary>
        /// The alias getter reads TsiN50 on every call, so it returns whatever instance TsiN50
        /// holds at that moment, including one assigned later through its setter. Changing the
        /// alias's value changes TsiN50. JsonIgnore stops Newtonsoft from writing the same value
        /// twice under two names.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> TMin => TsiN50;
        /// <summary>
        /// This is the same object as TSfi, the effective net bulkhead thickness, exposed under the
        /// report's name.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> TBulkhead => TSfi;
        /// <summary>
        /// This is the same object as DeltaT, the thickness deduction for plate i, so a correction
        /// written here is read back through DeltaT.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> ShearCorrection => DeltaT;
        /// <summary>
        /// Unlike the three aliases above, these hold their own instances and are not marked
        /// JsonIgnore.
        /// </summary>
        public NDataAttribute<double> DesignShearForce { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> TLocal { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> CorrectionTerm { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> CargoTerm { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> BallastTerm { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> ShearFlowRatio { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> StressFactor { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> LengthTerm { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> BreadthTerm { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> HeightTerm { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> DraftTerm { get; set; } = new NDataAttribute<double>();
        #endregion
        /// <summary>
        /// Every field-backed property stays null until this constructor assigns it. Registration
        /// order here does not follow declaration order, and Lstk is registered last.
        /// </summary>
        public LBDEppThicknessInfo()
        {
            #region for N1 15.1.5 E.2 minimum thickness of bulkhead plate(i)
            // The units follow the descriptions: thicknesses in mm, distances and coordinates in
            // m, forces in kN, pressure in kN/m2 and shear stress in N/mm2. A calculation that
            // mixes them must convert; for example, a 12 mm thickness is 0.012 m when compared
            // with Zp.
            m_tSfi = base.RegisterNewNullProperty<double>(nameof(TSfi), base.ValidateData, "Effective net thickness for longitudinal bulkheads between cargo tanks, tsfi", "mm");
            m_deltaT = base.RegisterNewNullProperty<double>(nameof(DeltaT), base.ValidateData, "Thickness deduction for plate i, tΔi", "mm");
            m_zp = base.RegisterNewNullProperty<double>(nameof(Zp), base.ValidateData, "Vertical distance from the lower edge of plate to base line, zp", "m");
            m_tauhStik = base.RegisterNewNullProperty<double>(nameof(TauhStik), base.ValidateData, "Shear stress in plate i, τsti-k", "N/mm2");
            m_qStk = base.RegisterNewNullProperty<double>(nameof(QStk), base.ValidateData, "Shear force on the longitudinal bulkhead from the stringer in loaded condition, Qst-k", "kN");
            m_fStk = base.RegisterNewNullProperty<double>(nameof(FStk), base.ValidateData, "Total stringer supporting force in way of a longitudinal bulkhead, Fst-k", "kN");
            m_pStk = base.RegisterNewNullProperty<double>(nameof(PStk), base.ValidateData, "Pressure on stringer k, Pst-k", "kN/m2");
            // Hk and Hk1 are the spacings below and above the stringer, and Httk's description is
            // built from them.
            m_hk = base.RegisterNewNullProperty<double>(nameof(Hk), base.ValidateData, "Vertical distance from the considered stringer to the stringer below, hk", "m");
            // Registered in m, like Hk, so the two spacings share one unit.
            m_hk1 = base.RegisterNewNullProperty<double>(nameof(Hk1), base.ValidateData, "Vertical distance from the considered stringer to the stringer above, hk-1", "m");
            m_tsiN50 = base.RegisterNewNullProperty<double>(nameof(TsiN50), base.ValidateData, "Effective net thickness for longitudinal bulkheads between cargo tanks within the area of stringers, tsti-k-n50", "mm");
            #endregion

            #region for minimum longitudinal plate thickness Eq N4.1.3 E.11 E.12
            // The stringer geometry below (ZStk, BStk, Httk, Lstk) is registered in metres, so it
            // shares units with Zp, Hk and Hk1.
            m_zStk = base.RegisterNewNullProperty<double>(nameof(ZStk), base.ValidateData, "Z coordinate of the stringer k, zst-k", "m");
            m_bStk = base.RegisterNewNullProperty<double>(nameof(BStk), base.ValidateData, "Load breadth acting on stringer k, bst-k", "m");
            // The load area runs from hk/2 below the stringer to hk-1/2 above it. With hk = 3 m
            // and hk-1 = 2 m, it spans 1.5 m below and 1 m above, 2.5 m in all, and Httk is
            // measured from the tank top to its midpoint.
            m_httk = base.RegisterNewNullProperty<double>(nameof(Httk), base.ValidateData, "Height from the top of the tank to the midpoint of the load area between hk/2 below and hk -1/2 above the stringer k, httk", "m");
            // Lstk is declared with the bulkhead-plate group but registered in this
            // longitudinal-plate block.
            m_lstk = base.RegisterNewNullProperty<double>(nameof(Lstk), base.ValidateData, "Connection length of stringer k, Lst – k", "m");
            #endregion
        }
    }
}
