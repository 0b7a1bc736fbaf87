using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Defines the Tx Assessment Epp Model
    /// </summary>
    public class TxAssEppModel : BaseItem
    {

        #region DATA MEMBERS


        /// <summary>
        /// Defines the EPP ID
        /// </summary>
        NDataAttribute<int> m_eppID;


        /// <summary>
        /// Defines the m_eppLabel
        /// </summary>
        DataAttribute<string> m_eppLabel;

        /// <summary>
        /// Defines the YZ
        /// </summary>
        Point3D m_yz;

        /// <summary>
        /// Defines the Load Condition
        /// </summary>
        DataAttribute<EnumLoadingCondition> m_loadCondition;

        /// <summary>
        /// Defines the Design Load Set
        /// </summary>
        DataAttribute<EnumLoadSetId> m_designLoadSet;

        /// <summary>
        /// Defines the Dominant Load Case
        /// </summary>
        DataAttribute<EnumLoadCase> m_dominantLoadCase;

        /// <summary>
        /// Defines the P Value
        /// </summary>
        NDataAttribute<double> m_p;

        /// <summary>
        /// Defines the Sigma Value
        /// </summary>
        NDataAttribute<double> m_sigma;

        /// <summary>
        /// Defines the Ca Value
        /// </summary>
        NDataAttribute<double> m_ca;

        /// <summary>
        /// Defines the Treq
        /// </summary>
        NDataAttribute<double> m_treq;

        /// <summary>
        /// Defines the Treqmin
        /// </summary>
        NDataAttribute<double> m_treqmin;

        /// <summary>
        /// Defines the Treqslh
        /// </summary>
        NDataAttribute<double> m_treqslh;

        /// <summary>
        /// Defines the BuFactor
        /// </summary>
        NDataAttribute<double> m_buFactor;

        /// <summary>
        /// Defines the Slenderness
        /// </summary>
        DataAttribute<string> m_slenderness;

        /// <summary>
        /// Defines the Corrosion Addition
        /// </summary>
        NDataAttribute<double> m_corrosionAddition;

        /// <summary>
        /// Defines the Spacing
        /// </summary>
        NDataAttribute<double> m_spacing;

        /// <summary>
        /// Defines whether the assessment failed
        /// </summary>
        NDataAttribute<bool> m_IsAssessmentFailed;

        /// <summary>
        /// Defines the intermediate load set list
        /// </summary>
        List<IntermediateLoadSet> m_lstIntermediateLoadSetList;

        /// <summary>
        /// Defines m_compartmentList
        /// </summary>
        List<IntermediateCompartmentInformation> m_compartmentList;
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Constructor
        /// </summary>
        public TxAssEppModel()
        {
            // Nullable attributes let a result stay empty until it has been computed, which is
            // different from a computed zero.
            m_eppID = RegisterNewNullProperty<int>("EppID");
            m_yz = null;
            // The design load set and dominant load case are never registered here, so both stay
            // null until a caller assigns them.
            m_loadCondition = RegisterNewProperty<EnumLoadingCondition>("LoadCondition");
            // The last argument is the unit shown with the value: pressure in kN/m2, stress in
            // N/mm2 and thicknesses in mm.
            m_p = RegisterNewNullProperty<double>("P", null, null, "kN/m2");
            m_sigma = RegisterNewNullProperty<double>("Sigma", null, null, "N/mm2");
            m_ca = RegisterNewNullProperty<double>("Ca");
            m_treq = RegisterNewNullProperty<double>("Treq", null, null, "mm");
            m_treqmin = RegisterNewNullProperty<double>("Treqmin", null, null, "mm");
            m_treqslh = RegisterNewNullProperty<double>("Treqslh", null, null, "mm");
            m_buFactor = RegisterNewNullProperty<double>("BUFactor");
            m_slenderness = RegisterNewProperty<string>("Slenderness");
            m_corrosionAddition = RegisterNewNullProperty<double>("CorrosionAddition", null, null, "mm");
            // The assessment defaults to failed, so a point is counted as failed until a result
            // clears it.
            m_IsAssessmentFailed = RegisterNewNullProperty<bool>("IsAssessmentFailed", null, null, defaultvalue: true);
            m_eppLabel = RegisterNewProperty<string>("EPPLabel");
            m_spacing = RegisterNewNullProperty<double>("Spacing", null, null, "mm");
            // The default is set only after the attribute has been registered on the line above,
            // so this line must stay below that one.
            m_loadCondition.InitializeDefaultValue(EnumLoadingCondition.Homogeneous);
            // The compartment list starts empty while the intermediate load set list stays null,
            // so readers must check that one for null.
            m_compartmentList = new List<IntermediateCompartmentInformation>();
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the EPP Label
        /// </summary>
        public DataAttribute<string> EPPLabel
        {
            get { return m_eppLabel; }
            set { m_eppLabel = value; }
        }

        /// <summary>
        /// Gets or sets the EPPID
        /// </summary>
        public NDataAttribute<int> EppID
        {
            get { return m_eppID; }
            set { m_eppID = value; }
        }


        /// <summary>
        /// Gets or sets the YZ
        /// </summary>
        public Point3D YZ
        {
            get { return m_yz; }
            set { m_yz = value; }
        }

        /// <summary>
        /// Gets or sets the Load Condition
        /// </summary>
        public DataAttribute<EnumLoadingCondition> LoadCondition
        {
            get { return m_loadCondition; }
            set { m_loadCondition = value; }
        }

        /// <summary>
        /// Gets or sets the Design Load Set
        /// </summary>
        public DataAttribute<EnumLoadSetId> DesignLoadSet
        {
            // This stays null unless a caller assigns it, because the constructor never creates
            // it.
            get { return m_designLoadSet; }
            set { m_designLoadSet = value; }
        }

        /// <summary>
        /// Gets or sets the Dominant Load Case
        /// </summary>
        public DataAttribute<EnumLoadCase> DominantLoadCase
        {
            get { return m_dominantLoadCase; }
            set { m_dominantLoadCase = value; }
        }

        /// <summary>
        /// Gets or sets the P
        /// </summary>
        public NDataAttribute<double> P
        {
            get { return m_p; }
            set { m_p = value; }
        }

        /// <summary>
        /// Gets or sets the Sigma
        /// </summary>
        public NDataAttribute<double> Sigma
        {
            get { return m_sigma; }
            set { m_sigma = value; }
        }

        /// <summary>
        /// Gets or sets the Ca
        /// </summary>
        public NDataAttribute<double> Ca
        {
            get { return m_ca; }
            set { m_ca = value; }
        }

        /// <summary>
        /// Gets or sets the Treq
        /// </summary>
        public NDataAttribute<double> Treq
        {
            get { return m_treq; }
            set { m_treq = value; }
        }

        /// <summary>
        /// Gets or sets the Treqmin
        /// </summary>
        public NDataAttribute<double> Treqmin
        {
            get { return m_treqmin; }
            set { m_treqmin = value; }
        }

        /// <summary>
        /// Gets or sets the Treqslh
        /// </summary>
        public NDataAttribute<double> Treqslh
        {
            get { return m_treqslh; }
            set { m_treqslh = value; }
        }

        /// <summary>
        /// Gets or sets the Slenderness
        /// </summary>
        public DataAttribute<string> Slenderness
        {
            get { return m_slenderness; }
            set { m_slenderness = value; }
        }

        /// <summary>
        /// Gets or sets the Corrosion Addition
        /// </summary>
        public NDataAttribute<double> CorrosionAddition
        {
            get { return m_corrosionAddition; }
            set { m_corrosionAddition = value; }
        }

        /// <summary>
        /// Gets or sets the IsAssessmentFailed
        /// </summary>
        public NDataAttribute<bool> IsAssessmentFailed
        {
            get { return m_IsAssessmentFailed; }
            // Keeps the attribute object registered in the constructor unless it is replaced, and
            // replacing it also drops the failed-by-default value.
            set { m_IsAssessmentFailed = value; }
        }

        /// <summary>
        /// Gets or sets the Spacing
        /// </summary>
        public NDataAttribute<double> Spacing
        {
            get { return m_spacing; }
            set { m_spacing = value; }
        }

        /// <summary>
        /// Gets or sets the intermediate Load Set List
        /// </summary>
        [JsonIgnore]
        public List<IntermediateLoadSet> IntermediateLoadSetList
        {
            // Left out of JSON, so this list is empty after the model is read back and must be
            // rebuilt.
            get { return m_lstIntermediateLoadSetList; }
            set { m_lstIntermediateLoadSetList = value; }
        }

        /// <summary>
        /// Gets or sets CompartmentList
        /// </summary>
        public List<IntermediateCompartmentInformation> CompartmentList
        {
            // Unlike the load sets, compartments are written to JSON along with the model.
            get { return m_compartmentList; }
            set { m_compartmentList = value; }
        }

        #endregion


    }
}
