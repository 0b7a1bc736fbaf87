/*
 * Holds the intermediate results for one strake and Epp entry: identifiers and position, the
 * dominant loading choice, pressure and stress inputs, the required net thicknesses from separate
 * requirements, buckling figures, the corrosion addition and a failed-assessment flag. Almost
 * everything is a registered attribute with a display caption and often a unit. The exceptions are
 * the tree node, the point, the two lists, and Slencoeff and MaxNetThickness, which are built
 * directly. The constructor sets the loading to Homogenous with set HomLC02 and starts the
 * compartment list empty, while the tree, the point and the load-set list stay null.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    public class StrakeIntermediate : BaseItem
    {
        #region private Members

        /// <summary>
        /// The constructor never touches this field, so EppTree is null until it is assigned.
        /// </summary>
        private TreeComponent m_EppTree;
        private NDataAttribute<int> m_strakeID;
        private NDataAttribute<int> m_eppID;
        private DataAttribute<string> m_eppLabel;
        private Point3D m_yz;

        /// <summary>
        /// Here the loading fields are DataAttribute objects registered with RegisterNewProperty,
        /// unlike the NDataAttribute fields in DominantParameters.
        /// </summary>
        private DataAttribute<EnumLoadingCondition> m_loadCondition;
        private DataAttribute<EnumLoadSetId> m_loadSet;
        private DataAttribute<EnumLoadCase> m_loadCase;

        private NDataAttribute<double> m_p;
        private NDataAttribute<double> m_sigma;
        private NDataAttribute<double> m_ca;
        /// <summary>
        /// Each of these fields holds a required net thickness from a separate requirement:
        /// pressure, minimum, sloshing, special and slenderness here, with impact, shear and grab
        /// further down. MaxNetThickness is kept separately.
        /// </summary>
        private NDataAttribute<double> m_treq;
        private NDataAttribute<double> m_treqmin;
        private NDataAttribute<double> m_treqslh;
        private NDataAttribute<double> m_treqspl;
        private NDataAttribute<double> m_tslen;
        /// <summary>
        /// Slencoeff and MaxNetThickness are constructed directly rather than registered, with no
        /// ValidateData passed, and they start at 0.0.
        /// </summary>
        private DataAttribute<double> m_slencoeff;
        private NDataAttribute<double> m_buFactor;
        private DataAttribute<string> m_slenderness;

        private NDataAttribute<double> m_corrosionAddition;
        private NDataAttribute<bool> m_IsAssessmentFailed;
        private NDataAttribute<double> m_timpact;
        private NDataAttribute<double> m_tshrn50;
        private NDataAttribute<double> m_treqGrab;
        private NDataAttribute<double> m_tShear;
        /// <summary>
        /// This list is null after construction and marked JsonIgnore, so it is neither created nor
        /// serialized here; callers must assign it before reading.
        /// </summary>
        private List<IntermediateLoadSet> m_lstIntermediateLoadSetList;
        private NDataAttribute<double> m_spacing;
        /// <summary>
        /// Starts as an empty list, so callers can add compartments at once; unlike the load-set
        /// list it has no JsonIgnore and is serialized.
        /// </summary>
        private List<IntermediateCompartmentInformation> m_compartmentList;
        private DataAttribute<double> m_maxNetThickness;
        #endregion

        #region Constructors
        public StrakeIntermediate()
        {
            m_strakeID = RegisterNewNullProperty<int>("StrakeID", ValidateData, "Strake ID");
            m_eppID = RegisterNewNullProperty<int>("EppID", ValidateData, "Epp ID");
            // YZ starts null, so code reading the point must handle that until it is set.
            m_yz = null;

            m_loadCondition = RegisterNewProperty<EnumLoadingCondition>("LoadCondition", ValidateData, "Loading Condition");
            m_loadSet = RegisterNewProperty<EnumLoadSetId>("LoadSet", ValidateData, "Design Load Set");
            m_loadCase = RegisterNewProperty<EnumLoadCase>("LoadCase", ValidateData, "Dominant Load Case");

            m_p = RegisterNewNullProperty<double>("P", ValidateData, "Pressure", "kN/m2");
            m_sigma = RegisterNewNullProperty<double>("Sigma", ValidateData, "Sigma", "N/mm2");
            m_ca = RegisterNewNullProperty<double>("Ca", ValidateData, "Ca");
            m_treq = RegisterNewNullProperty<double>("Treq", ValidateData, "Required net thickness (Based on pressure)", "mm");
            m_treqmin = RegisterNewNullProperty<double>("Treqmin", ValidateData, "Required net minimum thickness", "mm");
            m_treqslh = RegisterNewNullProperty<double>("Treqslh", ValidateData, "Required net thickness due to sloshing pressure, tslh", "mm");
            m_treqspl = RegisterNewNullProperty<double>("Treqspl", ValidateData, "Net thickness due to special requirements, t-spl ", "mm");
            m_tslen = RegisterNewNullProperty<double>("Tslen", ValidateData, "Required net thickness due to slenderness", "mm");
            m_buFactor = RegisterNewNullProperty<double>("BUFactor", ValidateData, "Buckling Utilisation factor");
            m_slenderness = RegisterNewProperty<string>("Slenderness", ValidateData, "Slenderness");

            m_corrosionAddition = RegisterNewNullProperty<double>("CorrosionAddition", ValidateData, "Corrosion addition", "mm");
            m_IsAssessmentFailed = RegisterNewNullProperty<bool>("IsAssessmentFailed", ValidateData, "Select", true);
            m_eppLabel = RegisterNewProperty<string>("EPPLabel", ValidateData);
            m_timpact = RegisterNewNullProperty<double>("T_impact", ValidateData, "Required net thickness due to impact pressure, t-impact", "mm");
            // T_ShrN50, T_Shear and T_Grab are registered without a unit argument, unlike the
            // other thickness attributes, which are in mm.
            m_tshrn50 = RegisterNewNullProperty<double>("T_ShrN50", ValidateData, "Shear requirement of double bottom girders in slamming, t-shrn50");
            m_tShear = RegisterNewNullProperty<double>("T_Shear", ValidateData, "Required net thickness due to shear requirement, t-shear");
            m_treqGrab = RegisterNewNullProperty<double>("T_Grab", ValidateData, "Required net thickness for grab, t_grb");
            m_spacing = RegisterNewNullProperty<double>("Spacing", ValidateData, "Spacing", "mm");

            // These defaults give a fresh strake a complete loading choice before any result is
            // assigned.
            m_loadCondition.Value = EnumLoadingCondition.Homogenous;
            m_loadSet.Value = EnumLoadSetId.HomLC02;
            m_loadCase.Value = m_loadCondition == EnumLoadingCondition.Homogenous ? EnumLoadCase.LC2 : EnumLoadCase.LC3;
            m_slencoeff = new DataAttribute<double>(0.0, "Slenderness coefficient, C", "-");
            m_compartmentList = new List<IntermediateCompartmentInformation>();
            m_maxNetThickness = new DataAttribute<double>(0.0, "Maximum net thickness, t", "mm");
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Setters throughout this class replace the attribute or collection object itself, so a
        /// caller holding the previous instance keeps seeing the old one.
        /// </summary>
        public TreeComponent EppTree
        {
            get { return m_EppTree; }
            set { m_EppTree = value; }
        }

        public NDataAttribute<int> StrakeID
        {
            get { return m_strakeID; }
            set { m_strakeID = value; }
        }

        public DataAttribute<string> EPPLabel
        {
            get { return m_eppLabel; }
            set { m_eppLabel = value; }
        }

        public NDataAttribute<int> EppID
        {
            get { return m_eppID; }
            set { m_eppID = value; }
        }

        public Point3D YZ
        {
            get { return m_yz; }
            set { m_yz = value; }
        }

        public DataAttribute<EnumLoadingCondition> LoadCondition
        {
            get { return m_loadCondition; }
            set { m_loadCondition = value; }
        }
        public DataAttribute<EnumLoadSetId> LoadSet
        {
            get { return m_loadSet; }
            set { m_loadSet = value; }
        }
        public DataAttribute<EnumLoadCase> LoadCase
        {
            get { return m_loadCase; }
            set { m_loadCase = value; }
        }

        public NDataAttribute<double> P
        {
            get { return m_p; }
            set { m_p = value; }
        }
        public NDataAttribute<double> Sigma
        {
            get { return m_sigma; }
            set { m_sigma = value; }
        }
        public NDataAttribute<double> Ca
        {
            get { return m_ca; }
            set { m_ca = value; }
        }
        public NDataAttribute<double> Treq
        {
            get { return m_treq; }
            set { m_treq = value; }
        }
        public NDataAttribute<double> Treqmin
        {
            get { return m_treqmin; }
            set { m_treqmin = value; }
        }
        public NDataAttribute<double> Treqslh
        {
            get { return m_treqslh; }
            set { m_treqslh = value; }
        }
        public NDataAttribute<double> Treqspl
        {
            get { return m_treqspl; }
            set { m_treqspl = value; }
        }
        public NDataAttribute<double> Tslen
        {
            get { return m_tslen; }
            set { m_tslen = value; }
        }
        public DataAttribute<double> Slencoeff
        {
            get { return m_slencoeff; }
            set { m_slencoeff = value; }
        }
        public NDataAttribute<double> BUFactor
        {
            get { return m_buFactor; }
            set { m_buFactor = value; }
        }
        public DataAttribute<string> Slenderness
        {
            get { return m_slenderness; }
            set { m_slenderness = value; }
        }
        public NDataAttribute<double> CorrosionAddition
        {
            get { return m_corrosionAddition; }
            set { m_corrosionAddition = value; }
        }
        public NDataAttribute<bool> IsAssessmentFailed
        {
            get { return m_IsAssessmentFailed; }
            set { m_IsAssessmentFailed = value; }
        }

        public NDataAttribute<double> T_impact
        {
            get { return m_timpact; }
            set { m_timpact = value; }
        }
        public NDataAttribute<double> T_Grab
        {
            get { return m_treqGrab; }
            set { m_treqGrab = value; }
        }
        public NDataAttribute<double> T_Shear
        {
            get { return m_tShear; }
            set { m_tShear = value; }
        }
        public NDataAttribute<double> T_ShrN50
        {
            get { return m_tshrn50; }
            set { m_tshrn50 = value; }
        }
        [JsonIgnore]
        public List<IntermediateLoadSet> IntermediateLoadSetList { get => m_lstIntermediateLoadSetList; set => m_lstIntermediateLoadSetList = value; }

        public NDataAttribute<double> Spacing
        {
            get { return m_spacing; }
            set { m_spacing = value; }
        }
        /// <summary>
        /// The setter accepts any list, including null, so the constructor's empty list holds only
        /// until something else is assigned.
        /// </summary>
        public List<IntermediateCompartmentInformation> CompartmentList { get => m_compartmentList; set => m_compartmentList = value; }

        /// <summary>
        /// Stays at 0.0 until assigned; nothing in this class derives it from the Treq values.
        /// </summary>
        public DataAttribute<double> MaxNetThickness { get => m_maxNetThickness; set => m_maxNetThickness = value; }
        #endregion
    }

    /// <summary>
    /// Has no access modifier, so it is internal to the assembly; it adds no members to BaseItem,
    /// and its constructor is empty.
    /// </summary>
    class CompartmentIntermediates : BaseItem
    {
        public CompartmentIntermediates()
        {

        }
    }
}
