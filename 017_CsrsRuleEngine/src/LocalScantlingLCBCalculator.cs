namespace Csrs.RuleEngine
{
    using Csrs.Common;
    using Csrs.DataModel.Entities;
    using Csrs.DataModelModule;
    using Csrs.Interfaces;
    using Csrs.Modeler;
    using Csrs.NonRuleCalculationsModule;
    using Microsoft.Practices.Unity;
    using Singletons;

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
        /// Initializes a new instance of the <see cref="LocalScantlingLCBCalculator" /> class.
        /// </summary>
        public LocalScantlingLCBCalculator(SectionModel section, LongCorrBHDIntermediate lsInterm)
        {

            // Resolved from the container under the registration name given by StaticHolder145 for
            // InstanceHolder0016, so each calculator picks up the acceleration registered under
            // that name rather than a fresh object.
            this.m_currentAcceleration = Accessors.InstanceHolder1013.GetInstance().Resolve<Acceleration>(Accessors.StaticHolder145.GetRegistrationName(Accessors.InstanceHolder0016.GetInstance()));
            this.m_dataQueryAPI = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            this.CurrentSection = section;
            // The plate scantling is resolved under the same registration name as the
            // acceleration; the property is typed as the base LocalScantling, so callers see only
            // that base type.
            this.CurrentLocalScantling = Accessors.InstanceHolder1013.GetInstance().Resolve<PlateLocalScantling>(Accessors.StaticHolder145.GetRegistrationName(Accessors.InstanceHolder0016.GetInstance()));
            // Resolved under the same registration name, which keeps the LCB scantling paired with
            // the plate scantling and acceleration above.
            this.m_lcbLocalScantling = Accessors.InstanceHolder1013.GetInstance().Resolve<LCBLocalScantling>(Accessors.StaticHolder145.GetRegistrationName(Accessors.InstanceHolder0016.GetInstance()));
            this.m_currentLCBInterm = lsInterm;
            this.m_nonrulrmanager = new NonRuleManager();
            // Requires a non-null section, because it is dereferenced here; the CurrentSection
            // assignment earlier does not check it.
            this.m_lcbModel = section.GetLCBModel();
            // The cast throws InvalidCastException unless the intermediate's bulkhead entity is an
            // LSLongCorrBHD, so this calculator only accepts longitudinal corrugated bulkhead
            // intermediates.
            this.m_lsLCB = (LSLongCorrBHD)lsInterm.GetBhdEntity();
        }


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
