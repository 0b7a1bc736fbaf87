using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.SolutionModel;
using Csrs.DataModelEntities.Model.Stage2Model.StrengthAssessmentModel;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Extract Root data model will all  information as referenced
    /// </summary>
    [Serializable]
    public partial class Root : BaseItem, IVersionedRoot
    {
        /// <summary>
        /// The version number.
        /// </summary>
        private int versionNumber;

        /// <summary>
        /// This is used during conversion.
        /// If root data model changes we need to make sure we are able to convert properly.
        /// </summary>
        private int _rootVersion = 1;

        /// <summary>
        /// Project information
        /// </summary>
        private ProjectModel _projectModel = new ProjectModel();

        /// <summary>
        /// The principle particulars model
        /// </summary>
        private PrincipleParticularsModel _principleParticularsModel = new PrincipleParticularsModel();

        /// <summary>
        /// The bulk heat frame table model
        /// </summary>
        private BulkheadFrameTableModel _bulkHeadFrameTableModel = new BulkheadFrameTableModel();

        /// <summary>
        /// The bulk head information model
        /// </summary>
        private BulkheadInformationModel _bulkheadInformationModel = new BulkheadInformationModel();

        /// <summary>
        /// Long modeling information
        /// </summary>
        private LongModelinglModel _longModelinglModel = new LongModelinglModel();

        /// <summary>
        /// Frame table information
        /// </summary>
        private FrameTableModel _frameTableModel = new FrameTableModel();

        /// <summary>
        /// The web frame table model
        /// </summary>
        private WebFrameTableModel _webframeTableModel = new WebFrameTableModel();

        /// <summary>
        /// Compartment information
        /// </summary>
        private CompartmentInformationModel _compartmentInformationModel = new CompartmentInformationModel();

        /// <summary>
        /// Draught model information
        /// </summary>
        private DraughtModel _draughtModel = new DraughtModel();

        /// <summary>
        /// The date time list
        /// </summary>
        private List<DateTime> _dateTimeList = new List<DateTime>();

        /// <summary>
        /// Bending moment inforamtion
        /// </summary>
        private BendingMomentModel _bendingMomentModel = new BendingMomentModel();

        /// <summary>
        /// Total Bending moment outpt SHPP,WV and WVdB B.M to avoid map to EF Framework
        /// </summary>
        private TotalBMOutput _totalBM = new TotalBMOutput();

        /// <summary>
        /// The maximum swbm for ua
        /// </summary>
        private MaxSWBMForUS _maxSWBMForUS = new MaxSWBMForUS();

        /// <summary>
        /// Chart representation
        /// </summary>
        private CsrsChartModel _csrsChartModel = new CsrsChartModel();

        /// <summary>
        /// The cargo tank modle
        /// </summary>
        private CargoTankModel _cargoTankModle = new CargoTankModel();

        /// <summary>
        /// The assessment model
        /// </summary>
        private AssessmentModel _assessmentModel = new AssessmentModel();

        /// <summary>
        /// The shear force model
        /// </summary>
        private ShearForceModel _shearForceModel = new ShearForceModel();

        /// <summary>
        /// The deck loading model
        /// </summary>
        private DeckLoadingModel _deckLoadingModel = new DeckLoadingModel();

        /// <summary>
        /// The steel coil model
        /// </summary>
        private SteelCoilModel _steelCoilModel = new SteelCoilModel();

        /// <summary>
        /// The tx modeling model
        /// </summary>
        private TxModelingModel _txModelingModel = new TxModelingModel();

        /// <summary>
        /// The application header inforation
        /// </summary>
        private ApplicationHeaderInformation _appHeaderInformation = new ApplicationHeaderInformation();

        /// <summary>
        /// Get FEA File Information
        /// </summary>
        private FEModel m_FEModel = new FEModel();

        /// <summary>
        /// Get Shape Tree Frame Properties
        /// </summary>
        private FramePropertyModel m_FramePropertyModel = new FramePropertyModel();

        /// <summary>
        /// Get Plate Diagonal Information
        /// </summary>
        private ImportModel m_ImportModel = new ImportModel();

        /// <summary>
        /// Tank Detection model to get information about selelcted Tank
        /// </summary>
        private TankDetectionModel _tankDetectionModel = new TankDetectionModel();

        /// <summary>
        /// Tank Volume model to hold Tank volume Information
        /// </summary>
        private TankVolumeModel _tankVolumeModel = new TankVolumeModel();

        /// <summary>
        /// Get Element Attributes
        /// </summary>
        private ElementAttributesModel _elementAttributesModel = new ElementAttributesModel();

        /// <summary>
        /// The yielding evaluation model
        /// </summary>
        private YieldingEvaluationModel _yieldingEvaluationModel = new YieldingEvaluationModel();

        /// <summary>
        /// LDCSModel
        /// </summary>
        private LDCSModel _LDCSModel = new LDCSModel();

        /// <summary>
        /// The m local loads lm model
        /// </summary>
        private LocalLoadsModel m_localLoadsLMModel = new LocalLoadsModel();

        /// <summary>
        /// The m local loads model
        /// </summary>
        private LocalLoadsDataModel m_localLoadsModel = new LocalLoadsDataModel();

        /// <summary>
        /// The m shape definition model
        /// </summary>
        private ShapeDefinitionModel m_shapeDefinitionModel = new ShapeDefinitionModel();

        /// <summary>
        /// Gets or sets HullGirderTargetsModel to Hold the Psafe value in root.
        /// </summary>    
        private HullGirderTargetsModel m_HullGirderTargetsModel = new HullGirderTargetsModel();

        /// <summary>
        /// Gets or sets HullGirderLoadsModel to Hold the lcsafe,mcsafe value in root.
        /// </summary>
        private HullGirderLoadsModel m_HullGirderLoadsModel = new HullGirderLoadsModel();

        /// <summary>
        /// Gets or sets BoundaryConditionsModel to Hold the Boundary values.
        /// </summary>
        private BoundaryConditionsModel m_BoundaryConditionsModel = new BoundaryConditionsModel();

        /// <summary>
        /// The m strength assessment model
        /// </summary>
        private StrengthAssessmentModel m_StrengthAssessmentModel = new StrengthAssessmentModel();

        /// <summary>
        /// The m panel opening model
        /// </summary>
        private PanelOpeningModel m_PanelOpeningModel = new PanelOpeningModel();

        /// <summary>
        /// The m external tank model
        /// </summary>
        private ExternalTankModel m_externalTankModel = new ExternalTankModel();

        /// <summary>
        /// The m solution model
        /// </summary>
        private SolutionModel m_SolutionModel = new SolutionModel();

        /// <summary>
        /// The m panel buckling model
        /// </summary>
        private PanelBucklingModel m_PanelBucklingModel = new PanelBucklingModel();

        /// <summary>
        /// The m fm screening model
        /// </summary>
        private FineMeshScreeningModel m_FMScreeningModel = new FineMeshScreeningModel();

        /// <summary>
        /// The m column buckling model
        /// </summary>
        private ColumnBucklingModel m_ColumnBucklingModel = new ColumnBucklingModel();

        /// <summary>
        /// The m fatigue screening model
        /// </summary>
        private FatigueScreeningModel m_FatigueScreeningModel = new FatigueScreeningModel();

        /// <summary>
        /// The m opening definition model
        /// </summary>
        private OpeningDefinitionModel m_OpeningDefinitionModel = new OpeningDefinitionModel();

        /// <summary>
        /// The m fatigue assessment model
        /// </summary>
        private FatigueAssessmentModel m_FatigueAssessmentModel = new FatigueAssessmentModel();

        /// <summary>
        /// The m relative disp model
        /// </summary>
        private RelativeDisplacementModel m_RelativeDispModel = new RelativeDisplacementModel();

        /// <summary>
        /// The m elemampping model
        /// </summary>
        private ElementsMappingModel m_elemamppingModel = new ElementsMappingModel();

        /// <summary>
        /// The m tankdetetionlocal model
        /// </summary>
        private TankDetectionLocalModel m_tankdetetionlocalModel = new TankDetectionLocalModel();

        /// <summary>
        /// The m fine mesh fe model
        /// </summary>
        private FineMeshFEModel m_FineMeshFEModel = new FineMeshFEModel();

        /// <summary>
        /// The m enforced boundary conditions model
        /// </summary>
        private EnforcedBoundaryConditionsModel m_EnforcedBoundaryConditionsModel = new EnforcedBoundaryConditionsModel();

        /// <summary>
        /// The m hatch cover loads model
        /// </summary>
        private HatchCoverLoadsDataModel m_HatchCoverLoadsModel = new HatchCoverLoadsDataModel();

        /// <summary>
        /// The assessmentsectionmodel
        /// </summary>
        private AssessmentSectionModel _assessmentsectionmodel = new AssessmentSectionModel();

        /// <summary>
        /// The projectlibrary
        /// </summary>
        private ProjectLibrary _projectlibrary = new ProjectLibrary();

        /// <summary>
        /// The intermediatehullgirder
        /// </summary>
        private IntermediateHullGirder _intermediatehullgirder = new IntermediateHullGirder();

        /// <summary>
        /// Every model field starts as a new instance, so a fresh Root has no null models unless a
        /// setter assigns one.
        /// </summary>
        private ReportOptionsGlobal m_ReportOptionsGlobal = new ReportOptionsGlobal();

        /// <summary>
        /// Kept public and parameterless because XmlSerializer needs one to rebuild a Root when
        /// loading.
        /// </summary>
        public Root()
        {
        }

        /// <summary>
        /// Gets the last update ts.
        /// </summary>
        /// <value>
        /// The last update ts.
        /// </value>
        /// <summary>The ship's particulars, as the deck loading screen names them.</summary>
        [Newtonsoft.Json.JsonIgnore] public PrincipleParticularsModel VesselParticulars => PrincipleParticularsModel;
        /// <summary>The ship's type and hull type (principal particulars), as the compartment screen reads them.</summary>
        [Newtonsoft.Json.JsonIgnore] public PrincipleParticularsModel ShipSubTypes => PrincipleParticularsModel;
        public override DateTime LastUpdateTS => GetLastUpdatedTime();

        /// <summary>
        /// Gets the last updated time.
        /// </summary>
        /// <returns></returns>
        private DateTime GetLastUpdatedTime()
        {
            // With no tracked model time, the result is the current clock time, so it moves on
            // every read.
            var lastestDate = DateTime.Now;
            // Built fresh on each call so times from earlier reads or replaced models never carry
            // over.
            _dateTimeList = new List<DateTime>();
            // The null-conditional guards against a setter having replaced this model with null.
            if (LongModelinglModel?.LastUpdateTS != null)
            {
                // ToLocalTime leaves a Local time as is and treats an Unspecified time as UTC. For
                // example, 10:00 Unspecified becomes 11:00 at UTC+1.
                _dateTimeList.Add(LongModelinglModel.LastUpdateTS.ToLocalTime());
            }

            // Only these two models feed the last-changed time. Edits held only in other models do
            // not move it.
            if (FramePropertyModel?.LastUpdateTS != null)
            {
                _dateTimeList.Add(FramePropertyModel.LastUpdateTS.ToLocalTime());
            }

            // An empty list keeps the current clock time set above.
            if (_dateTimeList.Count > 0)
            {
                // Takes the later of the collected times. For example, 09:00 and 11:30 give 11:30.
                lastestDate = _dateTimeList.OrderByDescending(f => f).First();
            }

            // Both sources are converted to local time first, so the comparison above is made on
            // one clock.
            return lastestDate;
        }

        /// <summary>
        /// Gets or sets the version number.
        /// </summary>
        /// <value>
        /// The version number.
        /// </value>
        public int VersionNumber
        {
            get { return versionNumber = 1; }
            set { versionNumber = value; }
        }

        /// <summary>
        /// Gets or sets the steel coil model.
        /// </summary>
        /// <value>
        /// The steel coil model.
        /// </value>
        public SteelCoilModel SteelCoilModel
        {
            get { return _steelCoilModel; }
            set { _steelCoilModel = value; }
        }

        /// <summary>
        /// Gets or sets the application header information.
        /// </summary>
        /// <value>
        /// The application header information.
        /// </value>
        public ApplicationHeaderInformation AppHeaderInformation
        {
            get { return _appHeaderInformation; }
            set { _appHeaderInformation = value; }
        }

        /// <summary>
        /// Gets or sets the project model.
        /// </summary>
        /// <value>
        /// The project model.
        /// </value>
        public ProjectModel ProjectModel
        {
            get { return _projectModel; }
            set { _projectModel = value; }
        }

        /// <summary>
        /// Principal particulars.
        /// </summary>
        public PrincipleParticularsModel PrincipleParticularsModel
        {
            get { return _principleParticularsModel; }
            set { _principleParticularsModel = value; }
        }

        /// <summary>
        /// Frame table information
        /// </summary>
        public FrameTableModel FrameTableModel
        {
            get { return _frameTableModel; }

            set { _frameTableModel = value; }
        }

        /// <summary>
        /// Gets or sets the web frame table model.
        /// </summary>
        /// <value>
        /// The web frame table model.
        /// </value>
        public WebFrameTableModel WebFrameTableModel
        {
            get { return _webframeTableModel; }

            set { _webframeTableModel = value; }
        }

        /// <summary>
        /// Gets or sets the BulkheadFrameTableModel
        /// </summary>
        public BulkheadFrameTableModel BulkheadFrameTableModel
        {
            get { return _bulkHeadFrameTableModel; }

            set { _bulkHeadFrameTableModel = value; }
        }

        /// <summary>
        /// Gets or sets the BulkheadInformationModel
        /// </summary>
        public BulkheadInformationModel BulkheadInformationModel
        {
            get { return _bulkheadInformationModel; }

            set { _bulkheadInformationModel = value; }
        }

        /// <summary>
        /// Compartment information
        /// </summary>
        public CompartmentInformationModel CompartmentInformationModel
        {
            get
            {
                return _compartmentInformationModel;
            }
            set
            {
                _compartmentInformationModel = value;
            }
        }

        /// <summary>
        /// Draught model information
        /// </summary>
        public DraughtModel DraughtModel
        {
            get
            {
                return _draughtModel;
            }
            set
            {
                _draughtModel = value;
            }
        }

        /// <summary>
        /// Gets or sets the assessment model.
        /// </summary>
        /// <value>
        /// The assessment model.
        /// </value>
        public AssessmentModel AssessmentModel
        {
            get { return _assessmentModel; }
            set { _assessmentModel = value; }
        }

        /// <summary>
        /// Gets or sets the long modelingl model.
        /// </summary>
        /// <value>
        /// The long modelingl model.
        /// </value>
        [XmlIgnore]
        public LongModelinglModel LongModelinglModel
        {
            // XmlIgnore keeps this model out of XML files. After an XML load it holds the instance
            // created at construction, and its time still feeds LastUpdateTS.
            get { return _longModelinglModel; }
            set { _longModelinglModel = value; }
        }

        /// <summary>
        /// Gets or sets the bending moment model.
        /// </summary>
        /// <value>
        /// The bending moment model.
        /// </value>
        public BendingMomentModel BendingMomentModel
        {
            get { return _bendingMomentModel; }
            set { _bendingMomentModel = value; }
        }

        /// <summary>
        /// Gets or sets the cargo tank model.
        /// </summary>
        /// <value>
        /// The cargo tank model.
        /// </value>
        public CargoTankModel CargoTankModel
        {
            get { return _cargoTankModle; }
            set { _cargoTankModle = value; }
        }

        /// <summary>
        /// Gets or sets the shear force model.
        /// </summary>
        /// <value>
        /// The shear force model.
        /// </value>
        public ShearForceModel ShearForceModel
        {
            get { return _shearForceModel; }
            set { _shearForceModel = value; }
        }

        /// <summary>
        /// Gets or sets the deck loading model.
        /// </summary>
        /// <value>
        /// The deck loading model.
        /// </value>
        public DeckLoadingModel DeckLoadingModel
        {
            get { return _deckLoadingModel; }
            set { _deckLoadingModel = value; }
        }

        /// <summary>
        /// Gets or sets the tx modeling model.
        /// </summary>
        /// <value>
        /// The tx modeling model.
        /// </value>
        public TxModelingModel TxModelingModel
        {
            get { return _txModelingModel; }
            set { _txModelingModel = value; }
        }

        /// <summary>
        /// Panel Opening Model
        /// </summary>
        public PanelOpeningModel PanelOpeningModel
        {
            get { return m_PanelOpeningModel; }
            set { m_PanelOpeningModel = value; }
        }
        /// <summary>
        /// Gets or sets the strength assessment model.
        /// </summary>
        /// <value>
        /// The strength assessment model.
        /// </value>
        public StrengthAssessmentModel StrengthAssessmentModel
        {
            get { return m_StrengthAssessmentModel; }
            set { m_StrengthAssessmentModel = value; }
        }

        /// <summary>
        /// Gets or sets the fe model.
        /// </summary>
        /// <value>
        /// The fe model.
        /// </value>
        public FEModel FEModel
        {
            get
            {
                return m_FEModel;
            }

            set
            {
                m_FEModel = value;
            }
        }

        /// <summary>
        /// Gets or sets the frame property model.
        /// </summary>
        /// <value>
        /// The frame property model.
        /// </value>
        public FramePropertyModel FramePropertyModel
        {
            get
            {
                return m_FramePropertyModel;
            }

            set
            {
                m_FramePropertyModel = value;
            }
        }

        /// <summary>
        /// Gets or sets the boundary conditions model.
        /// </summary>
        /// <value>
        /// The boundary conditions model.
        /// </value>
        public BoundaryConditionsModel BoundaryConditionsModel
        {
            get { return m_BoundaryConditionsModel; }
            set { m_BoundaryConditionsModel = value; }
        }

        /// <summary>
        /// Gets or sets the tank detection model.
        /// </summary>
        /// <value>
        /// The tank detection model.
        /// </value>
        public TankDetectionModel TankDetectionModel
        {
            get
            {
                return _tankDetectionModel;
            }

            set
            {
                _tankDetectionModel = value;
            }
        }

        /// <summary>
        /// Panel Buckling Model
        /// </summary>
        public PanelBucklingModel PanelBucklingModel
        {
            get { return m_PanelBucklingModel; }
            set { m_PanelBucklingModel = value; }
        }

        /// <summary>
        /// Gets or sets the opening definition model.
        /// </summary>
        /// <value>
        /// The opening definition model.
        /// </value>
        public OpeningDefinitionModel OpeningDefinitionModel
        {
            get { return m_OpeningDefinitionModel; }
            set { m_OpeningDefinitionModel = value; }
        }

        /// <summary>
        /// Gets or sets the import model.
        /// </summary>
        /// <value>
        /// The import model.
        /// </value>
        public ImportModel ImportModel
        {
            get { return m_ImportModel; }
            set { m_ImportModel = value; }
        }

        /// <summary>
        /// Gets or sets the shape definition model.
        /// </summary>
        /// <value>
        /// The shape definition model.
        /// </value>
        public ShapeDefinitionModel ShapeDefinitionModel
        {
            get
            {
                return m_shapeDefinitionModel;
            }

            set
            {
                m_shapeDefinitionModel = value;
            }
        }

        /// <summary>
        /// Gets or sets the hull girder targets model.
        /// </summary>
        /// <value>
        /// The hull girder targets model.
        /// </value>
        public HullGirderTargetsModel HullGirderTargetsModel
        {
            get { return m_HullGirderTargetsModel; }
            set { m_HullGirderTargetsModel = value; }
        }
        /// <summary>
        /// Gets or sets the hull girder loads model.
        /// </summary>
        /// <value>
        /// The hull girder loads model.
        /// </value>
        public HullGirderLoadsModel HullGirderLoadsModel
        {
            get { return m_HullGirderLoadsModel; }
            set { m_HullGirderLoadsModel = value; }
        }

        /// <summary>
        /// Gets or sets the tank volume model.
        /// </summary>
        /// <value>
        /// The tank volume model.
        /// </value>
        public TankVolumeModel TankVolumeModel
        {
            get
            {
                return _tankVolumeModel;
            }
            set
            {
                _tankVolumeModel = value;
            }
        }

        /// <summary>
        /// Gets or sets the element attributes model.
        /// </summary>
        /// <value>
        /// The element attributes model.
        /// </value>
        public ElementAttributesModel ElementAttributesModel
        {
            get
            {
                return _elementAttributesModel;
            }

            set
            {
                _elementAttributesModel = value;
            }
        }

        /// <summary>
        /// Gets or sets the yielding evaluation model.
        /// </summary>
        /// <value>
        /// The yielding evaluation model.
        /// </value>
        public YieldingEvaluationModel YieldingEvaluationModel
        {
            get
            {
                return _yieldingEvaluationModel;
            }
            set
            {
                _yieldingEvaluationModel = value;
            }
        }


        /// <summary>
        /// Gets or sets the LDCS model.
        /// </summary>
        /// <value>
        /// The LDCS model.
        /// </value>
        public LDCSModel LDCSModel
        {
            get
            {
                return _LDCSModel;
            }

            set
            {
                _LDCSModel = value;
            }
        }

        /// <summary>
        /// Gets or sets the local loads model.
        /// </summary>
        /// <value>
        /// The local loads model.
        /// </value>
        public LocalLoadsDataModel LocalLoadsModel
        {
            get { return m_localLoadsModel; }
            set { m_localLoadsModel = value; }
        }

        /// <summary>
        /// Gets or sets the local loads model.
        /// </summary>
        /// <value>
        /// The local loads model.
        /// </value>
        public LocalLoadsModel LocalLoadsLMModel
        {
            get { return m_localLoadsLMModel; }
            set { m_localLoadsLMModel = value; }
        }

        /// <summary>
        /// Gets or sets the external tank model.
        /// </summary>
        /// <value>
        /// The external tank model.
        /// </value>
        public ExternalTankModel ExternalTankModel
        {
            get { return m_externalTankModel; }
            set { m_externalTankModel = value; }
        }

        /// <summary>
        /// Gets or sets the solution model.
        /// </summary>
        /// <value>
        /// The solution model.
        /// </value>
        public SolutionModel SolutionModel
        {
            get { return m_SolutionModel; }
            set { m_SolutionModel = value; }
        }
        /// <summary>
        /// ReportOptionsGlobalModel
        /// </summary>
        public ReportOptionsGlobal GlobalReportOptionsModel
        {
            get { return m_ReportOptionsGlobal; }
            set { m_ReportOptionsGlobal = value; }
        }

        /// <summary>
        /// Gets or sets the fm screening model.
        /// </summary>
        /// <value>
        /// The fm screening model.
        /// </value>
        public FineMeshScreeningModel FineMeshScreeningModel
        {
            get { return m_FMScreeningModel; }
            set { m_FMScreeningModel = value; }
        }

        /// <summary>
        /// Gets or sets the column buckling model.
        /// </summary>
        /// <value>
        /// The column buckling model.
        /// </value>
        public ColumnBucklingModel ColumnBucklingModel
        {
            get { return m_ColumnBucklingModel; }
            set { m_ColumnBucklingModel = value; }
        }

        /// <summary>
        /// Gets or sets the fatigue screening model.
        /// </summary>
        /// <value>
        /// The fatigue screening model.
        /// </value>
        public FatigueScreeningModel FatigueScreeningModel
        {
            get { return m_FatigueScreeningModel; }
            set { m_FatigueScreeningModel = value; }
        }

        /// <summary>
        /// Gets or sets the fatigue assessment model.
        /// </summary>
        /// <value>
        /// The fatigue assessment model.
        /// </value>
        public FatigueAssessmentModel FatigueAssessmentModel
        {
            get { return m_FatigueAssessmentModel; }
            set { m_FatigueAssessmentModel = value; }
        }

        /// <summary>
        /// Gets or sets the relative displacement model.
        /// </summary>
        /// <value>
        /// The relative displacement model.
        /// </value>
        public RelativeDisplacementModel RelativeDisplacementModel
        {
            get { return m_RelativeDispModel; }
            set { m_RelativeDispModel = value; }
        }

        /// <summary>
        /// Gets or sets the elements mapping model.
        /// </summary>
        /// <value>
        /// The elements mapping model.
        /// </value>
        public ElementsMappingModel ElementsMappingModel
        {
            get { return m_elemamppingModel; }
            set { m_elemamppingModel = value; }
        }

        /// <summary>
        /// Gets or sets the tank detection local model.
        /// </summary>
        /// <value>
        /// The tank detection local model.
        /// </value>
        public TankDetectionLocalModel TankDetectionLocalModel
        {
            get { return m_tankdetetionlocalModel; }
            set { m_tankdetetionlocalModel = value; }
        }

        /// <summary>
        /// Gets or sets the fine mesh fe model.
        /// </summary>
        /// <value>
        /// The fine mesh fe model.
        /// </value>
        public FineMeshFEModel FineMeshFEModel
        {
            get { return m_FineMeshFEModel; }
            set { m_FineMeshFEModel = value; }
        }

        /// <summary>
        /// Gets or sets the enforced boundary conditions model.
        /// </summary>
        /// <value>
        /// The enforced boundary conditions model.
        /// </value>
        public EnforcedBoundaryConditionsModel EnforcedBoundaryConditionsModel
        {
            get { return m_EnforcedBoundaryConditionsModel; }
            set { m_EnforcedBoundaryConditionsModel = value; }
        }

        /// <summary>
        /// Gets or sets the hatch cover loads model.
        /// </summary>
        /// <value>
        /// The hatch cover loads model.
        /// </value>
        public HatchCoverLoadsDataModel HatchCoverLoadsModel
        {
            get { return m_HatchCoverLoadsModel; }
            set { m_HatchCoverLoadsModel = value; }
        }

        /// <summary>
        /// Gets or sets the assessment section model.
        /// </summary>
        /// <value>
        /// The assessment section model.
        /// </value>
        public AssessmentSectionModel AssessmentSectionModel
        {
            get
            {
                return _assessmentsectionmodel;
            }
            set
            {
                _assessmentsectionmodel = value;
            }
        }

        /// <summary>
        /// Gets or sets the project library.
        /// </summary>
        /// <value>
        /// The project library.
        /// </value>
        public ProjectLibrary ProjectLibrary
        {
            get
            {
                return _projectlibrary;
            }
            set
            {
                _projectlibrary = value;
            }
        }

        /// <summary>
        /// Gets or sets the intermediate hull girder.
        /// </summary>
        /// <value>
        /// The intermediate hull girder.
        /// </value>
        public IntermediateHullGirder IntermediateHullGirder
        {
            get
            {
                return _intermediatehullgirder;
            }
            set
            {
                _intermediatehullgirder = value;
            }
        }

        /// <summary>
        /// Gets the root version.
        /// </summary>
        /// <value>
        /// The root version.
        /// </value>
        public int RootVersion => _rootVersion;

        /// <summary>
        /// Converts the specified file version.
        /// </summary>
        /// <param name="fileVersion">The file version.</param>
        /// <param name="_currentRoot">The current root.</param>
        /// <returns></returns>
        public bool Convert(int fileVersion, IVersionedRoot _currentRoot)
        {
            // Conversion is delegated down a chain of versioned roots. Each level converts its own
            // data before this level merges the result.
            IVersionedRoot childRoot = GetChildRoot();

            // The child converts only when the file predates the child's layout. An equal or newer
            // file version skips straight to merging.
            if (childRoot != null && (fileVersion < childRoot.RootVersion))
            {
                // A failed child conversion stops the chain, and nothing is merged into the
                // current root.
                if (!childRoot.Convert(fileVersion, childRoot))
                {
                    return false;
                }
            }

            /* If childobject has conversion or initialization at this stage perform necessary action in childroot.convert
                method also set data with proper initialization code in this method*/
            AccumulateData(_currentRoot, childRoot);
            // Reached after the merge, so success means every child step that ran also succeeded.
            return true;
        }

        /// <summary>
        /// Get child root for conversion
        /// </summary>
        /// <returns></returns>
        public IVersionedRoot GetChildRoot()
        {
            // Null ends the conversion chain at this level, so Convert goes straight to
            // AccumulateData.
            return null;
        }

        /// <summary>
        /// Accumulates the data.
        /// </summary>
        /// <param name="_currentRoot">The current root.</param>
        /// <param name="_childRoot">The child root.</param>
        /// <returns></returns>
        public bool AccumulateData(IVersionedRoot _currentRoot, IVersionedRoot _childRoot)
        {
            // Reports success without changing either root. Converted data currently reaches the
            // current root only through whatever the caller does with it.
            return true;
        }
    }
}
