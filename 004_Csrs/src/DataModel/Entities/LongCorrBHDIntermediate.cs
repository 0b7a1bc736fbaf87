using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System.Collections.Generic;
using System.Net.Configuration;
using System.Windows;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// This class defines the properties required for Longitudinal corrugation Bulkhead calculation
    /// </summary>
    public class LongCorrBHDIntermediate : BaseItem
    {
        /// <summary>The bulkhead entity this intermediate belongs to (LSLongCorrBHD binds itself as its parent).</summary>
        public BaseItem GetBhdEntity() => Parent;

        /// <summary>
        /// Strake ID
        /// </summary>
        private NDataAttribute<int> m_strakeID;
        /// <summary>
        /// Section modulus required
        /// </summary>
        private NDataAttribute<double> m_sm;
        /// <summary>
        /// Web thickness required due to minimum
        /// </summary>
        private NDataAttribute<double> m_twmin;
        /// <summary>
        /// Web thickness required due to sloshing pressure
        /// </summary>
        private NDataAttribute<double> m_twslh;
        /// <summary>
        /// Flange net thickness required due to minimum thickness
        /// </summary>
        private NDataAttribute<double> m_tfmin;
        /// <summary>
        /// Web thickness required due to lateral pressure
        /// </summary>
        private NDataAttribute<double> m_tw_p;
        /// <summary>
        /// Flange thickness required due to lateral pressure
        /// </summary>
        private NDataAttribute<double> m_tf_p;
        /// <summary>
        /// Net required thickness within two-third of the corrugation length based on required section modulus
        /// </summary>
        private NDataAttribute<double> m_tn_z;
        /// <summary>
        /// Dominant load parameters for pressure calculation
        /// </summary>
        private DominantParameters m_dominantParameters_Pressure;
        /// <summary>
        /// Dominant load parameters for section modulus calculation
        /// </summary>
        private LCBDominantParameters m_dominantParameters_SectionModulus;
        /// <summary>
        /// Dominant load parameters for web thickness calculation
        /// </summary>
        private LCBDominantParameters m_dominantParameters_WebThickness;
        /// <summary>
        /// Dominant load parameters for flange1 thickness calculation
        /// </summary>
        private LCBDominantParameters m_dominantParameters_Flange1Thickness;
        /// <summary>
        /// Dominant load parameters for flange2 thickness calculation
        /// </summary>
        private LCBDominantParameters m_dominantParameters_Flange2Thickness;
        /// <summary>
        /// Required depth of corrugation
        /// </summary>
        private NDataAttribute<double> m_dreq;
        /// <summary>
        /// Required net thickness due to section modulus
        /// </summary>
        private NDataAttribute<double> m_treq;
        /// <summary>
        /// Net required thickness above two-third of the corrugation length based on required section modulus
        /// </summary>
        private NDataAttribute<double> m_tn_u;
        /// <summary>
        /// Points to evaluate for loadsets
        /// </summary>
        private List<LCBIntermLoadSet> m_lcbIntermLoadsets;
        /// <summary>
        /// Points to evaluate for pressure check
        /// </summary>
        private List<Point3D> m_lcpPoints;
        /// <summary>
        /// Net section modulus at the upper end
        /// </summary>
        private NDataAttribute<double> m_max_Zcg_u;
        /// <summary>
        /// Maximum net section modulus
        /// </summary>
        private NDataAttribute<double> m_Zcg_c;
        /// <summary>
        /// LCB details
        /// </summary>
        private LCBDetailWindow m_lcbDetails;
        /// <summary>
        /// Net minimum thickness of corrugation panel, tn req
        /// </summary>
        private NDataAttribute<double> m_tn;
        /// <summary>
        /// Parameters for lower flange
        /// </summary>
        private LCBFlangeParameters m_flange1;
        /// <summary>
        /// Parameters for upper flange
        /// </summary>
        private LCBFlangeParameters m_flange2;
        /// <summary>
        /// Upper Z coordinate
        /// </summary>
        private NDataAttribute<double> m_zu;
        /// <summary>
        /// Lower Z coordinate
        /// </summary>
        private NDataAttribute<double> m_zl;
        /// <summary>
        /// Required net thickness of web
        /// </summary>
        private NDataAttribute<double> m_ta;
        /// <summary>
        /// Required net thickness of flange1
        /// </summary>
        private NDataAttribute<double> m_tb;
        /// <summary>
        /// Required net thickness of flange2
        /// </summary>
        private NDataAttribute<double> m_tc;
        /// <summary>
        ///  Required net web thickness due to shear force
        /// </summary>
        private NDataAttribute<double> m_tw_shr;
        /// <summary>
        /// Permissible coefficient applicable to bending stress
        /// </summary>
        private NDataAttribute<double> m_cs_cg;
        /// <summary>
        /// Maximum ratio (P/Ccb) in any loadset
        /// </summary>
        private NDataAttribute<double> m_riMax;
        /// <summary>
        /// vertical bending moment at lower end of corrugation
        /// </summary>
        private NDataAttribute<double> m_mcg_l_max;
        /// <summary>
        /// vertical bending moment at mid length of corrugation
        /// </summary>
        private NDataAttribute<double> m_mcg_m_max;
        /// <summary>
        /// Treecomponent for LCB result window
        /// </summary>
        private TreeComponent m_LCBTree;

        /// <summary>
        /// Every scalar result is registered here with a display label and unit, so each one exists
        /// from construction even before the calculation fills in a value.
        /// </summary>
        public LongCorrBHDIntermediate()
        {
            // The property name given to registration must match the public property, which is why
            // nameof is used; a rename of the property then keeps the registration in step.
            m_strakeID = RegisterNewNullProperty<int>(nameof(StrakeID), ValidateData, "Strake ID");
            // Unlike its neighbours this key is a literal string that differs from the property
            // name SM, so renaming either side will not keep them matched.
            m_sm = RegisterNewNullProperty<double>("SectionModulus", ValidateData, "Required section modulus Zcg", "cm3");

            m_twmin = RegisterNewNullProperty<double>(nameof(Twmin), ValidateData, "Required net web thickness, tw due to minimum thickness", "mm");
            m_twslh = RegisterNewNullProperty<double>(nameof(Twslh), ValidateData, "Required net web thickness, tw due to sloshing pressure", "mm");
            m_tfmin = RegisterNewNullProperty<double>(nameof(Tfmin), ValidateData, "Required net flange thickness, tf due to minimum thickness", "mm");
            m_tw_p = RegisterNewNullProperty<double>(nameof(Tw_p), ValidateData, "Required net web thickness, tw-p (based on lateral pressure)", "mm");
            m_tf_p = RegisterNewNullProperty<double>(nameof(Tf_p), ValidateData, "Required net flange thickness, tf-p (based on lateral pressure)", "mm");
            // Tn_z covers the lower two-thirds of the corrugation length and Tn_u the part above
            // it, so the two are kept as separate results rather than one thickness.
            m_tn_z = RegisterNewNullProperty<double>(nameof(Tn_z), ValidateData, "Required net thickness within two-third of the corrugation length based on required section modulus, tn-z", "mm");
            m_dreq = RegisterNewNullProperty<double>(nameof(Dreq), ValidateData, "Depth of corrugation, dcg", "mm");
            m_treq = RegisterNewNullProperty<double>(nameof(Treq), ValidateData, "Required thickness based on section modulus", "mm");
            m_tn_u = RegisterNewNullProperty<double>(nameof(Tn_u), ValidateData, "Required net thickness above two-third of the corrugation length based on required section modulus, tn-u", "mm");
            
            // The loadset list starts empty rather than null, so callers can add to it or loop
            // over it without a null check.
            m_lcbIntermLoadsets = new List<LCBIntermLoadSet>();
            // The 5 is only a starting capacity for the list; the list still begins empty and can
            // grow past five points.
            m_lcpPoints = new List<Point3D>(5);
            // The stray second semicolon is an empty statement and has no effect.
            m_max_Zcg_u = RegisterNewNullProperty<double>(nameof(Max_Zcg_u), ValidateData, "Net section modulus at upper end, Zcg-u", "cm3"); ;
            m_Zcg_c = RegisterNewNullProperty<double>(nameof(Zcg_c), ValidateData, "Maximum net section modulus, Zcg-c", "cm3");
            // The detail window is created up front so result code can fill it without a null
            // check.
            m_lcbDetails = new LCBDetailWindow();
            // The label says this is based on pressure, while the field and property comments call
            // it the net minimum thickness, so the label is what the result window will show.
            m_tn = RegisterNewNullProperty<double>(nameof(Tn), ValidateData,"Required thickness based on pressure, tn", "mm"); ;
            // Ta, Tb and Tc hold the required web, flange-1 and flange-2 thicknesses, matching the
            // web, flange-1 and flange-2 dominant-parameter holders set up below.
            m_ta = RegisterNewNullProperty<double>(nameof(Ta), ValidateData, "Required web thickness, tw_req", "mm");
            m_tb = RegisterNewNullProperty<double>(nameof(Tb), ValidateData, "Required flange-1 thickness, tf1_req ", "mm");
            m_tc = RegisterNewNullProperty<double>(nameof(Tc), ValidateData, "Required flange-2 thickness, tf2_req ", "mm");
            m_zu = RegisterNewNullProperty<double>(nameof(Zu), ValidateData, "Upper Z coordinate", "mm");
            m_zl = RegisterNewNullProperty<double>(nameof(Zl), ValidateData, "Lower Z coordinate", "mm");

            // The 15% in the label marks the end zones of the corrugation length where the shear
            // check applies.
            m_tw_shr = RegisterNewNullProperty<double>(nameof(Tw_shr), ValidateData, "Required net thickness within 15% of the corrugation length subjected to shear force, tw-shr", "mm");
            // A dash as the unit marks a dimensionless coefficient or ratio.
            m_cs_cg = RegisterNewNullProperty<double>(nameof(Cs_cg), ValidateData, "Permissible bending stress coefficient applicable", "-");
            // The ratio R is the largest value of P/Ccb found across all loadsets.
            m_riMax = RegisterNewNullProperty<double>(nameof(RiMax), ValidateData, "Maximum ratio (P/Ccb), R", "-");
            m_mcg_l_max = RegisterNewNullProperty<double>(nameof(Mcg_l_max), ValidateData, "Vertical bending moment at lower end, Mcg_l ", "kNm");
            m_mcg_m_max = RegisterNewNullProperty<double>(nameof(Mcg_m_max), ValidateData, "Vertical bending moment at midlength of corrugation, Mcg_m ", "kNm");

            // Flange1 is the lower flange and Flange2 the upper flange, so each gets its own set
            // of flange results.
            m_flange1 = new LCBFlangeParameters();
            m_flange2 = new LCBFlangeParameters();

            // Pressure uses the base DominantParameters type, while the other checks use
            // LCBDominantParameters, which adds the end pressures and the bending moment.
            m_dominantParameters_Pressure = new DominantParameters();
            // Each check keeps its own governing load case, because a different loadset can govern
            // each of them.
            m_dominantParameters_SectionModulus = new LCBDominantParameters();
            m_dominantParameters_WebThickness = new LCBDominantParameters();
            m_dominantParameters_Flange1Thickness = new LCBDominantParameters();
            m_dominantParameters_Flange2Thickness = new LCBDominantParameters();
        }
        /// <summary>
        /// Strake ID
        /// </summary>
        public NDataAttribute<int> StrakeID
        {
            // The setter replaces the whole attribute object, including its registered label and
            // unit, so any replacement should be registered the same way.
            get { return m_strakeID; }
            set { m_strakeID = value; }
        }
        /// <summary>
        /// Section modulus required
        /// </summary>
        public NDataAttribute<double> SM
        {
            get { return m_sm; }
            set { m_sm = value; }
        }
        /// <summary>
        /// Web thickness required due to minimum
        /// </summary>
        public NDataAttribute<double> Twmin
        {
            get { return m_twmin; }
            set { m_twmin = value; }
        }
        /// <summary>
        /// Web thickness required due to sloshing pressure
        /// </summary>
        public NDataAttribute<double> Twslh
        {
            get { return m_twslh; }
            set { m_twslh = value; }
        }
        /// <summary>
        /// Flange thickness required due to minimum
        /// </summary>
        public NDataAttribute<double> Tfmin
        {
            get { return m_tfmin; }
            set { m_tfmin = value; }
        }
        /// <summary>
        /// Web thickness required due to lateral pressure
        /// </summary>
        public NDataAttribute<double> Tw_p
        {
            get { return m_tw_p; }
            set { m_tw_p = value; }
        }
        /// <summary>
        /// Flange thickness required due to lateral pressure
        /// </summary>
        public NDataAttribute<double> Tf_p
        {
            get { return m_tf_p; }
            set { m_tf_p = value; }
        }
        /// <summary>
        /// Net required thickness within two-third of the corrugation length based on required section modulus
        /// </summary>
        public NDataAttribute<double> Tn_z
        {
            get { return m_tn_z; }
            set { m_tn_z = value; }
        }
        /// <summary>
        /// Required depth of corrugation
        /// </summary>
        public NDataAttribute<double> Dreq
        {
            get { return m_dreq; }
            set { m_dreq = value; }
        }
        /// <summary>
        /// Required net thickness due to section modulus
        /// </summary>
        public NDataAttribute<double> Treq
        {
            get { return m_treq; }
            set { m_treq = value; }
        }
        /// <summary>
        /// Magnitude of lateral pressure based on which the other sloshing pressure will be determined
        /// </summary>
        public DominantParameters DominanceParameters_Pressure
        {
            // This is the only dominant-parameter property that uses the base type, so the end
            // pressures and moment are not available on it.
            get { return m_dominantParameters_Pressure; }
            set { m_dominantParameters_Pressure = value; }
        }
        /// <summary>
        /// Dominant loadset and LCB parameters for section modulus calc.
        /// </summary>
        public LCBDominantParameters DominantParameters_SectionModulus
        {
            get { return m_dominantParameters_SectionModulus; }
            set { m_dominantParameters_SectionModulus = value; }
        }
        /// <summary>
        /// Dominant loadset and LCB web thickness parameters for calculation of flange thickness
        /// </summary>
        public LCBDominantParameters DominantParameters_WebThickness
        {
            get { return m_dominantParameters_WebThickness; }
            set { m_dominantParameters_WebThickness = value; }
        }
        /// <summary>
        /// Dominant loadset and LCB web thickness parameters for calculation of flange thickness
        /// </summary>
        public LCBDominantParameters DominantParameters_Flange1Thickness
        {
            get { return m_dominantParameters_Flange1Thickness; }
            set { m_dominantParameters_Flange1Thickness = value; }
        }
        /// <summary>
        /// Dominant loadset and LCB web thickness parameters for calculation of flange thickness
        /// </summary>
        public LCBDominantParameters DominantParameters_Flange2Thickness
        {
            get { return m_dominantParameters_Flange2Thickness; }
            set { m_dominantParameters_Flange2Thickness = value; }
        }

        /// <summary>
        /// Net required thickness above two-third of the corrugation length based on required section modulus
        /// </summary>
        public NDataAttribute<double> Tn_u
        {
            get { return m_tn_u; }
            set { m_tn_u = value; }
        }
        /// <summary>
        /// Loadsets to evaluate for LCB calculation
        /// </summary>
        public List<LCBIntermLoadSet> IntermLoadSets => LcbIntermLoadsets;

        public List<LCBIntermLoadSet> LcbIntermLoadsets
        {
            // The setter can replace the list that was created empty in the constructor; if null
            // is assigned, readers will get null back.
            get { return m_lcbIntermLoadsets; }
            set { m_lcbIntermLoadsets = value; }
        }
        /// <summary>
        /// Points to evaluate for pressure check
        /// </summary>
        // The load points and load sets under the names the load set calculator reads them, and
        // the report nodes it gathers the load sets' pressures under.
        public List<Point3D> LcbInterPiont => LCPPoints;
        public List<LCBIntermLoadSet> LCBInterLoadSet { get => LcbIntermLoadsets; set => LcbIntermLoadsets = value; }
        public DataAttribute<double> CorrugationLength { get; } = new DataAttribute<double>(0.0, "Internal pressure of the load sets", "kN/m2");
        public DataAttribute<double> LowerMoment { get; } = new DataAttribute<double>(0.0, "Maximum pressure of the load sets", "kN/m2");
        public DataAttribute<double> MidMoment { get; } = new DataAttribute<double>(0.0, "Average internal pressure of the load sets", "kN/m2");
        public DataAttribute<double> UpperMoment { get; } = new DataAttribute<double>(0.0, "Intact internal pressure of the load sets", "kN/m2");
        public DataAttribute<double> ShearForce { get; } = new DataAttribute<double>(0.0, "Intact dynamic pressure of the load sets", "kN/m2");

        public List<Point3D> LCPPoints
        {
            // Assigning a new list here drops the starting capacity that the constructor set.
            get { return m_lcpPoints; }
            set { m_lcpPoints = value; }
        }
        /// <summary>
        /// Net section modulus at the upper end
        /// </summary>
        public NDataAttribute<double> Max_Zcg_u
        {
            get { return m_max_Zcg_u; }
            set { m_max_Zcg_u = value; }
        }
        /// <summary>
        /// Maximum net section modulus
        /// </summary>
        public NDataAttribute<double> Zcg_c
        {
            get { return m_Zcg_c; }
            set { m_Zcg_c = value; }
        }
        /// <summary>
        /// LCB result details
        /// </summary>
        public LCBDetailWindow LcbDetails
        {
            get { return m_lcbDetails; }
            set { m_lcbDetails = value; }
        }
        /// <summary>
        /// Net minimum thickness of corrugation panel, tn req
        /// </summary>
        public NDataAttribute<double> Tn
        {
            get { return m_tn; }
            set { m_tn = value; }
        }
        /// <summary>
        /// Parameters for lower flange
        /// </summary>
        public LCBFlangeParameters Flange1
        {
            get { return m_flange1; }
            set { m_flange1 = value; }
        }
        /// <summary>
        /// Parameters for upper flange
        /// </summary>
        public LCBFlangeParameters Flange2
        {
            get { return m_flange2; }
            set { m_flange2 = value; }
        }
        /// <summary>
        /// Upper Z coordinate
        /// </summary>
        public NDataAttribute<double> Zu
        {
            get { return m_zu; }
            set { m_zu = value; }
        }
        /// <summary>
        /// Lower Z coordinate
        /// </summary>
        public NDataAttribute<double> Zl
        {
            get { return m_zl; }
            set { m_zl = value; }
        }
        /// <summary>
        /// Required net thickness of web
        /// </summary>
        public NDataAttribute<double> Ta
        {
            get { return m_ta; }
            set { m_ta = value; }
        }
        /// <summary>
        /// Required net thickness of flange1
        /// </summary>
        public NDataAttribute<double> Tb
        {
            get { return m_tb; }
            set { m_tb = value; }
        }
        /// <summary>
        /// Required net thickness of flangev2
        /// </summary>
        public NDataAttribute<double> Tc
        {
            get { return m_tc; }
            set { m_tc = value; }
        }
        /// <summary>
        /// Required net web thickness due to shear force
        /// </summary>
        public NDataAttribute<double> Tw_shr
        {
            get { return m_tw_shr; }
            set { m_tw_shr = value; }
        }
        /// <summary>
        /// Permissible coefficient applicable to bending stress
        /// </summary>
        public NDataAttribute<double> Cs_cg
        {
            get { return m_cs_cg; }
            set { m_cs_cg = value; }
        }
        /// <summary>
        /// Maximum ratio (P/Ccb) in any loadset
        /// </summary>
        public NDataAttribute<double> RiMax
        {
            get { return m_riMax; }
            set { m_riMax = value; }
        }
        /// <summary>
        /// vertical bending moment at lower end of corrugation
        /// </summary>
        public NDataAttribute<double> Mcg_l_max
        {
            get { return m_mcg_l_max; }
            set { m_mcg_l_max = value; }
        }
        /// <summary>
        /// vertical bending moment at mid length of corrugation
        /// </summary>
        public NDataAttribute<double> Mcg_m_max
        {
            get { return m_mcg_m_max; }
            set { m_mcg_m_max = value; }
        }
        /// <summary>
        /// LCB Tree for result window
        /// </summary>
        public TreeComponent LCBTree
        {
            // This is the only reference-type member that the constructor does not create, so it
            // stays null until it is set.
            get { return m_LCBTree; }
            set { m_LCBTree = value; }
        }

        /// <summary>
        /// The pressure at the load calculation point this result belongs to, and the spacing
        /// along the bulkhead as given and as the scantling uses it (reduced by 1/sqrt(3)).
        /// </summary>
        public DataAttribute<double> P_Intm { get; set; } = new DataAttribute<double>(0.0, "Pressure at the load calculation point, P", "kN/m2");
        public DataAttribute<double> SAlongLCB { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> CalculatedSAlongLCB { get; set; } = new DataAttribute<double>(0.0);
    }
}
