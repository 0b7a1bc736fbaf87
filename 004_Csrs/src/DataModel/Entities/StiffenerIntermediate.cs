/*
 * Holds the inputs and results of one intermediate stiffener check as a set of attribute objects
 * that other code fills and reads; the class itself computes nothing. The constructor registers
 * most numeric results, and the slenderness text, through the base item's registration methods.
 * Each registration gets a name, the shared ValidateData callback, a description and a unit or a
 * false/null pair, and every one is passed EnumInputType.NotAnInput. Public properties expose
 * these objects for reading or replacing. Alias properties at the end give some of the same
 * objects other names and carry JsonIgnore, so each value is written to JSON only once.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The class used to hold the Intermediate Stiffener
    /// </summary>
    public class StiffenerIntermediate : BaseItem
    {
        #region Private Properties
        /// <summary>
        /// Never created by the constructor, so YZ returns null until a caller assigns a point;
        /// readers must check for null before using it.
        /// </summary>
        private Point3D m_yz = null;
        private NDataAttribute<double> m_zNet = null;
        private NDataAttribute<double> m_zIL = null;
        private NDataAttribute<double> m_zslosh = null;
        private NDataAttribute<double> m_twNetReq = null;
        private NDataAttribute<double> m_twMinReq = null;
        private NDataAttribute<double> m_twMaxReq = null;
        private NDataAttribute<double> m_twILReq = null;
        private NDataAttribute<double> m_tfMin = null;
        private NDataAttribute<double> m_l2 = null;
        private NDataAttribute<double> m_miReq = null;
        private NDataAttribute<double> m_s = null;
        private NDataAttribute<double> m_tp = null;
        /// <summary>
        /// The only array-valued slot, registered through RegisterNewProperty, so it is a
        /// DataAttribute rather than an NDataAttribute like the numeric slots around it.
        /// </summary>
        private DataAttribute<double[]> m_platepts = null;
        private NDataAttribute<double> m_cumulativeFD = null;
        private NDataAttribute<double> m_fatigueSR = null;
        private NDataAttribute<double> m_MSE = null;
        private NDataAttribute<double> m_buFactor = null;
        private NDataAttribute<double> m_sigmaa = null;
        private NDataAttribute<double> m_sigmab = null;
        private NDataAttribute<double> m_sigmaw = null;
        private DataAttribute<string> m_slenderness = null;
        private NDataAttribute<double> m_tw = null;
        private NDataAttribute<double> m_tf = null;
        private NDataAttribute<double> m_corrosionAddition = null;
        private NDataAttribute<double> m_tc1 = null;
        private NDataAttribute<double> m_tc2 = null;
        /// <summary>
        /// Left null by the constructor, unlike the compartment list; code must assign it through
        /// IntermediateLoadSetList or LoadSets before iterating it.
        /// </summary>
        private List<IntermediateLoadSet> m_lstIntermediateLoadSetList = null;
        private NDataAttribute<double> m_secondaryStiffSpacing = null;
        private NDataAttribute<double> m_lshr = null;
        private NDataAttribute<double> m_lbdg = null;
        private NDataAttribute<double> m_twSlen = null;
        private NDataAttribute<double> m_tfSlen = null;
        private NDataAttribute<double> m_twImpact = null;
        private NDataAttribute<double> m_zImpact = null;
        private NDataAttribute<double> m_tw1 = null;
        private NDataAttribute<double> m_ZPlasticOff = null;
        private NDataAttribute<double> m_fshr = null;
        private NDataAttribute<double> m_dshr = null;
        private NDataAttribute<double> m_fbdg = null;
        private NDataAttribute<double> m_fbdgSloshing = null;
        private NDataAttribute<double> m_hstf = null;
        /// <summary>
        /// Plain objects created with new in the constructor rather than registered as attribute
        /// slots, so they are non-null after construction unless a setter replaces them.
        /// </summary>
        private DominantParameters m_Dominant_T;
        private DominantParameters m_Dominant_Z;
        private NDataAttribute<double> m_cSlendrnes = null;
        private NDataAttribute<double> m_areaEff = null;
        private NDataAttribute<double> m_effAreaPlate = null;
        private NDataAttribute<double> m_sEff = null;
        /// <summary>
        /// Not created by the constructor; StiffTree stays null until a caller supplies a tree.
        /// </summary>
        private TreeComponent m_stiffTree = null;
        /// <summary>
        /// Created empty in the constructor, so enumerating CompartmentInfo or SloshingPrecals on a
        /// fresh instance yields no items instead of throwing.
        /// </summary>
        private List<IntermediateCompartmentInformation> m_compartmentInfo;
        private NDataAttribute<double> m_z = null;
        private NDataAttribute<double> m_zp = null;
        private NDataAttribute<double> m_reh_p = null;
        private NDataAttribute<double> m_zOff = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public StiffenerIntermediate()
        {
            // Each call registers one named result slot with the shared ValidateData callback, a
            // display description and a unit string. The returned object is kept in the field so
            // that the property and the base registration refer to the same slot.
            m_zNet = RegisterNewNullProperty<double>("ZNet", ValidateData, "Required net section modulus, Zreq", "cm3", EnumInputType.NotAnInput);
            m_zIL = RegisterNewNullProperty<double>("ZIL", ValidateData, "Z_IL", "cm3", EnumInputType.NotAnInput);
            m_zslosh = RegisterNewNullProperty<double>("ZSlosh", ValidateData, "Required modulus due to sloshing pressure, z-slosh", "cm3", EnumInputType.NotAnInput);
            m_twNetReq = RegisterNewNullProperty<double>("TwNetReq", ValidateData, "Required net web thickness, tw-req (Based on Pressure)", "mm", EnumInputType.NotAnInput);
            m_twMinReq = RegisterNewNullProperty<double>("TwMinReq", ValidateData, "Required net minimum web thickness, tw-min", "mm", EnumInputType.NotAnInput);
            m_twMaxReq = RegisterNewNullProperty<double>("TwMaxReq", ValidateData, "Required net maximum web thickness, tw-max", "mm", EnumInputType.NotAnInput);
            m_twILReq = RegisterNewNullProperty<double>("TwILReq", ValidateData, "Required IL Web Thickness", "mm", EnumInputType.NotAnInput);
            m_tfMin = RegisterNewNullProperty<double>("TfMin", ValidateData, "Required net minimum flange thickness, tf-min", "mm", EnumInputType.NotAnInput);
            m_l2 = RegisterNewNullProperty<double>("L2", ValidateData, "Rule length, L,but not to taken greater than 300m,L2", "m", EnumInputType.NotAnInput);
            m_miReq = RegisterNewNullProperty<double>("MIReq", ValidateData, "Moment Of inertia required", "m4", EnumInputType.NotAnInput);
            m_s = RegisterNewNullProperty<double>("S", ValidateData, "Primary Stiffener Spacing", "mm", EnumInputType.NotAnInput);
            m_tp = RegisterNewNullProperty<double>("Tp", ValidateData, "Net thickness of the stiffener attached plating,tp", "mm", EnumInputType.NotAnInput);
            m_platepts = RegisterNewProperty<double[]>("AttachedPlatePts", ValidateData, "Plate Points", "mm", EnumInputType.NotAnInput);
            // Uses the overload that takes false and null in place of a unit string. The same form
            // is used for MSE, BUFactor, Slenderness, fbdgSloshing and Reh_p.
            m_cumulativeFD = RegisterNewNullProperty<double>("CumulativeFD", ValidateData, "Cumulative Fatigue Damage", false, null, EnumInputType.NotAnInput);
            m_fatigueSR = RegisterNewNullProperty<double>("FatigueSR", ValidateData, "Fatigue Stress Range", "N/mm2", EnumInputType.NotAnInput);
            m_MSE = RegisterNewNullProperty<double>("MSE", ValidateData, "Mean Stress Effect", false, null, EnumInputType.NotAnInput);
            m_buFactor = RegisterNewNullProperty<double>("BUFactor", ValidateData, "Buckling Utilisation factor", false, null, EnumInputType.NotAnInput);
            m_sigmaa = RegisterNewNullProperty<double>("Sigmaa", ValidateData, "Sigma_a", "N/mm2", EnumInputType.NotAnInput);
            m_sigmab = RegisterNewNullProperty<double>("Sigmab", ValidateData, "Sigma_b", "N/mm2", EnumInputType.NotAnInput);
            m_sigmaw = RegisterNewNullProperty<double>("Sigmaw", ValidateData, "Sigma_w", "N/mm2", EnumInputType.NotAnInput);
            // The only text result; registered with RegisterNewProperty, so it is a
            // DataAttribute<string> and not a nullable numeric slot.
            m_slenderness = RegisterNewProperty<string>("Slenderness", ValidateData, "Slenderness", false, null, EnumInputType.NotAnInput);
            m_tw = RegisterNewNullProperty<double>("Tw", ValidateData, "Web thickness, tw", "mm", EnumInputType.NotAnInput);
            m_tf = RegisterNewNullProperty<double>("Tf", ValidateData, "Net flange thickness,tf", "mm", EnumInputType.NotAnInput);
            m_corrosionAddition = RegisterNewNullProperty<double>("CorrosionAddition", ValidateData, "Corrosion Addition", "mm", EnumInputType.NotAnInput);
            m_tc1 = RegisterNewNullProperty<double>("TC1", ValidateData, "TC1", "mm", EnumInputType.NotAnInput);
            m_tc2 = RegisterNewNullProperty<double>("TC2", ValidateData, "TC2", "mm", EnumInputType.NotAnInput);
            m_secondaryStiffSpacing = RegisterNewNullProperty<double>("SecondaryStiffSpacing", ValidateData, "Siffener spacing, s", "mm", EnumInputType.NotAnInput);
            m_lshr = RegisterNewNullProperty<double>("lshr", ValidateData, "Effective shear span, lshr", "m", EnumInputType.NotAnInput);
            m_lbdg = RegisterNewNullProperty<double>("lbdg", ValidateData, "Effective bending span,lbdg", "m", EnumInputType.NotAnInput);
            m_twSlen = RegisterNewNullProperty<double>("TwSlen", ValidateData, "TwSlen", "mm", EnumInputType.NotAnInput);
            m_tfSlen = RegisterNewNullProperty<double>("TfSlen", ValidateData, "TfSlen", "mm", EnumInputType.NotAnInput);
            m_zImpact = RegisterNewNullProperty<double>("ZImpact", ValidateData, "Required plastic section modulus, Zpl", "cm3", EnumInputType.NotAnInput);
            m_twImpact = RegisterNewNullProperty<double>("TwImpact", ValidateData, "Thickness due to impact pressure, tw", "mm", EnumInputType.NotAnInput);
            m_tw1 = RegisterNewNullProperty<double>("Tw1", ValidateData, "Tw1", "mm", EnumInputType.NotAnInput);
            m_ZPlasticOff = RegisterNewNullProperty<double>("ZPlasticOff", ValidateData, "Plastic offered section modulus, Zpl", "cm3", EnumInputType.NotAnInput);
            m_fshr = RegisterNewNullProperty<double>("fshr", ValidateData, "Shear force distribution factor,fshr", "-", EnumInputType.NotAnInput);
            m_dshr = RegisterNewNullProperty<double>("dshr", ValidateData, "Effective shear depth,dshr", "mm", EnumInputType.NotAnInput);
            m_fbdg = RegisterNewNullProperty<double>("fbdg", ValidateData, "Bending moment factor,fbdg", "-", EnumInputType.NotAnInput);
            m_fbdgSloshing = RegisterNewNullProperty<double>("fbdgSloshing", ValidateData, "fbdgSloshing", false, null, EnumInputType.NotAnInput);
            m_hstf = RegisterNewNullProperty<double>("hstf", ValidateData, "Height of the stiffener, hstf", "mm", EnumInputType.NotAnInput);
            m_cSlendrnes = RegisterNewNullProperty<double>("cSlendrnes", ValidateData, "Slenderness coefficient, C", "-", EnumInputType.NotAnInput);
            m_areaEff = RegisterNewNullProperty<double>("areaEff", ValidateData, "Net sectional area of stiffener including effective attached plate, Aeff", "cm2", EnumInputType.NotAnInput);
            m_effAreaPlate = RegisterNewNullProperty<double>("EffAreaPlate", ValidateData, "Effective area of attached plate", "cm2", EnumInputType.NotAnInput);
            m_sEff = RegisterNewNullProperty<double>("Seff", ValidateData, "Effective width of attached plate,seff", "mm", EnumInputType.NotAnInput);
            // Created here rather than registered, so these three objects carry no name,
            // description or validator from this class.
            m_Dominant_T = new DominantParameters();
            m_Dominant_Z = new DominantParameters();
            m_compartmentInfo = new List<IntermediateCompartmentInformation>();
            m_reh_p = RegisterNewNullProperty<double>("Reh_p", ValidateData, "Minimum specified yield stress of the attached plate to stiffener", false, null, EnumInputType.NotAnInput);
            m_z = RegisterNewNullProperty<double>("Z", ValidateData, "Net section modulus, in way of face plate/free edge of the stiffener, Z", "cm3", EnumInputType.NotAnInput);
            m_zp = RegisterNewNullProperty<double>("Zp", ValidateData, "Net section modulus, in way of the attached plate of stiffener, Zp", "cm3", EnumInputType.NotAnInput);
            m_zOff = RegisterNewNullProperty<double>("ZOff", ValidateData, "Elastic offered section modulus", "cm3", EnumInputType.NotAnInput);
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Calculation Results
        /// </summary>
        public Point3D YZ
        {
            // Returns null until assigned, since the constructor does not create a point.
            get { return m_yz; }
            set { m_yz = value; }
        }

        /// <summary>
        /// A setter here replaces the whole attribute object, not the number inside it.
        /// RequiredSectionModulus reads this property on every call, so it follows such a
        /// replacement.
        /// </summary>
        public NDataAttribute<double> ZNet
        {
            get { return m_zNet; }
            set { m_zNet = value; }
        }

        public NDataAttribute<double> ZIL
        {
            get { return m_zIL; }
            set { m_zIL = value; }
        }

        public NDataAttribute<double> ZSlosh
        {
            get { return m_zslosh; }
            set { m_zslosh = value; }
        }

        /// <summary>
        /// Also readable as RequiredNetThickness, which returns whatever object this property holds
        /// at the time of the call.
        /// </summary>
        public NDataAttribute<double> TwNetReq
        {
            get { return m_twNetReq; }
            set { m_twNetReq = value; }
        }

        public NDataAttribute<double> TwMinReq
        {
            get { return m_twMinReq; }
            set { m_twMinReq = value; }
        }

        public NDataAttribute<double> TwMaxReq
        {
            get { return m_twMaxReq; }
            set { m_twMaxReq = value; }
        }

        public NDataAttribute<double> TwILReq
        {
            get { return m_twILReq; }
            set { m_twILReq = value; }
        }

        public NDataAttribute<double> TfMin
        {
            get { return m_tfMin; }
            set { m_tfMin = value; }
        }

        public NDataAttribute<double> L2
        {
            get { return m_l2; }
            set { m_l2 = value; }
        }

        public NDataAttribute<double> MIReq
        {
            get { return m_miReq; }
            set { m_miReq = value; }
        }

        public NDataAttribute<double> S
        {
            get { return m_s; }
            set { m_s = value; }
        }

        public NDataAttribute<double> Tp
        {
            get { return m_tp; }
            set { m_tp = value; }
        }

        /// <summary>
        /// Holds an array, so the registered slot carries a unit of mm for every element together.
        /// </summary>
        public DataAttribute<double[]> AttachedPlatePts
        {
            get { return m_platepts; }
            set { m_platepts = value; }
        }

        public NDataAttribute<double> CumulativeFD
        {
            get { return m_cumulativeFD; }
            set { m_cumulativeFD = value; }
        }

        public NDataAttribute<double> FatigueSR
        {
            get { return m_fatigueSR; }
            set { m_fatigueSR = value; }
        }

        public NDataAttribute<double> MSE
        {
            get { return m_MSE; }
            set { m_MSE = value; }
        }

        public NDataAttribute<double> BUFactor
        {
            get { return m_buFactor; }
            set { m_buFactor = value; }
        }

        public NDataAttribute<double> Sigmaa
        {
            get { return m_sigmaa; }
            set { m_sigmaa = value; }
        }

        public NDataAttribute<double> Sigmab
        {
            get { return m_sigmab; }
            set { m_sigmab = value; }
        }

        public NDataAttribute<double> Sigmaw
        {
            get { return m_sigmaw; }
            set { m_sigmaw = value; }
        }


        /// <summary>
        /// Textual slenderness result, separate from the numeric coefficient held in CSlendrnes and
        /// SlendernessCoefficent.
        /// </summary>
        public DataAttribute<string> Slenderness
        {
            get { return m_slenderness; }
            set { m_slenderness = value; }
        }

        public NDataAttribute<double> Tw
        {
            get { return m_tw; }
            set { m_tw = value; }
        }

        public NDataAttribute<double> Tf
        {
            get { return m_tf; }
            set { m_tf = value; }
        }

        public NDataAttribute<double> TC2
        {
            get { return m_tc2; }
            set { m_tc2 = value; }
        }

        /// <summary>
        /// JsonIgnore keeps the load-set list out of Newtonsoft serialization. Because the
        /// constructor does not create the list, a deserialized instance has it null until a caller
        /// assigns it again.
        /// </summary>
        [JsonIgnore]
        public List<IntermediateLoadSet> IntermediateLoadSetList
        {
            get { return m_lstIntermediateLoadSetList; }
            set { m_lstIntermediateLoadSetList = value; }
        }
        /// <summary>
        /// Effective shear span, registered in metres, unlike the millimetre thickness slots.
        /// </summary>
        public NDataAttribute<double> Lshr
        {
            get { return m_lshr; }

            set { m_lshr = value; }
        }
        public NDataAttribute<double> Lbdg
        {
            get { return m_lbdg; }

            set { m_lbdg = value; }
        }

        public NDataAttribute<double> TwSlen
        {
            get { return m_twSlen; }

            set { m_twSlen = value; }
        }

        public NDataAttribute<double> TfSlen
        {
            get { return m_tfSlen; }

            set { m_tfSlen = value; }
        }
        public NDataAttribute<double> TwImpact
        {
            get { return m_twImpact; }

            set { m_twImpact = value; }
        }

        public NDataAttribute<double> ZImpact
        {
            get { return m_zImpact; }

            set { m_zImpact = value; }
        }

        public NDataAttribute<double> Tw1
        {
            get { return m_tw1; }

            set { m_tw1 = value; }
        }

        /// <summary>
        /// Plastic offered modulus, paired with the elastic offered modulus in ZOff; both are
        /// registered in cm3.
        /// </summary>
        public NDataAttribute<double> ZPlasticOff
        {
            get { return m_ZPlasticOff; }
            set { m_ZPlasticOff = value; }
        }

        public NDataAttribute<double> Fshr
        {
            get { return m_fshr; }

            set { m_fshr = value; }
        }

        public NDataAttribute<double> Dshr
        {
            get { return m_dshr; }

            set { m_dshr = value; }
        }

        public NDataAttribute<double> Fbdg
        {
            get { return m_fbdg; }

            set { m_fbdg = value; }
        }

        public NDataAttribute<double> FbdgSloshing
        {
            get { return m_fbdgSloshing; }

            set { m_fbdgSloshing = value; }
        }

        public NDataAttribute<double> Hstf
        {
            get { return m_hstf; }

            set { m_hstf = value; }
        }

        /// <summary>
        /// Created in the constructor and not marked JsonIgnore, so it is serialized with the
        /// stiffener. Assigning null through this setter leaves readers without a holder.
        /// </summary>
        public DominantParameters Dominant_T
        {
            get
            {
                return m_Dominant_T;
            }
            set
            {
                m_Dominant_T = value;
            }
        }

        /// <summary>
        /// Same lifetime rules as Dominant_T: created in the constructor, replaceable here and
        /// serialized.
        /// </summary>
        public DominantParameters Dominant_Z
        {
            get
            {
                return m_Dominant_Z;
            }
            set
            {
                m_Dominant_Z = value;
            }
        }

        /// <summary>
        /// Also reachable as SlendernessCoefficent, which reads and writes through this property.
        /// </summary>
        public NDataAttribute<double> CSlendrnes
        {
            get { return m_cSlendrnes; }

            set { m_cSlendrnes = value; }
        }

        public NDataAttribute<double> AreaEff
        {
            get { return m_areaEff; }
            set { m_areaEff = value; }
        }

        public NDataAttribute<double> EffAreaPlate
        {
            get { return m_effAreaPlate; }
            set { m_effAreaPlate = value; }
        }

        public NDataAttribute<double> Seff
        {
            get { return m_sEff; }

            set { m_sEff = value; }
        }

        /// <summary>
        /// Null until set; nothing in this class builds the tree.
        /// </summary>
        public TreeComponent StiffTree
        {
            get { return m_stiffTree; }
            set { m_stiffTree = value; }
        }

        /// <summary>
        /// The same list is returned by SloshingPrecals. Adding an item through either name adds it
        /// to both, and replacing it here redirects that alias too.
        /// </summary>
        public List<IntermediateCompartmentInformation> CompartmentInfo
        {
            get { return m_compartmentInfo; }

            set { m_compartmentInfo = value; }
        }

        /// <summary>
        /// Also exposed as DesignNetModulus, which reads this property on every call.
        /// </summary>
        public NDataAttribute<double> Z
        {
            get { return m_z; }
            set { m_z = value; }
        }

        public NDataAttribute<double> Zp
        {
            get { return m_zp; }
            set { m_zp = value; }
        }

        public NDataAttribute<double> Reh_p
        {
            get { return m_reh_p; }
            set { m_reh_p = value; }
        }

        public NDataAttribute<double> ZOff
        {
            get { return m_zOff; }
            set { m_zOff = value; }
        }
        #endregion

        /// <summary>
        /// Alias for CSlendrnes: getting returns that object and setting replaces it. JsonIgnore
        /// stops the same slot from being written twice.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> SlendernessCoefficent { get => CSlendrnes; set => CSlendrnes = value; }

        /// <summary>The nodes of the stiffener's output tree: the load calculation point with its pressure and
        /// allowable stress inputs, and the sloshing branch with its breadth and height.</summary>
        public DataAttribute<string> OutputNode { get; set; } = new DataAttribute<string>("", "Stiffener", "");
        /// <summary>
        /// Like the other output-tree nodes, this one is built by a property initializer with a
        /// value, a description and a unit rather than registered. No ValidateData callback is
        /// passed, and it starts at an empty string.
        /// </summary>
        public DataAttribute<string> CalculationPoint { get; set; } = new DataAttribute<string>("", "Load calculation point", "");
        /// <summary>
        /// Starts at 0 until set; the pressure is in kN/m2 while the allowable stress below is in
        /// N/mm2, so values combined from the two need converting.
        /// </summary>
        public DataAttribute<double> Pressure { get; set; } = new DataAttribute<double>(0, "Pressure, P", "kN/m2");
        /// <summary>
        /// Starts at 0, so a node that is never filled reports a zero allowable stress rather than
        /// a missing value.
        /// </summary>
        public DataAttribute<double> SigmaAllow { get; set; } = new DataAttribute<double>(0, "Permissible bending stress, sigma_allow", "N/mm2");
        /// <summary>
        /// Load per unit length in kN/m, as opposed to the pressure per unit area above it.
        /// </summary>
        public DataAttribute<double> DistributedLoad { get; set; } = new DataAttribute<double>(0, "Distributed load", "kN/m");
        /// <summary>
        /// Height in metres, starting at 0 until a caller fills it.
        /// </summary>
        public DataAttribute<double> MaximumLoadHeight { get; set; } = new DataAttribute<double>(0, "Maximum load height", "m");
        /// <summary>
        /// Heading node for the sloshing branch; it carries an empty value, and its breadth and
        /// height follow as separate nodes.
        /// </summary>
        public DataAttribute<string> Sloshing { get; set; } = new DataAttribute<string>("", "Sloshing", "");
        /// <summary>
        /// Breadth in metres, starting at 0; set together with SloshingHeight for the sloshing
        /// branch.
        /// </summary>
        public DataAttribute<double> SloshingWidth { get; set; } = new DataAttribute<double>(0, "Sloshing breadth", "m");
        /// <summary>
        /// Height in metres, starting at 0 until set.
        /// </summary>
        public DataAttribute<double> SloshingHeight { get; set; } = new DataAttribute<double>(0, "Sloshing height", "m");
        /// <summary>
        /// Getter-only alias evaluated on each read. It returns the current CompartmentInfo list,
        /// and JsonIgnore keeps that list from being serialized twice.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public List<IntermediateCompartmentInformation> SloshingPrecals => CompartmentInfo;

        /// <summary>The load sets, required net web thickness, required net section modulus and net section modulus under the names the stiffener calculator gives them.</summary>
        [Newtonsoft.Json.JsonIgnore] public List<IntermediateLoadSet> LoadSets { get => IntermediateLoadSetList; set => IntermediateLoadSetList = value; }
        /// <summary>
        /// Getter-only and evaluated on each read. After TwNetReq is replaced, this name returns
        /// the new object, and it cannot itself be assigned.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> RequiredNetThickness => TwNetReq;
        /// <summary>
        /// Reads ZNet on every call, so it reflects any replacement of that slot; there is no
        /// setter.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> RequiredSectionModulus => ZNet;
        /// <summary>
        /// Reads Z on every call, the net modulus in way of the face plate or free edge, and offers
        /// no setter.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> DesignNetModulus => Z;
    }
}
