/*
 * Holds the inputs for one EPP load-set calculation. The constructor stores each argument in its
 * own field, and the public properties read and write those same fields, so callers can swap an
 * input after construction. Each instance also starts with its own new IntermediateLoadSet.
 */
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    public partial class LoadSetEppCalculator : ADataModelRuleCalculator, ILoadSetCalculator
    {
        private int m_intermediateLoadSetId;
        /// <summary>
        /// A public settable property, unlike its neighbours; the constructor makes it non-null,
        /// but any caller may later replace it or set it to null.
        /// </summary>
        public IntermediateLoadSet m_intermediateLoadsetInfo { get; set; }
        /// <summary>
        /// Has no public property, so in the shown code it is set only through the constructor.
        /// </summary>
        private StrakeIntermediate m_strakeIntermediate;
        private Pressure m_currentPressure;
        private LoadSetApplicability m_currentLoadSetApplicability;
        private LoadCombinationFactor m_lcf;
        private HullGirderLoads m_hGLoads;
        private Acceleration m_currentAcceleration;
        private LocalScantling m_currentLocalScantling;
        private EPPModel m_currentEpp;
        private CompartmentInformation m_currentCompartment;
        /// <summary>
        /// None of the calculator fields are assigned by this constructor, so they hold null until
        /// something assigns them.
        /// </summary>
        private StaticPressureCalculator m_staticPressureCalculator;
        private DynamicPressureCalculator m_dynamicPressureCalculator;
        private StaticForceCalculator m_staticForceCalculator;
        private DynamicForceCalculator m_dynamicForceCalculator;
        private StaticHGLoadCalculator m_staticHGLoadCalculator;
        private DynamicHGLoadCalculator m_dynamicHGLoadCalculator;
        private LocalScantlingEppCalculator m_localScantlingEppCalculator;


        /// <summary>
        /// No argument is checked, so a null input is stored as is and returned unchanged by its
        /// property.
        /// </summary>
        public LoadSetEppCalculator(LoadCombinationFactor lcf, HullGirderLoads hgLoads, Acceleration acceleration, LocalScantling localScantling, EPPModel epp, Pressure pressure, CompartmentInformation compartment, LoadSetApplicability loadsetApplicability, StrakeIntermediate strakeIntermediate)
        {
            this.m_intermediateLoadsetInfo = new IntermediateLoadSet();
            this.m_lcf = lcf;
            this.m_hGLoads = hgLoads;
            this.m_currentAcceleration = acceleration;
            this.m_currentLocalScantling = localScantling;
            this.m_currentEpp = epp;
            this.m_currentPressure = pressure;
            this.m_currentCompartment = compartment;
            this.m_currentLoadSetApplicability = loadsetApplicability;
            this.m_strakeIntermediate = strakeIntermediate;
        }

        /// <summary>
        /// Each property wraps its field directly, so setting a property changes the value that any
        /// later code using the field sees.
        /// </summary>
        public Pressure CurrentPressure { get => m_currentPressure; set => m_currentPressure = value; }
        public LoadSetApplicability CurrentLoadSetApplicability { get => m_currentLoadSetApplicability; set => m_currentLoadSetApplicability = value; }
        public LoadCombinationFactor Lcf { get => m_lcf; set => m_lcf = value; }
        public HullGirderLoads HGLoads { get => m_hGLoads; set => m_hGLoads = value; }
        public Acceleration CurrentAcceleration { get => m_currentAcceleration; set => m_currentAcceleration = value; }
        public LocalScantling CurrentLocalScantling { get => m_currentLocalScantling; set => m_currentLocalScantling = value; }
        public EPPModel CurrentEpp { get => m_currentEpp; set => m_currentEpp = value; }
        public CompartmentInformation CurrentCompartment { get => m_currentCompartment; set => m_currentCompartment = value; }
    }
}
