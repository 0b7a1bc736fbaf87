namespace Csrs.RuleEngine
{
    using Csrs.Common;
    using Csrs.DataModel.Entities;
    using Csrs.DataModelModule;
    using Csrs.Interfaces;
    using Csrs.Modeler;
    using Csrs.NonRuleCalculationsModule;
    using Microsoft.Practices.Unity;

    public partial class LocalScantlingLCBCalculator : ADataModelRuleCalculator, ILocalScantlingCalculator
    {
        private LocalScantling m_currentLocalScantling;

        private LCBLocalScantling m_lcbLocalScantling;

        /// <summary>
        /// Not set by the constructor; stays null until HGLoads is assigned.
        /// </summary>
        private HullGirderLoads m_hGLoads;

        /// <summary>
        /// Not set by the constructor; stays null until CurrentCompartment is assigned.
        /// </summary>
        private CompartmentInformation m_currentCompartment;

        private IDataQueryAPI m_dataQueryAPI;

        private SectionModel m_CurrentSection;
        /// <summary>
        /// Never assigned within this file.
        /// </summary>
        private ADataModelRuleCalculator m_LCBcompartmentCalculator;
        /// <summary>
        /// Not set by the constructor; stays null until Lcf is assigned.
        /// </summary>
        private LoadCombinationFactor m_lcf;
        /// <summary>
        /// Not set by the constructor; stays null until StrakeModel is assigned.
        /// </summary>
        private StrakeModel m_strakeModel;
        private Acceleration m_currentAcceleration;
        private LongCorrBHDIntermediate m_currentLCBInterm;
        private INonRuleManager m_nonrulrmanager;
        private LCBModel m_lcbModel;
        private LSLongCorrBHD m_lsLCB;



        /// <summary>
        /// Gets or sets the h g loads.
        /// </summary>
        /// <value>
        /// The h g loads.
        /// </value>
        public HullGirderLoads HGLoads
        {
            get
            {
                return this.m_hGLoads;
            }

            set
            {
                this.m_hGLoads = value;
            }
        }



        /// <summary>
        /// Gets or sets the current local scantling.
        /// </summary>
        /// <value>
        /// The current local scantling.
        /// </value>
        public LocalScantling CurrentLocalScantling
        {
            get
            {
                return this.m_currentLocalScantling;
            }

            set
            {
                this.m_currentLocalScantling = value;
            }
        }

        /// <summary>
        ///  Gets or sets the Current Load Set
        /// </summary>
        /// <value>
        ///  Load Set
        /// </value>
        public LoadSet CurrentLoadSet { get; set; }

        /// <summary>
        /// Gets or sets the current compartment.
        /// </summary>
        /// <value>
        /// The current compartment.
        /// </value>
        public CompartmentInformation CurrentCompartment
        {
            get
            {
                return this.m_currentCompartment;
            }

            set
            {
                this.m_currentCompartment = value;
            }
        }

        public SectionModel CurrentSection
        {
            get { return m_CurrentSection; }
            set { m_CurrentSection = value; }
        }

        public LoadCombinationFactor Lcf { get => m_lcf; set => m_lcf = value; }
        public StrakeModel StrakeModel { get => m_strakeModel; set => m_strakeModel = value; }
    }
}
