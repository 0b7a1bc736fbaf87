/*
 * Gathers the inputs for a stiffener load-set calculation in one object. The constructor takes
 * nine model objects (load combination factor, hull girder loads, acceleration, local scantling,
 * stiffener, pressure, compartment, load-set applicability and stiffener intermediate) and stores
 * each through its property into a private backing field. It also creates a fresh
 * IntermediateLoadSet. Every input property has a public setter, so callers can replace any input
 * after construction.
 */
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.CommonEntities;

namespace Csrs.RuleEngine
{
    public partial class LoadSetStiffenerCalculator : ADataModelRuleCalculator, ILoadSetCalculator
    {
        /// <summary>
        /// No argument is checked for null; each is stored as given, so a null input stays null
        /// until later code reads it.
        /// </summary>
        public LoadSetStiffenerCalculator(LoadCombinationFactor lcf, HullGirderLoads hgLoads, Acceleration acceleration,
            LocalScantling localScantling, StiffenerProperty stiffener, Pressure pressure, CompartmentInformation compartment, 
            LoadSetApplicability loadsetApplicability, StiffenerIntermediate stiffIntermediate)
        {
            // Each calculator instance gets its own new IntermediateLoadSet rather than sharing
            // one with other instances.
            m_intermediateLoadsetInfo = new IntermediateLoadSet();
            Lcf = lcf;
            HGLoads = hgLoads;
            CurrentAcceleration = acceleration;
            CurrentLocalScantling = localScantling;
            CurrentStiffener = stiffener;
            CurrentCompartment = compartment;
            CurrentPressure = pressure;
            CurrentLoadSetApplicability = loadsetApplicability;
            IntermediateStiffener = stiffIntermediate;
        }

        #region Properties
        /// <summary>
        /// This auto-property keeps its own hidden backing field, unlike the properties below that
        /// wrap the named m_ fields.
        /// </summary>
        public IntermediateLoadSet m_intermediateLoadsetInfo { get; set; }
        public Pressure CurrentPressure { get { return m_currentPressure; } set { m_currentPressure = value; } }
        public LoadSetApplicability CurrentLoadSetApplicability { get { return m_currentLoadSetApplicability; } set { m_currentLoadSetApplicability = value; } }
        public LoadCombinationFactor Lcf { get { return m_lcf; } set { m_lcf = value; } }
        public HullGirderLoads HGLoads { get { return m_hGLoads; } set { m_hGLoads = value; } }
        public Acceleration CurrentAcceleration { get { return m_currentAcceleration; } set { m_currentAcceleration = value; } }
        public LocalScantling CurrentLocalScantling { get { return m_currentLocalScantling; } set { m_currentLocalScantling = value; } }
        public StiffenerProperty CurrentStiffener { get { return m_currentStiffener; } set { m_currentStiffener = value; } }
        public CompartmentInformation CurrentCompartment { get { return m_currentCompartment; } set { m_currentCompartment = value; } }
        public StiffenerIntermediate IntermediateStiffener { get { return m_intermediateStiffener; } set { m_intermediateStiffener = value; } }
        /// <summary>
        /// The constructor does not set LoadCase1, so it stays null until something assigns it.
        /// </summary>
        public DataAttribute<EnumLoadCase> LoadCase1 { get { return m_loadCase1; } set { m_loadCase1 = value; } }
        #endregion

        #region objects declaration
        /// <summary>
        /// The constructor does not set this field, so it starts at 0.
        /// </summary>
        int m_intermediateLoadSetId;
        Pressure m_currentPressure;
        LoadSetApplicability m_currentLoadSetApplicability;
        LoadCombinationFactor m_lcf;
        HullGirderLoads m_hGLoads;
        Acceleration m_currentAcceleration;
        LocalScantling m_currentLocalScantling;
        StiffenerProperty m_currentStiffener;
        CompartmentInformation m_currentCompartment;
        /// <summary>
        /// The constructor does not set these helper calculator fields, so each starts as null.
        /// </summary>
        StaticPressureCalculator m_staticPressureCalculator;
        DynamicPressureCalculator m_dynamicPressureCalculator;
        StaticHGLoadCalculator m_staticHGLoadCalculator;
        DynamicHGLoadCalculator m_dynamicHGLoadCalculator;
        LocalScantlingStiffenerCalculator m_localScantlingStiffenerCalculator;
        StiffenerIntermediate m_intermediateStiffener;
        StaticForceCalculator m_staticForceCalculator;
        DynamicForceCalculator m_dynamicForceCalculator;
        DataAttribute<EnumLoadCase> m_loadCase1;
        #endregion
    }
}
