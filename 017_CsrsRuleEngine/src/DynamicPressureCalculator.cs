using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// This calculator is used to Calculate dynamic Pressure based on CorissAndDynamicLoadCalculator
    /// </summary>
    public class DynamicPressureCalculator : ADataModelRuleCalculator
    {
        #region Private Variables
        /// <summary>
        /// Load set, load case and hull girder loads start null or default and are only set through
        /// Update or the public properties.
        /// </summary>
        private LoadSet m_currentLoadSet;
        private EnumLoadCase m_currentLoadCase;
        private HullGirderLoads m_hGLoads;
        private Pressure m_currentPressure;
        private CompartmentInformation m_currentCompartment;
        private LoadCombinationFactor m_lcf;
        private Acceleration m_currentAcceleration;
        #endregion Variables

        #region Constructor
        /// <summary>
        /// Constructor for DynamicPressureCalculator
        /// </summary>
        /// <param name="compartment"></param>
        /// <param name="lcf"></param>
        /// <param name="acceleration"></param>
        /// <param name="pressure"></param>
        public DynamicPressureCalculator(CompartmentInformation compartment, LoadCombinationFactor lcf,
            Acceleration acceleration, Pressure pressure)
        {
            // Compartment, factors, acceleration and the pressure object are fixed per instance;
            // the per-run inputs come later through Update.
            this.CurrentCompartment = compartment;
            this.Lcf = lcf;
            this.CurrentAcceleration = acceleration;
            this.CurrentPressure = pressure;
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// gets or sets current LoadSet
        /// </summary>
        public LoadSet CurrentLoadSet
        {
            get { return m_currentLoadSet; }
            set { m_currentLoadSet = value; }
        }

        /// <summary>
        /// gets or sets current LoadCase
        /// </summary>
        public EnumLoadCase CurrentLoadCase
        {
            get { return m_currentLoadCase; }
            set { m_currentLoadCase = value; }
        }

        /// <summary>
        /// gets or sets current HGLoads
        /// </summary>
        public HullGirderLoads HGLoads
        {
            get { return m_hGLoads; }
            set { m_hGLoads = value; }
        }

        /// <summary>
        /// gets or sets current Pressure
        /// </summary>
        public Pressure CurrentPressure
        {
            get { return m_currentPressure; }
            set { m_currentPressure = value; }
        }

        /// <summary>
        /// gets or sets current Compartment
        /// </summary>
        public CompartmentInformation CurrentCompartment
        {
            get { return m_currentCompartment; }
            set { m_currentCompartment = value; }
        }

        /// <summary>
        /// gets or sets Lcf
        /// </summary>
        public LoadCombinationFactor Lcf
        {
            get { return m_lcf; }
            set { m_lcf = value; }
        }

        /// <summary>
        /// gets or sets CurrentAcceleration
        /// </summary>
        public Acceleration CurrentAcceleration
        {
            get { return m_currentAcceleration; }
            set { m_currentAcceleration = value; }
        }

        #endregion Property

        #region Public Methods
        /// <summary>
        /// Function to update members from outside
        /// </summary>
        /// <param name="loadSet"></param>
        /// <param name="loadCase"></param>
        /// <param name="hgLoads"></param>
        public void Fill(LoadSet loadSet, EnumLoadCase loadCase, HullGirderLoads hgLoads) => Update(loadSet, loadCase, hgLoads);

        public void Update(LoadSet loadSet, EnumLoadCase loadCase, HullGirderLoads hgLoads)
        {
            // All three values are replaced together so that the load set, load case and hull
            // girder loads used by Calculate always belong to one run.
            this.CurrentLoadSet = loadSet;
            this.CurrentLoadCase = loadCase;
            this.HGLoads = hgLoads;
        }

        /// <summary>
        /// This is to calculate DynamicPressure based on CorissAndDynamicLoadCalculator
        /// </summary>
        /// <param name="intermediatePressure"></param>
        public override void Calculate(IntermediatePressure intermediatePressure)
        {
            // Update must have been called before this, otherwise null load set and hull girder
            // loads and the default load case are handed to the pressure calculation. Results are
            // stored by the Pressure object, not returned.
            this.CurrentPressure.GetPressureCalculation(this.HGLoads, this.CurrentCompartment, this.Lcf, 
                intermediatePressure, this.CurrentAcceleration, this.CurrentLoadSet, this.CurrentLoadCase);
        }

        #endregion Public Methods
    }
}
