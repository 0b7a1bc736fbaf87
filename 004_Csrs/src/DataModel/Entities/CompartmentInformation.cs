namespace Csrs.DataModel.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.StructuralObjects;
    using Csrs.Common.ValidationRules;
    using Csrs.Common.Validation;
    using Csrs.DataModelEntities.Model.BasicData.Validation;
    using Csrs.Interfaces;
    using System.Linq;
    using Newtonsoft.Json;
    using Enumeration = Csrs.Common.CommonEntities.Enumeration;

    /// <summary>
    /// Holds values of Compartment infromation.
    /// </summary>
    public class CompartmentInformation : BaseItem
    {
        #region declare field

        private NDataAttribute<CompartmentType> m_compType;
        private NDataAttribute<int> m_bulkHeadId;
        private string m_bulkHeadName = string.Empty;
        private DataAttribute<int> m_compID;
        private DataAttribute<string> m_compName;
        private NDataAttribute<ContentType> m_contentType;
        private NDataAttribute<double> m_density;
        private DataAttribute<double> m_mPHCDensity;
        private NDataAttribute<int> m_strtFrame;
        private NDataAttribute<int> m_endFrame;
        private DataAttribute<double> m_lMin;
        private DataAttribute<double> m_lMax;
        private Point3D m_cog;
        private NDataAttribute<double> m_zTopOfAirPipe;
        private NDataAttribute<double> m_ppv;
        private NDataAttribute<double> m_pDrop;
        private DataAttribute<BWEMethodType> m_bweMethod;
        private DataAttribute<bool> m_openRatioFlag;
        private DataAttribute<bool> m_cellularTank;
        private DataAttribute<double> m_zTop;
        private ObservableCollectionExtention<Point3D> m_threeDPoints;
        private DataAttribute<int> m_nTransWebFrms;
        private DataAttribute<int> m_nLongWashBhds;
        private DataAttribute<int> m_nLongGirders;
        private DataAttribute<int> m_nTransWashBhds;
        private ObservableCollectionExtention<OpenRatio> m_openRatio;
        private int m_UsedinModelingCnt;
        private NDataAttribute<double> m_Mh;
        private NDataAttribute<double> m_Mhd;
        private DataAttribute<double> m_Vts;

        private NDataAttribute<double> m_homogenousDensity;
        private DataAttribute<CompartmentPosition> m_compartmentPosition;
        private DataAttribute<CompartmentTankType> m_compartmentTankType;
        private DataAttribute<Compartmenttype> m_compartmenttype;
        private DataAttribute<Contenttype> m_contenttype;
        private BulkheadInformation m_startBulkHead;
        private BulkheadInformation m_endBulkHead;
        private CompartmentInformation m_connectedCompartment;
        private DataAttribute<bool> m_IsConnectedTank;
        private DataAttribute<int?> m_ConnectedCompartmentName;
        private List<EnumLoadSetId> m_lstApplicableLoadSets;

        private Point3D m_vj;
        private DataAttribute<bool> m_stiffenerSide;
        private DataAttribute<bool> m_connectedSpaces;

        private ObservableCollection<KeyValuePair<ContentType, string>> m_contentTypebyComp;

        #endregion declare field

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="CompartmentInformation"/> class.
        /// </summary>
        public CompartmentInformation()
            : base()
        {
            this.RegisterProperties();
            this.AddValidationRules();
        }

        /// <summary>
        /// Initializes a new instance of the CompartmentInformation class.
        /// </summary>
        /// <param name="parent">The parent object.</param>
        public CompartmentInformation(BaseItem parent)
            : base(parent)
        {
            this.RegisterProperties();
            this.AddValidationRules();
        }

        #endregion constructor

        #region public properties

        /// <summary>
        /// Gets or sets compartment type
        /// </summary>
        public NDataAttribute<CompartmentType> CompartmentType
        {
            get { return this.m_compType; }
            set
            {
                this.m_compType = value;
                this.NotifyPropertyChanged("CompartmentType");
            }
        }

        /// <summary>
        /// Gets or sets the reference bulkhead of the Compartment.
        /// </summary>
        public NDataAttribute<int> BulkHeadId
        {
            get { return this.m_bulkHeadId; }
            set
            {
                this.m_bulkHeadId = value;
                this.NotifyPropertyChanged("BulkHeadId");
            }
        }

        /// <summary>
        /// Gets or sets the name of the reference bulkhead of the Compartment.
        /// </summary>
        public String BulkHeadName
        {
            get { return this.m_bulkHeadName; }
            set
            {
                this.m_bulkHeadName = value;
                this.NotifyPropertyChanged("BulkHeadName");
            }
        }

        /// <summary>
        /// The hold (cargo) of the compartment and its name, as the compartment information screen
        /// names the reference bulkhead's ID and name; its table titles take the compartment's name (XCG).
        /// </summary>
        [JsonIgnore]
        public int? CargoID => BulkHeadId?.Nvalue;

        [JsonIgnore]
        public string CargoName { get => BulkHeadName; set => BulkHeadName = value; }

        [JsonIgnore]
        public string XCG => CompartmentName?.Value;

        /// <summary>
        /// Gets or sets compartment identifier.
        /// </summary>
        public DataAttribute<int> CompartmentID
        {
            get { return this.m_compID; }
            set
            {
                this.m_compID = value;
                this.NotifyPropertyChanged("CompartmentID");
            }
        }

        /// <summary>
        /// The id, name and tank type of the compartment, as the local loads report reads them.
        /// </summary>
        [JsonIgnore]
        public int CompId => CompartmentID.Value;
        [JsonIgnore]
        public string CompName => CompartmentName.Value;
        [JsonIgnore]
        public CompartmentTankType CompTankType => CompartmentTankType.Value;
        /// <summary>The id, name, x range (Lmin, Lmax) and tank type of the compartment as the local model's tank detection reads them.</summary>
        [JsonIgnore]
        public int ID => CompartmentID.Value;
        [JsonIgnore] public int Identifier => CompartmentID.Value;
        [JsonIgnore]
        public string Description => CompartmentName.Value;
        [JsonIgnore]
        public double LongitudinalStart => Lmin.Value;
        [JsonIgnore]
        public double LongitudinalEnd => Lmax.Value;
        [JsonIgnore]
        public CompartmentTankType TankType => CompartmentTankType.Value;

        /// <summary>
        /// Gets or sets compartmnent name.
        /// </summary>
        public DataAttribute<string> CompartmentName
        {
            get { return this.m_compName; }
            set
            {
                this.m_compName = value;
                this.NotifyPropertyChanged("CompartmentName");
            }
        }

        /// <summary>
        /// Gets or sets content type of the compartment.
        /// </summary>
        public NDataAttribute<ContentType> ContentType
        {
            get { return this.m_contentType; }
            set
            {
                this.m_contentType = value;
                this.NotifyPropertyChanged("ContentType");
            }
        }

        [JsonIgnore]
        public ObservableCollection<KeyValuePair<ContentType, string>> ContentTypebyComp
        {
            get { return this.m_contentTypebyComp; }
            set { this.m_contentTypebyComp = value; }
        }

        /// <summary>
        /// Gets or sets density of the compartment.
        /// </summary>
        public NDataAttribute<double> Density
        {
            get { return this.m_density; }
            set
            {
                this.m_density = value;
                this.NotifyPropertyChanged("Density");
            }
        }

        /// <summary>
        /// Gets or sets MPHCDensity of the compartment.
        /// </summary>
        public DataAttribute<double> MPHCDensity
        {
            get { return this.m_mPHCDensity; }
            set
            {
                this.m_mPHCDensity = value;
                this.NotifyPropertyChanged("MPHCDensity");
            }
        }

        /// <summary>
        /// Gets or sets start frame of the compartment.
        /// </summary>
        public NDataAttribute<int> StartFrame
        {
            get { return this.m_strtFrame; }
            set
            {
                this.m_strtFrame = value;
                this.NotifyPropertyChanged("StartFrame");
            }
        }

        /// <summary>
        /// Gets or sets end frame of the compartment.
        /// </summary>
        public NDataAttribute<int> EndFrame
        {
            get { return this.m_endFrame; }
            set
            {
                this.m_endFrame = value;
                this.NotifyPropertyChanged("EndFrame");
            }
        }

        /// <summary>
        /// Gets or sets the Lmin of a compartment
        /// </summary>
        public DataAttribute<double> Lmin
        {
            get { return this.m_lMin; }
            set
            {
                this.m_lMin = value;
                this.NotifyPropertyChanged("Lmin");
            }
        }

        /// <summary>
        /// Gets or sets the Lmax of a compartment
        /// </summary>
        public DataAttribute<double> Lmax
        {
            get { return this.m_lMax; }
            set
            {
                this.m_lMax = value;
                this.NotifyPropertyChanged("Lmax");
            }
        }

        /// <summary>
        /// Gets or sets the cog coordinates of a compartment
        /// </summary>
        public Point3D COG
        {
            get { return this.m_cog; }
            set
            {
                this.m_cog = value;                
                // Registers the new point's coordinates with this item, so that their changes take
                // part in notification and validation.
                this.RegisterProperties(value);
                this.NotifyPropertyChanged("COG");
            }
        }

        /// <summary>
        /// Gets or sets ztop of air pipe
        /// </summary>
        public NDataAttribute<double> ZtopOfAirPipe
        {
            get { return this.m_zTopOfAirPipe; }
            set
            {
                this.m_zTopOfAirPipe = value;
                this.NotifyPropertyChanged("ZtopOfAirPipe");
            }
        }

        /// <summary>
        /// Gets or sets Ppv
        /// </summary>
        public NDataAttribute<double> Ppv
        {
            get { return this.m_ppv; }
            set
            {
                this.m_ppv = value;
                this.NotifyPropertyChanged("Ppv");
            }
        }

        /// <summary>
        /// Gets or sets pdrop
        /// </summary>
        public NDataAttribute<double> Pdrop
        {
            get { return this.m_pDrop; }
            set
            {
                this.m_pDrop = value;
                this.NotifyPropertyChanged("Pdrop");
            }
        }

        /// <summary>
        /// Gets or sets bwemethod
        /// </summary>
        public DataAttribute<BWEMethodType> BWEMethod
        {
            get { return this.m_bweMethod; }
            set
            {
                this.m_bweMethod = value;
                this.NotifyPropertyChanged("BWEMethod");
            }
        }

        /// <summary>
        /// Gets or sets openratioflag
        /// </summary>
        public DataAttribute<bool> OpenRatioFlag
        {
            get
            {
                // Reading this getter enforces that open ratio and cellular construction are never
                // both true. When both are set, the cellular flag is cleared here, so the flag
                // that survives depends on which getter is read first.
                if ((this.m_cellularTank) && (this.m_openRatioFlag))
                {
                    this.m_cellularTank.SetValue(false);
                }

                return this.m_openRatioFlag;
            }

            set
            {
                this.m_openRatioFlag = value;
                this.NotifyPropertyChanged("OpenRatioFlag");
            }
        }

        /// <summary>
        /// Gets or sets cellular tank
        /// </summary>
        public DataAttribute<bool> CellularTank
        {
            get
            {
                // This mirrors the OpenRatioFlag getter. When both flags are true, reading
                // CellularTank clears the open ratio flag instead, so the order of reads decides
                // the outcome.
                if ((this.m_openRatioFlag) && (this.m_cellularTank))
                {
                    this.m_openRatioFlag.SetValue(false);
                }

                return this.m_cellularTank;
            }

            set
            {
                this.m_cellularTank = value;
                this.NotifyPropertyChanged("CellularTank");
            }
        }

        /// <summary>The names a new compartment row is filled by (the compartment screen's): its aft and fore frames,
        /// its number in the list, its content choices, how it was entered, its reference point and corner points.</summary>
        [JsonIgnore] public NDataAttribute<int> FrameLocationAft => StartFrame;
        [JsonIgnore] public NDataAttribute<int> FrameLocationFwd => EndFrame;
        [JsonIgnore] public NDataAttribute<double> LiquidSpecificGravity => Density;
        [JsonIgnore] public DataAttribute<int> Sequence => CompartmentID;
        [JsonIgnore] public ObservableCollection<KeyValuePair<ContentType, string>> Names { get => ContentTypebyComp; set => ContentTypebyComp = value; }
        [JsonIgnore] public DataAttribute<EnumInputType> InputEnumType => CompartmentInputType;
        [JsonIgnore] public Point3D ReferencePoint { get => RefPoint; set => RefPoint = value; }
        [JsonIgnore] public ObservableCollectionExtention<Point3D> Points => ThreeDPoints;
        [JsonIgnore] public ObservableCollectionExtention<Point3D> Coordinates => ThreeDPoints;
        /// <summary>The cells the compartment grid's paste checks: heats, hydrostatic balance, time after last use,
        /// volume and capacity (none mandatory), the row's reference number, its identity and whether it is being edited.</summary>
        private DataAttribute<double> m_pob, m_cargoHeat, m_ballastHeat, m_hydrostaticBalanced, m_timeAfterLastUse, m_volume, m_capacity;
        private DataAttribute<int> m_compartmentRefnumber;
        [JsonIgnore] public DataAttribute<double> POB => m_pob ?? (m_pob = RegisterNewProperty<double>("POB", null, null, false));
        [JsonIgnore] public DataAttribute<double> CargoHeat => m_cargoHeat ?? (m_cargoHeat = RegisterNewProperty<double>("CargoHeat", null, null, false));
        [JsonIgnore] public DataAttribute<double> BallastHeat => m_ballastHeat ?? (m_ballastHeat = RegisterNewProperty<double>("BallastHeat", null, null, false));
        [JsonIgnore] public DataAttribute<double> HydrostaticBalanced => m_hydrostaticBalanced ?? (m_hydrostaticBalanced = RegisterNewProperty<double>("HydrostaticBalanced", null, null, false));
        [JsonIgnore] public DataAttribute<double> TimeAfterLastUse => m_timeAfterLastUse ?? (m_timeAfterLastUse = RegisterNewProperty<double>("TimeAfterLastUse", null, null, false));
        [JsonIgnore] public DataAttribute<double> Volume => m_volume ?? (m_volume = RegisterNewProperty<double>("Volume", null, null, false));
        [JsonIgnore] public DataAttribute<double> Capacity => m_capacity ?? (m_capacity = RegisterNewProperty<double>("Capacity", null, null, false));
        [JsonIgnore] public DataAttribute<int> CompartmentRefnumber => m_compartmentRefnumber ?? (m_compartmentRefnumber = RegisterNewProperty<int>("CompartmentRefnumber", null, null, false));
        [JsonIgnore] public int Id { get => BusinessObjectID; set => BusinessObjectID = value; }
        [JsonIgnore] public bool IsEditMode { get; set; }
        /// <summary>The compartment screen's cells: the row's place, its tank category, its side (port or starboard),
        /// the compartment of the other side, and whether the user moved its centre of gravity.</summary>
        private DataAttribute<string> m_tankCategory;
        private DataAttribute<bool> m_isPort, m_isStarboard;
        [JsonIgnore] public DataAttribute<int> Index => new DataAttribute<int> { Value = RowIndex };
        [JsonIgnore] public DataAttribute<string> TankCategory => m_tankCategory ?? (m_tankCategory = RegisterNewProperty<string>("TankCategory", null, null, false));
        [JsonIgnore] public DataAttribute<bool> IsPort => m_isPort ?? (m_isPort = RegisterNewProperty<bool>("IsPort", null, null, false));
        [JsonIgnore] public DataAttribute<bool> IsStarboard => m_isStarboard ?? (m_isStarboard = RegisterNewProperty<bool>("IsStarboard", null, null, false));
        [JsonIgnore] public CompartmentInformation PairedCompartment { get; set; }
        [JsonIgnore] public bool IsModifiedByUser { get; set; }
        /// <summary>The bulkhead frame table's names: the hold the compartment lies in (by its number) and its frames.</summary>
        [JsonIgnore] public CargoHold CargoHold => new CargoHold { CargoHoldId = CargoID ?? 0 };
        /// <summary>The compartment grid's names: the cells whose input kind it resets, the content choices of the row, and
        /// whether the compartment lies on the hull's boundary (not mandatory).</summary>
        private DataAttribute<bool> m_onBoundary;
        [JsonIgnore] public NDataAttribute<double> DensityInputData => Density;
        // The names the shear flow calculator reads: the cargo density, the compartment's order (its id) and its geometry's volume.
        [JsonIgnore] public NDataAttribute<double> CargoDensity => Density;
        [JsonIgnore] public DataAttribute<int> Order => CompartmentID;
        [JsonIgnore] public CompartmentInformation Geometry => this;
        [JsonIgnore] public DataAttribute<double> UpVol => Volume;
        [JsonIgnore] public NDataAttribute<ContentType> ContentTypeInputData => ContentType;
        [JsonIgnore] public NDataAttribute<CompartmentType> CompartmentTypeInputData => CompartmentType;
        [JsonIgnore] public DataAttribute<bool> OnBoundaryInputData => m_onBoundary ?? (m_onBoundary = RegisterNewProperty<bool>("OnBoundary", null, null, false));
        [JsonIgnore] public ObservableCollection<KeyValuePair<ContentType, string>> ContentTypeItemsSource { get => ContentTypebyComp; set => ContentTypebyComp = value; }
        /// <summary>
        /// The content step of the compartment information screen: the calculator's state, the content and
        /// compartment type, the manual coupling heights (at frame spacing, at the transverse bulkhead, at the
        /// side) with the input state of each, and the density with its input state and the BWE method's.
        /// </summary>
        [JsonIgnore] public bool IsCalculatorChecked { get; set; }
        /// <summary>The compartment this one is connected to (-1: none).</summary>
        public int? ConnectedTankId { get; set; }
        [JsonIgnore] public bool IsCalculatorPermitted { get; set; }
        [JsonIgnore] public ContentType? TypeOfContent => ContentType?.Nvalue;
        [JsonIgnore] public CompartmentType? TypeOfCompartment => CompartmentType?.Nvalue;
        public double? A1Manual { get; set; }
        public double? A3Mannual { get; set; }
        public double? PEManual { get; set; }
        public EnumInputType RecCouplingHeightFrSpace { get; set; }
        public EnumInputType RecCouplingHeightAtTBHFrSpace { get; set; }
        public EnumInputType RecCouplingHeightATSFrSpace { get; set; }
        [JsonIgnore] public EnumInputType RecBWEMethod { get => BWEMethod.InputType; set => BWEMethod.InputType = value; }
        [JsonIgnore] public EnumInputType RecDensityPotable { get => Density.InputType; set => Density.InputType = value; }
        [JsonIgnore] public double DensityPotable { get => Density.Value; set => Density.Value = value; }

        /// <summary>The first and last frames (numbers), the x range they stand at (m), and the tank kind as the compartment screen's frame steps read them.</summary>
        [JsonIgnore] public NDataAttribute<int> Frame_From => StartFrame;
        [JsonIgnore] public NDataAttribute<int> Frame_To => EndFrame;
        [JsonIgnore] public DataAttribute<double> FrameFrom => Lmin;
        [JsonIgnore] public DataAttribute<double> FrameTo => Lmax;
        [JsonIgnore] public CompartmentInformation HID => this;
        public CompartmentTankType GetNoType() => CompartmentTankType.Value;
        [JsonIgnore] public NDataAttribute<int> CompartmentStart => StartFrame;
        [JsonIgnore] public NDataAttribute<int> CompartmentEnd => EndFrame;
        /// <summary>The row under the names the specific gravity defaults read: its content, and its density
        /// (the specific gravity) with where that came from.</summary>
        [JsonIgnore] public CompartmentInformation Content => this;
        [JsonIgnore] public CompartmentInformation CargoProperties => this;
        [JsonIgnore] public double SpecificGravity { get => Density.Value; set => Density.Value = value; }
        [JsonIgnore] public EnumInputType CalculationOrigin { get => Density.InputType; set => Density.InputType = value; }
        /// <summary>Whether the row holds no errors.</summary>
        [JsonIgnore] public bool IsSuccessful => IsValid();
        public void AddPoint(Point3D point) => ThreeDPoints.Add(point);

        /// <summary>The compartment's top (the largest Z of its points), as the points' handler names it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double> VerticalExtentOfCompartment => ZTop;

        /// <summary>
        /// Gets or sets ZTop
        /// </summary>
        public DataAttribute<double> ZTop
        {
            get { return this.m_zTop; }
            set
            {
                this.m_zTop = value;
                this.NotifyPropertyChanged("ZTop");
            }
        }

        /// <summary>
        /// Gets or sets ThreeDPoints
        /// </summary>
        public ObservableCollectionExtention<Point3D> ThreeDPoints
        {
            get
            {
                return this.m_threeDPoints;
            }

            set
            {
                this.m_threeDPoints = value;
                // The new collection is registered so that changes to its items are tracked. No
                // change notification is raised for the property itself.
                this.RegisterProperties(value);
            }
        }

        /// <summary>
        /// Gets or sets NoOfTWebFrames
        /// </summary>
        public DataAttribute<int> NoOfTWebFrames
        {
            get { return this.m_nTransWebFrms; }
            set
            {
                this.m_nTransWebFrms = value;
                this.NotifyPropertyChanged("NoOfTWebFrames");
            }
        }

        /// <summary>
        /// Gets or sets NoOfLongWashBHD
        /// </summary>
        public DataAttribute<int> NoOfLongWashBHD
        {
            get { return this.m_nLongWashBhds; }
            set
            {
                this.m_nLongWashBhds = value;
                this.NotifyPropertyChanged("NoOfLongWashBHD");
            }
        }

        /// <summary>
        /// Gets or sets NoOfTransWashBHD
        /// </summary>
        public DataAttribute<int> NoOfTransWashBHD
        {
            get { return this.m_nTransWashBhds; }
            set
            {
                this.m_nTransWashBhds = value;
                this.NotifyPropertyChanged("NoOfTransWashBHD");
            }
        }

        /// <summary>
        /// Gets or sets NoOfLongGirders
        /// </summary>
        public DataAttribute<int> NoOfLongGirders
        {
            get { return this.m_nLongGirders; }
            set
            {
                this.m_nLongGirders = value;
                this.NotifyPropertyChanged("NoOfLongGirders");
            }
        }

        /// <summary>
        /// Gets or sets openratio
        /// </summary>
        public ObservableCollectionExtention<OpenRatio> OpenRatio
        {
            get
            {
                return this.m_openRatio;
            }

            set
            {
                this.m_openRatio = value;
                this.RegisterProperties(value);
            }
        }

        /// <summary>
        /// Gets or sets UsedinModelingCnt
        /// </summary>
        public int UsedinModelingCnt
        {
            get { return this.m_UsedinModelingCnt; }
            set
            {
                this.m_UsedinModelingCnt = value;
            }
        }

        /// <summary>
        /// Gets or sets Mh
        /// </summary>
        public NDataAttribute<double> Mh
        {
            get { return this.m_Mh; }
            set
            {
                this.m_Mh = value;
                this.NotifyPropertyChanged("Mh");
            }
        }

        /// <summary>
        /// Gets or sets Mhd
        /// </summary>
        public NDataAttribute<double> Mhd
        {
            get { return this.m_Mhd; }
            set
            {
                this.m_Mhd = value;
                this.NotifyPropertyChanged("Mhd");
            }
        }

        /// <summary>
        /// Gets or sets Vts
        /// </summary>
        public DataAttribute<double> Vts
        {
            get { return this.m_Vts; }
            set
            {
                this.m_Vts = value;
                this.NotifyPropertyChanged("Vts");
            }
        }

        /// <summary>
        /// Gets or sets homogenousDensity
        /// </summary>
        public NDataAttribute<double> HomogenousDensity
        {
            get { return this.m_homogenousDensity; }
            set
            {
                this.m_homogenousDensity = value;
                this.NotifyPropertyChanged("HomogenousDensity");
            }
        }

        /// <summary>
        /// Gets or sets CompartmentPosition
        /// </summary>
        public DataAttribute<CompartmentPosition> CompartmentPosition
        {
            get { return this.m_compartmentPosition; }
            set
            {
                this.m_compartmentPosition = value;
                this.NotifyPropertyChanged("CompartmentPosition");
            }
        }

        /// <summary>
        /// Gets or sets CompartmentTankType
        /// </summary>
        public DataAttribute<CompartmentTankType> CompartmentTankType
        {
            get { return this.m_compartmentTankType; }
            set
            {
                this.m_compartmentTankType = value;
                this.NotifyPropertyChanged("CompartmentTankType");
            }
        }

        /// <summary>
        /// Gets or sets Compartmenttype
        /// </summary>
        public DataAttribute<Compartmenttype> Compartmenttype
        {
            get { return this.m_compartmenttype; }
            set
            {
                this.m_compartmenttype = value;
                this.NotifyPropertyChanged("Compartmenttype");
            }
        }

        /// <summary>
        /// Gets or sets Contenttype
        /// </summary>
        public DataAttribute<Contenttype> Contenttype
        {
            get { return this.m_contenttype; }
            set
            {
                this.m_contenttype = value;
                this.NotifyPropertyChanged("Contenttype");
            }
        }

        /// <summary>
        /// Gets or sets StartBulkHead
        /// </summary>
        public BulkheadInformation StartBulkHead
        {
            get { return this.m_startBulkHead; }
            set
            {
                this.m_startBulkHead = value;
            }
        }

        /// <summary>
        /// Gets or sets EndBulkHead
        /// </summary>
        public BulkheadInformation EndBulkHead
        {
            get { return this.m_endBulkHead; }
            set
            {
                this.m_endBulkHead = value;
            }
        }

        /// <summary>
        /// Gets or sets ConnectedCompartment
        /// </summary>
        public CompartmentInformation ConnectedCompartment
        {
            get { return this.m_connectedCompartment; }
            set
            {
                this.m_connectedCompartment = value;
            }
        }

        /// <summary>
        /// Gets or sets IsConnectedTank
        /// </summary>
        public DataAttribute<bool> IsConnectedTank
        {
            get { return this.m_IsConnectedTank; }
            set
            {
                this.m_IsConnectedTank = value;
            }
        }

        /// <summary>
        /// Gets or sets ConnectedCompartmentID
        /// </summary>
        public DataAttribute<int?> ConnectedCompartmentID
        {
            get { return this.m_ConnectedCompartmentName; }
            set
            {
                this.m_ConnectedCompartmentName = value;
            }
        }        

        /// <summary>
        /// Gets or sets ApplicableLoadSets
        /// </summary>
        [CompareIgnore]
        public List<EnumLoadSetId> ApplicableLoadSets
        {
            get { return this.m_lstApplicableLoadSets; }
            set
            {
                this.m_lstApplicableLoadSets = value;
            }
        }

        /// <summary>
        /// Gets or sets the coordinate
        /// </summary>
        [CompareIgnore]
        public Point3D RefPoint
        {
            get { return this.m_vj; }
            set
            {
                this.m_vj = value;
            }
        }

        /// <summary>
        /// Gets or sets the stiffenerside
        /// </summary>
        [CompareIgnore]
        public DataAttribute<bool> IsStiffenerSide
        {
            get { return this.m_stiffenerSide; }
            set
            {
                this.m_stiffenerSide = value;
            }
        }

        /// <summary>
        /// Gets or sets the Connectedspaces
        /// </summary>
        [CompareIgnore]
        public DataAttribute<bool> IsConnected
        {
            get { return this.m_connectedSpaces; }
            set
            {
                this.m_connectedSpaces = value;
            }
        }
        

        #endregion public properties

        #region public methods

        /// <summary>
        /// Accept Method.
        /// </summary>
        /// <param name="calculator">The calculator.</param>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            calculator.NotifyCalulator(this);
        }

        #endregion public methods

        #region private methods

        /// <summary>
        /// Register Properties.
        /// </summary>
        private void RegisterProperties()
        {
            // The resource key prefix for display names looked up with Get.
            string stringfile = "Csrs.Resources.CompartmentInformation";
            this.m_compType = this.RegisterNewNullProperty<CompartmentType>("CompartmentType", this.ValidateData, "<S>Tank type</S>", true, null, EnumInputType.Combo);
            this.m_bulkHeadId = this.RegisterNewNullProperty<int>("BulkHeadId", this.ValidateData, "<S>ID</S>", false, null, EnumInputType.Combo);
            this.m_compID = this.RegisterNewProperty<int>("CompartmentID", this.ValidateData, "<S>Compartment ID</S>", true, null, EnumInputType.Combo);
            this.m_compName = this.RegisterNewProperty<string>("CompartmentName", this.ValidateData, "<S>Compartment Name</S>", true, null, EnumInputType.Combo);
            this.m_contentType = this.RegisterNewNullProperty<ContentType>("ContentType", this.ValidateData, "<S>Content Type</S>", true, null, EnumInputType.Combo);
            this.m_density = this.RegisterNewNullProperty<double>("Density", this.ValidateData, "MaxDensity".Get(stringfile), true, "t/m3", EnumInputType.Combo);
            this.m_mPHCDensity = this.RegisterNewProperty<double>("MPHCDensity", this.ValidateData, "<S>Maximum Permissible High Cargo Density for Sloshing</S>", true, "t/m3", EnumInputType.Combo);
            this.m_strtFrame = this.RegisterNewNullProperty<int>("StartFrame", this.ValidateData, "<S>Start Frame</S>", true, string.Empty, EnumInputType.TWoInputsInARow);
            this.m_endFrame = this.RegisterNewNullProperty<int>("EndFrame", this.ValidateData, "<S>End Frame</S>", true, string.Empty, EnumInputType.TWoInputsInARow);
            // COG, the 3D points, the open ratios, the reference point and the per-compartment
            // content list start as null and must be assigned before use.
            this.m_cog = null;
            this.m_zTopOfAirPipe = this.RegisterNewNullProperty<double>("ZtopOfAirPipe", this.ValidateData, "<S>z top of air pipe(m) from baseline</S>", true, "m", EnumInputType.Combo);
            this.m_ppv = this.RegisterNewNullProperty<double>("Ppv", this.ValidateData, "PPv".Get(stringfile), true, "kN/m2", EnumInputType.Combo);
            this.m_pDrop = this.RegisterNewNullProperty<double>("Pdrop", this.ValidateData, "Pdrop".Get(stringfile), true, "kN/m2", EnumInputType.Combo);
            this.m_bweMethod = this.RegisterNewProperty<BWEMethodType>("BWEMethod", this.ValidateData, "<S>BWE Method</S>", false, null, EnumInputType.Combo);
            this.m_openRatioFlag = this.RegisterNewProperty<bool>("OpenRatioFlag", this.ValidateData, "<S>Open Ratio Flag</S>", true, null, EnumInputType.Combo);
            this.m_cellularTank = this.RegisterNewProperty<bool>("CellularTank", this.ValidateData, "<S>Cellular construction</S>", true, "-", EnumInputType.Combo);
            this.m_zTop = this.RegisterNewProperty<double>("ZTop", this.ValidateData, "<S>Z-coordinate of the highest point of tank, Ztop</S>", "m", EnumInputType.Combo);
            this.m_threeDPoints = null;
            this.m_nTransWebFrms = this.RegisterNewProperty<int>("NoOfTWebFrames", this.ValidateData, "<S>Number of transverse web frames, n_wf</S>", "-", EnumInputType.Combo);
            this.m_nLongWashBhds = this.RegisterNewProperty<int>("NoOfLongWashBHD", this.ValidateData, "<S>Number of longitudinal wash bulkheads, n_WL</S>", "-", EnumInputType.Combo);
            this.m_nLongGirders = this.RegisterNewProperty<int>("NoOfLongGirders", this.ValidateData, "<S>Number of longitudinal girders, n_grd</S>", "-", EnumInputType.Combo);
            this.m_nTransWashBhds = this.RegisterNewProperty<int>("NoOfTransWashBHD", this.ValidateData, "<S>Number of transverse wash bulkheads, n_WT</S>", "-", EnumInputType.Combo);
            this.m_openRatio = null;
            this.m_vj = null;

            this.m_contentTypebyComp = null;

            this.m_connectedSpaces = this.RegisterNewProperty<bool>("IsConnected", this.ValidateData, string.Empty, false, null, EnumInputType.Combo);
            this.m_stiffenerSide = this.RegisterNewProperty<bool>("IsStiffenerSide", this.ValidateData, string.Empty, false, null, EnumInputType.Combo);
            this.m_ConnectedCompartmentName = this.RegisterNewProperty<int?>("ConnectedCompartmentID", this.ValidateData, "<S>ConnectedCompartmentID</S>", false, null, EnumInputType.Combo);
            this.m_IsConnectedTank = this.RegisterNewProperty<bool>("IsConnectedTank", this.ValidateData, "<S>IsConnectedTank</S>", false, null, EnumInputType.Combo);
            this.m_lMin = this.RegisterNewProperty<double>("Lmin", this.ValidateData, "<S>Lmin</S>", "-", EnumInputType.Combo);
            this.m_lMax = this.RegisterNewProperty<double>("Lmax", this.ValidateData, "<S>Lmax</S>", "-", EnumInputType.Combo);
            this.m_Mh = this.RegisterNewNullProperty<double>("Mh", this.ValidateData, "MH".Get(stringfile), "-", EnumInputType.Combo);
            this.m_Mhd = this.RegisterNewNullProperty<double>("Mhd", this.ValidateData, "MHD".Get(stringfile), "-", EnumInputType.Combo);
            // This is registered under the name "VTS" while the property is called Vts, so lookups
            // by property name must use "VTS".
            this.m_Vts = this.RegisterNewProperty<double>("VTS", this.ValidateData, "Vts".Get(stringfile), "-", EnumInputType.Combo);
            this.m_homogenousDensity = this.RegisterNewNullProperty<double>("HomogenousDensity", this.ValidateData, "HomoGeneousDensity".Get(stringfile), "-", EnumInputType.Combo);

            this.m_compartmentPosition = this.RegisterNewProperty<CompartmentPosition>("CompartmentPosition", this.ValidateData, "<S>Compartment Position</S>", "-", EnumInputType.Combo);
            this.m_compartmentTankType = this.RegisterNewProperty<CompartmentTankType>("CompartmentTankType", this.ValidateData, "<S>Compartment Tank Type</S>", "-", EnumInputType.Combo);
            this.m_compartmenttype = this.RegisterNewProperty<Compartmenttype>("Compartmenttype", this.ValidateData, "<S>Compartment type</S>", "-", EnumInputType.Combo);
            this.m_contenttype = this.RegisterNewProperty<Contenttype>("Contenttype", this.ValidateData, "<S>Content type</S>", "-", EnumInputType.Combo);
        }

        /// <summary>
        /// Method to Add Validation Rules
        /// </summary>
        private void AddValidationRules()
        {            
            // Only these properties get validation rules. The other registered attributes pass
            // ValidateData but have no rule added here.
            this.RegisterValidatableList(new string[] { this.m_compartmenttype.PropertyName, this.m_compName.PropertyName, this.m_density.PropertyName, this.m_homogenousDensity.PropertyName, this.m_strtFrame.PropertyName, this.m_endFrame.PropertyName, this.m_contenttype.PropertyName, this.m_bulkHeadId.PropertyName, this.m_ppv.PropertyName, this.m_Mh.PropertyName, this.m_Mhd.PropertyName, this.m_bweMethod.PropertyName, this.m_zTopOfAirPipe.PropertyName });
        }

        /// <summary>
        /// Validate Entity object.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="errorInfo">The error info.</param>
        /// <returns>The validation info.</returns>
        protected override bool ValidateObject(string key, CsrsValidationError errorInfo)
        {
            // Property rules run first. The model-wide validator runs only when they produce no
            // error, so a property error always takes precedence over the validator message.
            this.ValidateProperty(ref key, this.GetItem(key), ref errorInfo);

            if (errorInfo == null)
            {
                Root rootInfo = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                CompartmentInformationModel model = rootInfo.CompartmentInformationDataModel;

                // With no compartments in the model, or with no compartment ID, the method returns
                // true before the base validation runs.
                if (model.Compartments == null || model.Compartments.Count == 0)
                {
                    return true;
                }

                CompartmentValidator validator = new CompartmentValidator();

                validator.Compartment = this;

                if (!this.CompartmentID.HasValue)
                {
                    return true;
                }

                // The cast is reached only after HasValue has been checked above.
                int intCompartmentID = (int)this.CompartmentID;

                object[] ojInputs = new object[] { this, this.CompartmentID.Get(), this.BulkHeadId.Get(), intCompartmentID, key };
                string returnValue = validator.Validate(ojInputs);
                if (!string.IsNullOrEmpty(returnValue))
                {
                    // The validator returns "N0000" when it finds no fault. The comparison ignores
                    // case.
                    if (string.Compare(returnValue, "N0000", true) != 0)
                    {
                        errorInfo = CsrsValidationError.CreateError(key, string.Empty, returnValue, this.GetType().Name, true, EnumErrorType.None, EnumErrorCategory.Undefined, null, null);
                    }
                }
            }

            return base.ValidateObject(key, errorInfo);
        }

        /// <summary>
        /// Validate Property.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="attribute">The attribute.</param>
        /// <param name="errorInfo">Validation info.</param>
        private void ValidateProperty(ref string key, IDataAttribute attribute, ref CsrsValidationError errorInfo)
        {
            string mesgKey = "N0000";
            bool iscompDencity = true;
            this.ManageOpenRatioValidation(key, attribute);
            // A density of zero is allowed to count as absent only for cofferdam, ballast, foam
            // and water contents. For those contents the zero is excluded from the blank-row test
            // below, and it raises G00012 when Density itself is validated.
            if (this.m_contentType == Enumeration.ContentType.COFFERDAM || this.m_contentType == Enumeration.ContentType.Ballast || this.m_contentType == Enumeration.ContentType.FOAM || this.m_contentType == Enumeration.ContentType.WATER)
            {
                if (this.m_density == 0.0)
                {
                    iscompDencity = false;
                }
            }
            string sourceName = string.Empty;
            {                
                // The {0} placeholder is left in the text for the error formatter, and the tab
                // name comes from the tank type.
                sourceName = "{0} <S> at </S> <S>" + this.m_compartmentTankType.Get().ToString() + "</S> <S> tab</S>";
                
            }

            Root rootInfo = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // The leading space separates the display name from the message text when the two are
            // joined.
            string valueName = " " + attribute.DisplayName;
            // Validation runs only for a row that differs from a blank one. A row still at NSHELL,
            // NULL content, ID 0, an empty name, no frames, no COG coordinates and no counted
            // density raises no errors, so a freshly added empty row is not flagged. COG must be
            // assigned before this point, because its coordinates are read directly.
            if (this.CompartmentType != Enumeration.CompartmentType.NSHELL || this.m_contentType != Enumeration.ContentType.NULL || this.CompartmentID != 0 || this.m_compName.Get() != string.Empty || this.m_strtFrame.Nvalue.HasValue || this.m_endFrame.Nvalue.HasValue || this.m_cog.X.Nvalue.HasValue || this.m_cog.Y.Nvalue.HasValue || this.m_cog.Z.Nvalue.HasValue || (iscompDencity && this.Density != 0.0))
            {
                // Only compartments that already belong to the model are checked. A detached
                // instance never produces an error here.
                if (rootInfo.CompartmentInformationDataModel.Compartments != null && rootInfo.CompartmentInformationDataModel.Compartments.Contains(this))
                {
                    // A hexagonal tank is validated only when IsValidSpace allows it. Every other
                    // tank type is always validated.
                    if (this.CompartmentTankType != Enumeration.CompartmentTankType.HEXAGONAL || (this.CompartmentTankType == Enumeration.CompartmentTankType.HEXAGONAL && this.IsValidSpace()))
                    {
                        if (key == this.m_compType.PropertyName)
                        {
                            if (this.CompartmentType == Enumeration.CompartmentType.NSHELL)
                            {
                                mesgKey = "G0006".Get();
                            }
                        }

                        else if (key == this.m_contentType.PropertyName)
                        {
                            if (this.m_contentType == Enumeration.ContentType.NULL)
                            {
                                mesgKey = "G0006".Get();
                            }
                        }

                        else if (this.CompartmentTankType == Enumeration.CompartmentTankType.CUBICAL && key == this.m_contenttype.PropertyName)
                        {
                            // On a cubical tank, switching the contents away from water resets the
                            // air pipe height to 0 and the BWE method to None. Their errors are
                            // cleared as well, because those inputs apply only to water.
                            if (this.Contenttype != Enumeration.Contenttype.WATER && this.m_zTopOfAirPipe.HasValue)
                            {
                                this.m_zTopOfAirPipe.SetValue(0.000);
                                this.m_zTopOfAirPipe.ClearValidationError();
                                this.m_bweMethod.SetValue(BWEMethodType.None);
                                this.m_bweMethod.ClearValidationError();
                            }
                        }
                        else if (CsrsFrameworkHelper.LoadingContionDataID == (int)ShipType.NULL && key == this.m_compartmenttype.PropertyName)
                        {
                            // When the loading condition is NULL, setting the compartment type to
                            // water or upper deck resets the air pipe height and the BWE method in
                            // the same way.
                            if ((this.m_compartmenttype == Enumeration.Compartmenttype.WATER || this.m_compartmenttype == Enumeration.Compartmenttype.UPPER_DECK) && this.m_zTopOfAirPipe.HasValue)
                            {
                                this.m_zTopOfAirPipe.SetValue(0.000);
                                this.m_zTopOfAirPipe.ClearValidationError();
                                this.m_bweMethod.SetValue(BWEMethodType.None);
                                this.m_bweMethod.ClearValidationError();
                            }
                        }
                        else if (key == this.m_compName.PropertyName)
                        {
                            if (this.m_compName.Get() == null || this.m_compName.Get().Trim() == string.Empty)
                            {
                                mesgKey = "G0006".Get();
                            }
                            if (this.m_compName.Get() != null && this.m_compName.Get().Trim() != string.Empty)
                            {
                                if (this.m_compName.Get() != null && this.m_compName.Get().Trim().ToLower() == "void")
                                {
                                    mesgKey = "G0021".Get();
                                }

                                // The name is trimmed, lowercased and stripped of spaces before
                                // comparison, so "External Shell" and "externalshell" are both
                                // rejected. This message replaces the "void" message when both
                                // could apply.
                                if (this.m_compName.Get() != null && this.m_compName.Get().Trim().ToLower().Replace(" ", string.Empty) == "externalshell")
                                {
                                    mesgKey = "External Shell is a system reserved keyword. Please enter a different compartment name.";
                                } //// Checked for system KeyWord. 
                                else if (rootInfo.CompartmentInformationDataModel.Compartments.Where(p => p.m_compName.Get() == this.m_compName.Get()).Count() > 1)
                                {
                                    mesgKey = "G0022".Get();
                                    // For duplicate names the field label is replaced by a general
                                    // prefix, because the error concerns the set of compartments
                                    // rather than one value.
                                    valueName = "Compartment Information:";
                                }
                                else if (this.m_compName.HasError && this.m_compName.Error.Contains("G0022".Get()))
                                {
                                    this.m_compName.ClearValidationError();
                                }

                                if (this.m_compName.Get() != null && this.m_compName.Get().Trim() != string.Empty)
                                {
                                    // When no name in the whole model is duplicated, stale name
                                    // errors are cleared on every compartment whose name is
                                    // non-empty and not "void". This lets fixing one row release
                                    // the error on its former twin.
                                    if (rootInfo.CompartmentInformationDataModel.Compartments.Select(p => p.m_compName.Get()).GroupBy(g => g).Where(g => g.Count() > 1).Select(g => g.Key).Count() == 0)
                                    {
                                        rootInfo.CompartmentInformationDataModel.Compartments.Where(p => p.m_compName.Get() != null && p.m_compName.Get().Trim() != string.Empty && p.m_compName.Get().Trim().ToLower() != "void").ToList().ForEach(q => q.m_compName.ClearValidationError());
                                    }
                                }
                            }
                        } //// Compname process ends here. 

                        else if (key == this.m_strtFrame.PropertyName)
                        {
                            if (!this.m_strtFrame.Nvalue.HasValue)
                            {
                                mesgKey = "G0006".Get();
                            }
                            else if (!rootInfo.FrameLocations.Any(x => x.FrameNumber.Get() == this.m_strtFrame.Get()))
                            {
                                mesgKey = "not present in the Frame Table";
                            }
                        }
                        else if (key == this.m_endFrame.PropertyName)
                        {
                            if (!this.m_endFrame.Nvalue.HasValue)
                            {
                                mesgKey = "G0006".Get();
                            }
                            else if (!rootInfo.FrameLocations.Any(x => x.FrameNumber.Get() == this.m_endFrame.Get()))
                            {
                                mesgKey = "not present in the Frame Table";
                            }
                        }
                        else if (key == this.m_bweMethod.PropertyName)
                        {
                            // The BWE method is required in two cases. The first is cylindrical
                            // WFD empty or stop end tanks when the loading condition is NULL. The
                            // second is cubical tanks holding water.
                            if (this.BWEMethod == BWEMethodType.None && (this.CompartmentTankType == Enumeration.CompartmentTankType.CYLINDRICAL && CsrsFrameworkHelper.LoadingContionDataID == (int)ShipType.NULL && (this.m_compartmenttype == Enumeration.Compartmenttype.WFD_EMPTY_TANK || this.m_compartmenttype == Enumeration.Compartmenttype.STOP_END_TANK) || ((this.CompartmentTankType == Enumeration.CompartmentTankType.CUBICAL && this.Contenttype == Enumeration.Contenttype.WATER))))
                            {
                                mesgKey = "G0006".Get();
                            }
                        }
                        else if (key == this.m_density.PropertyName)
                        {
                            // G00012 is set first. A missing density then overwrites it with G0006
                            // when the loading condition is not NULL, so only the last matching
                            // message is reported.
                            if (!iscompDencity)
                            {
                                mesgKey = "G00012".Get();
                            }

                            if (!this.m_density.Nvalue.HasValue)
                            {
                                if (CsrsFrameworkHelper.LoadingContionDataID != (int)ShipType.NULL)
                                {
                                    mesgKey = "G0006".Get();
                                }
                            }
                        }
                        else if (key == this.m_homogenousDensity.PropertyName)
                        {
                            // The homogeneous density must be positive whenever the loading
                            // condition is not NULL.
                            if (this.m_homogenousDensity <= 0.0 && CsrsFrameworkHelper.LoadingContionDataID != (int)ShipType.NULL)
                            {
                                mesgKey = "G00012".Get();
                            }
                        }
                        else if (key == this.m_Mh.PropertyName)
                        {
                            // Mh must be positive only for cylindrical tanks when the loading
                            // condition is NULL.
                            if (this.m_Mh <= 0.0 && CsrsFrameworkHelper.LoadingContionDataID == (int)ShipType.NULL && this.CompartmentTankType == Enumeration.CompartmentTankType.CYLINDRICAL)
                            {
                                mesgKey = "G00012".Get();
                            }
                        }
                        else if (key == this.m_Mhd.PropertyName)
                        {
                            // Mhd must be positive only for cylindrical water or stop end tanks
                            // when the loading condition is NULL.
                            if (this.m_Mhd <= 0.0 && (this.m_compartmenttype == Enumeration.Compartmenttype.WATER || this.m_compartmenttype == Enumeration.Compartmenttype.STOP_END_TANK) && CsrsFrameworkHelper.LoadingContionDataID == (int)ShipType.NULL && this.CompartmentTankType == Enumeration.CompartmentTankType.CYLINDRICAL)
                            {
                                mesgKey = "G00012".Get();
                            }
                        }
                        else if (key == this.m_zTopOfAirPipe.PropertyName)
                        {
                            // The limit is the depth plus 0.760, rounded to three decimals. For
                            // example, a depth of 20.5 gives a minimum of 21.260. The limit
                            // applies only to water content, stop end tanks and WFD empty tanks.
                            if (this.m_zTopOfAirPipe < System.Math.Round(rootInfo.PrincipleParticularsModel.MouldedDepth.Get() + 0.760, 3) && (this.m_contenttype == Enumeration.Contenttype.WATER || this.m_compartmenttype == Enumeration.Compartmenttype.STOP_END_TANK || this.m_compartmenttype == Enumeration.Compartmenttype.WFD_EMPTY_TANK))
                            {
                                mesgKey = "should not be less than D + 0.760";
                            }
                        }
                        else if (key == this.m_pDrop.PropertyName)
                        {
                            // The minimum of 25 applies to cylindrical stop end and WFD empty
                            // tanks when the loading condition is NULL. Otherwise it applies to
                            // cubical tanks holding water.
                            if (this.m_pDrop < 25 && this.CompartmentTankType == Enumeration.CompartmentTankType.CYLINDRICAL && CsrsFrameworkHelper.LoadingContionDataID == (int)ShipType.NULL)
                            {
                                if (this.m_compartmenttype == Enumeration.Compartmenttype.STOP_END_TANK || this.m_compartmenttype == Enumeration.Compartmenttype.WFD_EMPTY_TANK)
                                {
                                    mesgKey = "should not be less than 25.000";
                                }
                            }
                            else
                            {
                                if (this.m_pDrop < 25 && this.CompartmentTankType == Enumeration.CompartmentTankType.CUBICAL && this.m_contenttype == Enumeration.Contenttype.WATER)
                                {
                                    mesgKey = "should not be less than 25.000";
                                }
                            }
                        }
                        else if (key == this.m_ppv.PropertyName)
                        {
                            // Ppv must be at least 25 only for void spaces, and only when the
                            // loading condition is not NULL.
                            if (this.m_ppv < 25 && this.m_compartmenttype == Enumeration.Compartmenttype.VOID_SPACE && CsrsFrameworkHelper.LoadingContionDataID != (int)ShipType.NULL)
                            {
                                mesgKey = "should not be less than 25.000";
                            }
                        }

                        else if (key == this.m_bulkHeadId.PropertyName)
                        {
                            // For cylindrical tanks the bulkhead is required, and it must not be
                            // shared with another compartment. For any other tank type, an
                            // existing bulkhead error is cleared.
                            if (this.CompartmentTankType == Enumeration.CompartmentTankType.CYLINDRICAL && this.BulkHeadId == 0)
                            {
                                mesgKey = "G0006".Get();
                            }
                            else if (this.CompartmentTankType == Enumeration.CompartmentTankType.CYLINDRICAL && rootInfo.CompartmentInformationDataModel.Compartments.Where(p => p.m_bulkHeadId.Get() == this.m_bulkHeadId.Get()).Count() > 1)
                            {
                                mesgKey = "should be unique.";
                            }
                            else
                            {
                                this.m_bulkHeadId.ClearValidationError();
                            }

                            // A change of bulkhead can also resolve a name conflict, so the same
                            // model-wide clearing of name errors is repeated here.
                            if (this.m_compName.Get() != null && this.m_compName.Get().Trim() != string.Empty)
                            {
                                if (rootInfo.CompartmentInformationDataModel.Compartments.Select(p => p.m_compName.Get()).GroupBy(g => g).Where(g => g.Count() > 1).Select(g => g.Key).Count() == 0)
                                {
                                    rootInfo.CompartmentInformationDataModel.Compartments.Where(q => q.m_compName.Get() != null && q.m_compName.Get().Trim() != string.Empty && q.m_compName.Get().Trim().ToLower() != "void").ToList().ForEach(
                                        q => q.m_compName.ClearValidationError());
                                }
                            }
                        }
                    }
                    // "N0000" is the no-error sentinel. Any other text is reported together with
                    // the attribute's display name and the tab source text.
                    if (string.CompareOrdinal(mesgKey, "N0000") != 0)
                    {
                        errorInfo = CsrsValidationError.CreateError(key, valueName, mesgKey, this.GetType().Name, true, EnumErrorType.None, EnumErrorCategory.Undefined, sourceName, null);
                    }
                }
            }
        }

        /// <summary>
        /// Selection of the compartment's row (Patran reports the compartments picked there).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                m_isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        private bool m_isSelected;

        /// <summary>
        /// The identity of the compartment in the FE group tree; its tank definition carries the same.
        /// </summary>
        public int BusinessObjectID { get; set; }

        /// <summary>
        /// The row's place in the compartment rows of the project (-1 when it is not one of them).
        /// </summary>
        [JsonIgnore]
        public int RowCount
        {
            get { return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.CompartmentInformationModel?.CompInfoColl?.IndexOf(this) ?? -1; }
        }

        /// <summary>
        /// The key of the value that identifies the compartment's configuration (its compartment ID).
        /// </summary>
        public string GetDefaultConfigID()
        {
            return this.m_compID.PropertyName;
        }

        /// <summary>
        /// The compartment's computational option for its open ratios: whether they are entered
        /// (OpenRatioFlag).
        /// </summary>
        [JsonIgnore]
        public bool ComputationalOptionValue
        {
            get { return this.m_openRatioFlag.Value; }
        }

        /// <summary>
        /// True while the columns of the row are marked selected in the compartment table.
        /// </summary>
        [JsonIgnore]
        public bool AreColumnsSelected { get; private set; }

        public void MarkColumnsAsSelected(bool selected)
        {
            AreColumnsSelected = selected;
            this.NotifyPropertyChanged("AreColumnsSelected");
        }

        /// <summary>
        /// Returns true only when this tank is hexagonal, the model holds more than one hexagonal
        /// compartment, and this compartment is not of the VOID type.
        /// </summary>
        private bool IsValidSpace()
        {
            Root rootInfo = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

            if (this.m_compartmentTankType == Enumeration.CompartmentTankType.HEXAGONAL)
            {
                if (rootInfo.CompartmentInformationDataModel.Compartments.Where(x => x.CompartmentTankType == Enumeration.CompartmentTankType.HEXAGONAL).Count() > 1 && this.m_compartmenttype != Enumeration.Compartmenttype.VOID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The method to manage the validation for open ratio.
        /// </summary>
        /// <param name="key">The key value.</param>
        /// <param name="attribute">The attribute.</param>
        private void ManageOpenRatioValidation(string key, IDataAttribute attribute)
        {
            // When a count that controls open ratios becomes zero, the matching open ratio errors
            // are cleared on every entry and the method returns early. OpenRatio must be assigned
            // before these keys are validated, because it is enumerated directly.
            if (key == this.NoOfTWebFrames.PropertyName)
            {
                if (this.NoOfTWebFrames == 0)
                {
                    this.OpenRatio.ToList().ForEach(p => p.XOpenRatio.ClearValidationError());
                    return;
                }
            }
            else if (key == this.NoOfLongWashBHD.PropertyName)
            {
                if (this.NoOfLongWashBHD == 0)
                {
                    this.OpenRatio.ToList().ForEach(p => p.YOpenRatio.ClearValidationError());
                    return;
                }
            }
            else if (key == this.NoOfLongGirders.PropertyName)
            {
                if (this.NoOfLongGirders == 0)
                {
                    this.OpenRatio.ToList().ForEach(p => p.ZOpenRatio.ClearValidationError());
                    return;
                }
            }
            else if (key == this.NoOfTransWashBHD.PropertyName)
            {
                if (this.NoOfTransWashBHD == 0)
                {
                    this.OpenRatio.ToList().ForEach(p => p.TransWashOpenRatio.ClearValidationError());
                    return;
                }
            }
            else if (key == this.OpenRatioFlag.PropertyName && (!this.OpenRatioFlag))
            {
                this.OpenRatio.ToList().ForEach(p => p.XOpenRatio.ClearValidationError());
                this.OpenRatio.ToList().ForEach(p => p.YOpenRatio.ClearValidationError());
                this.OpenRatio.ToList().ForEach(p => p.ZOpenRatio.ClearValidationError());
                this.OpenRatio.ToList().ForEach(p => p.TransWashOpenRatio.ClearValidationError());
            }
        }

        /// <summary>
        /// Overridden method to add further external dependent validations.
        /// </summary>
        protected override void AddDependentValidations()
        {
            // Density is mapped to BCNotation in the principal particulars, so a change there
            // triggers Density to be validated again through the dependent validator.
            this.AddDependentValidation(this.GetType().Name + "-" + "Density", typeof(PrincipleParticularsModel).Name + "-" + "BCNotation");
            this.AddRule(this.GetType().Name + "-" + "Density", new System.Func<object, string>(DependentPropertyValidator.Validate), true);
        }

        /// <summary>
        /// Converts the compartment information as string.
        /// </summary>
        /// <returns>Compartment name, compartment id, bulkhead id and tank type which represents the compdetails.</returns>
        public override string ToString()
        {
            // Produces name, compartment ID, bulkhead ID and tank type joined by dashes, for
            // example "FP-3-12-CYLINDRICAL".
            return this.m_compName.Get() + "-" + this.m_compID.Get().ToString() + "-" + this.m_bulkHeadId.Get().ToString() + "-" + this.m_compartmentTankType.Get().ToString();
        }

        #endregion private methods

        /// <summary>How the compartment was entered (frame locations or OBM) and the space kept at its forward bulkhead (m), as ModelManager.AddNewBasicDataCompartment sets them.</summary>
        public DataAttribute<EnumInputType> CompartmentInputType { get; set; } = new DataAttribute<EnumInputType>();
        public double FwdBulkheadSpace { get; set; }

        /// <summary>The frames marked as the deck and base frames, which the compartment takes (ModelManager.ProcessFrames).</summary>
        public DataAttribute<int> DeckFrame { get; set; } = new DataAttribute<int>(0);
        public DataAttribute<int> BaseFrame { get; set; } = new DataAttribute<int>(0);

        /// <summary>The compartment's bottom height and its filling ratio (ModelManager.ImportBallastCompartment / ImportSpaces).</summary>
        public DataAttribute<double> BottomLongzLocation { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> FillingRatio { get; set; } = new DataAttribute<double>(0.0);

        /// <summary>
        /// The compartment's gap, midship area, filled height and the bulkhead configuration (cargo hold)
        /// it was made for (ModelManager.AddNewDHOTCompartment).
        /// </summary>
        public DataAttribute<double> Gap { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> AreaMidship { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> FilledHeight { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<int> BulkheadConfigurationId { get; set; } = new DataAttribute<int>(0);

        /// <summary>
        /// The filling level (m) the rule engine works with (sloshing, LCB tanks).
        /// </summary>
        public double FillingLevel { get; set; }

        /// <summary>
        /// The counts and flags the compartment information screen's code-behind reads under other names:
        /// the web frame, wash bulkhead and girder counts, the content type as the function code, whether
        /// it is a void space and whether it has an oil-tight flat (which picks its last editable column).
        /// </summary>
        [JsonIgnore]
        public DataAttribute<int> NumberOfTransverseWebFrames => NoOfTWebFrames;

        [JsonIgnore]
        public DataAttribute<int> NumberOfTransverseWashBulkheads => NoOfTransWashBHD;

        [JsonIgnore]
        public DataAttribute<int> NumberOfLateralWashBulkheads => NoOfLongWashBHD;

        [JsonIgnore]
        public DataAttribute<int> NumberOfLongGirders => NoOfLongGirders;

        [JsonIgnore]
        public NDataAttribute<ContentType> FunctionCode => ContentType;

        [JsonIgnore]
        public bool? IsVoid => ContentType?.Value == Enumeration.ContentType.Void;

        public DataAttribute<bool> HasOilTightFlat { get; set; } = new DataAttribute<bool>(false);

        /// <summary>
        /// The content type, the name and the content type choices of the row, as the frame checks of
        /// the compartment information screen name them.
        /// </summary>
        [JsonIgnore]
        public NDataAttribute<ContentType> Type => ContentType;

        [JsonIgnore]
        public DataAttribute<string> Name => CompartmentName;

        [JsonIgnore]
        public ObservableCollection<KeyValuePair<ContentType, string>> TypeOptionList { get => ContentTypebyComp; set => ContentTypebyComp = value; }

        #region Names the stiffener local scantling reads
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int> ContainerId => CompartmentID;
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int> CargoHoldId => new DataAttribute<int>(CargoID ?? 0);
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<bool> IsCargoTank => new DataAttribute<bool>(ContentType.Value == Csrs.Common.CommonEntities.Enumeration.ContentType.CargoTank);
        [Newtonsoft.Json.JsonIgnore]
        public Point3D StartRText => ReferencePoint;
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<string> SlammingAuditId => CompartmentName;
        #endregion
        // The forms the internal pressure rules (017 InternalPressure.PressureTable) read: the type, id and
        // vertical extent of the compartment (m, from its points; the tank top when it has none).
        [JsonIgnore] public CompartmentType CType => CompartmentType.Value;
        [JsonIgnore] public int CompartmentId => CompartmentID.Value;
        [JsonIgnore] public double ZMax => ThreeDPoints != null && ThreeDPoints.Count > 0 ? ThreeDPoints.Max(p => p.Z.Value) : ZTop.Value;
        [JsonIgnore] public double ZMin => ThreeDPoints != null && ThreeDPoints.Count > 0 ? ThreeDPoints.Min(p => p.Z.Value) : 0;
        [JsonIgnore] public double CHei => ZMax - ZMin;
        public double GetZMax() => ZMax;
        public double GetZMin() => ZMin;
        /// <summary>The reference point (highest V_j) a load set's dynamic pressure took.</summary>
        [JsonIgnore] public Point3D CalculatedReferencePoint { get; private set; }
        public void SetCalculatedCompartmentInformation(LoadSet loadSet, Point3D referencePoint) => CalculatedReferencePoint = referencePoint;
        // The same under the names the tank testing rules (017 InternalPressure.PressureHandlers) read.
        [JsonIgnore] public DataAttribute<int> CompartmentNumber => CompartmentID;
        [JsonIgnore] public NDataAttribute<double> AirPipeTop => ZtopOfAirPipe;
        [JsonIgnore] public NDataAttribute<double> ReliefValvePressure => Ppv;
        [JsonIgnore] public DataAttribute<double> TankTop => ZTop;
        [JsonIgnore] public NDataAttribute<int> CargoHoldNumber => BulkHeadId;
        /// <summary>A new row as the compartment screen fills it: the ship it belongs to, the row itself (the grid's) and the
        /// compartment it stands for, its content choices, its aft end, class, content, BWE method, density and the hold
        /// (bulkhead) it is listed against; the bending limits, sea ballast or cargo content, ballast density, frame spacing
        /// factor and deck height at that bulkhead it starts with; its name with the side marker "(P)", "(S)" or "(C)".</summary>
        private DataAttribute<double> m_pointSSBending, m_bendingLimitCDF, m_ballastDensity, m_frameSpaceCorrFac;
        private DataAttribute<Contenttype> m_seaBallastORCargo;
        [JsonIgnore] public PrincipleParticularsModel ShipParameters { get; set; }
        [JsonIgnore] public CompartmentInformation CompartmentGridRow => this;
        [JsonIgnore] public CompartmentInformation Compartment { get => m_compartment ?? this; set => m_compartment = value; }
        private CompartmentInformation m_compartment;
        [JsonIgnore] public ObservableCollection<KeyValuePair<ContentType, string>> CompartmentBWEAndContents { get => ContentTypebyComp; set => ContentTypebyComp = value; }
        [JsonIgnore] public DataAttribute<double> LongitudinalStartLocation => Lmin;
        [JsonIgnore] public NDataAttribute<CompartmentType> CompartmentClass => CompartmentType;
        [JsonIgnore] public NDataAttribute<ContentType> CargoOrSeaBallast => ContentType;
        [JsonIgnore] public DataAttribute<BWEMethodType> BWECALMethod => BWEMethod;
        [JsonIgnore] public NDataAttribute<double> ProductDensity => Density;
        [JsonIgnore] public NDataAttribute<int> TwinBhdFore => BulkHeadId;
        [JsonIgnore] public DataAttribute<string> CompartmentAbbreviation => CompartmentName;
        [JsonIgnore] public DataAttribute<double> PointSSBending => m_pointSSBending ?? (m_pointSSBending = RegisterNewProperty<double>("PointSSBending", null, null, false));
        [JsonIgnore] public DataAttribute<double> BendingLimitCDF => m_bendingLimitCDF ?? (m_bendingLimitCDF = RegisterNewProperty<double>("BendingLimitCDF", null, null, false));
        [JsonIgnore] public DataAttribute<Contenttype> SeaBallastORCargo => m_seaBallastORCargo ?? (m_seaBallastORCargo = RegisterNewProperty<Contenttype>("SeaBallastORCargo", null, null, false));
        [JsonIgnore] public DataAttribute<double> BallastDensity => m_ballastDensity ?? (m_ballastDensity = RegisterNewProperty<double>("BallastDensity", null, null, false));
        [JsonIgnore] public DataAttribute<double> FrameSpaceCorrFac => m_frameSpaceCorrFac ?? (m_frameSpaceCorrFac = RegisterNewProperty<double>("FrameSpaceCorrFac", null, null, false));
        [JsonIgnore] public double DeckHdAtTwinBhdFore { get; set; }
        [JsonIgnore] public FrameTableModel StructureElement => FrameTableModel.Instance;
        /// <summary>The content the compartment caters for (its content type) and its settings: the normal height the
        /// class notation gives it (m) and how its kind is entered.</summary>
        [JsonIgnore] public CompartmentInformation CaterInfo => this;
        [JsonIgnore] public ContentType IsCater => ContentType.Value;
        [JsonIgnore] public CompartmentInformation Setting => this;
        public double NormalHeight { get; set; }
        public EnumInputType CaterType { get; set; }
        /// <summary>The compartment information screen's row steps: the row's place, its entry in the frame table (the row itself;
        /// no configurable frame table), its sloshing group (name, number and the group data the grid edits), whether its
        /// sloshing check is due, and how many of the sections' compartments were modelled from it.</summary>
        [JsonIgnore] public DataAttribute<int> CompartmentValue => Index;
        [JsonIgnore] public CompartmentInformation FrameTableEntry => this;
        [JsonIgnore] public bool IsConfigurableFrameTableFlag => false;
        [JsonIgnore] public string GroupName => CompartmentGroup;
        public string CompartmentGroup { get; set; }
        [JsonIgnore] public CompartmentInformation Group => this;
        [JsonIgnore] public int GroupValue => int.TryParse(CompartmentGroup, out int group) ? group : 0;
        [JsonIgnore] public StagedTankGroupDataModel StagedTankGroupDataModel { get; set; }
        [JsonIgnore] public bool IsSloshingCheckRequired { get; set; }
        [JsonIgnore] public ObservableCollectionExtention<Point3D> Points3D => ThreeDPoints;
        [JsonIgnore] public int RecomputeBaseLightShipLCG =>
            CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.LongModelinglModel?.SectionList?.Sum(s => s.CompartmentList?.Count(c => c.CompartmentId.Value == CompartmentID.Value) ?? 0) ?? 0;
        /// <summary>The compartment information screen's start step: the row's properties (itself) with whether its child
        /// values are calculated, its corner points, its content, its active partibility and its cargo hold height (m) cells.</summary>
        private DataAttribute<double> m_activePartibility, m_tchc3D;
        [JsonIgnore] public CompartmentInformation PROPERTIES => this;
        public bool IsAutoCalculatedChildValue { get; set; }
        [JsonIgnore] public ObservableCollectionExtention<Point3D> THREE_D_POINTS_1 => ThreeDPoints;
        [JsonIgnore] public NDataAttribute<ContentType> ENUM_CONTENT_TYPE => ContentType;
        [JsonIgnore] public DataAttribute<double> ActivePartibility => m_activePartibility ?? (m_activePartibility = RegisterNewProperty<double>("ActivePartibility", null, null, false));
        [JsonIgnore] public DataAttribute<double> TCHC_3D => m_tchc3D ?? (m_tchc3D = RegisterNewProperty<double>("TCHC_3D", null, null, false));
    }

    /// <summary>The sloshing group data of a compartment row, as the compartment information screen edits it: the group's
    /// name and the compartment it belongs to.</summary>
    public class StagedTankGroupDataModel : System.ComponentModel.INotifyPropertyChanged
    {
        private string m_compartmentGroup;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public string CompartmentGroup
        {
            get { return m_compartmentGroup; }
            set
            {
                m_compartmentGroup = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs("CompartmentGroup"));
            }
        }

        public CompartmentInformation ParentCompartment { get; set; }
    }
}
